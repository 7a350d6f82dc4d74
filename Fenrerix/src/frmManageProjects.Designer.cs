using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinDataSource;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Fenrerix {
    partial class frmManageProjects {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        public const string m_CharactersNotAllowedProjectName = @";\/:*?" + "\"" + @"<>|&+#&=";

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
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
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageProjects));
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ugcName = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Project Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ugcFolder = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Folder", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn dcProjectName = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Project Name");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn dcFolder = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Folder");
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblConfiguration = new System.Windows.Forms.Label();
            this.cmbConfiguration = new System.Windows.Forms.ComboBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.txtProjectDir = new System.Windows.Forms.TextBox();
            this.txtProjectName = new System.Windows.Forms.TextBox();
            this.lblProjectSubDir = new System.Windows.Forms.Label();
            this.lblProjectName = new System.Windows.Forms.Label();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.buttonSetup = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonRestore = new System.Windows.Forms.Button();
            this.buttonRename = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelNotes = new System.Windows.Forms.Label();
            this.ugridProjectList = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.uDataSourceProjectList = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugridProjectList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uDataSourceProjectList)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblConfiguration);
            this.groupBox1.Controls.Add(this.cmbConfiguration);
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Controls.Add(this.txtProjectDir);
            this.groupBox1.Controls.Add(this.txtProjectName);
            this.groupBox1.Controls.Add(this.lblProjectSubDir);
            this.groupBox1.Controls.Add(this.lblProjectName);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblConfiguration
            // 
            resources.ApplyResources(this.lblConfiguration, "lblConfiguration");
            this.lblConfiguration.Name = "lblConfiguration";
            // 
            // cmbConfiguration
            // 
            this.cmbConfiguration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConfiguration.FormattingEnabled = true;
            resources.ApplyResources(this.cmbConfiguration, "cmbConfiguration");
            this.cmbConfiguration.Items.AddRange(new object[] {
            resources.GetString("cmbConfiguration.Items"),
            resources.GetString("cmbConfiguration.Items1"),
            resources.GetString("cmbConfiguration.Items2")});
            this.cmbConfiguration.Name = "cmbConfiguration";
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // txtProjectDir
            // 
            resources.ApplyResources(this.txtProjectDir, "txtProjectDir");
            this.txtProjectDir.Name = "txtProjectDir";
            this.txtProjectDir.Enter += new System.EventHandler(this.txtProjectDir_Enter);
            // 
            // txtProjectName
            // 
            resources.ApplyResources(this.txtProjectName, "txtProjectName");
            this.txtProjectName.Name = "txtProjectName";
            // 
            // lblProjectSubDir
            // 
            resources.ApplyResources(this.lblProjectSubDir, "lblProjectSubDir");
            this.lblProjectSubDir.Name = "lblProjectSubDir";
            // 
            // lblProjectName
            // 
            resources.ApplyResources(this.lblProjectName, "lblProjectName");
            this.lblProjectName.Name = "lblProjectName";
            // 
            // buttonOpen
            // 
            resources.ApplyResources(this.buttonOpen, "buttonOpen");
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonSetup
            // 
            resources.ApplyResources(this.buttonSetup, "buttonSetup");
            this.buttonSetup.Name = "buttonSetup";
            this.buttonSetup.Click += new System.EventHandler(this.buttonSetup_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonRestore
            // 
            resources.ApplyResources(this.buttonRestore, "buttonRestore");
            this.buttonRestore.Name = "buttonRestore";
            this.buttonRestore.Click += new System.EventHandler(this.buttonRestore_Click);
            // 
            // buttonRename
            // 
            resources.ApplyResources(this.buttonRename, "buttonRename");
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelNotes
            // 
            resources.ApplyResources(this.labelNotes, "labelNotes");
            this.labelNotes.Name = "labelNotes";
            // 
            // ugridProjectList
            // 
            this.ugridProjectList.DataSource = this.uDataSourceProjectList;
            appearance31.BackColor = System.Drawing.SystemColors.Window;
            appearance31.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ugridProjectList.DisplayLayout.Appearance = appearance31;
            this.ugridProjectList.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ugcName.Header.Caption = resources.GetString("resource.Caption");
            ugcName.Header.Fixed = true;
            ugcName.Header.VisiblePosition = 0;
            ugcName.Width = 188;
            ugcFolder.Header.Caption = resources.GetString("resource.Caption1");
            ugcFolder.Header.Fixed = true;
            ugcFolder.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] {
            ugcName,
            ugcFolder});
            ultraGridBand1.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            ultraGridBand1.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            ultraGridBand1.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            ultraGridBand1.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridBand1.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand1.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            ultraGridBand1.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
            ultraGridBand1.Override.SelectTypeGroupByRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            ultraGridBand1.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            resources.ApplyResources(ultraGridBand1, "ultraGridBand1");
            this.ugridProjectList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ugridProjectList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugridProjectList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance15.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance15.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            this.ugridProjectList.DisplayLayout.GroupByBox.Appearance = appearance15;
            appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugridProjectList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance16;
            this.ugridProjectList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugridProjectList.DisplayLayout.GroupByBox.ButtonConnectorStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ugridProjectList.DisplayLayout.GroupByBox.Hidden = true;
            this.ugridProjectList.DisplayLayout.GroupByBox.Prompt = resources.GetString("ugridProjectList.DisplayLayout.GroupByBox.Prompt");
            appearance1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance1.BackColor2 = System.Drawing.SystemColors.Control;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugridProjectList.DisplayLayout.GroupByBox.PromptAppearance = appearance1;
            this.ugridProjectList.DisplayLayout.MaxColScrollRegions = 1;
            this.ugridProjectList.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ugridProjectList.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance4.BackColor = System.Drawing.SystemColors.Highlight;
            appearance4.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ugridProjectList.DisplayLayout.Override.ActiveRowAppearance = appearance4;
            this.ugridProjectList.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ugridProjectList.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.ugridProjectList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ugridProjectList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            this.ugridProjectList.DisplayLayout.Override.CardAreaAppearance = appearance26;
            appearance22.BorderColor = System.Drawing.Color.Silver;
            appearance22.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ugridProjectList.DisplayLayout.Override.CellAppearance = appearance22;
            this.ugridProjectList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ugridProjectList.DisplayLayout.Override.CellPadding = 0;
            this.ugridProjectList.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.Button;
            this.ugridProjectList.DisplayLayout.Override.FixedRowIndicator = Infragistics.Win.UltraWinGrid.FixedRowIndicator.Button;
            this.ugridProjectList.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.Sorted;
            this.ugridProjectList.DisplayLayout.Override.FixedRowStyle = Infragistics.Win.UltraWinGrid.FixedRowStyle.Top;
            appearance17.BackColor = System.Drawing.SystemColors.Control;
            appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance17.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance17.BorderColor = System.Drawing.SystemColors.Window;
            this.ugridProjectList.DisplayLayout.Override.GroupByRowAppearance = appearance17;
            appearance19.TextHAlign = Infragistics.Win.HAlign.Left;
            this.ugridProjectList.DisplayLayout.Override.HeaderAppearance = appearance19;
            this.ugridProjectList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ugridProjectList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            this.ugridProjectList.DisplayLayout.Override.MaxSelectedRows = 1;
            this.ugridProjectList.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            this.ugridProjectList.DisplayLayout.Override.RowAppearance = appearance14;
            this.ugridProjectList.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.None;
            this.ugridProjectList.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.None;
            this.ugridProjectList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ugridProjectList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.Standard;
            this.ugridProjectList.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugridProjectList.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ugridProjectList.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ugridProjectList.DisplayLayout.Override.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.ugridProjectList.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.None;
            this.ugridProjectList.DisplayLayout.Override.SupportDataErrorInfo = Infragistics.Win.UltraWinGrid.SupportDataErrorInfo.RowsOnly;
            appearance2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ugridProjectList.DisplayLayout.Override.TemplateAddRowAppearance = appearance2;
            this.ugridProjectList.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.ugridProjectList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.ugridProjectList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugridProjectList.DisplayLayout.UseFixedHeaders = true;
            this.ugridProjectList.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            resources.ApplyResources(this.ugridProjectList, "ugridProjectList");
            this.ugridProjectList.Name = "ugridProjectList";
            // 
            // uDataSourceProjectList
            // 
            this.uDataSourceProjectList.Band.Columns.AddRange(new object[] {
            dcProjectName,
            dcFolder});
            // 
            // frmManageProjects
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.ugridProjectList);
            this.Controls.Add(this.labelNotes);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonRename);
            this.Controls.Add(this.buttonRestore);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonSetup);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmManageProjects";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmManageProjects_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugridProjectList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uDataSourceProjectList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblProjectName;
        private System.Windows.Forms.Label lblProjectSubDir;
        private System.Windows.Forms.TextBox txtProjectName;
        private System.Windows.Forms.TextBox txtProjectDir;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.Button buttonSetup;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonRestore;
        private System.Windows.Forms.Button buttonRename;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelNotes;
        private DataSet projectDataSet = new DataSet();
        private Infragistics.Win.UltraWinGrid.UltraGrid ugridProjectList;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource uDataSourceProjectList;
        private Label lblConfiguration;
        private ComboBox cmbConfiguration;
    }
}
