using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Fenrerix
{
	/// <summary>
	/// The Setup menu's jobs on the starter files the build ships in TEMP, for "Mien Manager"
	/// (setup privilege), through the code behind the dialogs: forms are never shown modally, and
	/// no path that ends in a message box is taken.
	/// </summary>
	public class SetupMenuTests : IDisposable
	{
		private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "SetupMenuTests-" + Guid.NewGuid().ToString("N"));

		public SetupMenuTests()
		{
			if (Program.Text == null)
				Program.Text = new PrtrackerStrings();
			string temp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP");
			Directory.CreateDirectory(Path.Combine(m_Folder, "Example"));
			foreach (string file in new string[] { "prtracker.key", "DefaultConfiguration.xml", "Example/ProjectConfiguration.xml", "Example/Example.mdb" })
				File.Copy(Path.Combine(temp, Path.GetFileName(file)), Path.Combine(m_Folder, file));
			CommandLineSettings.SettingsPath = Path.Combine(m_Folder, "Settings.xml");
			Program.Settings = new Settings();
			Program.Settings.DatabaseFolder = m_Folder;
			Program.Settings.User = "Mien Manager";
			Program.OperationMode = OperationMode.Online;
			Assert.True(Program.ConnectWithSettings());
			Program.Key = Key.Load(m_Folder + @"\prtracker.key");
			Program.User = Program.Key.GetUser("Mien Manager");
		}

		public void Dispose()
		{
			CommandLineSettings.SettingsPath = null;
			Directory.Delete(m_Folder, true);
		}

		private static object Call(object target, string method, params object[] args)
		{
			Type type = target as Type ?? target.GetType();
			return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(target is Type ? null : target, args);
		}

		private static T Get<T>(Form form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static string[] Names(UltraGrid grid)
		{
			return Enumerable.Range(0, grid.Rows.Count).Select(i => (string)grid.Rows[i].Cells[0].Value).ToArray();
		}

		// Add User's setup dialog hands back the user with his privileges and login, Manage Users
		// adds him to its copy of the key; another added user is removed again; the security
		// dialog's restricted mode goes to that copy only (Program.Key stays as it was until OK).
		// Saved as Manage Users' OK saves it, the first user logs in with his login, the removed
		// one is inactive, which VerifyUser refuses.
		[Fact]
		public void AnAddedUserCanLogInAndARemovedOneCant()
		{
			Program.User.LoginOptions.Add(new UserLogin(Program.WindowsUserName));
			using (frmManageUsers users = new frmManageUsers())
			{
				users.Key = Helper<Key>.Clone(Program.Key);
				users.Show();
				foreach (string[] nameLogin in new string[][] { new string[] { "Nina Newhire", Program.WindowsUserName }, new string[] { "Otto Outgoing", @"HOST\otto" } })
				{
					using (frmSetupUser setup = new frmSetupUser())
					{
						User user = new User();
						user.Username = nameLogin[0];
						user.Privileges = new UserPrivileges();
						user.LoginOptions.Add(new UserLogin(nameLogin[1]));
						setup.Tag = "Add User";
						setup.User = user;
						Get<CheckBox>(setup, "chkOriginate").Checked = Get<CheckBox>(setup, "chkResolve").Checked = true;
						Call(setup, "buttonOK_Click", null, EventArgs.Empty);
						Assert.Equal(DialogResult.OK, setup.DialogResult);
						users.Key.UserList.Add(setup.User);
					}
				}
				users.LoadUserList(0);
				UltraGrid grid = Get<UltraGrid>(users, "ugridUserList");
				grid.ActiveRow = grid.Rows[Array.IndexOf(Names(grid), "Otto Outgoing")];
				Call(users, "buttonRemoveUser_Click", null, EventArgs.Empty);
				Assert.DoesNotContain("Otto Outgoing", Names(grid));

				using (frmUserSecurity security = new frmUserSecurity())
				{
					security.UserSecurityMode = UserSecurityMode.Restricted;
					Call(security, "buttonOK_Click", null, EventArgs.Empty);
					Assert.Equal(DialogResult.OK, security.DialogResult);
					Assert.Equal(UserSecurityMode.Unrestricted, Program.Key.UserSecurityMode);
					users.Key.UserSecurityMode = security.UserSecurityMode;
				}
				Program.Key = users.Key;
				Program.Key.Save(m_Folder + @"\prtracker.key");
			}

			Program.Key = Key.Load(m_Folder + @"\prtracker.key");
			Assert.Equal(UserSecurityMode.Restricted, Program.Key.UserSecurityMode);
			Program.Settings.User = "Nina Newhire";
			Assert.True((bool)Call(typeof(Program), "VerifyUser"));
			Assert.Equal("O...R...  ....", Program.User.Privileges.PrivilegesString);
			Assert.True(Program.User.IsValidLoginOption(Program.WindowsUserName));
			Assert.True(Program.VerifyLoginName());
			Assert.False(Program.Key.GetUser("Otto Outgoing").IsActive);
		}

		// A project made from the default configuration (as Add Project does) gets its folder,
		// configuration and database and is listed; deleted (as Delete does on Yes) it leaves the
		// list, and the Restore dialog brings it back.
		[Fact]
		public void ANewProjectIsListedAndADeletedOneCanBeRestored()
		{
			using (frmManageProjects projects = new frmManageProjects())
			{
				projects.Show();
				Get<ComboBox>(projects, "cmbConfiguration").SelectedIndex = 0;
				ProjectConfiguration pc = (ProjectConfiguration)Call(projects, "GetProjectConfiguration");
				pc.Name = "Beta Project";
				Project.SaveProjectConfiguration("Beta", pc);
				new ProjectDb(m_Folder + @"\Beta\Beta.mdb").CreateDb(pc);
				projects.AddProjectToList("Beta Project", "Beta");
				Assert.Contains("Beta Project", Names(Get<UltraGrid>(projects, "ugridProjectList")));
			}
			Assert.True(File.Exists(m_Folder + @"\Beta\Beta.mdb"));
			Assert.Equal("Beta Project", Project.GetProjectConfiguration("Beta").Name);
			Assert.Equal("Beta Project", Key.Load(m_Folder + @"\prtracker.key").GetProjectName("Beta"));

			Program.Key.DeleteProject("Beta");
			Program.Key.Save(m_Folder + @"\prtracker.key");
			Assert.False(Key.Load(m_Folder + @"\prtracker.key").ProjectFolderInUse("Beta"));
			using (frmRestoreProject restore = new frmRestoreProject())
			{
				ListBox deleted = restore.Controls.OfType<ListBox>().Single();
				deleted.SelectedItem = deleted.Items.Cast<ProjectItem>().Single(p => p.Folder == "Beta");
				Call(restore, "buttonRestore_Click", null, EventArgs.Empty);
				Assert.Equal(DialogResult.OK, restore.DialogResult);
			}
			Key key = Key.Load(m_Folder + @"\prtracker.key");
			Assert.Equal("Beta Project", key.GetProjectName("Beta"));
			Assert.Empty(key.DeletedProjectList);
		}

		// A wrong code counts for no users, so OK refuses it (with the dialog's own message) and
		// counts it; the fifth wrong code in a row marks the user as a pirate in the key file.
		[Fact]
		public void AWrongLicenceCodeIsRefusedAndCounted()
		{
			typeof(frmLicenseSetup).GetField("m_InvalidLicenseCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
			using (frmLicenseSetup licence = new frmLicenseSetup())
			{
				Get<TextBox>(licence, "txtRegistrationNumber").Text = "240115";
				Get<TextBox>(licence, "txtLicenseCode").Text = "1234-5678-9";
				object[] counts = new object[5];
				Call(licence, "ComputeUserCounts", counts);
				Assert.Equal(new object[] { 0, DateTime.Today, 0, 0, 0 }, counts);
			}
			for (int i = 1; i <= 5; i++)
			{
				Call(typeof(frmLicenseSetup), "CountInvalidLicense");
				Assert.Equal(i < 5 ? "" : "Mien Manager", Key.Load(m_Folder + @"\prtracker.key").Pirate);
			}
		}

		// View > Options shows the group-by panel's saved choice, and OK saves the box's.
		[Fact]
		public void ViewOptionsShowsAndSavesTheGroupByPanelChoice()
		{
			using (frmViewOptions options = new frmViewOptions())
			{
				options.Show();
				CheckBox groupBy = Get<CheckBox>(options, "chkGroupBy");
				Assert.True(groupBy.Checked);
				groupBy.Checked = false;
				Get<Button>(options, "buttonOK").PerformClick();
			}
			Assert.Equal("no", Helper<Settings>.LoadFromXmlFile(CommandLineSettings.SettingsPath).ShowGroupByPanel);
		}
	}
}
