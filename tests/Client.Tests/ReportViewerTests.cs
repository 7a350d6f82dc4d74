using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataDynamics.ActiveReports.Document;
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
		static readonly string Temp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP");
		readonly string m_DatabaseFolder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
		readonly ProjectConfiguration m_Configuration = new ProjectConfiguration();

		public ReportViewerTests()
		{
			Program.Text = new PrtrackerStrings();
			Program.DatabaseFolder = m_DatabaseFolder;
			Program.Server = new PrtrackerInterface(m_DatabaseFolder);
			Program.OperationMode = OperationMode.Online;
			Directory.CreateDirectory(Path.Combine(m_DatabaseFolder, "Example"));
			foreach (string layout in Directory.GetFiles(Temp, "*.rpx"))
				File.Copy(layout, Path.Combine(m_DatabaseFolder, Path.GetFileName(layout)));
			File.Copy(Path.Combine(Temp, "Reports.cfg"), Path.Combine(m_DatabaseFolder, "reports.cfg"));

			Program.Key = new Key();
			ProjectItem project = new ProjectItem();
			project.Name = project.Folder = "Example";
			Program.Key.ProjectList.Add(project);
			foreach (string name in new[] { "ann", "bob", "tester" })
			{
				User user = new User();
				user.Username = name;
				Program.Key.UserList.Add(user);
			}
			m_Configuration.Name = m_Configuration.Folder = "Example";
			Helper<ProjectConfiguration>.SaveToXmlFile(m_Configuration, Path.Combine(m_DatabaseFolder, "Example", "ProjectConfiguration.xml"));
			Program.Server.CreateDB("Example");
			AddProblemReport(1, "Alpha crash", 1, new DateTime(2026, 3, 2), "ann", Action.Modify, "ann", Action.Append);
			AddProblemReport(2, "Beta typo", 2, new DateTime(2026, 3, 10), "ann", Action.Modify);
			AddProblemReport(3, "Gamma slow", 1, new DateTime(2026, 4, 20), "ann", Action.Modify);
			AddProblemReport(4, "Delta hang", 1, new DateTime(2026, 3, 12), "bob", Action.Modify);

			// The query "Priority one", in a view sorted by number, down.
			Program.QuerySettings = new QuerySettings();
			Query query = new Query();
			query.Name = "Priority one";
			query.Rules.Add(new QueryRule("Priority", "equals", "1", "B"));
			query.Condition = "B";
			query.View = "Newest first";
			Program.QuerySettings.QueryList.Add(query);
			Program.ViewSettings = new ViewSettings();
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
			for (int i = 0; i < changes.Length; i += 2)
				Save(problemReport, (string)changes[i], (Action)changes[i + 1], date.AddDays(1 + i / 2));
		}

		static void Save(ProblemReport problemReport, string user, Action action, DateTime date)
		{
			problemReport.ModDate = date;
			string transaction = Program.Server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(problemReport), "Example", user, (int)action);
			problemReport.Transactions.Add(Helper<Transaction>.DeserializeXmlString(transaction));
		}

		public void Dispose()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
			Directory.Delete(m_DatabaseFolder, true);
		}

		static List<string> Texts(ReportViewerForm viewer)
		{
			return viewer.arvMain.Document.Pages.SelectMany(page => page.Items).Select(item => item.Text).ToList();
		}

		// The viewer as the Reports menu opens it: settings of the listed report, all problems, users
		// and transactions, the last week.
		ReportViewerForm OpenViewer(string reportName)
		{
			ReportSettings settings = Helper<ReportConfiguration>.LoadFromXmlFile(Path.Combine(m_DatabaseFolder, "reports.cfg")).GetReportSettingsFromName(reportName);
			settings.ReportFilename = m_DatabaseFolder + "\\" + settings.ReportFilename;
			settings.ProjectName = "Example";
			settings.QueryName = Program.Text.ListAllProblems;
			settings.ModifierName = Program.Text.ListAllUsers;
			settings.StartDate = DateTime.Now.AddDays(-7).ToShortDateString();
			settings.EndDate = DateTime.Now.ToShortDateString();
			ReportViewerForm viewer = new ReportViewerForm();
			viewer.CurrentReportSettings = settings;
			viewer.DatabaseFolder = m_DatabaseFolder;
			viewer.FirstShow = true;
			viewer.Show();
			return viewer;
		}

		[Fact]
		public void TheViewerBuildsTheTransactionLogForTheChosenQueryUserTransactionAndDates()
		{
			ReportViewerForm viewer = OpenViewer("Transaction Log");
			Assert.DoesNotContain("Alpha crash", Texts(viewer));

			viewer.cbQuery.SelectedItem = "Priority one";
			viewer.cbUsers.SelectedItem = "ann";
			viewer.cbTransaction.SelectedItem = Program.Text.Modify;
			viewer.Controls.Find("textBoxStartDate", true)[0].Text = new DateTime(2026, 3, 1).ToShortDateString();
			viewer.Controls.Find("textBoxEndDate", true)[0].Text = new DateTime(2026, 3, 31).ToShortDateString();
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
			Assert.Equal(new[] { "Alpha crash", ((int)Action.Modify).ToString(), "ann" }, texts.GetRange(alpha, 3));
			Assert.Equal(1, texts.Count(text => text == "Alpha crash"));
			Assert.DoesNotContain("Beta typo", texts);
			Assert.DoesNotContain("Gamma slow", texts);
			Assert.DoesNotContain("Delta hang", texts);
		}
	}
}
