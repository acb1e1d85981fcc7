/*
 * Queues local files and uploads them one by one to a Dropbox folder, reporting progress after
 * each file, and stores its own settings as XML. AddFile fills the queue, and DoAction then builds
 * the service provider, calls Upload for each queued file until Cancel sets the flag, raises
 * ProgressChanged and finally empties the queue. Upload depends on the provider that DoAction
 * creates, so it can only run from there. ReadXml and WriteXml use the same element names, and
 * Save goes through XmlSerializer, which calls WriteXml for the content under the DropboxAction
 * root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Mivolix.Action.Dropbox.Properties;
using Spring.IO;
using Spring.Social.Dropbox.Api;
using Spring.Social.Dropbox.Connect;
using System.ComponentModel;

namespace Mivolix.Action.Dropbox
{
    /// <summary>
    /// The root name is the same one ReadXml passes to SerializationUtility.ParseTree as the
    /// enclosing element.
    /// </summary>
    [XmlRoot("DropboxAction")]
    public class DropboxActionImpl : IXmlSerializable, IAction
    {
        private const string consumerKey = "YOUR_DROPBOX_APP_KEY";
        private const string consumerSecret = "YOUR_DROPBOX_APP_SECRET";
        private const string Sequence = @"XXXXXXXXXXXXX";
        /// <summary>
        /// DoAction reads these files in insertion order and clears the list once its loop
        /// finishes.
        /// </summary>
        private readonly List<IFileInfo> _sendFiles = new List<IFileInfo>();

        /// <summary>
        /// DoAction assigns a new provider each time it has files to send, and Upload reads it.
        /// </summary>
        private DropboxServiceProvider dropboxServiceProvider;
        private IDropbox dropbox;
        /// <summary>
        /// Cancel sets this flag and nothing here resets it, so after Cancel, a later DoAction
        /// skips its loop and only clears the queue.
        /// </summary>
        private bool _shouldCancel;

        #region Properties

        public Uri DestinationUri { get; set; }
        public bool DeleteFileAfterSend { get; set; }
        public MailAddress UserName { get; set; }
        public Guid TypeId
        {
            get { return ActionFactory._dropBoxActionGuid; }
        }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Token { get; set; }
        public string TokenSecret { get; set; }
        public string Folder { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// ReadXml changes only the properties whose elements it finds, so these defaults stay for
        /// any missing element, and each instance gets its own new Id.
        /// </summary>
        public DropboxActionImpl()
        {
            DeleteFileAfterSend = true;
            Name = string.Empty;
            UserName = new MailAddress(@"example@outlook.com");
            Token = string.Empty;
            TokenSecret = string.Empty;
            Folder = string.Empty;
            DestinationUri = new Uri(@"http://dropbox.com");
            Id = Guid.NewGuid();
        }

        #endregion

        #region IXmlSerializable implementation

        /// <summary>
        /// Gets the XML schema.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            // For IXmlSerializable, null means no schema is provided.
            return null;
        }

        /// <summary>
        /// Reads the XML.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public void ReadXml(XmlReader reader)
        {
            // Maps each child element name to a handler that reads that element from the shared
            // reader.
            var elementActions = new Dictionary<string, SerializationUtility.XmlElementFoundEventHandler>();
            // This stays 1.0 unless a Version element is present.
            var schemaVersion = new Version(@"1.0");

            elementActions.Add(@"Version", () =>
            {
                // Version is read as a start tag followed by its text, and SkipElement then deals
                // with what is left of the element.
                reader.ReadStartElement();
                schemaVersion = new Version(reader.ReadString());
                SerializationUtility.SkipElement(reader);
            });

            elementActions.Add(@"Name", () => { Name = reader.ReadElementContentAsString(); });

            // Text that is not a valid GUID makes the Guid constructor throw a FormatException.
            elementActions.Add(@"Id", () => { Id = new Guid(reader.ReadElementContentAsString()); });

            // An invalid address makes MailAddress throw a FormatException.
            elementActions.Add(@"UserName", () => { UserName = new MailAddress(reader.ReadElementContentAsString()); });

            elementActions.Add(@"Token", () => { Token = reader.ReadElementContentAsString(); });

            elementActions.Add(@"TokenSecret", () => { TokenSecret = reader.ReadElementContentAsString(); });

            elementActions.Add(@"Folder", () => { Folder = reader.ReadElementContentAsString(); });

            elementActions.Add(@"DestinationURI", () => { DestinationUri = new Uri(reader.ReadElementContentAsString()); });

            // The element names must match the ones WriteXml uses, including the capitalised
            // "DestinationURI".
            SerializationUtility.ParseTree(reader, elementActions, @"DropboxAction");
        }

        /// <summary>
        /// Writes the XML.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void WriteXml(XmlWriter writer)
        {
            // With a null writer, nothing is written and no exception is thrown.
            if (writer == null) return;

            writer.WriteElementString(@"Version", @"1.0");
            writer.WriteElementString(@"Name", Name);
            // DestinationUri and UserName must not be null here; the constructor sets both.
            writer.WriteElementString(@"DestinationURI", DestinationUri.ToString());
            writer.WriteElementString(@"UserName", UserName.ToString());
            writer.WriteElementString(@"Folder", Folder);

            #region Token

            // Token and TokenSecret are written as they stand, with no call to KeyUtility.
            writer.WriteElementString(@"Token", Token);
            writer.WriteElementString(@"TokenSecret", TokenSecret);

            #endregion

            // The "D" format gives 32 hex digits separated by hyphens, which the Guid constructor
            // in ReadXml accepts.
            writer.WriteElementString(@"Id", Id.ToString(@"D"));
        }

        #endregion

        #region private void Upload(IFileInfo file)

        /// <summary>
        /// 上傳檔案至Dropbox
        /// </summary>
        /// <param name="file">欲上傳的檔案路徑</param>
        /// <exception cref="ActionException">
        /// WebException - 建立連線失敗
        /// InvalidOperationException - 資料讀取或寫入期間發生下列錯誤之一，且尚未接收標頭. 例如是msdn.com連線失敗(當非認證中)
        /// Exception - 除以上兩種Exception之外的狀況
        /// </exception>
        private void Upload(IFileInfo file)
        {
            try
            {
                // A new API client is built from the token pair for every file.
                dropbox = dropboxServiceProvider.GetApi(Token, TokenSecret);

                if (dropbox.IsAuthorized)
                {
                    // Only the file name is kept. For example, Folder "Backup" and file
                    // "C:\data\a.txt" give "Backup/a.txt", and an empty Folder gives "a.txt".
                    string dropboxPath = Folder != string.Empty
                                             ? string.Format(@"{0}/{1}", Folder, Path.GetFileName(file.FileName))
                                             : Path.GetFileName(file.FileName);

                    dropbox.UploadFile(new FileResource(file.FileName), dropboxPath);
                }
                else
                {
                    // This is thrown inside the try block, so the general catch below wraps it in
                    // an ActionException.
                    throw new UnauthorizedAccessException();
                }
            }
            catch (WebException ex)
            {
                // All three catches build the same message: the resource text followed by the
                // inner message in parentheses, with the original exception kept as the inner
                // exception.
                throw new ActionException(Resources.Message_Error_UploadFail + @"(" + ex.Message + @")", ex);
            }
            catch (InvalidOperationException ex)
            {
                throw new ActionException(Resources.Message_Error_UploadFail + @"(" + ex.Message + @")", ex);
            }
            catch (Exception ex)
            {
                throw new ActionException(Resources.Message_Error_UploadFail + @"(" + ex.Message + @")", ex);
            }
        }
        #endregion

        #region IAction Members

        /// <summary>
        /// Perform Action, here is to Upload to Dropbox
        /// </summary>
        public void DoAction()
        {
            // An empty queue returns before the provider is created, and no progress event is
            // raised.
            if (_sendFiles.Count == 0)
            {
                return;
            }

            dropboxServiceProvider = new DropboxServiceProvider(consumerKey, consumerSecret,
                                                                AccessLevel.Full);

            //進行檔案上傳
            for (int i = 0; i < _sendFiles.Count && !_shouldCancel; i++)
            {
                // If Upload throws, the loop stops and the Clear below is skipped, so every queued
                // file stays in the list, including the ones already sent.
                Upload(_sendFiles[i]);
                if (ProgressChanged != null)
                {
                    // The multiplication comes before the integer division. With 3 files, the
                    // progress values are 33, 66 and then 100, and each event carries the file
                    // just sent.
                    ProgressChanged(this, new ProgressChangedEventArgs((i + 1) * 100 / _sendFiles.Count, _sendFiles[i]));
                }
            }

            // This is also reached after a cancel, so files that were never sent are dropped as
            // well.
            _sendFiles.Clear();
        }

        /// <summary>
        /// Adds the file info.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        public void AddFile(IFileInfo fileInfo)
        {
            // There is no check for null or duplicates, so a file added twice is uploaded twice to
            // the same path.
            _sendFiles.Add(fileInfo);
        }

        /// <summary>
        /// Sets the value of parameters in DropboxActionImpl
        /// </summary>
        /// <param name="name">The name of parameter.</param>
        /// <param name="value">The value for parameter..</param>
        /// <exception cref="NotImplementedException"></exception>
        public void SetParameter(string name, object value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Cancel executing DropboxActionImpl
        /// </summary>
        /// <returns></returns>
        public bool Cancel()
        {
            // The flag is checked only between files, so the upload in progress still finishes,
            // and the method returns true.
            _shouldCancel = true;
            return _shouldCancel;
        }

        /// <summary>
        /// Occurs when [progress changed].
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        #endregion

        /// <summary>
        /// Saves the specified file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void Save(string fileName)
        {
            // Because the type implements IXmlSerializable, the serializer writes the
            // DropboxAction root and then calls WriteXml for its content.
            var serializer =
                new XmlSerializer(typeof (DropboxActionImpl));
            // StreamWriter creates or overwrites the file, and disposing it flushes and closes it.
            using (var writer = new StreamWriter(fileName))
            {
                serializer.Serialize(writer, this);
            }
        }
    }
}
