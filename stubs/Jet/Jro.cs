// Stand-in for JRO (Microsoft Jet and Replication Objects): compacting a Jet database, on the
// System.Data.OleDb stand-in (OleDb.cs).
using System.Data.OleDb;

namespace JRO
{
	public class JetEngine
	{
		// Writes a compacted copy of the source database to the destination's Data Source.
		public void CompactDatabase(string SourceConnection, string Destconnection)
		{
			using (OleDbConnection connection = new OleDbConnection(SourceConnection))
			{
				connection.Open();
				OleDbCommand command = new OleDbCommand("VACUUM INTO ?", connection);
				command.Parameters.Add(new OleDbParameter { Value = new OleDbConnection(Destconnection).DataSource });
				command.ExecuteNonQuery();
			}
		}
	}
}
