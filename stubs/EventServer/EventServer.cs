// Stand-in for the x10dispatch Event Server, the program that hears X10 events and serves them over TCP.
// It listens on the port given (0 picks a free one), sends the connected program each event line typed
// on its input or read from the file given, and prints every line the program sends.
// A typed line is sent as it is when it has the event form ("recvplc;a1 on;;"); otherwise its words are
// "[transport] device command", e.g. "a1 on" (transport recvplc) or "recvrf b2 off".
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using X10Dispatch;

class EventServer
{
	static StreamWriter swProgram;

	static void Main(string[] args)
	{
		Console.WriteLine("Stand-in for the x10dispatch Event Server (not the real one).");
		Console.WriteLine("Usage: EventServer.exe <port> [file of event lines]; type lines like \"a1 on\" or \"recvplc;a1 on;;\".");
		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		Console.WriteLine("Listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		Thread thAccept = new Thread(new ThreadStart(delegate
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Console.WriteLine("Program connected from " + client.Client.RemoteEndPoint);
				NetworkStream ns = client.GetStream();
				swProgram = new StreamWriter(ns);
				swProgram.AutoFlush = true;
				Thread thRead = new Thread(new ThreadStart(delegate
				{
					StreamReader sr = new StreamReader(ns);
					string sLine;
					try
					{
						while ((sLine = sr.ReadLine()) != null)
							Console.WriteLine("<< " + sLine);
					}
					catch (IOException) { }
					Console.WriteLine("Program disconnected.");
				}));
				thRead.IsBackground = true;
				thRead.Start();
			}
		}));
		thAccept.IsBackground = true;
		thAccept.Start();

		TextReader input = args.Length > 1 ? new StreamReader(args[1]) : Console.In;
		string sInput;
		while ((sInput = input.ReadLine()) != null)
		{
			sInput = sInput.Trim();
			if (sInput.Length == 0)
				continue;
			string sEvent = sInput;
			if (EventLine.Parse(sInput) == null)
			{
				string[] sWords = sInput.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				sEvent = sWords.Length > 2 ? EventLine.Format(sWords[0], sWords[1] + " " + String.Join(" ", sWords, 2, sWords.Length - 2))
					: EventLine.Format("recvplc", sInput);
			}
			while (swProgram == null)
				Thread.Sleep(100);
			try
			{
				swProgram.WriteLine(sEvent);
				Console.WriteLine(">> " + sEvent);
			}
			catch (IOException)
			{
				Console.WriteLine("Not sent, the program is not connected : " + sEvent);
			}
		}
		if (args.Length > 1)
			Thread.Sleep(Timeout.Infinite);
	}
}
