/*
 * Drives the main form's Remote Cmds console and its scheduler through the test harness, and
 * checks what each command answers and what it sends out. Commands go in through Type, which fills
 * txtConsole and calls its KeyPress handler with Enter. Answers are read as the text added to
 * txtMessages since that key press. Powerline output is checked in the ActiveHome object's log
 * file, which PowerLineLog points into a scratch folder and empties first, so a test sees only its
 * own lines. Macro and Plc build macros in memory, and the tests then add them to the shared
 * Whiteboard.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ActiveHomeScriptLib;
using X10Dispatch;
using X10Dispatch.Classes;
using Xunit;

public class CommandTests
{
	/// <summary>
	/// Scratch folder for logs, notes and script files; it is created on demand by PowerLineLog or
	/// the test that needs it.
	/// </summary>
	static readonly string sTmp = Path.Combine(ProgramHarness.Dir, "cmdtests");

	/// <summary>
	/// Types a line into the Remote Cmds console, presses Enter and returns what it answered.
	/// </summary>
	static string Type(ProgramHarness app, string sLine)
	{
		TextBox txtConsole = app.Get<TextBox>("txtConsole");
		TextBox txtMessages = app.Get<TextBox>("txtMessages");
		// The length is taken before the command runs so that Substring returns only this
		// command's answer, not earlier output.
		int iStart = app.Ui(() => txtMessages.Text.Length);
		app.Ui(() => txtConsole.Text = sLine);
		app.Call("txtConsole_KeyPress", txtConsole, new KeyPressEventArgs('\r'));
		// The handler must empty the console after Enter, or the next Type would send the old text
		// along with the new.
		Assert.Equal("", app.Ui(() => txtConsole.Text));
		return app.Ui(() => txtMessages.Text.Substring(iStart));
	}

	/// <summary>
	/// The ActiveHome stand-in's log of what went out on the powerline, emptied.
	/// </summary>
	static string PowerLineLog()
	{
		Directory.CreateDirectory(sTmp);
		// An ActiveHome object is created only when none exists, so the one the program already
		// holds is reused.
		if (fMain.Whiteboard.ActiveHomeObj == null) fMain.Whiteboard.ActiveHomeObj = new ActiveHome();
		fMain.Whiteboard.ActiveHomeObj.LogFile = Path.Combine(sTmp, "ActiveHome.log");
		// Truncating the log means the assertions that follow count only lines written after this
		// call.
		File.WriteAllText(fMain.Whiteboard.ActiveHomeObj.LogFile, "");
		return fMain.Whiteboard.ActiveHomeObj.LogFile;
	}

	static DispatchMacro Macro(string sName, params DispatchAction[] actions)
	{
		DispatchMacroItem item = new DispatchMacroItem();
		foreach (DispatchAction a in actions) item.Add(a);
		// Actions go into one DispatchMacroItem in the order given, which is the order they are
		// expected to run.
		return new DispatchMacro(sName, item);
	}

	static SendPLCAction Plc(string sCommand, string sName = "")
	{
		SendPLCAction a = new SendPLCAction();
		a.X10Command = sCommand;
		// ActionName stays empty unless given; a schedule can reach a named action through
		// ScheduledAction, as "Lamp" does below.
		a.ActionName = sName;
		return a;
	}

	[Fact]
	public void EveryConsoleVerbRunsAndAnswers()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			string sLog = PowerLineLog();
			string sNotes = Path.Combine(sTmp, "notes.txt");
			File.WriteAllText(sNotes, "Spare key under the mat");
			// The extnotes verb reads this file, so its text must appear in the answer.
			fMain.Whiteboard._DispatchSettings.sExternalNotes = sNotes;
			TextBox txtConsole = app.Get<TextBox>("txtConsole");
			// The console shows a ">" prompt until it gets focus; the Enter handler clears it, and
			// the Leave handler puts it back at the end.
			Assert.Equal(">", app.Ui(() => txtConsole.Text));
			app.Call("txtConsole_Enter", txtConsole, EventArgs.Empty);
			Assert.Equal("", app.Ui(() => txtConsole.Text));

			// Each row pairs a typed line with a substring of its expected answer. Rows depend on
			// their order: notes is empty before "add note", showvars lists Room only after
			// setvariable and is empty after clearvars. "setvariable Room" without "=" is the
			// malformed case.
			string[,] verbs = {
				{ "help", "RunMaco <Macro Name>" }, { "help sendplc", "'sendplc b1 on'" }, { "ver", "Build Version" },
				{ "stats", "System is currently NOT ARMED." }, { "trigstat current", "There no current triggers" },
				{ "trigstat total", "There have been no triggers profiled" }, { "trigstat resetcurrent", "Current Statistics have been cleared." },
				{ "trigstat resettotal", "All Statistics have been cleared." }, { "trigstat what", "Syntax : trigstat" },
				{ "arm", "You have armed the system." }, { "disarm", "You have disarmed the system." },
				{ "history", "LOOK at history" }, { "clear history", "clear history" }, { "emp1", "emp1" },
				{ "emp7", "Unknown Image Index" }, { "send image2", "Cannot send msn image to console" },
				{ "sendplc A1 On", "X10 Command Sent." }, { "cycle service", "I cannot do that." },
				{ "reset webalerts", "Web Alerts have been reset." }, { "reset poweralerts", "Emails are re-enabled" },
				{ "notes", "The notes area is empty." }, { "add note Buy Milk", "Note Added." }, { "notes", "Buy Milk" },
				{ "extnotes", "Spare key under the mat" }, { "ttsspeak Hello there", "ttsspeak Hello there" },
				{ "runmacro Nothing", "Invalid Macro Name." }, { "setvariable Room=Hall", "Current Variable Count : 1." },
				{ "setvariable Room", "Malformed SetVariable" }, { "showvars", "Room : Hall" },
				{ "clearvars", "Dispatcher Variables Cleared." }, { "showvars", "(List is Empty)" },
			};
			for (int i = 0; i < verbs.GetLength(0); i++)
				Assert.Contains(verbs[i, 1], Type(app, verbs[i, 0]));

			// The line was typed as "A1 On" but is logged in lower case, so commands are lowered
			// before they are sent.
			Assert.Contains("sendplc a1 on", File.ReadAllText(sLog));
			// None of the verbs writes to the X10 log text box.
			Assert.Equal("", app.Ui(() => app.Get<TextBox>("txtLog").Text));
			app.Call("txtConsole_Leave", txtConsole, EventArgs.Empty);
			Assert.Equal(">", app.Ui(() => txtConsole.Text));
		}
	}

	[Fact]
	public void RequestIpAnswersTheCheckersAddressOrThisComputersWithTheWebServerUrl()
	{
		string sBase;
		byte[] page = System.Text.Encoding.ASCII.GetBytes("<html><body>Current IP Address: 10.1.2.3</body></html>");
		// Serves the page at sBase + "ip", which becomes the IP check page.
		using (System.Net.HttpListener l = ImageTests.Serve(new System.Collections.Generic.Dictionary<string, byte[]> { { "/ip", page } }, new System.Collections.Generic.Dictionary<string, int>(), out sBase))
		using (ProgramHarness app = new ProgramHarness())
		{
			X10Dispatch.DispatchSettings ds = fMain.Whiteboard._DispatchSettings;
			ds.bFirewalledIPmode = true;
			ds.IPRequestWebpage = sBase + "ip";
			ds.bRunWebServer = true;
			ds.iWebServerPort = 8088;
			// With firewalled mode the address is read from the page, and with the web server on,
			// the answer adds a URL built from that address and port 8088.
			Assert.Contains("IP Address : 10.1.2.3\r\nWeb Server : http://10.1.2.3:8088/", Type(app, "Request IP"));
			// Nothing listens on a free port, so fetching the page fails and the answer reports
			// the failure.
			ds.IPRequestWebpage = "http://127.0.0.1:" + ProgramHarness.FreePort() + "/ip";
			Assert.Contains("IP request failed : ", Type(app, "request ip"));
			ds.bFirewalledIPmode = false;
			ds.bRunWebServer = false;
			// With firewalled mode off, the answer is the first address resolved for this
			// computer's host name, and no URL is given because the web server is off.
			string sOwn = System.Net.Dns.GetHostByName(System.Net.Dns.GetHostName()).AddressList[0].ToString();
			string sAnswer = Type(app, "request ip");
			Assert.Contains("IP Address : " + sOwn, sAnswer);
			Assert.DoesNotContain("http://", sAnswer);
		}
	}

	[Fact]
	public void MacrosSurviveARestartAndRunTheirActionsInOrderWithoutFreezingTheWindow()
	{
		// One instance of every action type; after the restart, each must come back at the same
		// index.
		Type[] types = { typeof(TTSMailSummaryAction), typeof(TTSMailCheckAction), typeof(DisarmAction), typeof(TweetAction),
			typeof(EmailImageAction), typeof(ResetWebalertsAction), typeof(RunProgramAction), typeof(EmailTextAction),
			typeof(AppControlAction), typeof(CountdownAction), typeof(SendPLCAction), typeof(TTSDateTimeAction),
			typeof(RunDispatcherScriptAction), typeof(ArmAction), typeof(DelayAction), typeof(TTSSpeakAction), typeof(TTSCountdownAction) };
		using (ProgramHarness app = new ProgramHarness())
		{
			DispatchMacro all = Macro("All");
			foreach (Type t in types) all.MacroItem.Add((DispatchAction)Activator.CreateInstance(t));
			DelayAction delay = new DelayAction();
			delay.Seconds = 2;
			fMain.Whiteboard._DispatchMacros.Add(all);
			fMain.Whiteboard._DispatchMacros.Add(Macro("Evening", Plc("a1 on"), delay, new ArmAction(), Plc("a2 off")));
			// SaveDataFiles writes the macros, and the second harness below is started with false
			// and reads them back.
			app.Call("SaveDataFiles");
		}
		using (ProgramHarness app = new ProgramHarness(false))
		{
			DispatchMacroItem all = fMain.Whiteboard._DispatchMacros.Find("All").MacroItem;
			for (int i = 0; i < types.Length; i++) Assert.Equal(types[i], all[i].GetType());
			Assert.Equal(2, ((DelayAction)fMain.Whiteboard._DispatchMacros.Find("Evening").MacroItem[1]).Seconds);

			string sLog = PowerLineLog();
			TextBox txtConsole = app.Get<TextBox>("txtConsole");
			app.Ui(() => txtConsole.Text = "runmacro Evening");
			// Enter is pressed without waiting for the macro's end.
			app.Form.BeginInvoke((Action)(() => app.Call("txtConsole_KeyPress", txtConsole, new KeyPressEventArgs('\r'))));
			ProgramHarness.WaitFor(() => File.ReadAllText(sLog).Contains("a1 on"), "the first action");
			// The window still answers during the delay.
			Stopwatch sw = Stopwatch.StartNew();
			// The answer must arrive within 1 s even though the 2-second delay is running, and the
			// system is still disarmed because ArmAction follows the delay.
			Assert.False(app.Ui(() => fMain.Whiteboard.bArmed));
			Assert.True(sw.ElapsedMilliseconds < 1000);
			ProgramHarness.WaitFor(() => app.Ui(() => app.Get<TextBox>("txtMessages").Text).Contains("Macro Executed."), "the macro's end");
			string[] lines = File.ReadAllLines(sLog);
			// Exactly two powerline lines are expected: a1 on and a2 off, in that order.
			Assert.Equal(2, lines.Length);
			Assert.EndsWith("sendplc a2 off", lines[1]);
			// The first 19 characters of each line are parsed as its time at whole-second
			// resolution; requiring a gap of at least one second leaves a margin under the
			// 2-second delay.
			Assert.True(DateTime.Parse(lines[1].Substring(0, 19)) >= DateTime.Parse(lines[0].Substring(0, 19)).AddSeconds(1));
			Assert.True(fMain.Whiteboard.bArmed);
		}
	}

	[Fact]
	public void AScriptRunsItsCommandsQuietly()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			string sLog = PowerLineLog();
			RunDispatcherScriptAction script = new RunDispatcherScriptAction();
			script.ScriptFile = Path.Combine(sTmp, "night.txt");
			// The blank line must be skipped, and each other line runs as a console command.
			File.WriteAllText(script.ScriptFile, "setvariable Room=Garage\n\nadd note Script was here\narm\nsendplc B2 Off\n");
			fMain.Whiteboard._DispatchMacros.Add(Macro("Night", script));
			string sAnswer = Type(app, "runmacro Night");
			Assert.Equal("Garage", fMain.Whiteboard.Variables["Room"]);
			Assert.Contains("Script was here", app.Ui(() => app.Get<TextBox>("txtNotes").Text));
			Assert.True(fMain.Whiteboard.bArmed);
			Assert.Contains("sendplc b2 off", File.ReadAllText(sLog));
			// Commands in a script do not echo their answers; only the macro's own "Macro
			// Executed." reaches the console.
			Assert.DoesNotContain("Note Added.", sAnswer);
			Assert.Contains("Macro Executed.", sAnswer);
		}
	}

	[Fact]
	public void DueSchedulesRunTheirMacroAndActionEvenAfterSkippedOnes()
	{
		DateTime dtStart = DateTime.Now;
		using (ProgramHarness app = new ProgramHarness())
		{
			// The first tick falls at the start of the next minute.
			Timer timer = app.Get<Timer>("timerScheduler");
			Assert.True(app.Ui(() => timer.Enabled));
			DateTime dtTick = DateTime.Now;
			// After SetupScheduler the interval must end on a minute boundary, within 1 s. For
			// example, a tick at 10:15:42.300 with an interval of 17700 ms lands at 10:16:00.000,
			// an offset of 0.
			app.Call("SetupScheduler");
			double dOff = (dtTick.AddMilliseconds(app.Ui(() => timer.Interval)) - dtTick.Date).TotalMilliseconds % 60000;
			Assert.True(dOff < 1000 || dOff > 59000, dOff.ToString());

			string sLog = PowerLineLog();
			fMain.Whiteboard._DispatchMacros.Add(Macro("Porch", Plc("c3 on")));
			fMain.Whiteboard._DispatchMacros.Add(Macro("Standalone Actions", Plc("c4 on", "Lamp")));
			fMain.Whiteboard._DispatchMacros.Add(Macro("Yard", Plc("c5 on")));
			// If the minute is about to roll over, the test waits 3 s so that the schedules made
			// at dtNow and the manual tick fall in the same minute.
			if (DateTime.Now.Second > 57) System.Threading.Thread.Sleep(3000);
			DateTime dtNow = DateTime.Now;
			Schedule tomorrow = new Schedule("Starts tomorrow", dtNow, "Porch", false, false, false);
			tomorrow.DayInterval = true;
			tomorrow.DateInterval = 2;
			// The schedule starts tomorrow, so it must not run today even though its time matches.
			tomorrow.StartDate = dtNow.Date.AddDays(1);
			// Starts today at 23:00: it runs on its start date at any time of day.
			Schedule today = new Schedule("Starts today", dtNow, "Yard", false, false, false);
			today.DayInterval = true;
			today.DateInterval = 2;
			today.StartDate = dtNow.Date.AddHours(23);
			Schedule lamp = new Schedule("Lamp", dtNow, "", true, false, false);
			lamp.ScheduledAction = "Lamp";
			// "Gone" names a macro that does not exist, and "Later" is an hour ahead. Running the
			// tick proves that an invalid schedule does not stop the due ones listed after it.
			foreach (Schedule s in new Schedule[] { tomorrow, new Schedule("Gone", dtNow, "Missing", true, false, false),
				new Schedule("Porch", dtNow, "Porch", true, false, false), lamp, today, new Schedule("Later", dtNow.AddHours(1), "Porch", true, false, false) })
				fMain.Whiteboard._Schedules.Add(s);

			app.Call("timerScheduler_Tick", timer, EventArgs.Empty);
			string[] lines = File.ReadAllLines(sLog);
			// Porch, the Lamp action and Yard each fire once, in list order, giving c3, c4 and c5.
			Assert.Equal(3, lines.Length);
			Assert.EndsWith("sendplc c3 on", lines[0]);
			Assert.EndsWith("sendplc c4 on", lines[1]);
			Assert.EndsWith("sendplc c5 on", lines[2]);
			Assert.Contains("Scheduled Event refers to invalid macro : Missing", app.Ui(() => app.Get<TextBox>("txtStatus").Text));
		}
	}

	[Fact]
	public void VariablesSubstituteIntoAnAlertAndTheLaunchedFileGetsThem()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			Directory.CreateDirectory(sTmp);
			string sEnv = Path.Combine(sTmp, "env.txt");
			string sScript = Path.Combine(sTmp, "onalert.sh");
			File.Delete(sEnv);
			// The script writes to a .part file and then renames it, so the file appears only when
			// it is complete and WaitFor never reads half of it.
			File.WriteAllText(sScript, "#!/bin/sh\nenv > " + sEnv + ".part\nmv " + sEnv + ".part " + sEnv + "\n");
			// The script needs the execute bit before it can be launched.
			Process.Start("chmod", "+x " + sScript).WaitForExit();
			X10Dispatch.DispatchSettings s = fMain.Whiteboard._DispatchSettings;
			s.bLaunchFile = true;
			s.bLaunchWithEnviron = true;
			s.strLaunchFileName = sScript;
			X10Dispatch.DispatchTrigger t = new X10Dispatch.DispatchTrigger();
			t.Transport = "recvplc"; t.DeviceCode = "a5"; t.Command = "on"; t.ChimeSound = ""; t.AlertMessage = "Motion in the %Room%";
			s.TriggerList.Add(t);
			// With no arm delay the alert is raised at once instead of being queued.
			app.Ui(() => app.Form.numArmDelay.Value = 0);
			Type(app, "setvariable Room=Kitchen");
			Type(app, "arm");

			// The event arrives as "A5"/"ON" but matches the lower-case trigger, so the comparison
			// ignores case.
			app.Call("X10CommandReceived", "recvplc", "A5", "ON", DateTime.Now);
			Assert.Equal("Motion in the Kitchen", app.Ui(() => app.Get<ListView>("lvAlertsRaised").Items[0].SubItems[2].Text));
			// The substituted alert text is also kept as the variable x10d_AlertMessage.
			Assert.Equal("Motion in the Kitchen", fMain.Whiteboard.Variables["x10d_AlertMessage"]);
			string sVars = Type(app, "showvars");
			Assert.Contains("Room : Kitchen\r\n", sVars);
			Assert.Contains("x10d_AlertSource : X10\r\n", sVars);
			ProgramHarness.WaitFor(() => File.Exists(sEnv), "the launched file");
			string sEnvText = File.ReadAllText(sEnv);
			Assert.Contains("x10d_Alert=Motion in the Kitchen", sEnvText);
			// The device code reaches the launched file's environment in lower case.
			Assert.Contains("x10d_DeviceCode=a5", sEnvText);
		}
	}
}
