namespace Fenrerix
{
	/// <summary>
	/// Shows a designer label's own properties in the property grid.
	/// </summary>
	public class DesignerLabelPropertyFilter : DesignerControlPropertyFilter
	{
		public DesignerLabelPropertyFilter(object actualObject)
			: base(actualObject)
		{
		}

		protected override bool IsDisplayableName(string propertyName)
		{
			switch (propertyName)
			{
				case "Text":
				case "TextAlignment":
				case "Width":
				case "X":
				case "Y":
				case "TabIndex":
					return true;
				default:
					return false;
			}
		}
	}
}
