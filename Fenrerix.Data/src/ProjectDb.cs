using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Data;
using System.Diagnostics;
using ADOX;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


// Within these tables:
//                      Sizes not defined  mean that they  can hold more than 255 characters.
// 

namespace Fenrerix
{
	public class ProjectDb
	{
		// project database schema constants
		public const int UsernameLength = 25;
		public const int TitleLength = 100;
		public const int StatusLength = 12;
		public const int GroupSize = 100;
		public const int SectionedNumberLength = 50;

		private string m_DbPathname;  // complete path of database file

		// SQL code strings
		private string m_ConnectionString;

		// SQL resource objects
		private System.Data.OleDb.OleDbConnection m_DbConnection;
		private System.Data.OleDb.OleDbCommand m_SqlCommand;
		private ADOX.Catalog m_Catalog;
		private ADOX.Table m_ProblemReportsTable;

		// Construction
		public System.Exception LastException = null;
		public ProjectDb(string dbPathname)
		{
			m_DbPathname = dbPathname;            
			m_ConnectionString = MakeConnectionString();
			m_DbConnection = new OleDbConnection(m_ConnectionString);

			m_SqlCommand = new OleDbCommand(); 	// Assign SQL commands to the database connection
			m_SqlCommand.Connection = m_DbConnection;
		}

		private bool IsAccessDatabase()
		{
			return m_DbPathname.ToLower().EndsWith("mdb");
		}

		private string Folder
		{
			get
			{
				string[] folders = m_DbPathname.Split(new char[] { '\\', '.' });
				return folders[folders.Length-2];
			}
		}

		private string MakeConnectionString()
		{
			if (m_DbPathname.ToLower().EndsWith("mdb"))
			{
				return string.Format("provider={0}; data source={1};",
					"Microsoft.Jet.OLEDB.4.0", m_DbPathname);
			}
			else
			{
				string connectionStr = string.Format("provider={0}; data source=localhost; initial catalog=Prtracker_{1}; integrated security=SSPI;",
					"SQLOLEDB", Folder);
				return connectionStr;
			}
		}

		public void Compact()
		{
			Type tCompactDB;  
			object bobj;  
			object result;  

			object[] oParams = new object[2];

			// create the JRO object
			tCompactDB = typeof(JRO.JetEngine);

			if (tCompactDB == null)
			{
				// locate the msjro.dll to register since it is not done by default on some versions of windows
				string msjroPath = Path.Combine(Environment.GetEnvironmentVariable("ProgramFiles"), @"Common Files\System\ado\msjro.dll");

				if (File.Exists(msjroPath))
				{
					Process p = Process.Start("regsvr32.exe", "/s \"" + msjroPath + "\"");
					p.WaitForExit();
					tCompactDB = Type.GetTypeFromProgID("JRO.JetEngine");
				}
			}

			if (tCompactDB == null)
			{
				throw new InvalidOperationException("JRO.JetEngine can not be created... please check if it is installed");
			}

			string dbPathname = MakeConnectionString();
			bobj = Activator.CreateInstance(tCompactDB);

			string backupDbPathname = this.DetermineUniqueMdbBackupFilename();
			if (backupDbPathname != "")  // Only compact when a backup copy can be made
			{
				string tmpDbPathname = this.m_DbPathname + ".tmp";

				File.Copy(this.m_DbPathname, backupDbPathname);

				oParams[0] = dbPathname;  // source db
				oParams[1] = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + tmpDbPathname + ";Jet OLEDB:Engine Type=5"; // dest db

				result = bobj.GetType().InvokeMember("CompactDatabase", System.Reflection.BindingFlags.InvokeMethod, null, bobj, oParams);
				File.Delete(this.m_DbPathname);
				File.Move(tmpDbPathname, this.m_DbPathname);
			}

			if (Marshal.IsComObject(bobj)) Marshal.ReleaseComObject(bobj);  // clean up
			bobj = null;
		}

		private string DetermineUniqueMdbBackupFilename()
		{
			// Store the backup file with a new bakcup file number.
			// Backup files are numbered from 1-998. If all 998 currently exist, no backup copy will be made.

			string filename = this.m_DbPathname.Substring(0, this.m_DbPathname.ToLower().LastIndexOf(Folder.ToLower() + ".mdb"));

			for (int i=1; i<999; i++)
			{
				string nextFilename = filename + "BACKUP" + string.Format("{0:000}", i) + ".MDB";
				if (!File.Exists(nextFilename)) return nextFilename;
			}

			return "";
		}
      
		// Performs requested sql query and destroys database connection.
		public DataTable DoQuery(string sqlQuery)
		{
			OleDbConnection sqlConnection = null;
			DataSet resultsSet = new DataSet();
			
			try
			{
				sqlConnection = new OleDbConnection(m_ConnectionString);

				// Do not open the connection for dataadapter.fill command as they will open and close the connection automatically.
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sqlQuery, sqlConnection);
				dataAdapter.Fill(resultsSet, "results");
			}
			finally
			{
				if (sqlConnection!=null) sqlConnection.Close();
			}
			return resultsSet.Tables["results"];
		}

		public void DoSqlCommand(string sqlCommand)
		{
			OleDbConnection dbConnection = null;
			
			try
			{
				dbConnection = new OleDbConnection(m_ConnectionString);

				dbConnection.Open();
				OleDbCommand sqlCommandObj = new OleDbCommand(sqlCommand, dbConnection);		
				sqlCommandObj.ExecuteNonQuery();
			}
			finally
			{
				if (dbConnection!=null) dbConnection.Close();
			}
		}

		public object DoSqlExecuteScalar(string sqlCommand)
		{
			OleDbConnection dbConnection = null;
			object result = null;

			try
			{
				dbConnection = new OleDbConnection(m_ConnectionString);
				dbConnection.Open();
				OleDbCommand sqlCommandObj = new OleDbCommand(sqlCommand, dbConnection);
				result = sqlCommandObj.ExecuteScalar();
			}
			finally
			{
				if (dbConnection!=null) dbConnection.Close();
			}
			return result;
		}
		
		
		#region Actions performed on the database

		// This function determines the last pr number used. This is important so pr number
		// entries can be sequential when multiple users enter prs simultaneously and also for
		// importing the next pr number.
		//
		// This implementation has a major bug which allows more than one PR to have the
		// same number.  Its okay for our current use as long as PRs aren't *modified* by
		// multiple users since the locking mechanism will detect a concurrency violation
		// because one of the checksums will not match the stored modification date.

		public int LastPrNumber()
		{
			string sqlQuery = "SELECT MAX(Number) AS LastPrNumber FROM [Problem Reports]";
			DataTable resultTable = DoQuery(sqlQuery);
			if (resultTable.Rows[0][0]==System.DBNull.Value) return 0;
			return (int)resultTable.Rows[0][0];
		}

		// Performs SQL query based on problem report number.
		public ProblemReport GetPrData(int prNumber, ProjectConfiguration projectConfiguration)
		{
			ExManager.AddEventTag("GetPrData");

			// read the data from the POST table for the specified PR
			string condition = " WHERE Number = " + prNumber.ToString() + ";";
			string selectCmdStr = "SELECT * FROM [Problem Reports]" + condition;
			OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(selectCmdStr, m_DbConnection);
			DataSet myDataSet = new DataSet();
			myDataAdapter.Fill(myDataSet, "Problem Reports");

			// generate the resulting problem report data
			ProblemReport prData = new ProblemReport();
			if (myDataSet.Tables["Problem Reports"].Rows.Count == 0)
			{
				throw new ProblemReportDoesntExist();
			}
			DataRow dataRow = myDataSet.Tables["Problem Reports"].Rows[0];
			prData.Number         = prNumber;
			prData.Details        = (string)dataRow["Details"];
			prData.Title          = (string)dataRow["Title"];
			prData.StatusID       = (int)dataRow["StatusID"];
			prData.Priority       = (int)dataRow["Priority"];
			prData.Originator     = (string)dataRow["Originator"];
			prData.Investigator   = (string)dataRow["Investigator"];
			prData.Resolver       = (string)dataRow["Resolver"];
			prData.Verifier       = (string)dataRow["Verifier"];
			prData.AssignedTo     = (string)dataRow["Assigned To"];
			prData.OrigDate       = (DateTime)dataRow["OrigDate"];
			prData.ModDate        = (DateTime)dataRow["ModDate"];
			prData.EstInvHours    = (float)dataRow["EstInvHours"];
			prData.EstResHours    = (float)dataRow["EstResHours"];
			prData.EstVerHours    = (float)dataRow["EstVerHours"];
			prData.ActInvHours    = (float)dataRow["ActInvHours"];
			prData.ActResHours    = (float)dataRow["ActResHours"];
			prData.ActVerHours    = (float)dataRow["ActVerHours"];

			// read optional problem report fields
			ProblemReportConfiguration prConfiguration = projectConfiguration.ProblemReportConfiguration;
			foreach (Field field in prConfiguration.Fields)
			{
				try
				{
					FieldSetting fieldSetting = new FieldSetting(field.Name, dataRow[field.Name], field.Type);
					prData.Fields.Add(fieldSetting);
				}
				catch (Exception ex)
				{
					ExManager.LogException(ex);  // Log exception instead of posting to user since this method currently handles cache and db
					LastException = ex;
				}
			}
            
			// read transaction fields
			condition = " WHERE PrNumber = " + prNumber.ToString() + ";";
			selectCmdStr = "SELECT * FROM [Transactions]" + condition;
			myDataAdapter = new OleDbDataAdapter(selectCmdStr, m_DbConnection);
			myDataAdapter.Fill(myDataSet, "Transactions");
			foreach (DataRow r in (myDataSet.Tables["Transactions"].Rows))
			{
				dataRow = r;
				Transaction transaction = new Transaction();
				transaction.DateTime = (DateTime)dataRow["DateTime"];
				transaction.PrNumber = (int)dataRow["PrNumber"];
				transaction.Action = (int)dataRow["Transaction"];
				transaction.Modifier = (string)dataRow["Modifier"];
				transaction.EndingStatus = (int)dataRow["StatusID"];
				prData.Transactions.Add(transaction);
			}

			// read attachments fields
			condition= " WHERE PrNumber = " + prNumber.ToString() + ";";
			selectCmdStr = "SELECT * FROM [Attachments]" + condition;
			myDataAdapter = new OleDbDataAdapter(selectCmdStr, m_DbConnection);
			myDataAdapter.Fill(myDataSet, "Attachments");
			foreach (DataRow r in (myDataSet.Tables["Attachments"].Rows))
			{
				dataRow = r;
				try
				{
					Attachment attachment = new Attachment();
					attachment.Filename = (string)dataRow["Filename"];
					attachment.FieldName = (string)dataRow["FieldName"];
					attachment.Start = (int)dataRow["StartPosition"];
					prData.Attachments.Add(attachment);
				}
				catch
				{
					// might happen if the DB is migrating and needs to be upgraded
				}
			}

			// read hyperlinks fields
			selectCmdStr = "SELECT * FROM [Hyperlinks]" + condition;
			myDataAdapter = new OleDbDataAdapter(selectCmdStr, m_DbConnection);
			myDataAdapter.Fill(myDataSet, "Hyperlinks");
			foreach (DataRow r in (myDataSet.Tables["Hyperlinks"].Rows))
			{
				dataRow = r;
				try
				{
					Hyperlink hyperlink = new Hyperlink();
					hyperlink.FieldName = (string)dataRow["FieldName"];
					hyperlink.LinkText = (string)dataRow["LinkText"];
					hyperlink.Start = (int)dataRow["StartPosition"];
					hyperlink.Url = (string)dataRow["Url"];
					prData.Hyperlinks.Add(hyperlink);
				}
				catch
				{
					// might happen if the DB is migrating and needs to be upgraded
				}
			}
			return prData;
		}

		public void CreateDb(ProjectConfiguration projectConfiguration)
		{
			m_ConnectionString = MakeConnectionString();

			// Create the Directory into which the database will reside
			string directory = Directory.GetParent(m_DbPathname).ToString();
			Directory.CreateDirectory(directory);

			if (IsAccessDatabase()) CreateAccessDB(projectConfiguration);
			else CreateSqlServerDb(m_DbPathname, projectConfiguration);

			this.MakeCacheHelper();
		}

		private void CreateAccessDB(ProjectConfiguration projectConfiguration)
		{
			m_Catalog = new Catalog();
			m_Catalog.Create(MakeConnectionString() + ";Jet OLEDB:Engine Type=5");

			CreateProblemReportTable(m_Catalog, projectConfiguration);
			CreateTransactionTable(m_Catalog, projectConfiguration);
			CreateAttachmentsTable(m_Catalog, projectConfiguration);
			CreateHyperlinksTable(m_Catalog, projectConfiguration);
			CreateChecksumsTable(m_Catalog);
			CreateStatusLookupTable(m_Catalog);
		}

		private void CreateSqlServerDb(string dbPathname, ProjectConfiguration projectConfiguration)
		{
			// Strip off the extension and replace it with ldf for the log file.
			string logPathname = dbPathname.Substring(0, dbPathname.Length - 4) + ".ldf";

			string createQuery = string.Format("CREATE DATABASE [Prtracker_{0}] " + 
				"ON " + 
				"(NAME = '{0}_data', FILENAME = '{1}', SIZE = 10) " + 
				"LOG ON " +  
				"(NAME = '{0}_log', FILENAME = '{2}', SIZE = 10)", Folder, dbPathname, logPathname);

			SqlConnection connection = new SqlConnection("data source=localhost; integrated security=SSPI;");
			connection.Open();
			SqlCommand cmd = new SqlCommand(createQuery, connection);
			cmd.ExecuteNonQuery();
			connection.Close();

			m_Catalog = new Catalog();
			m_Catalog.ActiveConnection = m_ConnectionString;

			CreateProblemReportTable(m_Catalog, projectConfiguration);
			CreateTransactionTable(m_Catalog, projectConfiguration);
			CreateAttachmentsTable(m_Catalog, projectConfiguration);
			CreateHyperlinksTable(m_Catalog, projectConfiguration);
			CreateChecksumsTable(m_Catalog);
			CreateStatusLookupTable(m_Catalog);
		}

		// create a problem reports table

		private void CreateProblemReportTable(Catalog catalog, ProjectConfiguration projectConfiguration)
		{
			// Required fields - only field names and sizes can be configured in project configuration
			this.m_ProblemReportsTable = new Table();
			m_ProblemReportsTable.Name = "Problem Reports";
			catalog.Tables.Append(m_ProblemReportsTable);

			this.m_ProblemReportsTable.Columns.Append("Number", DataTypeEnum.adInteger, 0);
			AddColumnToProblemReportsTable("Title", DataTypeEnum.adVarWChar, TitleLength);
			AddColumnToProblemReportsTable("StatusId", DataTypeEnum.adInteger, 0);
			AddColumnToProblemReportsTable("Priority", DataTypeEnum.adInteger, 0);
			AddColumnToProblemReportsTable("Originator", DataTypeEnum.adVarWChar, UsernameLength);
			AddColumnToProblemReportsTable("Investigator", DataTypeEnum.adVarWChar, UsernameLength);
			AddColumnToProblemReportsTable("Resolver", DataTypeEnum.adVarWChar, UsernameLength);
			AddColumnToProblemReportsTable("Verifier", DataTypeEnum.adVarWChar, UsernameLength);
			AddColumnToProblemReportsTable("Assigned To", DataTypeEnum.adVarWChar, UsernameLength);
			AddColumnToProblemReportsTable("EstInvHours", DataTypeEnum.adSingle, 0);
			AddColumnToProblemReportsTable("EstResHours", DataTypeEnum.adSingle, 0);
			AddColumnToProblemReportsTable("EstVerHours", DataTypeEnum.adSingle, 0);
			AddColumnToProblemReportsTable("ActInvHours", DataTypeEnum.adSingle, 0);
			AddColumnToProblemReportsTable("ActResHours", DataTypeEnum.adSingle, 0);
			AddColumnToProblemReportsTable("ActVerHours", DataTypeEnum.adSingle, 0);
			AddColumnToProblemReportsTable("Details", DataTypeEnum.adLongVarWChar, 0);
			if (IsAccessDatabase())
			{
				AddColumnToProblemReportsTable("ModDate", DataTypeEnum.adDate, 0);
				AddColumnToProblemReportsTable("OrigDate", DataTypeEnum.adDate, 0);
			}
			else
			{
				AddColumnToProblemReportsTable("ModDate", DataTypeEnum.adDBTimeStamp, 0);
				AddColumnToProblemReportsTable("OrigDate", DataTypeEnum.adDBTimeStamp, 0);
			}
						

			// indexed field
			Index number = new Index();
			number.Name = "IdxNumber";
			number.Columns.Append("Number", DataTypeEnum.adInteger, 0);
			number.PrimaryKey = true;
			number.Unique = true;
			m_ProblemReportsTable.Indexes.Append(number, null);         

			// User defined fields
			foreach (Field field in  projectConfiguration.ProblemReportConfiguration.Fields)
			{
				AddUserDefinedFieldToProblemReportsTable(field, m_ProblemReportsTable);
			}
			
			// Allow zero length values in all string fields since they will be optional (Access only)
			foreach (Column col in m_ProblemReportsTable.Columns)
			{
				if (col.Type == DataTypeEnum.adVarWChar || col.Type == DataTypeEnum.adWChar)
				{
					if (IsAccessDatabase()) col.Properties["Jet OLEDB:Allow Zero Length"].Value = true;
				}
			}
		}

		private void AddColumnToProblemReportsTable(string fieldName, DataTypeEnum dataType, int size)
		{
			Column column = new Column();
			column.Name = fieldName;
			column.Type = dataType;
			column.ParentCatalog = this.m_Catalog;
			if (dataType != DataTypeEnum.adBoolean)  // all non-boolean fields are set up to be optional
			{
				column.Properties["Nullable"].Value = true;
			}
			column.DefinedSize = size;
			m_ProblemReportsTable.Columns.Append(column, dataType, size);
		}

		//Adds to problem  report table..  since adding to fields in the Problem report table, must pass in
		private void AddUserDefinedFieldToProblemReportsTable(Field field, Table problemReportsTable)
		{
			switch  (field.Type)
			{
				default :
					Debug.Assert(false);
					break;
				case FieldType.CheckBox :
					AddColumnToProblemReportsTable(field.Name, DataTypeEnum.adBoolean, 0);
					break;
				case FieldType.NumberedChoice :
					AddColumnToProblemReportsTable(field.Name, DataTypeEnum.adInteger, 0);
					break;
				case FieldType.SectionedNumber :
					AddColumnToProblemReportsTable(field.Name, DataTypeEnum.adVarWChar, SectionedNumberLength);
					break;
				case FieldType.Text :
				case FieldType.TextChoice :
				case FieldType.Subchoice :
					AddColumnToProblemReportsTable(field.Name, DataTypeEnum.adVarWChar, field.Length);
					break;
				case FieldType.Number :
					AddColumnToProblemReportsTable(field.Name, DataTypeEnum.adSingle, 0);
					break;
				case FieldType.Date :
					if (IsAccessDatabase())
					{
						AddColumnToProblemReportsTable(field.Name, DataTypeEnum.adDate, 0);
					}
					else
					{
						AddColumnToProblemReportsTable(field.Name, DataTypeEnum.adDBTimeStamp, 0);
					}
					break;
				case FieldType.Memo :
					AddColumnToProblemReportsTable(field.Name, DataTypeEnum.adLongVarWChar, 0);
					break;
			}
		}



		// create a transactions table
		private void CreateTransactionTable(Catalog catalog, ProjectConfiguration projectConfiguration)
		{
			// allowable actions for a PR are:  New, Investigate, Assign, Resolve, Fail, Verify, Postpone, Close.
			// most actions will be embedded in an update or edit.
			// exceptions are new, investigate, and assign.
			// actions are numbered sequentially in this order

			Table transactionsTable = new Table();
			transactionsTable.Name = "Transactions";
			catalog.Tables.Append(transactionsTable);
			if (IsAccessDatabase())
			{
				transactionsTable.Columns.Append("DateTime", DataTypeEnum.adDate, 0);
				transactionsTable.Columns.Append("Transaction", DataTypeEnum.adInteger, 0);
			}
			else
			{
				transactionsTable.Columns.Append("DateTime", DataTypeEnum.adDBTimeStamp, 0);
				transactionsTable.Columns.Append("[Transaction]", DataTypeEnum.adInteger, 0);
			}
			
			transactionsTable.Columns.Append("PrNumber", DataTypeEnum.adInteger, 0);
			transactionsTable.Columns.Append("StatusID", DataTypeEnum.adInteger, 0);
			transactionsTable.Columns.Append("Modifier", DataTypeEnum.adVarWChar, UsernameLength);
		}

		private void CreateHyperlinksTable(Catalog catalog, ProjectConfiguration projectConfiguration)
		{
			// create a hyperlinks table
			Table hyperlinksTable = new Table();
			hyperlinksTable.Name = "Hyperlinks";
			catalog.Tables.Append(hyperlinksTable);
			hyperlinksTable.Columns.Append("PrNumber", DataTypeEnum.adInteger, 0);
			hyperlinksTable.Columns.Append("StartPosition", DataTypeEnum.adInteger, 0);
			hyperlinksTable.Columns.Append("LinkText", DataTypeEnum.adLongVarWChar, 0);
			hyperlinksTable.Columns.Append("Url", DataTypeEnum.adLongVarWChar, 0);
			hyperlinksTable.Columns.Append("FieldName", DataTypeEnum.adVarWChar, 30);
			Index prNumberHyper = new Index();
			prNumberHyper.Name = "IdxPrNumber";
			prNumberHyper.Columns.Append("PrNumber", DataTypeEnum.adInteger, 0);
			prNumberHyper.PrimaryKey = false;
			prNumberHyper.Unique = false;
			hyperlinksTable.Indexes.Append(prNumberHyper, null);
		}

		private void CreateAttachmentsTable(Catalog catalog, ProjectConfiguration projectConfiguration)
		{
			// create an attachments table
			Table attachmentsTable = new Table();
			attachmentsTable.Name = "Attachments";
			catalog.Tables.Append(attachmentsTable);
			attachmentsTable.Columns.Append("PrNumber", DataTypeEnum.adInteger, 0);
			attachmentsTable.Columns.Append("StartPosition", DataTypeEnum.adInteger, 0);
			attachmentsTable.Columns.Append("Filename", DataTypeEnum.adLongVarWChar, 0);
			attachmentsTable.Columns.Append("FieldName", DataTypeEnum.adVarWChar, 30);
			Index prNumber = new Index();
			prNumber.Name = "IdxPrNumber";
			prNumber.Columns.Append("PrNumber", DataTypeEnum.adInteger, 0);
			prNumber.PrimaryKey = false;
			prNumber.Unique = false;
			attachmentsTable.Indexes.Append(prNumber, null);     
		}

		// create a status lookup table
		private void CreateStatusLookupTable(Catalog catalog)
		{
			Table statusLookupTable = new Table();
			statusLookupTable.Name = "StatusLookup";
			statusLookupTable.Columns.Append("StatusID", DataTypeEnum.adInteger, 0);
			statusLookupTable.Columns.Append("Status", DataTypeEnum.adVarWChar, StatusLength);
			statusLookupTable.Columns.Append("StatusAbbreviation", DataTypeEnum.adVarWChar, 1);
			catalog.Tables.Append(statusLookupTable);
			
			DoSqlCommand("INSERT INTO StatusLookup VALUES(1, 'New', 'N')");
			DoSqlCommand("INSERT INTO StatusLookup VALUES(2, 'Assigned', 'A')");
			DoSqlCommand("INSERT INTO StatusLookup VALUES(3, 'Investigated', 'I')");
			DoSqlCommand("INSERT INTO StatusLookup VALUES(4, 'Resolved', 'R')");
			DoSqlCommand("INSERT INTO StatusLookup VALUES(5, 'Failed', 'F')");
			DoSqlCommand("INSERT INTO StatusLookup VALUES(6, 'Verified', 'V')");
			DoSqlCommand("INSERT INTO StatusLookup VALUES(7, 'Postponed', 'P')");
			DoSqlCommand("INSERT INTO StatusLookup VALUES(8, 'Closed', 'C')");
		}

		private void CreateChecksumsTable(ADOX.Catalog catalog)
		{
			// create a checksums table
			Table checksumsTable = new Table();
			checksumsTable.Name = "Checksums";
			checksumsTable.Columns.Append("GroupNumber", DataTypeEnum.adInteger, 0);
			checksumsTable.Columns.Append("Checksum", DataTypeEnum.adInteger, 0);
			catalog.Tables.Append(checksumsTable);
		}

		public void UpdateDatabaseDesign(ProjectConfiguration projectConfiguration, bool isCache)
		{
			m_Catalog = new CatalogClass();

			ADODB.Connection connection = new ADODB.Connection();
			try
			{
				connection.ConnectionString = MakeConnectionString();
				connection.Open( null, null, null, 0);
				m_Catalog.ActiveConnection = connection;

				if (projectConfiguration.DatabaseProvider == "SQLOLEDB" && !isCache)
				{
					object rowsAffected;
					connection.Execute("SET QUOTED_IDENTIFIER ON", out rowsAffected, 0);
				}

				this.m_ProblemReportsTable = this.m_Catalog.Tables["Problem Reports"];

				DeleteColumns(projectConfiguration);  // Remove old design user_defined fields, etc
				AddColumns(projectConfiguration);   // Add new user_defined fields
				this.HandleFieldLengthChanges(projectConfiguration);

				if (!isCache) MakeCacheHelper();
			}
			finally
			{
				connection.Close();
			}
		}

		private void DeleteColumns(ProjectConfiguration projectConfiguration)
		{
			// Delete old standard field columns and old user-defined fields columns
			List<Column> deleteCollection = new List<Column>();

			foreach (Column col in this.m_ProblemReportsTable.Columns)
			{
				bool doNotDelete = false;
				if (IsStandardField(col.Name))
				{
					doNotDelete = true;
				}
				else  // Determine if this is an old user_defined field we need to remove
				{ 
					foreach (Field field in projectConfiguration.ProblemReportConfiguration.Fields)
					{
						if (field.Name == col.Name && this.FieldTypeMatches(field.Type, col)) doNotDelete = true;
					}					
				}
				if (!doNotDelete) deleteCollection.Add(col);
			}

			foreach (Column col in deleteCollection)
			{
				this.m_ProblemReportsTable.Columns.Delete(col.Name);
			}
		}

		// Add user_defined fields
		private void AddColumns(ProjectConfiguration projectConfiguration)
		{
			foreach  (Field field in projectConfiguration.ProblemReportConfiguration.Fields)
			{
				if (!ProblemReportFieldExists(field.Name, this.m_ProblemReportsTable))
					AddUserDefinedFieldToProblemReportsTable(field, this.m_ProblemReportsTable);
			}
		}


		private bool ProblemReportFieldExists(string fieldName, Table problemReportsTable)
		{
			foreach (Column col in problemReportsTable.Columns)
			{
				if (col.Name == fieldName) return true;
			}
			return false;
		}

		private void HandleFieldLengthChanges(ProjectConfiguration projectConfiguration)
		{
			//Resize exisiting columns if the  size has changed in Project Configuration.
			foreach  (Field field in projectConfiguration.ProblemReportConfiguration.Fields) 
			{
				Column column = this.m_ProblemReportsTable.Columns[field.Name];        
				if (column.Type == DataTypeEnum.adVarWChar && field.Type != FieldType.SectionedNumber)
				{
					if (column.DefinedSize != field.Length)
					{
						ChangeFieldLength(field);
					}
				}
			}
		}


		private void ChangeFieldLength(Field field)
		{
			string alterCmd = "ALTER TABLE [Problem Reports] ALTER COLUMN [{0}] NVARCHAR({1})";
			alterCmd = string.Format(alterCmd, field.Name, field.Length);

			OleDbConnection connection= new OleDbConnection(MakeConnectionString());
			connection.Open();
			OleDbCommand sqlCommand = new OleDbCommand(alterCmd, connection);
			sqlCommand.ExecuteNonQuery();
			connection.Close();
		}
		
		// This method determines if the field type matches any "bundled" with the "type" of the column..
		//  for example, an optionList field might return a column with the type Int.
		//  This method can also be used to compare the  field type.. for example,  if the column type is text and size 20
		//  comparing the column type with  the size of the field, if the field has now been changed to a size 30,
		//  this method will return so that the field column will be deleted and recreated.

		// This attempts to eliminate the need for well-designed fields.  
		private bool FieldTypeMatches(FieldType type, Column column)
		{
			switch (type)
			{
				case (FieldType.NumberedChoice):
					if (column.Type == DataTypeEnum.adInteger) return (true); break;

				case (FieldType.Text):
				case (FieldType.TextChoice):
				case (FieldType.Subchoice):
					if (column.Type == DataTypeEnum.adVarWChar) return (true); break;

				case (FieldType.Date):
					if (column.Type == DataTypeEnum.adDate) return (true);
					if (column.Type == DataTypeEnum.adDBTimeStamp) return (true);
					break;

				case (FieldType.Number):
					if (column.Type == DataTypeEnum.adSingle) return (true); break;

				case (FieldType.SectionedNumber):
					if ((column.Type == DataTypeEnum.adVarWChar) && (column.DefinedSize == SectionedNumberLength))
						return (true); break;

				case (FieldType.CheckBox):
					if (column.Type == DataTypeEnum.adBoolean) return (true); break;

				case (FieldType.Memo):
					if (column.Type == DataTypeEnum.adLongVarWChar) return (true); break;
			}

			return false;
		}

		// Check for whether an attribute name is one of the standard fields supplied by Fenrerix
		// This enables delete of all extraneous fields in the problem report table. 
		public static bool IsStandardField(string name)
		{
			if (name == "Number") return true;
			else if (name == "Title") return true;
			else if (name == "OrigDate") return true;
			else if (name == "ModDate") return true;
			else if (name == "Priority") return true;
			else if (name == "StatusId") return true;
			else if (name == "Originator") return true;
			else if (name == "Investigator") return true;
			else if (name == "Resolver") return true;
			else if (name == "Verifier") return true;
			else if (name == "Assigned To") return true;
			else if (name == "EstInvHours") return true;
			else if (name == "EstResHours") return true;
			else if (name == "EstVerHours") return true;
			else if (name == "ActInvHours") return true;
			else if (name == "ActResHours") return true;
			else if (name == "ActVerHours") return true;
			else if (name == "Details") return true;
			else if (name == "Checksum") return true;
			else return false;
		}

		// adds a problem report to the database and cache database with the specified parameters
		public void AddProblemReport(ProblemReport problemReport)
		{
			Transaction transaction = new Transaction();
			OleDbTransaction dbTransaction = null;
			try
			{
				// open the database
				m_DbConnection.Open();
				dbTransaction = m_DbConnection.BeginTransaction();
				this.UpdateProblemReportsTable(problemReport, dbTransaction);
				this.UpdateAttachmentsTable(problemReport, dbTransaction);
				this.UpdateHyperlinksTable(problemReport, dbTransaction);
				this.UpdateTransactionsTable(problemReport, dbTransaction);
				dbTransaction.Commit();
				dbTransaction = null;

				// Update checksum is done outside database update transaction
				UpdateChecksumTable(problemReport.Number);
			}
			catch (Exception ex)
			{
				if (dbTransaction != null) dbTransaction.Rollback();
				throw ex;
			}
			finally
			{
				// close the connection all the way out
				if (m_DbConnection != null) m_DbConnection.Close();
			}
		}

		// Updates the specified field in a problem report with the supplied value.
		public Transaction UpdateProblemReport(ProblemReport problemReport, string username, Action action)
		{
			Transaction transaction = new Transaction();
			OleDbTransaction dbTransaction = null;
			try
			{
				m_DbConnection.Open();
				dbTransaction = m_DbConnection.BeginTransaction();
				this.UpdateProblemReportsTable(problemReport, dbTransaction);
				this.UpdateAttachmentsTable(problemReport, dbTransaction);
				this.UpdateHyperlinksTable(problemReport, dbTransaction);

				transaction.PrNumber = problemReport.Number;
				transaction.DateTime = problemReport.ModDate;  // dates and time should correspond.
				transaction.Action = (int)action;
				transaction.EndingStatus = problemReport.StatusID;
				transaction.Modifier = username;
				problemReport.Transactions.Add(transaction);

				this.UpdateTransactionsTable(problemReport, dbTransaction);
				dbTransaction.Commit();
				dbTransaction = null;

				// The following two tasks are handled outside of database transactions. 
				UpdateChecksumTable(problemReport.Number);
				CheckCacheHelper();  // update the cached database if needed
			}
			catch (Exception ex)
			{
				if (dbTransaction != null) dbTransaction.Rollback();
				throw new PrtrackerException("An error occured while updating problem report", ex);
			}
			finally
			{
				if (m_DbConnection != null) m_DbConnection.Close();
			}
			return transaction;
		}

		private void UpdateProblemReportsTable(ProblemReport problemReport, OleDbTransaction dbTransaction)
		{
			if (problemReport.Number==0) problemReport.Number = this.LastPrNumber() + 1;

			string query = string.Format("SELECT * FROM [Problem Reports] WHERE Number={0}", problemReport.Number);
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter(query, m_DbConnection);
			dataAdapter.SelectCommand.Transaction = dbTransaction;
			OleDbCommandBuilder cmdBuilder = new OleDbCommandBuilder(dataAdapter);  // for updates to be successful
			
			cmdBuilder.QuotePrefix = "[";  // all these are necessary for jet OLEDB use of [] brackets in field names
			cmdBuilder.QuoteSuffix = "]";
			DataTable dataTable = new DataTable();
			dataAdapter.Fill(dataTable);
			DataRow dataRow;
			if (dataTable.Rows.Count==0)
			{
				dataRow = dataTable.NewRow();
				PopulateProblemReportRow(problemReport, dataRow);
				dataTable.Rows.Add(dataRow);
			}
			else
			{
				dataRow = dataTable.Rows[0];
				PopulateProblemReportRow(problemReport, dataRow);
			}
			dataAdapter.Update(dataTable);
		}

		private void UpdateAttachmentsTable(ProblemReport problemReport, OleDbTransaction dbTransaction)
		{
			// Note for the sake of data lock consistency, the adapter delete is executed within the same transaction.
			// This *seems* to work on pr database, even when transaction/rollback is called
			string query = string.Format("SELECT * FROM [Attachments] WHERE PrNumber={0}", problemReport.Number);
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter(query, m_DbConnection);
			dataAdapter.SelectCommand.Transaction = dbTransaction;
			string delCmd = string.Format("DELETE FROM [Attachments] WHERE PrNumber={0}", problemReport.Number);  // execute deletion within connection and transaction
			dataAdapter.DeleteCommand = new OleDbCommand(delCmd, m_DbConnection);
			dataAdapter.DeleteCommand.Transaction = dbTransaction;   // Without this line, db update fails!!!
			dataAdapter.DeleteCommand.ExecuteNonQuery();
			OleDbCommandBuilder cmdBuilder = new OleDbCommandBuilder(dataAdapter);  // for updates to be successful
			DataTable dataTable = new DataTable();

			// Note for the sake of data lock consistency, the adapter.fill is executed after on the pr database.
			// adapter.fill(dataTable) is actually necessary for subsequent updates to succeed when cleaning db of duplicate entries.
			// This has not been attempted on the cache, but data is successfully written.

			dataAdapter.Fill(dataTable);
			

			DataRow dataRow;
			foreach (Attachment attachment in problemReport.Attachments)
			{
				dataRow = dataTable.NewRow();
				dataRow["PrNumber"] = problemReport.Number;
				dataRow["StartPosition"] = attachment.Start;
				dataRow["Filename"] = attachment.Filename;
				dataRow["FieldName"] = attachment.FieldName;
				dataTable.Rows.Add(dataRow);
			}
			dataAdapter.Update(dataTable);
		}

		private void UpdateHyperlinksTable(ProblemReport problemReport, OleDbTransaction dbTransaction)
		{
			// Note for the sake of data lock consistency, the adapter delete is executed within the same transaction.
			// This *seems* to work on pr database, even when transaction/rollback is called
			string query = string.Format("SELECT * FROM [Hyperlinks] WHERE PrNumber={0}", problemReport.Number);
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter(query, m_DbConnection);
			dataAdapter.SelectCommand.Transaction = dbTransaction;
			string delCmd = string.Format("DELETE FROM [Hyperlinks] WHERE PrNumber={0}", problemReport.Number);  // execute deletion within connection and transaction
			dataAdapter.DeleteCommand = new OleDbCommand(delCmd, m_DbConnection);
			dataAdapter.DeleteCommand.Transaction = dbTransaction;
			dataAdapter.DeleteCommand.ExecuteNonQuery();
			OleDbCommandBuilder cmdBuilder = new OleDbCommandBuilder(dataAdapter);  // for updates to be successful
			DataTable dataTable = new DataTable();

			// Note for the sake of data lock consistency, the adapter.fill is executed after on the pr database.
			// adapter.fill(dataTable) is actually necessary for subsequent updates to succeed when cleaning db of duplicate entries.
			// This has not been attempted on the cache, but data is successfully written.

			dataAdapter.Fill(dataTable);
			

			DataRow dataRow;
			foreach (Hyperlink hyperlink in problemReport.Hyperlinks)
			{
				dataRow = dataTable.NewRow();
				dataRow["PrNumber"] = problemReport.Number;
				dataRow["StartPosition"] = hyperlink.Start;
				dataRow["LinkText"] = hyperlink.LinkText;
				dataRow["URL"] = hyperlink.Url;
				dataRow["FieldName"] = hyperlink.FieldName;
				dataTable.Rows.Add(dataRow);
			}
			dataAdapter.Update(dataTable);
		}
		private void UpdateTransactionsTable(ProblemReport problemReport, OleDbTransaction dbTransaction)
		{
			// Note for the sake of data lock consistency, the adapter delete is executed within the same transaction.
			// This *seems* to work on pr database, even when transaction/rollback is called
			string query = string.Format("SELECT * FROM [Transactions] WHERE PrNumber={0}", problemReport.Number);
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter(query, m_DbConnection);
			dataAdapter.SelectCommand.Transaction = dbTransaction;
			string delCmd = string.Format("DELETE FROM [Transactions] WHERE PrNumber={0}",  // execute deletion within connection and transaction
				problemReport.Number);
			dataAdapter.DeleteCommand = new OleDbCommand(delCmd, m_DbConnection);
			dataAdapter.DeleteCommand.Transaction = dbTransaction;
			dataAdapter.DeleteCommand.ExecuteNonQuery();
			OleDbCommandBuilder cmdBuilder = new OleDbCommandBuilder(dataAdapter);  // for updates to be successful
			cmdBuilder.QuotePrefix = "[";  // all these are necessary for jet OLEDB use of [] brackets in field names
			cmdBuilder.QuoteSuffix = "]";
			DataTable dataTable = new DataTable();

			// Note for the sake of data lock consistency, the adapter.fill is executed after on the pr database.
			// adapter.fill(dataTable) is actually necessary for subsequent updates to succeed when cleaning db of duplicate entries.
			// This has not been attempted on the cache, but data is successfully written.

			dataAdapter.Fill(dataTable);

			DataRow dataRow;
			foreach (Transaction transaction in problemReport.Transactions)
			{
				// I cannot just rely on the databand with the blank "new row" notation
				// (Label21Label21 new) in this app because the cache database in general
				// does not contain all the pr data from the source database.
				dataRow = dataTable.NewRow();
				dataRow["DateTime"] = transaction.DateTime;
				dataRow["PrNumber"] = problemReport.Number;
				dataRow["Transaction"] = transaction.Action;
				dataRow["StatusId"] = transaction.EndingStatus;
				dataRow["Modifier"] = transaction.Modifier;
				dataTable.Rows.Add(dataRow);
			}
			dataAdapter.Update(dataTable);
		}

		// Handles setting new and non-nullable fields connected to the ProjectConfiguration that may not extend to very old problem reports.
		private void PopulateProblemReportRow(ProblemReport problemReport, DataRow row)
		{
			// populate the pr row with the current report data
			row["Number"] = problemReport.Number;
			row["Title"] = problemReport.Title;
			row["Priority"] = problemReport.Priority;
			row["StatusID"] = problemReport.StatusID;
			row["Originator"] = problemReport.Originator;
			row["OrigDate"] = problemReport.OrigDate;
			row["Investigator"] = problemReport.Investigator;
			row["Resolver"] = problemReport.Resolver;
			row["Verifier"] = problemReport.Verifier;
			row["Assigned To"] = problemReport.AssignedTo;
			row["EstInvHours"] = problemReport.EstInvHours;
			row["EstResHours"] = problemReport.EstResHours;
			row["EstVerHours"] = problemReport.EstVerHours;
			row["ActInvHours"] = problemReport.ActInvHours;
			row["ActResHours"] = problemReport.ActResHours;
			row["ActVerHours"] = problemReport.ActVerHours;
			row["Details"] = problemReport.Details;
			row["ModDate"] = problemReport.ModDate;

			// populate the pr row with the optional field settings
			foreach (FieldSetting fieldSetting in problemReport.Fields)
			{
				try
				{
					row[fieldSetting.Name] = fieldSetting.DbValue;
				}
				catch (ArgumentException ex)
				{
					ExManager.LogException(ex);
				}
			}
		}

		// Initializes the 'problemReports' list object to contain the problem reports matching
		// the optional database query clause.
		public List<ProblemReport> GetMatchingProblemReports(string sqlWhereClause, ProjectConfiguration projectConfiguration)
		{
			sqlWhereClause = sqlWhereClause.Trim();
			if (sqlWhereClause.ToLower().StartsWith("where")) sqlWhereClause = sqlWhereClause.Substring(5).Trim();
			
			List<ProblemReport> problemReports = new List<ProblemReport>();
			string commandStr = "SELECT Number FROM [Problem Reports]" + (sqlWhereClause.Length > 0 ? " WHERE " + sqlWhereClause : "");
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter(commandStr, m_DbConnection);
			DataSet dataSet = new DataSet();
			dataAdapter.Fill(dataSet);
			foreach (DataRow row in dataSet.Tables[0].Rows)
			{
				int number = (int)row["Number"];
				ProblemReport report = GetPrData(number, projectConfiguration);
				problemReports.Add(report);
			}
			return problemReports;
		}

		// Checksum is calculated based on each group of 100 problem reports.
		//
		// NOTE - not sensitive to only deleting a record...   used to only update db when a record is added.
		private void UpdateChecksumTable(int prNumber)
		{
			Debug.Print("UpdateChecksums:");

			int group;
			int start, finish;

			// (b-1)/100 = # integer divides...  (?)
			group = (prNumber - 1) / GroupSize + 1;  // cf n=100
			start = ((prNumber-1) / GroupSize) * GroupSize + 1;  // cf = n*(b-1/n) + 1
			finish = ((prNumber-1) / GroupSize + 1) * GroupSize;  // n*(b-1/n + 1)
		
			string commandStr = string.Format("SELECT Number, ModDate FROM [Problem Reports]" 
				+ " WHERE NUMBER >={0} AND NUMBER <={1}", start, finish);
			DataTable dataTable = DoQuery(commandStr);
			int checksum = 0;
			foreach (DataRow row in dataTable.Rows)
			{
				DateTime modDate = (DateTime)row["ModDate"];
				checksum += ChecksumPart(modDate);
			}

			UpdateChecksumsTable(group, checksum);
		}

		// Calculate portion of checksum based on each problem report's modification date.
		// Note that even at millisecond accuracy, this method is sensitive to if only the number value changes...
		private static int ChecksumPart(DateTime modificationDate)
		{
			return modificationDate.Millisecond + 1000*modificationDate.Second + 1;
		}

		private void UpdateChecksumsTable(int groupNumber, int checksum)
		{
			string commandStr = string.Format("SELECT * FROM Checksums WHERE GroupNumber={0}", groupNumber);
			DataTable dataTable = DoQuery(commandStr);
			if (dataTable.Rows.Count == 0)  // insert new row in Group-Checksum table
			{
				commandStr = string.Format("INSERT INTO Checksums (GroupNumber, Checksum) VALUES ({0},{1})", 
					groupNumber, checksum);
				DoSqlCommand(commandStr);
			}
			else  // update row in Group-Checksum table
			{
				commandStr = string.Format("UPDATE Checksums SET Checksum={1} WHERE GroupNumber={0}", groupNumber, checksum);
				DoSqlCommand(commandStr);
			}
		}

		// This method returns the checksum portion in Base16 numbering for the given group.
		// The numbers are separated by nulls for PR numbers that don't exist.
		// This method is compared to the exact same calculation made elsewhere on the remote server.
		public string GetChecksumPartsInHex(int groupNumber)
		{
			string checksumValues = "";
			int start = (groupNumber-1) * GroupSize + 1;
			int end = groupNumber * GroupSize;

			string commandStr = string.Format("SELECT Number, ModDate FROM [Problem Reports] WHERE Number>={0} AND Number<={1} ORDER BY NUMBER",
				start, end);
			DataTable dataTable = DoQuery(commandStr);

			int leftUpToPrNumber = start;
			foreach (DataRow row in dataTable.Rows)
			{
				int number = (int) row["Number"];
				if (number != leftUpToPrNumber)
				{
					checksumValues += "0".PadLeft((number-leftUpToPrNumber)*4, '0');
				}
				int checksum = ChecksumPart((DateTime)row["ModDate"]);
				checksumValues += checksum.ToString("X").PadLeft(4,'0');
				leftUpToPrNumber = number+1;
			}

			return checksumValues;
		}

		// This method returns the full checksum vector in Base16 numbering
		// This method uses the latest checksum data from the checksum table.
		public string GetChecksumsInHex()
		{
			string checksumValues = "";

			DataTable dataTable = DoQuery("SELECT Checksum FROM [Checksums] ORDER BY GroupNumber");

			foreach (DataRow row in dataTable.Rows)
			{
				int int32Value = (int)row[0];
				checksumValues += int32Value.ToString("X").PadLeft(8, '0');
			}
			return checksumValues;
		}

		public void MakeCacheHelper()
		{
            if (IsAccessDatabase())
            {
            
                // Copy the project database to the cache helper directory
                DirectoryInfo projectDirectory = new FileInfo(m_DbPathname).Directory;
                string hlpPathname = string.Format(@"{0}\{1}", projectDirectory.FullName.ToString(), "CacheHelper.mdb");

                DateTime startTime = DateTime.Now;
                do
                {
                    if (TryCopy(m_DbPathname, hlpPathname)) break;
                } while (DateTime.Now.Subtract(startTime) < TimeSpan.FromSeconds(5));
            }
		}

		private void CheckCacheHelper()
		{
			// Locate the cache helper in the project directory
			DirectoryInfo projectDirectory = new FileInfo(m_DbPathname).Directory;
			string hlpPathname = string.Format(@"{0}\{1}", projectDirectory.FullName.ToString(), "CacheHelper.mdb");

			if (!File.Exists(hlpPathname))
			{
				this.MakeCacheHelper();  // Create the cache helper if it doesn't exist
				return;
			}
			DateTime modifyDate = File.GetLastWriteTime(hlpPathname).Date;
			if (modifyDate < DateTime.Today) this.MakeCacheHelper(); // update cache database
		}

		private bool TryCopy(string source, string destination)
		{
			bool succeeded = false;
			try
			{
				File.Copy(source, destination, true);
				succeeded = true;
			}
			catch (Exception ex)
			{
				if(ex.Message.Contains("being used by another process"))
					succeeded = false;
				else
					throw;
			}
			return succeeded;
		}

		// Deletes the specified problem report.
		// Used only by the backup class to purge all records from the cachedbs...
		public void DeleteProblemReport(Int32 problemNumber)
		{
			Transaction transaction = new Transaction();
			OleDbTransaction dbTransaction = null;
			try
			{
				m_DbConnection.Open();
				dbTransaction = m_DbConnection.BeginTransaction();

				OleDbCommand cmd = new OleDbCommand();
				cmd.Connection = m_DbConnection;
				cmd.Transaction = dbTransaction;  // apparently has to be done for sql server.
				
				cmd.CommandText = string.Format("DELETE FROM [Problem Reports] WHERE Number={0}", problemNumber);
				cmd.ExecuteNonQuery();
				
				cmd.CommandText = string.Format("DELETE FROM [Transactions] WHERE PrNumber={0}", problemNumber);
				cmd.ExecuteNonQuery();
				
				cmd.CommandText = string.Format("DELETE FROM [Attachments] WHERE PrNumber={0}", problemNumber);
				cmd.ExecuteNonQuery();
				
				cmd.CommandText = string.Format("DELETE FROM [Hyperlinks] WHERE PrNumber={0}", problemNumber);
				cmd.ExecuteNonQuery();

				dbTransaction.Commit();
				dbTransaction = null;
				UpdateChecksumTable(problemNumber);
			}
			catch (Exception)
			{
				if (dbTransaction != null) dbTransaction.Rollback();
				throw;
			}
			finally
			{
				// close the connection all the way out
				if (m_DbConnection != null) m_DbConnection.Close();
			}
		}

		#endregion

		// This method removes unused tables and adds new postprocessing tables and columns to the database.
		public void AdjustImportedProjectDesign(ProjectConfiguration projectConfiguration)
		{
			m_Catalog = new CatalogClass();

			ADODB.Connection connection = new ADODB.Connection();
			try
			{
				
				connection.ConnectionString = MakeConnectionString();
				connection.Open( null, null, null, 0);
				m_Catalog.ActiveConnection = connection;

				// Remove Users table used in versions prior to 6.0
				m_Catalog.Tables.Delete("Users");

				// Add checksums table new to version 6.2
				this.CreateChecksumsTable(m_Catalog);
				this.PopulateChecksumsTable();

				this.m_ProblemReportsTable = m_Catalog.Tables["Problem Reports"];

				DeleteColumns(projectConfiguration);  // Remove old design user_defined fields, etc
				AddColumns(projectConfiguration);   // Add new user_defined fields
				this.HandleFieldLengthChanges(projectConfiguration);

				// Customize attachments table to new 6.9 standard to handle individual configuration
				Table attachmentsTable = m_Catalog.Tables["Attachments"];
				attachmentsTable.Columns.Append("FieldName", DataTypeEnum.adVarWChar, 30);

				// Version 8
				if (!this.IsTableExisted("Hyperlinks", m_Catalog))
				{
					this.CreateHyperlinksTable(m_Catalog, projectConfiguration);
				}
				else
				{
					Table hyperlinksTable = m_Catalog.Tables["Hyperlinks"];
					hyperlinksTable.Columns.Append("FieldName", DataTypeEnum.adVarWChar, 30);
				}
			}
			finally
			{
				connection.Close();
			}

			// Both Attachments Table and Hyperlinks table now handle Details Field
			DoSqlCommand("UPDATE Attachments SET FieldName='Details'");
			DoSqlCommand("UPDATE Hyperlinks SET FieldName='Details'");

		}

		private bool IsTableExisted(string tableName, Catalog catalog)
		{
			for (int count=0; count<catalog.Tables.Count; count++)
			{
				if (catalog.Tables[count].Name==tableName) return true;
			}
			return false;
		}

		private void PopulateChecksumsTable()
		{
			int lastPrNumber = this.LastPrNumber();
			for (int number = 1; number <= lastPrNumber; number +=GroupSize)
			{
				UpdateChecksumTable(number);
			}
		}

		// This method changes the attachment link locations for the revised attachments.
		public void AdjustImportedAttachmentLinks()
		{
			// Modify the start position in the  attachment table to the location without carriage returns ( called detailsPrime).
			ExManager.AddEventTag("AdjustingImportedAttachmentLinks");
			try
			{

				// read attachments table into datatable      
				List<DataRow> newAttachments = new List<DataRow>();
				DataTable attachments = DoQuery("SELECT * FROM Attachments");

				// Open database connection
				m_DbConnection.Open();

				// adjust attachment locations
				foreach (DataRow row in attachments.Rows)
				{
					int prNumber = (int)row["PrNumber"];
					string prQuery = string.Format(@"SELECT Details FROM [Problem Reports] WHERE [Problem Reports].Number={0}", prNumber);
					DataTable prTable = DoQuery(prQuery);
					string details = (string)prTable.Rows[0]["Details"];

					// create a new row with the updated start position
					DataRow newRow = attachments.NewRow();
					newRow["StartPosition"] = AdjustAttachmentStartPosition((int)row["StartPosition"], details);

					// now copy over data from original row
					newRow["PrNumber"] = row["PrNumber"];
					newRow["Filename"] = row["Filename"];
					newRow["FieldName"] = row["FieldName"];
					newAttachments.Add(newRow);               
				}

				// update the attachments table in the database
				OleDbTransaction dbTransaction = m_DbConnection.BeginTransaction();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter("SELECT * FROM[Attachments]", m_DbConnection);
				dataAdapter.SelectCommand.Transaction = dbTransaction;
				dataAdapter.DeleteCommand = new OleDbCommand("DELETE FROM [Attachments]", m_DbConnection);
				dataAdapter.DeleteCommand.Transaction = dbTransaction;
				dataAdapter.DeleteCommand.ExecuteNonQuery();
				dataAdapter.Update(attachments);

				OleDbCommandBuilder cmdBuilder = new OleDbCommandBuilder(dataAdapter);  // for updates to be successful
				dataAdapter.Fill(attachments);
				foreach (DataRow row in newAttachments)
				{
					attachments.Rows.Add(row);
				}
				dataAdapter.Update(attachments);
				dbTransaction.Commit();
			}
			finally
			{
				// Close database connection
				this.m_DbConnection.Close();
			}
		}

		// This method adjusts the  attachment location indexes to account for the crLf characters, formerly included.
		// This method arguably will adjust attachment links to be within the correct index, where previously the links would be within
		// a similar portion of the  document.

		// Modified to yield interval below and above, by one, rather than simply not linking the attachments on ImportProject.
		private int AdjustAttachmentStartPosition(int startPosition, string details)
		{
			int crCount = CountCarriageReturns(startPosition, details);
			return (startPosition - crCount);
		}

		private int CountCarriageReturns(int startPosition, string details)
		{
			int crCount = 0;
			char[] detailsSection = details.Substring(0, startPosition).ToCharArray();
			for (int i=0; i<startPosition; i++)
			{
				if (detailsSection[i]=='\n') crCount++;
			}
			return crCount;
		}

	}  // of class
}  // of namespace
