using System;
using System.Web;
using System.Web.Services;
using System.IO;
using System.Security.Principal;
using Fenrerix;

///<summary>
///Exception Management Web Service
/// 
/// This Web service is designed to be called from remote PR-Tracker applications
/// using HTTP. It will, in turn, call the Remoting service LogException function.
/// The LogException function will copy the exception information to a common location
/// so that PR-Tracker users can have a core set of writable PR-Tracker directories
/// that may reside on a network file server.
/// 
/// This service is not called any differently from any other web service. Just
/// call LogException to add a new exception and it does the rest.
/// </summary>
[WebService(Namespace = "http://errorreports.example/")]
[WebServiceBindingAttribute(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class ExceptionManagementService : System.Web.Services.WebService 
{    
    private PrtrackerInterface m_PrtrackerInterface;
    private int m_ChannelNumber = 7699;
    private string m_RemotingProtocol = "HTTP";
    private string m_ObjectURI = "PrtrackerServer";
    private string m_Server = "localhost";    // default is the local machine

    public ExceptionManagementService()
    {
        string commonFolder =
            System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
            "\\PR-Tracker";

        // Log to the PR-Tracker common folder.
        ExManager.LogFilePath = string.Format("{0}\\ExceptionManagementService.log", commonFolder);

        ExManager.LogMessage("Starting Exception Management Service");

        try
        {
            // Initialize remoting settings
            GetConnectionSettings();

            // Connect to PR-Tracker Server
            ConnectToPrtrackerServer();
        }
        catch (Exception ex)
        {
            ExManager.LogException(ex);
            throw;
        }
    }

    /// <summary>
    /// Sends an exception information XML message to the PR-Tracker server so it can
    /// be recorded and logged. The XML message should be in the form of the ExceptionInfo
    /// class.
    /// </summary>
    /// <param name="exInfoXml">The XML message to record.</param>
    [WebMethod]
    public string LogException(string exInfoXml, string projectFolder)
    {
        return m_PrtrackerInterface.LogException(exInfoXml, projectFolder);
    }

    /// <summary>
    /// Verifies the remoting connection between the exception management web service and
    /// the remote PR-Tracker server.
    /// </summary>
    /// <returns>An empty string if there are no problems. Otherwise, a description of the
    /// problem is returned.</returns>
    [WebMethod]
    public string VerifyConnection()
    {
        return m_PrtrackerInterface.VerifyConnection();
    }

    private void GetConnectionSettings()
    {
        // Read the remoting settings from the PR-Tracker settings in  common data folder
        try
        {
            string path = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                      "\\PR-Tracker\\Settings.xml";

            TextReader reader = new StreamReader(path);
            string settings = reader.ReadToEnd();
            reader.Close();

            m_ChannelNumber = int.Parse(GetXmlNodeValue("ChannelNumber", settings));
            m_RemotingProtocol = GetXmlNodeValue("RemotingProtocol", settings);
            m_ObjectURI = GetXmlNodeValue("ObjectURI", settings);
            m_Server = GetXmlNodeValue("ServerName", settings);

            // If the new server is blank, then the server is the current machine
            if (m_Server == "")
                m_Server = "localhost";
        }
        catch
        {
            m_ChannelNumber = 7699;
            m_RemotingProtocol = "HTTP";
            m_ObjectURI = "PrtrackerServer";
            m_Server = "localhost";	// default is the local machine

            ExManager.LogMessage("Can't read PR-Tracker remoting settings " +
                "from Settings.xml. Using default values.");
        }
    }

    private string GetXmlNodeValue(string name, string text)
    {
        int nodePos = text.IndexOf("<" + name + ">");

        // If we can't find the node, return an empty string
        if (nodePos < 0)
            return "";

        string value = text.Substring(nodePos + name.Length + 2);
        nodePos = value.IndexOf("<");
        value = value.Substring(0, nodePos);

        return value;
    }

    private void ConnectToPrtrackerServer()
    {
        string protocol;

        if (m_RemotingProtocol == "HTTP")
            protocol = "http://";
        else
            protocol = "tcp://";

        try
        {
            string url = protocol + m_Server + ":" + m_ChannelNumber.ToString() +
                "/" + m_ObjectURI;

            m_PrtrackerInterface =
                (PrtrackerInterface)Activator.GetObject(typeof(PrtrackerInterface), url);
        }
        catch (Exception ex)
        {
            ExManager.LogException(ex);
            throw new WebServiceException("Can't connect to PrtrackerServer", ex);
        }

        ExManager.LogMessage("Connected to PrtrackerServer");
    }
}
