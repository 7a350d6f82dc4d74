/*
 * Tests of HTML generation from a project's problem reports. The constructor builds the project, a
 * key, query and view settings, and two small templates, then fills a PrhSettings that points at
 * them. The tests run generation in process, save and reopen a .prh file through the generator
 * window, and run the generator executable in silent mode under mono. Program's statics are
 * shared, so the constructor sets all of them again for every test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Fenrerix;
using Xunit;

/// <summary>
/// Each test gets a database folder with the project "Example" (three problem reports), the two
/// HTML templates and an output folder; the user's application data goes to a folder of its own.
/// </summary>
public class HtmlGeneratorTests : IDisposable
{
    readonly string m_Folder = Path.Combine(Path.GetTempPath(), "htmlgen-" + Guid.NewGuid().ToString("N"));
    readonly PrhSettings m_Prh = new PrhSettings();

    public HtmlGeneratorTests()
    {
        // Set before ReadRecentPrhFilesList, so that the per-user data, including the recent .prh
        // list, is read from the test folder.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_Folder + "/user");
        Directory.CreateDirectory(m_Folder + "/user/PR-Tracker");
        string databaseFolder = m_Folder + "/db";
        ExampleProject.Create(databaseFolder, "Report 1", "Report 2 <b>", "Report 3");
        Key key = new Key();
        ProjectItem project = new ProjectItem();
        project.Name = "Example";
        project.Folder = "Example";
        key.ProjectList.Add(project);
        key.Save(databaseFolder + "/prtracker.key");

        Program.Text = new PrtrackerStrings();
        Program.DatabaseFolder = databaseFolder;
        Program.Key = key;
        Program.QuerySettings = new QuerySettings();
        Program.ViewSettings = new ViewSettings();
        View newestFirst = ViewSettings.MakeDefaultView();
        newestFirst.Name = "Newest first";
        newestFirst.SortDirection = SortDirection.Descending;
        // The added view sorts descending, so the generated list starts with the highest report
        // number.
        Program.ViewSettings.ViewList.Add(newestFirst);
        Program.ReadRecentPrhFilesList();

        // [$Priority] renders as the number with its name and [$Priority:s] as the name alone:
        // report 2 gives "2 High/High". In the list template, the row holding [$$Number] is
        // repeated for each report, and the number becomes a link to that report's page.
        File.WriteAllText(m_Folder + "/pr.html", "<h1>[$Title]</h1><p>[$ProjectName] [$ProblemCount]</p><p>[$Priority]/[$Priority:s]</p>");
        File.WriteAllText(m_Folder + "/list.html", "<table>\n<tr><td>Number</td><td>Title</td></tr>\n<tr><td>[$$Number]</td><td>[$Title]</td></tr>\n</table>\n<p>[$ProjectName]: [$ProblemCount]</p>");
        m_Prh.ProjectName = "Example";
        m_Prh.QueryName = Program.Text.ListAllProblems;
        m_Prh.ViewName = "Newest first";
        m_Prh.HtmlPRTemplate = m_Folder + "/pr.html";
        m_Prh.HtmlPLTemplate = m_Folder + "/list.html";
        m_Prh.HtmlDirectory = m_Folder + "/out";
    }

    public void Dispose()
    {
        Directory.Delete(m_Folder, true);
    }

    string Output(string name)
    {
        return File.ReadAllText(m_Folder + "/out/" + name);
    }

    [Fact]
    public void GeneratesAPagePerReportAndTheListInTheViewsOrder()
    {
        // Generation runs without a window, hence the null form, and writes pr<number>.html for
        // each report plus ProblemList.html.
        Assert.True(Program.ValidateDataEntry(m_Prh, null));
        Program.GenerateHTMLFiles(m_Prh, null, "");

        Assert.Contains("<h1>Report 1</h1><p>Example 3", Output("pr1.html"));
        // The title "Report 2 <b>" is HTML-escaped and is not passed through as markup.
        Assert.Contains("<h1>Report 2 &lt;b&gt;</h1>", Output("pr2.html"));
        Assert.Contains("<p>2 High/High</p>", Output("pr2.html"));
        string list = Output("ProblemList.html");
        Assert.Contains("<a href=\"pr3.html\">3</a></td><td>Report 3</td>", list);
        // pr3 is listed before pr1 because of the descending view.
        Assert.True(list.IndexOf("pr3.html") < list.IndexOf("pr1.html"));
        Assert.Contains("<p>Example: 3</p>", list);
        Assert.DoesNotContain("[$", list);
    }

    [Fact]
    public void ListsAllProblemsWithoutSavedQueries()
    {
        // With no saved queries, the query name "list all problems" still selects every report.
        Program.QuerySettings = null;
        Program.GenerateHTMLFiles(m_Prh, null, "");
        Assert.Contains("Report 3", Output("pr3.html"));
    }

    [Fact]
    public void HyperlinksGetAWebSchemeOnlyWhenTheyHaveNone()
    {
        Assert.Equal("<a href=\"http://www.example.com\">site</a>", Program.MakeHyperlink("www.example.com", "site"));
        Assert.Equal("<a href=\"https://example.com/a\">a</a>", Program.MakeHyperlink("https://example.com/a", "a"));
    }

    [Fact]
    public void APrhSavedAndOpenedAgainGivesTheSameSettings()
    {
        string prhPathname = m_Folder + "/weekly.prh";
        HTMLGeneratorForm saving = new HTMLGeneratorForm();
        saving.comboProject.Text = m_Prh.ProjectName;
        saving.comboQuery.Text = m_Prh.QueryName;
        saving.comboView.Text = m_Prh.ViewName;
        saving.textBoxReportHTMLTemplate.Text = m_Prh.HtmlPRTemplate;
        saving.textBoxReportListHTMLTemplate.Text = m_Prh.HtmlPLTemplate;
        saving.textBoxDirectory.Text = m_Prh.HtmlDirectory;
        // The private path is set directly, so menuSave_Click writes to this file without asking
        // for a name.
        typeof(HTMLGeneratorForm).GetField("m_PrhPathname", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(saving, prhPathname);
        typeof(HTMLGeneratorForm).GetMethod("menuSave_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(saving, null);
        saving.Dispose();

        // Opened as the command line opens it: the window shows the file's settings.
        Program.CurrentPrhSettings = Helper<PrhSettings>.LoadFromXmlFile(prhPathname);
        Program.CurrentPrhPathname = prhPathname;
        HTMLGeneratorForm opened = new HTMLGeneratorForm();
        opened.Show();
        Assert.Equal("Newest first", opened.comboView.Text);
        Assert.Equal(m_Prh.HtmlPRTemplate, opened.textBoxReportHTMLTemplate.Text);
        Assert.Equal(m_Prh.HtmlPLTemplate, opened.textBoxReportListHTMLTemplate.Text);
        Assert.Equal(m_Prh.HtmlDirectory, opened.textBoxDirectory.Text);
        Assert.Equal("Example", opened.comboProject.Text);
        opened.Dispose();
        // This static would otherwise be read again by the next form that is opened.
        Program.CurrentPrhSettings = null;
    }

    [Fact]
    public void SilentModeGeneratesFromAPrhWithoutAWindow()
    {
        string prhPathname = m_Folder + "/silent.prh";
        // The silent run uses the default view, so the order of its list is not checked.
        m_Prh.ViewName = Program.Text.DefaultViewInHtml;
        Helper<PrhSettings>.SaveToXmlFile(m_Prh, prhPathname);
        // The program reads its settings from CommonApplicationData (/usr/share under Mono).
        string settingsFileName = "/usr/share/PR-Tracker/Settings.xml";
        string savedSettings = File.Exists(settingsFileName) ? File.ReadAllText(settingsFileName) : null;
        Settings settings = new Settings();
        settings.IsServer = true;
        settings.DatabaseFolder = Program.DatabaseFolder;
        Helper<Settings>.SaveToXmlFile(settings, settingsFileName);
        try
        {
            // /s is the silent switch. The run is given two minutes; a process still running after
            // that is killed and the test fails.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Prtracker.HtmlGenerator.exe") + "\" \"" + prhPathname + "\" /s");
            start.UseShellExecute = false;
            Process process = Process.Start(start);
            bool exited = process.WaitForExit(120000);
            if (!exited) process.Kill();
            Assert.True(exited, "silent mode did not end (a window is open)");
        }
        finally
        {
            if (savedSettings != null) File.WriteAllText(settingsFileName, savedSettings);
            else File.Delete(settingsFileName);
        }
        Assert.Contains("<h1>Report 2 &lt;b&gt;</h1>", Output("pr2.html"));
        // In silent mode the list file is named after the .prh file, so it is silent.html and not
        // ProblemList.html.
        Assert.Contains("<a href=\"pr1.html\">1</a>", Output("silent.html"));
    }
}
