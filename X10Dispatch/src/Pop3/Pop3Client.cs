using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Pop3
{
	/// <summary>
	/// Reads a POP3 inbox: OpenInbox logs in (USER, PASS) and counts the messages (STAT);
	/// NextEmail fetches the next one (RETR) into From, Subject and Body, and its parts when it is
	/// multipart; CloseConnection ends the session (QUIT). The port is the settings' EmailPopPort.
	/// </summary>
	public class Pop3Client
	{
		private string m_user;
		private string m_password;
		private string m_server;
		private TcpClient m_tcp;
		private StreamReader m_reader;
		private StreamWriter m_writer;
		private int m_messageNumber = 0;
		private ArrayList m_parts = new ArrayList();

		public int MessageCount = 0;
		public string From = "";
		public string Subject = "";
		public string Body = "";
		public bool IsMultipart = false;

		public Pop3Client(string user, string password, string server)
		{
			m_user = user;
			m_password = password;
			m_server = server;
		}

		/// <summary>
		/// The parts of the current multipart message, as Pop3Component.
		/// </summary>
		public IEnumerator MultipartEnumerator
		{
			get { return m_parts.GetEnumerator(); }
		}

		public void OpenInbox()
		{
			m_tcp = new TcpClient(m_server, X10Dispatch.fMain.Whiteboard._DispatchSettings.EmailPopPort);
			NetworkStream stream = m_tcp.GetStream();
			m_reader = new StreamReader(stream, Encoding.ASCII);
			m_writer = new StreamWriter(stream, Encoding.ASCII);
			m_writer.NewLine = "\r\n";
			try
			{
				Response();
				try
				{
					Command("USER " + m_user);
					Command("PASS " + m_password);
				}
				catch (Pop3MessageException ex)
				{
					throw new Pop3LoginException(ex.ToString());
				}
				// "+OK 2 320": the count comes first.
				MessageCount = Int32.Parse(Command("STAT").Split(' ')[1]);
			}
			catch (Exception)
			{
				// The callers close only an inbox that opened.
				m_tcp.Close();
				throw;
			}
			m_messageNumber = 0;
		}

		/// <summary>
		/// Fetches the next message; false when none is left.
		/// </summary>
		public bool NextEmail()
		{
			if (m_messageNumber >= MessageCount)
			{
				return false;
			}
			m_messageNumber++;
			Command("RETR " + m_messageNumber.ToString());
			StringBuilder sb = new StringBuilder();
			string sLine;
			while ((sLine = m_reader.ReadLine()) != null && sLine != ".")
			{
				// A line that starts with a dot has it doubled on the wire.
				if (sLine.StartsWith(".")) sLine = sLine.Substring(1);
				sb.Append(sLine).Append("\r\n");
			}
			Pop3Component message = new Pop3Component(sb.ToString());
			From = message.Header("From");
			Subject = message.Header("Subject");
			m_parts = new ArrayList();
			string sBoundary = message.Parameter("Content-Type", "boundary");
			IsMultipart = message.Header("Content-Type").ToLower().StartsWith("multipart") && sBoundary.Length > 0;
			Body = message.Body;
			if (IsMultipart)
			{
				Body = "";
				string[] sParts = message.Body.Split(new string[] { "--" + sBoundary }, StringSplitOptions.None);
				// The text before the first boundary is a preamble; "--" after the last ends it.
				for (int i = 1; i < sParts.Length; i++)
				{
					if (sParts[i].StartsWith("--")) break;
					Pop3Component part = new Pop3Component(sParts[i].TrimStart('\r', '\n'));
					m_parts.Add(part);
					if (part.IsBody && Body.Length == 0) Body = part.Body;
				}
			}
			return true;
		}

		public void CloseConnection()
		{
			try
			{
				Command("QUIT");
			}
			finally
			{
				m_tcp.Close();
			}
		}

		private string Command(string sCommand)
		{
			m_writer.WriteLine(sCommand);
			m_writer.Flush();
			return Response();
		}

		private string Response()
		{
			string sResponse = m_reader.ReadLine();
			if (sResponse == null || !sResponse.StartsWith("+OK"))
			{
				throw new Pop3MessageException(sResponse);
			}
			return sResponse;
		}
	}

	/// <summary>
	/// A message or one part of a multipart message: its headers and its body. IsBody is true for
	/// a text part that is not an attachment.
	/// </summary>
	public class Pop3Component
	{
		private Hashtable m_headers = new Hashtable();
		public string Body = "";
		public bool IsBody = false;

		public Pop3Component(string sText)
		{
			int iEnd = sText.IndexOf("\r\n\r\n");
			string sHeaders = iEnd == -1 ? sText : sText.Substring(0, iEnd);
			Body = iEnd == -1 ? "" : sText.Substring(iEnd + 4);
			string sName = null;
			foreach (string sLine in sHeaders.Split(new string[] { "\r\n" }, StringSplitOptions.None))
			{
				// A line that starts with white space continues the header before it.
				if ((sLine.StartsWith(" ") || sLine.StartsWith("\t")) && sName != null)
				{
					m_headers[sName] = m_headers[sName] + " " + sLine.Trim();
				}
				else if (sLine.IndexOf(':') > 0)
				{
					sName = sLine.Substring(0, sLine.IndexOf(':')).Trim().ToLower();
					m_headers[sName] = sLine.Substring(sLine.IndexOf(':') + 1).Trim();
				}
			}
			string sType = Header("Content-Type").ToLower();
			IsBody = (sType.Length == 0 || sType.StartsWith("text/")) && !Header("Content-Disposition").ToLower().StartsWith("attachment");
		}

		public string Header(string sName)
		{
			object oValue = m_headers[sName.ToLower()];
			return oValue == null ? "" : oValue.ToString();
		}

		/// <summary>
		/// A parameter of a header, e.g. the boundary of Content-Type; "" when absent.
		/// </summary>
		public string Parameter(string sHeader, string sName)
		{
			foreach (string sPart in Header(sHeader).Split(';'))
			{
				string sTrimmed = sPart.Trim();
				if (sTrimmed.ToLower().StartsWith(sName.ToLower() + "="))
				{
					return sTrimmed.Substring(sName.Length + 1).Trim('"');
				}
			}
			return "";
		}
	}
}
