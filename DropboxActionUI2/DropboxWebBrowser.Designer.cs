namespace DropboxActionUI2
{
    using System;
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// Dropbox web browser.
    /// </summary>
    public partial class DropboxWebBrowser
    {
        #region Fields

        /// <summary>
        /// Designer components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Web browser.
        /// </summary>
        private System.Windows.Forms.WebBrowser webBrowser;

        #endregion Fields

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the form's controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();

            // webBrowser
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(430, 404);
            this.webBrowser.TabIndex = 0;

            // DropboxWebBrowser
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 404);
            this.Controls.Add(this.webBrowser);
            this.MinimumSize = new System.Drawing.Size(446, 381);
            this.Name = "DropboxWebBrowser";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dropbox";
            this.Load += new System.EventHandler(this.DropboxWebBrowserLoad);
            this.ResumeLayout(false);
        }
    }
}
