/*
 * Connects a DropboxSettingControl to the host's setting interface. CreateControl must run first:
 * it builds the control, keeps it in the shared field and re-raises the control's change events as
 * SettingValueChanged with this object as sender. Until then, IsValidSetting is false, Action
 * reads null, its setter does nothing, and CreateAction returns an action with no fields copied.
 */
using System;
using System.Net.Mail;
using System.Resources;
using System.Windows.Forms;
using Mivolix.Action;
using Mivolix.Action.Dropbox;
namespace DropboxActionUI2
{
    internal class DropboxSettingUI : IActionSettingUI2, IDisposable {
        #region IActionSettingUI2 Members

        public void Dispose()
        {
        }

        public bool IsValidSetting
        {
            get
            {
                // Requires a created control whose action's user name does not equal the fixed
                // MailAddress built here.
                return this.control != null && control.Action != null && !new MailAddress("example@outlook.com").Equals(control.Action.UserName);
            }
        }

        public event EventHandler SettingValueChanged;
        public Control CreateControl()
        {
            control = new DropboxSettingControl();
            control.SettingsValueChanged += ControlSettingsValueChanged;
            return control;
        }

        private void ControlSettingsValueChanged(object sender, EventArgs e)
        {
            if (this.SettingValueChanged != null)
            {
                this.SettingValueChanged(this, e);
            }
        }

        public IAction CreateAction()
        {
            DropboxActionImpl action = new DropboxActionImpl();
            if (control != null)
            {
                // Copies each field into a fresh instance, so later assignments to the control's
                // action fields do not reach the returned action.
                action.DestinationUri = control.Action.DestinationUri;
                action.UserName = control.Action.UserName;
                action.Token = control.Action.Token;
                action.TokenSecret = control.Action.TokenSecret;
                action.Folder = control.Action.Folder;
            }
            return action;
        }

        public IAction Action
        {
            get
            {
                if (control != null)
                {
                    return control.Action;
                }
                return null;
            }
            set
            {
                // A value that is not a DropboxActionImpl makes the cast throw, and the empty
                // catch leaves the control's current action in place.
                try
                {
                    if (control != null && value != null)
                    {
                        control.Action = (DropboxActionImpl)value;
                    }
                }
                catch (Exception)
                { }
            }
        }

        #endregion

        private DropboxSettingControl control;
    }
}
