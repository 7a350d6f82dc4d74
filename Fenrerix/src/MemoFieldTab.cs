/*
 * A designer tab that stands for one memo field of a problem report form, exposing its settings to
 * a property grid through the attributes on each property. The constructor copies the name, label
 * and transaction options from a Field, and MakeField later builds a new Memo-type Field from the
 * tab's current state. Label and name changes go through RenameFieldLabel and RenameField. These
 * keep the designer's shared lists of used labels and names, stored lower-cased, in step, so a
 * clash is refused case-insensitively with a warning instead of an exception.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fenrerix
{
	[DefaultProperty("DefaultValue")]
	public class MemoFieldTab : Infragistics.Win.UltraWinTabControl.UltraTab
	{
		protected string m_FieldName;
		/// <summary>
		/// The ten transaction properties below read and write this object directly and hold no
		/// state of their own.
		/// </summary>
		private TransactionsEnabledOptions m_TransactionsEnabledOptions;
		public MemoFieldTab(Field field)
			: base()
		{
			this.Text = field.Label;
			this.Key = field.Name;

			this.m_FieldName = field.Name;

			this.m_TransactionsEnabledOptions = field.TransactionsEnabledOptions;
		}

		#region User-Settable Properties

		#region Field Settings

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Name")]
		[Category("Field Settings")]
		public string FieldName
		{
			get
			{
				return this.m_FieldName;
			}
		}

		[Category("Field Settings")]
		[Description("Field Label")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string FieldLabel
		{
			get
			{
				return this.Text;
			}
			set
			{
				RenameFieldLabel(value);
			}
		}

		[Description("Tab Position")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Layout")]
		public int TabPosition
		{
			get
			{
				// Shown 1-based while VisibleIndex is 0-based, so the first tab reads as position
				// 1.
				return this.VisibleIndex + 1;
			}
			set
			{
				// Accepts 1 through the designer's memo field count; with 3 memo tabs, a value of
				// 4 shows the invalid-property message and the position stays as it was.
				if ((value >= 1) &&
					(value <= ProblemReportFormDesigner.MemoFieldCount))
					this.VisibleIndex = value - 1;
				else
				{
					ProblemReportFormDesigner.ShowInvalidPropertyMessage(value.ToString());
				}
			}

		}

		#endregion

		#region Transactions When Enabled

		[Category("Transactions When Enabled")]
		[TypeConverter(typeof(YesNoTypeConverter))]
		public bool Originate
		{
			get
			{
				return m_TransactionsEnabledOptions.Originate;
			}
			set
			{
				this.m_TransactionsEnabledOptions.Originate = value;
			}
		}

		[Category("Transactions When Enabled")]
		[TypeConverter(typeof(YesNoTypeConverter))]
		public bool Assign
		{
			get
			{
				return m_TransactionsEnabledOptions.Assign;
			}
			set
			{
				this.m_TransactionsEnabledOptions.Assign = value;
			}
		}

		[TypeConverter(typeof(YesNoTypeConverter))]
		[Category("Transactions When Enabled")]
		public bool Postpone
		{
			get
			{
				return m_TransactionsEnabledOptions.Postpone;
			}
			set
			{
				this.m_TransactionsEnabledOptions.Postpone = value;
			}
		}

		[TypeConverter(typeof(YesNoTypeConverter))]
		[Category("Transactions When Enabled")]
		public bool Investigate
		{
			get
			{
				return m_TransactionsEnabledOptions.Investigate;
			}
			set
			{
				this.m_TransactionsEnabledOptions.Investigate = value;
			}
		}

		[Category("Transactions When Enabled")]
		[TypeConverter(typeof(YesNoTypeConverter))]
		public bool Resolve
		{
			get
			{
				return m_TransactionsEnabledOptions.Resolve;
			}
			set
			{
				this.m_TransactionsEnabledOptions.Resolve = value;
			}
		}

		[TypeConverter(typeof(YesNoTypeConverter))]
		[Category("Transactions When Enabled")]
		public bool Verify
		{
			get
			{
				return m_TransactionsEnabledOptions.Verify;
			}
			set
			{
				this.m_TransactionsEnabledOptions.Verify = value;
			}
		}

		[Category("Transactions When Enabled")]
		[TypeConverter(typeof(YesNoTypeConverter))]
		public bool Fail
		{
			get
			{
				return m_TransactionsEnabledOptions.Fail;
			}
			set
			{
				this.m_TransactionsEnabledOptions.Fail = value;
			}
		}

		[Category("Transactions When Enabled")]
		[TypeConverter(typeof(YesNoTypeConverter))]
		public bool Close
		{
			get
			{
				return m_TransactionsEnabledOptions.Close;
			}
			set
			{
				this.m_TransactionsEnabledOptions.Close = value;
			}
		}

		[TypeConverter(typeof(YesNoTypeConverter))]
		[Category("Transactions When Enabled")]
		public bool Append
		{
			get
			{
				return m_TransactionsEnabledOptions.Append;
			}
			set
			{
				this.m_TransactionsEnabledOptions.Append = value;
			}
		}

		[Category("Transactions When Enabled")]
		[TypeConverter(typeof(YesNoTypeConverter))]
		public bool Modify
		{
			get
			{
				return m_TransactionsEnabledOptions.Modify;
			}
			set
			{
				this.m_TransactionsEnabledOptions.Modify = value;
			}
		}


		#endregion

		#endregion

		#region Create Field Class From This Object

		public Field MakeField()
		{
			Field controlField = new Field();
			controlField.Name = this.FieldName;
			controlField.Type = FieldType.Memo;
			controlField.Label = this.Text;
			// Stored as a 1-based string, so a VisibleIndex of 2 is saved as "3".
			controlField.TabPosition = (this.VisibleIndex + 1).ToString();
			// Set to null because the label is the tab's own text, not a separately placed label.
			controlField.LabelPosition = null;
			controlField.TransactionsEnabledOptions = m_TransactionsEnabledOptions;
			return controlField;
		}

		#endregion

		#region Rename Field (for changing a field's label and/or name)

		protected void RenameField(string newName)
		{
			// Names are trimmed and then compared lower-cased, so "Notes " and "notes" count as
			// the same name.
			newName = newName.Trim();

			if (ProblemReportFormDesigner.ListOfUsedFieldNames.Contains(newName.ToLower()))
			{
				string message = string.Format(Program.Text.MsgFieldNameAlreadyInUse, newName);
				UIMessageBox.Show(message,
					Program.Text.InvalidProperty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The new name is added before the old one is removed, and the tab's own name changes
			// only after the shared list is updated.
			ProblemReportFormDesigner.ListOfUsedFieldNames.Add(newName.ToLower());
			ProblemReportFormDesigner.ListOfUsedFieldNames.Remove(this.m_FieldName.ToLower());
			this.m_FieldName = newName;
		}

		protected void RenameFieldLabel(string newLabel)
		{
			newLabel = newLabel.Trim();

			// A null Text means this is the first assignment, so the label is recorded without a
			// duplicate check and there is no old label to remove.
			if (this.Text == null)
			{
				this.Text = newLabel;
				ProblemReportFormDesigner.ListOfUsedFieldLabels.Add(newLabel.ToLower());
				return;
			}

			if (ProblemReportFormDesigner.ListOfUsedFieldLabels.Contains(newLabel.ToLower()))
			{
				string message = string.Format(Program.Text.MsgFieldLabelAlreadyInUse, newLabel);
				UIMessageBox.Show(message,
					Program.Text.InvalidProperty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			ProblemReportFormDesigner.ListOfUsedFieldLabels.Add(newLabel.ToLower());
			// The old label is removed by its lower-cased form, which is how the list stores its
			// entries.
			ProblemReportFormDesigner.ListOfUsedFieldLabels.Remove(this.Text.ToLower());
			this.Text = newLabel;
		}

		#endregion

	}
}
