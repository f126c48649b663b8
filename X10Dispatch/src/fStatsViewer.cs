/*
 * Shows a read-only window with a snapshot of the dispatcher's arm state, uptime, counters and one
 * line per profiled trigger. The text is built once in the constructor from the three objects
 * passed in, so it does not change while the window stays open. FadeIn then shows the window by
 * stepping its opacity up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	/// <summary>
	/// View > Statistics: the counters and each trigger's counts.
	/// </summary>
	public class fStatsViewer : System.Windows.Forms.Form
	{
		public TextBox txtStats;

		public fStatsViewer(PresentedStatistics ps, DispatchStatistics stats, X10Dispatch.DispatchSettings settings)
		{
			Text = "X10 Dispatch Statistics";
			ClientSize = new Size(420, 320);
			txtStats = new TextBox();
			txtStats.Multiline = true;
			txtStats.ReadOnly = true;
			txtStats.ScrollBars = ScrollBars.Vertical;
			txtStats.Dock = DockStyle.Fill;
			Controls.Add(txtStats);

			string sText = "System is " + (ps.bArmed ? "ARMED" : "NOT ARMED") + "\r\n";
			// The TimeSpan components are written separately, so 1.02:03:04 reads "1d 2h 3m 4s";
			// Days carries anything past 24 hours.
			sText += "Uptime : " + ps.tsElapsed.Days + "d " + ps.tsElapsed.Hours + "h " + ps.tsElapsed.Minutes + "m " + ps.tsElapsed.Seconds + "s\r\n";
			sText += "Remote Eavesdropping : " + (ps.bEavesdrop ? "Engaged" : "Not Engaged") + "\r\n";
			sText += "Events Heard : " + stats.TotalEventsHeard + "\r\n";
			sText += "Triggers Heard : " + stats.TotalTriggersHeard + "\r\n";
			sText += "Sounds Played : " + stats.TotalSoundsPlayed + "\r\n";
			sText += "Emails Sent (total / current) : " + stats.TotalEmailsSent + " / " + stats.CurrentEmailsSent + "\r\n";
			sText += "Tweets Sent (total / current) : " + stats.TotalTwitterMessagesSent + " / " + stats.CurrentTwitterMessagesSent + "\r\n";
			// The limit line appears only while spam prevention is on, and " per trigger" is added
			// only when the limit counts per trigger.
			if (settings.bEmailSpamPrevent)
				sText += "Email Limit : " + settings.iEmailLimit + (settings.bEmailLimitIsPerTrigger ? " per trigger" : "") + "\r\n";
			sText += "\r\n[Trigger] [Fired] [Twitter] [Email]\r\n";
			// Rows come from the total statistics, not the current ones, and keep the collection's
			// order.
			foreach (EventStatistic es in stats.EventStatisticsTotal)
			{
				sText += "[" + es.TransportCode + "," + es.DeviceCode + "," + es.Command + "] [" + es.TotalTimesFired + "] [" + es.TotalTwitterMessages + "] [" + es.TotalEmailsSent + "]\r\n";
			}
			txtStats.Text = sText;
		}

		/// <summary>
		/// Shows the window, raising its opacity step by step.
		/// </summary>
		public void FadeIn()
		{
			Opacity = 0;
			Show();
			// Adding 0.1 repeatedly drifts in binary floating point, so the loop may stop just
			// below 1.0; the assignment after it makes the window fully opaque either way.
			for (double d = 0; d <= 1.0; d += 0.1)
			{
				Opacity = d;
				// Without DoEvents the form would not repaint between steps and would appear at
				// full opacity only at the end.
				Application.DoEvents();
			}
			Opacity = 1;
		}
	}
}
