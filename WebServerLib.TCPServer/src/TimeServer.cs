/*
 * Serves the current UTC time on TCP port 13 through a ThreadedServer. As soon as a client
 * connects, the time is written as text and the connection is closed. The cServer property hooks
 * the private handlers onto the wrapped server, and they re-raise its connect, disconnect, data
 * and status events to this class's subscribers. StartServer and StopServer only forward to that
 * server.
 */
using System;
using System.Net.Sockets;
using System.Net.Security;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace WebServerLib.TCPServer
{
	public class TimeServer
	{

		public delegate void ClientConnectedEventHandler(ThreadedClient sender);
		private ClientConnectedEventHandler ClientConnectedEvent;
		public delegate void ClientDisConnectedEventHandler(ThreadedClient sender);
		private ClientDisConnectedEventHandler ClientDisConnectedEvent;
		public delegate void DataReceivedEventHandler(ThreadedClient sender, string Data);
		private DataReceivedEventHandler DataReceivedEvent;
		public delegate void StatusUpdateEventHandler(string sStatus);
		private StatusUpdateEventHandler StatusUpdateEvent;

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

		private ThreadedServer _cServer;
		/// <summary>
		/// Swapping servers unhooks the old one first, so only the current server's events reach
		/// this object.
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
					_cServer.StatusUpdate -= new ThreadedServer.StatusUpdateEventHandler(this.cServer_StatusUpdate);
					_cServer.DataReceived -= new ThreadedServer.DataReceivedEventHandler(this.cServer_DataReceived);
					_cServer.ClientDisConnected -= new ThreadedServer.ClientDisConnectedEventHandler(this.cServer_ClientDisConnected);
					_cServer.ClientConnected -= new ThreadedServer.ClientConnectedEventHandler(this.cServer_ClientConnected);
				}
				_cServer = value;
				if (_cServer != null)
				{
					_cServer.StatusUpdate += new ThreadedServer.StatusUpdateEventHandler(this.cServer_StatusUpdate);
					_cServer.DataReceived += new ThreadedServer.DataReceivedEventHandler(this.cServer_DataReceived);
					_cServer.ClientDisConnected += new ThreadedServer.ClientDisConnectedEventHandler(this.cServer_ClientDisConnected);
					_cServer.ClientConnected += new ThreadedServer.ClientConnectedEventHandler(this.cServer_ClientConnected);
				}
			}
		}

		private void cServer_ClientConnected(ThreadedClient sender)
		{
			if (ClientConnectedEvent != null)
			{
				ClientConnectedEvent(sender);
			}
			// Runs on the new client's own thread, before its read loop begins and after
			// ClientConnected subscribers have run. StringType.FromDate turns the date into text.
			sender.SendData(StringType.FromDate(DateAndTime.Now.ToUniversalTime()));
			// Closing here raises ClientClose at once, so subscribers see ClientDisConnected
			// inside this ClientConnected call. The client thread then raises no second
			// ClientClose, because the close is already recorded.
			cServer.CloseClient(sender);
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
			if (DataReceivedEvent != null)
			{
				DataReceivedEvent(sender, Data);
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

		public TimeServer()
		{
			cServer = new ThreadedServer();
			// StartServer's listener thread reads this port when it begins, so it can be changed
			// before then.
			cServer.LocalPort = 13;
		}


	}


}
