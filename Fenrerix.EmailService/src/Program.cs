/*
 * Runs a Windows service that sends and receives problem-report email for the projects listed in
 * the prtracker.key file. Main loads Settings.xml and the key, logs the mail configuration,
 * removes leftover sending.txt files and then hands control to EmailService.
 * ReadEmailProblemReports pulls problem-report XML and attachments from a POP3 mailbox into
 * project folders. NotifyUsersOfNewAssignments drains each project's notify.txt queue into
 * rendered template mails, and NotifyUsersOfDailyReminder mails each user a list of reports
 * assigned to them. All of these read the static DatabaseFolder and Key set by Main, so Main's
 * setup must run before any of them.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.ServiceProcess;
using System.Diagnostics;
using System.ComponentModel;
using System.Configuration.Install;
using Fenrerix;

namespace Fenrerix
{
	/// <summary>
	/// Static state shared by the service's mail passes; both notify methods reload Key from disk,
	/// so later readers see the newest load.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Copied from Settings by ReadSettings.
		/// </summary>
		public static ConnectionMode ConnectionMode;
		/// <summary>
		/// Root of every project path; files are built as DatabaseFolder\ProjectFolder\name.
		/// </summary>
		public static string DatabaseFolder;
		/// <summary>
		/// Users, projects and email settings loaded from prtracker.key in DatabaseFolder.
		/// </summary>
		public static Key Key;
		public static PrtrackerStrings Text;
		public static bool NotifyingUsers = false;
		/// <summary>
		/// The service instance that Main passes to ServiceBase.Run.
		/// </summary>
		public static EmailService emailService;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main(string[] arguments)
		{
			// Any startup failure is written to the event log and the log file, and Main then
			// returns without running the service.
			try
			{
				ExManager.LogFilePath = CommonAppDataFolder + @"\Prtracker.EmailService.log";
				ExManager.LogFileSizeLimit = 1000;
				ExManager.LogMessage("**** Starting Email Service ****");
				global::AssemblyInfo assemblyInfo = new global::AssemblyInfo();
				ExManager.LogMessage("Email Service version=" + assemblyInfo.Version);
				ExManager.LogMessage(ExManager.GetWindowsVersion());
				ExManager.LogMessage("ServiceUserIdentity=" + ServiceUser);
				// Must run before DatabaseFolder is read, since it replaces the default Settings
				// instance.
				ReadSettings();
				Text = new PrtrackerStrings();
				DatabaseFolder = Settings.DatabaseFolder;
				// Everything after this, including DeleteSendingFiles, reads Key.
				Key = Key.Load(DatabaseFolder + "\\prtracker.key");
				// These checks only log; a missing host or sender is acted on later by
				// NotifyUsersOfNewAssignments.
				if (Key.EmailNofificationSettings != null)
				{
					if (Key.EmailNofificationSettings.EmailHost != null)
						ExManager.LogMessage("EmailHost=" + Key.EmailNofificationSettings.EmailHost);
					else
						ExManager.LogMessage("EmailHost=");
					if (Key.EmailNofificationSettings.SenderEmail != null)
						ExManager.LogMessage("FromEmailAddress=" + Key.EmailNofificationSettings.SenderEmail);
					else
						ExManager.LogMessage("FromEmailAddress=");
				}
				LogUsersWithNoEmailAddressSpecified();
				LogProjectEmailSettings();
				// A sending.txt left by an interrupted send is removed here, so its records are
				// dropped rather than sent.
				DeleteSendingFiles();
				emailService = new EmailService();
				// ServiceBase.Run blocks until the service stops.
				ServiceBase[] ServicesToRun = new ServiceBase[]{emailService};
				ServiceBase.Run(ServicesToRun);
			}
			catch (Exception ex)
			{
				ExManager.WriteEventLogEntry(ex);
				ExManager.LogException(ex);
			}
		}
		/// <summary>
		/// For each project in Key.ProjectList, deletes the sending.txt file if it exists; for
		/// example DatabaseFolder C:\Db and folder Proj give C:\Db\Proj\sending.txt.
		/// </summary>
		private static void DeleteSendingFiles()
		{
			foreach (ProjectItem projectItem in Key.ProjectList)
			{
				String ProjectName = projectItem.Name;
				String ProjectFolder = projectItem.Folder;
				String messageFilePath = String.Format("{0}\\{1}\\{2}", DatabaseFolder, ProjectFolder, "sending.txt");
				if (File.Exists(messageFilePath))
				{
					File.Delete(messageFilePath);
				}
			}
		}
		/// <summary>
		/// Common application data folder for Prtracker.
		/// </summary>
		public static string CommonAppDataFolder
		{
			get
			{
				// The machine-wide application data folder with a PR-Tracker subfolder; both the
				// log file and Settings.xml live here.
				return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\PR-Tracker";
			}
		}
		/// <summary>
		/// Read application settings contained in the Settings.xml file.
		/// </summary>
		public static void ReadSettings()
		{
			// Replaces the default instance created by the field initializer.
			Settings = Helper<Settings>.LoadFromXmlFile(CommonAppDataFolder + "\\Settings.xml");
			ConnectionMode = Settings.ConnectionMode;
		}
		/// <summary>
		/// Returns without connecting unless incoming mail reading is on and host, account and
		/// password are all non-empty.
		/// </summary>
		public static void ReadEmailProblemReports()
		{
			if (!Key.EmailNofificationSettings.ReadIncommingEmail) return;

			if (Key.EmailNofificationSettings.EmailHost == null || Key.EmailNofificationSettings.EmailHost == "") return;

			if (Key.EmailNofificationSettings.EmailAccount == null || Key.EmailNofificationSettings.EmailAccount == "") return;

			if (Key.EmailNofificationSettings.EmailPassword == null || Key.EmailNofificationSettings.EmailPassword == "") return;
			POP3MimeMail client;
			try
			{
				client = new POP3MimeMail(
					Key.EmailNofificationSettings.EmailHost,
					Key.EmailNofificationSettings.IncommingPort,
					Key.EmailNofificationSettings.EnableSSL,
					Key.EmailNofificationSettings.EmailAccount,
					Key.EmailNofificationSettings.EmailPassword);
				// The timeout value is in milliseconds.
				client.ReadTimeout = 60000; // 60 seconds
				client.Connect();
				int numMessages;
				int numBytes;
				string problemReportXml;
				List<System.Net.Mail.Attachment> attachments;

				// Only the message count is used; it sets how many messages this pass reads.
				client.GetMailboxStats(out numMessages, out numBytes);
				attachments = new List<System.Net.Mail.Attachment>();
				int LastMessageProcessed;
				// At most 99 messages are read per call; with 150 in the mailbox, messages 1 to 99
				// are handled and the rest wait for a later call.
				int maximumEmailsToCheck = 99;
				if (numMessages < maximumEmailsToCheck)
				{
					LastMessageProcessed = numMessages;
				}
				else
				{
					LastMessageProcessed = maximumEmailsToCheck;
				}
				// POP3 message numbers start at 1, so the loop runs from 1 to LastMessageProcessed
				// inclusive.
				for (int i = 1; i <= LastMessageProcessed; i++)
				{
					client.GetEmail(i, out problemReportXml, out attachments);

					// An empty XML string means the message held no report; it is skipped and
					// stays in the mailbox.
					if (problemReportXml != "")
					{
						try
						{
							ExtendedProblemReport problemReport = Helper<ExtendedProblemReport>.DeserializeXmlString(problemReportXml);
							// Rejects a ProjectFolder such as ..\Other that resolves outside
							// DatabaseFolder; continue also skips DeleteEmail, so the message is
							// kept.
							if (!IsPathInsideFolder(DatabaseFolder + "\\" + problemReport.ProjectFolder, DatabaseFolder + "\\"))
							{
								ExManager.LogMessage("Project folder " + problemReport.ProjectFolder + " is invalid.  Email problem report will not be saved");
								continue;
							}
							PrtrackerInterface prtrackerInterface = new PrtrackerInterface(DatabaseFolder);
							// Removes the ProjectFolder element and renames the root, so the XML
							// reads as a ProblemReport; the match is on exact text, for example
							// <ProjectFolder>Proj</ProjectFolder>.
							string prXml = problemReportXml.Replace("<ProjectFolder>" + problemReport.ProjectFolder + "</ProjectFolder>", "")
								.Replace("<ExtendedProblemReport", "<ProblemReport")
								.Replace("</ExtendedProblemReport>", "</ProblemReport>");
							// A null or empty originator is replaced with EmailService.
							string Originator = problemReport.Originator;
							if (problemReport.Originator == "" || problemReport.Originator == null)
							{
								Originator = "EmailService";
							}
							prtrackerInterface.SaveProblemReport(prXml, problemReport.ProjectFolder, Originator, 1);
							// The PR number is read after the save, so the folder is named for the
							// newest report in the project, for example
							// C:\Db\Proj\Attachments\42\.
							string pathToAttachmentsFolder = DatabaseFolder + "\\" + problemReport.ProjectFolder + @"\Attachments\" + prtrackerInterface.GetLastPrNumber(problemReport.ProjectFolder) + @"\";
							foreach (System.Net.Mail.Attachment attachment in attachments)
							{
								// A name that resolves outside the attachments folder, such as one
								// containing ..\, is skipped; the other attachments are still
								// saved and the message is still deleted.
								if (!IsPathInsideFolder(pathToAttachmentsFolder + attachment.Name, pathToAttachmentsFolder))
								{
									ExManager.LogMessage("Attachment name " + attachment.Name + " is invalid.  Attachment will not be saved");
									continue;
								}
								// The folder is created only when at least one attachment passes
								// the check.
								if (!Directory.Exists(pathToAttachmentsFolder))
									Directory.CreateDirectory(pathToAttachmentsFolder);
								SaveAttachment(attachment, pathToAttachmentsFolder + attachment.Name);
							}
							// A message is deleted only once its report is saved: one that fails to
							// parse or save stays in the mailbox.
							client.DeleteEmail(i);
						}
						catch (Exception ex)
						{
							// A failure in parsing or saving one message is logged and the loop
							// moves on to the next message.
							ExManager.LogException(ex);
						}

					}

				}
				client.Disconnect();
			}
			catch (Exception ex)
			{
				// Connection and mailbox failures are logged; messages not yet handled remain in
				// the mailbox for a later call.
				ExManager.LogException(ex);
			}
		}
		/// <summary>
		/// Both paths are made absolute, and the folder gets exactly one trailing separator so that
		/// C:\Db\Proj2 is not taken as inside C:\Db\Proj. The comparison ignores case. Example:
		/// C:\Db\..\x becomes C:\x, which does not start with C:\Db\, so the result is false.
		/// </summary>
		private static bool IsPathInsideFolder(string path, string folder)
		{
			string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(path);
			return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
		}
		/// <summary>
		/// Rewinds the attachment stream, reads it all as text with StreamReader and writes that
		/// text to saveTo. Any error goes only to Debug output, not to the log file, and the caller
		/// is not told.
		/// </summary>
		private static void SaveAttachmentContent(System.Net.Mail.Attachment attachment, string saveTo)
		{
			try
			{
				// Setting Position requires a seekable stream; a non-seekable one throws, and that
				// is caught below.
				attachment.ContentStream.Position = 0;

				string bodytext;
				using (StreamReader sr = new StreamReader(attachment.ContentStream))
				{
					bodytext = sr.ReadToEnd();
				}
				FileStream file = new FileStream(saveTo, FileMode.Create);
				StreamWriter sw = new StreamWriter(file);
				sw.Write(bodytext);
				sw.Close();
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
			}
		}
		/// <summary>
		/// Quoted-printable or text/plain attachments are saved as text; every other attachment is
		/// copied byte for byte in 256-byte chunks.
		/// </summary>
		private static void SaveAttachment(System.Net.Mail.Attachment attachment, string saveTo)
		{
			if(attachment.TransferEncoding == System.Net.Mime.TransferEncoding.QuotedPrintable || attachment.ContentType.MediaType == "text/plain")
			{
				SaveAttachmentContent(attachment, saveTo);
			}
			else
			{
				FileStream outputFile = new FileStream(saveTo, FileMode.Create, FileAccess.Write);
				// inputStream is the same object as outputFile, so each write goes to the file at
				// saveTo.
				Stream inputStream = outputFile;

				Stream strmInput = attachment.ContentStream;
				const int BUFFER_SIZE = 256;
				byte[] abyBuffer = new byte[BUFFER_SIZE];
				// Read data from the input stream
				int nBytesRead = strmInput.Read(abyBuffer, 0, BUFFER_SIZE);
				// Read returns 0 only at the end of the stream, which ends the copy.
				while (nBytesRead > 0)
				{
					// Write the data to the output stream
					inputStream.Write(abyBuffer, 0, nBytesRead);
					nBytesRead = strmInput.Read(abyBuffer, 0, BUFFER_SIZE);
				}

				// Exceptions here are not caught in this method; they reach the caller's catch,
				// which logs them and leaves the message undeleted.
				strmInput.Close();
				inputStream.Close();
			}
		}

		/// <summary>
		/// Called from a timer to notify users
		/// about problem reports that are assigned to them.
		/// </summary>
		public static void NotifyUsersOfDailyReminder()
		{
			// Builds one mail per user in Key.UserList, covering every project whose configuration
			// has DailyReminder set and which has at least one report assigned to that user. Users
			// with no assigned reports get no mail.
			try
			{
				Key = Key.Load(DatabaseFolder + "\\prtracker.key");
				MailSettings mailSettings = new MailSettings();
				mailSettings.EmailHost = Key.EmailNofificationSettings.EmailHost;
				mailSettings.EmailAccount = Key.EmailNofificationSettings.EmailAccount;
				mailSettings.EmailPassword = Key.EmailNofificationSettings.EmailPassword;
				mailSettings.SenderEmail = Key.EmailNofificationSettings.SenderEmail;
				mailSettings.Port = Key.EmailNofificationSettings.Port;
				mailSettings.EnableSSL = Key.EmailNofificationSettings.EnableSSL;
				String subject = "PR-Tracker Daily Reminder";
				String message;
				Int32 totalPrsThatNeedAttention;
				// Reset for each user, so the totals and text of one user never carry into the
				// next.
				String s = "";
				foreach (User user in Key.UserList)
				{
					message = String.Empty;
					totalPrsThatNeedAttention = 0;
					s = "";
					foreach (ProjectItem projectItem in Key.ProjectList)
					{
						String ProjectName = projectItem.Name;
						String ProjectFolder = projectItem.Folder;
						ProjectConfiguration pc = Notify.GetProjectConfiguration(ProjectFolder);
						if (pc != null)
						{
							if (pc.DailyReminder)
							{
								String providerExtension = String.Empty;
								// The Jet provider gets .mdb; for any other provider no extension
								// is appended to the database path.
								if (pc.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
								{
									providerExtension = ".mdb";
								}

								// Apostrophes in the username are doubled, so O'Neil becomes
								// O''Neil inside the SQL literal; a null username matches ''.
								String selectPrsAssignedToUser = String.Format("{0}{1}{2}{3}{4}",
									"SELECT * FROM  [Problem Reports]" ,
									"WHERE [Assigned To] = '",
									(user.Username ?? "").Replace("'", "''"),
									"'",
									" ORDER BY Number");

								// Path is DatabaseFolder\Folder\Folder plus extension, for example
								// C:\Db\Proj\Proj.mdb.
								ProjectDb projectDb = new ProjectDb(String.Format("{0}\\{1}\\{1}{2}", DatabaseFolder, projectItem.Folder, providerExtension));
								DataTable badProblemReports = projectDb.DoQuery(selectPrsAssignedToUser);
								if (badProblemReports.Rows.Count > 0)
								{
									totalPrsThatNeedAttention += badProblemReports.Rows.Count;
									// Example block: PROJECT: Alpha (2), then #12 Crash on save
									// and #15 Slow load, then a blank line.
									message += String.Format("{0} {1} {2}{3}{4}", "PROJECT:", ProjectName, "(", badProblemReports.Rows.Count.ToString(), ")") + Environment.NewLine;

									foreach (DataRow row in badProblemReports.Rows)
										message += String.Format("{0}{1} {2}", "#",
											row["Number"].ToString(),
											row["Title"].ToString()) + Environment.NewLine;

									message += Environment.NewLine;
								}
							}
						}
					}
					// With 3 reports across all projects, the mail starts with There are 3 problem
					// reports waiting for your attention.
					if (message != "")
					{
						s = "There are " + totalPrsThatNeedAttention.ToString() + " problem reports waiting for your attention." + Environment.NewLine + Environment.NewLine;
						message = s + message;
						// The username is passed as the recipient; SendEmailMessage looks up the
						// actual address.
						SendEmailMessage(mailSettings, user.Username, subject, message);
					}
				}

			}
			catch (Exception exception)
			{
				// An exception here stops the pass, so users after the failing one get no reminder
				// this time.
				ExManager.LogException(exception);
			}
		}


		/// <summary>
		/// Called from a timer to notify users
		/// of problem report status changes.
		/// </summary>
		public static bool NotifyUsersOfNewAssignments()
		{

			// Returns true once every project has been visited, and false after the first
			// exception, which also skips the remaining projects.
			try
			{
				Key = Key.Load(DatabaseFolder + "\\prtracker.key");
				MailSettings mailSettings = new MailSettings();
				mailSettings.EmailHost = Key.EmailNofificationSettings.EmailHost;
				mailSettings.EmailAccount = Key.EmailNofificationSettings.EmailAccount;
				mailSettings.EmailPassword = Key.EmailNofificationSettings.EmailPassword;
				mailSettings.SenderEmail = Key.EmailNofificationSettings.SenderEmail;
				mailSettings.Port = Key.EmailNofificationSettings.Port;
				mailSettings.EnableSSL = Key.EmailNofificationSettings.EnableSSL;

				foreach (ProjectItem projectItem in Key.ProjectList)
				{
					String projectName = projectItem.Name;
					String ProjectFolder = projectItem.Folder;
					String notificationFilePath = String.Format("{0}\\{1}\\{2}", DatabaseFolder, ProjectFolder, "notify.txt");
					String notificationSendingFilePath = String.Format("{0}\\{1}\\{2}", DatabaseFolder, ProjectFolder, "sending.txt");
					String emailNotificationsInQueue = "";
					// A return of -1 skips the project; records are split on line feeds.
					long fileLocation = Notify.ReadNotificationSettings(notificationFilePath, ref emailNotificationsInQueue);
					string[] notificationRecords = emailNotificationsInQueue.Split('\n');

					if (fileLocation == -1) continue;

					ProjectConfiguration projectConfiguration = Notify.GetProjectConfiguration(ProjectFolder);

					if (projectConfiguration == null) continue;

					// Verify that emails don't get stuck in the notify file.
					if (File.Exists(notificationFilePath))
					{
						// With no host or sender address, notify.txt is deleted, so its queued
						// records are discarded and the block below finds no file. File.Delete
						// does not throw if the file is already gone.
						if (Key.EmailNofificationSettings != null)
						{
							if (Key.EmailNofificationSettings.EmailHost == null || Key.EmailNofificationSettings.EmailHost == "")
							{
								// Stop processing.
								ExManager.LogMessage("ERROR: No email host has been specified for the PR-Tracker Email Notifier to use.");
								File.Delete(notificationFilePath);
							}
							if (Key.EmailNofificationSettings.SenderEmail == null || Key.EmailNofificationSettings.SenderEmail == "")
							{
								// Stop processing.
								ExManager.LogMessage("ERROR: No email address has been specified for the PR-Tracker Email Notifier to use.");
								File.Delete(notificationFilePath);
							}
						}

						// Put the email in the queue.
						if (projectConfiguration.NotificationEnabled && File.Exists(notificationFilePath))
						{
							// The queue is moved to sending.txt before records are handled, so new
							// notifications written to notify.txt during the send start a fresh
							// file. A sending.txt left by a failed send is overwritten.
							File.Copy(notificationFilePath, notificationSendingFilePath, true);
							File.Delete(notificationFilePath);

							foreach (string notifRecord in notificationRecords)
							{
								if (notifRecord.Trim() != "")
								{
									NotificationItem notification = SetNotificationItem(notifRecord);

									ProblemReport problemReport = GetProblemReport(notification.ProblemReportNumber, projectConfiguration, ProjectFolder);

									// Records 3 days or older are dropped without sending; one
									// stamped 4 days ago gives 4.0, which is not below 3. It is
									// still removed with sending.txt.
									double result = (DateTime.Now - notification.NotifyDate).TotalDays;
									if (result < 3) //If it's not older than 3 days.
									{
										// The recipient must be an active user in Key.UserList;
										// missing project access is only logged and does not stop
										// the mail.
										if (VerifyUserIsLicensed(notification.Recipients, projectConfiguration, projectName))
										{
											SendNotification(projectConfiguration, projectName, problemReport, mailSettings, notification);
										}
									}
								}
							}
							// An exception during the loop leaves sending.txt behind; Main deletes
							// it at the next start.
							File.Delete(notificationSendingFilePath);
						}
					}
				}
				return true;

			}
			catch (Exception exception)
			{
				ExManager.LogException(exception);
				return false;
			}
		}
		/// <summary>
		/// Parses a record of the form stamp;number;recipient, for example
		/// &lt;stamp&gt;;42;someuser. A record with fewer than three fields, or a non-numeric
		/// number, throws; the caller catches this and ends the whole pass.
		/// </summary>
		private static NotificationItem SetNotificationItem(string s)
		{
			NotificationItem notification = new NotificationItem();
			String[] args = s.Split(Convert.ToChar(';'));
			// The stamp is DateTime.Now in the "u" format, whose "Z" doesn't convert: its digits are
			// local time and are kept as they are, not shifted as if they were UTC.
			String stringDate = args[0].Replace('#', ' ').Trim();
			notification.NotifyDate = DateTime.Parse(stringDate, null, System.Globalization.DateTimeStyles.AdjustToUniversal);
			notification.ProblemReportNumber = Convert.ToInt32(args[1]);
			notification.Recipients = args[2];
			return notification;
		}
		/// <summary>
		/// Get the PR from the project folder specified in the notification record.
		/// </summary>
		/// <param name="prNumber">The PR Number to notify the EmailService of or</param>
		/// <param name="projectConfiguration">The project Configuration necessary to query the data from the database</param>
		/// <param name="projectFolder">The project database folder name</param>
		/// <returns></returns>
		static ProblemReport GetProblemReport(Int32 prNumber, ProjectConfiguration projectConfiguration, String projectFolder)
		{
			// The database path is DatabaseFolder\folder\folder with .mdb for Jet and .mdf
			// otherwise, for example C:\Db\Proj\Proj.mdf.
			ProblemReport prData = null;

			String dbPath = "";
			dbPath = String.Format("{0}\\{1}\\{1}", DatabaseFolder, projectFolder);
			if (projectConfiguration.DatabaseProvider == "Microsoft.Jet.OLEDB.4.0")
				dbPath += ".mdb";
			else
				dbPath += ".mdf";

			ProjectDb projectDb = new ProjectDb(dbPath);
			prData = projectDb.GetPrData(prNumber, projectConfiguration);
			return prData;
		}
		/// <summary>
		/// Sends Email to Recipient
		/// </summary>
		/// <param name="mailSettings"></param>
		/// <param name="recipients"></param>
		/// <param name="subjectText"></param>
		/// <param name="messageText"></param>
		static void SendEmailMessage(MailSettings mailSettings,
			string recipients,
			string subjectText,
			string messageText)
		{
			// recipients holds a username, not an address; it is resolved with
			// GetUserEmailAddress, and an unknown user gives an empty string, so the mail is
			// logged as invalid and not sent.
			string email = string.Empty;

			SmtpClient smtpClient = new SmtpClient(mailSettings.EmailHost, mailSettings.Port);
			try
			{
				// A null username throws inside the lookup; the catch below logs it.
				email = GetUserEmailAddress(recipients);

				if (!IsEmailAddress(email))
				{
					ExManager.LogMessage("Email address " + recipients + " is invalid.  Mail will not be sent");
					return;
				}

				if (mailSettings.EnableSSL)
				{
					smtpClient.EnableSsl = true;
				}

				smtpClient.Credentials = new System.Net.NetworkCredential(mailSettings.EmailAccount, mailSettings.EmailPassword);

				MailMessage message = new MailMessage(mailSettings.SenderEmail, email, subjectText, messageText);

				smtpClient.Send(message);
			}
			catch (Exception exception)
			{
				// Only an exception whose message contains Command not implemented leads to a
				// resend through FallbackSMTPMail; every other failure is logged.
				if (exception.Message.Contains("Command not implemented"))
				{
					// Resend with fallback mail class
					Resend(mailSettings, subjectText, messageText, email);

				}
				else
					ExManager.LogException(exception);
			}
			finally
			{

			}
		}
		/// <summary>
		/// Sends through FallbackSMTPMail, whose settings are static fields assigned here before
		/// each send, as plain text with a Reply-to header set to the sender. A false result is
		/// logged with the last operation and the server's reply.
		/// </summary>
		private static void Resend(MailSettings mailSettings, String subjectText, String messageText, String emailAddress)
		{
			FallbackSMTPMail.SmtpServer = mailSettings.EmailHost;
			FallbackSMTPMail.Port = mailSettings.Port;
			FallbackSMTPMail.isHTMLFormat = false;
			
			MailMessage message = new MailMessage(mailSettings.SenderEmail, emailAddress, subjectText, messageText);
			message.Headers.Add("Reply-to", mailSettings.SenderEmail);
			if (!FallbackSMTPMail.Send(message, mailSettings))
				ExManager.LogMessage("Error at "
					+ FallbackSMTPMail.lastOperation
					+ ": "
					+ FallbackSMTPMail.replyString);
		}
		/// <summary>
		/// Sends out notification mail.
		/// </summary>
		/// <param name="notification"></param>
		static void SendNotification(ProjectConfiguration projectConfiguration,
			String projectName,
			ProblemReport problemReport,
			MailSettings mailSettings, 
			NotificationItem notification)
		{

			// Subject and body both come from the project's templates.
			string message = GenerateMessage(problemReport, projectConfiguration, projectName);

			string subject = GenerateSubject(problemReport, projectConfiguration, projectName);

			SendEmailMessage(mailSettings, notification.Recipients, subject, message);
		}

		/// <summary>
		/// Replaces each [$Name] token with the value of the report field of that name, then $P,
		/// $N, $T and $D. Because the fields are done first, a field value that contains $P is
		/// replaced as well. Example: PR $N: $T with number 42 and title Crash gives PR 42: Crash.
		/// </summary>
		static string FillPlaceHolders(string original, ProjectConfiguration projectConfiguration, ProblemReport problemReport, String projectName)
		{
			foreach (FieldSetting field in problemReport.Fields)
			{
				original = original.Replace("[$" + field.Name + "]", field.Value);
			}
			original = original.Replace("$P", projectName);
			original = original.Replace("$N", problemReport.Number.ToString());
			original = original.Replace("$T", problemReport.Title);
			original = original.Replace("$D", problemReport.Details);
			return original;
		}
		static string GenerateMessage(ProblemReport problemReport, ProjectConfiguration projectConfiguration, string projectName)
		{
			string message = FillPlaceHolders(projectConfiguration.EmailMessage, projectConfiguration, problemReport, projectName);
			return message;
		}
		static string GenerateSubject(ProblemReport problemReport,  ProjectConfiguration projectConfiguration, string projectName)
		{
			string subject = FillPlaceHolders(projectConfiguration.EmailSubject, projectConfiguration, problemReport, projectName);
			return subject;
		}
		/// <summary>
		/// There is a chance the email service may try to touch the prtracker.key file while Prtracker is writing to it.
		/// </summary>
		static void WaitForPrtrackerKeyFileAccess()
		{
			// Wait until the PRTracker.key file is available
			int waitTimeOutCounter = 0;
			while (!File.Exists(DatabaseFolder + "\\prtracker.key") && waitTimeOutCounter < 36)
			{
				System.Threading.Thread.Sleep(500);
				waitTimeOutCounter++;
			}
		}
		/// <summary>
		/// Log to text any configuration settings like, like users that have no email address.
		/// </summary>
		static void LogProjectEmailSettings()
		{
			// For each project with a configuration, logs its name, whether notification is on,
			// and its assigner and closer. The license check is run once when assigner and closer
			// are the same user, so the same warning is not logged twice.
			foreach (ProjectItem projectItem in Key.ProjectList)
			{
				ProjectConfiguration configuration = Notify.GetProjectConfiguration(projectItem.Folder);
				if (configuration != null)
				{
					ExManager.LogMessage("PROJECT: " + projectItem.Name);
					string emailOnOff = configuration.NotificationEnabled ? "yes" : "no";
					ExManager.LogMessage("EmailNotificationEnabled=" + emailOnOff);

					// Verify that the assigning and closing user exist and are licensed.
					ExManager.LogMessage("  Assigner=" + configuration.Assigner);
					ExManager.LogMessage("  Closer=" + configuration.Closer);

					if (configuration.Assigner == configuration.Closer)
						VerifyUserIsLicensed(configuration.Assigner, configuration, projectItem.Name);
					else
					{
						VerifyUserIsLicensed(configuration.Assigner, configuration, projectItem.Name);
						VerifyUserIsLicensed(configuration.Closer, configuration, projectItem.Name);
					}
				}
			}
		}

		/// <summary>
		/// Used to prevent sending email to users who have not been registered.
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		static bool VerifyUserIsLicensed(string userName, ProjectConfiguration projectConfiguration, String projectName)
		{
			// Matches the first active user whose username equals userName, case-sensitively; an
			// inactive user with that name counts as unlicensed. Only the license result is
			// returned; lack of project access is just logged, and only when the project lists at
			// least one user.
			bool userHasAccess = false;
			bool userLicensed = false;

			foreach (User user in Key.UserList)
			{
				if (user.IsActive)
				{
					if (user.Username == userName)
					{
						userLicensed = true;
						foreach (ProjectUser projectUser in projectConfiguration.Users)
						{
							if (projectUser.UserID == user.UserID)
							{
								userHasAccess = true;
								break;
							}
						}
						break;
					}
				}
			}

			if (!userLicensed)
				ExManager.LogMessage(userName + " is not a licensed PR-Tracker user.");

			if (userLicensed && !userHasAccess && (projectConfiguration.Users.Count > 0))
				ExManager.LogMessage(userName + " does not have access to project \"" + projectName + "\"");

			return userLicensed;
		}

		static void LogUsersWithNoEmailAddressSpecified()
		{
			// Warns about active users with a null or empty address, since mail to them fails the
			// address check.
			foreach (User user in Key.UserList)
			{
				if (user.IsActive)
				{
					if (user.EmailAddress == "" || user.EmailAddress == null)
					{
						ExManager.LogMessage("WARNING: No email address is specified for " + user.Username);
					}
				}
			}
		}

		/// <summary>
		/// Compares lowercased names, so JSmith matches jsmith; returns the first match's address,
		/// or an empty string when no user matches.
		/// </summary>
		static string GetUserEmailAddress(string Username)
		{
			foreach (User user in Key.UserList)
			{
				if (Username.ToLower().CompareTo((user.Username.ToLower())) == 0)
				{
					return user.EmailAddress;
				}
			}
			return "";
		}
		static bool IsEmailAddress(string email)
		{
			Regex e = new Regex(@"\w+@(\w+\.)+\w+");
			return e.IsMatch(email);
		}

		/// <summary>
		/// Default instance until ReadSettings loads Settings.xml.
		/// </summary>
		public static Settings Settings = new Settings();
		public static bool ServiceStarted = false;
		/// <summary>
		/// Only logged at startup; LocalSystem is also the account the installer below assigns.
		/// </summary>
		public static string ServiceUser = "LocalSystem";
	}
	/// <summary>
	/// RunInstaller lets installer tools find this class. It registers the PR-Tracker Email Service
	/// to run as LocalSystem with start type Disabled, so the service does not start until it is
	/// enabled.
	/// </summary>
	[RunInstaller(true)]
	public class ProjectInstaller : System.Configuration.Install.Installer
	{
		private ServiceProcessInstaller serviceProcessInstaller1;
		private ServiceInstaller serviceInstaller1;
		/// <summary>
		/// components stays null in this class, so only the base disposal runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Username and Password are null because the LocalSystem account needs no credentials.
		/// </summary>
		private void InitializeComponent()
		{
			this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
			this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
			// 
			// serviceProcessInstaller1
			// 
			this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
			this.serviceProcessInstaller1.Password = null;
			this.serviceProcessInstaller1.Username = null;
			// 
			// serviceInstaller1
			// 
			this.serviceInstaller1.Description = "Sends and receives email for PR-Tracker";
			this.serviceInstaller1.DisplayName = "PR-Tracker Email Service";
			this.serviceInstaller1.ServiceName = "PR-Tracker Email Service";
			this.serviceInstaller1.StartType = ServiceStartMode.Disabled;
			this.serviceInstaller1.AfterInstall += new InstallEventHandler(serviceInstaller1_AfterInstall);
			// 
			// ProjectInstaller
			// 
			this.Installers.AddRange(new System.Configuration.Install.Installer[] { this.serviceProcessInstaller1, this.serviceInstaller1 });

		}
		private System.ComponentModel.IContainer components = null;
		public ProjectInstaller()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Nothing runs after install, so the start type stays Disabled.
		/// </summary>
		private void serviceInstaller1_AfterInstall(object sender, InstallEventArgs e)
		{
		}
	}

	/// <summary>
	/// supports the POP3 exception.
	/// </summary>
	public class Pop3Exception : ApplicationException
	{
		/// <summary>
		/// nothing to do here
		/// </summary>
		public Pop3Exception()
		{
		}

		/// <summary>
		/// passes the error message to the base.
		/// </summary>
		/// <param name="ErrorMessage"></param>
		public Pop3Exception(string ErrorMessage)
			: base(ErrorMessage)
		{
		}
	}
}
