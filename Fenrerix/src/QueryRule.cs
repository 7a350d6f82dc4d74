/*
 * Turns one query rule into a parenthesized SQL predicate that Query puts into its Condition text.
 * A rule is a field name, a relation word, a value and a letter. The rule lettered "A" is handled
 * apart: its value is a run of one-letter status codes, and each code becomes a StatusID test
 * joined with OR. Other rules look up the field type, with the project taking precedence and the
 * standard table as fallback. InterpretFieldValue renders the value as a SQL literal, and the
 * Relation then picks the comparison. Unknown relations, status letters or field types record an
 * event tag and throw InvalidExecutionPath.
 */
using System;
using System.Globalization;

namespace Fenrerix
{
    [Serializable]
    public class QueryRule
    {
        public QueryRule() { }

        public QueryRule(string fieldName, string relation, string fieldValue, string letter)
        {
            m_FieldName = fieldName;
            m_Relation = relation;
            m_FieldValue = fieldValue;
            m_Letter = letter;
        }

        private string m_FieldName;
        public string FieldName
        {
            get { return m_FieldName; }
            set { m_FieldName = value; }
        }

        private string m_FieldValue;
        public string FieldValue
        {
            get { return m_FieldValue; }
            set { m_FieldValue = value; }
        }

        private string m_Relation;
        public string Relation
        {
            get { return m_Relation; }
            set { m_Relation = value; }
        }

        private string m_Letter;
        public string Letter
        {
            get { return m_Letter; }
            set { m_Letter = value; }
        }

        /// <summary>
        /// Shows all four parts in brackets, e.g. "[B] = [Assigned To] [equals] [x]".
        /// </summary>
        public override string ToString()
        {
            return "[" + m_Letter + "] = [" + m_FieldName + "] [" + m_Relation + "] [" + m_FieldValue + "]";
        }

        public string Sql(ProjectConfiguration projectConfiguration)
        {
            if (m_Letter == "A") // Status
            {
                return SqlForRuleA;
            }
            else
            {
                // The project's field type wins. The standard field table is used only when the
                // project leaves it None.
                FieldType ft = projectConfiguration.ProblemReportConfiguration.GetFieldType(FieldName);
                if (ft == FieldType.None) ft = StandardFields.GetFieldType(FieldName);
                string nextDay;
                // Any "]" in the name is doubled so the name stays inside its bracketed
                // identifier; a null name becomes an empty one.
                string field = (FieldName ?? "").Replace("]", "]]");
                // "is null" needs no value, and an empty date or number is no value at all.
                bool noValue = FieldValue == "" && (ft == FieldType.Date || ft == FieldType.Hours || ft == FieldType.Number || ft == FieldType.NumberedChoice || ft == FieldType.SectionedNumber);
                if (Relation == "is null" || (noValue && Relation == "equals")) return string.Format("([{0}] is null)", field);
                if (noValue && Relation == "not equal") return string.Format("([{0}] is not null)", field);
                // The value is rendered only after the null shortcuts above, so an empty date or
                // number never reaches parsing.
                string fieldValue = InterpretFieldValue(projectConfiguration);
                switch (Relation)
                {
                    case "equals":
                        // A date "equals" covers the whole day: from the given day, inclusive, up
                        // to the next day's date, exclusive.
                        if (ft == FieldType.Date)
                        {
                            nextDay = NextDaysDate(fieldValue);
                            return string.Format("([{0}]>={1} and [{0}]<{2})", field, fieldValue, nextDay);
                        }
                        else
                        return string.Format("([{0}]={1})", field, fieldValue);
                    case "not equal":
                        if (ft == FieldType.Date)
                        {
                            nextDay = NextDaysDate(fieldValue);
                            // For dates, "not equal" also matches rows where the field is empty.
                            return string.Format("([{0}]<{1} or [{0}]>={2} or [{0}] is null)", field, fieldValue, nextDay);
                        }
                        else
                        return string.Format("([{0}]<>{1})", field, fieldValue);
                    case "greater than":
                        if (ft == FieldType.Date)
                        {
                            nextDay = NextDaysDate(fieldValue);
                            // "Greater than" a day starts at the following day, so later times on
                            // the same day do not match.
                            return string.Format("([{0}]>={1})", field, nextDay);
                        }
                        else
                        return string.Format("([{0}]>{1})", field, fieldValue);
                    case "greater or equal":
                        if (ft == FieldType.Date)
                        {
                            return string.Format("([{0}]>={1})", field, fieldValue);
                        }
                        else
                        return string.Format("([{0}]>={1})", field, fieldValue);
                    case "less than":
                        if (ft == FieldType.Date)
                        {
                            // "Less than" a day means before that day's date, so no time on the
                            // day itself matches.
                            return string.Format("([{0}]<{1})", field, fieldValue);
                        }
                        else
                        return string.Format("([{0}]<{1})", field, fieldValue);
                    case "less or equal":
                        if (ft == FieldType.Date)
                        {
                            nextDay = NextDaysDate(fieldValue);
                            // "Less or equal" uses the next day as an exclusive bound, so every
                            // time on the given day is included.
                            return string.Format("([{0}]<{1})", field, nextDay);
                        }
                        else
                        return string.Format("([{0}]<={1})", field, fieldValue);
                    case "contains":
                        // The user's wildcard syntax is mapped to LIKE: "*" becomes "%", "?"
                        // becomes "_" and "[!" becomes "[^". Quotes are removed rather than
                        // doubled.
                        fieldValue = TranslateWildCardCharacters(fieldValue);
                        fieldValue = fieldValue.Replace("'", "");
                        // Percent signs on both sides make this match the value anywhere in the
                        // field.
                        return string.Format("([{0}] LIKE '%{1}%')", field, fieldValue);
                    case "doesn't contain":
                        fieldValue = TranslateWildCardCharacters(fieldValue);
                        fieldValue = fieldValue.Replace("'", "");
                        return string.Format("(not ([{0}] LIKE '%{1}%'))", field, fieldValue);
                    case "begins with":
                        // Wildcards are not translated here; the trailing % alone makes this a
                        // prefix match.
                        fieldValue = fieldValue.Replace("'", "");
                        return string.Format("([{0}] LIKE '{1}%')", field, fieldValue);
                    default:
                        ExManager.AddEventTag("Relation = {0}", Relation);
                        throw new InvalidExecutionPath();
                }
            }
        }

        /// <summary>
        /// Square brackets are stripped and each remaining character becomes one StatusID test. For
        /// example, "[NA]" gives "(([Problem Reports].StatusID = 1) OR ([Problem Reports].StatusID
        /// = 2))". An empty value gives "()".
        /// </summary>
        private string SqlForRuleA
        {
            get
            {
                string sql = "";
                string allowedStatusAbr = m_FieldValue;
                allowedStatusAbr = allowedStatusAbr.Replace("[", "");
                allowedStatusAbr = allowedStatusAbr.Replace("]", "");
                for (int i = 0; i < allowedStatusAbr.Length; i++)
                {
                    if (i == 0)
                        sql = SqlStatusID(allowedStatusAbr.Substring(i, 1));
                    else
                        sql = sql + " OR " + SqlStatusID(allowedStatusAbr.Substring(i, 1));
                }
                return "(" + sql + ")";
            }
        }

        /// <summary>
        /// Maps one status letter to an equality test on StatusID 1 to 8; any other letter throws.
        /// </summary>
        private string SqlStatusID(string statusAbbreviation)
        {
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

        /// <summary>
        /// Renders FieldValue as a SQL literal for the field's type, looked up the same way as in
        /// Sql.
        /// </summary>
        private string InterpretFieldValue(ProjectConfiguration projectConfiguration)
        {
            FieldType fieldType = projectConfiguration.ProblemReportConfiguration.GetFieldType(FieldName);
            if (fieldType == FieldType.None) fieldType = StandardFields.GetFieldType(FieldName);
            ExManager.AddEventTag("InterpreteFieldValue: Field name={0}, Field type={1}", FieldName, fieldType);
            switch (fieldType)
            {
                case FieldType.userList:
                    // The token "[$CurrentUser]" is replaced by the signed-in user's name, with
                    // quotes doubled.
                    if (FieldValue == "[$CurrentUser]")
                        return string.Format("'{0}'", (Program.User.Username ?? "").Replace("'", "''"));
                    else
                        return "'" + FieldValue.Replace("'", "''") + "'";
                case FieldType.CheckBox:
                    // A checkbox value is True only when it equals the localized "Checked" text;
                    // any other text gives False.
                    if (FieldValue == Program.Text.Checked)
                        return "True";
                    else
                        return "False";
                case FieldType.Date:
                    DateTime dt;
                    int dateAdjustment;
                    // An integer value is an offset in days from today, e.g. "-7" means seven days
                    // ago; anything else is parsed as a date. The result is written as
                    // "#year-month-day#" with a two-digit month and day.
                    if (int.TryParse(FieldValue, out dateAdjustment))
                        dt = DateTime.Today.AddDays(dateAdjustment);
                    else
                        dt = DateTime.Parse(FieldValue);
                    return string.Format("#{0}-{1:00}-{2:00}#", dt.Year, dt.Month, dt.Day);
                case FieldType.NumberedChoice:
                case FieldType.Number:
                case FieldType.ReportNumber:
                case FieldType.Hours:
                    // A comma becomes a dot, so "1,5" is sent as 1.5. Text that parses as a number
                    // is sent unquoted; anything else is quoted, so "abc" becomes 'abc'.
                    string number = FieldValue.Replace(",", ".");
                    double parsedNumber;
                    if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedNumber))
                        return number;
                    return "'" + number.Replace("'", "''") + "'";
                case FieldType.TextChoice:
                case FieldType.Subchoice:
                case FieldType.Text:
                case FieldType.Memo:
                case FieldType.Label:
                    return "'" + FieldValue.Replace("'", "''") + "'";
                case FieldType.SectionedNumber:
                    // Sectioned numbers are compared through their DatabaseValue form, quoted as
                    // text.
                    SectionedNumber sectionedNumber = new SectionedNumber(FieldValue);
                    return "'" + sectionedNumber.DatabaseValue + "'";
                default:
                    throw new InvalidExecutionPath();

            }
        }

        /// <summary>
        /// Receives the "#...#" literal built by InterpretFieldValue and returns the following day
        /// in the same format.
        /// </summary>
        private string NextDaysDate(string universalDateString)
        {
            DateTime dt = DateTime.Parse(universalDateString);
            dt = dt.AddDays(1);
            return string.Format("#{0}-{1:00}-{2:00}#", dt.Year, dt.Month, dt.Day);
        }

        /// <summary>
        /// Maps the user's wildcards to LIKE syntax: "[!" becomes "[^", "?" becomes "_" and "*"
        /// becomes "%", so "a*b?" becomes "a%b_".
        /// </summary>
        private string TranslateWildCardCharacters(string text)
        {
            string translatedText = text.Replace("[!", "[^");
            translatedText = translatedText.Replace("?", "_");
            return translatedText.Replace("*", "%");
        }
    }
}
