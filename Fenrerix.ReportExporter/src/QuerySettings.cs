/*
 * Models saved queries and turns them into SQL WHERE clauses. QuerySettings holds the user's named
 * queries plus two built-in ones, and GetQuery falls back to the list-all query, so an unknown
 * name still yields a query. A Query pairs lettered rules with a Condition string that combines
 * the letters; SqlWhereClause replaces each letter with the SQL its QueryRule produces.
 * QueryRule.Sql looks up the field's type in the project configuration, falling back to
 * StandardFields, and InterpretFieldValue formats the value as a quoted string, date literal,
 * number or boolean accordingly. The QuerySettings constructor reads Program.Text, so it must run
 * after the strings exist.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Fenrerix
{
    [global::System.Serializable]
    public class QuerySettings
    {
        /// <summary>
        /// Has no condition, so its WHERE clause is empty and it selects every report; it is the
        /// fallback for GetQuery and StartupQuery.
        /// </summary>
        private Query m_ListAllProblems;

        /// <summary>
        /// Built-in query with one rule, letter B, matching Assigned To against the [$CurrentUser]
        /// placeholder that InterpretFieldValue swaps for the user's name.
        /// </summary>
        private Query m_ProblemsAssignedToMe;

        public List<Query> QueryList;

        /// <summary>
        /// Not serialized, so it stays 30 after loading; it caps the numbers tried by
        /// GenerateUniqueQueryName.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int MaximumQueryCount = 30;

        public QuerySettings()
        {
            this.QueryList = new List<Query>();
            this.m_ListAllProblems = new Query();
            this.ListAllProblems.Name = Program.Text.ListAllProblems;
            this.m_ProblemsAssignedToMe = new Query();
            this.m_ProblemsAssignedToMe.Name = Program.Text.ToolBarTipAssignQuery;
            this.m_ProblemsAssignedToMe.Condition = "B";
            QueryRule qr = new QueryRule("Assigned To", "equals", "[$CurrentUser]", "B");
            this.m_ProblemsAssignedToMe.Rules.Add(qr);
        }

        public Query GetQuery(string queryName)
        {
            // Exact, case-sensitive match, unlike QueryNameAlreadyInUse; an unknown or null name
            // returns the list-all query instead of null.
            foreach (Query query in this.QueryList)
            {
                if (queryName == query.Name)
                    return query;
            }
            return this.m_ListAllProblems;
        }

        public bool QueryNameAlreadyInUse(string queryName)
        {
            foreach (Query query in this.QueryList)
            {
                // Case-insensitive, so Report and REPORT count as the same name.
                if (queryName.ToLower() == query.Name.ToLower())
                    return true;
            }
            return false;
        }

        public string GenerateUniqueQueryName()
        {
            // Tries <UntitledQuery>1 up to <UntitledQuery>30 and returns the first free name, e.g.
            // with 1 and 2 taken it returns the one ending in 3; an empty string means all 30 are
            // in use.
            for (int i = 1; i <= this.MaximumQueryCount; i++)
            {
                string queryName = Program.Text.UntitledQuery + i.ToString();
                if (false == this.QueryNameAlreadyInUse(queryName))
                    return queryName;
            }
            return "";
        }

        private string m_StartupQueryName = "";
        public string StartupQueryName
        {
            get
            {
                return this.m_StartupQueryName;
            }
            set
            {
                // If there is a startup query, move it to the start of the query list so that 
                // when the project is opened the query title will be displayed instead of the 
                // "Start-up query unavailable..." message on the project form.
                this.m_StartupQueryName = value;
                // An empty name clears the startup query; a name that matches no query leaves
                // m_StartupQuery as it was.
                if (this.m_StartupQueryName == "")
                {
                    this.m_StartupQuery = null;
                }
                else
                {
                    foreach (Query query in this.QueryList)
                    {
                        if (query.Name == this.m_StartupQueryName)
                        {
                            // Changing the list invalidates the foreach enumerator, so the break
                            // right after the move is required; another iteration would throw
                            // InvalidOperationException.
                            this.QueryList.Remove(query);
                            this.QueryList.Insert(0, query);
                            this.m_StartupQuery = query;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set only through StartupQueryName; null means no startup query.
        /// </summary>
        private Query m_StartupQuery = null;
        public Query StartupQuery(ProblemReportConfiguration problemReportConfiguration)
        {
            // Falls back to list-all when none is set or the saved query uses a field the project
            // lacks.
            if (this.m_StartupQuery == null)
            {
                return this.m_ListAllProblems;
            }

            if (this.m_StartupQuery.IsValidForProject(problemReportConfiguration))
                return this.m_StartupQuery;

            return this.m_ListAllProblems;
        }

        public Query ListAllProblems
        {
            get
            {
                return this.m_ListAllProblems;
            }
        }

        public Query ProblemsAssignedToMe
        {
            get
            {
                return this.m_ProblemsAssignedToMe;
            }
        }
    }

    [global::System.Serializable]
    public class Query
    {
        public string Name;

        /// <summary>
        /// Each rule carries a letter that Condition refers to; letter A is the status rule.
        /// </summary>
        public List<QueryRule> Rules;
        /// <summary>
        /// Expression over the rule letters, e.g. A and B, whose surrounding text ends up in the
        /// SQL; empty means no filter.
        /// </summary>
        public string Condition = "";
        
        /// <summary>
        /// Name of a view in ViewSettings whose sort order GetOrderByString uses; null means no
        /// ORDER BY.
        /// </summary>
        public string View;

        public Query()
        {
            this.Rules = new List<QueryRule>();
        }

        public bool IsValidForProject(ProblemReportConfiguration problemReportConfiguration)
        // If the rules use missing fields, it's invalid
        {
            foreach (QueryRule rule in this.Rules)
            {
                // Status rules (letter A) name no field, so they are never checked against the
                // project.
                if (rule.Letter != "A")
                {
                    // A field counts as present if either the project or the standard list gives
                    // it a label; the joined labels are empty only when both are.
                    string fieldLabel = problemReportConfiguration.GetFieldLabel(rule.FieldName) + StandardFields.GetFieldLabel(rule.FieldName);
                    // Missing fields have blank strings for their labels
                    if (fieldLabel == "")
                        return false;
                }
            }
            return true;
        }

        public string FirstInvalidField(ProblemReportConfiguration problemReportConfiguration)
        {
            foreach (QueryRule rule in this.Rules)
            {
                // Same test as IsValidForProject, but returns the failing field's name; an empty
                // result means every rule is valid.
                if (rule.Letter != "A")
                {
                    string fieldLabel = problemReportConfiguration.GetFieldLabel(rule.FieldName) + StandardFields.GetFieldLabel(rule.FieldName);
                    // Missing fields have blank strings for their labels
                    if (fieldLabel == "")
                        return rule.FieldName;
                }
            }
            return "";
        }

        public string SqlWhereClause(ProjectConfiguration projectConfiguration)
        {
            if (this.Condition == "")
                return "";

            // Two passes keep inserted SQL from being rewritten. A direct letter-to-SQL
            // replacement could let a later letter match text inside an earlier fragment, so first
            // each letter becomes a marker, e.g. A and B becomes '#%$A and '#%$B, and then each
            // marker is swapped for its rule's SQL.
            string condition = this.Condition;
            foreach (QueryRule rule in this.Rules)
            {
                condition = condition.Replace(rule.Letter, this.Marker(rule.Letter));
            }

        
            string sqlFragment;
            foreach (QueryRule rule in this.Rules)
            {
                sqlFragment = rule.Sql(projectConfiguration);
                condition = condition.Replace(this.Marker(rule.Letter), sqlFragment);
            }

            // Example: rule A with [NA] and rule B Title equals Foo under A and B give WHERE
            // (([Problem Reports].StatusID = 1) OR ([Problem Reports].StatusID = 2)) and
            // ([Title]='Foo').
            return "WHERE " + condition;

        }

        public string Marker(string letter)
        {
            return "'#%$" + letter;
        }
    }

    [global::System.Serializable]
    public class QueryRule
    {
        private string m_FieldName;
        private string m_Relation;
        private string m_FieldValue;
        private string m_Letter;

        public QueryRule()
        {
            // empty constructor is needed for serialization
        }

        public QueryRule(string fieldName, string relation, string fieldValue, string letter)
        {
            
            this.m_FieldName = fieldName;
            this.m_Relation = relation;
            this.m_FieldValue = fieldValue;
            this.m_Letter = letter;
        }

        public string FieldName
        {
            get
            {
                return this.m_FieldName;
            }
            set
            {
                this.m_FieldName = value;
            }
        }

        public string FieldValue
        {
            get
            {
                return this.m_FieldValue;
            }
            set
            {
                this.m_FieldValue = value;
            }
        }

        public string Relation
        {
            get
            {
                return this.m_Relation;
            }
            set
            {
                this.m_Relation = value;
            }
        }

        public string Letter
        {
            get
            {
                return this.m_Letter;
            }
            set
            {
                this.m_Letter = value;
            }
        }

        public override string ToString()
        {
            // Diagnostic text, e.g. [B] = [Assigned To] [equals] [[$CurrentUser]].
            return "[" + this.m_Letter + "] = [" + this.m_FieldName + "] [" + this.m_Relation + "] [" + this.m_FieldValue + "]";
        }

        public string Sql(ProjectConfiguration projectConfiguration)
        {
            
            // Status rules skip field typing altogether; their value is a list of status letters.
            if (this.m_Letter == "A")
                return this.SqlForRuleA;

            // The value is formatted for the field's type before the relation is applied, so
            // strings arrive quoted and dates as #yyyy-MM-dd# literals.
            string fvalue = this.InterpretFieldValue(projectConfiguration);

            // The project's own field definitions win; a name it does not define falls back to the
            // standard fields.
            FieldType fieldType = projectConfiguration.ProblemReportConfiguration.GetFieldType(this.FieldName);
            if (fieldType == FieldType.NotDefined)
                fieldType = StandardFields.GetFieldType(this.FieldName);

            string nextday;
            switch (this.Relation)
            {
                case "equals":
                    // A date value stands for a whole day D, so equality becomes a range from D up
                    // to but excluding the next day: [F]>=D and [F]<D+1.
                    if (fieldType == FieldType.Date)
                    {
                        nextday = this.NextDaysDate(fvalue);
                        return string.Format("([{0}]>={1} and [{0}]<{2})", this.FieldName, fvalue, nextday);
                    }
                    return string.Format("([{0}]={1})", this.FieldName, fvalue);
                case "not equal":
                    if (fieldType == FieldType.Date)
                    {
                        nextday = this.NextDaysDate(fvalue);
                        // Not equal is the complement of that range, and it also keeps rows whose
                        // date is empty.
                        return string.Format("([{0}]<{1} or [{0}]>={2} or [{0}] is null)", this.FieldName, fvalue, nextday);
                    }
                    return string.Format("([{0}]<>{1})", this.FieldName, fvalue);
                case "greater than":
                    if (fieldType == FieldType.Date)
                    {
                        nextday = this.NextDaysDate(fvalue);
                        // Greater than a day means from the following day on, so later times on
                        // day D do not count.
                        return string.Format("([{0}]>={1})", this.FieldName, nextday);
                    }
                    return string.Format("([{0}]>{1})", this.FieldName, fvalue);
                case "greater or equal":
                    if (fieldType == FieldType.Date)
                    {
                        return string.Format("([{0}]>={1})", this.FieldName, fvalue);
                    }
                    return string.Format("([{0}]>={1})", this.FieldName, fvalue);
                case "less than":
                    if (fieldType == FieldType.Date)
                    {                        
                        return string.Format("([{0}]<{1})", this.FieldName, fvalue);
                    }
                    return string.Format("([{0}]<{1})", this.FieldName, fvalue);
                case "less or equal":
                    if (fieldType == FieldType.Date)
                    {                        
                        nextday = this.NextDaysDate(fvalue);                        
                        // Less or equal covers all of day D by stopping before the next day.
                        return string.Format("([{0}]<{1})", this.FieldName, nextday);
                    }
                    return string.Format("([{0}]<={1})", this.FieldName, fvalue);
                case "is null":
                    return string.Format("([{0}] is null)", this.FieldName);
                case "contains":
                    // For a Character field the value arrives as 'ab*c'; wildcards become SQL ones
                    // and all single quotes, the wrapping ones included, are removed before the
                    // value goes back inside LIKE quotes: ([Title] LIKE '%ab%c%').
                    fvalue = this.TranslateWildCardCharacters(fvalue);
                    fvalue = fvalue.Replace("'", "");
                    return string.Format("([{0}] LIKE '%{1}%')", this.FieldName, fvalue);
                case "doesn't contain":
                    fvalue = this.TranslateWildCardCharacters(fvalue);
                    fvalue = fvalue.Replace("'", "");
                    return string.Format("(not ([{0}] LIKE '%{1}%'))", this.FieldName, fvalue);
                case "begins with":
                    // Begins with only strips quotes; * and ? are passed through without
                    // translation.
                    fvalue = fvalue.Replace("'", "");
                    return string.Format("([{0}] LIKE '{1}%')", this.FieldName, fvalue);
                default:
                    // The unrecognised relation text is tagged through ExManager before throwing.
                    ExManager.AddEventTag("Relation = {0}", this.Relation);
                    throw new InvalidExecutionPath();
            }
        }

        private string SqlForRuleA
        {
            get
            {
                string sql = "";
                string fvalue = this.m_FieldValue;
                // Brackets are dropped and each remaining character is one status letter, e.g.
                // [NA] gives (([Problem Reports].StatusID = 1) OR ([Problem Reports].StatusID =
                // 2)).
                fvalue = fvalue.Replace("[", "");
                fvalue = fvalue.Replace("]", "");

                for (int i = 0; i < fvalue.Length; i++)
                {
                    if (i == 0)
                        sql = this.SqlStatusID(fvalue.Substring(i, 1));
                    else
                        sql = sql + " OR " + this.SqlStatusID(fvalue.Substring(i, 1));
                }
                return "(" + sql + ")" ;
            }

        }

        private string SqlStatusID(string statusAbbreviation)
        {

            // Each of the eight status letters maps to a fixed StatusID from 1 to 8; any other
            // character, a space included, is tagged and throws.
            switch (statusAbbreviation)
            {
                case "N":
                    return "([Problem Reports].StatusID = 1)";
                case "A":
                    return "([Problem Reports].StatusID = 2)";
                case "I":
                    return "([Problem Reports].StatusID = 3)";
                case "R":
                    return "([Problem Reports].StatusID = 4)";
                case "F":
                    return "([Problem Reports].StatusID = 5)";
                case "V":
                    return "([Problem Reports].StatusID = 6)";
                case "P":
                    return "([Problem Reports].StatusID = 7)";
                case "C":
                    return "([Problem Reports].StatusID = 8)";
                default:
                    ExManager.AddEventTag("statusAbbreviation={0}", statusAbbreviation);
            throw new InvalidExecutionPath();
            }

        }

        private string InterpretFieldValue(ProjectConfiguration projectConfiguration)
        // The rules for interpreting the field value differ based on the field type.
        {
            FieldType fieldType = projectConfiguration.ProblemReportConfiguration.GetFieldType(this.m_FieldName);
            if (fieldType == FieldType.NotDefined)
                fieldType = StandardFields.GetFieldType(this.m_FieldName);

            ExManager.AddEventTag("InterpreteFieldValue: Field name={0}, Field type={1}", this.m_FieldName, fieldType);
            
            switch (fieldType)
            {
                // Only the exact placeholder [$CurrentUser] is replaced by the current user's
                // name, or an empty string if there is none; other values are used as given.
                // Either way single quotes are doubled, so O'Neil becomes 'O''Neil'.
                case FieldType.CurrentUser:
                    if (this.FieldValue == "[$CurrentUser]")
                        return string.Format("'{0}'", (Program.User.Username ?? "").Replace("'", "''"));
                    else
                        return "'" + this.FieldValue.Replace("'", "''") + "'";

                case FieldType.Logical:
                    if (this.FieldValue == "Checked")
                        return "True";
                    return "False";

                case FieldType.Date:
                    DateTime date;
                    int deltaDays;
                    // A whole number is an offset in days from today, e.g. -7 means a week ago;
                    // anything else is parsed as a date in the current culture. Either way only
                    // the day is kept, written zero-padded as #yyyy-MM-dd#.
                    if (int.TryParse(this.FieldValue, out deltaDays))
                        date = DateTime.Today.AddDays(deltaDays);
                    else
                        date = DateTime.Parse(this.FieldValue);
                    return string.Format("#{0}-{1:00}-{2:00}#", date.Year, date.Month, date.Day);

                case FieldType.Float:
                case FieldType.Integer:
                    double number;
                    // Commas are read as decimal points and parsing uses the invariant culture, so
                    // 3,5 and 3.5 both give 3.5; a value that does not parse becomes NULL.
                    if (double.TryParse(this.FieldValue.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        return number.ToString(CultureInfo.InvariantCulture);
                    return "NULL";

                case FieldType.Character:
                case FieldType.List:
                case FieldType.Memo:
                case FieldType.Multilist:
                    // Doubling quotes keeps the whole value one SQL string literal.
                    return "'" + this.FieldValue.Replace("'", "''") + "'";

                case FieldType.Numericstring:
                    SectionedNumber sectionedNumber = new SectionedNumber(this.FieldValue);
                    // The entered value goes through SectionedNumber, and its DatabaseValue is
                    // what the query compares against.
                    return "'" + sectionedNumber.DatabaseValue + "'";

                default:
                    throw new InvalidExecutionPath();
            }
        }

        private string NextDaysDate(string universalDateString)
        {
            DateTime date = DateTime.Parse(universalDateString);

            // AddDays rolls over month and year ends; the output uses the same #yyyy-MM-dd# form
            // as InterpretFieldValue.
            date = date.AddDays(1);

            return string.Format("#{0}-{1:00}-{2:00}#", date.Year, date.Month, date.Day);
        }

        private string TranslateWildCardCharacters(string text)
        // Wildcard characters typically used are not the same as the symbols used by SQL.
        // However, SQL has equivalents: 
        //     "?" matches any single alphabetical characters
        //     "[!abc]" matches any single character not listed
        //     "*" matches 0 or more alphabetical characters
        {
            // Example: a?[!x]* becomes a_[^x]%.
            string result = text.Replace("[!", "[^");
            result = result.Replace("?", "_");
            return result.Replace("*", "%");

        }


    }
}
