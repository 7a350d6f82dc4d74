/*
 * Lets the user pick a project, query, view, two HTML templates and an output directory, keep
 * those choices in .prh XML settings files, and run HTML generation through
 * Program.GenerateHTMLFiles. The current choices live in m_Settings, the current file path in
 * m_PrhPathname (empty means untitled), and m_SettingsChanged marks unsaved edits. Control edits
 * set that flag through the TextChanged handlers, and loading or saving clears it. Menu clicks go
 * through MenuTools_Click to one method per command. New, Open, a recent file, Exit and closing
 * the window first ask to save through SaveChanges when the flag is set.
 */
namespace Fenrerix {
	using System;
	using System.IO;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	using Infragistics.Win.UltraWinToolbars;

	/// <summary>
	/// Serve as the main window of the HTML report generator form.
	/// </summary>
	internal class HTMLGeneratorForm : Form {

		private System.Windows.Forms.Button buttonBrowseHTMLDirectory;
		private System.Windows.Forms.Button buttonBrowseListHTMLTemplate;
		private System.Windows.Forms.Button buttonBrowseReportHTMLTemplate;
		private System.Windows.Forms.Label labelDirectory;
		private System.Windows.Forms.Label labelPLTemplate;
		private System.Windows.Forms.Label labelPRTemplate;
		private System.Windows.Forms.Label labelView;
		private System.Windows.Forms.Label labelQuery;
		private System.Windows.Forms.Label labelProject;
		private System.Windows.Forms.StatusBarPanel stbPanel2;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		public System.Windows.Forms.StatusBar StatusBarMessage;
		public System.Windows.Forms.ComboBox comboView;
		public System.Windows.Forms.ComboBox comboQuery;
		public System.Windows.Forms.TextBox textBoxReportListHTMLTemplate;
		public System.Windows.Forms.TextBox textBoxReportHTMLTemplate;
		public System.Windows.Forms.ComboBox comboProject;
		public System.Windows.Forms.Button buttonGenerateHTML;
		public System.Windows.Forms.TextBox textBoxDirectory;
		private System.Windows.Forms.Panel HTMLGeneratorForm_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _HTMLGeneratorForm_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _HTMLGeneratorForm_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _HTMLGeneratorForm_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _HTMLGeneratorForm_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.ImageList imageListMain;
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager MenuTools;

		/// <summary>
		/// Holds MenuTools and imageListMain, which InitializeComponent creates with this
		/// container, so Dispose releases them with it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Disposes the container only when called with disposing true; base.Dispose then handles
		/// the form and its child controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing	&& components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar toolbarMain = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainToolbar");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolbarFile = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolbarHelp = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
			Infragistics.Win.UltraWinToolbars.ButtonTool toolNew = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.Appearance appearanceNew = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool toolAbout = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
			Infragistics.Win.Appearance appearanceAbout = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolFile = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileNew = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileOpen = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileSave = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileSaveAs = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save As");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileMakeTemplate = new Infragistics.Win.UltraWinToolbars.ButtonTool("Make Problem List Template");
			Infragistics.Win.UltraWinToolbars.ListTool fileUserFileList = new Infragistics.Win.UltraWinToolbars.ListTool("UserFileList");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileExit = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
			Infragistics.Win.UltraWinToolbars.ButtonTool toolOpen = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
			Infragistics.Win.Appearance appearanceOpen = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolHelp = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpContents = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contents");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpAbout = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
			Infragistics.Win.UltraWinToolbars.ButtonTool toolContents = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contents");
			Infragistics.Win.Appearance appearanceContents = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool toolExit = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
			Infragistics.Win.Appearance appearanceExit = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool toolSave = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.Appearance appearanceSave = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool toolSaveAs = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save As");
			Infragistics.Win.Appearance appearanceSaveAs = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool toolMakeTemplate = new Infragistics.Win.UltraWinToolbars.ButtonTool("Make Problem List Template");
			Infragistics.Win.UltraWinToolbars.ListTool toolUserFileList = new Infragistics.Win.UltraWinToolbars.ListTool("UserFileList");
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HTMLGeneratorForm));
			this.buttonBrowseHTMLDirectory = new System.Windows.Forms.Button();
			this.buttonBrowseListHTMLTemplate = new System.Windows.Forms.Button();
			this.buttonBrowseReportHTMLTemplate = new System.Windows.Forms.Button();
			this.buttonGenerateHTML = new System.Windows.Forms.Button();
			this.comboView = new System.Windows.Forms.ComboBox();
			this.comboQuery = new System.Windows.Forms.ComboBox();
			this.labelDirectory = new System.Windows.Forms.Label();
			this.textBoxDirectory = new System.Windows.Forms.TextBox();
			this.textBoxReportListHTMLTemplate = new System.Windows.Forms.TextBox();
			this.textBoxReportHTMLTemplate = new System.Windows.Forms.TextBox();
			this.labelPLTemplate = new System.Windows.Forms.Label();
			this.labelPRTemplate = new System.Windows.Forms.Label();
			this.labelView = new System.Windows.Forms.Label();
			this.labelQuery = new System.Windows.Forms.Label();
			this.comboProject = new System.Windows.Forms.ComboBox();
			this.labelProject = new System.Windows.Forms.Label();
			this.StatusBarMessage = new System.Windows.Forms.StatusBar();
			this.stbPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.MenuTools = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.imageListMain = new System.Windows.Forms.ImageList(this.components);
			this.HTMLGeneratorForm_Fill_Panel = new System.Windows.Forms.Panel();
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.stbPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MenuTools)).BeginInit();
			this.HTMLGeneratorForm_Fill_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonBrowseHTMLDirectory
			// 
			this.buttonBrowseHTMLDirectory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonBrowseHTMLDirectory.Location = new System.Drawing.Point(413, 268);
			this.buttonBrowseHTMLDirectory.Name = "buttonBrowseHTMLDirectory";
			this.buttonBrowseHTMLDirectory.Size = new System.Drawing.Size(87, 23);
			this.buttonBrowseHTMLDirectory.TabIndex = 24;
			this.buttonBrowseHTMLDirectory.Text = "#&Browse...";
			this.buttonBrowseHTMLDirectory.Click += new System.EventHandler(this.buttonHTMLDirectory_Click);
			// 
			// buttonBrowseListHTMLTemplate
			// 
			this.buttonBrowseListHTMLTemplate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonBrowseListHTMLTemplate.Location = new System.Drawing.Point(413, 220);
			this.buttonBrowseListHTMLTemplate.Name = "buttonBrowseListHTMLTemplate";
			this.buttonBrowseListHTMLTemplate.Size = new System.Drawing.Size(87, 23);
			this.buttonBrowseListHTMLTemplate.TabIndex = 21;
			this.buttonBrowseListHTMLTemplate.Text = "#&Browse...";
			this.buttonBrowseListHTMLTemplate.Click += new System.EventHandler(this.buttonListHTMLTemplate_Click);
			// 
			// buttonBrowseReportHTMLTemplate
			// 
			this.buttonBrowseReportHTMLTemplate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonBrowseReportHTMLTemplate.Location = new System.Drawing.Point(413, 172);
			this.buttonBrowseReportHTMLTemplate.Name = "buttonBrowseReportHTMLTemplate";
			this.buttonBrowseReportHTMLTemplate.Size = new System.Drawing.Size(87, 23);
			this.buttonBrowseReportHTMLTemplate.TabIndex = 18;
			this.buttonBrowseReportHTMLTemplate.Text = "#&Browse...";
			this.buttonBrowseReportHTMLTemplate.Click += new System.EventHandler(this.buttonBrowseReportHTMLTemplate_Click);
			// 
			// buttonGenerateHTML
			// 
			this.buttonGenerateHTML.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonGenerateHTML.Location = new System.Drawing.Point(187, 308);
			this.buttonGenerateHTML.Name = "buttonGenerateHTML";
			this.buttonGenerateHTML.Size = new System.Drawing.Size(152, 24);
			this.buttonGenerateHTML.TabIndex = 26;
			this.buttonGenerateHTML.Text = "#&Generate HTML Files";
			this.buttonGenerateHTML.Click += new System.EventHandler(this.buttonGenerateHTML_Click);
			// 
			// comboView
			// 
			this.comboView.Location = new System.Drawing.Point(23, 124);
			this.comboView.Name = "comboView";
			this.comboView.Size = new System.Drawing.Size(368, 21);
			this.comboView.TabIndex = 15;
			this.comboView.TextChanged += new System.EventHandler(this.comboView_TextChanged);
			// 
			// comboQuery
			// 
			this.comboQuery.Location = new System.Drawing.Point(23, 76);
			this.comboQuery.Name = "comboQuery";
			this.comboQuery.Size = new System.Drawing.Size(368, 21);
			this.comboQuery.TabIndex = 14;
			this.comboQuery.TextChanged += new System.EventHandler(this.comboQuery_TextChanged);
			// 
			// labelDirectory
			// 
			this.labelDirectory.Location = new System.Drawing.Point(23, 252);
			this.labelDirectory.Name = "labelDirectory";
			this.labelDirectory.Size = new System.Drawing.Size(304, 16);
			this.labelDirectory.TabIndex = 27;
			this.labelDirectory.Text = "#&Directory where html files should be saved:";
			// 
			// textBoxDirectory
			// 
			this.textBoxDirectory.Location = new System.Drawing.Point(23, 268);
			this.textBoxDirectory.Name = "textBoxDirectory";
			this.textBoxDirectory.Size = new System.Drawing.Size(368, 20);
			this.textBoxDirectory.TabIndex = 23;
			this.textBoxDirectory.TextChanged += new System.EventHandler(this.textBoxDirectory_TextChanged);
			// 
			// textBoxReportListHTMLTemplate
			// 
			this.textBoxReportListHTMLTemplate.Location = new System.Drawing.Point(23, 220);
			this.textBoxReportListHTMLTemplate.Name = "textBoxReportListHTMLTemplate";
			this.textBoxReportListHTMLTemplate.Size = new System.Drawing.Size(368, 20);
			this.textBoxReportListHTMLTemplate.TabIndex = 19;
			this.textBoxReportListHTMLTemplate.TextChanged += new System.EventHandler(this.textBoxReportListHTMLTemplate_TextChanged);
			// 
			// textBoxReportHTMLTemplate
			// 
			this.textBoxReportHTMLTemplate.Location = new System.Drawing.Point(23, 172);
			this.textBoxReportHTMLTemplate.Name = "textBoxReportHTMLTemplate";
			this.textBoxReportHTMLTemplate.Size = new System.Drawing.Size(368, 20);
			this.textBoxReportHTMLTemplate.TabIndex = 17;
			this.textBoxReportHTMLTemplate.TextChanged += new System.EventHandler(this.textBoxReportHTMLTemplate_TextChanged);
			// 
			// labelPLTemplate
			// 
			this.labelPLTemplate.Location = new System.Drawing.Point(23, 204);
			this.labelPLTemplate.Name = "labelPLTemplate";
			this.labelPLTemplate.Size = new System.Drawing.Size(304, 16);
			this.labelPLTemplate.TabIndex = 25;
			this.labelPLTemplate.Text = "#Problem &List HTML Template:";
			// 
			// labelPRTemplate
			// 
			this.labelPRTemplate.Location = new System.Drawing.Point(23, 156);
			this.labelPRTemplate.Name = "labelPRTemplate";
			this.labelPRTemplate.Size = new System.Drawing.Size(304, 16);
			this.labelPRTemplate.TabIndex = 22;
			this.labelPRTemplate.Text = "#Problem &Report HTML Template:";
			// 
			// labelView
			// 
			this.labelView.Location = new System.Drawing.Point(23, 108);
			this.labelView.Name = "labelView";
			this.labelView.Size = new System.Drawing.Size(304, 16);
			this.labelView.TabIndex = 20;
			this.labelView.Text = "#&View (to select sorting order):";
			// 
			// labelQuery
			// 
			this.labelQuery.Location = new System.Drawing.Point(23, 60);
			this.labelQuery.Name = "labelQuery";
			this.labelQuery.Size = new System.Drawing.Size(304, 16);
			this.labelQuery.TabIndex = 16;
			this.labelQuery.Text = "#&Query (to select the subset of problem report to output):";
			// 
			// comboProject
			// 
			this.comboProject.Location = new System.Drawing.Point(23, 28);
			this.comboProject.Name = "comboProject";
			this.comboProject.Size = new System.Drawing.Size(368, 21);
			this.comboProject.TabIndex = 12;
			this.comboProject.TextChanged += new System.EventHandler(this.comboProject_TextChanged);
			// 
			// labelProject
			// 
			this.labelProject.Location = new System.Drawing.Point(23, 12);
			this.labelProject.Name = "labelProject";
			this.labelProject.Size = new System.Drawing.Size(360, 16);
			this.labelProject.TabIndex = 13;
			this.labelProject.Text = "#&Project";
			// 
			// StatusBarMessage
			// 
			this.StatusBarMessage.Location = new System.Drawing.Point(0, 377);
			this.StatusBarMessage.Name = "StatusBarMessage";
			this.StatusBarMessage.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				this.stbPanel2});
			this.StatusBarMessage.ShowPanels = true;
			this.StatusBarMessage.Size = new System.Drawing.Size(526, 22);
			this.StatusBarMessage.TabIndex = 28;
			// 
			// stbPanel2
			// 
			this.stbPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.stbPanel2.Name = "stbPanel2";
			this.stbPanel2.Width = 510;
			// 
			// openFileDialog
			// 
			this.openFileDialog.FileName = "openFileDialog1";
			// 
			// MenuTools
			// 
			this.MenuTools.DesignerFlags = 1;
			this.MenuTools.DockWithinContainer = this;
			this.MenuTools.ImageListSmall = this.imageListMain;
			this.MenuTools.LockToolbars = true;
			this.MenuTools.MenuAnimationStyle = Infragistics.Win.UltraWinToolbars.MenuAnimationStyle.Slide;
			this.MenuTools.ShowFontNamesInFont = false;
			this.MenuTools.ShowFullMenusDelay = 0;
			this.MenuTools.ShowQuickCustomizeButton = false;
			this.MenuTools.ShowToolTips = false;
			toolbarMain.DockedColumn = 0;
			toolbarMain.DockedRow = 0;
			toolbarMain.IsMainMenuBar = true;
			toolbarMain.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			toolbarMain.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			toolbarMain.Text = "MainToolbar";
			toolbarMain.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				toolbarFile,
				toolbarHelp});
			this.MenuTools.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
				toolbarMain});
			appearanceNew.Image = 0;
			toolNew.SharedProps.AppearancesSmall.Appearance = appearanceNew;
			toolNew.SharedProps.Caption = "#New";
			toolNew.SharedProps.CustomizerCaption = "#New";
			toolNew.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			appearanceAbout.Image = 6;
			toolAbout.SharedProps.AppearancesSmall.Appearance = appearanceAbout;
			toolAbout.SharedProps.Caption = "#About";
			toolFile.SharedProps.Caption = "#File";
			fileSave.InstanceProps.IsFirstInGroup = true;
			fileMakeTemplate.InstanceProps.IsFirstInGroup = true;
			fileUserFileList.InstanceProps.IsFirstInGroup = true;
			fileExit.InstanceProps.IsFirstInGroup = true;
			toolFile.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				fileNew,
				fileOpen,
				fileSave,
				fileSaveAs,
				fileMakeTemplate,
				fileUserFileList,
				fileExit});
			appearanceOpen.Image = 1;
			toolOpen.SharedProps.AppearancesSmall.Appearance = appearanceOpen;
			toolOpen.SharedProps.Caption = "#Open";
			toolOpen.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			toolHelp.SharedProps.Caption = "#Help";
			toolHelp.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				helpContents,
				helpAbout});
			appearanceContents.Image = 5;
			toolContents.SharedProps.AppearancesSmall.Appearance = appearanceContents;
			toolContents.SharedProps.Caption = "#Contents";
			toolContents.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F1;
			appearanceExit.Image = 4;
			toolExit.SharedProps.AppearancesSmall.Appearance = appearanceExit;
			toolExit.SharedProps.Caption = "#Exit";
			toolExit.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			appearanceSave.Image = 2;
			toolSave.SharedProps.AppearancesSmall.Appearance = appearanceSave;
			toolSave.SharedProps.Caption = "#Save";
			toolSave.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			appearanceSaveAs.Image = 3;
			toolSaveAs.SharedProps.AppearancesSmall.Appearance = appearanceSaveAs;
			toolSaveAs.SharedProps.Caption = "#Save As ...";
			toolMakeTemplate.SharedProps.Caption = "#Make Problem List Template";
			toolUserFileList.MoreItemsText = "#More Files...";
			toolUserFileList.SharedProps.Caption = "#UserFileList";
			this.MenuTools.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				toolNew,
				toolAbout,
				toolFile,
				toolOpen,
				toolHelp,
				toolContents,
				toolExit,
				toolSave,
				toolSaveAs,
				toolMakeTemplate,
				toolUserFileList});
			this.MenuTools.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.MenuTools_Click);
			// 
			// imageListMain
			// 
			// Blank placeholder images: Mono can't keep an ImageListStreamer in the .resx.
			for (int i = 0; i < 7; i++) this.imageListMain.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.imageListMain.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListMain.Images.SetKeyName(0, "New.png");
			this.imageListMain.Images.SetKeyName(1, "Open.png");
			this.imageListMain.Images.SetKeyName(2, "Save.png");
			this.imageListMain.Images.SetKeyName(3, "Save-As.png");
			this.imageListMain.Images.SetKeyName(4, "Exit.png");
			this.imageListMain.Images.SetKeyName(5, "Help-2.png");
			this.imageListMain.Images.SetKeyName(6, "About.png");
			// 
			// HTMLGeneratorForm_Fill_Panel
			// 
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.buttonBrowseHTMLDirectory);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.buttonBrowseListHTMLTemplate);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.buttonBrowseReportHTMLTemplate);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.buttonGenerateHTML);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.comboView);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.comboQuery);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.labelDirectory);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.textBoxDirectory);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.textBoxReportListHTMLTemplate);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.textBoxReportHTMLTemplate);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.labelPLTemplate);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.labelPRTemplate);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.labelView);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.labelQuery);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.comboProject);
			this.HTMLGeneratorForm_Fill_Panel.Controls.Add(this.labelProject);
			this.HTMLGeneratorForm_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.HTMLGeneratorForm_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.HTMLGeneratorForm_Fill_Panel.Location = new System.Drawing.Point(0, 24);
			this.HTMLGeneratorForm_Fill_Panel.Name = "HTMLGeneratorForm_Fill_Panel";
			this.HTMLGeneratorForm_Fill_Panel.Size = new System.Drawing.Size(526, 353);
			this.HTMLGeneratorForm_Fill_Panel.TabIndex = 29;
			// 
			// _HTMLGeneratorForm_Toolbars_Dock_Area_Left
			// 
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 24);
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Left.Name = "_HTMLGeneratorForm_Toolbars_Dock_Area_Left";
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 353);
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.MenuTools;
			// 
			// _HTMLGeneratorForm_Toolbars_Dock_Area_Right
			// 
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(526, 24);
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Right.Name = "_HTMLGeneratorForm_Toolbars_Dock_Area_Right";
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 353);
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.MenuTools;
			// 
			// _HTMLGeneratorForm_Toolbars_Dock_Area_Top
			// 
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Top.Name = "_HTMLGeneratorForm_Toolbars_Dock_Area_Top";
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(526, 24);
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.MenuTools;
			// 
			// _HTMLGeneratorForm_Toolbars_Dock_Area_Bottom
			// 
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 377);
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Bottom.Name = "_HTMLGeneratorForm_Toolbars_Dock_Area_Bottom";
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(526, 0);
			this._HTMLGeneratorForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.MenuTools;
			// 
			// HTMLGeneratorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(526, 399);
			this.Controls.Add(this.HTMLGeneratorForm_Fill_Panel);
			this.Controls.Add(this._HTMLGeneratorForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._HTMLGeneratorForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._HTMLGeneratorForm_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._HTMLGeneratorForm_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this.StatusBarMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "HTMLGeneratorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "#HTML Report Generator 6.0";
			this.Load += new System.EventHandler(this.HTMLGeneratorForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HTMLGeneratorForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.stbPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MenuTools)).EndInit();
			this.HTMLGeneratorForm_Fill_Panel.ResumeLayout(false);
			this.HTMLGeneratorForm_Fill_Panel.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The combo TextChanged handlers write straight into this object. Save, Save As and
		/// Generate replace it with a fresh snapshot from CopyPrhSettingsFromForm.
		/// </summary>
		private PrhSettings m_Settings = new PrhSettings();
		/// <summary>
		/// Set by the TextChanged handlers and cleared after every load, reset or successful save.
		/// SaveChanges reads it to tell whether a save really happened.
		/// </summary>
		private bool m_SettingsChanged = false;
		/// <summary>
		/// Gives the last backslash-separated segment of the path. For example
		/// "C:\Data\PRH\weekly.prh" gives "weekly.prh". An empty path gives the localized Untitled
		/// text.
		/// </summary>
		private string m_PrhFilename {
			get {
				if (m_PrhPathname == string.Empty) return Program.Text.Untitled;
				string[] lines = m_PrhPathname.Split('\\');
				return lines[lines.Length - 1];
			}
		}

		/// <summary>
		/// Full path of the .prh file being edited. Empty means untitled, which makes
		/// menuSave_Click fall through to Save As.
		/// </summary>
		private string m_PrhPathname = "";
		/// <summary>
		/// The getter returns only the file name from m_PrhFilename, while the setter stores a full
		/// path.
		/// </summary>
		private string PrhPathname {
			get { return m_PrhFilename; }
			set { m_PrhPathname = value; }
		}

		/// <summary>
		/// The path is still empty here, so the first caption ends with the Untitled text.
		/// </summary>
		public HTMLGeneratorForm() {
			InitializeComponent();
			this.Text = MakeCaption();
		}

		// Event handler

		void HTMLGeneratorForm_Load(object sender, EventArgs e) {
			// Captions are localized and the combos are filled before any settings are applied, so
			// that names loaded from a file can match the list items.
			LocalizeToolsCaptions();
			LoadDefaultValues();
			// A .prh named on the command line opens in the window.
			if (Program.CurrentPrhSettings != null) {
				// Settings already read from a .prh given on the command line replace the
				// defaults, and their path becomes the current file.
				m_PrhPathname = Program.CurrentPrhPathname;
				m_Settings = Program.CurrentPrhSettings;
				LoadPrhSettingsToForm(m_Settings);
			}
			// Selecting the default combo items and loading settings both fire TextChanged
			// handlers that set the flag. Clearing it here keeps a freshly opened window from
			// asking to save.
			m_SettingsChanged = false;
			UpdateRecentFileListMenus();
		}

		// Go to the html report template
		void buttonBrowseReportHTMLTemplate_Click(object sender, EventArgs e) {
			ExManager.AddEventTag("buttonBrowseForProblemReportTemplate_Click");
			//If there isn't the directory HTML Templates in userappdata then create it
			if (!Directory.Exists(Program.UserAppDataFolder + Path.DirectorySeparatorChar + "HTML Templates")) {
				// The folder is created so that the dialog can open in it on first use.
				Directory.CreateDirectory(Program.UserAppDataFolder + Path.DirectorySeparatorChar + "HTML Templates");
			}
			openFileDialog.InitialDirectory = Program.UserAppDataFolder + Path.DirectorySeparatorChar + "HTML Templates";
			openFileDialog.AddExtension = true;
			openFileDialog.FileName = "";
			openFileDialog.Filter = "HTML Files *.html|*.HTML";
			// Only OK copies the chosen path. The text box's TextChanged handler then marks the
			// settings as changed.
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				textBoxReportHTMLTemplate.Text = openFileDialog.FileName;
		}

		// Go to the html list template
		void buttonListHTMLTemplate_Click(object sender, EventArgs e) {
			ExManager.AddEventTag("buttonBrowseForProblemListTemplate_Click");
			//If there isn't the directory HTML Templates in userappdata then create it
			if (!Directory.Exists(Program.UserAppDataFolder + Path.DirectorySeparatorChar + "HTML Templates")) {
				Directory.CreateDirectory(Program.UserAppDataFolder + Path.DirectorySeparatorChar + "HTML Templates");
			}
			openFileDialog.InitialDirectory = Program.UserAppDataFolder + Path.DirectorySeparatorChar + "HTML Templates";
			openFileDialog.FileName = "";
			openFileDialog.AddExtension = true;
			openFileDialog.Filter = "HTML Files *.html|*.HTML";
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				textBoxReportListHTMLTemplate.Text = openFileDialog.FileName;
		}

		// Go to the output directory
		void buttonHTMLDirectory_Click(object sender, EventArgs e) {
			ExManager.AddEventTag("buttonBrowseForOutputDirectoryTemplate_Click");
			// The dialog always starts at the user app-data folder, whatever the text box already
			// holds.
			folderBrowserDialog.SelectedPath = Program.UserAppDataFolder;
			if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
				textBoxDirectory.Text = folderBrowserDialog.SelectedPath;
		}

		/// <summary>
		/// Needs at least one project: with an empty project list, setting
		/// comboProject.SelectedIndex to 0 throws ArgumentOutOfRangeException.
		/// </summary>
		void LoadDefaultValues() {
			//fill combobox with project names
			foreach (ProjectItem list in Program.Key.ProjectList) {
				comboProject.Items.Add(list.Name);
			}
			comboProject.SelectedIndex = 0;
			// The fixed list-all query and the default view are added and selected before the
			// saved names are appended, so each stays at index 0.
			comboQuery.Items.Add(Program.Text.ListAllProblems);
			comboQuery.SelectedIndex = 0;
			comboView.Items.Add(Program.Text.DefaultViewInHtml);
			comboView.SelectedIndex = 0;
			//add from queryList
			foreach (Query list in Program.QuerySettings.QueryList) {
				comboQuery.Items.Add(list.Name);
			}
			//add from viewList
			foreach (View list in Program.ViewSettings.ViewList) {
				comboView.Items.Add(list.Name);
			}
		}

		/// <summary>
		/// Pushes the saved values into the controls. The path must already be set, because the
		/// caption and the recent-file update both read it.
		/// </summary>
		void LoadPrhSettingsToForm( PrhSettings prhSettings ) {
			textBoxReportHTMLTemplate.Text = prhSettings.HtmlPRTemplate;
			textBoxReportListHTMLTemplate.Text = prhSettings.HtmlPLTemplate;
			textBoxDirectory.Text = prhSettings.HtmlDirectory;
			comboQuery.Text = prhSettings.QueryName;
			comboView.Text = prhSettings.ViewName;
			comboProject.Text = prhSettings.ProjectName;
			this.Text = string.Format("{0} - {1}", Program.Text.HTMLReportGenerator, m_PrhFilename);
			//make red if errors
			if (!Program.VerifyProject(prhSettings.ProjectName)) {
				comboProject.ForeColor = Color.Red;
				comboProject.Tag = comboProject.SelectedIndex.ToString();
			}

			if (!Program.VerifyQuery(prhSettings.QueryName)) {
				comboQuery.ForeColor = Color.Red;
				comboQuery.Tag = comboQuery.SelectedIndex.ToString();
			}

			if (!Program.VerifyView(prhSettings.ViewName)) {
				comboView.ForeColor = Color.Red;
				comboView.Tag = comboView.SelectedIndex.ToString();
			}

			UpdateFileMenu(m_PrhPathname);
			// Writing the controls above fired TextChanged handlers, so the flag is cleared after
			// them.
			m_SettingsChanged = false;
			StatusBarMessage.Text = string.Empty;
		}

		/// <summary>
		/// Starts an untitled document: it keeps the current combo choices, empties the report
		/// template and the directory, and sets the list template to the localized None text.
		/// </summary>
		void Reset() {
			m_Settings.HtmlPRTemplate = "";
			m_Settings.HtmlPLTemplate = Program.Text.None;
			m_Settings.HtmlDirectory = "";
			m_Settings.QueryName = comboQuery.Text;
			m_Settings.ViewName = comboView.Text;
			m_Settings.ProjectName = comboProject.Text;
			LoadPrhSettingsToForm(m_Settings);
			// Pending messages are processed before the flag is cleared, so handlers raised by the
			// control updates cannot leave it set.
			Application.DoEvents();
			m_SettingsChanged = false;
			Debug.Print("m_SettingsChanged=false");
			StatusBarMessage.Text = string.Empty;
			// The path is emptied only after LoadPrhSettingsToForm, and MakeCaption then shows the
			// Untitled text.
			m_PrhPathname = string.Empty;
			this.Text = MakeCaption();
		}

		void LocalizeToolsCaptions() {
			//localize menutext
			MenuTools.Tools["File"].SharedProps.Caption = Program.Text.FileWAmp;
			MenuTools.Tools["New"].SharedProps.Caption = Program.Text.New;
			MenuTools.Tools["Open"].SharedProps.Caption = Program.Text.OpenWDot;
			MenuTools.Tools["Exit"].SharedProps.Caption = Program.Text.Exit;
			MenuTools.Tools["Save"].SharedProps.Caption = Program.Text.Save;
			MenuTools.Tools["Save As"].SharedProps.Caption = Program.Text.SaveAs;
			MenuTools.Tools["Make Problem List Template"].SharedProps.Caption = Program.Text.MakeProblemListTemplateWDot;
			MenuTools.Tools["About"].SharedProps.Caption = Program.Text.About;
			MenuTools.Tools["Help"].SharedProps.Caption = Program.Text.HelpWAmp;
			MenuTools.Tools["Contents"].SharedProps.Caption = Program.Text.Contents;

			//localize buttons and labels
			labelDirectory.Text = Program.Text.DirToSaveTextFiles;
			labelPLTemplate.Text = Program.Text.ProblemListHTMLTemplate;
			labelPRTemplate.Text = Program.Text.ProblemReportHTMLTemplate;
			labelQuery.Text = Program.Text.QueryToSelect;
			labelView.Text = Program.Text.ViewToSelect;
			labelProject.Text = Program.Text.Project;
			buttonBrowseReportHTMLTemplate.Text = Program.Text.BrowseWDot;
			buttonBrowseHTMLDirectory.Text = Program.Text.BrowseWDot;
			buttonBrowseListHTMLTemplate.Text = Program.Text.BrowseWDot;
			buttonGenerateHTML.Text = Program.Text.GenerateHTMLFiles;

		} //LocalizeTools

		// Func
		void menuContents_Click() {
			//call for prtracker help
			Help.ShowHelp(this, Application.StartupPath + @"\Prtracker.chm", HelpNavigator.Topic, "HTMLReportGenerator.html");
		}

		// Func
		void menuAbout_Click() {
			frmAbout fAbout = null;
			try {
				//open the about box
				fAbout = new frmAbout();
				// The About box is shown modally and then disposed in the finally block.
				fAbout.ShowDialog(this);
			}
			finally {
				fAbout.Dispose();
			}
		}

		void menuNew_Click() {
			//create a new report
			if (m_SettingsChanged) {
				// Cancel, including a save the user abandoned, leaves the current settings
				// untouched.
				DialogResult result = SaveChanges();
				if (result == DialogResult.Cancel) return;
			}
			// Clearing this flag makes later Open commands ask about unsaved changes again.
			Program.IsFromCommandLine = false;
			Reset();
		}

		DialogResult SaveChanges() {
			// Yes saves the settings, No discards them and continues, and Cancel stops the caller.
			DialogResult Result = UIMessageBox.Show(Program.Text.MsgSaveChanges, Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (Result == DialogResult.Yes) {
				// On Yes, if the settings are still unsaved afterwards (for example the user
				// cancels the Save As dialog inside menuSave_Click), Cancel is returned so the caller stops.
				menuSave_Click();
				if (m_SettingsChanged) Result = DialogResult.Cancel;
			}
			return Result;
		}

		void menuOpen_Click() {
			ExManager.AddEvent("menuOpen_Click");
			try {
				// While the program still counts as started from the command line, Open skips the
				// unsaved-changes prompt.
				if (!Program.IsFromCommandLine && m_SettingsChanged) {
					DialogResult result = SaveChanges();
					if (result == DialogResult.Cancel) return;
				}
				//Prompt for the file name
				openFileDialog.RestoreDirectory = true;
				openFileDialog.AddExtension = true;
				openFileDialog.InitialDirectory = Program.UserAppDataFolder + Path.DirectorySeparatorChar + "PRH";
				openFileDialog.Filter = "*.prh|*.PRH";
				// Prefilling the name with the wildcard makes the dialog list only .prh files at
				// first.
				openFileDialog.FileName = "*.prh";
				if (openFileDialog.ShowDialog(this) == DialogResult.OK) {
					// The file is read first, then the path is set before LoadPrhSettingsToForm so
					// that it gives the caption and the recent list the new file. Any exception
					// while loading is shown and logged, and the form keeps what it showed before.
					PrhSettings loadedSettings = Helper<PrhSettings>.LoadFromXmlFile(openFileDialog.FileName);
					m_PrhPathname = openFileDialog.FileName;
					this.Text = MakeCaption();
					m_Settings = loadedSettings;
					LoadPrhSettingsToForm(m_Settings);
				}
			}catch (Exception err) { ExManager.LogException(err); ExManager.DisplayException(err); }
		}

		void menuSave_Click() {
			// An untitled document is saved through Save As. Otherwise the form is snapshotted and
			// written over the current file.
			if (m_PrhPathname == "") menuSaveAs_Click();
			else {
				m_Settings = CopyPrhSettingsFromForm();
				Helper<PrhSettings>.SaveToXmlFile(m_Settings, m_PrhPathname);
				// Unlike Save As, this path does not touch the caption or the recent-file list.
				m_SettingsChanged = false;
			}
		}

		/// <summary>
		/// If the dialog is cancelled, nothing is written and the flag stays set. SaveChanges then
		/// reports Cancel.
		/// </summary>
		void menuSaveAs_Click() {
			//If there isn't the directory PRH in userappdata then create it
			if (!Directory.Exists(Program.UserAppDataFolder + Path.DirectorySeparatorChar + "PRH")) {
				Directory.CreateDirectory(Program.UserAppDataFolder + Path.DirectorySeparatorChar + "PRH");
			}
			//Prompt for the file name
			saveFileDialog.RestoreDirectory = true;
			saveFileDialog.AddExtension = true;
			saveFileDialog.Filter = "*.prh|*.prh";
			saveFileDialog.InitialDirectory = Program.UserAppDataFolder + Path.DirectorySeparatorChar + "PRH";
			saveFileDialog.FileName = "";
			saveFileDialog.Title = Program.Text.SaveAs;
			if (saveFileDialog.ShowDialog(this) == DialogResult.OK) {
				// The new path is stored before saving, so the caption and the recent-file update
				// that follow name this file.
				m_PrhPathname = saveFileDialog.FileName;
				m_Settings = CopyPrhSettingsFromForm();
				Helper<PrhSettings>.SaveToXmlFile(m_Settings, m_PrhPathname);
				m_SettingsChanged = false;
				this.Text = MakeCaption();
				UpdateFileMenu(m_PrhPathname);
			}
		}

		// Util
		string MakeCaption() {
			// Example: an untitled document gives "<generator title> - <Untitled text>", and a
			// saved one ends with the file name, such as "weekly.prh".
			return string.Format("{0} - {1}", Program.Text.HTMLReportGenerator, m_PrhFilename);
		}

		PrhSettings CopyPrhSettingsFromForm() {
			// Builds a new object from the current control texts. m_Settings is not changed here,
			// so callers assign the result themselves.
			PrhSettings prhSettings = new PrhSettings();
			prhSettings.ProjectName = comboProject.Text;
			prhSettings.QueryName = comboQuery.Text;
			prhSettings.ViewName = comboView.Text;
			prhSettings.HtmlPRTemplate = textBoxReportHTMLTemplate.Text;
			prhSettings.HtmlPLTemplate = textBoxReportListHTMLTemplate.Text;
			prhSettings.HtmlDirectory = textBoxDirectory.Text;
			return prhSettings;
		}

		void UpdateFileMenu(string filename) {
			ExManager.AddEventTag("UpdateFileMenu");
			//update the recent files
			if (File.Exists(filename)) {
				if (!Program.recentFileSettings.RecentFileNameAlreadyInUse(filename)) {
					Program.AddRecentFiles(filename);
				}
				else {    //if in list older somewhere else already
					Program.ReorderRecentFilesList(filename);
				}
				Program.SaveRecentPrhFilesList();
				UpdateRecentFileListMenus();
			}
		}

		void menuMakeProblemListTemplate_Click() {
			DefaultProblemListTemplateForm frmDefaultPL = null;
			try {
				frmDefaultPL = new DefaultProblemListTemplateForm();
				// The project is found by the combo's text. Any exception here reaches
				// MenuTools_Click, which shows and logs it.
				ProjectItem project = Program.GetProject(comboProject.Text);
				ProjectConfiguration pconfig = Program.GetProjectConfiguration(project.Folder);
				frmDefaultPL.CurrentProjectConfiguration = pconfig;
				frmDefaultPL.ShowDialog(this);
			}
			finally {
				frmDefaultPL.Dispose();
			}
		}

		void ExitProgram() {
			//save changes before closing, if any
			if (m_SettingsChanged) {
				// Cancel, including a cancelled Save As, keeps the program running.
				DialogResult result = SaveChanges();
				if (result == DialogResult.Cancel) return;
			}
			//Write to file the new list of recent html settings files (prh)
			Program.SaveRecentPrhFilesList();
			//close program since this is the main window
			Application.ExitThread();
			// FormClosing only prompts when the user closes the window, so shutting down through
			// these calls does not ask a second time.
			Application.Exit();
		}

		void buttonGenerateHTML_Click(object sender, EventArgs e) {
			// Validation and generation both use a fresh snapshot of the controls, not the last
			// saved file.
			m_Settings = CopyPrhSettingsFromForm();
			if (Program.ValidateDataEntry(m_Settings, this)) {
				try {
					//load status bar and create html files
					Cursor = Cursors.WaitCursor;
					// The Generate button and the template command stay disabled while generation
					// runs. The finally block turns them back on even if generation throws.
					buttonGenerateHTML.Enabled = false;
					MenuTools.Tools["Make Problem List Template"].SharedProps.Enabled = false;
					Program.GenerateHTMLFiles(m_Settings, this, m_PrhPathname);
					Cursor = Cursors.Default;
					UIMessageBox.Show(Program.Text.FinishGenerateHtmlFiles, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					// The status panel is cleared only after a successful run. After a failure it
					// keeps whatever it last showed.
					StatusBarMessage.Panels[0].Text = string.Empty;
				}
				catch (Exception err) {
					ExManager.LogException(err);
					ExManager.DisplayException(err);
				}
				finally {
					buttonGenerateHTML.Enabled = true;
					MenuTools.Tools["Make Problem List Template"].SharedProps.Enabled = true;
					Cursor = Cursors.Default;
				} //try
			} // if validation succeded
		}

        void menuRecentFile_Click(object sender, ToolClickEventArgs e)
        {
            // The item key is the recent file's Name, as set by UpdateRecentFileListMenus, and is
            // mapped back to a full path.
            string key = e.ListToolItem.Key;
            string filename = Program.recentFileSettings.GetRecentFilePathName(key.Trim());
            //let the user save the changes first
            if (m_SettingsChanged) {
                DialogResult result = SaveChanges();
                if (result == DialogResult.Cancel) return;
            }
            // A file that no longer exists is reported and removed from the recent list. Unlike
            // Open, this does not catch load errors itself, so those reach MenuTools_Click.
            if (File.Exists(filename)) {
                //read the settings for the selected file
                m_Settings = Helper<PrhSettings>.LoadFromXmlFile(filename);
                // The path is set before LoadPrhSettingsToForm, so that its caption and the
                // recent-list update name this file.
                m_PrhPathname = filename;
                LoadPrhSettingsToForm(m_Settings);
            } else {
                string msg = string.Format(Program.Text.MsgFileDoesntExists, filename);
                UIMessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Program.DeleteFileFromRecentFilesList(filename);

                // Update menus
                UpdateRecentFileListMenus();
            } // if file exists
        }



		void UpdateRecentFileListMenus() {
			// Rebuilds the list from scratch. Items are numbered from 1 with access keys, so the
			// third entry reads "&3 report.prh".
			ListTool fileMenu = ((ListTool)MenuTools.Tools["UserFileList"]);
			fileMenu.ListToolItems.Clear();
			int id = 0;
			foreach (RecentFile file in Program.recentFileSettings.RecentFileList) {
				id++;
				fileMenu.ListToolItems.Add(file.Name, "&" + id.ToString() + " " + file.Name);
			}
		}

		//ComboBox handler
		void comboProject_TextChanged(object sender, System.EventArgs e) {
			// The flag is set only when the text differs from the stored value. That value is
			// updated at once, so repeated events with the same text do nothing.
			if (m_Settings == null) return;
			if (comboProject.Text != m_Settings.ProjectName) {
				m_SettingsChanged = true;
				Debug.Print("m_SettingsChanged=true");
				m_Settings.ProjectName = comboProject.Text;
			} //changed
		}

		void comboQuery_TextChanged(object sender, System.EventArgs e) {
			if (m_Settings == null) return;
			if (comboQuery.Text != m_Settings.QueryName) {
				m_SettingsChanged = true;
				Debug.Print("m_SettingsChanged=true");
				m_Settings.QueryName = comboQuery.Text;
			} //changed
		}

		void comboView_TextChanged(object sender, System.EventArgs e) {
			if (m_Settings == null) return;
			if (comboView.Text != m_Settings.ViewName) {
				m_SettingsChanged = true;
				Debug.Print("m_SettingsChanged=true");
				m_Settings.ViewName = comboView.Text;
			} //changed
		}

		void MenuTools_Click(object sender,ToolClickEventArgs e) {
			try {
				// The key is recorded before dispatch. Keys not listed in the switch do nothing.
				string tag = "Menu " + e.Tool.Key;
				ExManager.AddEvent(tag);
				// Perform the specified action.
				switch (e.Tool.Key) {
					// File
					case "New":
						menuNew_Click();
						break;

					case "Open":
						menuOpen_Click();
						break;

					case "Save":
						menuSave_Click();
						break;

					case "Save As":
						menuSaveAs_Click();
						break;

					case "Make Problem List Template":
						menuMakeProblemListTemplate_Click();
						break;

					case "UserFileList":
						menuRecentFile_Click(sender, e);
						break;

					case "Exit":
						ExitProgram();
						break;
					
					// Help
					case "Contents":
						menuContents_Click();
						break;
					case "About":
						menuAbout_Click();
						break;
				}
			} catch (Exception err) {
				ExManager.DisplayException(err);
				ExManager.LogException(err);
			}
		}

		// If user changes the settings (other than the combo boxes) then set modified to true
		void textBoxReportHTMLTemplate_TextChanged(object sender, System.EventArgs e) {
			// Every change sets the flag, including changes made by code, which is why loads and
			// resets clear it afterwards.
			m_SettingsChanged = true;
		}

		void textBoxReportListHTMLTemplate_TextChanged(object sender, System.EventArgs e) {
			m_SettingsChanged = true;
		}

		void textBoxDirectory_TextChanged(object sender, System.EventArgs e) {
			m_SettingsChanged = true;
		}

		void HTMLGeneratorForm_FormClosing(object sender, FormClosingEventArgs e) {
			// Only a close started by the user prompts. Choosing Cancel in the prompt, or
			// cancelling the save, keeps the window open.
			if (e.CloseReason == CloseReason.UserClosing) {
				//save changes before closing, if any
				if (m_SettingsChanged) {
					DialogResult result = SaveChanges();
					if (result == DialogResult.Cancel) e.Cancel = true;
				}
			}
		}
	}
}
