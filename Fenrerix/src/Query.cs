/*
 * Holds one saved query: a name, a list of lettered rules, a Condition expression over those
 * letters, and the name of a view. The two validity checks skip rules lettered "A" and accept any
 * other rule whose field gets a non-empty label from the project configuration or from the
 * standard field table. SqlWhereClause builds the SQL by putting each rule's predicate in place of
 * its letter in the Condition.
 */
using System;
using System.Collections.Generic;

namespace Fenrerix
{
    [Serializable]
    public class Query
    {
        public string Name;
        public List<QueryRule> Rules;
        public string View;
        public string Condition = "";

        public Query()
        {
            Rules = new List<QueryRule>();
        }

        public bool IsValidForProject(ProblemReportConfiguration problemReportConfiguration, ViewSettings viewSettings)
        {
            foreach (QueryRule rule in Rules)
            {
                if (rule.Letter != "A")
                {
                    // Joining the two lookups means the label is empty only when neither the
                    // project nor the standard table gives the field a label.
                    string label = problemReportConfiguration.GetFieldLabel(rule.FieldName) + StandardFields.GetFieldLabel(rule.FieldName);
                    if (label == "") return false;
                }
            }
            View view = viewSettings.GetView(this.View);
            // A view name that resolves to no view does not make the query invalid.
            if (view != null) return view.IsValidForProject(problemReportConfiguration);
            else return true;
        }

        public string FirstInvalidField(ProblemReportConfiguration problemReportConfiguration)
        {
            foreach (QueryRule rule in Rules)
            {
                if (rule.Letter != "A")
                {
                    string label = problemReportConfiguration.GetFieldLabel(rule.FieldName) + StandardFields.GetFieldLabel(rule.FieldName);
                    if (label == "") return rule.FieldName;
                }
            }
            return "";
        }

        public string SqlWhereClause(ProjectConfiguration projectConfiguration)
        {
            // An empty Condition gives no WHERE clause at all, so every row is selected.
            if (Condition == "") return "";
            else
            {
                string clause = Condition;
                // Letters are first swapped for markers so that a later Replace cannot rewrite
                // letters inside SQL already put in for an earlier rule. For example, Condition "A
                // or B" first becomes "'#%$A or '#%$B".
                foreach (QueryRule rule in Rules)
                {
                    clause = clause.Replace(rule.Letter, Marker(rule.Letter));
                }
                foreach (QueryRule rule in Rules)
                {
                    string ruleSql = rule.Sql(projectConfiguration);
                    clause = clause.Replace(Marker(rule.Letter), ruleSql);
                }
                return "WHERE " + clause;
            }
        }

        public string Marker(string letter)
        {
            return "'#%$" + letter;
        }
    }
}
