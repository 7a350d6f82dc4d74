/*
 * Dialog that asks for the path of a prtracker.key file and closes with OK only after the path
 * passes its checks; callers then read it through PrtrackerKeyPath. The constructor replaces the
 * designer's placeholder captions with text from Program.Text. Browse fills the text box from a
 * file picker, Next validates the path, and Cancel closes with Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Fenrerix
{
	/// <summary>
	/// Summary description for frmImportDatabase.
	/// </summary>
	internal class frmImportDatabase : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textPrtrackerKeyPath;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label lblImportInformation;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	
		internal frmImportDatabase()
		{
			InitializeComponent();
		
			this.Text =		Program.Text.ImportPrtracker5xxDatabase;
			lblPath.Text =	Program.Text.PathOfPrtrackerKeyFile;
			lblImportInformation.Text =	 Program.Text.ImportInformation;
			buttonBrowse.Text = Program.Text.BrowseWDot;
			buttonNext.Text = Program.Text.Next;
			buttonCancel.Text = Program.Text.Cancel;
		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.textPrtrackerKeyPath = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.lblPath = new System.Windows.Forms.Label();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.lblImportInformation = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textPrtrackerKeyPath
			// 
			this.textPrtrackerKeyPath.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.textPrtrackerKeyPath.Location = new System.Drawing.Point(28, 112);
			this.textPrtrackerKeyPath.Name = "textPrtrackerKeyPath";
			this.textPrtrackerKeyPath.Size = new System.Drawing.Size(334, 20);
			this.textPrtrackerKeyPath.TabIndex = 0;
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.buttonBrowse.Location = new System.Drawing.Point(381, 111);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(90, 23);
			this.buttonBrowse.TabIndex = 1;
			this.buttonBrowse.Text = "#&Browse ...";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// lblPath
			// 
			this.lblPath.AutoSize = true;
			this.lblPath.Location = new System.Drawing.Point(25, 96);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new System.Drawing.Size(129, 13);
			this.lblPath.TabIndex = 2;
			this.lblPath.Text = "#Path of prtracker.key file";
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonNext.Location = new System.Drawing.Point(305, 244);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(75, 23);
			this.buttonNext.TabIndex = 5;
			this.buttonNext.Text = "#Next";
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(396, 244);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "#Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// lblImportInformation
			// 
			this.lblImportInformation.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblImportInformation.Location = new System.Drawing.Point(25, 22);
			this.lblImportInformation.Name = "lblImportInformation";
			this.lblImportInformation.Size = new System.Drawing.Size(446, 54);
			this.lblImportInformation.TabIndex = 7;
			this.lblImportInformation.Text = "#This import utility only imports PR-Tracker project that are in in Access format" +
				".  If any of your projects are using SQL Server, convert them to Access first us" +
				"ing PR-Tracker 5.xx.";
			// 
			// frmImportDatabase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(494, 290);
			this.ControlBox = false;
			this.Controls.Add(this.lblImportInformation);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.lblPath);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.textPrtrackerKeyPath);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmImportDatabase";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "#Import PR-Tracker 5.xx Database";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Returns the text box contents. After a successful Next, this is trimmed and names a file
		/// that existed when it was checked.
		/// </summary>
		internal string PrtrackerKeyPath
		{
			get{ return textPrtrackerKeyPath.Text; }
		}
		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent ("Browse_Click");
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			// The picker lists files matching *.KEY under the label *.key. Windows file matching
			// ignores case, so lowercase names are listed too.
			openFileDialog1.Filter = "*.key|*.KEY";
			DialogResult rc = openFileDialog1.ShowDialog();
			if (rc == DialogResult.OK)
			{
				textPrtrackerKeyPath.Text = openFileDialog1.FileName;
			}		
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent ("Next_Click");

			textPrtrackerKeyPath.Focus();

			// The trimmed path is written back into the box, so the user sees it and
			// PrtrackerKeyPath returns it.
			textPrtrackerKeyPath.Text = textPrtrackerKeyPath.Text.Trim();

			if (textPrtrackerKeyPath.Text == "")
			{
				UIMessageBox.Show( Program.Text.MsgEnterPrtrackerKeyPath, Program.Text.InvalidInput, MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;			
			}

			FileInfo f = new FileInfo(textPrtrackerKeyPath.Text);
			// Only the file name part is compared, and case is ignored. "C:\Data\PRTRACKER.KEY"
			// passes, while "C:\Data\old.key" gets the same prompt as an empty path.
			if (f.Name.ToLower() != "prtracker.key")
			{
				UIMessageBox.Show( Program.Text.MsgEnterPrtrackerKeyPath, Program.Text.InvalidInput, MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;			
			}


			if (!File.Exists(textPrtrackerKeyPath.Text))
			{
				string msg = String.Format( Program.Text.MsgFileDoesntExists,  textPrtrackerKeyPath.Text);
				UIMessageBox.Show( msg,  Program.Text.InvalidInput, 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
			DialogResult = DialogResult.OK;
		
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent ("Cancel_Click");
			DialogResult = DialogResult.Cancel;		
		}
	}
}
