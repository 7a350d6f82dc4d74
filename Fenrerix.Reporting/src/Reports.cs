/*
 * Turns a report's settings and the SQL fragments stored in its layout into a runnable report, and
 * writes finished reports to files. LoadReport loads the layout, reads select, from, where and
 * order-by text from page-footer text boxes, and substitutes fixed joins for known report types.
 * MakeSQLString then merges in the extra fields, filters and sort order from ReportSettings. The
 * statement and a connection string from MakeConnectionString go into a ReportDatabase registered
 * on the report. ExportReport works separately, writing an already produced document in one of
 * five formats.
 */
using System;
using System.Linq;
using System.Text;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Export.Html;
using DataDynamics.ActiveReports.Export.Text;
using DataDynamics.ActiveReports.Export.Rtf;
using DataDynamics.ActiveReports.Export.Pdf;
using DataDynamics.ActiveReports.Export.Xls;


namespace Fenrerix
{
    /// <summary>
    /// Output formats handled by ExportReport.
    /// </summary>
    public enum ExportType
    {
        Html,
        Pdf, 
        Xls,
        Rtf,
        Text
    }
    /// <summary>
    /// Decides how MakeSQLString filters and how LoadReport builds the FROM clause.
    /// SingleProblemReport, ChangeLog and MSWord have no branch in MakeSQLString, which returns an
    /// empty string for them.
    /// </summary>
    public enum ReportType
    {
        Normal,
        ModifierLog,
        Work,
        TransactionLog,
        SummaryReport,
        Custom,
        SingleProblemReport,
        ChangeLog,
        MSWord
    }


    public class Reports
    {
        /// <summary>
        /// Holds the last statement built for Normal, Work and Custom reports; the other branches
        /// of MakeSQLString return their SQL without storing it here.
        /// </summary>
        public string sql = string.Empty;
        public string ReportLicense = "YOUR_ACTIVEREPORTS_LICENSE_KEY";

        public Reports() {}
        /// <summary>
        /// A path ending in "mdb", in any case, is opened directly with the Jet 4.0 provider. Any
        /// other path names a catalog on the local SQL Server under Windows authentication, called
        /// the fixed prefix plus the file's base name. For example, "C:\Data\Alpha.prj" splits on
        /// backslashes and dots into [..., "Alpha", "prj"], giving the suffix "Alpha". The path
        /// needs at least one separator, or the index is -1 and throws.
        /// </summary>
        private string MakeConnectionString(string DbPathname)
        {
            if (DbPathname.ToLower().EndsWith("mdb"))
            {
                return "provider=Microsoft.Jet.OLEDB.4.0; data source=" + DbPathname + ";";
            }
            else
            {
                string[] items;
                string project, db;
                string cnn;
                items = DbPathname.Split('\\', '.');
                project = items[items.Length - 2];
                db = "Prtracker_" + project;
                cnn = "provider=SQLOLEDB; data source=localhost; initial catalog=" + db + "; integrated security=SSPI;";

                return cnn;
            }
   
        }
        /// <summary>
        /// Appends each comma-separated field from the settings to the layout's select list, unless
        /// its text already occurs there as a case-sensitive substring. Split keeps the spaces
        /// after commas, so " B" is tested with its leading space. For example, rpx "SELECT A, B"
        /// and query "B,C" give "SELECT A, B, C". When nothing is new, the rpx list comes back
        /// unchanged. selectFieldsFromQuery must not be null.
        /// </summary>
        private string CleanUpDuplicateSelectFields(string selectFieldsFromRpx, string selectFieldsFromQuery)
        {
            string[] items;
            string newSelectFieldsFromQuery = string.Empty;
          
            items = selectFieldsFromQuery.Split(',');  //splits list to fields

            //only add fields that do not occur in select fields from rpx
            for (int i = 0; i < items.Length; i++)
            {
                if (!selectFieldsFromRpx.Contains(items[i]))
                {
                    newSelectFieldsFromQuery = newSelectFieldsFromQuery + items[i] + ", ";
                }
            }
            if (newSelectFieldsFromQuery != "")
            {
                // Removes the trailing ", " left by the loop.
                newSelectFieldsFromQuery = newSelectFieldsFromQuery.Trim().TrimEnd(',');
                //now add fields from query to select fields from rpx
                selectFieldsFromRpx = selectFieldsFromRpx + ", " + newSelectFieldsFromQuery;
            }

            return selectFieldsFromRpx;
        }
        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; null passes
        /// through.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }
        /// <summary>
        /// Builds the statement as select, from, where, then order by. ReportSettings.WhereClause
        /// is expected to begin with a five-letter keyword. When it is joined to an existing
        /// clause, Substring(5) drops that keyword, so "WHERE x = 1" becomes " x = 1" inside "and (
        /// ... )".
        /// </summary>
        private string MakeSQLString(string selectString, string fromTablesString, string whereClause, string orderByString, ReportSettings reportSettings)
        {
            switch (reportSettings.ReportType)
            {
                case ReportType.Normal:
                case ReportType.Work:
                case ReportType.Custom:

                    sql = CleanUpDuplicateSelectFields(selectString, reportSettings.SelectFields) + " " + fromTablesString + " ";
                    
                    if ((whereClause != null) && (whereClause != ""))
                    {
                        sql = sql + whereClause;
                        if (reportSettings.WhereClause != "")
                        {
                            sql = sql + " and (" + reportSettings.WhereClause.Substring(5)+ ") ";
                        }
                    }
                    else
                    {
                        // With no where clause from the layout, the stored clause is appended
                        // whole and supplies its own keyword.
                        if (reportSettings.WhereClause != "")
                        {
                            sql = sql + " " + reportSettings.WhereClause + " ";
                        }
                    }
                    sql = sql + " " + CombineOrderBy(orderByString, reportSettings.OrderBy);
                    
                    return sql;
                   
                // Every fragment added below begins with " and", so the layout's where clause must
                // already hold WHERE and a first condition.
                case ReportType.ModifierLog:

                    string innerClause = string.Empty;

                    if (reportSettings.ModifierName != "")
                    {
                        innerClause = innerClause + " and Transactions.Modifier = '" + EscapeSqlString(reportSettings.ModifierName) + "'";
                    }

                    if (reportSettings.PRNumber > 0)
                    {
                        innerClause = innerClause + " and Transactions.PrNumber = " + reportSettings.PRNumber.ToString();
                    }
                    // TransactionID 0 adds no filter. ID 8 also accepts rows with Transaction 4 or
                    // 6, and ID 2 rows with Transaction 1, when their StatusId equals the ID. Any
                    // other ID must match Transaction exactly.
                    switch (reportSettings.TransactionID)
                    {
                        case 0: //Selecting All PR's Status Changed
                            break;

                        case 8:
                            innerClause = innerClause + " and (Transactions.Transaction = " + reportSettings.TransactionID.ToString() + " or (Transactions.Transaction = 4  and Transactions.StatusId = " + reportSettings.TransactionID.ToString() + ") or (Transactions.Transaction = 6 and Transactions.StatusId = " + reportSettings.TransactionID.ToString() + "))";
                            break;

                        case 2:
                            innerClause = innerClause + " and (Transactions.Transaction = " + reportSettings.TransactionID.ToString() + " or (Transactions.Transaction = 1 and Transactions.StatusId = " + reportSettings.TransactionID.ToString() + "))";
                            break;
                        default:
                            innerClause = innerClause + " and Transactions.Transaction = " + reportSettings.TransactionID.ToString();
                            break;
                    }
                    
                    if (reportSettings.WhereClause != "")
                        whereClause = whereClause + innerClause + " AND (" + reportSettings.WhereClause.Substring(5) + ")";
                    else                    
                        whereClause = whereClause + innerClause;
                   

                    // The #StartDate# and #EndDate# placeholders in the where text become Jet date
                    // literals, and the end gets 23:59:59 so the whole end day is included. Both
                    // JetDate calls run even when a placeholder is absent, so StartDate and
                    // EndDate must parse for these report types.
                    return CleanUpDuplicateSelectFields(selectString, reportSettings.SelectFields) + " " + fromTablesString + " " + whereClause.Replace("#EndDate#", "#" + JetDate(reportSettings.EndDate) + " 23:59:59#").Replace("#StartDate#", "#" + JetDate(reportSettings.StartDate) + "#") + " " + CombineOrderBy(orderByString, reportSettings.OrderBy);
                case ReportType.TransactionLog:
                case ReportType.SummaryReport:

                    if (reportSettings.WhereClause != "")
                        whereClause = whereClause + " AND (" + reportSettings.WhereClause.Substring(5) + ")";

                    // SummaryReport dates are set by ConvertWeektoDate when NoWeek is assigned;
                    // the same parsing rule as above applies.
                    return CleanUpDuplicateSelectFields(selectString, reportSettings.SelectFields) + " " + fromTablesString + " " + whereClause.Replace("#EndDate#", "#" + JetDate(reportSettings.EndDate) + " 23:59:59#").Replace("#StartDate#", "#" + JetDate(reportSettings.StartDate) + "#") + " " + CombineOrderBy(orderByString, reportSettings.OrderBy);
                    
            }

            // Reached for report types with no case above.
            return "";
        }
       
        // Dates are entered in the culture's short format; Jet date literals take yyyy-MM-dd.
        private static string JetDate(string date)
        {
            // Parses with the current culture, the same culture ConvertWeektoDate formats with, so
            // its short date strings round-trip. A null or unparseable string throws.
            return DateTime.Parse(date).ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// reportOrderBy is the layout's text and must carry its own ORDER BY keyword; sqlOrderBy
        /// is the settings' bare field list. Layout "ORDER BY Number" with settings "Priority"
        /// gives "ORDER BY Number,Priority". An empty layout with "Priority" gives " ORDER BY
        /// Priority", and an empty settings value returns the layout text unchanged.
        /// </summary>
        private string CombineOrderBy(string reportOrderBy, string sqlOrderBy)
        {
            string orderBy = reportOrderBy;

            if (String.IsNullOrEmpty(orderBy))
            {
                if (sqlOrderBy != "")
                {
                    orderBy = orderBy + " ORDER BY " + sqlOrderBy;
                }
            }
            else
            {
                if (sqlOrderBy != "")
                {
                    orderBy = orderBy + "," + sqlOrderBy;
                }
            }
            return orderBy;
        }

        /// <summary>
        /// Writes rpt.Document as it stands; the method does not run the report, so the document
        /// must already be produced. Unlisted enum values write nothing.
        /// </summary>
        public void ExportReport(ActiveReport3 rpt, ExportType exportType, string fileName)
        {
            switch (exportType)
            {
                case ExportType.Html:
                    HtmlExport htmlExport = new HtmlExport();
                    htmlExport.Title = rpt.Name;
                    // HTML output is split per page and titled with the report's name.
                    htmlExport.MultiPage = true;
                    htmlExport.OutputType = HtmlOutputType.HTML;
                    htmlExport.Export(rpt.Document, fileName);
                    break;
                case ExportType.Pdf:
                    PdfExport pdfExport = new PdfExport();
                    pdfExport.Export(rpt.Document, fileName);
                    break;
                case ExportType.Rtf:
                    RtfExport rtfExport = new RtfExport();
                    rtfExport.Export(rpt.Document, fileName);
                    break;
                case ExportType.Text:
                    TextExport textExport = new TextExport();
                    // Text output uses the system default code page, marks each page end with a
                    // line, keeps blank lines and separates fields with eight spaces.
                    textExport.Encoding = Encoding.Default;
                    textExport.PageDelimiter = "\nEnd of Page\n\n";
                    textExport.SuppressEmptyLines = false;
                    textExport.TextDelimiter = "        ";
                    textExport.Export(rpt.Document, fileName);
                    break;
                case ExportType.Xls:
                    XlsExport xlsExport = new XlsExport();
                    xlsExport.Export(rpt.Document, fileName);
                    break;
            }
        }

        #region Loading Functions
        /// <summary>
        /// Treats a null lookup result as a missing section.
        /// </summary>
        private bool CheckReportSectionExist(string sectionName, ActiveReport3 report)
        {
            if (report.Sections[sectionName] != null)
                return true;
            else
                return false;

        }
        /// <summary>
        /// Dereferences the section directly, so callers check CheckReportSectionExist first, as
        /// LoadReport does.
        /// </summary>
        private bool CheckReportControlExist(string controlName, string sectionName, ActiveReport3 report)
        {

            ExManager.AddEventTag("CheckReportControlExist: {0}, {1}", controlName, sectionName);
            if (report.Sections[sectionName].Controls[controlName] != null)
                return true;
            else
                return false;

        }
        /// <summary>
        /// Joins problem reports to their status names; the Work, Normal and transaction FROM
        /// clauses all build on this join.
        /// </summary>
        private string MakeStatusLookup()
        {

            ExManager.AddEventTag("MakeStatusLookup");
            return "[Problem Reports] INNER JOIN StatusLookup ON [Problem Reports].StatusId = StatusLookup.StatusId";

        }
        /// <summary>
        /// Adds one row per transaction of each problem report on top of the status join, for the
        /// log and summary report types.
        /// </summary>
        private string MakeStatusLookUpForTransactionsReport()
        {
            
            return "(" + MakeStatusLookup() + ") INNER JOIN Transactions ON [Problem Reports].Number = Transactions.PrNumber ";

        }
        /// <summary>
        /// A derived Users table holding each distinct non-null verifier, investigator and resolver
        /// name. UNION also removes names that appear in more than one role.
        /// </summary>
        private string MakeUsersTable()
        {
            
            ExManager.AddEventTag("MakeUsersTable");
            return "(SELECT DISTINCT [Problem Reports].Verifier as Username from [Problem Reports] WHERE [Problem Reports].Verifier is not null UNION SELECT DISTINCT [Problem Reports].Investigator as Username from [Problem Reports] WHERE [Problem Reports].Investigator is not null UNION SELECT DISTINCT [Problem Reports].Resolver as Username from [Problem Reports] WHERE [Problem Reports].Resolver is not null) as Users";
        }
        
        #endregion

        /// <summary>
        /// Loads the layout into the given report, builds its SQL and data source, fills the header
        /// text, and returns that same report instance. QueryName must not be null.
        /// </summary>
        public object LoadReport(ReportSettings reportSettings, ActiveReport3 report)
        {

            #region Load Report Layout

            string selectString = string.Empty;
            string fromTablesString = string.Empty;
            string whereClause = string.Empty;
            string orderByString = string.Empty;

            ActiveReport3 tempReport = report;

            // Without a file name, the report keeps whatever layout it already holds.
            if (reportSettings.ReportFilename != null)
            {
                tempReport.LoadLayout(reportSettings.ReportFilename);
            }
          
            // The page footer's text boxes carry SQL fragments. Each fragment is read only if its
            // control exists; otherwise it stays empty.
            if (CheckReportSectionExist("PageFooter", tempReport))
            {
                if (CheckReportControlExist("SelectString", "PageFooter", tempReport))
                {
                    selectString = ((TextBox)tempReport.Sections["PageFooter"].Controls["SelectString"]).Text;
                }
                if (CheckReportControlExist("FromTablesString", "PageFooter", tempReport))
                {
                    // For known report types, the FROM text in the layout is replaced by a fixed
                    // join; only Custom and the remaining types use the layout's own text. This
                    // only happens when the layout has a FromTablesString control at all.
                    if (reportSettings.ReportType == ReportType.Work)
                    {
                        fromTablesString = "FROM " + MakeStatusLookup();
                        if (reportSettings.ReportName.ToLower() != "work remaining summary")
                        {
                            // The comma adds Users as a cross join alongside the status join.
                            fromTablesString = fromTablesString + "," + MakeUsersTable();
                        }
                    }
                    else if ((reportSettings.ReportType == ReportType.ModifierLog) || (reportSettings.ReportType == ReportType.TransactionLog) || (reportSettings.ReportType == ReportType.SummaryReport)) 
                    {
                        fromTablesString = "FROM " + MakeStatusLookUpForTransactionsReport();
                    }
                    else if (reportSettings.ReportType == ReportType.Normal)
                    {
                        fromTablesString = "FROM " + MakeStatusLookup();
                    }
                    else
                    {
                        fromTablesString = ((TextBox)tempReport.Sections["PageFooter"].Controls["FromTablesString"]).Text;
                    }
                }
                if (CheckReportControlExist("WhereClause", "PageFooter", tempReport))
                {
                    whereClause = ((TextBox)tempReport.Sections["PageFooter"].Controls["WhereClause"]).Text;
                }
                if (CheckReportControlExist("OrderByString", "PageFooter", tempReport))
                {
                    orderByString = ((TextBox)tempReport.Sections["PageFooter"].Controls["OrderByString"]).Text;
                }
                

            }

            string sql = MakeSQLString(selectString, fromTablesString, whereClause, orderByString, reportSettings);
            
            // No database access happens yet: ReportDatabase runs the query only inside GetList.
            tempReport.AddNamedItem("database", new ReportDatabase(MakeConnectionString(reportSettings.ProjectDatabasePathname), sql));
            string ProjectQueryParameterString = reportSettings.ProjectName;
            ProjectQueryParameterString = ProjectQueryParameterString + " ";
            // The query name is shown in brackets after the project unless it is empty or "list
            // all problems" in any case. For example, project "Alpha" with query "Open" gives
            // "Alpha (Open)". The project text always ends with a space.
            if (reportSettings.QueryName.ToLower() != string.Empty && reportSettings.QueryName.ToLower() != "list all problems")
            {
                ProjectQueryParameterString = ProjectQueryParameterString + "(" + reportSettings.QueryName + ")";
            }
            #endregion

            if (CheckReportSectionExist("PageHeader", tempReport))
            {
                if (CheckReportControlExist("ProjectQueryParameter","PageHeader",tempReport))
                {
                    ((TextBox)tempReport.Sections["PageHeader"].Controls["ProjectQueryParameter"]).Text = ProjectQueryParameterString;
                }
            }
            if (CheckReportSectionExist("PageHeader", tempReport))
            {
                if (CheckReportControlExist("lblReportTitle", "PageHeader", tempReport))
                {
                    // Custom reports keep the title designed into their layout.
                    if (reportSettings.ReportType != ReportType.Custom)
                    {
                        ((Label)tempReport.Sections["PageHeader"].Controls["lblReportTitle"]).Text = reportSettings.ReportTitle;
                    }
                }
            }
            return tempReport;
            
        }

    } 
}
