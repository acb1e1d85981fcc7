namespace DropboxActionUI2
{
    using System;
    using System.Net.Mail;
    using System.Windows.Forms;
    using Mivolix.Action.Dropbox;
    using Spring.Social.Dropbox.Api;
    using Spring.Social.OAuth1;
    using Spring.Social.Dropbox.Connect;

    /// <summary>
    /// Dropbox web browser.
    /// </summary>
    public partial class DropboxWebBrowser : Form
    {
        #region Fields

        /// <summary>
        /// Dropbox application key.
        /// </summary>
        private const string CONSUMER_KEY = "YOUR_DROPBOX_APP_KEY";

        /// <summary>
        /// Dropbox application secret.
        /// </summary>
        private const string CONSUMER_SECRET = "YOUR_DROPBOX_APP_SECRET";

        /// <summary>
        /// Dropbox OAuth1 parameters.
        /// </summary>
        private readonly OAuth1Parameters parameters = new OAuth1Parameters();

        /// <summary>
        /// dropbox service provider.
        /// </summary>
        private DropboxServiceProvider dropboxServiceProvider;

        /// <summary>
        /// OAuth token.
        /// </summary>
        private OAuthToken oauthToken;
        #endregion Fields

        /// <summary>
        /// Dropbox web browser closed event.
        /// </summary>
        /// <param name="sender">the object that raised the event.</param>
        /// <param name="e">event parameter.</param>
        private void DropboxWebBrowserClosed(object sender, System.EventArgs e)
        {
            // Detaching stops later navigations from running the token exchange after the form has
            // closed.
            if (null != this.webBrowser)
            {
                this.webBrowser.Navigated -= this.WebBrowserNavigated;
            }

            this.CreateAction();
        }

        /// <summary>
        /// Web browser Navigated event.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">passed parameter.</param>
        private void WebBrowserNavigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // The request token is exchanged only after the browser reaches the authorize-submit
            // page, once the user has approved access.
            if (this.webBrowser.Url.AbsoluteUri.StartsWith("https://www.dropbox.com/1/oauth/authorize_submit"))
            {
                // This wraps the request token fetched on load, with no verifier.
                AuthorizedRequestToken requestToken = new AuthorizedRequestToken(this.oauthToken, null);
                OAuthToken accessToken = this.dropboxServiceProvider.OAuthOperations.ExchangeForAccessToken(requestToken, null);

                // If the token value is empty, the dialog stays open and the stored properties are
                // left unchanged.
                if (!string.IsNullOrEmpty(accessToken.Value))
                {
                    this.Token = accessToken.Value;
                    this.TokenSecret = accessToken.Secret;
                    // The API is built from the new token pair, so the profile read belongs to the
                    // account that just signed in.
                    IDropbox service = this.dropboxServiceProvider.GetApi(accessToken.Value, accessToken.Secret);

                    DropboxProfile dropboxProfile = service.GetUserProfile();
                    // MailAddress throws if the profile e-mail is null, empty or malformed.
                    this.UserName = new MailAddress(dropboxProfile.Email);

                    // Logging out clears the browser session, so the next sign-in has to ask for
                    // credentials again.
                    this.webBrowser.Navigate("https://www.dropbox.com/logout");
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Dropbox web browser Load event.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">passed parameter.</param>
        private void DropboxWebBrowserLoad(object sender, EventArgs e)
        {
            // Logging out first keeps an earlier browser session from being reused for this
            // authorization.
            this.webBrowser.Navigate("https://www.dropbox.com/logout");
            this.dropboxServiceProvider = new DropboxServiceProvider(CONSUMER_KEY, CONSUMER_SECRET, AccessLevel.AppFolder);
            // The request token is kept in a field because the exchange in WebBrowserNavigated
            // needs it later.
            this.oauthToken = this.dropboxServiceProvider.OAuthOperations.FetchRequestToken(string.Empty, null);

            string authenticateUrl = this.dropboxServiceProvider.OAuthOperations.BuildAuthorizeUrl(this.oauthToken.Value, this.parameters);
            this.webBrowser.Navigate(authenticateUrl);
        }

    }
}
