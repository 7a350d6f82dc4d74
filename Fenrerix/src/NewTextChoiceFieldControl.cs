
/*
 * A text-choice control for a new field; it starts 110 wide, and its FieldName setter renames
 * through the duplicate-checked RenameField.
 */
namespace Fenrerix
{
	public class NewTextChoiceFieldControl : TextChoiceFieldControl
	{

		#region Constructor

		public NewTextChoiceFieldControl(Field field) : base(field) 
		{
			this.Width = 110;
		}

		#endregion

		#region User-Settable Properties

		public new string FieldName
		{
			get
			{
				return base.FieldName;
			}
			set
			{
				RenameField(value);
			}
		}

		#endregion

	}
	
}
