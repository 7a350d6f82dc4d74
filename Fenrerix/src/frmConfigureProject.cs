/*
 * Edits one project's settings in a tabbed modal dialog: custom problem report fields, per-action
 * text templates, workflow options, email notification, database provider and the project's user
 * list. The caller assigns ProjectConfiguration before the form is shown. Load fills every caption
 * from Program.Text and copies the configuration into the controls. Template text is bound
 * straight to the configuration, and field and user edits change its collections at once. On OK
 * the controls are copied back and the settings are checked; then the database may be converted to
 * a new provider, and the configuration is saved through Project.SaveProjectConfiguration.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;

namespace Fenrerix
{
     class frmConfigureProject : System.Windows.Forms.Form
     {
          /// <summary>
          /// Provider string captured when ProjectConfiguration is assigned. buttonOK_Click
          /// compares the edited value against it to decide whether to convert, and restores it
          /// when a conversion fails or a field revision is pending.
          /// </summary>
          private string m_OriginalDatabaseProvider;
          /// <summary>
          /// The configuration being edited. Bindings, user edits and field edits write into this
          /// object directly, so it changes before OK is pressed.
          /// </summary>
          ProjectConfiguration m_ProjectConfiguration;
          private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
          private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
          private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
          private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
          private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
          private System.Windows.Forms.Button buttonOK;
          private System.Windows.Forms.Button buttonCancel;
          private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
          private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
          private Infragistics.Win.UltraWinGrid.UltraGrid uGridFields;
		private System.Windows.Forms.Label lblProtectedText;
		private System.Windows.Forms.TextBox txtTemplate;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label labelEmailSubject;
		private System.Windows.Forms.TextBox txtEmailMessage;
		private System.Windows.Forms.TextBox txtEmailSubject;
		private System.Windows.Forms.ComboBox cmbAssigner;
		private System.Windows.Forms.ComboBox cmbCloser;
		private System.Windows.Forms.Label labelEmailMessage;
		private System.Windows.Forms.Label labelDatabase;
		private System.Windows.Forms.Label lblTemplate1;
		private System.Windows.Forms.RadioButton optModify;
		private System.Windows.Forms.RadioButton optAppend;
		private System.Windows.Forms.RadioButton optClose;
		private System.Windows.Forms.RadioButton optFail;
		private System.Windows.Forms.RadioButton optVerify;
		private System.Windows.Forms.RadioButton optResolve;
		private System.Windows.Forms.RadioButton optPostpone;
		private System.Windows.Forms.RadioButton optAssign;
		private System.Windows.Forms.RadioButton optNew;
		private System.Windows.Forms.Label lblWorkflowSteps;
		private System.Windows.Forms.TextBox txtWorkflowSteps;
		private System.Windows.Forms.CheckBox chkAllowRegressed;
		private System.Windows.Forms.CheckBox chkPrompt;
		private System.Windows.Forms.RadioButton optCloseSeperate;
		private System.Windows.Forms.RadioButton optCloseWhenVerfied;
		private System.Windows.Forms.RadioButton optCloseWhenResolved;
		private System.Windows.Forms.CheckBox chkAllowWork;
		private System.Windows.Forms.RadioButton optAlwaysPR;
		private System.Windows.Forms.RadioButton optAllowPR;
		private System.Windows.Forms.RadioButton optRequirePR;
		private System.Windows.Forms.Label lblAssignPR;
		private System.Windows.Forms.Label lblClosePR;
		private System.Windows.Forms.CheckBox chkNotifyRegular;
		private System.Windows.Forms.RadioButton optAccess2000;
		private System.Windows.Forms.RadioButton optSQLServer;
		private System.Windows.Forms.CheckBox chkSendDaily;
		private System.Windows.Forms.Label lblTemplateUTD;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
		private System.Windows.Forms.RadioButton optRestrictAccess;
		private System.Windows.Forms.RadioButton optAllowAllUsersAccess;
		private System.Windows.Forms.Button buttonChange;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.Button buttonAdd;
		private Infragistics.Win.UltraWinGrid.UltraGrid ugridUserList;
		private Infragistics.Win.UltraWinDataSource.UltraDataSource uDataSourceUserList;
		private Infragistics.Win.UltraWinDataSource.UltraDataSource uDataSourceFieldList;
		private System.Windows.Forms.RadioButton optInvestigate;
		private System.Windows.Forms.Label labelSubstitutions;
		private System.Windows.Forms.Button buttonDesign;
		private System.Windows.Forms.Button buttonReactivate;
		private System.Windows.Forms.Button buttonDeactivate;
		private System.Windows.Forms.Button buttonDeleteField;
		private System.Windows.Forms.Label labelDeactivateField;
		private System.Windows.Forms.Label labelDeleteField;
		internal ProjectConfiguration ProjectConfiguration
		{
			get
			{
				return m_ProjectConfiguration;
			}
			// Must run before the form loads, because Load reads Name and every setting from this
			// object. A null value throws here when DatabaseProvider is read.
			set
			{
				m_ProjectConfiguration = value;
				m_OriginalDatabaseProvider = value.DatabaseProvider;
			}
		}
        
		private System.ComponentModel.Container components = null;

          public frmConfigureProject()
          {
               InitializeComponent();
          }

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

		/// <summary>
		/// Builds the six tab pages, both grids and their data sources, and wires every event
		/// handler used below. The column keys ("Field Name", "Active", "UserID" and others) must
		/// match the keys the handlers look up by name. The order of the tab AddRange fixes the tab
		/// indexes that Load and the validation code use.
		/// </summary>
		private void InitializeComponent()
          {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfigureProject));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc_FieldName = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Field Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc_FieldLabel = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Label");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc_Active = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Active");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc_FieldType = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Type", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ugdc_FieldName = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Field Name");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ugdc_FieldLabel = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Label");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ugdc_Active = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Active");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ugdc_FieldType = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Type");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc_Username = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Username", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc_Privileges = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Privileges");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc_UserID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UserID");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ugdc_Username = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Username");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ugdc_Privileges = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Privileges");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ugdc_UserID = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("UserID");
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.labelDeactivateField = new System.Windows.Forms.Label();
			this.labelDeleteField = new System.Windows.Forms.Label();
			this.buttonDeleteField = new System.Windows.Forms.Button();
			this.buttonDeactivate = new System.Windows.Forms.Button();
			this.buttonReactivate = new System.Windows.Forms.Button();
			this.buttonDesign = new System.Windows.Forms.Button();
			this.uGridFields = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.uDataSourceFieldList = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.optInvestigate = new System.Windows.Forms.RadioButton();
			this.lblTemplateUTD = new System.Windows.Forms.Label();
			this.txtTemplate = new System.Windows.Forms.TextBox();
			this.lblProtectedText = new System.Windows.Forms.Label();
			this.lblTemplate1 = new System.Windows.Forms.Label();
			this.optModify = new System.Windows.Forms.RadioButton();
			this.optAppend = new System.Windows.Forms.RadioButton();
			this.optClose = new System.Windows.Forms.RadioButton();
			this.optFail = new System.Windows.Forms.RadioButton();
			this.optVerify = new System.Windows.Forms.RadioButton();
			this.optResolve = new System.Windows.Forms.RadioButton();
			this.optPostpone = new System.Windows.Forms.RadioButton();
			this.optAssign = new System.Windows.Forms.RadioButton();
			this.optNew = new System.Windows.Forms.RadioButton();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.lblWorkflowSteps = new System.Windows.Forms.Label();
			this.txtWorkflowSteps = new System.Windows.Forms.TextBox();
			this.chkAllowRegressed = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chkPrompt = new System.Windows.Forms.CheckBox();
			this.optCloseSeperate = new System.Windows.Forms.RadioButton();
			this.optCloseWhenVerfied = new System.Windows.Forms.RadioButton();
			this.optCloseWhenResolved = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkAllowWork = new System.Windows.Forms.CheckBox();
			this.optAlwaysPR = new System.Windows.Forms.RadioButton();
			this.optAllowPR = new System.Windows.Forms.RadioButton();
			this.optRequirePR = new System.Windows.Forms.RadioButton();
			this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.labelSubstitutions = new System.Windows.Forms.Label();
			this.chkSendDaily = new System.Windows.Forms.CheckBox();
			this.labelEmailMessage = new System.Windows.Forms.Label();
			this.cmbCloser = new System.Windows.Forms.ComboBox();
			this.cmbAssigner = new System.Windows.Forms.ComboBox();
			this.lblAssignPR = new System.Windows.Forms.Label();
			this.lblClosePR = new System.Windows.Forms.Label();
			this.txtEmailSubject = new System.Windows.Forms.TextBox();
			this.txtEmailMessage = new System.Windows.Forms.TextBox();
			this.chkNotifyRegular = new System.Windows.Forms.CheckBox();
			this.labelEmailSubject = new System.Windows.Forms.Label();
			this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.optAccess2000 = new System.Windows.Forms.RadioButton();
			this.optSQLServer = new System.Windows.Forms.RadioButton();
			this.labelDatabase = new System.Windows.Forms.Label();
			this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ugridUserList = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.uDataSourceUserList = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
			this.buttonChange = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.optRestrictAccess = new System.Windows.Forms.RadioButton();
			this.optAllowAllUsersAccess = new System.Windows.Forms.RadioButton();
			this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.ultraTabPageControl5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uGridFields)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uDataSourceFieldList)).BeginInit();
			this.ultraTabPageControl1.SuspendLayout();
			this.ultraTabPageControl2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.ultraTabPageControl3.SuspendLayout();
			this.ultraTabPageControl4.SuspendLayout();
			this.ultraTabPageControl6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ugridUserList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uDataSourceUserList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabPageControl5
			// 
			this.ultraTabPageControl5.Controls.Add(this.labelDeactivateField);
			this.ultraTabPageControl5.Controls.Add(this.labelDeleteField);
			this.ultraTabPageControl5.Controls.Add(this.buttonDeleteField);
			this.ultraTabPageControl5.Controls.Add(this.buttonDeactivate);
			this.ultraTabPageControl5.Controls.Add(this.buttonReactivate);
			this.ultraTabPageControl5.Controls.Add(this.buttonDesign);
			this.ultraTabPageControl5.Controls.Add(this.uGridFields);
			resources.ApplyResources(this.ultraTabPageControl5, "ultraTabPageControl5");
			this.ultraTabPageControl5.Name = "ultraTabPageControl5";
			// 
			// labelDeactivateField
			// 
			resources.ApplyResources(this.labelDeactivateField, "labelDeactivateField");
			this.labelDeactivateField.BackColor = System.Drawing.Color.Transparent;
			this.labelDeactivateField.Name = "labelDeactivateField";
			// 
			// labelDeleteField
			// 
			resources.ApplyResources(this.labelDeleteField, "labelDeleteField");
			this.labelDeleteField.BackColor = System.Drawing.Color.Transparent;
			this.labelDeleteField.Name = "labelDeleteField";
			// 
			// buttonDeleteField
			// 
			resources.ApplyResources(this.buttonDeleteField, "buttonDeleteField");
			this.buttonDeleteField.Name = "buttonDeleteField";
			this.buttonDeleteField.UseVisualStyleBackColor = true;
			this.buttonDeleteField.Click += new System.EventHandler(this.buttonDeleteField_Click);
			// 
			// buttonDeactivate
			// 
			resources.ApplyResources(this.buttonDeactivate, "buttonDeactivate");
			this.buttonDeactivate.Name = "buttonDeactivate";
			this.buttonDeactivate.UseVisualStyleBackColor = true;
			this.buttonDeactivate.Click += new System.EventHandler(this.buttonDeactivate_Click);
			// 
			// buttonReactivate
			// 
			resources.ApplyResources(this.buttonReactivate, "buttonReactivate");
			this.buttonReactivate.Name = "buttonReactivate";
			this.buttonReactivate.UseVisualStyleBackColor = true;
			this.buttonReactivate.Click += new System.EventHandler(this.buttonReactivate_Click);
			// 
			// buttonDesign
			// 
			resources.ApplyResources(this.buttonDesign, "buttonDesign");
			this.buttonDesign.Name = "buttonDesign";
			this.buttonDesign.UseVisualStyleBackColor = true;
			this.buttonDesign.Click += new System.EventHandler(this.buttonDesign_Click);
			// 
			// uGridFields
			// 
			this.uGridFields.DataSource = this.uDataSourceFieldList;
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.uGridFields.DisplayLayout.Appearance = appearance1;
			this.uGridFields.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ugc_FieldName.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ugc_FieldName.Header.VisiblePosition = 0;
			ugc_FieldName.Width = 129;
			ugc_FieldLabel.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ugc_FieldLabel.Header.VisiblePosition = 1;
			ugc_FieldLabel.Width = 144;
			ugc_Active.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ugc_Active.Header.VisiblePosition = 2;
			ugc_Active.Width = 77;
			ugc_FieldType.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ugc_FieldType.Header.VisiblePosition = 3;
			ugc_FieldType.Width = 105;
			ultraGridBand1.Columns.AddRange(new object[] {
															 ugc_FieldName,
															 ugc_FieldLabel,
															 ugc_Active,
															 ugc_FieldType});
			resources.ApplyResources(ultraGridBand1, "ultraGridBand1");
			this.uGridFields.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.uGridFields.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.uGridFields.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = System.Drawing.SystemColors.Window;
			this.uGridFields.DisplayLayout.GroupByBox.Appearance = appearance2;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
			this.uGridFields.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			this.uGridFields.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.uGridFields.DisplayLayout.GroupByBox.Hidden = true;
			this.uGridFields.DisplayLayout.GroupByBox.Prompt = resources.GetString("uGridFields.DisplayLayout.GroupByBox.Prompt");
			appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance4.BackColor2 = System.Drawing.SystemColors.Control;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
			this.uGridFields.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
			this.uGridFields.DisplayLayout.LoadStyle = Infragistics.Win.UltraWinGrid.LoadStyle.LoadOnDemand;
			this.uGridFields.DisplayLayout.MaxColScrollRegions = 1;
			this.uGridFields.DisplayLayout.MaxRowScrollRegions = 1;
			appearance5.BackColor = System.Drawing.SystemColors.Window;
			appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.uGridFields.DisplayLayout.Override.ActiveCellAppearance = appearance5;
			appearance6.BackColor = System.Drawing.SystemColors.Highlight;
			appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.uGridFields.DisplayLayout.Override.ActiveRowAppearance = appearance6;
			this.uGridFields.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.uGridFields.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance7.BackColor = System.Drawing.SystemColors.Window;
			this.uGridFields.DisplayLayout.Override.CardAreaAppearance = appearance7;
			appearance8.BorderColor = System.Drawing.Color.Silver;
			appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.uGridFields.DisplayLayout.Override.CellAppearance = appearance8;
			this.uGridFields.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.uGridFields.DisplayLayout.Override.CellPadding = 0;
			appearance9.BackColor = System.Drawing.SystemColors.Control;
			appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance9.BorderColor = System.Drawing.SystemColors.Window;
			this.uGridFields.DisplayLayout.Override.GroupByRowAppearance = appearance9;
			appearance10.TextHAlign = Infragistics.Win.HAlign.Left;
			this.uGridFields.DisplayLayout.Override.HeaderAppearance = appearance10;
			this.uGridFields.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.uGridFields.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance11.BackColor = System.Drawing.SystemColors.Window;
			appearance11.BorderColor = System.Drawing.Color.Silver;
			this.uGridFields.DisplayLayout.Override.RowAppearance = appearance11;
			this.uGridFields.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
			this.uGridFields.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
			this.uGridFields.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.uGridFields.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.uGridFields.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			resources.ApplyResources(this.uGridFields, "uGridFields");
			this.uGridFields.Name = "uGridFields";
			this.uGridFields.AfterRowActivate += new System.EventHandler(this.uGridFields_AfterRowActivate);
			this.uGridFields.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.uGridFields_DoubleClickRow);
			// 
			// uDataSourceFieldList
			// 
			this.uDataSourceFieldList.Band.AllowAdd = Infragistics.Win.DefaultableBoolean.True;
			this.uDataSourceFieldList.Band.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
			this.uDataSourceFieldList.Band.Columns.AddRange(new object[] {
																			 ugdc_FieldName,
																			 ugdc_FieldLabel,
																			 ugdc_Active,
																			 ugdc_FieldType});
			// 
			// ultraTabPageControl1
			// 
			resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
			this.ultraTabPageControl1.Controls.Add(this.optInvestigate);
			this.ultraTabPageControl1.Controls.Add(this.lblTemplateUTD);
			this.ultraTabPageControl1.Controls.Add(this.txtTemplate);
			this.ultraTabPageControl1.Controls.Add(this.lblProtectedText);
			this.ultraTabPageControl1.Controls.Add(this.lblTemplate1);
			this.ultraTabPageControl1.Controls.Add(this.optModify);
			this.ultraTabPageControl1.Controls.Add(this.optAppend);
			this.ultraTabPageControl1.Controls.Add(this.optClose);
			this.ultraTabPageControl1.Controls.Add(this.optFail);
			this.ultraTabPageControl1.Controls.Add(this.optVerify);
			this.ultraTabPageControl1.Controls.Add(this.optResolve);
			this.ultraTabPageControl1.Controls.Add(this.optPostpone);
			this.ultraTabPageControl1.Controls.Add(this.optAssign);
			this.ultraTabPageControl1.Controls.Add(this.optNew);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			// 
			// optInvestigate
			// 
			resources.ApplyResources(this.optInvestigate, "optInvestigate");
			this.optInvestigate.BackColor = System.Drawing.Color.Transparent;
			this.optInvestigate.Name = "optInvestigate";
			this.optInvestigate.TabStop = true;
			this.optInvestigate.UseVisualStyleBackColor = false;
			this.optInvestigate.CheckedChanged += new System.EventHandler(this.optInvestigate_CheckedChanged);
			// 
			// lblTemplateUTD
			// 
			resources.ApplyResources(this.lblTemplateUTD, "lblTemplateUTD");
			this.lblTemplateUTD.BackColor = System.Drawing.Color.Transparent;
			this.lblTemplateUTD.Name = "lblTemplateUTD";
			// 
			// txtTemplate
			// 
			this.txtTemplate.AcceptsReturn = true;
			resources.ApplyResources(this.txtTemplate, "txtTemplate");
			this.txtTemplate.Name = "txtTemplate";
			// 
			// lblProtectedText
			// 
			this.lblProtectedText.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblProtectedText, "lblProtectedText");
			this.lblProtectedText.Name = "lblProtectedText";
			// 
			// lblTemplate1
			// 
			this.lblTemplate1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblTemplate1, "lblTemplate1");
			this.lblTemplate1.Name = "lblTemplate1";
			// 
			// optModify
			// 
			resources.ApplyResources(this.optModify, "optModify");
			this.optModify.BackColor = System.Drawing.Color.Transparent;
			this.optModify.Name = "optModify";
			this.optModify.UseVisualStyleBackColor = false;
			this.optModify.CheckedChanged += new System.EventHandler(this.optModify_CheckedChanged);
			// 
			// optAppend
			// 
			resources.ApplyResources(this.optAppend, "optAppend");
			this.optAppend.BackColor = System.Drawing.Color.Transparent;
			this.optAppend.Name = "optAppend";
			this.optAppend.UseVisualStyleBackColor = false;
			this.optAppend.CheckedChanged += new System.EventHandler(this.optAppend_CheckedChanged);
			// 
			// optClose
			// 
			resources.ApplyResources(this.optClose, "optClose");
			this.optClose.BackColor = System.Drawing.Color.Transparent;
			this.optClose.Name = "optClose";
			this.optClose.UseVisualStyleBackColor = false;
			this.optClose.CheckedChanged += new System.EventHandler(this.optClose_CheckedChanged);
			// 
			// optFail
			// 
			resources.ApplyResources(this.optFail, "optFail");
			this.optFail.BackColor = System.Drawing.Color.Transparent;
			this.optFail.Name = "optFail";
			this.optFail.UseVisualStyleBackColor = false;
			this.optFail.CheckedChanged += new System.EventHandler(this.optFail_CheckedChanged);
			// 
			// optVerify
			// 
			resources.ApplyResources(this.optVerify, "optVerify");
			this.optVerify.BackColor = System.Drawing.Color.Transparent;
			this.optVerify.Name = "optVerify";
			this.optVerify.UseVisualStyleBackColor = false;
			this.optVerify.CheckedChanged += new System.EventHandler(this.optVerify_CheckedChanged);
			// 
			// optResolve
			// 
			resources.ApplyResources(this.optResolve, "optResolve");
			this.optResolve.BackColor = System.Drawing.Color.Transparent;
			this.optResolve.Name = "optResolve";
			this.optResolve.UseVisualStyleBackColor = false;
			this.optResolve.CheckedChanged += new System.EventHandler(this.optResolve_CheckedChanged);
			// 
			// optPostpone
			// 
			resources.ApplyResources(this.optPostpone, "optPostpone");
			this.optPostpone.BackColor = System.Drawing.Color.Transparent;
			this.optPostpone.Name = "optPostpone";
			this.optPostpone.UseVisualStyleBackColor = false;
			this.optPostpone.CheckedChanged += new System.EventHandler(this.optPostpone_CheckedChanged);
			// 
			// optAssign
			// 
			resources.ApplyResources(this.optAssign, "optAssign");
			this.optAssign.BackColor = System.Drawing.Color.Transparent;
			this.optAssign.Name = "optAssign";
			this.optAssign.UseVisualStyleBackColor = false;
			this.optAssign.CheckedChanged += new System.EventHandler(this.optAssign_CheckedChanged);
			// 
			// optNew
			// 
			resources.ApplyResources(this.optNew, "optNew");
			this.optNew.BackColor = System.Drawing.Color.Transparent;
			this.optNew.Name = "optNew";
			this.optNew.UseVisualStyleBackColor = false;
			this.optNew.CheckedChanged += new System.EventHandler(this.optNew_CheckedChanged);
			// 
			// ultraTabPageControl2
			// 
			resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
			this.ultraTabPageControl2.Controls.Add(this.lblWorkflowSteps);
			this.ultraTabPageControl2.Controls.Add(this.txtWorkflowSteps);
			this.ultraTabPageControl2.Controls.Add(this.chkAllowRegressed);
			this.ultraTabPageControl2.Controls.Add(this.groupBox2);
			this.ultraTabPageControl2.Controls.Add(this.groupBox1);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			// 
			// lblWorkflowSteps
			// 
			this.lblWorkflowSteps.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblWorkflowSteps, "lblWorkflowSteps");
			this.lblWorkflowSteps.Name = "lblWorkflowSteps";
			// 
			// txtWorkflowSteps
			// 
			resources.ApplyResources(this.txtWorkflowSteps, "txtWorkflowSteps");
			this.txtWorkflowSteps.Name = "txtWorkflowSteps";
			// 
			// chkAllowRegressed
			// 
			this.chkAllowRegressed.BackColor = System.Drawing.Color.Transparent;
			this.chkAllowRegressed.Checked = true;
			this.chkAllowRegressed.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkAllowRegressed, "chkAllowRegressed");
			this.chkAllowRegressed.Name = "chkAllowRegressed";
			this.chkAllowRegressed.UseVisualStyleBackColor = false;
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.Add(this.chkPrompt);
			this.groupBox2.Controls.Add(this.optCloseSeperate);
			this.groupBox2.Controls.Add(this.optCloseWhenVerfied);
			this.groupBox2.Controls.Add(this.optCloseWhenResolved);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// chkPrompt
			// 
			resources.ApplyResources(this.chkPrompt, "chkPrompt");
			this.chkPrompt.Checked = true;
			this.chkPrompt.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkPrompt.Name = "chkPrompt";
			this.chkPrompt.CheckedChanged += new System.EventHandler(this.chkPrompt_CheckedChanged);
			// 
			// optCloseSeperate
			// 
			resources.ApplyResources(this.optCloseSeperate, "optCloseSeperate");
			this.optCloseSeperate.Name = "optCloseSeperate";
			this.optCloseSeperate.CheckedChanged += new System.EventHandler(this.optCloseSeperate_CheckedChanged);
			// 
			// optCloseWhenVerfied
			// 
			resources.ApplyResources(this.optCloseWhenVerfied, "optCloseWhenVerfied");
			this.optCloseWhenVerfied.Name = "optCloseWhenVerfied";
			this.optCloseWhenVerfied.CheckedChanged += new System.EventHandler(this.optAutoVerify_CheckedChanged);
			// 
			// optCloseWhenResolved
			// 
			resources.ApplyResources(this.optCloseWhenResolved, "optCloseWhenResolved");
			this.optCloseWhenResolved.Name = "optCloseWhenResolved";
			this.optCloseWhenResolved.CheckedChanged += new System.EventHandler(this.optAutoClose_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.chkAllowWork);
			this.groupBox1.Controls.Add(this.optAlwaysPR);
			this.groupBox1.Controls.Add(this.optAllowPR);
			this.groupBox1.Controls.Add(this.optRequirePR);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// chkAllowWork
			// 
			resources.ApplyResources(this.chkAllowWork, "chkAllowWork");
			this.chkAllowWork.Checked = true;
			this.chkAllowWork.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAllowWork.Name = "chkAllowWork";
			this.chkAllowWork.CheckedChanged += new System.EventHandler(this.chkAllowWork_CheckedChanged);
			// 
			// optAlwaysPR
			// 
			resources.ApplyResources(this.optAlwaysPR, "optAlwaysPR");
			this.optAlwaysPR.Name = "optAlwaysPR";
			this.optAlwaysPR.CheckedChanged += new System.EventHandler(this.optAlwaysPR_CheckedChanged);
			// 
			// optAllowPR
			// 
			resources.ApplyResources(this.optAllowPR, "optAllowPR");
			this.optAllowPR.Name = "optAllowPR";
			this.optAllowPR.CheckedChanged += new System.EventHandler(this.optAllowPR_CheckedChanged);
			// 
			// optRequirePR
			// 
			resources.ApplyResources(this.optRequirePR, "optRequirePR");
			this.optRequirePR.Name = "optRequirePR";
			this.optRequirePR.CheckedChanged += new System.EventHandler(this.optRequirePR_CheckedChanged);
			// 
			// ultraTabPageControl3
			// 
			resources.ApplyResources(this.ultraTabPageControl3, "ultraTabPageControl3");
			this.ultraTabPageControl3.Controls.Add(this.labelSubstitutions);
			this.ultraTabPageControl3.Controls.Add(this.chkSendDaily);
			this.ultraTabPageControl3.Controls.Add(this.labelEmailMessage);
			this.ultraTabPageControl3.Controls.Add(this.cmbCloser);
			this.ultraTabPageControl3.Controls.Add(this.cmbAssigner);
			this.ultraTabPageControl3.Controls.Add(this.lblAssignPR);
			this.ultraTabPageControl3.Controls.Add(this.lblClosePR);
			this.ultraTabPageControl3.Controls.Add(this.txtEmailSubject);
			this.ultraTabPageControl3.Controls.Add(this.txtEmailMessage);
			this.ultraTabPageControl3.Controls.Add(this.chkNotifyRegular);
			this.ultraTabPageControl3.Controls.Add(this.labelEmailSubject);
			this.ultraTabPageControl3.Name = "ultraTabPageControl3";
			// 
			// labelSubstitutions
			// 
			this.labelSubstitutions.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.labelSubstitutions, "labelSubstitutions");
			this.labelSubstitutions.Name = "labelSubstitutions";
			// 
			// chkSendDaily
			// 
			this.chkSendDaily.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.chkSendDaily, "chkSendDaily");
			this.chkSendDaily.Name = "chkSendDaily";
			this.chkSendDaily.UseVisualStyleBackColor = false;
			// 
			// labelEmailMessage
			// 
			this.labelEmailMessage.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.labelEmailMessage, "labelEmailMessage");
			this.labelEmailMessage.Name = "labelEmailMessage";
			// 
			// cmbCloser
			// 
			resources.ApplyResources(this.cmbCloser, "cmbCloser");
			this.cmbCloser.Name = "cmbCloser";
			this.cmbCloser.Sorted = true;
			// 
			// cmbAssigner
			// 
			resources.ApplyResources(this.cmbAssigner, "cmbAssigner");
			this.cmbAssigner.Name = "cmbAssigner";
			this.cmbAssigner.Sorted = true;
			// 
			// lblAssignPR
			// 
			this.lblAssignPR.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblAssignPR, "lblAssignPR");
			this.lblAssignPR.Name = "lblAssignPR";
			// 
			// lblClosePR
			// 
			this.lblClosePR.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblClosePR, "lblClosePR");
			this.lblClosePR.Name = "lblClosePR";
			// 
			// txtEmailSubject
			// 
			resources.ApplyResources(this.txtEmailSubject, "txtEmailSubject");
			this.txtEmailSubject.Name = "txtEmailSubject";
			// 
			// txtEmailMessage
			// 
			resources.ApplyResources(this.txtEmailMessage, "txtEmailMessage");
			this.txtEmailMessage.Name = "txtEmailMessage";
			// 
			// chkNotifyRegular
			// 
			this.chkNotifyRegular.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.chkNotifyRegular, "chkNotifyRegular");
			this.chkNotifyRegular.Name = "chkNotifyRegular";
			this.chkNotifyRegular.UseVisualStyleBackColor = false;
			// 
			// labelEmailSubject
			// 
			this.labelEmailSubject.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.labelEmailSubject, "labelEmailSubject");
			this.labelEmailSubject.Name = "labelEmailSubject";
			// 
			// ultraTabPageControl4
			// 
			this.ultraTabPageControl4.Controls.Add(this.optAccess2000);
			this.ultraTabPageControl4.Controls.Add(this.optSQLServer);
			this.ultraTabPageControl4.Controls.Add(this.labelDatabase);
			resources.ApplyResources(this.ultraTabPageControl4, "ultraTabPageControl4");
			this.ultraTabPageControl4.Name = "ultraTabPageControl4";
			// 
			// optAccess2000
			// 
			this.optAccess2000.BackColor = System.Drawing.Color.Transparent;
			this.optAccess2000.Checked = true;
			resources.ApplyResources(this.optAccess2000, "optAccess2000");
			this.optAccess2000.Name = "optAccess2000";
			this.optAccess2000.TabStop = true;
			this.optAccess2000.UseVisualStyleBackColor = false;
			// 
			// optSQLServer
			// 
			this.optSQLServer.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.optSQLServer, "optSQLServer");
			this.optSQLServer.Name = "optSQLServer";
			this.optSQLServer.UseVisualStyleBackColor = false;
			// 
			// labelDatabase
			// 
			this.labelDatabase.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.labelDatabase, "labelDatabase");
			this.labelDatabase.Name = "labelDatabase";
			// 
			// ultraTabPageControl6
			// 
			this.ultraTabPageControl6.Controls.Add(this.ugridUserList);
			this.ultraTabPageControl6.Controls.Add(this.buttonChange);
			this.ultraTabPageControl6.Controls.Add(this.buttonRemove);
			this.ultraTabPageControl6.Controls.Add(this.buttonAdd);
			this.ultraTabPageControl6.Controls.Add(this.optRestrictAccess);
			this.ultraTabPageControl6.Controls.Add(this.optAllowAllUsersAccess);
			resources.ApplyResources(this.ultraTabPageControl6, "ultraTabPageControl6");
			this.ultraTabPageControl6.Name = "ultraTabPageControl6";
			// 
			// ugridUserList
			// 
			this.ugridUserList.DataSource = this.uDataSourceUserList;
			appearance13.BackColor = System.Drawing.SystemColors.Window;
			appearance13.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.ugridUserList.DisplayLayout.Appearance = appearance13;
			this.ugridUserList.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ugc_Username.Header.Caption = resources.GetString("resource.Caption");
			ugc_Username.Header.Fixed = true;
			ugc_Username.Header.VisiblePosition = 0;
			ugc_Username.Width = 173;
			ugc_Privileges.Header.Caption = resources.GetString("resource.Caption1");
			ugc_Privileges.Header.Fixed = true;
			ugc_Privileges.Header.VisiblePosition = 1;
			ugc_Privileges.Width = 128;
			ugc_UserID.Header.VisiblePosition = 2;
			ugc_UserID.Hidden = true;
			ultraGridBand2.Columns.AddRange(new object[] {
															 ugc_Username,
															 ugc_Privileges,
															 ugc_UserID});
			resources.ApplyResources(ultraGridBand2, "ultraGridBand2");
			ultraGridBand2.UseRowLayout = true;
			this.ugridUserList.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.ugridUserList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ugridUserList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance14.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance14.BorderColor = System.Drawing.SystemColors.Window;
			this.ugridUserList.DisplayLayout.GroupByBox.Appearance = appearance14;
			appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ugridUserList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance15;
			this.ugridUserList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ugridUserList.DisplayLayout.GroupByBox.Hidden = true;
			this.ugridUserList.DisplayLayout.GroupByBox.Prompt = resources.GetString("ugridUserList.DisplayLayout.GroupByBox.Prompt");
			appearance16.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance16.BackColor2 = System.Drawing.SystemColors.Control;
			appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ugridUserList.DisplayLayout.GroupByBox.PromptAppearance = appearance16;
			this.ugridUserList.DisplayLayout.MaxColScrollRegions = 1;
			this.ugridUserList.DisplayLayout.MaxRowScrollRegions = 1;
			appearance17.BackColor = System.Drawing.SystemColors.Window;
			appearance17.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ugridUserList.DisplayLayout.Override.ActiveCellAppearance = appearance17;
			appearance18.BackColor = System.Drawing.SystemColors.Highlight;
			appearance18.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.ugridUserList.DisplayLayout.Override.ActiveRowAppearance = appearance18;
			this.ugridUserList.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.ugridUserList.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.ugridUserList.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
			this.ugridUserList.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.ugridUserList.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
			this.ugridUserList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.ugridUserList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance19.BackColor = System.Drawing.SystemColors.Window;
			this.ugridUserList.DisplayLayout.Override.CardAreaAppearance = appearance19;
			appearance20.BorderColor = System.Drawing.Color.Silver;
			appearance20.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.ugridUserList.DisplayLayout.Override.CellAppearance = appearance20;
			this.ugridUserList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.ugridUserList.DisplayLayout.Override.CellPadding = 0;
			appearance21.BackColor = System.Drawing.SystemColors.Control;
			appearance21.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance21.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance21.BorderColor = System.Drawing.SystemColors.Window;
			this.ugridUserList.DisplayLayout.Override.GroupByRowAppearance = appearance21;
			appearance22.TextHAlign = Infragistics.Win.HAlign.Left;
			this.ugridUserList.DisplayLayout.Override.HeaderAppearance = appearance22;
			this.ugridUserList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.ugridUserList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance23.BackColor = System.Drawing.SystemColors.Window;
			appearance23.BorderColor = System.Drawing.Color.Silver;
			this.ugridUserList.DisplayLayout.Override.RowAppearance = appearance23;
			this.ugridUserList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.ugridUserList.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.ugridUserList.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.ugridUserList.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.ugridUserList.DisplayLayout.Override.SummaryDisplayArea = Infragistics.Win.UltraWinGrid.SummaryDisplayAreas.None;
			appearance24.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ugridUserList.DisplayLayout.Override.TemplateAddRowAppearance = appearance24;
			this.ugridUserList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.ugridUserList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.ugridUserList.DisplayLayout.UseFixedHeaders = true;
			resources.ApplyResources(this.ugridUserList, "ugridUserList");
			this.ugridUserList.Name = "ugridUserList";
			this.ugridUserList.DoubleClick += new System.EventHandler(this.ugridUserList_DoubleClick);
			// 
			// uDataSourceUserList
			// 
			this.uDataSourceUserList.Band.AllowAdd = Infragistics.Win.DefaultableBoolean.True;
			this.uDataSourceUserList.Band.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
			ugdc_Username.AllowDBNull = Infragistics.Win.DefaultableBoolean.False;
			ugdc_Privileges.AllowDBNull = Infragistics.Win.DefaultableBoolean.False;
			ugdc_UserID.AllowDBNull = Infragistics.Win.DefaultableBoolean.False;
			ugdc_UserID.DataType = typeof(int);
			this.uDataSourceUserList.Band.Columns.AddRange(new object[] {
																			ugdc_Username,
																			ugdc_Privileges,
																			ugdc_UserID});
			// 
			// buttonChange
			// 
			resources.ApplyResources(this.buttonChange, "buttonChange");
			this.buttonChange.Name = "buttonChange";
			this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
			// 
			// buttonRemove
			// 
			resources.ApplyResources(this.buttonRemove, "buttonRemove");
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonAdd
			// 
			resources.ApplyResources(this.buttonAdd, "buttonAdd");
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// optRestrictAccess
			// 
			this.optRestrictAccess.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.optRestrictAccess, "optRestrictAccess");
			this.optRestrictAccess.Name = "optRestrictAccess";
			this.optRestrictAccess.UseVisualStyleBackColor = false;
			this.optRestrictAccess.CheckedChanged += new System.EventHandler(this.optRestrictAccess_CheckedChanged);
			// 
			// optAllowAllUsersAccess
			// 
			this.optAllowAllUsersAccess.BackColor = System.Drawing.Color.Transparent;
			this.optAllowAllUsersAccess.Checked = true;
			resources.ApplyResources(this.optAllowAllUsersAccess, "optAllowAllUsersAccess");
			this.optAllowAllUsersAccess.Name = "optAllowAllUsersAccess";
			this.optAllowAllUsersAccess.TabStop = true;
			this.optAllowAllUsersAccess.UseVisualStyleBackColor = false;
			this.optAllowAllUsersAccess.CheckedChanged += new System.EventHandler(this.optAllowAllUsersAccess_CheckedChanged);
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl4);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl5);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl6);
			resources.ApplyResources(this.ultraTabControl1, "ultraTabControl1");
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
			ultraTab1.Key = "Problem Report Fields";
			ultraTab1.TabPage = this.ultraTabPageControl5;
			resources.ApplyResources(ultraTab1, "ultraTab1");
			ultraTab2.Key = "Templates";
			ultraTab2.TabPage = this.ultraTabPageControl1;
			resources.ApplyResources(ultraTab2, "ultraTab2");
			ultraTab3.Key = "Workflow";
			ultraTab3.TabPage = this.ultraTabPageControl2;
			resources.ApplyResources(ultraTab3, "ultraTab3");
			ultraTab4.Key = "Email Notification";
			ultraTab4.TabPage = this.ultraTabPageControl3;
			resources.ApplyResources(ultraTab4, "ultraTab4");
			ultraTab5.Key = "Database";
			ultraTab5.TabPage = this.ultraTabPageControl4;
			resources.ApplyResources(ultraTab5, "ultraTab5");
			ultraTab5.Visible = false;
			ultraTab6.Key = "Manage Project Users";
			ultraTab6.TabPage = this.ultraTabPageControl6;
			resources.ApplyResources(ultraTab6, "ultraTab6");
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																									   ultraTab1,
																									   ultraTab2,
																									   ultraTab3,
																									   ultraTab4,
																									   ultraTab5,
																									   ultraTab6});
			this.ultraTabControl1.TabsPerRow = 6;
			this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
			// 
			// ultraTabSharedControlsPage1
			// 
			resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// frmConfigureProject
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.ultraTabControl1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConfigureProject";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmConfigureProject_Load);
			this.ultraTabPageControl5.ResumeLayout(false);
			this.ultraTabPageControl5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uGridFields)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uDataSourceFieldList)).EndInit();
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ultraTabPageControl2.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ultraTabPageControl3.ResumeLayout(false);
			this.ultraTabPageControl3.PerformLayout();
			this.ultraTabPageControl4.ResumeLayout(false);
			this.ultraTabPageControl4.PerformLayout();
			this.ultraTabPageControl6.ResumeLayout(false);
			this.ultraTabPageControl6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ugridUserList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uDataSourceUserList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.ultraTabControl1.PerformLayout();
			this.ResumeLayout(false);

		}
		#region --- private functions ---
		/// <summary>
		/// Copies the controls into the configuration and validates it. Unless a field was deleted,
		/// a changed provider triggers a conversion. The configuration is then saved and the dialog
		/// is closed with OK. A failed validation leaves the dialog open.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("buttonOK_Click");
			// Both buttons stay disabled while a save or a long conversion runs, so a second click
			// cannot start another save or a cancel. They are re-enabled at the end whether or not
			// the checks passed.
			buttonOK.Enabled=false;
			buttonCancel.Enabled=false;
			// The configuration object is updated before validation. Values from a rejected
			// attempt therefore stay in it, including a user list cleared because all users are
			// allowed.
			CopyProjectConfigurationFromForm();
			if(VerifyConfigurationSettings())
			{
				// DeleteField sets this flag. In that case the fields revision is bumped and any
				// provider change is undone instead of converted.
				if (FieldsRevisionManager.RevisionFlag)
				{
					m_ProjectConfiguration.ProblemReportConfiguration.FieldsRevision++;
					if (m_OriginalDatabaseProvider!=m_ProjectConfiguration.DatabaseProvider)
					{
						m_ProjectConfiguration.DatabaseProvider=m_OriginalDatabaseProvider;
					}
				}
				else if (m_ProjectConfiguration.DatabaseProvider!=m_OriginalDatabaseProvider)
				{
					try
					{
						this.Cursor=Cursors.WaitCursor;
						// The provider on the configuration is already the new one here, because
						// CopyProjectConfigurationFromForm wrote it from the radio buttons.
						ConvertDbToNewProvider(m_ProjectConfiguration.Folder,m_ProjectConfiguration.DatabaseProvider);
					}
					catch (Exception ex)
					{
						this.Cursor=Cursors.Default;
						ExManager.LogException(ex);
						ExManager.DisplayException(ex);
						// On failure the provider goes back to the one the form opened with, so
						// the save below records it.
						m_ProjectConfiguration.DatabaseProvider=m_OriginalDatabaseProvider;
					}
					finally
					{
						this.Cursor=Cursors.Default;
					}
				}
				// This runs after a failed conversion too, since the catch block has already
				// restored the original provider.
				SaveProjectConfig(); 
				DialogResult = DialogResult.OK;
			}
			buttonOK.Enabled=true;
			buttonCancel.Enabled=true;
		}

		private void chkPrompt_CheckedChanged(object sender, EventArgs e)
		{
			ExManager.AddEvent("chkPrompt_CheckedChanged");
			MakeWorkflowDescription();
		}

		/// <summary>
		/// Sets every caption from Program.Text, fills the user combo boxes and copies the
		/// configuration into the controls. The copy comes last, because setting checked states
		/// fires handlers that read captions and rebuild the workflow text.
		/// </summary>
		private void frmConfigureProject_Load(object sender, EventArgs e)
		{
			ExManager.AddEventTag("frmConfigureProject_Load");
			Fonts.SetFonts(this);
			this.Text=Program.Text.ConfigureProject + ": " + m_ProjectConfiguration.Name;
			buttonCancel.Text=Program.Text.Cancel;
			buttonOK.Text=Program.Text.OK;
			buttonAdd.Text=Program.Text.AddUsersWAmp;
			buttonRemove.Text=Program.Text.RemoveUser;
			buttonChange.Text=Program.Text.ChangeUserPrivilegesWAmp;
			buttonDesign.Text=Program.Text.DesignWDot;
			buttonDeactivate.Text=Program.Text.Deactivate;
			buttonReactivate.Text=Program.Text.Reactivate;
			buttonDeleteField.Text=Program.Text.DeleteWDot;
			optNew.Text=Program.Text.NewWAmp;
			optAppend.Text=Program.Text.AppendWAmp;
			optAssign.Text=Program.Text.AssignWAmp;
			optClose.Text=Program.Text.CloseWAmp;
			optFail.Text=Program.Text.FailWAmp;
			optInvestigate.Text=Program.Text.InvestigateWAmp;
			optModify.Text=Program.Text.ModifyWAmp;
			optPostpone.Text=Program.Text.PostponeWAmp;
			optResolve.Text=Program.Text.ResolveWAmp;
			optVerify.Text=Program.Text.VerifyWAmp;
			lblTemplate1.Text=Program.Text.TemplatesNotes;
			lblTemplateUTD.Text=Program.Text.TemplateUser+"     "+Program.Text.TemplateTime+"     "+Program.Text.TemplateDate;
			lblProtectedText.Text=Program.Text.ProtectedLinesOfText;
			groupBox1.Text=Program.Text.WhenAssign;
			groupBox2.Text=Program.Text.WhenClose;
			lblWorkflowSteps.Text=Program.Text.WorkflowNotes;
			optRequirePR.Text=Program.Text.RequireWhenOrig;
			optAllowPR.Text=Program.Text.AllowWhenOrig;
			optAlwaysPR.Text=Program.Text.AlwaysInSeparateStep;
			optCloseWhenResolved.Text=Program.Text.AutoCloseWhenResolve;
			optCloseWhenVerfied.Text=Program.Text.AutocloseWhenVerify;
			optCloseSeperate.Text=Program.Text.RequireInSeparateSteup;
			chkAllowWork.Text=Program.Text.AllowWorkWhenAssign;
			chkAllowRegressed.Text=Program.Text.AllowStatusRegressed;
			chkPrompt.Text=Program.Text.PromptUser;
			chkNotifyRegular.Text=Program.Text.NotifyUserCheck;
			chkSendDaily.Text=Program.Text.SendUserReminderList;
			optRestrictAccess.Text=Program.Text.RestrictUsersAccess;
			optAllowAllUsersAccess.Text=Program.Text.AllowUsersAccess;
			labelEmailMessage.Text=Program.Text.EmailMessage;
			labelEmailSubject.Text=Program.Text.EmailSubject;
			lblAssignPR.Text=Program.Text.PersonAssign;
			lblClosePR.Text=Program.Text.PersonClose;
			labelSubstitutions.Text=Program.Text.TemplateProject+"  "+
				Program.Text.TemplatePrNumber+"  "+Program.Text.TemplateTitle+"  "+Program.Text.TemplateDescription;
			//tab heading
			ultraTabControl1.Tabs[0].Text=Program.Text.CustomFields;
			// The indexes follow the tab AddRange order: 0 fields, 1 templates, 2 workflow, 3
			// notification, 4 database (hidden), 5 users. The Tabs[1] and Tabs[3] lookups in the
			// validation code depend on the same order.
			ultraTabControl1.Tabs[1].Text=Program.Text.Templates;
			ultraTabControl1.Tabs[2].Text=Program.Text.WorkFlow;
			ultraTabControl1.Tabs[3].Text=Program.Text.Notification;
			ultraTabControl1.Tabs[4].Text=Program.Text.Database;
			ultraTabControl1.Tabs[5].Text=Program.Text.ManageProjectUsers;
			labelDeleteField.Text=Program.Text.DeleteCustomFieldNotes;
			labelDeactivateField.Text=Program.Text.DeactivateCustomFieldNotes;
			uGridFields.DisplayLayout.Bands[0].Columns["Field Name"].Header.Caption=Program.Text.FieldNameWoAmp;
			uGridFields.DisplayLayout.Bands[0].Columns["Label"].Header.Caption=Program.Text.Label;
			uGridFields.DisplayLayout.Bands[0].Columns["Active"].Header.Caption=Program.Text.Active;
			uGridFields.DisplayLayout.Bands[0].Columns["Type"].Header.Caption=Program.Text.FieldType;
			ugridUserList.DisplayLayout.Bands[0].Columns["Username"].Header.Caption=Program.Text.UsernameWoAmp;
			ugridUserList.DisplayLayout.Bands[0].Columns["Privileges"].Header.Caption=Program.Text.Privileges;
			// The database note text depends on whether the program runs in file-server connection
			// mode.
			if (Program.ConnectionMode==ConnectionMode.FileServer)
				labelDatabase.Text=Program.Text.DatabaseNote;
			else
				labelDatabase.Text=Program.Text.DatabaseNoteSQL;
			// The combo boxes are filled before CopyProjectConfigurationToForm sets their Text to
			// the saved assigner and closer.
			LoadUserChoicesIntoComboBox(cmbAssigner);
			LoadUserChoicesIntoComboBox(cmbCloser);          
			CopyProjectConfigurationToForm();
		}

		/// <summary>
		/// Adds every username from the key's user list, inactive users included. The Sorted
		/// setting on both combos orders the names alphabetically.
		/// </summary>
		private void LoadUserChoicesIntoComboBox(ComboBox comboBox)
		{
			comboBox.Items.Clear();

			foreach (User user in Program.Key.UserList)
			{
				comboBox.Items.Add(user.Username);
			}
		}

		private void ultraTabControl1_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
		{
			ExManager.AddEvent("TabClick={0}",e.Tab.Key);
		}

		/// <summary>
		/// Each template radio button rebinds txtTemplate only when it becomes checked.
		/// CheckedChanged also fires on the button being unchecked, and rebinding there would show
		/// the wrong template.
		/// </summary>
		private void optNew_CheckedChanged(object sender, EventArgs e)
		{
			if(optNew.Checked) BindTemplate("TemplateNew");
		}

		private void optAssign_CheckedChanged(object sender, EventArgs e)
		{
			if(optAssign.Checked) BindTemplate("TemplateAssign");
		}

		private void optPostpone_CheckedChanged(object sender, EventArgs e)
		{
			if(optPostpone.Checked) BindTemplate("TemplatePostpone");
		}

		private void optResolve_CheckedChanged(object sender, EventArgs e)
		{
			if(optResolve.Checked) BindTemplate("TemplateResolve");
		}

		private void optVerify_CheckedChanged(object sender, EventArgs e)
		{
			if(optVerify.Checked) BindTemplate("TemplateVerify");
		}

		private void optFail_CheckedChanged(object sender, EventArgs e)
		{
			if(optFail.Checked) BindTemplate("TemplateFail");
		}

		private void optClose_CheckedChanged(object sender, EventArgs e)
		{
			if(optClose.Checked) BindTemplate("TemplateClose");
		}

		private void optAppend_CheckedChanged(object sender, EventArgs e)
		{
			if(optAppend.Checked) BindTemplate("TemplateAppend");
		}

		private void optInvestigate_CheckedChanged(object sender, EventArgs e)
		{
			if(optInvestigate.Checked) BindTemplate("TemplateInvestigate");
		}

		private void optModify_CheckedChanged(object sender, EventArgs e)
		{
			if(optModify.Checked) BindTemplate("TemplateModify");
		}

        /// <summary>
        /// Only sets DialogResult. Edits that the bindings and list changes have already written
        /// into the configuration object are not rolled back here.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
               ExManager.AddEvent("buttonCancel_Click");
               DialogResult=DialogResult.Cancel;
        }

		/// <summary>
		/// The workflow radio handlers rebuild the description only for the newly checked button,
		/// so each switch rebuilds it once rather than twice.
		/// </summary>
		private void optRequirePR_CheckedChanged(object sender, EventArgs e)
		{
			ExManager.AddEventTag("optRequirePR={0}",optRequirePR.Checked);
			var radioButton=(RadioButton)sender;
			if(radioButton.Checked) 
			{
				MakeWorkflowDescription();
			}
		}

		private void optAllowPR_CheckedChanged(object sender, EventArgs e)
		{
			ExManager.AddEventTag("optAllowPR={0}",optAllowPR.Checked);
			var radioButton=(RadioButton)sender;
			if(radioButton.Checked) 
			{
				MakeWorkflowDescription();
			}
		}

		private void optAlwaysPR_CheckedChanged(object sender, EventArgs e)
		{
			ExManager.AddEventTag("optAlwaysPR={0}",optAllowPR.Checked);
			var radioButton=(RadioButton)sender;
			if(radioButton.Checked) 
			{
				MakeWorkflowDescription();
			}
		}

		/// <summary>
		/// chkPrompt is shown for both automatic close options and hidden for a separate close
		/// step. Its value is still saved as PromptBeforeClose either way.
		/// </summary>
		private void optAutoClose_CheckedChanged(object sender, EventArgs e)
		{
			ExManager.AddEventTag("optAutoClose={0}",optCloseWhenResolved.Checked);
			var radioButton=(RadioButton)sender;
			if(radioButton.Checked) 
			{
				chkPrompt.Visible=true;
				MakeWorkflowDescription();
			}
		}

		private void optAutoVerify_CheckedChanged(object sender, EventArgs e)
		{
			ExManager.AddEventTag("optAutoVerify={0}",optCloseWhenVerfied.Checked);
			var radioButton=(RadioButton)sender;
			if(radioButton.Checked) 
			{
				chkPrompt.Visible=true;
				MakeWorkflowDescription();
			}
		}
		private void optCloseSeperate_CheckedChanged(object sender, EventArgs e)
		{
			ExManager.AddEventTag("optCloseSeperate={0}",optCloseSeperate.Checked);
			var radioButton=(RadioButton)sender;
			if(radioButton.Checked) 
			{
				chkPrompt.Visible=false;
				MakeWorkflowDescription();
			}
		}
		/// <summary>
		/// The summary is rebuilt on every toggle, but this box only affects the text when neither
		/// optRequirePR nor optAllowPR is checked.
		/// </summary>
		private void chkAllowWork_CheckedChanged(object sender, EventArgs e)
		{
			ExManager.AddEventTag("chkAllowWork={0}",chkAllowWork.Checked);
			MakeWorkflowDescription();
		}

		/// <summary>
		/// Turning on restricted access fills the user grid and enables Add, Change and Remove.
		/// </summary>
		private void optRestrictAccess_CheckedChanged(object sender, EventArgs e)
		{
			ExManager.AddEventTag("optRestrictAccess={0}",optRestrictAccess.Checked);
			var radioButton=(RadioButton)sender;
			if(radioButton.Checked) 
			{
				// With an empty project user list, the current settings user is looked up in the
				// key list and added with every privilege flag set, so the restricted list starts
				// non-empty. If that user is not in the key list, nothing is added.
				if(this.ProjectConfiguration.Users.Count==0)
				{
					ProjectUser user=GetUserInKeyList(Program.Settings.User);
					if(user!=null)
					{
						user.Privileges.AppendPrivilege=true;
						user.Privileges.AssignPrivilege=true;
						user.Privileges.ClosePrivilege=true;
						user.Privileges.FailPrivilege=true;
						user.Privileges.InvestigatePrivilege=true;
						user.Privileges.ModifyPrivilege=true;
						user.Privileges.OriginatePrivilege=true;
						user.Privileges.PostponePrivilege=true;
						user.Privileges.ResolvePrivilege=true;
						user.Privileges.SetupPrivilege=true;
						user.Privileges.VerifyPrivilege=true;
						AddUser(user);
					}
				}
				else
				{
					// The grid is refilled from the configuration's list, which switching to
					// all-users access leaves intact.
					LoadUserList();
                         
				}
				buttonAdd.Enabled=true;
				buttonChange.Enabled=true;
				buttonRemove.Enabled=true;
			}
		}

		/// <summary>
		/// Opens the add-users dialog filled with candidate names and disposes it afterwards.
		/// Nothing is read back from the dialog in this method.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonAdd_Click");
			frmAddUsersToProject frmAdd=null;
			try
			{
				frmAdd=new frmAddUsersToProject();
				foreach(User user in Program.Key.UserList)
				{
					// Only active key users who are not already in the project are offered.
					if(GetProjectUser(user.UserID)==null)
					{
						if(user.IsActive) frmAdd.AddUsernameToList(user.Username);
					}
				}
				frmAdd.ShowDialog(this);
			}
			finally
			{
				if(frmAdd!=null) frmAdd.Dispose();
			}
		}

		/// <summary>
		/// Removes the active row's user from the configuration by the hidden UserID, then deletes
		/// the grid row. With no active row, nothing happens.
		/// </summary>
		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("buttonRemove_Click");
			UltraGridRow activeRow=ugridUserList.ActiveRow;
			if(activeRow!=null)
			{
				int userID=(int)activeRow.Cells["UserID"].Value;
				DeleteUser(GetProjectUser(userID));
				activeRow.Delete(false);
			}
		}

		/// <summary>
		/// Only the grid rows are cleared here. ProjectConfiguration.Users keeps its entries until
		/// OK, where CopyProjectConfigurationFromForm empties it.
		/// </summary>
		private void optAllowAllUsersAccess_CheckedChanged(object sender, EventArgs e)
		{
			ExManager.AddEventTag("optAllowAllUsersAccess={0}",optAllowAllUsersAccess.Checked);
			var radioButton=(RadioButton)sender;
			if(radioButton.Checked) 
			{
				uDataSourceUserList.Rows.Clear();
				buttonAdd.Enabled=false;
				buttonChange.Enabled=false;
				buttonRemove.Enabled=false;
			}
		}

		private void buttonChange_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("buttonChangeUserPrivileges_Click");
			ChangeUserPrivileges();
		}

		private void ugridUserList_DoubleClick(object sender, EventArgs e)
		{
			ExManager.AddEvent("gridUserList_DoubleClick");
			ChangeUserPrivileges();
		}
		
		/// <summary>
		/// Opens the privileges dialog for the active row's user. On OK the old entry is replaced
		/// by the dialog's ProjectUser, and the grid is reloaded with that user reselected.
		/// </summary>
		private void ChangeUserPrivileges()
		{
			UltraGridRow activeRow=ugridUserList.ActiveRow;
			if(activeRow!=null)
			{
				int userID=(int)activeRow.Cells["UserID"].Value;
				ProjectUser projectUser=GetProjectUser(userID);

				frmProjectPrivileges frmPrivileges= new frmProjectPrivileges();
				frmPrivileges.ProjectUser=projectUser;
				frmPrivileges.Text=String.Format(Program.Text.CapProjectPrivileges,m_ProjectConfiguration.Name);
				DialogResult dlgResult=frmPrivileges.ShowDialog(this);
				if (dlgResult==DialogResult.OK)
				{
					// Removing and then adding replaces the entry. Both calls reload the grid, and
					// the final FindUser puts the selection back on the edited user.
					DeleteUser(projectUser);
					AddUser(frmPrivileges.ProjectUser);
					LoadUserList();
					FindUser(frmPrivileges.ProjectUser.UserID);
				}
			}
		}

		/// <summary>
		/// Scans every row and activates the one whose hidden UserID cell (index 2) matches. If no
		/// row matches, the active row stays where LoadUserList put it.
		/// </summary>
		private void FindUser(int userID)
		{
			for (int i=0;i<ugridUserList.Rows.Count;i++)
			{
				if((int)ugridUserList.Rows[i].Cells[2].Value==userID)
				{
					ugridUserList.ActiveRow=ugridUserList.Rows[i];
				}
			}
		}

		/// <summary>
		/// Rebuilds the user grid from ProjectConfiguration.Users, showing the username from the
		/// key list, the privileges string and the hidden id.
		/// </summary>
		public void LoadUserList()
		{
			uDataSourceUserList.Rows.Clear();
			int i=0;
			foreach(ProjectUser projectUser in this.ProjectConfiguration.Users)
			{
				// Inserting at i keeps the configuration's order in the data source. The ascending
				// sort indicator set below then orders the displayed rows by username.
				uDataSourceUserList.Rows.Insert(i, true, 
					Program.Key.GetUsername(projectUser.UserID), 
					projectUser.Privileges.PrivilegesString,
					projectUser.UserID);
				i++;
			}

			ugridUserList.DisplayLayout.Bands[0].Columns[0].SortIndicator=SortIndicator.Ascending;
			// Activates the first row so Change and Remove have a target. Callers use FindUser
			// afterwards to move the selection.
			ugridUserList.ActiveRow=ugridUserList.Rows[0];
			ugridUserList.DisplayLayout.AutoFitStyle=AutoFitStyle.ExtendLastColumn;
		}

		/// <summary>
		/// Appends the user to the configuration, reloads the grid, selects the new row and enables
		/// Change and Remove.
		/// </summary>
		public void AddUser(ProjectUser projectUser)
		{
			this.ProjectConfiguration.Users.Add(projectUser);
			LoadUserList();
			FindUser(projectUser.UserID);
			buttonChange.Enabled=true;
			buttonRemove.Enabled=true;
		}

		/// <summary>
		/// Removes the user from the configuration. While users remain, the grid is reloaded; the
		/// removed id then matches no row, so the first row stays active. When the list becomes
		/// empty, Change and Remove are disabled.
		/// </summary>
		private void DeleteUser(ProjectUser user)
		{
			this.ProjectConfiguration.Users.Remove(user);
			if(this.ProjectConfiguration.Users.Count>0)
			{
				LoadUserList();
				FindUser(user.UserID);
			}
			else
			{
				buttonChange.Enabled=false;
				buttonRemove.Enabled=false;
			}
		}

		/// <summary>
		/// Finds a key-list user by case-insensitive username and wraps it in a new ProjectUser
		/// that carries the same UserID and Privileges value. Returns null when no name matches.
		/// </summary>
		public ProjectUser GetUserInKeyList(string username)
		{
			ProjectUser projectUser;
			foreach (User user in Program.Key.UserList)
			{
				if(user.Username.ToLower()==username.ToLower())
				{
					projectUser=new ProjectUser();
					projectUser.UserID=user.UserID;
					projectUser.Privileges=user.Privileges;
					return projectUser;
				}
			}
			return null;
		}

		/// <summary>
		/// Linear search of the project's user list by id. Returns null when the id is not in the
		/// list.
		/// </summary>
		private ProjectUser GetProjectUser(int userID)
		{
			foreach(ProjectUser user in this.ProjectConfiguration.Users)
			{
				if(user.UserID==userID) return user;
			}
			return null;
		}

		private void BindTemplate(string memberName)
		{
			ExManager.AddEventTag("BindTemplate={0}",memberName);
			// Mono leaves a removed binding on the text box's events: it must write no more.
			foreach (Binding binding in txtTemplate.DataBindings) binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
			txtTemplate.DataBindings.Clear();
			// OnPropertyChanged writes each edit straight into the named ProjectConfiguration
			// property. The member name must therefore match a property of that type exactly.
			txtTemplate.DataBindings.Add("Text",m_ProjectConfiguration,memberName,false,DataSourceUpdateMode.OnPropertyChanged);
			txtTemplate.Focus();
			txtTemplate.SelectionLength=0;
		}

		/// <summary>
		/// On failure, switches to the Templates tab and checks the matching radio button. Its
		/// handler then rebinds the text box, so the rejected template is on screen beside the
		/// warning.
		/// </summary>
		private bool VerifyTemplate(string template, RadioButton radioButton)
		{
			bool isValid= TemplateIsValid(template);
			if(!isValid)
			{
				ultraTabControl1.SelectedTab=ultraTabControl1.Tabs[1];
				radioButton.Checked=true;
				UIMessageBox.Show(Program.Text.ProtectedLinesOfText,Program.Text.InvalidTemplate,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			return isValid;
		}

		/// <summary>
		/// A template is accepted only if every line starting with "!" comes before all other
		/// lines. Example: "!a\r\nb" passes, but "a\r\n!b" fails at the second line. An empty
		/// template passes, and so does a null one, since null plus "\r\n" gives "\r\n". A blank
		/// line counts as a non-"!" line, so "!a\r\n\r\n!b" fails.
		/// </summary>
		private bool TemplateIsValid(string template)
		{
			// The appended line break gives the last line a terminator, so IndexOf always finds
			// one and the loop ends on index reaching the length.
			string t=template+"\r\n";

			bool isValid=true;

			int index=0;
			while(true)
			{    
				if(t.Substring(index,1)=="!") 
				{
					if(!isValid)
					{
						return false;
					}
				}
				else
				{
					isValid=false;
				}
				// Jumps to the first character after the next line break. For "!a\r\nb\r\n" the
				// index goes 0, then 4, then 7, which equals the length and ends the loop.
				index=t.IndexOf("\r\n",index)+2;
				if(index>=t.Length || index==0) break;
			}
			return true;
		}

		private bool DatabaseProviderChanged()
		{
			return true;
		}

		/// <summary>
		/// Builds the workflow text from the radio buttons and check boxes, using words from
		/// Program.Text. Example: optAllowPR plus optCloseWhenVerfied with chkPrompt checked gives
		/// Originate-[Assign]-[Investigate]-Resolve-Verify-[Close]. With a separate close step,
		/// chkPrompt is ignored.
		/// </summary>
		private void MakeWorkflowDescription()
		{
			string assignPhase;
			if (optRequirePR.Checked) assignPhase=Program.Text.Originate;
			else if (optAllowPR.Checked) assignPhase=Program.Text.Originate+"-["+Program.Text.Assign+"]";
			else if (chkAllowWork.Checked) assignPhase=Program.Text.Originate+"-["+Program.Text.Assign+"]";
			else assignPhase=Program.Text.Originate+"-"+Program.Text.Assign;

			string closePhase;
			if (optCloseWhenResolved.Checked)
				if (chkPrompt.Checked) closePhase=Program.Text.Resolve+"-["+Program.Text.Verify+"]-["+Program.Text.Close+"]";
				else closePhase=Program.Text.Resolve+"";
			else if (optCloseWhenVerfied.Checked)
				if (chkPrompt.Checked) closePhase=Program.Text.Resolve+"-"+Program.Text.Verify+"-["+Program.Text.Close+"]";
				else closePhase=Program.Text.Resolve+"-"+Program.Text.Verify;
			else closePhase=Program.Text.Resolve+"-"+Program.Text.Verify+"-"+Program.Text.Close;

			txtWorkflowSteps.Text=assignPhase+"-["+Program.Text.Investigate+"]-"+closePhase;
		}

		/// <summary>
		/// Setting Checked here fires the handlers wired in InitializeComponent. The workflow text
		/// is therefore rebuilt several times along the way, and its final form reflects all values
		/// loaded.
		/// </summary>
		private void CopyProjectConfigurationToForm()
		{
			chkAllowWork.Checked=m_ProjectConfiguration.AllowWork;
			chkAllowRegressed.Checked=m_ProjectConfiguration.AllowStatusModification;
			chkPrompt.Checked=m_ProjectConfiguration.PromptBeforeClose;
			// Maps the stored numbers 4, 6 and 8 to the three close options. For any other value,
			// none of the three is checked, and CopyProjectConfigurationFromForm will later store
			// 8.
			switch(m_ProjectConfiguration.WhenToClose)
			{
				case 4:
					optCloseWhenResolved.Checked=true;
					break;
				case 6:
					optCloseWhenVerfied.Checked=true;
					break;
				case 8:
					optCloseSeperate.Checked=true;
					break;
			}
			// Overt, Transient and Mandatory map to the require, allow and always-separate
			// assignment options. CopyProjectConfigurationFromForm reverses this mapping, with
			// Mandatory as the fallback.
			switch(m_ProjectConfiguration.WhenToAssign)
			{
				case AssignmentOption.Overt: optRequirePR.Checked=true; 
					break;
				case AssignmentOption.Transient: optAllowPR.Checked=true; 
					break;
				case AssignmentOption.Mandatory: optAlwaysPR.Checked=true; 
					break;
			}
			//set database provider option
			if(m_ProjectConfiguration.DatabaseProvider=="Microsoft.Jet.OLEDB.4.0") 
			{
				optAccess2000.Checked=true;
			}
			else
			{
				optSQLServer.Checked=true;
			}

			txtEmailSubject.Text=m_ProjectConfiguration.EmailSubject;
			txtEmailMessage.Text=m_ProjectConfiguration.EmailMessage;
			chkNotifyRegular.Checked=m_ProjectConfiguration.NotificationEnabled;
			chkSendDaily.Checked=m_ProjectConfiguration.DailyReminder;
			cmbAssigner.Text=m_ProjectConfiguration.Assigner;
			cmbCloser.Text=m_ProjectConfiguration.Closer;

			// The user buttons start disabled, and checking the restrict option below enables them
			// again. Checking optNew binds txtTemplate to the first template.
			buttonAdd.Enabled=false;
			buttonChange.Enabled=false;
			buttonRemove.Enabled=false;
			optNew.Checked=true;
			
			UpdateFieldList();

			// When restricted, the grid is loaded before the radio is checked. If users exist, the
			// radio handler then takes its non-empty branch and reloads the grid once more.
			if(this.ProjectConfiguration.RestrictUserAccess)
			{
				LoadUserList();
				optRestrictAccess.Checked=true;
			}
			else
			{
				optAllowAllUsersAccess.Checked=true;
			}
		}

		/// <summary>
		/// The inverse of CopyProjectConfigurationToForm. When no radio in a group is checked, the
		/// else branches pick Mandatory for assignment and 8 for closing.
		/// </summary>
		private void CopyProjectConfigurationFromForm()
		{
			m_ProjectConfiguration.AllowWork=chkAllowWork.Checked;
			m_ProjectConfiguration.AllowStatusModification=chkAllowRegressed.Checked;
			m_ProjectConfiguration.PromptBeforeClose=chkPrompt.Checked;
			//set assignment option
			if(optRequirePR.Checked)
			{
				m_ProjectConfiguration.WhenToAssign=AssignmentOption.Overt;
			}
			else if(optAllowPR.Checked)
			{
				m_ProjectConfiguration.WhenToAssign=AssignmentOption.Transient;
			}
			else
			{
				m_ProjectConfiguration.WhenToAssign=AssignmentOption.Mandatory;
			}

			//set close option
			if(optCloseWhenResolved.Checked)
			{
				m_ProjectConfiguration.WhenToClose=4;
			}
			else if(optCloseWhenVerfied.Checked)
			{
				m_ProjectConfiguration.WhenToClose=6;
			}
			else
			{
				m_ProjectConfiguration.WhenToClose=8;
			}

			m_ProjectConfiguration.NotificationEnabled=chkNotifyRegular.Checked;
			m_ProjectConfiguration.DailyReminder=chkSendDaily.Checked;
			m_ProjectConfiguration.Closer=cmbCloser.Text;
			m_ProjectConfiguration.Assigner=cmbAssigner.Text;
			m_ProjectConfiguration.EmailSubject=txtEmailSubject.Text.Trim();
			m_ProjectConfiguration.EmailMessage=txtEmailMessage.Text.Trim();
			// Restriction is stored only when at least one user remains. Otherwise the access is
			// saved as unrestricted and the user list is emptied.
			if(optRestrictAccess.Checked && m_ProjectConfiguration.Users.Count>0)
			{
				m_ProjectConfiguration.RestrictUserAccess=true;
			}
			else
			{
				m_ProjectConfiguration.RestrictUserAccess=false;
				m_ProjectConfiguration.Users.Clear();
			}
			// The provider string follows the two database radios. The database tab is hidden, so
			// the value normally round-trips from CopyProjectConfigurationToForm unchanged.
			if (optAccess2000.Checked) 
				m_ProjectConfiguration.DatabaseProvider="Microsoft.Jet.OLEDB.4.0";
			else
				m_ProjectConfiguration.DatabaseProvider="SQLOLEDB";
		}

		/// <summary>
		/// Refills the fields grid from the problem report configuration, showing activity as the
		/// localized Yes or No text. Both activation buttons are disabled first.
		/// </summary>
		private void UpdateFieldList()
		{
			uDataSourceFieldList.Rows.Clear();
			buttonReactivate.Enabled=false;
			buttonDeactivate.Enabled=false;
			int i=0;
			foreach(Field field in this.ProjectConfiguration.ProblemReportConfiguration.Fields)
			{
				uDataSourceFieldList.Rows.Insert(i, true, 
					field.Name, 
					field.Label, 
					field.IsActive?Program.Text.Yes:Program.Text.No,
					field.Type);
				i++;
			}

			uGridFields.DisplayLayout.Bands[0].Columns[0].SortIndicator=SortIndicator.Ascending;
			// Activating the first row lets uGridFields_AfterRowActivate enable the matching
			// button. With no fields, both buttons stay disabled.
			if(uGridFields.Rows.Count>0)
			{
				uGridFields.ActiveRow=uGridFields.Rows[0];
				uGridFields.Rows[0].Selected=true;
			}
			uGridFields.DisplayLayout.AutoFitStyle=AutoFitStyle.ExtendLastColumn;
		}

		private void SaveProjectConfig()
		{
			Project.SaveProjectConfiguration(m_ProjectConfiguration.Folder,m_ProjectConfiguration);
		}

		/// <summary>
		/// Checks run in a fixed order, and the first failure shows a warning and returns false.
		/// Notification settings are checked first (tab 3), then the user list when access is
		/// restricted, then each template in turn.
		/// </summary>
		private bool VerifyConfigurationSettings()
		{
			bool retVal=false;
			if(chkNotifyRegular.Checked)
			{
				//assigner
				if(cmbAssigner.Text.Trim()=="")
				{
					ultraTabControl1.SelectedTab=ultraTabControl1.Tabs[3];
					UIMessageBox.Show(Program.Text.MsgDidNotSpecifyAssigner,Program.Text.InvalidInput,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
				//closer
				if(cmbCloser.Text.Trim()=="")
				{
					ultraTabControl1.SelectedTab=ultraTabControl1.Tabs[3];
					UIMessageBox.Show(Program.Text.MsgDidNotSpecifyCloser, Program.Text.InvalidInput,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}

				//is assigner a valid prtracker user
				User assigner=Program.Key.GetUser(cmbAssigner.Text.Trim());
				if(assigner==null)
				{
					ultraTabControl1.SelectedTab=ultraTabControl1.Tabs[3];
					UIMessageBox.Show(String.Format(Program.Text.MsgNotPRTrackerUser,cmbAssigner.Text.Trim()),Program.Text.InvalidInput,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;

				}
				//is closer a valid prtracker user
				User closer=Program.Key.GetUser(cmbCloser.Text.Trim());
				if(closer==null)
				{
					ultraTabControl1.SelectedTab=ultraTabControl1.Tabs[3];
					UIMessageBox.Show(String.Format(Program.Text.MsgNotPRTrackerUser,cmbCloser.Text.Trim()),Program.Text.InvalidInput,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}

			if(optRestrictAccess.Checked)
			{
				// The grid's row count is checked here, not ProjectConfiguration.Users, which
				// CopyProjectConfigurationFromForm may already have cleared.
				if(ugridUserList.Rows.Count==0)
				{
					UIMessageBox.Show(Program.Text.NoUsersAccess,Program.Text.InputError,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			} 
			if(!VerifyTemplate(m_ProjectConfiguration.TemplateNew, optNew)) return retVal;
			if(!VerifyTemplate(m_ProjectConfiguration.TemplateAppend, optAppend)) return retVal;
			if(!VerifyTemplate(m_ProjectConfiguration.TemplateAssign, optAssign)) return retVal;
			if(!VerifyTemplate(m_ProjectConfiguration.TemplateClose, optClose)) return retVal;
			if(!VerifyTemplate(m_ProjectConfiguration.TemplateFail, optFail)) return retVal;
			if(!VerifyTemplate(m_ProjectConfiguration.TemplateInvestigate, optInvestigate)) return retVal;
			if(!VerifyTemplate(m_ProjectConfiguration.TemplateModify, optModify)) return retVal;
			if(!VerifyTemplate(m_ProjectConfiguration.TemplatePostpone, optPostpone)) return retVal;
			if(!VerifyTemplate(m_ProjectConfiguration.TemplateResolve, optResolve)) return retVal;
			if(!VerifyTemplate(m_ProjectConfiguration.TemplateVerify, optVerify)) return retVal;
			retVal=true;
			return retVal;
		}

		private void uGridFields_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
		{
			ExManager.AddEvent("uGridFields_DoubleClickRow");
			LoadDesignerForm();
		}

		/// <summary>
		/// The designer works on a clone of the problem report configuration, so Cancel discards
		/// its edits. OK replaces the configuration and refreshes the fields grid.
		/// </summary>
		private void LoadDesignerForm()
		{
			ProblemReportFormDesigner frmDesigner=null;
			try
			{
				frmDesigner=new ProblemReportFormDesigner();
				frmDesigner.ProblemReportConfiguration=Helper<ProblemReportConfiguration>.Clone(this.ProjectConfiguration.ProblemReportConfiguration);
				DialogResult result=frmDesigner.ShowDialog(this);
				if(result==DialogResult.OK)
				{
					this.ProjectConfiguration.ProblemReportConfiguration=frmDesigner.ProblemReportConfiguration;
					UpdateFieldList();
				}
			}
			finally
			{
				if (frmDesigner!=null) frmDesigner.Dispose();
			}
		}

		private void buttonDesign_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("buttonDesign_Click");
			LoadDesignerForm();
		}

		/// <summary>
		/// The button states are swapped here after the activation change, so the buttons match the
		/// row's new state.
		/// </summary>
		private void buttonReactivate_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("buttonReactivate_Click");
			ActivateDeactivateField(true);
			buttonDeactivate.Enabled=true;
			buttonReactivate.Enabled=false;
		}

		private void buttonDeactivate_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("buttonReactivate_Click");
			ActivateDeactivateField(false);
			buttonDeactivate.Enabled=false;
			buttonReactivate.Enabled=true;
		}

		/// <summary>
		/// Reports whether a Subchoice field names this field as its parent. Such a field must stay
		/// active and must not be deleted.
		/// </summary>
		bool TextChoiceControlIsReferenced(string fieldName)
		{
			foreach (Field ifield in this.ProjectConfiguration.ProblemReportConfiguration.Fields)
			{
				if(ifield.Type==FieldType.Subchoice)
				{
					// This comparison is exact and case-sensitive, while the field lookups in
					// ActivateDeactivateField and DeleteField ignore case.
					if(ifield.SubchoiceItems.ParentFieldName==fieldName) 
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Sets IsActive on the field whose name matches the active row, ignoring case, and writes
		/// the matching Yes or No text into the row. A field still referenced by a Subchoice field
		/// cannot be deactivated; the buttons are put back so Deactivate stays available.
		/// </summary>
		private void ActivateDeactivateField(bool isActive)
		{
			UltraGridRow activeRow=uGridFields.ActiveRow;
			if(activeRow==null) return;
			string selectedFieldName=(string)activeRow.Cells["Field Name"].Value;

			//check if text control field is reference by another choice text controllist field
			if(!isActive) 
			{
				if(TextChoiceControlIsReferenced(selectedFieldName))
				{
					UIMessageBox.Show(Program.Text.CantDeactivateTitleField,Program.Text.CantDeactivateField,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					buttonDeactivate.Enabled=true;
					buttonReactivate.Enabled=false;
					return;
				}
			}
			foreach (Field field in this.ProjectConfiguration.ProblemReportConfiguration.Fields)
			{
				if(field.Name.ToLower()==selectedFieldName.ToLower())
				{
					field.IsActive=isActive;
					activeRow.Cells["Active"].Value=isActive?Program.Text.Yes:Program.Text.No;
					break;
				}
			}
		}
		
		/// <summary>
		/// Refuses to delete a field that a Subchoice field names as its parent, then asks for
		/// confirmation. The first field matching by name, ignoring case, is removed and the grid
		/// is rebuilt.
		/// </summary>
		private void DeleteField()
		{
			UltraGridRow activeRow=uGridFields.ActiveRow;
			if(activeRow==null) return;

			string selectedFieldName=(string)activeRow.Cells["Field Name"].Value;

			if(TextChoiceControlIsReferenced(selectedFieldName))
			{
				UIMessageBox.Show(Program.Text.MsgCantDeleteReferenceField,Program.Text.CantDeleteField,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
		
			DialogResult choice= UIMessageBox.Show(Program.Text.ConfirmDeleteCustomField,Program.Text.DeleteField,MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(choice==DialogResult.No) return;
			
			foreach (Field field in this.ProjectConfiguration.ProblemReportConfiguration.Fields)
			{
				if(field.Name.ToLower()==selectedFieldName.ToLower())
				{
					// The break is needed because removing from a collection while a foreach
					// enumerates it invalidates the enumerator.
					this.ProjectConfiguration.ProblemReportConfiguration.Fields.Remove(field);
					break;
				}
			}
			UpdateFieldList();
			// The flag makes buttonOK_Click bump FieldsRevision and skip any provider conversion.
			FieldsRevisionManager.RevisionFlag=true;
		}

		private void buttonDeleteField_Click(object sender, EventArgs e)
		{
			ExManager.AddEvent("buttonDeleteField_Click");
			DeleteField();
		}

		/// <summary>
		/// Enables exactly one of Deactivate and Reactivate, judged by the Active cell's text
		/// equalling the localized Yes.
		/// </summary>
		private void uGridFields_AfterRowActivate(object sender, EventArgs e)
		{
			UltraGridRow activeRow=uGridFields.ActiveRow;
			if(activeRow==null) return;
			bool isActive=(string)activeRow.Cells["Active"].Value==Program.Text.Yes;

			buttonDeactivate.Enabled=isActive;
			buttonReactivate.Enabled=!isActive;

		}
		#region Database conversion
		/// <summary>
		/// Copies problems in pages of 1000 up to the last problem number. Example: with a last
		/// number of 2500 there are 3 pages, starting at 1, 1001 and 2001, with counts 1000, 1000
		/// and 500. With a last number of 2000 there are also 3 pages, and the third one gets a
		/// count of 0.
		/// </summary>
		private void ConvertDbToNewProvider(string projectFolder,string databaseProvider)
		{
			int pageSize=1000;
			int lastPrNumber=Program.Server.GetLastPrNumber(projectFolder);
			int pages=((lastPrNumber/pageSize)+1);

			Program.Server.InitNewProviderDatabase(projectFolder,databaseProvider);

			for(int page=1; page<=pages; page++)
			{
				int startNumber=((page-1)*pageSize)+1;
				int maxCount=lastPrNumber-startNumber+1;
				if (maxCount>pageSize) maxCount=pageSize;
				string statusBarMessage=String.Format("Converting problems {0} to {1} ...",startNumber,startNumber+maxCount-1);
				Program.StatusBarMessage(statusBarMessage);
				Program.Server.ConvertProblemSet(projectFolder,"SQLOLEDB",((page-1)*pageSize)+1,maxCount);
			}
			MessageBox.Show("The database convertion is complete. Check it. Then press OK to delete the new database");
			
			
			Program.StatusBarMessage("Conversion complete. Deleting old database ...");
			DeleteDatabase(projectFolder, "SQLOLEDB");
			m_ProjectConfiguration.DatabaseProvider="Microsoft.Jet.OLEDB.4.0";
			Program.StatusBarMessage("");
		}

		/// <summary>
		/// For the Jet provider, one delete call is made, and any exception goes to the caller. For
		/// other providers, the method waits three seconds and makes up to seven attempts with no
		/// pause between them; if all fail, it logs and shows the last exception.
		/// </summary>
		private void DeleteDatabase(string projectFolder, string databaseProvider)
		{
			Exception exception=null;
			if (databaseProvider=="Microsoft.Jet.OLEDB.4.0")
			{
				Program.Server.DeleteDatabase("dbhost.example",projectFolder,databaseProvider);
			}
			else
			{
				Wait(3000);
				for(int tryIndex=1; tryIndex<8; tryIndex++)
				{
					exception=TryDeleteDatabase(projectFolder);
					if(exception==null) return;
				}
				ExManager.LogException(exception);
				ExManager.DisplayException(exception);
			}
		}

		/// <summary>
		/// Turns a failed delete into a return value so the retry loop can continue instead of
		/// unwinding.
		/// </summary>
		private Exception TryDeleteDatabase(string projectFolder)
		{
			try
			{
				Program.Server.DeleteDatabase("dbhost.example",projectFolder,"SQLOLEDB");
				return null;
			}
			catch(Exception exception)
			{
				return exception;
			}
		}

		/// <summary>
		/// Spins on the calling thread until the time has passed, so the form does not repaint
		/// meanwhile. Only the Seconds and Milliseconds parts of the elapsed time are summed, which
		/// measures correctly only for waits under one minute, as the 3000 used here is.
		/// </summary>
		private void Wait(int milliseconds)
		{
			DateTime from=DateTime.Now;
			TimeSpan timeSpan=DateTime.Now-from;
			while((timeSpan.Seconds*1000 + timeSpan.Milliseconds)<milliseconds ) timeSpan=DateTime.Now-from;
		}
		
		#endregion

		#endregion

          #region --- public functions ---
          #endregion
	}
}
