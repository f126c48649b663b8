using System;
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
		/// At start: the ActiveHome device and, when set, the event-server link.
		/// </summary>
		private void SetupX10Input()
		{
		}

		private void StopX10Input()
		{
		}

		public void EventServerSendCommand(string sCommand)
		{
		}

		private void mnuiReconnectEventServer_Click(object sender, System.EventArgs e)
		{
		}

		private void timerEventServerPing_Tick(object sender, System.EventArgs e)
		{
		}

		private void btnArmSystem_Click(object sender, System.EventArgs e)
		{
		}

		private void btnDisarmSystem_Click(object sender, System.EventArgs e)
		{
		}

		private void timerArm_Tick(object sender, System.EventArgs e)
		{
		}

		private void timerAlert_Tick(object sender, System.EventArgs e)
		{
		}

		private void btnClearPendingAlerts_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuiTriggerSummary_Click(object sender, System.EventArgs e)
		{
		}
	}
}
