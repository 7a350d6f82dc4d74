using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Prtracker.Common.Properties;


namespace Fenrerix
{
    /// <summary>
    /// A Query is response to a User's request to display certain problem reports. A Query object stores the relation to the query so that the query can be shared between users.
    /// </summary>
    [Serializable]
    public class Query
    {
        public string Name;
        public List<QueryRule> Rules;
        /// <summary>
        /// The name of a <see cref="View" /> that is used to display the problem report list.
        /// </summary>
        public string View;
        public string Condition = "";

        public Query()
        {
            Rules = new List<QueryRule>();
        }


        /// <summary>
        /// Determines if all the rules of the Query are valid for the problemReportConfiguration, i.e. no field name is missing due to renaming Fields.
        /// </summary>
        /// <param name="problemReportConfiguration"></param>
        /// <returns></returns>
        public bool IsValidForProject(ProblemReportConfiguration problemReportConfiguration, ViewSettings viewSettings)
        {
            string customFieldType;
            foreach (QueryRule rule in Rules)
            {
                // Rules lettered "A" are never checked for a matching field.
                if (rule.Letter != "A")
                {
                    // A field counts as missing only when both its project label and its standard
                    // label are empty, so their concatenation is empty.
                    customFieldType = problemReportConfiguration.GetFieldLabel(rule.FieldName) + StandardFields.GetFieldLabel(rule.FieldName);
                    if (customFieldType == "")
                        return false;
                }
            }
            // A view name that resolves to no view leaves the query valid; only a found view is
            // checked further.
            View myView = viewSettings.GetView(View);
            if (myView != null)
                return myView.IsValidForProject(problemReportConfiguration);
            return true;
        }

        /// <summary>
        /// Same as IsValidForProject() but returns the FieldName for the first query rule that is invalid.
        /// </summary>
        /// <param name="problemReportConfiguration"></param>
        /// <returns></returns>
        public string FirstInvalidField(ProblemReportConfiguration problemReportConfiguration)
        {
            // Unlike IsValidForProject, the view is not checked here. An empty result means no
            // checked rule lacks a field.
            string customFieldType;
            foreach (QueryRule rule in Rules)
            {
                if (rule.Letter != "A")
                {
                    customFieldType = problemReportConfiguration.GetFieldLabel(rule.FieldName) + StandardFields.GetFieldLabel(rule.FieldName);
                    if (customFieldType == "")
                        return rule.FieldName;
                }
            }
            return "";
        }

        /// <summary>
        /// Constructs the body the SQL statement for performing the query for a ProjectConfiguration.
        /// </summary>
        /// <param name="projectConfiguration"></param>
        /// <returns></returns>
        public string SqlWhereClause(ProjectConfiguration projectConfiguration)
        {
            // An empty condition yields no WHERE clause, so the caller gets no filter.
            if (Condition == "")
                return "";
            string sqlWhereClause = Condition;
            string queryRuleSql;
            // Every letter becomes a marker before any rule SQL is inserted, so letters inside one
            // rule's SQL are never replaced by another rule's SQL.
            foreach (QueryRule rule in Rules)
            {
                sqlWhereClause = sqlWhereClause.Replace(rule.Letter, Marker(rule.Letter));
            }
            foreach (QueryRule rule in Rules)
            {
                queryRuleSql = rule.Sql(projectConfiguration);
                sqlWhereClause = sqlWhereClause.Replace(Marker(rule.Letter), queryRuleSql);
            }
            return "WHERE " + sqlWhereClause;
        }
        /// <summary>
        /// A temporary marker for all occurences of a rule letter during the execution of the function <see cref="SqlWhereClause" />
        /// </summary>
        /// <param name="letter"></param>
        /// <returns></returns>
        public string Marker(string letter)
        {
            // For example, "B" becomes "'#%$B".
            return "'#%$" + letter;
        }
    }
}
