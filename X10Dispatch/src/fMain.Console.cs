using System;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	/// <summary>
	/// The console and the schedule timer.
	/// </summary>
	public partial class fMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// At start: the schedule timer. Its first tick falls at the start of the next minute;
		/// timerScheduler_Tick then sets it to 60 s.
		/// </summary>
		private void SetupScheduler()
		{
			DateTime dtNow = DateTime.Now;
			timerScheduler.Interval = 60000 - dtNow.Second * 1000 - dtNow.Millisecond;
			timerScheduler.Enabled = true;
		}

		/// <summary>
		/// The ">" prompt shows while the console is empty and unfocused.
		/// </summary>
		private void txtConsole_Enter(object sender, System.EventArgs e)
		{
			if (txtConsole.Text == ">") txtConsole.Text = "";
		}

		/// <summary>
		/// Enter runs the line as a console command and clears it.
		/// </summary>
		private void txtConsole_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar != (char)Keys.Return) return;
			e.Handled = true;
			string sCommand = txtConsole.Text.Trim();
			txtConsole.Text = "";
			if (sCommand.Length == 0) return;
			try
			{
				ProcessCommand(sCommand, CommandSource.Console);
			}
			catch (Exception ex)
			{
				LogCommandEntered("Error : " + ex.Message);
			}
		}

		private void txtConsole_Leave(object sender, System.EventArgs e)
		{
			if (txtConsole.Text.Length == 0) txtConsole.Text = ">";
		}
	}
}
