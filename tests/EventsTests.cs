/*
 * Exercises the receiving side: X10 events reaching the program from the ActiveHome object or from
 * a TCP event server, and how arming, alert delays, alert dispatch and statistics respond. Each
 * test starts the program through Start, which saves fresh settings with one trigger, so no
 * earlier settings carry over. Event-server tests open a loopback TcpListener, point the settings
 * at its port and wait until the program's connection is pending before accepting it. LED state is
 * read by comparing a PictureBox's Image with the Image of a reference picture box.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using X10Dispatch;
using X10Dispatch.Classes;
using Xunit;
using DispatchSettings = X10Dispatch.DispatchSettings;
using DispatchTrigger = X10Dispatch.DispatchTrigger;

/// <summary>
/// X10 events in (ActiveHome and the event server), arming, alerts and statistics.
/// </summary>
public class EventsTests
{
	/// <summary>
	/// Starts the program on settings with the trigger "recvplc a1 on" -> "Front door".
	/// </summary>
	static ProgramHarness Start(Action<DispatchSettings> setup = null)
	{
		return new ProgramHarness(prepare: () =>
		{
			// Settings are built from new rather than loaded, and setup runs after the trigger is
			// added, so a test can change any field before SaveSettings.
			DispatchSettings s = new DispatchSettings();
			s.TriggerList = new DispatchTriggers();
			s.TriggerList.Add(new DispatchTrigger("recvplc", "a1", "on", "", false, false, "Front door", "", 0, false, "", "", 0, "", ""));
			if (setup != null) setup(s);
			s.SaveSettings();
		});
	}

	/// <summary>
	/// A stand-in event server on a free loopback port.
	/// </summary>
	static TcpListener Listen()
	{
		// Port 0 lets the system choose a free port, which is later read back from LocalEndpoint.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		return server;
	}

	static ProgramHarness StartWithEventServer(TcpListener server, Action<DispatchSettings> setup = null)
	{
		ProgramHarness app = Start(s =>
		{
			s.bConnectToEventServer = true;
			s.strX10EventServerIP = "127.0.0.1";
			s.iX10EventServerPort = ((IPEndPoint)server.LocalEndpoint).Port;
			if (setup != null) setup(s);
		});
		// Waiting for a pending connection means the test's AcceptTcpClient returns at once
		// instead of blocking.
		ProgramHarness.WaitFor(() => server.Pending(), "the program's connection");
		return app;
	}

	static void Hear(ProgramHarness app, string sTransport, string sDevice, string sCommand)
	{
		// Receive runs on the UI thread, like the program's own event handling.
		app.Ui(() => fMain.Whiteboard.ActiveHomeObj.Receive(sTransport, sDevice, sCommand));
	}

	static void Click(ProgramHarness app, string sHandler)
	{
		app.Call(sHandler, null, EventArgs.Empty);
	}

	static bool Led(ProgramHarness app, string sLed, string sColour)
	{
		// This checks reference equality: the LED shows a colour only if it holds the very Image
		// object of that reference box.
		return app.Ui(() => app.Get<PictureBox>(sLed).Image == app.Get<PictureBox>(sColour).Image);
	}

	static int AlertsShown(ProgramHarness app)
	{
		return app.Ui(() => app.Form.lvAlertsRaised.Items.Count);
	}

	static void ArmNow(ProgramHarness app)
	{
		// An arm delay of 0 makes the click arm the system immediately, as the assertion checks.
		app.Ui(() => app.Form.numArmDelay.Value = 0);
		Click(app, "btnArmSystem_Click");
		Assert.True(fMain.Whiteboard.bArmed);
	}

	[Fact]
	public void AnEventLineFromTheEventServerMatchesItsTriggerAndIsLogged()
	{
		TcpListener server = Listen();
		using (ProgramHarness app = StartWithEventServer(server))
		using (TcpClient program = server.AcceptTcpClient())
		{
			Assert.True(Led(app, "ledEventServer", "picGreen"));
			StreamWriter w = new StreamWriter(program.GetStream());
			// Each line is one event in semicolon-separated fields; only "recvplc a1 on" matches
			// the trigger, so one trigger is counted even though the system is unarmed.
			w.Write("recvplc;a1 on;;\r\nrecvplc;b2 off;;\r\n");
			w.Flush();
			ProgramHarness.WaitFor(() => app.Ui(() => app.Form.txtLog.Text).Contains("recvplc b2 off"), "the events in the X10 log");
			Assert.Contains("recvplc a1 on", app.Ui(() => app.Form.txtLog.Text));
			Assert.Equal(1, fMain.Whiteboard._DispatchStatistics.TotalTriggersHeard);
			string sStatus = app.Ui(() => app.Get<Label>("lblEventServerStatus").Text);
			Assert.Contains(" connected", sStatus);
			// Once connected, the status text no longer says the link was never made.
			Assert.DoesNotContain("never", sStatus);
		}
		server.Stop();
	}

	[Fact]
	public void SendplcFromTheConsoleReachesTheEventServer()
	{
		TcpListener server = Listen();
		using (ProgramHarness app = StartWithEventServer(server))
		using (TcpClient program = server.AcceptTcpClient())
		{
			program.ReceiveTimeout = 15000;
			app.Call("ProcessCommand", "sendplc B1 On", CommandSource.Console);
			// The command is sent in lower case, in the same semicolon format as the incoming
			// events.
			Assert.Equal("sendplc;b1 on;;", new StreamReader(program.GetStream()).ReadLine());

			// Without the event server the command goes to the ActiveHome device.
			fMain.Whiteboard._DispatchSettings.bConnectToEventServer = false;
			fMain.Whiteboard.ActiveHomeObj.LogFile = Path.GetTempFileName();
			app.Call("ProcessCommand", "sendplc b1 off", CommandSource.Console);
			Assert.EndsWith(" sendplc b1 off\n", File.ReadAllText(fMain.Whiteboard.ActiveHomeObj.LogFile));
		}
		server.Stop();
	}

	[Fact]
	public void ALostEventServerLinkShowsRedAndThePingTimerReconnects()
	{
		TcpListener server = Listen();
		// With 0 reconnect minutes, the first ping tick after the drop already reconnects.
		using (ProgramHarness app = StartWithEventServer(server, s => s.iEventServerReconnectMins = 0))
		{
			// Accepting and closing straight away drops the link from the server side.
			server.AcceptTcpClient().Close();
			ProgramHarness.WaitFor(() => Led(app, "ledEventServer", "picRed"), "the red event-server LED");
			Assert.False(fMain.Whiteboard.bConnectedToServer);
			Click(app, "timerEventServerPing_Tick");
			ProgramHarness.WaitFor(() => server.Pending(), "the reconnection");
			using (TcpClient program = server.AcceptTcpClient())
			{
				Assert.True(fMain.Whiteboard.bConnectedToServer);
				Click(app, "timerEventServerPing_Tick");
				program.ReceiveTimeout = 15000;
				// While connected, each ping tick writes a "ping" line to the server.
				Assert.Equal("ping;;;", new StreamReader(program.GetStream()).ReadLine());
			}
		}
		server.Stop();
	}

	[Fact]
	public void AnArmedTriggerRaisesAnAlertAndDispatchesIt()
	{
		string sAlertLog = Path.Combine(ProgramHarness.Dir, "logs", "AlertLog.txt");
		Twitterizer.TwitterStatus.LogFile = Path.GetTempFileName();
		File.Delete(sAlertLog);
		using (ProgramHarness app = Start(s =>
		{
			s.bLoggingAlerts = true;
			s.TwitterEnabled = s.TwitterLimitEnabled = true;
			s.TwitterAccessToken = s.TwitterAccessTokenSecret = s.TwitterConsumerKey = s.TwitterConsumerKeySecret = "t";
		}))
		{
			ArmNow(app);
			Hear(app, "recvplc", "A1", "ON");
			Assert.Equal(1, AlertsShown(app));
			Assert.Equal("Front door", app.Ui(() => app.Form.lvAlertsRaised.Items[0].SubItems[2].Text));
			// Logged alerts are prefixed with their source in brackets.
			Assert.Contains("[X10] Front door", File.ReadAllText(sAlertLog));
			Assert.Contains("Front door", File.ReadAllText(Twitterizer.TwitterStatus.LogFile));

			// With a delay the alert waits, then timerAlert_Tick dispatches it.
			app.Ui(() => app.Form.numArmDelay.Value = 1);
			Hear(app, "recvplc", "a1", "on");
			Assert.Equal(1, AlertsShown(app));
			// While an alert waits out the delay, the raised LED flashes and the alert is not yet
			// listed.
			Assert.True(Led(app, "ledAlertsRaised", "picRedFlash"));
			ProgramHarness.WaitFor(() => AlertsShown(app) == 2, "the delayed alert");
			Assert.True(Led(app, "ledAlertsDispatched", "picRed"));
			// Each dispatched alert adds one line to the Twitter log, so two alerts give two
			// lines.
			Assert.Equal(2, File.ReadAllLines(Twitterizer.TwitterStatus.LogFile).Length);
		}
	}

	[Fact]
	public void DisarmingBeforeTheAlertDelayEndsCancelsTheAlert()
	{
		using (ProgramHarness app = Start())
		{
			ArmNow(app);
			app.Ui(() => app.Form.numArmDelay.Value = 1);
			Hear(app, "recvplc", "a1", "on");
			Assert.Equal(1, fMain.Whiteboard.PendingTriggers.Count);
			Click(app, "btnDisarmSystem_Click");
			Assert.False(fMain.Whiteboard.bArmed);
			Assert.True(Led(app, "ledArmed", "picGrey"));
			// Waiting past the 1-second delay shows that the disarm removed the pending trigger
			// rather than postponing it.
			Thread.Sleep(1500);
			Assert.Equal(0, AlertsShown(app));
			Assert.Equal(0, fMain.Whiteboard.PendingTriggers.Count);
		}
	}

	[Fact]
	public void ArmingWithADelayFlashesThenArmsAlsoAtStart()
	{
		using (ProgramHarness app = Start(s => { s.bArmAutomatically = true; s.DefaultArmDelay = 1; }))
		{
			ProgramHarness.WaitFor(() => fMain.Whiteboard.bArmed, "arming at start");
			Click(app, "btnDisarmSystem_Click");
			// The click and the read happen in one UI call, so the 1-second delay cannot run out
			// between them.
			bool bArmedAtOnce = app.Ui(() => { app.Call("btnArmSystem_Click", null, EventArgs.Empty); return fMain.Whiteboard.bArmed; });
			Assert.False(bArmedAtOnce);
			Assert.True(Led(app, "ledArmed", "picRedFlash"));
			ProgramHarness.WaitFor(() => fMain.Whiteboard.bArmed, "arming after the delay");
			Assert.True(Led(app, "ledArmed", "picRed"));
		}
	}

	[Fact]
	public void ClearAllAlertsEmptiesTheListAndTheQueue()
	{
		using (ProgramHarness app = Start())
		{
			ArmNow(app);
			Hear(app, "recvplc", "a1", "on");
			Hear(app, "recvplc", "a1", "on");
			Assert.Equal(2, AlertsShown(app));
			// Both alerts stay in the list and in QACollection until they are cleared.
			Assert.Equal(2, fMain.Whiteboard.QACollection.Count);
			Click(app, "btnClearPendingAlerts_Click");
			Assert.Equal(0, AlertsShown(app));
			Assert.Equal(0, fMain.Whiteboard.QACollection.Count);
			Assert.True(Led(app, "ledAlertsRaised", "picGrey"));
		}
	}

	[Fact]
	public void StatisticsCountEventsAndTriggersAndAreKeptAcrossStarts()
	{
		using (ProgramHarness app = Start(s => s.bEliminateRedundantEvents = true))
		{
			Hear(app, "recvplc", "a1", "on");
			Hear(app, "recvplc", "b2", "off");
			// A repeated RF event within 2 s is dropped before it is counted.
			Hear(app, "recvrf", "c3", "on");
			Hear(app, "recvrf", "c3", "on");
			Click(app, "mnuiViewStatistics_Click");
			string sShown = app.Ui(() => Application.OpenForms.OfType<fStatsViewer>().First().txtStats.Text);
			Assert.Contains("Events Heard : 3", sShown);
			Assert.Contains("Triggers Heard : 1", sShown);
			// Row format is [transport,device,command] [fired] [Twitter] [email]; only a1 on
			// matches a trigger.
			Assert.Contains("[recvplc,a1,on] [1] [0] [0]", sShown);
		}
		using (new ProgramHarness(false))
		{
			// The restarted program reads back the saved counts: three events, with the duplicate
			// RF event dropped.
			Assert.Equal(3, fMain.Whiteboard._DispatchStatistics.TotalEventsHeard);
			Assert.Equal(1, fMain.Whiteboard._DispatchStatistics.EventStatisticsTotal[0].TotalTimesFired);
		}
	}
}
