namespace Fenrerix
{
	public partial class ProblemReportForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MenuStrip menuMain;
		private System.Windows.Forms.ToolStripMenuItem menuFile;
		private System.Windows.Forms.ToolStripMenuItem menuSave;
		private System.Windows.Forms.ToolStripMenuItem menuPrint;
		private System.Windows.Forms.ToolStripMenuItem menuPrevious;
		private System.Windows.Forms.ToolStripMenuItem menuNext;
		private System.Windows.Forms.ToolStripMenuItem menuGotoProblem;
		private System.Windows.Forms.ToolStripMenuItem menuClose;
		private System.Windows.Forms.ToolStripMenuItem menuEdit;
		private System.Windows.Forms.ToolStripMenuItem menuCut;
		private System.Windows.Forms.ToolStripMenuItem menuCopy;
		private System.Windows.Forms.ToolStripMenuItem menuPaste;
		private System.Windows.Forms.ToolStripMenuItem menuSelectAll;
		private System.Windows.Forms.ToolStripMenuItem menuInsertHyperlink;
		private System.Windows.Forms.ToolStripMenuItem menuEditHyperlink;
		private System.Windows.Forms.ToolStripMenuItem menuAttach;
		private System.Windows.Forms.ToolStripMenuItem menuAttachDocument;
		private System.Windows.Forms.ToolStripMenuItem menuSaveAttachmentAs;
		private System.Windows.Forms.Panel panelFields;
		private System.Windows.Forms.TabControl tabMemos;
		private System.Windows.Forms.StatusStrip statusBar;
		private System.Windows.Forms.ToolStripStatusLabel statusText;
		private System.Windows.Forms.ToolStripStatusLabel statusProtected;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// The menu items are named by the keys that MemoControl enables and disables.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuMain = new System.Windows.Forms.MenuStrip();
			this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSave = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPrevious = new System.Windows.Forms.ToolStripMenuItem();
			this.menuNext = new System.Windows.Forms.ToolStripMenuItem();
			this.menuGotoProblem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuClose = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCut = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.menuInsertHyperlink = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditHyperlink = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAttach = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAttachDocument = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSaveAttachmentAs = new System.Windows.Forms.ToolStripMenuItem();
			this.panelFields = new System.Windows.Forms.Panel();
			this.tabMemos = new System.Windows.Forms.TabControl();
			this.statusBar = new System.Windows.Forms.StatusStrip();
			this.statusText = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusProtected = new System.Windows.Forms.ToolStripStatusLabel();
			this.menuMain.SuspendLayout();
			this.statusBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuMain
			// 
			this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuFile, this.menuEdit, this.menuAttach });
			this.menuMain.Name = "menuMain";
			// 
			// menuFile
			// 
			this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuSave, this.menuPrint, this.menuPrevious, this.menuNext, this.menuGotoProblem, this.menuClose });
			this.menuFile.Name = "File";
			this.menuSave.Name = "Save";
			this.menuSave.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			this.menuPrint.Name = "Print";
			this.menuPrint.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
			this.menuPrint.Click += new System.EventHandler(this.menuPrint_Click);
			this.menuPrevious.Name = "Previous";
			this.menuPrevious.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up;
			this.menuPrevious.Click += new System.EventHandler(this.menuPrevious_Click);
			this.menuNext.Name = "Next";
			this.menuNext.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down;
			this.menuNext.Click += new System.EventHandler(this.menuNext_Click);
			this.menuGotoProblem.Name = "Goto Problem";
			this.menuGotoProblem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G;
			this.menuGotoProblem.Click += new System.EventHandler(this.menuGotoProblem_Click);
			this.menuClose.Name = "Close";
			this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
			// 
			// menuEdit
			// 
			this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuCut, this.menuCopy, this.menuPaste, this.menuSelectAll, this.menuInsertHyperlink, this.menuEditHyperlink });
			this.menuEdit.Name = "Edit";
			this.menuCut.Name = "Cut";
			this.menuCut.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X;
			this.menuCut.Click += new System.EventHandler(this.menuCut_Click);
			this.menuCopy.Name = "Copy";
			this.menuCopy.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
			this.menuCopy.Click += new System.EventHandler(this.menuCopy_Click);
			this.menuPaste.Name = "Paste";
			this.menuPaste.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
			this.menuPaste.Click += new System.EventHandler(this.menuPaste_Click);
			this.menuSelectAll.Name = "Select All";
			this.menuSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);
			this.menuInsertHyperlink.Name = "Insert Hyperlink";
			this.menuInsertHyperlink.Click += new System.EventHandler(this.menuInsertHyperlink_Click);
			this.menuEditHyperlink.Name = "Edit Hyperlink";
			this.menuEditHyperlink.Click += new System.EventHandler(this.menuEditHyperlink_Click);
			// 
			// menuAttach
			// 
			this.menuAttach.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuAttachDocument, this.menuSaveAttachmentAs });
			this.menuAttach.Name = "Attach";
			this.menuAttachDocument.Name = "Attach Document";
			this.menuAttachDocument.Click += new System.EventHandler(this.menuAttachDocument_Click);
			this.menuSaveAttachmentAs.Name = "Save Attachment As";
			this.menuSaveAttachmentAs.Click += new System.EventHandler(this.menuSaveAttachmentAs_Click);
			// 
			// panelFields
			// 
			this.panelFields.AutoScroll = true;
			this.panelFields.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelFields.Name = "panelFields";
			this.panelFields.Size = new System.Drawing.Size(660, 200);
			this.panelFields.TabIndex = 0;
			// 
			// tabMemos
			// 
			this.tabMemos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMemos.Name = "tabMemos";
			this.tabMemos.TabIndex = 1;
			// 
			// statusBar
			// 
			this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.statusText, this.statusProtected });
			this.statusBar.Name = "statusBar";
			this.statusText.Name = "StatusText";
			this.statusText.Spring = true;
			this.statusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.statusProtected.Name = "Protected";
			this.statusProtected.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.statusProtected.Visible = false;
			// 
			// ProblemReportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(660, 520);
			this.Controls.Add(this.tabMemos);
			this.Controls.Add(this.panelFields);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.menuMain);
			this.MainMenuStrip = this.menuMain;
			this.Name = "ProblemReportForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
			this.Activated += new System.EventHandler(this.ProblemReportForm_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProblemReportForm_FormClosed);
			this.Load += new System.EventHandler(this.ProblemReportForm_Load);
			this.menuMain.ResumeLayout(false);
			this.menuMain.PerformLayout();
			this.statusBar.ResumeLayout(false);
			this.statusBar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
