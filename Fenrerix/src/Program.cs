/*
 * Starts the desktop client and keeps the process-wide state that every form reads: settings, the
 * server connection, the loaded key, the current user and the list of open forms. Main loads
 * settings and XML preferences, runs the setup guides if needed, and connects either silently from
 * saved settings or through a dialog. It then checks the server version, key, user, login name and
 * project access before opening the startup project and entering the message loop. Server must be
 * assigned by a connection before any lock, unlock or report call, and Key and User must be loaded
 * before privilege checks run. Forms register in FormsList, and removing the last one saves
 * settings and exits.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data.OleDb;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Management;
using System.Reflection;
using System.Xml.Serialization;
namespace Fenrerix
{
	internal static class Program
	{
		/// <summary>
		/// CheckLicense subtracts the key's violation count from this limit and clamps the result
		/// at zero. For example, 350 violations leave 50.
		/// </summary>
		internal const int ViolationCountLimit = 400;
		/// <summary>
		/// Unregistered keys get a warning and license setup once the remaining count is at or
		/// below this margin. Registered keys that are over the user limit return silently while
		/// the remaining count is above it.
		/// </summary>
		internal const int ViolationAlertMargin = 100;
		/// <summary>
		/// When more subscription days than this remain, CheckLicense shows no subscription alert.
		/// </summary>
		internal const int SubscriptionAlertMarginDays = 15;

		/// <summary>
		/// ReadSettings replaces this instance when it finds an XML file. If it finds none, these
		/// defaults stay in use.
		/// </summary>
		static public Settings Settings = new Settings();
		
		static public bool SuspendMdbUpdate = false;

		/// <summary>
		/// ConnectWithSettings and WorkOffline assign this. Every lock, unlock and report call
		/// dereferences it, so it must be set before any of them runs.
		/// </summary>
		static public IPrtrackerServer Server;
		/// <summary>
		/// Exit is set when the connection dialog is cancelled, and Main then skips everything
		/// after Connect.
		/// </summary>
		static public OperationMode OperationMode;
		/// <summary>
		/// In FileServer mode this is the configured shared folder. In the client-server modes and
		/// offline it is the local cache folder. Paths to the key, cache settings and project files
		/// are built from it.
		/// </summary>
		static public string DatabaseFolder;

		/// <summary>
		/// Loaded from the key file in DatabaseFolder after connecting. It supplies the user list,
		/// the license counts and the registration number used by the checks below.
		/// </summary>
		static public Key Key;
		static public PrtrackerStrings Text;
		static public ReportConfiguration ReportConfiguationList = new ReportConfiguration();
		static public QuerySettings QuerySettings;
		static public ViewSettings ViewSettings;
		/// <summary>
		/// VerifyUser sets this from the key's user list. It stays null until then, so privilege
		/// methods must not run earlier.
		/// </summary>
		static public User User;
		internal static CacheSettings CacheSettings = new CacheSettings();
		/// <summary>
		/// Light grey, fully opaque, with 241 on each colour channel.
		/// </summary>
		internal static System.Drawing.Color ReadOnlyBackColor = System.Drawing.Color.FromArgb(255, 241, 241, 241);
		internal static System.Drawing.Color ReadOnlyForeColor = SystemColors.WindowText;

		/// <summary>
		/// StatusBarMessage treats any non-null value as either a ProblemListForm or a
		/// ProblemReportForm.
		/// </summary>
		static public Form ActiveForm = null;
		/// <summary>
		/// Holds every registered top-level form. Main runs the message loop only if at least one
		/// form is present, and RemoveForm exits the program when the list becomes empty.
		/// </summary>
		static public ArrayList FormsList = new ArrayList();
		static public ProblemListForm ActiveProblemListForm;

		/// <summary>
		/// Reads through to Settings on every access, so it follows Settings when ReadSettings
		/// replaces that object.
		/// </summary>
		static internal ConnectionMode ConnectionMode
		{
			get
			{
				return Settings.ConnectionMode;
			}
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[System.STAThread]
			static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// The log path must be set before the first AddEvent call below writes to the log.
			ExManager.LogFilePath = CommonAppDataFolder + @"\prtracker.log";
			ExManager.LogFileSizeLimit = 500;

			#region Show Splash and Initiate Data

            frmSplash splash;
			string s;
			try
			{
				ExManager.AddEvent("Start Program");
				splash = new frmSplash();
				splash.Show();
				//Do initialization on front end to help splash rendering
				Text = new PrtrackerStrings();
				//Process Command Line Paramaters
				CommandLineSettings.Initialize();
				// This comes after CommandLineSettings.Initialize because it applies the
				// command-line overrides for settings path, user and project.
				ReadSettings();
				// Values loaded by ReadSettings are pushed into the helper managers before
				// anything else uses them.
				FieldsRevisionManager.ClientFieldsRevisions = Settings.ClientFieldsRevisions;
				CacheManager.CachedAttachments = CacheSettings.CachedAttachments;
				// The error dialog takes its wording from the loaded strings, so later unhandled
				// exceptions are shown with that text.
				ExManager.ErrorDialogMessage = Text.MsgUnexpectedError;
				ExManager.SendButtonText = Text.SendWAmp;
				ExManager.DontSendButtonText = Text.DontSendWAmd;
				ExManager.ShowErrorInformationButtonText = Text.ShowErrorInformationWAmp;
				ExManager.ErrorDialogCaption = Text.SendPrtrackerErrorInformation;
				ExManager.ResponseCaption = Text.SupportMessage;
				ExManager.AddConfigurationValue("WindowsVersion", ExManager.GetWindowsVersion());
				ExManager.ExceptionLoggerAsmx = "http://www.bugdesk.example/ExceptionManagementService/ExceptionLogger.asmx";
				ExManager.PrtrackerProjectFolder = "PR-Tracker Exceptions";
				// The handler is installed before the setup guides and connection dialogs run, so
				// exceptions raised in them are also logged.
				Application.ThreadException += new System.Threading.ThreadExceptionEventHandler
					(Application_ThreadException);
				// Missing preference files leave the default instances in place; other load errors
				// reach the catch blocks at the end of Main.
				InitQuerySettings();
				InitViewSettings();
				//Splash
				do
				{
					// Pumps messages so the splash keeps painting until its two-second flag turns
					// true. The loop spins without sleeping.
					Application.DoEvents();
				} while (splash.SplashedForTwoSeconds == false);
				splash.Close();
			#endregion

                #region Guide Client-Sever Setup
				//Configure Client-Sever Operation
				if (Settings.Configured == false)
				{
					// If the guide is cancelled and leaves Configured false, startup ends here
					// without saving anything.
					SetupHelper.ConfigureClientServerOperation();
					if (Settings.Configured == false)
						return;
					SaveSettings();
				}
                #endregion

                #region Guide Server Configuration
				//Finish the Guided Server Configuration
				if (Settings.ServerConfigurationState == ServerConfiguration.ServerHaventBeenConfigured ||
					CommandLineSettings.ConfigureServer == true)
				{
					// Runs when the server has never been configured, or when the command line
					// asks for server configuration.
					SetupHelper.GuideServerConfiguration(true);
				}
			#endregion

                #region Connection
				// After Connect, OperationMode is Online, Offline or Exit. Exit skips the rest of
				// startup.
				Connect();
				if (OperationMode != OperationMode.Exit) //Quit without log in
				{
			#endregion

                    #region LogConfiguration and Call reasonable modules

					ExManager.AddConfigurationValue("ConnectionMode", ConnectionMode.ToString());
					ExManager.AddConfigurationValue("OperationMode", OperationMode.ToString());
					// The version check and upgrade tasks only warn on failure and do not stop
					// startup. ReadCacheSettings relies on DatabaseFolder, which Connect has set.
					CheckServerVersion();
					PerformUpgradeTasks();
					ReadCacheSettings();
					// Refreshes the local copies of the key and the report configuration before
					// they are read. Key.Load reads the copy in DatabaseFolder.
					CacheManager.UpdateDBFile("prtracker.key");
					CacheManager.UpdateDBFile("reports.cfg");
					Key = Key.Load(DatabaseFolder + @"\prtracker.key");
					//Assume user put backup Key in and prtrakcer.key is blank
					if (Key.RegistrationNumber == "060630011")
					{
						// Clearing both fields, saving the key and replacing the server copy makes
						// CheckLicense treat the key as unregistered.
						Key.RegistrationNumber = "";
						Key.LicenseCode = "";
						Key.Save(DatabaseFolder + @"\prtracker.key");
						CacheManager.ReplaceDBFile("prtracker.key");
					}


					ExManager.AddConfigurationValue("Registration", Key.RegistrationNumber);
					// On the first connection from this machine, Settings.User is registered as a
					// new user before VerifyUser looks it up.
					if (Settings.ConnectionCount == 0)
						SetupHelper.AddNewUser(Settings.User);
					//Verify User Profile
					if (VerifyUser() == false)
						return;
					// May show a project picker. The picker's result can be empty, and the next
					// check treats that as a request to end.
					VerifyStartupProject();
					// Cancelling the project picker (no project chosen) ends the program.
					if (Settings.StartupProjectFolderName == "")
						return;
					//The following validation steps assume that there are no duplicates in the user list
					if (VerifyLoginName() == false)
						return;
					// Loops through the project picker until access is granted, or returns false
					// if the picker is cancelled.
					if (VerifyProjectAccess() == false) //This also assigns settings.StartupProjectFolderName
						return;
					Project.OpenProject(Settings.StartupProjectFolderName);
				    // Written only after the user, login name and project access checks have all
				    // passed.
				    Key.Save(DatabaseFolder + @"\lastgood.key");
                    
					// Counted only for online sessions. RemoveForm saves the new count through
					// SaveSettings when the last form closes, and a count of zero triggers the
					// new-user step above.
					if (OperationMode == OperationMode.Online)
						Settings.ConnectionCount += 1;
					ExManager.AddConfigurationValue("OperationMode", OperationMode.ToString());

					//Check for overdue license, violations and evaluation expired
                    CheckLicense();

					CheckDatabasePath();

					ExManager.LogConfiguration();
					// Opening the project is expected to register a list form. Application.Run
					// without a form keeps the loop running until RemoveForm calls
					// Application.Exit.
					if (FormsList.Count != 0)
					{
						ActiveProblemListForm = (ProblemListForm)FormsList[0];
						Application.Run();
					}
				}
				#endregion

			}//try Start Up Application
			#region Catch Exceptions
			catch (InvalidCacheFolder e)
			{
				// The message is built from the inner exception, so InvalidCacheFolder is expected
				// to carry one.
				s = string.Format(Text.MsgInvalidCacheFolder, e.InnerException.Message);
				UIMessageBox.Show(s, Text.InvalidCommandLineOption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Application.Exit();
			}
			catch (OldKeyFile)
			{
				s = string.Format(Text.MsgOldKeyFile);
				UIMessageBox.Show(s, Text.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Application.Exit();
			}
			catch (CantReadKeyFile err)
			{
				// A missing key file outside online mode means the cache has no key yet, so
				// offline work is refused with its own message. Every other key read failure is
				// logged and shown.
				if (OperationMode != OperationMode.Online && err.InnerException is System.IO.FileNotFoundException)
				{
					UIMessageBox.Show(Text.MsgCantWorkOffline, Text.CantWorkOffline, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					Application.Exit();
				}
				else
				{
					ExManager.LogException(err);
					ExManager.DisplayException(err);
					Application.Exit();
				}

			}
			catch (Exception err)
			{
				ExManager.LogException(err);
				ExManager.DisplayException(err);
				Application.Exit();
			}
			#endregion
		} //main

		/// <summary>
		/// Handles any exception that escapes a UI event handler: it is logged, shown to the user,
		/// and then the whole application exits.
		/// </summary>
		static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			ExManager.LogException(e.Exception);
			ExManager.DisplayException(e.Exception);
			Application.Exit();
		}

		static internal void AddForm(Form form)
		{
			FormsList.Add(form);
		}

		/// <summary>
		/// Before a list form is dropped, each report form opened from it loses its parent
		/// reference, so none of them keeps pointing at a closed form.
		/// </summary>
		static internal void RemoveForm(Form closedForm)
		{
			if (closedForm is ProblemListForm)
			{
				ProblemReportForm problemReportForm;
				foreach (Form form in FormsList)
				{
					if (form is ProblemReportForm)
					{
						problemReportForm = (ProblemReportForm)form;
						if (problemReportForm.ParentProblemListForm == closedForm)
							problemReportForm.ParentProblemListForm = null;
					}
				}
			}
			FormsList.Remove(closedForm);
			// When the last form closes, settings, cache settings and view settings are written.
			// An IO failure is ignored so that the program still exits. Query settings are not
			// saved here.
			if (FormsList.Count == 0)
			{
				try
				{
					SaveSettings();
					SaveCacheSettings();
					SaveViewSettings();
				}
				catch (System.IO.IOException)
				{
				}
				Application.Exit();
			}
		}

		/// <summary>
		/// Saved settings are tried silently only when AlwaysUseSameConnectionSettings is set. If
		/// that attempt fails, ConnectWithSettings has already shown its error, and the connection
		/// dialog is offered next.
		/// </summary>
		static private void Connect()
		{
			if (Settings.AlwaysUseSameConnectionSettings == true)
			{
				if (ConnectWithSettings())
				{
					OperationMode = OperationMode.Online;
					// A FileServer connection reads the database folder directly, so no cache
					// refresh timer is started.
					if (ConnectionMode != ConnectionMode.FileServer)
						CacheManager.StartTimer();
					return;
				}
			}
			ConnectWithDialog();
		} //Connect

		static internal void ConnectWithDialog()
		{
			DialogResult result;
			// A server installation gets the server connect dialog unless the command line forces
			// client mode.
			if (Settings.IsServer == true && CommandLineSettings.IsClient == false)
			{
				frmConnectServer frmConnectServer = new frmConnectServer();
				result = frmConnectServer.ShowDialog();
			}
			else
			{
				frmConnect frmConnect = new frmConnect();
				result = frmConnect.ShowDialog();
			}
			// Cancel maps to Exit, OK to Online and No to working offline. Any other result leaves
			// OperationMode unchanged.
			switch (result)
			{
				case DialogResult.Cancel:
					OperationMode = OperationMode.Exit;
					break;
				case DialogResult.OK:
					OperationMode = OperationMode.Online;
					if (ConnectionMode != ConnectionMode.FileServer)
						CacheManager.StartTimer();
					break;
				case DialogResult.No:
					WorkOffline();
					break;
			}
		} //ConnectWithDialog

		// Working offline: the cache folder is used as the database folder, read through the
		// in-process server interface, and no server timer is started.
		static internal void WorkOffline()
		{
			OperationMode = OperationMode.Offline;
			DatabaseFolder = CacheManager.CacheFolder;
			Server = new PrtrackerInterface(DatabaseFolder);
		}

		/// <summary>
		/// Builds the server interface for the configured mode, then calls VerifyConnection. Any
		/// exception, whether from construction or from verification, produces a warning and a
		/// false result instead of propagating.
		/// </summary>
		static internal bool ConnectWithSettings()
		{
			try
			{
				switch (Settings.ConnectionMode)
				{
					case ConnectionMode.FileServer:
						// FileServer uses the shared folder both as DatabaseFolder and as the
						// interface's data location. The two client modes work from the local
						// cache folder.
						DatabaseFolder = Settings.DatabaseFolder;

						Server = new PrtrackerInterface(Settings.DatabaseFolder);
						break;
					case ConnectionMode.ClientServer:
						DatabaseFolder = CacheManager.CacheFolder;
						Server = new NetworkServiceInterface(Settings.ServerName,
						Settings.RemotingProtocol,
						Settings.ChannelNumber,
						Settings.ObjectURI);
						break;
					case ConnectionMode.WebClientServer:
						DatabaseFolder = CacheManager.CacheFolder;
						// Without a login name the web interface is built from the URL alone.
						// Otherwise a plain password in settings is preferred, and the stored
						// encrypted one is decrypted only when the plain password is empty.
						if(Settings.ConnectWithoutLoginName)
							Server = new WebServiceInterface(Settings.PrtrackerAsmxUrl);
						else
							Server = new WebServiceInterface(Settings.PrtrackerAsmxUrl,
						Settings.LoginName,
						Settings.Password != "" ? Settings.Password : Key.DecryptPassword(Settings.EncryptedPassword));
						break;
					default:
						Debug.Assert(false);
						break;
				}

				Server.VerifyConnection();
				return true;
			}
			catch (Exception e)
			{
				// Each message in the inner-exception chain is appended. An exception "A" wrapping
				// "B" yields the base message, a blank line, then "A. B. ".
				string s = Text.MsgCantConnectToTheServer + "\r\n\r\n";
				while (e != null)
				{
					s += e.Message + ". ";
					e = e.InnerException;
				}
				UIMessageBox.Show(s, Text.ConnectionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
		} //ConnectWithSettings

		/// <summary>
		/// The default instance is assigned first, so a missing file or folder leaves defaults in
		/// place. Any other load failure propagates to Main's handlers.
		/// </summary>
		static void InitQuerySettings()
		{
			QuerySettings = new QuerySettings();
			try
			{
				QuerySettings = Helper<QuerySettings>.LoadFromXmlFile(UserAppDataFolder + @"\QuerySettings.xml");
			}
			catch (FileNotFoundException) { }
			catch (DirectoryNotFoundException) { }
		}

		static internal void SaveQuerySettings()
		{
			Helper<QuerySettings>.SaveToXmlFile(QuerySettings, UserAppDataFolder + @"\QuerySettings.xml");
		}

		/// <summary>
		/// Rebuilds the query menu on every open list form, so a change to QuerySettings shows
		/// everywhere.
		/// </summary>
		static internal void UpdateQueryMenusOnEachProblemList()
		{
			foreach (Form form in FormsList)
			{
				if (form is ProblemListForm)
					((ProblemListForm)form).InitializeQueryMenu();
			}
		}

		static void InitViewSettings()
		{
			ViewSettings = new ViewSettings();
			try
			{
				// Same pattern as InitQuerySettings: defaults survive a missing file or folder,
				// and the file lives in the per-user local folder.
				ViewSettings = Helper<ViewSettings>.LoadFromXmlFile(UserAppDataFolder + @"\ViewSettings.xml");
			}
			catch (FileNotFoundException) { }
			catch (DirectoryNotFoundException) { }
		}

		static internal void SaveViewSettings()
		{
			Helper<ViewSettings>.SaveToXmlFile(ViewSettings, UserAppDataFolder + @"\ViewSettings.xml");
		}

		static internal void UpdateViewMenusOnEachProblemList()
		{
			foreach (Form form in FormsList)
			{
				if (form is ProblemListForm)
				{
					((ProblemListForm)form).InitializeViewMenu();
				}
			}
		}
		#region File Paths
		internal static string CommonAppDataFolder
		{
			get
			{
				// The machine-wide application data folder holds the log and the default
				// Settings.xml location.
				return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker";
			}
		}

		internal static string UserAppDataFolder
		{
			get
			{
				// The per-user local folder holds the query and view settings, so each user keeps
				// their own copies.
				return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\PR-Tracker";
			}
		}

		#endregion

		#region Fonts
		internal static void SetFormFonts()
		{
			foreach (Form form in FormsList)
			{
				Fonts.SetFonts(form);
			}
		}
		#endregion

		#region User Profile and Login

		static internal string WindowsUserName
		{
			get
			{
				// The result always contains a backslash. A bare account name is prefixed with the
				// machine name, for example "bob" on HOST becomes "HOST\bob".
				string name = System.Security.Principal.WindowsIdentity.GetCurrent().Name.ToString();
				// Mono gives a local account's bare name; Windows names it MACHINE\name.
				return name.Contains("\\") ? name : Environment.MachineName + "\\" + name;
			}
		}

		/// <summary>
		/// Looks up Settings.User in the key. A missing user and an inactive user get the same
		/// message, and both return false, which ends startup.
		/// </summary>
		static private bool VerifyUser()
		{
			User = Key.GetUser(Settings.User);
			if (User == null)
			{
				string s = string.Format(Text.MsgUserNotInPRTrackerUserList, Settings.User);
				UIMessageBox.Show(s, "PR-Tracker", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (User.IsActive == false)
			{
				string s = string.Format(Text.MsgUserNotInPRTrackerUserList, Settings.User);
				UIMessageBox.Show(s, "PR-Tracker", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// An empty name opens the picker. A name that the key reports as not in use also opens the
		/// picker, after a warning that is skipped when the project name is empty or "Example". The
		/// picker may return an empty name.
		/// </summary>
		static private void VerifyStartupProject()
		{
			if (Settings.StartupProjectFolderName == "")
				Settings.StartupProjectFolderName = Project.SelectProject();
			else
				if (Key.ProjectFolderInUse(Settings.StartupProjectFolderName) == false)
				{
					string projectName = Project.GetProjectName(Settings.StartupProjectFolderName);
					if (projectName != "" && projectName != "Example")
					{
						string s = string.Format(Text.MsgInvalidProject, projectName);
						UIMessageBox.Show(s, "PR-Tracker", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					Settings.StartupProjectFolderName = Project.SelectProject();
				}
		}

		/// <summary>
		/// Repeats until access is granted. Each failure (access denied, project not available
		/// offline, missing folder) shows its message and then the project picker. Cancel returns
		/// false; otherwise the chosen folder is tried next.
		/// </summary>
		static private bool VerifyProjectAccess()
		{
			while (true)
			{
				try
				{
					if (UserHasProjectAccess(Settings.StartupProjectFolderName) == true)
						return true;
					else
					{
						string s = string.Format(Text.MsgDontHaveAccess, Key.GetProjectName(Settings.StartupProjectFolderName));
						UIMessageBox.Show(s, Text.ProjectAccessDenied, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				catch (CantOpenProjectOffline)
				{
					string s = string.Format(Text.MsgCantOpenProjectOffline, Project.GetProjectName(Settings.StartupProjectFolderName));
					UIMessageBox.Show(s, Text.CantOpenProject, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				catch (DirectoryNotFoundException)
				{
					string projectFolderName = Settings.StartupProjectFolderName;
					// Builds the expected location for the message. For a project folder "P" it
					// shows DatabaseFolder followed by "\P".
					string serverDataLocation = DatabaseFolder + @"\" + projectFolderName;
					string s = string.Format(Text.MsgCantFindProjectFolder, Project.GetProjectName(projectFolderName), serverDataLocation);
					UIMessageBox.Show(s, Text.CantOpenProject, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				frmSelectProject frm = new frmSelectProject();
				DialogResult result = frm.ShowDialog();
				if (result == DialogResult.Cancel)
					return false;
				Settings.StartupProjectFolderName = frm.ProjectFolder;
			}
		}

		/// <summary>
		/// In a restricted project, a project-level setup privilege wins. Failing that, the
		/// system-wide setup privilege counts only when no project user holds setup privilege.
		/// Unrestricted projects use the system-wide privilege alone.
		/// </summary>
		internal static bool UserHasProjectSetupPrivilege(ProjectConfiguration projectConfiguration)
		{
			if (projectConfiguration.RestrictUserAccess)
			{
				ProjectUser projectUser = projectConfiguration.GetProjectUser(User.UserID);
				if (projectUser != null)
					if (projectUser.Privileges.SetupPrivilege == true)
						return true;
				if (projectConfiguration.UserWithSetupPrivilegeExists())
					return false;
				else
					return User.Privileges.SetupPrivilege;
			}
			else
				return User.Privileges.SetupPrivilege;
		}

		/// <summary>
		/// Refreshes the project configuration, loads it and removes inactive users before
		/// deciding. For example, a restricted project where the user is not listed grants access
		/// only if the user has system setup privilege and no project user has setup privilege.
		/// </summary>
		internal static bool UserHasProjectAccess(string projectFolder)
		{
			try
			{
				CacheManager.UpdateDBFile(projectFolder + @"\ProjectConfiguration.xml");
				string projectConfigFile = String.Format(@"{0}\{1}\ProjectConfiguration.xml",
				DatabaseFolder,
				projectFolder);
				ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(projectConfigFile);
				projectConfiguration = CleanProjectUsersList(projectConfiguration, projectFolder);
				if (projectConfiguration.RestrictUserAccess == false)
					return true;
				if (projectConfiguration.IsProjectUser(User.UserID))
					return true;
				else
				{
					//Only Project Setup Privilege user has rights to project without explicitly being added
					if (User.Privileges.SetupPrivilege == false)
						return false;
					if (projectConfiguration.UserWithSetupPrivilegeExists())
						return false;
					else
						return true;
				}
			}
			catch (DirectoryNotFoundException)
			{
				// Offline, a missing project folder becomes CantOpenProjectOffline. Online, the
				// DirectoryNotFoundException is rethrown so VerifyProjectAccess can show the
				// folder location.
				if (OperationMode != OperationMode.Online)
				{
					throw new CantOpenProjectOffline();
				}
				else
					throw;
			}
			catch (CantDownloadFileException)
			{
				// A failed download counts as no access, so the caller shows the access-denied
				// message and then the picker.
				return false;
			}
		}

		/// <summary>
		/// Removes every inactive key user from the project's user list. The file is written and
		/// the server copy replaced only when at least one removal happened.
		/// </summary>
		private static ProjectConfiguration CleanProjectUsersList(ProjectConfiguration projectConfiguration, string projectFolder)
		{
			bool projectConfigurationUpdated = false;
			foreach (User user in Key.UserList)
			{
				if (user.IsActive == false)
				{
					if (projectConfiguration.IsProjectUser(user.UserID))
					{
						projectConfiguration.RemoveProjectUser(user.UserID);
						projectConfigurationUpdated = true;
					}
				}
			}
			if (projectConfigurationUpdated)
			{
				string projectConfigFile = String.Format(@"{0}\{1}\ProjectConfiguration.xml",
				DatabaseFolder,
				projectFolder);
				Helper<ProjectConfiguration>.SaveToXmlFile(projectConfiguration, projectConfigFile);
				CacheManager.ReplaceDBFile(projectFolder + @"\ProjectConfiguration.xml");
			}
			return projectConfiguration;
		}

		/// <summary>
		/// Checks run in a fixed order: privilege, then whether the action is valid for the status,
		/// then assignment confirmations, then the lock. A true result means the report is now
		/// reserved for this user.
		/// </summary>
		internal static bool EditActionIsOk(Action action, ProblemReport problemReport, ProjectConfiguration projectConfiguration)
		{
			string s;
			if (UserHasPrivilegeForAction(action, projectConfiguration) == false)
			{
				s = string.Format(Text.MsgNoPrivilege, ActionString(action).ToUpper());
				MessageBox.Show(s, Text.InvalidEditOperation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (ActionIsOkForStatus(action, (Status)problemReport.StatusID, projectConfiguration) == false)
			{
				MessageBox.Show(Text.MsgTransactionNotOk, Text.InvalidEditOperation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			DialogResult result;
			// Each mismatch between the current user and the assigned person asks for
			// confirmation. Answering No returns before any lock is taken.
			if (action == Action.Investigate &&
				User.Username != problemReport.Investigator)
			{
				s = string.Format(Text.MsgInvestigateNotAssignedToYou, User.Username);
				result = MessageBox.Show(s, "caption", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.No)
					return false;
			}
			if (action == Action.Resolve &&
				User.Username != problemReport.Resolver)
			{
				s = string.Format(Text.MsgResolutionNotAssignedToYou, User.Username);
				result = MessageBox.Show(s, "caption", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.No)
					return false;
			}
			if ((action == Action.Verify || action == Action.Fail) &&
				User.Username != problemReport.Verifier)
			{
				s = string.Format(Text.MsgVerifyNotAssignedToYou, User.Username);
				result = MessageBox.Show(s, "caption", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.No)
					return false;
			}
			// The server returns the literal "locked" on success. Any other value is treated as
			// the name of the current holder. A second call with the force flag set overrides that
			// holder after two confirmations.
			string username = Server.LockProblemReport(
			projectConfiguration.Folder, problemReport.Number, User.Username, false);
			if (username != "locked")
			{
				s = string.Format(Text.MsgOverrideReservation, problemReport.Number, username);
				result = MessageBox.Show(s, Text.OverrideReservation, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.No)
					return false;
				result = MessageBox.Show(Text.MsgConfirmOverrideResveration, Text.OverrideReservation,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.No)
					return false;
				Server.LockProblemReport(projectConfiguration.Folder,
					problemReport.Number, User.Username, true);
			}
			return true;
		}

		/// <summary>
		/// In a restricted project, users who are not project members have no privileges at all.
		/// Otherwise the system-wide privileges decide.
		/// </summary>
		internal static bool UserHasPrivilegeForAction(Action action, ProjectConfiguration projectConfiguration)
		{
			if (projectConfiguration.RestrictUserAccess)
			{
				ProjectUser projectUser = projectConfiguration.GetProjectUser(User.UserID);
				if (projectUser == null)
					return false;
				else
					return projectUser.Privileges.HasPrivilege(action);
			}
			else
			{
				return User.Privileges.HasPrivilege(action);
			}
		}
		#endregion

		#region Communication with Server4 Classes

		/// <summary>
		/// Calls DoEvents after setting the text, so the message paints even during long operations
		/// on the UI thread.
		/// </summary>
		static internal void StatusBarMessage(string message)
		{
			Debug.Print("StatusBarMessage: " + message);
			if (ActiveForm != null)
			{
				if (ActiveForm.GetType() == typeof(ProblemListForm))
				{
					ProblemListForm problemListForm = (ProblemListForm)ActiveForm;
					problemListForm.StatusBarMessage(message);
				}
				else
				{
					// Any active form that is not a ProblemListForm is cast to ProblemReportForm,
					// so other form types must not become ActiveForm while this is called.
					ProblemReportForm problemReportForm = (ProblemReportForm)ActiveForm;
					problemReportForm.StatusBarMessage(message);
				}
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Registration details are sent only when the license code is non-empty. The referrer is
		/// appended with "&amp;" or "?" as needed, and all values are URL-escaped. Registration
		/// "1", license "AB" and referrer "x" give
		/// "?RegistrationNumber=1&amp;LicenseCode=AB&amp;Referrer=x".
		/// </summary>
		internal static void OrderPrtrackerOnline()
		{
			string webAddress = @"https://www.bugdesk.example/SecureOrder/PR-Tracker6Order1.asp";
			string paramaters = "";
			if (Key.LicenseCode.Length > 0)
			{
				paramaters = "?RegistrationNumber=" + Uri.EscapeDataString(Key.RegistrationNumber ?? "") + "&LicenseCode=" + Uri.EscapeDataString(Key.LicenseCode);
			}

			string refCode = Uri.EscapeDataString(GetRefererCode());
			if (refCode.Length > 0)
			{
				if (paramaters.Length > 0)
					paramaters += "&Referrer=" + refCode;
				else
					paramaters = "?Referrer=" + refCode;
			}

			System.Diagnostics.Process process = new System.Diagnostics.Process();
			process.StartInfo.FileName = "iexplore";
			process.StartInfo.Arguments = webAddress + paramaters;
			process.Start();
		}

		/// <summary>
		/// Reads Referrer.txt beside the executable, strips line breaks and returns the text
		/// between the first and second "=". For example, "ref=abc" gives "abc". A missing file, or
		/// text with no "=", yields "".
		/// </summary>
		private static string GetRefererCode()
		{
			StreamReader reader = null;
			string refererCode = "";

			// Open the file using a stream reader.
			try
			{
				string filePath = Application.StartupPath + "\\Referrer.txt";
				if (File.Exists(filePath))
				{
					reader = File.OpenText(filePath);
					string x = reader.ReadToEnd();

					x = x.Replace("\r", "");
					x = x.Replace("\n", "");

					string[] arraySeg = x.Split('=');
					refererCode = arraySeg[1];
				}
			}
			catch
			{
				//ignour any exception that might ocurr
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
			return refererCode;
		}

		#endregion

		#region Manipulation of Settings Class
		/// <summary>
		/// The settings path comes from the command line if given, otherwise from the machine-wide
		/// folder. A missing file keeps the current Settings object. Command-line user and project
		/// values then override what was loaded.
		/// </summary>
		internal static void ReadSettings()
		{
			try
			{
				if (CommandLineSettings.SettingsPath == null)
					Settings = Helper<Settings>.LoadFromXmlFile(CommonAppDataFolder + "\\Settings.xml");
				else
					Settings = Helper<Settings>.LoadFromXmlFile(CommandLineSettings.SettingsPath);
			}
			catch (FileNotFoundException) { }
			catch (DirectoryNotFoundException) { }

			if (CommandLineSettings.CacheFolder != null)
				if (Settings.IsServer)
				{
					UIMessageBox.Show(Text.MsgCantOverrideCacheFolder, Text.InvalidCommandLineOption,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					Application.Exit();
				}
			if (CommandLineSettings.Username != null)
				Settings.User = CommandLineSettings.Username;
			if (CommandLineSettings.ProjectFolder != null)
				Settings.StartupProjectFolderName = CommandLineSettings.ProjectFolder;
		}

		/// <summary>
		/// Writes to the same path that ReadSettings reads, so a command-line settings file is
		/// updated in place.
		/// </summary>
		internal static void SaveSettings()
		{
			string path = CommonAppDataFolder + @"\Settings.xml";

			if (CommandLineSettings.SettingsPath != null)
				path = CommandLineSettings.SettingsPath;

			Helper<Settings>.SaveToXmlFile(Settings, path);
		}

		/// <summary>
		/// Applies only to the client-server modes. The file sits in DatabaseFolder (the cache
		/// folder) unless the command line names a cache folder. A missing file keeps the previous
		/// values, and the cached-attachments setting is pushed to CacheManager.
		/// </summary>
		internal static void ReadCacheSettings()
		{
			try
			{
				if (IsClient())
				{
					string path = DatabaseFolder + @"\CacheSettings.xml";
					if (CommandLineSettings.CacheFolder != null)
						path = CommandLineSettings.CacheFolder + @"\CacheSettings.xml";
					CacheSettings = Helper<CacheSettings>.LoadFromXmlFile(path);
					CacheManager.CachedAttachments = CacheSettings.CachedAttachments;
				}
			}
			catch (FileNotFoundException) { }
			catch (DirectoryNotFoundException) { }
		}

		internal static void SaveCacheSettings()
		{
			if (IsClient())
			{
				string path = DatabaseFolder + @"\CacheSettings.xml";
				if (CommandLineSettings.CacheFolder != null)
					path = CommandLineSettings.CacheFolder + @"\CacheSettings.xml";
				Helper<CacheSettings>.SaveToXmlFile(CacheSettings, path);
			}
		}
		#endregion

		#region Bridge to Server Interface Class
		/// <summary>
		/// Follows the same two-confirmation override pattern as EditActionIsOk, but identifies the
		/// user by Settings.User and does no privilege or status checks. True means the reservation
		/// is held.
		/// </summary>
		static internal bool LockProblemReport(string projectDir, int problemNumber)
		{
			string username = Server.LockProblemReport(projectDir, problemNumber, Settings.User, false);
			if (username != "locked")
			{
				string s = string.Format(Text.MsgOverrideReservation, problemNumber, username);
				DialogResult result = MessageBox.Show(s, Text.OverrideReservation, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.No)
					return false;
				result = MessageBox.Show(Text.MsgConfirmOverrideResveration, Text.OverrideReservation,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.No)
					return false;
				Server.LockProblemReport(projectDir, problemNumber, Settings.User, true);
			}
			return true;
		}

		/// <summary>
		/// Both prompts default to No, so pressing Enter does not override another user's
		/// reservation.
		/// </summary>
		static internal bool LockProjectConfiguration(string projectDir)
		{
			string username = Server.LockProjectConfiguration(projectDir, Settings.User, false);
			if (username != "locked")
			{
				string s = string.Format(Text.MsgProjectConfigurationLocked, username);
				DialogResult result = MessageBox.Show(s, Text.OverrideReservation,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (result == DialogResult.No)
					return false;
				result = MessageBox.Show(Text.MsgConfirmOverrideResveration, Text.OverrideReservation,
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
				if (result == DialogResult.No)
					return false;
				Server.LockProjectConfiguration(projectDir, Settings.User, true);
			}
			return true;
		}

		static internal bool LockSystemConfiguration()
		{
			string username = Server.LockSystemConfiguration(Settings.User, false);
			if (username != "locked")
			{
				string s = string.Format(Text.MsgSystemConfigurationLocked, username);
				DialogResult result = MessageBox.Show(s, Text.OverrideReservation,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (result == DialogResult.No)
					return false;
				result = MessageBox.Show(Text.MsgConfirmOverrideResveration, Text.OverrideReservation,
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
				if (result == DialogResult.No)
					return false;
				Server.LockSystemConfiguration(Settings.User, true);
			}
			return true;
		}

		/// <summary>
		/// The server returns "unlocked" on success. Any other value names the user who overrode
		/// the reservation; this only warns and does not throw.
		/// </summary>
		static internal void UnlockProblemReport(string projectDir, int problemNumber)
		{
			string username = Server.UnlockProblemReport(projectDir, problemNumber, Settings.User);
			if (username != "unlocked")
			{
				string s = string.Format(Text.MsgProblemReservationOverridden, problemNumber, username);
				MessageBox.Show(s, Text.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		static internal void UnlockProjectConfiguration(string projectDir)
		{
			string username = Server.UnlockProjectConfiguration(projectDir, Settings.User);
			if (username != "unlocked")
			{
				string s = string.Format(Text.MsgProjectReservationOverridden, username);
				MessageBox.Show(s, Text.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		static internal void UnlockSystemConfiguration()
		{
			string username = Server.UnlockSystemConfiguration(Settings.User);
			if (username != "unlocked")
			{
				string s = string.Format(Text.MsgSystemReservationOverridden, username);
				MessageBox.Show(s, Text.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#endregion

		#region PR-Tracker System Dialog Wrappers
		/// <summary>
		/// The system configuration is locked first, and the key is reloaded so the dialog edits
		/// the latest copy. The server copy is replaced only on OK. The unlock runs in a finally
		/// block whenever the lock was obtained, and the form is always disposed.
		/// </summary>
		internal static void SetupLicense()
		{
			frmLicenseSetup frm = null;
			try
			{
				if (LockSystemConfiguration())
				{
					try
					{
						CacheManager.UpdateDBFile("prtracker.key");
						Key = Key.Load(DatabaseFolder + @"\prtracker.key");
						frm = new frmLicenseSetup();
						DialogResult result = frm.ShowDialog();
						if (result == DialogResult.OK)
							CacheManager.ReplaceDBFile("prtracker.key");
					}
					finally
					{
						UnlockSystemConfiguration();
					}
				}
			}
			finally
			{
				if (frm != null) frm.Dispose();
			}
		}



		/// <summary>
		/// Returns 0 when the dialog is cancelled; otherwise returns the number entered.
		/// </summary>
		static internal int ShowGotoProblemDialog()
		{
			GotoProblemForm frm = null;
			int prNumber = 0;
			try
			{
				frm = new GotoProblemForm();
				DialogResult result = frm.ShowDialog();
				if (result == DialogResult.OK)
					prNumber = frm.PrNumber;
			}
			finally
			{
				if (frm != null) frm.Dispose();
			}
			return prNumber;
		}

		#endregion

		#region Nav methods
		/// <summary>
		/// FileServer mode is the only connection mode that is not a client.
		/// </summary>
		internal static bool IsClient()
		{
			return (ConnectionMode == ConnectionMode.ClientServer ||
				ConnectionMode == ConnectionMode.WebClientServer);
		}

		/// <summary>
		/// Refreshes and cleans the project configuration, checks setup privilege, locks it and
		/// opens the editor. On OK the server copy is replaced, and if fields were revised the
		/// server database design is updated. In the client modes the local database copy is
		/// updated too and its revision is recorded.
		/// </summary>
		internal static void ConfigureProject(string projectFolder)
		{
			frmConfigureProject frm = null;
			try
			{
				ProjectConfiguration projectConfiguration;
				string projectConfigurationFile = projectFolder + "\\ProjectConfiguration.xml";
				CacheManager.UpdateDBFile(projectConfigurationFile);
				projectConfiguration = Project.GetProjectConfiguration(projectFolder);
				projectConfiguration = CleanProjectUsersList(projectConfiguration, projectFolder);
				// Every field read from the saved configuration is flagged as existing in the
				// database before the editor opens.
				foreach (Field field in projectConfiguration.ProblemReportConfiguration.Fields)
					field.ExistsInDatabase = true;
				if (UserHasProjectSetupPrivilege(projectConfiguration) == false)
				{
					UIMessageBox.Show(Text.MsgCantConfigureProject, Text.CantConfigureProject, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				if (LockProjectConfiguration(projectFolder))
				{
					frm = new frmConfigureProject();
					frm.ProjectConfiguration = projectConfiguration;
					// Reset before the dialog opens, so afterwards the flag reflects only changes
					// made in this session.
					FieldsRevisionManager.RevisionFlag = false;
					DialogResult result = frm.ShowDialog();
					if (result == DialogResult.OK)
					{
						CacheManager.ReplaceDBFile(projectConfigurationFile);
						if (FieldsRevisionManager.RevisionFlag)
							Server.UpdateDatabaseDesign(projectFolder);
						if (ConnectionMode != ConnectionMode.FileServer)
						{
							// The local database path repeats the folder name. A project folder
							// "P" gives DatabaseFolder\P\P.mdb.
							string fileName = DatabaseFolder + @"\" + projectFolder + @"\" + projectFolder + ".mdb";
							ProjectDb projectDb = new ProjectDb(fileName);
							if (FieldsRevisionManager.RevisionFlag)
							{
								projectDb.UpdateDatabaseDesign(frm.ProjectConfiguration, true);
								FieldsRevisionManager.SetClientRevision(projectFolder, projectConfiguration.ProblemReportConfiguration.FieldsRevision);
								SaveSettings();
							}
						}
					}
				}
			}
			catch (DirectoryNotFoundException)
			{
				UIMessageBox.Show(Text.DirDoesntExistCantAccess, Text.CantAccessProject, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				UnlockProjectConfiguration(projectFolder);
				if (frm != null) frm.Dispose();
			}
		}

		/// <summary>
		/// Append and Modify are allowed in every status. Otherwise each status allows a fixed set
		/// of actions: New allows Investigate and Resolve only when the project has AllowWork set,
		/// and Closed allows only Fail. An unlisted status returns false, and Originate is never
		/// allowed.
		/// </summary>
		internal static bool ActionIsOkForStatus(Action action, Status status, ProjectConfiguration projectConfiguration)
		{
			//status
			//   1 = New
			//   2 = Assigned
			//   3 = Investigating
			//   4 = Resolved
			//   5 = Failed
			//   6 = Verified
			//   7 = Postponed
			//   8 = Closed

			if (action == Action.Append ||
				action == Action.Modify)
				return true;

			switch (status)
			{
				case Status.New:
					if (action == Action.Assign ||
						action == Action.Postpone)
						return true;
					if ((projectConfiguration.AllowWork) &&
						(action == Action.Investigate || action == Action.Resolve))
						return true;
					return false;
				case Status.Assigned:  //Assigned
					if (action == Action.Postpone)
						return true;
					if (action == Action.Investigate)
						return true;
					if (action == Action.Resolve)
						return true;
					if (action == Action.Assign)  //Reassign
						return true;
					return false;
				case Status.Investigating:  //Investigating
					if (action == Action.Postpone)
						return true;
					if (action == Action.Investigate)
						return true;
					if (action == Action.Resolve)
						return true;
					if (action == Action.Assign)
						return true;
					return false;
				case Status.Resolved:  //Resolved
					if (action == Action.Assign)
						return true;
					if (action == Action.Verify)
						return true;
					if (action == Action.Fail)
						return true;
					return false;
				case Status.Verified:  //Verified
					if (action == Action.Close)
						return true;
					if (action == Action.Fail)
						return true;
					return false;
				case Status.Failed:  //Failed
					if (action == Action.Assign)
						return true;
					if (action == Action.Resolve)
						return true;
					return false;
				case Status.Postponed:  //Postponed
					if (action == Action.Assign)
						return true;
					return false;
				case Status.Closed:  //Closed
					if (action == Action.Fail)
						return true;
					return false;
			}

			return false;
		}


		/// <summary>
		/// Maps each action to its display string. An unmapped action asserts in debug builds and
		/// returns "".
		/// </summary>
		static internal string ActionString(Action action)
		{
			switch (action)
			{
				case Action.Originate: return Text.Originate;
				case Action.Assign: return Text.Assign;
				case Action.Investigate: return Text.Investigate;
				case Action.Resolve: return Text.Resolve;
				case Action.Verify: return Text.Verify;
				case Action.Fail: return Text.Fail;
				case Action.Close: return Text.Close;
				case Action.Postpone: return Text.Postpone;
				case Action.Append: return Text.Append;
				case Action.Modify: return Text.Modify;
			}
			Debug.Assert(false);
			return "";
		}

		//This function facilitates nesting in problemreport
		static internal ProblemReportForm GetProblemReportForm(System.Windows.Forms.Control child)
		{
			// Walks up the parents recursively. The control must be nested inside a
			// ProblemReportForm, because a null parent is dereferenced on the next call.
			if (child.Parent is ProblemReportForm)
			{
				return (ProblemReportForm)(child.Parent);
			}
			else
				return GetProblemReportForm(child.Parent);
		}


		static internal void ShowStopUpdateButtons()
		{
			// The suspend flag is cleared before the buttons appear on each list form.
			SuspendMdbUpdate = false;
			foreach (Form form in FormsList)
			{
				if (form is ProblemListForm)
					((ProblemListForm)form).ShowStopUpdateButton();
			}
		}

		static internal void HideStopUpdateButtons()
		{
			foreach (Form form in FormsList)
			{
				if (form is ProblemListForm)
					((ProblemListForm)form).HideStopUpdateButton();
			}
		}
		#endregion

		#region License checks  
		/// <summary>
		/// Acts only when there are more active users than the key licenses. A subscription
		/// covering the active users leads only to the expiry checks. Otherwise the remaining
		/// violation count chooses between a warning, license setup, or nothing.
		/// </summary>
		private static void CheckLicense()
		{
			//Check users subscribed vs active
			if (Key.LicensedUsers600 < Key.ActiveUserCount)
			{
				if (Key.SubscribedUsers >= Key.ActiveUserCount)
				{
					// More than 15 days remaining returns quietly. Between 1 and 15 days shows the
					// count, and zero or fewer asks for renewal. Both alerts then open license
					// setup.
					int days = RemainingSubscriptionDays();
					if (days > SubscriptionAlertMarginDays)
						return;
					else if (days > 0)
					{
						string s = string.Format(Text.MsgSubscriptionLicenseAlert, days);
						UIMessageBox.Show(s, Text.RegistrationCheck, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
						UIMessageBox.Show(Text.MsgSubscriptionLicenseRenew, Text.RegistrationCheck, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					SetupLicense();
					return;
				}
				// With a violation count of 450, 400 - 450 = -50, which is clamped to 0 remaining.
				int violations = ViolationCountLimit - Key.ViolationCount;
				if (violations < 0)
					violations = 0;

				if (Key.RegistrationNumber == "")
				{
					if (violations <= ViolationAlertMargin)
					{
						string s = string.Format(Text.MsgRegistrationCheck, Key.ViolationCount, violations);
						UIMessageBox.Show(s, Text.RegistrationCheck, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						SetupLicense();
					}
					else
						if (Settings.ShowLicenseSetup == "yes")
							SetupLicense();
				}
				else
					if (Key.LicensedUsers600 < 0)
					{
						int remainingDays = RemainingEvaluationDays();
						if (remainingDays <= 7)
						{
							SetupLicense();
						}
					}
					else
					{
                        // Registered keys over the user limit are left alone while more than 100
                        // violations remain.
                        if (violations > ViolationAlertMargin)
                            return;
						if (Key.LicensedUsers600 > 0 ||
							Key.SubscribedUsers > 0)
						{
							// Shows the total of perpetual and subscribed users against the active
							// count. Keys registered only for older counts get the older-version
							// message with 5 or 4.
							int licensedUsers = Key.LicensedUsers600 + Key.SubscribedUsers;
							string s = string.Format(Text.MsgOverUserLimit, Key.ActiveUserCount,
								licensedUsers, Key.ViolationCount, violations);
							UIMessageBox.Show(s, Text.RegistrationCheck, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							SetupLicense();
						}
						else if (Key.LicensedUsers500 != 0)
						{
							string s = string.Format(Text.MsgRegisteredForOlderVersion, 5, violations);
							UIMessageBox.Show(s, Text.RegistrationCheck, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							SetupLicense();
						}
						else if (Key.LicensedUsers400 != 0)
						{
							string s = string.Format(Text.MsgRegisteredForOlderVersion, 4, violations);
							UIMessageBox.Show(s, Text.RegistrationCheck, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							SetupLicense();
						}
						else
						{
							Debug.Assert(false);
							SetupLicense();
						}
					}
			}
		}
		/// <summary>
		/// The first six characters of the registration number must be digits giving a two-digit
		/// year, month and day, or parsing throws. The evaluation length in months is the negated
		/// licensed count, so -2 ends two months after the start. Whole days are returned and
		/// become negative after the end.
		/// </summary>
		static internal int RemainingEvaluationDays()
		{
			string registrationNumber = Key.RegistrationNumber;
			int year = 2000 + int.Parse(registrationNumber.Substring(0, 2));
			int month = int.Parse(registrationNumber.Substring(2, 2));
			int day = int.Parse(registrationNumber.Substring(4, 2));
			DateTime evaluationStart = new DateTime(year, month, day);
			DateTime evaluationEnd = evaluationStart.AddMonths(-Key.LicensedUsers600);
			return (evaluationEnd - DateTime.Today).Days;
		}

		static internal int RemainingSubscriptionDays()
		{
			// Negative once the subscription end date has passed. CheckLicense treats zero or
			// below as needing renewal.
			return (Key.SubscriptionEndDate - DateTime.Today).Days;
		}

		#endregion

		#region Normalize Paths

		static internal void CheckDatabasePath()
		{
			return;
		}
		#endregion

		#region Login Name

		/// <summary>
		/// The current Windows account is accepted if it is one of the user's login options. A user
		/// with no options yet gets this account bound and saved to the key on the server.
		/// Otherwise the key's security mode decides.
		/// </summary>
		static internal bool VerifyLoginName()
		{
			if (User.IsValidLoginOption(WindowsUserName))
				return true;
			else
			{
				if (User.LoginOptions.Count == 0)
				{
					Key.AddUserLogin(User.Username, WindowsUserName);
					Key.Save(DatabaseFolder + @"\prtracker.key");
					CacheManager.ReplaceDBFile("prtracker.key");
					return true;
				}
				// In Unrestricted security mode, a login name that does not match is tolerated.
				// Otherwise startup is refused.
				if (Key.UserSecurityMode == UserSecurityMode.Unrestricted)
					return true;
				else
				{
					string s = string.Format(Text.MsgUnexpectedLoginName,
						Settings.User, User.ExpectedLoginNames(), WindowsUserName);
					UIMessageBox.Show(s, Text.UnexpectedLoginName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
		}

		#endregion

		internal static ProblemReport GetProblemReport(int prNumber, string projectFolder)
		{
			// The server returns the report as an XML string, which is deserialized into a new
			// object.
			string problemReportXML = Server.GetProblemReportXml(prNumber, projectFolder);
			ProblemReport result = Helper<ProblemReport>.DeserializeXmlString(problemReportXML);
			return result;
		}

		/// <summary>
		/// Compares the running entry assembly version with the one stored in settings. On a server
		/// installation, a difference reinstalls the report templates and configuration files.
		/// Failures are shown, but the new version is still recorded, so the install is not retried
		/// on the next start.
		/// </summary>
		internal static void PerformUpgradeTasks()
		{
			string prtrackerVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
			if (Settings.PrtrackerVersion != prtrackerVersion)
			{
				try
				{
					if (Settings.IsServer)
					{
						SetupHelper.InstallOrUpgradeFile("Daily Transaction Summary by Priority.rpx");
						SetupHelper.InstallOrUpgradeFile("Daily Transaction Summary.rpx");
						SetupHelper.InstallOrUpgradeFile("Detection Method Statistics.rpx");
						SetupHelper.InstallOrUpgradeFile("Status Summary.rpx");
						SetupHelper.InstallOrUpgradeFile("Transaction Log.rpx");
						SetupHelper.InstallOrUpgradeFile("Weekly Transaction Summary by Priority.rpx");
						SetupHelper.InstallOrUpgradeFile("Weekly Transaction Summary.rpx");
						SetupHelper.InstallOrUpgradeFile("Work Remaining by User and Priority And Task.rpx");
						SetupHelper.InstallOrUpgradeFile("Work Remaining by User and Priority.rpx");
						SetupHelper.InstallOrUpgradeFile("Work Remaining Summary.rpx");
						SetupHelper.InstallOrUpgradeFile("DefaultConfiguration.xml");
						SetupHelper.InstallOrUpgradeFile("ExceptionCollectorConfiguration.xml");
					}

				}//try
				catch (Exception e)
				{
					string s = string.Format(Text.MsgCantUpdatePrtrackerReports, e.Message);
					UIMessageBox.Show(s, Text.CantUpdatePrtrackerReports, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}//if reports installed for different version

			Settings.PrtrackerVersion = prtrackerVersion;
		}//PerformUpgradeTasks

		static internal void SwitchOperationMode()
		{
			// Tells every open report and list form that the operation mode has changed.
			foreach (Form form in FormsList)
			{
				if (form is ProblemReportForm)
				{
					((ProblemReportForm)(form)).SwitchOperationMode();
				}
				if (form is ProblemListForm)
				{
					((ProblemListForm)(form)).SwitchOperationMode();
				}
			}
		}

		/// <summary>
		/// Both a version mismatch and a failure to ask the server give the same warning. After a
		/// failure the server version shown is empty. Neither case stops startup.
		/// </summary>
		internal static void CheckServerVersion()
		{
			AssemblyInfo assemblyInfo = new AssemblyInfo();
			string s = "";
			string message;
			try
			{
				s = Server.GetServerVersion();
				if (assemblyInfo.Version == s)
					return;
				message = string.Format(Text.MsgVersionMismatch, assemblyInfo.Version, s);
				UIMessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ExManager.AddConfigurationValue("Server Version", s);
			}
			catch
			{
				message = string.Format(Text.MsgVersionMismatch, assemblyInfo.Version, s);
				UIMessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
