/*
 * Dialog that creates an IIS virtual directory for a folder containing prtracker.asmx. On load it
 * reads the local IIS web servers through the IIS directory provider into the combo box, showing
 * each ServerComment and keeping the server entry's name as the value. It also proposes a
 * PrtrackerWebService folder under the application's startup path. Next checks the folder and the
 * file, asks SetupHelper to create the directory, warns if the chosen site is not running, and
 * closes with OK. Skip closes with Cancel.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.DirectoryServices;

namespace Fenrerix
{
	internal class frmCreatePrtrackerWebService : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ComboBox comboWebsites;
        private System.Windows.Forms.Label lblWebsite;
		private System.Windows.Forms.Label lblVirtualDirectoryName;
		private System.Windows.Forms.TextBox textVirtualDirectoryName;
		private System.Windows.Forms.Label lblFolder;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonSkip;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.TextBox textPrtrackerAsmxFolder;
		private System.Windows.Forms.Label lblCreateVirtualDirectoryMessage;
		
		public frmCreatePrtrackerWebService()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Replaces the designer captions with texts from Program.Text.
            lblCreateVirtualDirectoryMessage.Text = Program.Text.MsgCreateVirtualDirectory;
            lblWebsite.Text = Program.Text.Website;
            lblVirtualDirectoryName.Text = Program.Text.VirtualDirectoryName;
            lblFolder.Text = Program.Text.FolderContainingPrtrackerAsmx;
            buttonHelp.Text = Program.Text.HelpWAmp;
            buttonNext.Text = Program.Text.Next;
            buttonSkip.Text = Program.Text.SkipWAmp;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCreatePrtrackerWebService));
            this.comboWebsites = new System.Windows.Forms.ComboBox();
            this.lblWebsite = new System.Windows.Forms.Label();
            this.lblVirtualDirectoryName = new System.Windows.Forms.Label();
            this.textVirtualDirectoryName = new System.Windows.Forms.TextBox();
            this.lblFolder = new System.Windows.Forms.Label();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonSkip = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.textPrtrackerAsmxFolder = new System.Windows.Forms.TextBox();
            this.lblCreateVirtualDirectoryMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboWebsites
            // 
            this.comboWebsites.FormattingEnabled = true;
            this.comboWebsites.Location = new System.Drawing.Point(28, 152);
            this.comboWebsites.Name = "comboWebsites";
            this.comboWebsites.Size = new System.Drawing.Size(284, 21);
            this.comboWebsites.TabIndex = 0;
            // 
            // lblWebsite
            // 
            this.lblWebsite.AutoSize = true;
            this.lblWebsite.Location = new System.Drawing.Point(25, 136);
            this.lblWebsite.Name = "lblWebsite";
            this.lblWebsite.Size = new System.Drawing.Size(53, 13);
            this.lblWebsite.TabIndex = 1;
            this.lblWebsite.Text = "#Website";
            // 
            // lblVirtualDirectoryName
            // 
            this.lblVirtualDirectoryName.AutoSize = true;
            this.lblVirtualDirectoryName.Location = new System.Drawing.Point(25, 183);
            this.lblVirtualDirectoryName.Name = "lblVirtualDirectoryName";
            this.lblVirtualDirectoryName.Size = new System.Drawing.Size(119, 13);
            this.lblVirtualDirectoryName.TabIndex = 2;
            this.lblVirtualDirectoryName.Text = "#Virtual Directory Name";
            // 
            // textVirtualDirectoryName
            // 
            this.textVirtualDirectoryName.Location = new System.Drawing.Point(28, 198);
            this.textVirtualDirectoryName.Name = "textVirtualDirectoryName";
            this.textVirtualDirectoryName.Size = new System.Drawing.Size(284, 20);
            this.textVirtualDirectoryName.TabIndex = 3;
            this.textVirtualDirectoryName.Text = "PrtrackerWebService";
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(25, 227);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(167, 13);
            this.lblFolder.TabIndex = 4;
            this.lblFolder.Text = "#Folder containing prtracker.asmx";
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(237, 284);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 5;
            this.buttonHelp.Text = "#&Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonSkip
            // 
            this.buttonSkip.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonSkip.Location = new System.Drawing.Point(407, 284);
            this.buttonSkip.Name = "buttonSkip";
            this.buttonSkip.Size = new System.Drawing.Size(75, 23);
            this.buttonSkip.TabIndex = 6;
            this.buttonSkip.Text = "#&Skip";
            this.buttonSkip.UseVisualStyleBackColor = true;
            this.buttonSkip.Click += new System.EventHandler(this.buttonSkip_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(322, 284);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 7;
            this.buttonNext.Text = "#&Next";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // textPrtrackerAsmxFolder
            // 
            this.textPrtrackerAsmxFolder.Location = new System.Drawing.Point(28, 243);
            this.textPrtrackerAsmxFolder.Name = "textPrtrackerAsmxFolder";
            this.textPrtrackerAsmxFolder.Size = new System.Drawing.Size(284, 20);
            this.textPrtrackerAsmxFolder.TabIndex = 8;
            // 
            // lblCreateVirtualDirectoryMessage
            // 
            this.lblCreateVirtualDirectoryMessage.Location = new System.Drawing.Point(25, 20);
            this.lblCreateVirtualDirectoryMessage.Name = "lblCreateVirtualDirectoryMessage";
            this.lblCreateVirtualDirectoryMessage.Size = new System.Drawing.Size(457, 104);
            this.lblCreateVirtualDirectoryMessage.TabIndex = 9;
            this.lblCreateVirtualDirectoryMessage.Text = resources.GetString("lblCreateVirtualDirectoryMessage.Text");
            // 
            // frmCreatePrtrackerWebService
            // 
            this.AcceptButton = this.buttonNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonSkip;
            this.ClientSize = new System.Drawing.Size(502, 323);
            this.ControlBox = false;
            this.Controls.Add(this.lblCreateVirtualDirectoryMessage);
            this.Controls.Add(this.textPrtrackerAsmxFolder);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonSkip);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.textVirtualDirectoryName);
            this.Controls.Add(this.lblVirtualDirectoryName);
            this.Controls.Add(this.lblWebsite);
            this.Controls.Add(this.comboWebsites);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreatePrtrackerWebService";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmCreatePrtrackerWebService";
            this.Load += new System.EventHandler(this.frmCreatePrtrackerWebService_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void buttonSkip_Click(object sender, System.EventArgs e)
		{
            ExManager.AddEvent("buttonSkip_Click");
			// Closes the modal dialog with Cancel; the designer also gives this button
			// DialogResult Cancel and makes it the CancelButton.
			this.DialogResult = DialogResult.Cancel;
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
            ExManager.AddEvent("buttonNext_Click");
			// The folder text is trimmed both here and in the existence test, so stray spaces do
			// not break the path.
			string prtrackerAsmxLocation = textPrtrackerAsmxFolder.Text.Trim() + @"\prtracker.asmx";
			// On a missing folder the dialog warns, moves focus to the folder box and stays open,
			// because no DialogResult is set.
			if (! System.IO.Directory.Exists(textPrtrackerAsmxFolder.Text.Trim())) 
			{
                string message = string.Format(Program.Text.MsgFolderDoesntExists, textPrtrackerAsmxFolder.Text.Trim());
				UIMessageBox.Show(message, Program.Text.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textPrtrackerAsmxFolder.Focus();
				return;
			}
			if (! System.IO.File.Exists(prtrackerAsmxLocation))
			{
				UIMessageBox.Show(Program.Text.MsgNoPrtrackerAsmxInFolder, Program.Text.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			try 
			{
				// WebsiteEnumeration is the selected server's entry name, not its displayed
				// ServerComment.
				SetupHelper.CreateVirtualDirectory(WebsiteEnumeration, VirtualDirectoryName, PrtrackerAsmxFolder);
			}
			catch (Exception ex) 
			{
				// An existing directory is recognized only by this message text; it gives a
				// warning and the dialog stays open, while any other exception is thrown on.
				if (ex.Message.Contains("Cannot create a file when that file already exists"))
				{
                    string message = string.Format(Program.Text.MsgVirtualDirectoryAlreadyExists, VirtualDirectoryName);
                    UIMessageBox.Show(message, Program.Text.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				else
					throw ex;
			}
			
			// Matching "start" accepts both "starting" and "started". A site in any other state
			// only produces a warning, and the dialog still closes with OK because the directory
			// was already created.
			if (! this.GetWebsiteStatus(this.WebsiteEnumeration).Contains("start") )
			{
                string message = string.Format(Program.Text.MsgWebsiteIsntRunning, comboWebsites.Text);
                UIMessageBox.Show(message, Program.Text.ConfigurePrtrackerServer, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			this.DialogResult = DialogResult.OK;
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonHelp_Click");
		}

		public string PrtrackerAsmxFolder 
		{
			get { return this.textPrtrackerAsmxFolder.Text.Trim(); }
			set { this.textPrtrackerAsmxFolder.Text = value; }
		}
		public string VirtualDirectoryName
		{
			get { return this.textVirtualDirectoryName.Text.Trim(); }
		}
		public string WebsiteEnumeration
		{
			// The value comes from the "WebSite" property set as the combo box's ValueMember.
			get { return this.comboWebsites.SelectedValue.ToString(); }
		}
		
		/// <summary>
		/// Keeps only children of W3SVC whose schema class is IIsWebServer, and uses the first
		/// ServerComment value as each server's display name.
		/// </summary>
		private ArrayList GetWebsites() 
		{
			ArrayList websites = new ArrayList();
            DirectoryEntry entry = new DirectoryEntry(@"IIS://localhost/W3SVC");
			foreach(DirectoryEntry child in entry.Children)
			{
				if (child.SchemaClassName == "IIsWebServer") 
				{
					WebSiteData webSiteData = new WebSiteData();
					webSiteData.WebSite = child.Name;
					webSiteData.WebSiteName = child.Properties["ServerComment"][0].ToString();
                    websites.Add(webSiteData);
                }
            }
            return websites;
        }

		/// <summary>
		/// Exposes properties rather than public fields because WinForms binding resolves
		/// DisplayMember and ValueMember through properties.
		/// </summary>
		private struct WebSiteData
		{
			private string website;
			private string websiteName;
			public string WebSite { get { return this.website;} set {this.website = value;} }
			public string WebSiteName { get {return websiteName;} set {this.websiteName = value;} }
		}

        private void frmCreatePrtrackerWebService_Load(object sender, System.EventArgs e)
        {
            // The data source is set first, then the members that pick which properties to display
            // and to use as the value.
            this.comboWebsites.DataSource = GetWebsites();
            this.comboWebsites.DisplayMember = "WebSiteName";
            this.comboWebsites.ValueMember = "WebSite";
            this.comboWebsites.Refresh();
            this.textPrtrackerAsmxFolder.Text = Application.StartupPath + @"\PrtrackerWebService";
        }

		private string GetWebsiteStatus (string websiteEnumeration) 
		{
			string websiteFunction = @"IIS://localhost/W3SVC/" + websiteEnumeration;
            DirectoryEntry entry = new DirectoryEntry(websiteFunction);
            // Refreshing the cache makes the ServerState read reflect the server's current state
            // rather than a cached one.
            entry.RefreshCache();
			int status = Convert.ToInt32(entry.InvokeGet("ServerState"));
			// ServerState values 1 to 6 map to named states; any other value reads as
			// "continuing".
			string statusDesc = 
				status == 1   ? "starting" :
				status == 2   ? "started"  :
				status == 3   ? "stopping" :
				status == 4   ? "stopped"  :
				status == 5   ? "pausing" :
				status == 6   ? "paused"  :
				/* default */ "continuing" ;
            return statusDesc;
		}
	}
}
