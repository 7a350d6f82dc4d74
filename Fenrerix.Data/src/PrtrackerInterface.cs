/*
 * Exposes one tracker data folder to remote clients through .NET Remoting. Publish registers an
 * HTTP or TCP channel and serves PrtrackerInterface as a singleton; the remote calls then read and
 * write files, lock files and per-project databases under m_DatabaseLocation. Most project calls
 * follow the same path chain: load <root>\<project>\ProjectConfiguration.xml, pick the .mdb or
 * .mdf file from its provider, and hand that path to a fresh ProjectDb that does the data work.
 * Saving a problem report updates the database, writes an XML copy and may queue a line in
 * notify.txt. Apart from the four settings fields, no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using System.Data;


namespace Fenrerix
{
    /// <summary>
    /// Each instance is bound to one root folder. The fields default to port 7699, HTTP and the URI
    /// PrtrackerServer unless the parameterless constructor overwrites them from settings.
    /// </summary>
    [Serializable]
    public class PrtrackerInterface : MarshalByRefObject, IPrtrackerServer
    {
        /// <summary>
        /// Root folder that every relative path, project folder and key file is joined to with a
        /// backslash. A backslash is always inserted, so no trailing one is expected here.
        /// </summary>
        private string m_DatabaseLocation;
        /// <summary>
        /// Port number passed to the channel constructor in Publish.
        /// </summary>
        private int m_ChannelNumber = 7699;
        /// <summary>
        /// Compared exactly with "HTTP" in Publish, so any other value selects TCP, including
        /// "http" in lower case.
        /// </summary>
        private string m_RemotingProtocol = "HTTP";
        /// <summary>
        /// Name under which the singleton is registered; clients reach the object at this path on
        /// the channel's port.
        /// </summary>
        private string m_ObjectURI = "PrtrackerServer";


        /// <summary>
        /// Uses the given folder as the root and keeps the field defaults for port, protocol and
        /// URI.
        /// </summary>
        public PrtrackerInterface(string databaseFolder)
        {
            m_DatabaseLocation = databaseFolder;
        }

        /// <summary>
        /// Remoting builds a well-known singleton through its parameterless constructor, so the
        /// served object takes all four settings from Settings.xml and not from whatever the
        /// publishing instance was given.
        /// </summary>
        public PrtrackerInterface()
        {
            // The path is built from the common application data folder, so every user of the
            // machine shares one settings file.
            string settingsFilename = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                + "\\PR-Tracker\\Settings.xml";
            Settings settings = Helper<Settings>.LoadFromXmlFile(settingsFilename);
            m_DatabaseLocation = settings.DatabaseFolder;
            m_ChannelNumber = settings.ChannelNumber;
            m_RemotingProtocol = settings.RemotingProtocol;
            m_ObjectURI = settings.ObjectURI;

            ExManager.LogMessage("new PrtrackerInterface()");
        }

        /// <summary>
        /// Setting these after construction affects only this instance; Publish reads
        /// ChannelNumber, RemotingProtocol and ObjectURI at the moment it runs.
        /// </summary>
        public int ChannelNumber
        {
            get { return m_ChannelNumber; }
            set { m_ChannelNumber = value; }
        }

        public string RemotingProtocol
        {
            get { return m_RemotingProtocol; }
            set { m_RemotingProtocol = value; }
        }

        public string ObjectURI
        {
            get { return m_ObjectURI; }
            set { m_ObjectURI = value; }
        }

        public string DatabaseLocation
        {
            get { return m_DatabaseLocation; }
            set { m_DatabaseLocation = value; }
        }

        /// <summary>
        /// Meant to be called once per process. It registers a channel on m_ChannelNumber and then
        /// the well-known type. A second call would register another channel under the same default
        /// name, which ChannelServices rejects.
        /// </summary>
        public void Publish()
        {
            if (m_RemotingProtocol == "HTTP")
            {
                HttpChannel channel = new HttpChannel(m_ChannelNumber);
                ChannelServices.RegisterChannel(channel, false);

            }
            else
            {

                TcpChannel channel = new TcpChannel(m_ChannelNumber);
                ChannelServices.RegisterChannel(channel, false);
            }

            ExManager.LogMessage(m_ObjectURI);
            // Off makes remoting send full exception details to remote callers as well as local
            // ones, so clients see the server's own error messages.
            RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;
            // Singleton mode means one instance serves all clients. Remoting creates it on the
            // first call with the parameterless constructor, so this instance's field values are
            // not the ones the served object uses.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(PrtrackerInterface), m_ObjectURI, WellKnownObjectMode.Singleton);
        }

        /// <summary>
        /// Loads the project configuration, opens the matching database and returns whatever
        /// checksum text ProjectDb builds.
        /// </summary>
        public string GetChecksumsInHex(string projectFolder)
        {
            ProjectConfiguration projectConfiguration = GetProjectConfiguration(projectFolder);
            ProjectDb projectDb = GetProjectDb(projectFolder, projectConfiguration);
            return projectDb.GetChecksumsInHex();
        }

        /// <summary>
        /// Same path as GetChecksumsInHex, but asks ProjectDb only for the parts of the group given
        /// by groupNumber.
        /// </summary>
        public string GetChecksumPartsInHex(string projectFolder, int groupNumber)
        {
            ProjectConfiguration projectConfiguration = GetProjectConfiguration(projectFolder);
            ProjectDb projectDb = GetProjectDb(projectFolder, projectConfiguration);
            return projectDb.GetChecksumPartsInHex(groupNumber);
        }

        /// <summary>
        /// Adds chunk to the end of a file under the root, creating the file and any missing parent
        /// folders. PutFile is the counterpart that truncates, so a file can be sent as one PutFile
        /// followed by AppendToFile calls.
        /// </summary>
        public void AppendToFile(string relativePathname, byte[] chunk)
        {
            // A path containing ".." anywhere, even inside a name such as a..b.txt, is skipped
            // with no error, so the caller gets no sign the chunk was dropped.
            if (relativePathname.Contains(".."))
                return;

            Stream fs = null;
            try
            {
                string fullPathname = m_DatabaseLocation + "\\" + relativePathname;
                // GetParent gives the folder part of the full path, and CreateDirectory builds
                // every missing level, not just the last one.
                string dir = Directory.GetParent(fullPathname).ToString();
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                fs = File.Open(fullPathname, FileMode.Append);
                fs.Write(chunk, 0, chunk.Length);
            }
            finally
            {
                // Closing in finally releases the file handle even when Write throws, so the next
                // chunk for the same file can still open it.
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Builds a new database for a project whose folder already holds ProjectConfiguration.xml.
        /// The file name repeats the folder name: project Alpha becomes
        /// &lt;root&gt;\Alpha\Alpha.mdb for the Jet provider, or Alpha.mdf for any other provider.
        /// </summary>
        public void CreateDB(string projectFolder)
        {
            string configFilename = m_DatabaseLocation + "\\" + projectFolder + "\\ProjectConfiguration.xml";
            ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(configFilename);
            string databaseFilename = m_DatabaseLocation + "\\" + projectFolder + "\\" + projectFolder;
            if (projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
                databaseFilename += ".mdb";
            else
                databaseFilename += ".mdf";
            ProjectDb projectDb = new ProjectDb(databaseFilename);
            projectDb.CreateDb(projectConfiguration);
        }

        /// <summary>
        /// Derives the path the same way as CreateDB, then lets ProjectDb compact the existing
        /// file.
        /// </summary>
        public void CompactProjectDB(string projectFolder)
        {
            string configFilename = m_DatabaseLocation + "\\" + projectFolder + "\\ProjectConfiguration.xml";
            ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(configFilename);
            string databaseFilename = m_DatabaseLocation + "\\" + projectFolder + "\\" + projectFolder;
            if (projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
                databaseFilename += ".mdb";
            else
                databaseFilename += ".mdf";
            ProjectDb projectDb = new ProjectDb(databaseFilename);
            projectDb.Compact();
        }

        /// <summary>
        /// Checks a path relative to the root, returning false rather than throwing when the file
        /// is absent.
        /// </summary>
        public bool DatabaseFileExists(string relativeFilename)
        {
            return File.Exists(m_DatabaseLocation + "\\" + relativeFilename);
        }

        /// <summary>
        /// Reads a whole file in one call by asking GetFileChunk for its full length from offset 0.
        /// The length is cast to int, so this path handles only sizes that fit an int.
        /// </summary>
        public byte[] GetFile(string relativePathname)
        {
            FileInfo fi = new FileInfo(m_DatabaseLocation + "\\" + relativePathname);
            return GetFileChunk(relativePathname, 0, (int)fi.Length);
        }

        /// <summary>
        /// Returns at most chunksize bytes from startingPosition, shrinking the buffer when the
        /// file ends sooner. A file can be paged through by advancing startingPosition by each
        /// returned array's length until an array comes back shorter than chunksize.
        /// </summary>
        public byte[] GetFileChunk(string relativePathname, int startingPosition, int chunksize)
        {
            Stream fs = null;
            byte[] data = null;
            try
            {
                string fullPathname = m_DatabaseLocation + "\\" + relativePathname;
                FileInfo fi = new FileInfo(fullPathname);

                int size = chunksize;
                // Example: a 1000-byte file read from 900 with chunksize 256 gives size 100, so
                // the last array holds exactly the remaining bytes.
                if (fi.Length - startingPosition < size)
                    size = (int)fi.Length - startingPosition;
                data = new byte[size];
                fs = File.OpenRead(fullPathname);
                fs.Position = startingPosition;
                fs.Read(data, 0, size);
            }
            finally
            {
                if (fs != null) fs.Close();
            }
            return data;
        }

        /// <summary>
        /// Returns the last write time as FileInfo reports it, in local time. For a missing file
        /// FileInfo does not throw but reports a fixed placeholder time.
        /// </summary>
        public DateTime GetFileDateTime(string relativePathname)
        {
            FileInfo fi = new FileInfo(m_DatabaseLocation + "\\" + relativePathname);
            return fi.LastWriteTime;
        }

        /// <summary>
        /// The length is cast to int; for a missing file, FileInfo.Length throws
        /// FileNotFoundException.
        /// </summary>
        public int GetFileSize(string relativePathname)
        {
            FileInfo fi = new FileInfo(m_DatabaseLocation + "\\" + relativePathname);
            return (int)fi.Length;
        }

        /// <summary>
        /// Loads the project's ProjectConfiguration.xml. It is internal so other classes in this
        /// assembly can reuse the same path rule.
        /// </summary>
        internal ProjectConfiguration GetProjectConfiguration(string projectFolder)
        {
            string configFilename = m_DatabaseLocation + "\\" + projectFolder + "\\ProjectConfiguration.xml";
            return Helper<ProjectConfiguration>.LoadFromXmlFile(configFilename);
        }

        /// <summary>
        /// Derives the database path by the same .mdb/.mdf rule that CreateDB, GetLastPrNumber and
        /// the Do methods repeat inline. The ProjectDb it returns is constructed from that file
        /// name alone.
        /// </summary>
        private ProjectDb GetProjectDb(string projectFolder, ProjectConfiguration projectConfiguration)
        {
            string databaseFilename = m_DatabaseLocation + "\\" + projectFolder + "\\" + projectFolder;
            if (projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
                databaseFilename += ".mdb";
            else
                databaseFilename += ".mdf";
            ProjectDb projectDb = new ProjectDb(databaseFilename);
            return projectDb;
        }

        /// <summary>
        /// Returns the highest problem report number ProjectDb reports.
        /// MakeMissingProblemReportXmlFiles uses the same call as the upper bound of its scan.
        /// </summary>
        public int GetLastPrNumber(string projectFolder)
        {
            string configFilename = m_DatabaseLocation + "\\" + projectFolder + "\\ProjectConfiguration.xml";
            ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(configFilename);
            string databaseFilename = m_DatabaseLocation + "\\" + projectFolder + "\\" + projectFolder;
            if (projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
                databaseFilename += ".mdb";
            else
                databaseFilename += ".mdf";
            ProjectDb projectDb = new ProjectDb(databaseFilename);
            return projectDb.LastPrNumber();
        }

        /// <summary>
        /// Fetches one report with the project's configuration and returns it as an XML string
        /// built by the same Helper that deserializes it on the way in.
        /// </summary>
        public string GetProblemReportXml(int problemNumber, string projectFolder)
        {
            string configFilename = m_DatabaseLocation + "\\" + projectFolder + "\\ProjectConfiguration.xml";
            ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(configFilename);
            string databaseFilename = m_DatabaseLocation + "\\" + projectFolder + "\\" + projectFolder;
            if (projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
                databaseFilename += ".mdb";
            else
                databaseFilename += ".mdf";
            ProjectDb projectDb = new ProjectDb(databaseFilename);
            ProblemReport problemReport = projectDb.GetPrData(problemNumber, projectConfiguration);
            return Helper<ProblemReport>.SerializeToXmlString(problemReport);
        }

        /// <summary>
        /// Expects problemNumbers to have each number followed by ';'. For example, "3;7;12;"
        /// splits into "3", "7", "12" and a trailing empty part, and the loop stops before that
        /// last part, so reports 3, 7 and 12 are read. int.Parse throws on any non-numeric part and
        /// ends the call.
        /// </summary>
        public string GetProblemReportsXml(string problemNumbers, string projectFolder)
        {
            ProjectConfiguration projectConfiguration = GetProjectConfiguration(projectFolder);
            ProjectDb projectDb = GetProjectDb(projectFolder, projectConfiguration);

            List<ProblemReport> problemReportList = new List<ProblemReport>();
            string[] parts = problemNumbers.Split(';');
            for (int i=0; i<parts.Length-1; i++)
            {
                int number = int.Parse(parts[i]);
                ProblemReport problemReport = projectDb.GetPrData(number, projectConfiguration);
                problemReportList.Add(problemReport);
                // Checks each report's XML copy after reading it; a missing copy triggers a scan
                // that writes every missing XML file for the project.
                CheckProblemReportXml(problemReport, projectFolder);
            }

            return Helper<List<ProblemReport>>.SerializeToXmlString(problemReportList);
        }

        /// <summary>
        /// Passes sqlWhereClause to ProjectDb as given. This method only picks the database and
        /// serializes the list it gets back.
        /// </summary>
        public string GetMatchingProblemReportsXml(string sqlWhereClause, string projectFolder)
        {
            ProjectConfiguration projectConfiguration = GetProjectConfiguration(projectFolder);
            ProjectDb projectDb = GetProjectDb(projectFolder, projectConfiguration);
            List<ProblemReport> problemReports = projectDb.GetMatchingProblemReports(sqlWhereClause, projectConfiguration);
            return Helper<List<ProblemReport>>.SerializeToXmlString(problemReports);
        }

        /// <summary>
        /// Returns the four-part version string of the assembly that holds this class.
        /// </summary>
        public string GetServerVersion()
        {
            return typeof(PrtrackerInterface).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Reads prtracker.key from the root, adds one to ViolationCount, writes the file back and
        /// returns the new count. DatabaseLocation and m_DatabaseLocation hold the same value, so
        /// load and save use one file.
        /// </summary>
        public int IncrementViolationCount()
        {
            Key key = Key.Load(m_DatabaseLocation + "\\prtracker.key");
            key.ViolationCount++;
            key.Save(DatabaseLocation + "\\prtracker.key");
            return key.ViolationCount;

        }

        /// <summary>
        /// Reserves one problem report by writing &lt;root&gt;\&lt;project&gt;\&lt;number&gt;.lock.
        /// If the file exists and overrideLock is false, nothing is written and the current
        /// holder's name is returned instead of "locked".
        /// </summary>
        public string LockProblemReport(string projectDir, int problemReportNumber, string username, bool overrideLock)
        {
            string lockFilename = m_DatabaseLocation + "\\" + projectDir + "\\" + problemReportNumber + ".lock";

            if (File.Exists(lockFilename) && !overrideLock)
            {
                return LockedBy(lockFilename);
            }

            StreamWriter sr = null;

            try
            {
                // The false argument means overwrite, so with overrideLock set the previous
                // holder's line is replaced by the new one.
                sr = new StreamWriter(lockFilename, false);
                // LockedBy later takes everything after the first " by " in this line, so the
                // sentence must keep that wording with the user name last; for example, "Problem
                // report 12 is reserved by user1" yields user1.
                sr.WriteLine("Problem report " + problemReportNumber + " is reserved by " + username);
            }
            finally
            {
                if (sr != null) sr.Close();
            }

            return "locked";
        }

        /// <summary>
        /// Uses the same lock-file protocol as LockProblemReport, applied to
        /// ProjectConfiguration.xml.lock in the project folder.
        /// </summary>
        public string LockProjectConfiguration(string projectDir, string username, bool overrideLock)
        {
            string lockFilename = m_DatabaseLocation + "\\" + projectDir + "\\ProjectConfiguration.xml.lock";

            if (File.Exists(lockFilename) && !overrideLock)
            {
                return LockedBy(lockFilename);
            }

            StreamWriter sr = null;

            try
            {
                sr = new StreamWriter(lockFilename, false);
                sr.WriteLine("The project configuration is reserved by " + username);
            }
            finally
            {
                if (sr != null) sr.Close();
            }

            return "locked";
        }
        
        /// <summary>
        /// Locks prtracker.key at the root with the same protocol. The message below contains " by
        /// " only once, directly before the user name.
        /// </summary>
        public string LockSystemConfiguration(string username, bool overrideLock)
        {
            string lockFilename = m_DatabaseLocation + "\\prtracker.key.lock";

            if (File.Exists(lockFilename) && !overrideLock)
            {
                return LockedBy(lockFilename);
            }

            StreamWriter sr = null;

            try
            {
                sr = new StreamWriter(lockFilename, false);
                sr.WriteLine("The system configuration file prtracker.key is reserved by " + username);
            }
            finally
            {
                if (sr != null) sr.Close();
            }

            return "locked";
        }

        /// <summary>
        /// Builds CacheHelper.mdb only when it is absent, so an existing file is never rebuilt by
        /// this call. The name is always .mdb, whatever provider the project uses.
        /// </summary>
        public void MakeCacheHelper(string projectFolder)
        {
            string cacheHelperFilename = string.Format("{0}\\{1}\\CacheHelper.mdb", m_DatabaseLocation, projectFolder);
            if (!File.Exists(cacheHelperFilename))
            {
                ProjectConfiguration projectConfiguration = GetProjectConfiguration(projectFolder);
                ProjectDb projectDb = GetProjectDb(projectFolder, projectConfiguration);

                projectDb.MakeCacheHelper();
            }
        }

        /// <summary>
        /// Writes chunk as the entire new content of the file, creating parent folders.
        /// FileMode.Create truncates an existing file, so this starts a file that AppendToFile can
        /// then extend.
        /// </summary>
        public void PutFile(string relativePathname, byte[] chunk)
        {
            if (relativePathname.Contains(".."))
                return;

            Stream fs = null;
            try
            {
                string fullPathname = m_DatabaseLocation + "\\" + relativePathname;
                string dir = Directory.GetParent(fullPathname).ToString();
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                fs = File.Open(fullPathname, FileMode.Create);
                fs.Write(chunk,0,chunk.Length);
            }
            finally
            {
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Moves source over destination: the copy overwrites any existing destination, then the
        /// source is deleted. If the copy fails, the source stays; if the delete fails, both files
        /// remain.
        /// </summary>
        public void ReplaceFile(string source, string destination)
        {
            if (source.Contains("..") || destination.Contains(".."))
                return;

            File.Copy(m_DatabaseLocation + "\\" + source, m_DatabaseLocation + "\\" + destination, true);
            File.Delete(m_DatabaseLocation + "\\" + source);
        }

        /// <summary>
        /// Saves one edited report sent as XML. action is cast to Fenrerix.Action for
        /// UpdateProblemReport; then the XML copy is refreshed, a notification may be queued, and
        /// the resulting Transaction is returned as XML. The stored report must be read before the
        /// update, and Notify needs the Transaction the update returns.
        /// </summary>
        public string SaveProblemReport(string problemReportXml, string projectFolder,
        string username, int action)
        {
            Transaction transaction = null;
            ProblemReport problemReport = Helper<ProblemReport>.DeserializeXmlString(problemReportXml);

            string configFilename = string.Format("{0}\\{1}\\ProjectConfiguration.xml", m_DatabaseLocation, projectFolder);
            ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(configFilename);

            // Applies the same .mdb/.mdf rule as GetProjectDb, built with string.Format; for
            // project Alpha and a non-Jet provider this gives <root>\Alpha\Alpha.mdf.
            string dbExtension = projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0" ? "mdb" : "mdf";
            string databaseFilename = string.Format("{0}\\{1}\\{1}.{2}", m_DatabaseLocation, projectFolder, dbExtension);
            ProjectDb projectDb = new ProjectDb(databaseFilename);

            ProblemReport uneditedProblemReport = null;
            // Notify reads the stored report only in its branches for actions 2, 9 and 10 (2 may
            // become edit 100), so it is read here before being overwritten. For other actions it
            // stays null.
            if (action == 2 || action == 10 || action == 9)
                uneditedProblemReport = projectDb.GetPrData(problemReport.Number, projectConfiguration);

            try
            {
                transaction = projectDb.UpdateProblemReport(problemReport, username, (Fenrerix.Action)action);
            }
            catch (Exception ex)
            {
                try
                {
                    transaction = projectDb.UpdateProblemReport(problemReport, username, (Fenrerix.Action)action);
                }
                catch // throw the original exception
                {
                    throw new PrtrackerException("An error occured while saving a problem report", ex);
                }
            }
            // Runs only after the update succeeded. Errors while writing the XML copy are logged
            // inside SaveProblemReportXml and do not fail the save.
            SaveProblemReportXml(problemReport, projectFolder);

            Notify(problemReport, uneditedProblemReport, transaction, projectConfiguration, projectFolder);

            return Helper<Transaction>.SerializeToXmlString(transaction);
        }

        /// <summary>
        /// Writes &lt;root&gt;\&lt;project&gt;\Xml\&lt;number&gt;.xml, creating the Xml folder if
        /// needed. Any exception is logged and swallowed so the caller carries on.
        /// </summary>
        private void SaveProblemReportXml(ProblemReport problemReport, string projectFolder)
        {
            try
            {
                string dir = string.Format("{0}\\{1}\\Xml", m_DatabaseLocation, projectFolder);
                string problemReportXmlFilename = string.Format("{0}\\{1}.xml", dir, problemReport.Number);
                Directory.CreateDirectory(dir);
                Helper<ProblemReport>.SaveToXmlFile(problemReport, problemReportXmlFilename);
            }
            catch (Exception ex)
            {
                ExManager.LogException(ex);
            }
        }

        /// <summary>
        /// Fills gaps in the Xml folder by walking numbers 1 through LastPrNumber and writing each
        /// report whose file is absent, leaving existing files as they are. A number with no report
        /// raises ProblemReportDoesntExist, which is ignored so the scan continues; any other
        /// exception ends the scan.
        /// </summary>
        public void MakeMissingProblemReportXmlFiles(string projectFolder)
        {
            string dir = string.Format("{0}\\{1}\\Xml", m_DatabaseLocation, projectFolder);
            Directory.CreateDirectory(dir);
            ProjectConfiguration projectConfiguration = GetProjectConfiguration(projectFolder);
            ProjectDb projectDb = GetProjectDb(projectFolder, projectConfiguration);
            int last = projectDb.LastPrNumber();
            // Example: with LastPrNumber 5 and files 1.xml and 3.xml present, reports 2, 4 and 5
            // are read and written; if report 4 no longer exists in the database, it is skipped.
            for (int i = 1; i <= last; i++)
            {
                try
                {
                    string problemReportXmlFilename = string.Format("{0}\\{1}.xml", dir, i);
                    if (!File.Exists(problemReportXmlFilename))
                    {
                        ProblemReport problemReport = projectDb.GetPrData(i, projectConfiguration);
                        Helper<ProblemReport>.SaveToXmlFile(problemReport, problemReportXmlFilename);
                    }
                }
                catch (ProblemReportDoesntExist) // see if we can get the next
                { }
            }
        }

        /// <summary>
        /// A single missing file starts the full project scan, not a write of just this report, so
        /// the first read after many files went missing does much more work.
        /// </summary>
        private void CheckProblemReportXml(ProblemReport problemReport, string projectFolder)
        {
            string problemReportXmlFilename = string.Format("{0}\\{1}\\Xml\\{2}.xml",
                m_DatabaseLocation, projectFolder, problemReport.Number);
            if (File.Exists(problemReportXmlFilename))
                return;

            MakeMissingProblemReportXmlFiles(projectFolder);
        }

        /// <summary>
        /// Appends one line to &lt;root&gt;\&lt;project&gt;\notify.txt when the project has
        /// notification enabled and the action and report state give a non-blank recipient. The
        /// recipient is picked from the report's Investigator, Resolver or Verifier, falling back
        /// to the project's Assigner or Closer.
        /// </summary>
        private void Notify(ProblemReport problemReport, ProblemReport uneditedProblemReport,
          Transaction transaction, ProjectConfiguration projectConfiguration, string projectFolder)
        {
            string address = "";
            string text = "";

            if (!projectConfiguration.NotificationEnabled)
                return;

            // The action comes from the Transaction returned by the update, not from the caller's
            // argument.
            int action = transaction.Action;
            // An investigate action on a report whose stored status was anything other than 1 or 7
            // is handled as a plain edit (100), so the recipient then depends on what changed.
            if (action == 2)
            {
                if (uneditedProblemReport.StatusID != 1 && uneditedProblemReport.StatusID != 7)
                    action = 100;
            }

            switch (action)
            {
                case 1: // logged
                    // Recipient priority is investigator, then resolver, then the project
                    // assigner; names that are blank or only whitespace count as empty.
                    if (problemReport.Investigator.Trim() != "")
                        address = problemReport.Investigator;
                    else if (problemReport.Resolver.Trim() != "")
                        address = problemReport.Resolver;
                    else
                        address = projectConfiguration.Assigner;
                    break;
                case 2: // investigate
                    if (problemReport.Investigator.Trim() != "")
                        address = problemReport.Investigator;
                    else if (problemReport.Resolver.Trim() != "")
                        address = problemReport.Resolver;
                    else
                        address = projectConfiguration.Assigner;
                    break;
                case 3: // resolve
                    if (problemReport.Resolver.Trim() != "")
                        address = problemReport.Resolver;
                    else
                        address = projectConfiguration.Assigner;
                    break;
                case 4: // verify
                    // Sends nothing when the report is already closed; otherwise the verifier gets
                    // the message, or the assigner if no verifier is set.
                    if (problemReport.StatusID != (int)Status.Closed)
                        if (problemReport.Verifier.Trim() != "")
                            address = problemReport.Verifier;
                        else
                            address = projectConfiguration.Assigner;
                    break;
                case 6: // close
                    // Only a report that is not yet closed sends a message to the project's
                    // closer.
                    if (problemReport.StatusID != (int)Status.Closed)
                        address = projectConfiguration.Closer;
                    break;
                case 5: // unassign
                    // Resolver is compared untrimmed here, so a resolver of only spaces is picked,
                    // trimmed to empty below, and no line is written.
                    if (problemReport.Resolver != "")
                        address = problemReport.Resolver;
                    else
                        address = projectConfiguration.Assigner;
                    break;
                case 9: // deleted
                case 10: // split
                case 100:  // edit
                    // For edit, delete and split, who is told depends on the report's new status
                    // and on whether the person responsible for that status, or the status itself,
                    // differs from the stored report read before the update.
                    switch ((Status)problemReport.StatusID)
                    {
                        case Status.New:
                        case Status.Assigned:
                            // A New or Assigned report with an investigator notifies only when the
                            // investigator or status changed; with a resolver but no investigator,
                            // only when the resolver or status changed; with neither, the assigner
                            // is always told.
                            if (problemReport.Investigator.Trim() != "")
                            {
                                if (InvestigatorOrStatusChanged(problemReport, uneditedProblemReport))
                                    address = problemReport.Investigator;
                            }
                            else if (problemReport.Resolver.Trim() != "")
                            {
                                if (ResolverOrStatusChanged(problemReport, uneditedProblemReport))
                                    address = problemReport.Resolver;
                            }
                            else
                                address = projectConfiguration.Assigner;
                            break;
                        case Status.Investigating:
                        case Status.Failed:
                            if (ResolverOrStatusChanged(problemReport, uneditedProblemReport))
                            {
                                if (problemReport.Resolver.Trim() != "")
                                    address = problemReport.Resolver;
                                else
                                    address = projectConfiguration.Assigner;
                            }
                            break;
                        case Status.Resolved:
                            if (VerifierOrStatusChanged(problemReport, uneditedProblemReport))
                            {
                                if (problemReport.Verifier.Trim() != "")
                                    address = problemReport.Verifier;
                                else
                                    address = projectConfiguration.Assigner;
                            }
                            break;
                        case Status.Verified:
                            // A verified report goes to the closer only when the status itself
                            // changed, so editing other fields of a verified report sends nothing.
                            if (StatusChanged(problemReport, uneditedProblemReport))
                                address = projectConfiguration.Closer;
                            break;
                    }
                    break;
                case 7: // Unlogged
                    break;
                case 8: // Spare
                    break;
            }

            // Any status not listed in the inner switch, and actions 7 and 8, leave address empty,
            // so nothing is queued.
            address = address.Trim();
            if (address != "")
            {
                text = address;
            }

            if (text != "")
            {
                StreamWriter sw;
                string filename = m_DatabaseLocation + "\\" + projectFolder + "\\notify.txt";
                // AppendText adds to an existing queue file and CreateText starts a new one, so
                // earlier queued lines are kept.
                if (File.Exists(filename))
                {
                    sw = File.AppendText(filename);
                }
                else
                {
                    sw = File.CreateText(filename);
                }

                // Each line has the form #<time>#;<number>;<address>; with the time in the "u"
                // sortable format; for report 42 and recipient user1, the line ends in ;42;user1;.
                string queueItem = "#" + DateTime.Now.ToString("u") + "#;" +
                    string.Format("{0};{1};", problemReport.Number.ToString(), text);
                sw.WriteLine(queueItem);
                sw.Close();
            }
        }

        /// <summary>
        /// True when the trimmed investigator or the status ID differs between the new and stored
        /// report; leading or trailing spaces alone do not count as a change.
        /// </summary>
        private bool InvestigatorOrStatusChanged(ProblemReport problemReport, ProblemReport uneditedProblemReport)
        {
            if (problemReport.Investigator.Trim() != uneditedProblemReport.Investigator.Trim())
                return true;
            return (problemReport.StatusID != uneditedProblemReport.StatusID);

        }

        /// <summary>
        /// Same test, applied to the resolver.
        /// </summary>
        private bool ResolverOrStatusChanged(ProblemReport problemReport, ProblemReport uneditedProblemReport)
        {
            if (problemReport.Resolver.Trim() != uneditedProblemReport.Resolver.Trim())
                return true;
            return (problemReport.StatusID != uneditedProblemReport.StatusID);
        }

        /// <summary>
        /// Same test, applied to the verifier.
        /// </summary>
        private bool VerifierOrStatusChanged(ProblemReport problemReport, ProblemReport uneditedProblemReport)
        {
            if (problemReport.Verifier.Trim() != uneditedProblemReport.Verifier.Trim())
                return true;
            return (problemReport.StatusID != uneditedProblemReport.StatusID);
        }

        /// <summary>
        /// Compares only the status IDs of the new and stored report.
        /// </summary>
        private bool StatusChanged(ProblemReport problemReport, ProblemReport uneditedProblemReport)
        {
            return (problemReport.StatusID != uneditedProblemReport.StatusID);
        }

        /// <summary>
        /// Removes a report lock only when LockedBy returns exactly username, including case.
        /// Returns "unlocked" when the lock was removed or never existed; otherwise returns the
        /// holder's name.
        /// </summary>
        public string UnlockProblemReport(string projectFolder, int problemReportNumber, string username)
        {
            string lockFilename = m_DatabaseLocation + "\\" + projectFolder + "\\" + problemReportNumber + ".lock";
            if (File.Exists(lockFilename))
            {
                string lockingUser = LockedBy(lockFilename);
                if (username == lockingUser)
                {
                    File.Delete(lockFilename);
                    return "unlocked";
                }

                return lockingUser;
            }

            return "unlocked";
        }

        /// <summary>
        /// Applies the same unlock rule to the project configuration lock.
        /// </summary>
        public string UnlockProjectConfiguration(string projectFolder, string username)
        {
            string configLockFilename = m_DatabaseLocation + "\\" + projectFolder + "\\ProjectConfiguration.xml.lock";
            if (File.Exists(configLockFilename))
            {
                string lockingUser = LockedBy(configLockFilename);
                if (username == lockingUser)
                {
                    File.Delete(configLockFilename);
                    return "unlocked";
                }

                return lockingUser;
            }

            return "unlocked";
        }

        /// <summary>
        /// Applies the same unlock rule to the lock on prtracker.key.
        /// </summary>
        public string UnlockSystemConfiguration(string username)
        {
            string systemConfigLockFilename = m_DatabaseLocation + "\\prtracker.key.lock";
            if (File.Exists(systemConfigLockFilename))
            {
                string lockingUser = LockedBy(systemConfigLockFilename);
                if (username == lockingUser)
                {
                    File.Delete(systemConfigLockFilename);
                    return "unlocked";
                }

                return lockingUser;
            }

            return "unlocked";
        }

        /// <summary>
        /// Runs sqlQuery as given against the project database and returns the DataTable, which
        /// reaches a remote caller as a serialized copy.
        /// </summary>
        public DataTable DoQuery(string sqlQuery, string projectFolder)
        {
            string configFilename = m_DatabaseLocation + "\\" + projectFolder + "\\ProjectConfiguration.xml";
            ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(configFilename);
            string databaseFilename = m_DatabaseLocation + "\\" + projectFolder + "\\" + projectFolder;
            if (projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
                databaseFilename += ".mdb";
            else
                databaseFilename += ".mdf";
            ProjectDb projectDb = new ProjectDb(databaseFilename);
            DataTable datatable = projectDb.DoQuery(sqlQuery);
            return datatable;
        }
        /// <summary>
        /// Runs sqlCommand against the project database and returns nothing to the caller.
        /// </summary>
        public void DoSqlCommand(string sqlCommand, string projectFolder)
        {
            string configFilename = m_DatabaseLocation + "\\" + projectFolder + "\\ProjectConfiguration.xml";
            ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(configFilename);
            string databaseFilename = m_DatabaseLocation + "\\" + projectFolder + "\\" + projectFolder;
            if (projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
                databaseFilename += ".mdb";
            else
                databaseFilename += ".mdf";
            ProjectDb projectDb = new ProjectDb(databaseFilename);
            projectDb.DoSqlCommand(sqlCommand);
        }

        /// <summary>
        /// Returns the single value ProjectDb gets for sqlCommand; to reach a remote caller, that
        /// value must be serializable.
        /// </summary>
        public object DoSqlExecuteScalar(string sqlCommand, string projectFolder)
        {
            string configFilename = m_DatabaseLocation + "\\" + projectFolder + "\\ProjectConfiguration.xml";
            ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(configFilename);
            string databaseFilename = m_DatabaseLocation + "\\" + projectFolder + "\\" + projectFolder;
            if (projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
                databaseFilename += ".mdb";
            else
                databaseFilename += ".mdf";
            ProjectDb projectDb = new ProjectDb(databaseFilename);
            object outObj = projectDb.DoSqlExecuteScalar(sqlCommand);
            return outObj;
        }

        /// <summary>
        /// Passes the project configuration and false to ProjectDb.UpdateDatabaseDesign on the
        /// project's database.
        /// </summary>
        public void UpdateDatabaseDesign(string projectFolder)
        {
            string configFilename = m_DatabaseLocation + "\\" + projectFolder + "\\ProjectConfiguration.xml";
            ProjectConfiguration projectConfiguration = Helper<ProjectConfiguration>.LoadFromXmlFile(configFilename);
            string databaseFilename = m_DatabaseLocation + "\\" + projectFolder + "\\" + projectFolder;
            if (projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
                databaseFilename += ".mdb";
            else
                databaseFilename += ".mdf";
            ProjectDb projectDb = new ProjectDb(databaseFilename);
            projectDb.UpdateDatabaseDesign(projectConfiguration, false);
        }

        /// <summary>
        /// Prunes DeletedProjectList in prtracker.key and saves the key. An entry is dropped when
        /// its folder lacks both database files or lacks the configuration file, or when
        /// ProjectFolderInUse reports the folder as taken.
        /// </summary>
        public void UpdateDeletedProjectList()
        {
            Key key = Key.Load(m_DatabaseLocation + "\\prtracker.key");
            // Walks from the end so that removing an entry does not shift the ones still to be
            // visited.
            for (int i = key.DeletedProjectList.Count -1; i >= 0; i--)
            {
                ProjectItem projectItem = key.DeletedProjectList[i];
                string mdbFilename = m_DatabaseLocation + "\\" + projectItem.Folder + "\\" + projectItem.Folder + ".mdb";
                string mdfFilename = m_DatabaseLocation + "\\" + projectItem.Folder + "\\" + projectItem.Folder + ".mdf";
                string projectConfigFilename = m_DatabaseLocation + "\\" + projectItem.Folder + "\\ProjectConfiguration.xml";
                if ((!File.Exists(mdbFilename) && !File.Exists(mdfFilename)) || !File.Exists(projectConfigFilename))
                {
                    key.DeletedProjectList.Remove(projectItem);
                }
                else if (key.ProjectFolderInUse(projectItem.Folder))
                {
                    key.DeletedProjectList.Remove(projectItem);
                }
            }
            key.Save(m_DatabaseLocation + "\\prtracker.key");

        }

        /// <summary>
        /// Answers "OK" without touching any file, so a successful call shows only that the remote
        /// object is reachable.
        /// </summary>
        public string VerifyConnection()
        {
            return "OK";
        }

        /// <summary>
        /// Reads the first line of a lock file and returns the text after the first " by ", which
        /// is where the Lock methods put the user name; "The project configuration is reserved by
        /// user1" gives user1.
        /// </summary>
        private string LockedBy(string lockFilename)
        {
            StreamReader sr = null;
            string lockingUser;

            try
            {
                sr = new StreamReader(lockFilename);
                string line = sr.ReadLine();
                // IndexOf returns -1 when " by " is absent, which makes fromIdx 3 and returns the
                // line from its fourth character.
                int fromIdx = line.IndexOf(" by ") + 4;
                lockingUser = line.Substring(fromIdx);
            }
            finally
            {
                sr.Close();
            }

            return lockingUser;
        }

        /// <summary>
        /// Copies the listed reports from one project into another. Each report is read from the
        /// source, adjusted to the destination's fields, added to the destination database, and
        /// then has its attachment files copied. problemSetListXml is a serialized List&lt;int&gt;
        /// of source report numbers.
        /// </summary>
        public void CopyProblemSet(string problemSetListXml, string sourceProjectFolder,
            string destProjectFolder, string copyPretext)
        {
            List<int> problemSetList = Helper<List<int>>.DeserializeXmlString(problemSetListXml);
            ProjectConfiguration srcProjCfg = GetProjectConfiguration(sourceProjectFolder);
            ProjectDb srcProjDb = GetProjectDb(sourceProjectFolder, srcProjCfg);
            ProjectConfiguration destProjCfg = GetProjectConfiguration(destProjectFolder);
            ProjectDb destProjDb = GetProjectDb(destProjectFolder, destProjCfg);

            foreach (int number in problemSetList)
            {
                ProblemReport problemReport = null;
                try
                {
                    problemReport = srcProjDb.GetPrData(number, srcProjCfg);
                    AdjustProblemReport(problemReport, srcProjCfg.ProblemReportConfiguration,
                        destProjCfg.ProblemReportConfiguration, copyPretext);
                    destProjDb.AddProblemReport(problemReport);
                    CopyAttachments(number, problemReport, sourceProjectFolder, destProjectFolder);
                }
                catch (Exception ex) // in case new problem report isn't saved properly
                {
                    // Any exception in the try leads to one more AddProblemReport call with the
                    // report as it stands, and attachments are not copied on that path. A second
                    // failure stops the whole copy, with the first exception as the inner one.
                    try
                    {
                        destProjDb.AddProblemReport(problemReport);
                    }
                    catch //throw original exception
                    {
                        throw new PrtrackerException("An error occured while adding a problem report", ex);

                    }
                }
            }
        }

        /// <summary>
        /// Prepares a copied report for the destination project: prepends the pretext to Details,
        /// shifts attachment and hyperlink start offsets by the inserted length, clears the number,
        /// and drops or trims field values the destination cannot hold.
        /// </summary>
        private void AdjustProblemReport(ProblemReport problemReport,
            ProblemReportConfiguration sourceCfg, ProblemReportConfiguration destCfg,
            string pretext)
        {
            // $N in the pretext becomes the source report number. For report 42, "Copied from #$N"
            // becomes "Copied from #42" (15 characters), and with the two newlines every Start
            // offset moves by 17.
            pretext = pretext.Replace("$N", problemReport.Number.ToString());
            // An empty pretext inserts nothing, so Details and all offsets are left unchanged.
            if (pretext != "")
            {
                problemReport.Details = pretext + "\n\n" + problemReport.Details;
                foreach (Attachment attachment in problemReport.Attachments)
                    attachment.Start += pretext.Length + 2;
                foreach (Hyperlink hyperlink in problemReport.Hyperlinks)
                    hyperlink.Start += pretext.Length + 2;
            }

            problemReport.Number = 0; // has no meaning in new database

            // Loops backward so that RemoveAt does not cause the field after a removed one to be
            // skipped.
            for (int i = problemReport.Fields.Count - 1; i >= 0; i--)
            {
                FieldSetting fieldSetting = problemReport.Fields[i];
                Field sourceField = sourceCfg.GetField(fieldSetting.Name);
                Field destField = destCfg.GetField(fieldSetting.Name);
                if (destField == null) // non-existent in destination project
                {
                    problemReport.Fields.RemoveAt(i);
                    continue;
                }
                // A field whose data type differs between the two projects is dropped rather than
                // converted.
                if (!sourceField.DataTypeMatches(destField.Type))
                {
                    problemReport.Fields.RemoveAt(i);
                    continue;
                }
                // A destination Length of 0 means no limit is checked; otherwise a longer value is
                // cut, so an 80-character value with Length 50 keeps its first 50 characters in
                // DbValue.
                if (destField.Length > 0 && fieldSetting.Value.Length > destField.Length)
                {
                    fieldSetting.DbValue = fieldSetting.Value.Substring(0, destField.Length);
                }
            }
        }

        /// <summary>
        /// Copies each attachment from Attachments\&lt;source number&gt; in the source project to
        /// Attachments\&lt;problemReport.Number&gt; in the destination, using Number as it stands
        /// after AddProblemReport. Each failure is logged and the remaining attachments are still
        /// copied.
        /// </summary>
        private void CopyAttachments(int sourceNumber, ProblemReport problemReport, string sourceProjectFolder,
            string destProjectFolder)
        {
            foreach (Attachment attachment in problemReport.Attachments)
            {
                try
                {
                    string sourceFilename = string.Format("{0}\\{1}\\Attachments\\{2}\\{3}",
                        DatabaseLocation, sourceProjectFolder, sourceNumber, attachment.Filename);
                    string destFilename = string.Format("{0}\\{1}\\Attachments\\{2}\\{3}",
                        DatabaseLocation, destProjectFolder, problemReport.Number, attachment.Filename);
                    Directory.CreateDirectory(Directory.GetParent(destFilename).ToString());
                    // File.Copy without overwrite throws if the destination file already exists;
                    // that exception is caught and logged below.
                    File.Copy(sourceFilename, destFilename);
                }
                catch (Exception ex)
                {
                    ExManager.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Deletes a report from the database and keeps its XML copy as &lt;number&gt;.xml.deleted.
        /// </summary>
        public void DeleteProblemReport(int prNumber, string projectFolder)
        {
            ProjectConfiguration projCfg = GetProjectConfiguration(projectFolder);
            ProjectDb projDb = GetProjectDb(projectFolder, projCfg);
            string xmlFilename = string.Format("{0}\\{1}\\Xml\\{2}.xml", m_DatabaseLocation, projectFolder, prNumber);
            // A report that was never read has no XML file yet: it is made first, as on reading.
            if (!File.Exists(xmlFilename))
                MakeMissingProblemReportXmlFiles(projectFolder);
            projDb.DeleteProblemReport(prNumber);
            // Copying with overwrite and then deleting acts as a rename that also replaces an
            // older .deleted file for the same number.
            string deletedXmlFilename = xmlFilename + ".deleted";
            File.Copy(xmlFilename, deletedXmlFilename, true);
            File.Delete(xmlFilename);
        }

        /// <summary>
        /// Deserializes the client's exception details, hands them with the project folder to a new
        /// ExceptionLogger, and returns that logger's result string.
        /// </summary>
        public string LogException(string exInfoXml, string projectFolder)
        {
            ExceptionInfo exInfo = Helper<ExceptionInfo>.DeserializeXmlString(exInfoXml);
            ExceptionLogger eLogger = new ExceptionLogger();
            return eLogger.LogException(exInfo, projectFolder);
        }

        public void InitNewProviderDatabase(string projectFolder, string databaseProvider)
        {

        }


        public void ConvertProblemSet(string projectFolder, string databaseProvider,
            int start, int count)
        {

        }

        public void DeleteDatabase(string password, string projectFolder, string databaseProvider)
        {

        }
    }
}
