/*
 * Wraps one accepted TcpClient with its own thread. DoClientListen raises ClientConnect, then
 * polls and reads the socket, decoding each read as ASCII and raising DataReceived. The loop ends
 * when the peer closes, a read fails, Connected is cleared or the owning server stops running.
 * Either that loop or CloseClientConnection, called by other code, closes the socket and raises
 * ClientClose, which the owning ThreadedServer uses to drop the client. SendData and SendFile
 * write to the same stream from whichever thread calls them, and do nothing once Connected is
 * false.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace WebServerLib.TCPServer
{
	public class ThreadedClient
	{

		public bool Connected = false;
		public TcpClient Client;
		public ThreadedServer cServer;
		public Thread ClientThread;

		public delegate void ClientCloseEventHandler(ThreadedClient sender);
		private ClientCloseEventHandler ClientCloseEvent;
		public delegate void DataReceivedEventHandler(ThreadedClient sender, string Data);
		private DataReceivedEventHandler DataReceivedEvent;
		public delegate void ClientConnectEventHandler(ThreadedClient sender);
		private ClientConnectEventHandler ClientConnectEvent;

		// Set by whichever of CloseClientConnection and the read loop closes first, so ClientClose is raised once.
		private int iCloseRaised = 0;

		/// <summary>
		/// Per-client scratch text. TelnetServer keeps a partly typed line here between chunks.
		/// </summary>
		public string sExtraData;
		public ValueType sExtraValues;

		public event ClientConnectEventHandler ClientConnect
		{
			add
			{
				ClientConnectEvent = (ClientConnectEventHandler) System.Delegate.Combine(ClientConnectEvent, value);
			}
			remove
			{
				ClientConnectEvent = (ClientConnectEventHandler) System.Delegate.Remove(ClientConnectEvent, value);
			}
		}

		public event ClientCloseEventHandler ClientClose
		{
			add
			{
				ClientCloseEvent = (ClientCloseEventHandler) System.Delegate.Combine(ClientCloseEvent, value);
			}
			remove
			{
				ClientCloseEvent = (ClientCloseEventHandler) System.Delegate.Remove(ClientCloseEvent, value);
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

		public ThreadedClient(TcpClient ConSocket, ThreadedServer ConServer)
		{
			cServer = ConServer;
			Client = ConSocket;
			Connected = true;
			// The thread is only created here. The server starts it after hooking this client's
			// events, so ClientConnect has listeners when the thread raises it.
			ClientThread = new Thread(new ThreadStart(this.DoClientListen));
			// Hour, minute and second are joined without padding, so 9:05:07 gives "Client Thread
			// 957" and two clients can share a name.
			ClientThread.Name = "Client Thread " + StringType.FromInteger(DateAndTime.Hour(DateAndTime.Now)) + StringType.FromInteger(DateAndTime.Minute(DateAndTime.Now)) + StringType.FromInteger(DateAndTime.Second(DateAndTime.Now));
		}

		private void DoClientListen()
		{
			try
			{
				int iRX = 0;
				NetworkStream CliStream = Client.GetStream();
				if (ClientConnectEvent != null)
				{
					ClientConnectEvent(this);
				}
				Connected = true;
				while (true)
				{
					try
					{
						if (Connected == false)
						{
							break;
						}
						if (cServer.isRunning == false)
						{
							break;
						}
						Thread.Sleep(100);
						// Waits up to 500 ms for data, then looks at Connected and isRunning again, so
						// an idle client stays connected and a server stop still ends the loop.
						if (!Client.Client.Poll(500000, SelectMode.SelectRead))
						{
							continue;
						}
						string cString;
						// One byte larger than Read may fill. Mid then cuts the decoded text back
						// to the iRX bytes actually read, which is one character per byte in
						// ASCII.
						byte[] cByte = new byte[Client.ReceiveBufferSize + 1];
						iRX = CliStream.Read(cByte, 0, Client.ReceiveBufferSize);
						// Poll also reports readable when the peer has closed; Read then returns
						// 0, which ends the loop here.
						if (iRX < 1)
						{
							Connected = false;
							break;
						}
						cString = System.Text.Encoding.ASCII.GetString(cByte);
						cString = Strings.Mid(cString, 1, iRX);
						if (DataReceivedEvent != null)
						{
							DataReceivedEvent(this, cString);
						}
						cString = "";
					}
					catch (Exception ex)
					{
						break;
					}
				}
				Connected = false;
				Client.Close();
				// Only the first caller of Exchange sees 0. For example, when a ClientConnect
				// handler calls CloseClientConnection on this same thread before the loop starts,
				// this line raises nothing.
				if (Interlocked.Exchange(ref iCloseRaised, 1) == 0 && ClientCloseEvent != null)
				{
					ClientCloseEvent(this);
				}
			}
			catch (Exception ex)
			{
			}
		}


		public void CloseClientConnection()
		{
			Connected = false;
			NetworkStream CliStream = Client.GetStream();
			CliStream.Flush();
			Client.Close();
			if (Interlocked.Exchange(ref iCloseRaised, 1) == 0 && ClientCloseEvent != null)
			{
				ClientCloseEvent(this);
			}
		}

		public void SendData(string Data)
		{
			if (Connected == false)
			{
				return;
			}
			// StreamWriter encodes with UTF-8 by default, so any text outside ASCII is sent as
			// several bytes per character.
			StreamWriter CliSW = new StreamWriter(Client.GetStream());
			CliSW.Write(Data);
			CliSW.Flush();
		}

		public void SendFile(string sFilename)
		{
			if (Connected == false)
			{
				return;
			}
			int iTX = 0;
			byte[] cByte;
			NetworkStream CliStream = Client.GetStream();
			cByte = new byte[Client.SendBufferSize + 1];

			FileInfo fFilename = new FileInfo(sFilename);
			FileStream fReadFile = new FileStream(sFilename, FileMode.Open, FileAccess.Read);
			BinaryReader fReader = new BinaryReader(fReadFile);

			// Copies the file in chunks of SendBufferSize + 1 bytes until the file's full length
			// has been written, or its end is reached early.
			while (iTX < fFilename.Length)
			{
				int iLength;
				iLength = fReadFile.Read(cByte, 0, cByte.Length);
				if (iLength == 0)
				{
					break;
				}
				CliStream.Write(cByte, 0, iLength);
				iTX = iTX + iLength;
				CliStream.Flush();
			}
			CliStream.Flush();
			fReadFile.Close();

			fReader.Close();
		}



	}


}
