/*
 * Fills the settings dialog with the program's current state, taken from fMain.Whiteboard, and
 * shares that state with the rest of the program without copying it back here. The constructor
 * runs in a fixed order. It first runs the designer setup and attaches a column sorter to the
 * triggers list. It then binds the schedule and external-application lists, builds the macro tree
 * and the macro and action dropdowns, and copies each stored setting into its control tab by tab.
 * Last, it fills the trigger and web-alert lists and the speech voices, and in beginner mode
 * removes seven tabs. The two Populate helpers rebuild their dropdowns from scratch and put a
 * blank entry first, so the user can choose "none".
 */
using X10Dispatch.Classes;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Security.Principal;

namespace X10Dispatch
{
    public partial class fSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds the external-application dropdown from the shared collection. It clears the
        /// list first, so calling it again does not duplicate entries.
        /// </summary>
        private void PopulateExtAppsLists()
        {
            // The visible text of the application and feature boxes is blanked before the items
            // are cleared, so no earlier text is left showing.
            ddl_x10ExtApps.Text = "";
            ddl_x10AppFeatures.Text = "";
            ddl_x10ExtApps.Items.Clear();
            // The empty ExtApplication placeholder sits at index 0, so choosing no application is
            // always possible.
            ddl_x10ExtApps.Items.Add(new ExtApplication("", "", ""));
            // When the collection is null, the dropdown holds only the blank placeholder.
            if (fMain.Whiteboard._ExtAppCollection != null)
                foreach (ExtApplication extApp in fMain.Whiteboard._ExtAppCollection)
                    ddl_x10ExtApps.Items.Add(extApp);
        }




        /// <summary>
        /// Fills the macro dropdowns and the action dropdowns from the shared macro list. The macro
        /// named "Standalone Actions" is not offered as a macro; its actions feed the action lists
        /// instead. ddl_MacroList and ddl_IndivActionList hold the objects themselves. The
        /// scheduled, web-alert and flood-protect lists hold only name strings, so selections there
        /// match by name.
        /// </summary>
        private void PopulateMacroLists()
        {
            // Placeholder macro with an empty name and a null item list, used as the "no macro"
            // choice in the object-based list.
            DispatchMacro blankMacro = new DispatchMacro("", null);
            // Any failure part-way leaves the lists as filled so far and shows the error instead
            // of throwing out of the constructor.
            try
            {
                ddl_MacroList.Items.Clear();
                ddl_MacroList.Items.Add(blankMacro);
                ddlScheduledMacro.Items.Clear();
                // The string-based lists get an empty string as their blank first entry.
                ddlScheduledMacro.Items.Add("");
                ddlFloodProtectMacro.Items.Clear();
                ddlFloodProtectMacro.Items.Add("");
                ddlWebAlertMacro.Items.Clear();
                ddlWebAlertMacro.Items.Add("");

                foreach (DispatchMacro macro in fMain.Whiteboard._DispatchMacros)
                {
                    // The match is exact and case-sensitive, so a macro named differently in any
                    // way is listed as an ordinary macro.
                    if (macro.MacroName != "Standalone Actions")
                    {
                        // The same macro goes into all four lists in the same order, so their
                        // entries line up after the blank first entry.
                        ddl_MacroList.Items.Add(macro);
                        ddlScheduledMacro.Items.Add(macro.MacroName);
                        ddlWebAlertMacro.Items.Add(macro.MacroName);
                        ddlFloodProtectMacro.Items.Add(macro.MacroName);
                    }
                }

                ddl_IndivActionList.Items.Clear();
                // A default-constructed DispatchAction serves as the blank first entry of the
                // object-based action list.
                ddl_IndivActionList.Items.Add(new DispatchAction());
                ddlScheduledAction.Items.Clear();
                ddlScheduledAction.Items.Add("");
                ddlWebAlertAction.Items.Clear();
                ddlWebAlertAction.Items.Add("");

                // Finds the container of standalone actions by the same name that was excluded
                // above.
                DispatchMacro individuals = fMain.Whiteboard._DispatchMacros.Find("Standalone Actions");
                // Without that container, the three action lists keep only their blank entries.
                if (individuals != null)
                    foreach (DispatchAction a in individuals.MacroItem)
                    {
                        ddl_IndivActionList.Items.Add(a);
                        ddlScheduledAction.Items.Add(a.ActionName);
                        ddlWebAlertAction.Items.Add(a.ActionName);
                    }
            }


            catch (Exception e)
            {
                // Exception.ToString includes the stack trace, so the message box shows the full
                // error detail.
                MessageBox.Show(e.ToString(),"Unable to populate macro lists in triggers tab",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Builds the form and loads every control from the shared settings. Nothing is saved here,
        /// so the stored values stay as they are until other code writes them back.
        /// </summary>
        public fSettings()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The sorter is attached before any trigger rows are added near the end of the
            // constructor.
            lvwColumnSorter = new Classes.ListViewColumnSorter();
            this.lvTriggers.ListViewItemSorter = lvwColumnSorter;
            DialogResult = DialogResult.Cancel;

            //set initial controls and lists states

            propMacroActionSettings.HelpVisible = true;

            try
            {
                // Binds the shared schedules collection directly. Data binding selects the first
                // item by default, so the next line clears that selection and leaves no schedule
                // preselected.
                lstScheduledEvents.DataSource = fMain.Whiteboard._Schedules;
                lstScheduledEvents.SelectedItem = null;                
            }
            catch { }
            try
            {                
                // Binds the list box to the same collection that PopulateExtAppsLists reads, then
                // rebuilds the dropdown from it.
                lstExtApplications.DataSource = fMain.Whiteboard._ExtAppCollection;
                PopulateExtAppsLists();
            }
            catch { }
            try
            {
                // The tree must have a root node before it is indexed on the next line. If there
                // is none, indexing throws, the error is shown, and PopulateMacroLists is skipped
                // for this block.
                DisplayMacroCollection();
                tvMacroCollection.Nodes[0].Expand();
                PopulateMacroLists();
            }
            catch (Exception error)
            {
                // Unlike the two blocks above, a failure here is reported to the user rather than
                // ignored.
                MessageBox.Show(error.ToString());
            }






            //store settings to form
            chk_TwitterEnable.Checked = fMain.Whiteboard._DispatchSettings.TwitterEnabled;
            // Twitter values are copied as stored, with no conversion or validation.
            txtTwitterAccessToken.Text = fMain.Whiteboard._DispatchSettings.TwitterAccessToken;
            txtTwitterAccessTokenSecret.Text = fMain.Whiteboard._DispatchSettings.TwitterAccessTokenSecret;
            txtTwitterConsumerKey.Text = fMain.Whiteboard._DispatchSettings.TwitterConsumerKey;
            txtTwitterConsumerKeySecret.Text = fMain.Whiteboard._DispatchSettings.TwitterConsumerKeySecret;
            chk_TwitterIdlePost.Checked = fMain.Whiteboard._DispatchSettings.TwitterPingEnabled;
            // NumericUpDown.Value throws ArgumentOutOfRangeException for values outside its
            // Minimum..Maximum. Because this assignment is not in a try block, any stored value
            // outside the designer range would abort the constructor.
            num_TwitterKeepAliveMins.Value = fMain.Whiteboard._DispatchSettings.TwitterPingIntervalMins;
            txtTwitterPingText.Text = fMain.Whiteboard._DispatchSettings.TwitterPingMessage;
            chkTwitterLimitTweets.Checked = fMain.Whiteboard._DispatchSettings.TwitterLimitEnabled;
            num_TwitterLimitCount.Value = fMain.Whiteboard._DispatchSettings.TwitterLimitCount;
            chkX10FriendlyNames.Checked = fMain.Whiteboard._DispatchSettings.bUseFriendlyX10Names;
            chkX10FriendlyNamesOnly.Checked = fMain.Whiteboard._DispatchSettings.bUseOnlyFriendlyNames;
            chk_MonitorPower.Checked = fMain.Whiteboard._DispatchSettings.bMonitorPower;
            chkPowerFailureLaunch.Checked = fMain.Whiteboard._DispatchSettings.bLaunchOnPowerFailure;
            chkPowerReturnLaunch.Checked = fMain.Whiteboard._DispatchSettings.bLaunchOnPowerRestore;
            txtPowerFailureLaunch.Text = fMain.Whiteboard._DispatchSettings.LaunchCommandOnPowerFail;
            txtPowerReturnLaunch.Text = fMain.Whiteboard._DispatchSettings.LaunchCommandOnPowerRestore;
            chkPowerSkipBattLevelMsgs.Checked = fMain.Whiteboard._DispatchSettings.bPowerSendOnlyOffOn;
            chkPowerEmailOffOn.Checked = fMain.Whiteboard._DispatchSettings.bPowerSendEmail;

            // Web alerts
            try {
                // Maps the stored minute offset to a label. For example, 20 gives "20 Minutes
                // After". Any value other than 0, 15, 20, 30 or 45 leaves the box blank.
                switch (fMain.Whiteboard._DispatchSettings.iSyncWebAlertsMinutes) {
                    case (0):
                        ddlSyncWebAlerts.Text = "Top of the Hour";
                        break;
                    case (15):
                        ddlSyncWebAlerts.Text = "15 Minutes After";
                        break;
                    case (20):
                        ddlSyncWebAlerts.Text = "20 Minutes After";
                        break;
                    case (30):
                        ddlSyncWebAlerts.Text = "30 Minutes After";
                        break;
                    case (45):
                        ddlSyncWebAlerts.Text = "45 Minutes After";
                        break;
                    default:
                        ddlSyncWebAlerts.Text = "";
                        break;
                }
            } catch { }

            // weather email alerts
            chkEmail_Enable.Checked = fMain.Whiteboard._DispatchSettings.bSendEmailAlerts;
            txtEmail_DestEmail.Text = fMain.Whiteboard._DispatchSettings.EmailDestinationAddress;
            txtEmail_PicturephoneAddress.Text = fMain.Whiteboard._DispatchSettings.PicturephoneAddress;
            txtEmail_ReturnAddr.Text = fMain.Whiteboard._DispatchSettings.EmailReturnAddress;
            txtEmail_AlertSubject.Text = fMain.Whiteboard._DispatchSettings.EmailSubjectHeader;
            txtSMTPserver.Text = fMain.Whiteboard._DispatchSettings.SMTPserver;
            chkSMTPAuthorize.Checked = fMain.Whiteboard._DispatchSettings.EmailRequiresAuth;
            txtAuthUsername.Text = fMain.Whiteboard._DispatchSettings.EmailAuthUsername;
            txtAuthPassword.Text = fMain.Whiteboard._DispatchSettings.EmailAuthPassword;
            chkEmailMonitorPop.Checked = fMain.Whiteboard._DispatchSettings.bEmailMonitorPop;
            txtEmailPopAddress.Text = fMain.Whiteboard._DispatchSettings.EmailPopAddress;
            txtEmailPopUsername.Text = fMain.Whiteboard._DispatchSettings.EmailPopUsername;
            txtEmailPopPassword.Text = fMain.Whiteboard._DispatchSettings.EmailPopPassword;
            chkSMTPSSL.Checked = fMain.Whiteboard._DispatchSettings.bEmailSSL;
            // Same range rule as the other numeric controls: the stored port must fit the
            // control's limits.
            numSMTPPort.Value = fMain.Whiteboard._DispatchSettings.iEmailPort;
            chkEmailSpamPrevent.Checked = fMain.Whiteboard._DispatchSettings.bEmailSpamPrevent;
            numSpamLimit.Value = fMain.Whiteboard._DispatchSettings.iEmailLimit;
            chkSpamLimitIsPerTrigger.Checked = fMain.Whiteboard._DispatchSettings.bEmailLimitIsPerTrigger;

            //advanced options
            chkLaunchFile.Checked = fMain.Whiteboard._DispatchSettings.bLaunchFile;
            txtLaunchFile.Text = fMain.Whiteboard._DispatchSettings.strLaunchFileName;
            chkLaunchWithEnviron.Checked = fMain.Whiteboard._DispatchSettings.bLaunchWithEnviron;
            // Each sound, warning and skin assignment has its own try, so one failure does not
            // stop the rest of the settings from loading.
            try { ddlStartupSound.Text = fMain.Whiteboard._DispatchSettings.sStartupSound; } catch { }
            numWebAlertInterval.Value = fMain.Whiteboard._DispatchSettings.iWebAlertIntervalMinutes;
            try { ddlDelayedAlertWarningWav.Text = fMain.Whiteboard._DispatchSettings.sDelayedAlertWarningWav; } catch { }
            try { ddlAlertDispatchedWav.Text = fMain.Whiteboard._DispatchSettings.sAlertDispatchedWav; } catch { }
            chkArmAutomatically.Checked = fMain.Whiteboard._DispatchSettings.bArmAutomatically;
            chkBalloonTips.Checked = fMain.Whiteboard._DispatchSettings.bEnableBalloonTips;
            // FormColorARGB is a packed 32-bit colour that Color.FromArgb splits into alpha, red,
            // green and blue bytes. For example, 0xFF0000FF gives opaque blue.
            txtFormColor.BackColor = Color.FromArgb(fMain.Whiteboard._DispatchSettings.FormColorARGB);
            try { this.ddlConsoleSkin.Text = fMain.Whiteboard._DispatchSettings.sSkinImage; } catch { }
            chkTransparentLEDs.Checked = fMain.Whiteboard._DispatchSettings.bTransparentLEDpanel;
            chkFullscreen.Checked = fMain.Whiteboard._DispatchSettings.bStartupFullscreen;
            // Modes 0 to 4 each check one radio button. Any other value leaves the designer's
            // default selection.
            switch (fMain.Whiteboard._DispatchSettings.WindowMode)
            {
                case (0): rbNormal.Checked = true; break;
                case (1): rbMinimized.Checked = true; break;
                case (2): rbFullSide.Checked = true; break;
                case (3): rbSlimSide.Checked = true; break;
                case (4): rbCompactSide.Checked = true; break;
            }
            numArmDelay.Value = fMain.Whiteboard._DispatchSettings.DefaultArmDelay;

            // Web Server
            chkRunWebServer.Checked = fMain.Whiteboard._DispatchSettings.bRunWebServer;
            numWebPort.Value = fMain.Whiteboard._DispatchSettings.iWebServerPort;
            // ColorTranslator.FromHtml accepts "#RRGGBB" strings and named colours, for example
            // "#FFFFFF" gives white. It is outside a try block, so a string it cannot parse throws
            // from the constructor.
            txtWebServerBackgroundColor.BackColor = System.Drawing.ColorTranslator.FromHtml(fMain.Whiteboard._DispatchSettings.WebBackgroundHTMLColor);
            txtWebServerControlPadColor.BackColor = System.Drawing.ColorTranslator.FromHtml(fMain.Whiteboard._DispatchSettings.WebControlPadHTMLColor);
            txtWebServerTextColor.BackColor = System.Drawing.ColorTranslator.FromHtml(fMain.Whiteboard._DispatchSettings.WebTextHTMLColor);
            txtWebServerHyperlinkColor.BackColor = System.Drawing.ColorTranslator.FromHtml(fMain.Whiteboard._DispatchSettings.WebLinkColor);
            txtWebServerHyperlinkHoverColor.BackColor = System.Drawing.ColorTranslator.FromHtml(fMain.Whiteboard._DispatchSettings.WebLinkHoverColor);
            txtWebWelcomeMessage.Text = fMain.Whiteboard._DispatchSettings.sWebWelcomeMessage;
            txtWebServerCustomFooter.Text = fMain.Whiteboard._DispatchSettings.sWebCustomFooter;
            chkCustomWeb.Checked = fMain.Whiteboard._DispatchSettings.bServeCustomWeb;
            chkWebHideLogo.Checked = fMain.Whiteboard._DispatchSettings.bWebHideLogo;
            chkPasswordProtectWebsite.Checked = fMain.Whiteboard._DispatchSettings.bWebPasswordProtect;
            chkPasswordProtectMacros.Checked = fMain.Whiteboard._DispatchSettings.bWebMacroProtect;
            txtWebsitePassword.Text = fMain.Whiteboard._DispatchSettings.sWebPassword;
            chkWebMacroEnable.Checked = fMain.Whiteboard._DispatchSettings.bWebMacroEnable;
            txtMacroPassword.Text = fMain.Whiteboard._DispatchSettings.sMacroPassword;
            chkWebUnsecuredLocal.Checked = fMain.Whiteboard._DispatchSettings.bWebUnsecuredLocal;
            txtWebUnsecuredAddrPrefix.Text = fMain.Whiteboard._DispatchSettings.sUnsecuredLocalPrefix;

            // The compact and disable options for the control pad are separate checkboxes, each
            // copied as stored.
            chkWebCompactControlPad.Checked = fMain.Whiteboard._DispatchSettings.bWebCompactControlPad;
            chkWebDisableControlPad.Checked = fMain.Whiteboard._DispatchSettings.bWebDisableControlPad;
            // The field name iWebSessionTimout is used exactly as the settings class spells it.
            numWebSessionTimeout.Value = fMain.Whiteboard._DispatchSettings.iWebSessionTimout;

            //Sound/Chime
            chkEliminateRedundantEvents.Checked = fMain.Whiteboard._DispatchSettings.bEliminateRedundantEvents;
            chkSoundSpamPrevent.Checked = fMain.Whiteboard._DispatchSettings.bPreventSoundSpam;
            numSoundSpamDelay.Value = fMain.Whiteboard._DispatchSettings.SoundSpamDelay;
            chkSoundSpamSameOnly.Checked = fMain.Whiteboard._DispatchSettings.bPreventSameSoundOnly;
            chkSoundPreventTimespan.Checked = fMain.Whiteboard._DispatchSettings.bSoundPreventTimespan;
            // DateTimePicker.Value throws when the time lies outside MinDate..MaxDate, so both
            // stored times must fall in that range.
            dtSoundPreventBefore.Value = fMain.Whiteboard._DispatchSettings.tSoundPreventBefore;
            dtSoundPreventAfter.Value = fMain.Whiteboard._DispatchSettings.tSoundPreventAfter;

            //Logging
            chkLoggingStatus.Checked = fMain.Whiteboard._DispatchSettings.bLoggingStatus;
            chkLoggingNotes.Checked = fMain.Whiteboard._DispatchSettings.bLoggingNotes;
            chkLoggingAlerts.Checked = fMain.Whiteboard._DispatchSettings.bLoggingAlerts;
            chkLoggingRemote.Checked = fMain.Whiteboard._DispatchSettings.bLoggingRemote;
            chkTTSAnnounceWebRequests.Checked = fMain.Whiteboard._DispatchSettings.bTTSAnnounceWebRequests;

            //Images
            chkEnableImagePanel.Checked = fMain.Whiteboard._DispatchSettings.bEnableImagePanel;
            chkLogImageRefresh.Checked = fMain.Whiteboard._DispatchSettings.bLogImageRefresh;
            txtImage1URL.Text = fMain.Whiteboard._DispatchSettings.Image1URL;
            txtImage2URL.Text = fMain.Whiteboard._DispatchSettings.Image2URL;
            txtImage3URL.Text = fMain.Whiteboard._DispatchSettings.Image3URL;
            txtImage4URL.Text = fMain.Whiteboard._DispatchSettings.Image4URL;
            chkEnable4ImageMode.Checked = fMain.Whiteboard._DispatchSettings.bEnable4ImageMode;
            chkImageCache.Checked = fMain.Whiteboard._DispatchSettings.bCacheImages;
            chkTimestampLocalImages.Checked = fMain.Whiteboard._DispatchSettings.bTimestampLocalImages;
            chkTimestampWebImages.Checked = fMain.Whiteboard._DispatchSettings.bTimestampWebImages;
            numPicEmailDelay.Value = fMain.Whiteboard._DispatchSettings.iTrigPicEmailDelay;
            numImageHistoryCount.Value = fMain.Whiteboard._DispatchSettings.ImageHistoryCount;
            numImageRefreshRate.Value = fMain.Whiteboard._DispatchSettings.ImageRefreshRate;
            chkImage1Autostill.Checked = fMain.Whiteboard._DispatchSettings.bImage1Autostill;
            chkImage2Autostill.Checked = fMain.Whiteboard._DispatchSettings.bImage2Autostill;
            chkImage3Autostill.Checked = fMain.Whiteboard._DispatchSettings.bImage3Autostill;
            chkImage4Autostill.Checked = fMain.Whiteboard._DispatchSettings.bImage4Autostill;
            txtAutostill_BaseDir.Text = fMain.Whiteboard._DispatchSettings.sAHPAutostillBasedir;
            chkASAP1.Checked = fMain.Whiteboard._DispatchSettings.bImage1ASAP;
            chkASAP2.Checked = fMain.Whiteboard._DispatchSettings.bImage2ASAP;
            chkASAP3.Checked = fMain.Whiteboard._DispatchSettings.bImage3ASAP;
            chkASAP4.Checked = fMain.Whiteboard._DispatchSettings.bImage4ASAP;
            chkImgHistory1.Checked = fMain.Whiteboard._DispatchSettings.bImgHistory1;
            chkImgHistory2.Checked = fMain.Whiteboard._DispatchSettings.bImgHistory2;
            chkImgHistory3.Checked = fMain.Whiteboard._DispatchSettings.bImgHistory3;
            chkImgHistory4.Checked = fMain.Whiteboard._DispatchSettings.bImgHistory4;
            numImage1Interval.Value = fMain.Whiteboard._DispatchSettings.iImage1RefreshInterval;
            numImage2Interval.Value = fMain.Whiteboard._DispatchSettings.iImage2RefreshInterval;
            numImage3Interval.Value = fMain.Whiteboard._DispatchSettings.iImage3RefreshInterval;
            numImage4Interval.Value = fMain.Whiteboard._DispatchSettings.iImage4RefreshInterval;
            numImageViewerRefresh.Value = fMain.Whiteboard._DispatchSettings.iImageViewerRefreshRate;
            // The if/else is equivalent to assigning the stored flag directly, and so is the same
            // form on the next line.
            if (fMain.Whiteboard._DispatchSettings.bImageViewerStayOnTop) this.chkImageViewerSOT.Checked = true; else this.chkImageViewerSOT.Checked = false;
            if (fMain.Whiteboard._DispatchSettings.bImageViewerZoom2x) this.chkImageViewerZoom.Checked = true; else this.chkImageViewerZoom.Checked = false;

            // Misc
            txtExternalNote.Text = fMain.Whiteboard._DispatchSettings.sExternalNotes;
            chkNotesFileIsCSV.Checked = fMain.Whiteboard._DispatchSettings.bExternalNoteIsCSV;
            chkNotesFileReverse.Checked = fMain.Whiteboard._DispatchSettings.bExternalNoteReverse;
            chkConnectToEventServer.Checked = fMain.Whiteboard._DispatchSettings.bConnectToEventServer;
            txtX10dServer.Text = fMain.Whiteboard._DispatchSettings.strX10EventServerIP;
            numX10dPort.Value = fMain.Whiteboard._DispatchSettings.iX10EventServerPort;
            chkEventServerReconnect.Checked = fMain.Whiteboard._DispatchSettings.bEventServerReconnect;
            numEventServerReconnectMins.Value = fMain.Whiteboard._DispatchSettings.iEventServerReconnectMins;
            chkFloodProtectEnable.Checked = fMain.Whiteboard._DispatchSettings.bFloodProtect;
            numFloodProtectCount.Value = fMain.Whiteboard._DispatchSettings.iFloodCount;
            numFloodProtectSecs.Value = fMain.Whiteboard._DispatchSettings.iFloodSecs;
            // Setting Text to the stored name selects the matching entry, since this list holds
            // macro names as strings. A name that is not listed stays as plain text.
            ddlFloodProtectMacro.Text = fMain.Whiteboard._DispatchSettings.sFloodAlertMacroName;
            chkHttpVariableAccess.Checked = fMain.Whiteboard._DispatchSettings.bHttpVariableAccess;

            // Populate lists
            lvTriggers.Items.Clear();
            // The trigger view was cleared just above, so a null list leaves it empty. Each
            // trigger becomes a row through TriggerItem.
            if (fMain.Whiteboard._DispatchSettings.TriggerList != null)
            {
                foreach (DispatchTrigger t in fMain.Whiteboard._DispatchSettings.TriggerList)
                    lvTriggers.Items.Add(TriggerItem(t));
            }

            // Web alerts are added through WebAlertItem in stored order when the list is present.
            if (fMain.Whiteboard._DispatchSettings.WebAlerts != null)
            {
                foreach (WebAlert w in fMain.Whiteboard._DispatchSettings.WebAlerts)
                    lvCustomAlerts.Items.Add(WebAlertItem(w));
            }

            // These list helpers run after all scalar settings are loaded.
            PopulateChimeLists();
            PopulateChimeAppLists();
            PopulateSkinLists();

            //TTS
            try
            {
                // Speech settings and voice enumeration share one try block. Any failure,
                // including the speech COM objects being unavailable, goes to the catch below.
                chkTTSEnable.Checked = fMain.Whiteboard._DispatchSettings.bTTSEnable;
                chkTTSAnnounceWeatherAlerts.Checked = fMain.Whiteboard._DispatchSettings.bTTSAnnounceWeatherAlerts;
                chkTTSAnnounceWebAlerts.Checked = fMain.Whiteboard._DispatchSettings.bTTSAnnounceWebalerts;
                // Only the rates 0, -2 and -4 check a speed button. Any other rate leaves these
                // three as the designer set them.
                if (fMain.Whiteboard._DispatchSettings.TTSVoiceRate == 0) this.rbSpeechNormal.Checked = true;
                if (fMain.Whiteboard._DispatchSettings.TTSVoiceRate == -2) this.rbSpeechSlow.Checked = true;
                if (fMain.Whiteboard._DispatchSettings.TTSVoiceRate == -4) this.rbSpeechStoned.Checked = true;

                // Creates a speech voice through the SpeechLib COM interop and lists the installed
                // voices.
                SpeechLib.SpVoice tts = new SpeechLib.SpVoiceClass();
                SpeechLib.ISpeechObjectTokens voices = tts.GetVoices("", "");
                // Descriptions are added in token order, so the stored iTTSVoice value is an index
                // into this same order.
                for (int i = 0; i < voices.Count; i++) ddlTTSVoices.Items.Add(voices.Item(i).GetDescription(0));
                // With three voices installed, a stored index of 2 selects the third voice, while
                // 3 or more leaves no voice selected.
                if (fMain.Whiteboard._DispatchSettings.iTTSVoice < voices.Count) ddlTTSVoices.SelectedIndex = fMain.Whiteboard._DispatchSettings.iTTSVoice;
            }
            catch
            {
                // Turning off and disabling the checkbox stops the user from enabling speech when
                // the voices could not be read.
                chkTTSEnable.Checked = false;
                chkTTSEnable.Enabled = false;
            }

            // These are loaded after the speech block, so a speech failure does not affect them.
            chkLiveMiniStats.Checked = fMain.Whiteboard._DispatchSettings.bShowMiniStats;
            chkRedock.Checked = fMain.Whiteboard._DispatchSettings.bRedock;

            // Beginner mode removes seven tabs after all their controls have already been filled,
            // so the hidden settings still hold their loaded values.
            if (fMain.Whiteboard._DispatchSettings.BeginnerMode)
            {
                this.tabControl1.TabPages.Remove(tabPage13); //macros
                this.tabControl1.TabPages.Remove(tabPage10); //web server
                this.tabControl1.TabPages.Remove(tabPage12); //apps
                this.tabControl1.TabPages.Remove(tabPage8); //web alerts
                this.tabControl1.TabPages.Remove(tabPage7); //misc
                this.tabControl1.TabPages.Remove(tabPage5); //power
                this.tabControl1.TabPages.Remove(tabPage14); //schedules
                // The Tag "A" and the link text mark that the link now offers a switch to advanced
                // mode.
                lnkBeginnerAdvanced.Tag = "A";
                lnkBeginnerAdvanced.Text = "Switch to Advanced Mode";
            }
        }



        /// <summary>
        /// The Load handler is empty; all setup happens in the constructor above.
        /// </summary>
        private void fSettings_Load(object sender, System.EventArgs e)
        {

        }
    }
}
