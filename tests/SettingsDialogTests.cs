/*
 * Drives the settings dialog of the running program through reflection. Open posts the dialog's
 * creation onto the main form's thread and polls until it is among the open forms. C and Click
 * reach the dialog's private controls and event handlers by name. ClickThroughMessageBox posts a
 * click whose handler ends in a modal box, then finds the box, reads its caption and closes it.
 * Each test builds a ProgramHarness, edits the dialog, and checks the live settings, the XML file
 * or a second harness started afterwards. Control access stays inside app.Ui lambdas, and every
 * field and handler name must match a private member exactly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using X10Dispatch;
using X10Dispatch.Classes;
using Xunit;
using DispatchSettings = X10Dispatch.DispatchSettings;
using DispatchTrigger = X10Dispatch.DispatchTrigger;

/// <summary>
/// The settings dialog (Options > Configure Settings): open, Save, Apply, Cancel and its editors.
/// </summary>
public class SettingsDialogTests
{
	/// <summary>
	/// A property rather than a field, so each access reads whatever settings object the whiteboard
	/// holds at that moment, including after a second harness has started.
	/// </summary>
	static DispatchSettings Settings { get { return fMain.Whiteboard._DispatchSettings; } }
	/// <summary>
	/// Designer controls and event handlers are private instance members, so every reflection
	/// lookup here uses these flags; a name that does not match makes GetField or GetMethod return
	/// null, and the call after it then throws.
	/// </summary>
	const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

	/// <summary>
	/// Opens the dialog (by default as a non-modal window) and waits for it; a message box from
	/// its constructor makes this time out rather than hang.
	/// </summary>
	static fSettings Open(ProgramHarness app, Action open = null)
	{
		// BeginInvoke queues the opening on the form's thread and returns at once, so a dialog
		// that is shown modally or blocks while starting does not stall the test thread; by
		// default a new fSettings is shown without an owner.
		app.Form.BeginInvoke(open ?? new Action(() => new fSettings().Show()));
		fSettings f = null;
		// The assignment inside the lambda hands the found form out of the poll; only the first
		// open fSettings is taken, and the description names what was awaited if the wait fails.
		ProgramHarness.WaitFor(() => (f = app.Ui(() => Application.OpenForms.OfType<fSettings>().FirstOrDefault())) != null, "the settings dialog");
		return f;
	}

	/// <summary>
	/// A control of the dialog by name (use on the UI thread).
	/// </summary>
	static T C<T>(fSettings f, string sField)
	{
		// The cast throws InvalidCastException if T is not the field's type, and a misspelt name
		// ends in a NullReferenceException on the missing field.
		return (T)typeof(fSettings).GetField(sField, Private).GetValue(f);
	}

	/// <summary>
	/// Runs the handler on the calling thread with a null sender, as a click would, whether or not
	/// its button is visible or enabled; exceptions from the handler arrive wrapped in
	/// TargetInvocationException, and callers run it inside app.Ui or a posted action.
	/// </summary>
	static void Click(fSettings f, string sHandler)
	{
		typeof(fSettings).GetMethod(sHandler, Private).Invoke(f, new object[] { null, EventArgs.Empty });
	}

	/// <summary>
	/// Clicks a handler that ends in a message box, closes the box and returns its caption.
	/// </summary>
	static string ClickThroughMessageBox(ProgramHarness app, fSettings f, string sHandler)
	{
		// Posted rather than run through app.Ui because the handler's message box blocks until it
		// is closed, and a synchronous call would leave the test waiting on itself.
		app.Form.BeginInvoke(new Action(() => Click(f, sHandler)));
		Form box = null;
		// The box is recognised by the type name of its form and the first match is taken, so only
		// one such box should be open at a time.
		ProgramHarness.WaitFor(() => (box = app.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm"))) != null, "the message box");
		// The caption is read before Close; closing the box lets the posted handler carry on past
		// its message box call.
		return app.Ui(() => { string s = box.Text; box.Close(); return s; });
	}

	static string SettingsFile()
	{
		// Reads the file at the path the program itself writes to, so the tests compare what
		// really reached the disk.
		return File.ReadAllText(X10Dispatch.Whiteboard._DispatchFileLocations.XMLSettingsFile);
	}

	[Fact]
	public void TheDialogOpensOnTheDefaultsAndSavingThemUnchangedKeepsThem()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			// Writes the data files first, so sBefore holds the program's own output for the
			// default settings to compare against.
			app.Call("SaveDataFiles");
			string sBefore = SettingsFile();
			fSettings f = Open(app);
			// The default settings show no web-alert sync choice and the slow speech rate
			// selected.
			Assert.Equal("", app.Ui(() => C<ComboBox>(f, "ddlSyncWebAlerts").Text));
			Assert.True(app.Ui(() => C<RadioButton>(f, "rbSpeechSlow").Checked));
			app.Ui(() => Click(f, "btnSave_Click"));
			Assert.Equal(DialogResult.OK, f.DialogResult);
			Assert.False(app.Ui(() => f.Visible));
			// The web colours come back as ColorTranslator writes them (upper case hex, or a name).
			Assert.Equal(sBefore.ToLower(), SettingsFile().ToLower().Replace(">white<", ">#ffffff<"));
		}
	}

	[Fact]
	public void SaveKeepsAChangedValueOfEachKindAndTheMainWindowAppliesIt()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			// Opened through the main window's menu handler rather than a bare Show, so the main
			// window's own code around the dialog runs as well.
			fSettings f = Open(app, () => app.Call("mnuiConfigureSettings_Click", null, EventArgs.Empty));
			app.Ui(() =>
			{
				C<CheckBox>(f, "chk_TwitterEnable").Checked = true;
				C<CheckBox>(f, "chk_TwitterIdlePost").Checked = true;
				C<NumericUpDown>(f, "num_TwitterKeepAliveMins").Value = 15;
				C<TextBox>(f, "txtTwitterPingText").Text = "Still here";
				// The colour is kept as the text box's BackColor; the components 0x12, 0x34 and
				// 0x56 are saved as the web string #123456.
				C<TextBox>(f, "txtWebServerTextColor").BackColor = System.Drawing.Color.FromArgb(0x12, 0x34, 0x56);
				// rbSpeechStoned is saved as a speech rate of -4 and rbSlimSide as window mode 3,
				// as read back below.
				C<RadioButton>(f, "rbSpeechStoned").Checked = true;
				C<RadioButton>(f, "rbSlimSide").Checked = true;
				// The number is taken from the combo text: "20 Minutes After" is saved as 20.
				C<ComboBox>(f, "ddlSyncWebAlerts").Text = "20 Minutes After";
				// Uses the real button rather than the handler, so the dialog ends the way a
				// user's click ends it.
				C<Button>(f, "btnSave").PerformClick();
			});
			// The main window applies them once the dialog's loop has ended.
			ProgramHarness.WaitFor(() => app.Ui(() => app.Get<Timer>("timerTwitterKeepAlive").Enabled), "the main window to apply the settings");
			// The keep-alive minutes become milliseconds: 15 × 60000 = 900000.
			Assert.Equal(15 * 60000, app.Ui(() => app.Get<Timer>("timerTwitterKeepAlive").Interval));
			// A new object loaded from disk shows the values reached the file, not only the shared
			// settings instance.
			DispatchSettings saved = new DispatchSettings();
			saved.LoadSettings();
			Assert.True(saved.TwitterPingEnabled);
			Assert.Equal("Still here", saved.TwitterPingMessage);
			Assert.Equal("#123456", saved.WebTextHTMLColor);
			Assert.Equal(-4, saved.TTSVoiceRate);
			Assert.Equal(3, saved.WindowMode);
			Assert.Equal(20, saved.iSyncWebAlertsMinutes);
		}
	}

	[Fact]
	public void ATriggerAddedInTheEditorIsSavedAndMatchesAnEventAfterARestart()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			fSettings f = Open(app);
			app.Ui(() =>
			{
				// New Trigger puts the editor into add mode, which makes btnAddTrigger visible.
				Click(f, "btnNewTrigger_Click");
				Assert.True(C<Button>(f, "btnAddTrigger").Visible);
				// Entered in lower case while the event later arrives as B7 and On, so the match
				// this test waits for has to ignore case.
				C<ComboBox>(f, "ddl_x10Transport").Text = "recvplc";
				C<TextBox>(f, "txt_x10DeviceCode").Text = "b7";
				C<ComboBox>(f, "ddl_x10Command").Text = "on";
				C<TextBox>(f, "txt_x10AlertMessage").Text = "Garage";
				Click(f, "btnAddTrigger_Click");
				Click(f, "btnSave_Click");
			});
		}
		// A second program run must see what the first one saved; everything checked here comes
		// from the settings this run loaded.
		using (ProgramHarness app = new ProgramHarness(false))
		{
			Assert.Equal("Garage", Settings.TriggerList[0].AlertMessage);
			// Feeds an event in as the receiving object hands it over; the count of triggers heard
			// is polled, as its handling need not finish within the call.
			app.Ui(() => fMain.Whiteboard.ActiveHomeObj.Receive("recvplc", "B7", "On"));
			ProgramHarness.WaitFor(() => fMain.Whiteboard._DispatchStatistics.TotalTriggersHeard == 1, "the trigger to match");
		}
	}

	[Fact]
	public void AWebAlertAScheduleAndAMacroWithTwoActionsAddedAreSavedAndShownAgain()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			fSettings f = Open(app);
			app.Ui(() =>
			{
				Click(f, "btnNewCustomAlert_Click");
				C<TextBox>(f, "txtCustomAlertDescription").Text = "Storm";
				C<TextBox>(f, "txtCustomAlertURL").Text = "http://127.0.0.1:1/storm";
				C<TextBox>(f, "txtCustomAlertSearchText").Text = "WARNING";
				Click(f, "btnAddCustomAlert_Click");

				C<TabControl>(f, "tabControl1").SelectedTab = C<TabPage>(f, "tabPage13");
				C<TextBox>(f, "txtMacroName").Text = "Leave";
				Click(f, "btnMacroAdd_Click");
				ListView lv = C<ListView>(f, "lvMacroActions");
				// Items 0 and 2 of the action list are each selected, picked and added in turn,
				// and they come back as an Arm and then a Delay action.
				foreach (int i in new int[] { 0, 2 })
				{
					lv.Items[i].Selected = true;
					Click(f, "lvMacroActions_Click");
					Click(f, "btnMacroAddAction_Click");
				}

				C<TextBox>(f, "txtScheduledEventDescription").Text = "Evening";
				C<ComboBox>(f, "ddlScheduledMacro").Text = "Leave";
				// 19:00 today; the expected schedule text is built from the same value with
				// ToShortTimeString, so it follows the current culture's time format.
				C<DateTimePicker>(f, "dtpScheduledTime").Value = DateTime.Today.AddHours(19);
				C<RadioButton>(f, "rbScheduleWeekdays").Checked = true;
				Click(f, "btnScheduleAdd_Click");
				Click(f, "btnSave_Click");
			});
		}
		using (ProgramHarness app = new ProgramHarness(false))
		{
			Assert.Equal("WARNING", Settings.WebAlerts[0].sSearchText);
			Schedule s = fMain.Whiteboard._Schedules[0];
			// The text is the description, the short time and the day set, for example "Evening :
			// 7:00 PM (Weekdays)" in a US culture.
			Assert.Equal("Evening : " + DateTime.Today.AddHours(19).ToShortTimeString() + " (Weekdays)", s.ToString());
			Assert.Equal("Leave", s.ScheduledMacro);
			DispatchMacro m = fMain.Whiteboard._DispatchMacros.Find("Leave");
			Assert.IsType<ArmAction>(m.MacroItem[0]);
			Assert.IsType<DelayAction>(m.MacroItem[1]);

			// A macro with a Reset WebAlerts action loads into the tree too.
			m.MacroItem.Add(new ResetWebalertsAction());
			fSettings f = Open(app);
			// Leave is the second child of the first root node, so another entry sits before it.
			TreeNode tn = app.Ui(() => C<TreeView>(f, "tvMacroCollection").Nodes[0].Nodes[1]);
			Assert.Equal("Leave", tn.Text);
			Assert.Equal(new string[] { "Arm", "Delay", "Reset WebAlerts" }, app.Ui(() => tn.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
			Assert.Equal("Storm", app.Ui(() => C<ListView>(f, "lvCustomAlerts").Items[0].Text));
			app.Ui(() => f.Close());
		}
	}

	[Fact]
	public void DeletingTheLastScheduleOrExternalApplicationLeavesTheOthers()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			fSettings f = Open(app);
			app.Ui(() =>
			{
				// Each name is used for a schedule and for an application, so both lists end up
				// with three entries in the same order.
				foreach (string s in new string[] { "Morning", "Noon", "Evening" })
				{
					C<TextBox>(f, "txtScheduledEventDescription").Text = s;
					Click(f, "btnScheduleAdd_Click");
					C<TextBox>(f, "txtEAWindowTitle").Text = s;
					Click(f, "btnEAAddApp_Click");
				}
				foreach (string[] sNames in new string[][] { new string[] { "lstScheduledEvents", "btnScheduleDelete_Click" }, new string[] { "lstExtApplications", "btnEADeleteApp_Click" } })
				{
					ListBox lst = C<ListBox>(f, sNames[0]);
					// Deleting the last entry (index 2) must move the selection to the new last
					// entry, index 1, and not leave it past the end.
					lst.SelectedIndex = 2;
					Click(f, sNames[1]);
					Assert.Equal(1, lst.SelectedIndex);
				}
				// The dialog edits the whiteboard collections directly, so they are checked
				// without saving.
				Assert.Equal(new string[] { "Morning", "Noon" }, fMain.Whiteboard._Schedules.Cast<Schedule>().Select(s => s.EventDescription).ToArray());
				Assert.Equal(new string[] { "Morning", "Noon" }, fMain.Whiteboard._ExtAppCollection.Cast<ExtApplication>().Select(a => a.AppName).ToArray());
				f.Close();
			});
		}
	}

	[Fact]
	public void AFeatureIsAddedToTheSelectedApplicationAndNeedsANumericCommandId()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			fSettings f = Open(app);
			ExtApplication ea = app.Ui(() =>
			{
				C<TextBox>(f, "txtEAFeatureName").Text = "Play";
				// The command ID has to parse as a number: 32808 is kept as an integer, while
				// "next" is refused.
				C<TextBox>(f, "txtEAFeatureCommandID").Text = "32808";
				// no application is selected yet: nothing is added
				Click(f, "btnEAAddFeature_Click");
				C<TextBox>(f, "txtEAWindowTitle").Text = "Player";
				Click(f, "btnEAAddApp_Click");
				C<ListBox>(f, "lstExtApplications").SelectedIndex = 0;
				C<TextBox>(f, "txtEAFeatureName").Text = "Play";
				C<TextBox>(f, "txtEAFeatureCommandID").Text = "32808";
				Click(f, "btnEAAddFeature_Click");
				C<TextBox>(f, "txtEAFeatureName").Text = "Next";
				C<TextBox>(f, "txtEAFeatureCommandID").Text = "next";
				// The selected application object is returned to the test thread so its feature
				// list can be checked after the message boxes.
				return (ExtApplication)C<ListBox>(f, "lstExtApplications").SelectedItem;
			});
			Assert.Equal("Missing Required Information", ClickThroughMessageBox(app, f, "btnEAAddFeature_Click"));
			app.Ui(() =>
			{
				// Update works on the selected feature; with a non-numeric ID it is refused and
				// Play keeps its name and ID.
				C<ListBox>(f, "lstExtAppFeatures").SelectedIndex = 0;
				C<TextBox>(f, "txtEAFeatureName").Text = "Pause";
				C<TextBox>(f, "txtEAFeatureCommandID").Text = "pause";
			});
			Assert.Equal("Missing Required Information", ClickThroughMessageBox(app, f, "btnEAUpdateFeature_Click"));
			// Exactly one feature: the click before any application was selected added nothing,
			// and the two refused clicks neither added nor changed one.
			AppFeature af = (AppFeature)Assert.Single(ea.AppFeatures);
			Assert.Equal("Play", af.FeatureName);
			Assert.Equal(32808, af.CommandID);
			app.Ui(() => f.Close());
		}
	}

	[Fact]
	public void TheSensorAssociationDialogsSaveTheAddressKeptOrChosen()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			// The four association dialogs share field and handler names, so one loop drives each
			// of them through reflection.
			foreach (Type t in new Type[] { typeof(MotionLMSensorAlert), typeof(MotionRMWindowSensorAlert), typeof(MotionUIWindowSensorAlert), typeof(MotionUIWindowConfig) })
			{
				app.Ui(() =>
				{
					// The dialogs start from the trigger being configured on the whiteboard, whose
					// file name BB.5 is the address they are given.
					X10Dispatch.Whiteboard._DispatchTriggerBeingConfigured.Name = "Porch";
					X10Dispatch.Whiteboard._DispatchTriggerBeingConfigured.Filename = "BB.5";
					using (Form dlg = (Form)Activator.CreateInstance(t))
					{
						t.GetMethod("InitializeAssociation").Invoke(dlg, null);
						// Saved with no change, the address the trigger already had becomes the
						// selected address.
						t.GetMethod("btnSave_Click", Private).Invoke(dlg, new object[] { null, EventArgs.Empty });
						Assert.Equal("BB.5", X10Dispatch.Whiteboard._DispatchUserConfig.SelectedAddress);
						((RadioButton)t.GetField("rdNewAddress", Private).GetValue(dlg)).Checked = true;
						((ComboBox)t.GetField("cbHousecodes", Private).GetValue(dlg)).SelectedIndex = 2;
						// With a new address chosen and index 2 of the house code list picked,
						// saving replaces the letter before the dot: BB.5 becomes CB.5.
						t.GetMethod("btnSave_Click", Private).Invoke(dlg, new object[] { null, EventArgs.Empty });
						Assert.Equal("CB.5", X10Dispatch.Whiteboard._DispatchUserConfig.SelectedAddress);
					}
				});
			}
		}
	}

	[Fact]
	public void CancelLeavesTheSavedSettingsAsTheyWere()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			// This trigger exists only in memory before the dialog opens, and after Revert it must
			// be back in its pre-edit form.
			Settings.TriggerList.Add(new DispatchTrigger("recvplc", "a1", "on", "", false, false, "Front door", "", 0, false, "", "", 0, "", ""));
			fSettings f = Open(app);
			app.Ui(() =>
			{
				C<CheckBox>(f, "chk_TwitterEnable").Checked = true;
				C<ListView>(f, "lvTriggers").Items[0].Selected = true;
				Click(f, "btnEditTrigger_Click");
				C<TextBox>(f, "txt_x10AlertMessage").Text = "Back door";
				Click(f, "btnUpdateTrigger_Click");
				C<TextBox>(f, "txtScheduledEventDescription").Text = "Morning";
				Click(f, "btnScheduleAdd_Click");
				C<TextBox>(f, "txtEAWindowTitle").Text = "Player";
				Click(f, "btnEAAddApp_Click");
				// The update has already changed the trigger object held in the list item's Tag,
				// so Revert has to undo more than the dialog's own fields.
				Assert.Equal("Back door", ((DispatchTrigger)C<ListView>(f, "lvTriggers").Items[0].Tag).AlertMessage);
				Click(f, "btnRevertToSaved_Click");
			});
			Assert.False(Settings.TwitterEnabled);
			Assert.Equal("Front door", Settings.TriggerList[0].AlertMessage);
			Assert.Equal(0, fMain.Whiteboard._Schedules.Count);
			Assert.Equal(0, fMain.Whiteboard._ExtAppCollection.Count);
		}
	}

	[Fact]
	public void TheTestEmailGoesToTheServerOnTheFormNotTheSavedOne()
	{
		using (MailTests.SmtpServer smtp = new MailTests.SmtpServer())
		using (ProgramHarness app = new ProgramHarness())
		{
			fSettings f = Open(app);
			app.Ui(() =>
			{
				// The server, port and addresses are typed into the dialog but never saved, and
				// the test mail must still use them.
				C<TextBox>(f, "txtSMTPserver").Text = "127.0.0.1";
				C<NumericUpDown>(f, "numSMTPPort").Value = smtp.Port;
				C<TextBox>(f, "txtEmail_DestEmail").Text = "owner@localhost";
				C<TextBox>(f, "txtEmail_ReturnAddr").Text = "x10d@localhost";
				C<TextBox>(f, "txtEmail_AlertSubject").Text = "Settings check";
			});
			Assert.Equal("Test Email Sent", ClickThroughMessageBox(app, f, "btnTestEmail_Click"));
			// The local SMTP server's text is polled until the marker that ends a message appears.
			ProgramHarness.WaitFor(() => smtp.Text.Contains("END MESSAGE"), "the test e-mail");
			Assert.Contains("Subject: Settings check", smtp.Text);
			Assert.Contains("To: owner@localhost", smtp.Text);
			// The saved server is still the default, so the form's values were used only for the
			// test mail.
			Assert.Equal("smtp.myisp.com", Settings.SMTPserver);
			app.Ui(() => f.Close());
		}
	}
}
