/*
 * A report viewer form that lets a user pick a project, query, dates, user, transaction, weeks or
 * PR number, turns those choices into report settings, runs the report and shows it, and exports
 * it to a file. On load the form fills its lists from the key and query settings, shows only the
 * inputs that suit the report type, sizes itself from saved viewer settings and, unless the report
 * is named "new", runs the report once. Refresh, from the button or the toolbar, checks dates or
 * weeks for log and summary reports and then calls LoadReport. LoadReport copies the inputs into
 * the current settings, builds the where, select and order-by parts from the chosen query and
 * passes everything to the report loader. ShowReport runs the result in the viewer. The toolbar's
 * export tools save the last loaded report through a save dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Viewer;
using Infragistics.Win.UltraWinToolbars;

namespace Fenrerix{
    /// <summary>
    /// The form depends on static Program state (Key, Text, Settings, QuerySettings, ViewSettings),
    /// so those must be loaded before it opens.
    /// </summary>
    internal class ReportViewerForm : System.Windows.Forms.Form {
        internal System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Button buttonRefresh;
        internal System.Windows.Forms.Label lblNumber;
        internal System.Windows.Forms.Label lblEndDate;
        internal System.Windows.Forms.Label lblStartDate;
        internal System.Windows.Forms.Label lblUser;
        internal System.Windows.Forms.ComboBox cbUsers;
        internal System.Windows.Forms.Label lblQuery;
        internal System.Windows.Forms.ComboBox cbQuery;
        internal System.Windows.Forms.Label lblTransaction;
        internal System.Windows.Forms.ComboBox cbTransaction;
        internal System.Windows.Forms.Label lblProject;
        internal System.Windows.Forms.ComboBox cbProjects;
		/// <summary>
		/// Shows the Document of whichever report ShowReport last ran.
		/// </summary>
		internal DataDynamics.ActiveReports.Viewer.Viewer arvMain;
		private DataDynamics.ActiveReports.Export.Html.HtmlExport htmlExport;
		private DataDynamics.ActiveReports.Export.Pdf.PdfExport pdfExport;
		private DataDynamics.ActiveReports.Export.Rtf.RtfExport rtfExport;
		private DataDynamics.ActiveReports.Export.Text.TextExport textExport;
		private DataDynamics.ActiveReports.Export.Tiff.TiffExport tiffExport1;
		private DataDynamics.ActiveReports.Export.Xls.XlsExport xlsExport;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager uMenus;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmViewReport_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmViewReport_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmViewReport_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmViewReport_Toolbars_Dock_Area_Bottom;
		private System.ComponentModel.IContainer components;
		             
		/// <summary>
		/// The report to load and display.
		/// </summary>
		private DataDynamics.ActiveReports.ActiveReport3 rpt = null;
		/// <summary>
		/// Passed to ExportReport by the toolbar handler; the file actually written is the one
		/// picked in the save dialog.
		/// </summary>
		private string FilePath = "C:\\";
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;        
		/// <summary>
		/// While true, the two TextChanged handlers ignore the combo changes that filling the lists
		/// causes.
		/// </summary>
		private bool m_FirstShow = true; // This was used to not refresh the when loading the form v5.1.2.8.
		public bool FirstShow
		{
			get { return m_FirstShow; }
			set { m_FirstShow = value; }
		}
        
		/// <summary>
		/// Load reads ReportType and ReportName from it, so it has to hold the caller's settings
		/// before the form is shown; LoadReport then overwrites its input fields from the controls.
		/// </summary>
		private ReportSettings m_CurrentReportSettings;
		public ReportSettings CurrentReportSettings
		{
			get { return m_CurrentReportSettings; }
			set { m_CurrentReportSettings = value; }
		
		}
		/// <summary>
		/// Configuration of the selected project. It is set by LoadProjects, GetProjectDatabase and
		/// cbProject_TextChanged, and LoadQueries uses it to decide which queries to list.
		/// </summary>
		private ProjectConfiguration m_ProjectConfiguration;
       
		/// <summary>
		/// Used by SetFormSize only when the saved viewer width or height is 0.
		/// </summary>
		private int DEFAULTWIDTH = 730;
		private int DEFAULTHEIGHT = 560;
		private System.Windows.Forms.Label labelNumberOfWeeks;
		private System.Windows.Forms.TextBox textBoxNumberofWeeks;
		private System.Windows.Forms.TextBox textBoxNumber;
		private System.Windows.Forms.TextBox textBoxStartDate;
		private System.Windows.Forms.TextBox textBoxEndDate;
        /// <summary>
        /// Root of the database paths built in GetProjectDatabase. Left empty, folder "Alpha" gives
        /// "\Alpha\Alpha.mdb".
        /// </summary>
        private string m_DatabaseFolder = "";
        
		public string DatabaseFolder
		{
			get
			{
				return m_DatabaseFolder;
			}
			set
			{
				m_DatabaseFolder = value;
			}
		}

		/// <summary>
		/// Only builds the controls; lists, visibility and the first report are set up later by the
		/// Load handler.
		/// </summary>
		public ReportViewerForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns uMenus, which InitializeComponent creates with this.components, so
			// disposing it releases the toolbar manager.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportViewerForm));
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ExportToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExportPDF = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export To PDF");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExportXLS = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export To Excel");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExportHTML = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export To HTML");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExportRTF = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export To RTF");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExportText = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export To Text");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRefreshReport = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh Report");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExportHTML1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export To HTML");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExportPDF1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export To PDF");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExportXLS1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export To Excel");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExportText1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export To Text");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExportRTF1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export To RTF");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRefreshReport1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh Report");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			this.panel1 = new System.Windows.Forms.Panel();
			this.textBoxStartDate = new System.Windows.Forms.TextBox();
			this.textBoxEndDate = new System.Windows.Forms.TextBox();
			this.textBoxNumberofWeeks = new System.Windows.Forms.TextBox();
			this.textBoxNumber = new System.Windows.Forms.TextBox();
			this.labelNumberOfWeeks = new System.Windows.Forms.Label();
			this.buttonRefresh = new System.Windows.Forms.Button();
			this.lblNumber = new System.Windows.Forms.Label();
			this.lblEndDate = new System.Windows.Forms.Label();
			this.lblStartDate = new System.Windows.Forms.Label();
			this.lblUser = new System.Windows.Forms.Label();
			this.cbUsers = new System.Windows.Forms.ComboBox();
			this.lblQuery = new System.Windows.Forms.Label();
			this.cbQuery = new System.Windows.Forms.ComboBox();
			this.lblTransaction = new System.Windows.Forms.Label();
			this.cbTransaction = new System.Windows.Forms.ComboBox();
			this.lblProject = new System.Windows.Forms.Label();
			this.cbProjects = new System.Windows.Forms.ComboBox();
			this.arvMain = new DataDynamics.ActiveReports.Viewer.Viewer();
			this.htmlExport = new DataDynamics.ActiveReports.Export.Html.HtmlExport();
			this.pdfExport = new DataDynamics.ActiveReports.Export.Pdf.PdfExport();
			this.rtfExport = new DataDynamics.ActiveReports.Export.Rtf.RtfExport();
			this.textExport = new DataDynamics.ActiveReports.Export.Text.TextExport();
			this.tiffExport1 = new DataDynamics.ActiveReports.Export.Tiff.TiffExport();
			this.xlsExport = new DataDynamics.ActiveReports.Export.Xls.XlsExport();
			this.uMenus = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._frmViewReport_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmViewReport_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmViewReport_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmViewReport_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uMenus)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.textBoxStartDate,
																				 this.textBoxEndDate,
																				 this.textBoxNumberofWeeks,
																				 this.textBoxNumber,
																				 this.labelNumberOfWeeks,
																				 this.buttonRefresh,
																				 this.lblNumber,
																				 this.lblEndDate,
																				 this.lblStartDate,
																				 this.lblUser,
																				 this.cbUsers,
																				 this.lblQuery,
																				 this.cbQuery,
																				 this.lblTransaction,
																				 this.cbTransaction,
																				 this.lblProject,
																				 this.cbProjects});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(722, 80);
			this.panel1.TabIndex = 6;
			// 
			// textBoxStartDate
			// 
			this.textBoxStartDate.Location = new System.Drawing.Point(498, 6);
			this.textBoxStartDate.Name = "textBoxStartDate";
			this.textBoxStartDate.Size = new System.Drawing.Size(100, 20);
			this.textBoxStartDate.TabIndex = 22;
			// 
			// textBoxEndDate
			// 
			this.textBoxEndDate.Location = new System.Drawing.Point(498, 40);
			this.textBoxEndDate.Name = "textBoxEndDate";
			this.textBoxEndDate.Size = new System.Drawing.Size(100, 20);
			this.textBoxEndDate.TabIndex = 21;
			// 
			// textBoxNumberofWeeks
			// 
			this.textBoxNumberofWeeks.Location = new System.Drawing.Point(518, 6);
			this.textBoxNumberofWeeks.Name = "textBoxNumberofWeeks";
			this.textBoxNumberofWeeks.Size = new System.Drawing.Size(45, 20);
			this.textBoxNumberofWeeks.TabIndex = 20;
			// 
			// textBoxNumber
			// 
			this.textBoxNumber.Location = new System.Drawing.Point(678, 6);
			this.textBoxNumber.Name = "textBoxNumber";
			this.textBoxNumber.Size = new System.Drawing.Size(40, 20);
			this.textBoxNumber.TabIndex = 19;
			// 
			// labelNumberOfWeeks
			// 
			this.labelNumberOfWeeks.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelNumberOfWeeks.Location = new System.Drawing.Point(392, 11);
			this.labelNumberOfWeeks.Name = "labelNumberOfWeeks";
			this.labelNumberOfWeeks.Size = new System.Drawing.Size(120, 16);
			this.labelNumberOfWeeks.TabIndex = 18;
			this.labelNumberOfWeeks.Text = "#Number of Weeks:";
			this.labelNumberOfWeeks.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelNumberOfWeeks.Visible = false;
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.Location = new System.Drawing.Point(612, 41);
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Size = new System.Drawing.Size(100, 23);
			this.buttonRefresh.TabIndex = 16;
			this.buttonRefresh.Text = "#&Refresh Report";
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// lblNumber
			// 
			this.lblNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNumber.Location = new System.Drawing.Point(598, 9);
			this.lblNumber.Name = "lblNumber";
			this.lblNumber.Size = new System.Drawing.Size(76, 16);
			this.lblNumber.TabIndex = 15;
			this.lblNumber.Text = "#&Number:";
			this.lblNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblEndDate
			// 
			this.lblEndDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblEndDate.Location = new System.Drawing.Point(392, 46);
			this.lblEndDate.Name = "lblEndDate";
			this.lblEndDate.Size = new System.Drawing.Size(100, 16);
			this.lblEndDate.TabIndex = 13;
			this.lblEndDate.Text = "#&End Date:";
			this.lblEndDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblStartDate
			// 
			this.lblStartDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblStartDate.Location = new System.Drawing.Point(392, 11);
			this.lblStartDate.Name = "lblStartDate";
			this.lblStartDate.Size = new System.Drawing.Size(100, 16);
			this.lblStartDate.TabIndex = 11;
			this.lblStartDate.Text = "#&Start Date:";
			this.lblStartDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblUser
			// 
			this.lblUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUser.Location = new System.Drawing.Point(212, 44);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(60, 16);
			this.lblUser.TabIndex = 9;
			this.lblUser.Text = "#&User:";
			this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbUsers
			// 
			this.cbUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUsers.Location = new System.Drawing.Point(278, 40);
			this.cbUsers.Name = "cbUsers";
			this.cbUsers.Size = new System.Drawing.Size(111, 21);
			this.cbUsers.TabIndex = 8;
			this.cbUsers.Click += new System.EventHandler(this.cbUsers_Click);
			// 
			// lblQuery
			// 
			this.lblQuery.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblQuery.Location = new System.Drawing.Point(209, 10);
			this.lblQuery.Name = "lblQuery";
			this.lblQuery.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblQuery.Size = new System.Drawing.Size(66, 16);
			this.lblQuery.TabIndex = 7;
			this.lblQuery.Text = "#&Query:";
			this.lblQuery.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbQuery
			// 
			this.cbQuery.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbQuery.Items.AddRange(new object[] {
														 "List All Problems",
														 "Query 1"});
			this.cbQuery.Location = new System.Drawing.Point(278, 6);
			this.cbQuery.Name = "cbQuery";
			this.cbQuery.Size = new System.Drawing.Size(111, 21);
			this.cbQuery.TabIndex = 6;
			this.cbQuery.TextChanged += new System.EventHandler(this.cbQuery_TextChanged);
			this.cbQuery.Click += new System.EventHandler(this.cbQuery_Click);
			// 
			// lblTransaction
			// 
			this.lblTransaction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTransaction.Location = new System.Drawing.Point(0, 44);
			this.lblTransaction.Name = "lblTransaction";
			this.lblTransaction.Size = new System.Drawing.Size(96, 16);
			this.lblTransaction.TabIndex = 5;
			this.lblTransaction.Text = "#&Transaction:";
			this.lblTransaction.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbTransaction
			// 
			this.cbTransaction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTransaction.Items.AddRange(new object[] {
															   "List All Transactions",
															   "New",
															   "Assign",
															   "Investigate",
															   "Resolve",
															   "Fail",
															   "Verify",
															   "Postpone",
															   "Close",
															   "Modify",
															   "Append"});
			this.cbTransaction.Location = new System.Drawing.Point(97, 40);
			this.cbTransaction.Name = "cbTransaction";
			this.cbTransaction.Size = new System.Drawing.Size(111, 21);
			this.cbTransaction.TabIndex = 4;
			this.cbTransaction.Click += new System.EventHandler(this.cbTransaction_Click);
			// 
			// lblProject
			// 
			this.lblProject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProject.Location = new System.Drawing.Point(0, 10);
			this.lblProject.Name = "lblProject";
			this.lblProject.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblProject.Size = new System.Drawing.Size(94, 16);
			this.lblProject.TabIndex = 3;
			this.lblProject.Text = "#&Project:";
			this.lblProject.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbProjects
			// 
			this.cbProjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbProjects.Location = new System.Drawing.Point(97, 6);
			this.cbProjects.Name = "cbProjects";
			this.cbProjects.Size = new System.Drawing.Size(111, 21);
			this.cbProjects.Sorted = true;
			this.cbProjects.TabIndex = 2;
			this.cbProjects.TextChanged += new System.EventHandler(this.cbProject_TextChanged);
			this.cbProjects.Click += new System.EventHandler(this.cbProjects_Click);
			// 
			// arvMain
			// 
			this.arvMain.AutoScroll = true;
			this.arvMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.arvMain.BackColor = System.Drawing.SystemColors.Control;
			this.arvMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.arvMain.Document = new DataDynamics.ActiveReports.Document.Document("ARNet Document");
			this.arvMain.Location = new System.Drawing.Point(0, 104);
			this.arvMain.Name = "arvMain";
			this.arvMain.ReportViewer.BackColor = System.Drawing.SystemColors.Control;
			this.arvMain.ReportViewer.CurrentPage = 0;
			this.arvMain.ReportViewer.MultiplePageCols = 3;
			this.arvMain.ReportViewer.MultiplePageRows = 2;
			this.arvMain.ReportViewer.ViewType = DataDynamics.ActiveReports.Viewer.ViewType.Normal;
			this.arvMain.Size = new System.Drawing.Size(722, 422);
			this.arvMain.TabIndex = 7;
			this.arvMain.TableOfContents.Text = "#Contents";
			this.arvMain.TableOfContents.Width = 200;
			this.arvMain.TabTitleLength = 35;
			this.arvMain.Toolbar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// 
			// htmlExport
			// 
			this.htmlExport.MultiPage = true;
			// 
			// pdfExport
			// 
			this.pdfExport.Security.Permissions = ((DataDynamics.ActiveReports.Export.Pdf.PdfPermissions)(((((((DataDynamics.ActiveReports.Export.Pdf.PdfPermissions.AllowPrint | DataDynamics.ActiveReports.Export.Pdf.PdfPermissions.AllowModify) 
				| DataDynamics.ActiveReports.Export.Pdf.PdfPermissions.AllowCopy) 
				| DataDynamics.ActiveReports.Export.Pdf.PdfPermissions.AllowModifyAnnotations) 
				| DataDynamics.ActiveReports.Export.Pdf.PdfPermissions.AllowFillIn) 
				| DataDynamics.ActiveReports.Export.Pdf.PdfPermissions.AllowAccessibleReaders) 
				| DataDynamics.ActiveReports.Export.Pdf.PdfPermissions.AllowAssembly)));
			// 
			// rtfExport
			// 
			this.rtfExport.EnableShapes = false;
			// 
			// textExport
			// 
			this.textExport.Encoding = ((System.Text.Encoding)(resources.GetObject("textExport.Encoding")));
			// 
			// tiffExport1
			// 
			this.tiffExport1.Dither = false;
			// 
			// xlsExport
			// 
			this.xlsExport.Tweak = 0;
			// 
			// uMenus
			// 
			this.uMenus.DesignerFlags = 1;
			this.uMenus.DockWithinContainer = this;
			this.uMenus.LockToolbars = true;
			this.uMenus.ShowFullMenusDelay = 500;
			this.uMenus.ShowShortcutsInToolTips = true;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.BorderStyleDocked = Infragistics.Win.UIElementBorderStyle.None;
			ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Caption;
			ultraToolbar1.Text = "ExportToolbar";
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							  buttonToolExportPDF,
																							  buttonToolExportXLS,
																							  buttonToolExportHTML,
																							  buttonToolExportRTF,
																							  buttonToolExportText,
																							  buttonToolRefreshReport});
			this.uMenus.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
																								   ultraToolbar1});
			// 
			// 
			// 
			appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
			buttonToolExportHTML1.SharedProps.AppearancesSmall.Appearance = appearance1;
			buttonToolExportHTML1.SharedProps.Caption = "#Export To &HTML";
			buttonToolExportHTML1.SharedProps.ToolTipText = "#Export To HTML";
			// 
			// 
			// 
			appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
			buttonToolExportPDF1.SharedProps.AppearancesSmall.Appearance = appearance2;
			buttonToolExportPDF1.SharedProps.Caption = "#Export  To &PDF";
			buttonToolExportPDF1.SharedProps.ToolTipText = "#Export to PDF";
			// 
			// 
			// 
			appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
			buttonToolExportXLS1.SharedProps.AppearancesSmall.Appearance = appearance3;
			buttonToolExportXLS1.SharedProps.Caption = "#Export To &Excel";
			buttonToolExportXLS1.SharedProps.ToolTipText = "#Export To Excel";
			// 
			// 
			// 
			appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
			buttonToolExportText1.SharedProps.AppearancesSmall.Appearance = appearance4;
			buttonToolExportText1.SharedProps.Caption = "#Export To &Text";
			buttonToolExportText1.SharedProps.ToolTipText = "#Export To Text";
			// 
			// 
			// 
			appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
			buttonToolExportRTF1.SharedProps.AppearancesSmall.Appearance = appearance5;
			buttonToolExportRTF1.SharedProps.Caption = "#Export To &RTF";
			buttonToolExportRTF1.SharedProps.ToolTipText = "#Export To RTF";
			// 
			// 
			// 
			appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
			buttonToolRefreshReport1.SharedProps.AppearancesSmall.Appearance = appearance6;
			buttonToolRefreshReport1.SharedProps.Caption = "#&Refresh Report";
			buttonToolRefreshReport1.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F5;
			buttonToolRefreshReport1.SharedProps.ToolTipText = "#Refresh Report";
			this.uMenus.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							buttonToolExportHTML1,
																							buttonToolExportPDF1,
																							buttonToolExportXLS1,
																							buttonToolExportText1,
																							buttonToolExportRTF1,
																							buttonToolRefreshReport1});
			this.uMenus.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.uMenus_ToolClick);
			// 
			// _frmViewReport_Toolbars_Dock_Area_Left
			// 
			this._frmViewReport_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmViewReport_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._frmViewReport_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._frmViewReport_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmViewReport_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 24);
			this._frmViewReport_Toolbars_Dock_Area_Left.Name = "_frmViewReport_Toolbars_Dock_Area_Left";
			this._frmViewReport_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 502);
			this._frmViewReport_Toolbars_Dock_Area_Left.ToolbarsManager = this.uMenus;
			// 
			// _frmViewReport_Toolbars_Dock_Area_Right
			// 
			this._frmViewReport_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmViewReport_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._frmViewReport_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._frmViewReport_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmViewReport_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(722, 24);
			this._frmViewReport_Toolbars_Dock_Area_Right.Name = "_frmViewReport_Toolbars_Dock_Area_Right";
			this._frmViewReport_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 502);
			this._frmViewReport_Toolbars_Dock_Area_Right.ToolbarsManager = this.uMenus;
			// 
			// _frmViewReport_Toolbars_Dock_Area_Top
			// 
			this._frmViewReport_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmViewReport_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._frmViewReport_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._frmViewReport_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmViewReport_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._frmViewReport_Toolbars_Dock_Area_Top.Name = "_frmViewReport_Toolbars_Dock_Area_Top";
			this._frmViewReport_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(722, 24);
			this._frmViewReport_Toolbars_Dock_Area_Top.ToolbarsManager = this.uMenus;
			// 
			// _frmViewReport_Toolbars_Dock_Area_Bottom
			// 
			this._frmViewReport_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmViewReport_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._frmViewReport_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._frmViewReport_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmViewReport_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 526);
			this._frmViewReport_Toolbars_Dock_Area_Bottom.Name = "_frmViewReport_Toolbars_Dock_Area_Bottom";
			this._frmViewReport_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(722, 0);
			this._frmViewReport_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.uMenus;
			// 
			// ReportViewerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(722, 526);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.arvMain,
																		  this.panel1,
																		  this._frmViewReport_Toolbars_Dock_Area_Left,
																		  this._frmViewReport_Toolbars_Dock_Area_Right,
																		  this._frmViewReport_Toolbars_Dock_Area_Top,
																		  this._frmViewReport_Toolbars_Dock_Area_Bottom});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ReportViewerForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "View Report";
			this.Load += new System.EventHandler(this.ReportViewerForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReportViewerForm_FormClosing);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uMenus)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		public DataDynamics.ActiveReports.ActiveReport3 Report
		{
			get
			{
				return this.rpt;
			}
			set
			{
				this.rpt = value;
			}
		}

		/// <summary>
		/// The local rpt shadows the field, so this method does not change which report
		/// ExportReport uses.
		/// </summary>
		private void ShowReport(ActiveReport3 report)
		{
			ActiveReport3 rpt = report;
			Reports rpts = new Reports();
			// The report name comes from the form's Tag, which must hold a string.
			rpt.Name = (string)this.Tag;
			rpt.SetLicense(rpts.ReportLicense);
			// The two 0.5 margins plus the 7.5 print width add up to 8.5 in the report's page
			// units.
			rpt.PageSettings.Margins.Left = 0.5f;
			rpt.PageSettings.Margins.Right = 0.5f;
			rpt.PrintWidth = 7.5f;
			// The report is run before its Document is handed to the viewer; the zoom is then
			// applied from the saved viewer settings.
			rpt.Run();
			this.arvMain.Document = rpt.Document;
			this.arvMain.ReportViewer.Zoom = Program.Settings.ReportViewerSettings.Percentage;
			// Callers set the wait cursor before loading; it is reset here once the viewer has the
			// document.
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Loads with the given settings and the report held in the Report property rather than
		/// with the form's inputs; LoadReport is the path that reads the controls.
		/// </summary>
		public void PreviewReport(ReportSettings reportSettings)
		{
			Reports rpts = new Reports();
			// A null result from the loader is the only failure handled here; it produces the
			// message and the Cancel result.
			ActiveReport3 rpt = (ActiveReport3)rpts.LoadReport(reportSettings, this.Report);
			if(rpt != null)
			{
				ShowReport(rpt);
			}
			else
			{
				// Error Loading Report
				UIMessageBox.Show(Program.Text.MsgCantPreviewReport, "PR-Tracker", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// The preview failed, so the dialog result is set to Cancel for the caller.
				this.DialogResult = DialogResult.Cancel;
			}
		}

		public void LoadReport()
		{
			// A fresh report object each time, kept in the field, so a later export uses the
			// report built by this call.
			rpt = new DataDynamics.ActiveReports.ActiveReport3();
			m_CurrentReportSettings.ProjectName = this.cbProjects.Text;
			m_CurrentReportSettings.QueryName = this.cbQuery.Text;
			
			m_CurrentReportSettings.StartDate = this.textBoxStartDate.Text;
			m_CurrentReportSettings.EndDate = this.textBoxEndDate.Text;
			// An empty weeks box keeps the previous NoWeek value, while an empty number box resets
			// PRNumber to 0. Non-numeric text throws FormatException, which buttonRefresh_Click
			// logs and displays.
			if(this.textBoxNumberofWeeks.Text != "")
			{
				m_CurrentReportSettings.NoWeek = Int32.Parse(this.textBoxNumberofWeeks.Text);
			}
			if (this.textBoxNumber.Text != "")
			{
				m_CurrentReportSettings.PRNumber = Int32.Parse(this.textBoxNumber.Text);
			}
			else
			{
				m_CurrentReportSettings.PRNumber = 0;
			}

			// An empty ModifierName means no user filter.
			if(this.cbUsers.Text == Program.Text.ListAllUsers)
				m_CurrentReportSettings.ModifierName = "";
			else
				m_CurrentReportSettings.ModifierName = this.cbUsers.Text;
            
			// TransactionID is the combo position, so it depends on the order LoadTransactions
			// adds items; index 0 is the "all transactions" entry, also taken when the list was
			// never loaded.
			m_CurrentReportSettings.TransactionID = Math.Max(0, this.cbTransaction.SelectedIndex);
			// These three calls read ProjectName and QueryName, so they must stay after the lines
			// that copy those values from the combos.
			m_CurrentReportSettings.WhereClause = GetWhereClause();
			m_CurrentReportSettings.SelectFields = GetSelectString();
			m_CurrentReportSettings.OrderBy = GetOrderByString();
			// Resolved last, after ProjectName is copied from the combo above.
			m_CurrentReportSettings.ProjectDatabasePathname = GetProjectDatabase(m_CurrentReportSettings.ProjectName);
			// Load The Report
			// Now load the report.
			Reports rpts = new Reports();	
			ShowReport((ActiveReport3)rpts.LoadReport(m_CurrentReportSettings, rpt));
		}
       
		/// <summary>
		/// For a named query, the where clause is built against the configuration of the project
		/// now in m_CurrentReportSettings, so fields are checked for that project.
		/// </summary>
		private string GetWhereClause()
		{
			
			// The "list all" query has no where, select or order-by parts; the same check repeats
			// in the two methods below.
			if (this.cbQuery.Text == Program.Text.ListAllProblems)
			{
				return "";
			}
			else
			{
				string projectFolder = GetProjectFolder(m_CurrentReportSettings.ProjectName);
				ProjectConfiguration projectConfiguration = Project.GetProjectConfiguration(projectFolder);
				Query query = Program.QuerySettings.GetQuery(this.cbQuery.Text);
				return query.SqlWhereClause(projectConfiguration);
			}
		}

		/// <summary>
		/// Each rule adds one column. Rules on Title, Assigned To and Status Abbreviation give
		/// "[Problem Reports].Title,[Problem Reports].[Assigned
		/// To],[StatusLookUp].[StatusAbbreviation]". A query with no rules gives "".
		/// </summary>
		private string GetSelectString()
		{
			// Start the select string, just the project name.
			if (this.cbQuery.Text == Program.Text.ListAllProblems)
			{
				return "";
			}
			else
			{
				string selectString = string.Empty;
				// Looked up by the saved QueryName, while the where and order-by methods use the
				// combo text; LoadReport sets the two to the same value first.
				Query query = Program.QuerySettings.GetQuery(this.m_CurrentReportSettings.QueryName);
				foreach (QueryRule rules in query.Rules)
				{		
					// if there's an space, [] hast to be placed around the field name.(special cases)
					if (rules.FieldName.Contains(" "))	// V5.1.4.10
					{
						if (rules.FieldName == "Status Abbreviation")
							selectString = selectString + "[StatusLookUp].[StatusAbbreviation],";
						else
							selectString = selectString + "[Problem Reports].[" + rules.FieldName + "],";
					}
					else
					{
						selectString = selectString + "[Problem Reports]." + rules.FieldName + ",";	// V5.1.4.12
					}
				}
				// strip off the last comma
				if (selectString != "")
				{
					selectString = selectString.Substring(0, selectString.Length-1);
				}
            
				return selectString;
			}
		}

		private string GetOrderByString()
		{
			// Start the Orderby string, just the project name.
			if (this.cbQuery.Text == Program.Text.ListAllProblems)
			{
				return "";
			}
			else
			{
				// Set up the OrderBy for the report; v5.1.3.0
				
				Query query = Program.QuerySettings.GetQuery(this.cbQuery.Text);
				// The sort comes from the view named by the query. Sort field "Number" with
				// descending order gives "[Problem Reports].[Number] DESC"; ascending adds no
				// suffix.
				View view = Program.ViewSettings.GetView(query.View);
				if (view != null)
				{
					string sortDirection = view.SortDirection == SortDirection.Descending ? " DESC" : "";
					return "[Problem Reports].[" + view.SortField + "]" + sortDirection;
				}
				else
				{
					// A query whose view is not found gets no ordering.
					return "";
				}
			}
		}
       
		/// <summary>
		/// Also called from the toolbar's Refresh Report tool, which has F5 as its shortcut.
		/// </summary>
		private void buttonRefresh_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonRefreshReport_Click");

			try
			{
				Cursor = Cursors.WaitCursor;
				// Exceptions from loading or running the report are logged and displayed here; the
				// cursor is reset in both the catch and finally blocks.
				RefreshReport();
			}
			catch (Exception ex)
			{
				// This could be used to catch an exception where databases don't have the same data fields
				ExManager.LogException(ex);
				Cursor = Cursors.Default;
				ExManager.DisplayException(ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void RefreshReport()
		{
            // Log and summary reports validate their inputs first; other report types load
            // directly.
            switch (m_CurrentReportSettings.ReportType)
            {
                case ReportType.ModifierLog:
                case ReportType.TransactionLog:
                case ReportType.SummaryReport:
                    // Check To See If There Are Data In Text Boxes.
                    CheckAndUpdateDate();
                    break;
                // SingleProblemReport and every type not listed above go straight to LoadReport
                // with no input checks.
                case ReportType.SingleProblemReport:
                default:
                    LoadReport();
                    break;
            }
		}

		private void uMenus_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// Check If Refresh Tool Clicked
			string key = e.Tool.Key;
			switch(key)
			{
				// Tool keys are the names given to the ButtonTools in InitializeComponent; any key
				// other than refresh is treated as an export.
				case "Refresh Report":
					buttonRefresh_Click(sender, e);
					break;
				default:
					// Any tool whose key is not matched in ExportReport opens the save dialog but
					// writes nothing.
					ExportReport(e.Tool.Key, FilePath);
					break;
			}
		}

		//
		// SetFilterExportIndex()
		//
		private int SetFilterExportIndex(string exportType)
		{
			// These indexes are 1-based positions in the filter string set in ExportReport: PDF 1,
			// Excel 2, HTML 3, RTF 4, text 5, all files 6. Keep the two in the same order.
			switch(exportType)
			{
				case "Export To HTML":
					return 3;
				case "Export To PDF":
					return 1;
				case "Export To Excel":
					return 2;
				case "Export To Text":
					return 5;
				case "Export To RTF":
					 return 4; 
			// An unknown tool key selects the last filter entry, "All files".
			default:
				return 6;// Export To Other;
			}		
		}

		//
		// ExportReport()
		//
		private void ExportReport(string exportType, string FilePath)
		{
			// Get The Export File Name Using SaveFileDialog Control
			this.saveFileDialog1.Filter = "PDF files (*.pdf)|*.pdf|Microsoft Excel files (*.xls)|*.xls|HTML files (*.html)|*.html|RTF files (*.*)|*.*|txt files (*.txt)|*.txt|All files (*.*)|*.*" ;
			this.saveFileDialog1.FilterIndex = SetFilterExportIndex(exportType);
			// Cleared so the dialog does not offer the name from a previous export.
			this.saveFileDialog1.FileName = "";
			// SaveFileDialog will removed exisitng file if user request to do so
			DialogResult drs = this.saveFileDialog1.ShowDialog(this);
			// Cancel or closing the dialog ends the export with nothing written.
			if(drs == DialogResult.OK)
			{
				// Assigns the parameter only; the FilePath field keeps its starting value for
				// later exports.
				FilePath = this.saveFileDialog1.FileName;
			}
			else
				return; // Users Cancel Export
		
			// Start The Export That User Has Requested
			Reports reports = new Reports();
			// Exports this.rpt, the report last built by LoadReport or set through Report, not the
			// viewer's document.
			switch (exportType)
			{
				case "Export To HTML":
					reports.ExportReport(this.rpt, ExportType.Html, FilePath);
					break;
				case "Export To PDF":
					reports.ExportReport(this.rpt, ExportType.Pdf, FilePath);
					break;
				case "Export To Excel":
					reports.ExportReport(this.rpt, ExportType.Xls, FilePath);
					break;
				case "Export To Text":
					reports.ExportReport(this.rpt, ExportType.Text, FilePath);
					break;
				case "Export To RTF":
					reports.ExportReport(this.rpt, ExportType.Rtf, FilePath);
					break;
			}
		}
		
		//
		// Event Handlers
		//
		private void ReportViewerForm_Load(object sender, System.EventArgs e)
		{
			// ShowReport resets the cursor when the first report is shown.
			this.Cursor = Cursors.WaitCursor;
			// Captions are localized before the lists are filled, because LoadQueries and
			// LoadUserList add the localized "list all" entries that later code compares against.
			LocalizeToolsCaptions();
			// Inputs are disabled while the form fills its lists and loads the first report, then
			// enabled again at the end.
			SetStatus(false);
			SetupForm();
			// Sizing follows SetupForm; it only depends on ReportType, not on the lists.
			SetFormSize(m_CurrentReportSettings.ReportType);
			// A report named "new" opens with empty settings and is not run until the user
			// refreshes it.
			if (m_CurrentReportSettings.ReportName != "new")
			{
				LoadReport();
			}
			// Cleared only after the first LoadReport, so the TextChanged handlers start tracking
			// user changes from here on.
			this.m_FirstShow = false; 
			SetStatus(true);
		}
		
		/// <summary>
        ///  Setup Form Controls According To ReportType
        /// </summary>
		private void SetupForm()
		{	
			// LoadProjects runs first because it sets m_ProjectConfiguration, which LoadQueries
			// needs to filter the queries.
			LoadProjects();
			LoadQueries();
			switch (m_CurrentReportSettings.ReportType)
			{
				case ReportType.Normal:
				case ReportType.Work:
				case ReportType.Custom:
				case ReportType.ChangeLog:
				case ReportType.MSWord:
				case ReportType.SingleProblemReport:
				{
					// These report types show none of the extra inputs, only project, query and
					// refresh.
					SetVisible(false,false,false,false,false,false);
					break;
				}
				case ReportType.SummaryReport:
				{
					SetVisible(false,false,false,false,true,false);
					this.textBoxNumberofWeeks.Text = m_CurrentReportSettings.NoWeek.ToString();
					break;
				}
				case ReportType.TransactionLog:
				{
					SetVisible(true,true,false,false,false,false);
					textBoxStartDate.Text = m_CurrentReportSettings.StartDate;
					textBoxEndDate.Text = m_CurrentReportSettings.EndDate;
					break;
				}
				case ReportType.ModifierLog:
				{
					SetVisible(true,true,true,true,false,true);
					// A number of 0 or less shows as an empty box, and LoadReport turns an empty
					// box back into 0.
					if (m_CurrentReportSettings.PRNumber>0)
					{
						textBoxNumber.Text = m_CurrentReportSettings.PRNumber.ToString();
					}
					else
					{
						textBoxNumber.Text = "";
					}
					// Only ModifierLog fills the user and transaction lists; for other types they
					// stay empty and LoadReport falls back to the "all" values.
					LoadUserList();
					LoadTransactions();
					textBoxStartDate.Text = m_CurrentReportSettings.StartDate;
					textBoxEndDate.Text = m_CurrentReportSettings.EndDate;
					break;
				}
			}
		}
        
		/// <summary>
		/// The order of the flags is start date, end date, user, transaction, weeks, number.
		/// </summary>
		private void SetVisible(bool setSDateVal, bool setEDateVal, bool setUserVal, bool setTransVal, bool setNoWeekVal, bool setNumberVal)
		{
			this.lblTransaction.Visible = setTransVal;
			this.lblUser.Visible = setUserVal;
			this.cbTransaction.Visible = setTransVal;
			this.cbUsers.Visible = setUserVal;
			this.lblNumber.Visible = setNumberVal;
			this.textBoxNumber.Visible = setNumberVal;
			this.lblStartDate.Visible = setSDateVal;
			this.lblEndDate.Visible = setEDateVal;
			this.textBoxEndDate.Visible = setEDateVal;
			this.textBoxStartDate.Visible = setSDateVal;
			this.labelNumberOfWeeks.Visible = setNoWeekVal;
			this.textBoxNumberofWeeks.Visible = setNoWeekVal;

		}

		/// <summary>
		/// The project combo and refresh button are toggled for every report type; the query combo
		/// is never disabled here.
		/// </summary>
		private void SetStatus(bool status)
		{
			this.cbProjects.Enabled = status;
			this.buttonRefresh.Enabled = status;
			// Only ModifierLog and SummaryReport toggle the extra inputs; summary toggles the
			// weeks box and modifier log the date boxes.
			switch (m_CurrentReportSettings.ReportType)
			{
				case ReportType.ModifierLog:
				case ReportType.SummaryReport:
					this.cbUsers.Enabled = status;
					this.cbTransaction.Enabled = status;
					this.textBoxNumber.Enabled = status;
					if (m_CurrentReportSettings.ReportType == ReportType.SummaryReport)
					{
						textBoxNumberofWeeks.Enabled = status;
					}
					else
					{
						textBoxStartDate.Enabled = status;
						textBoxEndDate.Enabled = status;
					}
					break;
			}
		}

		private void SetFormSize(ReportType reportType)
		{
			// Some Control Have To Moved Depending On The Type Report
			if (Program.Settings.ReportViewerSettings.Height==0)
				Height = DEFAULTHEIGHT;
			else
				Height = Program.Settings.ReportViewerSettings.Height;
			if (Program.Settings.ReportViewerSettings.Width==0)
				Width = DEFAULTWIDTH;
			else
				Width = Program.Settings.ReportViewerSettings.Width;
			// Defaults place the refresh button at (412, 6) in a 37-pixel panel; log reports need
			// an 80-pixel, two-row panel with the button on the second row at (612, 41).
			int y = 6;
			int x = 412;
			int panelWidth = panel1.Width;
			int panelHeight = 37;
			switch  (reportType)
			{
				// Summary keeps the single-row 37-pixel panel, with the button moved right beside
				// the weeks box.
				case ReportType.SummaryReport:
					y = 4;
					x = 612;
					break;
				case ReportType.TransactionLog:
					panelHeight = 80;
					y = 41;
					x = 612;
					break;
				case ReportType.ModifierLog:
					// ModifierLog is the same as transaction with an extra field num 1
					x = 612;
					y = 41;
					panelHeight = 80;
					break;
			}
			buttonRefresh.Top = y;
			// The form has scaled its controls' left edges to its font (wider under Mono): the
			// button's x follows the query box's designed x, 278.
			buttonRefresh.Left = x * cbQuery.Left / 278;
                
			// Only the height changes; the width is read back from the panel, which is docked to
			// the top.
			panel1.Size = new Size(panelWidth,panelHeight);
			
		}

		private void LoadProjects()
		{
			// Items are added without clearing, so this is meant to run once per form.
			foreach (ProjectItem projectItem in Program.Key.ProjectList)
			{
				this.cbProjects.Items.Add(projectItem.Name);
			}
			// cbProjects is sorted, so the index is searched after all items are in place. Setting
			// it raises TextChanged, which FirstShow keeps from changing the settings.
			cbProjects.SelectedIndex = GetItemIndex(cbProjects, m_CurrentReportSettings.ProjectName);
			m_ProjectConfiguration = Project.GetProjectConfiguration(GetProjectFolder(m_CurrentReportSettings.ProjectName));
		}

		/// <summary>
		/// Exact, case-sensitive match on the item text; the first match wins.
		/// </summary>
		private int GetItemIndex(ComboBox comboBox, string itemName)
		{
			int index = 0;
			foreach(string item in comboBox.Items)
			{
				if (item == itemName)
				{
					return index;
				}
				index++;
			}
			// An unmatched name falls back to index 0 rather than -1, so a combo with items always
			// has a selection.
			return 0;
		}

		/// <summary>
		/// Exact, case-sensitive match on the project name; the first project with that name wins.
		/// </summary>
		private string GetProjectFolder(string projectName)
		{
			foreach (ProjectItem projectItem in Program.Key.ProjectList)
			{
				if (projectItem.Name == projectName)
				{
					return projectItem.Folder;
				}
			}
			// An unknown project yields an empty folder, which the path built in
			// GetProjectDatabase still uses.
			return "";
		}

		/// <summary>
		/// The project configuration found here also replaces m_ProjectConfiguration as a side
		/// effect.
		/// </summary>
		private string GetProjectDatabase(string projectName)
		{
			// Get the current project folder
			string projectFolder = GetProjectFolder(projectName);
			// Get the database type
			m_ProjectConfiguration = Project.GetProjectConfiguration(GetProjectFolder(projectName));
			// Jet projects use an .mdb file and every other provider an .mdf file, both at
			// DatabaseFolder\folder\folder.ext; for folder "Alpha" that gives
			// DatabaseFolder\Alpha\Alpha.mdb.
			if (m_ProjectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
			{
				return DatabaseFolder + "\\" + projectFolder + "\\" + projectFolder + ".mdb";
			}
			else
			{
				return DatabaseFolder + "\\" + projectFolder + "\\" + projectFolder + ".mdf";
			}
		}

		/// <summary>
		/// The list is rebuilt from scratch, with the "list all" entry always first.
		/// </summary>
		private void LoadQueries()
		{
			this.cbQuery.Items.Clear();
			this.cbQuery.Items.Add(Program.Text.ListAllProblems);
			this.cbQuery.SelectedIndex = 0;
			if (Program.QuerySettings.QueryList.Count>0)
			{
				// Check what queries are valid for this project
				foreach (Query query in Program.QuerySettings.QueryList)
				{
					// Queries that fail the check for this project's problem report configuration
					// are left out, so a saved query name not in the list falls back to index 0.
					if (query.IsValidForProject(m_ProjectConfiguration.ProblemReportConfiguration, Program.ViewSettings))
					{
						this.cbQuery.Items.Add(query.Name);
					}
				}
			}
			// Items[0] is always the "list all" entry added above, so the saved query is only
			// applied when it names a specific query.
			if (m_CurrentReportSettings.QueryName != this.cbQuery.Items[0].ToString())
			{
				this.cbQuery.SelectedIndex = GetItemIndex(cbQuery, m_CurrentReportSettings.QueryName);
			}
		}

		/// <summary>
		/// Every user in the key is listed, active or not, after the "all users" entry.
		/// </summary>
		private void LoadUserList()
		{
			cbUsers.Items.Clear();
			cbUsers.Items.Add(Program.Text.ListAllUsers);
			foreach (User user in Program.Key.UserList)
			{
				cbUsers.Items.Add(user.Username);
			}
			// Pick the first - all users.
			cbUsers.SelectedIndex = 0; 
		}

		private void LoadTransactions()
		{
			// The order here must match the TransactionID values read in LoadReport (Action's
			// numbers: Modify 9, Append 10).
			cbTransaction.Items.Clear();
			// Index 0 stands for all transactions.
			cbTransaction.Items.Add(Program.Text.ListAllTransactions);
			cbTransaction.Items.Add(Program.Text.New);
			cbTransaction.Items.Add(Program.Text.Assign);
			cbTransaction.Items.Add(Program.Text.Investigate);
			cbTransaction.Items.Add(Program.Text.Resolve);
			cbTransaction.Items.Add(Program.Text.Fail);
			cbTransaction.Items.Add(Program.Text.Verify);
			cbTransaction.Items.Add(Program.Text.Postpone);
			cbTransaction.Items.Add(Program.Text.Close);
			cbTransaction.Items.Add(Program.Text.Modify);
			cbTransaction.Items.Add(Program.Text.Append);
			// Pick the first - all transactions.
			cbTransaction.SelectedIndex = 0;
		}

		/// <summary>
		/// Only tooltips are replaced on the toolbar; the tool captions keep their designer text.
		/// The indexer keys must match the ButtonTool keys from InitializeComponent.
		/// </summary>
		private void LocalizeToolsCaptions()
		{
			this.Text = Program.Text.ViewReport;

			this.lblProject.Text = Program.Text.Project;
			this.lblNumber.Text = Program.Text.NumberWAmp;
			this.lblEndDate.Text = Program.Text.EndDate;
			this.lblQuery.Text = Program.Text.QueryWAmp;
			this.lblStartDate.Text = Program.Text.StartDate;
			this.lblTransaction.Text = Program.Text.Transaction;
			this.lblUser.Text = Program.Text.User;
			this.labelNumberOfWeeks.Text = Program.Text.NumberOfWeeks;
			this.buttonRefresh.Text = Program.Text.RefreshReport;
			
			// toolbar
			uMenus.Tools["Export To HTML"].SharedProps.ToolTipText = Program.Text.ExportToHTML;
			uMenus.Tools["Export To PDF"].SharedProps.ToolTipText = Program.Text.ExportToPDF;
			uMenus.Tools["Export To RTF"].SharedProps.ToolTipText = Program.Text.ExportToRTF;
			uMenus.Tools["Export To Text"].SharedProps.ToolTipText = Program.Text.ExportToTXT;
			uMenus.Tools["Export To Excel"].SharedProps.ToolTipText = Program.Text.ExportToXLS;
			uMenus.Tools["Refresh Report"].SharedProps.ToolTipText = Program.Text.RefreshReport;
			saveFileDialog1.Title = Program.Text.Save;
		}

		/// <summary>
		/// Parses with the current culture; any exception counts as not a date.
		/// </summary>
		private bool CheckDate(string dateTimeToCheck)
		{
			try
			{
				DateTime date = DateTime.Parse(dateTimeToCheck);
				return true;
			}
			catch 
			{
				return false;	
			}
		}

		// This used to check validity of date formats in txt box before refresh v5.1.3.0
		private void CheckAndUpdateDate()
		{
			DateTime tempStartDate = DateTime.Today;
			DateTime tempEndDate = DateTime.Today;
			// Depending on the report type check the data fields
			switch(m_CurrentReportSettings.ReportType)
			{
				// Summary reports check only the weeks box; the dates are not looked at.
				case ReportType.SummaryReport:
                    // An empty weeks box defaults to 26 and is written back to both the box and
                    // the settings.
                    if (textBoxNumberofWeeks.Text == "")
                    {
                        textBoxNumberofWeeks.Text = "26";
                        m_CurrentReportSettings.NoWeek = 26;
                    }
                    break;
                case ReportType.ModifierLog :
                case ReportType.TransactionLog :
				{
					// Check the dates, they should be valid dates
					if (!CheckDate(textBoxStartDate.Text))
					{
						// No message is shown; moving focus to the bad box is the only sign that
						// the refresh stopped.
						textBoxStartDate.Focus();
						return;
					}
					if (!CheckDate(textBoxEndDate.Text))
					{
						textBoxEndDate.Focus();
						return;
					}
					// These parses use the same culture as CheckDate, so they cannot fail once
					// both checks have passed.
					tempStartDate = DateTime.Parse(textBoxStartDate.Text);
					tempEndDate = DateTime.Parse(textBoxEndDate.Text);
					// Equal dates are accepted; only an end date earlier than the start stops the
					// refresh.
					if (DateTime.Compare(tempEndDate,tempStartDate) < 0) // a value less than zero, EndDate occurs before StartDate.
					{
						// The start date should occur before the end date 
						textBoxStartDate.Focus();
						return;
					}
					// Update Report Settings
					m_CurrentReportSettings.StartDate = textBoxStartDate.Text;
					m_CurrentReportSettings.EndDate = textBoxEndDate.Text;
					break;
				}
			}
			// Reached for SummaryReport and for dates that passed every check; LoadReport rereads
			// the text boxes itself.
			LoadReport();
		}

		private void cbProjects_Click(object sender, System.EventArgs e)
		{
		}

		private void cbTransaction_Click(object sender, System.EventArgs e)
		{
		}

		private void cbQuery_Click(object sender, System.EventArgs e)
		{
		}

		private void cbUsers_Click(object sender, System.EventArgs e)
		{
		}
        
		/// <summary>
		/// The query list is not rebuilt here, so it still reflects the project chosen when the
		/// form loaded.
		/// </summary>
		private void cbProject_TextChanged(object sender, System.EventArgs e)
		{
			// The FirstLoad check is neccesary because when the form loads
			// it fires the cbProject_TextChange event.
			if ( (m_CurrentReportSettings.ProjectName != cbProjects.Text) && !FirstShow)
			{
				m_CurrentReportSettings.ProjectName = cbProjects.Text;
				m_ProjectConfiguration = Project.GetProjectConfiguration(GetProjectFolder(cbProjects.Text));
			}
		}

		/// <summary>
		/// Keeps QueryName in step with the combo so GetSelectString, which reads QueryName,
		/// matches the selection.
		/// </summary>
		private void cbQuery_TextChanged(object sender, System.EventArgs e)
		{
			// The FirstLoad check is neccesary because when the form loads
			// it fires the cbQuery_TextChange event.
			if ( (m_CurrentReportSettings.QueryName != cbQuery.Text) && !FirstShow)
			{
				m_CurrentReportSettings.QueryName = cbQuery.Text;
			}
		}
		private void ReportViewerForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Saved here so SetFormSize can restore the size the next time the form opens.
			Program.Settings.ReportViewerSettings.Width = this.Width;
			// Only the in-memory settings change here; SetFormSize reads them when the next viewer
			// opens.
			Program.Settings.ReportViewerSettings.Height = this.Height;
		}
	}
}
