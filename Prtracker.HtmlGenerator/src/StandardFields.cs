/*
 * Holds one fixed table of 18 standard fields, each pairing an internal name, a display label from
 * Program.Text and a FieldType, and answers lookups by scanning it in order. Name lookups ignore
 * case; label lookup is exact.
 */
using System;
using System.Collections.Generic;

namespace Fenrerix {
	public static class StandardFields {
		/// <summary>
		/// Filled once by the static constructor. Because every lookup returns its first match,
		/// list order decides the result if names or labels repeat.
		/// </summary>
		public static List<StandardField> FieldList;

		/// <summary>
		/// Runs before any member is first used, so each label is the Program.Text string read at
		/// that moment.
		/// </summary>
		static StandardFields() {
			// Initialize List of Standard Fields
			FieldList = new List<StandardField>();
			// StandardField(Name, Label, Type)
			FieldList.Add(new StandardField("Title", Program.Text.Title, FieldType.Text));
			FieldList.Add(new StandardField("Priority", Program.Text.Priority, FieldType.IPriorityNumber));
			// The name contains a space: "assigned to" matches it but "AssignedTo" does not.
			FieldList.Add(new StandardField("Assigned To", Program.Text.AssignedTo, FieldType.ILongPerson));
			FieldList.Add(new StandardField("Number", Program.Text.Number, FieldType.IGenericNumber));
			FieldList.Add(new StandardField("Status", Program.Text.Status, FieldType.Text));
			FieldList.Add(new StandardField("Details", Program.Text.DescFLabel, FieldType.LargeText));
			FieldList.Add(new StandardField("ModDate", Program.Text.ModDateFLabel, FieldType.IShortDate));
			FieldList.Add(new StandardField("OrigDate", Program.Text.OrigDateFLabel, FieldType.IShortDate));
			FieldList.Add(new StandardField("Investigator", Program.Text.Investigator, FieldType.ILongPerson));
			FieldList.Add(new StandardField("Originator", Program.Text.Originator, FieldType.ILongPerson));
			FieldList.Add(new StandardField("Resolver", Program.Text.Resolver, FieldType.ILongPerson));
			FieldList.Add(new StandardField("Verifier", Program.Text.Verifier, FieldType.ILongPerson));
			FieldList.Add(new StandardField("ActInvHours", Program.Text.ActualInvestigationHours, FieldType.IGenericNumber));
			FieldList.Add(new StandardField("ActResHours", Program.Text.ActualResolutionHours, FieldType.IGenericNumber));
			FieldList.Add(new StandardField("ActVerHours", Program.Text.ActualVerificationHours, FieldType.IGenericNumber));
			FieldList.Add(new StandardField("EstInvHours", Program.Text.EstimatedInvestigationHours, FieldType.IGenericNumber));
			FieldList.Add(new StandardField("EstResHours", Program.Text.EstimatedResolutionHours, FieldType.IGenericNumber));
			FieldList.Add(new StandardField("EstVerHours", Program.Text.EstimatedVerificationHours, FieldType.IGenericNumber));
		}

		/// <summary>
		/// Gets a label that corresponds to the Name input
		/// </summary>
		/// <param name="fieldName">The Name of a field</param>
		/// <returns>The label for the field</returns>
		public static string GetFieldLabel(string fieldName) {
			foreach (StandardField fld in FieldList) {
				// Both sides are lowercased, so "moddate" finds "ModDate". A null fieldName throws
				// here.
				if (fieldName.ToLower() == fld.Name.ToLower())
					return fld.Label;
			}

			// An empty string means no match, which callers cannot tell apart from a field whose
			// label is empty.
			return "";
		}

		/// <summary>
		/// Reverse of GetFieldLabel, but compared case-sensitively, so only the exact label text
		/// loaded from Program.Text matches.
		/// </summary>
		public static string GetFieldName(string fieldLabel) {
			foreach (StandardField fld in FieldList) {
				if (fld.Label == fieldLabel)
					return fld.Name;
			}

			return "";
		}

		/// <summary>
		/// Gets the Type that corresponds to the Name input
		/// </summary>
		/// <param name="fieldName">The Name of a field</param>
		/// <returns>The type of that field</returns>
		public static FieldType GetFieldType(string fieldName) {
			foreach (StandardField fld in FieldList) {
				if (fieldName.ToLower() == fld.Name.ToLower())
					return fld.Type;
			}

			// FieldType.None is the not-found result.
			return FieldType.None;
		}
	}
	/// <summary>
	/// A Field that is standard in PRTracker 
	/// </summary>
	public class StandardField {
		public string Name;
		public string Label;
		public FieldType Type;

		/// <summary>
		/// The fields stay public and writable, so changing an entry in FieldList changes what
		/// every lookup returns.
		/// </summary>
		public StandardField(string name, string label, FieldType type) {
			Name = name;
			Label = label;
			Type = type;
		}
	}
}
