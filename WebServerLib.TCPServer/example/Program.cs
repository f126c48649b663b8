using System;
using WebServerLib.TCPServer;

namespace WebServerLib.TCPServer.Example
{
	/// <summary>
	/// Starts the Echo, Time, Telnet, FTP and HTTP servers on the ports given on the command line and
	/// does only the caller's part: the FTP login, the Telnet answer and the HTTP page.
	/// </summary>
	public class Program
	{
		private static string sUser;
		private static string sPassword;
		private static string sFolder;
		private static HTTPServer cHTTP;

		public static int Main(string[] args)
		{
			if (args.Length != 8)
			{
				Console.WriteLine("usage: example.exe ECHOPORT TIMEPORT TELNETPORT FTPPORT HTTPPORT FTPUSER FTPPASSWORD FTPFOLDER");
				return 1;
			}
			sUser = args[5];
			sPassword = args[6];
			sFolder = args[7];

			EchoServer cEcho = new EchoServer();
			cEcho.cServer.LocalPort = int.Parse(args[0]);
			TimeServer cTime = new TimeServer();
			cTime.cServer.LocalPort = int.Parse(args[1]);
			TelnetServer cTelnet = new TelnetServer();
			cTelnet.cServer.LocalPort = int.Parse(args[2]);
			cTelnet.CommandReceived += new TelnetServer.CommandReceivedEventHandler(cTelnet_CommandReceived);
			FTPServer cFTP = new FTPServer();
			cFTP.cServer.LocalPort = int.Parse(args[3]);
			cFTP.ClientLogin += new FTPServer.ClientLoginEventHandler(cFTP_ClientLogin);
			cFTP.ClientAction += new FTPServer.ClientActionEventHandler(cFTP_ClientAction);
			cHTTP = new HTTPServer();
			cHTTP.LocalPort = int.Parse(args[4]);
			cHTTP.RequestReceived += new HTTPServer.RequestReceivedEventHandler(cHTTP_RequestReceived);

			cEcho.StartServer();
			cTime.StartServer();
			cTelnet.StartServer();
			cFTP.StartServer();
			cHTTP.StartServer();
			// The server threads are foreground threads, so the program runs on until it is killed.
			Console.WriteLine("Echo, Time, Telnet, FTP and HTTP servers started; Ctrl+C stops them.");
			return 0;
		}

		private static void cTelnet_CommandReceived(ThreadedClient sender, string Data)
		{
			sender.SendData("You said: " + Data + "\r\n");
		}

		/// <summary>
		/// Only the user and password from the command line get in, and they land in its folder.
		/// </summary>
		private static void cFTP_ClientLogin(ThreadedClient sender, ref FTPServer.FTPClient TFTPClient)
		{
			TFTPClient.Authenticated = (TFTPClient.Username == sUser && TFTPClient.Password == sPassword);
			if (TFTPClient.Authenticated)
			{
				TFTPClient.RootDirectory = sFolder;
			}
			Console.WriteLine("FTP login " + TFTPClient.Username + ": " + (TFTPClient.Authenticated ? "accepted" : "refused"));
		}

		/// <summary>
		/// Raised before every command: a client that has not logged in may do nothing but log in.
		/// </summary>
		private static void cFTP_ClientAction(ThreadedClient sender, ref FTPServer.FTPClient TFTPClient)
		{
			TFTPClient.AllowAction = TFTPClient.Authenticated;
		}

		/// <summary>
		/// Answers "/" with a small page and anything else with the library's 404 page.
		/// </summary>
		private static void cHTTP_RequestReceived(ThreadedClient sender, HTTPServer.HTTPConnection TConnection, string sRemoteIP)
		{
			Console.WriteLine("HTTP " + TConnection.Request_Filename + " from " + sRemoteIP);
			string sBody = "<html><head><title>Example</title></head><body><h1>WebServerLib example</h1>The time is " + DateTime.Now.ToString() + ".</body></html>";
			if (TConnection.Request_Filename != "/")
			{
				TConnection.Response_Number = HTTPServer.ResponseCodes.Response_404;
				TConnection.Response_Text = "Not Found";
				sBody = cHTTP.Return404();
			}
			cHTTP.SendHTTPResponse(sender, ref TConnection, sBody);
		}
	}
}
