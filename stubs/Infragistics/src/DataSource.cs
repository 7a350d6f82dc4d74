// Stand-in for Infragistics.Win.UltraWinDataSource: written from the Fenrerix callers. The data
// source keeps its band's columns and rows in a DataTable, which the grid shows.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDataSource
{
	public delegate void CellDataRequestedEventHandler(object sender, CellDataRequestedEventArgs e);

	/// <summary>Raised for a cell whose value the source does not keep; this source keeps every value.</summary>
	public class CellDataRequestedEventArgs : EventArgs
	{
		public object Data { get; set; }
		public bool CacheData { get; set; }
	}

	/// <summary>A column of the source: a DataTable column of the same key and type (string when not set).</summary>
	public class UltraDataColumn
	{
		private readonly string m_Key;
		private Type m_DataType = typeof(string);
		private DefaultableBoolean m_AllowDBNull;
		internal DataColumn Column;
		public UltraDataColumn(string key) { m_Key = key; }
		public string Key { get { return m_Key; } }
		public Type DataType
		{
			get { return m_DataType; }
			set { m_DataType = value; if (Column != null) Column.DataType = value; }
		}
		public DefaultableBoolean AllowDBNull
		{
			get { return m_AllowDBNull; }
			set { m_AllowDBNull = value; if (Column != null) Column.AllowDBNull = value != DefaultableBoolean.False; }
		}
		public object DefaultValue { get; set; }
	}

	public class UltraDataColumnsCollection : CollectionBase
	{
		private readonly UltraDataBand m_Band;
		internal UltraDataColumnsCollection(UltraDataBand band) { m_Band = band; }
		public UltraDataColumn this[int index] { get { return (UltraDataColumn)List[index]; } }
		public UltraDataColumn this[string key]
		{
			get
			{
				foreach (UltraDataColumn column in List) if (column.Key == key) return column;
				throw new ArgumentException("No column with the key " + key);
			}
		}
		public UltraDataColumn Add(string key) { UltraDataColumn column = new UltraDataColumn(key); List.Add(column); return column; }
		public void AddRange(object[] columns) { foreach (UltraDataColumn column in columns) List.Add(column); }
		protected override void OnInsertComplete(int index, object value)
		{
			UltraDataColumn column = (UltraDataColumn)value;
			column.Column = m_Band.Table.Columns.Add(column.Key, column.DataType);
			column.Column.AllowDBNull = column.AllowDBNull != DefaultableBoolean.False;
		}
	}

	public class UltraDataBand
	{
		private readonly UltraDataColumnsCollection m_Columns;
		internal readonly DataTable Table;
		internal UltraDataBand(DataTable table)
		{
			Table = table;
			m_Columns = new UltraDataColumnsCollection(this);
		}
		public UltraDataColumnsCollection Columns { get { return m_Columns; } }
		public DefaultableBoolean AllowAdd { get; set; }
		public DefaultableBoolean AllowDelete { get; set; }
	}

	/// <summary>A row of the source: its values by column key or index.</summary>
	public class UltraDataRow
	{
		internal readonly DataRow Row;
		internal UltraDataRow(DataRow row) { Row = row; }
		public object this[string key] { get { return Row[key]; } set { Row[key] = value ?? DBNull.Value; } }
		public object this[int index] { get { return Row[index]; } set { Row[index] = value ?? DBNull.Value; } }
		public int Index { get { return Row.Table.Rows.IndexOf(Row); } }
		public object Tag { get; set; }
	}

	public class UltraDataRowsCollection : IEnumerable
	{
		private readonly DataTable m_Table;
		internal UltraDataRowsCollection(DataTable table) { m_Table = table; }
		public int Count { get { return m_Table.Rows.Count; } }
		public UltraDataRow this[int index] { get { return new UltraDataRow(m_Table.Rows[index]); } }
		public void Clear() { m_Table.Rows.Clear(); }
		public UltraDataRow Add() { return Add(new object[0]); }
		public UltraDataRow Add(object[] cellValues) { return Insert(m_Table.Rows.Count, true, cellValues); }
		/// <summary>Inserts a row at the index with the values in column order.</summary>
		public UltraDataRow Insert(int index, bool fireNotifications, params object[] cellValues)
		{
			DataRow row = m_Table.NewRow();
			for (int i = 0; i < cellValues.Length && i < m_Table.Columns.Count; i++) row[i] = cellValues[i] ?? DBNull.Value;
			m_Table.Rows.InsertAt(row, index);
			return new UltraDataRow(row);
		}
		public void RemoveAt(int index) { m_Table.Rows.RemoveAt(index); }
		public IEnumerator GetEnumerator()
		{
			ArrayList rows = new ArrayList();
			foreach (DataRow row in m_Table.Rows) rows.Add(new UltraDataRow(row));
			return rows.GetEnumerator();
		}
	}

	/// <summary>Data that the code lays out itself: one band of columns and rows, kept in a DataTable.</summary>
	public class UltraDataSource : Component, ISupportInitialize
	{
		internal readonly DataTable Table = new DataTable("Band 0");
		private readonly UltraDataBand m_Band;
		private readonly UltraDataRowsCollection m_Rows;

		public event CellDataRequestedEventHandler CellDataRequested;

		public UltraDataSource()
		{
			m_Band = new UltraDataBand(Table);
			m_Rows = new UltraDataRowsCollection(Table);
		}
		public UltraDataSource(IContainer container) : this() { if (container != null) container.Add(this); }
		public UltraDataBand Band { get { return m_Band; } }
		public UltraDataRowsCollection Rows { get { return m_Rows; } }
		public void BeginInit() { }
		public void EndInit() { }
	}
}
