/*
 * Wires the form to X10 input from an ActiveHome object raising RecvAction and, when configured, a
 * TCP event server. Event-server lines are read on a background thread and handed to
 * X10CommandReceived on the UI thread through BeginInvoke. The socket, reader, writer,
 * bConnectedToServer and dtLastHeardFrom live in Whiteboard and are shared by the UI thread, the
 * receive thread and the ping timer. ConnectToEventServer always tears down the old link first,
 * and the timer pings a live link or retries a lost one. The remaining handlers drive the arm
 * indicator, dispatch pending triggers once the alert delay ends, and clear raised alerts.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	/// <summary>
	/// X10 events in, arming and alerts.
	/// </summary>
	public partial class fMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Matches X10CommandReceived's parameters so the receive thread can post events to the UI
		/// thread with BeginInvoke.
		/// </summary>
		private delegate void X10CommandReceivedCallback(object bszRecv, object vParm1, object vParm2, DateTime eventTime);
		/// <summary>
		/// The start of the last connect attempt; the reconnect interval is measured from it.
		/// </summary>
		private DateTime dtLastConnectAttempt = DateTime.MinValue;

		/// <summary>
		/// At start: the ActiveHome device and, when set, the event-server link.
		/// </summary>
		private void SetupX10Input()
		{
			Whiteboard.ActiveHomeObj = new ActiveHomeScriptLib.ActiveHome();
			Whiteboard.ActiveHomeObj.RecvAction += new ActiveHomeScriptLib._DIActiveHomeEvents_RecvActionEventHandler(ActiveHome_RecvAction);
			ledEventServer.Image = picGrey.Image;
			if (Whiteboard._DispatchSettings.bConnectToEventServer)
			{
				mnuiReconnectEventServer.Visible = true;
				lblEventServerStatus.Visible = true;
				ConnectToEventServer();
				timerEventServerPing.Enabled = true;
			}
		}

		/// <summary>
		/// Closes the event-server link; its receive thread then ends.
		/// </summary>
		private void StopX10Input()
		{
			// Clearing streamreader first makes the old receive thread see it no longer owns the
			// link, so a deliberate close is not logged as a lost link. Closing the socket ends
			// its blocked ReadLine.
			Whiteboard.bConnectedToServer = false;
			Whiteboard.streamreader = null;
			if (Whiteboard.socketForServer != null)
				Whiteboard.socketForServer.Close();
		}

		private void ConnectToEventServer()
		{
			StopX10Input();
			// Stamped before the attempt, so a failed attempt also waits iEventServerReconnectMins
			// before the timer retries.
			dtLastConnectAttempt = DateTime.Now;
			string sServer = Whiteboard._DispatchSettings.strX10EventServerIP + ":" + Whiteboard._DispatchSettings.iX10EventServerPort;
			try
			{
				Whiteboard.socketForServer = new TcpClient(Whiteboard._DispatchSettings.strX10EventServerIP, Whiteboard._DispatchSettings.iX10EventServerPort);
				Whiteboard.networkStream = Whiteboard.socketForServer.GetStream();
				Whiteboard.streamreader = new StreamReader(Whiteboard.networkStream);
				Whiteboard.streamwriter = new StreamWriter(Whiteboard.networkStream);
				// AutoFlush sends each WriteLine at once instead of leaving it in the writer's
				// buffer.
				Whiteboard.streamwriter.AutoFlush = true;
				Whiteboard.bConnectedToServer = true;
				Whiteboard.thReceiveX10Events = new Thread(new ThreadStart(ReceiveX10Events));
				// A background thread does not keep the process running at exit.
				Whiteboard.thReceiveX10Events.IsBackground = true;
				Whiteboard.thReceiveX10Events.Start();
				LogStatus("Connected to the Event Server at " + sServer);
			}
			catch (Exception ex)
			{
				LogStatus("Unable to connect to the Event Server at " + sServer + " : " + ex.Message);
			}
			ShowEventServerStatus();
		}

		/// <summary>
		/// The receive thread: hands each event line to X10CommandReceived on the UI thread until
		/// the link closes.
		/// </summary>
		private void ReceiveX10Events()
		{
			// Keeps its own reader so it can tell afterwards whether the shared link was replaced
			// or closed on purpose.
			StreamReader sr = Whiteboard.streamreader;
			try
			{
				string sLine;
				while ((sLine = sr.ReadLine()) != null)
				{
					// Updated for every line received, including lines EventLine.Parse rejects.
					Whiteboard.dtLastHeardFrom = DateTime.Now;
					EventLine ev = EventLine.Parse(sLine);
					if (ev != null)
						BeginInvoke(new X10CommandReceivedCallback(X10CommandReceived), new object[] { ev.sTransport, ev.sDevice, ev.sCommand, DateTime.Now });
					ShowEventServerStatus();
				}
			}
			catch (Exception) { }
			// A link closed by StopX10Input or a reconnect is no longer this thread's.
			if (sr != Whiteboard.streamreader)
				return;
			// Only the thread that still owns the current link marks it down, so the timer can
			// reconnect.
			Whiteboard.bConnectedToServer = false;
			// Guarded because the form may already be closing when the link drops.
			try
			{
				LogStatus("The Event Server link was closed.");
				ShowEventServerStatus();
			}
			catch (Exception) { }
		}

		/// <summary>
		/// The event-server LED and status label: green when connected, red when not.
		/// </summary>
		private void ShowEventServerStatus()
		{
			// Called from the receive thread as well; it re-posts itself to the UI thread before
			// touching controls.
			if (ledEventServer.InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(ShowEventServerStatus));
				return;
			}
			ledEventServer.Image = Whiteboard.bConnectedToServer ? picGreen.Image : picRed.Image;
			lblEventServerStatus.Text = "Event Server " + Whiteboard._DispatchSettings.strX10EventServerIP + ":" + Whiteboard._DispatchSettings.iX10EventServerPort
				+ (Whiteboard.bConnectedToServer ? " connected" : " not connected") + "\r\nLast heard from : "
				+ (Whiteboard.dtLastHeardFrom == DateTime.MinValue ? "never" : Whiteboard.dtLastHeardFrom.ToLongTimeString());
		}

		public void EventServerSendCommand(string sCommand)
		{
			if (!Whiteboard.bConnectedToServer)
			{
				LogStatus("Not connected to the Event Server, not sent : " + sCommand);
				return;
			}
			try
			{
				// A write failure marks the link down so the next timer tick can reconnect when
				// enabled.
				Whiteboard.streamwriter.WriteLine(sCommand);
			}
			catch (Exception ex)
			{
				Whiteboard.bConnectedToServer = false;
				LogStatus("Event Server link lost : " + ex.Message);
				ShowEventServerStatus();
			}
		}

		private void mnuiReconnectEventServer_Click(object sender, System.EventArgs e)
		{
			ConnectToEventServer();
		}

		/// <summary>
		/// Pings a live link; retries a lost one every iEventServerReconnectMins when
		/// bEventServerReconnect is set.
		/// </summary>
		private void timerEventServerPing_Tick(object sender, System.EventArgs e)
		{
			// A live link is pinged every tick, and a failing ping marks it down. Example: with
			// iEventServerReconnectMins 5, a lost link is retried once 5 minutes have passed since
			// the last attempt.
			if (Whiteboard.bConnectedToServer)
				EventServerSendCommand(EventLine.Format("ping", ""));
			else if (Whiteboard._DispatchSettings.bEventServerReconnect &&
				DateTime.Now.Subtract(dtLastConnectAttempt).TotalMinutes >= Whiteboard._DispatchSettings.iEventServerReconnectMins)
				ConnectToEventServer();
		}

		private void btnArmSystem_Click(object sender, System.EventArgs e)
		{
			// A zero delay arms at once; otherwise the indicator flashes red until timerArm ticks.
			if (numArmDelay.Value == 0)
				Indicate(Indicator.ArmStatus, IndicatorStatus.Red);
			else
			{
				LogStatus("System will arm in " + numArmDelay.Value + " seconds.");
				Indicate(Indicator.ArmStatus, IndicatorStatus.FlashingRed);
			}
		}

		private void btnDisarmSystem_Click(object sender, System.EventArgs e)
		{
			Indicate(Indicator.ArmStatus, IndicatorStatus.Grey);
		}

		private void timerArm_Tick(object sender, System.EventArgs e)
		{
			Indicate(Indicator.ArmStatus, IndicatorStatus.Red);
		}

		/// <summary>
		/// The alert delay has ended: dispatches the pending triggers, then shows whether every
		/// alert went out or some were queued.
		/// </summary>
		private void timerAlert_Tick(object sender, System.EventArgs e)
		{
			// One-shot: the timer is stopped before dispatching.
			timerAlert.Enabled = false;
			// The pending set is swapped out before dispatching, so triggers arriving meanwhile go
			// into the fresh collection and are not lost or sent twice.
			DispatchTriggers dtsPending = Whiteboard.PendingTriggers;
			Whiteboard.PendingTriggers = new DispatchTriggers();
			// Taken before dispatch; if the queue grew, at least one alert was queued rather than
			// sent. Example: 2 queued before and 3 after shows FlashingRed.
			int iQueued = Whiteboard.QACollection.Count;
			foreach (DispatchTrigger d in dtsPending)
			{
				string sTransport = d.Transport.ToLower(), sDevice = d.DeviceCode.ToLower(), sCmd = d.Command.ToLower();
				// Looks up the trigger's statistics, counted when it fired, without counting again.
				DispatchTriggerAlert(d, Whiteboard.Variables.Count == 0 ? d.AlertMessage : Util.SubstituteParams(d.AlertMessage),
					Whiteboard._DispatchStatistics.EventStatisticsTotal.IncrementStat(sTransport, sDevice, sCmd, d.AlertMessage, false, false, false),
					Whiteboard._DispatchStatistics.EventStatisticsCurrent.IncrementStat(sTransport, sDevice, sCmd, d.AlertMessage, false, false, false),
					sTransport, sDevice, sCmd);
			}
			Indicate(Indicator.AlertsDispatched, Whiteboard.QACollection.Count > iQueued ? IndicatorStatus.FlashingRed : IndicatorStatus.Red);
		}

		private void btnClearPendingAlerts_Click(object sender, System.EventArgs e)
		{
			// Replaces the queued alerts with an empty collection and clears their list, resetting
			// the raised-alerts indicator.
			Whiteboard.QACollection = new QueuedAlertCollection();
			lvAlertsRaised.Items.Clear();
			Indicate(Indicator.AlertsRaised, IndicatorStatus.Grey);
		}

		private void mnuiTriggerSummary_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(this, GenerateTotalTriggerStats() + "\r\n\r\n" + GenerateCurrentTriggerStats(), "Trigger Summary");
		}
	}
}
