using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Fenrerix
{
	/// <summary>
	/// The Setup menu's jobs from the problem list, on the starter files the build ships in TEMP,
	/// for "Mien Manager" (setup privilege). The client's dialogs are answered by a timer as a user
	/// would, never left waiting.
	/// </summary>
	public class SetupMenuTests : IDisposable
	{
		private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "SetupMenuTests-" + Guid.NewGuid().ToString("N"));
		private readonly List<string> m_Messages = new List<string>();
		private readonly Queue<KeyValuePair<Type, Action<Form>>> m_Steps = new Queue<KeyValuePair<Type, Action<Form>>>();
		private ProblemListForm m_List;

		public SetupMenuTests()
		{
			if (Program.Text == null)
				Program.Text = new PrtrackerStrings();
			string temp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP");
			Directory.CreateDirectory(Path.Combine(m_Folder, "Example"));
			foreach (string file in new string[] { "prtracker.key", "DefaultConfiguration.xml", "Reports.cfg" })
				File.Copy(Path.Combine(temp, file), Path.Combine(m_Folder, file));
			File.Copy(Path.Combine(temp, "ProjectConfiguration.xml"), Path.Combine(m_Folder, "Example", "ProjectConfiguration.xml"));
			File.Copy(Path.Combine(temp, "Example.mdb"), Path.Combine(m_Folder, "Example", "Example.mdb"));
			CommandLineSettings.SettingsPath = Path.Combine(m_Folder, "Settings.xml");
			Program.Settings = new Settings();
			Program.Settings.DatabaseFolder = m_Folder;
			Program.Settings.User = "Mien Manager";
			Program.OperationMode = OperationMode.Online;
			Assert.True(Program.ConnectWithSettings());
			Program.Key = Key.Load(m_Folder + @"\prtracker.key");
			Program.User = Program.Key.GetUser("Mien Manager");
			Program.QuerySettings = new QuerySettings();
			Program.ViewSettings = new ViewSettings();
			m_List = new ProblemListForm(Project.GetProjectConfiguration("Example"));
		}

		public void Dispose()
		{
			Program.FormsList.Remove(m_List);
			m_List.Dispose();
			CommandLineSettings.SettingsPath = null;
			Directory.Delete(m_Folder, true);
		}

		private void Step<T>(Action<T> action) where T : Form
		{
			m_Steps.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), delegate(Form f) { action((T)f); }));
		}

		private void Answer(string button)
		{
			m_Steps.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(UIMessageBox), delegate(Form f)
			{
				m_Messages.Add(MessageText());
				typeof(UIMessageBox).GetMethod(button + "_Click", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { f, EventArgs.Empty });
			}));
		}

		private static string MessageText()
		{
			return ((Label)typeof(UIMessageBox).GetField("frmMessage", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Text;
		}

		private void Menu(string key)
		{
			ButtonTool tool = new ButtonTool(key);
			Run(delegate { m_List.ultraListToolbars_ToolClick(tool, new ToolClickEventArgs(tool, null)); });
		}

		/// <summary>
		/// Runs the job while a timer answers its dialogs: the next step runs on the dialog of its
		/// type once that dialog is the topmost one; a message box is read and answered with its
		/// button. A dialog nobody expects is closed after 20 seconds, so a failure can't leave
		/// the test waiting.
		/// </summary>
		private void Run(System.Action job)
		{
			List<string> failures = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 100;
			DateTime deadline = DateTime.Now.AddSeconds(20);
			bool posted = false;
			timer.Tick += delegate
			{
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f != m_List);
				if (top != null && !posted && m_Steps.Count > 0 && top.GetType() == m_Steps.Peek().Key)
				{
					// Posted, so that the timer (which doesn't tick again inside its own Tick under
					// Mono) goes on ticking in the dialog the step opens.
					deadline = DateTime.Now.AddSeconds(20);
					Action<Form> step = m_Steps.Dequeue().Value;
					posted = true;
					top.BeginInvoke((MethodInvoker)delegate
					{
						posted = false;
						try { step(top); }
						catch (Exception e) { failures.Add(e.ToString()); }
					});
				}
				else if (top != null && DateTime.Now > deadline)
				{
					failures.Add("Unexpected: " + top.Text + (top is UIMessageBox ? " " + MessageText() : ""));
					top.Close();
				}
			};
			timer.Start();
			try
			{
				job();
			}
			finally
			{
				timer.Dispose();
			}
			Assert.Empty(failures);
			Assert.Empty(m_Steps);
		}

		private static T Get<T>(Form form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static void Click(Form form, string button)
		{
			Get<Button>(form, button).PerformClick();
		}

		private static void Select(Form form, string grid, string name)
		{
			UltraGrid ugrid = Get<UltraGrid>(form, grid);
			ugrid.ActiveRow = Enumerable.Range(0, ugrid.Rows.Count).Select(i => ugrid.Rows[i]).Single(r => (string)r.Cells[0].Value == name);
		}

		private static User NewUser(string name, string login)
		{
			User user = new User();
			user.Username = name;
			user.Privileges = new UserPrivileges();
			user.Privileges.OriginatePrivilege = true;
			user.Privileges.ResolvePrivilege = true;
			user.LoginOptions.Add(new UserLogin(login));
			return user;
		}

		private static bool VerifyUser()
		{
			return (bool)typeof(Program).GetMethod("VerifyUser", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
		}

		// Two users are added with their privileges and logins, one of them removed again, and the
		// security mode restricted: OK saves it all in the key file, and releases the lock; the
		// remaining user logs in with his login, the removed one is refused.
		[Fact]
		public void AnAddedUserCanLogInAndARemovedOneCant()
		{
			Program.User.LoginOptions.Add(new UserLogin(Program.WindowsUserName));
			Step<frmManageUsers>(f => Click(f, "buttonAddUser"));
			Step<frmSetupUser>(f => { f.User = NewUser("Nina Newhire", Program.WindowsUserName); Click(f, "buttonOK"); });
			Step<frmManageUsers>(f => Click(f, "buttonAddUser"));
			Step<frmSetupUser>(f => { f.User = NewUser("Otto Outgoing", "HOST\\otto"); Click(f, "buttonOK"); });
			Step<frmManageUsers>(f => { Select(f, "ugridUserList", "Otto Outgoing"); Click(f, "buttonRemoveUser"); });
			Step<frmManageUsers>(f => Click(f, "buttonSetSecurityMode"));
			Step<frmUserSecurity>(f => { Get<RadioButton>(f, "optionRestricted").Checked = true; Click(f, "buttonOK"); });
			Step<frmManageUsers>(f =>
			{
				Assert.True(File.Exists(m_Folder + @"\prtracker.key.lock"));
				Assert.Equal(UserSecurityMode.Unrestricted, Program.Key.UserSecurityMode);
				Click(f, "buttonOK");
			});
			Menu("Manage Users");
			Assert.False(File.Exists(m_Folder + @"\prtracker.key.lock"));

			Program.Key = Key.Load(m_Folder + @"\prtracker.key");
			Assert.Equal(UserSecurityMode.Restricted, Program.Key.UserSecurityMode);
			Assert.Equal("O...R...  ....", Program.Key.GetUser("Nina Newhire").Privileges.PrivilegesString);
			Program.Settings.User = "Nina Newhire";
			Assert.True(VerifyUser());
			Assert.True(Program.VerifyLoginName());

			Program.Settings.User = "Otto Outgoing";
			bool verified = true;
			Answer("buttonOK");
			Run(delegate { verified = VerifyUser(); });
			Assert.False(verified);
			Assert.Equal(string.Format(Program.Text.MsgUserNotInPRTrackerUserList, "Otto Outgoing"), m_Messages.Single());
		}

		// A project made from the default configuration gets its folder, configuration and
		// database and is listed; deleted, it leaves the list, and Restore brings it back.
		[Fact]
		public void ANewProjectIsListedAndADeletedOneCanBeRestored()
		{
			Step<frmManageProjects>(f =>
			{
				Get<TextBox>(f, "txtProjectName").Text = "Beta Project";
				Get<TextBox>(f, "txtProjectDir").Text = "Beta";
				Get<ComboBox>(f, "cmbConfiguration").SelectedIndex = 0;
				Click(f, "buttonAdd");
			});
			Answer("buttonOK");
			Step<frmManageProjects>(f =>
			{
				Assert.True(File.Exists(m_Folder + @"\Beta\ProjectConfiguration.xml"));
				Assert.True(File.Exists(m_Folder + @"\Beta\Beta.mdb"));
				Assert.Equal("Beta Project", Project.GetProjectConfiguration("Beta").Name);
				Select(f, "ugridProjectList", "Beta Project");
				Click(f, "buttonDelete");
			});
			Answer("buttonYes");
			Step<frmManageProjects>(f =>
			{
				Assert.False(Key.Load(m_Folder + @"\prtracker.key").ProjectFolderInUse("Beta"));
				Click(f, "buttonRestore");
			});
			Step<frmRestoreProject>(f =>
			{
				ListBox projects = f.Controls.OfType<ListBox>().Single();
				projects.SelectedItem = projects.Items.Cast<ProjectItem>().Single(p => p.Folder == "Beta");
				((Button)f.AcceptButton).PerformClick();
			});
			Step<frmManageProjects>(f => Click(f, "buttonClose"));
			Menu("Manage Projects");

			Assert.Equal(new string[] { Program.Text.MsgCreateNewProject, string.Format(Program.Text.MsgConfirmDeleteProject, "Beta Project") }, m_Messages);
			Key key = Key.Load(m_Folder + @"\prtracker.key");
			Assert.Equal("Beta Project", key.GetProjectName("Beta"));
			Assert.True(key.ProjectFolderInUse("Beta"));
			Assert.Empty(key.DeletedProjectList);
		}

		// A wrong code is refused with the dialog's own message and changes no licence; the fifth
		// wrong code in a row marks the user as a pirate in the key file.
		[Fact]
		public void AWrongLicenceCodeIsRefusedAndCounted()
		{
			string licenseCode = Program.Key.LicenseCode;
			for (int i = 1; i <= 5; i++)
			{
				// License.txt is looked for beside the test host, not found, and the dialog says so.
				Answer("buttonOK");
				Step<frmLicenseSetup>(f =>
				{
					Get<TextBox>(f, "txtCompanyName").Text = "Acme";
					Get<TextBox>(f, "txtRegistrationNumber").Text = "240115";
					Get<TextBox>(f, "txtLicenseCode").Text = "1234-5678-" + i;
					Click(f, "buttonOK");
				});
				Answer("buttonYes");
				Answer("buttonOK");
				Menu("License");
				Assert.Equal(Program.Text.MsgInvalidLicense, m_Messages.Last());
				Key key = Key.Load(m_Folder + @"\prtracker.key");
				Assert.Equal(licenseCode, key.LicenseCode);
				Assert.Equal(i < 5 ? "" : "Mien Manager", key.Pirate);
			}
		}
	}
}
