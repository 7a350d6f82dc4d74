using System.Collections.Generic;
using System;
using System.Xml.Serialization;

namespace Fenrerix
{
    /// <summary>
    /// Stores a project's query settings as part of the project's ProjectSettings object.
    /// </summary>
    [Serializable]
    public class QuerySettings
    {
        public List<Query> QueryList;
            private Query m_ListAllProblems;
            private Query m_ProblemsAssignedToMe;

        public QuerySettings()
        {
            // The two built-in queries live outside QueryList, so lookups and name checks never
            // see them.
            QueryList = new List<Query>();

            m_ListAllProblems = new Query();
            m_ListAllProblems.Name = Program.Text.ListAllProblems;

            m_ProblemsAssignedToMe = new Query();
            m_ProblemsAssignedToMe.Name = Program.Text.ToolBarTipAssignQuery;
            // The condition names rule letter "B", which must match the letter of the rule added
            // below for SqlWhereClause to substitute it.
            m_ProblemsAssignedToMe.Condition = "B";
            QueryRule qr = new QueryRule("Assigned To", "equals", "[$CurrentUser]", "B");
            m_ProblemsAssignedToMe.Rules.Add(qr);
        }

        /// <summary>
        /// Retrieves the named Query from the contents of the QueryList.
        /// </summary>
        /// <param name="queryName">Name of the query</param>
        /// <returns></returns>
        public Query GetQuery(string queryName)
        {
            foreach (Query query in QueryList)
            {
                if (queryName == query.Name)
                    return query;
            }
            // Matching is exact and case-sensitive. An unknown name falls back to the list-all
            // query, never null.
            return ListAllProblems;
        }

        /// <summary>
        /// Determines if a query by that name already exists.
        /// </summary>
        /// <param name="queryName"></param>
        /// <returns></returns>
        public bool QueryNameAlreadyInUse(string queryName)
        {
            foreach (Query query in QueryList)
            {
                // Unlike GetQuery, the comparison ignores case, so names that differ only in case
                // count as taken.
                if (queryName.ToLower() == query.Name.ToLower())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Generate a unique name for a query that isn't yet stored in the QueryList.
        /// </summary>
        /// <returns></returns>
        public string GenerateUniqueQueryName()
        {
            // With suffixes 1 and 2 taken, suffix 3 is returned. Once all 30 are taken, the result
            // is empty.
            for (int i = 1; i <= MaximumQueryCount; i++)
            {
                string potentialName = Program.Text.UntitledQuery + i.ToString();
                if (!QueryNameAlreadyInUse(potentialName))
                    return potentialName;
            }
            return "";
        }

        /// <summary>
        /// Specifies a maximum number of "untitled queries" that can exist at any one time. I.E. "Untitled Query 1", "Untitled Query 2", ... , "Untitled Query 30".
        /// </summary>
        [XmlIgnore]
        public int MaximumQueryCount = 30;

        private string m_StartupQueryName = "";
        private Query m_StartupQuery = null;

        /// <summary>
        /// The name of a query that should be used on project startup.
        /// </summary>
        public string StartupQueryName
        {
            get
            {
                return m_StartupQueryName;
            }
            set
            {
                m_StartupQueryName = value;
                // An empty name clears the startup query.
                if (m_StartupQueryName == "")
                {
                    m_StartupQuery = null;
                }
                else
                {
                    // This query must be added at the beginning of the QueryList, not just inserted into the QueryList when needed, because
                    // sometimes the query may have to be removed via User Security settings.  Having it at the beginning of the QueryList
                    // makes this common case more efficient.
                    foreach (Query q in QueryList)
                    {
                        // Only the first exact-case match is moved to the front.
                        if (q.Name == m_StartupQueryName)
                        {
                            QueryList.Remove(q);
                            QueryList.Insert(0, q);
                            m_StartupQuery = q;
                            // Leaving the loop right after changing the list is required;
                            // otherwise the enumerator would throw on its next step.
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The startup query that will be applied.
        /// </summary>
        /// <param name="problemReportConfiguration"></param>
        /// <param name="viewSettings"></param>
        /// <returns></returns>
        public Query StartupQuery(ProblemReportConfiguration problemReportConfiguration, ViewSettings viewSettings)
        {
            // Falls back to the list-all query when no startup query is set, or when it no longer
            // fits the project's fields or view.
            if (m_StartupQuery == null)
            {
                return ListAllProblems;
            }
            else if (m_StartupQuery.IsValidForProject(problemReportConfiguration, viewSettings))
                return m_StartupQuery;
            else
                return ListAllProblems;
        }

        public Query ListAllProblems
        {
            get
            {
                return m_ListAllProblems;
            }
        }
        public Query ProblemsAssignedToMe
        {
            get
            {
                return m_ProblemsAssignedToMe;
            }

        }
    }
}
