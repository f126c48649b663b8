using System;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	/// <summary>
	/// The Twitter keep-alive.
	/// </summary>
	public partial class fMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Keep-alive tweet, every TwitterPingIntervalMins (the timer is set up in ApplySettings).
		/// </summary>
		private void timerTwitterPing_Tick(object sender, System.EventArgs e)
		{
			if (Whiteboard._DispatchSettings.TwitterEnabled && Whiteboard._DispatchSettings.TwitterPingEnabled && !mnuiDisableTwitter.Checked)
				TweetMessage(Whiteboard._DispatchSettings.TwitterPingMessage);
		}
	}
}
