using System;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	/// <summary>
	/// Sounds and speech.
	/// </summary>
	public partial class fMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// The running countdown (CountdownAction, TTSCountdownAction): seconds left, and whether
		/// each second is spoken; Whiteboard.sCountdownWav is played as it counts.
		/// </summary>
		public int iCountdownSeconds = 0;
		public bool bCountdownSpeak = false;

		/// <summary>
		/// Starts timerCountdown for iSeconds seconds.
		/// </summary>
		public void StartCountdown(int iSeconds, string sWav, bool bSpeak)
		{
		}

		/// <summary>
		/// At start: the speech engine with the saved voice and rate.
		/// </summary>
		private void SetupSpeech()
		{
		}

		public void HandleSound(string sSoundFile)
		{
		}

		public void SpeakEasy(string sText)
		{
		}

		private void mnuiTTSQuote_Click(object sender, System.EventArgs e)
		{
		}

		private void timerCountdown_Tick(object sender, System.EventArgs e)
		{
		}
	}
}
