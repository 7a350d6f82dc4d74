using System;
using System.Windows.Forms;
using Zenbeto.Common;
using Zenbeto.ExceptionHandling;

namespace Fenrerix
{
    enum DatabaseAction
    {
        Nothing,
        Repair,
        Regenerate,
        Compact
    }
    
    static class Program
    {

        #region Variables

        internal static ZenbetoStrings Text;
        static string m_State = "SelectAction";
        internal static DatabaseAction Action = DatabaseAction.Nothing;
        internal static int Top;
        internal static int Left;
        internal static Settings Settings;
        internal static Key Key;
        internal static User User;
        internal static string ProjectFolder;

        #endregion


        #region Methods

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static int Main()
        {
            try
            {
                // Created first, because the error dialog captions below and every UIMessageBox
                // caption come from it.
                Text = new ZenbetoStrings();

                // Exception Manager intialization
                ExManager.ErrorDialogMessage = Text.MsgUnexpectedError;
                ExManager.SendButtonText = Text.SendWAmp;
                ExManager.DontSendButtonText = Text.DontSendWAmd;
                ExManager.ShowErrorInformationButtonText = Text.ShowErrorInformationWAmp;
                ExManager.ErrorDialogCaption = Text.SendZenbetoErrorInformation;
                ExManager.AddConfigurationValue("WindowsVersion", ExManager.GetWindowsVersion());
                ExManager.ExceptionLoggerAsmx = "http://exceptions.example/ExceptionManagementService/ExceptionLogger.asmx";
                ExManager.ZenbetoProjectFolder = "PR-Tracker Exceptions";
                ExManager.AddConfigurationValue("Component", "Zenbeto.DbRepairUtility.exe");
                ExManager.LogFilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker\DatabaseRepairUtility.log";

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                DialogResult result;
                SelectActionForm selectActionForm = new SelectActionForm();
                SelectProjectForm selectProjectForm = new SelectProjectForm();
                ApproximateDatabaseSizeForm approximateDatabaseSizeForm = new ApproximateDatabaseSizeForm();

                // Settings file name
                string settingsFileName = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker\Settings.xml";
                
                // Everything after this depends on Settings. The server check runs before the key
                // file is opened.
                Settings = Helper<Settings>.LoadFromXmlFile(settingsFileName);
                if(!Settings.IsServer)
                {
                    UIMessageBox.Show(Text.MsgMustRunDbRepairFromServer, Text.DatabaseRepairUtility, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return 0;
                }
                
                // The key file is in the database folder named by Settings, and the user is looked
                // up in it by the name Settings holds.
                Key = Key.Load(Settings.DatabaseFolder + @"\" + "zenbeto.key");
                User = Key.GetUser(Settings.User);
                if(!User.Privileges.SetupPrivilege)
                {
                    UIMessageBox.Show("#You do not have Setup privilege. You may only run the database repair utility if you have Setup privilege.", Text.DatabaseRepairUtility, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return 0;
                }

                // Each state must set m_State to a new value; a value with no case here would loop
                // forever. Cancel at any step ends the run.
                while (m_State != "Finished")
                {
                    switch (m_State)
                    {
                        case "SelectAction":
                            result = selectActionForm.ShowDialog();
                            if (result == DialogResult.OK)
                            {
                                m_State = "SelectProject";
                            }
                            else
                            {
                                m_State = "Finished";
                            }
                            break;
                        case "SelectProject":
                            result = selectProjectForm.ShowDialog();
                            if (result == DialogResult.OK)
                            {
                                // Compact and Regenerate end after project selection. Every other
                                // action, including Nothing, goes on to the size form.
                                switch (Action)
                                {
                                    case DatabaseAction.Compact:
                                    case DatabaseAction.Regenerate:
                                        m_State = "Finished";
                                        break;
                                    default:
                                        m_State = "ApproximateSize";
                                        break;
                                }
                            }
                            else
                            {
                                m_State = "Finished";
                            }
                            break;
                        case "ApproximateSize":
                            // The result is ignored, and closing the form in any way ends the run.
                            approximateDatabaseSizeForm.ShowDialog();
                            m_State = "Finished";
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from setup or the forms is shown through ExManager. Main returns 0
                // on every path, whether the run finished, was refused or failed.
                ExManager.DisplayException(ex);
            }
            return 0;

        }
        #endregion
    }
}
