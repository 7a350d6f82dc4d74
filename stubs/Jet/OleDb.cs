// Stand-in for Microsoft Jet behind System.Data.OleDb, which Mono does not implement. The classes keep
// the System.Data.OleDb names and the members that the data layer calls; the database is one SQLite file
// at the connection string's Data Source (the .mdb path), through Mono's own Mono.Data.Sqlite.
// Jet SQL and Jet's column types are mapped to SQLite in one place, the Jet class at the end.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbConnection : DbConnection
	{
		internal SqliteConnection Inner;

		public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

		public override string ConnectionString { get; set; }
		public override string Database => "";
		public override string DataSource => Jet.DataSourcePath(ConnectionString);
		public override string ServerVersion => Inner.ServerVersion;
		public override ConnectionState State => Inner == null ? ConnectionState.Closed : Inner.State;
		public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

		public override void Open()
		{
			// A missing file raises FileNotFoundException here, whereas the Jet provider reports
			// it as an OleDbException.
			if (!File.Exists(DataSource)) throw new FileNotFoundException("Could not find file '" + DataSource + "'.", DataSource);
			Inner = Jet.Open(DataSource);
		}

		public override void Close()
		{
			if (Inner != null) Inner.Dispose();
			Inner = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) Close();
			base.Dispose(disposing);
		}

		public new OleDbTransaction BeginTransaction() => (OleDbTransaction)base.BeginTransaction();
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new OleDbTransaction(this, Inner.BeginTransaction());
		protected override DbCommand CreateDbCommand() => new OleDbCommand(null, this);
	}

	public sealed class OleDbTransaction : DbTransaction
	{
		private readonly OleDbConnection m_Connection;
		private readonly SqliteTransaction m_Inner;

		internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner) { m_Connection = connection; m_Inner = inner; }

		protected override DbConnection DbConnection => m_Connection;
		public override IsolationLevel IsolationLevel => m_Inner.IsolationLevel;
		public override void Commit() => m_Inner.Commit();
		public override void Rollback() => m_Inner.Rollback();
	}

	public sealed class OleDbCommand : DbCommand
	{
		private OleDbConnection m_Connection;
		private readonly OleDbParameterCollection m_Parameters = new OleDbParameterCollection();

		public OleDbCommand() { }
		public OleDbCommand(string commandText, OleDbConnection connection) { CommandText = commandText; m_Connection = connection; }

		public override string CommandText { get; set; }
		public override int CommandTimeout { get; set; } = 30;
		public override CommandType CommandType { get; set; } = CommandType.Text;
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		protected override DbConnection DbConnection { get => m_Connection; set => m_Connection = (OleDbConnection)value; }
		protected override DbParameterCollection DbParameterCollection => m_Parameters;
		// SQLite runs every command of a connection inside that connection's open transaction.
		protected override DbTransaction DbTransaction { get; set; }
		/// <summary>
		/// Cancel and Prepare do nothing in this stub, unlike the public class, which asks the
		/// provider to cancel or prepare the command.
		/// </summary>
		public override void Cancel() { }
		public override void Prepare() { }
		protected override DbParameter CreateDbParameter() => new OleDbParameter();

		public override int ExecuteNonQuery()
		{
			// An ALTER TABLE … ALTER COLUMN statement is carried out by Jet.AlterColumn, which
			// rebuilds the whole table, and the call then returns 0 instead of sending the text
			// on.
			if (Jet.AlterColumn(m_Connection.Inner, CommandText)) return 0;
			using (SqliteCommand command = MakeCommand()) return command.ExecuteNonQuery();
		}

		public override object ExecuteScalar()
		{
			using (DbDataReader reader = ExecuteReader()) return reader.Read() ? reader.GetValue(0) : null;
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new OleDbDataReader(MakeCommand(), behavior);

		// OLE DB parameters are positional ("?"), so they are handed on unnamed, in order.
		private SqliteCommand MakeCommand()
		{
			// The text is rewritten by Jet.Translate and run by SQLite, so SQL that neither of
			// them reads raises SQLite's exception instead of an OleDbException.
			SqliteCommand command = new SqliteCommand(Jet.Translate(CommandText), m_Connection.Inner);
			foreach (DbParameter parameter in m_Parameters)
				command.Parameters.Add(new SqliteParameter { Value = Jet.StoredValue(parameter.Value) });
			return command;
		}
	}

	public sealed class OleDbParameter : DbParameter
	{
		public override DbType DbType { get; set; }
		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
		public override bool IsNullable { get; set; }
		public override string ParameterName { get; set; }
		public override int Size { get; set; }
		public override string SourceColumn { get; set; }
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
		public override object Value { get; set; }
		public override void ResetDbType() { }
	}

	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		private readonly List<DbParameter> m_Items = new List<DbParameter>();

		public override int Count => m_Items.Count;
		public override object SyncRoot => m_Items;
		public override int Add(object value) { m_Items.Add((DbParameter)value); return m_Items.Count - 1; }
		public override void AddRange(Array values) { foreach (object value in values) Add(value); }
		public override void Clear() => m_Items.Clear();
		public override bool Contains(object value) => m_Items.Contains((DbParameter)value);
		public override bool Contains(string value) => IndexOf(value) >= 0;
		public override void CopyTo(Array array, int index) => ((ICollection)m_Items).CopyTo(array, index);
		public override IEnumerator GetEnumerator() => m_Items.GetEnumerator();
		protected override DbParameter GetParameter(int index) => m_Items[index];
		protected override DbParameter GetParameter(string parameterName) => m_Items[IndexOf(parameterName)];
		public override int IndexOf(object value) => m_Items.IndexOf((DbParameter)value);
		public override int IndexOf(string parameterName) => m_Items.FindIndex(p => p.ParameterName == parameterName);
		public override void Insert(int index, object value) => m_Items.Insert(index, (DbParameter)value);
		public override void Remove(object value) => m_Items.Remove((DbParameter)value);
		public override void RemoveAt(int index) => m_Items.RemoveAt(index);
		public override void RemoveAt(string parameterName) => m_Items.RemoveAt(IndexOf(parameterName));
		protected override void SetParameter(int index, DbParameter value) => m_Items[index] = value;
		protected override void SetParameter(string parameterName, DbParameter value) => m_Items[IndexOf(parameterName)] = value;
	}

	// Gives each column in Jet's type (Jet.ColumnType), as the callers cast the values.
	public sealed class OleDbDataReader : DbDataReader
	{
		private readonly SqliteCommand m_Command;
		private readonly SqliteDataReader m_Reader;

		internal OleDbDataReader(SqliteCommand command, CommandBehavior behavior) { m_Command = command; m_Reader = command.ExecuteReader(behavior); }

		public override int FieldCount => m_Reader.FieldCount;
		public override bool HasRows => m_Reader.HasRows;
		public override bool IsClosed => m_Reader.IsClosed;
		public override int RecordsAffected => m_Reader.RecordsAffected;
		public override int Depth => 0;
		public override object this[int ordinal] => GetValue(ordinal);
		public override object this[string name] => GetValue(GetOrdinal(name));
		public override bool Read() => m_Reader.Read();
		public override bool NextResult() => m_Reader.NextResult();
		public override void Close() { m_Reader.Close(); m_Command.Dispose(); }
		public override string GetName(int ordinal) => m_Reader.GetName(ordinal);
		public override int GetOrdinal(string name) => m_Reader.GetOrdinal(name);
		public override string GetDataTypeName(int ordinal) => m_Reader.GetDataTypeName(ordinal);
		public override IEnumerator GetEnumerator() => new DbEnumerator(this);
		public override bool IsDBNull(int ordinal) => m_Reader.IsDBNull(ordinal);
		public override bool GetBoolean(int ordinal) => (bool)GetValue(ordinal);
		public override byte GetByte(int ordinal) => Convert.ToByte(GetValue(ordinal));
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => m_Reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
		public override char GetChar(int ordinal) => Convert.ToChar(GetValue(ordinal));
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => m_Reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
		public override DateTime GetDateTime(int ordinal) => (DateTime)GetValue(ordinal);
		public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(GetValue(ordinal));
		public override double GetDouble(int ordinal) => Convert.ToDouble(GetValue(ordinal));
		public override float GetFloat(int ordinal) => Convert.ToSingle(GetValue(ordinal));
		public override Guid GetGuid(int ordinal) => m_Reader.GetGuid(ordinal);
		public override short GetInt16(int ordinal) => Convert.ToInt16(GetValue(ordinal));
		public override int GetInt32(int ordinal) => Convert.ToInt32(GetValue(ordinal));
		public override long GetInt64(int ordinal) => Convert.ToInt64(GetValue(ordinal));
		public override string GetString(int ordinal) => (string)GetValue(ordinal);

		// A computed column (MAX(Number), COUNT(*)) has no declared type: SQLite's 64-bit integer is Jet's Int32.
		public override Type GetFieldType(int ordinal)
		{
			Type type = Jet.ColumnType(m_Reader.GetDataTypeName(ordinal)) ?? m_Reader.GetFieldType(ordinal);
			// The type comes from the column's declared name through Jet.ColumnType, not from what
			// the stored value is; only a column with no declared type falls back to SQLite's own
			// type.
			return type == typeof(long) ? typeof(int) : type;
		}

		public override object GetValue(int ordinal)
		{
			object value = m_Reader.GetValue(ordinal);
			Type type = GetFieldType(ordinal);
			// A stored value is converted to the reported type, so a BIT column holding 1 comes
			// back as true, a REAL holding 2.5 as the float 2.5f, and DATETIME text as a DateTime.
			// A null stays DBNull.
			return value is DBNull || type == typeof(object) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		public override int GetValues(object[] values)
		{
			int count = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < count; i++) values[i] = GetValue(i);
			return count;
		}

		// Jet reports a table's primary key; here that is a column with a unique index of its own.
		public override DataTable GetSchemaTable()
		{
			// Each schema row costs one extra query. IsKey is true only for a column that has a
			// unique index of its own, so a key made of two columns marks neither column.
			DataTable schema = m_Reader.GetSchemaTable();
			foreach (DataRow row in schema.Rows)
			{
				using (SqliteCommand command = new SqliteCommand("SELECT count(*) FROM pragma_index_list(?) l, pragma_index_info(l.name) i " +
					"WHERE l.[unique] AND i.name = ? AND (SELECT count(*) FROM pragma_index_info(l.name)) = 1", m_Command.Connection))
				{
					command.Parameters.Add(new SqliteParameter { Value = row["BaseTableName"] });
					command.Parameters.Add(new SqliteParameter { Value = row["BaseColumnName"] });
					row["IsKey"] = Convert.ToInt64(command.ExecuteScalar()) > 0;
				}
			}
			return schema;
		}
	}

	public sealed class OleDbDataAdapter : DbDataAdapter
	{
		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) { SelectCommand = new OleDbCommand(selectCommandText, selectConnection); }

		public event EventHandler<RowUpdatingEventArgs> RowUpdating;
		protected override void OnRowUpdating(RowUpdatingEventArgs value) => RowUpdating?.Invoke(this, value);
	}

	// Builds the adapter's missing INSERT, UPDATE and DELETE commands from its SELECT, with "?" parameters.
	// A row is found by its key alone: a REAL column holds a double where Jet's SINGLE holds a float, so
	// comparing every original value could miss the row.
	public sealed class OleDbCommandBuilder : DbCommandBuilder
	{
		public OleDbCommandBuilder(OleDbDataAdapter adapter)
		{
			// The public DbCommandBuilder starts with CompareAllSearchableValues; OverwriteChanges
			// makes the built UPDATE and DELETE find the row by its key alone.
			ConflictOption = ConflictOption.OverwriteChanges;
			DataAdapter = adapter;
		}

		/// <summary>
		/// This is empty here, so parameters get no provider type from the schema, unlike the
		/// public builder. Values are only turned into SQLite's forms by Jet.StoredValue when the
		/// command runs.
		/// </summary>
		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
		protected override string GetParameterName(int parameterOrdinal) => "p" + parameterOrdinal;
		protected override string GetParameterName(string parameterName) => parameterName;
		protected override string GetParameterPlaceholder(int parameterOrdinal) => "?";

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			if (adapter == DataAdapter) ((OleDbDataAdapter)adapter).RowUpdating -= OnRowUpdating;
			else ((OleDbDataAdapter)adapter).RowUpdating += OnRowUpdating;
		}

		private void OnRowUpdating(object sender, RowUpdatingEventArgs e) => RowUpdatingHandler(e);
	}

	// Jet SQL and Jet's column types on SQLite.
	internal static class Jet
	{
		static Jet() { SqliteFunction.RegisterFunction(typeof(JetLike)); }

		internal static string DataSourcePath(string connectionString)
		{
			Match match = Regex.Match(connectionString ?? "", @"data source\s*=\s*([^;]*)", RegexOptions.IgnoreCase);
			return match.Groups[1].Value.Trim().Replace('\\', Path.DirectorySeparatorChar);
		}

		internal static SqliteConnection Open(string path)
		{
			SqliteConnection connection = new SqliteConnection("Data Source=" + path);
			connection.Open();
			return connection;
		}

		// Dates are kept as sortable text, so that they compare with the translated #date# literals.
		internal static string DateText(DateTime date) => date.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);

		internal static object StoredValue(object value)
		{
			if (value is DateTime) return DateText((DateTime)value);
			if (value is bool) return (bool)value ? 1 : 0;
			if (value is float) return (double)(float)value;
			return value;
		}

		// Jet's types as the code casts them, by the declared type of a column (see ADOX.Column); null when
		// the column has none (a computed column).
		internal static Type ColumnType(string declaredType)
		{
			switch (Regex.Replace(declaredType ?? "", @"\(.*", "").Trim().ToUpperInvariant())
			{
				case "": return null;
				case "INTEGER": return typeof(int);
				case "REAL": return typeof(float);
				case "DATETIME": return typeof(DateTime);
				case "BIT": return typeof(bool);
				default: return typeof(string);
			}
		}

		// Text compares without case as in Jet; a Yes/No column holds No where it is given no value.
		internal static string ColumnDefinition(string name, string declaredType)
		{
			Type type = ColumnType(declaredType);
			return "[" + name + "] " + declaredType + (type == typeof(string) ? " COLLATE NOCASE" : type == typeof(bool) ? " NOT NULL ON CONFLICT REPLACE DEFAULT 0" : "");
		}

		// SQLite reads [names], True/False, "is null", UNION, INNER JOIN and a trailing ';' as Jet does, and LIKE
		// through JetLike. What is left: #date# literals become the stored date text, and a name after a dot
		// is bracketed (Jet takes Transactions.Transaction, where Transaction is a word of SQLite's).
		internal static string Translate(string sql)
		{
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				int end = c == '\'' || c == '[' || c == '#' ? sql.IndexOf(c == '[' ? ']' : c, i + 1) : -1;
				DateTime date;
				if (c == '#' && end > 0 && DateTime.TryParse(sql.Substring(i + 1, end - i - 1), CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
				{
					result.Append('\'').Append(DateText(date)).Append('\'');
					i = end;
				}
				else if (c == '#' || end < 0 && c != '.')
					result.Append(c);
				else if (c != '.')
				{
					result.Append(sql, i, end - i + 1);
					i = end;
				}
				else
				{
					Match name = Regex.Match(sql.Substring(i + 1), @"^[A-Za-z_]\w*");
					result.Append(name.Success ? ".[" + name.Value + "]" : ".");
					i += name.Length;
				}
			}
			return result.ToString();
		}

		// SQLite has no ALTER COLUMN: the table is made again with the column's new declared type.
		internal static bool AlterColumn(SqliteConnection connection, string sql)
		{
			Match match = Regex.Match(sql, @"^\s*ALTER\s+TABLE\s+(\[[^\]]+\]|\w+)\s+ALTER\s+COLUMN\s+(\[[^\]]+\]|\w+)\s+([^;]+)", RegexOptions.IgnoreCase);
			if (!match.Success) return false;
			string table = match.Groups[1].Value.Trim('[', ']'), column = match.Groups[2].Value.Trim('[', ']');
			List<string> definitions = new List<string>(), indexes = new List<string>();
			using (SqliteCommand command = new SqliteCommand("SELECT name, type FROM pragma_table_info(?)", connection))
			{
				command.Parameters.Add(new SqliteParameter { Value = table });
				using (SqliteDataReader reader = command.ExecuteReader())
					while (reader.Read())
						definitions.Add(ColumnDefinition(reader.GetString(0), string.Equals(reader.GetString(0), column, StringComparison.OrdinalIgnoreCase) ? match.Groups[3].Value.Trim() : reader.GetString(1)));
			}
			using (SqliteCommand command = new SqliteCommand("SELECT sql FROM sqlite_master WHERE type = 'index' AND tbl_name = ? AND sql IS NOT NULL", connection))
			{
				command.Parameters.Add(new SqliteParameter { Value = table });
				using (SqliteDataReader reader = command.ExecuteReader())
					while (reader.Read()) indexes.Add(reader.GetString(0));
			}
			using (SqliteTransaction transaction = connection.BeginTransaction())
			{
				List<string> steps = new List<string> { "CREATE TABLE [Jet Altered] (" + string.Join(", ", definitions) + ")",
					"INSERT INTO [Jet Altered] SELECT * FROM [" + table + "]", "DROP TABLE [" + table + "]", "ALTER TABLE [Jet Altered] RENAME TO [" + table + "]" };
				foreach (string step in steps.Concat(indexes))
					using (SqliteCommand command = new SqliteCommand(step, connection)) command.ExecuteNonQuery();
				transaction.Commit();
			}
			return true;
		}
	}

	// Jet's LIKE, for SQLite's (x LIKE y calls like(y, x)): '%' any text, '_' one character, [abc], [^abc] or
	// [!abc] one of (not one of) a set; without case.
	[SqliteFunction(Name = "like", Arguments = 2, FuncType = FunctionType.Scalar)]
	internal sealed class JetLike : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args[0] is DBNull || args[1] is DBNull) return DBNull.Value;
			string pattern = Convert.ToString(args[0], CultureInfo.InvariantCulture);
			StringBuilder regex = new StringBuilder("^");
			for (int i = 0; i < pattern.Length; i++)
			{
				int end = pattern[i] == '[' ? pattern.IndexOf(']', i + 1) : -1;
				if (pattern[i] == '%') regex.Append(".*");
				else if (pattern[i] == '_') regex.Append('.');
				else if (end < 0) regex.Append(Regex.Escape(pattern[i].ToString()));
				else
				{
					string set = pattern.Substring(i + 1, end - i - 1).Replace("\\", "\\\\");
					regex.Append('[').Append(set.StartsWith("!") ? "^" + set.Substring(1) : set).Append(']');
					i = end;
				}
			}
			string value = Convert.ToString(args[1], CultureInfo.InvariantCulture);
			return Regex.IsMatch(value, regex.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline) ? 1 : 0;
		}
	}
}
