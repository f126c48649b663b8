/*
 * Exercises the echo, time, telnet, FTP and HTTP servers of the TCP library, plus ThreadedServer
 * start, bind failure, client close and stop, each over a real loopback socket. Wire is the client
 * side of every test: it retries the connect until the server thread listens, and it reads with a
 * 10 s timeout so a missing reply fails the test instead of hanging. The FTP tests build on Wire.
 * StartFTP wires the login and action events, LogIn reaches the password prompt, and Transfer
 * opens an active-mode data connection for each listing or file transfer. Every server is stopped
 * in a finally block.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using WebServerLib.TCPServer;
using Xunit;

namespace X10Dispatch.Tests
{
	/// <summary>
	/// One test per job of the TCP library (001), each through the real server on a free loopback
	/// port. Run with MONO_IOMAP=all: FTPServer builds its paths with backslashes.
	/// </summary>
	public class LibraryTests
	{
		/// <summary>
		/// A client connection read line by line; every read gives up after 10 s instead of hanging.
		/// </summary>
		internal class Wire : IDisposable
		{
			/// <summary>
			/// This is public so tests can half-close the underlying socket.
			/// </summary>
			public TcpClient cClient;
			/// <summary>
			/// Line and Rest share this one reader, so bytes buffered by one read are still there
			/// for the next.
			/// </summary>
			private StreamReader srReader;

			public Wire(int iPort)
			{
				// The server's listener starts on its own thread, so connecting is retried until it listens.
				DateTime dGiveUp = DateTime.Now.AddSeconds(10);
				while (cClient == null)
				{
					try
					{
						cClient = new TcpClient("127.0.0.1", iPort);
					}
					catch (SocketException)
					{
						// After 10 s the last SocketException is rethrown, so the test fails with
						// the real connect error.
						if (DateTime.Now > dGiveUp)
						{
							throw;
						}
						Thread.Sleep(20);
					}
				}
				// With ReceiveTimeout set, a read that gets nothing for 10 s throws an IOException
				// instead of blocking.
				cClient.ReceiveTimeout = 10000;
				srReader = new StreamReader(cClient.GetStream(), Encoding.ASCII);
			}

			public void Send(string sData)
			{
				byte[] byData = Encoding.ASCII.GetBytes(sData);
				cClient.GetStream().Write(byData, 0, byData.Length);
			}

			public string Line()
			{
				// This returns null once the server has closed its side; the tests use that to
				// detect a closed connection.
				return srReader.ReadLine();
			}

			public string Rest()
			{
				// This reads until the server closes the connection, so it is only used where the
				// server closes after replying.
				return srReader.ReadToEnd();
			}

			/// <summary>
			/// Sends one FTP command and returns its reply line.
			/// </summary>
			public string Cmd(string sCommand)
			{
				Send(sCommand + "\r\n");
				return Line();
			}

			public void Dispose()
			{
				cClient.Close();
			}
		}

		[Fact]
		public void Echo_SendsBackEachChunk_KeepsAnIdleClient_ClosesAfterThePeer()
		{
			EchoServer cEcho = new EchoServer();
			cEcho.cServer.LocalPort = ProgramHarness.FreePort();
			cEcho.StartServer();
			try
			{
				using (Wire wClient = new Wire(cEcho.cServer.LocalPort))
				{
					wClient.Send("hello\r\n");
					// Each line is echoed back as it arrives.
					Assert.Equal("hello", wClient.Line());
					// Idle for longer than the client loop's 500 ms wait for data.
					Thread.Sleep(800);
					wClient.Send("again\r\n");
					Assert.Equal("again", wClient.Line());
					// Half-closing the send side tells the server the peer is finished. The server
					// is expected to close in turn, so Line returns null.
					wClient.cClient.Client.Shutdown(SocketShutdown.Send);
					Assert.Null(wClient.Line());
				}
			}
			finally
			{
				cEcho.StopServer();
			}
		}

		[Fact]
		public void Time_SendsTheUtcTimeThenCloses()
		{
			TimeServer cTime = new TimeServer();
			cTime.cServer.LocalPort = ProgramHarness.FreePort();
			cTime.StartServer();
			try
			{
				using (Wire wClient = new Wire(cTime.cServer.LocalPort))
				{
					// The server sends the time and then closes, so Rest returns the whole text.
					// The accepted window of one minute either side absorbs delay and rounding.
					DateTime dSent = DateTime.Parse(wClient.Rest());
					Assert.InRange(dSent, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
				}
			}
			finally
			{
				cTime.StopServer();
			}
		}

		[Fact]
		public void Telnet_WelcomesThenRaisesTheTypedLine()
		{
			TelnetServer cTelnet = new TelnetServer();
			cTelnet.cServer.LocalPort = ProgramHarness.FreePort();
			// The test waits on evChunk until the server has handled the first chunk before
			// sending the line break, so the two arrive as separate reads.
			AutoResetEvent evChunk = new AutoResetEvent(false);
			cTelnet.DataReceived += new TelnetServer.DataReceivedEventHandler(delegate (ThreadedClient sender, string Data) { evChunk.Set(); });
			// The reply goes out from the server's client thread. The brackets make any trimming
			// visible: " status " is expected back as "status".
			cTelnet.CommandReceived += new TelnetServer.CommandReceivedEventHandler(delegate (ThreadedClient sender, string Data) { sender.SendData("got [" + Data + "]\r\n"); });
			cTelnet.StartServer();
			try
			{
				using (Wire wClient = new Wire(cTelnet.cServer.LocalPort))
				{
					Assert.Equal("Welcome to my Telnet Server", wClient.Line());
					// The banner line is followed by an empty line.
					Assert.Equal("", wClient.Line());
					// As a telnet client sends it: the characters, then the line break on its own.
					wClient.Send(" status ");
					Assert.True(evChunk.WaitOne(10000));
					wClient.Send("\r\n");
					Assert.Equal("got [status]", wClient.Line());
					// As a line-mode client sends it: each line whole, with its break.
					wClient.Send("dir\r\n");
					Assert.Equal("got [dir]", wClient.Line());
					wClient.Send("ls\r\n");
					Assert.Equal("got [ls]", wClient.Line());
				}
			}
			finally
			{
				cTelnet.StopServer();
			}
		}

		/// <summary>
		/// An FTP server for user "bob" with password "secret" in a new root folder, wired as a caller
		/// does: ClientLogin decides and sets RootDirectory, ClientAction allows only logged-in users.
		/// </summary>
		private static FTPServer StartFTP(string sRoot)
		{
			Directory.CreateDirectory(sRoot);
			FTPServer cFTP = new FTPServer();
			cFTP.cServer.LocalPort = ProgramHarness.FreePort();
			// The handler's changes to TFTPClient reach the server through the ref parameter.
			// RootDirectory is set only on a good login.
			cFTP.ClientLogin += new FTPServer.ClientLoginEventHandler(delegate (ThreadedClient sender, ref FTPServer.FTPClient TFTPClient)
			{
				TFTPClient.Authenticated = TFTPClient.Username == "bob" && TFTPClient.Password == "secret";
				if (TFTPClient.Authenticated)
				{
					TFTPClient.RootDirectory = sRoot;
				}
			});
			// Every command goes through ClientAction, and allowing only authenticated clients
			// produces the 530 replies seen before a correct PASS.
			cFTP.ClientAction += new FTPServer.ClientActionEventHandler(delegate (ThreadedClient sender, ref FTPServer.FTPClient TFTPClient) { TFTPClient.AllowAction = TFTPClient.Authenticated; });
			cFTP.StartServer();
			return cFTP;
		}

		private static Wire LogIn(FTPServer cFTP)
		{
			Wire wClient = new Wire(cFTP.cServer.LocalPort);
			// LogIn stops at the 331 password prompt, so each test sends its own PASS, including
			// the wrong one.
			Assert.StartsWith("220 ", wClient.Line());
			Assert.StartsWith("331 ", wClient.Cmd("USER bob"));
			return wClient;
		}

		/// <summary>
		/// PORT to a local listener, then the command: the server connects and sends (LIST, NLST,
		/// RETR) or takes sUpload (STOR). Returns what came over the data connection.
		/// </summary>
		private static string Transfer(Wire wClient, string sCommand, string sUpload)
		{
			TcpListener lData = new TcpListener(IPAddress.Loopback, 0);
			lData.Start();
			try
			{
				int iPort = ((IPEndPoint) lData.LocalEndpoint).Port;
				// PORT gives the address and port as six decimal bytes, with the port split high
				// and low. For example, port 50000 becomes 195,80, since 195*256+80 = 50000.
				Assert.StartsWith("200 ", wClient.Cmd("PORT 127,0,0,1," + (iPort / 256) + "," + (iPort % 256)));
				// The 150 reply comes before the accept. The listener is already started, so the
				// server's connect is queued until AcceptTcpClientAsync takes it.
				Assert.StartsWith("150 ", wClient.Cmd(sCommand));
				var tAccept = lData.AcceptTcpClientAsync();
				Assert.True(tAccept.Wait(10000));
				string sReceived = "";
				using (TcpClient cData = tAccept.Result)
				{
					cData.ReceiveTimeout = 10000;
					// For STOR the client writes and then closes by disposing, which ends the
					// upload. For the other commands it reads until the server closes.
					if (sUpload != null)
					{
						byte[] byUpload = Encoding.ASCII.GetBytes(sUpload);
						cData.GetStream().Write(byUpload, 0, byUpload.Length);
					}
					else
					{
						sReceived = new StreamReader(cData.GetStream(), Encoding.ASCII).ReadToEnd();
					}
				}
				// The 226 reply on the control connection confirms the transfer after the data
				// connection ends.
				Assert.StartsWith("226 ", wClient.Line());
				return sReceived;
			}
			finally
			{
				lData.Stop();
			}
		}

		[Fact]
		public void FTP_Session_WalksTheTreeAndMovesFiles()
		{
			string sRoot = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
			FTPServer cFTP = StartFTP(sRoot);
			try
			{
				File.WriteAllText(Path.Combine(sRoot, "a.txt"), "12345");
				using (Wire wClient = LogIn(cFTP))
				{
					Assert.Equal("230 User bob logged in.", wClient.Cmd("PASS secret"));
					// The root is shown as a single backslash because the server builds its paths
					// with backslashes.
					Assert.Equal("257 \"\\\" is current directory.", wClient.Cmd("PWD"));
					Assert.StartsWith("257 ", wClient.Cmd("MKD sub"));
					Assert.True(Directory.Exists(Path.Combine(sRoot, "sub")));
					Assert.StartsWith("250 ", wClient.Cmd("CWD sub"));
					Assert.Equal("257 \"\\sub\" is current directory.", wClient.Cmd("PWD"));

					Transfer(wClient, "STOR b.txt", "uploaded\r\n");
					Assert.Equal("uploaded\r\n", File.ReadAllText(Path.Combine(sRoot, "sub", "b.txt")));
					Assert.Equal("b.txt\r\n", Transfer(wClient, "NLST", null));
					Assert.Equal("uploaded\r\n", Transfer(wClient, "RETR b.txt", null));
					// REST 4 skips the first four bytes of "uploaded\r\n", so the next RETR sends
					// "aded\r\n".
					Assert.StartsWith("350 ", wClient.Cmd("REST 4"));
					Assert.Equal("aded\r\n", Transfer(wClient, "RETR b.txt", null));
					Assert.StartsWith("350 ", wClient.Cmd("RNFR b.txt"));
					Assert.StartsWith("250 ", wClient.Cmd("RNTO c.txt"));
					Assert.True(File.Exists(Path.Combine(sRoot, "sub", "c.txt")));
					Assert.StartsWith("250 ", wClient.Cmd("DELE c.txt"));
					Assert.False(File.Exists(Path.Combine(sRoot, "sub", "c.txt")));

					Assert.StartsWith("250 ", wClient.Cmd("CDUP"));
					Assert.Equal("257 \"\\\" is current directory.", wClient.Cmd("PWD"));
					string sList = Transfer(wClient, "LIST", null);
					// In the listing the folder is marked <DIR>, and a.txt shows its size of 5
					// bytes from "12345".
					Assert.Matches("<DIR> +sub\r\n", sList);
					Assert.Matches(" 5 a\\.txt\r\n", sList);
					Assert.StartsWith("250 ", wClient.Cmd("RMD sub"));
					Assert.False(Directory.Exists(Path.Combine(sRoot, "sub")));
					Assert.StartsWith("221 ", wClient.Cmd("QUIT"));
				}
			}
			finally
			{
				cFTP.StopServer();
				Directory.Delete(sRoot, true);
			}
		}

		[Fact]
		public void FTP_WrongPassword_IsAnsweredAndGetsNothing()
		{
			string sRoot = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
			FTPServer cFTP = StartFTP(sRoot);
			try
			{
				File.WriteAllText(Path.Combine(sRoot, "a.txt"), "12345");
				using (Wire wClient = LogIn(cFTP))
				{
					// Before any PASS, ClientAction refuses the command. The wrong password is
					// also refused, and the later RETR and DELE still get 530.
					Assert.Equal("530 Please login with USER and PASS.", wClient.Cmd("DELE a.txt"));
					Assert.Equal("530 Login incorrect.", wClient.Cmd("PASS wrong"));
					Assert.Equal("530 Please login with USER and PASS.", wClient.Cmd("RETR a.txt"));
					Assert.Equal("530 Please login with USER and PASS.", wClient.Cmd("DELE a.txt"));
					Assert.True(File.Exists(Path.Combine(sRoot, "a.txt")));
				}
			}
			finally
			{
				cFTP.StopServer();
				Directory.Delete(sRoot, true);
			}
		}

		[Fact]
		public void FTP_PathsOutsideTheRootAndOtherHosts_AreRefused()
		{
			string sTop = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
			FTPServer cFTP = StartFTP(Path.Combine(sTop, "root"));
			try
			{
				string sOutside = Path.Combine(sTop, "outside.txt");
				File.WriteAllText(sOutside, "secret");
				using (Wire wClient = LogIn(cFTP))
				{
					Assert.StartsWith("230 ", wClient.Cmd("PASS secret"));
					// CWD .. from the root is refused with 501, while CDUP at the root succeeds
					// and leaves the current directory at the root.
					Assert.StartsWith("501 ", wClient.Cmd("CWD .."));
					Assert.StartsWith("250 ", wClient.Cmd("CDUP"));
					Assert.Equal("257 \"\\\" is current directory.", wClient.Cmd("PWD"));
					// Paths that climb out of the root are refused with 501 or 550, and the checks
					// that follow confirm nothing outside the root changed.
					Assert.StartsWith("501 ", wClient.Cmd("RETR ..\\outside.txt"));
					Assert.StartsWith("550 ", wClient.Cmd("DELE ..\\outside.txt"));
					Assert.StartsWith("550 ", wClient.Cmd("MKD ..\\made"));
					// The data connection goes back to the client's own address only.
					Assert.Equal("501 Invalid PORT command.", wClient.Cmd("PORT 127,0,0,2,200,10"));
					Assert.True(File.Exists(sOutside));
					Assert.False(Directory.Exists(Path.Combine(sTop, "made")));
				}
			}
			finally
			{
				cFTP.StopServer();
				Directory.Delete(sTop, true);
			}
		}

		[Fact]
		public void HTTP_Get_GoesThroughRequestReceivedToAResponse()
		{
			HTTPServer cHTTP = new HTTPServer();
			cHTTP.LocalPort = ProgramHarness.FreePort();
			string sAsked = null;
			string sFrom = null;
			// The handler runs once per request and must send the response itself through
			// SendHTTPResponse. Request_Filename keeps the query string.
			cHTTP.RequestReceived += new HTTPServer.RequestReceivedEventHandler(delegate (ThreadedClient sender, HTTPServer.HTTPConnection TConnection, string sRemoteIP)
			{
				sAsked = TConnection.Request_Filename;
				sFrom = sRemoteIP;
				TConnection.Response_ContentType = "text/plain";
				cHTTP.SendHTTPResponse(sender, ref TConnection, "hi");
			});
			cHTTP.StartServer();
			try
			{
				using (Wire wClient = new Wire(cHTTP.LocalPort))
				{
					wClient.Send("GET /page.htm?x=1 HTTP/1.1\r\nHost: localhost\r\n\r\n");
					Assert.Equal("HTTP/1.1 200 OK", wClient.Line());
					// Rest reads to the end because the server closes after the response. The
					// Content-Length of 2 is the length of "hi".
					string sRest = wClient.Rest();
					Assert.Contains("Content-Type: text/plain\r\n", sRest);
					Assert.Contains("Content-Length: 2\r\n", sRest);
					Assert.EndsWith("\r\n\r\nhi", sRest);
				}
				Assert.Equal("/page.htm?x=1", sAsked);
				// The remote address comes with its port after a colon.
				Assert.StartsWith("127.0.0.1:", sFrom);
			}
			finally
			{
				cHTTP.StopServer();
			}
		}

		[Fact]
		public void Server_ReportsStartOrBindFailure_CloseClientClosesOnce_StopServerStopsAccepting()
		{
			// Port 0 makes this listener take a free port, so EchoServer's bind to that same port
			// fails. Its server thread is expected to end on its own and report "Server stopped:".
			TcpListener lTaken = new TcpListener(IPAddress.Any, 0);
			lTaken.Start();
			EchoServer cTaken = new EchoServer();
			cTaken.cServer.LocalPort = ((IPEndPoint) lTaken.LocalEndpoint).Port;
			string sTakenStatus = "";
			cTaken.cServer.StatusUpdate += new ThreadedServer.StatusUpdateEventHandler(delegate (string sStatus) { sTakenStatus += sStatus + ";"; });
			cTaken.StartServer();
			// The join comes before lTaken.Stop, so the bind attempt happens while the port is
			// still held.
			Assert.True(cTaken.cServer.ServerThread.Join(10000));
			lTaken.Stop();
			Assert.StartsWith("Server stopped: ", sTakenStatus);

			EchoServer cEcho = new EchoServer();
			cEcho.cServer.LocalPort = ProgramHarness.FreePort();
			string sStatuses = "";
			cEcho.cServer.StatusUpdate += new ThreadedServer.StatusUpdateEventHandler(delegate (string sStatus) { sStatuses += sStatus + ";"; });
			int iCloses = 0;
			ThreadedClient cLast = null;
			cEcho.cServer.ClientConnected += new ThreadedServer.ClientConnectedEventHandler(delegate (ThreadedClient sender)
			{
				// ClientClose is handled on client threads, so the counter uses Interlocked. The
				// handler is attached for every connection.
				sender.ClientClose += new ThreadedClient.ClientCloseEventHandler(delegate (ThreadedClient cClosed) { Interlocked.Increment(ref iCloses); });
				cLast = sender;
			});
			cEcho.StartServer();
			using (Wire wFirst = new Wire(cEcho.cServer.LocalPort))
			{
				wFirst.Send("x\r\n");
				Assert.Equal("x", wFirst.Line());
				// CloseClient is expected to close the socket, so Line returns null. It should
				// also end the client thread and raise ClientClose exactly once.
				cEcho.cServer.CloseClient(cLast);
				Assert.Null(wFirst.Line());
				Assert.True(cLast.ClientThread.Join(10000));
				Assert.Equal(1, iCloses);
			}
			using (Wire wClient = new Wire(cEcho.cServer.LocalPort))
			{
				wClient.Send("x\r\n");
				Assert.Equal("x", wClient.Line());
				// StopServer is expected to close the connected client as well as stop listening,
				// so the later connect throws.
				cEcho.StopServer();
				Assert.Null(wClient.Line());
			}
			Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", cEcho.cServer.LocalPort));
			Assert.True(cEcho.cServer.ServerThread.Join(10000));
			Assert.StartsWith("Server started;", sStatuses);
			// A stop through StopServer reports no "Server stopped" status, unlike the bind
			// failure above.
			Assert.DoesNotContain("Server stopped", sStatuses);
		}
	}
}
