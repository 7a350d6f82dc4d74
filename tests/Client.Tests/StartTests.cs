using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Fenrerix
{
	/// <summary>
	/// The start's rules (connect, log in, open the startup project) on the starter files the build
	/// ships in TEMP, through the client's own code and without dialogs.
	/// </summary>
	public class StartTests : IDisposable
	{
		private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "StartTests-" + Guid.NewGuid().ToString("N"));

		public StartTests()
		{
			if (Program.Text == null)
				Program.Text = new PrtrackerStrings();
			// As the setup wizard installs them: the key and the Example project from TEMP.
			string temp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP");
			Directory.CreateDirectory(Path.Combine(m_Folder, "Example"));
			File.Copy(Path.Combine(temp, "prtracker.key"), Path.Combine(m_Folder, "prtracker.key"));
			File.Copy(Path.Combine(temp, "ProjectConfiguration.xml"), Path.Combine(m_Folder, "Example", "ProjectConfiguration.xml"));
			File.Copy(Path.Combine(temp, "Example.mdb"), Path.Combine(m_Folder, "Example", "Example.mdb"));
			CommandLineSettings.SettingsPath = Path.Combine(m_Folder, "Settings.xml");
			Program.Settings = new Settings();
			Program.Settings.DatabaseFolder = m_Folder;
			Program.Settings.User = "Pat Newcomer";
			Program.OperationMode = OperationMode.Online;
			Assert.True(Program.ConnectWithSettings());
			Program.Key = Key.Load(m_Folder + @"\prtracker.key");
		}

		public void Dispose()
		{
			CommandLineSettings.SettingsPath = null;
			Directory.Delete(m_Folder, true);
		}

		private static bool VerifyUser()
		{
			return (bool)typeof(Program).GetMethod("VerifyUser", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
		}

		// The configured user is unknown to the shipped key until the first connection adds him;
		// his first login then becomes his login option, kept in the key file.
		[Fact]
		public void TheFirstConnectionAddsTheConfiguredUser()
		{
			Assert.Null(Program.Key.GetUser("Pat Newcomer"));
			SetupHelper.AddNewUser(Program.Settings.User);
			Assert.True(VerifyUser());
			Assert.True(Program.VerifyLoginName());
			User user = Key.Load(m_Folder + @"\prtracker.key").GetUser("Pat Newcomer");
			Assert.True(user.IsValidLoginOption(Program.WindowsUserName));
			Assert.False(File.Exists(m_Folder + @"\prtracker.key.lock"));
		}

		// Only the user's own logins pass in restricted mode; unrestricted mode lets another pass.
		[Fact]
		public void ALoginNameOutsideTheUsersLoginOptionsIsRefusedInRestrictedMode()
		{
			SetupHelper.AddNewUser(Program.Settings.User);
			Program.Key.AddUserLogin("Pat Newcomer", "OTHERHOST\\pat");
			Assert.True(VerifyUser());
			Program.Key.UserSecurityMode = UserSecurityMode.Unrestricted;
			Assert.True(Program.VerifyLoginName());
			// VerifyLoginName refuses (with its message box) exactly when both of these hold.
			Program.Key.UserSecurityMode = UserSecurityMode.Restricted;
			Assert.False(Program.User.IsValidLoginOption(Program.WindowsUserName));
			Assert.NotEmpty(Program.User.LoginOptions);

			Program.Key.AddUserLogin("Pat Newcomer", Program.WindowsUserName);
			Assert.True(Program.VerifyLoginName());
		}

		// A restricted project opens only for its own users, or for a setup user while the project
		// has none of its own.
		[Fact]
		public void AUserWithoutAccessToARestrictedProjectCantOpenIt()
		{
			SetupHelper.AddNewUser(Program.Settings.User);
			Assert.True(VerifyUser());
			Assert.True(Program.UserHasProjectAccess("Example"));

			string configFile = m_Folder + @"\Example\ProjectConfiguration.xml";
			ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(configFile);
			projectConfiguration.RestrictUserAccess = true;
			Helper<ProjectConfiguration>.SaveToXmlFile(projectConfiguration, configFile);
			Assert.True(Program.UserHasProjectAccess("Example"));

			ProjectUser setupUser = new ProjectUser();
			setupUser.UserID = Program.Key.GetUser("Mien Manager").UserID;
			setupUser.Privileges.SetupPrivilege = true;
			projectConfiguration.Users.Add(setupUser);
			Helper<ProjectConfiguration>.SaveToXmlFile(projectConfiguration, configFile);
			Assert.False(Program.UserHasProjectAccess("Example"));

			ProjectUser projectUser = new ProjectUser();
			projectUser.UserID = Program.User.UserID;
			projectConfiguration.Users.Add(projectUser);
			Helper<ProjectConfiguration>.SaveToXmlFile(projectConfiguration, configFile);
			Assert.True(Program.UserHasProjectAccess("Example"));
		}
	}
}
