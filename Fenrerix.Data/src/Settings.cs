/*
 * Holds application configuration as plain serializable data: a Settings bag with defaults for
 * connection mode, server endpoint, fonts, display flags and credentials, plus small helper types
 * for a domain login, report viewer size, fonts and per-project field revisions. Each Settings
 * property only wraps a private field that starts at its default, so a newly constructed instance
 * already carries usable values. Password is marked XmlIgnore, so XML serialization writes
 * EncryptedPassword but not the plain text. Nothing here converts between the two. Several on/off
 * options are stored as strings such as "yes" rather than bools.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;

namespace Fenrerix
{
    [Serializable]
    public class UserLogin
    {
        public string Domain;
        public string WindowsUsername;
        /// <summary>
        /// The parameterless constructor is what XML serialization uses to build the object before
        /// it fills the fields. Both strings stay null until they are set.
        /// </summary>
        public UserLogin()
        {
        }
        public UserLogin(string domainSlashLogin)
        {
            string[] arr = domainSlashLogin.Split('\\');
            Domain = arr[0];
            WindowsUsername = arr[1];
        }
        public override string ToString()
        {
            return Domain + @"\" + WindowsUsername;
        }
    }

    [Serializable]
    public class Settings
    {
        private string m_PrtrackerVersion = "";
        public string PrtrackerVersion 
        { 
            get {return m_PrtrackerVersion; }
            set { m_PrtrackerVersion = value; }
        }

        private ConnectionMode m_ConnectionMode = ConnectionMode.FileServer;
        public ConnectionMode ConnectionMode 
        { 
            get {return m_ConnectionMode; }
            set { m_ConnectionMode = value; }
        }

        private string m_DatabaseFolder = "";
        public string DatabaseFolder 
        { 
            get {return m_DatabaseFolder; }
            set { m_DatabaseFolder = value; }
        } 

        private string m_ServerName = "";
        public string ServerName 
        { 
            get {return m_ServerName; }
            set { m_ServerName = value; }
        }

        /// <summary>
        /// The initial value applies only until something assigns the property. Deserialized
        /// settings overwrite it with the stored number.
        /// </summary>
        private int m_ChannelNumber = 7699;
        public int ChannelNumber 
        { 
            get {return m_ChannelNumber; }
            set { m_ChannelNumber = value; }
        }

        private string m_RemotingProtocol = "HTTP";
        public string RemotingProtocol 
        { 
            get {return m_RemotingProtocol; }
            set { m_RemotingProtocol = value; }
        }

        private string m_ObjectURI = "PrtrackerServer";
        public string ObjectURI 
        { 
            get {return m_ObjectURI; }
            set { m_ObjectURI = value; }
        }

        private int m_ConnectionCount = 0;
        public int ConnectionCount 
        { 
            get {return m_ConnectionCount; }
            set { m_ConnectionCount = value; }
        }

        private string m_Username = "";
        public string User 
        { 
            get {return m_Username; }
            set { m_Username = value; }
        }
        private string m_StartupProjectFolderName = "";
        public string StartupProjectFolderName 
        { 
            get {return m_StartupProjectFolderName; }
            set { m_StartupProjectFolderName = value; }
        }
        /// <summary>
        /// This is a public field that starts as an empty list, so callers can add revisions
        /// without checking for null. Several entries may share a ProjectFolder; nothing here
        /// enforces uniqueness.
        /// </summary>
        public System.Collections.Generic.List<ProjectFieldRevision> ClientFieldsRevisions = new System.Collections.Generic.List<ProjectFieldRevision>();

        private bool m_AlwaysUseSameConnectionSettings = false;
        public bool AlwaysUseSameConnectionSettings 
        { 
            get {return m_AlwaysUseSameConnectionSettings; }
            set { m_AlwaysUseSameConnectionSettings = value; }
        }

        private string m_ShowLicenseSetup = "yes";
        public string ShowLicenseSetup 
        { 
            get {return m_ShowLicenseSetup; }
            set { m_ShowLicenseSetup = value; }
        }

        /// <summary>
        /// The three font fields have no initializer, so they are null on a new instance until
        /// assigned. Code that reads AppFont, ProblemListFont or ProblemDescriptionFont must allow
        /// for that.
        /// </summary>
        private PrtrackerFont m_AppFont;
        public PrtrackerFont AppFont 
        { 
            get {return m_AppFont; }
            set { m_AppFont = value; }
        }

        private PrtrackerFont m_ProblemListFont;
        public PrtrackerFont ProblemListFont 
        { 
            get {return m_ProblemListFont; }
            set { m_ProblemListFont = value; }
        }

        private PrtrackerFont m_ProblemDescriptionFont;
        public PrtrackerFont ProblemDescriptionFont 
        { 
            get {return m_ProblemDescriptionFont; }
            set { m_ProblemDescriptionFont = value; }
        }

        /// <summary>
        /// The flags default to the string "yes" rather than true. How any other string is read is
        /// left to the code that consumes these properties.
        /// </summary>
        private string m_ShowColumnHeaders = "yes";
        public string ShowColumnHeaders 
        { 
            get {return m_ShowColumnHeaders; }
            set { m_ShowColumnHeaders = value; }
        }

        private string m_ShowToolbar = "yes";
        public string ShowToolbar 
        { 
            get {return m_ShowToolbar; }
            set { m_ShowToolbar = value; }
        }

        private string m_ShowGroupByPanel = "yes";
        public string ShowGroupByPanel 
        { 
            get {return m_ShowGroupByPanel; }
            set { m_ShowGroupByPanel = value; }
        }

        /// <summary>
        /// This is a free-form string defaulting to "last". Nothing in this class restricts which
        /// values are accepted.
        /// </summary>
        private string m_ProblemSelectedAfterQuery = "last";
        public string ProblemSelectedAfterQuery 
        { 
            get {return m_ProblemSelectedAfterQuery; }
            set { m_ProblemSelectedAfterQuery = value; }
        }

        private string m_ProblemReportWidth = "";
        public string ProblemReportWidth 
        { 
            get {return m_ProblemReportWidth; }
            set { m_ProblemReportWidth = value; }
        }

        private string m_ProblemReportHeight = "";
        public string ProblemReportHeight 
        { 
            get {return m_ProblemReportHeight; }
            set { m_ProblemReportHeight = value; }
        }
        /// <summary>
        /// Starts with a ReportViewerSetttings instance, so its width, height and percentage
        /// defaults are present without extra setup.
        /// </summary>
        public ReportViewerSetttings ReportViewerSettings = new ReportViewerSetttings();

        private string m_PrtrackerAsmxUrl = "";
        public string PrtrackerAsmxUrl 
        { 
            get {return m_PrtrackerAsmxUrl; }
            set { m_PrtrackerAsmxUrl = value; }
        }

        private string m_Password = "";
        /// <summary>
        /// Because of XmlIgnore, XML deserialization never restores this property. The field
        /// initializer leaves it at "", and only EncryptedPassword comes back from the stored data.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Password 
        { 
            get {return m_Password; }
            set { m_Password = value; }
        }

        private string m_EncryptedPassword = "";
        public string EncryptedPassword 
        { 
            get {return m_EncryptedPassword; }
            set { m_EncryptedPassword = value; }
        }

        private string m_LoginName= "";
        public string LoginName 
        { 
            get {return m_LoginName; }
            set { m_LoginName = value; }
        }

        /// <summary>
        /// Defaults to true, so a new Settings instance connects without a login name unless this
        /// is turned off.
        /// </summary>
        private bool m_ConnectWithoutLoginName = true;
        public bool ConnectWithoutLoginName 
        { 
            get {return m_ConnectWithoutLoginName; }
            set { m_ConnectWithoutLoginName = value; }
        }

        private bool m_DontWarnConnectWithoutHTTPS = false;
        public bool DontWarnConnectWithoutHTTPS 
        { 
            get {return m_DontWarnConnectWithoutHTTPS; }
            set { m_DontWarnConnectWithoutHTTPS = value; }
        }

        private bool m_Configured = false;
        public bool Configured 
        { 
            get {return m_Configured; }
            set { m_Configured = value; }
        }

        private bool m_IsServer = false;
        public bool IsServer 
        { 
            get {return m_IsServer; }
            set { m_IsServer = value; }
        }

        /// <summary>
        /// There is no initializer, so this holds the default value of ServerConfiguration until
        /// assigned.
        /// </summary>
        private ServerConfiguration m_ServerConfigurationState;
        public ServerConfiguration ServerConfigurationState 
        { 
            get {return m_ServerConfigurationState; }
            set { m_ServerConfigurationState = value; }
        }

    }

    [Serializable]
    public class ReportViewerSetttings
    {
        public Double Percentage;
        public int Width;
        public int Height;

        /// <summary>
        /// Percentage is a double, but .80f is a float literal widened to double. The stored value
        /// is therefore 0.800000011920929 rather than exactly 0.8, which matters if it is compared
        /// for equality.
        /// </summary>
        public ReportViewerSetttings()
        {
            Percentage = .80f;
            Width = 940;
            Height = 480;
        }
    }
    [Serializable]
    public class PrtrackerFont
    {
        public string Name = "MS Sans Serif";
        /// <summary>
        /// 8.0F converts to double exactly, so Size starts at precisely 8.
        /// </summary>
        public Double Size = 8.0F;

        public PrtrackerFont()
        {
        }
        /// <summary>
        /// The parameter names shadow the fields, so this. is needed to assign them. Without it,
        /// each parameter would be assigned to itself and the defaults would remain.
        /// </summary>
        public PrtrackerFont(string Name, Double Size)
        {
            this.Name = Name;
            this.Size = Size;
        }
    }

    [Serializable]
    public class ProjectFieldRevision
    {
        public string ProjectFolder;
        public int Revision;
    }
}
