/*
 * A designer control for a user-defined field whose value is picked from a list of text items. It
 * adds the item list, text mode and sort flag to the base field settings. The constructor copies
 * these from a Field, and MakeField writes them onto the Field that the base builds. DefaultValue
 * accepts only an empty string or an exact item. VerifyField adds choice-specific rules to the
 * base check and stops at the first failure, setting a message and the error color.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;


namespace Fenrerix
{
	public class TextChoiceFieldControl : UserDefinedFieldControl
	{

		#region Fields
		private string m_Mode;
		private bool m_Sorted;
		private List<string> m_Items = new List<string>();
		#endregion

		#region Constructor
		public TextChoiceFieldControl(Field field)
			: base(field)
		{
			this.m_Mode = field.Mode;
			this.m_Sorted = field.Sorted;
			this.m_Items = field.Choices;

			dropDownImage.Visible = true;
		}
		#endregion

		#region Create Field Class From This Object

		public override Field MakeField()
		{
			Field controlField = base.MakeField();
			controlField.Sorted = this.Sorted;
			controlField.Mode = this.Mode;
			controlField.Choices = this.Items;
			return controlField;
		}

		#endregion

		#region User-Settable Properties


		[Category("Data")]
		[Description("Items in the list")]
		[Editor(typeof(ChoiceEditor), typeof(UITypeEditor))]
		public List<string> Items
		{
			get
			{
				return this.m_Items;
			}
			set
			{
				this.m_Items = value;
			}
		}

		[Category("Behavior")]
		[Description("Text Mode")]
		[DefaultValue("Unrestricted")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[TypeConverter(typeof(TextChoiceConverter))]
		public string Mode
		{
			get
			{
				return this.m_Mode;
			}
			set
			{
				this.m_Mode = value;
			}
		}

		[Category("Behavior")]
		[TypeConverter(typeof(YesNoTypeConverter))]
		[DefaultValue("No")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Sorted")]
		public bool Sorted
		{
			get
			{
				return this.m_Sorted;
			}
			set
			{
				this.m_Sorted = value;
			}
		}

		[Description("Default Value")]
		[Category("Field Settings")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string DefaultValue
		{
			get
			{
				return base.DefaultValue;
			}
			set
			{
				// Matching is exact and case-sensitive; with items "High" and "Low", the value
				// "high" is refused with a warning and the previous default stays.
				foreach (string text in Items)
				{
					if (text == value)
					{
						base.DefaultValue = value;
						return;
					}
				}
				// An empty string is accepted so the field can have no default; a null value
				// throws here because ToString is called on it.
				if (value.ToString() == "")
				{
					base.DefaultValue = value;
				}
				else
					UIMessageBox.Show(Program.Text.MsgDefaultValueDoesntMatchAnyChoice,
						Program.Text.InvalidProperty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#endregion

		#region Verification Functions

		public override void VerifyField()
		{
			base.VerifyField();
			// Stops if the base check set a message; otherwise resets the message.
			if (!string.IsNullOrEmpty(this.InvalidMessage))
				return;
			this.InvalidMessage = "";

			//if there are no choices
			if (this.Items.Count == 0)
			{

				// An empty item list is reported first, before the default, length and item checks
				// run.
				this.InvalidMessage = Program.Text.MsgNoChoicesSpecified;
				this.BackColor = m_ErrorColor;
				return;

			}

			//make sure the default value is one of the specified choices
			if (this.DefaultValue != null)
			{
				bool matchagood = false;
				//text fields default to an empty string
				if (this.DefaultValue != "")
				{
					// Reached only for a non-empty default; an empty default counts as valid
					// without scanning the items.
					foreach (string choice in this.Items)
					{
						if (choice == this.DefaultValue)
							matchagood = true;
					}

					if (!matchagood)
					{
						this.InvalidMessage = Program.Text.MsgDefaultValueDoesntMatchAnyChoice;
						this.BackColor = m_ErrorColor;
						return;
					}
				}
			}

			//make sure that the field length is specified and is greater than zero
			if (this.FieldLength <= 0)
			{
				// Checked before item lengths, so a length of zero or less is reported once
				// instead of showing as every item being too long.
				this.InvalidMessage = Program.Text.MsgFieldLengthMustBeGreaterThanZero;
				this.BackColor = m_ErrorColor;
				return;
			}

			//check that no choice is greater than the field length
			foreach (string choice in m_Items)
			{
				// With a FieldLength of 5, the item "Medium" (6 characters) fails the check, and
				// the scan stops at the first item that is too long.
				if (choice.Length > this.FieldLength)
				{
					this.InvalidMessage = Program.Text.MsgLengthOfFieldChoiceTooLong;
					this.BackColor = m_ErrorColor;
					return;
				}
			}
		}
		#endregion

	}
}
