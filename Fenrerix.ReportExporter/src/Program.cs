/*
 * Runs a report export driven by command-line arguments. Main first sets up resource strings and
 * error reporting. ProcessCommandLineArguments then parses name=value arguments into
 * CurrentReportSettings and loads the settings file, the saved queries and views, and the key
 * file. From these it derives the WHERE clause, select list, ORDER BY and database path before
 * ExportReport runs the report and writes it to the requested file. All state lives in static
 * fields, so call order matters: DatabaseFolder is known only after ReadSettings, and project
 * lookups need Key to be loaded first.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using DataDynamics.ActiveReports;
using System.Security.Principal;

namespace Fenrerix
{
    static class Program
    {
        /// <summary>
        /// Loaded from the key file in the database folder; its ProjectList maps project names to
        /// folder names for GetProjectFolder, so it must be set before any project lookup.
        /// </summary>
        public static Key Key;
        /// <summary>
        /// Resource strings; created first in Main because the QuerySettings and StandardFields
        /// constructors read labels from it.
        /// </summary>
        public static PrtrackerStrings Text;
        /// <summary>
        /// Saved queries, replaced from QuerySettings.xml in the user folder when that file exists;
        /// otherwise the defaults from the QuerySettings constructor stay.
        /// </summary>
        public static QuerySettings QuerySettings;
        /// <summary>
        /// Saved views, loaded the same way; GetOrderByString looks up the chosen query's view
        /// here.
        /// </summary>
        public static ViewSettings ViewSettings;

        /// <summary>
        /// Its Username replaces the [$CurrentUser] placeholder when query rules are turned into
        /// SQL.
        /// </summary>
        public static User User;

        private static ConnectionMode ConnectionMode; // Not used
        /// <summary>
        /// Root folder for the key file, the project folders and reports.cfg; it is set only by
        /// ReadSettings, from the deserialized Settings, and stays null if the settings file is
        /// missing.
        /// </summary>
        private static string DatabaseFolder;

        /// <summary>
        /// Gets the common applications folder that is assigned to PR-Tracker
        /// </summary>
        /// <value>The common applications folder.</value>
        public static string CommonAppDataFolder
        {
            get
            {
                // Machine-wide common application data folder plus a fixed subfolder; a settings
                // file name given without a backslash is looked up here.
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker";
            }
        }

        /// <summary>
        /// Gets the user application data folder that is assigned to PR-Tracker
        /// </summary>
        /// <value>The user application folder.</value>
        public static string UserAppDataFolder
        {
            get
            {
                // Per-user local application data folder plus the same subfolder;
                // QuerySettings.xml and ViewSettings.xml are read from here.
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\PR-Tracker";
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Init resource strings.
            Text = new PrtrackerStrings();

            // Set ExManager properties.
            ExManager.ErrorDialogMessage = Text.MsgUnexpectedError;
            // These error dialog labels come from Text, which is why the strings are created
            // before anything else.
            ExManager.SendButtonText = Text.SendWAmp;
            ExManager.DontSendButtonText = Text.DontSendWAmd;
            ExManager.ShowErrorInformationButtonText = Text.ShowErrorInformationWAmp;
            ExManager.ErrorDialogCaption = Text.SendZenbetoErrorInformation;
            // All of this is set before the command line is processed, so every later step already
            // runs with these values in place.
            ExManager.AddConfigurationValue("WindowsVersion", ExManager.GetWindowsVersion());
            ExManager.ExceptionLoggerAsmx = "http://www.errorreports.example/ExceptionManagementService/ExceptionLogger.asmx";
            ExManager.PrtrackerProjectFolder = "PR-Tracker Exceptions";
            ExManager.AddConfigurationValue("Component", "Zenbeto.HtmlGenerator.exe");
            ExManager.LogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker\HtmlGenerator.log";

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Does all the remaining work: parsing, loading and the export itself.
            ProcessCommandLineArguments();
        }

        private static void ProcessCommandLineArguments()
        {
            // The first element is the program path; every element is tested against all patterns
            // below, and a later argument overrides an earlier one for the same setting.
            string[] argv = Environment.GetCommandLineArgs();
            for (int i = 0; i < argv.Length; i++)
            {
                // Any argument containing .xml names the settings file that ReadSettings opens
                // later, e.g. a bare proj.xml resolves to <CommonAppDataFolder>\proj.xml.
                if (argv[i].Contains(".xml") == true)
                {
                    // Check if the path was part of the argument. this will specify a specific project folder
                    if (argv[i].Contains(@"\"))
                        Program.IniSettingsFilename = argv[i];
                    else
                        Program.IniSettingsFilename = Program.CommonAppDataFolder + @"\" + argv[i];
                }
                // Each Substring skips exactly the prefix length, e.g. project=Alpha drops the 8
                // characters of project= and gives Alpha; this requires the prefix to start the
                // argument.
                if (argv[i].Contains("project=") == true)
                {
                    Program.CurrentReportSettings.ProjectName = argv[i].Substring(8);
                }
                if (argv[i].Contains("query=") == true)
                {
                    Program.CurrentReportSettings.QueryName = argv[i].Substring(6);
                }
                if (argv[i].Contains("report=") == true)
                {
                    Program.CurrentReportSettings.ReportName = argv[i].Substring(7);
                }
                if (argv[i].Contains("htmlreportname=") == true)
                {
                    // Skips the 15 characters of htmlreportname=; the last three characters of
                    // this name later pick the export format in GetExportType.
                    Program.CurrentReportSettings.HTMLReportName = argv[i].Substring(15);

                    // We need to prepend the startup path to htmlreportname
                    if (Program.CurrentReportSettings.HTMLReportName.Contains(@"\") == false)
                    {
                        // A bare file name such as out.pdf becomes <startup folder>\out.pdf, so
                        // the output is written next to the executable.
                        Program.CurrentReportSettings.HTMLReportName = Application.StartupPath + @"\" + Program.CurrentReportSettings.HTMLReportName;
                    }
                }
                if (argv[i].Contains("startdate=") == true)
                {
                    Program.CurrentReportSettings.StartDate = argv[i].Substring(10);
                }
                if (argv[i].Contains("enddate=") == true)
                {
                    Program.CurrentReportSettings.EndDate = argv[i].Substring(8);
                }
                if (argv[i].Contains("weeks=") == true)
                {
                    // weeks=N replaces both dates: EndDate is today and StartDate is N×7 days
                    // back, e.g. weeks=2 starts 14 days ago; both use the current culture's short
                    // date format, and a non-numeric N throws.
                    Program.CurrentReportSettings.EndDate = DateTime.Today.ToShortDateString();
                    Program.CurrentReportSettings.StartDate = DateTime.Now.AddDays(-(7.0 * double.Parse(argv[i].Substring(6)))).ToShortDateString();
                }
            }

            // Order matters: ReadSettings sets DatabaseFolder, which Key.Load and the project
            // lookups below need, and the query and view settings must exist before the default
            // query name and the ORDER BY are worked out.
            ReadSettings();
            InitQuerySettings();
            InitViewSettings();

            // If the query name isn't passed in then use the default query name
            if (Program.CurrentReportSettings.QueryName == null)
                Program.CurrentReportSettings.QueryName = Program.QuerySettings.ListAllProblems.Name;

            // The key must be loaded before GetWhereClause and GetProjectDatabase, which map the
            // project name to a folder through Key.ProjectList.
            Program.Key = Key.Load(Program.DatabaseFolder + @"\prtracker.key");
            Program.CurrentReportSettings.WhereClause = Program.GetWhereClause();
            Program.CurrentReportSettings.SelectFields = Program.GetSelectString();
            Program.CurrentReportSettings.OrderBy = Program.GetOrderByString();
            Program.CurrentReportSettings.ProjectDatabasePathname = Program.GetProjectDatabase(Program.CurrentReportSettings.ProjectName);
            Program.ExportReport();

            Application.ExitThread();
        }

        private static void InitQuerySettings()
        {
            // Defaults are built before loading so a FileNotFoundException still leaves usable
            // settings; any other load error propagates.
            Program.QuerySettings = new QuerySettings();
            try
            {
                Program.QuerySettings = Helper<QuerySettings>.LoadFromXmlFile(Program.UserAppDataFolder + @"\QuerySettings.xml");
            }
            catch (FileNotFoundException)
            {
                // That's ok, it just means the preferences file hasn't been saved yet.
            }
        }

        private static void InitViewSettings()
        {
            // Same pattern as InitQuerySettings: defaults first, replaced only when
            // ViewSettings.xml loads.
            Program.ViewSettings = new ViewSettings();
            try
            {
                Program.ViewSettings = Helper<ViewSettings>.LoadFromXmlFile(Program.UserAppDataFolder + @"\ViewSettings.xml");
            }
            catch (FileNotFoundException)
            {
                // That's ok, it just means the preferences file hasn't been saved yet.
            }
        }

        /// <summary>
        /// Linear, case-sensitive search of the key's project list; returns the first match's
        /// folder, or an empty string when no project has that name.
        /// </summary>
        private static string GetProjectFolder(string projectName)
        {
            foreach (ProjectItem projectItem in Program.Key.ProjectList)
            {
                if (projectItem.Name == projectName)
                {
                    return projectItem.Folder;
                }
            }
            return "";
        }

        public static ProjectConfiguration GetProjectConfiguration(string projectFolder)
        {
            // Folder Alpha, for example, gives <DatabaseFolder>\Alpha\ProjectConfiguration.xml.
            string projectFilename = Program.DatabaseFolder + @"\" + projectFolder + @"\ProjectConfiguration.xml";
            ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(projectFilename);
            return projectConfiguration;
        }

        private static string GetProjectDatabase(string projectName)
        {
            string projectFolder = Program.GetProjectFolder(projectName);
            ProjectConfiguration projectConfiguration = Program.GetProjectConfiguration(Program.GetProjectFolder(projectName));
            // The Jet 4.0 provider means a Jet database file, <DatabaseFolder>\Alpha\Alpha.mdb for
            // folder Alpha; any other provider gives Alpha.mdf in the same place.
            if (projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
            {
                return Program.DatabaseFolder + @"\" + projectFolder + @"\" + projectFolder + @".mdb";
            }
            return Program.DatabaseFolder + @"\" + projectFolder + @"\" + projectFolder + @".mdf";
        }

        private static string GetWhereClause()
        {
            // Field types for the rules come from this project's configuration, so the same saved
            // query can produce different SQL for different projects.
            string projectFolder = Program.GetProjectFolder(Program.CurrentReportSettings.ProjectName);
            ProjectConfiguration projectConfiguration = Program.GetProjectConfiguration(projectFolder);
            // An unknown query name falls back to the list-all query, whose empty condition gives
            // an empty WHERE clause.
            Query query = Program.QuerySettings.GetQuery(Program.CurrentReportSettings.QueryName);
            return query.SqlWhereClause(projectConfiguration);
        }

        private static string GetSelectString()
        {
            string fields = string.Empty;
            Query query = Program.QuerySettings.GetQuery(Program.CurrentReportSettings.QueryName);
            // Each rule's field joins the select list, e.g. rules on Title and Assigned To give
            // [Problem Reports].Title,[Problem Reports].[Assigned To]; names with a space need
            // brackets, and Status Abbreviation is read from the StatusLookUp table instead.
            foreach (QueryRule queryRule in query.Rules)
            {
                if (queryRule.FieldName.Contains(" "))
                {
                    if (queryRule.FieldName == "Status Abbreviation")
                        fields = fields + "[StatusLookUp].[StatusAbbreviation],";
                    else
                        fields = fields + "[Problem Reports].[" + queryRule.FieldName + "],";
                }
                else
                {
                    fields = fields + "[Problem Reports]." + queryRule.FieldName + ",";
                }
            }
            if (fields != "")
            {
                // Drops the trailing comma; with no rules the result stays empty.
                fields = fields.Substring(0, fields.Length - 1);
            }
            return fields;
        }

        private static string GetOrderByString()
        {
            Query query = Program.QuerySettings.GetQuery(Program.CurrentReportSettings.QueryName);
            // The view's sort field and direction are used. The result is empty when the query
            // has no view or the view no longer exists.
            if (query.View != null)
            {
                // Example: a view sorted on Priority descending yields [Problem
                // Reports].[Priority] DESC; an ascending sort adds no suffix.
                View view = Program.ViewSettings.GetView(query.View);
                if (view != null)
                    return "[Problem Reports].[" + view.SortField + "]" + (view.SortDirection == SortDirection.Descending ? " DESC" : "");
                else
                    return "";

            }
            return "";
        }

        #region PrintReport Code        
        private static void ExportReport()
        {
            // The report configuration list is read from reports.cfg in the database folder.
            Program.ReportConfiguationList = Helper<ReportConfiguration>.LoadFromXmlFile(Program.DatabaseFolder + @"\reports.cfg");
            Reports reports = new Reports();
            // A report file name without a backslash is resolved against DatabaseFolder.
            if (Program.CurrentReportSettings.ReportFilename.Contains(@"\") == false)
            {
                Program.CurrentReportSettings.ReportFilename = Program.DatabaseFolder + @"\" + Program.CurrentReportSettings.ReportFilename;
            }
            DataDynamics.ActiveReports.ActiveReport3 report = new DataDynamics.ActiveReports.ActiveReport3();
            // LoadReport receives the settings carrying the WHERE clause, select list, ORDER BY
            // and database path prepared earlier; its result is cast back to ActiveReport3.
            report = (ActiveReport3)reports.LoadReport(Program.CurrentReportSettings, report);

            // The license is applied before Run, and Run comes before the export, which writes the
            // generated report to HTMLReportName.
            report.SetLicense(reports.ReportLicense);
            report.Run();

            reports.ExportReport(report, GetExportType(Program.CurrentReportSettings.HTMLReportName), Program.CurrentReportSettings.HTMLReportName);
        }

        private static ExportType GetExportType(string filename)
        {
            // The extension is taken from HTMLReportName and compared case-sensitively on its last
            // three characters: out.pdf gives pdf and so Pdf, while out.html gives tml and OUT.PDF
            // gives PDF, both falling to Html.
            string extension = Program.CurrentReportSettings.HTMLReportName.Substring(Program.CurrentReportSettings.HTMLReportName.Length - 3);
            switch (extension)
            {
                case "xls":
                    return ExportType.Xls;
                case "txt":
                    return ExportType.Text;
                case "rtf":
                    return ExportType.Rtf;
                case "pdf":
                    return ExportType.Pdf;
                default:
                    return ExportType.Html;
            }
        }
        #endregion

        #region Settings
        /// <summary>
        /// Replaced whole by ReadSettings when the settings file deserializes; otherwise this
        /// default instance stays.
        /// </summary>
        public static Settings Settings = new Settings();
        /// <summary>
        /// Set from the .xml command-line argument.
        /// </summary>
        private static string IniSettingsFilename;
        public static void ReadSettings()
        {
            XmlSerializer mySerializer = new XmlSerializer(typeof(Settings));

            FileStream myFileStream = null;
            try
            {
                // To read the file, create a FileStream.
                myFileStream = new FileStream(Program.IniSettingsFilename, FileMode.Open);
                // Call the Deserialize method and cast to the object type.
                XmlTextReader xr = new XmlTextReader(myFileStream);
                // With no resolver the reader does not fetch external DTDs or entities referenced
                // by the file.
                xr.XmlResolver = null;
                // Only FileNotFoundException is swallowed, leaving the default Settings and a null
                // DatabaseFolder; other errors such as malformed XML propagate after finally
                // closes the stream.
                Program.Settings = (Settings)mySerializer.Deserialize(xr);
                Program.DatabaseFolder = Program.Settings.DatabaseFolder;
            }
            catch (FileNotFoundException)
            {
            }
            finally
            {
                if (myFileStream != null)
                    myFileStream.Close();
            }
        }
        #endregion        
        /// <summary>
        /// Replaced from reports.cfg by ExportReport.
        /// </summary>
        private static ReportConfiguration ReportConfiguationList = new ReportConfiguration();
        /// <summary>
        /// Filled by the command-line parser, then completed with the query-derived SQL parts and
        /// the database path before the export.
        /// </summary>
        private static ReportSettings CurrentReportSettings = new ReportSettings();
    }
}
