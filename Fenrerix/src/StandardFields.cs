/*
 * Holds the built-in problem report fields as a fixed table of internal name, display label taken
 * from Program.Text, and field type. The static constructor builds the table once. Each lookup is
 * a linear scan of that list. Label and type are found by name, ignoring case, while name is found
 * by label with exact case. A miss returns an empty string or FieldType.None rather than throwing.
 */
using System;
using System.Collections.Generic;

namespace Fenrerix
{
	public static class StandardFields
	{
		static StandardFields()
		{
			// The static constructor runs before any member is first used, so every lookup sees a
			// filled list; the order here is the order seen by callers that iterate FieldList.
			StandardFields.FieldList = new List<StandardField>();

			StandardFields.FieldList.Add(new StandardField("Title", Program.Text.Title, FieldType.Text));
			StandardFields.FieldList.Add(new StandardField("Priority", Program.Text.Priority, FieldType.NumberedChoice));
			StandardFields.FieldList.Add(new StandardField("Assigned To", Program.Text.AssignedTo, FieldType.userList));
			StandardFields.FieldList.Add(new StandardField("Number", Program.Text.Number, FieldType.ReportNumber));
			StandardFields.FieldList.Add(new StandardField("Status", Program.Text.Status, FieldType.Text));
			StandardFields.FieldList.Add(new StandardField("Details", Program.Text.DescFLabel, FieldType.Memo));
			StandardFields.FieldList.Add(new StandardField("ModDate", Program.Text.ModDateFLabel, FieldType.Date));
			StandardFields.FieldList.Add(new StandardField("OrigDate", Program.Text.OrigDateFLabel, FieldType.Date));
			StandardFields.FieldList.Add(new StandardField("Investigator", Program.Text.Investigator, FieldType.userList));
			StandardFields.FieldList.Add(new StandardField("Originator", Program.Text.Originator, FieldType.userList));
			StandardFields.FieldList.Add(new StandardField("Resolver", Program.Text.Resolver, FieldType.userList));
			StandardFields.FieldList.Add(new StandardField("Verifier", Program.Text.Verifier, FieldType.userList));

			StandardFields.FieldList.Add(new StandardField("ActInvHours", Program.Text.ActualInvestigationHours, FieldType.Hours));
			StandardFields.FieldList.Add(new StandardField("ActResHours", Program.Text.ActualResolutionHours, FieldType.Hours));
			StandardFields.FieldList.Add(new StandardField("ActVerHours", Program.Text.ActualVerificationHours, FieldType.Hours));

			StandardFields.FieldList.Add(new StandardField("EstInvHours", Program.Text.EstimatedInvestigationHours, FieldType.Hours));
			StandardFields.FieldList.Add(new StandardField("EstResHours", Program.Text.EstimatedResolutionHours, FieldType.Hours));
			StandardFields.FieldList.Add(new StandardField("EstVerHours", Program.Text.EstimatedVerificationHours, FieldType.Hours));
		}

		public static string GetFieldLabel(string fieldName)
		{
			foreach (StandardField field in StandardFields.FieldList)
			{
				// Both sides are lower-cased, so "priority" finds "Priority"; a null fieldName
				// throws on ToLower.
				if (fieldName.ToLower() == field.Name.ToLower()) return field.Label;
			}

			return "";
		}

		public static string GetFieldName(string fieldLabel)
		{
			foreach (StandardField field in StandardFields.FieldList)
			{
				// Exact, case-sensitive comparison, unlike the name lookups, so a label that
				// differs only in case returns "".
				if (field.Label == fieldLabel) return field.Name;
			}

			return "";
		}

		/// <summary>
		/// Names not in the list return FieldType.None, so callers can tell built-in fields from
		/// user-defined ones.
		/// </summary>
		public static FieldType GetFieldType(string fieldName)
		{
			foreach (StandardField field in StandardFields.FieldList)
			{
				if (fieldName.ToLower() == field.Name.ToLower()) return field.Type;
			}

			return FieldType.None;
		}

		/// <summary>
		/// Public and writable, so adding or replacing entries changes what every lookup returns.
		/// </summary>
		public static List<StandardField> FieldList;
	}


	/// <summary>
	/// A plain record of one built-in field: its internal name, its display label and its type.
	/// </summary>
	public class StandardField
    {
		public string Name;
		public string Label;
		public FieldType Type;

		public StandardField(string name, string label, FieldType type)
		{
			this.Name = name;
			this.Label = label;
			this.Type = type;
		}

	}


}
