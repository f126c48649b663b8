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
