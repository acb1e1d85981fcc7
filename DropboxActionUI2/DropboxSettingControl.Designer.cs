namespace DropboxActionUI2
{
    /// <summary>
    /// Dropbox setting panel.
    /// </summary>
    public partial class DropboxSettingControl
    {
        #region Fields

        /// <summary>
        /// Designer components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Account e-mail address.
        /// </summary>
        private System.Windows.Forms.Label userNameLabel;

        /// <summary>
        /// Dropbox folder.
        /// </summary>
        private System.Windows.Forms.TextBox folderTextBox;

        /// <summary>
        /// Sign-in button.
        /// </summary>
        private System.Windows.Forms.Button signInButton;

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
        /// Initializes the control's views.
        /// </summary>
        private void InitializeComponent()
        {
            this.userNameLabel = new System.Windows.Forms.Label();
            this.folderTextBox = new System.Windows.Forms.TextBox();
            this.signInButton = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // userNameLabel
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Location = new System.Drawing.Point(3, 8);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.TabIndex = 0;

            // folderTextBox
            this.folderTextBox.Location = new System.Drawing.Point(3, 30);
            this.folderTextBox.Name = "folderTextBox";
            this.folderTextBox.Size = new System.Drawing.Size(260, 20);
            this.folderTextBox.TabIndex = 1;
            this.folderTextBox.TextChanged += new System.EventHandler(this.FolderTextBoxTextChanged);

            // signInButton
            this.signInButton.Location = new System.Drawing.Point(3, 58);
            this.signInButton.Name = "signInButton";
            this.signInButton.Size = new System.Drawing.Size(100, 23);
            this.signInButton.TabIndex = 2;
            this.signInButton.Text = "Sign in";
            this.signInButton.Click += new System.EventHandler(this.SignInButtonClick);

            // DropboxSettingControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.folderTextBox);
            this.Controls.Add(this.signInButton);
            this.Name = "DropboxSettingControl";
            this.Size = new System.Drawing.Size(270, 90);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
