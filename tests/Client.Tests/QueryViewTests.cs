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
	/// Queries and views: the SQL of their rules, their settings files, and the list they bring on a
	/// project database ("Demo", whose form has a user field of each type the designer offers).
	/// </summary>
	public class QueryViewTests : IDisposable
	{
		readonly string m_DatabaseFolder = Path.Combine(Path.GetTempPath(), "queries-" + Guid.NewGuid().ToString("N"));
		readonly ProjectConfiguration m_Project = new ProjectConfiguration();

		public QueryViewTests()
		{
			if (Program.Text == null)
				Program.Text = new PrtrackerStrings();
			Program.User = new User();
			Program.User.Username = "o'neil";
			m_Project.Name = m_Project.Folder = "Demo";
			List<Field> fields = m_Project.ProblemReportConfiguration.Fields;
			fields.Add(new Field("Product", "Product", FieldType.Text));
			fields.Add(new Field("Platform", "Platform", FieldType.TextChoice));
			fields.Add(new Field("Module", "Module", FieldType.Subchoice));
			fields.Add(new Field("Notes", "Notes", FieldType.Memo));
			fields.Add(new Field("Version", "Version", FieldType.SectionedNumber));
			fields.Add(new Field("Regression", "Regression", FieldType.CheckBox));
			fields.Add(new Field("Cost", "Cost", FieldType.Number));
			fields.Add(new Field("Severity", "Severity", FieldType.NumberedChoice));
			fields.Add(new Field("Due", "Due", FieldType.Date));
			foreach (Field field in fields) field.Length = 20;
		}

		public void Dispose()
		{
			if (Directory.Exists(m_DatabaseFolder)) Directory.Delete(m_DatabaseFolder, true);
		}

		string Where(string condition, params QueryRule[] rules)
		{
			Query query = new Query();
			query.Rules.AddRange(rules);
			query.Condition = condition;
			return query.SqlWhereClause(m_Project);
		}

		/// <summary>
		/// The project database with three reports: "disk full" (New, priority 1), "cpu fan" (Assigned,
		/// priority 3, due 2026-05-01) and "fan noise" (Closed, priority 2).
		/// </summary>
		ProjectDb MakeProjectDatabase()
		{
			Directory.CreateDirectory(Path.Combine(m_DatabaseFolder, "Demo"));
			Helper<ProjectConfiguration>.SaveToXmlFile(m_Project, Path.Combine(m_DatabaseFolder, "Demo", "ProjectConfiguration.xml"));
			PrtrackerInterface server = new PrtrackerInterface(m_DatabaseFolder);
			server.CreateDB("Demo");
			foreach (string title in new[] { "disk full", "cpu fan", "fan noise" })
			{
				ProblemReport report = new ProblemReport();
				report.Title = title;
				report.Details = "";
				report.Originator = report.AssignedTo = "alice";
				report.StatusID = (int)(title == "disk full" ? Status.New : title == "cpu fan" ? Status.Assigned : Status.Closed);
				report.Priority = title == "disk full" ? 1 : title == "cpu fan" ? 3 : 2;
				report.OrigDate = report.ModDate = new DateTime(2026, 3, 4);
				report.Fields.Add(new FieldSetting("Product", "Tracker " + title, FieldType.Text));
				if (title == "cpu fan") report.Fields.Add(new FieldSetting("Due", new DateTime(2026, 5, 1), FieldType.Date));
				server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(report), "Demo", "alice", (int)Action.Originate);
			}
			return new ProjectDb(Path.Combine(m_DatabaseFolder, "Demo", "Demo.mdb"));
		}

		// Each field type with the relations the rule control offers for it. A standard field
		// (Priority, Assigned To, Number, the hours) takes its type from the standard fields; an
		// empty date or number is no value; a checkbox compares with the text the control shows.
		[Theory]
		[InlineData("Product", "equals", "O'Brien", "([Product]='O''Brien')")]
		[InlineData("Platform", "not equal", "Linux", "([Platform]<>'Linux')")]
		[InlineData("Module", "doesn't contain", "[!a]x", "(not ([Module] LIKE '%[^a]x%'))")]
		[InlineData("Notes", "begins with", "a*b", "([Notes] LIKE 'a*b%')")]
		[InlineData("Version", "greater or equal", "6.1", "([Version]>='0000600001')")]
		[InlineData("Regression", "equals", "Checked", "([Regression]=True)")]
		[InlineData("Regression", "equals", "Not Checked", "([Regression]=False)")]
		[InlineData("Cost", "less than", "12,5", "([Cost]<12.5)")]
		[InlineData("Severity", "greater than", "2", "([Severity]>2)")]
		[InlineData("Priority", "less or equal", "3", "([Priority]<=3)")]
		[InlineData("Number", "equals", "12", "([Number]=12)")]
		[InlineData("EstInvHours", "equals", "", "([EstInvHours] is null)")]
		[InlineData("Assigned To", "equals", "[$CurrentUser]", "([Assigned To]='o''neil')")]
		[InlineData("Due", "equals", "2026-05-01", "([Due]>=#2026-05-01# and [Due]<#2026-05-02#)")]
		[InlineData("Due", "not equal", "2026-05-01", "([Due]<#2026-05-01# or [Due]>=#2026-05-02# or [Due] is null)")]
		[InlineData("Due", "greater than", "2026-05-01", "([Due]>=#2026-05-02#)")]
		[InlineData("Due", "less or equal", "2026-05-01", "([Due]<#2026-05-02#)")]
		[InlineData("Due", "is null", "", "([Due] is null)")]
		[InlineData("Due", "not equal", "", "([Due] is not null)")]
		[InlineData("Caption", "equals", "x", "([Caption]='x')")]
		public void EachFieldTypeAndRelationGivesItsSql(string fieldName, string relation, string value, string sql)
		{
			m_Project.ProblemReportConfiguration.Fields.Add(new Field("Caption", "Caption", FieldType.Label));
			Assert.Equal("WHERE " + sql, Where("B", new QueryRule(fieldName, relation, value, "B")));
		}

		// Letters are put in through markers, so the "C" inside rule B's value stays as it is.
		[Fact]
		public void AConditionWithAndOrNotJoinsTheRulesSql()
		{
			Assert.Equal("WHERE (([Problem Reports].StatusID = 1) OR ([Problem Reports].StatusID = 2)) and (([Title] LIKE '%CPU%') or not ([Due] is null))",
				Where("A and (B or not C)",
					new QueryRule("Status Abbreviation", "[like]", "[NA]", "A"),
					new QueryRule("Title", "contains", "CPU", "B"),
					new QueryRule("Due", "is null", "", "C")));
		}

		// The query dialog refuses a condition that ends in "not" or holds an empty pair of
		// parentheses.
		[Fact]
		public void TheQueryDialogRefusesAConditionEndingInNotOrWithEmptyParentheses()
		{
			ProblemListForm form = MakeProblemList();
			Program.ActiveProblemListForm = form;
			try
			{
				using (frmMakeQuery dialog = new frmMakeQuery())
				{
					MethodInfo tokens = typeof(frmMakeQuery).GetMethod("GetConditionTokens", BindingFlags.NonPublic | BindingFlags.Instance);
					MethodInfo inOrder = typeof(frmMakeQuery).GetMethod("VerifyTokensAreInValidOrder", BindingFlags.NonPublic | BindingFlags.Instance);
					TextBox condition = (TextBox)dialog.Controls.Find("txtCondition", true).Single();
					foreach (string text in new[] { "A and not", "A or ()", "not (A or B)" })
					{
						condition.Text = text;
						Assert.Equal(text == "not (A or B)", (bool)inOrder.Invoke(dialog, new[] { tokens.Invoke(dialog, null) }));
					}
				}
			}
			finally
			{
				Close(form);
			}
		}

		// Every field the rule control offers, with every relation it offers for that field's type
		// ("is null" without a value), gives a WHERE clause that the project database runs.
		[Fact]
		public void EveryRuleTheRuleControlOffersRunsOnTheProjectDatabase()
		{
			ProjectDb projectDb = MakeProjectDatabase();
			using (QueryRuleControl control = new QueryRuleControl())
			{
				control.InitializeFieldChoices(m_Project.ProblemReportConfiguration);
				ComboBox relations = (ComboBox)control.Controls["cmbFieldRelation"];
				List<string> rules = new List<string>();
				foreach (Field field in ((ComboBox)control.Controls["cmbFieldLabel"]).Items)
				{
					control.InitializeRelationChoices(field);
					foreach (string relation in relations.Items)
					{
						string value = relation == "is null" ? "" : field.Type == FieldType.Date ? "2026-05-01" : field.Type == FieldType.SectionedNumber ? "1.2"
							: field.Type == FieldType.CheckBox ? "Checked" : field.Type == FieldType.userList ? "[$CurrentUser]" : "2";
						rules.Add(Where("B", new QueryRule(field.Name, relation, value, "B")).Substring("WHERE ".Length));
					}
				}
				Assert.True(rules.Count > 100, rules.Count.ToString());
				projectDb.DoQuery("SELECT [Number] FROM [Problem Reports] WHERE " + string.Join(" or ", rules));
			}
		}

		[Fact]
		public void QueriesAndViewsSurviveSaveAndLoadWithTheirStartupOnes()
		{
			Directory.CreateDirectory(m_DatabaseFolder);
			QuerySettings querySettings = new QuerySettings();
			Query mine = new Query();
			mine.Name = "Mine";
			mine.Condition = "B";
			mine.Rules.Add(new QueryRule("Assigned To", "equals", "[$CurrentUser]", "B"));
			Query open = new Query();
			open.Name = "Open";
			open.View = "Wide";
			open.Condition = "A and not B";
			open.Rules.Add(new QueryRule("Status Abbreviation", "[like]", "[NAI]", "A"));
			open.Rules.Add(new QueryRule("Due", "is null", "", "B"));
			querySettings.QueryList.Add(mine);
			querySettings.QueryList.Add(open);
			querySettings.StartupQueryName = "Open";
			ViewSettings viewSettings = new ViewSettings();
			viewSettings.ViewList.Add(ViewSettings.MakeDefaultView());
			viewSettings.ViewList[0].Name = "Narrow";
			View wide = new View();
			wide.Name = "Wide";
			wide.ViewFields.Add(new ViewField("Title", 300));
			wide.ViewFields.Add(new ViewField("Due", 80));
			wide.SortField = "Due";
			wide.SortDirection = SortDirection.Descending;
			viewSettings.ViewList.Add(wide);
			viewSettings.StartupViewName = "Wide";
			Helper<QuerySettings>.SaveToXmlFile(querySettings, m_DatabaseFolder + "/QuerySettings.xml");
			Helper<ViewSettings>.SaveToXmlFile(viewSettings, m_DatabaseFolder + "/ViewSettings.xml");

			querySettings = Helper<QuerySettings>.LoadFromXmlFile(m_DatabaseFolder + "/QuerySettings.xml");
			viewSettings = Helper<ViewSettings>.LoadFromXmlFile(m_DatabaseFolder + "/ViewSettings.xml");
			Assert.Equal("Open Mine", string.Join(" ", querySettings.QueryList.Select(q => q.Name)));
			Query startupQuery = querySettings.StartupQuery(m_Project.ProblemReportConfiguration, viewSettings);
			Assert.Equal("Open", startupQuery.Name);
			Assert.Equal("Wide", startupQuery.View);
			Assert.Equal(Where(open.Condition, open.Rules.ToArray()), startupQuery.SqlWhereClause(m_Project));
			Assert.Equal("Wide", viewSettings.StartupViewName);
			View startupView = viewSettings.StartupView(m_Project.ProblemReportConfiguration);
			Assert.Equal("Title:300 Due:80", string.Join(" ", startupView.ViewFields.Select(f => f.Name + ":" + f.Width)));
			Assert.Equal("Due", startupView.SortField);
			Assert.Equal(SortDirection.Descending, startupView.SortDirection);
		}

		/// <summary>
		/// The list of the project database with the saved query "Not closed" (its view "By priority":
		/// Title, Status, Product, sorted by priority, highest first) in the Queries menu.
		/// </summary>
		ProblemListForm MakeProblemList()
		{
			MakeProjectDatabase();
			Program.DatabaseFolder = m_DatabaseFolder;
			Helper<ReportConfiguration>.SaveToXmlFile(new ReportConfiguration(), Path.Combine(m_DatabaseFolder, "reports.cfg"));
			View view = new View();
			view.Name = "By priority";
			view.ViewFields.Add(new ViewField("Title", 200));
			view.ViewFields.Add(new ViewField("Status", 70));
			view.ViewFields.Add(new ViewField("Product", 90));
			view.SortField = "Priority";
			view.SortDirection = SortDirection.Descending;
			Program.ViewSettings = new ViewSettings();
			Program.ViewSettings.ViewList.Add(view);
			Query query = new Query();
			query.Name = "Not closed";
			query.View = view.Name;
			query.Condition = "A";
			query.Rules.Add(new QueryRule("Status Abbreviation", "[like]", "[NAIRVFP]", "A"));
			Program.QuerySettings = new QuerySettings();
			Program.QuerySettings.QueryList.Add(query);

			return new ProblemListForm(m_Project);
		}

		// Clicks a tool of the list, as its menus and toolbar do. A failure would show the error
		// dialog: it is closed, and the test fails on the list.
		static void Click(ProblemListForm form, ToolBase tool, ListToolItem item)
		{
			using (Timer closeDialogs = new Timer())
			{
				closeDialogs.Interval = 3000;
				closeDialogs.Tick += delegate { foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) open.Close(); };
				closeDialogs.Start();
				form.ultraListToolbars_ToolClick(tool, new ToolClickEventArgs(tool, item));
			}
		}

		static string Titles(ProblemListForm form)
		{
			UltraGrid grid = form.uGridProblemList;
			return string.Join(", ", Enumerable.Range(0, grid.Rows.Count).Select(i => grid.Rows[i].Cells["Title"].Value));
		}

		static void Close(ProblemListForm form)
		{
			Program.FormsList.Remove(form);
			form.Dispose();
		}

		// A saved query picked from the Queries menu brings its view: the list shows the view's
		// columns in its order, and the query's rows in the view's sort order.
		[Fact]
		public void ASavedQueryShowsItsViewsColumnsInTheSortOrder()
		{
			ProblemListForm form = MakeProblemList();
			try
			{
				ListTool queries = new ListTool("UserDefinedQueries");
				Click(form, queries, new ListToolItem("Not closed"));
				UltraGridBand band = form.uGridProblemList.DisplayLayout.Bands[0];
				string columns = string.Join(" ", band.Columns.Cast<UltraGridColumn>().Where(c => !c.Hidden)
					.OrderBy(c => c.Header.VisiblePosition).Select(c => c.Header.Caption));
				Assert.Equal("Title Status Product", columns);
				Assert.Equal("cpu fan, disk full", Titles(form));
			}
			finally
			{
				Close(form);
			}
		}

		// The search box's text is looked for in the title, the details and each memo field: within
		// the rows of the current query, or in all reports.
		[Fact]
		public void SearchWithinResultsKeepsTheQueryAndSearchTextLooksInAllReports()
		{
			ProblemListForm form = MakeProblemList();
			try
			{
				ListTool queries = new ListTool("UserDefinedQueries");
				Click(form, queries, new ListToolItem("Not closed"));
				form.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripComboBox>()).Single().Text = "FAN";
				Click(form, new ButtonTool("SearchWithin"), null);
				Assert.Equal("cpu fan", Titles(form));
				Click(form, new ButtonTool("SearchText"), null);
				Assert.Equal("cpu fan, fan noise", Titles(form));
			}
			finally
			{
				Close(form);
			}
		}
	}
}
