/*
 * Keeps the catalogue of known reports and each report's run settings, and supplies a report
 * engine with rows on demand. ReportConfiguration holds a list of ReportSettings and finds entries
 * by display name or by layout file path. ReportSettings derives the layout file name, report type
 * and title from the name it is given, and for weekly summaries turns a week count into a start
 * and end date. ReportDatabase pairs a connection string with a finished SQL statement and runs it
 * through OLE DB only when asked for its list. The jet alias lets the OleDb types come from a
 * separately referenced assembly.
 */
extern alias jet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using OleDbConnection = jet::System.Data.OleDb.OleDbConnection;
using OleDbDataAdapter = jet::System.Data.OleDb.OleDbDataAdapter;
using System.Linq;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Export.Html;
using DataDynamics.ActiveReports.Export.Text;
using DataDynamics.ActiveReports.Export.Rtf;
using DataDynamics.ActiveReports.Export.Pdf;
using DataDynamics.ActiveReports.Export.Xls;

namespace Fenrerix
{
    // The report's named item "database": the report engine reads the report's rows from it.
    public class ReportDatabase : IListSource
    {
        string m_ConnectionString;
        string m_SQLString;

        /// <summary>
        /// Stores the two strings only; nothing connects to the database or checks the SQL until
        /// GetList is called.
        /// </summary>
        public ReportDatabase(string cnn, string sql)
        {
            m_ConnectionString = cnn;
            m_SQLString = sql;
        }

        public string ConnectionString()
        {
            return m_ConnectionString;
        }

        public string SQLString()
        {
            return m_SQLString;
        }

        /// <summary>
        /// False tells a data-binding consumer that GetList returns the rows themselves, not a list
        /// of lists.
        /// </summary>
        public bool ContainsListCollection
        {
            get { return false; }
        }

        /// <summary>
        /// Runs the query anew on every call. The adapter fills a fresh DataTable, the using block
        /// disposes the connection, and the table's own list view is returned; the rows stay usable
        /// because a DataTable holds no link to the connection. Provider or SQL errors pass
        /// straight to the caller.
        /// </summary>
        public IList GetList()
        {
            DataTable rows = new DataTable();
            using (OleDbConnection connection = new OleDbConnection(m_ConnectionString))
                new OleDbDataAdapter(m_SQLString, connection).Fill(rows);
            return ((IListSource)rows).GetList();
        }
    }

    /// <summary>
    /// Serializable list of known reports. Every lookup scans ReportList in order, and the first
    /// match wins.
    /// </summary>
    [Serializable()]
    public class ReportConfiguration
    {
        public List<ReportSettings> ReportList;

        public ReportConfiguration()
        {
            ReportList = new List<ReportSettings>();
        }

        /// <summary>
        /// Case-insensitive match on the display name; an empty string, not null, means no match.
        /// </summary>
        public string GetReportFileName(string name)
        {
            foreach (ReportSettings rs in ReportList)
            {
                if (name.ToLower() == rs.ReportName.ToLower())
                    return rs.ReportFilename;
            }
            return "";
        }
        /// <summary>
        /// Reverse of GetReportFileName: matches the full stored file path regardless of case and
        /// returns its display name, or an empty string.
        /// </summary>
        public string GetReportName(string pathname)
        {
            foreach (ReportSettings rs in ReportList)
            {
                if (pathname.ToLower() == rs.ReportFilename.ToLower())
                    return rs.ReportName;
            }
            return "";
        }
        /// <summary>
        /// Unknown paths count as Custom, the same type SetReportProperties gives to unrecognised
        /// names.
        /// </summary>
        public ReportType GetReportType(string pathname)
        {
            foreach (ReportSettings rs in ReportList)
            {
                if (pathname.ToLower() == rs.ReportFilename.ToLower())
                    return rs.ReportType;
            }
            return ReportType.Custom;
        }
        /// <summary>
        /// Takes a path, keeps its last backslash-separated segment and cuts its final four
        /// characters, then compares that with the display names regardless of case. For example,
        /// "C:\Reports\Status Summary.rpx" yields "Status Summary". The segment must be at least
        /// four characters long, or Substring throws.
        /// </summary>
        public bool IsReportInList(string ReportName)
        {
            string s = ReportName;
            string[] items;
            string reportname;

            items = s.Split('\\');
            reportname = items[items.Length - 1].Substring(0, items[items.Length - 1].Length - 4);

            foreach (ReportSettings rs in ReportList)
            {
                if (reportname.ToLower() == rs.ReportName.ToLower())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Exact, case-sensitive match on the display name; returns null when absent, unlike the
        /// string lookups above.
        /// </summary>
        public ReportSettings GetReportSettingsFromName(string ReportName)
        {
            foreach (ReportSettings rs in ReportList)
            {
                if (ReportName == rs.ReportName)
                    return rs;
            }
            return null;
        }

        /// <summary>
        /// First tries an exact match on the stored file name. Failing that, if the stored name
        /// contains directories, its last segment is compared with the argument regardless of case.
        /// On a match the stored ReportFilename is overwritten with the argument before the entry
        /// is returned, so the shared settings object keeps the shorter name afterwards.
        /// </summary>
        public ReportSettings GetReportSettingsFromFileName(string ReportFileName)
        {
            string[] items;

            foreach (ReportSettings rs in ReportList)
            {
                if (ReportFileName == rs.ReportFilename)
                    return rs;
                if (rs.ReportFilename.Contains("\\"))
                {
                    items = rs.ReportFilename.Split('\\');
                    if (items[items.Length - 1].ToLower() == ReportFileName.ToLower())
                    {
                        rs.ReportFilename = ReportFileName;
                        return rs;
                    }
                }
            }
            return null;
        }

    }
    /// <summary>
    /// Serializable parameters for one report run. Setter order matters: assigning ReportName
    /// resets ReportFilename, ReportType and, for recognised names, ReportTitle, so those must be
    /// set after it to keep other values. NoWeek only recalculates the dates when ReportType is
    /// already SummaryReport.
    /// </summary>
    [Serializable()]
    public class ReportSettings
    {
        #region Attributes

        private string m_ReportName = "";
        private string m_ReportFilename = "";
        private ReportType m_ReportType = ReportType.Custom;
        private string m_ProjectDatabasePathname;
        private string m_HTMLReportName;
        private string m_ProjectName;
        private string m_QueryName;
        private string m_ModifierName = "";
        private int m_PRNumber;
        private string m_StartDate;
        private string m_EndDate;
        private int m_TransactionID;
        private string m_WhereClause;
        private string m_SelectFields;
        private string m_OrderBy;
        /// <summary>
        /// Number of whole weeks a weekly summary reaches back before the current week.
        /// </summary>
        private int m_NoWeek = 8;
        private string m_ReportTitle;

        #endregion

        #region Properties

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private const int WEEKDAYS = 7;

        public string ReportName
        {
            get { return m_ReportName; }
            // Derives the layout file name by appending ".rpx", so "Status Summary" becomes
            // "Status Summary.rpx". SetReportProperties then picks the type and title.
            set {
                m_ReportName = value;
                m_ReportFilename = value + ".rpx";
                SetReportProperties();
            }
        }
        public string ReportFilename
        {
            get { return m_ReportFilename; }
            set { m_ReportFilename = value; }
        }
        public ReportType ReportType
        {
            get { return m_ReportType; }
            set { m_ReportType = value; }
        }

        public string ProjectDatabasePathname
        {
            get { return m_ProjectDatabasePathname; }
            set { m_ProjectDatabasePathname = value; }
        }

        public string HTMLReportName
        {
            get { return m_HTMLReportName; }
            set { m_HTMLReportName = value; }
        }
        public int NoWeek
        {
            get { return m_NoWeek; }
            set
            {
                m_NoWeek = value;
                // For other types, StartDate and EndDate keep whatever was assigned to them
                // directly.
                if (m_ReportType == ReportType.SummaryReport)
                {
                    ConvertWeektoDate();
                }
            }
        }
        public string ProjectName
        {
            get { return m_ProjectName; }
            set { m_ProjectName = value; }
        }
        public string QueryName
        {
            get { return m_QueryName; }
            set { m_QueryName = value; }
        }
        public string ModifierName
        {
            get { return m_ModifierName; }
            set { m_ModifierName = value; }
        }
        public int PRNumber
        {
            get { return m_PRNumber; }
            set { m_PRNumber = value; }
        }
        public string StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }
        public string EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }
        public int TransactionID
        {
            get { return m_TransactionID; }
            set { m_TransactionID = value; }
        }
        public string WhereClause
        {
            get { return m_WhereClause; }
            set { m_WhereClause = value; }
        }

        public string SelectFields
        {
            get { return m_SelectFields; }
            set { m_SelectFields = value; }
        }
        public string OrderBy
        {
            get { return m_OrderBy; }
            set { m_OrderBy = value; }
        }

        public string ReportTitle
        {
            get { return m_ReportTitle; }
            set { m_ReportTitle = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Maps the lower-cased name onto a report type and title, with several names sharing a
        /// type. Unrecognised names become Custom and keep their previous title, which LoadReport
        /// leaves off the page header anyway.
        /// </summary>
        private void SetReportProperties()
        {
            switch (m_ReportName.ToLower())
            {
                case "detection method statistics":
                    m_ReportTitle = m_ReportName;
                    m_ReportType = ReportType.Normal;
                    break;
                case "status summary":
                    m_ReportType = ReportType.Normal;
                    // The only case whose title differs from the report name.
                    m_ReportTitle = "Status Summary Report";
                    break;
                case "work remaining summary":
                case "work remaining by user and priority and task":
                case "work remaining by user and priority":
                    m_ReportType = ReportType.Work;
                    m_ReportTitle = m_ReportName;
                    break;
                case "transaction log":
                    m_ReportType = ReportType.ModifierLog;
                    m_ReportTitle = m_ReportName;
                    break;
                case "daily transaction summary":
                case "daily transaction summary by priority":
                    m_ReportType = ReportType.TransactionLog;
                    m_ReportTitle = m_ReportName;
                    break;
                case "weekly transaction summary":
                case "weekly transaction summary by priority":
                    m_ReportType = ReportType.SummaryReport;
                    m_ReportTitle = m_ReportName;
                    break;
                default:
                    m_ReportType = ReportType.Custom;
                    break;
            }
        }
        /// <summary>
        /// Sets a window from the Monday of the week NoWeek weeks before the current one up to the
        /// Sunday that ends the current week. Both dates use the current culture's short date
        /// format, so JetDate can parse them back. For example, on a Wednesday (3) with NoWeek 8
        /// the start is 56 + 3 - 1 = 58 days back, a Monday, and the end is 7 - 3 = 4 days ahead, a
        /// Sunday.
        /// </summary>
        public void ConvertWeektoDate()
        {
            System.Globalization.DateTimeFormatInfo dtfi = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            int today = WeekDay(DateTime.Today.DayOfWeek);

            m_StartDate = DateTime.Today.AddDays(-((WEEKDAYS * m_NoWeek) + today - 1)).ToString("d", dtfi);
            m_EndDate = DateTime.Today.AddDays(WEEKDAYS - today).ToString("d", dtfi);
        }
        /// <summary>
        /// Numbers days from Monday = 1 to Sunday = 7, unlike DayOfWeek, which starts at Sunday =
        /// 0; ConvertWeektoDate relies on Monday being 1. The default branch is not reached for
        /// defined DayOfWeek values.
        /// </summary>
        private int WeekDay(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    return 1;
                case DayOfWeek.Tuesday:
                    return 2;
                case DayOfWeek.Wednesday:
                    return 3;
                case DayOfWeek.Thursday:
                    return 4;
                case DayOfWeek.Friday:
                    return 5;
                case DayOfWeek.Saturday:
                    return 6;
                case DayOfWeek.Sunday:
                    return 7;
                default:
                    return 1;
            }
        }
        #endregion
    }
}
