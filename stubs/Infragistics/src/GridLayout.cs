// Stand-in for Infragistics.Win.UltraWinGrid: the layout objects (bands, columns, headers, the
// override and group-by box settings) that the Fenrerix callers set. Column settings apply to the
// grid's DataGridView column once the grid is bound; the other settings are stored only.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Imitates the grid's layout classes: bands, columns with their headers, the override and the
	/// group-by box. A column keeps its settings in fields and, whenever its caption, visibility,
	/// width or activation is set, copies them to its bound DataGridView column through Apply. The
	/// override raises Changed only when AllowUpdate or SelectTypeRow is set, and most other
	/// settings are only stored.
	/// </summary>
	public enum SortIndicator { None, Ascending, Descending, Disabled, Default }
	public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
	public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
	public enum CellClickAction { Default, Edit, EditAndSelectText, RowSelect, CellSelect }
	public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }
	public enum HeaderClickAction { Default, Select, SortSingle, SortMulti, ExternalSortSingle, ExternalSortMulti }
	public enum ScrollStyle { Default, Deferred, Immediate }
	public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
	public enum ViewStyle { SingleBand, MultiBand }
	public enum ViewStyleBand { Vertical, Horizontal, OutlookGroupBy }
	public enum RowConnectorStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised }
	public enum AllowAddNew { Default, Yes, No, TemplateOnBottom, TemplateOnTop, FixedAddRowOnTop, FixedAddRowOnBottom, TemplateOnTopWithTabRepeat }
	public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }
	public enum AllowColMoving { Default, NotAllowed, WithinBand, WithinGroup }
	public enum AllowColSizing { Default, None, Free, Synchronized }
	public enum AllowRowSummaries { Default, False, True, SingleSummary, BasedOnDataType }
	public enum SummaryDisplayAreas { Default = 0, None = 1 }
	public enum SpecialRowSeparator { Default = 0, None = 1 }
	public enum SupportDataErrorInfo { Default, None, RowsOnly, CellsOnly, RowsAndCells }
	public enum RowSizing { Default, Fixed, Free, Sychronized, AutoFixed, AutoFree }
	public enum RowSizingArea { Default, RowSelectorsOnly, RowBordersOnly, EntireRow }
	public enum RowSelectorNumberStyle { Default, None, RowIndex, VisibleIndex, ListIndex }
	public enum RowSelectorHeaderStyle { Default, None, ExtendFirstColumn, SeparateElement, ColumnChooserButton }
	public enum MergedCellStyle { Default, Never, Always, OnlyWhenSorted }
	public enum FixedRowStyle { Default, Top, Bottom }
	public enum FixedRowSortOrder { Default, Sorted, FixOrder }
	public enum FixedRowIndicator { Default, None, Button }
	public enum FixedHeaderIndicator { Default, None, Button, InSwapDropDown }
	public enum UpdateMode { OnRowChange, OnCellChange, OnUpdate, OnRowChangeOrLostFocus, OnCellChangeOrLostFocus }
	public enum LoadStyle { PreloadRows, LoadOnDemand }
	public enum ChildRow { First, Last }

	/// <summary>The caption and place of a column's header.</summary>
	public class ColumnHeader
	{
		private readonly UltraGridColumn m_Column;
		private string m_Caption;
		private int m_VisiblePosition = -1;
		internal ColumnHeader(UltraGridColumn column) { m_Column = column; }
		public string Caption
		{
			get { return m_Caption ?? m_Column.Key; }
			set { m_Caption = value; m_Column.Apply(); }
		}
		/// <summary>The column's place among the shown columns (DataGridViewColumn.DisplayIndex).</summary>
		public int VisiblePosition
		{
			get { return m_Column.GridColumn != null ? m_Column.GridColumn.DisplayIndex : m_VisiblePosition; }
			set
			{
				m_VisiblePosition = value;
				DataGridViewColumn gridColumn = m_Column.GridColumn;
				if (gridColumn != null && value >= 0 && gridColumn.DataGridView != null)
					gridColumn.DisplayIndex = Math.Min(value, gridColumn.DataGridView.Columns.Count - 1);
			}
		}
		internal int StoredPosition { get { return m_VisiblePosition; } }
		public bool Fixed { get; set; }
		public Appearance Appearance { get; set; }
	}

	/// <summary>A column of a band: its key, header, width, visibility, sort and display settings.</summary>
	public class UltraGridColumn
	{
		private readonly string m_Key;
		private readonly ColumnHeader m_Header;
		private bool m_Hidden;
		private int m_Width = 100;
		private SortIndicator m_SortIndicator;
		private Activation m_CellActivation = Activation.AllowEdit;
		internal DataGridViewColumn GridColumn;
		internal UltraGridBand Band;

		public UltraGridColumn(string key)
		{
			m_Key = key;
			m_Header = new ColumnHeader(this);
		}
		/// <summary>
		/// The index argument is ignored in this stub, and Index comes from the column's place in
		/// its band's Columns instead.
		/// </summary>
		public UltraGridColumn(string key, int index) : this(key) { }
		/// <summary>
		/// In this stub, valueList and sortIndex are ignored and only the sort indicator and hidden
		/// flag are kept. Neither of those is pushed to a grid column here, since no grid column is
		/// bound yet.
		/// </summary>
		public UltraGridColumn(string key, int index, object valueList, int sortIndex, SortIndicator sortIndicator, bool hidden) : this(key)
		{
			m_SortIndicator = sortIndicator;
			m_Hidden = hidden;
		}

		public string Key { get { return m_Key; } }
		public int Index { get { return Band == null ? -1 : Band.Columns.IndexOf(this); } }
		public ColumnHeader Header { get { return m_Header; } }
		public bool Hidden { get { return m_Hidden; } set { m_Hidden = value; Apply(); } }
		public int Width
		{
			get { return GridColumn != null ? GridColumn.Width : m_Width; }
			set { m_Width = value; Apply(); }
		}
		public Activation CellActivation { get { return m_CellActivation; } set { m_CellActivation = value; Apply(); } }
		public ValueList ValueList { get; set; }
		public IComparer SortComparer { get; set; }
		public EmbeddableEditorBase Editor { get; set; }
		public Appearance CellAppearance { get; set; }
		private readonly RowLayoutColumnInfo m_RowLayoutColumnInfo = new RowLayoutColumnInfo();
		public RowLayoutColumnInfo RowLayoutColumnInfo { get { return m_RowLayoutColumnInfo; } }
		public bool AutoEdit { get; set; }
		public object NullText { get; set; }
		public Type DataType { get { return GridColumn == null ? typeof(object) : GridColumn.ValueType; } }

		/// <summary>Setting it sorts the grid's rows by this column (and clears the other columns' sort).</summary>
		public SortIndicator SortIndicator
		{
			get { return m_SortIndicator; }
			set
			{
				m_SortIndicator = value;
				if (Band != null && Band.Grid != null) Band.Grid.SortBy(this);
			}
		}
		internal void SetSortIndicator(SortIndicator value) { m_SortIndicator = value; }

		/// <summary>Shows the stored settings on the bound DataGridView column.</summary>
		internal void Apply()
		{
			if (GridColumn == null) return;
			GridColumn.HeaderText = Header.Caption;
			GridColumn.Visible = !m_Hidden;
			if (m_Width > 0) GridColumn.Width = m_Width;
			GridColumn.ReadOnly = m_CellActivation != Activation.AllowEdit;
		}
		internal void KeepWidth() { m_Width = GridColumn.Width; }
	}

	/// <summary>Row-layout sizes of a column (stored only).</summary>
	public class RowLayoutColumnInfo
	{
		public System.Drawing.Size PreferredCellSize { get; set; }
	}

	public class ColumnsCollection : CollectionBase
	{
		private readonly UltraGridBand m_Band;
		internal ColumnsCollection(UltraGridBand band) { m_Band = band; }
		public UltraGridColumn this[int index] { get { return (UltraGridColumn)List[index]; } }
		public UltraGridColumn this[string key]
		{
			get
			{
				UltraGridColumn column = Find(key);
				if (column == null) throw new ArgumentException("No column with the key " + key);
				return column;
			}
		}
		public bool Exists(string key) { return Find(key) != null; }
		internal UltraGridColumn Find(string key)
		{
			foreach (UltraGridColumn column in List)
				if (string.Equals(column.Key, key, StringComparison.OrdinalIgnoreCase)) return column;
			return null;
		}
		public int IndexOf(UltraGridColumn column) { return List.IndexOf(column); }
		public UltraGridColumn Add(string key) { UltraGridColumn column = new UltraGridColumn(key); List.Add(column); return column; }
		public void AddRange(object[] columns) { foreach (UltraGridColumn column in columns) List.Add(column); }
		internal void Put(UltraGridColumn column) { List.Add(column); }
		protected override void OnInsertComplete(int index, object value) { ((UltraGridColumn)value).Band = m_Band; }
	}

	/// <summary>The rows' layout: the grid shows band 0 (the data source's table).</summary>
	public class UltraGridBand
	{
		private readonly string m_Key;
		private readonly ColumnsCollection m_Columns;
		private bool m_ColHeadersVisible = true;
		internal UltraGrid Grid;

		/// <summary>
		/// parentIndex is ignored because this stub has no band hierarchy and the grid shows only
		/// band 0, unlike the real grid, where bands form parent and child levels.
		/// </summary>
		public UltraGridBand(string key, int parentIndex)
		{
			m_Key = key;
			m_Columns = new ColumnsCollection(this);
		}
		public string Key { get { return m_Key; } }
		public ColumnsCollection Columns { get { return m_Columns; } }
		public int Indentation { get; set; }
		public int IndentationGroupByRow { get; set; }
		public int IndentationGroupByRowExpansionIndicator { get; set; }
		public bool UseRowLayout { get; set; }
		/// <summary>
		/// In this stub a band has no override of its own. It hands back the layout's override, or
		/// a new unattached one when the band has no grid, so settings made on that one reach
		/// nothing. In the real grid, each band keeps its own Override.
		/// </summary>
		public UltraGridOverride Override { get { return Grid == null ? new UltraGridOverride() : Grid.DisplayLayout.Override; } }
		public bool ColHeadersVisible
		{
			get { return m_ColHeadersVisible; }
			set { m_ColHeadersVisible = value; if (Grid != null) Grid.ColumnHeadersVisible = value; }
		}
	}

	public class BandsCollection : CollectionBase
	{
		public UltraGridBand this[int index] { get { return (UltraGridBand)List[index]; } }
		public void Add(UltraGridBand band) { List.Add(band); }
		/// <summary>
		/// Set clears the collection first, so a band passed in this way replaces every band before
		/// it.
		/// </summary>
		internal void Set(UltraGridBand band) { List.Clear(); List.Add(band); }
	}

	/// <summary>Default settings of all bands. AllowUpdate and the row selection type reach the DataGridView.</summary>
	public class UltraGridOverride
	{
		internal event EventHandler Changed;
		private DefaultableBoolean m_AllowUpdate;
		private SelectType m_SelectTypeRow;
		private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }

		public DefaultableBoolean AllowUpdate { get { return m_AllowUpdate; } set { m_AllowUpdate = value; OnChanged(); } }
		public SelectType SelectTypeRow { get { return m_SelectTypeRow; } set { m_SelectTypeRow = value; OnChanged(); } }
		public SelectType SelectTypeCell { get; set; }
		public SelectType SelectTypeGroupByRow { get; set; }
		public SelectType SelectTypeCol { get; set; }
		public HeaderClickAction HeaderClickAction { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public DefaultableBoolean AllowDelete { get; set; }
		public DefaultableBoolean AllowGroupBy { get; set; }
		public DefaultableBoolean CellMultiLine { get; set; }
		public DefaultableBoolean RowSelectors { get; set; }
		public AllowAddNew AllowAddNew { get; set; }
		public AllowColSwapping AllowColSwapping { get; set; }
		public AllowColMoving AllowColMoving { get; set; }
		public AllowColSizing AllowColSizing { get; set; }
		public AllowRowSummaries AllowRowSummaries { get; set; }
		public SummaryDisplayAreas SummaryDisplayArea { get; set; }
		public SpecialRowSeparator SpecialRowSeparator { get; set; }
		public SupportDataErrorInfo SupportDataErrorInfo { get; set; }
		public ShowInkButton ShowInkButton { get; set; }
		public RowSizing RowSizing { get; set; }
		public RowSizingArea RowSizingArea { get; set; }
		public HeaderStyle RowSelectorStyle { get; set; }
		public RowSelectorNumberStyle RowSelectorNumberStyle { get; set; }
		public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
		public MergedCellStyle MergedCellStyle { get; set; }
		public FixedRowStyle FixedRowStyle { get; set; }
		public FixedRowSortOrder FixedRowSortOrder { get; set; }
		public FixedRowIndicator FixedRowIndicator { get; set; }
		public FixedHeaderIndicator FixedHeaderIndicator { get; set; }
		public int MaxSelectedRows { get; set; }
		public int CellPadding { get; set; }
		public HeaderStyle HeaderStyle { get; set; }
		public UIElementBorderStyle BorderStyleCell { get; set; }
		public UIElementBorderStyle BorderStyleRow { get; set; }
		public UIElementBorderStyle BorderStyleRowSelector { get; set; }
		public UIElementBorderStyle BorderStyleFilterCell { get; set; }
		public UIElementBorderStyle BorderStyleSpecialRowSeparator { get; set; }
		public Appearance ActiveCellAppearance { get; set; }
		public Appearance ActiveRowAppearance { get; set; }
		public Appearance CardAreaAppearance { get; set; }
		public Appearance CellAppearance { get; set; }
		public Appearance GroupByRowAppearance { get; set; }
		public Appearance HeaderAppearance { get; set; }
		public Appearance RowAppearance { get; set; }
		public Appearance SelectedRowAppearance { get; set; }
		public Appearance TemplateAddRowAppearance { get; set; }
	}

	public class BandsSerializerCollection
	{
		private readonly UltraGridLayout m_Layout;
		internal BandsSerializerCollection(UltraGridLayout layout) { m_Layout = layout; }
		/// <summary>
		/// Each Add here makes the given band the only band, so after several calls only the last
		/// one survives. The real serializer collection keeps every band added.
		/// </summary>
		public void Add(UltraGridBand band) { m_Layout.SetBand(band); }
	}

	public class GroupByBox
	{
		public string Prompt { get; set; }
		public bool Hidden { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }
		public UIElementBorderStyle ButtonConnectorStyle { get; set; }
		public System.Drawing.Color ButtonConnectorColor { get; set; }
		public Appearance Appearance { get; set; }
		public Appearance BandLabelAppearance { get; set; }
		public Appearance PromptAppearance { get; set; }
	}

	/// <summary>The grid's layout: its bands (band 0 is the bound table), override and stored display settings.</summary>
	public class UltraGridLayout
	{
		private readonly UltraGrid m_Grid;
		private readonly BandsCollection m_Bands = new BandsCollection();
		private readonly UltraGridOverride m_Override = new UltraGridOverride();
		private readonly GroupByBox m_GroupByBox = new GroupByBox();
		internal UltraGridLayout(UltraGrid grid)
		{
			m_Grid = grid;
			UltraGridBand band = new UltraGridBand("Band 0", -1);
			band.Grid = grid;
			m_Bands.Add(band);
		}
		public BandsCollection Bands { get { return m_Bands; } }
		/// <summary>The designer's band: it becomes band 0, its column settings kept for the bound columns of the same key.</summary>
		public BandsSerializerCollection BandsSerializer { get { return new BandsSerializerCollection(this); } }
		internal void SetBand(UltraGridBand band)
		{
			band.Grid = m_Grid;
			m_Bands.Set(band);
		}
		public UltraGridOverride Override { get { return m_Override; } }
		public GroupByBox GroupByBox { get { return m_GroupByBox; } }
		public UIElement UIElement { get { return new GridUIElement(m_Grid); } }
		public Appearance Appearance { get; set; }
		public AutoFitStyle AutoFitStyle
		{
			get { return m_AutoFitStyle; }
			set { m_AutoFitStyle = value; m_Grid.FitColumns(); }
		}
		private AutoFitStyle m_AutoFitStyle;
		public UIElementBorderStyle BorderStyle { get; set; }
		public UIElementBorderStyle BorderStyleCaption { get; set; }
		public DefaultableBoolean CaptionVisible { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public ScrollBounds ScrollBounds { get; set; }
		public int MaxColScrollRegions { get; set; }
		public int MaxRowScrollRegions { get; set; }
		public ViewStyle ViewStyle { get; set; }
		public ViewStyleBand ViewStyleBand { get; set; }
		public RowConnectorStyle RowConnectorStyle { get; set; }
		public bool UseFixedHeaders { get; set; }
		public LoadStyle LoadStyle { get; set; }
	}
}
