/*
 * Manages the list of projects held in Program.Key: adding, opening, configuring, deleting,
 * renaming and restoring them. Changes to the list are saved to prtracker.key under
 * Program.DatabaseFolder. LoadProjectList then rebuilds the grid from Program.Key.ProjectList, and
 * CacheManager.ReplaceDBFile receives the key file name. The grid's active row is the selection
 * shared by Open, Setup, Delete, Rename and the third configuration choice. Because
 * LoadProjectList clears that row and then reselects the first one, callers that want a particular
 * project selected call FindProject after reloading.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;

namespace Fenrerix {
    internal partial class frmManageProjects : Form {
        public frmManageProjects() {
            InitializeComponent();
        }

        private void buttonClose_Click(object sender, EventArgs e) {
            ExManager.AddEvent("buttonClose_Click");
            this.Close();
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first one that fails, focusing the
        /// control to correct: empty name, empty folder, no configuration chosen, name in use, then
        /// folder in use. The name and folder are trimmed first, so input made only of spaces
        /// counts as empty. If the folder already holds a database and configuration on the server,
        /// the user is asked whether to register it. Otherwise a new configuration and database are
        /// created.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e) {
            ExManager.AddEvent("buttonAdd_Click");
            string projectName = txtProjectName.Text.Trim();
            string projectDir = txtProjectDir.Text.Trim();

            // Configuration for the new project
            ProjectConfiguration pc;

            // Check if user entered a project name
            if (projectName == "") {
                txtProjectName.Focus();
                UIMessageBox.Show(Program.Text.EnterProjectName, Program.Text.InputError, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Check if user entered a project sub-directory
            else if (projectDir == "") {
                txtProjectDir.Focus();
                UIMessageBox.Show(Program.Text.EnterProjectFolder, Program.Text.CantAddProject, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Check if user selected a configuration
            else if (cmbConfiguration.SelectedIndex == -1) {
                cmbConfiguration.Focus();
                UIMessageBox.Show(Program.Text.SelectProjectConfiguration, Program.Text.CantAddProject, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Check if project name is in use
            else if (Program.Key.ProjectNameInUse(projectName)) {
                txtProjectName.Focus();
                UIMessageBox.Show(Program.Text.ProjectNameInUse, Program.Text.CantAddProject, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Check if project sub directory is in use
            else if (Program.Key.ProjectFolderInUse(projectDir)) {
                txtProjectDir.Focus();
                UIMessageBox.Show(Program.Text.ProjectFolderInUse, Program.Text.InputError, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Check if project files already exists on server
            else if (ProjectFilesExistsOnServer(projectDir)) {
                string message = string.Format(Program.Text.MsgRestoreProject, projectDir);
                DialogResult result = UIMessageBox.Show(message, Program.Text.AddProject, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                // Yes registers the existing folder as it is, and nothing is created. No leaves
                // the project list unchanged.
                if (result == DialogResult.Yes) {
                    AddProjectToList(projectName, projectDir);
                    CacheManager.ReplaceDBFile("prtracker.key");
                }
            }
            else {
                // The template's name is overwritten with the entered one, so the new project
                // never carries the name of the configuration it was copied from.
                pc = GetProjectConfiguration();
                pc.Name = projectName;
                Project.SaveProjectConfiguration(projectDir, pc);
                // The file name is relative to the database folder, like the "prtracker.key"
                // passed elsewhere. For example, folder Alpha gives
                // Alpha\ProjectConfiguration.xml.
                string projectConfiguration = projectDir + @"\ProjectConfiguration.xml";
                CacheManager.ReplaceDBFile(projectConfiguration);

                if (Program.ConnectionMode == ConnectionMode.FileServer) {
                    // The database is named after its folder, matching the names
                    // ProjectFilesExistsOnServer looks for. For example, DatabaseFolder C:\Db and
                    // folder Alpha give C:\Db\Alpha\Alpha.mdb.
                    string databaseFile = Program.DatabaseFolder + @"\" + projectDir + @"\" + projectDir + ".mdb";
                    ProjectDb db = new ProjectDb(databaseFile);
                    db.CreateDb(pc);
                }
                // In the other connection modes the server creates the database in its own folder.
                else Program.Server.CreateDB(projectDir);
                // The project is listed only after its files are created, so an exception during
                // creation leaves the key list unchanged.
                AddProjectToList(projectName, projectDir);
                CacheManager.ReplaceDBFile("prtracker.key");

                UIMessageBox.Show(Program.Text.MsgCreateNewProject, Program.Text.CreateNewProject, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Returns true only when ProjectConfiguration.xml and a database file named after the
        /// folder both exist on the server. For folder Alpha, Alpha\Alpha.mdf plus
        /// Alpha\ProjectConfiguration.xml gives true, while Alpha\Alpha.mdb alone gives false.
        /// </summary>
        private bool ProjectFilesExistsOnServer(string projectFolder) {
            bool bResult;
            bool bFileMdb = Program.Server.DatabaseFileExists(projectFolder + @"\" + projectFolder + ".mdb");
            bool bFileMdf = Program.Server.DatabaseFileExists(projectFolder + @"\" + projectFolder + ".mdf");
            bool bFileConfig = Program.Server.DatabaseFileExists(projectFolder + @"\" + "ProjectConfiguration.xml");

            // We cannot restore the database unless we have a db and the configuration file
            if (!bFileMdb && !bFileMdf) {
                bResult = false;
            }
            else {
                bResult = bFileConfig;
            }

            return bResult;
        }
        /// <summary>
        /// Appends without checking for duplicates; buttonAdd_Click checks the name and folder
        /// before calling this. After saving the key file, it reloads the grid and makes the new
        /// project the active row.
        /// </summary>
        public void AddProjectToList(string projectName, string folder) {
            ProjectItem pi = new ProjectItem();
            pi.Name = projectName;
            pi.Folder = folder;
            Program.Key.ProjectList.Add(pi);

            Program.Key.Save(Program.DatabaseFolder + @"\prtracker.key");
            LoadProjectList();
            FindProject(projectName);
        }
        /// <summary>
        /// Matches both the name and the folder, ignoring case. On the first match it makes that
        /// row active and returns true.
        /// </summary>
        private bool IsInProjectList(string projectName, string projectDir) {
            bool result = false;

            // Search for project
            for (int i = 0; i < ugridProjectList.Rows.Count; i++) {
                if (((string)ugridProjectList.Rows[i].Cells[0].Value).ToLower() == projectName.ToLower() && ((string)ugridProjectList.Rows[i].Cells[1].Value).ToLower() == projectDir.ToLower()) {
                    ugridProjectList.ActiveRow = ugridProjectList.Rows[i];
                    return true;
                }
            }

            return result;
        }
        /// <summary>
        /// The project is identified by its folder, not its name, and the form closes once the
        /// project is opened.
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e) {
            ExManager.AddEvent("buttonOpen_Click");
            UltraGridRow selectedRow = ugridProjectList.ActiveRow;

            if (selectedRow == null) {
                return;
            }

            Project.OpenProject(selectedRow.Cells["Folder"].Value.ToString());
            this.Close();
        }

        /// <summary>
        /// Hands the active row's folder to Program.ConfigureProject; with no active row, nothing
        /// happens.
        /// </summary>
        private void buttonSetup_Click(object sender, EventArgs e) {
            ProjectConfiguration pc = new ProjectConfiguration();

            ExManager.AddEvent("buttonSetup_Click");
            // Get the selected project
            UltraGridRow selectedRow = ugridProjectList.ActiveRow;

            if (selectedRow == null) {
                return;
            }

            // Get project information
            string projectSubdir = selectedRow.Cells["Folder"].Value.ToString();

            // Display project configuration form form
            Program.ConfigureProject(projectSubdir);
        }

        /// <summary>
        /// Deletes the selected project from the key list after confirmation. The project currently
        /// open in the owner form cannot be deleted.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e) {
            ExManager.AddEvent("buttonDelete_Click");

            // Get the selected project
            UltraGridRow selectedRow = ugridProjectList.ActiveRow;

            if (selectedRow == null) {
                return;
            }

            // Get project information
            string projectSubdir = selectedRow.Cells["Folder"].Value.ToString();
            string projectName = selectedRow.Cells["Project Name"].Value.ToString();

            ProjectItem pi = new ProjectItem();
            // The form must be shown with a ProblemListForm as its Owner. Otherwise this cast, or
            // the read of its configuration below, throws.
            ProblemListForm plf = (ProblemListForm)Owner;

            if (projectSubdir == plf.ProjectConfiguration.Folder) {
                UIMessageBox.Show(Program.Text.MsgCantDeleteCurrentProject, Program.Text.InvalidSelection, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DialogResult result = UIMessageBox.Show(string.Format(Program.Text.MsgConfirmDeleteProject, projectName), Program.Text.ConfirmProjectDelete, MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes) {
                // Deletion goes by folder. After the reload, EnableDisableButtons recomputes
                // Restore and the selection buttons from the new state.
                Program.Key.DeleteProject(projectSubdir);
                Program.Key.Save(Program.DatabaseFolder + @"\prtracker.key");
                LoadProjectList();
                CacheManager.ReplaceDBFile("prtracker.key");
                EnableDisableButtons();
            }

        }

        /// <summary>
        /// Replaces the resource texts with strings from Program.Text and fills the grid. Restore
        /// starts enabled only when deleted projects exist. The other buttons keep their designer
        /// state until EnableDisableButtons runs.
        /// </summary>
        private void frmManageProjects_Load(object sender, EventArgs e) {
            ExManager.AddEvent("frmManageProjects_Load");
            Fonts.SetFonts(this);

            this.Text = Program.Text.ManageProjects;
            this.groupBox1.Text = Program.Text.NewProject;
            this.lblProjectName.Text = Program.Text.ProjectNameWAmp;
            this.lblProjectSubDir.Text = Program.Text.ProjectFolderWAmp;
            this.lblConfiguration.Text = Program.Text.Configuration;
            this.labelNotes.Text = Program.Text.Notes;
            this.buttonAdd.Text = Program.Text.AddProjectWAmp;
            this.buttonClose.Text = Program.Text.CloseButtonWAmp;
            this.buttonOpen.Text = Program.Text.OpenWAmp;
            this.buttonRename.Text = Program.Text.Rename;
            this.buttonRestore.Text = Program.Text.Restore;
            this.buttonSetup.Text = Program.Text.SetupWDot;
            this.buttonDelete.Text = Program.Text.DeleteWDot;

            this.ugridProjectList.DisplayLayout.Bands[0].Columns[0].Header.Caption = Program.Text.ProjectName;
            this.ugridProjectList.DisplayLayout.Bands[0].Columns[1].Header.Caption = Program.Text.Folder;

            // The order of these items is the order GetProjectConfiguration expects: 0 default, 1
            // exception collector, 2 copy of the selected project.
            cmbConfiguration.Items.Clear();
            cmbConfiguration.Items.Add(Program.Text.DefaultConfiguration);
            cmbConfiguration.Items.Add(Program.Text.ExceptionCollectorConfiguration);
            cmbConfiguration.Items.Add(Program.Text.SameConfiguration);

            LoadProjectList();

            // Enable/Disable restore button
            if (Program.Key.DeletedProjectList.Count == 0) {
                buttonRestore.Enabled = false;
            }
            else {
                buttonRestore.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the data source and refills it in the order of the key list. Any earlier
        /// selection is lost, and an empty list leaves no active row.
        /// </summary>
        private void LoadProjectList() {
            this.uDataSourceProjectList.Rows.Clear();
            int rowIndex = 0;

            foreach (ProjectItem pi in Program.Key.ProjectList) {
                this.uDataSourceProjectList.Rows.Insert(rowIndex, true, new object[] { pi.Name, pi.Folder });
                rowIndex++;
            }

            // The ascending indicator on the name column sorts the rows by name. It is set before
            // row 0 is activated, so the first project by name is selected, not the first one in
            // the key list.
            this.ugridProjectList.DisplayLayout.Bands[0].Columns[0].SortIndicator = SortIndicator.Ascending;
            // The first row is made active so that Open, Setup, Rename and Delete act on a project
            // without the user clicking one.
            if (this.ugridProjectList.Rows.Count > 0) this.ugridProjectList.ActiveRow = this.ugridProjectList.Rows[0];
            this.ugridProjectList.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
        }

        /// <summary>
        /// Compares only the name, ignoring case. The loop does not stop at a match, so the last
        /// matching row ends up active. With no match, the active row is left as it was.
        /// </summary>
        private void FindProject(string projectName) {
            for (int i = 0; i < this.ugridProjectList.Rows.Count; i++) {
                if (((string)this.ugridProjectList.Rows[i].Cells[0].Value).ToLower() == projectName.ToLower()) {
                    ugridProjectList.ActiveRow = ugridProjectList.Rows[i];
                }
            }
        }

        /// <summary>
        /// Removes the first item matching both name and folder, ignoring case, then saves the key
        /// file. Returning right after Remove ends the foreach before it moves on through the
        /// changed collection.
        /// </summary>
        private void RemoveProjectFromList(string projectName, string projectSubdir) {
            // Search for project items
            foreach (ProjectItem pi in Program.Key.ProjectList) {
                if (pi.Name.ToLower() == projectName.ToLower() && pi.Folder.ToLower() == projectSubdir.ToLower()) {
                    Program.Key.ProjectList.Remove(pi);
                    Program.Key.Save(Program.DatabaseFolder + @"\prtracker.key");
                    return;
                }
            }
        }

        /// <summary>
        /// The restore itself is done in frmRestoreProject. On OK, the grid is reloaded and the
        /// restored project is selected when the dialog reports a name; on any other result nothing
        /// here changes.
        /// </summary>
        private void buttonRestore_Click(object sender, EventArgs e) {
            ExManager.AddEvent("buttonRestore_Click");
            frmRestoreProject f = new frmRestoreProject();
            DialogResult result = f.ShowDialog();

            if (result == DialogResult.OK) {
                LoadProjectList();

                if (f.ProjectName != "")
                    FindProject(f.ProjectName);

                EnableDisableButtons();
            }
        }

        /// <summary>
        /// The input box is prefilled with the current name and its result is trimmed; an empty
        /// result, which is also what Cancel returns, skips the rename. The project is identified
        /// by its folder, so only its name changes.
        /// </summary>
        private void buttonRename_Click(object sender, EventArgs e) {
            ExManager.AddEvent("buttonRename_Click");
            // Get the selected item
            UltraGridRow selectedRow = ugridProjectList.ActiveRow;
            string newProjectName;

            if (selectedRow != null) {
                // Get project information
                string projectName = selectedRow.Cells["Project Name"].Value.ToString();
                string projectSubdir = selectedRow.Cells["Folder"].Value.ToString();

                newProjectName = Microsoft.VisualBasic.Interaction.InputBox(Program.Text.EnterNewProjectName, Program.Text.RenameProject, projectName, 100, 100).Trim();

                // A name that is in use but equals the current one ignoring case is allowed. This
                // lets a project change only the case of its name, for example "alpha" to "Alpha".
                if (Program.Key.ProjectNameInUse(newProjectName)) {
                    if (newProjectName.ToLower() != projectName.ToLower()) {
                        UIMessageBox.Show(Program.Text.ProjectNameInUse, Program.Text.CantAddProject, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                if (newProjectName != "") {
                    Program.Key.RenameProject(projectSubdir, newProjectName);
                    Program.Key.Save(Program.DatabaseFolder + @"\prtracker.key");
                    LoadProjectList();
                    FindProject(newProjectName);
                    CacheManager.ReplaceDBFile("prtracker.key");
                }
            }

        }
        /// <summary>
        /// Restore follows the count of deleted projects, and the four selection buttons follow the
        /// active row. Since LoadProjectList activates the first row whenever any exist, those four
        /// are disabled only when the grid is empty.
        /// </summary>
        public void EnableDisableButtons() {
            // Enable/Disable restore button
            if (Program.Key.DeletedProjectList.Count == 0) {
                buttonRestore.Enabled = false;
            }
            else {
                buttonRestore.Enabled = true;
            }

            // Get the selected item
            UltraGridRow selectedRow = ugridProjectList.ActiveRow;

            if (selectedRow == null) {
                buttonSetup.Enabled = false;
                buttonRename.Enabled = false;
                buttonOpen.Enabled = false;
                buttonDelete.Enabled = false;
            }
            else {
                buttonSetup.Enabled = true;
                buttonRename.Enabled = true;
                buttonOpen.Enabled = true;
                buttonDelete.Enabled = true;
            }
        }

        /// <summary>
        /// Prefills an empty folder box with the project name as typed, for example "Alpha" gives
        /// "Alpha". A folder the user already typed is kept.
        /// </summary>
        private void txtProjectDir_Enter(object sender, EventArgs e) {
            if (txtProjectDir.Text.Trim() == "")
                txtProjectDir.Text = txtProjectName.Text;
        }

        /// <summary>
        /// Maps the combo index to a configuration source. Each case refreshes the cached file
        /// before reading it from DatabaseFolder. For index -1 this returns null, which
        /// buttonAdd_Click prevents by checking the selection first. Index 2 copies whichever
        /// project is active in the grid and clears its restricted-access flag; it needs an active
        /// row, so it fails when the project list is empty.
        /// </summary>
        private ProjectConfiguration GetProjectConfiguration() {
            // Configuration for the new project
            ProjectConfiguration pc = null;

            //Retrieve selected configuration.
            switch (cmbConfiguration.SelectedIndex) {
                //Default configuration
                case 0:
                    // The name passed to UpdateDBFile is relative and matches the full path read
                    // on the next lines.
                    CacheManager.UpdateDBFile("DefaultConfiguration.xml");
                    string defpath = Program.DatabaseFolder + @"\DefaultConfiguration.xml";
                    pc = Helper<ProjectConfiguration>.LoadFromXmlFile(defpath);
                    break;
                //Exception Collector configuration
                case 1:
                    CacheManager.UpdateDBFile("ExceptionCollectorConfiguration.xml");
                    string ecpath = Program.DatabaseFolder + @"\ExceptionCollectorConfiguration.xml";
                    pc = Helper<ProjectConfiguration>.LoadFromXmlFile(ecpath);
                    break;
                //Use settings from existing project
                case 2:
                    // Get the selected item
                    UltraGridRow selectedRow = ugridProjectList.ActiveRow;
                    // Get project information
                    string folder = selectedRow.Cells["Folder"].Value.ToString();
                    CacheManager.UpdateDBFile(folder + @"\ProjectConfiguration.xml");
                    // For DatabaseFolder C:\Db and folder Alpha, this gives
                    // C:\Db\Alpha\ProjectConfiguration.xml, the same file refreshed just above.
                    string path = string.Format(@"{0}\{1}\ProjectConfiguration.xml", Program.DatabaseFolder, folder);
                    pc = Helper<ProjectConfiguration>.LoadFromXmlFile(path);
                    //Clear restricted flag
                    pc.RestrictUserAccess = false;
                    break;
            }

            return pc;
        }
    }
}
