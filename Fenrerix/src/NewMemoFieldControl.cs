/*
 * A memo tab for a newly added field whose FieldName is settable through RenameField's duplicate
 * check; it turns on Append in the supplied field's transaction options.
 */
using System.ComponentModel;


namespace Fenrerix
{
	public class NewMemoFieldControl : MemoFieldTab
	{

		#region Constructor

		public NewMemoFieldControl(Field field) : base(field) 
		{
			field.TransactionsEnabledOptions.Append = true;
		}

		#endregion

		#region User-Settable Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Field Settings")]
		[Description("Name of the field")]
		public new string FieldName
		{
			get
			{
				return this.m_FieldName;
			}
			set
			{
				RenameField(value);
			}
		}

		#endregion

	}
	
}
