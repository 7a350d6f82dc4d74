/*
 * Edits one rule of a query as a row: a bold letter, a field list, a relation list and a value
 * box. InitializeFieldChoices fills the field list once, from the problem report configuration and
 * the standard fields. Whenever the field is set, or the field list loses focus, the relation and
 * value lists are rebuilt for that field's type. IsValid checks the row; on failure it shows a
 * message box and turns the letter red, and on success it restores the letter's colour.
 * InvalidFieldName can add a placeholder for a field name the configuration lacks, and the row
 * stays marked until another field is chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Fenrerix
{
	public class QueryRuleControl : UserControl
	{
		private ComboBox cmbFieldLabel;
		private ComboBox cmbFieldRelation;
		private ComboBox cmbFieldValue;
		private Label lblLetter;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Stored by InitializeFieldChoices or the property setter, and read when Priority value
		/// choices are built, so one of those must run before a Priority field is chosen.
		/// </summary>
		private ProblemReportConfiguration m_ProblemReportConfiguration;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required to support the .NET Framework designer. Do not use the
		/// code editor to modify its contents.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmbFieldLabel = new System.Windows.Forms.ComboBox();
			this.cmbFieldRelation = new System.Windows.Forms.ComboBox();
			this.cmbFieldValue = new System.Windows.Forms.ComboBox();
			this.lblLetter = new System.Windows.Forms.Label();
			this.SuspendLayout();
			#region cmbFieldLabel
			this.cmbFieldLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFieldLabel.FormattingEnabled = true;
			this.cmbFieldLabel.Location = new System.Drawing.Point(21, 0);
			this.cmbFieldLabel.Name = "cmbFieldLabel";
			this.cmbFieldLabel.Size = new System.Drawing.Size(184, 21);
			this.cmbFieldLabel.TabIndex = 0;
			this.cmbFieldLabel.Leave += new System.EventHandler(this.cmbFieldLabel_Leave);
			this.cmbFieldLabel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmbFieldLabel_KeyUp);
			this.cmbFieldLabel.SelectedValueChanged += new System.EventHandler(this.cmbFieldLabel_SelectedValueChanged);
			#endregion
			#region cmbFieldRelation
			this.cmbFieldRelation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFieldRelation.FormattingEnabled = true;
			this.cmbFieldRelation.Location = new System.Drawing.Point(205, 0);
			this.cmbFieldRelation.Name = "cmbFieldRelation";
			this.cmbFieldRelation.Size = new System.Drawing.Size(104, 21);
			this.cmbFieldRelation.TabIndex = 1;
			this.cmbFieldRelation.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmbFieldRelation_KeyUp);
			this.cmbFieldRelation.SelectedValueChanged += new System.EventHandler(this.cmbFieldRelation_SelectedValueChanged);
			#endregion
			#region cmbFieldValue
			this.cmbFieldValue.FormattingEnabled = true;
			this.cmbFieldValue.Location = new System.Drawing.Point(309, 0);
			this.cmbFieldValue.Name = "cmbFieldValue";
			this.cmbFieldValue.Size = new System.Drawing.Size(152, 21);
			this.cmbFieldValue.TabIndex = 2;
			this.cmbFieldValue.TextChanged += new System.EventHandler(this.cmbFieldValue_TextChanged);
			#endregion
			#region lblLetter
			this.lblLetter.AutoSize = true;
			this.lblLetter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
			((byte)(0)));
			this.lblLetter.Location = new System.Drawing.Point(0, 0);
			this.lblLetter.Name = "lblLetter";
			this.lblLetter.Size = new System.Drawing.Size(15, 13);
			this.lblLetter.TabIndex = 3;
			this.lblLetter.Text = "A";
			#endregion
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblLetter);
			this.Controls.Add(this.cmbFieldValue);
			this.Controls.Add(this.cmbFieldRelation);
			this.Controls.Add(this.cmbFieldLabel);
			this.Name = "QueryRuleControl";
			this.Size = new System.Drawing.Size(472, 21);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		/// <summary>
		/// Placeholder added by InvalidFieldName; while it is non-null the row counts as invalid
		/// and edits to the relation or value leave the letter red.
		/// </summary>
		Field m_InvalidField = null;
		public QueryRuleControl()
		{
			InitializeComponent();
		}
		#region public properties
		public string Letter
		{
			get
			{
				return lblLetter.Text;
			}
			set
			{
				lblLetter.Text = value;
			}
		}
		/// <summary>
		/// This is the text in the cmbFieldLabel.
		/// </summary>
		public string Label {
			get {
				return cmbFieldLabel.Text.Trim();
			}
			// Setting the text selects the matching item; if nothing matches, SelectedItem is null
			// and both the relation and value lists end up empty.
			set {
				cmbFieldLabel.Text = value;
				InitializeRelationChoices((Field)cmbFieldLabel.SelectedItem);
				InitializeValueChoices((Field)cmbFieldLabel.SelectedItem);
			}
		}
		
		public ProblemReportConfiguration ProblemReportConfiguration
		{
			get
			{
				return m_ProblemReportConfiguration;
			}
			set
			{
				m_ProblemReportConfiguration = value;
			}
		}
		/// <summary>
		/// Used by tracker administrator when the name of a field has been changed and
		/// there are queries that reference the name without the change being made there
		/// 
		/// This name is displayed even if the name comes from a standard field.
		/// </summary>
		public string InvalidFieldName {
			set {
				// The unknown name serves as both Name and Label, so it shows in the list even
				// though the configuration has no such field.
				Field field = new Field();
				field.Name = value;
				field.Label = value;
				cmbFieldLabel.Items.Add(field);
				cmbFieldLabel.Text = value;
				SetErrorIndicator();
				// Assigned only after Text is set: that selection fires
				// cmbFieldLabel_SelectedValueChanged, which would otherwise remove the new
				// placeholder at once, though it does remove any earlier one.
				m_InvalidField = field;
				InitializeRelationChoices((Field)cmbFieldLabel.SelectedItem);
				InitializeValueChoices((Field)cmbFieldLabel.SelectedItem);
			}
		}
		public string Relation {
			get {
				return cmbFieldRelation.Text.Trim();
			}
			set {
				cmbFieldRelation.Text = value;
			}
		}
		/// <summary>
		/// Translates between the displayed current-user entry and the stored token
		/// "[$CurrentUser]"; any other value passes through, trimmed only when read.
		/// </summary>
		public string ComparisonValue
		{
			get
			{
				if (cmbFieldValue.Text == Program.Text.CurrentUserWBrackets)
					return "[$CurrentUser]";
				else
					return cmbFieldValue.Text.Trim();
			}
			set
			{
				if (value == "[$CurrentUser]")
					cmbFieldValue.Text = Program.Text.CurrentUserWBrackets;
				else
					cmbFieldValue.Text = value;
			}
		}
		#endregion
		/// <summary>
		/// The Status standard field is left out, and standard fields whose names contain "Hours"
		/// are offered only when the configuration's hours settings are visible.
		/// </summary>
		public void InitializeFieldChoices(ProblemReportConfiguration problemReportConfiguration)
		{
			// A later call is ignored entirely, so a different configuration passed later never
			// replaces m_ProblemReportConfiguration.
			if (cmbFieldLabel.Items.Count > 0)
				return;
			m_ProblemReportConfiguration = problemReportConfiguration;

			cmbFieldLabel.DisplayMember = "Label";
			cmbFieldLabel.Sorted = true;
			foreach (Field field in problemReportConfiguration.Fields)
			{
				cmbFieldLabel.Items.Add(field);
			}
			foreach (StandardField field in StandardFields.FieldList)
			{
				if (field.Name == "Status")
				{
				} 
				else if (field.Name.Contains("Hours"))
				{
					if(m_ProblemReportConfiguration.HoursSettings.Visible)
						cmbFieldLabel.Items.Add(new Field(field.Name, field.Label, field.Type));
				}
				else
					cmbFieldLabel.Items.Add(new Field(field.Name, field.Label, field.Type));
			}
		}

		/// <summary>
		/// Rebuilds the relation list for the field's type and keeps the earlier relation only if
		/// the new list still offers it; for example, moving from a Text field with Contains to a
		/// CheckBox field leaves only Equal, so the relation goes blank.
		/// </summary>
		public void InitializeRelationChoices(Field field)
		{
			// There are 6 possible type categories: Text-based fields (Text, TextChoices, and SubchoiceFields),Dates, Users, Priority, Hours and SectionedNumber.  And checkboxes.
			// But, the dates, hours, and priority field are numbers when it comes to the relation.  And users are strings.  So really only four categories
			// to consider
			string saveCurrentRelation = cmbFieldRelation.Text;
			cmbFieldRelation.Items.Clear();
			
			// With no field the list stays empty and the saved relation is dropped.
			if (field == null)
				return;

			switch (field.Type)
			{
				case FieldType.Text:
				case FieldType.TextChoice:
				case FieldType.Subchoice:
				case FieldType.ReportNumber:
				case FieldType.userList:
					cmbFieldRelation.Items.Add(Program.Text.Equal);
					cmbFieldRelation.Items.Add(Program.Text.NotEqual);
					cmbFieldRelation.Items.Add(Program.Text.Contains);
					cmbFieldRelation.Items.Add(Program.Text.DoesntContain);
					break;
				case FieldType.CheckBox:
					cmbFieldRelation.Items.Add(Program.Text.Equal);
					break;
				case FieldType.Hours:
				case FieldType.NumberedChoice:
				case FieldType.Date:
					cmbFieldRelation.Items.Add(Program.Text.Equal);
					cmbFieldRelation.Items.Add(Program.Text.NotEqual);
					cmbFieldRelation.Items.Add(Program.Text.GreaterOrEqual);
					cmbFieldRelation.Items.Add(Program.Text.GreaterThan);
					cmbFieldRelation.Items.Add(Program.Text.LessOrEqual);
					cmbFieldRelation.Items.Add(Program.Text.LessThan);
					cmbFieldRelation.Items.Add(Program.Text.IsNull);
					break;
				case FieldType.SectionedNumber:
					cmbFieldRelation.Items.Add(Program.Text.Equal);
					cmbFieldRelation.Items.Add(Program.Text.NotEqual);
					cmbFieldRelation.Items.Add(Program.Text.GreaterOrEqual);
					cmbFieldRelation.Items.Add(Program.Text.GreaterThan);
					cmbFieldRelation.Items.Add(Program.Text.LessOrEqual);
					cmbFieldRelation.Items.Add(Program.Text.LessThan);
					cmbFieldRelation.Items.Add(Program.Text.BeginsWith);
					cmbFieldRelation.Items.Add(Program.Text.IsNull);
					break;
				// Types not listed above, such as Number, get the full set of relations.
				default:
					cmbFieldRelation.Items.Add(Program.Text.Equal);
					cmbFieldRelation.Items.Add(Program.Text.NotEqual);
					cmbFieldRelation.Items.Add(Program.Text.Contains);
					cmbFieldRelation.Items.Add(Program.Text.DoesntContain);
					cmbFieldRelation.Items.Add(Program.Text.GreaterOrEqual);
					cmbFieldRelation.Items.Add(Program.Text.GreaterThan);
					cmbFieldRelation.Items.Add(Program.Text.LessOrEqual);
					cmbFieldRelation.Items.Add(Program.Text.LessThan);
					cmbFieldRelation.Items.Add(Program.Text.BeginsWith);
					cmbFieldRelation.Items.Add(Program.Text.IsNull);
					break;
			}
			if (cmbFieldRelation.Items.Contains(saveCurrentRelation))
				cmbFieldRelation.Text = saveCurrentRelation;
		}
		/// <summary>
		/// Sorting and the editable style are reset before filling, so a CheckBox field's
		/// fixed-list style never carries over to the next field. Text, ReportNumber,
		/// SectionedNumber, Hours and any unlisted type get an empty editable box.
		/// </summary>
		private void InitializeValueChoices(Field field)
		{
			cmbFieldValue.Items.Clear();
			cmbFieldValue.Sorted = false;
			cmbFieldValue.DropDownStyle = ComboBoxStyle.DropDown;
			if (field == null)
				return;
			switch (field.Type)
			{
				case FieldType.Text:
				case FieldType.ReportNumber:
				case FieldType.SectionedNumber:
				case FieldType.Hours:
					break;
				case FieldType.TextChoice:
					foreach(string choice in field.Choices)
					{
						string added = choice;
						cmbFieldValue.Items.Add(added);
					}
					cmbFieldValue.Sorted = true;
					break;
				case FieldType.Subchoice:
					foreach (SubchoiceGroup subchoiceGroup in field.SubchoiceItems.SubchoiceGroups)
					{
						foreach (string choice in subchoiceGroup.Subchoices)
						{
							string added = choice;
							// The same subchoice can appear in several groups; it is listed only
							// once.
							if (!cmbFieldValue.Items.Contains(added))
								cmbFieldValue.Items.Add(added);
						}
					}
					cmbFieldValue.Sorted = true;
					break;
				case FieldType.userList:
					// Inactive users are left out; ComparisonValue turns the current-user entry
					// into its token.
					cmbFieldValue.Items.Add(Program.Text.CurrentUserWBrackets);
					foreach (User user in Program.Key.UserList)
						if (user.IsActive)
							cmbFieldValue.Items.Add(user.Username);
					cmbFieldValue.Sorted = true;
					break;
				case FieldType.CheckBox:
					cmbFieldValue.Items.Add(Program.Text.Checked);
					cmbFieldValue.Items.Add(Program.Text.NotChecked);
					cmbFieldValue.DropDownStyle = ComboBoxStyle.DropDownList;
					break;
				case FieldType.Date:
					// Suggests today's date and sample whole numbers, since IsValid accepts either
					// a date or an integer for Date fields.
					cmbFieldValue.Items.Add(System.DateTime.Today.ToShortDateString());
					cmbFieldValue.Items.Add("-1");
					cmbFieldValue.Items.Add("0");
					cmbFieldValue.Items.Add("+1");
					cmbFieldValue.Items.Add("etc");
					break;
				case FieldType.NumberedChoice:

					// Priority's choices are replaced by the configuration's priority choices. The
					// values offered are 1-based positions, so three choices give "1", "2" and
					// "3".
					if (field.Name == "Priority")
						field.Choices = m_ProblemReportConfiguration.PrioritySettings.Choices;
					for (int i = 1; i <= field.Choices.Count; i++)
						cmbFieldValue.Items.Add(i.ToString());
					break;
			}
		}
		
		/// <summary>
		/// Choices are refreshed when focus leaves the field list, not on each selection change.
		/// </summary>
		private void cmbFieldLabel_Leave(object sender, System.EventArgs e)
		{
			Field field = (Field)cmbFieldLabel.SelectedItem;
			InitializeRelationChoices(field);
			InitializeValueChoices(field);
		}
		private void cmbFieldLabel_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete in either fixed list resets the whole row.
			if (e.KeyCode == Keys.Delete)
				Clear();
		}
		private void cmbFieldRelation_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				Clear();
		}
		/// <summary>
		/// Clearing the selection raises SelectedValueChanged, which also removes any placeholder
		/// field; the value box returns to free text.
		/// </summary>
		public void Clear() 
		{
			cmbFieldLabel.SelectedIndex = -1;
			cmbFieldRelation.Items.Clear();
			cmbFieldValue.Items.Clear();
			cmbFieldValue.DropDownStyle = ComboBoxStyle.DropDown;
			cmbFieldValue.Text = "";
		}
		/// <summary>
		/// Checks run in order: no field, placeholder field, missing relation, empty value, then
		/// the value's format for the field type. Each failure shows a message box and marks the
		/// letter red before returning false, so reading this property has visible effects.
		/// </summary>
		public bool IsValid
		{
			get {
				Field field = (Field) cmbFieldLabel.SelectedItem;
				// return true if definition is incomplete, because we don't want to
				// abort the query if there is a problem with the "Invalid indicator" row.  When user invokes query, E will be caught.
				if (field == null)
					return true;

				string errorMessage;

				if (m_InvalidField != null)
				{ 
					errorMessage = string.Format(Program.Text.MsgQueryWInvalidField, cmbFieldLabel.Text.Trim());
					ShowInvalidQueryMessage(errorMessage);
					return false;
				}
				// The relation counts only as a selected item, not as bare text.
				if (cmbFieldRelation.SelectedItem == null)
				{
					ShowInvalidQueryMessage(Program.Text.MsgQueryRuleIncomplete);
					return false;
				}
				else
				{
					// An empty value is complete only for Equal, NotEqual and IsNull; a blank
					// value with Contains on a Text field falls through to the switch, where text
					// types accept it.
					if (cmbFieldValue.Text.Trim() == "")
					{
						if(Relation == Program.Text.Equal || Relation == Program.Text.NotEqual || Relation == Program.Text.IsNull)
						{
							ClearErrorIndicator();
							return true;
						}
					}
					switch (field.Type)
					{
						case FieldType.Text:
						case FieldType.TextChoice:
						case FieldType.Subchoice:
						case FieldType.ReportNumber:
						case FieldType.CheckBox:
						case FieldType.userList:
						case FieldType.Memo:
						case FieldType.Label:
							break;
						case FieldType.Date:
							// Only a truly empty value is caught here; whitespace-only text goes
							// on to parsing and fails there.
							if (cmbFieldValue.Text == "")
							{
								ShowInvalidQueryMessage(Program.Text.MsgQueryRuleIncomplete);
								return false;
							}
							DateTime checkDateTime;
							int checkInt;
							// The value must parse as a date or as a whole number, such as the
							// relative "-1" the list suggests.
							if (!DateTime.TryParse(cmbFieldValue.Text, out checkDateTime) && !int.TryParse(cmbFieldValue.Text, out checkInt))
							{
								errorMessage = string.Format(Program.Text.MsgInvalidFieldValue, cmbFieldValue.Text);
								ShowInvalidQueryMessage(errorMessage);
								return false;
							}
							break;
						case FieldType.Hours:
						case FieldType.Number:
							if (cmbFieldValue.Text == "")
							{
								ShowInvalidQueryMessage(Program.Text.MsgQueryRuleIncomplete);
								return false;
							}
							float checkFloat;
							// float.TryParse uses the current culture, so the decimal separator
							// follows the user's settings.
							if (!float.TryParse(cmbFieldValue.Text, out checkFloat))
							{
								errorMessage = string.Format(Program.Text.MsgInvalidFieldValue, cmbFieldValue.Text);
								ShowInvalidQueryMessage(errorMessage);
								return false;
							}
							break;
						case FieldType.NumberedChoice:
							if (cmbFieldValue.Text == "")
							{
								ShowInvalidQueryMessage(Program.Text.MsgQueryRuleIncomplete);
								return false;
							}
							if (!int.TryParse(cmbFieldValue.Text, out checkInt))
							{
								errorMessage = string.Format(Program.Text.MsgInvalidFieldValue, cmbFieldValue.Text);
								ShowInvalidQueryMessage(errorMessage);
								return false;
							}
							break;
						case FieldType.SectionedNumber:
							if (cmbFieldValue.Text == "")
							{
								ShowInvalidQueryMessage(Program.Text.MsgQueryRuleIncomplete);
								return false;
							}
							if (!SectionedNumber.IsValidSectionedNumber(cmbFieldValue.Text))
							{
								ShowInvalidQueryMessage(string.Format(Program.Text.MsgInvalidSectionedNumber, cmbFieldValue.Text));
								return false;
							}
							break;
						// Any other field type is treated as unreachable: the field name is tagged
						// for diagnostics and an exception is thrown.
						default:
							ExManager.AddEventTag("IsValid: field name '{0}'", field.Name);
							throw new InvalidExecutionPath();
					}
					ClearErrorIndicator();
					return true;
				}
			}
		}
		/// <summary>
		/// True once any field, including a placeholder, is selected; it says nothing about the
		/// relation or value.
		/// </summary>
		public bool IsDefined {
			get {
				return cmbFieldLabel.SelectedIndex >= 0;
			}
		}

		/// <summary>
		/// Choosing any other field drops the placeholder from the list and restores the letter's
		/// colour.
		/// </summary>
		private void cmbFieldLabel_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_InvalidField != null)
			{
				cmbFieldLabel.Items.Remove(m_InvalidField);
				m_InvalidField = null;
				ClearErrorIndicator();
			}

		}
		private void ShowInvalidQueryMessage(string message)
		{
			// The letter turns red before the modal box appears, so the faulty row is marked while
			// the message is shown.
			SetErrorIndicator();
			UIMessageBox.Show(message, Program.Text.InvalidQuery, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
		private void SetErrorIndicator()
		{
			lblLetter.ForeColor = Color.Red;
		}
		private void ClearErrorIndicator()
		{
			lblLetter.ForeColor = SystemColors.WindowText;
		}
		/// <summary>
		/// While a placeholder is present, editing the relation or value keeps the letter red.
		/// </summary>
		private void cmbFieldRelation_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_InvalidField == null)
				ClearErrorIndicator();
		}

		private void cmbFieldValue_TextChanged(object sender, EventArgs e)
		{
			if (m_InvalidField == null)
				ClearErrorIndicator();
		}
	}
}
