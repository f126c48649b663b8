/*
 * Turns the raw text chunks a ThreadedServer delivers into HTTP requests and writes the replies.
 * The cServer setter hooks DataReceived. That handler appends each chunk to the client's
 * sExtraData until a blank line ends the headers, then passes those headers to ParseRequest. A
 * request line that does not parse is answered with 400 here, and any other request goes out
 * through RequestReceived. The subscriber answers through SendHTTPResponse, which writes the
 * status line, the headers and a UTF-8 body, then closes the connection unless keep-alive was
 * asked for. Connect, disconnect and status events are passed on unchanged.
 */
using System;
using System.Net.Sockets;
using System.Net.Security;

namespace WebServerLib.TCPServer
{
	/// <summary>
	/// Answers HTTP on port 80. It gathers each client's chunks until the blank line that ends the
	/// headers, parses the request line and headers into an HTTPConnection and raises
	/// RequestReceived; the subscriber answers through SendHTTPResponse.
	/// </summary>
	public class HTTPServer
	{
		/// <summary>
		/// Holds both the parsed request and the response settings. As a struct it is copied when
		/// passed by value, so each RequestReceived handler gets its own copy, and SendHTTPResponse
		/// takes it by ref to mark that copy handled.
		/// </summary>
		public struct HTTPConnection
		{
			public string Request_Method;
			/// <summary>
			/// The path as requested, with its "?query" when there is one.
			/// </summary>
			public string Request_Filename;
			public string Request_HTTPVersion;
			public string Request_ConnectionType;
			public string Request_Host;
			public ResponseCodes Response_Number;
			public string Response_Text;
			public string Response_ContentType;
			public string Response_ServerType;
			/// <summary>
			/// Set once a response has been written, so that nothing is sent twice.
			/// </summary>
			public bool Response_Handled;
		}

		/// <summary>
		/// Each member's value is its status code, which SendHTTPResponse casts to int for the
		/// status line: Response_404 is written as 404.
		/// </summary>
		public enum ResponseCodes
		{
			Response_200 = 200,
			Response_302 = 302,
			Response_400 = 400,
			Response_401 = 401,
			Response_403 = 403,
			Response_404 = 404,
			Response_500 = 500
		}

		public delegate void ClientConnectedEventHandler(ThreadedClient sender);
		/// <summary>
		/// Event backing fields stay null until a handler is added, and every raise below checks
		/// for null before invoking.
		/// </summary>
		private ClientConnectedEventHandler ClientConnectedEvent;
		public delegate void ClientDisConnectedEventHandler(ThreadedClient sender);
		private ClientDisConnectedEventHandler ClientDisConnectedEvent;
		public delegate void RequestReceivedEventHandler(ThreadedClient sender, HTTPConnection TConnection, string sRemoteIP);
		private RequestReceivedEventHandler RequestReceivedEvent;
		public delegate void StatusUpdateEventHandler(string sStatus);
		private StatusUpdateEventHandler StatusUpdateEvent;

		public string ServerType = "WebServerLib HTTP Server";

		public event ClientConnectedEventHandler ClientConnected
		{
			add
			{
				ClientConnectedEvent = (ClientConnectedEventHandler) System.Delegate.Combine(ClientConnectedEvent, value);
			}
			remove
			{
				ClientConnectedEvent = (ClientConnectedEventHandler) System.Delegate.Remove(ClientConnectedEvent, value);
			}
		}

		public event ClientDisConnectedEventHandler ClientDisConnected
		{
			add
			{
				ClientDisConnectedEvent = (ClientDisConnectedEventHandler) System.Delegate.Combine(ClientDisConnectedEvent, value);
			}
			remove
			{
				ClientDisConnectedEvent = (ClientDisConnectedEventHandler) System.Delegate.Remove(ClientDisConnectedEvent, value);
			}
		}

		public event RequestReceivedEventHandler RequestReceived
		{
			add
			{
				RequestReceivedEvent = (RequestReceivedEventHandler) System.Delegate.Combine(RequestReceivedEvent, value);
			}
			remove
			{
				RequestReceivedEvent = (RequestReceivedEventHandler) System.Delegate.Remove(RequestReceivedEvent, value);
			}
		}

		public event StatusUpdateEventHandler StatusUpdate
		{
			add
			{
				StatusUpdateEvent = (StatusUpdateEventHandler) System.Delegate.Combine(StatusUpdateEvent, value);
			}
			remove
			{
				StatusUpdateEvent = (StatusUpdateEventHandler) System.Delegate.Remove(StatusUpdateEvent, value);
			}
		}

		private ThreadedServer _cServer;
		/// <summary>
		/// The old server is unhooked before the new one is hooked, so a request is never parsed
		/// twice.
		/// </summary>
		public virtual ThreadedServer cServer
		{
			get
			{
				return _cServer;
			}
			set
			{
				if (_cServer != null)
				{
					_cServer.StatusUpdate -= new ThreadedServer.StatusUpdateEventHandler(cServer_StatusUpdate);
					_cServer.DataReceived -= new ThreadedServer.DataReceivedEventHandler(cServer_DataReceived);
					_cServer.ClientDisConnected -= new ThreadedServer.ClientDisConnectedEventHandler(cServer_ClientDisConnected);
					_cServer.ClientConnected -= new ThreadedServer.ClientConnectedEventHandler(cServer_ClientConnected);
				}
				_cServer = value;
				if (_cServer != null)
				{
					_cServer.StatusUpdate += new ThreadedServer.StatusUpdateEventHandler(cServer_StatusUpdate);
					_cServer.DataReceived += new ThreadedServer.DataReceivedEventHandler(cServer_DataReceived);
					_cServer.ClientDisConnected += new ThreadedServer.ClientDisConnectedEventHandler(cServer_ClientDisConnected);
					_cServer.ClientConnected += new ThreadedServer.ClientConnectedEventHandler(cServer_ClientConnected);
				}
			}
		}

		/// <summary>
		/// Forwards to the current cServer, so it needs a non-null cServer; the constructor's 80 is
		/// only the starting value.
		/// </summary>
		public int LocalPort
		{
			get
			{
				return cServer.LocalPort;
			}
			set
			{
				cServer.LocalPort = value;
			}
		}

		private void cServer_ClientConnected(ThreadedClient sender)
		{
			if (ClientConnectedEvent != null)
			{
				ClientConnectedEvent(sender);
			}
		}

		private void cServer_ClientDisConnected(ThreadedClient sender)
		{
			if (ClientDisConnectedEvent != null)
			{
				ClientDisConnectedEvent(sender);
			}
		}

		private void cServer_DataReceived(ThreadedClient sender, string Data)
		{
			// Chunks are kept in the client's own buffer until the headers are complete.
			sender.sExtraData = sender.sExtraData + Data;
			// Searches the whole accumulated text, not just this chunk, so a blank line split
			// across two chunks, such as "\r\n" followed by "\r\n", is still found.
			int iHeaderEnd = sender.sExtraData.IndexOf("\r\n\r\n");
			if (iHeaderEnd == -1)
			{
				return;
			}
			// Only the text before the blank line is parsed. Clearing the buffer drops anything
			// after it, such as a request body, so the next request on a kept-alive connection
			// starts from empty.
			string sHeaders = sender.sExtraData.Substring(0, iHeaderEnd);
			sender.sExtraData = "";

			HTTPConnection TConnection = ParseRequest(sHeaders);
			TConnection.Response_ServerType = ServerType;
			// The endpoint's text carries the port after the address, so handlers receive address
			// and port together.
			string sRemoteIP = sender.Client.Client.RemoteEndPoint.ToString();
			// ParseRequest leaves Request_Filename null only when the request line lacks three
			// space-separated parts; such requests get a 400 here and never reach RequestReceived.
			if (TConnection.Request_Filename == null)
			{
				TConnection.Response_Number = ResponseCodes.Response_400;
				TConnection.Response_Text = "Bad Request";
				TConnection.Response_ContentType = "text/html";
				SendHTTPResponse(sender, ref TConnection, "<html><body><h1>400 Bad Request</h1></body></html>");
				return;
			}
			// With no subscriber, nothing is written and the connection is left open.
			if (RequestReceivedEvent != null)
			{
				RequestReceivedEvent(sender, TConnection, sRemoteIP);
			}
		}

		/// <summary>
		/// Reads "METHOD /path HTTP/1.x" and the Connection and Host headers. A request line
		/// without three parts leaves Request_Filename null.
		/// </summary>
		public static HTTPConnection ParseRequest(string sHeaders)
		{
			HTTPConnection TConnection = new HTTPConnection();
			// Starts from 200 OK, text/html and close, so a handler that changes nothing answers
			// 200 and the connection closes after the reply.
			TConnection.Response_Number = ResponseCodes.Response_200;
			TConnection.Response_Text = "OK";
			TConnection.Response_ContentType = "text/html";
			TConnection.Request_ConnectionType = "close";
			// Split always yields at least one element, so sLines[0] exists even for empty input,
			// which then fails the three-part test.
			string[] sLines = sHeaders.Split(new string[] { "\r\n" }, StringSplitOptions.None);
			string[] sRequestLine = sLines[0].Trim().Split(' ');
			// Splitting on single spaces means a doubled space or a raw space in the path gives
			// more than three parts; "GET /a b HTTP/1.1" has four, so it gets no filename.
			if (sRequestLine.Length != 3)
			{
				return TConnection;
			}
			TConnection.Request_Method = sRequestLine[0].ToUpper();
			// The path is decoded; the query is left as sent, for its reader to split on '&'
			// before decoding.
			int iQuery = sRequestLine[1].IndexOf('?');
			// For "/my%20file?x=a%26b" this yields "/my file?x=a%26b".
			TConnection.Request_Filename = iQuery == -1 ? Uri.UnescapeDataString(sRequestLine[1])
				: Uri.UnescapeDataString(sRequestLine[1].Substring(0, iQuery)) + sRequestLine[1].Substring(iQuery);
			TConnection.Request_HTTPVersion = sRequestLine[2];
			// Starts at 1 to skip the request line. Lines without a colon are ignored, names are
			// compared in lower case so "HOST" matches, and a repeated header keeps its last
			// value.
			for (int i = 1; i < sLines.Length; i++)
			{
				int iColon = sLines[i].IndexOf(":");
				if (iColon == -1)
				{
					continue;
				}
				string sName = sLines[i].Substring(0, iColon).Trim().ToLower();
				string sValue = sLines[i].Substring(iColon + 1).Trim();
				if (sName == "connection")
				{
					TConnection.Request_ConnectionType = sValue;
				}
				else if (sName == "host")
				{
					TConnection.Request_Host = sValue;
				}
			}
			return TConnection;
		}

		private void cServer_StatusUpdate(string sStatus)
		{
			if (StatusUpdateEvent != null)
			{
				StatusUpdateEvent(sStatus);
			}
		}

		/// <summary>
		/// Writes the status line, the headers and the body, then closes the connection unless the
		/// client asked to keep it alive.
		/// </summary>
		public void SendHTTPResponse(ThreadedClient sender, ref HTTPConnection TConnection, string sBody)
		{
			// This flag only guards the struct passed here by ref; a copy made before the first
			// call still reads false.
			if (TConnection.Response_Handled)
			{
				return;
			}
			TConnection.Response_Handled = true;
			// Content-Length below counts these UTF-8 bytes, not characters: a body of "é" is 2
			// bytes long.
			byte[] byBody = System.Text.Encoding.UTF8.GetBytes(sBody);
			string sVersion = TConnection.Request_HTTPVersion;
			// A 400 for an unparsed request line carries no version, so the reply falls back to
			// HTTP/1.0.
			if (sVersion == null || sVersion == "")
			{
				sVersion = "HTTP/1.0";
			}
			string sHeader = sVersion + " " + ((int)TConnection.Response_Number).ToString() + " " + TConnection.Response_Text + "\r\n";
			sHeader += "Server: " + TConnection.Response_ServerType + "\r\n";
			// The "r" format, applied after converting to UTC, gives the RFC 1123 form that the
			// Date header uses.
			sHeader += "Date: " + DateTime.Now.ToUniversalTime().ToString("r") + "\r\n";
			sHeader += "Content-Type: " + TConnection.Response_ContentType + "\r\n";
			sHeader += "Content-Length: " + byBody.Length.ToString() + "\r\n";
			// The Connection header echoes what the client sent, or close by default, and the
			// extra CRLF ends the headers.
			sHeader += "Connection: " + TConnection.Request_ConnectionType + "\r\n\r\n";
			try
			{
				NetworkStream nStream = sender.Client.GetStream();
				byte[] byHeader = System.Text.Encoding.ASCII.GetBytes(sHeader);
				nStream.Write(byHeader, 0, byHeader.Length);
				nStream.Write(byBody, 0, byBody.Length);
				nStream.Flush();
				// Compared in lower case, so "Keep-Alive" keeps the connection open; any other
				// value closes it through cServer.
				if (TConnection.Request_ConnectionType == null || TConnection.Request_ConnectionType.ToLower() != "keep-alive")
				{
					cServer.CloseClient(sender);
				}
			}
			catch (Exception ex)
			{
			}
		}

		public string Return404()
		{
			return "<html><head><title>404 Not Found</title></head><body><h1>404 Not Found</h1>The requested page was not found on this server.</body></html>";
		}

		public void StartServer()
		{
			cServer.StartServer();
		}

		public void StopServer()
		{
			cServer.StopServer();
		}

		public HTTPServer()
		{
			// Assigning through the property runs the setter, which wires the parsing handler.
			cServer = new ThreadedServer();
			// Port 80 is only the starting value; LocalPort can change it afterwards.
			cServer.LocalPort = 80;
		}
	}
}
