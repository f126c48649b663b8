/*
 * Provides a line-oriented Telnet-style service on TCP port 23 on top of a ThreadedServer. Each
 * new client gets WelcomeMessage, and incoming chunks are optionally echoed. Characters are
 * gathered per client in ThreadedClient.sExtraData until a chunk ends with a line break; the
 * trimmed line is then raised as CommandReceived. The cServer property subscribes the private
 * handlers to the wrapped server, and they re-raise its connect, disconnect, data and status
 * events to this class's subscribers. The handlers run on the calling client's thread, so here
 * sExtraData is only touched by the thread that owns that client.
 */
using System;
using System.Net.Sockets;
using System.Net.Security;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace WebServerLib.TCPServer
{
	public class TelnetServer
	{
		public delegate void ClientConnectedEventHandler(ThreadedClient sender);
		private ClientConnectedEventHandler ClientConnectedEvent;
		public delegate void ClientDisConnectedEventHandler(ThreadedClient sender);
		private ClientDisConnectedEventHandler ClientDisConnectedEvent;
		public delegate void CommandReceivedEventHandler(ThreadedClient sender, string Data);
		private CommandReceivedEventHandler CommandReceivedEvent;
		public delegate void DataReceivedEventHandler(ThreadedClient sender, string Data);
		private DataReceivedEventHandler DataReceivedEvent;
		public delegate void StatusUpdateEventHandler(string sStatus);
		private StatusUpdateEventHandler StatusUpdateEvent;

		/// <summary>
		/// Sent exactly as stored, so any line breaks must be part of the text. A null value writes
		/// nothing, because StreamWriter.Write ignores null.
		/// </summary>
		public string WelcomeMessage;
		/// <summary>
		/// When true, each received chunk is written back to its sender unless it is exactly "\r"
		/// or "\n". A "\r\n" chunk is still echoed.
		/// </summary>
		public bool EchoMessage;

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

		public event DataReceivedEventHandler DataReceived
		{
			add
			{
				DataReceivedEvent = (DataReceivedEventHandler) System.Delegate.Combine(DataReceivedEvent, value);
			}
			remove
			{
				DataReceivedEvent = (DataReceivedEventHandler) System.Delegate.Remove(DataReceivedEvent, value);
			}

		}
		public event CommandReceivedEventHandler CommandReceived
		{
			add
			{
				CommandReceivedEvent = (CommandReceivedEventHandler) System.Delegate.Combine(CommandReceivedEvent, value);
			}
			remove
			{
				CommandReceivedEvent = (CommandReceivedEventHandler) System.Delegate.Remove(CommandReceivedEvent, value);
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
		/// Same rewiring rule as the other wrappers: the old server is unhooked before the new one
		/// is hooked.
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
					_cServer.ClientDisConnected -=new ThreadedServer.ClientDisConnectedEventHandler(cServer_ClientDisConnected);
					_cServer.ClientConnected -=  new ThreadedServer.ClientConnectedEventHandler(cServer_ClientConnected);
				}
				_cServer = value;
				if (_cServer != null)
				{
					_cServer.StatusUpdate += new ThreadedServer.StatusUpdateEventHandler(cServer_StatusUpdate);
					_cServer.DataReceived += new ThreadedServer.DataReceivedEventHandler(cServer_DataReceived);
					_cServer.ClientDisConnected +=new ThreadedServer.ClientDisConnectedEventHandler(cServer_ClientDisConnected);
					_cServer.ClientConnected +=  new ThreadedServer.ClientConnectedEventHandler(cServer_ClientConnected);
				}
			}
		}

		private void cServer_ClientConnected(ThreadedClient sender)
		{
			if (ClientConnectedEvent != null)
			{
				ClientConnectedEvent(sender);
			}
			// The welcome is sent after ClientConnected subscribers have run, so anything they
			// send reaches the client first.
			sender.SendData(WelcomeMessage);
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
			if ((EchoMessage) && (StringType.StrCmp(Data, "\n", false) != 0) && (StringType.StrCmp(Data, "\r", false) != 0))
			{
				sender.SendData(Data);
			}
			if (DataReceivedEvent != null)
			{
				DataReceivedEvent(sender, Data);
			}
			if ((StringType.StrCmp(Data, "\n", false) != 0) && (StringType.StrCmp(Data, "\r", false) != 0) && (StringType.StrCmp(Data, "\r\n", false) != 0))
			{
				// Lone break chunks are not buffered. Every other chunk is appended exactly as
				// received, including any breaks inside it.
				sender.sExtraData = sender.sExtraData + Data;
			}
			// A command is dispatched when a chunk ends with a line break: a bare break after typed
			// characters, or a whole line such as "dir\r\n".
			if ((StringType.StrCmp(Strings.Right(Data, 1), "\r", false) == 0) || (StringType.StrCmp(Strings.Right(Data, 1), "\n", false) == 0))
			{
				// Worked case: the chunks "a\r\nb" then "\r" leave sExtraData as "a\r\nb". The
				// first chunk does not end with a break, and the second is not buffered. The
				// replacements remove every break wherever it sits, giving "ab", and Trim then
				// strips surrounding spaces, so " ls " becomes "ls".
				sender.sExtraData = Strings.Replace(sender.sExtraData, "\n", "", 1, -1, CompareMethod.Binary);
				sender.sExtraData = Strings.Replace(sender.sExtraData, "\r", "", 1, -1, CompareMethod.Binary);
				sender.sExtraData = Strings.Replace(sender.sExtraData, "\r\n", "", 1, -1, CompareMethod.Binary);
				sender.sExtraData = Strings.Trim(sender.sExtraData);
				// A line that is empty after trimming raises nothing, so pressing Enter alone is
				// ignored. The buffer is reset only after subscribers have seen the command.
				if (StringType.StrCmp(sender.sExtraData, "", false) != 0)
				{
					if (CommandReceivedEvent != null)
					{
						CommandReceivedEvent(sender, sender.sExtraData);
					}
					sender.sExtraData = "";
				}
			}

		}

		private void cServer_StatusUpdate(string sStatus)
		{
			if (StatusUpdateEvent != null)
			{
				StatusUpdateEvent(sStatus);
			}
		}

		public void StartServer()
		{
			cServer.StartServer();
		}

		public void StopServer()
		{
			cServer.StopServer();
		}

		public TelnetServer()
		{
			EchoMessage = false;
			cServer = new ThreadedServer();
			// The listener thread reads this port when StartServer runs, so it can still be
			// changed before then.
			cServer.LocalPort = 23;
			WelcomeMessage = "Welcome to my Telnet Server\r\n\r\n";
		}



	}


}
