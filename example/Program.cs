// Example host: does the part of the host program that loads this plug-in, and no more.
// HostExample.exe ACTION_XML [FILE...]
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Mivolix.Action;
using Mivolix.Action.Dropbox;

namespace HostExample
{
    /// <summary>
    /// Offers the Dropbox action's settings panel in a small form and, on OK, saves the settings to
    /// ACTION_XML and uploads each further argument as a file.
    /// </summary>
    internal static class Program
    {
        private class HostFile : IFileInfo
        {
            public string FileName { get; set; }
        }

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: HostExample.exe ACTION_XML [FILE...]");
                return 2;
            }

            // The panel comes through the same factory interface a host would use, picked by the
            // Dropbox action type's Guid.
            IActionSettingUI2 ui = ((IActionSettingUIFactory2)new SettingUIFactory2()).Create(ActionFactory._dropBoxActionGuid);
            Control control = ui.CreateControl();
            // When ACTION_XML does not exist yet, the panel keeps the action it started with, and
            // the OK handler's Save then writes the file at that path.
            if (File.Exists(args[0]))
            {
                using (var reader = new StreamReader(args[0]))
                {
                    ui.Action = (DropboxActionImpl)new XmlSerializer(typeof(DropboxActionImpl)).Deserialize(reader);
                }
            }

            var form = new Form { Text = "Dropbox action", ClientSize = new System.Drawing.Size(280, 130) };
            // OK starts enabled only if the loaded settings are valid, and the handler below
            // re-checks this on every settings change.
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, Enabled = ui.IsValidSetting };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Controls.Add(ok);
            ui.SettingValueChanged += (sender, e) => ok.Enabled = ui.IsValidSetting;
            ok.Click += (sender, e) =>
            {
                // The action is saved before any upload, so ACTION_XML holds the new settings even
                // when the upload then fails.
                var action = (DropboxActionImpl)ui.CreateAction();
                action.Save(args[0]);
                int sent = 0;
                // Every ProgressChanged report adds one, and the printed total treats each report
                // as one file sent.
                action.ProgressChanged += (s, p) => sent++;
                for (int i = 1; i < args.Length; i++)
                {
                    action.AddFile(new HostFile { FileName = args[i] });
                }

                // Only ActionException is caught here; the form closes either way, and Main
                // returns 0 whether or not the upload succeeded.
                try
                {
                    action.DoAction();
                    Console.WriteLine("{0} file(s) sent", sent);
                }
                catch (ActionException ex)
                {
                    Console.WriteLine(ex.Message);
                }

                form.Close();
            };
            Application.Run(form);
            return 0;
        }
    }
}
