using System;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;
using DataDynamics.ActiveReports;

namespace Fenrerix
{
	/// <summary>
	/// Summary description for CacheManager.
	/// </summary>
	class CacheManager
	{
		/// <summary>
		/// The timer only counts idle time in 10-second steps; m_Timer_Tick adds the same 10 per
		/// tick, so the two values must change together.
		/// </summary>
		static CacheManager()
		{
			m_Timer.Tick +=  new System.EventHandler( m_Timer_Tick );
			m_Timer.Interval = 10000;  // 10 seconds timer unit
		}

		/// <summary>
		/// 102,400 bytes per chunk, used for both upload and download. A 250,000-byte file goes as
		/// 3 chunks: two of 102,400 bytes and a last one of 45,200.
		/// </summary>
		private static int MAX_CHUNK_SIZE = 1024*100;	// 100 KB
		private const int m_MaxTryCount = 5;
		private static String m_CacheFolder;

		private static System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
		private static int m_SecondsOfIdleTime = 0;
		public static List< AttachmentDetails > CachedAttachments;


		/// <summary>
		/// Runs on the UI thread. Idle time grows only while a problem list form is active, and any
		/// other active form resets it. With the default 30-minute interval, the update starts once
		/// the count passes 1,800 s, on the 181st tick.
		/// </summary>
		private static void m_Timer_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// if we are in the list of problems form (and some of the mdb update/sync/cache settings are yet
				// tobe determined) then see if some of these timers are elapsed and act on them 
				if( Program.ActiveForm is ProblemListForm )
				{
					m_SecondsOfIdleTime += 10;
					if( m_SecondsOfIdleTime > 60*Program.CacheSettings.CacheUpdateInterval )
					{
						// The timer is stopped while the update runs and restarted afterwards, so
						// the idle count starts over. If LostConnection escapes, StartTimer is
						// skipped and the timer stays stopped.
						StopTimer();
						DoTimedUpdateOfMdbFiles();
						m_SecondsOfIdleTime = 0;
						StartTimer();
					}
				}
				else
				{
					m_SecondsOfIdleTime = 0;
				}
			}
			catch( LostConnection )
			{
				// The client drops to offline mode and the user is told; the exception does not
				// propagate further.
				Program.OperationMode = OperationMode.Offline;
				Program.SwitchOperationMode();
				UIMessageBox.Show
					(
					Program.Text.MsgPrtrackerLostConnection,
					Program.Text.NotConnected,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
					);
			}
		}

		public static void StartTimer()
		{
			m_Timer.Enabled = true;
			m_Timer.Start();
		}

		public static void StopTimer()
		{
			m_Timer.Stop();
		}

		/// <summary>
		/// The getter creates the default folder on first use. The setter creates the folder first
		/// and keeps the old value if that fails, wrapping the failure in InvalidCacheFolder.
		/// </summary>
		public static String CacheFolder
		{
			get 
			{ 
				if( m_CacheFolder == null )
				{
					m_CacheFolder = Program.CommonAppDataFolder + "\\PRTRACKERDB";
					if( ! Directory.Exists( m_CacheFolder ) )
						Directory.CreateDirectory( m_CacheFolder );
				}
				
				return m_CacheFolder; 
			}

			set 
			{ 
				try 
				{
					if( ! Directory.Exists( value ) )
						Directory.CreateDirectory( value );

					m_CacheFolder = value; 
				}
				catch( System.Exception ex )
				{
					throw new InvalidCacheFolder( ex );
				}
			}
		}

		public static OperationMode OperationMode
		{
			get { return m_OperationMode; }
			set { m_OperationMode = value; }

		}
		private static OperationMode m_OperationMode;

		public static ConnectionMode ConnectionMode
		{
			get { return m_ConnectionMode; }
			set { m_ConnectionMode = value; }

		}
		private static ConnectionMode m_ConnectionMode;

		/// <summary>
		/// If the cache has some mdb files, the client needs to check out
		/// with the server and update the ones that the server holds as a newer
		/// version in a timely manner and proper to the settings
		/// </summary>
		
		private static void DoTimedUpdateOfMdbFiles()
		{
			// For UpdateActiveProject, an active problem list form must exist when this runs.
			if( Program.OperationMode != OperationMode.Online )
				return;

			switch( Program.CacheSettings.CacheUpdateOption)
			{
				case CacheUpdateOption.UpdateActiveProject:
						UpdateProjectFiles( Program.ActiveProblemListForm.ProjectConfiguration );
					break;

				case CacheUpdateOption.UpdateOpenProjects:
						foreach( Form form in Program.FormsList )
						{
							if( form is ProblemListForm )
							{
								UpdateProjectFiles( ((ProblemListForm)form).ProjectConfiguration);
							}
						}
					break;
			}
		}

		/// <summary>
		/// Update the key file, the project configuration and the project mdb file
		/// in the cache folder from the server
		/// </summary>
		
		private static void UpdateProjectFiles( ProjectConfiguration projectConfiguration )
		{
			string projectFolder = projectConfiguration.Folder;
			string mdbRelativePathname = string.Format( @"{0}\{0}.mdb", projectFolder );
			string configXmlRelativePathname = string.Format( @"{0}\ProjectConfiguration.xml", projectFolder );

			UpdateDBFile( "prtracker.key" );
			UpdateDBFile( configXmlRelativePathname );
			UpdateMdbFile( mdbRelativePathname, projectConfiguration );
		}

		const int ProblemBundleSize = 10;
		/// <summary>
		/// Does nothing unless the client is both networked and online. The whole mdb is rebuilt
		/// from the server when its fields revision is older or the file is missing; otherwise only
		/// problems whose checksums differ are refreshed.
		/// </summary>
		public static void UpdateMdbFile( string relativeMdbPathname, ProjectConfiguration projectConfiguration )
		{
			if( !Program.IsClient() )
				return;

			if(	Program.OperationMode != OperationMode.Online )
				return;

			try
			{
				Program.ShowStopUpdateButtons();
				Program.StatusBarMessage( Program.Text.CheckingForUpdates );
				//check for the fields' update
				string projectFolder = projectConfiguration.Folder;
				int cleintFieldsRevision = FieldsRevisionManager.GetCleintRevision( projectFolder );
				
				if(
					( cleintFieldsRevision < projectConfiguration.ProblemReportConfiguration.FieldsRevision )
					||
					( !File.Exists( m_CacheFolder + "\\" + relativeMdbPathname ) )
				)
				{
					UpdateMdbFileWithCacheHelper( projectConfiguration.Folder );
					FieldsRevisionManager.SetClientRevision
						( projectFolder, projectConfiguration.ProblemReportConfiguration.FieldsRevision );
					Program.SaveSettings();
				}

				//proceed to update problems
				List<int> problems = new List<int>();
				string serverChecksums	= Program.Server.GetChecksumsInHex( projectFolder );
				ProjectDb projectDb = new ProjectDb( m_CacheFolder + "\\" + relativeMdbPathname );
				string cacheChecksums = projectDb.GetChecksumsInHex();

				Debug.Print( "UpdateMdbFile: serverChecksums={0} cacheChecksums={1}", serverChecksums, cacheChecksums );

				// The server string has 8 hex characters per bundle. Only bundles whose 8
				// characters differ are compared problem by problem, so matching bundles cost no
				// further server calls.
				for( int i = 0; i < serverChecksums.Length/8; i++ )
				{
					// update the custom chunks one at a time
					int vStartingCharacter = i*8;
					string vServerChunkChecksum = serverChecksums.Substring( vStartingCharacter, 8 );
					// A bundle missing from the cache compares as "", which never equals a server
					// checksum, so it is always examined.
					string vCacheChunkChecksum = "";
					if( vStartingCharacter < cacheChecksums.Length )
						 vCacheChunkChecksum = cacheChecksums.Substring( vStartingCharacter, 8 );

					if( vCacheChunkChecksum != vServerChunkChecksum )
					{
						string cacheChecksumBundle = projectDb.GetChecksumPartsInHex( i + 1 );
						string serverChecksumBundle = Program.Server.GetChecksumPartsInHex( projectFolder, i + 1 );
						Debug.Print(
										"UpdateMdbFile: serverChecksumParts={0} cacheChecksumParts={1}",
										serverChecksumBundle,
										cacheChecksumBundle
									);
						//**********************************************************************
						// add some zeros to equalize the length of out-of-count checksums
						if( serverChecksumBundle.Length < cacheChecksumBundle.Length )
							serverChecksumBundle = serverChecksumBundle.PadRight( cacheChecksumBundle.Length, '0' );

						if( serverChecksumBundle.Length > cacheChecksumBundle.Length )
							cacheChecksumBundle = cacheChecksumBundle.PadRight( serverChecksumBundle.Length, '0' );
						
						//**********************************************************************
						//Go through a bundle of 100 checksums, 
						//the bundle number is i+1
						//Find those problem reports that need to be updated, delete those that need to be deleted,
						//and put the rest in the problems list
						for( int j = 0; j < serverChecksumBundle.Length/4; j++ )
						{
							// find the problem number
							int problemNumber = 100*i + j + 1;							
							if( serverChecksumBundle.Substring( j*4, 4 ) != cacheChecksumBundle.Substring( j*4, 4 ) )
							{
								//THE PROBLEM NEEDS TO BE UPDATED OR DELETED
								//if the checksum part in the server is zero, then this problem is deleted
								//and hence we should delete this from the local project DB
								if( serverChecksumBundle.Substring( j*4, 4 ) == "0000" )
								{
									projectDb.DeleteProblemReport( problemNumber );
								}
								else	// the problem report needs to be uploaded from the server
								{
									problems.Add( problemNumber );
									// Changed problems are fetched 10 at a time. Whatever is left
									// after the loop is fetched by the final call below, which
									// returns at once for an empty list.
									if( problems.Count == ProblemBundleSize )
									{
										UpdateProblemSet( projectFolder, problems );
										problems.Clear();
									}
								}
							}
						}
					}
				}

				// update any probelm set that might be remaining
				UpdateProblemSet( projectFolder, problems );
			}			
			finally
			{
				Program.StatusBarMessage( "" );
				Program.HideStopUpdateButtons();
			}
		}

		/// <summary>
		/// update a problem set with its value from the server
		/// </summary>
		private static void UpdateProblemSet( string projectFolder, List<int> problemList )
		{
			// When Program.SuspendMdbUpdate is set, the collected numbers are dropped without
			// being fetched.
			if( problemList.Count == 0 )
				return;

			if( Program.SuspendMdbUpdate )
				return;

			Program.StatusBarMessage( MakeProblemUpdateMessage( problemList ));

			string relativePathname = string.Format( @"{0}\{1}\{1}.mdb", m_CacheFolder, projectFolder );
			ProjectDb cacheProjectDb = new ProjectDb( relativePathname );

			List<ProblemReport> problemReports = GetProblemReports( projectFolder, problemList );
			foreach( ProblemReport pr in problemReports )
			{
				cacheProjectDb.AddProblemReport( pr );
			}
		}

		/// <summary>
		/// The order matters: the server builds CacheHelper.mdb, it is downloaded into the cache,
		/// copied over the project mdb with overwrite, and the downloaded copy is then deleted.
		/// </summary>
		private static void UpdateMdbFileWithCacheHelper( string projectFolder )
		{
			//first start by geting a 'CacheHelper.mdb' from the server and
			//copy it in the cache folder under the name of projectFolder.mdb taking the ownership from the
			//last one

			//ask the server to compile a cacheHelper.mdb for the given project folder name
			Program.Server.MakeCacheHelper( projectFolder );	

			//the cacheHelper.mdb file will be put in the projectFolder for the given project folder
			string projectCacheHelperFilename = string.Format( @"{0}\CacheHelper.mdb", projectFolder );
			DownloadFileWithRetries( projectCacheHelperFilename );		// this goes to the cacheFolder

			string cacheHelperSourcePath = string.Format( @"{0}\{1}", m_CacheFolder, projectCacheHelperFilename );
			string cacheHelperDestPath   = string.Format( @"{0}\{1}\{1}.mdb", m_CacheFolder, projectFolder );
			File.Copy( cacheHelperSourcePath, cacheHelperDestPath, true );

			// delete the remained cache helper mdb file from the cache folder
			File.Delete( cacheHelperSourcePath );
		}

		public static void DeleteProblemReport( int prNumber, string projectFolder )
		{
			if( !Program.IsClient() )
				return;

			if( Program.OperationMode != OperationMode.Online )
				return;

			string relativePathname = string.Format( @"{0}\{1}\{1}.mdb", CacheFolder, projectFolder );
			ProjectDb cacheProjectDb = new ProjectDb( relativePathname );
			cacheProjectDb.DeleteProblemReport( prNumber );
		}
		

		public static void UpdateDBFile( string relativePathname )
		{
			if( !Program.IsClient() )
				return;

			if( Program.OperationMode != OperationMode.Online )
				return;

			DownloadFileWithRetries( relativePathname );
		}
		
		
		//relativePathname must contain the path as well as the filename, a good example is
		//		AnyProjectFolder\Problems\10000-13000.mdb
		//Replace the corresponding file in client with one that comes from the server
		public static void ReplaceDBFile( string relativePathname )
		{
			if( !Program.IsClient() )
				return;

			if( Program.OperationMode != OperationMode.Online )
				return;

			string cfullPathname = CacheFolder + "\\" + relativePathname;

			try
			{
				File.Copy( cfullPathname, cfullPathname + ".new", true );

				UploadFile( relativePathname + ".new" );
				Program.Server.ReplaceFile( relativePathname + ".new", relativePathname );

				// The local write time is set to the server's time stamp, so DownloadFile sees
				// this file as up to date and does not download it again.
				FileInfo cfi = new FileInfo( cfullPathname );
				cfi.LastWriteTime = Program.Server.GetFileDateTime( relativePathname );
			}
			finally
			{
				// The ".new" copy is removed on success and on failure.
				File.Delete( cfullPathname + ".new" );
			}
		}


		public static void UpdateAttachment( string relativePathname )
		{
			UpdateDBFile( relativePathname );
			RegisterAttachment( relativePathname );
		}
	
		////////////////////////////
		//Transaction support part

		public static void UploadFile( string relativePathname )
		{
			int tryCount = 1;
			bool done = false;
			while( !done && tryCount <= m_MaxTryCount )
			{
				done = TryUploadFile( relativePathname, tryCount );
				tryCount++;
			}
		}
		
		
		public static bool TryUploadFile( string relativePathname, int tryCount )
		{
			bool res = false;
			Stream fileStream = null;
			byte[] chunkBuffer;
			string informativeFilename = relativePathname;
			string message;
			string filename = CacheFolder + "\\" + relativePathname;
			FileInfo fi	= new FileInfo( filename );

			try
			{
				int totalFileSize = (int)fi.Length;
				// An empty file counts as a failed try and is retried like any other failure.
				if( totalFileSize == 0 )
				{
					throw new PrtrackerException( Program.Text.ZeroLengthFileWarning );
				}

				fileStream = File.OpenRead( filename );

				int chunkCount = totalFileSize/MAX_CHUNK_SIZE;
				if( totalFileSize%MAX_CHUNK_SIZE != 0 )
					chunkCount++;

				int sentChunkByteCount = 0;
				// The ".new" suffix is stripped only for the status bar text; the server still
				// receives the ".new" name.
				if( relativePathname.EndsWith( ".new" ) )
					informativeFilename = relativePathname.Substring(0, relativePathname.Length-4);

				message = string.Format( Program.Text.MsgUploadingFile, informativeFilename );
				Program.StatusBarMessage( message );
				for( int i = 1; i <= chunkCount - 1; i++ )
				{
					chunkBuffer = new byte[MAX_CHUNK_SIZE];
					fileStream.Read( chunkBuffer, 0, MAX_CHUNK_SIZE );

					// The first chunk creates the file on the server and later chunks append. When
					// there is only one chunk, the code below sends it with PutFile.
					if( i == 1 )
						Program.Server.PutFile( relativePathname, chunkBuffer ); 
					else
						Program.Server.AppendToFile( relativePathname, chunkBuffer ); 

					sentChunkByteCount += MAX_CHUNK_SIZE;
					message = string.Format( Program.Text.MsgUploadingFileProgress, informativeFilename, sentChunkByteCount/1024, totalFileSize/1024 );
					Program.StatusBarMessage( message );
				}

				int lastChunkSize = totalFileSize%MAX_CHUNK_SIZE;
				// When the size is an exact multiple, the last chunk is a full one. For example,
				// 204,800 bytes gives 2 chunks of 102,400.
				if( lastChunkSize == 0 ) lastChunkSize = MAX_CHUNK_SIZE;
				chunkBuffer = new byte[lastChunkSize];
				fileStream.Read( chunkBuffer,0, lastChunkSize );

				if( chunkCount == 1 )
					Program.Server.PutFile( relativePathname, chunkBuffer ); 
				else
					Program.Server.AppendToFile( relativePathname, chunkBuffer ); 

				// The server's size must match the local size, otherwise the try fails.
				int serverReceivedNumBytes = Program.Server.GetFileSize( relativePathname );
				if( totalFileSize != serverReceivedNumBytes )
				{
					throw new PrtrackerException( "Size of received file doesn't match the size of the sent file");
				}

				Program.StatusBarMessage( "" );
				res = true;
			}
			catch( System.Exception e )
			{
				Program.StatusBarMessage( string.Format( Program.Text.MsgUploadFailed, relativePathname ));
				string m = string.Format( "PR-Tracker could not upload file {0}.", relativePathname );
				CantUploadFileException prtex = new CantUploadFileException( m, e );
				
				ExManager.LogException( prtex );
				if( tryCount >= m_MaxTryCount )
					throw prtex;
			}
			finally
			{
				if( fileStream != null )
					fileStream.Close();
			}
			
			return res;
		}

		/// <summary>
		/// The loop ends only by success or by an exception. TryDownloadFile throws on the fifth
		/// ordinary failure, or at once on a connection failure.
		/// </summary>
		private static void DownloadFileWithRetries( string relativePathname )
		{
			int tryCount = 1;
			while( !TryDownloadFile( relativePathname, tryCount++ ) )
			{
				// do nothing, Retrying..
			}
		}

		private static bool TryDownloadFile( string relativePathname, int tryCount )
		{
			bool res = false;
			try
			{
				DownloadFile( relativePathname );
				res = true;
			}
			catch( System.Net.WebException wex )
				// if sever is not accessible
			{
				throw new LostConnection( wex );
			}
			catch( System.Web.Services.Protocols.SoapException sex )
				// if the web service is not accessible
			{
				throw new LostConnection( sex );
			}
			catch( System.Runtime.Remoting.RemotingException rex )
				// if the server is not accessible over the TCP remoting channel
			{
				throw new LostConnection( rex );
			}
			catch( System.Exception ex )
				// other exceptions
			{
				Program.StatusBarMessage( string.Format( Program.Text.MsgCantDownloadFile, relativePathname ) );
				string m = string.Format( "PR-Tracker could not download file \"{0}\"", relativePathname );
				CantDownloadFileException prtex = new CantDownloadFileException( m, ex );
				
				ExManager.LogException( prtex );
                if (tryCount >= m_MaxTryCount)
                {
                    throw prtex;
                }
			}
			return res;
		}

		/// <summary>
		/// A file whose local write time equals the server's time stamp is skipped. That works only
		/// because the stamp is copied onto the file after each download.
		/// </summary>
		private static void DownloadFile( string relativePathname )
		{
			ExManager.AddEventTag( "DownloadFile {0}", relativePathname );
			FileInfo fi = null;
			Stream fileStream = null;
			byte[] chunkBuffer = null;

			//build localPathname from the server-side relativePathname
			string filename = GetCachePathname( relativePathname );
			DateTime serverFileDateStamp = Program.Server.GetFileDateTime( relativePathname );

			try
			{
				if( File.Exists( filename ) )
				{
					fi	= new FileInfo( filename );
					if( serverFileDateStamp == fi.LastWriteTime )
					{
						return;		// File is up to date
					}
				}
				else
				{
					//we have to build the directory that contains this file if it does not already exists
					string dirsPath = Directory.GetParent( filename ).ToString();
					if( !Directory.Exists( dirsPath ) )
					{
						Directory.CreateDirectory( dirsPath );
					}
				}

				string message = string.Format( Program.Text.MsgDownloading, relativePathname );
				Program.StatusBarMessage( message );

				int totalFileSize = Program.Server.GetFileSize( relativePathname );

				// Figure out how many chunks are there in this file assuming size of each chunk to be MaxChunkSize.
				int chunkCount = totalFileSize/MAX_CHUNK_SIZE;

				// get the residual number of bytes at the end
				if( totalFileSize % MAX_CHUNK_SIZE != 0 )
					chunkCount++;

				// create a file
				fileStream	= File.Open
					( 
						filename, 
						FileMode.Create
					);

				int receivedChunkByteCount = 0;
				for( int i = 1; i <= chunkCount - 1; i++ )
				{
					// Read the contents of a file into the byte array.
					chunkBuffer = Program.Server.GetFileChunk
						(
							relativePathname, 
							receivedChunkByteCount,
							MAX_CHUNK_SIZE
						);

					// Write chunk over Network to the file stream
					fileStream.Write( chunkBuffer, 0, chunkBuffer.Length );
					receivedChunkByteCount += MAX_CHUNK_SIZE;
					message = string.Format( Program.Text.MsgDownloadingProgress, relativePathname, receivedChunkByteCount/1024, totalFileSize/1024 );
					Program.StatusBarMessage( message );
				}

				// download the residual bytes at the end
				int lastChunkSize = totalFileSize%MAX_CHUNK_SIZE;
				if( lastChunkSize == 0 ) lastChunkSize = MAX_CHUNK_SIZE;
				chunkBuffer = Program.Server.GetFileChunk(relativePathname,receivedChunkByteCount,lastChunkSize);

				fileStream.Write( chunkBuffer, 0, chunkBuffer.Length );
				// The stream is closed before the time stamp is set, so a later flush cannot
				// overwrite it. The second Close in finally does nothing.
				fileStream.Close();

				fi = new FileInfo( filename );
				fi.LastWriteTime = serverFileDateStamp;
				Program.StatusBarMessage( "" );
			}
			finally
			{
				if( fileStream != null )
					fileStream.Close();
			}
		}

		// resolves relativePathname below the cache folder and rejects paths that lead outside it
		private static string GetCachePathname( string relativePathname )
		{
			// The trailing separator keeps a sibling such as "...\PRTRACKERDB2" from passing the
			// prefix check for "...\PRTRACKERDB".
			string baseFolder = Path.GetFullPath( CacheFolder ).TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ) + Path.DirectorySeparatorChar;
			string fullPathname = Path.GetFullPath( baseFolder + relativePathname );
			if( !fullPathname.StartsWith( baseFolder, StringComparison.OrdinalIgnoreCase ) )
				throw new PrtrackerException( string.Format( "PR-Tracker could not use file \"{0}\" because it lies outside the cache folder", relativePathname ) );
			return fullPathname;
		}

		/// <summary>
		/// string  making tools
		/// </summary>		

		private static string MakeProblemUpdateMessage( List<int> problemList )
		{
			string problemString = MakeProblemListString( problemList );
			
			if( problemList.Count == 1 )
				problemString = string.Format( Program.Text.UpdatingProblemReport, problemString );
			else
				problemString = string.Format( Program.Text.UpdatingProblemReports, problemString );

			return problemString;
		}

		// makes something like 3-19, 20, 309-409
		internal static string MakeProblemListString( List<int> problemList )
		{
			int firstInInterval = problemList[0];
			int lastPrevious = problemList[0];
			string problemString = "";
			for( int i = 1; i < problemList.Count; i++ )
			{
				int current  = problemList[i];
				if( current != lastPrevious + 1 )
				{
					if( firstInInterval == lastPrevious )
						problemString += string.Format( "{0}, ", firstInInterval );
					else
						problemString += string.Format( "{0}-{1}, ", firstInInterval, lastPrevious );
					firstInInterval = current;

				}
				lastPrevious = current;
			}

			if( firstInInterval == lastPrevious )
				problemString += string.Format( "{0}", firstInInterval );
			else
				problemString += string.Format( "{0}-{1}", firstInInterval, lastPrevious );

			return problemString;
		}
		
		// this function returns a list of problem reports given
		// a list of problem numbers
		private static List<ProblemReport> GetProblemReports( string projectFolder, List<int> problemList )
		{
			List<ProblemReport> problemReports = null;
			string problemString = "";
			// Every number is followed by ';', including the last one. For example, [7,9] gives
			// "7;9;".
			foreach( int problemNumber in problemList )
				problemString = problemString + problemNumber.ToString() + ";";

			string xmlText = Program.Server.GetProblemReportsXml( problemString, projectFolder );
			
			{
				problemReports = Helper<List<ProblemReport>>.DeserializeXmlString( xmlText );
			}

			Program.StatusBarMessage( "" );

			return problemReports;
		}

		/// <summary>
		/// CachedAttachments must be assigned before this is called. An existing entry is removed
		/// and added again at the end, so the list runs from least recently registered to most
		/// recently registered.
		/// </summary>
		public static void RegisterAttachment( string relativePathname )
		{
			for( int i = 0; i < CachedAttachments.Count; i++)
			{
				if( CachedAttachments[i].RelativePathname == relativePathname )
				{
					CachedAttachments.RemoveAt(i);
					break;
				}
			}

			AttachmentDetails D = new AttachmentDetails();
			D.RelativePathname = relativePathname;

			string filename = string.Format( @"{0}\{1}", CacheFolder, relativePathname );
			FileInfo fi = new FileInfo( filename );
			// Size is rounded down to whole KB, so a file under 1,024 bytes counts as 0.
			D.SizeKBytes = (int)fi.Length/1024;

			CachedAttachments.Add( D );
			ManageCacheSize();
		}

		public static void ManageCacheSize()
		{
			// The setting is in MB and the sizes are in KB, so the default 100 allows 102,400 KB.
			// The oldest entries are removed first.
			while( CacheSize() > Program.CacheSettings.AttachmentCacheSize*1024 )
			{
				string filename = string.Format( @"{0}\{1}", CacheFolder, CachedAttachments[0].RelativePathname );
				try
				{
					ExManager.AddEventTag( "Remove Attachment {0}", CachedAttachments[0].RelativePathname );
					File.Delete( filename );
				}
				catch
				{
					//ignore any errors here
				}
				// The entry is removed even if deleting the file failed, so each pass shrinks the
				// list and the loop ends.
				CachedAttachments.RemoveAt( 0 );
			}
			Program.SaveCacheSettings();
		}

		private static int CacheSize()
		{
			int size = 0;
			foreach( AttachmentDetails D in CachedAttachments )
			{
				size += D.SizeKBytes;
			}
			return size;
		}

	}
}
