/*
 * Each test builds a new database folder under the system temp path and stores its settings in
 * Program's statics. The folder holds the TEMP layouts and reports.cfg, a project "Example" with
 * four problem reports, and the query "Priority one", whose view sorts newest first. A test opens
 * the project's problem list, picks a report from its Reports menu, then changes the viewer's
 * choices and reloads. It checks the texts of the rendered page items. Dispose disposes every open
 * form and deletes the folder, so the next test starts from a new constructor run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The client's tests share Program's static settings: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fenrerix
{
	/// <summary>
	/// Reports in the client, through its own code and without dialogs: a database folder as the
	/// client's setup leaves it (layouts, reports.cfg) with the project "Example", whose reports are
	/// Alpha (priority 1), Beta (priority 2), Gamma (priority 1, April), each originated by tester and
	/// then modified (and Alpha appended) by ann or bob in March.
	/// </summary>
	public class ReportViewerTests : IDisposable
	{
		/// <summary>
		/// TEMP sits beside the test assembly; the constructor copies the *.rpx layouts and
		/// Reports.cfg from it.
		/// </summary>
		static readonly string Temp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP");
		/// <summary>
		/// A new GUID for each test instance gives each test its own folder; the "N" format leaves
		/// out the hyphens.
		/// </summary>
		readonly string m_DatabaseFolder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
		readonly ProjectConfiguration m_Configuration = new ProjectConfiguration();

		public ReportViewerTests()
		{
			// Program's statics are set first because the server and the forms read them; the
			// server works on the same folder that the files are copied into.
			Program.Text = new PrtrackerStrings();
			Program.DatabaseFolder = m_DatabaseFolder;
			Program.Server = new PrtrackerInterface(m_DatabaseFolder);
			Program.OperationMode = OperationMode.Online;
			Directory.CreateDirectory(Path.Combine(m_DatabaseFolder, "Example"));
			foreach (string layout in Directory.GetFiles(Temp, "*.rpx"))
				File.Copy(layout, Path.Combine(m_DatabaseFolder, Path.GetFileName(layout)));
			// The file is stored as reports.cfg, and the third test reads it back under that name
			// after saving.
			File.Copy(Path.Combine(Temp, "Reports.cfg"), Path.Combine(m_DatabaseFolder, "reports.cfg"));

			Program.Key = new Key();
			ProjectItem project = new ProjectItem();
			project.Name = project.Folder = "Example";
			Program.Key.ProjectList.Add(project);
			// Each user gets empty privileges, and Program.User is left as the last one added,
			// tester.
			foreach (string name in new[] { "ann", "bob", "tester" })
			{
				User user = new User();
				user.Username = name;
				user.Privileges = new UserPrivileges();
				Program.Key.UserList.Add(user);
				Program.User = user;
			}
			m_Configuration.Name = m_Configuration.Folder = "Example";
			Helper<ProjectConfiguration>.SaveToXmlFile(m_Configuration, Path.Combine(m_DatabaseFolder, "Example", "ProjectConfiguration.xml"));
			Program.Server.CreateDB("Example");
			// Worked dates: tester originates Alpha on 2 March, ann modifies it on 3 March and
			// appends to it on 4 March.
			AddProblemReport(1, "Alpha crash", 1, new DateTime(2026, 3, 2), "ann", Action.Modify, "ann", Action.Append);
			AddProblemReport(2, "Beta typo", 2, new DateTime(2026, 3, 10), "ann", Action.Modify);
			AddProblemReport(3, "Gamma slow", 1, new DateTime(2026, 4, 20), "ann", Action.Modify);
			// Delta has priority 1 and is modified by bob in March, so the user filter in the
			// first test is the only thing that drops it.
			AddProblemReport(4, "Delta hang", 1, new DateTime(2026, 3, 12), "bob", Action.Modify);

			// The query "Priority one", in a view sorted by number, down.
			Program.QuerySettings = new QuerySettings();
			Query query = new Query();
			query.Name = "Priority one";
			// The rule is labelled "B", and the condition names that label; the first test expects
			// it to give "WHERE ([Priority]=1)".
			query.Rules.Add(new QueryRule("Priority", "equals", "1", "B"));
			query.Condition = "B";
			query.View = "Newest first";
			Program.QuerySettings.QueryList.Add(query);
			Program.ViewSettings = new ViewSettings();
			// The default view is renamed to the query's View name so the query refers to it; the
			// descending sort gives "[Problem Reports].[Number] DESC".
			View view = ViewSettings.MakeDefaultView();
			view.Name = query.View;
			view.SortDirection = SortDirection.Descending;
			Program.ViewSettings.ViewList.Add(view);
		}

		// Originated by tester on the date, then each (user, action) pair a day later than the last.
		void AddProblemReport(int number, string title, int priority, DateTime date, params object[] changes)
		{
			ProblemReport problemReport = new ProblemReport();
			problemReport.Number = number;
			problemReport.Title = title;
			problemReport.StatusID = (int)Status.New;
			problemReport.Priority = priority;
			problemReport.Originator = "tester";
			problemReport.OrigDate = date;
			Save(problemReport, "tester", Action.Originate, date);
			// changes holds (user, action) pairs, so i steps by 2 and i / 2 is the pair's index:
			// the pairs at i = 0 and i = 2 are dated one and two days after the origination.
			for (int i = 0; i < changes.Length; i += 2)
				Save(problemReport, (string)changes[i], (Action)changes[i + 1], date.AddDays(1 + i / 2));
		}

		static void Save(ProblemReport problemReport, string user, Action action, DateTime date)
		{
			// Each save stamps ModDate with its own date. The returned transaction is added to
			// Transactions, so the next save serializes the history so far.
			problemReport.ModDate = date;
			string transaction = Program.Server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(problemReport), "Example", user, (int)action);
			problemReport.Transactions.Add(Helper<Transaction>.DeserializeXmlString(transaction));
		}

		public void Dispose()
		{
			// The forms are copied to an array first, because disposing a form removes it from
			// OpenForms while the loop would still be enumerating it.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
			Directory.Delete(m_DatabaseFolder, true);
		}

		static List<string> Texts(ReportViewerForm viewer)
		{
			// Item texts come page by page, in page order, so tests can check neighbouring values
			// with GetRange.
			return viewer.arvMain.Document.Pages.SelectMany(page => page.Items).Select(item => item.Text).ToList();
		}

		// The Reports menu's entries, as the menu shows them when it opens.
		static List<ToolStripMenuItem> ReportsMenu(ProblemListForm list)
		{
			ToolStripMenuItem reports = list.Controls.OfType<ToolStrip>().SelectMany(strip => strip.Items.OfType<ToolStripMenuItem>())
				.Single(item => item.Text == Program.Text.Reports);
			// Opening and then closing the drop-down runs whatever the menu does on opening,
			// before its entries are read.
			reports.ShowDropDown();
			reports.HideDropDown();
			return reports.DropDownItems.OfType<ToolStripMenuItem>().ToList();
		}

		// Opens the report from the Reports menu of the project's problem list.
		static ReportViewerForm OpenFromMenu(ProblemListForm list, string reportName)
		{
			ReportsMenu(list).Single(item => item.Text == reportName).PerformClick();
			// Single requires exactly one viewer; earlier tests' forms were disposed in Dispose.
			return Application.OpenForms.OfType<ReportViewerForm>().Single();
		}

		[Fact]
		public void TheViewerBuildsTheTransactionLogForTheChosenQueryUserTransactionAndDates()
		{
			ProblemListForm list = new ProblemListForm(Project.GetProjectConfiguration("Example"));
			list.Show();
			ReportViewerForm viewer = OpenFromMenu(list, "Transaction Log");
			// The first run, with no query, user, transaction or dates chosen, shows no "Alpha
			// crash" row.
			Assert.DoesNotContain("Alpha crash", Texts(viewer));

			viewer.cbQuery.SelectedItem = "Priority one";
			viewer.cbUsers.SelectedItem = "ann";
			viewer.cbTransaction.SelectedItem = Program.Text.Modify;
			// The date boxes are found by name among all child controls. The dates are written
			// with the current culture's short date format.
			viewer.Controls.Find("textBoxStartDate", true)[0].Text = new DateTime(2026, 3, 1).ToShortDateString();
			viewer.Controls.Find("textBoxEndDate", true)[0].Text = new DateTime(2026, 3, 31).ToShortDateString();
			// LoadReport runs the report again with the choices set above; CurrentReportSettings
			// reflects them afterwards.
			viewer.LoadReport();

			ReportSettings settings = viewer.CurrentReportSettings;
			Assert.Equal((int)Action.Modify, settings.TransactionID);
			Assert.Equal("ann", settings.ModifierName);
			Assert.Equal("WHERE ([Priority]=1)", settings.WhereClause);
			Assert.Equal("[Problem Reports].[Number] DESC", settings.OrderBy);
			List<string> texts = Texts(viewer);
			Assert.Contains("Example (Priority one)", texts);
			// Alpha's modification by ann, not its append; Beta is priority 2, Gamma after March,
			// Delta modified by bob.
			int alpha = texts.IndexOf("Alpha crash");
			// Each row reads title, transaction ID as a number, modifier, so Alpha's row is "Alpha
			// crash", the Modify value, "ann".
			Assert.Equal(new[] { "Alpha crash", ((int)Action.Modify).ToString(), "ann" }, texts.GetRange(alpha, 3));
			// Alpha appears once: the transaction filter drops ann's Append on 4 March, and the
			// user filter drops tester's Originate.
			Assert.Equal(1, texts.Count(text => text == "Alpha crash"));
			Assert.DoesNotContain("Beta typo", texts);
			Assert.DoesNotContain("Gamma slow", texts);
			Assert.DoesNotContain("Delta hang", texts);

			// The settings handed to a preview are the ones it runs.
			ReportSettings shown = Helper<ReportSettings>.Clone(settings);
			// "Shown" differs from the query chosen in the viewer, so finding "Example (Shown)"
			// shows the preview used the settings it was given.
			shown.QueryName = "Shown";
			// An empty report replaces the loaded one before the preview runs.
			viewer.Report = new DataDynamics.ActiveReports.ActiveReport3();
			viewer.PreviewReport(shown);
			Assert.Contains("Example (Shown)", Texts(viewer));
		}

		[Fact]
		public void AReportRunsForAQueryWithAStatusRule()
		{
			Query open = new Query();
			open.Name = "Open";
			open.Rules.Add(new QueryRule("Status Abbreviation", "[like]", "[NA]", "A"));
			open.Condition = "A";
			Program.QuerySettings.QueryList.Add(open);
			ProblemListForm list = new ProblemListForm(Project.GetProjectConfiguration("Example"));
			list.Show();
			ReportViewerForm viewer = OpenFromMenu(list, "Status Summary");
			viewer.cbQuery.SelectedItem = "Open";
			viewer.LoadReport();
			List<string> texts = Texts(viewer);
			// All four reports were created with Status.New and never changed, so the New row
			// counts 4.
			Assert.Equal(new[] { "New", "4" }, texts.GetRange(texts.IndexOf("New"), 2));
		}

		[Fact]
		public void AnAddedReportIsSavedListedAndRunsForTheQueryAndARemovedOneLeavesTheMenu()
		{
			string layout = Path.Combine(m_DatabaseFolder, "titles.xml");
			// The layout binds a Detail box to Title and puts the SELECT and FROM strings into
			// hidden footer boxes; WhereClause and OrderByString are left empty.
			File.WriteAllText(layout, "<Report><Section Name=\"Detail\"><TextBox Name=\"Title\" DataField=\"Title\" /></Section><Section Name=\"PageFooter\">"
				+ "<TextBox Visible=\"False\" Name=\"SelectString\" Text=\"SELECT [Problem Reports].Number, [Problem Reports].Title\" /><TextBox Visible=\"False\" Name=\"FromTablesString\" Text=\"FROM [Problem Reports]\" />"
				+ "<TextBox Visible=\"False\" Name=\"WhereClause\" /><TextBox Visible=\"False\" Name=\"OrderByString\" /></Section></Report>");
			ProblemListForm list = new ProblemListForm(Project.GetProjectConfiguration("Example"));
			list.Show();
			Assert.Contains("Status Summary", ReportsMenu(list).Select(item => item.Text));

			// Manage Reports: add "Titles" (moved up one), remove "Status Summary", close.
			frmManageReports manageReports = new frmManageReports();
			// Manage Reports edits a clone, so Program.ReportConfiguationList stays unchanged
			// until it is reassigned after Close.
			manageReports.ReportConfiguration = Helper<ReportConfiguration>.Clone(Program.ReportConfiguationList);
			frmAddReport addReport = new frmAddReport();
			addReport.ReportConfiguration = manageReports.ReportConfiguration;
			addReport.Show();
			// The text boxes are taken in Controls order: the first holds the report name, the
			// second the layout path.
			TextBox[] entries = addReport.Controls.OfType<TextBox>().ToArray();
			entries[0].Text = "Titles";
			entries[1].Text = layout;
			addReport.Controls.OfType<Button>().Single(button => button.Text == Program.Text.OK).PerformClick();
			Assert.Equal(DialogResult.OK, addReport.DialogResult);
			manageReports.ReportConfiguration = addReport.ReportConfiguration;
			manageReports.Show();
			ListBox reports = (ListBox)manageReports.Controls.Find("lstReports", true)[0];
			// Titles was added after the last report, so moving it up once puts it just before
			// "Work Remaining by User and Priority And Task".
			reports.SelectedItem = "Titles";
			((Button)manageReports.Controls.Find("buttonMoveReportUp", true)[0]).PerformClick();
			reports.SelectedItem = "Status Summary";
			((Button)manageReports.Controls.Find("buttonDeleteReport", true)[0]).PerformClick();
			((Button)manageReports.Controls.Find("buttonClose", true)[0]).PerformClick();
			Assert.Equal(DialogResult.OK, manageReports.DialogResult);
			// What the Manage Reports command does on OK.
			Program.ReportConfiguationList = manageReports.ReportConfiguration;
			Helper<ReportConfiguration>.SaveToXmlFile(Program.ReportConfiguationList, Program.DatabaseFolder + "\\reports.cfg");
			// The menu is rebuilt from the new list, so the removed report no longer appears when
			// the menu is checked again.
			list.InitializeReportsMenu();

			List<string> saved = Helper<ReportConfiguration>.LoadFromXmlFile(Path.Combine(m_DatabaseFolder, "reports.cfg")).ReportList.Select(report => report.ReportName).ToList();
			Assert.Equal(new[] { "Titles", "Work Remaining by User and Priority And Task" }, saved.Skip(saved.Count - 2));
			Assert.DoesNotContain("Status Summary", saved);
			Assert.DoesNotContain("Status Summary", ReportsMenu(list).Select(item => item.Text));

			// The new report from the menu, then for the query "Priority one": its reports, newest first.
			ReportViewerForm viewer = OpenFromMenu(list, "Titles");
			// With no query chosen, all four reports are listed by number; with "Priority one",
			// only priority 1 is listed, in descending order: 4, 3, 1.
			Assert.Equal(new[] { "Alpha crash", "Beta typo", "Gamma slow", "Delta hang" }, Texts(viewer));
			viewer.cbQuery.SelectedItem = "Priority one";
			viewer.LoadReport();
			Assert.Equal(new[] { "Delta hang", "Gamma slow", "Alpha crash" }, Texts(viewer));
		}
	}
}
