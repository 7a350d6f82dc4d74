/*
 * Starts a tool that turns problem reports from a project database into static HTML pages, and
 * holds the helpers that tool uses. Main loads the settings, the query and view lists, the
 * recent-file list and the key into static fields, and reads the command line. It then either
 * opens the form or, in silent mode, validates the loaded .prh settings and generates pages
 * directly. GenerateHTMLFiles runs the chosen query. It fills the detail template once per row
 * through FillInPlaceHolders, then builds one list page by repeating a row taken from the list
 * template. Main must fill the shared static state before any generation or validation method
 * runs.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Infragistics.Win;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Net;


namespace Fenrerix
{
    internal static class Program
    {
        /// <summary>
        /// Static state shared by Main, the form and the generation helpers. Everything here is
        /// filled during Main before the form or silent generation uses it.
        /// </summary>
        public static ConnectionMode ConnectionMode;
        public static string DatabaseFolder;
        public static Key Key;
        /// <summary>
        /// Created up front so a default instance is still in place when ReadSettings finds no
        /// Settings.xml.
        /// </summary>
        public static Settings Settings=new Settings();
        public static PrtrackerStrings Text;
        public static QuerySettings QuerySettings;
        public static ViewSettings ViewSettings;
        /// <summary>
        /// The .prh settings loaded from the command line. The form may replace them. Silent mode
        /// passes them straight to ValidateDataEntry and GenerateHTMLFiles.
        /// </summary>
        public static PrhSettings CurrentPrhSettings;
        public static string CurrentPrhPathname = "";
        /// <summary>
        /// Set by a "/s" argument. When true, no window is shown and validation failures only
        /// return false.
        /// </summary>
        public static bool IsSilent = false;
        public static bool IsFromCommandLine = false;
        public static User User;
        public static RecentFileSettings recentFileSettings;
        public static string StatusMessage = "";

        [STAThread]
        private static void Main()
        {
            try
            {
 
                Text = new PrtrackerStrings();
                
                // The error dialog captions come from the localized strings, so Text must be
                // created before this block.
                ExManager.ErrorDialogMessage = Text.MsgUnexpectedError;
                ExManager.SendButtonText = Text.SendWAmp;
                ExManager.DontSendButtonText = Text.DontSendWAmd;
                ExManager.ShowErrorInformationButtonText = Text.ShowErrorInformationWAmp;
                ExManager.ErrorDialogCaption = Text.SendPrtrackerErrorInformation;
                // Configuration values added here are attached to every exception that ExManager
                // logs or reports.
                ExManager.AddConfigurationValue("WindowsVersion", ExManager.GetWindowsVersion());
                
                ExManager.ExceptionLoggerAsmx = "http://www.errorlog.example/ExceptionManagementService/ExceptionLogger.asmx";
                ExManager.PrtrackerProjectFolder = "PR-Tracker Exceptions";
                ExManager.AddConfigurationValue("Component","Prtracker.HtmlGenerator.exe");
                ExManager.LogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker\HtmlGenerator.log";
                
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Settings must be read before Settings.IsServer is recorded below and before
                // DatabaseFolder is chosen.
                ReadSettings();
                ExManager.AddConfigurationValue("IsServer", Settings.IsServer.ToString());
                ReadRecentPrhFilesList(); 
                // Element 0 is the executable path. Every element is checked, so if more than one
                // argument contains ".prh", the last one wins.
                string[] commandLineArgs = Environment.GetCommandLineArgs();   
                string prhPathfile="";
                for (int i = 0; i < commandLineArgs.Length; i++)
                {
                    if (commandLineArgs[i].Contains(".prh"))
                    {
                        IsFromCommandLine=true;
                        prhPathfile=commandLineArgs[i];
                        // A load failure here is caught by the outer handler, so no window opens.
                        CurrentPrhSettings = Helper<PrhSettings>.LoadFromXmlFile(prhPathfile);
                        CurrentPrhPathname = prhPathfile;
                    }
                    // The comparison is case-insensitive, so "/S" also selects silent mode.
                    if (commandLineArgs[i].ToLower() == "/s")
                    {
                        IsSilent=true;
                    }
                }
                                           
                InitQuerySettings();
                InitViewSettings();
                                
                // A server install uses the configured database folder. Otherwise a fixed folder
                // under the machine-wide application data is used.
                if (Settings.IsServer) DatabaseFolder = Settings.DatabaseFolder;
                else DatabaseFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker\PRTRACKERDB";
                // The key is loaded from the database folder, so DatabaseFolder must be set first.
                // Its project list backs GetProject and VerifyProject.
                Key = Key.Load(DatabaseFolder + "\\prtracker.key");
                User = Key.GetUser(Settings.User);
                
                if (!IsSilent)
                {
                    Application.Run(new HTMLGeneratorForm());
                }
                else{
                    // Silent mode depends on a .prh argument having set CurrentPrhSettings.
                    // Passing a null form makes validation report failure only by its return
                    // value.
                    if (ValidateDataEntry(CurrentPrhSettings,null))
                    {
                        GenerateHTMLFiles(CurrentPrhSettings,null,prhPathfile);
                    }
                    // No message loop was started in this branch, so the process ends when Main
                    // returns.
                    Application.Exit();
                }
            }
            catch (Exception exception)
            {
                // Any failure during startup or silent generation is both logged and shown to the
                // user.
                ExManager.LogException(exception);
                ExManager.DisplayException(exception);
            }
        }


        /// <summary>
        /// Machine-wide data folder that holds Settings.xml and the log. It has no trailing
        /// backslash, so callers add one.
        /// </summary>
        public static string CommonAppDataFolder
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker"; }
        }

        /// <summary>
        /// Per-user local data folder that holds the query, view and recent-file XML and the
        /// default PRH folder.
        /// </summary>
        public static string UserAppDataFolder
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\PR-Tracker"; }
        }

        
        /// <summary>
        /// Deserializes Settings.xml from the machine-wide folder into the static Settings. Only a
        /// missing file is absorbed: the default Settings instance is kept and an event tag is
        /// recorded. Other errors reach Main's handler. The finally block closes the stream on
        /// every path.
        /// </summary>
        public static void ReadSettings()
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Settings));
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(
                    CommonAppDataFolder + @"\Settings.xml",
                    FileMode.Open);
                XmlReader xmlReader = new XmlTextReader(fileStream);
                Settings = (Settings)xmlSerializer.Deserialize(xmlReader);
            }
            catch (FileNotFoundException)
            {
                ExManager.AddEventTag("File not found: {0}\\Settings.xml", CommonAppDataFolder);
            }
            finally
            {
                if (fileStream != null) fileStream.Close();
            }
        }



        /// <summary>
        /// Starts from a new ViewSettings so the default is kept when ViewSettings.xml doesn't
        /// exist. A missing file only adds an event tag.
        /// </summary>
        private static void InitViewSettings()
        {
            ExManager.AddEventTag("InitViewSettings");
            ViewSettings = new ViewSettings();
            try
            {
                ViewSettings = Helper<ViewSettings>.LoadFromXmlFile(UserAppDataFolder + "\\ViewSettings.xml");
            }
            catch (FileNotFoundException)
            {
                ExManager.AddEventTag("File not found: {0}\\ViewSettings.xml", UserAppDataFolder);
            }
        }

        /// <summary>
        /// Mirrors InitViewSettings for QuerySettings.xml. A missing file leaves a fresh
        /// QuerySettings in place, so callers can still read QuerySettings.ListAllProblems.
        /// </summary>
        private static void InitQuerySettings()
        {
            ExManager.AddEventTag("InitQuerySettings");
            QuerySettings = new QuerySettings();
            try
            {
                QuerySettings = Helper<QuerySettings>.LoadFromXmlFile(UserAppDataFolder + "\\QuerySettings.xml");
            }
            catch (FileNotFoundException)
            {
                ExManager.AddEventTag("File not found: {0}\\QuerySettings.xml", UserAppDataFolder);
            }
        }

        /// <summary>
        /// Reads the whole file line by line, ending each line with "\n". Both "\r\n" and "\n"
        /// endings therefore come out as "\n", which WriteToTextFile later splits on. The method
        /// returns 0 on success and -1 on any exception. output is reset first, so a missing file
        /// leaves it empty.
        /// </summary>
        private static long ReadFromTextFile(string filePath, ref string output)
        {
            output = "";
            string str;
            try
            {
                FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                StreamReader streamReader = new StreamReader(fileStream);
                while ((str = streamReader.ReadLine()) != null)
                    output = output + str + "\n";
                streamReader.Close();
                return 0;
            }
            catch 
            {
                return -1;
            }
        }

        /// <summary>
        /// Fills the lowercase project-name and problem-count tags and the date and time tags. It
        /// uses the short date format, unlike the long format used in FillInPlaceHolders.
        /// </summary>
        private static string ReplaceDefaultPlaceHolders(string input, string projectName, string count)
        {
            input = input.Replace("[$projectname]", projectName);
            input = input.Replace("[$problemcount]", count);
            input = input.Replace("[@Date]", DateTime.Now.Date.ToShortDateString());
            input = input.Replace("[@Time]", DateTime.Now.ToShortTimeString());
            return input;
        }

        public static string MakeHyperlink(string url, string linkText)
        {
            // A URL without a scheme, such as www.example.com, is taken as a web address.
            Uri absoluteUri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out absoluteUri)) url = "http://" + url;
            return string.Format("{0}\"{1}\"{2}{3}{4}", "<a href=", WebUtility.HtmlEncode(url), ">", WebUtility.HtmlEncode(linkText), "</a>");
        }

        /// <summary>
        /// Returns the hyperlinks whose FieldName matches exactly, keeping their order in the
        /// report's list.
        /// </summary>
        private static List<Hyperlink> GetFieldHyperlinks(string fieldName, List<Hyperlink> hyperlinks)
        {
            List<Hyperlink> fieldHyperlinks = new List<Hyperlink>();
            foreach (Hyperlink hyperlink in hyperlinks)
            {
                if (hyperlink.FieldName == fieldName)
                    fieldHyperlinks.Add(hyperlink);
            }
            return fieldHyperlinks;
        }

        /// <summary>
        /// Splices HTML anchors into a memo value and encodes the plain text between them with
        /// TextToHtml. Each hyperlink's Start and End are inclusive character positions of the text
        /// the link replaces. The links must be in ascending order and must not overlap, or
        /// Substring throws. Example: "see abc here" with Start 4 and End 6 gives TextToHtml("see
        /// ") + anchor + TextToHtml(" here"), and position moves to 7.
        /// </summary>
        private static string InsertHyperlinksToMemoField(ProblemReport problemReport, string fieldName, string fieldValue)
        {
            if (fieldValue == "" || fieldValue == null) return "";

            int position = 0;
            string output = string.Empty;
            List<Hyperlink> hyperlinks = GetFieldHyperlinks(fieldName, problemReport.Hyperlinks);
            if (hyperlinks.Count == 0)
            {
                // Without links, the whole value only needs encoding.
                return TextToHtml(fieldValue);
            }
            foreach (Hyperlink hyperlink in hyperlinks)
            {
                output += TextToHtml(fieldValue.Substring(position, hyperlink.Start - position));
                output += MakeHyperlink(hyperlink.Url, hyperlink.LinkText);
                position = hyperlink.End + 1;

            }
            output += TextToHtml(fieldValue.Substring(position));


            return output;
        }

        /// <summary>
        /// Escapes angle brackets and turns line breaks into &lt;br&gt;. "\r\n" is replaced before
        /// "\n", so a CRLF pair becomes one &lt;br&gt; rather than two.
        /// </summary>
        private static string TextToHtml(string text)
        {
            text = text.Replace("<", "&lt;");
            text = text.Replace(">", "&gt;");

            text = text.Replace("\r\n", "<br>");
            text = text.Replace("\n", "<br>");
            return text;
        }

        /// <summary>
        /// Maps a label to its field name. Configured fields are checked first, with a
        /// case-insensitive match where the first hit wins. Otherwise the lookup goes to
        /// StandardFields.
        /// </summary>
        private static string FieldLabelToName(string label, ProjectConfiguration projectConfiguration)
        {
            //If a field has been renamed in a project configuration, then it will have a fieldname of something other than the default
            foreach (Field field in projectConfiguration.ProblemReportConfiguration.Fields)
            {
                if (field.Label.ToLower() == label.ToLower())
                {
                    return field.Name;
                }
            }

            return StandardFields.GetFieldName(label);  // Not found in custom labels; then it must be a standard label.
        }

        /// <summary>
        /// Reverse of FieldLabelToName. It matches the field name case-insensitively against
        /// configured fields, then falls back to the standard label.
        /// </summary>
        public static string FieldNameToLabel(string name, ProjectConfiguration projectConfiguration)
        {
            //If a field has been renamed in a project configuration, then it will have a fieldname of something other than the default
            foreach (Field dr in projectConfiguration.ProblemReportConfiguration.Fields)
            {
                if (dr.Name.ToLower() == name.ToLower())
                {
                    return dr.Label;
                }
            }
            return StandardFields.GetFieldLabel(name);  // Not found in custom labels; then it must be a standard label.
        }

        /// <summary>
        /// The parameter holds a field name, not a type. The returned type name is compared by
        /// callers against FieldType values converted to strings.
        /// </summary>
        private static string FieldNameToType(string type, ProjectConfiguration projectConfiguration)
        {
            //If a field has been renamed in a project configuration, then it will have a fieldname of something other than the default
            foreach (Field dr in projectConfiguration.ProblemReportConfiguration.Fields)
            {
                if (dr.Name.ToLower() == type.ToLower())
                {
                    return dr.Type.ToString();
                }
            }
            return StandardFields.GetFieldType(type).ToString();  // Not found in custom labels; then it must be a standard label.
        }

        /// <summary>
        /// Replaces "[$Label]" tags in one template fragment with the values of one data row. Each
        /// column's name is mapped to its configured label. The column's field type then decides
        /// the formatting and which tag suffixes are recognised. The date and time tags are filled
        /// only after every column has been processed.
        /// </summary>
        private static string FillInPlaceHolders(DataRow dataRow, DataColumnCollection columns, string contentDetail, ProjectConfiguration projectConfiguration, ProblemReport problemReport)
        {
            string tag = "";
            string content = "";
            for (int index = 0; index < columns.Count; index++)
            {
                string fieldLabel = FieldNameToLabel(columns[index].ColumnName, projectConfiguration);
                string fieldName = columns[index].ColumnName;
                // Default text form of the cell. Only the final branch for ordinary field types
                // uses it, after HTML-encoding it.
                content = dataRow[index].ToString();

                tag = "[$" + fieldLabel + "]";
                if (FieldNameToType(fieldName, projectConfiguration) == FieldType.Memo.ToString())
                {
                    // Memo values get hyperlinks spliced in and line breaks turned into <br>,
                    // rather than plain encoding.
                    content = InsertHyperlinksToMemoField(problemReport, fieldName, dataRow[index].ToString());
                    contentDetail = contentDetail.Replace(tag, content);
                }
                else if (FieldNameToType(fieldName, projectConfiguration) == FieldType.NumberedChoice.ToString())
                {
                    if (contentDetail.Contains("[$" + fieldLabel + ":n]"))
                    {
                        tag = "[$" + fieldLabel + ":n]";
                        content = dataRow[index].ToString();
                        contentDetail = contentDetail.Replace(tag, content);
                    }
                    if (contentDetail.Contains("[$" + fieldLabel + ":s]"))
                    {
                        tag = "[$" + fieldLabel + ":s]";
                        // An empty cell gives empty text. This avoids Convert.ToInt32 on an empty
                        // string.
                        if (dataRow[index].ToString() != "")
                        {
                            content = GetNumberedChoiceInString(projectConfiguration, fieldName, Convert.ToInt32(dataRow[index].ToString()));
                        }
                        else
                        {
                            content = "";
                        }
                        contentDetail = contentDetail.Replace(tag, content);
                    }
                    if (contentDetail.Contains("[$" + fieldLabel + "]"))
                    {
                        tag = "[$" + fieldLabel + "]";
                        if (dataRow[index].ToString() != "")
                        {
                            content = dataRow[index].ToString() + " " + GetNumberedChoiceInString(projectConfiguration, fieldName, Convert.ToInt32(dataRow[index].ToString()));
                        }
                        else
                        {
                            content = "";
                        }
                        contentDetail = contentDetail.Replace(tag, content);
                    }
                }
                else if (FieldNameToType(fieldName, projectConfiguration) == FieldType.SectionedNumber.ToString())
                {
                    // A sectioned number takes its value from the ProblemReport rather than from
                    // the data row, and converts it through DisplayValue. Only the bare tag is
                    // filled.
                    SectionedNumber sectionedNumber = new SectionedNumber();

                    sectionedNumber.DatabaseValue = problemReport.GetFieldValue(fieldName).ToString();
                    content = sectionedNumber.DisplayValue;
                    contentDetail = contentDetail.Replace(tag, content);
                }
                else if (FieldNameToType(fieldName, projectConfiguration) == FieldType.CheckBox.ToString())
                {
                    tag = "[$" + fieldLabel + "]";
                    // The bare tag and ":y" both give Yes or No, and ":t" gives True or False. The
                    // cast requires the cell to hold a boolean.
                    content = (bool)dataRow[index] ? "Yes" : "No";
                    contentDetail = contentDetail.Replace(tag, content);
                    if (contentDetail.Contains("[$" + fieldLabel + ":y]"))
                    {
                        tag = "[$" + fieldLabel + ":y]";
                        contentDetail = contentDetail.Replace(tag, content);
                    }
                    if (contentDetail.Contains("[$" + fieldLabel + ":t]"))
                    {
                        tag = "[$" + fieldLabel + ":t]";
                        content = (bool)dataRow[index] ? "True" : "False";
                        contentDetail = contentDetail.Replace(tag, content);
                    }
                }
                else
                    contentDetail = contentDetail.Replace(tag, WebUtility.HtmlEncode(content));
            }
            contentDetail = contentDetail.Replace("[@Date]", DateTime.Now.ToLongDateString());
            contentDetail = contentDetail.Replace("[@Time]", DateTime.Now.ToLongTimeString());
            return contentDetail;
        }

        

        /// <summary>
        /// Writes one pr&lt;Number&gt;.html per matching report. Unless the list template is the
        /// None choice, it then writes one list page linking to them. Output goes to HtmlDirectory,
        /// which is created if needed, and existing files with the same names are overwritten. When
        /// mainForm is null, as in silent mode, status text is skipped but the files are still
        /// written.
        /// </summary>
        public static void GenerateHTMLFiles(PrhSettings prhSettings,HTMLGeneratorForm mainForm,string prhPathfile)
        {
            if (!Directory.Exists(prhSettings.HtmlDirectory)) Directory.CreateDirectory(prhSettings.HtmlDirectory);
         
            ProjectItem project = GetProject(prhSettings.ProjectName);
            ProjectConfiguration projectConfiguration = GetProjectConfiguration(project.Folder);

            Query query;
            QueryRule queryRule;
            // The built-in "list all problems" name isn't stored in QuerySettings.QueryList. It
            // comes from QuerySettings.ListAllProblems, or, with no settings, from a query
            // matching every report with Number greater than 0.
            if (prhSettings.QueryName == Text.ListAllProblems)
            {
                if (QuerySettings == null)
                {
                    query = new Query();
                    query.Name = Text.ListAllProblems;
                    query.Condition = "B";
                    queryRule = new QueryRule("Number", "greater than", "0", "B");
                    query.Rules.Add(queryRule);
                }
                else
                {
                    query = QuerySettings.ListAllProblems;
                }
            }
            else query = QuerySettings.GetQuery(prhSettings.QueryName);

            View currentView = GetCurrentView(prhSettings.ViewName);

            // The sort field is bracket-quoted with any "]" doubled, so the whole name stays one
            // identifier. For example, sort field "Title", descending, ends the statement with
            // "ORDER BY [Problem Reports].[Title] DESC".
            string sqlSelectQuery = string.Format("{0}{1}{2}{3} {4}",
                                                  "SELECT * FROM  [Problem Reports]  INNER JOIN StatusLookup ON [Problem Reports].StatusId = StatusLookup.StatusId ",
                                                  query.SqlWhereClause(projectConfiguration), " ORDER BY ",
                                                  "[Problem Reports].[" + (currentView.SortField ?? "").Replace("]", "]]") + "]",
                                                  currentView.SortDirection == SortDirection.Descending ? "DESC" : "ASC");

            string databaseFileExtension = string.Empty;
            if (projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
            {
                databaseFileExtension = ".mdb";
            }
            // The database path is <DatabaseFolder>\<folder>\<folder>, plus ".mdb" only for the
            // Jet provider. For example, folder "Alpha" gives ...\Alpha\Alpha.mdb.
            ProjectDb projectDatabase = new ProjectDb(string.Format("{0}\\{1}\\{1}{2}", DatabaseFolder, project.Folder, databaseFileExtension));
            DataTable dataTable = projectDatabase.DoQuery(sqlSelectQuery);
            int rowCount = dataTable.Rows.Count;
            // With no matching rows, no files are written and any older output is left as it was.
            if (rowCount == 0)
            {
                if(mainForm!=null)
                {
                    mainForm.StatusBarMessage.Panels[0].Text = Text.MsgNoProblemReportToCreateHtml;
                }
            }
            else
            {
                DataRowCollection rows = dataTable.Rows;
                string contentDetail = "";
                string contentList = "";
                string remainstr = "";
                // Return codes are ignored. A missing template reads as empty text. The list
                // template path may be the None choice, in which case it is never used below.
                ReadFromTextFile(prhSettings.HtmlPRTemplate, ref contentDetail);
                ReadFromTextFile(prhSettings.HtmlPLTemplate, ref contentList);
                string filePath = "";

                string pathFile = "";
                string content = "";
                string content1 = "";
                string tbody = "";
                string result = "";
                string senderKey = "";
                string remainList = "";
                
                if (rowCount > 0)
                {
                    foreach (DataRow dataRow in rows)
                    {
                        DataRow row = dataRow;
                        // Memo hyperlinks and sectioned numbers need the full ProblemReport, which
                        // the flat query row lacks.
                        ProblemReport problemReport = projectDatabase.GetPrData((int)dataRow["Number"], projectConfiguration);
                        filePath = prhSettings.HtmlDirectory + @"\pr" + dataRow["Number"] + ".html";
                        //generate pr*.html
                        content = contentDetail;
                        content = FillInPlaceHolders(row, dataTable.Columns, content, projectConfiguration, problemReport);
                        // These mixed-case tags are replaced after the column tags, in every
                        // detail page.
                        content = content.Replace("[$ProjectName]", prhSettings.ProjectName);
                        content = content.Replace("[$ProblemCount]", rowCount.ToString());

                        if (mainForm != null)
                        {
                            mainForm.StatusBarMessage.Panels[0].Text = Text.MsgCreateHtmlFiles + "pr" + dataRow["Number"] + ".html";
                        }
                        // Generation runs on the UI thread, so pumping messages keeps the status
                        // bar and window responsive between files.
                        Application.DoEvents();

                        // Passing true makes each "\n" in the content be written as a full line
                        // ending.
                        WriteToTextFile(filePath, content, true);
                    }
                    // Errors from the GetPrData calls are kept on the database object and shown
                    // once after the loop.
                    if (projectDatabase.LastException != null) ExManager.DisplayException(projectDatabase.LastException);

                    remainList = "";
                    // The list template's first <tr>…</tr> is treated as a header and skipped. The
                    // second row becomes the per-report row template and is replaced by a marker.
                    // For example, "<tr><th>No</th></tr><tr><td>[$$Number]</td></tr>" gives a
                    // tbody of "<tr><td>[$$Number]</td></tr>".
                    tbody = GetFirstStringBetween(contentList, "<tr>", "</tr>", true, ref remainstr);
                    tbody = GetFirstStringBetween(remainstr, "<tr>", "</tr>", true, ref remainList);
                    // With no second row, tbody is empty and no marker is inserted, so the page is
                    // written without report rows.
                    if (tbody.Length >1)
                    {
                        contentList = contentList.Replace(tbody, "<%BodyList%>");
                    }
                    Application.DoEvents();
                    result = "";
                    string htmlPath = string.Empty;
                    if (prhSettings.HtmlPLTemplate != Text.None)
                    {
                        if (prhPathfile == "")
                        {
                            htmlPath = "ProblemList.html";
                        }
                        else
                        {
                            // The page is named after the .prh file, taken from the second-to-last
                            // piece after splitting on separators and dots.
                            // "C:\Reports\Weekly.prh" gives "Weekly.html", and "my.report.prh"
                            // gives "report.html".
                            string[] strArr = prhPathfile.Split(new char[] { '\\', '/', '.' });
                            htmlPath = strArr[strArr.Length - 2] + ".html";
                        }
                        if (mainForm != null)
                        {
                            mainForm.StatusBarMessage.Panels[0].Text = Text.MsgCreateHtmlFiles + htmlPath;
                        }
                        pathFile = prhSettings.HtmlDirectory + "\\" + htmlPath;
                        foreach (DataRow dataRow in rows)
                        {
                            DataRow row = dataRow;
                            ProblemReport problemReport = projectDatabase.GetPrData((int)dataRow["Number"], projectConfiguration);
                            content1 = tbody;
                            senderKey = "";
                            content1 = FillInPlaceHolders(row, dataTable.Columns, content1, projectConfiguration, problemReport);
                            // "[$$Number]" becomes a link to the report's detail page. A column
                            // tag "[$Number]" doesn't match it, because its '[' is followed by two
                            // '$'.
                            senderKey = "<a href=\"pr" + dataRow["Number"].ToString() + ".html\">" + dataRow["Number"].ToString() + "</a>";
                            content1 = content1.Replace("[$$Number]", senderKey);
                            // Rows are joined with "\n" in query order, which follows the view's
                            // sort.
                            result = result + content1 + "\n";
                        }
                        if (projectDatabase.LastException != null) ExManager.DisplayException(projectDatabase.LastException);
                        contentList = contentList.Replace("<%BodyList%>", result);
                        contentList = contentList.Replace("[@Date]", DateTime.Now.ToLongDateString());
                        contentList = contentList.Replace("[@Time]", DateTime.Now.ToLongTimeString());
                        contentList = contentList.Replace("[$ProjectName]", prhSettings.ProjectName);
                        contentList = contentList.Replace("[$ProblemCount]", rowCount.ToString());
                        WriteToTextFile(pathFile, contentList, true);

                    }



                }
            }
        }

        /// <summary>
        /// Turns a 1-based choice number into its text. Priority uses the priority settings, with a
        /// range check. Other fields use the Choices of the configured field whose name matches
        /// exactly. A number out of range, or an unknown field, gives "".
        /// </summary>
        private static string GetNumberedChoiceInString(ProjectConfiguration projectConfiguration, string fieldName, int number)
        {
            List<string> priorityChoices = projectConfiguration.ProblemReportConfiguration.PrioritySettings.Choices;
            if (fieldName == "Priority")
                return number >= 1 && number <= priorityChoices.Count ? priorityChoices[number - 1] : "";
            foreach (Field field in projectConfiguration.ProblemReportConfiguration.Fields)
            {
                if (field.Name == fieldName)
                {
                    int count = 1;
                    foreach (string choice in field.Choices)
                    {
                        if (count == number)
                        {
                            return choice;
                        }
                        count++;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Finds the first start marker and the first end marker in the input. It returns the text
        /// between them, or that text with both markers when wholeString is true, and puts
        /// everything after the end marker into remainString. Both outputs are empty when either
        /// marker is missing, the end comes first, or nothing lies between them;
        /// "&lt;tr&gt;&lt;/tr&gt;" is one example. For "x&lt;tr&gt;a&lt;/tr&gt;y", wholeString
        /// gives "&lt;tr&gt;a&lt;/tr&gt;" and remainString "y".
        /// </summary>
        private static string GetFirstStringBetween(string input, string start, string end, bool wholeString, ref string remainString)
        {
            string result = "";
            int startPosition = -1;
            int endPosition = -1;

            startPosition = input.IndexOf(start);
            endPosition = input.IndexOf(end);
            remainString = "";

            if (startPosition == -1 || endPosition == -1
                                || startPosition >= endPosition
                                || startPosition + start.Length >= endPosition)
            {
                return result;
            }

            if (wholeString)
            {
                result = input.Substring(startPosition, endPosition - startPosition + end.Length);
                remainString = input.Substring(endPosition + end.Length);
            }
            else
            {
                result = input.Substring(startPosition + start.Length, endPosition - startPosition - start.Length);
                remainString = input.Substring(endPosition + end.Length);
            }
            return result;
        }

        /// <summary>
        /// Returns the text up to the first end marker, with or without the marker. remainString
        /// skips one more character after the marker. For "ab|cd" with "|", wholeString gives "ab|"
        /// and remainString "d". When only one character follows the marker, remainString stays
        /// empty.
        /// </summary>
        private static string GetStringBefore(string input, string end, bool wholeString, ref string remainString)
        {
            string result = "";
            int endPosition = -1;
            remainString="";

            endPosition = input.IndexOf(end);
            
            if (endPosition == -1)
            {
                return result;
            }

            if (wholeString)
            {
                result = input.Substring(0, endPosition + end.Length);
                if (input.Length > endPosition + end.Length + 1) remainString = input.Substring(endPosition + end.Length + 1);
            }
            else
            {
                result = input.Substring(0, endPosition);
                if (input.Length > endPosition + end.Length + 1) remainString = input.Substring(endPosition + end.Length + 1);
            }
            return result;
        }

        /// <summary>
        /// Returns the text from the first start marker onward, with or without the marker.
        /// remainString gets the text before the marker. A missing marker leaves both empty.
        /// </summary>
        private static string GetStringAfter(string input, string start, bool wholeString, ref string remainString)
        {
            string result = "";
            int startPosition = -1;  

            startPosition = input.IndexOf(start);
            remainString = "";
            if (startPosition == -1)
            {
                return result;
            }

            if (wholeString)
            {
                result = input.Substring(startPosition);
                remainString = input.Substring(0,startPosition );
            }
            else
            {
                result = input.Substring(startPosition + start.Length);
                remainString = input.Substring(0,startPosition );
            }
            return result;
        }

        /// <summary>
        /// Each project keeps its ProjectConfiguration.xml in its own subfolder of the database
        /// folder. Load errors are not caught here.
        /// </summary>
        public static ProjectConfiguration GetProjectConfiguration(string projectFolder)
        {
            string projectConfigurationPathFile = DatabaseFolder + "\\" + projectFolder + "\\ProjectConfiguration.xml";

            ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(projectConfigurationPathFile);

            return projectConfiguration;
        }

        /// <summary>
        /// A bare file name with no backslash is placed in the per-user PRH folder, so "weekly.prh"
        /// becomes &lt;UserAppDataFolder&gt;\PRH\weekly.prh. Any path with a backslash is returned
        /// unchanged.
        /// </summary>
        public static string NameToPath(string fileName)
        {
            if (!fileName.Contains(@"\"))
            {
                return UserAppDataFolder + @"\PRH\" + fileName;
            }
            return fileName;
        }

        /// <summary>
        /// Reverse of NameToPath. A path inside the per-user PRH folder is shortened to its last
        /// segment, with a case-sensitive check. Any other path is returned whole.
        /// </summary>
        public static string PathToName(string pathName)
        {
            char charSgl = '\\';
            string[] strArr = null;
            int count = 0;
            strArr = pathName.Split(charSgl);
            count = strArr.Length;

            if (pathName.Contains(UserAppDataFolder + @"\PRH\") == true)
            {
                return strArr[count - 1];
            }
            return pathName;
        }

        /// <summary>
        /// Exact, case-sensitive name match against the key's projects. Returns null when none
        /// matches.
        /// </summary>
        public static ProjectItem GetProject(string projectName)
        {
            foreach (ProjectItem projectItem in Key.ProjectList)
            {
                if (projectItem.Name == projectName)
                    return projectItem;
            }
            return null;
        }

        /// <summary>
        /// FileMode.Create truncates or creates the file, so earlier content is always replaced.
        /// The result is always 0.
        /// </summary>
        public static long WriteToTextFile(string FilePath,string input)
        {
            FileStream fileStream = new FileStream(FilePath, FileMode.Create);
            StreamWriter streamWriter = new StreamWriter(fileStream);
            streamWriter.Write(input);
            streamWriter.Close();
            return 0;
        }


        /// <summary>
        /// With IsWriteLine true, the input is split on "\n" and each piece is written with
        /// WriteLine, so lines end with the platform newline. "a\nb" and "a\n" both produce
        /// complete lines, with no extra empty line for a trailing "\n". Empty input gives an empty
        /// file.
        /// </summary>
        public static long WriteToTextFile(string FilePath,string input, bool IsWriteLine)
        {
            string str1 = "";
            string str2 = "";
            int num = 0;
            if (IsWriteLine == false)
                WriteToTextFile(FilePath, input);
            else
            {
                FileStream fileStream = new FileStream(FilePath, FileMode.Create);
                StreamWriter streamWriter = new StreamWriter(fileStream);
                str1 = input;
                while (str1.Length > 0)
                {
                    num = str1.IndexOf("\n");
                    if (num >= 0)
                    {
                        str2 = str1.Substring(0, num);
                        str1 = str1.Substring(num + 1);
                    }
                    else
                    {
                        str2 = str1;
                        str1 = "";
                    }


                    streamWriter.WriteLine(str2);
                }
                streamWriter.Close();
            }
            return 0;
        }

        /// <summary>
        /// Applies the find and replace pairs by index, in order, so later pairs also act on text
        /// earlier pairs inserted. The loop runs over arrReplace's length, so arrFind must be at
        /// least as long.
        /// </summary>
        public static string ReplaceList(string template, string[] arrFind, string[] arrReplace)
        {
            string contentDetail = "";
            contentDetail = template;
            for (long index = 0; index < arrReplace.Length; index++)
                contentDetail = contentDetail.Replace(arrFind[index], arrReplace[index]);
            return contentDetail;
        }

        /// <summary>
        /// The localized default-view name maps to ViewSettings.DefaultView. Other names match
        /// case-insensitively, and null is returned when nothing matches.
        /// </summary>
        public static View GetCurrentView(string viewName)
        {
            if (viewName == Text.DefaultViewInHtml)
                return Program.ViewSettings.DefaultView;
            foreach (View view in Program.ViewSettings.ViewList)
            {
                if (view.Name.ToLower() == viewName.ToLower())
                {
                    return view;
                }
            }
            return null;
        }


       

        
        /// <summary>
        /// Loads into a temporary object because recentFileSettings is reset first. Only entries
        /// whose file still exists are copied over. A missing file or folder leaves an empty list.
        /// </summary>
        public static void ReadRecentPrhFilesList()
        {
            RecentFileSettings tempRecentFileSettings = new RecentFileSettings();
            recentFileSettings= new RecentFileSettings();
            try
            {
                tempRecentFileSettings = Helper<RecentFileSettings>.LoadFromXmlFile(UserAppDataFolder + @"\RecentPrhSettings.xml");

                foreach (RecentFile temp in tempRecentFileSettings.RecentFileList)
                {
                    if (File.Exists(temp.Pathname))
                    {
                        recentFileSettings.RecentFileList.Add(temp);
                    }
                }
            }
            catch (FileNotFoundException)
            {

            }
            catch (DirectoryNotFoundException)
            {

            }
        }

        /// <summary>
        /// Writes the current list back to the per-user XML file. Only FileNotFoundException is
        /// absorbed.
        /// </summary>
        public static void SaveRecentPrhFilesList()
        {
            try
            {
                Helper<RecentFileSettings>.SaveToXmlFile(recentFileSettings, UserAppDataFolder + @"\RecentPrhSettings.xml" );
            }
            catch(FileNotFoundException)
            {

            }
        }

        /// <summary>
        /// Puts the new path first and keeps at most 7 of the existing entries, for 8 in all. index
        /// reaches 9 on the eighth old entry, which stops the loop. The new path isn't checked
        /// against existing entries here.
        /// </summary>
        public static void AddRecentFiles(string fileName)
        {
            int index=1;
            RecentFile recentFile= new RecentFile();
            recentFile.Pathname = fileName;
            recentFile.Name = PathToName(fileName);

            List<RecentFile> recentFileList = new List<RecentFile>();
            recentFileList.Add(recentFile);
            foreach (RecentFile item in recentFileSettings.RecentFileList)
            {
                index++;
                if (index>8)  break;
                recentFile = new RecentFile();
                recentFile.Name= item.Name;
                recentFile.Pathname = item.Pathname;
                recentFileList.Add(recentFile);
            }
            recentFileSettings.RecentFileList = recentFileList;
        }

        /// <summary>
        /// Removes the first entry whose path matches case-insensitively, then saves. The break is
        /// needed because changing the list during foreach makes the next step of the enumeration
        /// throw.
        /// </summary>
        public static void DeleteFileFromRecentFilesList(string pathname)
        {
            foreach (RecentFile recentFile in recentFileSettings.RecentFileList)
            {
                if (recentFile.Pathname.ToLower() == pathname.ToLower())
                {
                    recentFileSettings.RecentFileList.Remove(recentFile);
                    break;
                }
            }
            SaveRecentPrhFilesList();
        }

        /// <summary>
        /// Moves a path to the front. A new front entry is built, then every other entry is copied
        /// in order, skipping exact, case-sensitive matches. The list size is not capped here.
        /// </summary>
        public static void ReorderRecentFilesList(string filename)
        {
            RecentFile tempRecentFile= new RecentFile();
            tempRecentFile.Pathname = filename;
            tempRecentFile.Name = PathToName(filename);
            List<RecentFile> recentFileList=new List<RecentFile>();
            recentFileList.Add(tempRecentFile);
            
 
            foreach (RecentFile recentFile in recentFileSettings.RecentFileList)
            {
                if (recentFile.Pathname != filename)
                {
                    tempRecentFile = new RecentFile();
                    tempRecentFile.Name = recentFile.Name;
                    tempRecentFile.Pathname = recentFile.Pathname;
                    recentFileList.Add(tempRecentFile);
                }
            }
            recentFileSettings.RecentFileList=recentFileList;
        }

      
        /// <summary>
        /// Case-insensitive check that the key lists a project with this name.
        /// </summary>
        public static bool VerifyProject(string projectName)
        {
            foreach (ProjectItem projectItem in Key.ProjectList)
            {
                if (projectItem.Name.ToLower() == projectName.ToLower())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The built-in list-all name is always valid. Other names need an exact match in
        /// QuerySettings.QueryList.
        /// </summary>
        public static bool VerifyQuery(string queryName)
        {
            if (queryName == Text.ListAllProblems)
                return true;
            foreach (Query query in QuerySettings.QueryList)
            {
                if (query.Name == queryName)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// The localized default-view name is always valid. Other names need an exact match in
        /// ViewSettings.ViewList.
        /// </summary>
        public static bool VerifyView(string viewName)
        {
            if (viewName == Text.DefaultViewInHtml)
                return true;
            foreach (View view in ViewSettings.ViewList)
            {
                if (view.Name == viewName)
                    return true;
            }
            return false;
        }

        
        /// <summary>
        /// Checks the settings in a fixed order: project, query, view, detail template file, list
        /// template file unless None, and a non-empty output directory. The first failure returns
        /// false. With a form, it also focuses the matching control and shows a warning. With a
        /// null form, as in silent mode, only the return value reports it.
        /// </summary>
        public static bool ValidateDataEntry(PrhSettings prh,  HTMLGeneratorForm form)
        {
            if (!VerifyProject(prh.ProjectName))
            {
                if(form!=null)
                {
                    form.comboProject.Focus();
                    UIMessageBox.Show(Text.MsgProjectNotValid, Text.DataEntryError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            if (!VerifyQuery(prh.QueryName))
            {
                if(form!=null)
                {
                    form.comboQuery.Focus();
                    UIMessageBox.Show(Text.MsgQueryNotValid, Text.DataEntryError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (!VerifyView(prh.ViewName))
            {
                
                if(form!=null)
                {
                    form.comboView.Focus();
                    UIMessageBox.Show(Text.MsgViewNotValid, Text.DataEntryError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            if (!File.Exists(prh.HtmlPRTemplate))
            {
                if(form!=null)
                {
                    form.textBoxReportHTMLTemplate.Focus();
                    UIMessageBox.Show(Text.MsgProblemReportTemplateDoesNotExist, Text.DataEntryError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            if (prh.HtmlPLTemplate != Text.None)
            {
                if (!File.Exists(prh.HtmlPLTemplate))
                {
                    if(form!=null)
                    {
                        form.textBoxReportListHTMLTemplate.Focus();
                        UIMessageBox.Show(Text.MsgProblemListTemplateDoesNotExist, Text.DataEntryError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return false;
                }
            }
            // Only emptiness is checked. The folder doesn't need to exist, because
            // GenerateHTMLFiles creates it.
            if (prh.HtmlDirectory=="")
            {
                if(form!=null)
                {
                    form.textBoxDirectory.Focus();
                    UIMessageBox.Show(Text.MsgDirectoryToSaveHTMLFilesNotExist, Text.DataEntryError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
           
            return true;
        }
    }
}
