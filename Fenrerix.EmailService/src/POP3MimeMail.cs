using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace Fenrerix
{
	/// <summary>
	/// Reads a mailbox by POP3: the text of each message and its attachments.
	/// </summary>
	public class POP3MimeMail
	{
		// Latin-1 maps every byte to one char, so the raw message survives until its parts are decoded.
		private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
		private string m_Host;
		private int m_Port;
		private bool m_UseSsl;
		private string m_Username;
		private string m_Password;
		private int m_ReadTimeout = 60000;
		private TcpClient m_Client;
		private Stream m_Stream;
		private StreamReader m_Reader;

		public POP3MimeMail(string host, int port, bool useSsl, string username, string password)
		{
			m_Host = host;
			m_Port = port;
			m_UseSsl = useSsl;
			m_Username = username;
			m_Password = password;
		}

		/// <summary>
		/// Milliseconds to wait for each answer of the server.
		/// </summary>
		public int ReadTimeout
		{
			get { return m_ReadTimeout; }
			set { m_ReadTimeout = value; }
		}

		public void Connect()
		{
			m_Client = new TcpClient(m_Host, m_Port);
			m_Stream = m_Client.GetStream();
			if (m_UseSsl)
			{
				SslStream sslStream = new SslStream(m_Stream);
				sslStream.AuthenticateAsClient(m_Host);
				m_Stream = sslStream;
			}
			m_Stream.ReadTimeout = m_ReadTimeout;
			m_Reader = new StreamReader(m_Stream, Latin1);
			ReadResponse();
			SendCommand("USER " + m_Username);
			SendCommand("PASS " + m_Password);
		}

		public void GetMailboxStats(out int numMessages, out int numBytes)
		{
			string[] words = SendCommand("STAT").Split(' ');
			numMessages = int.Parse(words[1]);
			numBytes = int.Parse(words[2]);
		}

		/// <summary>
		/// Fetches a message: its first plain text part (or "") and its attachments.
		/// </summary>
		public void GetEmail(int messageNumber, out string text, out List<System.Net.Mail.Attachment> attachments)
		{
			SendCommand("RETR " + messageNumber);
			StringBuilder message = new StringBuilder();
			string line;
			while ((line = m_Reader.ReadLine()) != ".")
			{
				if (line == null)
					throw new Pop3Exception("Connection closed while reading message " + messageNumber);
				// Lines that begin with "." come with one more "." in front.
				message.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
			}
			text = "";
			attachments = new List<System.Net.Mail.Attachment>();
			ReadPart(message.ToString(), ref text, attachments);
		}

		public void DeleteEmail(int messageNumber)
		{
			SendCommand("DELE " + messageNumber);
		}

		public void Disconnect()
		{
			SendCommand("QUIT");
			m_Client.Close();
		}

		private string SendCommand(string command)
		{
			byte[] bytes = Latin1.GetBytes(command + "\r\n");
			m_Stream.Write(bytes, 0, bytes.Length);
			return ReadResponse();
		}

		private string ReadResponse()
		{
			string response = m_Reader.ReadLine();
			if (response == null || !response.StartsWith("+OK"))
				throw new Pop3Exception(response ?? "Connection closed");
			return response;
		}

		/// <summary>
		/// Reads one MIME entity: a multipart one part by part, a named one as an attachment, the
		/// first plain text one as the message text.
		/// </summary>
		private static void ReadPart(string entity, ref string text, List<System.Net.Mail.Attachment> attachments)
		{
			// With a line break in front, every header, the first too, follows a "\r\n".
			string all = "\r\n" + entity;
			int split = all.IndexOf("\r\n\r\n");
			string headers = Regex.Replace(split < 0 ? all : all.Substring(0, split), "\r\n[ \t]+", " ");
			string body = split < 0 ? "" : all.Substring(split + 4);
			string contentType = Header(headers, "Content-Type");
			string mediaType = contentType.Split(';')[0].Trim().ToLower();
			if (mediaType == "")
				mediaType = "text/plain";
			string boundary = Parameter(contentType, "boundary");
			if (mediaType.StartsWith("multipart/") && boundary != "")
			{
				string[] parts = ("\r\n" + body).Split(new string[] { "\r\n--" + boundary }, StringSplitOptions.None);
				// parts[0] is the preamble, and the part after the closing "--" the epilogue.
				for (int i = 1; i < parts.Length && !parts[i].StartsWith("--"); i++)
					ReadPart(parts[i].Substring(parts[i].IndexOf("\r\n") + 2), ref text, attachments);
				return;
			}

			string encoding = Header(headers, "Content-Transfer-Encoding").ToLower();
			byte[] data;
			if (encoding == "base64")
				data = Convert.FromBase64String(Regex.Replace(body, @"\s", ""));
			else if (encoding == "quoted-printable")
				data = DecodeQuotedPrintable(body);
			else
				data = Latin1.GetBytes(body);

			string filename = Parameter(Header(headers, "Content-Disposition"), "filename");
			if (filename == "")
				filename = Parameter(contentType, "name");
			if (filename != "")
			{
				System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(new MemoryStream(data), filename, mediaType);
				if (encoding == "base64")
					attachment.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
				else if (encoding == "quoted-printable")
					attachment.TransferEncoding = System.Net.Mime.TransferEncoding.QuotedPrintable;
				else
					attachment.TransferEncoding = System.Net.Mime.TransferEncoding.SevenBit;
				attachments.Add(attachment);
			}
			else if (mediaType == "text/plain" && text == "")
			{
				string charset = Parameter(contentType, "charset");
				text = (charset == "" ? Encoding.UTF8 : Encoding.GetEncoding(charset)).GetString(data);
			}
		}

		private static string Header(string headers, string name)
		{
			Match match = Regex.Match(headers, "\r\n" + name + ":[ \t]*([^\r\n]*)", RegexOptions.IgnoreCase);
			return match.Success ? match.Groups[1].Value.Trim() : "";
		}

		private static string Parameter(string headerValue, string name)
		{
			Match match = Regex.Match(headerValue, ";\\s*" + name + "\\s*=\\s*(?:\"([^\"]*)\"|([^;\\s]*))", RegexOptions.IgnoreCase);
			return match.Success ? match.Groups[1].Value + match.Groups[2].Value : "";
		}

		private static byte[] DecodeQuotedPrintable(string body)
		{
			body = body.Replace("=\r\n", "");
			MemoryStream bytes = new MemoryStream();
			for (int i = 0; i < body.Length; i++)
			{
				if (body[i] == '=' && i + 2 < body.Length && Uri.IsHexDigit(body[i + 1]) && Uri.IsHexDigit(body[i + 2]))
				{
					bytes.WriteByte(Convert.ToByte(body.Substring(i + 1, 2), 16));
					i += 2;
				}
				else
					bytes.WriteByte((byte)body[i]);
			}
			return bytes.ToArray();
		}
	}
}
