// Stand-in for ADODB (Microsoft ActiveX Data Objects): a connection to a Jet database, on the
// System.Data.OleDb stand-in (OleDb.cs).
using System.Data.OleDb;

namespace ADODB
{
	public class Connection
	{
		private OleDbConnection m_Connection;

		public string ConnectionString { get; set; }

		public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
		{
			if (!string.IsNullOrEmpty(ConnectionString)) this.ConnectionString = ConnectionString;
			m_Connection = new OleDbConnection(this.ConnectionString);
			m_Connection.Open();
		}

		public void Execute(string CommandText, out object RecordsAffected, int Options = -1)
		{
			RecordsAffected = new OleDbCommand(CommandText, m_Connection).ExecuteNonQuery();
		}

		public void Close()
		{
			if (m_Connection != null) m_Connection.Close();
		}
	}
}
