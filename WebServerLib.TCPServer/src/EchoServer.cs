/*
 * Runs an echo service on TCP port 7 by wrapping a ThreadedServer. Every chunk of text a client
 * sends is written straight back to that client, then passed on through this class's own
 * DataReceived. The cServer property owns the wiring: it hooks the four private handlers onto
 * whichever ThreadedServer it holds, and those handlers re-raise connect, disconnect, data and
 * status events to this class's subscribers. StartServer and StopServer only forward to that
 * server, so events fire on its listener and per-client threads, not on the caller's.
 */
using System;
using System.Net.Sockets;
using System.Net.Security;

namespace WebServerLib.TCPServer
{
	public class EchoServer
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
		/// Setting a new server first unhooks the handlers from the old one, so the old server's
		/// events stop reaching this object. The -= lines can find the subscriptions made by +=
		/// because delegates built from the same method and target compare equal. If null is
		/// assigned, StartServer and StopServer have no server to call.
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
			// The echo is sent before subscribers are told. It runs on the sending client's own
			// thread; if the write throws, the exception ends that client's read loop and the
			// client is closed.
			sender.SendData(Data);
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

		public EchoServer()
		{
			cServer = new ThreadedServer();
			// Set this before StartServer, because the listener reads LocalPort when its thread
			// begins.
			cServer.LocalPort = 7;
		}


	}


}
