/*
 * Drives the main form's image panel, image history and web alert features through ProgramHarness,
 * using PNG fixtures that are either written to temporary folders or served from a loopback
 * HttpListener. Each test sets fields on the shared DispatchSettings on the UI thread and calls
 * form handlers by name through app.Call. It then checks PictureBox contents by sampling pixels,
 * or counts open forms and HTTP hits. Solid-colour 320x240 images make the centre pixel a reliable
 * probe, and the red and blue thresholds tell an old image from a refreshed one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using X10Dispatch;
using Xunit;

public class ImageTests
{
	/// <summary>
	/// Every test reads and writes the same static settings object the running form uses, so a
	/// value set here is what the form's handlers see.
	/// </summary>
	static X10Dispatch.DispatchSettings Settings { get { return fMain.Whiteboard._DispatchSettings; } }

	static string TempDir()
	{
		// The GUID suffix gives each test run its own folder, so repeated or parallel runs never
		// share fixture files.
		string sDir = Path.Combine(Path.GetTempPath(), "x10d-img-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(sDir);
		return sDir;
	}

	static byte[] Png(Color c)
	{
		using (Bitmap b = new Bitmap(320, 240))
		using (MemoryStream ms = new MemoryStream())
		{
			// The Graphics is disposed before Save, so the fill is complete when the bitmap is
			// encoded.
			using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
			b.Save(ms, ImageFormat.Png);
			return ms.ToArray();
		}
	}

	static Color Middle(ProgramHarness app, string sBox)
	{
		// This runs on the UI thread because the PictureBox and its Image belong to the form. An
		// empty box yields Color.Empty, which neither IsRed nor IsBlue accepts, so a WaitFor on it
		// keeps polling until an image arrives.
		return app.Ui(() => { Bitmap b = (Bitmap)app.Get<PictureBox>(sBox).Image; return b == null ? Color.Empty : b.GetPixel(b.Width / 2, b.Height / 2); });
	}

	/// <summary>
	/// Loose thresholds are used instead of exact equality, so a re-encoded image still counts. For
	/// example, pure red (255,0,0) passes IsRed and fails IsBlue.
	/// </summary>
	static bool IsRed(Color c) { return c.R > 200 && c.B < 60; }
	static bool IsBlue(Color c) { return c.B > 200 && c.R < 60; }

	/// <summary>
	/// Serves pages[path] on a free loopback port and counts the requests per path.
	/// </summary>
	internal static HttpListener Serve(Dictionary<string, byte[]> pages, Dictionary<string, int> hits, out string sBase)
	{
		// The trailing slash is required for an HttpListener prefix, and FreePort supplies the
		// port number.
		sBase = "http://127.0.0.1:" + ProgramHarness.FreePort() + "/";
		HttpListener l = new HttpListener();
		l.Prefixes.Add(sBase);
		l.Start();
		// Requests are served on a background thread, so the test thread stays free and this
		// thread cannot keep the process alive.
		new Thread(() =>
		{
			// l.Stop makes GetContext throw, and the empty catch ends the loop quietly. A path
			// missing from pages throws KeyNotFoundException and ends the loop the same way.
			try
			{
				while (true)
				{
					HttpListenerContext ctx = l.GetContext();
					string sPath = ctx.Request.Url.AbsolutePath;
					// The first request for a path stores 1, and each later request adds one.
					lock (hits) hits[sPath] = (hits.ContainsKey(sPath) ? hits[sPath] : 0) + 1;
					byte[] by = pages[sPath];
					ctx.Response.OutputStream.Write(by, 0, by.Length);
					ctx.Response.Close();
				}
			}
			catch { }
		}) { IsBackground = true }.Start();
		return l;
	}

	[Fact]
	public void ImageFilesLoadIntoTheirSlotsAChangeRefreshesThemAndTheTrayOpensTheViewer()
	{
		string sDir = TempDir();
		string sCam1 = Path.Combine(sDir, "cam1.png"), sCam3 = Path.Combine(sDir, "cam3.png");
		File.WriteAllBytes(sCam1, Png(Color.Red));
		File.WriteAllBytes(sCam3, Png(Color.Red));
		using (ProgramHarness app = new ProgramHarness())
		{
			app.Ui(() =>
			{
				// The settings change before SetupImagePanel and ApplySettings, so those calls see
				// four-image mode, the file paths and the ASAP flags.
				Settings.bEnableImagePanel = Settings.bEnable4ImageMode = true;
				Settings.Image1URL = sCam1;
				Settings.Image3URL = sCam3;
				Settings.bImage1ASAP = Settings.bImage3ASAP = true;
			});
			app.Call("SetupImagePanel");
			app.Call("ApplySettings");
			// With the ASAP flags set, both slots are expected to hold the red fixture right after
			// ApplySettings, without waiting for a timer.
			Assert.True(app.Ui(() => app.Get<Panel>("panelBottom").Visible));
			Assert.True(IsRed(Middle(app, "pictureBox1")));
			Assert.True(IsRed(Middle(app, "pictureBox3")));

			// Slot 1 refreshes on the change itself, slot 3 through its one-shot timer.
			File.WriteAllBytes(sCam1, Png(Color.Blue));
			File.WriteAllBytes(sCam3, Png(Color.Blue));
			// WaitFor polls until the centre pixel turns blue, because the reload happens after
			// the write rather than during it.
			ProgramHarness.WaitFor(() => IsBlue(Middle(app, "pictureBox1")), "slot 1 to show the changed file");
			ProgramHarness.WaitFor(() => IsBlue(Middle(app, "pictureBox3")), "slot 3 to show the changed file");

			// The slot 3 popup handler is called directly with a null sender, and exactly one
			// ImageViewer form is expected to open.
			app.Call("stcmPopupImage3_Click", null, EventArgs.Empty);
			Assert.Equal(1, app.Ui(() => Application.OpenForms.OfType<ImageViewer>().Count()));
		}
		Directory.Delete(sDir, true);
	}

	[Fact]
	public void AnHttpImageLoadsOnItsIntervalWithItsTimestampAndIsCached()
	{
		Dictionary<string, int> hits = new Dictionary<string, int>();
		string sBase;
		HttpListener l = Serve(new Dictionary<string, byte[]> { { "/cam.png", Png(Color.Red) } }, hits, out sBase);
		// The cache path is fixed under the harness folder, so the file is deleted first;
		// otherwise a file left by an earlier run could satisfy the final File.Exists.
		string sCache = Path.Combine(ProgramHarness.Dir, "img_cache", "Image2.jpg");
		File.Delete(sCache);
		using (ProgramHarness app = new ProgramHarness())
		{
			app.Ui(() =>
			{
				Settings.Image2URL = sBase + "cam.png";
				// With an interval of 2, the first manual tick is expected to leave the box empty
				// and the second to load it, so the test ticks by hand instead of running the
				// timer.
				Settings.iImage2RefreshInterval = 2;
				Settings.bTimestampWebImages = Settings.bCacheImages = true;
			});
			app.Call("timerImage_Tick", null, EventArgs.Empty);
			Assert.Null(app.Ui(() => app.Get<PictureBox>("pictureBox2").Image));
			app.Call("timerImage_Tick", null, EventArgs.Empty);
			Assert.True(IsRed(Middle(app, "pictureBox2")));
			// The stamp is drawn in the top left corner of the all-red picture.
			int iStamp = app.Ui(() =>
			{
				Bitmap b = (Bitmap)app.Get<PictureBox>("pictureBox2").Image;
				int n = 0;
				// This counts non-red pixels in a 200x25 strip at the top left; more than 20 means
				// something was drawn over the uniformly red fixture.
				for (int x = 0; x < 200; x++) for (int y = 0; y < 25; y++) if (!IsRed(b.GetPixel(x, y))) n++;
				return n;
			});
			Assert.True(iStamp > 20, "no timestamp drawn");
			Assert.True(File.Exists(sCache));
		}
		l.Stop();
	}

	[Fact]
	public void TheHistoryKeepsImageHistoryCountImagesAndThePictureMenuShowsThem()
	{
		string sDir = TempDir(), sCam = Path.Combine(sDir, "cam.png");
		File.WriteAllBytes(sCam, Png(Color.Red));
		string sHistory = Path.Combine(ProgramHarness.Dir, "img_history");
		// The history folder sits under the shared harness folder, so it is cleared first to make
		// the count of three exact.
		if (Directory.Exists(sHistory)) Directory.Delete(sHistory, true);
		using (ProgramHarness app = new ProgramHarness())
		{
			app.Ui(() =>
			{
				Settings.Image4URL = sCam;
				Settings.bImgHistory4 = true;
				Settings.ImageHistoryCount = 3;
			});
			PictureBox pb = app.Get<PictureBox>("pictureBox4");
			// The right-click on pictureBox4 comes first so that the menu handlers called next act
			// on slot 4.
			app.Call("Images_MouseDown", pb, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
			// Five refreshes with ImageHistoryCount set to 3 are expected to leave exactly three
			// Image4_ files, so older entries must be removed.
			for (int i = 0; i < 5; i++)
				app.Call("menuItemImage1Refresh_Click", null, EventArgs.Empty);
			Assert.NotNull(app.Ui(() => pb.Image));
			Assert.Equal(3, Directory.GetFiles(sHistory, "Image4_*.jpg").Length);
			app.Call("menuItemImage1History_Click", null, EventArgs.Empty);
			Assert.Equal(3, app.Ui(() => Application.OpenForms.OfType<fImageHistory>().Single().Controls.OfType<ListBox>().Single().Items.Count));
		}
		Directory.Delete(sDir, true);
	}

	static WebAlert Alert(string sUrl, bool bContains, int iResolution)
	{
		// Each alert searches for TORNADO and grabs 16 characters starting 4 before the match. In
		// "<p>The TORNADO WARNING is on</p>" the match is at index 7, so the grab starts at 3 and
		// gives "The TORNADO WARN".
		WebAlert w = new WebAlert();
		w.sDescription = "Alert on " + sUrl;
		w.sUrl = sUrl;
		w.sSearchText = "TORNADO";
		w.bContains = bContains;
		w.iTimerResolution = iResolution;
		w.bGrabText = true;
		w.iGrabStart = -4;
		w.iGrabLength = 16;
		return w;
	}

	[Fact]
	public void AWebAlertFiresOnItsTextOnceUntilResetAndOnItsOwnTimer()
	{
		Dictionary<string, int> hits = new Dictionary<string, int>();
		string sBase;
		HttpListener l = Serve(new Dictionary<string, byte[]> {
			{ "/yes.htm", Encoding.ASCII.GetBytes("<p>The TORNADO WARNING is on</p>") },
			{ "/no.htm", Encoding.ASCII.GetBytes("<p>All quiet</p>") } }, hits, out sBase);
		using (ProgramHarness app = new ProgramHarness())
		{
			// wYes and wNo have resolution 1 and wLacks has resolution 2 with bContains false.
			// wLacks should therefore stay quiet on the first tick and fire on the second, when
			// no.htm lacks the text.
			WebAlert wYes = Alert(sBase + "yes.htm", true, 1), wNo = Alert(sBase + "no.htm", true, 1), wLacks = Alert(sBase + "no.htm", false, 2);
			app.Ui(() => { Settings.WebAlerts.Add(wYes); Settings.WebAlerts.Add(wNo); Settings.WebAlerts.Add(wLacks); });
			Func<int> notices = () => app.Ui(() => Application.OpenForms.OfType<fWebAlertNotice>().Count());

			app.Call("timerWebAlert_Tick", null, EventArgs.Empty);
			Assert.True(wYes.bFired);
			Assert.False(wNo.bFired);
			Assert.False(wLacks.bFired);
			Assert.Equal(1, notices());
			Assert.Contains("\r\nThe TORNADO WARN", app.Ui(() => Application.OpenForms.OfType<fWebAlertNotice>().Single().Controls.OfType<TextBox>().Single().Text));
			Assert.True(app.Ui(() => app.Get<Button>("btnResetWebAlerts").Visible));

			// The second tick is the "does not contain" alert's own second one; the fired alert is not fetched.
			app.Call("timerWebAlert_Tick", null, EventArgs.Empty);
			Assert.True(wLacks.bFired);
			Assert.Equal(2, notices());
			// A fired alert is skipped until reset, so yes.htm still has exactly one hit after the
			// second tick.
			Assert.Equal(1, hits["/yes.htm"]);

			// Reset is expected to hide the button and clear the fired state, so the next tick
			// fetches yes.htm again and raises a third notice.
			app.Call("btnResetWebAlerts_Click", null, EventArgs.Empty);
			Assert.False(app.Ui(() => app.Get<Button>("btnResetWebAlerts").Visible));
			app.Call("timerWebAlert_Tick", null, EventArgs.Empty);
			Assert.Equal(3, notices());
			Assert.Equal(2, hits["/yes.htm"]);
		}
		l.Stop();
	}

	[Fact]
	public void TheWebAlertTimerSyncsToTheChosenMinuteAndTheDisableMenuStopsIt()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			System.Windows.Forms.Timer timer = app.Get<System.Windows.Forms.Timer>("timerWebAlert");
			// With one alert and a 5-minute interval, ApplySettings is expected to enable the
			// timer.
			app.Ui(() => { Settings.WebAlerts.Add(Alert("http://127.0.0.1:9/", true, 1)); Settings.iWebAlertIntervalMinutes = 5; });
			app.Call("ApplySettings");
			Assert.True(app.Ui(() => timer.Enabled));

			DateTime dtBefore = DateTime.Now;
			app.Call("mnuiWebSync15After_Click", null, EventArgs.Empty);
			// The expected target is quarter past the current hour, or of the next hour if that
			// time has passed. For example, at 10:40 the 10:15 target is past, so it becomes
			// 11:15, 35 minutes away.
			DateTime dtNow = DateTime.Now, dtNext = dtNow.Date.AddHours(dtNow.Hour).AddMinutes(15);
			if (dtNext <= dtNow) dtNext = dtNext.AddHours(1);
			Assert.Equal(15, Settings.iSyncWebAlertsMinutes);
			// The lower bound allows 3 s of slack. The upper bound uses dtBefore because the
			// handler read the clock between dtBefore and dtNow.
			Assert.InRange(app.Ui(() => timer.Interval), dtNext.Subtract(dtNow).TotalMilliseconds - 3000, dtNext.Subtract(dtBefore).TotalMilliseconds + 10);
			app.Ui(() => Settings.WebAlerts[0].bDisabled = true);
			// With the only alert disabled, a tick is expected to drop the minute sync and return
			// to the plain interval of 5 minutes, 300000 ms.
			app.Call("timerWebAlert_Tick", null, EventArgs.Empty);
			Assert.Equal(5 * 60 * 1000, app.Ui(() => timer.Interval));

			// The disable menu toggles: the first click stops the timer and the second starts it
			// again.
			app.Call("mnuiDisableWebAlerts_Click", null, EventArgs.Empty);
			Assert.False(app.Ui(() => timer.Enabled));
			app.Call("mnuiDisableWebAlerts_Click", null, EventArgs.Empty);
			Assert.True(app.Ui(() => timer.Enabled));
		}
	}
}
