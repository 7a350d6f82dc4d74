using System;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Fenrerix.Web;
using System.Net;
using System.Collections.Generic;
using System.Diagnostics;

namespace Fenrerix
{

    // Provides a mechanism for logging exceptions to a central web service so the problems can be reviewed and addressed.
    // Reports are only sent if the user gives permission.
    // The SendErrorForm can be used to show the exceptions.  When the user presses the send button, the informoation is posted using the PostException method
    // of this module.
    public class ExManager
        {
        private static string m_ExceptionLoggerAsmx;
        private static string m_PrtrackerProjectFolder;
        private static NetworkCredential m_Credentials;
        public static string ExceptionLoggerAsmx
            {
            // set to location of the ExceptionLogger web service, e.g., "http://localhost/ExceptionManagementService/ExceptionLogger.asmx"
            get { return m_ExceptionLoggerAsmx; }
            set { m_ExceptionLoggerAsmx = value; }
            }
        public static string PrtrackerProjectFolder
            {
            // set to the project folder to which the DTS module is connected.
            get { return m_PrtrackerProjectFolder; }
            set { m_PrtrackerProjectFolder = value; }
            }
        public static NetworkCredential Credentials
            {
            // credentails used to access the web server and it's managed sub folders such as ExceptionManagementService
            get { return m_Credentials; }
            }
        public void ConnectionCredientials(string username, string password)
            {
            // username and password for gaining access to the webservice that processes exception reports
            m_Credentials = new NetworkCredential(username, password);
            }
        // The log will be written to the file specified in LogFilePath
        static string m_LogFilePath;
        public static string LogFilePath
            {
            get
                {
                // The default is CommonApplicationData plus ErrorSource plus ".log". It is built
                // on first read and then reused.
                if (m_LogFilePath == null)
                    m_LogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + ErrorSource + ".log";
                return m_LogFilePath;
                }
            set
                {
                // assure that the folder exists and that we can create the log file
                try
                    {
                    string path = Directory.GetParent(value).FullName;
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);
                    // Appending an empty line proves the file can be created and written before
                    // the path is accepted. If any step fails, the previous path stays in effect
                    // and the error goes to the event log.
                    StreamWriter writer = new StreamWriter(value, true);
                    writer.WriteLine("");
                    writer.Close();
                    m_LogFilePath = value;
                    }
                catch (Exception ex)
                    {
                    WriteEventLogEntry(ex);
                    }
                }
            }



        // Adds an error entry to the Windows system event log.  All information logged using LogMessage and LogException goes to a text file
        // that is locatged in the CommonApplicationData folder by default.
        public static void WriteEventLogEntry(Exception ex)
            {
            try
                {
                string msg = MakeErrorMessage(ex);
                EventLog.WriteEntry(ErrorSource, msg, EventLogEntryType.Error);
                }
            catch (Exception)
                {
                // We can't throw an exception here because this is the exception logging module.
                // We wouldn't have anywhere to go with the exception except to display it using this 
                // very module and that would not be good.
                }
            }
        // add an event log record that consists of a string message
        public static void WriteEventLogEntry(string msg)
            {
            // Unlike the Exception overload, the string overloads do not catch, so a failing
            // EventLog.WriteEntry reaches the caller.
            EventLog.WriteEntry(ErrorSource, msg);
            }
        // add an event log record that consists of a string message, a log type.
        public static void WriteEventLogEntry(string msg, EventLogEntryType type)
            {
            EventLog.WriteEntry(ErrorSource, msg, type);
            }

        // Adds a error log entry.  The exception is logged as well as all exceptions that caused this
        // exception  
        public static void LogException(Exception ex)
            {
            try
                {
                // The exception is followed by the events that led to it.
                string msg = MakeErrorMessage(ex) + "\r\n" + ListEvents();
                // The "u" format gives "yyyy-MM-dd HH:mm:ssZ", and taking 19 characters drops the
                // trailing Z. DateTime.Now is local time, and "u" does not convert it.
                StreamWriter writer = new StreamWriter(LogFilePath, true);
                // append the current date
                writer.WriteLine("[" + DateTime.Now.ToString("u").Substring(0, 19) + "]  " + msg);
                writer.WriteLine("");
                writer.Close();

                // manage the size of the log file
                ManageLogFileSize();
                }
            catch (Exception)
                {
                }
            }
        // Add a message to the log.  
        public static void LogMessage(string msg, params object[] args)
            {
            try
                {
                // The message is a format string only when args are given, so a message with a
                // brace (configuration text from LogConfiguration too) is logged as it stands.
                if (args.Length > 0)
                    msg = string.Format(msg, args);
                StreamWriter writer = new StreamWriter(LogFilePath, true);
                // append the current date
                writer.WriteLine("[" + DateTime.Now.ToString("u").Substring(0, 19) + "]  " + msg);
                writer.Close();

                // manage the size of the log file
                ManageLogFileSize();
                }
            catch (Exception)
                {
                }
            }
        // make a string containing the error message of an exception and all exceptions that caused the
        // exception, along with the stack trace for each.  Notice the the stack
        // traces are not complete as they do not track code executed by assemblies that were
        // not pdb-enabled (i.e., source-level debugging enabled).  For example, the .NET library assemblies
        // that are called do not have full stack trace information.
        static private string MakeErrorMessage(Exception ex)
            {
            // The outermost exception comes first, then each inner exception after a blank line,
            // down to the innermost.
            string str = ex.Message + "\r\n" + ex.StackTrace;
            // do recursion for execptions that the present exception wraps
            // an exception can be rethrown with a wrapper that tells the caller where it was rethrown.
            if (ex.InnerException != null)
                {
                str = str + "\r\n\r\n" + MakeErrorMessage(ex.InnerException);
                }
            return str;
            }

        static private string AbbreviateErrorMessage(string errorMessage)
            {
            // remove system lines from the stack trace to reduce the amount of data we need to send.
            string result = "\r\n";
            string[] lines = errorMessage.Split('\n');
            foreach (string line in lines)
                {
                // Drops every line that mentions System.Windows. The split is on '\n' only, so
                // each kept piece still ends with its '\r'.
                if (line.IndexOf("System.Windows") == -1)
                    result += TrimSourceInfo(line) + "\r\n";
                }
            return result;
            }

        static private string TrimSourceInfo(string messageLine)
            {
            // remove the ") in c:\projects\something..." ending because it is inconsequntial
            // and it contains the developer's workstation folder which may be sensetive
            int foundIndex = messageLine.IndexOf(") in");
            if (foundIndex == -1)
                return messageLine;
            else
                return messageLine.Substring(0, foundIndex + 1);
            }

        static private string GetProductName()
            {
            string productName = "";
            // Get the product name from the assembly.  This is needed to prepare version/configuration information.
            object[] atts = Assembly.GetEntryAssembly().GetCustomAttributes(true);
            foreach (object att in atts)
                {
                // If there are several product attributes, the last one wins. An assembly without
                // one gives an empty name.
                if (att is AssemblyProductAttribute)
                    {
                    productName = ((AssemblyProductAttribute)att).Product;
                    }
                }
            return productName;
            }

        static private string GetProductVersion()
            {
            // Get the product version from the assembly.  This is needed to prepare version/configuration information.
            return Assembly.GetEntryAssembly().GetName().Version.ToString();
            }

        static private string MakeSendErrorInfo(Exception ex)
            {
            ExceptionInfo exINfo = new ExceptionInfo();
            exINfo.Message = ex.Message;
            exINfo.Product = GetProductName();
            exINfo.Version = GetProductVersion();
            exINfo.Configuration = MakeConfiguration();
            exINfo.Trace = AbbreviateErrorMessage(MakeErrorMessage(ex));
            exINfo.EventList = ListEvents();

            UTF8Encoding enc = new UTF8Encoding();
            MemoryStream ms = new MemoryStream();
            XmlSerializer ser = new XmlSerializer(typeof(ExceptionInfo));
            ser.Serialize(ms, exINfo);
            string exceptionXmlString = enc.GetString(ms.ToArray());
            return  exceptionXmlString;

            }

        static public ExceptionInfo MakeExceptionInfo(Exception ex)
            {
            ExceptionInfo exINfo = new ExceptionInfo();
            exINfo.Message = ex.Message;
            exINfo.Product = GetProductName();
            exINfo.Version = GetProductVersion();
            exINfo.Configuration = MakeConfiguration();
            exINfo.Trace = AbbreviateErrorMessage(MakeErrorMessage(ex));
            exINfo.EventList = ListEvents();
            return exINfo;
            }

        static long logFileSizeLimit;
        public static long LogFileSizeLimit
            {
            // Zero counts as unset and gives the default of 100 kilobytes. Assigning 0 therefore
            // restores the default and does not turn trimming off.
            get { if (logFileSizeLimit == 0) logFileSizeLimit = 100; return logFileSizeLimit; }
            set { logFileSizeLimit = value; }
            }

        static void ManageLogFileSize()
            {
            try
                {
                FileInfo fi = new FileInfo(LogFilePath);
                // LogFileSizeLimit is in kilobytes. The default of 100 starts trimming once the
                // file passes 102,400 bytes.
                if (fi.Length > 1024 * LogFileSizeLimit)
                    {
                    long length = 0;
                    // read from the beginning of the file and delete the records at the front of the file
                    // until at least 100 * LogFileSizeLimit characters have been removed
                    StreamReader reader = new StreamReader(LogFilePath);
                    // Drops whole lines from the front until at least 100 characters per kilobyte
                    // of limit are gone, which is 10,000 by default. These line lengths leave out
                    // the line breaks.
                    while (length < (100 * LogFileSizeLimit))
                        {
                        string sLine = reader.ReadLine();
                        length += sLine.Length;
                        }
                    // read the remaining characters
                    string sRest = reader.ReadToEnd();
                    reader.Close();
                    // write the characters to the file
                    StreamWriter writer = new StreamWriter(LogFilePath);
                    writer.WriteLine("... EARLIER LOG DATA DELETED ...");
                    writer.WriteLine();
                    writer.Write(sRest);
                    writer.Close();

                    }
                }
            catch
                {
                // Ignore errors. Failing to manage the size of the error log does not justify
                // bothering the caller with another exception dialog.
                }
            }

        // the name of the application. Used to identify the entries in the Windows log and the PRTracker log
        static string ErrorSource
            {
            get
                {
                try
                    {
                    // GetEntryAssembly returns null when the process has no managed entry
                    // assembly. The exception that follows selects the fixed fallback name.
                    return Assembly.GetEntryAssembly().GetName().Name;
                    }
                catch
                    {
                    // fails under PowerBuilder
                    return "ExManager";
                    }
                }
            }

        // contains a list of events that have occured prior to the exception.  This can be helpful in
        // determining the root cause of the exception.
        // The event list size only effects the size of the list that is produced when an error occurs.  
        public static void SetEventListSize(int size)
            {
            // if SetEventListSize is not called, the event list has a default size.  this function allows the caller to change the list size.
            // the size must be set before any other function is called in this module
            m_EeventListSize = size;
            // Replaces the ring and drops every event recorded so far. The size must be at least
            // 1, because AddEvent and ListEvents take the slot index modulo this size.
            m_EventList = new string[size];
            m_NextEventSlot = 0;
            }
        // add an event to the event list.  Old events will cycle off the event list at the top.
        public static void AddEvent(string uiEventDescription)
            {
            // The leading space indents each event in the listing.
            m_EventList[m_NextEventSlot] = " " + uiEventDescription;
            // Advances and wraps the write index. The slot it now points at holds the oldest entry
            // and is the next one overwritten.
            m_NextEventSlot = (m_NextEventSlot + 1) % m_EeventListSize;
            }
        public static void AddEvent(string uiEventDescription, params object[] args)
            {
            AddEvent(string.Format(uiEventDescription, args));
            }

        // add an event to the event list.  Old events will cycle off the event list at the top.
        public static void AddEventTag(string eventTag, params object[] args)
            {
            AddEvent(string.Format(eventTag, args));
            }
        // This function produces a string from the event array.
        public static string ListEvents()
            {
            string strResult = "\r\n";
            // Walks every slot once, starting at m_NextEventSlot, which holds the oldest entry
            // once the ring has wrapped. After exactly m_EeventListSize steps the index is back
            // where it started, so listing does not move where the next AddEvent writes. Example:
            // size 3 after events a, b, c, d holds [d, b, c] with next slot 1, and the list reads
            // b, c, d. Null slots that were never filled are skipped.
            for (int i = 0; i < m_EeventListSize; ++i)
                {
                if (m_EventList[m_NextEventSlot] != null)
                    {
                    strResult = strResult + m_EventList[m_NextEventSlot] + "\r\n";
                    }
                // the next slot is assumed to be the oldest entry
                m_NextEventSlot = (m_NextEventSlot + 1) % m_EeventListSize;
                }
            return strResult;
            }

        // This function posts the exception chata to the ExceptionLogger web service.  The URL to the web service must be set
        // in the ExceptionLoggerAsmx static variable.  The ExceptionInfo structure can be obtained using MakeExceptionInfo
        // The result is a string that the user may see.  For example, if the password is incorrect, the returned string will 
        // provide more information.  This function returns an empty string if ExceptionLoggerAsmx is not set.
        public static string PostException(ExceptionInfo exInfo)
            {
            // If the URL was never set, this returns an empty response and writes a log entry, and
            // no web service call is made.
            if (ExceptionLoggerAsmx == null)
                {
                LogMessage("Unable to post exception because ExceptionLoggerAsmx is not set");
                return "";
                }
            // prepare to post the exception to the web service
            string asmxParameter = Helper<ExceptionInfo>.SerializeToXmlString(exInfo);
            ExceptionManagementService exMan = new ExceptionManagementService();
            exMan.Url = ExceptionLoggerAsmx;
            // This stays null until ConnectionCredientials has been called on some instance.
            exMan.Credentials = ExManager.Credentials;
            string response = exMan.LogException(asmxParameter, PrtrackerProjectFolder);
            return response;
            }

        //returns the version of windows in which the module is running
        public static string GetWindowsVersion()
            {
            string windowsVersion;
            try
                {
                Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine;
                registryKey = registryKey.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion");
                // A missing key leaves registryKey null, and a value that is not a string fails
                // the cast. Both land in the catch and give "Unknown".
                string productName = (string)registryKey.GetValue("ProductName", "");
                string currentVersion = (string)registryKey.GetValue("CurrentVersion", "");
                string csdVersion = (string)registryKey.GetValue("CSDVersion", "");
                string csdBuildNumber = (string)registryKey.GetValue("CSDBuildNumber", "");
                windowsVersion = string.Format("{0}, {1}, {2}, Build {3}", productName, currentVersion, csdVersion, csdBuildNumber);
                }
            catch (Exception)
                {
                // if the registry keys or values are bad just say unknown, rather than creating another exception.
                windowsVersion = "Unknown";
                }
            // When the service-pack values are empty, Trim removes the space left after "Build".
            return windowsVersion.Trim();

            }
        // add or edit a configuration value, e.g., Name="Computer :" Value="3." Configuration items appear under the "uiEnvironment" heading
        // of the error report.
        public static void AddConfigurationValue(string name, string value)
            {
            // if the configuration item already exists just update it.
            for (int i = 0; i < Configuration.Count; ++i)
                {
                // Matching on the name plus "=" keeps "CPU" from matching an item named "CPUs".
                // The first match is updated in place, so items keep their insertion order.
                if (Configuration[i].StartsWith(name + "="))
                    {
                    Configuration[i] = String.Format("{0}={1}", name, value);
                    return;
                    }
                }
            // create a new configuration item
            Configuration.Add(String.Format("{0}={1}", name, value));
            return;
            }
        public static List<string> Configuration = new List<string>();

        public static void LogConfiguration()
            {
            LogMessage(MakeConfiguration());
            }

        // Make a list of configuration items that will be used to create an error report and log file entry.
        private static string MakeConfiguration()
            {
            string strConfigurationInfo = "\r\n";
            foreach (string strConfigItem in Configuration)
                {
                strConfigurationInfo += String.Format("  {0}\r\n", strConfigItem);
                }
            return strConfigurationInfo;
            }
        /// <summary>
        /// Display an exception form that provides the user an option of sending the exception info to the service provider
        /// responsible for PRTracker
        /// </summary>
        /// <param name="ex"></param>
        public static void DisplayException(Exception ex)
            {
            SendErrorForm f = null;
            try
                {
                f = new SendErrorForm();
                f.Text = m_ErrorDialogCaption;
                f.TextDialogMessage = m_ErrorDialogMessage;
                f.TextSendButton = m_SendButtonText;
                f.TextDontSendButton = m_DontSendButtonText;
                f.TextShowErrorInformationButton = m_ShowErrorInformationButtonText;

                f.ExceptionInfo = ExManager.MakeExceptionInfo(ex);
                DialogResult dlgResult = f.ShowDialog();
                }
            finally
                {
                // f is still null if the form constructor threw. Otherwise the form is disposed
                // even when ShowDialog throws.
                if (f != null)
                    f.Dispose();
                }
            }

        public static string SendButtonText
            {
            set { m_SendButtonText = value; }
            }
        public static string DontSendButtonText
            {
            get { return m_DontSendButtonText; }
            set { m_DontSendButtonText = value; }
            }
        public static string ShowErrorInformationButtonText
            {
            get { return m_ShowErrorInformationButtonText; }
            set { m_ShowErrorInformationButtonText = value; }
            }

        public static string ErrorDialogCaption
            {
            set { m_ErrorDialogCaption = value; }
            }
        public static string ErrorDialogMessage
            {
            set { m_ErrorDialogMessage = value; }
            }
        public static string ResponseCaption
            {
            get { return m_ResponseCaption; }
            set { m_ResponseCaption = value; }
            }


        /// <summary>
        /// This must stay above m_EventList. Static initializers run in textual order, and the
        /// array below reads this value when it is created.
        /// </summary>
        static int m_EeventListSize = 20;
        private static string[] m_EventList = new string[m_EeventListSize];
        static int m_NextEventSlot = 0;

        static string m_SendButtonText = "&Send";
        static string m_DontSendButtonText = "&Don't Send";
        static string m_ShowErrorInformationButtonText = "Show Error Information";
        /// <summary>
        /// This is evaluated once at type initialization, so the caption keeps the ErrorSource of
        /// that moment.
        /// </summary>
        static string m_ErrorDialogCaption = "Send " + ErrorSource + " Error Information";
        static string m_ErrorDialogMessage = "An unexpected error has occured.  Please send this information so we can diagnose and fix the problem.";
        static string m_ResponseCaption = "Support Message";
        }
        /// <summary>
        /// This is the report payload. XmlSerializer writes its public fields and the Trace
        /// property.
        /// </summary>
        [Serializable]
    public class ExceptionInfo
        {
        public string Message;
        public string Product;
        public string Version;
        string m_Trace;
        public string Configuration;
        public string EventList;
        public int SignatureCode;
        public string Trace
            {
            get { return m_Trace; }
            set
                {
                m_Trace = value;
                // Assigning Trace always recomputes SignatureCode, so the code stays in step with
                // the text. Trace must not be set to null, because ToCharArray would throw.
                SignatureCode = ComputeSignatureCode(value);
                }
            }
        /// <summary>
        /// This property is get-only, so XmlSerializer leaves it out of the serialized report. It
        /// is rebuilt from Configuration and EventList on each read.
        /// </summary>
        public string ErrorData
            {
            get { return String.Format("{0}{1}\r\n", Configuration, EventList); }
            }
        // add some code that produces a 6-digit "signature" from the trace that is somewhat unique for that error.
        // this lets us quicky see the frequency of a problem
        private int ComputeSignatureCode(string text)
            {
            int result = 0;
            char[] charArray = text.ToCharArray();
            for (int i = 0; i < text.Length; i++)
                {
                // The modulo on each step keeps the value below 1,000,000, so the shift never
                // overflows an int: the most it reaches is under 2,000,000 plus one char. For "AB"
                // the steps give 65, then 65*2 + 66 = 196. Equal traces always give equal codes,
                // and different traces can share one.
                result = (result << 1) + charArray[i];
                result %= 1000000;
                }
            return result;
            }
        }
    }
