/*
 * Runs first-time setup and later server setup for a Windows client or server install. It walks
 * the user through a loop of dialogs, then writes the choices into Program.Settings and persists
 * them with Program.SaveSettings. For a server it copies database and report files from a TEMP
 * folder under the startup path into the chosen database folder, sets Windows services to
 * Automatic and starts them through WMI and ServiceController, and can share the folder, grant
 * folder permissions, open a firewall port and create an IIS virtual directory.
 * Program.Settings.DatabaseFolder must be set before InstallDatabase, InstallOrUpgradeFile or
 * ConfigureServer run, because each builds its paths from it.
 */
using System;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using NetFwTypeLib;

namespace Fenrerix
{
   /// <summary>
   /// Holds no state of its own; all shared state lives in Program.Settings, which most methods
   /// read from or write to and then save.
   /// </summary>
   internal static class SetupHelper
   {
      #region Configuration state
      /// <summary>
      /// Steps of the setup dialog loop; Complete ends the loop, and the other three are the
      /// dialogs that can be shown.
      /// </summary>
      internal enum ConfigurationState { SetClientServer, SetDatabaseLocation, SetUsername, Complete };
      #endregion


      #region Internal methods
      internal static void ConfigureClientServerOperation()
      {
         ExManager.LogMessage("ConfigureClientServerOperation");
         // Setup writes services, shares and folder security, so it does nothing beyond this
         // warning unless the process runs in the Administrators role.
         if (!UserIsAnAdministrator())
         {
            UIMessageBox.Show(Program.Text.MsgRunAsAdministratorFirst, Program.Text.ConfigurePrtracker, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
         else
         {
            // The three dialogs are created once and reused, so moving back and forth between
            // steps shows the same form instances again.
            frmConfigureClientServer frmConfigureClientServer = new frmConfigureClientServer();
            frmConfigureDatabaseLocation frmConfigureDatabaseLocation = new frmConfigureDatabaseLocation();
            frmConfigureUsername frmConfigureUsername = new frmConfigureUsername();

            DialogResult dialogResult;

            //Ask configuration questions.
            ConfigurationState configurationState = ConfigurationState.SetClientServer;
            // A small state machine. Cancel on any dialog leaves setup at once, before anything is
            // saved. OK moves forward, and any other result moves back. For example, a client goes
            // SetClientServer, then SetUsername, then Complete; a server adds SetDatabaseLocation
            // in between.
            while (configurationState != ConfigurationState.Complete)
            {
               switch (configurationState)
               {
                  case ConfigurationState.SetClientServer:

                     dialogResult = frmConfigureClientServer.ShowDialog();
                     if (dialogResult == DialogResult.Cancel) return;

                     Program.Settings.IsServer = frmConfigureClientServer.IsServer;

                     if (frmConfigureClientServer.IsServer) configurationState = ConfigurationState.SetDatabaseLocation;
                     else configurationState = ConfigurationState.SetUsername;
                     break;

                  case ConfigurationState.SetDatabaseLocation:
                     dialogResult = frmConfigureDatabaseLocation.ShowDialog();
                     if (dialogResult == DialogResult.Cancel) return;

                     // A result other than OK or Cancel clears the chosen folder and returns to
                     // the client/server question.
                     if(dialogResult == DialogResult.OK)
                     {
                        Program.Settings.DatabaseFolder = frmConfigureDatabaseLocation.DatabaseFolder;
                        configurationState = ConfigurationState.SetUsername;
                     }
                     else 
                     {
                        Program.Settings.DatabaseFolder = "";
                        configurationState = ConfigurationState.SetClientServer;
                     }
                     break;

                  case ConfigurationState.SetUsername:
                     dialogResult = frmConfigureUsername.ShowDialog();
                     if (dialogResult == DialogResult.Cancel) return;

                     if (dialogResult == DialogResult.OK)
                     {
                        Program.Settings.User = frmConfigureUsername.Username;
                        configurationState = ConfigurationState.Complete;
                     }
                     else
                     {
                        // Going back from the username step returns to whichever step came before
                        // it: the database folder for a server, or the client/server question for
                        // a client.
                        if (Program.Settings.IsServer) configurationState = ConfigurationState.SetDatabaseLocation;
                        else configurationState = ConfigurationState.SetClientServer;
                     }
                     break;

                  default:
                     Debug.Assert(false);
                     break;
               }
            }


            // InstallDatabase needs DatabaseFolder, which is set only on the server path. Settings
            // are saved before the email service is started and saved again once Configured is
            // set.
            if(Program.Settings.IsServer)
            {
               InstallDatabase();
               Program.SaveSettings();
               ActivateEmailService();
               // Marked as not yet configured here; GuideServerConfiguration below may replace
               // this value with the user's answer.
               Program.Settings.ServerConfigurationState = ServerConfiguration.ServerHaventBeenConfigured;
            }else
            {
               Program.Settings.ServerConfigurationState = ServerConfiguration.ServerConfigurationNotNeeded;
            }

            // Applied on both client and server to the common application data folder, not the
            // database folder.
            SetFolderPermissions(Program.CommonAppDataFolder);

            // Matches the Example project folder that InstallDatabase creates under the database
            // folder.
            Program.Settings.StartupProjectFolderName = "Example";
            Program.Settings.Configured = true;
            Program.SaveSettings();

            if (Program.Settings.IsServer)
            {
               GuideServerConfiguration(false);
            }
         }
      }

      //---------------------------------------------------------------
      internal static void GuideServerConfiguration(bool aReminder)
      {
         // Shows the question dialog and acts on whichever option is checked. Declining further
         // connections or asking for a reminder only records the state and saves it. Any other
         // choice goes on to the connection setup.
         ExManager.LogMessage("GuideServerConfiguration");
         frmConfigureServerQuestion frmAskQuestion = new frmConfigureServerQuestion();

         frmAskQuestion.lblConfigureServerInfo.Text = Program.Text.ConfigureServerReminder;
         frmAskQuestion.ShowDialog();

         if (frmAskQuestion.OptionNoOtherConnections.Checked)
         {
            Program.Settings.ServerConfigurationState = ServerConfiguration.ServerIsConfigured;
            Program.SaveSettings();
         }
         else if (frmAskQuestion.OptionRemindMeLater.Checked)
         {
            Program.Settings.ServerConfigurationState = ServerConfiguration.ServerHaventBeenConfigured;
            Program.SaveSettings();
         }
         else
         {
            ContinueServerConfiguration();
         }
      }
      #endregion



      #region ContinueServerConfiguration
      /// <summary>
      /// Checks for admin rights again, because this path can be reached later from a reminder, not
      /// only from initial setup.
      /// </summary>
      private static void ContinueServerConfiguration()
      {
         ExManager.LogMessage("ContinueServerConfiguration");
         frmHowToConnect frmAnswerQuestion = null;
         try
         {
            if (!UserIsAnAdministrator())
            {
               UIMessageBox.Show(Program.Text.NotRunningAsAdministrator, Program.Text.ConfigurePrtracker, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
               return;
            }

            frmAnswerQuestion = new frmHowToConnect();
            DialogResult result = frmAnswerQuestion.ShowDialog();
            // Cancel leaves the server state as it was, so the reminder can appear again.
            if (result == DialogResult.Cancel) return;

            // Any exception from the configuration steps is logged and shown here rather than
            // passed to the caller; the dialog is disposed in all cases.
            ConfigureServer(frmAnswerQuestion);
         }
         catch(Exception ex)
         {
            ExManager.LogException(ex);
            ExManager.DisplayException(ex);
         }
         finally
         {
            if (frmAnswerQuestion != null) frmAnswerQuestion.Dispose();
         }
      }

      /// <summary>
      /// Sets up the ways of connecting that were chosen in frmHowToConnect, then saves the server
      /// as configured.
      /// </summary>
      internal static void ConfigureServer(frmHowToConnect frmAnswerQuestion)
      {
         // Sharing and permissions are applied only for the shared-folder option. Both helpers
         // catch and report their own errors, so a failure there does not stop the remaining
         // steps.
         if (frmAnswerQuestion.ConnectThroughSharedFolder)
         {
            SharePrtrackerDatabaseFolder(Program.Settings.DatabaseFolder);
            SetFolderPermissions(Program.Settings.DatabaseFolder);
         }

         // The network channel and the web service both use the server service and TCP port 7699.
         // ActivatePrtrackerServerService does not catch errors, so a failure there skips the
         // final save below.
         if (frmAnswerQuestion.ConnectThroughNetworkChannel || frmAnswerQuestion.ConnectThroughWebServce)
         {
            ActivatePrtrackerServerService();
            OpenWindowsFirewallPort(7699);
         }

         // Marked as configured even when no connection option was selected.
         Program.Settings.ServerConfigurationState = ServerConfiguration.ServerIsConfigured;
         Program.SaveSettings();
      }
      #endregion

      #region InstallDatabase
      /// <summary>
      /// Database files are copied only if they are absent. Reports and XML configuration are
      /// always overwritten.
      /// </summary>
      private static void InstallDatabase()
      {
         //Create project folder.
         Directory.CreateDirectory(Program.Settings.DatabaseFolder + "\\Example");
         
         // Each call copies a file from the TEMP folder under the startup path into the database
         // folder. The same Example.mdb source is copied twice, to Example.mdb and
         // CacheHelper.mdb.
         TryDbFileInstall("prtracker.key");
         TryDbFileInstall("ProjectConfiguration.xml", "Example\\ProjectConfiguration.xml");
         TryDbFileInstall("Example.mdb", "Example\\Example.mdb");
         TryDbFileInstall("Example.mdb", "Example\\CacheHelper.mdb");
         TryDbFileInstall("Reports.cfg", "reports.cfg");
         
         // One try covers every overwrite. The first non-FileNotFound error, for example an
         // access-denied IOException on the third report, skips every file after it and shows a
         // single message.
         try
         {
            //Add or replace/overwrite default PR-Tracker system reports.
            InstallOrUpgradeFile("Daily Transaction Summary by Priority.rpx");
            InstallOrUpgradeFile("Daily Transaction Summary.rpx");
            InstallOrUpgradeFile("Detection Method Statistics.rpx");
            InstallOrUpgradeFile("Status Summary.rpx");
            InstallOrUpgradeFile("Transaction Log.rpx");
            InstallOrUpgradeFile("Weekly Transaction Summary by Priority.rpx");
            InstallOrUpgradeFile("Weekly Transaction Summary.rpx");
            InstallOrUpgradeFile("Work Remaining by User and Priority And Task.rpx");
            InstallOrUpgradeFile("Work Remaining by User and Priority.rpx");
            InstallOrUpgradeFile("Work Remaining Summary.rpx");
            InstallOrUpgradeFile("DefaultConfiguration.xml");
            InstallOrUpgradeFile("ExceptionCollectorConfiguration.xml");
         }
         catch(Exception ex)
         {
            string message = string.Format(Program.Text.MsgCantUpdatePrtrackerReports, ex.Message);
            UIMessageBox.Show(message, Program.Text.CantUpdatePrtrackerReports, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
      }
      #endregion


      #region TryDbFileInstall (2)
      /// <summary>
      /// Copies the file under the same relative name, so the source and destination names match.
      /// </summary>
      private static void TryDbFileInstall(string source)
      {
         TryDbFileInstall(source, source);
      }

      /// <summary>
      /// Both names are relative: the source to the TEMP folder under the startup path, the
      /// destination to the database folder.
      /// </summary>
      private static void TryDbFileInstall(string source, string destination)
      {
         source = Application.StartupPath + "\\TEMP\\" + source;
         destination = Program.Settings.DatabaseFolder + "\\" + destination;

         // An existing database file is never overwritten; the user is told, and that one file is
         // skipped.
         if(File.Exists(destination))
         {
            string message = string.Format(Program.Text.MsgCantInstallDatabaseFile, destination);
            UIMessageBox.Show(message, Program.Text.CantInstallDatabaseFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         // A missing source file throws from here and is not caught in this method or in
         // InstallDatabase.
         File.Copy(source, destination);
      }
      #endregion


      #region InstallOrUpgradeFile
      /// <summary>
      /// Overwrites the destination. A source file that does not exist is skipped silently; any
      /// other copy error is passed to the caller.
      /// </summary>
      internal static void InstallOrUpgradeFile(string filename)
      {
         try
         {
            string source = string.Format(@"{0}\TEMP\{1}", Application.StartupPath, filename);
            string destination = string.Format(@"{0}\{1}", Program.Settings.DatabaseFolder, filename);

            File.Copy(source, destination, true);
         }
         catch(FileNotFoundException){}
      }
      #endregion


      #region AddNewUser
      /// <summary>
      /// Registers the user in the key file under the system configuration lock, then refreshes the
      /// cached copy of the key file.
      /// </summary>
      internal static void AddNewUser(string username)
      {
         string myAccount = WindowsIdentity.GetCurrent().Name;

         // The returned string decides below whether this call must release the lock.
         string lockIsDenied = Program.Server.LockSystemConfiguration(username, false);
         // The key file is saved only when AddNewUser returns true, but the cache replacement on
         // the next line runs either way.
         if (Program.Key.AddNewUser(username, myAccount)) Program.Key.Save(Program.DatabaseFolder + "\\prtracker.key");
         CacheManager.ReplaceDBFile("prtracker.key");
         // The lock is released only when the server answered with the exact string "locked".
         if(lockIsDenied == "locked")
         {
            Program.Server.UnlockSystemConfiguration(username);
            Program.SaveSettings();
         }
      }
      #endregion


      #region UserIsAnAdministrator
      /// <summary>
      /// Checks membership in the built-in Administrators role for the current Windows identity.
      /// </summary>
      private static bool UserIsAnAdministrator()
      {
         ExManager.LogMessage("UserIsAnAdministrator");
         ExManager.AddEventTag("UserIsAnAdministrator");

         WindowsIdentity identity = WindowsIdentity.GetCurrent();
         WindowsPrincipal principal = new WindowsPrincipal(identity);

         return principal.IsInRole(WindowsBuiltInRole.Administrator);
      }
      #endregion


      #region SharePrtrackerDatabaseFolder
      /// <summary>
      /// Creates a disk share (WMI Type 0) for the folder through Win32_Share.Create.
      /// </summary>
      private static void SharePrtrackerDatabaseFolder(string databaseFolder)
      {
         ExManager.LogMessage("SharePrtrackerDatabaseFolder");
         ExManager.AddEventTag("SharePrtrackerDatabaseFolder");

         string mMessage = "";
         try
         {
            //Get a handle for the Win32_Share WMI class. The class represents a shared resource on a computer system running Windows.
            ManagementClass mc = new ManagementClass("Win32_Share");
            //Get the parameters of the "Create" method of the class.
            ManagementBaseObject inParams = mc.GetMethodParameters("Create");
            //Set the parameters of the "Create" method of the class to appropriate values.
            inParams["Description"] = "PR-Tracker Database";
            inParams["Name"] = "PR-Tracker Database";
            inParams["Path"] = databaseFolder;
            inParams["Type"] = 0;

            //Invoke the "Create" method of the class.
            ManagementBaseObject outParams = mc.InvokeMethod("Create", inParams, null);
            // Any nonzero return code is put into the user message and turned into
            // FolderSharingException, which the first catch below reports.
            uint mReturnCode = (uint)outParams.Properties["ReturnValue"].Value;

            switch (mReturnCode)
            {
               case 0: break;
               default:
                  mMessage = string.Format(Program.Text.MsgCantShareDatabaseFolder, mReturnCode);
                  throw new FolderSharingException (mMessage);
            }
         }
         catch (FolderSharingException ex)
         {
            ExManager.LogException(ex);
            ExManager.DisplayException(ex);
            UIMessageBox.Show(mMessage, Program.Text.CantShareDatabaseFolder, MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
         catch (Exception ex)
         {
            ExManager.LogException(ex);
            ExManager.DisplayException(ex);
         }
      }
      #endregion


      #region SetFolderPermissions
      /// <summary>
      /// Builds a new security descriptor that gives Domain Users and Builtin Users full control,
      /// inherited by subfolders and files.
      /// </summary>
      private static void SetFolderPermissions(string databaseFolder)
      {
         ExManager.LogMessage("SetDatabaseFolderPermissions");
         ExManager.AddEventTag("SetDatabaseFolderPermission");
         try
         {
            DirectorySecurity dSecurity = new DirectorySecurity();

            SecurityIdentifier securityIdentifier;
            FileSystemAccessRule fsAccessRule;

            //Give domain users all permissions for the folder.
            try
            {
               securityIdentifier = new SecurityIdentifier("DU");     //DU = Domain Users domain group.
               fsAccessRule = new FileSystemAccessRule(securityIdentifier,
                                                      FileSystemRights.FullControl,
                                                      InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                      PropagationFlags.None,
                                                      AccessControlType.Allow);
               dSecurity.AddAccessRule(fsAccessRule);
            }
            catch
            {
               ExManager.AddEventTag("Exception creating access rule for Domain Users");
            }

            //Give local users all permissions for the folder.
            try
            {
               securityIdentifier = new SecurityIdentifier("BU");     //BU = Builtin Users group.
               fsAccessRule = new FileSystemAccessRule(securityIdentifier,
                                                      FileSystemRights.FullControl,
                                                      InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                      PropagationFlags.None,
                                                      AccessControlType.Allow);
               dSecurity.AddAccessRule(fsAccessRule);
            }
            catch
            {
               ExManager.AddEventTag("Exception creating access rule for Built-in Users");
            }
            // Failure to apply the descriptor is logged and shown along with the folder path; it
            // is not passed to the caller.
            WindowsAdministration.FolderRights.SetAccessControl(databaseFolder, dSecurity);
         }
         catch (Exception ex)
         {
            ExManager.LogException(ex);
            ExManager.DisplayException(ex);
            string mMessage = string.Format(Program.Text.MsgCantSetDatabaseFolderPermissions, databaseFolder );
            UIMessageBox.Show(mMessage, Program.Text.CantSetDatabaseFolderPermissions, MessageBoxButtons.OK, MessageBoxIcon.Error);
         }         
      }
      #endregion


      #region OpenWindowsFirewallPort
      /// <summary>
      /// Adds a TCP port exception under a fixed name.
      /// </summary>
      private static void OpenWindowsFirewallPort(int portNumber)
      {
         ExManager.LogMessage("OpenWindowsFirewallPort");
         ExManager.AddEventTag("OpenWindowsFirewallPort");

         try
         {
            WindowsFirewallController controller = new WindowsFirewallController();
         
            // Called before AddPort, in that order, on the same controller instance.
            controller.SetExceptionNotAllowed(false);
            controller.AddPort(portNumber, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP, "PR-Tracker");
         }
         catch(WindowsFirewallNotInstalledException)
         {
            //If the firewall isn't running we don't need to open the port.
         }
         catch (Exception ex)
         {
            ExManager.LogException(ex);
            ExManager.DisplayException(ex);
         }
      }
      #endregion


      #region ConfigureServerServiceProperties
      /// <summary>
      /// Sets the start mode before starting, so that StartService's check for a disabled service
      /// passes.
      /// </summary>
      private static void ActivatePrtrackerServerService()
      {
         ExManager.LogMessage("ActivatePrtrackerServerService");
         ExManager.AddEventTag("ActivatePrtrackerServerService");
         
         //1. Start the service and set its initial state to automatic.
         ConfigureServiceStartMode("PR-Tracker Server", "Automatic");
         StartService("PR-Tracker Server", 10);
      }
      #endregion

      #region ActivateEmailService
      /// <summary>
      /// Any failure is shown and logged, so setup continues without the email service.
      /// </summary>
      internal static void ActivateEmailService()
      {
         ExManager.LogMessage("ActivateEmailService");
         ExManager.AddEventTag("ActivateEmailService");

         try
         {
            ConfigureServiceStartMode("PR-Tracker Email Service", "Automatic");
            StartService("PR-Tracker Email Service", 10);
         }
         catch (Exception ex)
         {
            ExManager.DisplayException(ex);
            ExManager.LogException(ex);
         }
      }
      #endregion


      #region StartService
      /// <summary>
      /// Finding the service through WMI first means a missing service throws
      /// ServiceDoesntExistException before anything is started. The timeout is in whole seconds;
      /// for example, 10 gives a TimeSpan of 00:00:10.
      /// </summary>
      public static void StartService(string serviceName, int timeoutInSeconds)
      {
         ExManager.AddEventTag("StartService");
         
         ManagementObject mObject = GetServiceManagementObject(serviceName);
         TimeSpan mTimeout = new TimeSpan(0, 0, timeoutInSeconds);
         ServiceController mSvc = new ServiceController(serviceName);

         // A service that is already running returns here, before its start mode is checked.
         if (mSvc.Status == ServiceControllerStatus.Running) return;

         if (mObject["StartMode"].ToString() == "Disabled")
            throw new Exception(string.Format("Can't start \"{0}\" because it is disabled.", serviceName));

         try
         {
            mSvc.Start();
            mSvc.WaitForStatus(ServiceControllerStatus.Running, mTimeout);
         }
         catch (Exception)
         {
            // If Start or the wait throws but the service has reached Running anyway, that counts
            // as success; otherwise the original exception is rethrown.
            if (mSvc.Status == ServiceControllerStatus.Running) return;
            throw;
         }
      }
      #endregion


      #region StopService
      /// <summary>
      /// The WMI lookup is used only to throw ServiceDoesntExistException for an unknown service;
      /// its result is not used.
      /// </summary>
      public static void StopService(string serviceName, int timeoutInSeconds)
      {
         GetServiceManagementObject(serviceName);
         TimeSpan mTimeout = new TimeSpan(0, 0, timeoutInSeconds);
         ServiceController mSvc = new ServiceController(serviceName);
         try
         {
            if (mSvc.Status == ServiceControllerStatus.Stopped) return;
            // A stop that is already pending is only waited on, not sent a second Stop.
            if (mSvc.Status == ServiceControllerStatus.StopPending)
               mSvc.WaitForStatus(ServiceControllerStatus.Stopped, mTimeout);
            else
            {
               mSvc.Stop();
               mSvc.WaitForStatus(ServiceControllerStatus.Stopped, mTimeout);
            }
         }
         catch (Exception)
         {
            // A timeout or error is ignored once the service is actually Stopped.
            if (mSvc.Status == ServiceControllerStatus.Stopped) return;
            throw;
         }
      }
      #endregion


      #region ConfigureStartMode
      /// <summary>
      /// Calls WMI Win32_Service.ChangeStartMode with the mode string. A return value of 0 means
      /// success, and any other value becomes CantChangeServiceStartModeException with the code in
      /// its text.
      /// </summary>
      public static void ConfigureServiceStartMode(string serviceName, string startMode)
      {
         ExManager.AddEventTag("ConfigureStartMode");
         ManagementObject mObject = GetServiceManagementObject(serviceName);
         string[] mMethodInvokeParams = new string[] { startMode };

         uint mError = (uint)mObject.InvokeMethod("ChangeStartMode", mMethodInvokeParams);
         if (mError != 0)
         {
            string mErrorMessage = string.Format("Couldn't change the service start mode. Error {0}.", mError);
            throw new CantChangeServiceStartModeException(mErrorMessage);
         }
      }
      #endregion


      #region GetServiceManagementObject
      private static ManagementObject GetServiceManagementObject(string serviceName)
      {
         // Backslashes are escaped before quotes, so the backslash added in front of a quote is
         // not doubled again. For example, a'b becomes a\'b inside the WQL literal. A null name is
         // searched as an empty string.
         string escapedName = (serviceName ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
         // Matches either the display name or the short service name.
         string query = string.Format ( "SELECT * FROM Win32_Service WHERE DisplayName='{0}' OR Name='{0}'", escapedName);

         ObjectQuery objectQuery = new ObjectQuery(query);
         ManagementObjectSearcher searcher = new ManagementObjectSearcher(objectQuery);

         foreach (ManagementObject mObject in searcher.Get())
         {
            ExManager.AddEventTag("Service: {0}, {1}", mObject["DisplayName"].ToString(), mObject["Name"].ToString());
            // Only an exact match on one of the two names is returned, and the first one found
            // wins.
            if (mObject["DisplayName"].ToString() == serviceName || mObject["Name"].ToString() == serviceName)
               return mObject;
         }

         // Reached when the query returns no match.
         throw new ServiceDoesntExistException(string.Format("Service \"{0}\" doesn't exist.", serviceName));
      }
      #endregion


      #region CreatePrtrackerWebServiceVirtualDirectory
      /// <summary>
      /// Shows the dialog modally and disposes it even if showing it throws.
      /// </summary>
      public static void CreatePrtrackerWebServiceVirtualDirectory()
      {
         ExManager.LogMessage("CreatePrtrackerWebServiceDirectory");
         ExManager.AddEventTag("CreatePrtrackerWebServiceVirtualDirectory");

         frmCreatePrtrackerWebService frmPrtrackerWebService = null;

         try
         {
            frmPrtrackerWebService = new frmCreatePrtrackerWebService();
            frmPrtrackerWebService.ShowDialog();
         }
         finally
         {
            if (frmPrtrackerWebService != null) frmPrtrackerWebService.Dispose();
         }
      }
      #endregion


      #region CreateVirtualDirectory
      public static void CreateVirtualDirectory(string websiteName, string virtualDirectoryName, string pathname)
      {
         ExManager.LogMessage("CreateVirtualSirectory");
         ExManager.AddEventTag("CreateVirtualDirectory");

         string appName = virtualDirectoryName;

         DirectoryEntry webSite = null;
         DirectoryEntry webVirDir = null;
         try
         {
            // get the web site object under IIS
            webSite = new DirectoryEntry("IIS://localhost/W3SVC/" + websiteName + "/Root");

            // update metabase information
            webSite.RefreshCache();

            // adding virtual dir
            webVirDir = webSite.Children.Add(virtualDirectoryName, "IIsWebVirtualDir");

            // our document physical path
            webVirDir.Properties["Path"].Insert(0, pathname);

            // set the actual name of the virtual directory
            webVirDir.Properties["AppFriendlyName"].Insert(0, appName);

            // set access permissions to Anonymous, annonymous access
            webVirDir.Properties["AuthFlags"].Insert(0, 1);
            // The new directory is committed, then its parent, before AppCreate. AppCreate is
            // invoked on the stored directory, which is why it comes after these commits.
            webVirDir.CommitChanges();

            // commit our additions
            webSite.CommitChanges();

            // Makes the virtual directory an application; the changes are committed again
            // afterward.
            webVirDir.Invoke("AppCreate", true);

            webVirDir.CommitChanges();
            webSite.CommitChanges();
         }
         finally
         {
            // Both entries are closed even when a step throws, child first and then the site;
            // exceptions are still passed to the caller, since there is no catch.
            if (webVirDir != null) webVirDir.Close();
            if (webSite != null) webSite.Close();
         }
      }
      #endregion
   }
}
