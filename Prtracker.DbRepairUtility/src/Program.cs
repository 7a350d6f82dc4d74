/*
 * Windows Forms entry point that sets up the exception manager's dialog texts and log file, then
 * runs the database repair utility. It first calls Refusal, which loads Settings, the key file and
 * the current User into shared static fields and may stop the run with a message. It then walks a
 * string-keyed state machine that shows the action dialog, the project dialog and sometimes the
 * size dialog. The step after the project dialog depends on the shared Action field. RunAction and
 * ShowStatus are helpers for other code: one turns an action's failure or exception into a message
 * naming the log file, the other updates a status label at once.
 */
using System;
using System.Windows.Forms;

namespace Fenrerix
{
    /// <summary>
    /// Action starts as Nothing. After a confirmed project dialog, Nothing goes down the same
    /// default branch as Repair, so it also leads to the size dialog.
    /// </summary>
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

        internal static PrtrackerStrings Text;
        /// <summary>
        /// Holds the name of the current state. Main's loop ends only on "Finished", and its switch
        /// has no default, so a name matching no case would never change and the loop would never
        /// end.
        /// </summary>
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

        [STAThread]
        static int Main()
        {
            try
            {
                // Must be created first, because the exception manager captions and the messages
                // returned by Refusal are read from it.
                Text = new PrtrackerStrings();

                // Exception Manager intialization
                ExManager.ErrorDialogMessage = Text.MsgUnexpectedError;
                ExManager.SendButtonText = Text.SendWAmp;
                ExManager.DontSendButtonText = Text.DontSendWAmd;
                ExManager.ShowErrorInformationButtonText = Text.ShowErrorInformationWAmp;
                ExManager.ErrorDialogCaption = Text.SendPrtrackerErrorInformation;
                ExManager.AddConfigurationValue("WindowsVersion", ExManager.GetWindowsVersion());
                ExManager.ExceptionLoggerAsmx = "http://exceptions.example/ExceptionManagementService/ExceptionLogger.asmx";
                ExManager.PrtrackerProjectFolder = "PR-Tracker Exceptions";
                ExManager.AddConfigurationValue("Component", "Prtracker.DbRepairUtility.exe");
                // RunAction puts this same path into its completed-with-errors message.
                ExManager.LogFilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker\DatabaseRepairUtility.log";

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                DialogResult result;
                SelectActionForm selectActionForm = new SelectActionForm();
                SelectProjectForm selectProjectForm = new SelectProjectForm();
                ApproximateDatabaseSizeForm approximateDatabaseSizeForm = new ApproximateDatabaseSizeForm();

                // Settings file name
                string settingsFileName = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker\Settings.xml";
                
                // Everything after this depends on Settings.
                string refusal = Refusal(settingsFileName);
                // Null means the run may go on. Otherwise the message is shown and Main returns 0
                // without showing any dialog. If loading the settings or key file throws, control
                // goes to the catch below instead.
                if (refusal != null)
                {
                    UIMessageBox.Show(refusal, Text.DatabaseRepairUtility, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return 0;
                }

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
                                // Compact and Regenerate finish right after the project dialog.
                                // Repair and Nothing go on to the size dialog.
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
                            // The dialog result is ignored, so the loop finishes whichever way
                            // this dialog closes.
                            approximateDatabaseSizeForm.ShowDialog();
                            m_State = "Finished";
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including one in Refusal, is shown here, and Main still returns
                // 0.
                ExManager.DisplayException(ex);
            }
            return 0;

        }

        /// <summary>
        /// The server check runs before the key file is opened. The key file is in the database
        /// folder named by Settings, and the user is looked up in it by the name Settings holds.
        /// Returns the message that refuses the run, or null when the run may go on.
        /// </summary>
        internal static string Refusal(string settingsFileName)
        {
            // Order matters: Settings must load before IsServer is read, and the key path is built
            // from Settings.DatabaseFolder. For example, a DatabaseFolder of C:\Db gives
            // C:\Db\prtracker.key. The key is opened only once the server check has passed.
            Settings = Helper<Settings>.LoadFromXmlFile(settingsFileName);
            if (!Settings.IsServer)
                return Text.MsgMustRunDbRepairFromServer;
            Key = Key.Load(Settings.DatabaseFolder + @"\" + "prtracker.key");
            // The user is looked up by the name stored in Settings, and the privilege check below
            // reads that user.
            User = Key.GetUser(Settings.User);
            if (!User.Privileges.SetupPrivilege)
                return Text.MsgMustRunDbRepairWithSetupPrivilege;
            return null;
        }

        /// <summary>
        /// Runs a repair, regenerate or compact action and ends with its finished message, or
        /// with the message that names the log when the action logged errors or failed.
        /// </summary>
        internal static void RunAction(Func<bool> action, string finishedMessage)
        {
            bool noErrors;
            try
            {
                // The action returns true when it finished without logging errors.
                noErrors = action();
            }
            catch (Exception ex)
            {
                // The exception is logged rather than shown, so the run ends with the message that
                // names the log file instead of an error dialog.
                ExManager.LogException(ex);
                noErrors = false;
            }
            if (noErrors)
                UIMessageBox.Show(finishedMessage, Text.DatabaseRepairUtility, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                UIMessageBox.Show(string.Format(Text.DatabaseRepairCompletedWithErrors, ExManager.LogFilePath), Text.DatabaseRepairUtility, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        internal static void ShowStatus(Label status, string text)
        {
            status.Text = text;
            // Refresh repaints the label at once, so the new text appears even while long work
            // keeps the UI thread busy.
            status.Refresh();
        }
        #endregion
    }
}
