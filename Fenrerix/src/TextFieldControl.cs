using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Fenrerix
{
	/// <summary> 
	/// Summary description for TextFieldControl.
	/// </summary>
	[DefaultProperty("DefaultValue")]
	[DefaultEvent("FieldNameChanged")]
	public class TextFieldControl : UserDefinedFieldControl
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public TextFieldControl(Field field) : base(field)
		{
		}

		#region Validation
		/// <summary>
		/// Verifies that the information the user has entered into the control is complete and
		/// in the correct format.  If there is a problem, sets the InvalidMessage accordingly and
		/// sets the control's back color to indicate an error.  Display updating is peformed here.
		/// </summary>
		public override void VerifyField()
		{
			// Base checks run first. A length error then replaces any InvalidMessage they set.
			base.VerifyField();

			// Length must be greater than 0.
			if(FieldLength <= 0)
			{
				InvalidMessage = Program.Text.MsgFieldLengthMustBeGreaterThanZero;
				BackColor = m_ErrorColor;
			}
		}
		#endregion
	}

	/// <summary>
	/// The variant of the text field control used for editing field properties.
	/// </summary>
	public class NewTextFieldControl : TextFieldControl
	{
		public NewTextFieldControl(Field field) : base(field)
		{
			this.Width = 110;
		}

		#region Properties for property editing
		/// <summary>
		/// Gets or sets the name of the field.
		/// </summary>
		[System.ComponentModel.Description("Name of the field")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Field Settings")]
		public new string FieldName
		{
			get {return base.FieldName; }
			// Renaming goes through RenameField rather than a plain assignment.
			set { this.RenameField(value); }
		}
		#endregion
	}
}
