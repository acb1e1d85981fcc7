// Stand-in for the Spring.Social.Dropbox client and the Dropbox service, which can't be had here:
// only the members that the plug-in calls. The service's side is a folder on this machine:
// DROPBOX_STUB_DIR, else "dropbox" under the temp folder; the account's address is DROPBOX_STUB_EMAIL.
// The sign-in page is a sign-in service and is not rebuilt.
using System;
using System.IO;
using Spring.IO;
using Spring.Social.Dropbox.Api;
using Spring.Social.OAuth1;

namespace Spring.IO
{
    /// <summary>A file on this machine.</summary>
    public class FileResource
    {
        public FileResource(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}

namespace Spring.Social.OAuth1
{
    public class OAuth1Parameters
    {
    }

    public class OAuthToken
    {
        public OAuthToken(string value, string secret)
        {
            Value = value;
            Secret = secret;
        }

        public string Value { get; private set; }
        public string Secret { get; private set; }
    }

    public class AuthorizedRequestToken
    {
        public AuthorizedRequestToken(OAuthToken requestToken, string verifier)
        {
            RequestToken = requestToken;
            Verifier = verifier;
        }

        public OAuthToken RequestToken { get; private set; }
        public string Verifier { get; private set; }
    }

    public class OAuth1Operations
    {
        public OAuthToken FetchRequestToken(string callbackUrl, OAuth1Parameters parameters)
        {
            // The stub makes a random token locally and ignores the callback URL and parameters,
            // whereas the real client asks the Dropbox service for a request token.
            return NewToken();
        }

        public string BuildAuthorizeUrl(string requestToken, OAuth1Parameters parameters)
        {
            return "https://www.dropbox.com/1/oauth/authorize?oauth_token=" + Uri.EscapeDataString(requestToken);
        }

        public OAuthToken ExchangeForAccessToken(AuthorizedRequestToken requestToken, OAuth1Parameters parameters)
        {
            // The verifier and request token are ignored, and a fresh random pair is returned; the
            // real client exchanges them with the service.
            return NewToken();
        }

        private static OAuthToken NewToken()
        {
            return new OAuthToken(Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N"));
        }
    }
}

namespace Spring.Social.Dropbox.Api
{
    public class Entry
    {
    }

    public class DropboxProfile
    {
        public string Email { get; set; }
    }

    public interface IDropbox
    {
        bool IsAuthorized { get; }
        Entry UploadFile(FileResource file, string path);
        DropboxProfile GetUserProfile();
    }

    /// <summary>The account's files, kept in a folder on this machine.</summary>
    internal class DropboxFolder : IDropbox
    {
        private readonly string accessToken;
        private readonly string accessTokenSecret;

        public DropboxFolder(string accessToken, string accessTokenSecret)
        {
            this.accessToken = accessToken;
            this.accessTokenSecret = accessTokenSecret;
        }

        public bool IsAuthorized
        {
            get { return !string.IsNullOrEmpty(accessToken) && !string.IsNullOrEmpty(accessTokenSecret); }
        }

        public Entry UploadFile(FileResource file, string path)
        {
            string root = Environment.GetEnvironmentVariable("DROPBOX_STUB_DIR");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Path.GetTempPath(), "dropbox");
            }

            string target = Path.Combine(root, path.TrimStart('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file.Path, target, true);
            return new Entry();
        }

        public DropboxProfile GetUserProfile()
        {
            return new DropboxProfile { Email = Environment.GetEnvironmentVariable("DROPBOX_STUB_EMAIL") };
        }
    }
}

namespace Spring.Social.Dropbox.Connect
{
    public enum AccessLevel
    {
        Full,
        AppFolder
    }

    public class DropboxServiceProvider
    {
        /// <summary>
        /// The consumer key, secret and access level are ignored here.
        /// </summary>
        public DropboxServiceProvider(string consumerKey, string consumerSecret, AccessLevel accessLevel)
        {
            OAuthOperations = new OAuth1Operations();
        }

        public OAuth1Operations OAuthOperations { get; private set; }

        public IDropbox GetApi(string accessToken, string accessTokenSecret)
        {
            // Calls go to a local folder rather than the Dropbox API.
            return new DropboxFolder(accessToken, accessTokenSecret);
        }
    }
}
