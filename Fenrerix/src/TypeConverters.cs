using System;
using System.ComponentModel;
using System.Globalization;

namespace Fenrerix
{
	/// <summary>
	/// Shows a bool in the property grid as "Yes" or "No" and offers the two as a drop-down list.
	/// </summary>
	public class YesNoTypeConverter : BooleanConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is bool)
				return (bool)value ? "Yes" : "No";
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				string s = ((string)value).Trim();
				if (string.Compare(s, "Yes", true) == 0) return true;
				if (string.Compare(s, "No", true) == 0) return false;
			}
			return base.ConvertFrom(context, culture, value);
		}
	}

	/// <summary>
	/// A string property whose value is picked from a fixed list in the property grid.
	/// </summary>
	public abstract class StringChoiceConverter : StringConverter
	{
		protected abstract string[] Choices { get; }

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(Choices);
		}
	}

	/// <summary>
	/// The label positions that DesignerControl.PositionLabel handles.
	/// </summary>
	public class LabelPositionConverter : StringChoiceConverter
	{
		protected override string[] Choices
		{
			get { return new string[] { "Left", "Top", "Invisible" }; }
		}
	}

	/// <summary>
	/// The alignments that DesignerLabel.SetTextAlignment maps.
	/// </summary>
	public class TextAlignmentConverter : StringChoiceConverter
	{
		protected override string[] Choices
		{
			get { return new string[] { "TopLeft", "TopCenter", "TopRight", "MiddleLeft", "MiddleCenter", "MiddleRight", "BottomLeft", "BottomCenter", "BottomRight" }; }
		}
	}

	/// <summary>
	/// The text modes of a choice field: "Restricted" limits entry to the list.
	/// </summary>
	public class TextChoiceConverter : StringChoiceConverter
	{
		protected override string[] Choices
		{
			get { return new string[] { "Unrestricted", "Restricted" }; }
		}
	}
}
