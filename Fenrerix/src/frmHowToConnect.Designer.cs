namespace Fenrerix {

    internal partial class frmHowToConnect : System.Windows.Forms.Form {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblChooseConnectionOptions;
        private System.Windows.Forms.CheckBox chkSharedFolder;
        internal System.Windows.Forms.CheckBox chkNetworkClient;
        private System.Windows.Forms.CheckBox chkWebClient;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Label lblSharedFolder;
        private System.Windows.Forms.Label lblNetworkClient;
        private System.Windows.Forms.Label lblWebClient;
        private System.Windows.Forms.Button buttonHelp;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lblChooseConnectionOptions = new System.Windows.Forms.Label();
            this.chkSharedFolder = new System.Windows.Forms.CheckBox();
            this.chkNetworkClient = new System.Windows.Forms.CheckBox();
            this.chkWebClient = new System.Windows.Forms.CheckBox();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.lblSharedFolder = new System.Windows.Forms.Label();
            this.lblNetworkClient = new System.Windows.Forms.Label();
            this.lblWebClient = new System.Windows.Forms.Label();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblChooseConnectionOptions
            // 
            this.lblChooseConnectionOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblChooseConnectionOptions.Location = new System.Drawing.Point(23, 19);
            this.lblChooseConnectionOptions.Name = "lblChooseConnectionOptions";
            this.lblChooseConnectionOptions.Size = new System.Drawing.Size(458, 80);
            this.lblChooseConnectionOptions.TabIndex = 0;
            this.lblChooseConnectionOptions.Text = "#There are three ways for PR-Tracker clients to connect.";
            // 
            // chkSharedFolder
            // 
            this.chkSharedFolder.AutoSize = true;
            this.chkSharedFolder.Location = new System.Drawing.Point(26, 122);
            this.chkSharedFolder.Name = "chkSharedFolder";
            this.chkSharedFolder.Size = new System.Drawing.Size(15, 14);
            this.chkSharedFolder.TabIndex = 1;
            this.chkSharedFolder.UseVisualStyleBackColor = true;
            // 
            // chkNetworkClient
            // 
            this.chkNetworkClient.AutoSize = true;
            this.chkNetworkClient.Location = new System.Drawing.Point(26, 167);
            this.chkNetworkClient.Name = "chkNetworkClient";
            this.chkNetworkClient.Size = new System.Drawing.Size(15, 14);
            this.chkNetworkClient.TabIndex = 2;
            this.chkNetworkClient.UseVisualStyleBackColor = true;
            // 
            // chkWebClient
            // 
            this.chkWebClient.AutoSize = true;
            this.chkWebClient.Location = new System.Drawing.Point(26, 212);
            this.chkWebClient.Name = "chkWebClient";
            this.chkWebClient.Size = new System.Drawing.Size(15, 14);
            this.chkWebClient.TabIndex = 3;
            this.chkWebClient.UseVisualStyleBackColor = true;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Location = new System.Drawing.Point(322, 284);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 4;
            this.buttonNext.Text = "#Next";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.Location = new System.Drawing.Point(407, 284);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(75, 23);
            this.buttonExit.TabIndex = 5;
            this.buttonExit.Text = "#Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // lblSharedFolder
            // 
            this.lblSharedFolder.Location = new System.Drawing.Point(43, 122);
            this.lblSharedFolder.Name = "lblSharedFolder";
            this.lblSharedFolder.Size = new System.Drawing.Size(406, 35);
            this.lblSharedFolder.TabIndex = 6;
            this.lblSharedFolder.Text = "#Connect directly to the database through shared folder";
            // 
            // lblNetworkClient
            // 
            this.lblNetworkClient.Location = new System.Drawing.Point(43, 167);
            this.lblNetworkClient.Name = "lblNetworkClient";
            this.lblNetworkClient.Size = new System.Drawing.Size(406, 35);
            this.lblNetworkClient.TabIndex = 7;
            this.lblNetworkClient.Text = "#Connect through a channel over the network.";
            // 
            // lblWebClient
            // 
            this.lblWebClient.Location = new System.Drawing.Point(43, 212);
            this.lblWebClient.Name = "lblWebClient";
            this.lblWebClient.Size = new System.Drawing.Size(406, 35);
            this.lblWebClient.TabIndex = 8;
            this.lblWebClient.Text = "#Connect through a web service over the internet or an intranet";
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(237, 284);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 9;
            this.buttonHelp.Text = "#Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // frmHowToConnect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 325);
            this.ControlBox = false;
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.lblWebClient);
            this.Controls.Add(this.lblNetworkClient);
            this.Controls.Add(this.lblSharedFolder);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.chkWebClient);
            this.Controls.Add(this.chkNetworkClient);
            this.Controls.Add(this.chkSharedFolder);
            this.Controls.Add(this.lblChooseConnectionOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHowToConnect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configure PR-Tracker Server";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
