/*
 * Editor controls for numeric user-defined fields. The field length is fixed at zero and hidden
 * from property grids, and a default value is stored only if it converts to a float. The New
 * variant also exposes a field name whose setter goes through RenameField.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Fenrerix
{
	public class NumberFieldControl : UserDefinedFieldControl
	{

		public NumberFieldControl(Field field) : base(field)
		{
		}
		[ Browsable(false) ] 
		public override int FieldLength
		{
			get{ return 0;}
		}

		
		public override string DefaultValue
		{
			get
			{
				return base.DefaultValue;
			}
			set
			{				
				try
				{
					// The converted value is used only as a check. Input such as "abc" throws, the
					// catch shows a warning, and the stored default stays unchanged.
					float x = Convert.ToSingle(value);
					base.DefaultValue = value;
				}
				catch
				{
					UIMessageBox.Show (Program.Text.MsgDefaultValueMustBeNumber,Program.Text.InvalidProperty,MessageBoxButtons.OK,
						MessageBoxIcon.Warning);		
				}
				
			}
		}
		
	}
	
	class NewNumberFieldControl : NumberFieldControl
	{
		public NewNumberFieldControl(Field field) : base(field)
		{
		}
		
		
		 [Description("Name of the field")] 
		 [Category ("Field Settings")]
		 [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string FieldName
		{
			get{ return m_FieldName; }
			set{ RenameField(value);}
		}

	}
}
