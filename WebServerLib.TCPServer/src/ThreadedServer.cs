/*
 * Accepts TCP connections on LocalPort from a dedicated listener thread, wraps each in a
 * ThreadedClient with its own thread, and tracks live clients in Clients. Client events arrive
 * here on the client threads and are re-raised as ClientConnected, DataReceived and
 * ClientDisConnected, so subscribers run concurrently for different clients. StatusUpdate reports
 * the listener starting, each accepted connection and a failed listener. isRunning is the shared
 * stop signal: StartServer sets it, StopServer or a listener failure clears it, and every client
 * loop checks it.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Net.Security;
using Microsoft.VisualBasic;

namespace WebServerLib.TCPServer
{
	public partial class ThreadedServer
	{

		public delegate void ClientConnectedEventHandler(ThreadedClient sender);
		private ClientConnectedEventHandler ClientConnectedEvent;
		public delegate void ClientDisConnectedEventHandler(ThreadedClient sender);
		private ClientDisConnectedEventHandler ClientDisConnectedEvent;
		public delegate void DataReceivedEventHandler(ThreadedClient sender, string Data);
		private DataReceivedEventHandler DataReceivedEvent;
		public delegate void StatusUpdateEventHandler(string sStatus);
		private StatusUpdateEventHandler StatusUpdateEvent;
		
		public bool isRunning = false;
		/// <summary>
		/// ListenForConnections reads this when the listener thread starts, so set it before
		/// StartServer.
		/// </summary>
		public int LocalPort = 1000;
		public TcpListener listener;

		/// <summary>
		/// Written by the listener thread and by each client's thread, so it is synchronized.
		/// </summary>
		public Hashtable Clients = Hashtable.Synchronized(new Hashtable());
		public Thread ServerThread;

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

		public void StartServer()
		{
			// Set before the thread starts, so a client accepted at once does not see the server
			// as stopped and quit.
			isRunning = true;
			ServerThread = new Thread(new ThreadStart(this.ListenForConnections));
			ServerThread.Name = "Server Thread";
			ServerThread.Start();
		}


		public void ListenForConnections()
		{

			try
			{
				listener = new TcpListener(IPAddress.Any, LocalPort);
				listener.Start();
				if (StatusUpdateEvent != null)
				{
					StatusUpdateEvent("Server started");
				}
				while (true)
				{
					Thread.Sleep(100);
					TcpClient acceptedTcpClient = listener.AcceptTcpClient();
					if (StatusUpdateEvent != null)
					{
						StatusUpdateEvent("Client Connecting...");
					}

					ThreadedClient acceptedClient = new ThreadedClient(acceptedTcpClient, this);
					// Events are hooked and the client is recorded before its thread starts, so
					// its ClientConnect and any early close reach this server.
					acceptedClient.DataReceived += OnDataReceived;
					acceptedClient.ClientClose += OnClientDisconnect;
					acceptedClient.ClientConnect += OnClientConnect;
					Clients.Add(acceptedClient, acceptedClient);
					acceptedClient.ClientThread.Start();
				}
			}
			catch (Exception ex)
			{
				// StopServer clears isRunning first; otherwise the listener failed, e.g. its port is taken.
				if (isRunning && StatusUpdateEvent != null)
				{
					StatusUpdateEvent("Server stopped: " + ex.Message);
				}
			}

			// Reached only after the accept loop throws. Clearing isRunning here means a failed
			// listener also ends every client loop.
			isRunning = false;

		}

		public void OnDataReceived(ThreadedClient sender, string data)
		{
			// Drops empty chunks before subscribers see them.
			if (Strings.Len(data) > 0)
			{
				if (DataReceivedEvent != null)
				{
					DataReceivedEvent(sender, data);
				}
			}
		}

		public void OnClientConnect(ThreadedClient sender)
		{
			if (ClientConnectedEvent != null)
			{
				ClientConnectedEvent(sender);
			}
		}

		public void OnClientDisconnect(ThreadedClient sender)
		{
			// Each client reports its close once (ThreadedClient sees to that).
			Clients.Remove(sender);
			if (ClientDisConnectedEvent != null)
			{
				ClientDisConnectedEvent(sender);
			}
		}

		/// <summary>
		/// Closes one client's connection; its ClientClose raises ClientDisConnected.
		/// </summary>
		public void CloseClient(ThreadedClient sender)
		{
			sender.CloseClientConnection();
		}

		/// <summary>
		/// Stops accepting: stopping the listener ends ListenForConnections, and the cleared
		/// isRunning ends every client loop.
		/// </summary>
		public void StopServer()
		{
			// Cleared before the listener is stopped, so the exception this causes in
			// AcceptTcpClient is not reported as a failure. Open clients notice within about 600
			// ms (a 100 ms sleep plus a 500 ms poll) and close themselves, each raising
			// ClientDisConnected.
			isRunning = false;
			if (listener != null)
			{
				listener.Stop();
			}
		}


	}


}
