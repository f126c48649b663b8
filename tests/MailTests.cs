/*
 * Checks outgoing alert e-mail, picture e-mail, POP3 reading and tweeting against real local
 * servers started as child processes. SmtpServer and Pop3Server start those processes on free
 * ports and wait until the ports accept connections. Their Dispose stops the process; for POP3 it
 * also waits for the port to close and deletes the temporary folder. StartArmed sets the e-mail
 * settings and three triggers and then arms the program. Fire feeds a received X10 command, after
 * which the tests poll the captured SMTP output or the tweet log file.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using X10Dispatch;
using Xunit;

/// <summary>
/// Alert e-mails to a local SMTP server (aiosmtpd), the POP3 client against a local dovecot, and
/// tweets through the Twitterizer stand-in.
/// </summary>
public class MailTests
{
	static DispatchSettings Settings { get { return fMain.Whiteboard._DispatchSettings; } }


	static bool Listening(int iPort)
	{
		// A successful connect is the readiness probe, and the client is disposed at once.
		try { using (new TcpClient("127.0.0.1", iPort)) return true; }
		catch (SocketException) { return false; }
	}

	static void Run(string sFile, string sArgs)
	{
		// With UseShellExecute off, the program runs directly, and any non-zero exit code fails
		// the test.
		Process p = Process.Start(new ProcessStartInfo(sFile, sArgs) { UseShellExecute = false });
		p.WaitForExit();
		Assert.Equal(0, p.ExitCode);
	}

	/// <summary>
	/// aiosmtpd on a free port; Text is what it printed (every message it received).
	/// </summary>
	internal sealed class SmtpServer : IDisposable
	{
		public int Port = ProgramHarness.FreePort();
		Process p;
		StringBuilder sb = new StringBuilder();

		public SmtpServer()
		{
			// -u turns off Python's output buffering, so each printed message reaches
			// OutputDataReceived promptly; -l sets the loopback listen address.
			p = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + Port) { UseShellExecute = false, RedirectStandardOutput = true });
			// Output lines arrive on another thread, so both the appends and Text lock sb.
			p.OutputDataReceived += (s, e) => { lock (sb) sb.AppendLine(e.Data); };
			p.BeginOutputReadLine();
			ProgramHarness.WaitFor(() => Listening(Port), "the SMTP server");
		}

		public string Text { get { lock (sb) return sb.ToString(); } }

		public void Dispose()
		{
			// WaitForExit after Kill makes sure the process has ended before Dispose returns.
			p.Kill();
			p.WaitForExit();
		}
	}

	/// <summary>
	/// dovecot with the config of stubs/dovecot on a free port, with one message in bob's maildir.
	/// </summary>
	sealed class Pop3Server : IDisposable
	{
		public int Port = ProgramHarness.FreePort();
		string sDir;

		public Pop3Server(string sMessage)
		{
			// The folder name includes the port, so two servers never share a folder.
			sDir = Path.Combine(Path.GetTempPath(), "x10d-pop3-" + Port);
			string sStubs = Path.GetFullPath(Path.Combine(ProgramHarness.Dir, "../../../../stubs/dovecot"));
			foreach (string s in new string[] { "new", "cur", "tmp" }) Directory.CreateDirectory(sDir + "/bob/Maildir/" + s);
			// The template's @DIR@ and @PORT@ placeholders are replaced with this folder and port.
			File.WriteAllText(sDir + "/dovecot.conf", File.ReadAllText(sStubs + "/dovecot.conf").Replace("@DIR@", sDir).Replace("@PORT@", Port.ToString()));
			File.Copy(sStubs + "/passwd", sDir + "/passwd");
			File.WriteAllText(sDir + "/bob/Maildir/new/1.x10d", sMessage);
			Run("chown", "-R nobody:nogroup " + sDir + "/bob");
			Run("dovecot", "-c " + sDir + "/dovecot.conf");
			ProgramHarness.WaitFor(() => Listening(Port), "the POP3 server");
		}

		public void Dispose()
		{
			Run("doveadm", "-c " + sDir + "/dovecot.conf stop");
			// Waiting for the port to close comes before the delete, so the folder is not removed
			// while the server is still exiting.
			ProgramHarness.WaitFor(() => !Listening(Port), "the POP3 server to stop");
			Directory.Delete(sDir, true);
		}
	}

	/// <summary>
	/// Starts the program with e-mail alerts to iSmtpPort (none when 0), triggers on recvplc
	/// a1..a3 on, no arm delay, and arms it.
	/// </summary>
	static ProgramHarness StartArmed(int iSmtpPort)
	{
		ProgramHarness app = new ProgramHarness();
		// A port of 0 turns e-mail off; the tweet tests use that.
		Settings.bSendEmailAlerts = iSmtpPort > 0;
		Settings.SMTPserver = "127.0.0.1";
		Settings.iEmailPort = iSmtpPort;
		Settings.EmailDestinationAddress = "owner@localhost";
		Settings.EmailReturnAddress = "x10d@localhost";
		foreach (string s in new string[] { "a1", "a2", "a3" })
			Settings.TriggerList.Add(new DispatchTrigger("recvplc", s, "on", "", false, false, "Door " + s + " opened", "", 1, false, "", "", 0, "", ""));
		// With the arm delay at 0, the red ArmStatus indication is expected to arm the program at
		// once, so Fire raises alerts immediately.
		app.Ui(() => app.Form.numArmDelay.Value = 0);
		app.Call("ApplySettings");
		app.Call("Indicate", Indicator.ArmStatus, IndicatorStatus.Red);
		return app;
	}

	static void Fire(ProgramHarness app, string sDevice)
	{
		// This calls the receive handler as if a recvplc "on" for the device had just arrived.
		app.Call("X10CommandReceived", "recvplc", sDevice, "on", DateTime.Now);
	}

	static string TweetLog()
	{
		Twitterizer.TwitterStatus.LogFile = Path.Combine(ProgramHarness.Dir, "tweets-test.log");
		// The log is deleted first, so line counts start from zero.
		File.Delete(Twitterizer.TwitterStatus.LogFile);
		Settings.TwitterEnabled = true;
		Settings.TwitterAccessToken = Settings.TwitterAccessTokenSecret = Settings.TwitterConsumerKey = Settings.TwitterConsumerKeySecret = "t";
		return Twitterizer.TwitterStatus.LogFile;
	}

	static string[] Lines(string sFile)
	{
		// A missing file means nothing has been tweeted yet, so an empty array is returned.
		return File.Exists(sFile) ? File.ReadAllLines(sFile) : new string[0];
	}

	[Fact]
	public void AnArmedTriggerSendsTheAlertEmailAndTheEmailLedShows()
	{
		using (SmtpServer smtp = new SmtpServer())
		using (ProgramHarness app = StartArmed(smtp.Port))
		{
			// Sharing picGreen's Image instance means the e-mail LED is showing green.
			Assert.Same(app.Ui(() => app.Get<PictureBox>("picGreen").Image), app.Ui(() => app.Get<PictureBox>("ledEmailConfig").Image));
			Fire(app, "a1");
			ProgramHarness.WaitFor(() => smtp.Text.Contains("Door a1 opened"), "the alert e-mail");
			Assert.Contains("Subject: This is an x10dispatch alert!", smtp.Text);
			Assert.Contains("To: owner@localhost", smtp.Text);
		}
	}

	[Fact]
	public void Emp1SendsThePictureEmailWithItsAttachmentToThePicturephone()
	{
		string sImage = Path.Combine(ProgramHarness.Dir, "test-camera.png");
		using (Bitmap bmp = new Bitmap(16, 16)) bmp.Save(sImage);
		using (SmtpServer smtp = new SmtpServer())
		using (ProgramHarness app = StartArmed(smtp.Port))
		{
			Settings.Image1URL = sImage;
			Settings.PicturephoneAddress = "phone@localhost";
			app.Call("ProcessCommand", "emp1", CommandSource.Console);
			// The test waits for the marker printed after a whole message, so the attachment
			// checks run only once the message is fully captured.
			ProgramHarness.WaitFor(() => smtp.Text.Contains("END MESSAGE"), "the picture e-mail");
			Assert.Contains("Subject: msn img1 req", smtp.Text);
			Assert.Contains("To: phone@localhost", smtp.Text);
			Assert.Contains("Img1 (as requested via msn)", smtp.Text);
			Assert.Matches("(?i)content-disposition: attachment;.*filename=\"?Image1.jpg", smtp.Text);
			// A JPEG starts with FF D8 FF, "/9j/" in base64.
			Assert.Contains("/9j/", smtp.Text);
		}
	}

	[Fact]
	public void TwoPictureAlertsOfOneTriggerInARowBothCarryTheImage()
	{
		string sImage = Path.Combine(ProgramHarness.Dir, "test-camera.png");
		using (Bitmap bmp = new Bitmap(16, 16)) bmp.Save(sImage);
		using (SmtpServer smtp = new SmtpServer())
		using (ProgramHarness app = StartArmed(smtp.Port))
		{
			Settings.Image1URL = sImage;
			// With spam prevention off, the second Fire of the same trigger also sends. The test
			// then waits until two attachment filenames appear.
			Settings.bEmailSpamPrevent = false;
			Settings.TriggerList[0].bEmailImage = true;
			Fire(app, "a1");
			ProgramHarness.WaitFor(() => smtp.Text.Contains("END MESSAGE"), "the first picture e-mail");
			Fire(app, "a1");
			ProgramHarness.WaitFor(() => Regex.Matches(smtp.Text, "filename=\"?Image1.jpg").Count == 2, "the second picture e-mail");
		}
	}

	[Fact]
	public void TheSpamLimitAndTheDisableMenuStopTheNextEmail()
	{
		using (SmtpServer smtp = new SmtpServer())
		using (ProgramHarness app = StartArmed(smtp.Port))
		{
			// One e-mail per trigger per armed session (the defaults).
			Fire(app, "a1");
			Fire(app, "a1");
			app.Ui(() => app.Form.mnuiDisableEmails.PerformClick());
			Fire(app, "a2");
			app.Ui(() => app.Form.mnuiDisableEmails.PerformClick());
			Fire(app, "a3");
			ProgramHarness.WaitFor(() => smtp.Text.Contains("Door a3 opened"), "the last e-mail");
			// A split count of 2 means "Door a1 opened" appears exactly once, so the second a1 was
			// held back. The a2 fired while e-mail was disabled never arrives, even though a3 does
			// later.
			Assert.Equal(2, smtp.Text.Split(new string[] { "Door a1 opened" }, StringSplitOptions.None).Length);
			Assert.DoesNotContain("Door a2 opened", smtp.Text);
		}
	}

	[Fact]
	public void Pop3ClientReadsAMessageFromTheLocalServer()
	{
		// The message uses bare LF line ends, yet the body is expected with CRLF. The line that
		// starts with a dot must come back unchanged.
		string sMessage = "From: Alice <alice@example.com>\nTo: bob@localhost\nSubject: Hello Bob\nMIME-Version: 1.0\n" +
			"Content-Type: multipart/mixed; boundary=\"XX\"\n\npreamble\n--XX\nContent-Type: text/plain\n\nLine one\n.dot line\n" +
			"--XX\nContent-Type: image/jpeg\nContent-Disposition: attachment; filename=a.jpg\n\nAAAA\n--XX--\n";
		using (Pop3Server pop = new Pop3Server(sMessage))
		using (ProgramHarness app = new ProgramHarness())
		{
			// The Pop3Client constructor takes no port, so EmailPopPort is set before the client
			// is made.
			Settings.EmailPopPort = pop.Port;
			Pop3.Pop3Client client = new Pop3.Pop3Client("bob", "secret", "127.0.0.1");
			client.OpenInbox();
			Assert.Equal(1, client.MessageCount);
			Assert.True(client.NextEmail());
			Assert.Equal("Alice <alice@example.com>", client.From);
			Assert.Equal("Hello Bob", client.Subject);
			Assert.True(client.IsMultipart);
			Assert.Equal("Line one\r\n.dot line\r\n", client.Body);
			var parts = client.MultipartEnumerator;
			// The first part is expected to be the text body and the second the attachment.
			Assert.True(parts.MoveNext() && ((Pop3.Pop3Component)parts.Current).IsBody);
			Assert.True(parts.MoveNext() && !((Pop3.Pop3Component)parts.Current).IsBody);
			Assert.False(client.NextEmail());
			client.CloseConnection();
			// A wrong password is expected to raise Pop3LoginException from OpenInbox.
			Assert.Throws<Pop3.Pop3LoginException>(() => new Pop3.Pop3Client("bob", "wrong", "127.0.0.1").OpenInbox());
			// the web server's inbox preview shows the sender as text
			Settings.EmailPopUsername = "bob";
			Settings.EmailPopPassword = "secret";
			Settings.EmailPopAddress = "127.0.0.1";
			// The sender's angle brackets are expected to be HTML-escaped in the preview row.
			Assert.Contains("<TD>Alice &lt;alice@example.com&gt;</TD><TD>Hello Bob</TD>", (string)app.Call("GeneratePage", WebServer.x10dPageType.EmailPreview, "127.0.0.1", "/email_preview.htm"));
		}
	}

	[Fact]
	public void AnArmedAlertIsTweetedCutTo140UnlessTwitterIsDisabled()
	{
		using (ProgramHarness app = StartArmed(0))
		{
			string sLog = TweetLog();
			// "Door a1 opened " is 15 characters, so the message is 215 long, and the single tweet
			// is expected to be cut to exactly MAX_TWITTER_MESSAGE_LEN.
			Settings.TriggerList[0].AlertMessage = "Door a1 opened " + new string('x', 200);
			Fire(app, "a1");
			Assert.Single(Lines(sLog));
			Assert.Contains("Door a1 opened", Lines(sLog)[0]);
			Assert.Equal(fMain.MAX_TWITTER_MESSAGE_LEN, Lines(sLog)[0].Length);
			app.Ui(() => app.Form.mnuiDisableTwitter.PerformClick());
			Fire(app, "a2");
			// The Twitter menu disabled tweeting, so the a2 alert adds no line.
			Assert.Single(Lines(sLog));
			// Back on, with a limit of one tweet per armed session.
			app.Ui(() => app.Form.mnuiDisableTwitter.PerformClick());
			// One tweet per armed session has already been sent, so the a3 alert is expected not
			// to add a line.
			Settings.TwitterLimitEnabled = true;
			Settings.TwitterLimitCount = 1;
			Fire(app, "a3");
			Assert.Single(Lines(sLog));
		}
	}

	[Fact]
	public void TheKeepAliveTimerTweetsThePingMessage()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			string sLog = TweetLog();
			Settings.TwitterPingEnabled = true;
			Settings.TwitterPingIntervalMins = 5;
			app.Call("ApplySettings");
			Timer timer = app.Get<Timer>("timerTwitterKeepAlive");
			Assert.True(app.Ui(() => timer.Enabled));
			// 5 minutes is 5 * 60 * 1000 = 300000 ms.
			Assert.Equal(5 * 60 * 1000, app.Ui(() => timer.Interval));
			Assert.Same(app.Ui(() => app.Get<PictureBox>("picGreen").Image), app.Ui(() => app.Get<PictureBox>("ledTwitterPingConfigured").Image));
			// Shortened so the test need not wait five minutes.
			app.Ui(() => timer.Interval = 100);
			ProgramHarness.WaitFor(() => Lines(sLog).Length > 0, "the keep-alive tweet");
			// The ping text is expected after a bracketed prefix on the first log line.
			Assert.EndsWith("] Active Monitoring continues to be in effect", Lines(sLog)[0]);
		}
	}
}
