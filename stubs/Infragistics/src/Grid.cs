// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid: written from the Fenrerix callers. The grid
// is a DataGridView that copies the rows of its data source's table (DataTable, DataSet, DataView or
// UltraDataSource) and follows the table's changes; sorting goes through the columns' comparers,
// which compare UltraGridCell objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
	public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);
	public delegate void RowEventHandler(object sender, RowEventArgs e);
	public delegate void AfterColPosChangedEventHandler(object sender, AfterColPosChangedEventArgs e);
	public delegate void InitializePrintEventHandler(object sender, CancelablePrintEventArgs e);

	public class DoubleClickRowEventArgs : EventArgs
	{
		public DoubleClickRowEventArgs(UltraGridRow row) { Row = row; }
		public UltraGridRow Row { get; private set; }
	}

	public class RowEventArgs : EventArgs
	{
		public RowEventArgs(UltraGridRow row) { Row = row; }
		public UltraGridRow Row { get; private set; }
	}

	public enum PosChanged { Moved, Sized, Swapped, HiddenStateChanged }

	public class AfterColPosChangedEventArgs : EventArgs
	{
		public AfterColPosChangedEventArgs(PosChanged posChanged, UltraGridColumn column) { PosChanged = posChanged; Column = column; }
		public PosChanged PosChanged { get; private set; }
		public UltraGridColumn Column { get; private set; }
	}

	/// <summary>The header of a column group (the grid lays out no groups).</summary>
	public class GroupHeader { }

	public class AfterGroupPosChangedEventArgs : EventArgs
	{
		public AfterGroupPosChangedEventArgs(PosChanged posChanged, GroupHeader[] groupHeaders) { PosChanged = posChanged; GroupHeaders = groupHeaders; }
		public PosChanged PosChanged { get; private set; }
		public GroupHeader[] GroupHeaders { get; private set; }
	}

	public class CancelablePrintEventArgs : CancelEventArgs
	{
		public CancelablePrintEventArgs(System.Drawing.Printing.PrintDocument printDocument) { PrintDocument = printDocument; }
		public System.Drawing.Printing.PrintDocument PrintDocument { get; private set; }
	}

	/// <summary>A cell: the row's value for a column, and the text the grid shows for it.</summary>
	public class UltraGridCell
	{
		private readonly UltraGridRow m_Row;
		private readonly UltraGridColumn m_Column;
		internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { m_Row = row; m_Column = column; }
		public UltraGridRow Row { get { return m_Row; } }
		public UltraGridColumn Column { get { return m_Column; } }
		public object Value
		{
			get
			{
				DataRow dataRow = m_Row.DataRow;
				if (dataRow != null && dataRow.RowState != DataRowState.Deleted && dataRow.RowState != DataRowState.Detached)
					return dataRow[m_Column.Key];
				return m_Row.GridRow.Cells[m_Column.GridColumn.Index].Value;
			}
			set
			{
				DataRow dataRow = m_Row.DataRow;
				if (dataRow != null) dataRow[m_Column.Key] = value ?? DBNull.Value;
				else m_Row.GridRow.Cells[m_Column.GridColumn.Index].Value = value;
			}
		}
		public string Text { get { return Convert.ToString(m_Row.Grid.DisplayValue(m_Column, Value)); } }
		/// <summary>
		/// Activation and Appearance are only stored, so a cell stays editable and drawn as usual
		/// whatever they say, unlike the library, where a NoEdit or Disabled activation stops
		/// editing.
		/// </summary>
		public Activation Activation { get; set; }
		public Appearance Appearance { get; set; }
	}

	public class CellsCollection
	{
		private readonly UltraGridRow m_Row;
		internal CellsCollection(UltraGridRow row) { m_Row = row; }
		public UltraGridCell this[string key] { get { return new UltraGridCell(m_Row, m_Row.Grid.Band.Columns[key]); } }
		public UltraGridCell this[int index] { get { return new UltraGridCell(m_Row, m_Row.Grid.Band.Columns[index]); } }
		public UltraGridCell this[UltraGridColumn column] { get { return new UltraGridCell(m_Row, column); } }
		public int Count { get { return m_Row.Grid.Band.Columns.Count; } }
	}

	/// <summary>A row of the grid (one DataGridView row, holding one row of the table).</summary>
	public class UltraGridRow
	{
		internal readonly UltraGrid Grid;
		internal readonly DataGridViewRow GridRow;
		internal UltraGridRow(UltraGrid grid, DataGridViewRow gridRow) { Grid = grid; GridRow = gridRow; }
		internal DataRow DataRow { get { return GridRow.Tag as DataRow; } }

		public CellsCollection Cells { get { return new CellsCollection(this); } }
		/// <summary>The row's place in the grid's rows as shown.</summary>
		public int Index { get { return GridRow.Index; } }
		/// <summary>
		/// Counts hidden rows, as Index does, while the library's VisibleIndex counts only the rows
		/// shown.
		/// </summary>
		public int VisibleIndex { get { return GridRow.Index; } }
		public UltraGridBand Band { get { return Grid.Band; } }
		/// <summary>
		/// The DataRow itself, or null for a row that holds none, where the library, bound to a
		/// table or view, gives the row's DataRowView.
		/// </summary>
		public object ListObject { get { return DataRow; } }
		public bool IsGroupByRow { get { return false; } }
		public bool Hidden { get { return !GridRow.Visible; } set { GridRow.Visible = !value; } }
		/// <summary>
		/// Stored only: setting it does not change how the row is drawn, unlike the library.
		/// </summary>
		public Appearance Appearance { get; set; }
		public bool Selected
		{
			get { return GridRow.Selected; }
			set { GridRow.Selected = value; }
		}
		public void Activate() { Grid.ActiveRow = this; }
		/// <summary>Rows are not grouped here, so they have no ancestors to expand.</summary>
		public void ExpandAncestors() { }
		/// <summary>Deletes the row from its table (the grid follows the table).</summary>
		public bool Delete(bool displayPrompt)
		{
			// displayPrompt is ignored: nothing is asked and true comes back, where the library
			// asks the user when it is true and returns false if the deletion is cancelled.
			if (DataRow != null) DataRow.Delete();
			else Grid.BaseRows.Remove(GridRow);
			return true;
		}
		public void Refresh() { Grid.LoadValues(GridRow); }
	}

	/// <summary>A group-by row: the grid shows its rows ungrouped, so it makes none of these.</summary>
	public class UltraGridGroupByRow : UltraGridRow
	{
		internal UltraGridGroupByRow(UltraGrid grid, DataGridViewRow gridRow) : base(grid, gridRow) { }
		/// <summary>
		/// Every row of the grid, not the rows of one group as in the library.
		/// </summary>
		public RowsCollection Rows { get { return new RowsCollection(Grid); } }
	}

	/// <summary>The grid's rows in the order shown.</summary>
	public class RowsCollection : IEnumerable
	{
		private readonly UltraGrid m_Grid;
		internal RowsCollection(UltraGrid grid) { m_Grid = grid; }
		public int Count { get { return m_Grid.BaseRows.Count; } }
		public UltraGridRow this[int index] { get { return m_Grid.Wrap(m_Grid.BaseRows[index]); } }
		public IEnumerator GetEnumerator()
		{
			List<UltraGridRow> rows = new List<UltraGridRow>();
			foreach (DataGridViewRow row in m_Grid.BaseRows) rows.Add(m_Grid.Wrap(row));
			return rows.GetEnumerator();
		}
		public UltraGridRow GetRowWithListIndex(int index)
		{
			foreach (UltraGridRow row in this)
				if (row.DataRow != null && row.DataRow.Table.Rows.IndexOf(row.DataRow) == index) return row;
			return null;
		}
	}

	public class SelectedRowsCollection : IEnumerable
	{
		private readonly UltraGrid m_Grid;
		internal SelectedRowsCollection(UltraGrid grid) { m_Grid = grid; }
		private List<UltraGridRow> Rows()
		{
			// In the order shown, not the order of selection.
			List<UltraGridRow> rows = new List<UltraGridRow>();
			foreach (DataGridViewRow row in m_Grid.BaseRows) if (row.Selected) rows.Add(m_Grid.Wrap(row));
			return rows;
		}
		public int Count { get { return Rows().Count; } }
		public UltraGridRow this[int index] { get { return Rows()[index]; } }
		public IEnumerator GetEnumerator() { return Rows().GetEnumerator(); }
		public void Clear() { m_Grid.ClearSelection(); }
	}

	public class Selected
	{
		private readonly UltraGrid m_Grid;
		internal Selected(UltraGrid grid) { m_Grid = grid; }
		public SelectedRowsCollection Rows { get { return new SelectedRowsCollection(m_Grid); } }
	}

	/// <summary>The row part of the grid under a point.</summary>
	public class RowUIElement : UIElement
	{
		internal RowUIElement(UIElement parent, UltraGridRow row) : base(parent) { Row = row; }
		public UltraGridRow Row { get; private set; }
	}

	internal class GridUIElement : UIElement
	{
		private readonly UltraGrid m_Grid;
		internal GridUIElement(UltraGrid grid) : base(null) { m_Grid = grid; }
		public override UIElement ElementFromPoint(Point point)
		{
			DataGridView.HitTestInfo hit = m_Grid.HitTest(point.X, point.Y);
			if (hit.RowIndex >= 0 && hit.RowIndex < m_Grid.BaseRows.Count) return new RowUIElement(this, m_Grid.Rows[hit.RowIndex]);
			return this;
		}
	}

	/// <summary>
	/// The grid: a DataGridView showing band 0 of its layout over the rows of its data source's table.
	/// </summary>
	public class UltraGrid : DataGridView, ISupportInitialize
	{
		private readonly UltraGridLayout m_Layout;
		private object m_DataSource;
		private DataTable m_Table;
		private readonly Dictionary<DataGridViewRow, UltraGridRow> m_Wrappers = new Dictionary<DataGridViewRow, UltraGridRow>();
		private bool m_Loading;
		private bool m_LeftButtonUp;
		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_LeftButtonUp = e.Button == MouseButtons.Left;
			try { base.OnMouseUp(e); }
			finally { m_LeftButtonUp = false; }
		}
		private int m_ActiveIndex = -1;

		public event DoubleClickRowEventHandler DoubleClickRow;
		public event EventHandler AfterRowActivate;
		public event RowEventHandler BeforeRowActivate;
		public event CancelEventHandler BeforeRowDeactivate;
		public event AfterColPosChangedEventHandler AfterColPosChanged;
		public event InitializePrintEventHandler InitializePrint;
		public event EventHandler AfterSelectChange;

		public UltraGrid()
		{
			m_Layout = new UltraGridLayout(this);
			m_Layout.Override.Changed += delegate { ApplyOverride(); };
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			AllowUserToOrderColumns = true;
			AllowUserToResizeRows = false;
			RowHeadersVisible = false;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			MultiSelect = false;
			BackgroundColor = SystemColors.Window;
			ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			ColumnHeaderMouseClick += OnHeaderClick;
			CellDoubleClick += OnCellDoubleClick;
			CurrentCellChanged += OnCurrentCellChanged;
			CellFormatting += OnCellFormatting;
			CellValueChanged += OnCellValueChanged;
			ColumnDisplayIndexChanged += delegate(object sender, DataGridViewColumnEventArgs e) { OnColumnChanged(e.Column, PosChanged.Moved); };
			// Only widths the user drags count, not those that fitting the columns changes (Mono sets a
			// dragged width as the button comes up).
			ColumnWidthChanged += delegate(object sender, DataGridViewColumnEventArgs e)
			{
				if (Control.MouseButtons == MouseButtons.Left || m_LeftButtonUp) OnColumnChanged(e.Column, PosChanged.Sized);
			};
			SelectionChanged += delegate { if (!m_Loading && AfterSelectChange != null) AfterSelectChange(this, EventArgs.Empty); };
		}

		public void BeginInit() { }
		public void EndInit() { }

		public UltraGridLayout DisplayLayout { get { return m_Layout; } }
		internal UltraGridBand Band { get { return m_Layout.Bands[0]; } }
		internal DataGridViewRowCollection BaseRows { get { return base.Rows; } }
		public new RowsCollection Rows { get { return new RowsCollection(this); } }
		public Selected Selected { get { return new Selected(this); } }
		/// <summary>
		/// Stored only: an edited cell goes to the table's row as soon as its value changes
		/// (OnCellValueChanged), whatever the mode, where the library's UpdateMode sets when edits
		/// reach the data source.
		/// </summary>
		public UpdateMode UpdateMode { get; set; }

		/// <summary>The current row of the DataGridView; setting it makes that row current and selected.</summary>
		public UltraGridRow ActiveRow
		{
			get { return CurrentRow == null || CurrentRow.Index < 0 ? null : Wrap(CurrentRow); }
			set
			{
				if (value == null) { CurrentCell = null; return; }
				foreach (DataGridViewCell cell in value.GridRow.Cells)
					if (cell.Visible) { CurrentCell = cell; break; }
				if (CurrentCell == null || CurrentCell.RowIndex != value.GridRow.Index) return;
				if (!MultiSelect) ClearSelection();
				value.GridRow.Selected = true;
			}
		}

		/// <summary>The current cell of the DataGridView.</summary>
		public UltraGridCell ActiveCell
		{
			get
			{
				if (CurrentCell == null || CurrentCell.RowIndex < 0) return null;
				UltraGridColumn column = Band.Columns.Find(Columns[CurrentCell.ColumnIndex].Name);
				return column == null ? null : new UltraGridCell(Wrap(BaseRows[CurrentCell.RowIndex]), column);
			}
			set
			{
				if (value == null) { CurrentCell = null; return; }
				if (value.Column.GridColumn != null && value.Column.GridColumn.Visible)
					CurrentCell = value.Row.GridRow.Cells[value.Column.GridColumn.Index];
			}
		}

		public UltraGridRow GetRow(ChildRow child)
		{
			if (BaseRows.Count == 0) return null;
			return Wrap(BaseRows[child == ChildRow.First ? 0 : BaseRows.Count - 1]);
		}

		/// <summary>A DataTable, a DataSet (its first table), a DataView or an UltraDataSource.</summary>
		public new object DataSource
		{
			get { return m_DataSource; }
			set
			{
				m_DataSource = value;
				DataTable table = null;
				// Only one table is shown, as band 0 with no child bands, where the library shows
				// a DataSet's related tables as child bands; a source of any other type leaves the
				// grid empty.
				if (value is DataTable) table = (DataTable)value;
				else if (value is DataSet && ((DataSet)value).Tables.Count > 0) table = ((DataSet)value).Tables[0];
				else if (value is DataView) table = ((DataView)value).Table;
				else if (value is UltraDataSource) table = ((UltraDataSource)value).Table;
				Bind(table);
			}
		}

		public void DataBind() { Bind(m_Table); }

		internal UltraGridRow Wrap(DataGridViewRow gridRow)
		{
			UltraGridRow row;
			if (!m_Wrappers.TryGetValue(gridRow, out row))
			{
				row = new UltraGridRow(this, gridRow);
				m_Wrappers[gridRow] = row;
			}
			return row;
		}

		private void Bind(DataTable table)
		{
			if (m_Table != null)
			{
				m_Table.RowChanged -= OnTableRowChanged;
				m_Table.RowDeleted -= OnTableRowDeleted;
				m_Table.TableCleared -= OnTableCleared;
				m_Table.Columns.CollectionChanged -= OnTableColumnsChanged;
			}
			m_Table = table;
			m_Loading = true;
			try
			{
				BaseRows.Clear();
				Columns.Clear();
				m_Wrappers.Clear();
				m_ActiveIndex = -1;
				if (table == null) return;
				// Band 0 takes the table's columns in order, keeping the designer's column of the same key.
				UltraGridBand band = Band;
				List<UltraGridColumn> columns = new List<UltraGridColumn>();
				foreach (DataColumn dataColumn in table.Columns)
				{
					UltraGridColumn column = band.Columns.Find(dataColumn.ColumnName) ?? new UltraGridColumn(dataColumn.ColumnName);
					DataGridViewColumn gridColumn = dataColumn.DataType == typeof(bool)
						? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
					gridColumn.Name = dataColumn.ColumnName;
					gridColumn.ValueType = dataColumn.DataType;
					gridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
					Columns.Add(gridColumn);
					column.GridColumn = gridColumn;
					column.Apply();
					columns.Add(column);
				}
				// A designer's column whose data source column is still to come keeps its settings.
				List<UltraGridColumn> waiting = new List<UltraGridColumn>();
				foreach (UltraGridColumn column in band.Columns) if (!table.Columns.Contains(column.Key)) waiting.Add(column);
				band.Columns.Clear();
				foreach (UltraGridColumn column in columns) band.Columns.Put(column);
				foreach (UltraGridColumn column in waiting) band.Columns.Put(column);
				// Designer positions are laid from the lowest up, so each lands where it was set.
				columns.Sort((a, b) => a.Header.StoredPosition.CompareTo(b.Header.StoredPosition));
				foreach (UltraGridColumn column in columns)
					if (column.Header.StoredPosition >= 0) column.Header.VisiblePosition = column.Header.StoredPosition;
				// The rows go in at once: one by one is slow with thousands of rows.
				List<DataGridViewRow> gridRows = new List<DataGridViewRow>();
				foreach (DataRow dataRow in table.Rows)
					if (dataRow.RowState != DataRowState.Deleted) gridRows.Add(NewRow(dataRow));
				BaseRows.AddRange(gridRows.ToArray());
				ColumnHeadersVisible = band.ColHeadersVisible;
				ApplyOverride();
				FitColumns();
				table.RowChanged += OnTableRowChanged;
				table.RowDeleted += OnTableRowDeleted;
				table.TableCleared += OnTableCleared;
				// A designer sets the data source before it adds the data source's columns.
				table.Columns.CollectionChanged += OnTableColumnsChanged;
				foreach (UltraGridColumn column in columns)
					if (column.SortIndicator == SortIndicator.Ascending || column.SortIndicator == SortIndicator.Descending) { SortBy(column); break; }
			}
			finally
			{
				m_Loading = false;
			}
		}

		/// <summary>A DataGridView row holding the table row's values (the grid's columns are the table's, in order).</summary>
		private DataGridViewRow NewRow(DataRow dataRow)
		{
			DataGridViewRow gridRow = new DataGridViewRow();
			gridRow.CreateCells(this);
			gridRow.Tag = dataRow;
			for (int i = 0; i < Columns.Count; i++) gridRow.Cells[i].Value = dataRow[i];
			return gridRow;
		}

		private void AddRow(DataRow dataRow, int index)
		{
			BaseRows.Insert(Math.Min(index, BaseRows.Count), NewRow(dataRow));
		}

		internal void LoadValues(DataGridViewRow gridRow)
		{
			DataRow dataRow = gridRow.Tag as DataRow;
			if (dataRow == null || dataRow.RowState == DataRowState.Deleted || dataRow.RowState == DataRowState.Detached) return;
			bool loading = m_Loading;
			m_Loading = true;
			foreach (DataGridViewColumn gridColumn in Columns)
				gridRow.Cells[gridColumn.Index].Value = dataRow[gridColumn.Name];
			m_Loading = loading;
		}

		private DataGridViewRow FindGridRow(DataRow dataRow)
		{
			foreach (DataGridViewRow gridRow in BaseRows)
				if (gridRow.Tag == dataRow) return gridRow;
			return null;
		}

		private void OnTableRowChanged(object sender, DataRowChangeEventArgs e)
		{
			DataGridViewRow gridRow = FindGridRow(e.Row);
			if (gridRow == null)
			{
				if (e.Row.RowState != DataRowState.Deleted && e.Row.RowState != DataRowState.Detached)
					AddRow(e.Row, m_Table.Rows.IndexOf(e.Row));
			}
			else if (e.Row.RowState == DataRowState.Deleted || e.Row.RowState == DataRowState.Detached) RemoveRow(gridRow);
			else LoadValues(gridRow);
		}

		private void OnTableRowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataGridViewRow gridRow = FindGridRow(e.Row);
			if (gridRow != null) RemoveRow(gridRow);
		}

		private void OnTableColumnsChanged(object sender, CollectionChangeEventArgs e)
		{
			Bind(m_Table);
		}

		private void OnTableCleared(object sender, DataTableClearEventArgs e)
		{
			BaseRows.Clear();
			m_Wrappers.Clear();
		}

		private void RemoveRow(DataGridViewRow gridRow)
		{
			m_Wrappers.Remove(gridRow);
			BaseRows.Remove(gridRow);
		}

		/// <summary>A cell edited in the grid writes its value to the table's row.</summary>
		private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (m_Loading || e.RowIndex < 0 || e.ColumnIndex < 0) return;
			DataRow dataRow = BaseRows[e.RowIndex].Tag as DataRow;
			if (dataRow == null) return;
			m_Loading = true;
			try { dataRow[Columns[e.ColumnIndex].Name] = BaseRows[e.RowIndex].Cells[e.ColumnIndex].Value ?? DBNull.Value; }
			finally { m_Loading = false; }
		}

		private void ApplyOverride()
		{
			UltraGridOverride settings = m_Layout.Override;
			ReadOnly = settings.AllowUpdate == DefaultableBoolean.False;
			MultiSelect = settings.SelectTypeRow == SelectType.Extended || settings.SelectTypeRow == SelectType.ExtendedAutoDrag;
		}

		/// <summary>ExtendLastColumn lets the last shown column fill the rest; ResizeAllColumns fits all columns to the width.</summary>
		internal void FitColumns()
		{
			AutoFitStyle style = m_Layout.AutoFitStyle;
			AutoSizeColumnsMode = style == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
			DataGridViewColumn last = Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
			foreach (DataGridViewColumn gridColumn in Columns)
				gridColumn.AutoSizeMode = style == AutoFitStyle.ExtendLastColumn && gridColumn == last
					? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet;
		}

		/// <summary>The value a cell shows: through the column's value list or its editor's data filter.</summary>
		internal object DisplayValue(UltraGridColumn column, object value)
		{
			if (column.ValueList != null)
			{
				string text = column.ValueList.GetText(value);
				if (text != null) return text;
			}
			if (column.Editor != null) return column.Editor.ToDisplay(value);
			return value;
		}

		private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.ColumnIndex < 0 || e.RowIndex < 0) return;
			UltraGridColumn column = Band.Columns.Find(Columns[e.ColumnIndex].Name);
			if (column == null || (column.ValueList == null && column.Editor == null)) return;
			e.Value = DisplayValue(column, e.Value);
			e.FormattingApplied = true;
		}

		/// <summary>Sorts the rows by the column's SortIndicator, through its SortComparer when it has one.</summary>
		internal void SortBy(UltraGridColumn column)
		{
			if (column.GridColumn == null || column.GridColumn.DataGridView != this) return;
			foreach (UltraGridColumn other in Band.Columns)
				if (other != column)
				{
					other.SetSortIndicator(SortIndicator.None);
					if (other.GridColumn != null) other.GridColumn.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
				}
			bool descending = column.SortIndicator == SortIndicator.Descending;
			if (column.SortIndicator != SortIndicator.Ascending && !descending) return;
			UltraGridRow active = ActiveRow;
			Sort(new RowComparer(this, column, descending));
			column.GridColumn.HeaderCell.SortGlyphDirection = descending ? System.Windows.Forms.SortOrder.Descending : System.Windows.Forms.SortOrder.Ascending;
			if (active != null) ActiveRow = active;
		}

		private class RowComparer : IComparer
		{
			private readonly UltraGrid m_Grid;
			private readonly UltraGridColumn m_Column;
			private readonly int m_Sign;
			public RowComparer(UltraGrid grid, UltraGridColumn column, bool descending)
			{
				m_Grid = grid;
				m_Column = column;
				m_Sign = descending ? -1 : 1;
			}
			public int Compare(object x, object y)
			{
				UltraGridCell a = new UltraGridCell(m_Grid.Wrap((DataGridViewRow)x), m_Column);
				UltraGridCell b = new UltraGridCell(m_Grid.Wrap((DataGridViewRow)y), m_Column);
				if (m_Column.SortComparer != null) return m_Sign * m_Column.SortComparer.Compare(a, b);
				return m_Sign * CompareValues(a.Value, b.Value);
			}
			private static int CompareValues(object a, object b)
			{
				bool aEmpty = a == null || a == DBNull.Value, bEmpty = b == null || b == DBNull.Value;
				if (aEmpty || bEmpty) return aEmpty == bEmpty ? 0 : aEmpty ? -1 : 1;
				if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
				return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
			}
		}

		/// <summary>A header click sorts by that column, turning the order over on a second click.</summary>
		private void OnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left || m_Layout.Override.HeaderClickAction == HeaderClickAction.Select) return;
			UltraGridColumn column = Band.Columns.Find(Columns[e.ColumnIndex].Name);
			if (column == null) return;
			column.SortIndicator = column.SortIndicator == SortIndicator.Ascending ? SortIndicator.Descending : SortIndicator.Ascending;
		}

		private void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= BaseRows.Count) return;
			if (DoubleClickRow != null) DoubleClickRow(this, new DoubleClickRowEventArgs(Wrap(BaseRows[e.RowIndex])));
		}

		private void OnCurrentCellChanged(object sender, EventArgs e)
		{
			int index = CurrentCell == null ? -1 : CurrentCell.RowIndex;
			if (index == m_ActiveIndex || m_Loading) { m_ActiveIndex = index; return; }
			// Setting Cancel does nothing here, and both events come after the current row has
			// already changed; in the library a handler that cancels BeforeRowDeactivate keeps the
			// old row active.
			if (m_ActiveIndex >= 0 && BeforeRowDeactivate != null) BeforeRowDeactivate(this, new CancelEventArgs());
			m_ActiveIndex = index;
			if (index < 0) return;
			if (BeforeRowActivate != null) BeforeRowActivate(this, new RowEventArgs(Wrap(BaseRows[index])));
			if (AfterRowActivate != null) AfterRowActivate(this, EventArgs.Empty);
		}

		private void OnColumnChanged(DataGridViewColumn gridColumn, PosChanged change)
		{
			if (m_Loading || AfterColPosChanged == null) return;
			UltraGridColumn column = Band.Columns.Find(gridColumn.Name);
			if (column == null) return;
			if (change == PosChanged.Sized) column.KeepWidth();
			AfterColPosChanged(this, new AfterColPosChangedEventArgs(change, column));
		}

		/// <summary>Enter reaches KeyDown and stays on the current row instead of moving to the next.</summary>
		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter) return true;
			return base.ProcessDataGridViewKey(e);
		}

		/// <summary>Prints the shown columns and rows through the print document (see GridPrinter).</summary>
		public void Print(UltraGridLayout layout, System.Drawing.Printing.PrintDocument printDocument)
		{
			// The layout argument is not read: the grid's own shown columns and rows are printed,
			// where the library prints by the layout it is given.
			CancelablePrintEventArgs args = new CancelablePrintEventArgs(printDocument);
			if (InitializePrint != null) InitializePrint(this, args);
			if (args.Cancel) return;
			new GridPrinter(this, printDocument).Print();
		}

		public void Print() { Print(m_Layout, new Infragistics.Win.Printing.UltraPrintDocument()); }

		/// <summary>The shown columns in their shown order.</summary>
		internal List<UltraGridColumn> VisibleColumns()
		{
			List<UltraGridColumn> columns = new List<UltraGridColumn>();
			foreach (UltraGridColumn column in Band.Columns)
				if (column.GridColumn != null && column.GridColumn.Visible) columns.Add(column);
			columns.Sort((a, b) => a.GridColumn.DisplayIndex.CompareTo(b.GridColumn.DisplayIndex));
			return columns;
		}
	}
}
