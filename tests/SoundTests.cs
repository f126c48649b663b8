/*
 * Tests how the main window plays chimes, applies quiet hours, the disable menu and the repeat
 * delay, and speaks text. WriteChime writes a tiny valid WAV into the chimes folder beside the
 * program, Played reads the sounds-played counter from the statistics, and WaitForSpeech polls for
 * the speech output file to grow past 1000 bytes. Each test starts a ProgramHarness, changes
 * settings on the live whiteboard, calls private handlers of the main form through app.Call and
 * checks the counter, the status log or the speech file.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using X10Dispatch;
using Xunit;

public class SoundTests
{
	/// <summary>
	/// Tests that expect speech delete this file first, so only newly written speech satisfies
	/// WaitForSpeech.
	/// </summary>
	static readonly string SpeechWav = Path.Combine(ProgramHarness.Dir, "speech.wav");

	/// <summary>
	/// A short silent wav in the chimes folder beside the program.
	/// </summary>
	static void WriteChime(string sName)
	{
		Directory.CreateDirectory(Path.Combine(ProgramHarness.Dir, "chimes"));
		using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(ProgramHarness.Dir, "chimes", sName))))
		{
			// The RIFF size counts everything after its own field: 36 bytes of header plus 800 of
			// data.
			w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + 800); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			// The fmt chunk: 16 bytes long, PCM (1), one channel, 8000 samples a second, 8000
			// bytes a second, 1-byte blocks, 8 bits a sample.
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
			// 800 one-byte samples at 8000 a second last 0.1 s.
			w.Write(Encoding.ASCII.GetBytes("data")); w.Write(800); w.Write(new byte[800]);
		}
	}

	static int Played { get { return fMain.Whiteboard._DispatchStatistics.TotalSoundsPlayed; } }

	static void WaitForSpeech()
	{
		// The size check skips a file that exists but is still empty or being written; 1000 bytes
		// is more than a header alone.
		ProgramHarness.WaitFor(() => File.Exists(SpeechWav) && new FileInfo(SpeechWav).Length > 1000, "espeak-ng's speech.wav");
	}

	[Fact]
	public void StartupSoundAndATriggersChimePlayAndARepeatWithinTheSpamDelayIsNot()
	{
		WriteChime("ding.wav");
		WriteChime("start.wav");
		// The startup sound is saved before the program starts, so it plays during startup and is
		// the first sound counted.
		using (ProgramHarness app = new ProgramHarness(prepare: () =>
		{
			DispatchSettings s = new DispatchSettings();
			s.sStartupSound = "start.wav";
			s.bPreventSoundSpam = true;
			s.bPreventSameSoundOnly = true;
			s.SaveSettings();
		}))
		{
			Assert.Equal(1, Played);
			app.Ui(() => fMain.Whiteboard._DispatchSettings.TriggerList.Add(new DispatchTrigger("recvrf", "a1", "on", "ding.wav", true, false, "door", "", 0, false, "", "", 0, "", "")));
			app.Call("X10CommandReceived", "recvrf", "A1", "On", DateTime.Now);
			Assert.Equal(2, Played);
			// Five seconds later the same chime falls within the spam delay and is held back, so
			// the count stays at 2.
			app.Call("X10CommandReceived", "recvrf", "A1", "On", DateTime.Now.AddSeconds(5));
			Assert.Equal(2, Played);
			Assert.Equal("ding.wav", fMain.Whiteboard.LastSoundFilename);
			// A bare name is looked up in the chimes folder; a missing file is reported, a found one not.
			app.Call("HandleSound", "nosuch.wav");
			TextBox log = app.Get<TextBox>("txtStatus");
			ProgramHarness.WaitFor(() => app.Ui(() => log.Text).Contains(Path.Combine(ProgramHarness.Dir, "chimes", "nosuch.wav")), "the missing file's report");
			Assert.DoesNotContain("ding", app.Ui(() => log.Text));
		}
	}

	[Fact]
	public void QuietHoursDisabledSoundsAndTheSpamDelaySuppressSounds()
	{
		WriteChime("ding.wav");
		WriteChime("dong.wav");
		using (ProgramHarness app = new ProgramHarness())
		{
			DispatchSettings s = fMain.Whiteboard._DispatchSettings;
			Action<string> play = (sWav) => app.Call("HandleSound", sWav);
			s.bSoundPreventTimespan = true;
			// Both settings silence the sound whatever the clock reads: with both bounds at
			// 23:59:59 nearly the whole day is before Before, and with both at 0:00 all of it is
			// after After.
			s.tSoundPreventBefore = new DateTime(1900, 1, 1, 23, 59, 59);
			s.tSoundPreventAfter = new DateTime(1900, 1, 1, 23, 59, 59);
			play("ding.wav");
			s.tSoundPreventBefore = new DateTime(1900, 1, 1, 0, 0, 0);
			s.tSoundPreventAfter = new DateTime(1900, 1, 1, 0, 0, 0);
			play("ding.wav");
			Assert.Equal(0, Played);
			// Before at 0:00 and After at 23:59:59 block no time of day, so this sound plays.
			s.tSoundPreventAfter = new DateTime(1900, 1, 1, 23, 59, 59);
			play("ding.wav");
			Assert.Equal(1, Played);

			// The menu item turns sounds off and then on again; dong.wav in between is not
			// counted.
			app.Call("mnuiDisableSounds_Click", null, EventArgs.Empty);
			play("dong.wav");
			app.Call("mnuiDisableSounds_Click", null, EventArgs.Empty);
			// An empty name is not counted as played either.
			play("");
			Assert.Equal(1, Played);

			// Any sound within the delay is held back, unless only the same sound is.
			s.bPreventSoundSpam = true;
			play("dong.wav");
			Assert.Equal(1, Played);
			s.bPreventSameSoundOnly = true;
			// The last sound played was ding.wav, so under the same-sound-only rule dong.wav is no
			// longer held back.
			play("dong.wav");
			Assert.Equal(2, Played);
		}
	}

	[Fact]
	public void TtsspeakFromTheConsoleSpeaksThroughEspeak()
	{
		File.Delete(SpeechWav);
		using (ProgramHarness app = new ProgramHarness())
		{
			fMain.Whiteboard._DispatchSettings.bTTSEnable = true;
			// Sent as a console command with speech enabled; success shows only as a new speech
			// file.
			app.Call("ProcessCommand", "ttsspeak hello", CommandSource.Console);
			WaitForSpeech();
		}
	}

	[Fact]
	public void TheQuoteMenuFetchesTheQuotePageAndSpeaksTheQuote()
	{
		// A local HttpListener on a free port serves the quote page; one background thread answers
		// a single request, with the quote inside a blockquote.
		string sUrl = "http://127.0.0.1:" + ProgramHarness.FreePort() + "/";
		HttpListener web = new HttpListener();
		web.Prefixes.Add(sUrl);
		web.Start();
		new Thread(() =>
		{
			HttpListenerContext c = web.GetContext();
			// The quote spans lines and carries inline markup; the log must show it trimmed and
			// with the tag removed.
			byte[] page = Encoding.UTF8.GetBytes("<html><body><h1>Quote</h1><blockquote>\n  Well begun is <b>half</b> done.\n</blockquote></body></html>");
			c.Response.OutputStream.Write(page, 0, page.Length);
			c.Response.Close();
		}) { IsBackground = true }.Start();
		File.Delete(SpeechWav);
		using (ProgramHarness app = new ProgramHarness())
		{
			fMain.Whiteboard._DispatchSettings.bTTSEnable = true;
			// Any path under the prefix reaches the listener, so qotd.html needs no file behind
			// it.
			fMain.Whiteboard._DispatchSettings.sTTSQuoteWebpage = sUrl + "qotd.html";
			app.Call("mnuiTTSQuote_Click", null, EventArgs.Empty);
			TextBox log = app.Get<TextBox>("txtStatus");
			ProgramHarness.WaitFor(() => app.Ui(() => log.Text).Contains("Quote : Well begun is half done."), "the quote in the log");
			WaitForSpeech();
		}
		web.Close();
	}

	[Fact]
	public void ACountdownPlaysItsSoundEachSecondAndStopsAtZero()
	{
		WriteChime("tick.wav");
		File.Delete(SpeechWav);
		using (ProgramHarness app = new ProgramHarness())
		{
			fMain.Whiteboard._DispatchSettings.bTTSEnable = true;
			// The countdown runs on timerCountdown: two seconds give two ticks, and so two sounds,
			// before the timer stops at zero.
			app.Call("StartCountdown", 2, "tick.wav", true);
			System.Windows.Forms.Timer timer = app.Get<System.Windows.Forms.Timer>("timerCountdown");
			ProgramHarness.WaitFor(() => !app.Ui(() => timer.Enabled), "the countdown to stop");
			Assert.Equal(0, app.Form.iCountdownSeconds);
			Assert.Equal(2, Played);
			WaitForSpeech();
		}
	}
}
