/*
 * Each test starts from a server Settings.xml that marks the server as not yet configured, with a
 * free loopback port as the channel. Any copy already on the machine is saved first. The tests run
 * SetupHelper steps and check their effects on the port, the firewall, the saved settings and the
 * email service. Dispose stops both services, removes the Windows records folder, restores the
 * saved settings and deletes the database folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using Fenrerix;
using NetFwTypeLib;
using Xunit;

/// <summary>
/// The client's setup steps on this machine: the services are the suite's own programs, copied beside
/// the tests, the firewall and the services' records are the stand-ins' (stubs/NetFwTypeLib,
/// stubs/WindowsAdministration). Each test lays down a server's Settings.xml and removes it, stops
/// the services and removes the records after.
/// </summary>
public class SetupTests : IDisposable
{
	readonly string m_SettingsFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/PR-Tracker/Settings.xml";
	readonly string m_Windows = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/Windows";
	readonly string m_DatabaseFolder = Path.Combine(Path.GetTempPath(), "fenrerix-setup-db");

	public SetupTests()
	{
		if (Program.Text == null)
			Program.Text = new PrtrackerStrings();
		ExManager.LogFilePath = Path.Combine(Path.GetTempPath(), "fenrerix-setup.log");
		Directory.CreateDirectory(m_DatabaseFolder);
		Directory.CreateDirectory(Path.GetDirectoryName(m_SettingsFile));
		if (File.Exists(m_SettingsFile))
			File.Copy(m_SettingsFile, m_SettingsFile + ".saved", true);
		// Service and firewall records left by an earlier run are removed, so each test starts
		// without them.
		if (Directory.Exists(m_Windows))
			Directory.Delete(m_Windows, true);

		// The system picks a free port, and the listener is stopped before the server needs to
		// bind it.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Program.Settings = new Settings();
		Program.Settings.ChannelNumber = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		Program.Settings.IsServer = true;
		Program.Settings.DatabaseFolder = m_DatabaseFolder;
		Program.Settings.ServerName = "127.0.0.1";
		Program.Settings.RemotingProtocol = "TCP";
		Program.Settings.ServerConfigurationState = ServerConfiguration.ServerHaventBeenConfigured;
		// This writes the settings above to the machine-wide file that the tests later read back.
		Program.SaveSettings();
	}

	public void Dispose()
	{
		// Both services are stopped whichever test ran, waiting up to 10 each.
		SetupHelper.StopService("PR-Tracker Server", 10);
		SetupHelper.StopService("PR-Tracker Email Service", 10);
		if (Directory.Exists(m_Windows))
			Directory.Delete(m_Windows, true);
		File.Delete(m_SettingsFile);
		if (File.Exists(m_SettingsFile + ".saved"))
			File.Move(m_SettingsFile + ".saved", m_SettingsFile);
		Directory.Delete(m_DatabaseFolder, true);
	}

	[Fact]
	public void TheServerConfigurationForTheNetworkChannelStartsTheServerOpensItsPortAndIsSaved()
	{
		frmHowToConnect answers = new frmHowToConnect();
		answers.chkNetworkClient.Checked = true;

		// The answers select the network client, so ConfigureServer sets up the network channel,
		// and the loop that follows waits up to about 30 s for the server to accept on its
		// channel.
		SetupHelper.ConfigureServer(answers);

		for (int i = 0; ; i++)
		{
			try { new TcpClient("127.0.0.1", Program.Settings.ChannelNumber).Close(); break; }
			catch (SocketException) { if (i == 60) throw; }
			Thread.Sleep(500);
		}
		Assert.True(new WindowsFirewallController().IsPortEnabled(7699, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP));
		// The state is read back from the file rather than from Program.Settings, which shows that
		// the configured state was saved.
		Assert.Equal(ServerConfiguration.ServerIsConfigured, Helper<Settings>.LoadFromXmlFile(m_SettingsFile).ServerConfigurationState);
	}

	[Fact]
	public void TheFirstRunsEmailServiceStepLeavesTheServiceRunning()
	{
		SetupHelper.ActivateEmailService();

		Assert.Equal(ServiceControllerStatus.Running, new ServiceController("PR-Tracker Email Service").Status);
	}
}
