using System;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	/// <summary>
	/// The console.
	/// </summary>
	public partial class fMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// At start: the schedule timer.
		/// </summary>
		private void SetupScheduler()
		{
		}

		private void txtConsole_Enter(object sender, System.EventArgs e)
		{
		}

		private void txtConsole_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		private void txtConsole_Leave(object sender, System.EventArgs e)
		{
		}
	}
}
