using System;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Windows.Forms;
using DropboxActionUI2;
using Mivolix.Action;
using Mivolix.Action.Dropbox;
using Xunit;

namespace DropboxAction.Tests
{
    /// <summary>
    /// Checks the settings UI that the factory gives for the action's TypeId. Before a signed-in
    /// action is set, the setting is invalid; after one is set, it is valid. Typing in the panel's
    /// folder box raises SettingValueChanged with the UI object as sender, and CreateAction carries
    /// the account, tokens and new folder. A second test opens and closes the sign-in dialog,
    /// records any UI-thread exception, and checks that the dialog gives back the action it was
    /// handed and that SelectedAction reads _currentAction.
    /// </summary>
    public class SettingUITests
    {
        private static DropboxActionImpl SignedInAction()
        {
            return new DropboxActionImpl
            {
                UserName = new MailAddress("me@example.com"), Token = "tok", TokenSecret = "sec", Folder = "Docs"
            };
        }

        [Fact]
        public void SettingsPanelValidatesTheAccountAndCreatesTheAction()
        {
            var action = SignedInAction();
            IActionSettingUI2 ui = ((IActionSettingUIFactory2)new SettingUIFactory2()).Create(action.TypeId);
            Control control = ui.CreateControl();
            Assert.False(ui.IsValidSetting);

            ui.Action = action;
            Assert.True(ui.IsValidSetting);

            object sender = null;
            ui.SettingValueChanged += (s, e) => sender = s;
            // Single also checks that the panel has exactly one text box, the folder box. Setting
            // its text runs the panel's TextChanged handler.
            control.Controls.OfType<TextBox>().Single().Text = "Photos";
            // The panel raises its own event with itself as sender, so this shows that the UI
            // object raises SettingValueChanged again with itself as sender.
            Assert.Same(ui, sender);

            var created = (DropboxActionImpl)ui.CreateAction();
            Assert.Equal(action.UserName, created.UserName);
            Assert.Equal("tok", created.Token);
            Assert.Equal("sec", created.TokenSecret);
            Assert.Equal("Photos", created.Folder);
        }

        [Fact]
        public void SignInDialogGivesBackTheActionItWasHanded()
        {
            var action = SignedInAction();
            using (var browser = new DropboxWebBrowser())
            {
                browser.SelectedAction = action;
                Exception thrown = null;
                // Any exception thrown on the UI thread while the dialog is shown or closed is
                // recorded here, so the test can assert that none occurred.
                ThreadExceptionEventHandler handler = (s, e) => thrown = e.Exception;
                Application.ThreadException += handler;
                browser.Show();
                browser.Close();
                Application.ThreadException -= handler;
                Assert.Null(thrown);

                var selected = (DropboxActionImpl)browser.SelectedAction;
                Assert.Equal(action.UserName, selected.UserName);
                Assert.Equal("tok", selected.Token);
                Assert.Equal("sec", selected.TokenSecret);
                Assert.Equal("Docs", selected.Folder);

                // Replacing the field directly changes what SelectedAction returns.
                browser._currentAction = new DropboxActionImpl { Token = "edited" };
                Assert.Equal("edited", ((DropboxActionImpl)browser.SelectedAction).Token);
            }
        }
    }
}
