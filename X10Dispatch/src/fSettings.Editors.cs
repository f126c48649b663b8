/*
 * Holds the settings dialog's editing logic. The controls show DispatchSettings values, and
 * StoreSettings copies them all back into fMain.Whiteboard._DispatchSettings. It then rebuilds the
 * triggers, web alerts and macros from the rows and nodes that carry them in their Tag, and saves
 * everything through the main form. Triggers and web alerts are edited in fields and turned into
 * new objects that replace a row; lviEditedTrigger ties the trigger editor's Update to its row.
 * Schedules are edited straight in the running collection, so closing without Save reads the saved
 * schedules and external applications back. Save stores and closes with OK, Apply stores and
 * applies at once, and the rest test commands, mail, tweets and sounds, pick files and colors, or
 * show help tips.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	public partial class fSettings : System.Windows.Forms.Form
	{
		// The older settings window's controls, which its handlers in fSettings.cs use: no designer
		// creates them and none of those handlers is wired.
		private NumericUpDown numToF_0, numToF_1, numToF_2, numToF_3, numToF_4, numToF_5, numToF_6, numToF_7, numToF_8, numToF_9, numToF_star, numToF_pound;
		private NumericUpDown numEmailPort, numMailCheckInterval, mtRestartIfAborted, mtEmailIdleTimeMM, mtEmailIdleTimeHH;
		private NumericUpDown rdHoursTime, rdMinutesTime, rdDaysTime, rdMinTYPHoursTime, rdMinTYPMinutesTime, rdMinTYPDaysTime;
		private DateTimePicker timeFirstActionTime;
		private TextBox tbEmailAddress, tbEmailUsername, tbEmailPassword, txtX10ComPort, txtCMData, txtCMState;
		private RadioButton rdShowClock, rdMouseClick, rdDoubleClick, rdShowConfigWindow;
		private CheckBox chkMonitorEmail, cbEmailCheckIfIdle;
		private Label lblToF;
		private application_host.GUI.GUI_Panel tblIdlingEmail;
		private application_host.GUI.GUI_UserSettings project = new application_host.GUI.GUI_UserSettings();

		/// <summary>
		/// One older trigger as a line of the generated start-up script, e.g. "SET MOTION 1 2".
		/// </summary>
		private string TriggersToString(TriggerSufficient t)
		{
			// The name is upper-cased and its spaces become underscores, so it stays one word of
			// the line. E.g. Name "Motion Sensor" with Values {1, 2} gives "SET MOTION_SENSOR 1 2"
			// and a line break; with no values the line is just SET and the name.
			string sLine = "SET " + t.Name.ToUpper().Replace(" ", "_");
			foreach (int iValue in t.Values)
			{
				sLine += " " + iValue.ToString();
			}
			return sLine + Environment.NewLine;
		}

		/// <summary>
		/// The trigger row being edited (Edit, then Update), and whether Save puts the fullscreen
		/// layout back to its defaults.
		/// </summary>
		private ListViewItem lviEditedTrigger;
		private bool bResetFullscreen = false;

		/// <summary>
		/// Fills the sound drop-downs with the wav files of the chimes folder beside the program,
		/// where HandleSound finds a bare file name. The saved name stays in each box.
		/// </summary>
		private void PopulateChimeLists()
		{
			string sDir = Path.Combine(Util.GetProgramLocation(), "chimes");
			// A missing chimes folder gives an empty array, so each box then offers only the blank
			// entry.
			string[] sFiles = Directory.Exists(sDir) ? Directory.GetFiles(sDir, "*.wav") : new string[0];
			// Array.Sort orders the full paths; they all share one folder, so this is the order of
			// the file names.
			Array.Sort(sFiles);
			foreach (ComboBox cb in new ComboBox[] { ddl_x10Chime, ddlStartupSound, ddlDelayedAlertWarningWav, ddlAlertDispatchedWav, ddlCustomAlertWav })
			{
				// Clearing the items could lose what the box shows, so its text is kept and put
				// back. A saved name whose file is gone still shows and is stored unchanged by
				// StoreSettings.
				string sText = cb.Text;
				cb.Items.Clear();
				// The blank first entry lets the user pick no sound at all.
				cb.Items.Add("");
				foreach (string sFile in sFiles)
					cb.Items.Add(Path.GetFileName(sFile));
				cb.Text = sText;
			}
		}

		/// <summary>
		/// The trigger editor's application list, from the App Control tab's applications; run
		/// again when the editor opens, so applications added there can be picked.
		/// </summary>
		private void PopulateChimeAppLists()
		{
			PopulateExtAppsLists();
			ddl_x10AppFeatures.Items.Clear();
		}

		/// <summary>
		/// Fills the console skin drop-down with the images of the skins folder beside the program.
		/// </summary>
		private void PopulateSkinLists()
		{
			// Kept and put back for the same reason as in PopulateChimeLists: the saved skin stays
			// shown after the items are rebuilt.
			string sText = ddlConsoleSkin.Text;
			string sDir = Path.Combine(Util.GetProgramLocation(), "skins");
			ddlConsoleSkin.Items.Clear();
			ddlConsoleSkin.Items.Add("");
			// Files are listed in the order Directory.GetFiles returns them, unsorted. The
			// extension is lowered before the test, so a file named "Photo.PNG" is listed too.
			if (Directory.Exists(sDir))
				foreach (string sFile in Directory.GetFiles(sDir))
					if (Array.IndexOf(new string[] { ".bmp", ".gif", ".jpg", ".jpeg", ".png" }, Path.GetExtension(sFile).ToLower()) >= 0)
						ddlConsoleSkin.Items.Add(Path.GetFileName(sFile));
			ddlConsoleSkin.Text = sText;
		}

		/// <summary>
		/// Shows how often image 1 refreshes, in seconds: numImageRefreshRate times
		/// numImage1Interval. E.g. 5 and 30 give 150, which is 2 minutes and 30 seconds, shown as
		/// "2m 30s". Decimal.ToInt16 throws if either box holds a value outside the Int16 range.
		/// </summary>
		private void RecalcImage1RefreshRate()
		{
			// The same calculation as for images 2 to 4, using the image 1 interval.
			int iTime = Decimal.ToInt16(numImageRefreshRate.Value) * Decimal.ToInt16(numImage1Interval.Value);
			// Only a total over 60 is split, so exactly 60 shows as "60s", while 61 shows as "1m
			// 1s" and 120 as "2m 0s".
			if (iTime > 60)
			{
				int minutes = (iTime / 60);
				iTime = iTime - (minutes * 60);
				lblImage1Rate.Text = minutes.ToString() + "m " + iTime.ToString() + "s";
			}
			else
				lblImage1Rate.Text = iTime.ToString() + "s";
		}

		#region "Save, Apply, Cancel"

		/// <summary>
		/// Writes every control back into the running settings (the constructor's inverse),
		/// rebuilds the triggers, web alerts and macros from their lists, and saves them all with
		/// the schedules and external applications.
		/// </summary>
		private void StoreSettings()
		{
			// A number typed into a box that still holds the edit counts too.
			ValidateChildren();
			// Every value below goes into the settings object the program runs with; SaveDataFiles
			// at the end writes them out.
			X10Dispatch.DispatchSettings ds = fMain.Whiteboard._DispatchSettings;
			ds.TwitterEnabled = chk_TwitterEnable.Checked;
			ds.TwitterAccessToken = txtTwitterAccessToken.Text;
			ds.TwitterAccessTokenSecret = txtTwitterAccessTokenSecret.Text;
			ds.TwitterConsumerKey = txtTwitterConsumerKey.Text;
			ds.TwitterConsumerKeySecret = txtTwitterConsumerKeySecret.Text;
			ds.TwitterPingEnabled = chk_TwitterIdlePost.Checked;
			// The (int) casts of a decimal Value drop any fraction.
			ds.TwitterPingIntervalMins = (int)num_TwitterKeepAliveMins.Value;
			ds.TwitterPingMessage = txtTwitterPingText.Text;
			ds.TwitterLimitEnabled = chkTwitterLimitTweets.Checked;
			ds.TwitterLimitCount = (int)num_TwitterLimitCount.Value;
			ds.bUseFriendlyX10Names = chkX10FriendlyNames.Checked;
			ds.bUseOnlyFriendlyNames = chkX10FriendlyNamesOnly.Checked;
			ds.bMonitorPower = chk_MonitorPower.Checked;
			ds.bLaunchOnPowerFailure = chkPowerFailureLaunch.Checked;
			ds.bLaunchOnPowerRestore = chkPowerReturnLaunch.Checked;
			ds.LaunchCommandOnPowerFail = txtPowerFailureLaunch.Text;
			ds.LaunchCommandOnPowerRestore = txtPowerReturnLaunch.Text;
			ds.bPowerSendOnlyOffOn = chkPowerSkipBattLevelMsgs.Checked;
			ds.bPowerSendEmail = chkPowerEmailOffOn.Checked;
			// The drop-down's entries in order: blank (no sync, -1), then minutes 0, 15, 20, 30, 45.
			ds.iSyncWebAlertsMinutes = new int[] { -1, 0, 15, 20, 30, 45 }[Math.Max(ddlSyncWebAlerts.Items.IndexOf(ddlSyncWebAlerts.Text), 0)];

			ds.bSendEmailAlerts = chkEmail_Enable.Checked;
			ds.EmailDestinationAddress = txtEmail_DestEmail.Text;
			ds.PicturephoneAddress = txtEmail_PicturephoneAddress.Text;
			ds.EmailReturnAddress = txtEmail_ReturnAddr.Text;
			ds.EmailSubjectHeader = txtEmail_AlertSubject.Text;
			ds.SMTPserver = txtSMTPserver.Text;
			ds.EmailRequiresAuth = chkSMTPAuthorize.Checked;
			ds.EmailAuthUsername = txtAuthUsername.Text;
			ds.EmailAuthPassword = txtAuthPassword.Text;
			ds.bEmailMonitorPop = chkEmailMonitorPop.Checked;
			ds.EmailPopAddress = txtEmailPopAddress.Text;
			ds.EmailPopUsername = txtEmailPopUsername.Text;
			ds.EmailPopPassword = txtEmailPopPassword.Text;
			ds.bEmailSSL = chkSMTPSSL.Checked;
			ds.iEmailPort = (int)numSMTPPort.Value;
			ds.bEmailSpamPrevent = chkEmailSpamPrevent.Checked;
			ds.iEmailLimit = (int)numSpamLimit.Value;
			ds.bEmailLimitIsPerTrigger = chkSpamLimitIsPerTrigger.Checked;

			ds.bLaunchFile = chkLaunchFile.Checked;
			ds.strLaunchFileName = txtLaunchFile.Text;
			ds.bLaunchWithEnviron = chkLaunchWithEnviron.Checked;
			ds.sStartupSound = ddlStartupSound.Text;
			ds.iWebAlertIntervalMinutes = (int)numWebAlertInterval.Value;
			ds.sDelayedAlertWarningWav = ddlDelayedAlertWarningWav.Text;
			ds.sAlertDispatchedWav = ddlAlertDispatchedWav.Text;
			ds.bArmAutomatically = chkArmAutomatically.Checked;
			ds.bEnableBalloonTips = chkBalloonTips.Checked;
			// ToArgb packs the color's alpha, red, green and blue into one int. The color lives
			// only as txtFormColor's BackColor, which the picker and reset buttons set.
			ds.FormColorARGB = txtFormColor.BackColor.ToArgb();
			ds.sSkinImage = ddlConsoleSkin.Text;
			ds.bTransparentLEDpanel = chkTransparentLEDs.Checked;
			ds.bStartupFullscreen = chkFullscreen.Checked;
			// The first checked button wins, in this order; with none of the four checked the mode
			// is 0.
			ds.WindowMode = rbMinimized.Checked ? 1 : rbFullSide.Checked ? 2 : rbSlimSide.Checked ? 3 : rbCompactSide.Checked ? 4 : 0;
			ds.DefaultArmDelay = (int)numArmDelay.Value;

			ds.bRunWebServer = chkRunWebServer.Checked;
			ds.iWebServerPort = (int)numWebPort.Value;
			// Web colors are kept as the BackColor of their sample boxes and saved in HTML form.
			// ColorTranslator.ToHtml gives the name for a named color, such as White, and
			// "#RRGGBB" for any other.
			ds.WebBackgroundHTMLColor = ColorTranslator.ToHtml(txtWebServerBackgroundColor.BackColor);
			ds.WebControlPadHTMLColor = ColorTranslator.ToHtml(txtWebServerControlPadColor.BackColor);
			ds.WebTextHTMLColor = ColorTranslator.ToHtml(txtWebServerTextColor.BackColor);
			ds.WebLinkColor = ColorTranslator.ToHtml(txtWebServerHyperlinkColor.BackColor);
			ds.WebLinkHoverColor = ColorTranslator.ToHtml(txtWebServerHyperlinkHoverColor.BackColor);
			ds.sWebWelcomeMessage = txtWebWelcomeMessage.Text;
			ds.sWebCustomFooter = txtWebServerCustomFooter.Text;
			ds.bServeCustomWeb = chkCustomWeb.Checked;
			ds.bWebHideLogo = chkWebHideLogo.Checked;
			ds.bWebPasswordProtect = chkPasswordProtectWebsite.Checked;
			ds.bWebMacroProtect = chkPasswordProtectMacros.Checked;
			ds.sWebPassword = txtWebsitePassword.Text;
			ds.bWebMacroEnable = chkWebMacroEnable.Checked;
			ds.sMacroPassword = txtMacroPassword.Text;
			ds.bWebUnsecuredLocal = chkWebUnsecuredLocal.Checked;
			ds.sUnsecuredLocalPrefix = txtWebUnsecuredAddrPrefix.Text;
			ds.bWebCompactControlPad = chkWebCompactControlPad.Checked;
			ds.bWebDisableControlPad = chkWebDisableControlPad.Checked;
			ds.iWebSessionTimout = (int)numWebSessionTimeout.Value;

			ds.bEliminateRedundantEvents = chkEliminateRedundantEvents.Checked;
			ds.bPreventSoundSpam = chkSoundSpamPrevent.Checked;
			ds.SoundSpamDelay = (int)numSoundSpamDelay.Value;
			ds.bPreventSameSoundOnly = chkSoundSpamSameOnly.Checked;
			ds.bSoundPreventTimespan = chkSoundPreventTimespan.Checked;
			ds.tSoundPreventBefore = dtSoundPreventBefore.Value;
			ds.tSoundPreventAfter = dtSoundPreventAfter.Value;
			ds.bLoggingStatus = chkLoggingStatus.Checked;
			ds.bLoggingNotes = chkLoggingNotes.Checked;
			ds.bLoggingAlerts = chkLoggingAlerts.Checked;
			ds.bLoggingRemote = chkLoggingRemote.Checked;
			ds.bTTSAnnounceWebRequests = chkTTSAnnounceWebRequests.Checked;

			ds.bEnableImagePanel = chkEnableImagePanel.Checked;
			ds.bLogImageRefresh = chkLogImageRefresh.Checked;
			ds.Image1URL = txtImage1URL.Text;
			ds.Image2URL = txtImage2URL.Text;
			ds.Image3URL = txtImage3URL.Text;
			ds.Image4URL = txtImage4URL.Text;
			ds.bEnable4ImageMode = chkEnable4ImageMode.Checked;
			ds.bCacheImages = chkImageCache.Checked;
			ds.bTimestampLocalImages = chkTimestampLocalImages.Checked;
			ds.bTimestampWebImages = chkTimestampWebImages.Checked;
			ds.iTrigPicEmailDelay = (int)numPicEmailDelay.Value;
			ds.ImageHistoryCount = (int)numImageHistoryCount.Value;
			ds.ImageRefreshRate = (int)numImageRefreshRate.Value;
			ds.bImage1Autostill = chkImage1Autostill.Checked;
			ds.bImage2Autostill = chkImage2Autostill.Checked;
			ds.bImage3Autostill = chkImage3Autostill.Checked;
			ds.bImage4Autostill = chkImage4Autostill.Checked;
			ds.sAHPAutostillBasedir = txtAutostill_BaseDir.Text;
			ds.bImage1ASAP = chkASAP1.Checked;
			ds.bImage2ASAP = chkASAP2.Checked;
			ds.bImage3ASAP = chkASAP3.Checked;
			ds.bImage4ASAP = chkASAP4.Checked;
			ds.bImgHistory1 = chkImgHistory1.Checked;
			ds.bImgHistory2 = chkImgHistory2.Checked;
			ds.bImgHistory3 = chkImgHistory3.Checked;
			ds.bImgHistory4 = chkImgHistory4.Checked;
			ds.iImage1RefreshInterval = (int)numImage1Interval.Value;
			ds.iImage2RefreshInterval = (int)numImage2Interval.Value;
			ds.iImage3RefreshInterval = (int)numImage3Interval.Value;
			ds.iImage4RefreshInterval = (int)numImage4Interval.Value;
			ds.iImageViewerRefreshRate = (int)numImageViewerRefresh.Value;
			ds.bImageViewerStayOnTop = chkImageViewerSOT.Checked;
			ds.bImageViewerZoom2x = chkImageViewerZoom.Checked;

			ds.sExternalNotes = txtExternalNote.Text;
			ds.bExternalNoteIsCSV = chkNotesFileIsCSV.Checked;
			ds.bExternalNoteReverse = chkNotesFileReverse.Checked;
			ds.bConnectToEventServer = chkConnectToEventServer.Checked;
			ds.strX10EventServerIP = txtX10dServer.Text;
			ds.iX10EventServerPort = (int)numX10dPort.Value;
			ds.bEventServerReconnect = chkEventServerReconnect.Checked;
			ds.iEventServerReconnectMins = (int)numEventServerReconnectMins.Value;
			ds.bFloodProtect = chkFloodProtectEnable.Checked;
			ds.iFloodCount = (int)numFloodProtectCount.Value;
			ds.iFloodSecs = (int)numFloodProtectSecs.Value;
			ds.sFloodAlertMacroName = ddlFloodProtectMacro.Text;
			ds.bHttpVariableAccess = chkHttpVariableAccess.Checked;

			ds.bTTSEnable = chkTTSEnable.Checked;
			ds.bTTSAnnounceWeatherAlerts = chkTTSAnnounceWeatherAlerts.Checked;
			ds.bTTSAnnounceWebalerts = chkTTSAnnounceWebAlerts.Checked;
			// A rate that no button stands for, or no voice chosen, keeps the saved value.
			ds.TTSVoiceRate = rbSpeechNormal.Checked ? 0 : rbSpeechSlow.Checked ? -2 : rbSpeechStoned.Checked ? -4 : ds.TTSVoiceRate;
			if (ddlTTSVoices.SelectedIndex >= 0)
				ds.iTTSVoice = ddlTTSVoices.SelectedIndex;
			ds.bShowMiniStats = chkLiveMiniStats.Checked;
			ds.bRedock = chkRedock.Checked;
			// The link's Tag is "A" while the form is in beginner mode (the link then offers
			// Advanced), so BeginnerMode is true exactly then.
			ds.BeginnerMode = (string)lnkBeginnerAdvanced.Tag == "A";
			// The defaults come from a freshly built DispatchSettings: every public field whose
			// name starts with bFS or iFS takes the value the new object holds. Properties and
			// fields with other names are not touched. The flag is cleared, so a later Apply or
			// Save keeps a layout set after this one.
			if (bResetFullscreen)
			{
				X10Dispatch.DispatchSettings dsDefaults = new X10Dispatch.DispatchSettings();
				foreach (FieldInfo fi in typeof(X10Dispatch.DispatchSettings).GetFields())
					if (fi.Name.StartsWith("bFS") || fi.Name.StartsWith("iFS"))
						fi.SetValue(ds, fi.GetValue(dsDefaults));
				bResetFullscreen = false;
			}

			// The lists are rebuilt from each row's Tag, so the saved order is the order shown,
			// including any column sort, and a removed row's trigger is dropped.
			ds.TriggerList = new DispatchTriggers();
			foreach (ListViewItem item in lvTriggers.Items)
				ds.TriggerList.Add((DispatchTrigger)item.Tag);
			ds.WebAlerts = new WebAlertCollection();
			foreach (ListViewItem item in lvCustomAlerts.Items)
				ds.WebAlerts.Add((WebAlert)item.Tag);
			// Each node under the root is a macro (Standalone Actions first) and its children's
			// Tags are its actions.
			DispatchMacroCollection macros = new DispatchMacroCollection();
			foreach (TreeNode tnMacro in tvMacroCollection.Nodes[0].Nodes)
			{
				DispatchMacroItem dmi = new DispatchMacroItem();
				// A macro's actions keep the order of its child nodes, and its name is its node's
				// text.
				foreach (TreeNode tnAction in tnMacro.Nodes)
					dmi.Add((DispatchAction)tnAction.Tag);
				macros.Add(new DispatchMacro(tnMacro.Text, dmi));
			}
			// The macros are assigned before SaveDataFiles so the file gets the new ones. The
			// schedules and external applications were already changed in place by their editors.
			fMain.Whiteboard._DispatchMacros = macros;
			fMain.Whiteboard.fMainInstance.SaveDataFiles();
		}

		/// <summary>
		/// Closing with OK is what tells OnFormClosed not to read the saved schedules and external
		/// applications back.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			StoreSettings();
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Stores as Save does, then has the main form apply the settings now while the dialog
		/// stays open. Because the files are written here, a later Cancel reads back the schedules
		/// as of this Apply.
		/// </summary>
		private void btnApplyChanges_Click(object sender, System.EventArgs e)
		{
			StoreSettings();
			fMain.Whiteboard.fMainInstance.ApplySettings();
			lblChangesApplied.Text = "Changes Applied.";
			lblChangesApplied.Visible = true;
		}

		/// <summary>
		/// Cancel only closes: values already written by Apply stay, and OnFormClosed reads the
		/// schedules and external applications back from the saved files.
		/// </summary>
		private void btnRevertToSaved_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// The schedule and App Control editors change the running collections; closed without
		/// Save, the dialog reads back the saved ones (as of the last Save or Apply).
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Any result but OK counts as not saved, including a close through the window's close
			// box.
			if (DialogResult != DialogResult.OK)
				fMain.Whiteboard.fMainInstance.LoadSchedulesAndExtApps();
			base.OnFormClosed(e);
		}

		/// <summary>
		/// Shows or hides the advanced tabs (the ones the constructor removes in beginner mode);
		/// Save keeps the mode.
		/// </summary>
		private void lnkBeginnerAdvanced_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Tag "A" means beginner mode is on, so this click goes to advanced: the seven tabs
			// are added back, at the end of the tab strip in this order.
			bool bToAdvanced = (string)lnkBeginnerAdvanced.Tag == "A";
			foreach (TabPage tp in new TabPage[] { tabPage7, tabPage5, tabPage13, tabPage10, tabPage8, tabPage14, tabPage12 })
			{
				if (bToAdvanced)
					tabControl1.TabPages.Add(tp);
				else
					tabControl1.TabPages.Remove(tp);
			}
			// Tag and text are swapped so the link offers the other mode next time.
			lnkBeginnerAdvanced.Tag = bToAdvanced ? "B" : "A";
			lnkBeginnerAdvanced.Text = bToAdvanced ? "Switch to Beginner Mode" : "Switch to Advanced Mode";
		}

		#endregion

		#region "X10 Triggers"

		/// <summary>
		/// A trigger's row. The cells follow the list view's columns: transport, device, command,
		/// chime, chime-only, message, run command, image (index 0, no image, is a blank cell),
		/// e-mail image. The trigger itself is kept in Tag so later handlers can reach it from the
		/// selected row without parsing the cell text.
		/// </summary>
		private ListViewItem TriggerItem(DispatchTrigger t)
		{
			// The booleans become display text: ChimeOnly as "True" or "False", and bEmailImage as
			// "Yes" or a blank cell.
			ListViewItem item = new ListViewItem(new string[] { t.Transport, t.DeviceCode, t.Command, t.ChimeSound, t.ChimeOnly ? "True" : "False",
				t.AlertMessage, t.RunCommand, t.iImageIndex == 0 ? "" : t.iImageIndex.ToString(), t.bEmailImage ? "Yes" : "" });
			item.Tag = t;
			return item;
		}

		/// <summary>
		/// The editor's fields as a new trigger; an edited trigger is replaced, never changed.
		/// </summary>
		private DispatchTrigger TriggerFromFields()
		{
			// The as casts give null when nothing is selected; the trigger then gets a blank
			// application name and class, and feature 0.
			ExtApplication ea = ddl_x10ExtApps.SelectedItem as ExtApplication;
			AppFeature af = ddl_x10AppFeatures.SelectedItem as AppFeature;
			// The image radios become 0 to 4: image 1 to 4, or 0 for none, which TriggerItem shows
			// as a blank cell.
			int iImage = rbTrigImage1.Checked ? 1 : rbTrigImage2.Checked ? 2 : rbTrigImage3.Checked ? 3 : rbTrigImage4.Checked ? 4 : 0;
			// The device code is trimmed, as TriggerFieldsComplete tests it, so " A1 " is stored
			// as "A1".
			return new DispatchTrigger(ddl_x10Transport.Text, txt_x10DeviceCode.Text.Trim(), ddl_x10Command.Text, ddl_x10Chime.Text, chk_x10ChimeOnly.Checked,
				chk_x10HardwiredCommand.Checked, txt_x10AlertMessage.Text, txtTriggerCommand.Text, iImage, chkTrigImgEmail.Checked,
				ea == null ? "" : ea.AppName, ea == null ? "" : ea.AppClass, af == null ? 0 : af.CommandID, ddl_MacroList.Text, ddl_IndivActionList.Text);
		}

		/// <summary>
		/// Opens the editor on a trigger: Save adds a new one, Update replaces the edited row.
		/// </summary>
		private void ShowTriggerEditor(DispatchTrigger t, bool bNew)
		{
			// The lists are refreshed first so the selections below can find the trigger's
			// application and feature.
			PopulateChimeAppLists();
			ddl_x10Transport.Text = t.Transport;
			txt_x10DeviceCode.Text = t.DeviceCode;
			ddl_x10Command.Text = t.Command;
			ddl_x10Chime.Text = t.ChimeSound;
			chk_x10ChimeOnly.Checked = t.ChimeOnly;
			chk_x10HardwiredCommand.Checked = t.HardwiredCommand;
			txt_x10AlertMessage.Text = t.AlertMessage;
			txtTriggerCommand.Text = t.RunCommand;
			// iImageIndex picks its radio button from this array: 0 is none, 1 to 4 the images.
			new RadioButton[] { rbTrigImageNone, rbTrigImage1, rbTrigImage2, rbTrigImage3, rbTrigImage4 }[t.iImageIndex].Checked = true;
			chkTrigImgEmail.Checked = t.bEmailImage;
			ddl_MacroList.Text = t.MacroName;
			ddl_IndivActionList.Text = t.StandaloneAction;
			// An application must match on both name and window class. With several matches the
			// last stays selected; with none the selection is not changed here.
			foreach (ExtApplication ea in ddl_x10ExtApps.Items)
				if (ea.AppName == t.ExtAppWindowTitle && ea.AppClass == t.ExtAppWindowClass)
					ddl_x10ExtApps.SelectedItem = ea;
			// The feature is matched on its command ID alone.
			foreach (AppFeature af in ddl_x10AppFeatures.Items)
				if (af.CommandID == t.ExtAppFeatureID)
					ddl_x10AppFeatures.SelectedItem = af;
			// Add shows for a new trigger and Update for an edited one, never both, so a row is
			// replaced only through Update.
			panelBottom.Visible = btnCancelTrigEdit.Visible = true;
			btnAddTrigger.Visible = bNew;
			btnUpdateTrigger.Visible = !bNew;
		}

		private void CloseTriggerEditor()
		{
			// Hides the editor with all its buttons and forgets which row was being edited.
			panelBottom.Visible = btnCancelTrigEdit.Visible = btnAddTrigger.Visible = btnUpdateTrigger.Visible = false;
			lviEditedTrigger = null;
		}

		/// <summary>
		/// Transport, device code and command are what an event is matched on.
		/// </summary>
		private bool TriggerFieldsComplete()
		{
			// Spaces alone do not count as a device code; the transport and command only have to
			// be non-empty.
			if (ddl_x10Transport.Text != "" && txt_x10DeviceCode.Text.Trim() != "" && ddl_x10Command.Text != "")
				return true;
			MessageBox.Show("You are required to enter a Source Transport, Device Code and Command", "Missing Required Information");
			return false;
		}

		private void btnNewTrigger_Click(object sender, System.EventArgs e)
		{
			// No row is being edited, so nothing ties the editor to an old row.
			lviEditedTrigger = null;
			ShowTriggerEditor(new DispatchTrigger(), true);
		}

		private void btnEditTrigger_Click(object sender, System.EventArgs e)
		{
			if (lvTriggers.SelectedItems.Count == 0)
			{
				MessageBox.Show("Select a trigger in the list to edit it.", "No Trigger Selected");
				return;
			}
			// With several rows selected, only the first is edited.
			lviEditedTrigger = lvTriggers.SelectedItems[0];
			ShowTriggerEditor((DispatchTrigger)lviEditedTrigger.Tag, false);
		}

		private void btnAddTrigger_Click(object sender, System.EventArgs e)
		{
			if (!TriggerFieldsComplete())
				return;
			// The new trigger gets its own row. The editor closes only when the required fields
			// are present, so a rejected entry can be corrected.
			lvTriggers.Items.Add(TriggerItem(TriggerFromFields()));
			CloseTriggerEditor();
		}

		private void btnUpdateTrigger_Click(object sender, System.EventArgs e)
		{
			if (!TriggerFieldsComplete())
				return;
			// The row is replaced only while it is still in lvTriggers, since a removed item's
			// ListView is null. The new row takes the old one's index, so its position is kept.
			if (lviEditedTrigger != null && lviEditedTrigger.ListView == lvTriggers)
				lvTriggers.Items[lviEditedTrigger.Index] = TriggerItem(TriggerFromFields());
			CloseTriggerEditor();
		}

		private void btnRemoveTrigger_Click(object sender, System.EventArgs e)
		{
			if (lvTriggers.SelectedItems.Count == 0)
				return;
			// The editor closes first when its row is removed, so Update cannot aim at a row no
			// longer in the list.
			if (lvTriggers.SelectedItems[0] == lviEditedTrigger)
				CloseTriggerEditor();
			lvTriggers.SelectedItems[0].Remove();
		}

		private void btnCancelTrigEdit_Click(object sender, System.EventArgs e)
		{
			CloseTriggerEditor();
		}

		/// <summary>
		/// A click on the sorted column reverses its order; another column sorts ascending.
		/// </summary>
		private void lvTriggers_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// E.g. clicking column 2 while it sorts ascending makes it descending, a second click
			// makes it ascending again, and clicking column 3 sorts that column ascending.
			if (e.Column == lvwColumnSorter.SortColumn && lvwColumnSorter.Order == SortOrder.Ascending)
				lvwColumnSorter.Order = SortOrder.Descending;
			else
				lvwColumnSorter.Order = SortOrder.Ascending;
			lvwColumnSorter.SortColumn = e.Column;
			// Sorting reorders the rows themselves, and StoreSettings saves the triggers in this
			// shown order.
			lvTriggers.Sort();
		}

		private void btnSelectTriggerCommand_Click(object sender, System.EventArgs e)
		{
			// A program path with spaces is quoted, as the command line is split at the first space.
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
				txtTriggerCommand.Text = openFileDialog1.FileName.Contains(" ") ? "\"" + openFileDialog1.FileName + "\"" : openFileDialog1.FileName;
		}

		private void btnTriggerCommandTest_Click(object sender, System.EventArgs e)
		{
			// true: the text is treated as a command line with variables, run as a trigger would
			// run it.
			RunTest(txtTriggerCommand.Text, true);
		}

		private void btnTriggerCommandClear_Click(object sender, System.EventArgs e)
		{
			txtTriggerCommand.Text = "";
		}

		private void btn_x10ChimePreview_Click(object sender, System.EventArgs e)
		{
			// Plays the chosen name through the main form's HandleSound, so a bare file name is
			// found as it is for a real chime.
			fMain.Whiteboard.fMainInstance.HandleSound(ddl_x10Chime.Text);
		}

		#endregion

		#region "WebAlerts"

		/// <summary>
		/// A web alert's row, its cells in the order of the alert columns; as with triggers, the
		/// WebAlert itself rides in Tag.
		/// </summary>
		private ListViewItem WebAlertItem(WebAlert w)
		{
			// bDisabled shows as "Yes" or blank, but bEmail as "True" or "False". The search text
			// and grab settings have no column and live only in the Tag's WebAlert.
			ListViewItem item = new ListViewItem(new string[] { w.sDescription, w.sUrl, w.bDisabled ? "Yes" : "", w.iTimerResolution.ToString(),
				w.sSound, w.sMacroName, w.sActionName, w.bEmail.ToString() });
			item.Tag = w;
			return item;
		}

		/// <summary>
		/// The fields as a new web alert; an updated alert is replaced, never changed.
		/// </summary>
		private WebAlert WebAlertFromFields()
		{
			WebAlert w = new WebAlert();
			w.sDescription = txtCustomAlertDescription.Text;
			w.sUrl = txtCustomAlertURL.Text;
			w.sSearchText = txtCustomAlertSearchText.Text;
			// Only the Contains button is read: unless it is checked, bContains is false, the
			// does-not-contain case.
			w.bContains = rbCustomAlertContains.Checked;
			w.bGrabText = chkCustomAlertGrabText.Checked;
			w.iGrabStart = (int)numCustomGrabStart.Value;
			w.iGrabLength = (int)numCustomGrabLength.Value;
			w.iTimerResolution = (int)numCustomAlertTimer.Value;
			w.sSound = ddlCustomAlertWav.Text;
			w.sMacroName = ddlWebAlertMacro.Text;
			w.sActionName = ddlWebAlertAction.Text;
			w.bEmail = chkCustomAlertEmail.Checked;
			w.bDisabled = chkWebAlertDisabled.Checked;
			w.bHardwired = chkWebAlertHardwired.Checked;
			return w;
		}

		private void ShowWebAlert(WebAlert w)
		{
			txtCustomAlertDescription.Text = w.sDescription;
			txtCustomAlertURL.Text = w.sUrl;
			txtCustomAlertSearchText.Text = w.sSearchText;
			// Both buttons are set, so the pair always reflects bContains.
			rbCustomAlertContains.Checked = w.bContains;
			rbCustomAlertNotContain.Checked = !w.bContains;
			chkCustomAlertGrabText.Checked = w.bGrabText;
			// Assigning NumericUpDown.Value throws when the number lies outside the box's Minimum
			// to Maximum range.
			numCustomGrabStart.Value = w.iGrabStart;
			numCustomGrabLength.Value = w.iGrabLength;
			numCustomAlertTimer.Value = w.iTimerResolution;
			ddlCustomAlertWav.Text = w.sSound;
			ddlWebAlertMacro.Text = w.sMacroName;
			ddlWebAlertAction.Text = w.sActionName;
			chkCustomAlertEmail.Checked = w.bEmail;
			chkWebAlertDisabled.Checked = w.bDisabled;
			chkWebAlertHardwired.Checked = w.bHardwired;
		}

		private void lvCustomAlerts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Deselecting also raises this event; with no row selected, the fields keep what they
			// show.
			if (lvCustomAlerts.SelectedItems.Count > 0)
				ShowWebAlert((WebAlert)lvCustomAlerts.SelectedItems[0].Tag);
		}

		private void btnNewCustomAlert_Click(object sender, System.EventArgs e)
		{
			// Clearing the selection first keeps Update from replacing the row that was selected.
			// The fields then show a new WebAlert's starting values.
			lvCustomAlerts.SelectedItems.Clear();
			ShowWebAlert(new WebAlert());
		}

		private void btnAddCustomAlert_Click(object sender, System.EventArgs e)
		{
			// Only the URL is required, and whitespace alone counts as missing.
			if (txtCustomAlertURL.Text.Trim() == "")
			{
				MessageBox.Show("You are required to enter the Url of the page to check", "Missing Required Information");
				return;
			}
			// Adding does not change the selection, so Update still targets whatever row is
			// selected.
			lvCustomAlerts.Items.Add(WebAlertItem(WebAlertFromFields()));
		}

		private void btnUpdateCustomAlert_Click(object sender, System.EventArgs e)
		{
			// The selected row is replaced in place by a row built from the fields; with no
			// selection nothing happens.
			if (lvCustomAlerts.SelectedItems.Count > 0)
				lvCustomAlerts.Items[lvCustomAlerts.SelectedItems[0].Index] = WebAlertItem(WebAlertFromFields());
		}

		private void btnRemoveCustomAlert_Click(object sender, System.EventArgs e)
		{
			if (lvCustomAlerts.SelectedItems.Count > 0)
				lvCustomAlerts.SelectedItems[0].Remove();
		}

		/// <summary>
		/// Reads the page now and shows the notice the alert would raise, with the text it would
		/// grab; nothing else of the alert runs.
		/// </summary>
		private void btnTestCustomAlert_Click(object sender, System.EventArgs e)
		{
			// The alert is built from the fields, so it can be tested before it is added.
			WebAlert w = WebAlertFromFields();
			try
			{
				string sGrab;
				// A false result means the page fails the test: the text is missing for a Contains
				// alert, or present for a Does Not Contain one. sGrab is then not used.
				if (!w.ReadPage(out sGrab))
				{
					MessageBox.Show("The page " + (w.bContains ? "does not contain" : "contains") + " the text, so the alert would not fire.", "Test Alert");
					return;
				}
				// The notice opens as a separate window, not modal, and fades in.
				fWebAlertNotice fNotice = new fWebAlertNotice();
				fNotice.SetAlertInfo(w.sDescription, sGrab, false);
				fNotice.Show();
				fNotice.FadeIn();
			}
			catch (Exception ex)
			{
				// Any error while reading, such as an unreachable URL, is shown in a message box
				// rather than leaving the handler.
				MessageBox.Show(ex.Message, "Unable to read the page", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnListenCustomWav_Click(object sender, System.EventArgs e)
		{
			fMain.Whiteboard.fMainInstance.HandleSound(ddlCustomAlertWav.Text);
		}

		#endregion

		#region "Schedules"

		/// <summary>
		/// The schedule list is bound to the running schedules; it is bound again to show a change.
		/// </summary>
		private void RebindSchedules(int iSelect)
		{
			lstScheduledEvents.DataSource = null;
			// The collection raises no change events: the form's manager of it would still have the
			// position from before a removal, which binding again selects.
			((CurrencyManager)BindingContext[fMain.Whiteboard._Schedules]).Refresh();
			lstScheduledEvents.DataSource = fMain.Whiteboard._Schedules;
			// iSelect is clamped to the last row. Deleting the last of three schedules, at index
			// 2, selects index 1, the new last; deleting the only one gives Min(0, -1) = -1, no
			// selection.
			lstScheduledEvents.SelectedIndex = Math.Min(iSelect, lstScheduledEvents.Items.Count - 1);
		}

		private Schedule ScheduleFromFields()
		{
			Schedule s = new Schedule(txtScheduledEventDescription.Text, dtpScheduledTime.Value, ddlScheduledMacro.Text,
				rbScheduleDaily.Checked, rbScheduleWeekdays.Checked, rbScheduleWeekends.Checked);
			s.ScheduledAction = ddlScheduledAction.Text;
			s.DayInterval = rbScheduleInterval.Checked;
			// Date drops the picker's time of day, so the start is midnight of that date.
			s.StartDate = dtpScheduledStart.Value.Date;
			s.DateInterval = (int)numScheduledInterval.Value;
			return s;
		}

		private void lstScheduledEvents_Click(object sender, System.EventArgs e)
		{
			// The as cast gives null when nothing is selected, and the fields are then left
			// unchanged.
			Schedule s = lstScheduledEvents.SelectedItem as Schedule;
			if (s == null)
				return;
			txtScheduledEventDescription.Text = s.EventDescription;
			dtpScheduledTime.Value = s.ScheduledTime;
			ddlScheduledMacro.Text = s.ScheduledMacro;
			ddlScheduledAction.Text = s.ScheduledAction;
			rbScheduleDaily.Checked = s.Daily;
			rbScheduleWeekdays.Checked = s.Weekdays;
			rbScheduleWeekends.Checked = s.Weekends;
			rbScheduleInterval.Checked = s.DayInterval;
			// Only an interval schedule has a start date.
			dtpScheduledStart.Value = s.DayInterval ? s.StartDate : DateTime.Today;
			numScheduledInterval.Value = s.DateInterval;
		}

		private void btnScheduleNew_Click(object sender, System.EventArgs e)
		{
			// Clearing the selection makes Update and Delete do nothing until a schedule is
			// picked.
			lstScheduledEvents.SelectedItem = null;
			txtScheduledEventDescription.Text = ddlScheduledMacro.Text = ddlScheduledAction.Text = "";
			// A new schedule starts at noon today, daily, with today as start date and an interval
			// of 0.
			dtpScheduledTime.Value = DateTime.Today.AddHours(12);
			rbScheduleDaily.Checked = true;
			dtpScheduledStart.Value = DateTime.Today;
			numScheduledInterval.Value = 0;
		}

		private void btnScheduleAdd_Click(object sender, System.EventArgs e)
		{
			// Add returns the new schedule's index, which becomes the selection after the rebind.
			// The running collection changes at once, and OnFormClosed reads the saved one back
			// unless the dialog is saved.
			RebindSchedules(fMain.Whiteboard._Schedules.Add(ScheduleFromFields()));
		}

		private void btnScheduleUpdate_Click(object sender, System.EventArgs e)
		{
			int iIndex = lstScheduledEvents.SelectedIndex;
			if (iIndex < 0)
				return;
			// The schedule at this index is replaced by a new one, not changed.
			fMain.Whiteboard._Schedules[iIndex] = ScheduleFromFields();
			RebindSchedules(iIndex);
		}

		private void btnScheduleDelete_Click(object sender, System.EventArgs e)
		{
			int iIndex = lstScheduledEvents.SelectedIndex;
			if (iIndex < 0)
				return;
			// After the removal the same index selects the schedule that followed the deleted one,
			// or the new last one.
			fMain.Whiteboard._Schedules.RemoveAt(iIndex);
			RebindSchedules(iIndex);
		}

		#endregion

		#region "Macros"

		/// <summary>
		/// A new action of the clicked type for the property grid; "<<" then adds it to the
		/// selected macro. The types follow the items' order in lvMacroActions.
		/// </summary>
		private void lvMacroActions_Click(object sender, System.EventArgs e)
		{
			if (lvMacroActions.SelectedItems.Count == 0)
				return;
			// The order must match lvMacroActions' items, because the clicked row's index picks
			// the type; a reordered or added item there needs the same change here.
			// Activator.CreateInstance uses each type's public parameterless constructor.
			Type[] tActions = { typeof(ArmAction), typeof(DisarmAction), typeof(DelayAction), typeof(SendPLCAction), typeof(RunProgramAction),
				typeof(AppControlAction), typeof(TweetAction), typeof(EmailTextAction), typeof(EmailImageAction), typeof(CountdownAction),
				typeof(TTSSpeakAction), typeof(TTSDateTimeAction), typeof(TTSCountdownAction), typeof(TTSMailCheckAction),
				typeof(TTSMailSummaryAction), typeof(RunDispatcherScriptAction) };
			DispatchAction da = (DispatchAction)Activator.CreateInstance(tActions[lvMacroActions.SelectedItems[0].Index]);
			// Only an AppControlAction gets PrepareEdit before the grid edits it.
			if (da is AppControlAction)
				((AppControlAction)da).PrepareEdit();
			propMacroActionSettings.SelectedObject = da;
		}

		#endregion

		#region "Tests and pickers"

		/// <summary>
		/// Starts a command line (with the dispatcher's variables put in, as a trigger does) or a
		/// program, and says why when it cannot.
		/// </summary>
		private void RunTest(string sCommand, bool bCommandLine)
		{
			try
			{
				// A command line gets the dispatcher's variables put in and is started by
				// LaunchCommandLine. Otherwise Process.Start opens the text as a file or program
				// name.
				if (bCommandLine)
					Util.LaunchCommandLine(Util.SubstituteParams(sCommand));
				else
					System.Diagnostics.Process.Start(sCommand);
			}
			catch (Exception ex)
			{
				// The failing command is named in the title, so the user sees what was tried.
				MessageBox.Show(ex.Message, "Unable to start " + sCommand, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnTestGenericCommand_Click(object sender, System.EventArgs e)
		{
			// false: the launch file is opened as a plain file or program, with no variables put
			// in.
			RunTest(txtLaunchFile.Text, false);
		}

		private void btnMiscSetupPhoneBook_Click(object sender, System.EventArgs e)
		{
			// The Windows dial-up phone book, whose entries "rasdial connectionname" dials.
			RunTest("rasphone.exe", false);
		}

		/// <summary>
		/// Sends a test e-mail with the values on the Email tab (not the saved ones), as an alert
		/// e-mail is sent.
		/// </summary>
		private void btnTestEmail_Click(object sender, System.EventArgs e)
		{
			try
			{
				// MailMessage throws here for a malformed address, which the catch below shows.
				System.Net.Mail.MailMessage smtpMessage = new System.Net.Mail.MailMessage(txtEmail_ReturnAddr.Text, txtEmail_DestEmail.Text,
					txtEmail_AlertSubject.Text, "This is a test email from X10Dispatch.");
				System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient(txtSMTPserver.Text, (int)numSMTPPort.Value);
				// SSL is set only together with authorization, so Use SSL has no effect on an
				// unauthorized test, as its tip says.
				if (chkSMTPAuthorize.Checked)
				{
					smtpClient.EnableSsl = chkSMTPSSL.Checked;
					smtpClient.Credentials = new NetworkCredential(txtAuthUsername.Text, txtAuthPassword.Text);
				}
				smtpClient.Send(smtpMessage);
				MessageBox.Show("A test email was sent to " + txtEmail_DestEmail.Text, "Test Email Sent");
			}
			catch (Exception ex)
			{
				// The inner exception, when there is one, is added on a second line so its message
				// is shown with the outer one.
				MessageBox.Show(ex.Message + (ex.InnerException == null ? "" : "\r\n" + ex.InnerException.Message), "Unable to send the test email", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Tweets a test message with the tokens on the Twitter tab.
		/// </summary>
		private void btnTestTweet_Click(object sender, System.EventArgs e)
		{
			Twitterizer.OAuthTokens t = new Twitterizer.OAuthTokens();
			t.AccessToken = txtTwitterAccessToken.Text;
			t.AccessTokenSecret = txtTwitterAccessTokenSecret.Text;
			t.ConsumerKey = txtTwitterConsumerKey.Text;
			t.ConsumerSecret = txtTwitterConsumerKeySecret.Text;
			Twitterizer.StatusUpdateOptions r = new Twitterizer.StatusUpdateOptions();
			r.UseSSL = true;
			try
			{
				// The current time in the text makes each test tweet differ from the last. A
				// request that completes can still fail, so Result is checked; exceptions go to
				// the catch.
				Twitterizer.TwitterResponse<Twitterizer.TwitterStatus> tresp = Twitterizer.TwitterStatus.Update(t, "[" + DateTime.Now.ToString() + "] X10Dispatch test tweet.", r);
				if (tresp.Result == Twitterizer.RequestResult.Success)
					MessageBox.Show("The test tweet was sent.", "Test Tweet");
				else
					MessageBox.Show(tresp.ErrorMessage, "Test Tweet failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Test Tweet failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnTestAHPCamPlugin_Click(object sender, System.EventArgs e)
		{
			// Only checks that the folder exists; no image is read.
			if (Directory.Exists(txtAutostill_BaseDir.Text))
				MessageBox.Show("The autostills base directory was found.", "Autostills");
			else
				MessageBox.Show("The autostills base directory could not be found.", "Autostills", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void btnListenStartupSound_Click(object sender, System.EventArgs e)
		{
			fMain.Whiteboard.fMainInstance.HandleSound(ddlStartupSound.Text);
		}

		private void btnDelayedAlertWarningListen_Click(object sender, System.EventArgs e)
		{
			fMain.Whiteboard.fMainInstance.HandleSound(ddlDelayedAlertWarningWav.Text);
		}

		private void btnAlerDispatchedWavListen_Click(object sender, System.EventArgs e)
		{
			fMain.Whiteboard.fMainInstance.HandleSound(ddlAlertDispatchedWav.Text);
		}

		private void PickFile(TextBox tb)
		{
			// Cancel leaves the box as it was; the one openFileDialog1 serves every picker.
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
				tb.Text = openFileDialog1.FileName;
		}

		private void btnSelectFile_Click(object sender, System.EventArgs e)
		{
			PickFile(txtLaunchFile);
		}

		private void btnSelectExternalNotes_Click(object sender, System.EventArgs e)
		{
			PickFile(txtExternalNote);
		}

		private void btnSelectImage1_Click(object sender, System.EventArgs e)
		{
			PickFile(txtImage1URL);
		}

		private void btnSelectImage2_Click(object sender, System.EventArgs e)
		{
			PickFile(txtImage2URL);
		}

		private void btnSelectImage3_Click(object sender, System.EventArgs e)
		{
			PickFile(txtImage3URL);
		}

		private void btnSelectImage4_Click(object sender, System.EventArgs e)
		{
			PickFile(txtImage4URL);
		}

		private void btnSelectPowerFailureCommand_Click(object sender, System.EventArgs e)
		{
			PickFile(txtPowerFailureLaunch);
		}

		private void btnSelectPowerRestoreCommand_Click(object sender, System.EventArgs e)
		{
			PickFile(txtPowerReturnLaunch);
		}

		private void btnSelectFormColor_Click(object sender, System.EventArgs e)
		{
			// Cancel keeps the current color. The choice is stored only by Save or Apply.
			if (colorDialog1.ShowDialog() == DialogResult.OK)
				txtFormColor.BackColor = colorDialog1.Color;
		}

		private void btnResetFormColor_Click(object sender, System.EventArgs e)
		{
			// An opaque color with red 128, green 128 and blue 255, since FromArgb with three
			// values sets alpha to 255. Like a picked color, it is stored only on Save or Apply.
			txtFormColor.BackColor = Color.FromArgb(128, 128, 255);
		}

		private void btnResetFullscreen_Click(object sender, System.EventArgs e)
		{
			// Only sets the flag; StoreSettings does the reset. So Cancel leaves the layout alone,
			// and the flag stays set for a later Save in this dialog.
			bResetFullscreen = true;
			MessageBox.Show("The fullscreen layout goes back to its defaults when you save.", "Reset Fullscreen Settings");
		}

		private void chkEmailMonitorPop_CheckedChanged(object sender, System.EventArgs e)
		{
			// The three POP fields can be edited only while monitoring is on; their text is kept
			// and stored either way.
			txtEmailPopAddress.Enabled = txtEmailPopUsername.Enabled = txtEmailPopPassword.Enabled = chkEmailMonitorPop.Checked;
		}

		private void chkSMTPAuthorize_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only the username and password follow the box; the Use SSL box stays as it is.
			txtAuthUsername.Enabled = txtAuthPassword.Enabled = chkSMTPAuthorize.Checked;
		}

		#endregion

		#region "Help"

		private void ShowTip(string sTitle, string sTip)
		{
			// Every help tip uses the same information box, with the tip as text and the title as
			// caption.
			MessageBox.Show(sTip, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void picAHPCamInfo_Click(object sender, System.EventArgs e)
		{
			ShowTip("iWitness Autostills Base Directory", "The folder where your camera program saves its still images. An image with 'iWitness Autostill filter' checked shows the newest .jpg in this folder or its subfolders instead of its URL/filename.");
		}

		private void picAutostillsAliaser_Click(object sender, System.EventArgs e)
		{
			ShowTip("Autostills Aliaser", "With 'iWitness Autostill filter' checked, an image always shows the newest .jpg of the autostills base directory, whatever name the camera program gave it.");
		}

		private void picChimeOnly_Click(object sender, System.EventArgs e)
		{
			ShowTip("Chime and Actions Only", "The trigger plays its chime and runs its command, macro and actions, but raises no alert: no alert message, email or tweet.");
		}

		private void picDelayPicInfo_Click(object sender, System.EventArgs e)
		{
			ShowTip("Delay Picture Emailing", "After a trigger with 'Email Picture', wait this many seconds before the picture is taken and emailed, so the camera shows what set the trigger off.");
		}

		private void picEnvironNotice_Click(object sender, System.EventArgs e)
		{
			ShowTip("Pass Environment Variables", "The alert handler program is started with the environment variables x10d_Transport, x10d_DeviceCode, x10d_Command, x10d_Alert and x10d_AlertTime set to the alert's values.");
		}

		private void picEventServer_Click(object sender, System.EventArgs e)
		{
			ShowTip("Event Server", "Instead of an ActiveHome interface on this computer, X10Dispatch can take its X10 events from an x10dispatch event server at this IP address and port, and reconnect every few minutes when the link is lost. Restart X10Dispatch for a change to take effect.");
		}

		private void picExternalNotes_Click(object sender, System.EventArgs e)
		{
			ShowTip("Caller ID Log / External Notes File", "A text file (for example a caller ID program's log) that X10Dispatch shows on its web pages and with the 'extnotes' command. CSV shows each line as a table row; Reverse Line Order shows the last lines first.");
		}

		private void picFloodProtect_Click(object sender, System.EventArgs e)
		{
			ShowTip("Flood Detection", "When the same X10 RF event repeats Flood Count times within Flood Time seconds, X10Dispatch runs the chosen macro and starts counting again.");
		}

		private void picHardwiredInfo_Click(object sender, System.EventArgs e)
		{
			ShowTip("Hardwired Command", "The trigger's command, App Control, macro and standalone action run every time the event is heard, whether or not the system is armed.");
		}

		private void picImageCacheInfo_Click(object sender, System.EventArgs e)
		{
			ShowTip("Cache Images", "Each refreshed image is also saved as img_cache\\ImageN.jpg in the program's folder, where other programs can use it.");
		}

		private void picImageHistory_Click(object sender, System.EventArgs e)
		{
			ShowTip("Image History", "With 'Keep History' checked, each refresh of that image is also saved in the img_history folder, keeping about this many pictures per image; the oldest is overwritten.");
		}

		private void picImgAsap_Click(object sender, System.EventArgs e)
		{
			ShowTip("ASAP", "For an image that is a file on this computer, the picture is refreshed as soon as the file changes instead of waiting for its timer.");
		}

		private void picPictureAddress_Click(object sender, System.EventArgs e)
		{
			ShowTip("Picturephone Email Address", "Optional. Picture emails go to this address (for example a camera phone's) instead of the alert address.");
		}

		private void picSMSGateways_Click(object sender, System.EventArgs e)
		{
			ShowTip("SMS Gateways", "Alerts are emailed to this address. To get them as text messages on a cell phone, enter your carrier's email-to-SMS address for your phone number; your carrier can tell you what it is.");
		}

		private void lblSMSGateways_Click(object sender, System.EventArgs e)
		{
			// The label shows the same tip as its picture.
			picSMSGateways_Click(sender, e);
		}

		private void picSMTPAuthTip_Click(object sender, System.EventArgs e)
		{
			ShowTip("SMTP Authorization", "Check this when your mail server needs a username and password to send mail. Use SSL applies only together with it.");
		}

		private void picSMTPPortTip_Click(object sender, System.EventArgs e)
		{
			ShowTip("SMTP Server and Port", "The mail server that sends the alert emails, and its port: usually 25, or the port your provider gives (often 587).");
		}

		private void picSMTPSSLTip_Click(object sender, System.EventArgs e)
		{
			ShowTip("Use SSL", "Connect to the SMTP server over SSL, as many providers require. It is used together with SMTP Authorization.");
		}

		private void picScheduledUploading_Click(object sender, System.EventArgs e)
		{
			ShowTip("Scheduled FTP Uploading", "X10Dispatch does not upload images itself. With Cache Images on, the latest pictures are kept in the img_cache folder, which an FTP program can upload on a schedule.");
		}

		private void picSoundSpamNotice_Click(object sender, System.EventArgs e)
		{
			ShowTip("Sound Spam Prevention", "After a sound plays, no other sound plays for this many seconds. With the 'Same' option, only a repeat of the same sound is held back.");
		}

		private void picUnsecuredLocal_Click(object sender, System.EventArgs e)
		{
			ShowTip("Unsecured Local Access", "Visitors whose IP address starts with this text (your home network, e.g. 192.168.1.) use the web site without the password.");
		}

		private void picVolume_Click(object sender, System.EventArgs e)
		{
			ShowTip("Volume", "X10Dispatch plays its sounds and speech at the computer's volume; set it with the system's volume control.");
		}

		private void picWebAlert_Click(object sender, System.EventArgs e)
		{
			ShowTip("WebAlerts", "Each alert's page is read every 'Timer interval' ticks of this timer (in minutes), and the alert fires when the page contains (or does not contain) the text. A fired alert fires no more until the WebAlerts are reset.");
		}

		private void picWebServer_Click(object sender, System.EventArgs e)
		{
			ShowTip("Web Server", "X10Dispatch serves its own web pages on this port, to see its status and images and run commands from a browser. Protect it with a password when it can be reached from outside your network.");
		}

		private void lnkAlertDialer_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ShowTip("Telephone Alerting", "Telephone alerting with a voice modem is done by a separate dialer program, not by X10Dispatch. Install one and start it from a trigger's Run Command or as the External Alert Handler Program.");
		}

		private void lnkPhoneTray_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ShowTip("Caller ID", "A caller ID program on this computer can write its calls to a log file; give that file as the Caller ID Log / External Notes File to see recent calls on X10Dispatch's web pages.");
		}

		#endregion
	}
}
