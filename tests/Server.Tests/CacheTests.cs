using System;
using System.IO;
using Fenrerix;
using Xunit;

/// <summary>The server program and the web service, started once for all the classes that use them.</summary>
[CollectionDefinition("Server hosts")]
public class ServerHostsCollection : ICollectionFixture<ServerHosts>
{
}

/// <summary>
/// The client's cache (CacheManager) against the server program, connected in network mode as the
/// client connects with its settings, its cache folder given as /c gives it.
/// </summary>
[Collection("Server hosts")]
public class CacheTests : IDisposable
{
	readonly string m_Folder = Path.Combine(Path.GetTempPath(), "CacheTests-" + Guid.NewGuid().ToString("N"));
	readonly string m_CacheFolder;

	public CacheTests(ServerHosts hosts)
	{
		if (Program.Text == null)
			Program.Text = new PrtrackerStrings();
		m_CacheFolder = Path.Combine(m_Folder, "Cache");
		CommandLineSettings.SettingsPath = Path.Combine(m_Folder, "Settings.xml");
		CommandLineSettings.CacheFolder = m_CacheFolder;
		CacheManager.CacheFolder = m_CacheFolder;
		Program.Settings = new Settings();
		Program.Settings.ConnectionMode = ConnectionMode.ClientServer;
		Program.Settings.ServerName = "127.0.0.1";
		Program.Settings.RemotingProtocol = "TCP";
		Program.Settings.ChannelNumber = hosts.Port;
		// As the client's start hands them on.
		FieldsRevisionManager.ClientFieldsRevisions = Program.Settings.ClientFieldsRevisions;
		CacheManager.CachedAttachments = Program.CacheSettings.CachedAttachments;
		Program.OperationMode = OperationMode.Online;
		Assert.True(Program.ConnectWithSettings());
	}

	public void Dispose()
	{
		CommandLineSettings.SettingsPath = null;
		CommandLineSettings.CacheFolder = null;
		Directory.Delete(m_Folder, true);
	}

	// As the report form saves: stamped with the time of the change.
	static void Save(IPrtrackerServer server, string folder, ProblemReport report, Fenrerix.Action action)
	{
		report.ModDate = DateTime.Now;
		server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(report), folder, "alice", (int)action);
	}

	string CachedTitle(string folder, int number, ProjectConfiguration configuration)
	{
		return new ProjectDb(string.Format(@"{0}\{1}\{1}.mdb", m_CacheFolder, folder)).GetPrData(number, configuration).Title;
	}

	[Fact]
	public void TheCacheTakesTheServersChangedReportsByChecksumsAndWorksOfflineAfterwards()
	{
		// The key file and the project's configuration come into the cache as the client's start brings them.
		Program.Server.PutFile("prtracker.key", File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP", "prtracker.key")));
		CacheManager.UpdateDBFile("prtracker.key");
		Program.Key = Key.Load(Program.DatabaseFolder + @"\prtracker.key");
		ServerTests.CreateProject(Program.Server, "Cached");
		ProblemReport first = new ProblemReport();
		first.Title = "First";
		Save(Program.Server, "Cached", first, Fenrerix.Action.Originate);
		CacheManager.UpdateDBFile(@"Cached\ProjectConfiguration.xml");
		ProjectConfiguration configuration = Project.GetProjectConfiguration("Cached");

		// The first update brings the whole database; the fields revision it has is kept in the settings file.
		CacheManager.UpdateMdbFile(@"Cached\Cached.mdb", configuration);
		Assert.Equal("First", CachedTitle("Cached", 1, configuration));
		Assert.Contains(Helper<Settings>.LoadFromXmlFile(CommandLineSettings.SettingsPath).ClientFieldsRevisions, r => r.ProjectFolder == "Cached");

		// Another client changes report 1 and adds report 2 on the server: the next update takes both by their checksums.
		first = Helper<ProblemReport>.DeserializeXmlString(Program.Server.GetProblemReportXml(1, "Cached"));
		first.Title = "First, changed";
		Save(Program.Server, "Cached", first, Fenrerix.Action.Modify);
		ProblemReport second = new ProblemReport();
		second.Title = "Second";
		Save(Program.Server, "Cached", second, Fenrerix.Action.Originate);
		CacheManager.UpdateMdbFile(@"Cached\Cached.mdb", configuration);
		Assert.Equal("First, changed", CachedTitle("Cached", 1, configuration));
		Assert.Equal("Second", CachedTitle("Cached", 2, configuration));

		// Offline (the connect dialog's "Work Offline"), the reports are read from the cache, which no
		// longer follows the server.
		IPrtrackerServer server = Program.Server;
		Program.WorkOffline();
		second = Helper<ProblemReport>.DeserializeXmlString(server.GetProblemReportXml(2, "Cached"));
		second.Title = "Second, changed";
		Save(server, "Cached", second, Fenrerix.Action.Modify);
		CacheManager.UpdateMdbFile(@"Cached\Cached.mdb", configuration);
		Assert.Equal("Second", Program.GetProblemReport(2, "Cached").Title);
	}

	// Attachments go up and come down in chunks of 100 KB; the cache keeps them within the size that
	// its settings (read again from the cache folder) allow, dropping the one registered longest ago.
	[Fact]
	public void AttachmentsComeDownInChunksAndTheOldestLeavesTheCacheBeyondItsSize()
	{
		CacheSettings cacheSettings = new CacheSettings();
		cacheSettings.AttachmentCacheSize = 1;
		Helper<CacheSettings>.SaveToXmlFile(cacheSettings, m_CacheFolder + @"\CacheSettings.xml");
		Program.ReadCacheSettings();
		byte[] content = new byte[600 * 1024 + 123];
		new Random(7).NextBytes(content);
		Directory.CreateDirectory(m_CacheFolder + @"\Attached\Attachments\1");
		foreach (string name in new string[] { "old.bin", "new.bin" })
		{
			string relativePathname = @"Attached\Attachments\1\" + name;
			File.WriteAllBytes(m_CacheFolder + @"\" + relativePathname, content);
			CacheManager.UploadFile(relativePathname);
			File.Delete(m_CacheFolder + @"\" + relativePathname);
			CacheManager.UpdateAttachment(relativePathname);
			Assert.Equal(content, File.ReadAllBytes(m_CacheFolder + @"\" + relativePathname));
		}

		Assert.False(File.Exists(m_CacheFolder + @"\Attached\Attachments\1\old.bin"));
		AttachmentDetails cached = Assert.Single(Helper<CacheSettings>.LoadFromXmlFile(m_CacheFolder + @"\CacheSettings.xml").CachedAttachments);
		Assert.Equal(@"Attached\Attachments\1\new.bin", cached.RelativePathname);
	}

	// A server that no longer answers (the TCP channel, as network mode runs under Mono) is a lost
	// connection, which takes the client offline, not a failed download.
	[Fact]
	public void AServerThatNoLongerAnswersIsALostConnection()
	{
		System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		Program.Server = new NetworkServiceInterface("127.0.0.1", "TCP", port, "PrtrackerServer");

		Assert.Throws<LostConnection>(() => CacheManager.UpdateDBFile("prtracker.key"));
	}
}
