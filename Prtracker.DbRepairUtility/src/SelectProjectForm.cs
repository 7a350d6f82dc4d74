/*
 * Second step of the utility; its caption and OK text depend on the Program.Action set by the
 * previous form. It lists the projects of Program.Key. On OK or a double click it stores the
 * selected folder in Program.ProjectFolder. Compact and Regenerate then run through
 * Program.RunAction from this form, while Repair only closes with OK. Regenerate rebuilds each
 * report's .xml file from the database.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Fenrerix
{
    /// <summary>
    /// Second step: choose the project. OK sets Program.ProjectFolder; Compact and Regenerate do
    /// their work here, Repair goes on to the size form.
    /// </summary>
    class SelectProjectForm : Form
    {
        private Label labelProject;
        private ListBox listProjects;
        private Label labelStatus;
        private Button buttonOK;
        private Button buttonCancel;

        public SelectProjectForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelProject = new Label();
            this.listProjects = new ListBox();
            this.labelStatus = new Label();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelProject
            // 
            this.labelProject.Location = new System.Drawing.Point(20, 12);
            this.labelProject.Name = "labelProject";
            this.labelProject.Size = new System.Drawing.Size(380, 16);
            this.labelProject.TabIndex = 0;
            // 
            // listProjects
            // 
            this.listProjects.Location = new System.Drawing.Point(20, 32);
            this.listProjects.Name = "listProjects";
            this.listProjects.Size = new System.Drawing.Size(380, 134);
            this.listProjects.TabIndex = 1;
            this.listProjects.DoubleClick += new EventHandler(this.buttonOK_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(20, 172);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(380, 16);
            this.labelStatus.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(224, 196);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(84, 24);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(316, 196);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(84, 24);
            this.buttonCancel.TabIndex = 4;
            // 
            // SelectProjectForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(420, 234);
            this.Controls.Add(this.labelProject);
            this.Controls.Add(this.listProjects);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectProjectForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.SelectProjectForm_Load);
            this.ResumeLayout(false);
        }

        private void SelectProjectForm_Load(object sender, EventArgs e)
        {
            switch (Program.Action)
            {
                case DatabaseAction.Compact:
                    this.Text = Program.Text.CompactProjectDatabase;
                    buttonOK.Text = Program.Text.OK;
                    break;
                case DatabaseAction.Regenerate:
                    this.Text = Program.Text.RegenerateXmlFiles;
                    buttonOK.Text = Program.Text.OK;
                    break;
                // Repair, and any action that is neither Compact nor Regenerate, gets the Next
                // caption, because another form follows.
                default:
                    this.Text = Program.Text.RepairProjectDatabase;
                    buttonOK.Text = Program.Text.Next;
                    break;
            }
            labelProject.Text = Program.Text.SelectProject;
            buttonCancel.Text = Program.Text.Cancel;
            listProjects.DisplayMember = "Name";
            foreach (ProjectItem projectItem in Program.Key.ProjectList)
                listProjects.Items.Add(projectItem);
            // The first project is preselected when there is one; with an empty list, OK and
            // double click do nothing.
            if (listProjects.Items.Count > 0) listProjects.SelectedIndex = 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (listProjects.SelectedItem == null) return;
            Program.ProjectFolder = ((ProjectItem)listProjects.SelectedItem).Folder;
            buttonOK.Enabled = false;
            Cursor = Cursors.WaitCursor;
            // For Repair neither branch runs: the folder is recorded and the dialog closes, and
            // the size form then reads Program.ProjectFolder.
            if (Program.Action == DatabaseAction.Compact)
                Program.RunAction(delegate { return Compact(Program.ProjectFolder); }, Program.Text.DatabaseCompactionFinished);
            else if (Program.Action == DatabaseAction.Regenerate)
                Program.RunAction(delegate { return Regenerate(Program.ProjectFolder); }, Program.Text.XmlRegenerationFinished);
            Cursor = Cursors.Default;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Compacts the project database; ProjectDb.Compact first leaves a numbered backup copy.
        /// </summary>
        internal bool Compact(string projectFolder)
        {
            Program.ShowStatus(labelStatus, Program.Text.CompactingDatabase);
            new PrtrackerInterface(Program.Settings.DatabaseFolder).CompactProjectDB(projectFolder);
            // Returns true whenever CompactProjectDB returns without throwing.
            return true;
        }

        /// <summary>
        /// Rewrites every problem report's .xml file from the database, so that changes made to
        /// the .mdb by another application reach the .xml copies. Returns false when a report
        /// failed (it is logged).
        /// </summary>
        internal bool Regenerate(string projectFolder)
        {
            bool noErrors = true;
            string projectDir = Program.Settings.DatabaseFolder + "\\" + projectFolder;
            ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(projectDir + "\\ProjectConfiguration.xml");
            ProjectDb projectDb = new ProjectDb(projectDir + "\\" + projectFolder + ".mdb");
            // The Xml folder may not exist yet; CreateDirectory does nothing when it already does.
            Directory.CreateDirectory(projectDir + "\\Xml");
            // The loop runs from 1 to this number, so when it is 0 or less nothing is written and
            // the result is true.
            int last = projectDb.LastPrNumber();
            for (int number = 1; number <= last; number++)
            {
                Program.ShowStatus(labelStatus, string.Format(Program.Text.MakingXmlFile, number));
                try
                {
                    // A number with no report throws ProblemReportDoesntExist, which is skipped
                    // without counting as an error, and any .xml file already there for it stays.
                    // Example: last 5 with report 3 deleted writes 1, 2, 4 and 5.
                    ProblemReport problemReport = projectDb.GetPrData(number, projectConfiguration);
                    Helper<ProblemReport>.SaveToXmlFile(problemReport, string.Format("{0}\\Xml\\{1}.xml", projectDir, number));
                }
                catch (ProblemReportDoesntExist) // numbers of deleted reports
                { }
                catch (Exception ex)
                {
                    // Any other failure is logged and makes the result false, and the loop moves
                    // on to the next number.
                    ExManager.LogException(ex);
                    noErrors = false;
                }
            }
            return noErrors;
        }
    }
}
