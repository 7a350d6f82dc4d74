/*
 * Lets the user pick another project and copies one problem, or every problem in the active
 * problem list, into it. Activating a grid row stores the chosen project's name and folder. OK or
 * a double-click runs Doit, which loads both project configurations, compares their active fields
 * and asks for confirmation on any mismatch. It then sends the problem numbers to the server in
 * batches of ten, each with a pretext built from the template text box. ProblemNumber must be set
 * before the form loads, because both the title and the problem list depend on it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;


namespace Fenrerix
{
    /// <summary>
    /// Summary description for CopyProblems.
    /// </summary>
    internal class frmCopyProblems : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblTextPrepended;
        private System.Windows.Forms.Label lblSelectCopy;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblNumber;
        private System.Windows.Forms.Label lblProject;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Holds the pretext template; MakeCopyPretext expands its $U, $T, $D and $P placeholders
        /// for every batch sent.
        /// </summary>
        private System.Windows.Forms.TextBox txtCopyTemplate;
        /// <summary>
        /// The grid's band columns are keyed "Project Name" and "Folder", and the handlers and
        /// InitializeProjectList look cells up by those keys, so all of them must change together.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid gridProjectList;
        private System.Windows.Forms.Button buttonHelp;

        /// <summary>
        /// Made visible only once a copy starts; its first panel shows which batch is being sent.
        /// </summary>
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar uStatusBar;

        /// <summary>
        /// Both stay empty strings until a row is activated, and Doit treats an empty folder as "no
        /// destination chosen".
        /// </summary>
        string m_ProjectName = "";
        string m_ProjectFolder = "";

        /// <summary>
        /// Zero selects every row of the active problem list grid; any other value copies just that
        /// problem number.
        /// </summary>
        internal int ProblemNumber = 0;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Program.ActiveProblemListForm must already exist here, because InitializeProjectList
        /// reads its current project folder.
        /// </summary>
        public frmCopyProblems()
        {

            InitializeComponent();

            // Runs after InitializeComponent because it assigns the DataSource of a grid that
            // method creates.
            InitializeProjectList();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Forms Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCopyProblems));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand band2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Project Name", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Folder", 1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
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
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            this.lblTextPrepended = new System.Windows.Forms.Label();
            this.lblSelectCopy = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblNumber = new System.Windows.Forms.Label();
            this.lblProject = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.txtCopyTemplate = new System.Windows.Forms.TextBox();
            this.gridProjectList = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.uStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            ((System.ComponentModel.ISupportInitialize)(this.gridProjectList)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTextPrepended
            // 
            resources.ApplyResources(this.lblTextPrepended, "lblTextPrepended");
            this.lblTextPrepended.Name = "lblTextPrepended";
            // 
            // lblSelectCopy
            // 
            resources.ApplyResources(this.lblSelectCopy, "lblSelectCopy");
            this.lblSelectCopy.Name = "lblSelectCopy";
            // 
            // lblDate
            // 
            resources.ApplyResources(this.lblDate, "lblDate");
            this.lblDate.Name = "lblDate";
            // 
            // lblNumber
            // 
            resources.ApplyResources(this.lblNumber, "lblNumber");
            this.lblNumber.Name = "lblNumber";
            // 
            // lblProject
            // 
            resources.ApplyResources(this.lblProject, "lblProject");
            this.lblProject.Name = "lblProject";
            // 
            // lblTime
            // 
            resources.ApplyResources(this.lblTime, "lblTime");
            this.lblTime.Name = "lblTime";
            // 
            // lblUser
            // 
            resources.ApplyResources(this.lblUser, "lblUser");
            this.lblUser.Name = "lblUser";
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
            // txtCopyTemplate
            // 
            resources.ApplyResources(this.txtCopyTemplate, "txtCopyTemplate");
            this.txtCopyTemplate.Name = "txtCopyTemplate";
            // 
            // gridProjectList
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridProjectList.DisplayLayout.Appearance = appearance1;
            this.gridProjectList.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn5.Width = 183;
            ultraGridColumn6.Header.VisiblePosition = 1;
            band2.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6});
            band2.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            resources.ApplyResources(band2, "ultraGridBand1");
            this.gridProjectList.DisplayLayout.BandsSerializer.Add(band2);
            this.gridProjectList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridProjectList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridProjectList.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridProjectList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridProjectList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridProjectList.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridProjectList.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridProjectList.DisplayLayout.MaxColScrollRegions = 1;
            this.gridProjectList.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Highlight;
            appearance5.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridProjectList.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridProjectList.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.gridProjectList.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridProjectList.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.gridProjectList.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridProjectList.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridProjectList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridProjectList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.gridProjectList.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridProjectList.DisplayLayout.Override.CellAppearance = appearance8;
            this.gridProjectList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.gridProjectList.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.gridProjectList.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlign = Infragistics.Win.HAlign.Left;
            this.gridProjectList.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.gridProjectList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridProjectList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.gridProjectList.DisplayLayout.Override.RowAppearance = appearance11;
            this.gridProjectList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.Highlight;
            this.gridProjectList.DisplayLayout.Override.SelectedRowAppearance = appearance12;
            this.gridProjectList.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridProjectList.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridProjectList.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridProjectList.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.gridProjectList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridProjectList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridProjectList.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            resources.ApplyResources(this.gridProjectList, "gridProjectList");
            this.gridProjectList.Name = "gridProjectList";
            this.gridProjectList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraGrid_KeyDown);
            this.gridProjectList.AfterRowActivate += new System.EventHandler(this.gridProjectList_AfterRowActivate);
            this.gridProjectList.Enter += new System.EventHandler(this.ultraGrid_Enter);
            this.gridProjectList.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.gridProjectList_DoubleClickRow);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // uStatusBar
            // 
            resources.ApplyResources(this.uStatusBar, "uStatusBar");
            this.uStatusBar.Name = "uStatusBar";
            ultraStatusPanel1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Inset;
            ultraStatusPanel1.Key = "StatusText";
            ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel1.Width = 0;
            this.uStatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1});
            // 
            // frmCopyProblems
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.uStatusBar);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.gridProjectList);
            this.Controls.Add(this.txtCopyTemplate);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.lblNumber);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.lblTextPrepended);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.lblSelectCopy);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCopyProblems";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmCopyProblems_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridProjectList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #region ultraGrid event handlers

        private void ultraGrid_Enter(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("ultraGrid_Enter");
            if (gridProjectList.ActiveRow == null)
            {
                // Activates the first row on entry so OK works without an explicit click; on an
                // empty list ActiveRow stays null.
                gridProjectList.ActiveRow = gridProjectList.GetRow(ChildRow.First);
            }
            // Gives the active row an active cell as well; skipped on an empty list, where no row
            // could be activated.
            if (gridProjectList.ActiveCell == null && gridProjectList.ActiveRow != null)
            {
                gridProjectList.ActiveCell = gridProjectList.ActiveRow.Cells[0];
            }
        }

        /// <summary>
        /// Only records the event; no key is handled here.
        /// </summary>
        private void ultraGrid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            ExManager.AddEvent("ultraGrid_KeyDown");
        }
        #endregion

        /// <summary>
        /// Keeps the form's selected project in step with the grid, so OK always uses the most
        /// recently activated row.
        /// </summary>
        private void gridProjectList_AfterRowActivate(object sender, System.EventArgs e)
        {
            Infragistics.Win.UltraWinGrid.UltraGridRow aRow = gridProjectList.ActiveRow;
            // ActiveRow is not checked for null here; this relies on the event firing only after a
            // row became active.
            m_ProjectName = aRow.Cells["Project Name"].Value.ToString();
            m_ProjectFolder = aRow.Cells["Folder"].Value.ToString();
        }


        #region button event handlers
        private void gridProjectList_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            ExManager.AddEvent("gridProjectList_DoubleClickRow");
            // The destination is whatever row was last activated; if none was, m_ProjectFolder is
            // still the empty string and Doit does nothing.
            Doit(Program.ActiveProblemListForm.ProjectConfiguration.Folder, m_ProjectFolder);
        }

        /// <summary>
        /// buttonOK has no DialogResult of its own, so when Doit returns early (no destination, or
        /// the user declines a mismatch) the dialog result is left unset.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonOK_Click");
            Doit(Program.ActiveProblemListForm.ProjectConfiguration.Folder, m_ProjectFolder);
        }

        /// <summary>
        /// Also reached by Escape, since this button is the form's CancelButton.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonCancel_Click");
            this.DialogResult = DialogResult.Cancel;
        }



        #endregion

        /// <summary>
        /// Returns the name of the last activated row, or an empty string if none was activated.
        /// </summary>
        internal string GetProjectName()
        {
            return m_ProjectName;
        }
        /// <summary>
        /// Returns the folder of the last activated row, or an empty string if none was activated.
        /// </summary>
        internal string GetProjectSub()
        {
            return m_ProjectFolder;
        }

        private void InitializeProjectList()
        {
            // Both columns are untyped, so they hold strings; their names match the designer's
            // column keys so the band layout binds to them.
            DataTable tableProjectList = new DataTable("TableProjectList");
            tableProjectList.Columns.Add("Project Name");
            tableProjectList.Columns.Add("Folder");

            DataRow aRow;
            // Every known project except the one whose folder equals the active project's folder
            // gets a row.
            foreach (ProjectItem project in Program.Key.ProjectList)
            {
                // The current project is left out so a report cannot be copied onto its own
                // project.
                if (Program.ActiveProblemListForm.ProjectConfiguration.Folder != project.Folder)
                {
                    aRow = tableProjectList.NewRow();
                    aRow["Project Name"] = project.Name;
                    aRow["Folder"] = project.Folder;
                    tableProjectList.Rows.Add(aRow);
                }
            }

            gridProjectList.DataSource = tableProjectList;
        }

        private void frmCopyProblems_Load(object sender, System.EventArgs e)
        {
            Fonts.SetFonts(this);
            // Zero stands for copying all problems and picks the plural title.
            if (ProblemNumber == 0)
                this.Text = Program.Text.CopyAllProblems;
            else
                this.Text = string.Format(Program.Text.CopyProblemToAnotherProject, ProblemNumber);

            // All captions come from Program.Text, so the designer resource text is replaced at
            // load time.
            lblSelectCopy.Text = Program.Text.SelectToCopy;
            lblNumber.Text = Program.Text.CopyTemplatePRNumber;
            lblProject.Text = Program.Text.CopyTemplateProject;
            lblTextPrepended.Text = Program.Text.LblTextPrepended;
            lblDate.Text = Program.Text.TemplateDate;
            lblTime.Text = Program.Text.TemplateTime;
            lblUser.Text = Program.Text.TemplateUser;
            buttonCancel.Text = Program.Text.Cancel;
            buttonOK.Text = Program.Text.OK;
            buttonHelp.Text = Program.Text.HelpWAmp;
            // Seeds the template with the default text; the user may edit it before pressing OK.
            txtCopyTemplate.Text = Program.Text.TextToCopy;

            // Only the header captions change; the column keys used in code stay "Project Name"
            // and "Folder".
            gridProjectList.DisplayLayout.Bands[0].Columns["Project Name"].Header.Caption = Program.Text.ProjectName;
            gridProjectList.DisplayLayout.Bands[0].Columns["Folder"].Header.Caption = Program.Text.Folder;
        }

        /// <summary>
        /// Paths are built relative to the database folder: for folder "Alpha",
        /// "Alpha\ProjectConfiguration.xml" is passed to the cache, then loaded from
        /// Program.DatabaseFolder plus that relative path.
        /// </summary>
        private void Doit(string sourceFolder, string destFolder)
        {
            // No project row has been activated yet, so there is no destination.
            if (destFolder == "") return;
            // Find the problem configurations for both projects
            string sourcePath = string.Format("{0}\\ProjectConfiguration.xml", sourceFolder);
            // Both configurations are refreshed through the cache before loading.
            CacheManager.UpdateDBFile(sourcePath);
            ProjectConfiguration sourceProject = Helper<ProjectConfiguration>.LoadFromXmlFile(Program.DatabaseFolder + "\\" + sourcePath);
            ProblemReportConfiguration sourceCfg = sourceProject.ProblemReportConfiguration;

            string destPath = string.Format("{0}\\ProjectConfiguration.xml", destFolder);
            CacheManager.UpdateDBFile(destPath);
            ProjectConfiguration destProject = Helper<ProjectConfiguration>.LoadFromXmlFile(Program.DatabaseFolder + "\\" + destPath);
            ProblemReportConfiguration destCfg = destProject.ProblemReportConfiguration;

            // Check that the from and to are similar, allow user to back out if they are not
            if (CheckThatProjectsAreSimilar(sourceCfg, destCfg))
            {
                // sourceCfg and destCfg compare well enough for us to continue 
                try
                {
                    // The list and the OK button are disabled for the whole copy and not
                    // re-enabled; the cursor is the only thing restored in finally.
                    this.Cursor = Cursors.WaitCursor;
                    buttonOK.Enabled = false;
                    gridProjectList.Enabled = false;
                    uStatusBar.Visible = true;
                    List<int> problemList = MakeProblemList();
                    // There is no catch, so an exception from a batch still propagates to the
                    // caller after the finally block runs.
                    CopyProblemsToAnotherProject(problemList);
                }
                finally
                {
                    // Set in finally so the dialog closes as OK even when a copy throws partway,
                    // after earlier batches may already have been sent.
                    DialogResult = DialogResult.OK;
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Returns true when every active source field exists in the destination with a matching
        /// type and at least the same length, or when the user answers Yes to the mismatch prompt.
        /// </summary>
        private bool CheckThatProjectsAreSimilar(ProblemReportConfiguration sourceCfg, ProblemReportConfiguration destCfg)
        {
            //--- Check all fields in the source config for presence and similarity in the target config
            string errMsg = "";
            Field destField;
            foreach (Field sourceField in sourceCfg.Fields)
            {
                // Inactive source fields are skipped, so they never block or warn about a copy.
                if (sourceField.IsActive)
                {
                    // Fields are matched by Name, but messages show the source field's Label.
                    destField = destCfg.GetField(sourceField.Name); // Field in destination that corresponds to sourceField
                    if (destField == null)
                    {
                        // For example, an active source field missing from the destination adds
                        // one "doesn't exist" line, and a 200-character source field against a
                        // 100-character destination field adds one "shorter" line.
                        errMsg += "\r\n" + string.Format(Program.Text.DestinationFieldDoesntExist, sourceField.Label);
                    }
                    else
                    {
                        // Length is compared only when the types match, so a field reports at most
                        // one problem.
                        if (!sourceField.DataTypeMatches(destField.Type))
                            errMsg += "\r\n" + string.Format(Program.Text.DestinationFieldIsWrongType, sourceField.Label);
                        else
                            if (sourceField.Length > destField.Length)
                                errMsg += "\r\n" + string.Format(Program.Text.DestinationFieldIsShorter, sourceField.Label);
                    }
                }
            }
            //--- Allow the user to opt out if the projects are not similar enough
            DialogResult result;
            // An empty message means every active field exists with a matching type and enough
            // length, so no prompt is shown.
            if (errMsg != "")
            {
                // Every entry already starts with a line break, so the header is followed by a
                // blank line and then one line per problem field.
                errMsg = Program.Text.MsgProjectConfigurationMismatch + "\r\n" + errMsg;
                // Any answer other than Yes, including closing the box, returns false and stops
                // the copy.
                result = UIMessageBox.Show(errMsg, Program.Text.CopyProblems, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes) // If this is a good result
                    return true;
                else
                    return false;
            }
            else
                return true;
        }
        /// <summary>
        /// A ProblemNumber of 0 means copy every row currently in the active problem list grid, in
        /// grid order.
        /// </summary>
        private List<int> MakeProblemList()
        {
            // The returned list keeps grid order and can be empty when the active problem list has
            // no rows.
            List<int> problemList = new List<int>();

            // A single problem has just one number
            if (ProblemNumber != 0)
            {
                problemList.Add(ProblemNumber);
                return problemList;
            }

            // Otherwise, go through the entire list of source problems, collecting
            // their problem numbers.
            foreach (UltraGridRow aRow in Program.ActiveProblemListForm.uGridProblemList.Rows)
            {
                // Assumes each grid row's PRNumber cell holds a boxed int; any other value type
                // fails the cast.
                problemList.Add((int)aRow.Cells["PRNumber"].Value);
            }

            return problemList;
        }

        private void CopyProblemsToAnotherProject(List<int> problemList)
        {
            // Ship the problem list off to the server in chunks of 10 - sort of an
            // emergency batching operation to cover cases where too many problems
            // in a batch causes a SOAP gateway error (server too busy)
            int batchSize = 10;

            // This one list is reused across batches and cleared after each full batch is sent.
            List<int> problemSetList = new List<int>();

            // Batches of ten: 23 problems go out as 10, 10 and the final 3 sent after the loop.
            foreach (int problemNr in problemList)
            {
                problemSetList.Add(problemNr);
                if (problemSetList.Count == batchSize)
                {
                    CopyProblemSetToAnotherProject(problemSetList);
                    // Clearing is safe only because the list is serialized to a string before the
                    // server call; the list object itself is reused.
                    problemSetList.Clear();
                }
            }
            // Sends the remainder; skipped when the count is an exact multiple of ten or the list
            // is empty.
            if (problemSetList.Count > 0)
                CopyProblemSetToAnotherProject(problemSetList);
        }

        private void CopyProblemSetToAnotherProject(List<int> problemSetList)
        {
            // The batch is serialized to an XML string; only that string goes to the server.
            string serializedList = Helper<List<int>>.SerializeToXmlString(problemSetList);

            // The status text names the problem numbers in the current batch, formatted by
            // CacheManager.
            string status = string.Format(Program.Text.CopyingStatus, CacheManager.MakeProblemListString(problemSetList));
            uStatusBar.Panels[0].Text = status;
            // Lets the status bar repaint between server calls; it also lets other queued UI
            // events run while the copy is still in progress.
            Application.DoEvents();


            // The pretext is rebuilt for every batch, so a copy that crosses a minute boundary can
            // stamp different times on different batches.
            Program.Server.CopyProblemSet(serializedList, Program.ActiveProblemListForm.ProjectConfiguration.Folder, m_ProjectFolder, MakeCopyPretext());
        }

        /// <summary>
        /// Returns the trimmed template with its placeholders replaced in the order $U, $T, $D, $P.
        /// Matching is case-sensitive, so "$u" stays as typed. Because the replacements run in
        /// sequence, a username containing "$D" would itself be replaced by the date.
        /// </summary>
        private string MakeCopyPretext()
        {
            // Create a pretext from the template string
            // $U = username
            // $T = Time
            // $D = Date
            // $P = project name
            string retVal = txtCopyTemplate.Text.Trim();
            retVal = retVal.Replace("$U", Program.User.Username);

            // The "s" format is sortable yyyy-MM-ddTHH:mm:ss, so characters 11 to 15 are HH:mm;
            // for 14:07:32 this gives "14:07".
            string timeString = String.Format("{0:s}", DateTime.Now).Substring(11, 5);
            retVal = retVal.Replace("$T", String.Format("{0}", timeString));
            // Date comes out like 05-Mar-2024, with the month abbreviation taken from the current
            // culture.
            retVal = retVal.Replace("$D", String.Format("{0:dd}-{0:MMM}-{0:yyyy}", DateTime.Today));

            // $P is the source project's name, not the destination's.
            retVal = retVal.Replace("$P", Program.ActiveProblemListForm.ProjectConfiguration.Name);
            return retVal;
        }

        /// <summary>
        /// Opens the copying topic in the compiled help file.
        /// </summary>
        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            ExManager.AddEvent("buttonHelp_Click");
            Help.ShowHelp(this, "Prtracker.chm", HelpNavigator.Topic, "CopyingProblemsToAnotherProject.html");
        }



    }
}
