/*
 * Unit tests of shared helpers: SectionedNumber converting between its dotted display form and its
 * padded database form, XML save, load and clone through Helper, and ExManager's size-limited log
 * file and fixed-size event list. The ExManager tests change static settings, so the log test puts
 * its limit back before it ends.
 */
using System;
using System.IO;
using Fenrerix;
using Xunit;

public class SectionedNumberTests
{
    [Fact]
    public void ParsesToPaddedDatabaseValueAndBack()
    {
        SectionedNumber number = new SectionedNumber("1.12.3");
        // Each section is left-padded to five digits, so 1, 12 and 3 become 00001, 00012 and
        // 00003. Spaces around the text are ignored.
        Assert.Equal("000010001200003", number.DatabaseValue);
        Assert.Equal("000010001200003", new SectionedNumber(" 1.12.3 ").DatabaseValue);
        SectionedNumber read = new SectionedNumber();
        // Reading goes the other way: five digits per section with the leading zeros dropped, so
        // ten digits give "1.12".
        read.DatabaseValue = "0000100012";
        Assert.Equal("1.12", read.DisplayValue);
    }

    [Fact]
    public void RefusesABadNumber()
    {
        // An empty section between two dots is refused. So is "123456", whose single section is
        // longer than the five-digit padding. Text that does not parse yields DBNull.Value as its
        // database value rather than throwing.
        Assert.False(SectionedNumber.IsValidSectionedNumber("1..2"));
        Assert.False(SectionedNumber.IsValidSectionedNumber("123456"));
        Assert.Equal(DBNull.Value, new SectionedNumber("1.x").DatabaseValue);
    }
}

[Serializable]
public class HelperSample
{
    public string Name;
    public int Count;
}

public class HelperTests
{
    [Fact]
    public void SavesLoadsAndClones()
    {
        // The GUID folder is not created here, so the save has to create it.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "sample.xml");
        HelperSample sample = new HelperSample { Name = "Example", Count = 3 };
        Helper<HelperSample>.SaveToXmlFile(sample, path);
        HelperSample loaded = Helper<HelperSample>.LoadFromXmlFile(path);
        // The loaded copy is already in memory, so the folder can be removed before the asserts.
        Directory.Delete(Path.GetDirectoryName(path), true);
        Assert.Equal("Example", loaded.Name);
        Assert.Equal(3, loaded.Count);

        HelperSample copy = Helper<HelperSample>.Clone(sample);
        Assert.NotSame(sample, copy);
        Assert.Equal("Example", copy.Name);
    }
}

public class ExManagerTests
{
    [Fact]
    public void LogsMessagesAndCutsTheFileBackAtItsLimit()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "test.log");
        ExManager.LogFilePath = path;
        // The length check below treats this limit as 1024 bytes and allows 100 bytes of slack.
        // Forty lines overflow it, so the start of the file, including "first message", is cut
        // away and replaced by the marker line.
        ExManager.LogFileSizeLimit = 1;
        ExManager.LogMessage("first message");
        Assert.Contains("first message", File.ReadAllText(path));
        for (int i = 0; i < 40; i++)
            ExManager.LogMessage("line {0} of a log that grows past its limit", i);
        string text = File.ReadAllText(path);
        Assert.StartsWith("... EARLIER LOG DATA DELETED ...", text);
        Assert.DoesNotContain("first message", text);
        Assert.True(new FileInfo(path).Length <= 1024 + 100);
        // The limit is static and shared by every later user of ExManager, so it is reset here.
        ExManager.LogFileSizeLimit = 0;
        Directory.Delete(Path.GetDirectoryName(path), true);
    }

    [Fact]
    public void EventListKeepsTheNewestEventsInOrder()
    {
        // With room for three events, the fourth one pushes out "a". The format arguments are
        // filled in, and each listed event follows a CRLF and a space.
        ExManager.SetEventListSize(3);
        ExManager.AddEvent("a");
        ExManager.AddEvent("b {0}", 1);
        ExManager.AddEventTag("c{0}", "!");
        ExManager.AddEvent("d");
        Assert.Equal("\r\n b 1\r\n c!\r\n d\r\n", ExManager.ListEvents());
    }
}
