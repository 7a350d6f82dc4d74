/*
 * A modal dialog for choosing a project folder from Program.Key.ProjectList. Two radio buttons
 * rebuild the grid through LoadProjectList, listing either every project or only those
 * Program.UserHasProjectAccess accepts. OK or a double-clicked row copies the active row's Folder
 * cell into ProjectFolder and sets DialogResult to OK. That closes the modal dialog so the caller
 * can read ProjectFolder. Load checks the accessible-projects option, and that CheckedChanged
 * event fills the grid for the first time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

namespace Fenrerix
{
	internal class frmSelectProject : System.Windows.Forms.Form
	{
        private System.Windows.Forms.RadioButton optListAllProjects;
        private System.Windows.Forms.RadioButton optListAccessibleProject;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private Infragistics.Win.UltraWinGrid.UltraGrid ugridProjectList;
        private System.Data.DataSet projectDataSet=new System.Data.DataSet();
        private Infragistics.Win.UltraWinDataSource.UltraDataSource uDataSourceProjectList;
        /// <summary>
        /// Set only when a row was active at confirmation; after Cancel it keeps whatever value it
        /// had before.
        /// </summary>
        public string ProjectFolder;
		private System.ComponentModel.Container components = null;

		public frmSelectProject()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{components.Dispose();}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectProject));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Project Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Folder", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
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
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Project Name");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Folder");
            this.optListAllProjects = new System.Windows.Forms.RadioButton();
            this.optListAccessibleProject = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.ugridProjectList = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.uDataSourceProjectList = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
            ((System.ComponentModel.ISupportInitialize)(this.ugridProjectList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uDataSourceProjectList)).BeginInit();
            this.SuspendLayout();
            // 
            // optListAllProjects
            // 
            resources.ApplyResources(this.optListAllProjects, "optListAllProjects");
            this.optListAllProjects.Name = "optListAllProjects";
            this.optListAllProjects.CheckedChanged += new System.EventHandler(this.optListAllProjects_CheckedChanged);
            // 
            // optListAccessibleProject
            // 
            resources.ApplyResources(this.optListAccessibleProject, "optListAccessibleProject");
            this.optListAccessibleProject.Name = "optListAccessibleProject";
            this.optListAccessibleProject.CheckedChanged += new System.EventHandler(this.optListAccessibleProject_CheckedChanged);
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
            // ugridProjectList
            // 
            this.ugridProjectList.DataSource = this.uDataSourceProjectList;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ugridProjectList.DisplayLayout.Appearance = appearance1;
            this.ugridProjectList.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn8.Header.Caption = resources.GetString("resource.Caption");
            ultraGridColumn8.Header.Fixed = true;
            ultraGridColumn8.Header.VisiblePosition = 0;
            ultraGridColumn8.Width = 178;
            ultraGridColumn9.Header.Caption = resources.GetString("resource.Caption1");
            ultraGridColumn9.Header.Fixed = true;
            ultraGridColumn9.Header.VisiblePosition = 1;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn8,
            ultraGridColumn9});
            ultraGridBand2.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            ultraGridBand2.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            ultraGridBand2.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            ultraGridBand2.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridBand2.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand2.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            ultraGridBand2.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
            ultraGridBand2.Override.SelectTypeGroupByRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            ultraGridBand2.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            resources.ApplyResources(ultraGridBand2, "ultraGridBand2");
            this.ugridProjectList.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.ugridProjectList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugridProjectList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ugridProjectList.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugridProjectList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ugridProjectList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugridProjectList.DisplayLayout.GroupByBox.ButtonConnectorStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ugridProjectList.DisplayLayout.GroupByBox.Hidden = true;
            this.ugridProjectList.DisplayLayout.GroupByBox.Prompt = resources.GetString("ugridProjectList.DisplayLayout.GroupByBox.Prompt");
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugridProjectList.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ugridProjectList.DisplayLayout.MaxColScrollRegions = 1;
            this.ugridProjectList.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ugridProjectList.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ugridProjectList.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ugridProjectList.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.ugridProjectList.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ugridProjectList.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.ugridProjectList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ugridProjectList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ugridProjectList.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ugridProjectList.DisplayLayout.Override.CellAppearance = appearance8;
            this.ugridProjectList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ugridProjectList.DisplayLayout.Override.CellPadding = 0;
            this.ugridProjectList.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.Button;
            this.ugridProjectList.DisplayLayout.Override.FixedRowIndicator = Infragistics.Win.UltraWinGrid.FixedRowIndicator.Button;
            this.ugridProjectList.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.Sorted;
            this.ugridProjectList.DisplayLayout.Override.FixedRowStyle = Infragistics.Win.UltraWinGrid.FixedRowStyle.Top;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ugridProjectList.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlign = Infragistics.Win.HAlign.Left;
            this.ugridProjectList.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ugridProjectList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ugridProjectList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.ugridProjectList.DisplayLayout.Override.MaxSelectedRows = 1;
            this.ugridProjectList.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.ugridProjectList.DisplayLayout.Override.RowAppearance = appearance11;
            this.ugridProjectList.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.None;
            this.ugridProjectList.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.None;
            this.ugridProjectList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ugridProjectList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.Standard;
            this.ugridProjectList.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.ugridProjectList.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.EntireRow;
            this.ugridProjectList.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugridProjectList.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ugridProjectList.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ugridProjectList.DisplayLayout.Override.ShowInkButton = Infragistics.Win.ShowInkButton.WhenSizable;
            this.ugridProjectList.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.None;
            this.ugridProjectList.DisplayLayout.Override.SupportDataErrorInfo = Infragistics.Win.UltraWinGrid.SupportDataErrorInfo.RowsOnly;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ugridProjectList.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.ugridProjectList.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.ugridProjectList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ugridProjectList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugridProjectList.DisplayLayout.UseFixedHeaders = true;
            this.ugridProjectList.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            resources.ApplyResources(this.ugridProjectList, "ugridProjectList");
            this.ugridProjectList.Name = "ugridProjectList";
            this.ugridProjectList.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ugridProjectList_DoubleClickRow);
            // 
            // uDataSourceProjectList
            // 
            this.uDataSourceProjectList.Band.Columns.AddRange(new object[] {
            ultraDataColumn2,
            ultraDataColumn3});
            // 
            // frmSelectProject
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.ugridProjectList);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.optListAccessibleProject);
            this.Controls.Add(this.optListAllProjects);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmSelectProject";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmSelectProject_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ugridProjectList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uDataSourceProjectList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion


		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("frmSelectProject:buttonOK_Click");
			SelectProject();
		}
		/// <summary>
		/// With no active row, DialogResult is left unchanged, so the dialog stays open.
		/// </summary>
		private void SelectProject()
		{
			UltraGridRow r=ugridProjectList.ActiveRow;
			if(r!=null)
			{
				ProjectFolder=r.Cells["Folder"].Value.ToString();
				this.DialogResult=DialogResult.OK;
			}
		}
		/// <summary>
		/// Rebuilds the grid's rows from scratch on each call, so toggling the filter never
		/// duplicates entries.
		/// </summary>
		private void LoadProjectList(bool listOnlyAccessibleProjects)
		{
			uDataSourceProjectList.Rows.Clear();
			// Counts inserted rows; used as the insert position it appends rows in list order, and
			// afterwards tells whether any row exists.
			int i=0;
			foreach(ProjectItem pItem in Program.Key.ProjectList)
			{
				try
				{
                    object[] rowData = new object[2];
					if(!listOnlyAccessibleProjects)
					{
                        rowData[0] = pItem.Name;
                        rowData[1] = pItem.Folder;
                        this.uDataSourceProjectList.Rows.Insert(i, true, rowData);
						++i;
					}
                    else if (Program.UserHasProjectAccess(pItem.Folder))
                    {
                        rowData[0] = pItem.Name;
                        rowData[1] = pItem.Folder;
                        this.uDataSourceProjectList.Rows.Insert(i, true, rowData);
                        ++i;
					}
				}
                catch (Exception)
                {
				}
			}
            this.ugridProjectList.DisplayLayout.Bands[0].Columns[0].SortIndicator = SortIndicator.Ascending;
            this.ugridProjectList.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            // An empty result disables OK, since SelectProject would find no active row.
            if (i > 0)
            {
                this.ugridProjectList.ActiveRow = this.ugridProjectList.Rows[0];
				this.buttonOK.Enabled=true;
			}
			else
			{
                this.buttonOK.Enabled = false;
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
            ExManager.AddEvent("buttonCancel_Click");
			// The designer already gives this button DialogResult.Cancel; setting it here too
			// keeps Cancel when the click handler runs.
			this.DialogResult=DialogResult.Cancel;
			this.Close();
		}

		private void frmSelectProject_Load(object sender, System.EventArgs e)
		{
			ExManager.AddEvent("frmSelectProject_Load");
			Fonts.SetFonts(this);
			// The dialog centers on its parent when a problem list form is open, and on the screen
			// otherwise.
			if(Program.ActiveProblemListForm!=null)
				this.CenterToParent();
			else
				this.CenterToScreen();
			this.Text=Program.Text.SelectProjectToOpen;
			this.optListAccessibleProject.Text=Program.Text.ListAccessProjects;
			this.optListAllProjects.Text=Program.Text.ListAllProjects;
			this.buttonCancel.Text=Program.Text.Cancel;
			this.buttonOK.Text=Program.Text.OK;
            this.ugridProjectList.DisplayLayout.Bands[0].Columns[0].Header.Caption = Program.Text.ProjectName;
            this.ugridProjectList.DisplayLayout.Bands[0].Columns[1].Header.Caption = Program.Text.Folder;
			// Setting Checked raises CheckedChanged, which runs LoadProjectList(true), so the grid
			// is filled only at this point.
			this.optListAccessibleProject.Checked=true;
		}

		private void ugridProjectList_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
		{
			ExManager.AddEvent("frmSelectProject:ProjectList_DoubleClick");
			SelectProject();
		}

		/// <summary>
		/// Neither handler tests Checked, so each one also runs when its button is being cleared by
		/// the other.
		/// </summary>
		private void optListAllProjects_CheckedChanged(object sender, System.EventArgs e)
		{
			LoadProjectList(false);
            this.ugridProjectList.Focus();
		}
		private void optListAccessibleProject_CheckedChanged(object sender, System.EventArgs e)
		{
			LoadProjectList(true); 
            ugridProjectList.Focus();
		}
	}
}
