/*
 * Exposes a PR-Tracker server, reached over .NET Remoting, as an ASMX web service. The constructor
 * points the log file at a folder under common application data, reads the channel, protocol,
 * object URI and server name from Settings.xml (falling back to built-in defaults), and builds a
 * remoting proxy from them. Settings must be read before connecting, because the proxy address is
 * assembled from those fields. Every web method then forwards its arguments unchanged to that
 * proxy and returns whatever it returns. ASP.NET creates an ASMX service object for each request,
 * so this setup and its log message repeat on every call.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Diagnostics;

using Fenrerix;

/// <summary>
/// Code to provide web service access to a running Fenrerix.PrtrackerServer class.
/// </summary>
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[WebService(Namespace = "http://issues.example/")]
public class PrtrackerWebService : System.Web.Services.WebService, IPrtrackerServer
{

	/// <summary>
	/// Constructs the class and begins the process of connecting it to a running PR-Tracker Server.
	/// </summary>
	public PrtrackerWebService()
	{
		// The log file and Settings.xml both live in this same PR-Tracker folder under common
		// application data.
		string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker";
		ExManager.LogFilePath = string.Format("{0}\\Prtracker.Web.Server.log", path);
		ExManager.LogMessage("Starting PR-Tracker Web Service");

		try
		{
			// Fills the four connection fields that ConnectToPrtrackerServer reads, so it has to
			// run first.
			GetConnectionSettings();
			ConnectToPrtrackerServer();
		}
		catch(Exception ex)
		{
			// The exception is logged and rethrown, so a failed setup makes construction fail and
			// no request reaches the proxy.
			ExManager.LogException(ex);
			throw;
		}
	}

	void GetConnectionSettings()
	{
		//read server connection info from setup xml file
		try
		{
            // The whole file is read into one string and searched as text by GetXmlNodeValue, not
            // parsed as XML.
            string settingsPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PR-Tracker\Settings.xml";
            System.IO.TextReader tr = new System.IO.StreamReader(settingsPath);
            string xml = tr.ReadToEnd();
            tr.Close();

            //get the specifics
            m_ChannelNumber = int.Parse(GetXmlNodeValue("ChannelNumber", xml));
            m_RemotingProtocol = GetXmlNodeValue("RemotingProtocol", xml);
            m_ObjectURI = GetXmlNodeValue("ObjectURI", xml);
		    m_Server = GetXmlNodeValue("ServerName", xml);
            // A missing ServerName node also comes back as an empty string, so it gets localhost
            // too.
            if(m_Server == "") m_Server = "localhost";
		}
		catch
		{
			//read default values, maybe file doesn't exist
			m_ChannelNumber = 7699;
			// Any failure in the try block lands here, including a missing file or a ChannelNumber
			// that int.Parse rejects (an empty value from a missing node counts). All four fields
			// are then reset, even ones already read successfully.
			m_RemotingProtocol = "HTTP";
			m_ObjectURI = "PrtrackerServer";
			m_Server = "localhost";
			ExManager.LogMessage("Can't read PR-Tracker remoting settings from Settings.xml. Using default values.");
		}
	}

	/// <summary>
	/// Finds the first literal "&lt;name&gt;" tag and returns the text between it and the next
	/// "&lt;". For example, with name "ServerName" and text
	/// "&lt;ServerName&gt;host1&lt;/ServerName&gt;", it skips 10 + 2 = 12 characters, which leaves
	/// "host1&lt;/ServerName&gt;". The next "&lt;" is at 5, so the result is "host1". A tag with
	/// attributes or spaces is not matched. If no "&lt;" follows the tag, Substring gets -1 and
	/// throws, which GetConnectionSettings catches.
	/// </summary>
	string GetXmlNodeValue(string name, string text)
	{
		//this function assumes there is no heirarchy in the
		//names of the nodes that it's given.
		
		//find the position of the start of the wanted node
		int position = text.IndexOf("<" + name + ">");
        // Missing node: callers get an empty string rather than an exception.
        if (position < 0) return "";
		
		//dump everything before the node value
		string nodeVal = text.Substring(position + name.Length + 2);
		
		//find where the value ends
		position = nodeVal.IndexOf("<");
		
		//get rid of everything after the value
		nodeVal = nodeVal.Substring(0,position);	//error - invalid Xml
		
		return nodeVal;
	}

	void ConnectToPrtrackerServer()
	{
		//connect our class variable to the remote PrtrackerServer instance
		string protocol;
		
		// The comparison is exact and case-sensitive, so only "HTTP" selects http. Any other
		// value, including "http" or an empty string, selects tcp.
		if(m_RemotingProtocol == "HTTP")
			protocol = @"http://";
		else
			protocol = @"tcp://";

		try
		{
			string location = protocol + m_Server + ":" + m_ChannelNumber.ToString() + @"/" + m_ObjectURI;
			
			// Activator.GetObject only builds a proxy for the URL and does not contact the server.
			// An unreachable server therefore shows up as an exception on the first forwarded
			// call, not here.
			m_PrtrackerInterface = (PrtrackerInterface)Activator.GetObject(
					typeof(PrtrackerInterface),location
					);
		}
		catch(Exception ex)
		{
			ExManager.LogException(ex);
			// The wrapped exception is logged again and rethrown by the constructor's catch.
			throw new WebServiceException("Can't connect to PrtrackerServer",ex);
		}
		
		// Logged once the proxy exists, which does not show that the server answered.
		ExManager.LogMessage("Connected to PrtrackerServer");
	}

	/// <summary>
	/// Registers the "PR-Tracker Web Service" source under the Application log the first time it is
	/// missing, then writes through m_eventLog with that source and the given entry type.
	/// </summary>
	void LogEventMessage( string message, EventLogEntryType eleType )
	{
		//log a message to the application's event log
		{
			// Check that an event log source exists.
			// Create an event source and specify its name and the event log
			// to store the application's event
			if( !EventLog.SourceExists( "PR-Tracker Web Service" ) )
			{
				EventLog.CreateEventSource( "PR-Tracker Web Service", "Application" );
			}

			// set the source
			m_eventLog.Source = "PR-Tracker Web Service";

			// write an event
			m_eventLog.WriteEntry( message, eleType );
   			
		}

	}

	/// <summary>
	/// Like every web method below, this passes its arguments straight to the remoting proxy.
	/// Remote exceptions reach the web client without being logged here.
	/// </summary>
	[WebMethod]
	public void AppendToFile(string relativePathname, byte[] chunk)
	{
		m_PrtrackerInterface.AppendToFile(relativePathname,chunk);
	}

	[WebMethod]
	public void ConvertProblemSet(string projectFolder, string databaseProvider, int start, int count)
	{
		m_PrtrackerInterface.ConvertProblemSet(projectFolder, databaseProvider, start, count);
	}

	[WebMethod]
	public void CopyProblemSet(string problemSetListXml, string sourceProjectFolder, string destProjectFolder, string copyPretext)
	{
		m_PrtrackerInterface.CopyProblemSet(problemSetListXml, sourceProjectFolder, destProjectFolder, copyPretext);
	}

	[WebMethod]
	public void CreateDB(string projectFolder)
	{
		m_PrtrackerInterface.CreateDB(projectFolder);
	}

	[WebMethod]
	public bool DatabaseFileExists(string relativePathname)
	{
		return m_PrtrackerInterface.DatabaseFileExists(relativePathname);
	}

	[WebMethod]
	public void DeleteDatabase(string password, string projectFolder, string databaseProvider)
	{
		m_PrtrackerInterface.DeleteDatabase(password,projectFolder,databaseProvider);
	}

	[WebMethod]
	public void DeleteProblemReport(int prNumber, string projectFolder)
	{
		m_PrtrackerInterface.DeleteProblemReport(prNumber,projectFolder);
	}
	
	[WebMethod]
	public string GetChecksumsInHex(string projectFolder)
	{
		return m_PrtrackerInterface.GetChecksumsInHex(projectFolder);
	}

	[WebMethod]
	public string GetChecksumPartsInHex(string projectFolder, int groupNumber)
	{
		return m_PrtrackerInterface.GetChecksumPartsInHex(projectFolder, groupNumber);
	}

	[WebMethod]
	public byte[] GetFile(string relativePathname)
	{
		return m_PrtrackerInterface.GetFile(relativePathname);
	}

	/// <summary>
	/// The start position and length are passed through unchecked, so any range handling is left to
	/// the remote server.
	/// </summary>
	[WebMethod]
	public byte[] GetFileChunk(string relativePathname, int startingPosition, int length)
	{
		return m_PrtrackerInterface.GetFileChunk(relativePathname,startingPosition,length);
	}

	[WebMethod]
	public DateTime GetFileDateTime(string relativePathname)
	{
		return m_PrtrackerInterface.GetFileDateTime(relativePathname);
	}

	[WebMethod]
	public int GetFileSize(string relativePathname)
	{
		return m_PrtrackerInterface.GetFileSize(relativePathname);
	}

	[WebMethod]
	public int GetLastPrNumber(string projectFolder)
	{
		return m_PrtrackerInterface.GetLastPrNumber(projectFolder);
	}

	[WebMethod]
	public string GetMatchingProblemReportsXml(string sqlWhereClause, string projectFolder)
	{
		return m_PrtrackerInterface.GetMatchingProblemReportsXml(sqlWhereClause,projectFolder);
	}

	[WebMethod]
	public string GetProblemReportXml(int problemNumber, string projectFolder)
	{
		return m_PrtrackerInterface.GetProblemReportXml(problemNumber,projectFolder);
	}

	[WebMethod]
	public string GetProblemReportsXml(string problemNumbers, string projectFolder)
	{
		return m_PrtrackerInterface.GetProblemReportsXml(problemNumbers,projectFolder);
	}
	
	/// <summary>
	/// Returns the remote server's string reply as is. UnlockProblemReport releases the same
	/// problem report by project directory, number and user name.
	/// </summary>
	[WebMethod]
	public string LockProblemReport(string projectDir, int problemNumber, string username, bool overrideLock)
	{
		return m_PrtrackerInterface.LockProblemReport(projectDir, problemNumber, username, overrideLock);
	}

	[WebMethod]
	public string GetServerVersion()
	{
		return m_PrtrackerInterface.GetServerVersion();
	}

	[WebMethod]
	public int IncrementViolationCount()
	{
		return m_PrtrackerInterface.IncrementViolationCount();
	}

	[WebMethod]
	public void InitNewProviderDatabase(string projectFolder, string databaseProvider)
	{
		m_PrtrackerInterface.InitNewProviderDatabase(projectFolder,databaseProvider);
	}

	[WebMethod]
	public string LockProjectConfiguration(string projectDir, string username, bool overrideLock)
	{
		return m_PrtrackerInterface.LockProjectConfiguration(projectDir, username, overrideLock);
	}

	[WebMethod]
	public void MakeCacheHelper(string projectFolder)
	{
		m_PrtrackerInterface.MakeCacheHelper(projectFolder);
	}

	[WebMethod]
	public string LockSystemConfiguration(string username, bool overrideLock)
	{
		return m_PrtrackerInterface.LockSystemConfiguration(username, overrideLock);
	}

	[WebMethod]
	public string LogException(string exInfoXml, string projectFolder)
	{
		return m_PrtrackerInterface.LogException(exInfoXml, projectFolder);
	}

	/// <summary>
	/// Both PutFile and AppendToFile hand the remote server a path relative to its side and a byte
	/// array. Chunk size is not limited here.
	/// </summary>
	[WebMethod]
	public void PutFile(string relativePathname, byte[] chunk)
	{
		m_PrtrackerInterface.PutFile(relativePathname,chunk);
	}

	[WebMethod]
	public void ReplaceFile(string source, string destination)
	{
		m_PrtrackerInterface.ReplaceFile(source,destination);
	}

	/// <summary>
	/// The action code is forwarded as a bare int with no checking in this class.
	/// </summary>
	[WebMethod]
	public string SaveProblemReport(string problemReportXml, string projectName, string username, int action)
	{
		return m_PrtrackerInterface.SaveProblemReport( problemReportXml, projectName, username, action);
	}

	[WebMethod]
	public string UnlockProblemReport(string projectDir, int problemNumber, string username)
	{
		return m_PrtrackerInterface.UnlockProblemReport(projectDir, problemNumber, username);
	}

	[WebMethod]
	public string UnlockProjectConfiguration(string projectDir, string username)
	{
		return m_PrtrackerInterface.UnlockProjectConfiguration(projectDir, username);
	}

	[WebMethod]
	public string UnlockSystemConfiguration(string username)
	{
		return m_PrtrackerInterface.UnlockSystemConfiguration(username);
	}

	[WebMethod]
	public void UpdateDatabaseDesign(string projectFolder)
	{
		m_PrtrackerInterface.UpdateDatabaseDesign(projectFolder);
	}

	[WebMethod]
	public void UpdateDeletedProjectList()
	{
		m_PrtrackerInterface.UpdateDeletedProjectList();
	}

	/// <summary>
	/// Like every call, this goes through the proxy, so it is where a bad address or a stopped
	/// server shows up as an exception.
	/// </summary>
	[WebMethod]
	public string VerifyConnection()
	{
		return m_PrtrackerInterface.VerifyConnection();
	}

	/// <summary>
	/// Set once by ConnectToPrtrackerServer during construction and used by every web method.
	/// </summary>
	private PrtrackerInterface m_PrtrackerInterface;
	/// <summary>
	/// These four fields are written only by GetConnectionSettings and read only by
	/// ConnectToPrtrackerServer when it builds the remoting URL.
	/// </summary>
	private int m_ChannelNumber;
	private string m_RemotingProtocol;
	private string m_ObjectURI;
	private string m_Server;
	/// <summary>
	/// Created per service instance; LogEventMessage assigns its Source before each write.
	/// </summary>
	private EventLog m_eventLog = new EventLog();
}
