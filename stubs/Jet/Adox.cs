// Stand-in for ADOX (Microsoft ADO Extensions for DDL and Security) on the Jet stand-in (OleDb.cs): the
// catalog of a database file, its tables, columns and indexes. Tables and columns that a catalog lists
// are read from the file; what is appended to a table of the catalog is created in the file at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;

namespace ADOX
{
	public enum DataTypeEnum
	{
		adInteger = 3,
		adSingle = 4,
		adDate = 7,
		adBoolean = 11,
		adWChar = 130,
		adDBTimeStamp = 135,
		adVarWChar = 202,
		adLongVarWChar = 203
	}

	public class Catalog
	{
		private object m_ActiveConnection;

		// Makes a new, empty database file.
		public void Create(string connectionString)
		{
			Jet.Open(Jet.DataSourcePath(connectionString)).Dispose();
			ActiveConnection = connectionString;
		}

		// A connection string or an open ADODB.Connection.
		public object ActiveConnection
		{
			get { return m_ActiveConnection; }
			set { m_ActiveConnection = value; Tables = new Tables(this); }
		}

		public Tables Tables { get; private set; }

		internal string ConnectionString => m_ActiveConnection as string ?? ((ADODB.Connection)m_ActiveConnection).ConnectionString;

		internal void Execute(string sql)
		{
			using (OleDbConnection connection = new OleDbConnection(ConnectionString))
			{
				connection.Open();
				new OleDbCommand(sql, connection).ExecuteNonQuery();
			}
		}

		internal DataTable Query(string sql)
		{
			DataTable result = new DataTable();
			new OleDbDataAdapter(sql, new OleDbConnection(ConnectionString)).Fill(result);
			return result;
		}
	}

	public class CatalogClass : Catalog
	{
	}

	// Items found by name (without case, as in Jet) or by position.
	public class Items<T> : IEnumerable where T : class
	{
		internal readonly List<T> List = new List<T>();
		private readonly Func<T, string> m_Name;

		internal Items(Func<T, string> name) { m_Name = name; }

		public int Count => List.Count;
		public IEnumerator GetEnumerator() => List.GetEnumerator();

		public T this[object item] => (item is string ? List.Find(t => string.Equals(m_Name(t), (string)item, StringComparison.OrdinalIgnoreCase)) : List[Convert.ToInt32(item)])
			?? throw new ArgumentException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
	}

	public class Tables : Items<Table>
	{
		private readonly Catalog m_Catalog;

		internal Tables(Catalog catalog) : base(t => t.Name)
		{
			m_Catalog = catalog;
			foreach (DataRow row in catalog.Query("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'").Rows)
			{
				Table table = new Table { Name = (string)row["name"], Catalog = catalog, Created = true };
				foreach (DataRow column in catalog.Query("SELECT name, type FROM pragma_table_info('" + table.Name.Replace("'", "''") + "')").Rows)
					table.Columns.List.Add(Column.FromDeclaredType((string)column["name"], (string)column["type"]));
				List.Add(table);
			}
		}

		// A table is created when it has columns: here, or when its first column is appended.
		public void Append(object item)
		{
			Table table = (Table)item;
			table.Catalog = m_Catalog;
			if (table.Columns.Count > 0) table.Create();
			List.Add(table);
		}

		public void Delete(object item)
		{
			Table table = this[item];
			m_Catalog.Execute("DROP TABLE [" + table.Name + "]");
			List.Remove(table);
		}
	}

	public class Table
	{
		internal Catalog Catalog;
		internal bool Created;

		public Table()
		{
			Columns = new Columns(this);
			Indexes = new Indexes(this);
		}

		public string Name { get; set; }
		public Columns Columns { get; }
		public Indexes Indexes { get; }

		internal void Create()
		{
			List<string> definitions = Columns.List.ConvertAll(c => Jet.ColumnDefinition(c.Name, c.DeclaredType));
			Catalog.Execute("CREATE TABLE [" + Name + "] (" + string.Join(", ", definitions) + ")");
			Created = true;
			foreach (Index index in Indexes) CreateIndex(index);
		}

		// SQLite's index names are the database's, Jet's the table's.
		internal void CreateIndex(Index index)
		{
			List<string> columns = index.Columns.List.ConvertAll(c => "[" + c.Name + "]");
			Catalog.Execute(string.Format("CREATE {0}INDEX [{1} {2}] ON [{1}] ({3})", index.Unique || index.PrimaryKey ? "UNIQUE " : "", Name, index.Name, string.Join(", ", columns)));
		}
	}

	public class Columns : Items<Column>
	{
		private readonly Table m_Table;  // null for an index's columns

		internal Columns(Table table) : base(c => c.Name) { m_Table = table; }

		// The type and size are a new column's; a Column object brings its own.
		public void Append(object item, DataTypeEnum type = DataTypeEnum.adVarWChar, int definedSize = 0)
		{
			Column column = item as Column ?? new Column { Name = (string)item, Type = type, DefinedSize = definedSize };
			List.Add(column);
			if (m_Table == null || m_Table.Catalog == null) return;
			if (!m_Table.Created) m_Table.Create();
			else m_Table.Catalog.Execute("ALTER TABLE [" + m_Table.Name + "] ADD COLUMN " + Jet.ColumnDefinition(column.Name, column.DeclaredType));
		}

		public void Delete(object item)
		{
			Column column = this[item];
			if (m_Table != null && m_Table.Created) m_Table.Catalog.Execute("ALTER TABLE [" + m_Table.Name + "] DROP COLUMN [" + column.Name + "]");
			List.Remove(column);
		}
	}

	public class Column
	{
		// Jet's names for the types, as the file declares them (Jet.ColumnType reads them back).
		private static readonly DataTypeEnum[] s_Types = { DataTypeEnum.adInteger, DataTypeEnum.adSingle, DataTypeEnum.adDate, DataTypeEnum.adBoolean,
			DataTypeEnum.adWChar, DataTypeEnum.adVarWChar, DataTypeEnum.adLongVarWChar };
		private static readonly string[] s_TypeNames = { "INTEGER", "REAL", "DATETIME", "BIT", "NCHAR", "NVARCHAR", "LONGTEXT" };

		public string Name { get; set; }
		public DataTypeEnum Type { get; set; } = DataTypeEnum.adVarWChar;
		public int DefinedSize { get; set; }
		public Catalog ParentCatalog { get; set; }
		public Properties Properties { get; } = new Properties();

		internal string DeclaredType
		{
			get
			{
				string name = s_TypeNames[Array.IndexOf(s_Types, Type == DataTypeEnum.adDBTimeStamp ? DataTypeEnum.adDate : Type)];
				return name.StartsWith("N") ? name + "(" + DefinedSize + ")" : name;
			}
		}

		internal static Column FromDeclaredType(string name, string declaredType)
		{
			Match match = Regex.Match(declaredType, @"^(\w+)(?:\((\d+)\))?");
			return new Column
			{
				Name = name,
				Type = s_Types[Array.IndexOf(s_TypeNames, match.Groups[1].Value.ToUpperInvariant())],
				DefinedSize = match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 0
			};
		}
	}

	// Column properties such as "Nullable" and "Jet OLEDB:Allow Zero Length" are kept; every column of
	// the stand-in takes null and empty text.
	public class Properties
	{
		private readonly Dictionary<string, Property> m_Items = new Dictionary<string, Property>();

		public Property this[object item]
		{
			get
			{
				Property property;
				if (!m_Items.TryGetValue((string)item, out property)) m_Items[(string)item] = property = new Property();
				return property;
			}
		}
	}

	public class Property
	{
		public object Value { get; set; }
	}

	public class Indexes : Items<Index>
	{
		private readonly Table m_Table;

		internal Indexes(Table table) : base(i => i.Name) { m_Table = table; }

		public void Append(object item, object columns = null)
		{
			List.Add((Index)item);
			if (m_Table.Created) m_Table.CreateIndex((Index)item);
		}
	}

	public class Index
	{
		public string Name { get; set; }
		public bool PrimaryKey { get; set; }
		public bool Unique { get; set; }
		public Columns Columns { get; } = new Columns(null);
	}
}
