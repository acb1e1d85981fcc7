namespace DropboxActionUI2
{
    using System;
    using System.Windows.Forms;
    using Mivolix.Action.Dropbox;

    /// <summary>
    /// Dropbox setting panel.
    /// </summary>
    public partial class DropboxSettingControl : UserControl
    {
        /// <summary>
        /// action being edited.
        /// </summary>
        private DropboxActionImpl action = new DropboxActionImpl();

        /// <summary>
        /// Initializes a new instance of the <see cref="DropboxSettingControl"/> class.
        /// </summary>
        public DropboxSettingControl()
        {
            this.InitializeComponent();
            this.ShowAction();
        }

        /// <summary>
        /// Occurs when the folder changes or the sign-in dialog has closed.
        /// </summary>
        public event EventHandler SettingsValueChanged;

        /// <summary>
        /// Gets or sets the action being edited.
        /// </summary>
        /// <value>the action being edited.</value>
        public DropboxActionImpl Action
        {
            get
            {
                return this.action;
            }

            set
            {
                this.action = value;
                this.ShowAction();
            }
        }

        /// <summary>
        /// Shows the action's account and folder.
        /// </summary>
        private void ShowAction()
        {
            this.userNameLabel.Text = this.action.UserName.Address;
            this.folderTextBox.Text = this.action.Folder;
        }

        /// <summary>
        /// Raises SettingsValueChanged.
        /// </summary>
        private void OnSettingsValueChanged()
        {
            if (this.SettingsValueChanged != null)
            {
                this.SettingsValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Folder text box TextChanged event.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">passed parameter.</param>
        private void FolderTextBoxTextChanged(object sender, EventArgs e)
        {
            this.action.Folder = this.folderTextBox.Text;
            this.OnSettingsValueChanged();
        }

        /// <summary>
        /// Sign-in button Click event.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">passed parameter.</param>
        private void SignInButtonClick(object sender, EventArgs e)
        {
            using (DropboxWebBrowser browser = new DropboxWebBrowser())
            {
                browser.SelectedAction = this.action;
                browser.ShowDialog(this);
                this.Action = (DropboxActionImpl)browser.SelectedAction;
            }

            this.OnSettingsValueChanged();
        }
    }
}
