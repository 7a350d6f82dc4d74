/*
 * Implements IPrtrackerServer over .NET Remoting. The constructor stores a server name, protocol,
 * port number and object URI, then builds a remote proxy from them. Every interface method
 * afterwards forwards its arguments unchanged to that one proxy and returns its result. No method
 * adds checks, retries or conversions, so checking the arguments is left to the remote side, and
 * any exception from the proxy reaches the caller. The proxy is created once and never rebuilt, so
 * using a different server address needs a new instance.
 */
using System;
using Fenrerix;

namespace Fenrerix
{
	//---------------------------------------------------------------------------

	public class NetworkServiceInterface : IPrtrackerServer
	{
		/// <summary>
		/// Proxy shared by every forwarding method. It is assigned only in
		/// ConnectToPrtrackerServer, so it stays fixed for the object's lifetime.
		/// </summary>
		PrtrackerInterface m_PrtrackerInterface;
		string m_Servername;
		/// <summary>
		/// Chooses the URL scheme when the address is built.
		/// </summary>
		string m_RemotingProtocol;
		/// <summary>
		/// Port number that goes between the server name and the object URI in the remoting
		/// address.
		/// </summary>
		int m_ChannelNumber;
		string m_ObjectURI;

		/// <summary>
		/// The four values must be stored in the fields before ConnectToPrtrackerServer runs,
		/// because that method reads them from the fields to build the address.
		/// </summary>
		public NetworkServiceInterface(string servername, string remotingProtocol, int channelNumber, string objectURI)
		{
			m_Servername = servername;
			m_RemotingProtocol = remotingProtocol;
			m_ChannelNumber = channelNumber;
			m_ObjectURI = objectURI;

			// Activator.GetObject only creates a proxy and does not contact the server, so a wrong
			// or unreachable address is usually reported by the first forwarded call, not here.
			ConnectToPrtrackerServer();
		}

		/// <summary>
		/// Turns the stored settings into a remoting URL and assigns m_PrtrackerInterface a proxy
		/// for it.
		/// </summary>
		private void ConnectToPrtrackerServer()
		{
			string remotingProtocol;

			// Only the exact string "HTTP" selects the http scheme. The comparison is
			// case-sensitive, so "http", "Http", null or any other value fall through to tcp.
			if (m_RemotingProtocol == "HTTP")
				remotingProtocol = "http://";
			else
				remotingProtocol = "tcp://";

			string Uri = remotingProtocol + m_Servername + ":" + m_ChannelNumber.ToString() + "/" + m_ObjectURI;

			// The cast requires the returned proxy to be of type PrtrackerInterface. The result is
			// kept for all later calls.
			m_PrtrackerInterface = (PrtrackerInterface)Activator.GetObject(typeof(PrtrackerInterface), Uri);
		}

		//----------------------------------------------------------

		public void AppendToFile( string relativePathname, byte[] chunk )
		{
			// The path and chunk are sent exactly as given. This class neither splits nor inspects
			// the bytes.
			m_PrtrackerInterface.AppendToFile( relativePathname, chunk );
		}

		//----------------------------------------------------------
		
		public void ConvertProblemSet( string projectFolder, string databaseProvider, int start, int count )
		{
			m_PrtrackerInterface.ConvertProblemSet( projectFolder, databaseProvider, start, count );
		}

		//----------------------------------------------------------
		
		public void CopyProblemSet( string problemSetListXml, string sourceProjectFolder, string destProjectFolder, string copyPretext )
		{
			m_PrtrackerInterface.CopyProblemSet( problemSetListXml, sourceProjectFolder, destProjectFolder, copyPretext );
		}

		//----------------------------------------------------------

		public void CreateDB( string projectFolder )
		{
			m_PrtrackerInterface.CreateDB( projectFolder );
		}
		
		//----------------------------------------------------------

		public bool DatabaseFileExists( string relativePathname )
		{
			// Returns the remote answer unchanged, with no local file system check.
			return m_PrtrackerInterface.DatabaseFileExists( relativePathname );
		}

		//----------------------------------------------------------

		public void DeleteDatabase( string password, string projectFolder, string databaseProvider )
		{
			m_PrtrackerInterface.DeleteDatabase( password, projectFolder, databaseProvider );
		}

		//----------------------------------------------------------

		public void DeleteProblemReport( int prNumber, string projectFolder )
		{
			m_PrtrackerInterface.DeleteProblemReport( prNumber, projectFolder );
		}

		//----------------------------------------------------------

		public string GetChecksumsInHex( string projectFolder )
		{
			return m_PrtrackerInterface.GetChecksumsInHex( projectFolder );
		}

		//----------------------------------------------------------

		public string GetChecksumPartsInHex( string projectFolder, int groupNumber )
		{
			return m_PrtrackerInterface.GetChecksumPartsInHex( projectFolder, groupNumber );
		}

		//----------------------------------------------------------

		public byte[] GetFile( string relativePathname )
		{
			// Fetches the whole file in one reply, while GetFileChunk asks for a range given by a
			// start position and a size.
			return m_PrtrackerInterface.GetFile( relativePathname );
		}

		//----------------------------------------------------------
		
		public byte[] GetFileChunk( string relativePathname, int startingPosition, int chunkSize )
		{
			// Start position and chunk size are passed through without range checks. What happens
			// past the end of the file is decided remotely.
			return m_PrtrackerInterface.GetFileChunk( relativePathname, startingPosition, chunkSize );
		}
		
		//----------------------------------------------------------
		
		public DateTime GetFileDateTime( string relativePathname )
		{
			return m_PrtrackerInterface.GetFileDateTime( relativePathname );
		}

		//----------------------------------------------------------

		public int GetFileSize( string relativePathname )
		{
			return m_PrtrackerInterface.GetFileSize( relativePathname );
		}

		//----------------------------------------------------------

		public int GetLastPrNumber( string projectFolder )
		{
			return m_PrtrackerInterface.GetLastPrNumber( projectFolder );
		}

		//----------------------------------------------------------

		public string GetMatchingProblemReportsXml( string sqlWhereClause, string projectFolder )
		{
			// The where-clause text is forwarded as received, and the XML result is returned
			// without parsing.
			return m_PrtrackerInterface.GetMatchingProblemReportsXml( sqlWhereClause, projectFolder );
		}

		//----------------------------------------------------------

		public string GetProblemReportXml( int problemNumber, string projectFolder )
		{
			return m_PrtrackerInterface.GetProblemReportXml( problemNumber, projectFolder );
		}

		//----------------------------------------------------------

		public string GetProblemReportsXml( string problemNumbers, string projectFolder )
		{
			return m_PrtrackerInterface.GetProblemReportsXml( problemNumbers, projectFolder );
		}

		//----------------------------------------------------------

		public string GetServerVersion()
		{
			return m_PrtrackerInterface.GetServerVersion();
		}

		//----------------------------------------------------------

		public void PutFile( string relativePathname, byte[] chunk )
		{
			m_PrtrackerInterface.PutFile( relativePathname, chunk );
		}

		//----------------------------------------------------------

		public int IncrementViolationCount()
		{
			return m_PrtrackerInterface.IncrementViolationCount();
		}
		
		//----------------------------------------------------------

		public void InitNewProviderDatabase( string projectFolder, string databaseProvider )
		{
			m_PrtrackerInterface.InitNewProviderDatabase( projectFolder, databaseProvider );
		}

		//----------------------------------------------------------

		public string LockProblemReport( string projectName, int problemReportNumber,
										 string username, bool overrideLock )
		{
			// Lock, unlock and save calls return the remote side's string reply unchanged. This
			// class does not interpret that reply.
			return m_PrtrackerInterface.LockProblemReport( projectName, problemReportNumber,
														   username, overrideLock );
		}

		//----------------------------------------------------------

		public string LockProjectConfiguration( string projectDir, string username, bool overrideLock )
		{
			return m_PrtrackerInterface.LockProjectConfiguration( projectDir, username, overrideLock );
		}

		//----------------------------------------------------------

		public string LockSystemConfiguration( string username, bool overrideLock ) 
		{
			return m_PrtrackerInterface.LockSystemConfiguration( username, overrideLock );
		}

		//----------------------------------------------------------

		public string LogException( string exInfoXml, string projectFolder )
		{
			return m_PrtrackerInterface.LogException( exInfoXml, projectFolder );
		}

		//----------------------------------------------------------
		
		public void MakeCacheHelper( string projectFolder )
		{
			m_PrtrackerInterface.MakeCacheHelper( projectFolder );
		}

		//----------------------------------------------------------
		
		public void ReplaceFile( string source, string destination )
		{
			m_PrtrackerInterface.ReplaceFile( source, destination );
		}
		
		//----------------------------------------------------------

		public string SaveProblemReport( string problemReportXml, string projectName,
										 string username, int action )
		{
			// The action code is an int passed straight through, and its meaning is defined by the
			// remote implementation.
			return m_PrtrackerInterface.SaveProblemReport( problemReportXml, projectName, username, action );
		}

		//----------------------------------------------------------

		public string UnlockProblemReport( string projectDir, int problemNumber, string username )
		{
			return m_PrtrackerInterface.UnlockProblemReport( projectDir, problemNumber, username );
		}

		//----------------------------------------------------------

		public string UnlockProjectConfiguration( string projectDir, string username )
		{
			return m_PrtrackerInterface.UnlockProjectConfiguration( projectDir, username );
		}

		//----------------------------------------------------------

		public string UnlockSystemConfiguration( string username ) 
		{
			return m_PrtrackerInterface.UnlockSystemConfiguration( username );
		}

		//----------------------------------------------------------

		public void UpdateDatabaseDesign( string projectFolder )
		{
			m_PrtrackerInterface.UpdateDatabaseDesign( projectFolder );
		}
		
		//----------------------------------------------------------
		
		public void UpdateDeletedProjectList()
		{
			m_PrtrackerInterface.UpdateDeletedProjectList();
		}

		//----------------------------------------------------------

		public string VerifyConnection()
		{
			// Goes over the network like every other forwarded method. It fails if the address
			// built in ConnectToPrtrackerServer cannot be reached.
			return m_PrtrackerInterface.VerifyConnection();
		}
	}
}
