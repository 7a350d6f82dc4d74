using System.IO;
using Fenrerix;

/// <summary>
/// Lays down the project "Example" in a database folder, its problem reports (priority = number) saved through
/// PrtrackerInterface as the server saves them (database row and .xml copy). Repair.Tests and
/// HtmlGenerator.Tests both compile this file.
/// </summary>
public static class ExampleProject
{
    public static ProjectConfiguration Create(string databaseFolder, params string[] titles)
    {
        Directory.CreateDirectory(databaseFolder + "/Example");
        ProjectConfiguration configuration = new ProjectConfiguration();
        configuration.Name = "Example";
        configuration.Folder = "Example";
        configuration.DatabaseProvider = "Microsoft.Jet.OLEDB.4.0";
        Helper<ProjectConfiguration>.SaveToXmlFile(configuration, databaseFolder + "/Example/ProjectConfiguration.xml");
        PrtrackerInterface server = new PrtrackerInterface(databaseFolder);
        server.CreateDB("Example");
        for (int number = 1; number <= titles.Length; number++)
        {
            ProblemReport problemReport = new ProblemReport();
            problemReport.Number = number;
            problemReport.Title = titles[number - 1];
            problemReport.Priority = number;
            problemReport.Originator = "tester";
            problemReport.StatusID = (int)Status.New;
            server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(problemReport), "Example", "tester", (int)Fenrerix.Action.Originate);
        }
        return configuration;
    }
}
