/*
 * Runs the program's built-in web server on a free loopback port and talks to it over raw sockets.
 * Start saves settings that switch the server on before the program loads them, then waits until
 * the port accepts a connection. Get sends one HTTP/1.1 request, reads until the server closes,
 * and splits the status from the body. Tests cover the pages, variable access, the password login,
 * one-use macro links, custom files and images, and the server stopping with the program. Settings
 * changed on the whiteboard during a test take effect on the next request.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using X10Dispatch;
using X10Dispatch.Classes;
using DispatchSettings = X10Dispatch.DispatchSettings;
using Xunit;

public class WebServerTests
{
	/// <summary>
	/// A macro action that counts its runs.
	/// </summary>
	public class CountingAction : DispatchAction
	{
		/// <summary>
		/// Static, so a test reads the count without holding the action instance; tests reset it to
		/// 0 before counting.
		/// </summary>
		public static int iRuns;
		public override void PerformAction(string CallerInfo) { iRuns++; }
	}

	/// <summary>
	/// Starts the program with its web server on a free loopback port, open (no password) unless
	/// settings says otherwise.
	/// </summary>
	static ProgramHarness Start(out int iPort, Action<DispatchSettings> settings = null)
	{
		// Copied into a local because an out parameter cannot be captured by the lambda below.
		int port = iPort = ProgramHarness.FreePort();
		ProgramHarness app = new ProgramHarness(prepare: () =>
		{
			DispatchSettings s = new DispatchSettings { bRunWebServer = true, iWebServerPort = port, bWebPasswordProtect = false, EmailPopAddress = "127.0.0.1", EmailPopPort = 1 };
			// The caller's changes come after these values, so they can turn password protection
			// back on or change other settings.
			if (settings != null) settings(s);
			s.SaveSettings();
		});
		// The server listens on its own thread, so a browser finds it a moment after the window opens.
		using (new X10Dispatch.Tests.LibraryTests.Wire(port)) { }
		return app;
	}

	/// <summary>
	/// GETs a path; the answer's status, and its body as one char a byte.
	/// </summary>
	static string Get(int iPort, string sPath, out int iStatus)
	{
		using (TcpClient c = new TcpClient("127.0.0.1", iPort))
		{
			NetworkStream s = c.GetStream();
			byte[] req = Encoding.ASCII.GetBytes("GET " + sPath + " HTTP/1.1\r\nHost: localhost\r\n\r\n");
			s.Write(req, 0, req.Length);
			MemoryStream ms = new MemoryStream();
			// CopyTo reads until the server closes the connection, so this helper depends on the
			// server closing after each answer.
			s.CopyTo(ms);
			// Code page 28591 (ISO-8859-1) maps every byte to the char of the same value, so
			// offsets match byte offsets and GIF or JPEG bodies keep their bytes.
			string r = Encoding.GetEncoding(28591).GetString(ms.ToArray());
			// In a status line such as "HTTP/1.1 200 OK" the code sits at offsets 9 to 11.
			iStatus = int.Parse(r.Substring(9, 3));
			// The body starts after the first blank line; with no blank line, IndexOf gives -1 and
			// the text from offset 3 is returned.
			return r.Substring(r.IndexOf("\r\n\r\n") + 4);
		}
	}

	static string Get(int iPort, string sPath)
	{
		int iStatus;
		string sBody = Get(iPort, sPath, out iStatus);
		// The path goes into the failure message, so a failing page is named.
		Assert.True(iStatus == 200, sPath + " answered " + iStatus);
		return sBody;
	}

	[Fact]
	public void TheServerStartsWithTheProgramServesEachPageWithLiveDataAndStopsOnClose()
	{
		int port, iStatus;
		// Variable access is switched on in the saved settings, so variables.json may set values.
		using (ProgramHarness app = Start(out port, s => { s.sWebWelcomeMessage = "Hello from the test house"; s.bHttpVariableAccess = true; }))
		{
			// A line added to the log is expected on the summary and history pages.
			app.Ui(() => app.Get<TextBox>("txtLog").AppendText("A1 ON from the test\r\n"));
			string sIndex = Get(port, "/");
			Assert.Contains("Hello from the test house", sIndex);
			Assert.Contains("[Server is Running in Open Mode]", sIndex);
			Assert.Contains("A1 ON from the test", Get(port, "/x10d_summary.htm"));
			Assert.Contains("A1 ON from the test", Get(port, "/history.htm"));
			Assert.Contains("No Alerts have been raised", Get(port, "/alerts.htm"));
			Assert.Contains("Total Events Heard", Get(port, "/stats.htm"));
			Assert.Contains("Web server started on port " + port, Get(port, "/status.htm"));
			Assert.Contains("<title>x10Dispatch Macros</title>", Get(port, "/macros.htm"));
			Assert.Contains("Macro ControlPad", Get(port, "/controlpad.htm"));
			Assert.Contains("You do not have the image panel enabled", Get(port, "/images.htm"));
			Assert.Contains("External Notes are not configured", Get(port, "/extnotes.htm"));
			Assert.Contains("Monitoring Dispatch Image 2", Get(port, "/viewimage.htm?ImageIndex=2&RefreshSeconds=5"));
			Assert.Contains("Email Inbox as of", Get(port, "/email_preview.htm"));
			Assert.Contains("[Server is Running in Open Mode]", Get(port, "/logout.htm"));
			// The query stores Temp=21, and the answer lists Temp with its new value.
			Assert.Equal("{\"Temp\":\"21\"}", Get(port, "/variables.json?Temp=21"));
			Assert.Contains("<TD>Temp</TD><TD>21</TD>", Get(port, "/showvars.htm"));
			// Once this is turned off on the live settings, the next request is refused with 403
			// and Temp keeps 21.
			fMain.Whiteboard._DispatchSettings.bHttpVariableAccess = false;
			Get(port, "/variables.json?Temp=22", out iStatus);
			Assert.Equal(403, iStatus);
			Assert.Equal("21", fMain.Whiteboard.Variables["Temp"]);
			// the 404 page shows the address asked for as text
			Assert.Contains("/nothere.htm?a=1&amp;b=2", Get(port, "/nothere.htm?a=1&b=2", out iStatus));
			Assert.Equal(404, iStatus);
			// a kept-alive connection left idle still answers the browser's next request
			using (TcpClient c = new TcpClient("127.0.0.1", port))
			{
				// The timeout turns a server that stays silent into a failed read instead of a
				// hang.
				c.ReceiveTimeout = 5000;
				StreamReader r = new StreamReader(c.GetStream(), Encoding.GetEncoding(28591));
				byte[] req = Encoding.ASCII.GetBytes("GET /nothere.htm HTTP/1.1\r\nConnection: keep-alive\r\n\r\n");
				c.GetStream().Write(req, 0, req.Length);
				Assert.StartsWith("HTTP/1.1 404", r.ReadLine());
				// The pause leaves the kept-alive connection idle before the second request is
				// sent on it.
				System.Threading.Thread.Sleep(1000);
				req = Encoding.ASCII.GetBytes("GET /stats.htm HTTP/1.1\r\nConnection: close\r\n\r\n");
				c.GetStream().Write(req, 0, req.Length);
				Assert.Contains("HTTP/1.1 200", r.ReadToEnd());
			}
		}
		// After disposal nothing listens on the port, so connecting is refused.
		Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));
	}

	[Fact]
	public void WithAPasswordPagesNeedTheLoginAndOnlyTheRightHashGetsIn()
	{
		int port, iStatus;
		// The login page embeds a numeric seed inside an md5('...') call; the client hash is taken
		// over the seed followed by the password.
		Regex seed = new Regex(@"md5\('(\d+)'");
		// ComputeAuthHash gives upper-case hex; the login later accepts the lower-case form too.
		Assert.Equal("900150983CD24FB0D6963F7D28E17F72", WebServer.ComputeAuthHash("abc"));
		using (ProgramHarness app = Start(out port, s => { s.bWebPasswordProtect = true; s.sWebPassword = "s3cret"; }))
		{
			Assert.Contains("Please Login", Get(port, "/stats.htm"));
			Get(port, "/nothere.htm", out iStatus);
			Assert.Equal(404, iStatus);
			Assert.StartsWith("GIF89a", Get(port, "/logo.gif"));
			// A hash over seed 0 and the right password is refused, since the server expects the
			// seed it handed out.
			string sPage = Get(port, "/x10d_index.htm?AuthHash=" + WebServer.ComputeAuthHash("0s3cret"));
			Assert.Contains("You entered an invalid password.", sPage);
			// After a failed login, other pages ask to re-authorize instead of showing the plain
			// login.
			Assert.Contains("Need to re-authorize", Get(port, "/history.htm"));
			sPage = Get(port, "/stats.htm");
			// A fresh seed is read from the latest login page and hashed with the password, as the
			// page's script would do.
			string sHash = WebServer.ComputeAuthHash(seed.Match(sPage).Groups[1].Value + "s3cret");
			Assert.Contains("Authorized User from 127.0.0.1", Get(port, "/x10d_index.htm?AuthHash=" + sHash.ToLower()));
			Assert.Contains("Total Events Heard", Get(port, "/stats.htm"));
			Assert.Contains("Please Login", Get(port, "/logout.htm"));
		}
	}

	[Fact]
	public void ALinkOfTheControlPadOrTheMacrosPageRunsItsMacroOnceAndOnlyWhenAllowed()
	{
		int port;
		// A link carries the macro name with its space encoded as %20 and a numeric ticket; group
		// 1 is the path without its leading slash.
		Regex link = new Regex("href=\"((controlpad|macros).htm\\?Macro=Porch%20Light&Ticket=\\d+)\"");
		using (ProgramHarness app = Start(out port, s => { s.bWebMacroEnable = true; s.bWebMacroProtect = false; }))
		{
			try
			{
				app.Ui(() =>
				{
					DispatchMacroItem item = new DispatchMacroItem();
					item.Add(new CountingAction());
					fMain.Whiteboard._DispatchMacros.Add(new DispatchMacro("Porch Light", item));
				});
				CountingAction.iRuns = 0;
				string sLink = "/" + link.Match(Get(port, "/controlpad.htm")).Groups[1].Value;
				Assert.Contains("Macro Executed : Porch Light", Get(port, sLink));
				Assert.Equal(1, CountingAction.iRuns);
				// The same ticket used a second time is refused and the action does not run again.
				Assert.Contains("This link was used or has expired", Get(port, sLink));
				Assert.Equal(1, CountingAction.iRuns);

				// This link is read before protection is turned on, and it then needs the password
				// all the same.
				sLink = "/" + link.Match(Get(port, "/macros.htm")).Groups[1].Value;
				fMain.Whiteboard._DispatchSettings.bWebMacroProtect = true;
				fMain.Whiteboard._DispatchSettings.sMacroPassword = "m1";
				Assert.Contains("Wrong macro password.", Get(port, sLink + "&Password=no"));
				Assert.Contains("Macro Executed : Porch Light", Get(port, sLink + "&Password=m1"));
				Assert.Equal(2, CountingAction.iRuns);

				sLink = "/" + link.Match(Get(port, "/controlpad.htm")).Groups[1].Value + "&Password=m1";
				fMain.Whiteboard._DispatchSettings.bWebDisableControlPad = true;
				Assert.Contains("The Control Pad is disabled.", Get(port, sLink));
				fMain.Whiteboard._DispatchSettings.bWebDisableControlPad = false;
				// A ticket life of zero seconds makes a newly read link count as expired at once.
				fMain.Whiteboard._DispatchSettings.iTicketTimeoutSecs = 0;
				Assert.Contains("This link was used or has expired", Get(port, sLink));
				Assert.Equal(2, CountingAction.iRuns);
			}
			finally
			{
				// Macros live on the shared whiteboard, so they are cleared even when an assert
				// fails.
				app.Ui(() => fMain.Whiteboard._DispatchMacros.Clear());
			}
		}
	}

	[Fact]
	public void ACustomWebFileTheLogoAndACameraImageAreServed()
	{
		int port, iStatus;
		string sImage = Path.Combine(ProgramHarness.Dir, "webtest.jpg");
		// An 8 × 6 JPEG written to disk is what image1 serves.
		using (Bitmap bmp = new Bitmap(8, 6)) bmp.Save(sImage, ImageFormat.Jpeg);
		Directory.CreateDirectory(Path.Combine(ProgramHarness.Dir, "CustomWeb"));
		File.WriteAllText(Path.Combine(ProgramHarness.Dir, "CustomWeb", "porch.htm"), "<html>my porch page</html>");
		using (ProgramHarness app = Start(out port, s => { s.bServeCustomWeb = true; s.Image1URL = sImage; }))
		{
			Assert.Equal("<html>my porch page</html>", Get(port, "/porch.htm"));
			// The query string is ignored when the custom file is looked up.
			Assert.Equal("<html>my porch page</html>", Get(port, "/porch.htm?v=2"));
			Assert.StartsWith("GIF89a", Get(port, "/logo.gif"));
			// JPEG data starts with the bytes FF D8, which the byte-per-char body keeps as chars.
			Assert.StartsWith("\xFF\xD8", Get(port, "/image1.jpg"));
			// No URL is set for image2, so it answers 404.
			Get(port, "/image2.jpg", out iStatus);
			Assert.Equal(404, iStatus);
			fMain.Whiteboard._DispatchSettings.bServeCustomWeb = false;
			// With custom files switched off, the same file gives the 404 page, which shows the
			// query with & escaped as &amp;.
			Assert.Contains("/porch.htm?a=1&amp;b=2", Get(port, "/porch.htm?a=1&b=2", out iStatus));
			Assert.Equal(404, iStatus);
		}
	}

	[Fact]
	public void ViewMacroControlPadOpensTheControlPadWindow()
	{
		int port;
		using (ProgramHarness app = Start(out port))
		{
			// The menu handler is expected to open a visible form named ControlPad.
			app.Call("mnuiViewControlPad_Click", null, EventArgs.Empty);
			Assert.True(app.Ui(() => Application.OpenForms["ControlPad"] != null && Application.OpenForms["ControlPad"].Visible));
		}
	}
}
