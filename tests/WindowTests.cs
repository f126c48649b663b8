/*
 * Tests that drive the main form's window and menu handlers by name through ProgramHarness, then
 * check the visible result: size and visibility per dock mode, saved look at start, tray hiding,
 * backup and restore of settings, opening log files, the full-screen layout and the About box.
 * Folder picking and file opening go through the swappable static callbacks fMain.PickFolder and
 * fMain.Opener. Each test that replaces one keeps the original and puts it back in a finally
 * block, so later tests see the usual behaviour.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using X10Dispatch;
using Xunit;

public class WindowTests
{
	/// <summary>
	/// Calls the named handler with the form as sender and empty event args. It fails with the
	/// handler name if the window ends up hidden, and otherwise returns the window's size.
	/// </summary>
	private static Size SizeAfter(ProgramHarness app, string sHandler)
	{
		app.Call(sHandler, app.Form, EventArgs.Empty);
		Assert.True(app.Ui(() => app.Form.Visible), sHandler);
		return app.Ui(() => app.Form.Size);
	}

	[Fact]
	public void EachDockModeAndTheToggleButtonLeaveTheWindowVisibleWithItsSize()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			// The full and slim sidebars are expected to reach the bottom of the primary screen's
			// working area, so their height is read here rather than fixed.
			int iHeight = app.Ui(() => Screen.PrimaryScreen.WorkingArea.Bottom);
			Assert.Equal(new Size(450, iHeight), SizeAfter(app, "mnuiSidebarFull_Click"));
			Assert.Equal(new Size(200, iHeight), SizeAfter(app, "mnuiSidebarSlim_Click"));
			Assert.Equal(new Size(200, 265), SizeAfter(app, "mnuiSidebarMini_Click"));
			Assert.Equal(new Size(456, 488), SizeAfter(app, "mnuiSidebarNone_Click"));
			// WindowMode 0: the button docks as the full sidebar, then gives the window back.
			Assert.Equal(450, SizeAfter(app, "btnToggleDock_Click").Width);
			// The second press must give back width 456, the size the window had in mode None just
			// before.
			Assert.Equal(456, SizeAfter(app, "btnToggleDock_Click").Width);
		}
	}

	[Fact]
	public void TheSavedWindowModeAndLookAreAppliedAtStart()
	{
		// This harness only writes the settings. The second harness, built with false, must start
		// with them.
		using (ProgramHarness app = new ProgramHarness())
		{
			app.Ui(() =>
			{
				fMain.Whiteboard._DispatchSettings.WindowMode = 3;
				fMain.Whiteboard._DispatchSettings.FormColorARGB = Color.Red.ToArgb();
				fMain.Whiteboard._DispatchSettings.bShowMiniStats = true;
			});
		}
		using (ProgramHarness app = new ProgramHarness(false))
		{
			// Docking follows the start and makes the window anew.
			ProgramHarness.WaitFor(() => app.Form.Width == 200 && app.Form.Visible && app.Form.IsHandleCreated, "the slim sidebar");
			Assert.Equal(FormBorderStyle.None, app.Ui(() => app.Form.FormBorderStyle));
			Assert.Equal(Color.Red.ToArgb(), app.Ui(() => app.Form.BackColor.ToArgb()));
			Assert.True(app.Ui(() => app.Get<Panel>("pnlLiveStats").Visible));
		}
	}

	[Fact]
	public void MinimisingHidesToTheTrayAndTheTrayRestores()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			app.Call("mnuiSystemTray_Click", app.Form, EventArgs.Empty);
			Assert.False(app.Ui(() => app.Form.Visible));
			Assert.True(fMain.Whiteboard.sysTray.ShowInSysTray);
			app.Call("mnuiSystrayRestore_Click", app.Form, EventArgs.Empty);
			Assert.True(app.Ui(() => app.Form.Visible && app.Form.WindowState == FormWindowState.Normal));
		}
	}

	[Fact]
	public void BackupThenRestoreBringsBackTheSettings()
	{
		string sBackup = Path.Combine(Path.GetTempPath(), "x10d-backup-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(sBackup);
		// Kept so the finally block can restore it even if an assertion throws.
		fMain.FolderCallback original = fMain.PickFolder;
		try
		{
			using (ProgramHarness app = new ProgramHarness())
			{
				fMain.PickFolder = s => sBackup;
				fMain.Whiteboard._DispatchSettings.DefaultArmDelay = 45;
				app.Call("mnuiBackupFiles_Click", app.Form, EventArgs.Empty);
				Assert.Contains("<DefaultArmDelay>45<", File.ReadAllText(Path.Combine(sBackup, "DispatchSettings.xml")));
				// Saving 10 over the live file means the restore can only bring back 45 from the
				// backup copy.
				fMain.Whiteboard._DispatchSettings.DefaultArmDelay = 10;
				app.Call("SaveDataFiles");
				app.Call("menuItem23_Click", app.Form, EventArgs.Empty);
				Assert.Equal(45, fMain.Whiteboard._DispatchSettings.DefaultArmDelay);
				Assert.Equal(45m, app.Ui(() => app.Form.numArmDelay.Value));
				// Cancelling the folder choice copies nothing.
				fMain.PickFolder = s => null;
				// This value is never saved, so a cancelled restore must leave 20 in place.
				fMain.Whiteboard._DispatchSettings.DefaultArmDelay = 20;
				app.Call("menuItem23_Click", app.Form, EventArgs.Empty);
				Assert.Equal(20, fMain.Whiteboard._DispatchSettings.DefaultArmDelay);
			}
		}
		finally
		{
			fMain.PickFolder = original;
			Directory.Delete(sBackup, true);
		}
	}

	[Fact]
	public void LogMenusOpenTheirFileAndAFailureIsLogged()
	{
		fMain.OpenCallback original = fMain.Opener;
		// Set by the replacement opener, which records the path it was given and returns null.
		string sOpened = null;
		try
		{
			using (ProgramHarness app = new ProgramHarness())
			{
				fMain.Opener = s => { sOpened = s; return null; };
				app.Call("mnuiViewRemoteLog_Click", app.Form, EventArgs.Empty);
				Assert.Equal(Path.Combine(ProgramHarness.Dir, "logs", "RemoteLog.txt"), sOpened);
				// The handler must leave the log file on disk before it hands the path to the
				// opener.
				Assert.True(File.Exists(sOpened));
				fMain.Opener = s => { throw new InvalidOperationException("no default program"); };
				app.Call("mnuiViewStatusLog_Click", app.Form, EventArgs.Empty);
				// The exception message is expected after the full log path, in the form "cannot
				// open <path> : <message>", in the status text box.
				Assert.Contains("cannot open " + Path.Combine(ProgramHarness.Dir, "logs", "StatusLog.txt") + " : no default program",
					app.Ui(() => app.Get<TextBox>("txtStatus").Text));
			}
		}
		finally
		{
			fMain.Opener = original;
		}
	}

	[Fact]
	public void FullScreenShowsTheImagesAlertsAndToolbarWhereTheSettingsPutThem()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			fMain.Whiteboard._DispatchSettings.bFSToolbar = true;
			fMain.Whiteboard._DispatchSettings.bFSImg2 = false;
			fMain.Whiteboard._DispatchSettings.iFSAlertX = 500;
			fMain.Whiteboard._DispatchSettings.iFSAlertY = 300;
			app.Call("mnuiFullScreen_Click", app.Form, EventArgs.Empty);
			Form fs = app.Ui(() => Application.OpenForms.OfType<fFullScreen>().Single());
			Assert.Equal(app.Ui(() => Screen.PrimaryScreen.Bounds), app.Ui(() => fs.Bounds));
			// Visibility of the full-screen form's six controls, in collection order: only the
			// second is hidden.
			Assert.Equal(new[] { true, false, true, true, true, true }, app.Ui(() => fs.Controls.Cast<Control>().Select(c => c.Visible).ToArray()));
			Assert.Equal(new Point(500, 300), app.Ui(() => fs.Controls.OfType<ListBox>().Single().Location));
			// Closed here so the full-screen form does not outlive the harness.
			app.Ui(() => fs.Close());
		}
	}

	[Fact]
	public void AboutShowsTheBuild()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			app.Call("menuItem6_Click", app.Form, EventArgs.Empty);
			Assert.Contains(fMain.csBuildID, app.Ui(() => Application.OpenForms.OfType<fAbout>().Single().lblBuild.Text));
		}
	}
}
