/*
 * Static helpers that name, choose, load, save and open projects, each kept in a folder under
 * Program.DatabaseFolder with a ProjectConfiguration.xml file. OpenProject refreshes the cached
 * configuration file, loads it through GetProjectConfiguration, upgrades an old database version,
 * checks access and connection mode, and then shows a ProblemListForm, refreshes the cached .mdb
 * file and runs the list's query. GetProjectConfiguration fills in Folder and Name after loading,
 * with Name taken from GetProjectName.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Fenrerix
{
    public class Project
    {
        /// <summary>
        /// Folders are compared case-insensitively, active projects are searched before deleted
        /// ones, and an unknown folder gives an empty string.
        /// </summary>
        public static string GetProjectName(string projectFolder)
        {
            foreach (ProjectItem item in Program.Key.ProjectList)
            {
                if (item.Folder.ToLower() == projectFolder.ToLower())
                    return item.Name;
            }

            foreach (ProjectItem item in Program.Key.DeletedProjectList)
            {
                if (item.Folder.ToLower() == projectFolder.ToLower())
                    return item.Name;
            }

            return "";
        }

        public static string SelectProject()
        {
            // The dialog is disposed in the finally block even if ShowDialog throws; any result
            // other than OK returns an empty string.
            frmSelectProject select = null;
            string projectFolder = "";
            try
            {
                select = new frmSelectProject();
                DialogResult result = select.ShowDialog();
                if (result == DialogResult.OK)
                    projectFolder = select.ProjectFolder;
            }
            finally
            {
                if (select != null)
                    select.Dispose();
            }

            return projectFolder;
        }

        public static void OpenProject(string projectFolder)
        {
            ProblemListForm listForm = null;
            string message = "";

            try
            {
                Cursor.Current = Cursors.Arrow;

                // The cached configuration file is updated before GetProjectConfiguration reads
                // it.
                CacheManager.UpdateDBFile(projectFolder + @"\ProjectConfiguration.xml");
                ProjectConfiguration projectConfiguration = GetProjectConfiguration(projectFolder);
                //compatibility with pr-tracker 5.0
                if (projectConfiguration.DatabaseVersion == "Access 2000, PR-Tracker 5.0")
                {
                    // The old version string is replaced and saved at once, so the upgrade happens
                    // only on the first open.
                    projectConfiguration.DatabaseVersion = "6.0";
                    SaveProjectConfiguration(projectFolder, projectConfiguration);
                }

                // The access check comes after the upgrade, so the upgraded configuration is saved
                // even for a user who is then refused.
                if (!Program.UserHasProjectAccess(projectFolder))
                {
                    message = string.Format(Program.Text.MsgDontHaveAccess,
                    Program.Key.GetProjectName(projectFolder));
                    UIMessageBox.Show(message, Program.Text.ProjectAccessDenied,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // In file-server mode a project whose provider is SQLOLEDB is refused before any
                // form is created.
                if (Program.Settings.ConnectionMode == ConnectionMode.FileServer)
                {
                    if (projectConfiguration.DatabaseProvider == "SQLOLEDB")
                    {
                        UIMessageBox.Show(Program.Text.MsgCantOpenFileServerModeinSQLFormat,
                        Program.Text.OpenProject,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // The form is shown first; the .mdb cache is refreshed next, and the query runs
                // last.
                listForm = new ProblemListForm(projectConfiguration);
                listForm.Show();

                // The folder fills both placeholders, so folder "Bugs" gives "Bugs\Bugs.mdb".
                String MdbFile = String.Format(@"{0}\{0}.mdb", projectConfiguration.Folder);
                CacheManager.UpdateMdbFile(MdbFile, projectConfiguration);

                listForm.DoViewQuery();
            }
            catch (DirectoryNotFoundException)
            {
                // A missing folder while offline only shows a message; in online file-server mode
                // the full path is reported and the startup project is cleared if it matches; in
                // any other case the exception is rethrown.
                if (Program.OperationMode != OperationMode.Online)
                {
                    message = string.Format(Program.Text.MsgCantOpenProjectOffline,
                        GetProjectName(projectFolder));

                    UIMessageBox.Show(message, Program.Text.CantOpenProject,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (Program.ConnectionMode == ConnectionMode.FileServer)
                {
                    // With DatabaseFolder "D:\Db" and folder "Bugs" this gives "D:\Db\Bugs".
                    string fileServerFolder = string.Format("{0}\\{1}", Program.DatabaseFolder, projectFolder);
                    message = string.Format(Program.Text.MsgCantFindProjectFolder,
                            GetProjectName(projectFolder), fileServerFolder);

                    UIMessageBox.Show(message, Program.Text.CantOpenProject,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    //remove to prevent repetitive attempts to start
                    if (Program.Settings.StartupProjectFolderName == projectFolder)
                    {
                        Program.Settings.StartupProjectFolderName = "";
                        Program.SaveSettings();
                    }
                }
                else
                {
                    throw;
                }
            }
            catch (CantDownloadFileException)
            {
                // A failed download is reported as a warning and the project is not opened.
                message = string.Format(Program.Text.MsgCantDownloadProjectConfigurationFile,
                        GetProjectName(projectFolder));
                UIMessageBox.Show(message, Program.Text.CantDownloadFile,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public static void SaveProjectConfiguration(string projectFolder, ProjectConfiguration projectConfiguration)
        {
            string filename = Program.DatabaseFolder + "\\" + projectFolder + "\\ProjectConfiguration.xml";

            Helper<ProjectConfiguration>.SaveToXmlFile(projectConfiguration, filename);
        }


        public static ProjectConfiguration GetProjectConfiguration(string projectFolder)
        {
            string filename = Program.DatabaseFolder + "\\" + projectFolder + "\\ProjectConfiguration.xml";
            ProjectConfiguration projectConfiguration
                = Helper<ProjectConfiguration>.LoadFromXmlFile(filename);

            // Folder and Name are set after loading, replacing any values read from the file, so
            // they always match the folder the caller asked for.
            projectConfiguration.Folder = projectFolder;
            projectConfiguration.Name = GetProjectName(projectFolder);

            return projectConfiguration;
        }


    }
}
