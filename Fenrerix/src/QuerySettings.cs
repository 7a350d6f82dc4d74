/*
 * Keeps the user's saved queries plus two built-in ones. The first is a list-all query with no
 * rules, returned whenever a lookup finds nothing; the second is an assigned-to-me query whose
 * single rule B matches the current user. Setting StartupQueryName moves the matching saved query
 * to the front of QueryList and remembers it. StartupQuery returns that query only while it is
 * still valid for the project and view settings, and otherwise returns the list-all query.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fenrerix
{
    [Serializable]
    public class QuerySettings
    {
        public List<Query> QueryList;
        private Query m_ListAllProblems;
        private Query m_ProblemsAssignedToMe;
        /// <summary>
        /// Because this is excluded from XML, a deserialized instance keeps the initializer value
        /// of 30. It caps the number of names GenerateUniqueQueryName tries.
        /// </summary>
        [XmlIgnore]
        public int MaximumQueryCount = 30;
        private string m_StartupQueryName = "";
        private Query m_StartupQuery = null;

        public QuerySettings()
        {
            QueryList = new List<Query>();
            m_ListAllProblems = new Query();
            ListAllProblems.Name = Program.Text.ListAllProblems;
            m_ProblemsAssignedToMe = new Query();
            m_ProblemsAssignedToMe.Name = Program.Text.ToolBarTipAssignQuery;
            m_ProblemsAssignedToMe.Condition = "B";
            QueryRule rb = new QueryRule("Assigned To", "equals", "[$CurrentUser]", "B");
            m_ProblemsAssignedToMe.Rules.Add(rb);
        }

        /// <summary>
        /// Matches names exactly and case-sensitively; when no name matches it returns the list-all
        /// query rather than null.
        /// </summary>
        public Query GetQuery(string queryName)
        {
            foreach (Query query in QueryList)
            {
                if (queryName == query.Name) return query;
            }
            return m_ListAllProblems;
        }

        /// <summary>
        /// The comparison ignores case, so "Query1" and "query1" count as the same name.
        /// </summary>
        public bool QueryNameAlreadyInUse(string queryName)
        {
            foreach (Query query in QueryList)
            {
                if (queryName.ToLower() == query.Name.ToLower()) return true;
            }
            return false;
        }

        /// <summary>
        /// Tries the UntitledQuery text with 1, 2 and so on up to MaximumQueryCount appended;
        /// returns "" when all of those names are taken.
        /// </summary>
        public string GenerateUniqueQueryName()
        {
            for (int i = 1; i <= MaximumQueryCount; i++)
            {
                string qn = Program.Text.UntitledQuery + i.ToString();
                if (!QueryNameAlreadyInUse(qn)) return qn;
            }
            return "";
        }

        public string StartupQueryName
        {
            get
            { return m_StartupQueryName; }
            // A non-empty name that matches no saved query leaves the remembered startup query
            // unchanged.
            set
            {
                m_StartupQueryName = value;
                if (m_StartupQueryName == "")
                {
                    m_StartupQuery = null;
                }
                else
                {
                    foreach (Query query in QueryList)
                    {
                        if (query.Name == m_StartupQueryName)
                        {
                            // The list is changed while it is being enumerated, so the break
                            // straight after is needed to avoid advancing the enumerator again.
                            QueryList.Remove(query);
                            QueryList.Insert(0, query);
                            m_StartupQuery = query;
                            break;
                        }
                    }
                }
            }
        }

        public Query StartupQuery(ProblemReportConfiguration problemReportConfiguration, ViewSettings viewSettings)
        {
            if (m_StartupQuery == null)
            {
                return m_ListAllProblems;
            }
            else if (m_StartupQuery.IsValidForProject(problemReportConfiguration, viewSettings)) return m_StartupQuery;
            else return m_ListAllProblems;
        }



        public Query ListAllProblems
        {
            get
            { return m_ListAllProblems; }
        }

        public Query ProblemsAssignedToMe
        {
            get
            { return m_ProblemsAssignedToMe; }
        }



    }
}
