using System;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	/// <summary>
	/// Camera images and web alerts.
	/// </summary>
	public partial class fMain : System.Windows.Forms.Form
	{
		public void RefreshImage(int iIndex)
		{
		}

		public void SyncWebAlerts(int iMinutes)
		{
		}

		public void ResetWebAlerts()
		{
		}

		private void timerImage_Tick(object sender, System.EventArgs e)
		{
		}

		private void fileSystemWatcher1_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
		}

		private void fileSystemWatcher2_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
		}

		private void fileSystemWatcher3_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
		}

		private void fileSystemWatcher4_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
		}

		private void Images_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void menuItemImage1Refresh_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemImage1History_Click(object sender, System.EventArgs e)
		{
		}

		private void stcmPopupImage1_Click(object sender, System.EventArgs e)
		{
		}

		private void stcmPopupImage2_Click(object sender, System.EventArgs e)
		{
		}

		private void stcmPopupImage3_Click(object sender, System.EventArgs e)
		{
		}

		private void stcmPopupImage4_Click(object sender, System.EventArgs e)
		{
		}

		private void stcmHistory1_Click(object sender, System.EventArgs e)
		{
		}

		private void stcmHistory2_Click(object sender, System.EventArgs e)
		{
		}

		private void stcmHistory3_Click(object sender, System.EventArgs e)
		{
		}

		private void stcmHistory4_Click(object sender, System.EventArgs e)
		{
		}

		private void timerWebAlert_Tick(object sender, System.EventArgs e)
		{
		}

		private void mnuiWebSyncTopOfHour_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuiWebSync15After_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuiWebSync20After_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuiWebSync30After_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuiWebSync45After_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuiDisableWebAlerts_Click(object sender, System.EventArgs e)
		{
		}

		private void btnResetWebAlerts_Click(object sender, System.EventArgs e)
		{
		}
	}
}
