/*
 * Implements IPrtrackerServer over a PrtrackerWebService client. A constructor creates the client
 * and points it at the given URL, optionally attaching a user name and password. Each interface
 * method then passes its arguments unchanged to the client method of the same name and returns the
 * result. The client object is the only state and is shared by all calls. Nothing here caches
 * data, checks arguments or catches exceptions. Callers holding an IPrtrackerServer can use this
 * class or NetworkServiceInterface interchangeably.
 */
using System;
using System.Net;
using System.Web;
using System.Web.Services;
using Fenrerix.Web;

namespace Fenrerix
{
	public class WebServiceInterface : IPrtrackerServer
	{
		/// <summary>
		/// Created in each constructor and never replaced, so the URL and credentials chosen there
		/// apply to every later call.
		/// </summary>
		PrtrackerWebService m_PrtrackerWebService;

		/// <summary>
		/// Sets no credentials, so requests go out with whatever default credentials the client
		/// object already has.
		/// </summary>
		public WebServiceInterface(string url)
		{
			m_PrtrackerWebService = new PrtrackerWebService();

			// Every method below sends its request to this address, so it must be assigned before
			// the instance is used.
			m_PrtrackerWebService.Url = url;
		}

		/// <summary>
		/// Does the same as the URL-only constructor and also attaches a NetworkCredential built
		/// from the given user name and password. The client uses it when the server asks for
		/// authentication.
		/// </summary>
		public WebServiceInterface(string url, string userName, string passWord)
		{
			m_PrtrackerWebService = new PrtrackerWebService();

			m_PrtrackerWebService.Url = url;

			m_PrtrackerWebService.Credentials = new System.Net.NetworkCredential(userName, passWord);
		}

		public void AppendToFile( string relativePathname, byte[] chunk )
		{
			// A direct forward: arguments reach the client untouched, and any failure raised by
			// the call propagates to the caller.
			m_PrtrackerWebService.AppendToFile( relativePathname, chunk );
		}

		//----------------------------------------------------------
		
		public void ConvertProblemSet( string projectFolder, string databaseProvider, int start, int count )
		{
			m_PrtrackerWebService.ConvertProblemSet( projectFolder, databaseProvider, start, count );
		}

		//----------------------------------------------------------
		
		public void CopyProblemSet( string problemSetListXml, string sourceProjectFolder, string destProjectFolder, string copyPretext )
		{
			m_PrtrackerWebService.CopyProblemSet( problemSetListXml, sourceProjectFolder, destProjectFolder, copyPretext );
		}

		//----------------------------------------------------------
		
		public void CreateDB( string projectFolder )
		{
			m_PrtrackerWebService.CreateDB( projectFolder );
		}
		
		//----------------------------------------------------------
		
		public bool DatabaseFileExists(  string relativePathname )
		{
			// The boolean comes from the service as is, with no local file check.
			return m_PrtrackerWebService.DatabaseFileExists( relativePathname );
		}

		//----------------------------------------------------------

		public void DeleteDatabase( string password, string projectFolder, string databaseProvider )
		{
			m_PrtrackerWebService.DeleteDatabase( password, projectFolder, databaseProvider );
		}

		//----------------------------------------------------------
		
		public void DeleteProblemReport( int prNumber, string projectFolder )
		{
			m_PrtrackerWebService.DeleteProblemReport( prNumber, projectFolder );
		}

		//----------------------------------------------------------

		public string GetChecksumsInHex( string projectFolder )
		{
			// The hex checksum string is returned exactly as the service produced it.
			return m_PrtrackerWebService.GetChecksumsInHex( projectFolder );
		}

		//----------------------------------------------------------

		public string GetChecksumPartsInHex( string projectFolder, int groupNumber )
		{
			return m_PrtrackerWebService.GetChecksumPartsInHex( projectFolder, groupNumber );
		}

		//----------------------------------------------------------

		public byte[] GetFile( string relativePathname )
		{
			// Retrieves the whole file in one reply, while GetFileChunk asks for a range by start
			// position and length.
			return m_PrtrackerWebService.GetFile( relativePathname );
		}

		//----------------------------------------------------------
		
		public byte[] GetFileChunk( string relativePathname, int startingPosition, int length )
		{
			// The third argument is named length here and chunkSize in NetworkServiceInterface.
			// Both are forwarded in the same position.
			return m_PrtrackerWebService.GetFileChunk( relativePathname, startingPosition, length );
		}
		
		//----------------------------------------------------------
		
		public DateTime GetFileDateTime( string relativePathname )
		{
			return m_PrtrackerWebService.GetFileDateTime( relativePathname );
		}

		//----------------------------------------------------------

		public int GetFileSize( string relativePathname )
		{
			return m_PrtrackerWebService.GetFileSize( relativePathname );
		}

		//----------------------------------------------------------

		public int GetLastPrNumber( string projectFolder )
		{
			return m_PrtrackerWebService.GetLastPrNumber( projectFolder );
		}

		//----------------------------------------------------------

		public string GetMatchingProblemReportsXml( string sqlWhereClause, string projectFolder )
		{
			// The where-clause text and project folder are forwarded unchanged, and the XML reply
			// is returned without parsing.
			return m_PrtrackerWebService.GetMatchingProblemReportsXml( sqlWhereClause, projectFolder );
		}

		//----------------------------------------------------------

		public string GetProblemReportXml( int problemNumber, string projectFolder )
		{
			return m_PrtrackerWebService.GetProblemReportXml( problemNumber, projectFolder );
		}

		//----------------------------------------------------------

		public string GetProblemReportsXml( string problemNumbers, string projectFolder )
		{
			return m_PrtrackerWebService.GetProblemReportsXml( problemNumbers, projectFolder );
		}

		//----------------------------------------------------------

		public string GetServerVersion()
		{
			return m_PrtrackerWebService.GetServerVersion();
		}

		//----------------------------------------------------------

		public int IncrementViolationCount()
		{
			return m_PrtrackerWebService.IncrementViolationCount();
		}
		
		//----------------------------------------------------------
		
		public void InitNewProviderDatabase( string projectFolder, string databaseProvider )
		{
			m_PrtrackerWebService.InitNewProviderDatabase( projectFolder, databaseProvider );
		}

		//----------------------------------------------------------

		public string LockProblemReport( string projectDir, int problemNumber, string username, bool overrideLock )
		{
			// Lock, unlock and save replies are strings returned as received. Interpreting them is
			// left to the caller.
			return m_PrtrackerWebService.LockProblemReport( projectDir, problemNumber, username, overrideLock );
		}

		//----------------------------------------------------------

		public string LockProjectConfiguration( string projectDir, string username, bool overrideLock )
		{
			return m_PrtrackerWebService.LockProjectConfiguration( projectDir, username, overrideLock );
		}

		//----------------------------------------------------------

		public string LogException( string exInfoXml, string projectFolder )
		{
			return m_PrtrackerWebService.LogException( exInfoXml, projectFolder );
		}

		//----------------------------------------------------------
		
		public string LockSystemConfiguration( string username, bool overrideLock ) 
		{
			return m_PrtrackerWebService.LockSystemConfiguration( username, overrideLock );
		}
		
		//----------------------------------------------------------

		public void MakeCacheHelper( string projectFolder )
		{
			m_PrtrackerWebService.MakeCacheHelper( projectFolder );
		}
		
		//----------------------------------------------------------

		public void PutFile( string relativePathname, byte[] chunk )
		{
			// The byte array is sent in a single request, exactly as passed.
			m_PrtrackerWebService.PutFile( relativePathname, chunk );
		}

		//----------------------------------------------------------

		public void ReplaceFile( string source, string destination )
		{
			m_PrtrackerWebService.ReplaceFile( source, destination );
		}
		
		//----------------------------------------------------------
		
		public string SaveProblemReport( string problemReportXml, string projectName,
										 string username, int action )
										 
		{
			// The action code is an int passed through unchanged, so its meaning is set by the
			// service.
			return m_PrtrackerWebService.SaveProblemReport( problemReportXml, projectName,
															username, action );
		}

		//----------------------------------------------------------
		
		public string UnlockProblemReport( string project, int problemNumber, string username )
		{
			return m_PrtrackerWebService.UnlockProblemReport( project, problemNumber,
															  username );
		}

		//----------------------------------------------------------

		public string UnlockProjectConfiguration( string project, string username )
		{
			return m_PrtrackerWebService.UnlockProjectConfiguration( project, username );
		}

		//----------------------------------------------------------
		
		public string UnlockSystemConfiguration( string username ) 
		{
			return m_PrtrackerWebService.UnlockSystemConfiguration( username );
		}
		
		//----------------------------------------------------------

		public void UpdateDatabaseDesign( string projectFolder )
		{
			m_PrtrackerWebService.UpdateDatabaseDesign( projectFolder );
		}
		
		//----------------------------------------------------------
		
		public void UpdateDeletedProjectList()
		{
			m_PrtrackerWebService.UpdateDeletedProjectList();
		}

		//----------------------------------------------------------

		public string VerifyConnection()
		{
			// Sends a request to the configured URL like any other method. A wrong URL or rejected
			// credentials therefore surface here as a failure from the client.
			return m_PrtrackerWebService.VerifyConnection();
		}
	}
}
