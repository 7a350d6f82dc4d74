/*
 * Drives PrtrackerInterface the way a client does: reports go in and out as XML strings, and the
 * server writes the database rows, the per-report XML copies, the notification queue and the
 * locks. Each test instance gets its own GUID folder with the project "Demo". The constructor
 * builds the project, and Dispose removes the folder. Some tests rewrite ProjectConfiguration.xml
 * between calls so that the server reads the new settings on its next call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Fenrerix;
using Xunit;

/// <summary>
/// The data layer as the file-server client uses it: PrtrackerInterface over a database folder
/// holding the project "Demo", whose form has a user field of each type the designer offers.
/// </summary>
public class DataTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so no two tests share a database folder.
    /// </summary>
    readonly string m_DatabaseFolder = Path.Combine(Path.GetTempPath(), "data-" + Guid.NewGuid().ToString("N"));
    readonly PrtrackerInterface m_Server;

    public DataTests()
    {
        // The server is created before the project because CreateProject calls CreateDB on it.
        m_Server = new PrtrackerInterface(m_DatabaseFolder);
        CreateProject("Demo");
    }

    public void Dispose()
    {
        Directory.Delete(m_DatabaseFolder, true);
    }

    /// <summary>
    /// The name is used both as the field's name and as its label. Only the text-like fields are
    /// given a length; the others pass 0.
    /// </summary>
    static Field MakeField(string name, FieldType type, int length)
    {
        Field field = new Field(name, name, type);
        field.Length = length;
        return field;
    }

    ProjectConfiguration CreateProject(string folder)
    {
        ProjectConfiguration configuration = new ProjectConfiguration();
        configuration.Name = configuration.Folder = folder;
        List<Field> fields = configuration.ProblemReportConfiguration.Fields;
        fields.Add(MakeField("Product", FieldType.Text, 20));
        fields.Add(MakeField("Platform", FieldType.TextChoice, 20));
        fields.Add(MakeField("Module", FieldType.Subchoice, 20));
        fields.Add(MakeField("Notes", FieldType.Memo, 0));
        fields.Add(MakeField("Version", FieldType.SectionedNumber, 0));
        fields.Add(MakeField("Regression", FieldType.CheckBox, 0));
        fields.Add(MakeField("Cost", FieldType.Number, 0));
        fields.Add(MakeField("Severity", FieldType.NumberedChoice, 0));
        fields.Add(MakeField("Due", FieldType.Date, 0));
        // CreateDB receives only the folder name, so the configuration file is written first.
        SaveConfiguration(configuration);
        m_Server.CreateDB(folder);
        return configuration;
    }

    void SaveConfiguration(ProjectConfiguration configuration)
    {
        // CreateDirectory does nothing when the folder already exists, so this helper is also used
        // to overwrite the configuration of an existing project.
        Directory.CreateDirectory(Path.Combine(m_DatabaseFolder, configuration.Folder));
        Helper<ProjectConfiguration>.SaveToXmlFile(configuration, Path.Combine(m_DatabaseFolder, configuration.Folder, "ProjectConfiguration.xml"));
    }

    /// <summary>
    /// Number is never set, so the server chooses it. The fixed dates let the read-back compare
    /// them exactly. In Details, "See" begins at index 10, while the hyperlink's Start is 9 and its
    /// End is read back as 12.
    /// </summary>
    static ProblemReport NewReport(string title)
    {
        ProblemReport report = new ProblemReport();
        report.Title = title;
        report.Details = "It fails. See log";
        report.Originator = report.AssignedTo = "alice";
        report.StatusID = (int)Status.New;
        report.Priority = 2;
        report.OrigDate = report.ModDate = new DateTime(2026, 3, 4, 5, 6, 7);
        report.EstInvHours = 1.5f;
        report.Fields.Add(new FieldSetting("Product", "Tracker", FieldType.Text));
        report.Fields.Add(new FieldSetting("Notes", "a long note", FieldType.Memo));
        // The value is stored in padded database form; the read-back turns it into "6.1.2" again
        // through DisplayValue.
        report.Fields.Add(new FieldSetting("Version", new SectionedNumber("6.1.2").DatabaseValue, FieldType.SectionedNumber));
        report.Fields.Add(new FieldSetting("Regression", true, FieldType.CheckBox));
        report.Fields.Add(new FieldSetting("Cost", 12.5f, FieldType.Number));
        report.Fields.Add(new FieldSetting("Severity", 3, FieldType.NumberedChoice));
        report.Fields.Add(new FieldSetting("Due", new DateTime(2026, 5, 1), FieldType.Date));
        Attachment attachment = new Attachment();
        attachment.Filename = "log.txt";
        attachment.FieldName = "Details";
        attachment.Start = 13;
        report.Attachments.Add(attachment);
        Hyperlink hyperlink = new Hyperlink();
        hyperlink.LinkText = "See";
        hyperlink.Url = "http://127.0.0.1/log";
        hyperlink.FieldName = "Details";
        hyperlink.Start = 9;
        report.Hyperlinks.Add(hyperlink);
        return report;
    }

    /// <summary>
    /// Serializes the report, saves it as user "alice" with the action passed as its integer code,
    /// and deserializes the server's reply into the Transaction it recorded, which carries the
    /// report number.
    /// </summary>
    Transaction Save(ProblemReport report, string project, Fenrerix.Action action)
    {
        return Helper<Transaction>.DeserializeXmlString(
            m_Server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(report), project, "alice", (int)action));
    }

    ProblemReport Read(int number, string project)
    {
        return Helper<ProblemReport>.DeserializeXmlString(m_Server.GetProblemReportXml(number, project));
    }

    [Fact]
    public void NewReportIsNumberedAndReadsBackWithItsFieldsAttachmentAndHyperlink()
    {
        // The first save takes number 1, so the second one is numbered 2. GetLastPrNumber agrees
        // with that.
        Save(NewReport("first"), "Demo", Fenrerix.Action.Originate);
        Transaction transaction = Save(NewReport("second"), "Demo", Fenrerix.Action.Originate);
        Assert.Equal(2, transaction.PrNumber);
        Assert.Equal(2, m_Server.GetLastPrNumber("Demo"));

        ProblemReport read = Read(2, "Demo");
        Assert.Equal("second", read.Title);
        Assert.Equal(2, read.Priority);
        Assert.Equal(1.5f, read.EstInvHours);
        Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), read.OrigDate);
        Assert.Equal("Tracker", read.GetFieldValue("Product"));
        Assert.Equal("a long note", read.GetFieldValue("Notes"));
        Assert.Equal("6.1.2", new SectionedNumber { DatabaseValue = read.GetFieldValue("Version") }.DisplayValue);
        // DbValue keeps each field's type through the round trip: bool, float, int and DateTime.
        Assert.Equal(true, read.GetFieldSetting("Regression").DbValue);
        Assert.Equal(12.5f, read.GetFieldSetting("Cost").DbValue);
        Assert.Equal(3, read.GetFieldSetting("Severity").DbValue);
        Assert.Equal(new DateTime(2026, 5, 1), read.GetFieldSetting("Due").DbValue);
        Assert.Equal("log.txt", Assert.Single(read.Attachments).Filename);
        Hyperlink link = Assert.Single(read.Hyperlinks);
        Assert.Equal("http://127.0.0.1/log", link.Url);
        Assert.Equal(12, link.End);
        // The server also keeps the report as XML beside the database.
        Assert.Equal("second", Helper<ProblemReport>.LoadFromXmlFile(m_DatabaseFolder + "/Demo/Xml/2.xml").Title);
    }

    [Fact]
    public void ActionAddsTransactionAndSetsStatus()
    {
        // The report is read back before it is changed, so the Assign save starts from the stored
        // state and adds a second transaction.
        Save(NewReport("first"), "Demo", Fenrerix.Action.Originate);
        ProblemReport report = Read(1, "Demo");
        report.StatusID = (int)Status.Assigned;
        report.Investigator = "bob";
        Save(report, "Demo", Fenrerix.Action.Assign);

        ProblemReport read = Read(1, "Demo");
        Assert.Equal((int)Status.Assigned, read.StatusID);
        Assert.Equal("bob", read.Investigator);
        // Transactions are listed in the order they happened, each carries the report number, and
        // the Assign transaction records the status the report was left in.
        Assert.Equal(new[] { (int)Fenrerix.Action.Originate, (int)Fenrerix.Action.Assign }, read.Transactions.ConvertAll(t => t.Action));
        Assert.All(read.Transactions, t => Assert.Equal(1, t.PrNumber));
        Assert.Equal((int)Status.Assigned, read.Transactions[1].EndingStatus);
    }

    [Fact]
    public void NotificationQueueNamesWhoActsNext()
    {
        // Notification is switched on in the saved configuration before any report exists, so both
        // saves below go through it.
        ProjectConfiguration configuration = Helper<ProjectConfiguration>.LoadFromXmlFile(m_DatabaseFolder + "/Demo/ProjectConfiguration.xml");
        configuration.NotificationEnabled = true;
        configuration.Assigner = "boss";
        SaveConfiguration(configuration);
        Save(NewReport("first"), "Demo", Fenrerix.Action.Originate);
        ProblemReport report = Read(1, "Demo");
        report.StatusID = (int)Status.Resolved;
        report.Verifier = "vera";
        Save(report, "Demo", Fenrerix.Action.Modify);

        // One queue line is written per save. The origination names the assigner "boss", and the
        // move to Resolved names the verifier "vera".
        string[] queue = File.ReadAllLines(m_DatabaseFolder + "/Demo/notify.txt");
        Assert.Equal(2, queue.Length);
        Assert.EndsWith("#;1;boss;", queue[0]);
        Assert.EndsWith("#;1;vera;", queue[1]);
    }

    [Fact]
    public void LockNamesItsOwnerToOthersUntilTheOwnerUnlocks()
    {
        Save(NewReport("first"), "Demo", Fenrerix.Action.Originate);
        // A successful lock answers "locked", and a refused one answers with the owner's name. An
        // unlock by someone else also answers with the owner's name and leaves the lock in place.
        Assert.Equal("locked", m_Server.LockProblemReport("Demo", 1, "alice", false));
        Assert.Equal("alice", m_Server.LockProblemReport("Demo", 1, "bob", false));
        Assert.Equal("alice", m_Server.UnlockProblemReport("Demo", 1, "bob"));
        Assert.Equal("unlocked", m_Server.UnlockProblemReport("Demo", 1, "alice"));
        // Once alice has unlocked, bob can take the lock. Passing true as the last argument lets
        // alice take it from bob, after which bob's unlock names alice.
        Assert.Equal("locked", m_Server.LockProblemReport("Demo", 1, "bob", false));
        Assert.Equal("locked", m_Server.LockProblemReport("Demo", 1, "alice", true));
        Assert.Equal("alice", m_Server.UnlockProblemReport("Demo", 1, "bob"));
    }

    [Fact]
    public void DeletedReportIsGoneAndItsXmlKeptAside()
    {
        Save(NewReport("first"), "Demo", Fenrerix.Action.Originate);
        // The second has no XML file yet, as a starter report that was never read.
        Save(NewReport("second"), "Demo", Fenrerix.Action.Originate);
        // Report 2's XML copy is removed so that its deletion starts with only the database row.
        File.Delete(m_DatabaseFolder + "/Demo/Xml/2.xml");
        m_Server.DeleteProblemReport(1, "Demo");
        m_Server.DeleteProblemReport(2, "Demo");
        // The database is opened directly, with an empty configuration, to show that row 1 is
        // gone.
        Assert.Throws<ProblemReportDoesntExist>(() => new ProjectDb(m_DatabaseFolder + "/Demo/Demo.mdb").GetPrData(1, new ProjectConfiguration()));
        Assert.False(File.Exists(m_DatabaseFolder + "/Demo/Xml/1.xml"));
        Assert.True(File.Exists(m_DatabaseFolder + "/Demo/Xml/1.xml.deleted"));
        // Even without a prior XML copy, the deleted report is set aside as .xml.deleted with its
        // contents.
        Assert.Equal("second", Helper<ProblemReport>.LoadFromXmlFile(m_DatabaseFolder + "/Demo/Xml/2.xml.deleted").Title);
    }

    [Fact]
    public void ChecksumsChangeWhenAReportChanges()
    {
        Save(NewReport("first"), "Demo", Fenrerix.Action.Originate);
        string before = m_Server.GetChecksumsInHex("Demo");
        string partsBefore = m_Server.GetChecksumPartsInHex("Demo", 1);
        ProblemReport report = Read(1, "Demo");
        // Three seconds on ModDate is the only change, and it is enough to change both the
        // project's checksums and report 1's checksum parts.
        report.ModDate = report.ModDate.AddSeconds(3);
        Save(report, "Demo", Fenrerix.Action.Modify);
        Assert.NotEqual(before, m_Server.GetChecksumsInHex("Demo"));
        Assert.NotEqual(partsBefore, m_Server.GetChecksumPartsInHex("Demo", 1));
    }

    [Fact]
    public void LongerTextFieldKeepsValuesAndTakesLongerOnes()
    {
        Save(NewReport("first"), "Demo", Fenrerix.Action.Originate);
        ProjectConfiguration configuration = Helper<ProjectConfiguration>.LoadFromXmlFile(m_DatabaseFolder + "/Demo/ProjectConfiguration.xml");
        // Product grows from 20 to 60 characters.
        configuration.ProblemReportConfiguration.GetField("Product").Length = 60;
        SaveConfiguration(configuration);
        m_Server.UpdateDatabaseDesign("Demo");
        // The second run finds the design already matching and must leave the data as it is.
        m_Server.UpdateDatabaseDesign("Demo");

        ProblemReport report = Read(1, "Demo");
        Assert.Equal("Tracker", report.GetFieldValue("Product"));
        Assert.Equal(new SectionedNumber("6.1.2").DatabaseValue, report.GetFieldValue("Version"));
        // Fifty characters would not have fitted the old length of 20, so the save shows the
        // column was widened.
        report.GetFieldSetting("Product").Value = new string('x', 50);
        Save(report, "Demo", Fenrerix.Action.Modify);
        Assert.Equal(50, ((string)Read(1, "Demo").GetFieldValue("Product")).Length);
    }

    [Fact]
    public void CompactKeepsTheReports()
    {
        Save(NewReport("first"), "Demo", Fenrerix.Action.Originate);
        m_Server.CompactProjectDB("Demo");
        Assert.Equal("first", Read(1, "Demo").Title);
    }

    [Fact]
    public void CopiedReportTakesNewNumberWithHistoryAndEveryFieldValue()
    {
        Save(NewReport("first"), "Demo", Fenrerix.Action.Originate);
        Save(NewReport("second"), "Demo", Fenrerix.Action.Originate);
        // "Copy" already holds one report, so the copied report cannot keep its number 1 and is
        // numbered 2 instead.
        CreateProject("Copy");
        Save(NewReport("already there"), "Copy", Fenrerix.Action.Originate);

        // The report numbers go over as an XML list. In the note, $N is replaced by the source
        // number, which is why Details starts with "Copied from 1".
        m_Server.CopyProblemSet(Helper<List<int>>.SerializeToXmlString(new List<int> { 1 }), "Demo", "Copy", "Copied from $N");

        ProblemReport copy = Read(2, "Copy");
        Assert.Equal("first", copy.Title);
        Assert.StartsWith("Copied from 1", copy.Details);
        // The copied history is renumbered to the new report, and report 1 already in "Copy" keeps
        // only its own transaction.
        Assert.Equal(2, Assert.Single(copy.Transactions).PrNumber);
        Assert.Equal(12.5f, copy.GetFieldSetting("Cost").DbValue);
        Assert.Equal(true, copy.GetFieldSetting("Regression").DbValue);
        Assert.Equal("a long note", copy.GetFieldValue("Notes"));
        Assert.Single(Read(1, "Copy").Transactions);
    }

    [Fact]
    public void MissingReportIsReportedAsSuch()
    {
        // Report 7 was never saved.
        Assert.Throws<ProblemReportDoesntExist>(() => m_Server.GetProblemReportXml(7, "Demo"));
    }

    [Fact]
    public void KeyFileKeepsUsersAndProjects()
    {
        // A key built in memory and round-tripped through its file. The user name does not appear
        // in the file as plain text.
        Key key = new Key();
        key.AddNewUser("alice", "");
        key.AddUserLogin("alice", @"HOST\alice");
        key.GetUser("alice").EmailAddress = "alice@127.0.0.1";
        key.ProjectList.Add(new ProjectItem { Name = "Demo project", Folder = "Demo" });
        key.UserSecurityMode = UserSecurityMode.Restricted;
        string path = m_DatabaseFolder + "/prtracker.key";
        key.Save(path);

        Assert.DoesNotContain("alice", File.ReadAllText(path));
        Key read = Key.Load(path);
        // User, login and project lookups ignore case. The bare name "alice" is refused because it
        // is not one of her logins. The first user gets ID 1 and can originate reports.
        User alice = read.GetUser("ALICE");
        Assert.Equal(1, alice.UserID);
        Assert.Equal("alice@127.0.0.1", alice.EmailAddress);
        Assert.True(alice.Privileges.OriginatePrivilege);
        Assert.True(alice.IsValidLoginOption(@"host\ALICE"));
        Assert.False(alice.IsValidLoginOption("alice"));
        Assert.Equal("Demo project", read.GetProjectName("demo"));
        Assert.Equal(UserSecurityMode.Restricted, read.UserSecurityMode);
    }
}
