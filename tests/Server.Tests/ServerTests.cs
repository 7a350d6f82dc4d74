/*
 * Starts the server program on a free loopback port and the web service in front of it, each
 * reading a Settings.xml that is written here. The start waits until both answer, and the end
 * restores any settings that were already on the machine. A collection fixture shares one
 * ServerHosts across the test classes. Connect gives a connector for network or web mode, and most
 * ServerTests run each case in both modes. ExManagerTests checks only the log file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web.Services.Protocols;
using Fenrerix;
using Xunit;

/// <summary>
/// The server program (bin/Fenrerix.Server.exe) on a free port of 127.0.0.1 and the web service
/// (Fenrerix.WebServices/webservice.sh: nginx + fastcgi-mono-server4 on 127.0.0.1:8769) in front of it, both
/// reading the Settings.xml that is laid down here, started before the tests and stopped after them.
/// </summary>
public class ServerHosts : IDisposable
{
	/// <summary>
	/// The folder is fixed and shared by every test in the collection. It is wiped when the fixture
	/// starts and deleted when it ends.
	/// </summary>
	public readonly string DatabaseFolder = Path.Combine(Path.GetTempPath(), "fenrerix-server-db");
	/// <summary>
	/// The port in this URL must match the one the web service script listens on.
	/// </summary>
	public readonly string WebServiceUrl = "http://127.0.0.1:8769/prtracker.asmx";
	public int Port;
	/// <summary>
	/// m_WebRun is handed to the web service script as its working folder for both start and stop.
	/// </summary>
	readonly string m_Root, m_WebRun = Path.Combine(Path.GetTempPath(), "fenrerix-server-web");
	/// <summary>
	/// The server reads this machine-wide file. Any copy already there is saved as .saved and put
	/// back in Dispose.
	/// </summary>
	readonly string m_SettingsFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/PR-Tracker/Settings.xml";
	readonly Process m_Server;

	public ServerHosts()
	{
		m_Root = AppDomain.CurrentDomain.BaseDirectory;
		// BaseDirectory ends with a slash, and GetDirectoryName of "/a/b/" returns "/a/b", so the
		// slash is trimmed on each step to move up one level. If the solution file is never found,
		// GetDirectoryName ends up returning null and Path.Combine throws.
		while (!File.Exists(Path.Combine(m_Root, "Fenrerix.sln")))
			m_Root = Path.GetDirectoryName(m_Root.TrimEnd('/'));
		if (Directory.Exists(DatabaseFolder))
			Directory.Delete(DatabaseFolder, true);
		Directory.CreateDirectory(DatabaseFolder);
		// The programs' fixed error-report URLs name these hosts: they point at this machine, where
		// nginx listens on port 80 too.
		const string hosts = "127.0.0.1 www.bugdesk.example exceptions.example www.errorlog.example www.errorreports.example";
		// The hosts line is appended only when the file does not already contain it whole, so
		// repeated runs add it once. This needs write access to /etc/hosts.
		if (!File.ReadAllText("/etc/hosts").Contains(hosts))
			File.AppendAllText("/etc/hosts", hosts + "\n");

		// Port 0 lets the system pick a free port. The listener stops at once so that the server
		// can bind that port.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();

		Settings settings = new Settings();
		settings.DatabaseFolder = DatabaseFolder;
		settings.ServerName = "127.0.0.1";
		settings.ChannelNumber = Port;
		// TCP: Mono's HTTP remoting channel can't return a DateTime (GetFileDateTime) in SOAP.
		settings.RemotingProtocol = "TCP";
		Directory.CreateDirectory(Path.GetDirectoryName(m_SettingsFile));
		if (File.Exists(m_SettingsFile))
			File.Copy(m_SettingsFile, m_SettingsFile + ".saved", true);
		Helper<Settings>.SaveToXmlFile(settings, m_SettingsFile);

		// MONO_IOMAP=all lets the server's backslash paths work on this file system.
		ProcessStartInfo start = new ProcessStartInfo("mono", Path.Combine(m_Root, "bin", "Fenrerix.Server.exe"));
		start.UseShellExecute = false;
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		m_Server = Process.Start(start);
		WebService("start");
		// WaitFor connects to the server's port until it accepts and fetches the WSDL until the
		// web service answers, so no test starts before both are up.
		WaitFor(() => new TcpClient("127.0.0.1", Port).Close());
		WaitFor(() => new WebClient().DownloadString(WebServiceUrl + "?wsdl"));
	}

	public void Dispose()
	{
		// The web front is stopped before the server it talks to is killed.
		WebService("stop");
		m_Server.Kill();
		m_Server.WaitForExit();
		File.Delete(m_SettingsFile);
		if (File.Exists(m_SettingsFile + ".saved"))
			File.Move(m_SettingsFile + ".saved", m_SettingsFile);
		Directory.Delete(DatabaseFolder, true);
	}

	void WebService(string command)
	{
		ProcessStartInfo start = new ProcessStartInfo("sh", Path.Combine(m_Root, "Fenrerix.WebServices", "webservice.sh") + " " + command + " " + m_WebRun);
		start.UseShellExecute = false;
		Process.Start(start).WaitForExit();
	}

	/// <summary>
	/// WaitFor retries every 500 ms and rethrows the last error on the attempt with i == 120. That
	/// allows 121 attempts with about 60 s of sleeps in between.
	/// </summary>
	static void WaitFor(System.Action ready)
	{
		for (int i = 0; ; i++)
		{
			try { ready(); return; }
			catch (Exception) { if (i == 120) throw; }
			Thread.Sleep(500);
		}
	}

	/// <summary>A client connector as the client builds it for network mode or for web mode.</summary>
	public IPrtrackerServer Connect(string mode)
	{
		// Any mode other than "Network" gives the web connector.
		if (mode == "Network")
			return new NetworkServiceInterface("127.0.0.1", "TCP", Port, "PrtrackerServer");
		return new WebServiceInterface(WebServiceUrl);
	}
}

[Collection("Server hosts")]
public class ServerTests
{
	readonly ServerHosts m_Hosts;

	public ServerTests(ServerHosts hosts)
	{
		m_Hosts = hosts;
	}

	/// <summary>Creates a project as the client does: uploads its configuration, then has the server create the database.</summary>
	internal static void CreateProject(IPrtrackerServer server, string folder, params Field[] fields)
	{
		// The given fields are added to the configuration's own fields. The configuration is
		// uploaded as UTF-8 XML before CreateDB, because CreateDB receives only the folder name.
		ProjectConfiguration configuration = new ProjectConfiguration();
		configuration.ProblemReportConfiguration.Fields.AddRange(fields);
		configuration.Name = folder;
		configuration.Folder = folder;
		configuration.DatabaseProvider = "Microsoft.Jet.OLEDB.4.0";
		byte[] xml = System.Text.Encoding.UTF8.GetBytes(Helper<ProjectConfiguration>.SerializeToXmlString(configuration));
		server.PutFile(folder + @"\ProjectConfiguration.xml", xml);
		server.CreateDB(folder);
	}

	[Theory]
	[InlineData("Network")]
	[InlineData("Web")]
	public void ConnectsAndReadsTheServerVersion(string mode)
	{
		IPrtrackerServer server = m_Hosts.Connect(mode);

		Assert.Equal("OK", server.VerifyConnection());
		// The server must report the same version as the assembly holding PrtrackerInterface, so
		// both come from the same build.
		Assert.Equal(typeof(PrtrackerInterface).Assembly.GetName().Version.ToString(), server.GetServerVersion());
	}

	[Theory]
	[InlineData("Network")]
	[InlineData("Web")]
	public void CreatesAProjectThenSavesAndReadsAProblemReport(string mode)
	{
		IPrtrackerServer server = m_Hosts.Connect(mode);
		// Each mode gets its own folder name, because both theory cases run against the one
		// database folder the collection shares.
		string folder = mode + "Reports";
		CreateProject(server, folder);
		Assert.True(server.DatabaseFileExists(folder + @"\" + folder + ".mdb"));

		ProblemReport report = new ProblemReport();
		report.Title = "Crash on save";
		report.Details = "It crashes.";
		server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(report), folder, "alice", (int)Fenrerix.Action.Originate);

		// In a new project the first report saved gets number 1.
		int number = server.GetLastPrNumber(folder);
		Assert.Equal(1, number);
		ProblemReport read = Helper<ProblemReport>.DeserializeXmlString(server.GetProblemReportXml(number, folder));
		Assert.Equal("Crash on save", read.Title);
		Assert.Equal("It crashes.", read.Details);
	}

	[Theory]
	[InlineData("Network")]
	[InlineData("Web")]
	public void ALockTakenByOneClientShowsItsOwnerToAnother(string mode)
	{
		// There are two separate connectors, so the lock is held on behalf of one client and seen
		// by the other.
		IPrtrackerServer alice = m_Hosts.Connect(mode), bob = m_Hosts.Connect(mode);
		string folder = mode + "Locks";
		CreateProject(alice, folder);

		// A lock call returns "locked" when it takes the lock and returns the holder's name when
		// another user already has it.
		Assert.Equal("locked", alice.LockProblemReport(folder, 1, "alice", false));
		Assert.Equal("alice", bob.LockProblemReport(folder, 1, "bob", false));

		alice.UnlockProblemReport(folder, 1, "alice");
		Assert.Equal("locked", bob.LockProblemReport(folder, 1, "bob", false));
	}

	[Fact]
	public void AServerErrorReachesTheNetworkClientAsItsOwnType()
	{
		IPrtrackerServer server = m_Hosts.Connect("Network");
		CreateProject(server, "NetworkErrors");

		// Report 7 does not exist in the fresh project. In network mode the server's own exception
		// type reaches the caller.
		Assert.Throws<ProblemReportDoesntExist>(() => server.GetProblemReportXml(7, "NetworkErrors"));
	}

	[Fact]
	public void AServerErrorReachesTheWebClientAsASoapFaultThatNamesIt()
	{
		IPrtrackerServer server = m_Hosts.Connect("Web");
		CreateProject(server, "WebErrors");

		// In web mode the error arrives as a SoapException whose message contains the server's
		// exception type name.
		SoapException ex = Assert.Throws<SoapException>(() => server.GetProblemReportXml(7, "WebErrors"));
		Assert.Contains("ProblemReportDoesntExist", ex.Message);
	}

	[Fact]
	public void AnErrorReportPostedToTheExceptionServiceIsFiledOnceAndTheResponseComesBack()
	{
		IPrtrackerServer server = m_Hosts.Connect("Network");
		// The exceptions project as the client creates it, from the configuration that its setup installs.
		ProjectConfiguration exceptions = Helper<ProjectConfiguration>.LoadFromXmlFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP", "ExceptionCollectorConfiguration.xml"));
		CreateProject(server, "Exceptions", exceptions.ProblemReportConfiguration.Fields.ToArray());
		// The client's own URL, which this machine points at the local web service.
		ExManager.ExceptionLoggerAsmx = "http://www.bugdesk.example/ExceptionManagementService/ExceptionLogger.asmx";
		ExManager.PrtrackerProjectFolder = "Exceptions";
		ExceptionInfo exInfo = new ExceptionInfo();
		exInfo.Message = "Object reference not set to an instance of an object.";
		exInfo.Product = "Fenrerix";
		exInfo.Version = "6.0.0.0";
		exInfo.Trace = "at Fenrerix.ProblemListForm.Open()";

		// The first post files report 1 and returns an empty string, because no response has been
		// published yet.
		Assert.Equal("", ExManager.PostException(exInfo));
		ProblemReport report = Helper<ProblemReport>.DeserializeXmlString(server.GetProblemReportXml(1, "Exceptions"));
		Assert.Equal(exInfo.Message, report.Title);
		// Setting a response and publishing it makes the next post of the same exception return
		// that text.
		report.GetFieldSetting("Response").DbValue = "Fixed in 6.0.1";
		report.GetFieldSetting("Publish Response").DbValue = true;
		server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(report), "Exceptions", "bob", (int)Fenrerix.Action.Modify);

		// The second post returns the published response. It files no new report, since the last
		// number is still 1, and it raises the occurrence count to 2, which is stored as a float.
		Assert.Equal("Fixed in 6.0.1", ExManager.PostException(exInfo));
		Assert.Equal(1, server.GetLastPrNumber("Exceptions"));
		report = Helper<ProblemReport>.DeserializeXmlString(server.GetProblemReportXml(1, "Exceptions"));
		Assert.Equal(2.0f, report.GetFieldSetting("Occurance Count").DbValue);
	}
}

public class ExManagerTests
{
	[Fact]
	public void TheLogFileGetsTheExceptionWithItsEventsAndAMessageWithBraces()
	{
		// The log is deleted before and after the test, so the checked text comes only from this
		// test.
		string log = Path.Combine(Path.GetTempPath(), "fenrerix-exmanager.log");
		File.Delete(log);
		ExManager.LogFilePath = log;
		ExManager.AddEvent("Open project {0}", "Demo");
		// The message contains braces and is passed with no arguments; the test expects it logged
		// word for word.
		ExManager.LogMessage("Configuration {RemotingProtocol=TCP}");
		try { throw new InvalidOperationException("Query failed"); }
		catch (Exception ex) { ExManager.LogException(ex); }

		string text = File.ReadAllText(log);
		Assert.Contains("Configuration {RemotingProtocol=TCP}", text);
		Assert.Contains("Query failed", text);
		Assert.Contains("Open project Demo", text);
		File.Delete(log);
	}
}
