using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Fenrerix
{
	/// <summary>
	/// The problem report form through the client's own code, as a file-server client: the server
	/// object runs in-process on a database folder holding the project "Demo". No dialogs.
	/// </summary>
	public class ProblemReportTests : IDisposable
	{
		readonly string m_DatabaseFolder = Path.Combine(Path.GetTempPath(), "prform-" + Guid.NewGuid().ToString("N"));
		readonly ProjectConfiguration m_Configuration = new ProjectConfiguration();

		public ProblemReportTests()
		{
			Program.Text = new PrtrackerStrings();
			Program.DatabaseFolder = m_DatabaseFolder;
			Program.Server = new PrtrackerInterface(m_DatabaseFolder);
			Program.OperationMode = OperationMode.Online;
			User user = new User();
			user.Username = Program.Settings.User = "alice";
			user.IsActive = true;
			user.Privileges = new UserPrivileges();
			user.Privileges.OriginatePrivilege = user.Privileges.AssignPrivilege = true;
			Program.User = user;
			Program.Key = new Key();
			Program.Key.UserList.Add(user);

			m_Configuration.Name = m_Configuration.Folder = "Demo";
			m_Configuration.TemplateNew = "Found by $U:";
			m_Configuration.ProblemReportConfiguration.PrioritySettings.Choices.AddRange(new string[] { "High", "Low" });
			Field product = new Field("Product", "Product", FieldType.Text);
			product.Length = 20;
			product.DefaultValue = "Tracker";
			m_Configuration.ProblemReportConfiguration.Fields.Add(product);
			m_Configuration.ProblemReportConfiguration.Fields.Add(new Field("Notes", "Notes", FieldType.Memo));
			Directory.CreateDirectory(Path.Combine(m_DatabaseFolder, "Demo"));
			Helper<ProjectConfiguration>.SaveToXmlFile(m_Configuration, Path.Combine(m_DatabaseFolder, "Demo", "ProjectConfiguration.xml"));
			Program.Server.CreateDB("Demo");
		}

		public void Dispose()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
			Program.FormsList.Clear();
			Directory.Delete(m_DatabaseFolder, true);
		}

		/// <summary>
		/// Files reports with these titles and statuses (numbers 1, 2...) and opens the project's
		/// problem list, sorted by title.
		/// </summary>
		ProblemListForm OpenList(params object[] titlesAndStatuses)
		{
			for (int i = 0; i < titlesAndStatuses.Length; i += 2)
			{
				ProblemReport report = new ProblemReport();
				report.Title = (string)titlesAndStatuses[i];
				report.StatusID = (int)titlesAndStatuses[i + 1];
				report.OrigDate = report.ModDate = DateTime.Now;
				Program.Server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(report), "Demo", "alice", (int)Action.Originate);
			}
			Helper<ReportConfiguration>.SaveToXmlFile(new ReportConfiguration(), Path.Combine(m_DatabaseFolder, "reports.cfg"));
			Program.QuerySettings = new QuerySettings();
			Program.ViewSettings = new ViewSettings();
			Program.ViewSettings.DefaultView.SortField = "Title";
			ProblemListForm list = new ProblemListForm(m_Configuration);
			list.Show();
			list.DoViewQuery();
			return list;
		}

		static Control Find(Form form, string name)
		{
			return form.Controls.Find(name, true).Single();
		}

		[Fact]
		public void AnOriginatedReportIsSavedAsNewWithItsFieldsAndTransaction()
		{
			ProblemReportForm form = new ProblemReportForm(m_Configuration);
			form.OriginateProblemReport();
			Assert.Equal("Tracker", Find(form, "Product").Text);
			Assert.StartsWith("Found by alice:", Find(form, "Details").Text);
			Find(form, "Title").Text = "Disk full";
			Find(form, "Notes").Text = "seen twice";
			Assert.True(form.SaveProblemReport());
			form.Close();

			ProblemReport read = Program.GetProblemReport(1, "Demo");
			Assert.Equal("Disk full", read.Title);
			Assert.Equal((int)Status.New, read.StatusID);
			Assert.Equal("alice", read.Originator);
			Assert.Equal("Tracker", read.GetFieldValue("Product"));
			Assert.Equal("seen twice", read.GetFieldValue("Notes"));
			Assert.StartsWith("Found by alice:", read.Details);
			Transaction transaction = Assert.Single(read.Transactions);
			Assert.Equal(1, transaction.PrNumber);
			Assert.Equal((int)Action.Originate, transaction.Action);
		}

		/// <summary>
		/// Hands the control one window message of a key, as the window system would.
		/// </summary>
		static void Key(Control control, int message, Keys key)
		{
			typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(control, new object[] { Message.Create(control.Handle, message, (IntPtr)(int)key, IntPtr.Zero) });
		}

		static void Menu(Form form, string key)
		{
			form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Find(key, false)).Single().PerformClick();
		}

		/// <summary>
		/// Each attachment and hyperlink of the memo stands over its own name, at a place of its own.
		/// </summary>
		static void AssertLinksInPlace(MemoControl memo, int count)
		{
			Assert.Equal(count, memo.Attachments.Select(a => a.Start).Distinct().Count());
			Assert.Equal(count, memo.Hyperlinks.Select(h => h.Start).Distinct().Count());
			foreach (Attachment attachment in memo.Attachments)
				Assert.Equal("log.txt", memo.Text.Substring(attachment.Start, attachment.Length));
			foreach (Hyperlink hyperlink in memo.Hyperlinks)
				Assert.Equal("wiki", memo.Text.Substring(hyperlink.Start, hyperlink.Length));
		}

		/// <summary>
		/// Types into the control as the window system would: a key down, the character, a key up.
		/// </summary>
		static void Type(string text, Control control)
		{
			foreach (char c in text)
			{
				Key(control, 0x100, (Keys)char.ToUpper(c));
				Key(control, 0x102, (Keys)c);
				Key(control, 0x101, (Keys)char.ToUpper(c));
			}
		}

		[Fact]
		public void LinksKeepTheirPlacesWhenTextIsTypedOrPastedBeforeThem()
		{
			ProblemReport report = new ProblemReport();
			report.Title = "Disk full";
			report.Originator = "alice";
			report.StatusID = (int)Status.New;
			report.Details = "Log: log.txt see wiki ";
			Attachment attachment = new Attachment();
			attachment.Filename = "log.txt";
			attachment.FieldName = "Details";
			attachment.Start = 5;
			report.Attachments.Add(attachment);
			Hyperlink hyperlink = new Hyperlink();
			hyperlink.LinkText = "wiki";
			hyperlink.Url = "http://127.0.0.1/wiki";
			hyperlink.FieldName = "Details";
			hyperlink.Start = 17;
			report.Hyperlinks.Add(hyperlink);

			ProblemReportForm form = new ProblemReportForm(m_Configuration);
			form.Show();
			form.EditProblemReport(report, Action.Modify);
			MemoControl memo = (MemoControl)Find(form, "Details");
			memo.Focus();
			memo.SelectionStart = 0;
			Type("abc ", memo);
			AssertLinksInPlace(memo, 1);
			Assert.Equal(9, memo.Attachments[0].Start);
			Assert.Equal(21, memo.Hyperlinks[0].Start);

			// Copy "log.txt see wiki", then paste it twice before the links, as Ctrl+V does: the menu's
			// shortcut between the key down of Ctrl and the key up of V.
			memo.Select(9, 16);
			Menu(form, "Copy");
			// The caret is moved by a key (its key up enables Paste, now that the clipboard has text).
			memo.Select(5, 0);
			Key(memo, 0x100, Keys.Left);
			Key(memo, 0x101, Keys.Left);
			for (int i = 0; i < 2; i++)
			{
				Key(memo, 0x100, Keys.ControlKey);
				Menu(form, "Paste");
				Key(memo, 0x101, Keys.V);
			}
			AssertLinksInPlace(memo, 3);

			// Pasted through the Edit menu with the mouse: no key up follows.
			Menu(form, "Paste");
			AssertLinksInPlace(memo, 4);
			// Part of a filename copied and pasted is plain text.
			memo.Select(61, 8);
			Menu(form, "Copy");
			memo.Select(4, 0);
			Menu(form, "Paste");
			AssertLinksInPlace(memo, 4);
			// Cut through the Edit menu with the mouse: the links move back.
			memo.Select(0, 2);
			Menu(form, "Cut");
			AssertLinksInPlace(memo, 4);
			// "ik" deleted from inside the last "wiki" leaves the link "wi".
			memo.Select(76, 2);
			Key(memo, 0x100, Keys.Delete);
			Key(memo, 0x101, Keys.Delete);
			Assert.Equal("wi", memo.Text.Substring(memo.Hyperlinks[0].Start, memo.Hyperlinks[0].Length));
			form.Close();
		}
	
		[Fact]
		public void NextAndPreviousWalkTheListsOrder()
		{
			ProblemListForm list = OpenList("delta", Status.New, "alpha", Status.New, "charlie", Status.New, "bravo", Status.New);
			ProblemReport alpha = Program.GetProblemReport(2, "Demo");
			alpha.Priority = 1;
			Program.Server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(alpha), "Demo", "alice", (int)Action.Modify);
			list.GotoProblemInList(2);
			ProblemReportForm form = new ProblemReportForm(m_Configuration);
			form.ViewProblemReport(2);
			form.ParentProblemListForm = list;
			Assert.StartsWith("1 ", Find(form, "Priority").Text);
			List<string> titles = new List<string>();
			foreach (string key in new string[] { "Next", "Next", "Next", "Next", "Previous" })
			{
				Menu(form, key);
				titles.Add(Find(form, "Title").Text + Find(form, "Priority").Text);
			}
			// At the end of the list Next stays on the last report; a report without a priority shows none.
			Assert.Equal(new string[] { "bravo", "charlie", "delta", "delta", "charlie" }, titles);
		}

		/// <summary>
		/// Takes the action on report <paramref name="number"/> (a new report for Originate) in its form
		/// and gives the status it is saved with; in the form's list box named <paramref name="box"/>
		/// <paramref name="value"/> is picked where the form leaves the box editable.
		/// </summary>
		Status Take(Action action, int number, string box = null, string value = null)
		{
			ProblemReportForm form = new ProblemReportForm(m_Configuration);
			form.Show();
			if (action == Action.Originate)
				form.OriginateProblemReport();
			else
				form.EditProblemReport(Program.GetProblemReport(number, "Demo"), action);
			Find(form, "Title").Text = "Disk full";
			ComboBox combo = box == null ? null : (ComboBox)Find(form, box);
			if (combo != null && !(bool)combo.GetType().GetProperty("ReadOnly").GetValue(combo))
				combo.SelectedItem = value;
			Assert.True(form.SaveProblemReport());
			form.Close();
			return (Status)Program.GetProblemReport(number, "Demo").StatusID;
		}

		[Fact]
		public void TheProjectsWorkflowSettingsGiveTheStatusAfterEachAction()
		{
			// An originated report naming its investigator is Assigned where the originator may assign;
			// where assigning is a separate step the box stays read-only and the report is New.
			m_Configuration.WhenToAssign = AssignmentOption.Overt;
			Assert.Equal(Status.Assigned, Take(Action.Originate, 1, "Investigator", "alice"));
			m_Configuration.WhenToAssign = AssignmentOption.Transient;
			Assert.Equal(Status.Assigned, Take(Action.Originate, 2, "Investigator", "alice"));
			Assert.Equal(Status.New, Take(Action.Originate, 3));
			m_Configuration.WhenToAssign = AssignmentOption.Mandatory;
			Assert.Equal(Status.New, Take(Action.Originate, 4, "Investigator", "alice"));

			// Close separately (8), when verified (6), when resolved (4).
			Assert.Equal(Status.Resolved, Take(Action.Resolve, 1));
			Assert.Equal(Status.Verified, Take(Action.Verify, 1));
			m_Configuration.WhenToClose = 6;
			Assert.Equal(Status.Resolved, Take(Action.Resolve, 2));
			Assert.Equal(Status.Closed, Take(Action.Verify, 2));
			m_Configuration.WhenToClose = 4;
			Assert.Equal(Status.Closed, Take(Action.Resolve, 3));
			Assert.Equal((int)Action.Resolve, Program.GetProblemReport(3, "Demo").Transactions.Last().Action);

			// Modify keeps the status, unless the project lets it go back to an earlier one.
			Assert.Equal(Status.Closed, Take(Action.Modify, 3, "Status", Program.Text.Resolved));
			m_Configuration.AllowStatusModification = true;
			Assert.Equal(Status.Resolved, Take(Action.Modify, 3, "Status", Program.Text.Resolved));
		}

		[Fact]
		public void TheListRefusesAnActionThatTheReportsStatusDoesntAllow()
		{
			ProblemListForm list = OpenList("open", Status.Assigned, "done", Status.Closed);
			IEnumerable<ToolStripItem> resolve = list.Controls.OfType<ToolStrip>().SelectMany(strip => Items(strip.Items))
				.Where(item => item.Tag is ToolBase && ((ToolBase)item.Tag).Key == "Resolve").ToList();
			Assert.NotEmpty(resolve);
			list.GotoProblemInList(1);
			Assert.All(resolve, item => Assert.True(item.Enabled));
			list.GotoProblemInList(2);
			Assert.All(resolve, item => Assert.False(item.Enabled));
			foreach (ToolStripItem item in resolve)
				item.PerformClick();
			Assert.Empty(Application.OpenForms.OfType<ProblemReportForm>());
		}

		static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				yield return item;
				if (item is ToolStripDropDownItem)
					foreach (ToolStripItem subitem in Items(((ToolStripDropDownItem)item).DropDownItems))
						yield return subitem;
			}
		}
}
}
