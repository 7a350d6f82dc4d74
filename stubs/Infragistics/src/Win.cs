// Stand-in for the Infragistics.Win base types (appearances, value lists, editors, UI elements,
// the settings enums): written from the Fenrerix callers. Appearance settings are stored only.
using System;
using System.Collections;
using System.Drawing;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }
	public enum UIElementBorderStyle { Default, None, Solid, Dotted, Dashed, Inset, Raised, InsetSoft, RaisedSoft, Etched, Rounded1, Rounded4, TwoColor, WindowsVista }
	public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular, VerticalBump, HorizontalBump, GlassTop37, GlassTop50 }
	public enum GradientAlignment { Default, Element, Client, Container, Form }
	public enum HAlign { Default, Left, Center, Right }
	public enum VAlign { Default, Top, Middle, Bottom }
	public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
	public enum HeaderStyle { Default, Standard, XPThemed, WindowsXPCommand, WindowsVista }
	public enum ValueListDisplayStyle { Default, DisplayText, DataValue, Picture, DisplayTextAndPicture, DataValueAndPicture }
	public enum DropDownStyle { Default, DropDown, DropDownList }
	public enum ShowInkButton { Default, Always, Never, WhenSizable }
	public enum RelativePosition { Before, After }
	public enum ConversionDirection { EditorToOwner, OwnerToEditor, DisplayToEditor, EditorToDisplay }

	/// <summary>Font settings of an appearance (stored only).</summary>
	public class FontData
	{
		public DefaultableBoolean Bold;
		public DefaultableBoolean Italic;
		public DefaultableBoolean Underline;
		public string Name;
		public float SizeInPoints;
	}

	/// <summary>Colours, alignment and image of an element: stored, they change nothing.</summary>
	public class AppearanceBase
	{
		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public Color ForeColor { get; set; }
		public Color BorderColor { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public GradientAlignment BackGradientAlignment { get; set; }
		public HAlign TextHAlign { get; set; }
		public VAlign TextVAlign { get; set; }
		public TextTrimming TextTrimming { get; set; }
		/// <summary>An Image, or an index into the owner's image list.</summary>
		public object Image { get; set; }
		private FontData m_FontData;
		public FontData FontData { get { return m_FontData ?? (m_FontData = new FontData()); } }
	}

	public class Appearance : AppearanceBase
	{
		public string Key;
		/// <summary>The number by which a LinkedAppearance names this appearance in its control's appearances.</summary>
		public int Id;
		public Appearance() { }
		public Appearance(string key, int id) { Key = key; Id = id; }
	}

	/// <summary>Stands for the appearance of this Id in the control's appearances.</summary>
	public class LinkedAppearance : Appearance
	{
		public LinkedAppearance(int id) { Id = id; }
	}

	/// <summary>One entry of a value list: a stored value and the text shown for it.</summary>
	public class ValueListItem
	{
		public object DataValue;
		public string DisplayText;
		public ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }
		public override string ToString() { return DisplayText; }
	}

	public class ValueListItemsCollection : CollectionBase
	{
		internal event EventHandler Changed;
		public ValueListItem this[int index] { get { return (ValueListItem)List[index]; } }
		public ValueListItem Add(object dataValue) { return Add(dataValue, Convert.ToString(dataValue)); }
		public ValueListItem Add(object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText);
			List.Add(item);
			return item;
		}
		/// <summary>Position of the item whose value or text equals the argument, or -1.</summary>
		public int IndexOf(object dataValue)
		{
			for (int i = 0; i < Count; i++)
				if (object.Equals(this[i].DataValue, dataValue) || object.Equals(this[i].DisplayText, dataValue)) return i;
			return -1;
		}
		protected override void OnInsertComplete(int index, object value) { if (Changed != null) Changed(this, EventArgs.Empty); }
		protected override void OnRemoveComplete(int index, object value) { if (Changed != null) Changed(this, EventArgs.Empty); }
		protected override void OnClearComplete() { if (Changed != null) Changed(this, EventArgs.Empty); }
	}

	/// <summary>Maps stored values to display texts (a grid column's or a combo tool's list).</summary>
	public class ValueList
	{
		public string Key;
		public ValueListDisplayStyle DisplayStyle;
		private readonly ValueListItemsCollection m_Items = new ValueListItemsCollection();
		public ValueList() { }
		public ValueList(int contextID) { }
		public ValueListItemsCollection ValueListItems { get { return m_Items; } }

		/// <summary>The display text of a stored value, or null when the list lacks it.</summary>
		internal string GetText(object dataValue)
		{
			foreach (ValueListItem item in m_Items)
				if (object.Equals(item.DataValue, dataValue)) return item.DisplayText;
			return null;
		}
	}

	public class EditorDataFilterConvertArgs
	{
		public ConversionDirection Direction;
		public object Value;
		public bool Handled;
		public bool IsValid = true;
		public EditorDataFilterConvertArgs(ConversionDirection direction, object value) { Direction = direction; Value = value; }
	}

	/// <summary>Converts a value between its stored form and the form an editor shows.</summary>
	public interface IEditorDataFilter
	{
		object Convert(EditorDataFilterConvertArgs args);
	}

	/// <summary>Text editor of a grid column: its data filter turns the stored value into the text shown.</summary>
	public class EmbeddableEditorBase
	{
		public IEditorDataFilter DataFilter { get; set; }

		internal object ToDisplay(object value)
		{
			if (DataFilter == null) return value;
			EditorDataFilterConvertArgs args = new EditorDataFilterConvertArgs(ConversionDirection.OwnerToEditor, value);
			object result = DataFilter.Convert(args);
			return args.Handled ? result : value;
		}
	}

	public class EditorWithText : EmbeddableEditorBase { }

	/// <summary>A part of a control under a point; GetAncestor finds the part of the given kind.</summary>
	public class UIElement
	{
		private readonly UIElement m_Parent;
		public UIElement(UIElement parent) { m_Parent = parent; }
		public UIElement Parent { get { return m_Parent; } }
		public UIElement GetAncestor(Type type)
		{
			for (UIElement e = this; e != null; e = e.m_Parent)
				if (type.IsInstanceOfType(e)) return e;
			return null;
		}
		public virtual UIElement ElementFromPoint(Point point) { return this; }
	}
}
