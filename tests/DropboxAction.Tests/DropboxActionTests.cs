/*
 * Tests DropboxActionImpl against the stub's local folder. They cover the XML round trip of its
 * settings, uploading files with progress reports, failing on a missing token or file, and
 * cancelling partway through. Each test instance gets two random temp folders: one for the files
 * it adds and one that it sets as DROPBOX_STUB_DIR. Dispose clears that variable and deletes both
 * folders. Parallel runs are turned off because the environment variable is shared by the whole
 * process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Xml.Serialization;
using Mivolix.Action;
using Mivolix.Action.Dropbox;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DropboxAction.Tests
{
    public class DropboxActionTests : IDisposable
    {
        /// <summary>
        /// This folder is never created here, only by an upload, so its absence shows that nothing
        /// was sent.
        /// </summary>
        private readonly string dropboxDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string filesDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public DropboxActionTests()
        {
            Directory.CreateDirectory(filesDir);
            Environment.SetEnvironmentVariable("DROPBOX_STUB_DIR", dropboxDir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DROPBOX_STUB_DIR", null);
            Directory.Delete(filesDir, true);
            // Tests that send nothing leave no dropbox folder, so it is deleted only if it exists.
            if (Directory.Exists(dropboxDir)) Directory.Delete(dropboxDir, true);
        }

        private class TestFile : IFileInfo
        {
            public string FileName { get; set; }
        }

        /// <summary>
        /// Each name is written into filesDir as "content of NAME" and added to the action. The
        /// exception is "missing.txt", which is added but never written, so that its upload fails.
        /// An empty token leaves the stub client unauthorized.
        /// </summary>
        private DropboxActionImpl ActionWith(string token, string folder, params string[] names)
        {
            var action = new DropboxActionImpl { Token = token, TokenSecret = "secret", Folder = folder };
            foreach (string name in names)
            {
                string path = Path.Combine(filesDir, name);
                if (name != "missing.txt") File.WriteAllText(path, "content of " + name);
                action.AddFile(new TestFile { FileName = path });
            }
            return action;
        }

        [Fact]
        public void SaveAndLoadKeepsEverySettingAndSkipsUnknownElements()
        {
            var action = new DropboxActionImpl
            {
                Name = "Backup", UserName = new MailAddress("me@example.com"), Token = "tok", TokenSecret = "sec",
                Folder = "Docs", DestinationUri = new Uri("http://example.com/box")
            };
            string file = Path.Combine(filesDir, "action.xml");
            action.Save(file);
            // An unknown element with a child is placed before Name, so that reading must skip the
            // whole subtree and still read every setting after it.
            File.WriteAllText(file, File.ReadAllText(file).Replace("<Name>", "<Extra><Inner>x</Inner></Extra><Name>"));

            DropboxActionImpl read;
            using (var reader = new StreamReader(file))
                read = (DropboxActionImpl)new XmlSerializer(typeof(DropboxActionImpl)).Deserialize(reader);

            Assert.Equal(action.Name, read.Name);
            Assert.Equal(action.Id, read.Id);
            Assert.Equal(action.UserName, read.UserName);
            Assert.Equal(action.Token, read.Token);
            Assert.Equal(action.TokenSecret, read.TokenSecret);
            Assert.Equal(action.Folder, read.Folder);
            Assert.Equal(action.DestinationUri, read.DestinationUri);
        }

        [Fact]
        public void DoActionUploadsEachFileIntoTheFolderAndReportsProgress()
        {
            // With the folder "Docs/Sub", the stub trims any leading slash and combines the rest
            // under DROPBOX_STUB_DIR, creating the nested folders.
            var action = ActionWith("token", "Docs/Sub", "a.txt", "b.txt");
            var reports = new List<int>();
            action.ProgressChanged += (sender, e) => reports.Add(e.ProgressPercentage);

            action.DoAction();

            Assert.Equal("content of a.txt", File.ReadAllText(Path.Combine(dropboxDir, "Docs", "Sub", "a.txt")));
            Assert.Equal("content of b.txt", File.ReadAllText(Path.Combine(dropboxDir, "Docs", "Sub", "b.txt")));
            // With two files the reports are the percent done after each one: 1 of 2 gives 50, and
            // 2 of 2 gives 100.
            Assert.Equal(new[] { 50, 100 }, reports);
        }

        [Fact]
        public void DoActionFailsOnAMissingFileAndSendsNothingWithoutAToken()
        {
            var unauthorized = Assert.Throws<ActionException>(() => ActionWith("", "", "a.txt").DoAction());
            Assert.StartsWith("上傳檔案失敗!", unauthorized.Message);
            // The unauthorized action throws before anything reaches the stub folder.
            Assert.False(Directory.Exists(dropboxDir));

            var failing = ActionWith("token", "", "missing.txt");
            var ex = Assert.Throws<ActionException>(() => failing.DoAction());
            Assert.StartsWith("上傳檔案失敗!", ex.Message);

            // Once the folder setting is empty, the file lands at the root of DROPBOX_STUB_DIR.
            ActionWith("token", "", "a.txt").DoAction();
            Assert.True(File.Exists(Path.Combine(dropboxDir, "a.txt")));
        }

        [Fact]
        public void CancelStopsTheUploadAfterTheCurrentFile()
        {
            var action = ActionWith("token", "Docs", "a.txt", "b.txt", "c.txt");
            var reports = new List<int>();
            action.ProgressChanged += (sender, e) =>
            {
                reports.Add(e.ProgressPercentage);
                Assert.Equal("a.txt", Path.GetFileName(((IFileInfo)e.UserState).FileName));
                // Cancelling inside the first report stops the upload. With three files that
                // report is 1 of 3, which gives 33 in whole percent.
                action.Cancel();
            };

            action.DoAction();

            Assert.Equal(new[] { 33 }, reports);
            Assert.Equal(new[] { "a.txt" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(dropboxDir, "Docs")), Path.GetFileName));
        }
    }
}
