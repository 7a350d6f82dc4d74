/*
 * Runs the report layouts against a throwaway database folder that the constructor builds: it
 * copies the layouts and the report list, creates a Jet project holding three problem reports, and
 * writes a key that lists the project. Dispose deletes the whole folder. The in-process tests
 * build ReportSettings through Settings, then load and run a layout through Reports.LoadReport and
 * collect the text of every page item. The exporter tests launch the exporter executable under
 * mono and read the file it writes. A second class checks the shipped report list and the weekly
 * date range without any database.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using Fenrerix;
using Xunit;

/// <summary>
/// Each test gets a database folder set up the way the client's setup leaves it: the layouts and
/// reports.cfg from TEMP, a key, and the project "Example" with three problem reports, saved on
/// 2 March (priority 1, ann), 10 March (priority 2, bob) and 20 April (priority 1, ann).
/// </summary>
public class ReportsTests : IDisposable
{
    /// <summary>
    /// TEMP beside the test binaries holds the shipped layouts and configuration files; they are
    /// copied into each test's folder, so a run never changes them.
    /// </summary>
    static readonly string Temp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP");
    /// <summary>
    /// The GUID suffix gives every test instance its own folder, so parallel runs and folders left
    /// behind by a failed run cannot collide.
    /// </summary>
    readonly string m_Folder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
    readonly string m_DatabaseFolder;

    public ReportsTests()
    {
        // The database sits one level below m_Folder, which leaves room beside it for
        // exporter.xml, the out.* files and the user data folder; the recursive delete in Dispose
        // removes all of them.
        m_DatabaseFolder = m_Folder + "/db";
        Directory.CreateDirectory(m_DatabaseFolder + "/Example");
        // Layouts are copied flat into the database folder, which is where Settings points
        // ReportFilename.
        foreach (string layout in Directory.GetFiles(Temp, "*.rpx"))
            File.Copy(layout, Path.Combine(m_DatabaseFolder, Path.GetFileName(layout)));
        File.Copy(Path.Combine(Temp, "Reports.cfg"), m_DatabaseFolder + "/reports.cfg");

        ProjectConfiguration configuration = new ProjectConfiguration();
        configuration.Name = "Example";
        configuration.Folder = "Example";
        configuration.DatabaseProvider = "Microsoft.Jet.OLEDB.4.0";
        // The configuration is saved into the project folder before CreateDB is called, because
        // CreateDB is given only the folder name.
        Helper<ProjectConfiguration>.SaveToXmlFile(configuration, m_DatabaseFolder + "/Example/ProjectConfiguration.xml");
        // The server object is used in process, directly over the folder, with no network channel.
        PrtrackerInterface server = new PrtrackerInterface(m_DatabaseFolder);
        server.CreateDB("Example");
        // Two reports fall inside the March range used by Settings and Export (2 and 10 March) and
        // one falls in April. The priorities 1, 2, 1 let a priority clause pick out the first and
        // third reports.
        AddProblemReport(server, 1, "Alpha crash", 1, "ann", new DateTime(2026, 3, 2, 9, 0, 0));
        AddProblemReport(server, 2, "Beta typo", 2, "bob", new DateTime(2026, 3, 10, 9, 0, 0));
        AddProblemReport(server, 3, "Gamma slow", 1, "ann", new DateTime(2026, 4, 20, 9, 0, 0));

        Key key = new Key();
        ProjectItem project = new ProjectItem();
        project.Name = "Example";
        project.Folder = "Example";
        key.ProjectList.Add(project);
        key.Save(m_DatabaseFolder + "/prtracker.key");
    }

    /// <summary>
    /// Every report gets the same status, the tester as originator, and one user as both
    /// investigator and assignee. The estimates are 2 + 3 + 1 = 6 hours per report, so the user's
    /// two reports add up to the 12 that the Work Remaining test expects.
    /// </summary>
    static void AddProblemReport(PrtrackerInterface server, int number, string title, int priority, string user, DateTime date)
    {
        ProblemReport problemReport = new ProblemReport();
        problemReport.Number = number;
        problemReport.Title = title;
        problemReport.StatusID = 2;
        problemReport.Priority = priority;
        problemReport.Originator = "tester";
        problemReport.Investigator = user;
        problemReport.AssignedTo = user;
        problemReport.EstInvHours = 2;
        problemReport.EstResHours = 3;
        problemReport.EstVerHours = 1;
        problemReport.OrigDate = date;
        problemReport.ModDate = date;
        // SaveProblemReport takes the report as an XML string and the action as an int.
        server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(problemReport), "Example", "tester", (int)Fenrerix.Action.Originate);
    }

    public void Dispose()
    {
        Directory.Delete(m_Folder, true);
    }

    /// <summary>
    /// Paths handed to the exporter are written with backslashes; MONO_IOMAP=all, set in Export,
    /// lets mono map them back.
    /// </summary>
    static string Windows(string path)
    {
        return path.Replace('/', '\\');
    }

    /// <summary>
    /// ReportFilename is read back after ReportName has been assigned, and only the database folder
    /// is put in front of it, so the file name itself comes from the settings object.
    /// </summary>
    ReportSettings Settings(string reportName, string whereClause)
    {
        ReportSettings settings = new ReportSettings();
        settings.ReportName = reportName;
        settings.ReportFilename = m_DatabaseFolder + "/" + settings.ReportFilename;
        settings.ProjectName = "Example";
        // The query name shows up in the report header as "Example (Priority one)".
        settings.QueryName = "Priority one";
        settings.ProjectDatabasePathname = m_DatabaseFolder + "/Example/Example.mdb";
        settings.WhereClause = whereClause;
        settings.SelectFields = "";
        settings.OrderBy = "";
        // The dates are passed as culture-dependent short date strings. The range from 1 to 31
        // March takes the reports of 2 and 10 March and leaves out the one of 20 April.
        settings.StartDate = new DateTime(2026, 3, 1).ToShortDateString();
        settings.EndDate = new DateTime(2026, 3, 31).ToShortDateString();
        return settings;
    }

    static List<string> Run(ReportSettings settings)
    {
        // LoadReport fills in the fresh ActiveReport3 it is given and returns it as an object, so
        // the result is cast back before Run builds the document.
        ActiveReport3 report = (ActiveReport3)new Reports().LoadReport(settings, new ActiveReport3());
        report.Run();
        List<string> texts = new List<string>();
        // Texts are gathered page by page in item order, so a test can check values that lie next
        // to each other by their index.
        foreach (Page page in report.Document.Pages)
            foreach (PageItem item in page.Items)
                texts.Add(item.Text);
        return texts;
    }

    [Theory]
    [InlineData("html", "<td>Alpha crash</td>")]
    [InlineData("txt", "Alpha crash")]
    [InlineData("rtf", "{\\rtf1")]
    [InlineData("pdf", "%PDF-1.4")]
    [InlineData("xls", "<Data ss:Type=\"String\">Alpha crash</Data>")]
    public void ExporterWritesTheReportsRowsInTheFormatOfTheExtension(string extension, string expected)
    {
        // With no extra arguments, only the March date range limits the rows, so the priority-2
        // report appears and the April report does not.
        string written = Export(extension, "");
        Assert.Contains(expected, written);
        Assert.Contains("Alpha crash", written);
        Assert.Contains("Beta typo", written);
        Assert.DoesNotContain("Gamma slow", written);
    }

    [Fact]
    public void ExporterRunsTheReportForAQueryWithAStatusRule()
    {
        // The user's saved query "Assigned": Status is Assigned.
        Directory.CreateDirectory(m_Folder + "/user/PR-Tracker");
        // The saved query goes under user/PR-Tracker, the folder that Export's XDG_DATA_HOME
        // points the exporter to.
        File.WriteAllText(m_Folder + "/user/PR-Tracker/QuerySettings.xml", "<QuerySettings><QueryList><Query><Name>Assigned</Name><Rules><QueryRule><FieldName>Status Abbreviation</FieldName>"
            + "<FieldValue>[A]</FieldValue><Relation>[like]</Relation><Letter>A</Letter></QueryRule></Rules><Condition>A</Condition></Query></QueryList></QuerySettings>");
        Assert.Contains("Alpha crash", Export("txt", "query=Assigned"));
    }

    // Runs the exporter over the Transaction Log for March into out.<extension> and gives the file.
    string Export(string extension, string arguments)
    {
        // Export creates the user folder even when no query file is written, so the exporter
        // always finds its data folder.
        Directory.CreateDirectory(m_Folder + "/user/PR-Tracker");
        // The exporter reads its database folder from this settings file and not from its
        // arguments.
        File.WriteAllText(m_Folder + "/exporter.xml", "<Settings><DatabaseFolder>" + Windows(m_DatabaseFolder) + "</DatabaseFolder></Settings>");
        string output = m_Folder + "/out." + extension;
        // Each argument has the form key=value, and any argument that contains a space is quoted
        // as a whole.
        ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" project=Example \"report=Transaction Log\" \"htmlreportname={2}\" startdate=2026-03-01 enddate=2026-03-31 {3}",
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fenrerix.ReportExporter.exe"), Windows(m_Folder + "/exporter.xml"), Windows(output), arguments));
        start.UseShellExecute = false;
        // Standard error is read to the end before WaitForExit. Waiting first could deadlock once
        // the pipe buffer fills.
        start.RedirectStandardError = true;
        // This points the exporter's per-user data folder into the test folder, so it finds the
        // query written there and leaves the real home folder alone.
        start.EnvironmentVariables["XDG_DATA_HOME"] = m_Folder + "/user";
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (Process exporter = Process.Start(start))
        {
            string errors = exporter.StandardError.ReadToEnd();
            exporter.WaitForExit();
            // A non-zero exit code fails the test and shows the exporter's error output as the
            // message.
            Assert.True(exporter.ExitCode == 0, errors);
        }
        return File.ReadAllText(output);
    }

    [Fact]
    public void TransactionLogHoldsTheQuerysReportsInTheDateRange()
    {
        // The clause also contains WHERE inside a quoted literal. The result must still hold only
        // the priority-1 report from March, which is Alpha.
        List<string> texts = Run(Settings("Transaction Log", "WHERE [Problem Reports].Priority = 3 or [Problem Reports].Priority = 1 or [Problem Reports].Title like '%WHERE%'"));
        Assert.Contains("Transaction Log", texts);
        Assert.Contains("Example (Priority one)", texts);
        Assert.Contains("Alpha crash", texts);
        Assert.DoesNotContain("Beta typo", texts);
        Assert.DoesNotContain("Gamma slow", texts);
    }

    [Fact]
    public void TransactionLogKeepsOnlyTheChosenModifierAndNumber()
    {
        // With an empty clause, only ModifierName and PRNumber narrow the log. Every report was
        // saved by the tester, so report 2 stays.
        ReportSettings settings = Settings("Transaction Log", "");
        settings.ModifierName = "tester";
        settings.PRNumber = 2;
        List<string> texts = Run(settings);
        Assert.Contains("Beta typo", texts);
        Assert.DoesNotContain("Alpha crash", texts);
        // The same settings object is run a second time. Only the modifier changes, and report 2
        // drops out.
        settings.ModifierName = "someone else";
        Assert.DoesNotContain("Beta typo", Run(settings));
    }

    [Fact]
    public void WorkRemainingAddsTheQuerysClauseToTheLayouts()
    {
        List<string> texts = Run(Settings("Work Remaining by User and Priority", "WHERE [Problem Reports].Priority = 3 or [Problem Reports].Priority = 1"));
        int ann = texts.IndexOf("ann");
        Assert.True(ann >= 0);
        // The test reads the four texts that follow the user's name in page order. The other
        // user's only report has priority 2, so the clause filters it out.
        Assert.Equal(new[] { "ann", "1", "2", "12" }, texts.GetRange(ann, 4));
        Assert.DoesNotContain("bob", texts);
    }

}

/// <summary>
/// These tests read the shipped files straight from TEMP and need no database.
/// </summary>
public class ReportSettingsTests
{
    static readonly string Temp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP");

    [Fact]
    public void ShippedReportListNamesEachLayoutAndItsType()
    {
        ReportConfiguration list = Helper<ReportConfiguration>.LoadFromXmlFile(Path.Combine(Temp, "Reports.cfg"));
        // The list holds ten entries, and every one of them must name a layout file that exists.
        Assert.Equal(10, list.ReportList.Count);
        foreach (ReportSettings settings in list.ReportList)
            Assert.True(File.Exists(Path.Combine(Temp, settings.ReportFilename)), settings.ReportFilename);
        // The name lookup matches in any case: the lower-case "transaction log" still finds the
        // file.
        Assert.Equal("Transaction Log.rpx", list.GetReportFileName("transaction log"));
        Assert.Equal("Transaction Log", list.GetReportName("Transaction Log.rpx"));
        Assert.Equal(ReportType.ModifierLog, list.GetReportType("Transaction Log.rpx"));
        Assert.Equal(ReportType.SummaryReport, list.GetReportType("Weekly Transaction Summary.rpx"));
    }

    [Fact]
    public void WeeklyReportRunsFromMondayWeeksBackToThisSunday()
    {
        ReportSettings settings = new ReportSettings();
        settings.ReportName = "Weekly Transaction Summary";
        settings.NoWeek = 2;
        // StartDate and EndDate are never set here. They come from ReportName and NoWeek, as
        // strings that are parsed back.
        DateTime start = DateTime.Parse(settings.StartDate);
        DateTime end = DateTime.Parse(settings.EndDate);
        Assert.Equal(DayOfWeek.Monday, start.DayOfWeek);
        Assert.Equal(DayOfWeek.Sunday, end.DayOfWeek);
        // With NoWeek = 2 the range runs from a Monday to a Sunday 20 days later, which is three
        // whole weeks, and today falls in the last of them.
        Assert.Equal(20, (end - start).Days);
        Assert.InRange(DateTime.Today, end.AddDays(-6), end);
    }
}
