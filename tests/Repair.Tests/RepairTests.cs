/*
 * Tests of the database repair utility. RepairTests damages or changes project "Example" and
 * checks that Repair, Regenerate and Compact bring back the three reports. RefusalTests checks
 * that the utility refuses to run unless the machine is the server and the user has the setup
 * privilege. Both reset Program's shared statics in their constructors.
 */
using System;
using System.IO;
using Fenrerix;
using Xunit;

/// <summary>
/// Each test gets a database folder with the project "Example" and three problem reports.
/// </summary>
public class RepairTests : IDisposable
{
    public readonly string DatabaseFolder = Path.Combine(Path.GetTempPath(), "repair-" + Guid.NewGuid().ToString("N"));
    public string ProjectDir { get { return DatabaseFolder + "/Example"; } }
    public string DbPathname { get { return ProjectDir + "/Example.mdb"; } }
    public ProjectConfiguration Configuration;

    public RepairTests()
    {
        // The log path points inside the test folder, so Dispose removes the log as well.
        Configuration = ExampleProject.Create(DatabaseFolder, "Report 1", "Report 2", "Report 3");
        Program.Text = new PrtrackerStrings();
        Program.Settings = new Settings();
        Program.Settings.DatabaseFolder = DatabaseFolder;
        ExManager.LogFilePath = DatabaseFolder + "/DatabaseRepairUtility.log";
    }

    /// <summary>
    /// Reads a title straight from the database file, so the checks do not depend on the XML
    /// copies.
    /// </summary>
    public string Title(int number)
    {
        return new ProjectDb(DbPathname).GetPrData(number, Configuration).Title;
    }

    public void Dispose()
    {
        Directory.Delete(DatabaseFolder, true);
    }

    [Fact]
    public void RepairRebuildsADamagedDatabaseFromTheXmlFilesAndLeavesABackup()
    {
        // The database file is overwritten with text, which leaves it unreadable as a database.
        File.WriteAllText(DbPathname, "damaged");

        Assert.True(new ApproximateDatabaseSizeForm().Repair("Example", 100));

        for (int number = 1; number <= 3; number++)
            Assert.Equal("Report " + number, Title(number));
        // The damaged file is kept as the first backup, unchanged.
        Assert.Equal("damaged", File.ReadAllText(ProjectDir + "/BACKUP001.mdb"));
    }

    [Fact]
    public void RegenerateBringsTheXmlFilesInLineWithTheDatabase()
    {
        // The title is changed in the database only, which leaves 2.xml out of date.
        new ProjectDb(DbPathname).DoSqlCommand("UPDATE [Problem Reports] SET Title = 'Changed in the database' WHERE Number = 2");

        Assert.True(new SelectProjectForm().Regenerate("Example"));

        ProblemReport fromXml = Helper<ProblemReport>.LoadFromXmlFile(ProjectDir + "/Xml/2.xml");
        Assert.Equal("Changed in the database", fromXml.Title);
        // Report 3 was not changed, so its XML copy keeps the original title.
        Assert.Equal("Report 3", Helper<ProblemReport>.LoadFromXmlFile(ProjectDir + "/Xml/3.xml").Title);
    }

    [Fact]
    public void CompactKeepsEveryReport()
    {
        Assert.True(new SelectProjectForm().Compact("Example"));

        for (int number = 1; number <= 3; number++)
            Assert.Equal("Report " + number, Title(number));
    }
}

public class RefusalTests : IDisposable
{
    readonly string m_Folder = Path.Combine(Path.GetTempPath(), "refusal-" + Guid.NewGuid().ToString("N"));

    public RefusalTests()
    {
        Directory.CreateDirectory(m_Folder);
        Program.Text = new PrtrackerStrings();
    }

    /// <summary>
    /// Writes a key holding only "tester" and a settings file naming him, both in the test folder,
    /// and returns the settings path for Program.Refusal.
    /// </summary>
    string WriteSettings(bool isServer, bool setupPrivilege)
    {
        Settings settings = new Settings();
        settings.IsServer = isServer;
        settings.DatabaseFolder = m_Folder;
        settings.User = "tester";
        Key key = new Key();
        User user = new User();
        user.Username = "tester";
        user.Privileges.SetupPrivilege = setupPrivilege;
        key.UserList.Add(user);
        key.Save(m_Folder + "/prtracker.key");
        string settingsFileName = m_Folder + "/Settings.xml";
        Helper<Settings>.SaveToXmlFile(settings, settingsFileName);
        return settingsFileName;
    }

    [Fact]
    public void RefusesANonServerMachineAndAUserWithoutSetupPrivilege()
    {
        // Refusal returns the message text for the first condition that fails and null when both
        // hold.
        Assert.Equal(Program.Text.MsgMustRunDbRepairFromServer, Program.Refusal(WriteSettings(false, true)));
        Assert.Equal(Program.Text.MsgMustRunDbRepairWithSetupPrivilege, Program.Refusal(WriteSettings(true, false)));
        Assert.Null(Program.Refusal(WriteSettings(true, true)));
    }

    public void Dispose()
    {
        Directory.Delete(m_Folder, true);
    }
}
