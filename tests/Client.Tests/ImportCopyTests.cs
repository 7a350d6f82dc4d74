/*
 * Drives importing an older installation and copying reports between projects through the client's
 * static Program state, each test on its own temporary folder. The constructor fills Program's
 * globals (strings, settings, an in-process server on the database folder, online mode, a key
 * holding user alice), and Dispose disposes open forms, clears the form list and deletes the
 * folder. MakeProject and FileReport build project databases and reports with attachment files on
 * disk, and MakeOldInstallation reshapes one into the older layout. The tests then call the
 * importer's steps in order, or drive frmCopyProblems on an open problem list, and read the
 * results back through Program.GetProblemReport and the files.
 */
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
	/// Import Database and Copy Problems through the client's own code, as a file-server client on
	/// a database folder of its own. No dialogs.
	/// </summary>
	public class ImportCopyTests : IDisposable
	{
		/// <summary>
		/// A new GUID per instance; xUnit builds a new instance for each test, so no two tests
		/// share files.
		/// </summary>
		readonly string m_Folder = Path.Combine(Path.GetTempPath(), "importcopy-" + Guid.NewGuid().ToString("N"));
		readonly string m_DatabaseFolder;

		public ImportCopyTests()
		{
			// The database folder sits inside m_Folder so the old installation can be built beside
			// it and one recursive delete in Dispose removes both.
			m_DatabaseFolder = Path.Combine(m_Folder, "db");
			Directory.CreateDirectory(m_DatabaseFolder);
			Program.Text = new PrtrackerStrings();
			Program.Settings = new Settings();
			Program.Settings.User = "alice";
			Program.DatabaseFolder = m_DatabaseFolder;
			Program.Server = new PrtrackerInterface(m_DatabaseFolder);
			Program.OperationMode = OperationMode.Online;
			// The key is created before alice is added, and Program.User is read back from it, so
			// the user object is the key's own.
			Program.Key = new Key();
			Program.Key.AddNewUser("alice", null);
			Program.User = Program.Key.GetUser("alice");
		}

		public void Dispose()
		{
			// ToArray takes a snapshot because disposing a form takes it out of
			// Application.OpenForms during the loop.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
			Program.FormsList.Clear();
			Directory.Delete(m_Folder, true);
		}

		/// <summary>
		/// Every project gets a Text field "Version" of length 40, and its name equals its folder.
		/// The configuration file is written into the project folder before CreateDB builds the
		/// database there.
		/// </summary>
		static ProjectConfiguration MakeProject(string folder, string databaseFolder)
		{
			ProjectConfiguration configuration = new ProjectConfiguration();
			configuration.Name = configuration.Folder = folder;
			Field version = new Field("Version", "Version", FieldType.Text);
			version.Length = 40;
			configuration.ProblemReportConfiguration.Fields.Add(version);
			Directory.CreateDirectory(Path.Combine(databaseFolder, folder));
			Helper<ProjectConfiguration>.SaveToXmlFile(configuration, Path.Combine(databaseFolder, folder, "ProjectConfiguration.xml"));
			new PrtrackerInterface(databaseFolder).CreateDB(folder);
			return configuration;
		}

		/// <summary>
		/// Files a report with an attachment "title.txt" linked at the end of its details.
		/// </summary>
		static void FileReport(string databaseFolder, string folder, int number, string title, string details)
		{
			ProblemReport report = new ProblemReport();
			report.Title = title;
			report.Originator = "Olga Old";
			report.StatusID = (int)Status.New;
			report.Details = details + "see " + title + ".txt";
			report.OrigDate = report.ModDate = DateTime.Now;
			// Start skips the four characters of "see ", so it points at the file name: with
			// details "" and title "first", Details is "see first.txt" and Start is 4.
			report.Attachments.Add(new Attachment { Filename = title + ".txt", Start = details.Length + 4, FieldName = "Details" });
			// A new server object on the given folder is used, so this also works on the old
			// installation and not only on Program.Server.
			new PrtrackerInterface(databaseFolder).SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(report), folder, "Olga Old", (int)Action.Originate);
			// The caller's number must match the number the server gives the report, counting from
			// 1 in filing order.
			string attachments = Path.Combine(databaseFolder, folder, "Attachments", number.ToString());
			Directory.CreateDirectory(attachments);
			File.WriteAllText(Path.Combine(attachments, title + ".txt"), "contents of " + title);
		}

		/// <summary>
		/// An installation of the older version: the text key file, the project's .cfg (its field
		/// block runs to the end of the file), its users' privileges, and a database in the old
		/// design (a Users table, no checksums, links without field names, details with CRLF).
		/// </summary>
		string MakeOldInstallation()
		{
			string old = Path.Combine(m_Folder, "old");
			Directory.CreateDirectory(old);
			Key.SaveKeyFile(Path.Combine(old, "prtracker.key"), string.Join("\n",
				"version=5.10", "registration=REG-5", "company=Old Company", "email_host=mail.old.example",
				"project=Legacy Project;Legacy", "user_properties=Olga Old;OAPIRVFC  AMDS;olga@old.example",
				"user_properties=alice;O.............;alice@old.example", "check_login=yes", "EOF"));
			MakeProject("Legacy", old);
			// The details keep CRLF line breaks, as the old design stored them.
			FileReport(old, "Legacy", 1, "crash", "Line one\r\nLine two\r\n");
			ProjectDb db = new ProjectDb(Path.Combine(old, "Legacy", "Legacy.mdb"));
			db.DoSqlCommand("UPDATE [Problem Reports] SET Version='5.1'");
			db.DoSqlCommand("DROP TABLE Checksums");
			db.DoSqlCommand("CREATE TABLE Users (Username NVARCHAR(25))");
			db.DoSqlCommand("ALTER TABLE Attachments DROP COLUMN FieldName");
			db.DoSqlCommand("ALTER TABLE Hyperlinks DROP COLUMN FieldName");
			// Only the .cfg written below is left to describe the project, since its XML
			// configuration and Xml folder are removed.
			File.Delete(Path.Combine(old, "Legacy", "ProjectConfiguration.xml"));
			Directory.Delete(Path.Combine(old, "Legacy", "Xml"), true);
			File.WriteAllText(Path.Combine(old, "Legacy", "Legacy.cfg"), string.Join("\r\n",
				"database=Legacy.mdb", "database_provider=Microsoft.Jet.OLEDB.4.0", "priority=1 High", "priority=2 Low",
				"tem_new=Found in:", "wf_when_to_assign=2", "field", "name=Version", "label=Version", "type=Text", "position=5A"));
			Key.SaveKeyFile(Path.Combine(old, "Legacy", "UserPrivileges.key"), "user=Olga Old;OAPIRVFC  AM..\nEOF");
			return old;
		}

		// As frmSelectProjectsToImport's Import does for each checked project of the key read.
		[Fact]
		public void AnImportBringsTheOldInstallationsUsersProjectsAndReports()
		{
			string old = MakeOldInstallation();
			// Read5xxKeyFile is non-public, so it is invoked by reflection, and its result is read
			// from the static field m_ImportedKeyData.
			typeof(DatabaseImporter).GetMethod("Read5xxKeyFile", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Path.Combine(old, "prtracker.key") });
			Key imported = (Key)typeof(DatabaseImporter).GetField("m_ImportedKeyData", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			ProjectItem legacy = Assert.Single(imported.ProjectList);
			DatabaseImporter.Incorporate5xxKeyData();
			// The project's folder must exist in the database folder before Import5xxProject runs.
			Directory.CreateDirectory(Path.Combine(m_DatabaseFolder, legacy.Folder));
			DatabaseImporter.Import5xxProject(legacy.Name, legacy.Folder);

			User olga = Program.Key.GetUser("Olga Old");
			Assert.Equal("olga@old.example", olga.EmailAddress);
			Assert.True(olga.Privileges.SetupPrivilege);
			// alice was already in the key, and her address is expected to stay empty instead of
			// taking the old key's.
			Assert.Equal("", Program.Key.GetUser("alice").EmailAddress ?? "");
			Assert.Equal("REG-5", Program.Key.RegistrationNumber);
			Assert.Equal("Old Company", Program.Key.CompanyName);
			Assert.Equal("mail.old.example", Program.Key.EmailNofificationSettings.EmailHost);
			Assert.Equal(UserSecurityMode.Restricted, Program.Key.UserSecurityMode);
			Assert.Contains(Program.Key.ProjectList, p => p.Name == "Legacy Project" && p.Folder == "Legacy");

			ProjectConfiguration configuration = Helper<ProjectConfiguration>.LoadFromXmlFile(Path.Combine(m_DatabaseFolder, "Legacy", "ProjectConfiguration.xml"));
			// The .cfg lines "priority=1 High" and "priority=2 Low" are expected to become the
			// choices High and Low.
			Assert.Equal(new[] { "High", "Low" }, configuration.ProblemReportConfiguration.PrioritySettings.Choices);
			Assert.Equal(AssignmentOption.Overt, configuration.WhenToAssign);
			Assert.Equal("Version", Assert.Single(configuration.ProblemReportConfiguration.Fields).Name);
			ProjectUser projectUser = Assert.Single(configuration.Users);
			Assert.Equal(olga.UserID, projectUser.UserID);
			// Olga has setup privilege in the global key, but her project user, taken from
			// UserPrivileges.key, does not.
			Assert.False(projectUser.Privileges.SetupPrivilege);

			ProblemReport report = Program.GetProblemReport(1, "Legacy");
			Assert.Equal("crash", report.Title);
			Assert.Equal("5.1", report.GetFieldValue("Version"));
			Attachment attachment = Assert.Single(report.Attachments);
			Assert.Equal("Details", attachment.FieldName);
			// The expected offset counts each line break as one character: the stored Start was 20
			// + 4 = 24, and "Line one\nLine two\nsee " puts "crash.txt" at 22.
			Assert.Equal(report.Details.Replace("\r", "").IndexOf("crash.txt"), attachment.Start);
			Assert.Equal("contents of crash", File.ReadAllText(Path.Combine(m_DatabaseFolder, "Legacy", "Attachments", "1", "crash.txt")));
			// The Xml folder removed from the old installation is expected to be written again for
			// report 1.
			Assert.True(File.Exists(Path.Combine(m_DatabaseFolder, "Legacy", "Xml", "1.xml")));
		}

		[Fact]
		public void CopiedReportsLandInTheOtherProjectWithTheTextNewNumbersAttachmentsAndHistory()
		{
			ProjectConfiguration source = MakeProject("Source", m_DatabaseFolder);
			MakeProject("Other", m_DatabaseFolder);
			// Other gets a report of its own first, so copies there start at number 2.
			FileReport(m_DatabaseFolder, "Other", 1, "other", "");
			FileReport(m_DatabaseFolder, "Source", 1, "first", "");
			FileReport(m_DatabaseFolder, "Source", 2, "second", "");
			ProblemReport first = Program.GetProblemReport(1, "Source");
			// An appended transaction by bob gives report 1 a history of two, which the copy must
			// carry.
			Program.Server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(first), "Source", "bob", (int)Action.Append);
			foreach (string folder in new[] { "Source", "Other" })
			{
				ProjectItem project = new ProjectItem();
				project.Name = project.Folder = folder;
				Program.Key.ProjectList.Add(project);
			}
			Helper<ReportConfiguration>.SaveToXmlFile(new ReportConfiguration(), Path.Combine(m_DatabaseFolder, "reports.cfg"));
			Program.QuerySettings = new QuerySettings();
			Program.ViewSettings = new ViewSettings();
			// frmCopyProblems is opened while this list of Source is the active one.
			Program.ActiveProblemListForm = new ProblemListForm(source);
			Program.ActiveProblemListForm.Show();
			Program.ActiveProblemListForm.DoViewQuery();

			// With no other project to pick, OK has no destination: nothing is copied.
			ProjectItem otherProject = Program.Key.ProjectList.Single(p => p.Folder == "Other");
			Program.Key.ProjectList.Remove(otherProject);
			using (frmCopyProblems none = new frmCopyProblems())
			{
				none.Show();
				((Button)none.Controls.Find("buttonOK", true).Single()).PerformClick();
			}
			Program.Key.ProjectList.Add(otherProject);
			// The cancelled copy left Other at its single report.
			Assert.Equal(1, Program.Server.GetLastPrNumber("Other"));

			frmCopyProblems form = new frmCopyProblems();
			form.Show();
			form.Controls.Find("txtCopyTemplate", true).Single().Text = "$U copied PR $N of $P";
			UltraGrid grid = (UltraGrid)form.Controls.Find("gridProjectList", true).Single();
			grid.ActiveRow = grid.Rows[0];
			// Only Other is offered; Source, the current project, is not listed.
			Assert.Equal(1, grid.Rows.Count);
			((Button)form.Controls.Find("buttonOK", true).Single()).PerformClick();
			// No other row can be picked or double-clicked while the batches are sent.
			Assert.False(grid.Enabled);

			// The two copies took numbers 2 and 3.
			Assert.Equal(3, Program.Server.GetLastPrNumber("Other"));
			Assert.Single(Program.GetProblemReport(1, "Other").Transactions);
			for (int number = 1; number <= 2; number++)
			{
				ProblemReport original = Program.GetProblemReport(number, "Source");
				ProblemReport copy = Program.GetProblemReport(number + 1, "Other");
				// "alice copied PR 1 of Source" plus two newlines is 29 characters.
				string pretext = "alice copied PR " + number + " of Source\n\n";
				Assert.Equal(pretext + original.Details, copy.Details);
				Assert.Equal(original.Title, copy.Title);
				Attachment attachment = Assert.Single(copy.Attachments);
				// The link moves by the pretext's length: an original Start of 4 becomes 33 for
				// the first copy.
				Assert.Equal(original.Attachments[0].Start + pretext.Length, attachment.Start);
				Assert.Equal("contents of " + original.Title, File.ReadAllText(Path.Combine(m_DatabaseFolder, "Other", "Attachments", (number + 1).ToString(), attachment.Filename)));
				Assert.Equal(original.Transactions.Select(t => t.Action), copy.Transactions.Select(t => t.Action));
				// Each copied transaction carries the copy's new number, not the original's.
				Assert.All(copy.Transactions, t => Assert.Equal(number + 1, t.PrNumber));
			}
		}
	}
}
