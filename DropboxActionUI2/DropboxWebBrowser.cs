namespace DropboxActionUI2
{
    using System;
    using System.Windows.Forms;
    using Mivolix.Action.Dropbox;

    /// <summary>
    /// Dropbox web browser.
    /// </summary>
    public partial class DropboxWebBrowser : Form
    {
        /// <summary>
        /// Host list box.
        /// </summary>
        private ListBox _dropboxHostList;

        /// <summary>
        /// current action.
        /// </summary>
        public DropboxActionImpl _currentAction = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="DropboxWebBrowser"/> class.
        /// </summary>
        public DropboxWebBrowser()
        {
            this.InitializeComponent();
            // The sign-in finishes inside this handler, and the handler is detached again when the
            // form closes.
            this.webBrowser.Navigated += this.WebBrowserNavigated;
            this.Closed += this.DropboxWebBrowserClosed;
        }

        /// <summary>
        /// Gets or sets selected action.
        /// </summary>
        /// <value>selected action.</value>
        public Mivolix.Action.IAction SelectedAction
        {
            get
            {
                // Each read builds a new action object, so callers never share one instance
                // through this property.
                return this.CreateAction();
            }

            set
            {
                // Values of other action types are ignored, and the connection properties keep
                // their current values.
                if (value is DropboxActionImpl)
                {
                    this.UpdateSetting((DropboxActionImpl)value);
                }
            }
        }

        /// <summary>
        /// Update setting
        /// </summary>
        /// <param name="value">updated value.</param>
        private void UpdateSetting(DropboxActionImpl value)
        {
            // Loads the saved account, token, secret and folder into the form's properties.
            this.UserName = value.UserName;
            this.Token = value.Token;
            this.TokenSecret = value.TokenSecret;
            this.Folder = value.Folder;
        }


        /// <summary>
        /// Gets or sets a value indicating whether show as runner.
        /// </summary>
        /// <value>show as runner.</value>
        public bool ShowAsRunner
        {
           get;
           set;
        }

        #region Connect
        /// <summary>
        /// Gets or sets UserName.
        /// </summary>
        /// <value>UserName id.</value>
        public System.Net.Mail.MailAddress UserName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Token.
        /// </summary>
        /// <value>Token information.</value>
        public string Token
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Secret.
        /// </summary>
        /// <value>Secret information.</value>
        public string TokenSecret
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Folder.
        /// </summary>
        /// <value>Folder.</value>
        public string Folder
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Create action.
        /// </summary>
        /// <returns>created IAction.</returns>
        private DropboxActionImpl CreateAction()
        {
            DropboxActionImpl action = new DropboxActionImpl();
            // With no current action, the new action is built from the form's own properties,
            // which the sign-in fills.
            if (null == this._currentAction)
            {
                action.Folder = this.Folder;
                action.Name = string.Empty;
                action.UserName = this.UserName;
                action.Token = this.Token;
                action.TokenSecret = this.TokenSecret;
            }
            else
            {
                // When an action is being edited, its folder also overwrites the form's Folder
                // property, and its Id and Name carry over.
                action.Folder = this.Folder = this._currentAction.Folder;
                action.Id = this._currentAction.Id;
                action.Name = this._currentAction.Name;
                action.UserName = this._currentAction.UserName;
                action.Token = this._currentAction.Token;
                action.TokenSecret = this._currentAction.TokenSecret;
            }

            return action;
        }
    }
}
