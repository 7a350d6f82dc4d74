/*
 * Asks for an upper bound on problem report numbers and rebuilds the chosen project's database
 * from its Xml folder. The load handler fills the texts and the size choices. OK hands Repair to
 * Program.RunAction with the chosen bound. Repair backs up the old .mdb, creates a fresh one and
 * adds each report file found from 1 up to that bound.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Fenrerix
{
    /// <summary>
    /// Last step of a repair: the user picks a number above the largest problem report number,
    /// and OK rebuilds the project database from the reports' .xml files up to that number.
    /// </summary>
    class ApproximateDatabaseSizeForm : Form
    {
        /// <summary>
        /// Choices for the upper bound; the load handler preselects index 1, so 1000 is the
        /// default.
        /// </summary>
        private static readonly int[] Sizes = { 100, 1000, 10000, 100000, 1000000 };

        private Label labelSelect;
        private ComboBox comboSize;
        private Label labelStatus;
        private Button buttonOK;
        private Button buttonCancel;

        public ApproximateDatabaseSizeForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelSelect = new Label();
            this.comboSize = new ComboBox();
            this.labelStatus = new Label();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelSelect
            // 
            this.labelSelect.Location = new System.Drawing.Point(20, 12);
            this.labelSelect.Name = "labelSelect";
            this.labelSelect.Size = new System.Drawing.Size(380, 32);
            this.labelSelect.TabIndex = 0;
            // 
            // comboSize
            // 
            this.comboSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboSize.Location = new System.Drawing.Point(20, 50);
            this.comboSize.Name = "comboSize";
            this.comboSize.Size = new System.Drawing.Size(160, 21);
            this.comboSize.TabIndex = 1;
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(20, 84);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(380, 16);
            this.labelStatus.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(224, 110);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(84, 24);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(316, 110);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(84, 24);
            this.buttonCancel.TabIndex = 4;
            // 
            // ApproximateDatabaseSizeForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(420, 148);
            this.Controls.Add(this.labelSelect);
            this.Controls.Add(this.comboSize);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApproximateDatabaseSizeForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.ApproximateDatabaseSizeForm_Load);
            this.ResumeLayout(false);
        }

        private void ApproximateDatabaseSizeForm_Load(object sender, EventArgs e)
        {
            this.Text = Program.Text.ApproximateDatabaseSize;
            labelSelect.Text = Program.Text.SelectSmallestNumber;
            buttonOK.Text = Program.Text.OK;
            buttonCancel.Text = Program.Text.Cancel;
            foreach (int size in Sizes)
                comboSize.Items.Add(size);
            comboSize.SelectedIndex = 1;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The items were added as boxed ints, so this cast unboxes them; with a DropDownList
            // and a preselected item, SelectedItem is set.
            int size = (int)comboSize.SelectedItem;
            buttonOK.Enabled = false;
            Cursor = Cursors.WaitCursor;
            Program.RunAction(delegate { return Repair(Program.ProjectFolder, size); }, Program.Text.DatabaseRepairComplete);
            Cursor = Cursors.Default;
            // The dialog closes with OK whatever Repair returned; its result goes only to
            // RunAction.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Copies the database to BACKUPnnn.mdb (nnn: the first number that gives a new file in
        /// the project folder), creates an empty database from the project configuration and adds
        /// every problem report whose .xml file is there, numbers 1 to size. Returns false when a
        /// report could not be added (it is logged).
        /// </summary>
        internal bool Repair(string projectFolder, int size)
        {
            bool noErrors = true;
            string projectDir = Program.Settings.DatabaseFolder + "\\" + projectFolder;
            string dbPathname = projectDir + "\\" + projectFolder + ".mdb";
            string backupPathname;
            // Finds the first free backup name. If BACKUP001.mdb and BACKUP002.mdb exist, the copy
            // goes to BACKUP003.mdb; from 1000 on, the number has four digits.
            for (int i = 1; File.Exists(backupPathname = string.Format("{0}\\BACKUP{1:000}.mdb", projectDir, i)); i++) { }
            File.Copy(dbPathname, backupPathname);
            // The old file is removed before CreateDB makes the new one at the same path.
            // Exceptions from the copy, delete or create are not caught here.
            File.Delete(dbPathname);
            new PrtrackerInterface(Program.Settings.DatabaseFolder).CreateDB(projectFolder);

            ProjectDb projectDb = new ProjectDb(dbPathname);
            for (int number = 1; number <= size; number++)
            {
                string xmlPathname = string.Format("{0}\\Xml\\{1}.xml", projectDir, number);
                // Missing numbers are skipped: with size 1000 and files only for 1 to 250, just
                // those 250 are read.
                if (!File.Exists(xmlPathname)) continue;
                Program.ShowStatus(labelStatus, string.Format(Program.Text.AddingProblemReport, number));
                try
                {
                    projectDb.AddProblemReport(Helper<ProblemReport>.LoadFromXmlFile(xmlPathname));
                }
                catch (Exception ex)
                {
                    // A failing report is logged and makes the result false, but the loop goes on
                    // with the next number.
                    ExManager.LogException(ex);
                    noErrors = false;
                }
            }
            return noErrors;
        }
    }
}
