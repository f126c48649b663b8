using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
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
			iCountdownSeconds = iSeconds;
			bCountdownSpeak = bSpeak;
			Whiteboard.sCountdownWav = sWav;
			timerCountdown.Interval = 1000;
			timerCountdown.Start();
		}

		/// <summary>
		/// At start: the speech engine with the saved voice and rate.
		/// </summary>
		private void SetupSpeech()
		{
			Whiteboard.speech = new SpeechLib.SpVoiceClass();
			Whiteboard.speech.Rate = Whiteboard._DispatchSettings.TTSVoiceRate;
			try
			{
				SpeechLib.ISpeechObjectTokens voices = Whiteboard.speech.GetVoices("", "");
				if (Whiteboard._DispatchSettings.iTTSVoice < voices.Count)
					Whiteboard.speech.Voice = voices.Item(Whiteboard._DispatchSettings.iTTSVoice);
			}
			catch (Exception ex)
			{
				LogStatus("Speech is not available : " + ex.Message);
			}
		}

		/// <summary>
		/// Plays a wav file (a bare name is taken from the chimes folder beside the program) unless
		/// sounds are disabled, it is quiet hours, or the same or any sound played within
		/// SoundSpamDelay seconds. Playing never holds up the window.
		/// </summary>
		public void HandleSound(string sSoundFile)
		{
			X10Dispatch.DispatchSettings s = Whiteboard._DispatchSettings;
			if (sSoundFile == null || sSoundFile.Trim().Length == 0 || mnuiDisableSounds.Checked)
				return;
			// Only the time of day counts: quiet before tSoundPreventBefore and after tSoundPreventAfter.
			TimeSpan tsNow = DateTime.Now.TimeOfDay;
			if (s.bSoundPreventTimespan && (tsNow < s.tSoundPreventBefore.TimeOfDay || tsNow > s.tSoundPreventAfter.TimeOfDay))
				return;
			if (s.bPreventSoundSpam && DateTime.Now < Whiteboard.LastSoundPlayed.AddSeconds(s.SoundSpamDelay)
				&& (!s.bPreventSameSoundOnly || sSoundFile == Whiteboard.LastSoundFilename))
				return;
			Whiteboard.LastSoundPlayed = DateTime.Now;
			Whiteboard.LastSoundFilename = sSoundFile;
			Whiteboard._DispatchStatistics.TotalSoundsPlayed++;

			string sPath = System.IO.Path.IsPathRooted(sSoundFile) ? sSoundFile : Whiteboard.StartupPath + @"\chimes\" + sSoundFile;
			try
			{
				PlaySound(sPath, IntPtr.Zero, SoundFlags.SND_FILENAME | SoundFlags.SND_ASYNC | SoundFlags.SND_NODEFAULT);
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				// No winmm here (Mono): SoundPlayer plays it on a thread of its own.
				Thread th = new Thread(new ParameterizedThreadStart(PlaySoundFile));
				th.IsBackground = true;
				th.Start(sPath);
			}
		}

		private void PlaySoundFile(object oPath)
		{
			try
			{
				using (System.Media.SoundPlayer player = new System.Media.SoundPlayer((string)oPath))
					player.PlaySync();
			}
			catch (Exception ex)
			{
				LogStatus("Sound not played : " + ex.Message);
			}
		}

		/// <summary>
		/// Speaks the text (without waiting) when text-to-speech is on and sounds are not disabled.
		/// </summary>
		public void SpeakEasy(string sText)
		{
			if (!Whiteboard._DispatchSettings.bTTSEnable || mnuiDisableSounds.Checked || Whiteboard.speech == null)
				return;
			try
			{
				// The rate may have been changed in the settings since the start.
				Whiteboard.speech.Rate = Whiteboard._DispatchSettings.TTSVoiceRate;
				Whiteboard.speech.Speak(sText, Whiteboard.SpFlags);
			}
			catch (Exception ex)
			{
				LogStatus("Speech error : " + ex.Message);
			}
		}

		/// <summary>
		/// Fetches the quote page (sTTSQuoteWebpage) and speaks its quote, on a thread of its own.
		/// </summary>
		private void mnuiTTSQuote_Click(object sender, System.EventArgs e)
		{
			Thread th = new Thread(new ThreadStart(SpeakQuote));
			th.IsBackground = true;
			th.Start();
		}

		/// <summary>
		/// The quote is the page's first blockquote, or the whole page's text when it has none.
		/// </summary>
		private void SpeakQuote()
		{
			try
			{
				string sPage;
				using (WebClient wc = new WebClient())
					sPage = wc.DownloadString(Whiteboard._DispatchSettings.sTTSQuoteWebpage);
				Match m = Regex.Match(sPage, "<blockquote[^>]*>(.*?)</blockquote>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
				string sQuote = Regex.Replace(WebParser.StripHTMLTags(m.Success ? m.Groups[1].Value : sPage), @"\s+", " ").Trim();
				LogStatus("Quote : " + sQuote);
				SpeakEasy(sQuote);
			}
			catch (Exception ex)
			{
				LogStatus("Quote not fetched : " + ex.Message);
			}
		}

		/// <summary>
		/// Each second: plays the countdown sound, speaks the seconds left, and counts down; stops at 0.
		/// </summary>
		private void timerCountdown_Tick(object sender, System.EventArgs e)
		{
			if (iCountdownSeconds > 0)
			{
				HandleSound(Whiteboard.sCountdownWav);
				if (bCountdownSpeak)
					SpeakEasy(iCountdownSeconds.ToString());
				iCountdownSeconds--;
			}
			if (iCountdownSeconds <= 0)
				timerCountdown.Stop();
		}
	}
}
