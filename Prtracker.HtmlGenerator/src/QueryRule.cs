/*
 * Builds the SQL condition for one query rule, which an owning Query substitutes for the rule's
 * Letter in its Condition text. Sql handles letter "A" separately as an OR of status IDs. For
 * other letters it has InterpretFieldValue turn the raw FieldValue into an SQL literal, taking the
 * field type from the project's ProblemReportConfiguration and falling back to StandardFields when
 * that gives FieldType.None. Relation then picks a comparison template, and for Date fields
 * NextDaysDate moves the bounds so that a whole day is matched.
 */
using System;
using System.Globalization;

using Prtracker.Common.Properties;
using prtracker.Lang;

namespace Fenrerix
{
    [Serializable]
    public class QueryRule
    {
        private string m_FieldName;
        private string m_Relation;
        private string m_FieldValue;
        private string m_Letter;

        /// <summary>
        /// Leaves all four fields null until the properties are set.
        /// </summary>
        public QueryRule()
        {
        }

        public QueryRule(string fieldName, string relation, string fieldValue, string letter)
        {
            m_FieldName = fieldName;
            m_Relation = relation;
            m_FieldValue = fieldValue;
            m_Letter = letter;
        }

        /// <summary>
        /// The Label/Name of field to be checked
        /// </summary>
        public string FieldName
        {
            get
            {
                return m_FieldName;
            }
            set
            {
                m_FieldName = value;
            }
        }
        /// <summary>
        /// The raw field value may be a user name, or a SectionedNumber with the format 1.0.test
        /// </summary>
        public string FieldValue
        {
            get
            {
                return m_FieldValue;
            }
            set
            {
                m_FieldValue = value;
            }
        }
        /// <summary>
        /// Specifies the type of comparison to be made ( <,<=,=,>=,>, not equal, etc...)
        /// </summary>
        public string Relation
        {
            get
            {
                return m_Relation;
            }
            set
            {
                m_Relation = value;
            }
        }

        /// <summary>
        /// Names this rule inside the owning Query's Condition text; the letter "A" selects the
        /// status rule built by SqlForRuleA.
        /// </summary>
        public string Letter
        {
            get
            {
                return m_Letter;
            }
            set
            {
                m_Letter = value;
            }
        }

        /// <summary>
        /// For example, rule B on "Assigned To" gives "[B] = [Assigned To] [equals]
        /// [[$CurrentUser]]".
        /// </summary>
        public override string ToString()
        {
            return string.Format("[{0}] = [{1}] [{2}] [{3}]",
                m_Letter,
                m_FieldName,
                m_Relation,
                m_FieldValue);
        }


        public string Sql(ProjectConfiguration projectConfiguration)
        {
            if (m_Letter == "A")
                return SqlForRuleA;

            // The value is converted before the relation is looked at, so a Date rule whose
            // FieldValue cannot be parsed throws here even when Relation is "is null".
            string value = InterpretFieldValue(projectConfiguration);

            // The project's own field definitions come first; StandardFields is consulted only
            // when the project returns FieldType.None.
            FieldType type = projectConfiguration.ProblemReportConfiguration.GetFieldType(FieldName);
            if (type == FieldType.None)
                type = StandardFields.GetFieldType(FieldName);

            // Doubling "]" keeps a field name that contains it inside the bracketed identifier,
            // e.g. "a]b" becomes "[a]]b]".
            string fieldName = (FieldName ?? "").Replace("]", "]]");

            string nextDay;
            switch (Relation)
            {
                case "equals":
                    // A date equals the whole day: the range runs from the given day up to, but
                    // not including, the following day.
                    if (type == FieldType.Date)
                    {
                        nextDay = NextDaysDate(value);
                        return string.Format("([{0}]>={1} and [{0}]<{2})", fieldName, value, nextDay);
                    }
                    return string.Format("([{0}]={1})", fieldName, value);
                case "not equal":
                    // This is the complement of the equals range, and it also lets rows with a
                    // null date through.
                    if (type == FieldType.Date)
                    {
                        nextDay = NextDaysDate(value);
                        return string.Format("([{0}]<{1} or [{0}]>={2} or [{0}] is null)", fieldName, value, nextDay);
                    }
                    return string.Format("([{0}]<>{1})", fieldName, value);
                case "greater than":
                    // Greater than a date starts at the following day, so rows on the given day
                    // itself are excluded.
                    if (type == FieldType.Date)
                    {
                        nextDay = NextDaysDate(value);
                        return string.Format("([{0}]>={1})", fieldName, nextDay);
                    }
                    return string.Format("([{0}]>{1})", fieldName, value);
                case "greater or equal":
                    if (type == FieldType.Date)
                    {
                        return string.Format("([{0}]>={1})", fieldName, value);
                    }
                    return string.Format("([{0}]>={1})", fieldName, value);
                // On a date, "less than" compares with the start of the given day, so that day is
                // excluded.
                case "less than":
                    if (type == FieldType.Date)
                    {
                        return string.Format("([{0}]<{1})", fieldName, value);
                    }
                    return string.Format("([{0}]<{1})", fieldName, value);
                // Less or equal on a date uses "less than the next day", so the whole given day is
                // included.
                case "less or equal":
                    if (type == FieldType.Date)
                    {
                        nextDay = NextDaysDate(value);
                        return string.Format("([{0}]<{1})", fieldName, nextDay);
                    }
                    return string.Format("([{0}]<={1})", fieldName, value);
                case "is null":
                    return string.Format("([{0}] is null)", fieldName);
                // For text types the value arrives quoted, e.g. "'ab''c'". After wildcard
                // translation, all apostrophes are stripped, which removes both the wrapping
                // quotes and the doubled one and gives "LIKE '%abc%'".
                case "contains":
                    value = TranslateWildCardCharacters(value);
                    value = value.Replace("'", "");
                    return string.Format("([{0}] LIKE '%{1}%')", fieldName, value);
                case "doesn't contain":
                    value = TranslateWildCardCharacters(value);
                    value = value.Replace("'", "");
                    return string.Format("(not ([{0}] LIKE '%{1}%'))", fieldName, value);
                // Unlike contains, wildcard characters are passed on untranslated; only
                // apostrophes are removed.
                case "begins with":
                    value = value.Replace("'", "");
                    return string.Format("([{0}] LIKE '{1}%')", fieldName, value);
                default:
                    // The tag records the unrecognised relation before the throw.
                    ExManager.AddEventTag("Relation = {0}", Relation);
                    throw new InvalidExecutionPath();
            }
        }

        /// <summary>
        /// After brackets are removed, each character of FieldValue is one status letter, e.g.
        /// "[NA]" becomes "NA" and then "(([Problem Reports].StatusID = 1) OR ([Problem
        /// Reports].StatusID = 2))". An empty value yields "()".
        /// </summary>
        string SqlForRuleA
        {
            get
            {
                string forRuleA = "";
                string statusIDs = this.m_FieldValue;
                statusIDs = statusIDs.Replace("[", "");
                statusIDs = statusIDs.Replace("]", "");
                for (int i = 0; i < statusIDs.Length; i++)
                {
                    if (i == 0)
                        forRuleA = SqlStatusID(statusIDs.Substring(i, 1));
                    else
                        forRuleA += " OR " + SqlStatusID(statusIDs.Substring(i, 1));
                }
                return "(" + forRuleA + ")";
            }
        }

        /// <summary>
        /// Maps one letter to a fixed StatusID comparison; any other character, including a space,
        /// throws.
        /// </summary>
        string SqlStatusID(string statusAbbreviation)
        {
            switch (statusAbbreviation)
            {
                case "N": return "([Problem Reports].StatusID = 1)";
                case "A": return "([Problem Reports].StatusID = 2)";
                case "I": return "([Problem Reports].StatusID = 3)";
                case "R": return "([Problem Reports].StatusID = 4)";
                case "F": return "([Problem Reports].StatusID = 5)";
                case "V": return "([Problem Reports].StatusID = 6)";
                case "P": return "([Problem Reports].StatusID = 7)";
                case "C": return "([Problem Reports].StatusID = 8)";
                default: 
                    ExManager.AddEventTag("statusAbbreviation={0}", statusAbbreviation);
                    throw new InvalidExecutionPath();
            }
        }

        /// <summary>
        /// Converts a FieldValue back to its native format, a SectionedNumber to 1.0.text, and a user name to [$CurrentUser], etc...
        /// </summary>
        /// <param name="projectConfiguration"></param>
        /// <returns></returns>
        private string InterpretFieldValue(ProjectConfiguration projectConfiguration)
        {
            FieldType type = projectConfiguration.ProblemReportConfiguration.GetFieldType(FieldName);
            if (type == FieldType.None)
                type = StandardFields.GetFieldType(FieldName);

            // The tag is recorded before the switch, so a failure in any conversion below carries
            // the field name and type.
            ExManager.AddEventTag("InterpreteFieldValue: Field name={0}, Field type={1}", FieldName, type);
            switch (type)
            {
                case FieldType.User:
                    // The placeholder is replaced by Program.User.Username, with apostrophes
                    // doubled; a null username gives "''".
                    if (FieldValue == "[$CurrentUser]")
                        return string.Format("'{0}'", (Program.User.Username ?? "").Replace("'", "''"));
                    return "'" + FieldValue.Replace("'", "''") + "'";

                case FieldType.Boolean:
                    // Only the exact text "Checked" counts as true; anything else becomes False.
                    if (FieldValue == "Checked")
                        return "True";
                    return "False";

                case FieldType.Date:
                    DateTime date;
                    int days;
                    // An integer is a day offset from today, e.g. "-7" means seven days before
                    // today; anything else must be text that DateTime.Parse accepts, or it throws.
                    if (int.TryParse(FieldValue, out days))
                        date = System.DateTime.Today.AddDays(days);
                    else
                        date = System.DateTime.Parse(FieldValue);
                    // Produces "#year-MM-dd#" with month and day padded to two digits; the time of
                    // day is dropped.
                    return string.Format("#{0}-{1:00}-{2:00}#", date.Year, date.Month, date.Day);

                case FieldType.Real:
                case FieldType.Currency:
                    // Commas become periods before the invariant-culture check, so "3,5" returns
                    // "3.5"; text that still fails to parse becomes the SQL literal Null.
                    string number = FieldValue.Replace(",", ".");
                    double parsedNumber;
                    if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedNumber))
                        return number;
                    return "Null";
                case FieldType.Word:
                case FieldType.Option:
                case FieldType.ProjectState:
                case FieldType.Text:
                    // Text-like types become quoted literals with apostrophes doubled, e.g. it's
                    // becomes 'it''s'.
                    return "'" + FieldValue.Replace("'", "''") + "'";
                case FieldType.SectionedNumber:
                    // The stored form comes from SectionedNumber.DatabaseValue, not from the raw
                    // text.
                    SectionedNumber sectionedNumber = new SectionedNumber(FieldValue);
                    return "'" + sectionedNumber.DatabaseValue + "'";
                // Any other FieldType ends here; the event tag above already holds the field name
                // and type.
                default:
                    throw new InvalidExecutionPath();
            }
        }

        /// <summary>
        /// Returns a string in the UniversalDateTime format that represents the date after the one passed to this function in the UniversalDateTime format.
        /// </summary>
        /// <param name="universalDateString"></param>
        /// <returns></returns>
        private string NextDaysDate(string universalDateString)
        {
            DateTime dateFrom;
            // Parses the literal produced by InterpretFieldValue and returns the following day in
            // the same #year-MM-dd# pattern; AddDays handles month and year rollover.
            dateFrom = DateTime.Parse(universalDateString);
            DateTime nextDate = dateFrom.AddDays(1);
            return string.Format("#{0}-{1:00}-{2:00}#", nextDate.Year, nextDate.Month, nextDate.Day);
        }

        /// <summary>
        /// Converts wildcard characters from the visual way they are represented for our customer to the way they must be represented to convert into SQL.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string TranslateWildCardCharacters(string text)
        {
            // "[!" becomes "[^" for negated character sets, "?" becomes "_" and "*" becomes "%",
            // e.g. "a*b?" gives "a%b_".
            string newText = text.Replace("[!","[^");
            newText = newText.Replace("?","_");
            return newText.Replace("*","%");
        }
    }
}
