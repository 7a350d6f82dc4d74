/*
 * These xUnit tests drive the email service's Program against real local SMTP and POP3 servers.
 * MailServers is a class fixture: it starts the servers once for the test class through a shell
 * script, stops them in Dispose, and reads delivered mail straight from the maildir files. xUnit
 * builds a new EmailServiceTests for each test, so its constructor clears the mailboxes and
 * rebuilds a database folder holding a key and one project, Demo. It then sets Program's static
 * DatabaseFolder and Key, which every Program call in the tests reads. Each test saves reports or
 * sends mail over SMTP, calls one Program method, and then checks the mailboxes, the database or
 * the log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Threading.Tasks;
using Fenrerix;
using Xunit;

/// <summary>
/// The local SMTP (port 2525) and POP3 (port 1110) servers of Fenrerix.EmailService/mail/mailservers.sh,
/// started before the tests and stopped after them.
/// </summary>
public class MailServers : IDisposable
{
	/// <summary>
	/// Fixed path, so each run reuses the same folder; it is passed to the script as its second
	/// argument.
	/// </summary>
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "fenrerix-email-tests");

	public MailServers()
	{
		// A folder left behind may still have running servers, so they are stopped before its
		// contents are deleted and the servers started fresh.
		if (Directory.Exists(Folder))
		{
			Run("stop");
			Directory.Delete(Folder, true);
		}
		// Because this asserts inside the fixture constructor, a nonzero exit from the script
		// fails every test in the class.
		Assert.Equal(0, Run("start"));
	}

	public void Dispose()
	{
		Run("stop");
	}

	int Run(string command)
	{
		// Runs bash from the test binary's folder (set below), so mailservers.sh must be copied
		// there; the call blocks until the script exits.
		ProcessStartInfo start = new ProcessStartInfo("bash", "mailservers.sh " + command + " " + Folder);
		start.UseShellExecute = false;
		start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
		Process process = Process.Start(start);
		process.WaitForExit();
		return process.ExitCode;
	}

	/// <summary>The messages in a user's mailbox, read or not.</summary>
	public string[] Messages(string user)
	{
		string maildir = Folder + "/mail/" + user;
		// Each user has a maildir with new and cur subfolders; no new folder means the user has
		// never received mail, so the result is empty rather than an exception.
		if (!Directory.Exists(maildir + "/new"))
			return new string[0];
		return Directory.GetFiles(maildir + "/new").Concat(Directory.GetFiles(maildir + "/cur"))
			.Select(File.ReadAllText).ToArray();
	}

	public void Clear()
	{
		// Removes each user's maildir but keeps the mail folder itself.
		foreach (string maildir in Directory.GetDirectories(Folder + "/mail"))
			Directory.Delete(maildir, true);
	}
}

public class EmailServiceTests : IClassFixture<MailServers>, IDisposable
{
	readonly MailServers m_Servers;
	readonly string m_DatabaseFolder = Path.Combine(Path.GetTempPath(), "fenrerix-email-db");
	readonly string m_LogFile;

	public EmailServiceTests(MailServers servers)
	{
		m_Servers = servers;
		// Clearing here means Messages sees only mail produced by the current test.
		m_Servers.Clear();
		if (Directory.Exists(m_DatabaseFolder))
			Directory.Delete(m_DatabaseFolder, true);
		Directory.CreateDirectory(m_DatabaseFolder + "/Demo");
		m_LogFile = m_DatabaseFolder + "/EmailService.log";
		ExManager.LogFilePath = m_LogFile;

		Key key = new Key();
		key.UserList.Add(NewUser(1, "alice", "alice@example.org"));
		key.UserList.Add(NewUser(2, "bob", "bob@example.org"));
		ProjectItem project = new ProjectItem();
		project.Name = "Demo";
		project.Folder = "Demo";
		key.ProjectList.Add(project);
		// Outgoing mail goes to the SMTP server on 2525; incoming mail is read over POP3 on 1110
		// with the prtracker account.
		MailSettings mail = key.EmailNofificationSettings;
		mail.EmailHost = "127.0.0.1";
		mail.Port = 2525;
		mail.IncommingPort = 1110;
		mail.EmailAccount = "prtracker";
		mail.EmailPassword = "pop3secret";
		mail.SenderEmail = "tracker@example.org";
		mail.ReadIncommingEmail = true;
		key.Save(m_DatabaseFolder + "/prtracker.key");

		ProjectConfiguration configuration = new ProjectConfiguration();
		configuration.Name = "Demo";
		configuration.Folder = "Demo";
		configuration.DatabaseProvider = "Microsoft.Jet.OLEDB.4.0";
		configuration.NotificationEnabled = true;
		configuration.DailyReminder = true;
		configuration.Assigner = "bob";
		configuration.Closer = "bob";
		// As the first test checks, for project Demo, report 1 titled "Crash on save", this
		// subject becomes "Demo #1: Crash on save".
		configuration.EmailSubject = "$P #$N: $T";
		configuration.EmailMessage = "Report $N was assigned to you.\n$D";
		Helper<ProjectConfiguration>.SaveToXmlFile(configuration, m_DatabaseFolder + "/Demo/ProjectConfiguration.xml");
		new PrtrackerInterface(m_DatabaseFolder).CreateDB("Demo");

		// Program reads these statics, so they are set only after the key, configuration and
		// database exist; the key is loaded back from disk, not reused from memory.
		Program.DatabaseFolder = m_DatabaseFolder;
		Program.Key = Key.Load(m_DatabaseFolder + "/prtracker.key");
	}

	public void Dispose()
	{
		Directory.Delete(m_DatabaseFolder, true);
	}

	static User NewUser(int id, string name, string address)
	{
		User user = new User();
		user.UserID = id;
		user.Username = name;
		user.EmailAddress = address;
		user.IsActive = true;
		return user;
	}

	void SaveNewReport(string title, string details, string assignee)
	{
		ProblemReport report = new ProblemReport();
		report.Title = title;
		report.Details = details;
		report.Investigator = assignee;
		report.AssignedTo = assignee;
		new PrtrackerInterface(m_DatabaseFolder).SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(report), "Demo", "bob", 1);
	}

	static void Mail(string body, params System.Net.Mail.Attachment[] attachments)
	{
		// The mail server delivers this to the prtracker mailbox, which the incoming-mail tests
		// inspect.
		MailMessage message = new MailMessage("someone@example.org", "prtracker@example.org", "A problem", body);
		foreach (System.Net.Mail.Attachment attachment in attachments)
			message.Attachments.Add(attachment);
		new SmtpClient("127.0.0.1", 2525).Send(message);
	}

	[Fact]
	public void SavedAssignmentMailsTheAssigneeTheFilledInSubjectAndBody()
	{
		SaveNewReport("Crash on save", "It crashes.", "alice");

		// After a successful run, neither notify.txt nor sending.txt may remain in the project
		// folder.
		Assert.True(Program.NotifyUsersOfNewAssignments());

		string mail = Assert.Single(m_Servers.Messages("alice"));
		Assert.Contains("To: alice@example.org", mail);
		Assert.Contains("Subject: Demo #1: Crash on save", mail);
		Assert.Contains("Report 1 was assigned to you.", mail);
		Assert.Contains("It crashes.", mail);
		Assert.False(File.Exists(m_DatabaseFolder + "/Demo/notify.txt"));
		Assert.False(File.Exists(m_DatabaseFolder + "/Demo/sending.txt"));
	}

	[Fact]
	public void DailyReminderListsTheReportsAssignedToTheUser()
	{
		SaveNewReport("First", "", "alice");
		SaveNewReport("Second", "", "bob");
		SaveNewReport("Third", "", "alice");

		// The three reports get numbers 1 to 3; alice holds 1 and 3, so her reminder counts 2 and
		// leaves out bob's Second.
		Program.NotifyUsersOfDailyReminder();

		string mail = Assert.Single(m_Servers.Messages("alice"));
		Assert.Contains("There are 2 problem reports waiting for your attention.", mail);
		Assert.Contains("PROJECT: Demo (2)", mail);
		Assert.Contains("#1 First", mail);
		Assert.Contains("#3 Third", mail);
		Assert.DoesNotContain("Second", mail);
	}

	[Fact]
	public void MailedProblemReportBecomesANewReportWithItsAttachment()
	{
		ExtendedProblemReport report = new ExtendedProblemReport();
		report.ProjectFolder = "Demo";
		report.Title = "Mailed in";
		report.Details = "Found by a customer.";
		Mail(Helper<ExtendedProblemReport>.SerializeToXmlString(report),
			new System.Net.Mail.Attachment(new MemoryStream(new byte[] { 0, 1, 2, 255 }), "dump.bin"));

		// The report is expected to get number 1, its attachment is expected under Attachments/1,
		// and the message is expected to leave the mailbox.
		Program.ReadEmailProblemReports();

		PrtrackerInterface prtrackerInterface = new PrtrackerInterface(m_DatabaseFolder);
		Assert.Equal(1, prtrackerInterface.GetLastPrNumber("Demo"));
		ProblemReport saved = Helper<ProblemReport>.DeserializeXmlString(prtrackerInterface.GetProblemReportXml(1, "Demo"));
		Assert.Equal("Mailed in", saved.Title);
		Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(m_DatabaseFolder + "/Demo/Attachments/1/dump.bin"));
		Assert.Empty(m_Servers.Messages("prtracker"));
	}

	// With the account's "Use SSL", the mailbox is read over TLS: the service opens with a TLS
	// handshake (first byte 22) instead of waiting for a plain POP3 greeting.
	[Fact]
	public void IncomingMailIsReadOverTlsWhenTheAccountUsesSsl()
	{
		// Port 0 lets the system pick a free port; this listener only records the first byte the
		// service sends.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Program.Key.EmailNofificationSettings.EnableSSL = true;
		Program.Key.EmailNofificationSettings.IncommingPort = ((IPEndPoint)listener.LocalEndpoint).Port;
		Task<int> firstByte = Task.Run(() =>
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				// Bounds the wait if the service sends nothing, so the task ends instead of
				// hanging.
				client.ReceiveTimeout = 5000;
				return client.GetStream().ReadByte();
			}
		});

		Program.ReadEmailProblemReports();

		// Stopping the listener after the read releases the port.
		listener.Stop();
		Assert.Equal(22, firstByte.Result);
	}

	[Fact]
	public void MessageThatIsNotAProblemReportIsSkippedAndLogged()
	{
		Mail("Hello, just saying hi.");

		Program.ReadEmailProblemReports();

		// The plain-text body fails XML deserialization, so no report is numbered.
		Assert.Equal(0, new PrtrackerInterface(m_DatabaseFolder).GetLastPrNumber("Demo"));
		Assert.Contains("There is an error in XML document", File.ReadAllText(m_LogFile));
		// it stays in the mailbox, not lost
		Assert.Single(m_Servers.Messages("prtracker"));
	}
}
