using System;
using System.IO;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;

namespace Fenrerix
{
	/// <summary>
	/// Sends a message through a plain SMTP dialogue (HELO, no extensions), for servers that answer
	/// "Command not implemented" to what SmtpClient sends.
	/// </summary>
	public class FallbackSMTPMail
	{
		public static string SmtpServer = "";
		public static int Port = 25;
		public static bool isHTMLFormat = false;
		/// <summary>The step of the dialogue last taken, and the server's answer to it.</summary>
		public static string lastOperation = "";
		public static string replyString = "";

		public static bool Send(MailMessage message, MailSettings mailSettings)
		{
			try
			{
				using (TcpClient client = new TcpClient(SmtpServer, Port))
				{
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream, Encoding.ASCII);
					StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
					writer.NewLine = "\r\n";
					writer.AutoFlush = true;
					if (!Step(reader, writer, "connect", null, "220")
						|| !Step(reader, writer, "HELO", "HELO " + Environment.MachineName, "250"))
						return false;
					// A server without authentication doesn't know AUTH: the mail then goes without it.
					if (!String.IsNullOrEmpty(mailSettings.EmailAccount) && Step(reader, writer, "AUTH", "AUTH LOGIN", "334"))
					{
						if (!Step(reader, writer, "AUTH", Base64(mailSettings.EmailAccount), "334")
							|| !Step(reader, writer, "AUTH", Base64(mailSettings.EmailPassword ?? ""), "235"))
							return false;
					}
					if (!Step(reader, writer, "MAIL FROM", "MAIL FROM:<" + message.From.Address + ">", "250"))
						return false;
					foreach (MailAddress address in message.To)
						if (!Step(reader, writer, "RCPT TO", "RCPT TO:<" + address.Address + ">", "25"))
							return false;
					if (!Step(reader, writer, "DATA", "DATA", "354"))
						return false;
					writer.WriteLine("From: " + message.From);
					writer.WriteLine("To: " + message.To);
					writer.WriteLine("Subject: " + message.Subject);
					writer.WriteLine("Date: " + DateTime.Now.ToString("r"));
					foreach (string name in message.Headers)
						writer.WriteLine(name + ": " + message.Headers[name]);
					writer.WriteLine("Content-Type: " + (isHTMLFormat ? "text/html" : "text/plain") + "; charset=utf-8");
					writer.WriteLine("Content-Transfer-Encoding: 8bit");
					writer.WriteLine();
					foreach (string line in message.Body.Replace("\r\n", "\n").Split('\n'))
						writer.WriteLine(line.StartsWith(".") ? "." + line : line);
					if (!Step(reader, writer, "end of DATA", ".", "250"))
						return false;
					Step(reader, writer, "QUIT", "QUIT", "221");
					return true;
				}
			}
			catch (Exception ex)
			{
				replyString = ex.Message;
				return false;
			}
		}

		private static bool Step(StreamReader reader, StreamWriter writer, string operation, string command, string expectedCode)
		{
			lastOperation = operation;
			if (command != null)
				writer.WriteLine(command);
			// A reply of several lines has a "-" after the code on all but its last line.
			do
				replyString = reader.ReadLine();
			while (replyString != null && replyString.Length > 3 && replyString[3] == '-');
			return replyString != null && replyString.StartsWith(expectedCode);
		}

		private static string Base64(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}
	}
}
