/*
 * Turns X10 events and Windows power changes into alerts, and keeps the form's indicators and
 * timers in step with the settings. ActiveHome_RecvAction stamps each received event and hands it
 * to X10CommandReceived. That method filters repeats and floods, logs the event, and matches it to
 * a trigger. It runs the trigger's hardwired actions and, while armed, either dispatches at once
 * through DispatchTriggerAlert or adds the trigger to PendingTriggers for the alert timer.
 * Indicate moves indicator state onto the UI thread and, for the arm indicator, resets the shared
 * Whiteboard session state. The menu items' Checked flags are the switches the other methods read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Security.Principal;
using SpeechLib;

using System.Media;
using System.Xml.Schema;
using System.Xml.Serialization;

using X10Dispatch.Classes;

using Microsoft.Win32;

namespace X10Dispatch
{
	public partial class fMain : System.Windows.Forms.Form
    {
        
        //called after resuming from hibernation or standby, or when power status changes
        private void SystemEvents_PowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            // This flag combines the power-monitor setting, the Twitter setting and the Twitter
            // menu switch. It gates every power tweet below, but the power emails and the launch
            // commands do not read it.
            bool bTweetPowerEvents = true;

            if (!Whiteboard._DispatchSettings.bMonitorPower)
                bTweetPowerEvents = false;
            if (!Whiteboard._DispatchSettings.TwitterEnabled || mnuiDisableTwitter.Checked)
                bTweetPowerEvents = false;

            // Resume and StatusChange tweet only while armed. Suspend tweets whenever the flag
            // allows, armed or not, and ignores bPowerSendOnlyOffOn.
            switch (e.Mode) {
                case Microsoft.Win32.PowerModes.Resume:
                    // The resume tweet counts as a detailed message, so bPowerSendOnlyOffOn
                    // suppresses it. The Twitter checks after it repeat conditions already folded
                    // into the flag.
                    if (Whiteboard.bArmed && bTweetPowerEvents && !Whiteboard._DispatchSettings.bPowerSendOnlyOffOn &&
                        Whiteboard._DispatchSettings.TwitterEnabled && !mnuiDisableTwitter.Checked)
                        TweetMessage("System Resume!");

                    break;
                case Microsoft.Win32.PowerModes.StatusChange:
                    //Get Power Line Status Info
                    SystemPowerStatus pwrstatus;
                    // The struct is filled with the current AC line state and battery percentage.
                    // StatusChange can arrive many times with the same line state, so bPowerOK is
                    // what tells a new outage or restore from a repeat.
                    GetSystemPowerStatus(out pwrstatus);

                    if (pwrstatus.ACLineStatus == _ACLineStatus.Offline)
                    {
                        
                        // This detailed tweet fires only on repeated offline reports, because
                        // bPowerOK is still true on the first report of an outage. Example: the
                        // first report tweets "Power Offline!" and clears bPowerOK. Later reports
                        // at 80% and 75% then tweet "Power Offline! Battery life 80%" and "...
                        // 75%".
                        if (Whiteboard.bArmed && !Whiteboard.bPowerOK && bTweetPowerEvents && !Whiteboard._DispatchSettings.bPowerSendOnlyOffOn &&
                            Whiteboard._DispatchSettings.TwitterEnabled && !mnuiDisableTwitter.Checked)
                            TweetMessage("Power Offline! Battery life " + pwrstatus.BatteryLifePercent.ToString() + "%");
                        
                        // Only the first offline report after power was good runs this block. It
                        // clears bPowerOK at its end, so a string of status changes during one
                        // outage alerts once.
                        if (Whiteboard.bPowerOK)
                        {
                            // The short outage tweet ignores bPowerSendOnlyOffOn. With that
                            // setting on, only these one-time off and on messages are tweeted.
                            if (Whiteboard.bArmed && bTweetPowerEvents && 
                                Whiteboard._DispatchSettings.TwitterEnabled && !mnuiDisableTwitter.Checked)
                                TweetMessage("Power Offline!");

                            // The outage email needs the system armed, the power-email menu switch
                            // off and bPowerSendEmail set. Neither the Twitter settings nor
                            // bMonitorPower affect it.
                            if (!mnuiDisablePowerEmails.Checked && Whiteboard.bArmed && Whiteboard._DispatchSettings.bPowerSendEmail)
                            {
                                SendEmailAlert("x10disp PowerAlert","The Power has gone out.",false);
                                
                            }
                            // The failure command runs armed or disarmed, and regardless of the
                            // tweet and email switches. An empty command string skips it.
                            if (Whiteboard._DispatchSettings.bLaunchOnPowerFailure && Whiteboard._DispatchSettings.LaunchCommandOnPowerFail.Length > 0)
                            {
                                Process pFilePower = new Process();
                                pFilePower.StartInfo.FileName = Whiteboard._DispatchSettings.LaunchCommandOnPowerFail;
                                pFilePower.Start();
                            }
                            // This is cleared after the alerts and launch have run. The next
                            // offline report then takes the repeated-status path above.
                            Whiteboard.bPowerOK = false;

                        }
                    
                    
                    
                    }
                    else if (pwrstatus.ACLineStatus == _ACLineStatus.Online)
                    {

                        // This mirrors the offline case: detailed online tweets come only from
                        // repeated online reports after the restore was handled. Battery charging
                        // updates, for example, arrive as such reports.
                        if (Whiteboard.bArmed && Whiteboard.bPowerOK && bTweetPowerEvents && !Whiteboard._DispatchSettings.bPowerSendOnlyOffOn &&
                            Whiteboard._DispatchSettings.TwitterEnabled && !mnuiDisableTwitter.Checked)
                            TweetMessage("Power is Online! Battery life " + pwrstatus.BatteryLifePercent.ToString() + "%");
                        
                        // Only the first online report after an outage runs this block. It sets
                        // bPowerOK again at its end, so a restore alerts once.
                        if (!Whiteboard.bPowerOK)
                        {
                            // The short restore tweet is sent as the outage tweet is, whatever
                            // bPowerSendOnlyOffOn says.
                            if (Whiteboard.bArmed && bTweetPowerEvents && 
                                Whiteboard._DispatchSettings.TwitterEnabled && !mnuiDisableTwitter.Checked)
                                TweetMessage("Power is Online!");

                            // The restore email depends on bPowerSendEmail, as the outage email does.
                            if (!mnuiDisablePowerEmails.Checked && Whiteboard.bArmed && Whiteboard._DispatchSettings.bPowerSendEmail)
                            {
                                SendEmailAlert("x10disp PowerAlert", "The Power has returned.",false);
                                mnuiDisablePowerEmails.Checked = true;
                            }
                            // As with the failure command, the restore command runs whether or not
                            // the system is armed.
                            if (Whiteboard._DispatchSettings.bLaunchOnPowerRestore && Whiteboard._DispatchSettings.LaunchCommandOnPowerRestore.Length > 0)
                            {
                                Process pFilePower = new Process();
                                pFilePower.StartInfo.FileName = Whiteboard._DispatchSettings.LaunchCommandOnPowerRestore;
                                pFilePower.Start();
                            }
                    
                            // Set last, so repeated online reports fall through to the
                            // battery-level path above.
                            Whiteboard.bPowerOK = true;
                        }
                    
                    
                    }
                    else
                    { //SystemStateUnknown
                    
                    
                    }
                
                
                
                break;
                // The suspend tweet depends on the flag alone, so it is sent even while disarmed.
                case Microsoft.Win32.PowerModes.Suspend:
                    if (bTweetPowerEvents)
                        TweetMessage("System Suspending!");
                    break;
            }
        }

        /// <summary>
        /// Every caller goes through this method to change an indicator, and arm/disarm also
        /// happens here. A combination not handled below leaves the indicator unchanged. ArmStatus
        /// with Green is one such case.
        /// </summary>
        public void Indicate(Indicator ind, IndicatorStatus indstat)
        {
            // ledArmed's handle belongs to the form's thread. A call from another thread is
            // re-sent through Invoke, which runs this same method on the UI thread and waits for
            // it before returning.
            if (ledArmed.InvokeRequired) {
                SetIndicate esi = new SetIndicate(this.Indicate);
                Invoke(esi, new object[] { ind, indstat });
            }
            else {
                if (ind == Indicator.ArmStatus) {
                    // Arming starts a clean session. It discards queued alerts and the alert list,
                    // resets the session statistics and Twitter count, and records the arm time.
                    // It stops both timers, so the arm countdown that led here is not left
                    // running.
                    if (indstat == IndicatorStatus.Red) {
                        Whiteboard.QACollection = new QueuedAlertCollection();
                        lvAlertsRaised.Items.Clear();
                        Whiteboard._DispatchStatistics.CurrentTwitterMessagesSent = 0;
                        Whiteboard._DispatchStatistics.ResetCurrentStats();
                        Whiteboard._DispatchStatistics.SystemArmTime = DateTime.Now;
                        Whiteboard.sQueuedTwitterAlert = "";
                        timerAlert.Enabled = false;
                        timerArm.Enabled = false;
                        Whiteboard.bArmed = true;
                        ledArmed.Image = picRed.Image;
                        if (Whiteboard._DispatchSettings.bEnableBalloonTips)
                            Whiteboard.sysTray.ShowBalloonTip("The system has been armed.", NotifyIconBalloonIconFlags.NIIF_INFO, "X10 Dispatcher", 5000);
                        LogStatus("System Armed.");
                    }
                    if (indstat == IndicatorStatus.FlashingRed) {
                        // The arm countdown is numArmDelay seconds turned into milliseconds: a
                        // value of 30 gives 30000. The same control also sets the alert delay
                        // below.
                        timerArm.Interval = Decimal.ToInt16(numArmDelay.Value) * 1000;
                        timerArm.Enabled = true;
                        ledArmed.Image = picRedFlash.Image;
                    }
                    if (indstat == IndicatorStatus.Grey) {
                        // Disarming drops triggers still waiting for the alert delay, clears the
                        // alert history and the Twitter session count, and greys all three alert
                        // LEDs. Unlike arming, it keeps QACollection and the alert list.
                        Whiteboard.PendingTriggers = new DispatchTriggers();
                        Whiteboard._DispatchStatistics.CurrentTwitterMessagesSent = 0;
                        Whiteboard.sQueuedTwitterAlert = "";
                        Whiteboard._AlertHistory.Clear();
                        timerAlert.Enabled = false;
                        timerArm.Enabled = false;
                        Whiteboard.bArmed = false;
                        ledArmed.Image = picGrey.Image;
                        ledAlertsRaised.Image = picGrey.Image;
                        ledAlertsDispatched.Image = picGrey.Image;
                        if (Whiteboard._DispatchSettings.bEnableBalloonTips)
                            Whiteboard.sysTray.ShowBalloonTip("The system has been disarmed.", NotifyIconBalloonIconFlags.NIIF_INFO, "X10 Dispatcher", 5000);
                        LogStatus("System Disarmed.");
                    }

                }
                if (ind == Indicator.AlertsRaised) {
                    if (indstat == IndicatorStatus.Red) {
                        ledAlertsRaised.Image = picRed.Image;
                    }
                    // Starts the alert-delay countdown with numArmDelay seconds, so 10 gives 10000
                    // ms. X10CommandReceived asks for this only while timerAlert is off, so later
                    // triggers do not restart the countdown.
                    if (indstat == IndicatorStatus.FlashingRed) {
                        ledAlertsRaised.Image = picRedFlash.Image;
                        timerAlert.Interval = Decimal.ToInt16(numArmDelay.Value) * 1000;
                        timerAlert.Enabled = true;
                    }
                    if (indstat == IndicatorStatus.Grey)
                        ledAlertsRaised.Image = picGrey.Image;

                }
                if (ind == Indicator.AlertsDispatched) {
                    if (indstat == IndicatorStatus.Red) {
                        // A successful dispatch clears the queued Twitter alert text. FlashingRed
                        // below only changes the image and balloon and leaves that text in place.
                        Whiteboard.sQueuedTwitterAlert = "";
                        ledAlertsDispatched.Image = picRed.Image;
                        if (Whiteboard._DispatchSettings.bEnableBalloonTips)
                            Whiteboard.sysTray.ShowBalloonTip("Alerts have been dispatched.", NotifyIconBalloonIconFlags.NIIF_WARNING, "X10 Dispatcher", 5000);
                    }
                    if (indstat == IndicatorStatus.FlashingRed) {
                        ledAlertsDispatched.Image = picRedFlash.Image;
                        if (Whiteboard._DispatchSettings.bEnableBalloonTips)
                            Whiteboard.sysTray.ShowBalloonTip("Unable to dispatch alerts, they will be queued.", NotifyIconBalloonIconFlags.NIIF_WARNING, "X10 Dispatcher", 5000);
                    }
                    if (indstat == IndicatorStatus.Grey)
                        ledAlertsDispatched.Image = picGrey.Image;

                }
                // The configuration indicators only swap images. TwitterConfigured alone also
                // accepts Red; the ping and email indicators take Green or Grey.
                if (ind == Indicator.TwitterConfigured) {
                    if (indstat == IndicatorStatus.Green) {
                        ledTwitterConfigured.Image = picGreen.Image;
                    }
                    if (indstat == IndicatorStatus.Grey) {
                        ledTwitterConfigured.Image = picGrey.Image;
                    }
                    if (indstat == IndicatorStatus.Red) {
                        ledTwitterConfigured.Image = picRed.Image;
                    }
                }
                if (ind == Indicator.TwitterPingConfigured) {
                    if (indstat == IndicatorStatus.Green) {
                        ledTwitterPingConfigured.Image = picGreen.Image;
                    }
                    if (indstat == IndicatorStatus.Grey) {
                        ledTwitterPingConfigured.Image = picGrey.Image;
                    }
                }
                if (ind == Indicator.EmailConfigured) {
                    if (indstat == IndicatorStatus.Green) {
                        ledEmailConfig.Image = picGreen.Image;
                    }
                    if (indstat == IndicatorStatus.Grey) {
                        ledEmailConfig.Image = picGrey.Image;
                    }
                
                }
 
            }
        }

        private void X10CommandReceived(object bszRecv, object vParm1, object vParm2, DateTime eventTime)
        {
            // All three inputs are lowered before any comparison. This is what lets the repeat
            // checks against the stored last event work regardless of the case the receiver sends.
            string sTransport = bszRecv.ToString().ToLower();
            string sDevice = vParm1.ToString().ToLower();
            string sCmd = vParm2.ToString().ToLower();
            // Flood and repeat handling apply only to the "recvrf" transport. Every other
            // transport goes straight to statistics and trigger matching.
            if (Whiteboard._DispatchSettings.bFloodProtect)
            {
                //if its an x10 event, check for flooding before logging event.
                if (sTransport == "recvrf")
                {
                    // Example with iFloodSecs 5 and iFloodCount 3. An event at 0 s becomes the
                    // reference. Identical events at 1, 2 and 3 s raise the count to 1, 2 and 3,
                    // and the third runs the flood macro. A different device or command resets the
                    // count.
                    if (sDevice == Whiteboard.sLastDeviceCode && sCmd == Whiteboard.sLastCommand)
                    {
                        // The window is measured from dtLastEventTime. That value changes only
                        // when an event passes as new, so a burst is timed from its first event,
                        // not from the latest repeat.
                        if (eventTime.Subtract(Whiteboard.dtLastEventTime) <= TimeSpan.FromSeconds(Whiteboard._DispatchSettings.iFloodSecs))
                        {
                            // The count is pre-incremented and then reset after the macro, so a
                            // continuing burst runs the macro again after every iFloodCount
                            // further repeats.
                            if (++Whiteboard.iFloodCount >= Whiteboard._DispatchSettings.iFloodCount)
                            {
                                LogStatus("Flooding Detected! Running Flood Macro : " + Whiteboard._DispatchSettings.sFloodAlertMacroName);
                                // A flood macro name that is not found still logs the message and
                                // resets the count; only the macro run is skipped.
                                DispatchMacro m = Whiteboard._DispatchMacros.Find(Whiteboard._DispatchSettings.sFloodAlertMacroName);
                                if (m != null)
                                {
                                    m.MacroItem.PerformMacro("EVENT," + sTransport + "," + sDevice + "," + sCmd);
                                }
                                Whiteboard.iFloodCount = 0;
                            }
                        }
                    }
                    else
                        Whiteboard.iFloodCount = 0;  //this event doesnt match last one
                }

                //log it to the event viewer

                if (!Whiteboard._DispatchSettings.bEliminateRedundantEvents)
                {

                    // Without elimination, a repeat inside the window is logged as a raw event and
                    // the method returns. It then adds no statistics and fires no trigger. An
                    // identical event outside the window, as at 6 s in the example, becomes the
                    // new reference and goes on.
                    if (sTransport == "recvrf")
                    {
                        if (sDevice == Whiteboard.sLastDeviceCode && sCmd == Whiteboard.sLastCommand)
                        {
                            if (eventTime.Subtract(Whiteboard.dtLastEventTime) <= TimeSpan.FromSeconds(Whiteboard._DispatchSettings.iFloodSecs))
                            {
                                LogX10Command(sTransport, sDevice, sCmd, eventTime);
                                return;
                            }
                        }
                        // New reference event for both repeat checks. Because the flood counter
                        // restarts here, a burst's counting begins from this event.
                        Whiteboard.sLastTransport = sTransport;
                        Whiteboard.sLastDeviceCode = sDevice;
                        Whiteboard.sLastCommand = sCmd;
                        Whiteboard.dtLastEventTime = eventTime;
                        Whiteboard.iFloodCount = 0;
                    }
                }
            }

            if (Whiteboard._DispatchSettings.bEliminateRedundantEvents)
            {
                //then we'll eliminate all redundant events regardless of flood config
                //this achieves a kind of level-based flood protection
                if (sTransport == "recvrf")
                {
                    // With elimination on, repeats are dropped silently, without logging. The
                    // window is iFloodSecs when flood protection is on, otherwise 2 seconds.
                    // Example without flood protection: events at 0 s and 1.5 s keep only the
                    // first; one at 2.5 s passes and becomes the reference.
                    if (sDevice == Whiteboard.sLastDeviceCode && sCmd == Whiteboard.sLastCommand)
                    {
                        if (Whiteboard._DispatchSettings.bFloodProtect)
                        {
                            if (eventTime.Subtract(Whiteboard.dtLastEventTime) <= TimeSpan.FromSeconds(Whiteboard._DispatchSettings.iFloodSecs))
                                return;
                        }
                        else
                        {
                            if (eventTime.Subtract(Whiteboard.dtLastEventTime) <= TimeSpan.FromSeconds(2.0))
                                return;
                        }
                    }
                    // The same reference update as in the flood-protection branch above. Only events
                    // that pass the repeat check reach this point.
                    Whiteboard.sLastTransport = sTransport;
                    Whiteboard.sLastDeviceCode = sDevice;
                    Whiteboard.sLastCommand = sCmd;
                    Whiteboard.dtLastEventTime = eventTime;
                    Whiteboard.iFloodCount = 0;  //this event doesnt match last one
                }

            }
            // Only events that survived the repeat filtering are counted and matched to triggers.
            Whiteboard._DispatchStatistics.TotalEventsHeard += 1;

            // Logging rule: without friendly names every event is logged raw here. With friendly
            // names, a matched event is logged with its alert text further down. An unmatched one
            // is logged raw unless bUseOnlyFriendlyNames is set.
            if (!Whiteboard._DispatchSettings.bUseFriendlyX10Names)
                LogX10Command(sTransport, sDevice, sCmd, eventTime);

            DispatchTrigger d = Whiteboard._DispatchSettings.TriggerList.Find(sTransport, sDevice, sCmd);

            if (d == null)
            {
                if (Whiteboard._DispatchSettings.bUseFriendlyX10Names)
                {
                    if(!Whiteboard._DispatchSettings.bUseOnlyFriendlyNames)
                        LogX10Command(sTransport, sDevice, sCmd, eventTime);
                }
            }

            if (d != null)
            {
                // The found trigger is compared again, case-insensitively, with the lowered
                // inputs, and only a full match on all three fields goes on.
                if (sTransport.ToLower() == d.Transport.ToLower() && sDevice.ToLower() == d.DeviceCode.ToLower() 
                    && sCmd.ToLower() == d.Command.ToLower())
                {
                    Whiteboard._DispatchStatistics.TotalTriggersHeard += 1;

                    // Lifetime per-event statistics. The returned object is kept so
                    // DispatchTriggerAlert can add tweet and email counts to the same entry.
                    EventStatistic evstat = Whiteboard._DispatchStatistics.EventStatisticsTotal.IncrementStat(sTransport, sDevice, sCmd, d.AlertMessage, true, false, false);

                    string sAlert;

                    // Parameter substitution is skipped when no variables are defined, and the
                    // alert text is used as stored.
                    if (Whiteboard.Variables.Count == 0)
                        sAlert = d.AlertMessage;
                    else
                        sAlert = Util.SubstituteParams(d.AlertMessage);

                    if (Whiteboard._DispatchSettings.bUseFriendlyX10Names)
                        LogFriendlyX10Command(sTransport, sDevice, sCmd, eventTime, sAlert);

                    try
                    {
                        // DoEvents lets pending window messages run before the chime starts. Any
                        // exception from sound handling is swallowed, so a bad sound file never
                        // stops the trigger.
                        if (!mnuiDisableSounds.Checked && d.ChimeSound.Trim().Length > 0)  
                        {
                            Application.DoEvents();
                            HandleSound(d.ChimeSound);
                        }
                    }
                    catch
                    {
                    }
                    
                    // Hardwired actions run on every matching event, armed or disarmed.
                    // Placeholders in RunCommand are substituted on each run.
                    if (d.HardwiredCommand)
                    {
                        if (d.RunCommand.Trim().Length > 0 && !mnuiDisableFileLaunch.Checked)
                        {
                            Util.LaunchCommandLine(Util.SubstituteParams(d.RunCommand));
                             
                        }

                        //AppControl
                        if ((d.ExtAppWindowTitle.Length > 0 || d.ExtAppWindowClass.Length > 0) && d.ExtAppFeatureID > 0)
                        {
                            try
                            {

                                // When both title and class are set, the class lookup runs last
                                // and its result replaces the title lookup's.
                                int iFoundWindow = 0;
                                if (d.ExtAppWindowTitle.Length > 0)
                                    iFoundWindow = ExtAppControl.FindWindow(null, d.ExtAppWindowTitle);
                                if (d.ExtAppWindowClass.Length > 0)
                                    iFoundWindow = ExtAppControl.FindWindow(d.ExtAppWindowClass, null);

                                if (iFoundWindow == 0)  //couldnt find the window
                                {
                                    if (d.ExtAppWindowTitle.Length > 0)
                                        LogStatus("AppControl could not find a window with the title " + d.ExtAppWindowTitle);
                                    if (d.ExtAppWindowClass.Length > 0)
                                        LogStatus("AppControl could not find a window with the class " + d.ExtAppWindowClass);
                                    // This return leaves X10CommandReceived entirely. The macro,
                                    // the standalone action and, while armed, the alert dispatch
                                    // are all skipped for this event.
                                    return;
                                }
                                // ExtAppFeatureID is passed as WM_COMMAND's wParam, which selects
                                // the target application's command.
                                ExtAppControl.SendMessage(iFoundWindow, ExtAppControl.WM_COMMAND, d.ExtAppFeatureID, 0);

                            }
                            catch (Exception ee)
                            {
                                LogStatus("Error Encountered invoking ExtAppFeature.");
                            }
                        }

                        // The macro gets a context string built from the lowered inputs. For
                        // transport "recvrf", device "a1" and command "on" it is
                        // "EVENT,recvrf,a1,on".
                        if (d.MacroName.Length > 0)
                        {
                            LogStatus("Executing Macro : " + d.MacroName);
                            DispatchMacro m = Whiteboard._DispatchMacros.Find(d.MacroName);
                            if (m != null)
                            {
                                m.MacroItem.PerformMacro("EVENT," + sTransport + "," + sDevice + "," + sCmd);
                            }
                        }
                        if (d.StandaloneAction.Length > 0)
                        {
                            // Standalone actions are found inside the macro named "Standalone
                            // Actions". If that macro or the named action is missing, nothing runs
                            // and nothing is logged beyond the message.
                            DispatchMacro m = Whiteboard._DispatchMacros.Find("Standalone Actions");
                            if (m != null)
                            {
                                LogStatus("Executing Standalone Action : " + d.StandaloneAction);
                                DispatchAction da = m.MacroItem.Find(d.StandaloneAction);
                                if (da != null)
                                {
                                    da.PerformAction("EVENT," + sTransport + "," + sDevice + "," + sCmd);
                                }
                            }
                        }

                    }

                    // Only armed events reach alert dispatch. Chime-only triggers are dispatched
                    // at once and skip the delay entirely.
                    if (Whiteboard.bArmed)
                    {
                        // Counts the event in the current armed-session statistics. The
                        // per-trigger email limit in DispatchTriggerAlert reads these counts.
                        EventStatistic evstat2 = Whiteboard._DispatchStatistics.EventStatisticsCurrent.IncrementStat(sTransport, sDevice, sCmd, d.AlertMessage, true, false, false);

                        // The dispatched sound plays here for every non-chime trigger, before the
                        // delay decision. It is heard even when the alert is only being queued.
                        if (!d.ChimeOnly)
                            HandleSound(Whiteboard._DispatchSettings.sAlertDispatchedWav);
                        //play chime for no delay, or for chime only triggers
                        if (numArmDelay.Value == 0 || (d.ChimeOnly))
                            DispatchTriggerAlert(d, sAlert, evstat, evstat2, sTransport, sDevice, sCmd);
                        else
                        {
                            if (!d.ChimeOnly)
                            {
                                HandleSound(Whiteboard._DispatchSettings.sDelayedAlertWarningWav);
                                // Only the trigger itself is queued. The substituted alert text
                                // and the two statistic objects computed above are not kept with
                                // it.
                                Whiteboard.PendingTriggers.Add(d);
                                //if this is the first trigger we'll hit the timer
                                if (!timerAlert.Enabled)
                                    Indicate(Indicator.AlertsRaised, IndicatorStatus.FlashingRed);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches an armed trigger's alert: at once from X10CommandReceived, or from
        /// timerAlert_Tick when the alert delay ends.
        /// </summary>
        private void DispatchTriggerAlert(DispatchTrigger d, string sAlert, EventStatistic evstat, EventStatistic evstat2, string sTransport, string sDevice, string sCmd)
        {
                            // Chime-only triggers skip the tweet, email, logging and queueing, and
                            // go straight to the command, launch file, AppControl, macro and
                            // standalone action below.
                            if (!d.ChimeOnly)
                            {
                                // The alert is stamped with source "X10" and the dispatch time.
                                // Its consumed flags, set below, decide whether it is queued.
                                QueuedAlert qa = new QueuedAlert(sAlert, "X10", DateTime.Now);

                                Indicate(Indicator.AlertsRaised, IndicatorStatus.Red);
                                //we wont send tweets for ChimeOnly Events

                                //if tweet it.
                                if (!mnuiDisableTwitter.Checked && Whiteboard._DispatchSettings.TwitterEnabled)
                                {//Twitter Enabled
                                    // With TwitterLimitEnabled set, a tweet is sent only while the
                                    // session count is below TwitterLimitCount; past it the limit
                                    // message is logged instead.
                                    if (!Whiteboard._DispatchSettings.TwitterLimitEnabled || Whiteboard._DispatchSettings.TwitterLimitCount > Whiteboard._DispatchStatistics.CurrentTwitterMessagesSent)
                                    {//TwitterLimitEnabled
                                        // The four counters are the lifetime per-event count, the
                                        // session total, the session per-event count and the
                                        // lifetime total. Only the session total is checked
                                        // against TwitterLimitCount. With a limit of 5, five
                                        // tweets go out and the sixth is logged instead. The
                                        // counts rise before the send, so a failed tweet still
                                        // counts.
                                        evstat.TotalTwitterMessages++;
                                        Whiteboard._DispatchStatistics.CurrentTwitterMessagesSent++;
                                        evstat2.TotalTwitterMessages++;
                                        Whiteboard._DispatchStatistics.TotalTwitterMessagesSent++;
                                        TweetMessage(sAlert);
                                        qa.bConsumedByTwitter = true;
                                    }//TwitterLimitEnabled
                                    else
                                    {
                                        LogStatus("Tweet Limit Hit, Tweet not sent");
                                    }

                                }


                                //if email it.
                                if (!mnuiDisableEmails.Checked && Whiteboard._DispatchSettings.bSendEmailAlerts && !d.ChimeOnly)
                                {
                                    // With spam prevention, the limit applies per trigger event in
                                    // this armed session or to all session emails together.
                                    // Example with iEmailLimit 3: in per-trigger mode each event
                                    // may mail three times; in global mode the third email of the
                                    // session is the last.
                                    bool bSendMail = false;
                                    if (Whiteboard._DispatchSettings.bEmailSpamPrevent)
                                    {
                                        if (Whiteboard._DispatchSettings.bEmailLimitIsPerTrigger)
                                        {
                                            if (evstat2.TotalEmailsSent < Whiteboard._DispatchSettings.iEmailLimit)
                                                bSendMail = true;
                                        }
                                        else
                                        {
                                            if (Whiteboard._DispatchStatistics.CurrentEmailsSent < Whiteboard._DispatchSettings.iEmailLimit)
                                                bSendMail = true;
                                        }
                                    }
                                    else
                                        bSendMail = true;

                                    if (bSendMail)
                                    {
                                        // The dispatched sound plays again when an email goes out,
                                        // on top of the play in X10CommandReceived.
                                        HandleSound(Whiteboard._DispatchSettings.sAlertDispatchedWav);
                                        evstat.TotalEmailsSent++;
                                        Whiteboard._DispatchStatistics.CurrentEmailsSent++;
                                        evstat2.TotalEmailsSent++;
                                        Whiteboard._DispatchStatistics.TotalEmailsSent++;
                                        string sTimedAlert;
                                        // The prefix uses ToLongTimeString, so its format follows
                                        // the current culture.
                                        sTimedAlert = "(" + DateTime.Now.ToLongTimeString() + ") : " + sAlert;
                                        if (d.bEmailImage)
                                        {
                                            // Thread.Sleep holds the calling thread for the
                                            // configured seconds before the picture email; 3 gives
                                            // 3000 ms. Nothing else on that thread runs meanwhile.
                                            if (Whiteboard._DispatchSettings.iTrigPicEmailDelay > 0)
                                                Thread.Sleep(Whiteboard._DispatchSettings.iTrigPicEmailDelay * 1000);
                                            SendPictureAlert(d.iImageIndex, Whiteboard._DispatchSettings.EmailSubjectHeader, sTimedAlert);
                                        }
                                        else
                                            SendEmailAlert(Whiteboard._DispatchSettings.EmailSubjectHeader, sTimedAlert, false);
                                        qa.bConsumedByEmail = true;
                                    }

                                }

                                // LogAlert receives the alert with its consumed flags already set.
                                // An alert that was emailed but not tweeted is still added to
                                // QACollection.
                                LogAlert(qa);

                                //else queue the message
                                if (!qa.bConsumedByTwitter)
                                    Whiteboard.QACollection.Add(qa);
                            }
                            // Non-chime triggers run the command again here, on top of the
                            // hardwired run in X10CommandReceived. Chime-only triggers reach this
                            // point as well.
                            if (d.RunCommand.Trim().Length > 0 && !mnuiDisableFileLaunch.Checked)
                            {
                                Util.LaunchCommandLine(Util.SubstituteParams(d.RunCommand));
                            }


                            // The global launch file runs for every dispatched trigger, chime-only
                            // ones included, apart from the trigger's own RunCommand.
                            if (Whiteboard._DispatchSettings.bLaunchFile && !mnuiDisableFileLaunch.Checked)
                            {
                                Process pFile = new Process();
                                
                                if (Whiteboard._DispatchSettings.bLaunchWithEnviron)
                                {
                                
                                    // EnvironmentVariables are used only when UseShellExecute is
                                    // false. The x10d_ values are added to a copy of this
                                    // process's environment. Transport, device and command come
                                    // from the trigger's stored fields, not the lowered inputs.
                                    pFile.StartInfo.UseShellExecute = false;
                                    
                                    pFile.StartInfo.EnvironmentVariables.Add("x10d_Transport", d.Transport);
                                    pFile.StartInfo.EnvironmentVariables.Add("x10d_DeviceCode", d.DeviceCode);
                                    pFile.StartInfo.EnvironmentVariables.Add("x10d_Command", d.Command);
                                    pFile.StartInfo.EnvironmentVariables.Add("x10d_Alert", sAlert);
                                    pFile.StartInfo.EnvironmentVariables.Add("x10d_AlertTime", DateTime.Now.ToLongTimeString());
                                    
                                }

                                pFile.StartInfo.FileName = Whiteboard._DispatchSettings.strLaunchFileName;
                                
                                pFile.Start();
                                // Dispose releases only this Process object's resources. The
                                // launched program keeps running.
                                pFile.Dispose();
                             }

                            //AppControl
                            if ((d.ExtAppWindowTitle.Length > 0 || d.ExtAppWindowClass.Length > 0) && d.ExtAppFeatureID > 0)
                            {
                                try
                                {
                                    // Same lookup as in X10CommandReceived: a set class overrides
                                    // the title result, and wParam carries ExtAppFeatureID.
                                    int iFoundWindow = 0;
                                    if (d.ExtAppWindowTitle.Length > 0)
                                        iFoundWindow = ExtAppControl.FindWindow(null, d.ExtAppWindowTitle);
                                    if (d.ExtAppWindowClass.Length > 0)
                                        iFoundWindow = ExtAppControl.FindWindow(d.ExtAppWindowClass, null);

                                    if (iFoundWindow == 0)  //couldnt find the window
                                    {
                                        if (d.ExtAppWindowTitle.Length > 0)
                                            LogStatus("AppControl could not find a window with the title " + d.ExtAppWindowTitle);
                                        if (d.ExtAppWindowClass.Length > 0)
                                            LogStatus("AppControl could not find a window with the class " + d.ExtAppWindowClass);
                                        // As in X10CommandReceived, a missing window ends the
                                        // handler before the macro and the standalone action run.
                                        return;
                                    }
                                    ExtAppControl.SendMessage(iFoundWindow, ExtAppControl.WM_COMMAND, d.ExtAppFeatureID, 0);
                                    
                                }
                                catch(Exception ee)
                                {
                                    LogStatus("Error Encountered invoking ExtAppFeature.");
                                }
                            }


                            // Macro and standalone action run with the same
                            // "EVENT,transport,device,command" context string as in the hardwired
                            // path. For a hardwired trigger they therefore run twice on an armed
                            // event.
                            if (d.MacroName.Length > 0)
                            {
                                LogStatus("Executing Macro : " + d.MacroName);
                                DispatchMacro m = Whiteboard._DispatchMacros.Find(d.MacroName);
                                if (m != null)
                                {
                                    m.MacroItem.PerformMacro("EVENT," + sTransport + "," + sDevice + "," + sCmd);
                                }
                            }

                            if (d.StandaloneAction.Length > 0)
                            {
                                DispatchMacro m = Whiteboard._DispatchMacros.Find("Standalone Actions");
                                if (m != null)
                                {
                                    LogStatus("Executing Standalone Action : " + d.StandaloneAction);
                                    DispatchAction da = m.MacroItem.Find(d.StandaloneAction);
                                    if (da != null)
                                    {
                                        da.PerformAction("EVENT," + sTransport + "," + sDevice + "," + sCmd);
                                    }
                                }
                            }

        }

        /// <summary>
        /// Posts the text with a local timestamp prefix, cut to MAX_TWITTER_MESSAGE_LEN. Failures and
        /// exceptions are only logged, never thrown to the caller.
        /// </summary>
        public void TweetMessage(string AlertText)
        {
            // The OAuth tokens are built from the settings on every call, so new credentials take
            // effect on the next tweet.
            Twitterizer.OAuthTokens t = new Twitterizer.OAuthTokens();
            t.AccessToken = Whiteboard._DispatchSettings.TwitterAccessToken;
            t.AccessTokenSecret = Whiteboard._DispatchSettings.TwitterAccessTokenSecret;
            t.ConsumerKey = Whiteboard._DispatchSettings.TwitterConsumerKey;
            t.ConsumerSecret = Whiteboard._DispatchSettings.TwitterConsumerKeySecret;
            
            // DateTime.Now.ToString follows the current culture. The stamp comes first, so
            // truncation below always drops the end of AlertText and never the stamp.
            string sStamp = "[" + DateTime.Now.ToString() + "] ";
            string sTweet = sStamp + AlertText;
            if (sTweet.Length > MAX_TWITTER_MESSAGE_LEN)
                sTweet = sTweet.Substring(0, MAX_TWITTER_MESSAGE_LEN);

            Twitterizer.StatusUpdateOptions r = new Twitterizer.StatusUpdateOptions();
            // The status update is requested over SSL.
            r.UseSSL = true;

            try
            {
                Twitterizer.TwitterResponse<Twitterizer.TwitterStatus> tresp = Twitterizer.TwitterStatus.Update(t, sTweet, r);

                // A non-success result is logged with the service's error message. Callers get no
                // signal either way.
                if (tresp.Result == Twitterizer.RequestResult.Success)
                {
                    LogStatus("Tweeted.");
                }
                else
                {
                    LogStatus("TWEETERR: " + tresp.ErrorMessage);
                }
            }

            catch (Exception ex)
            {

                LogStatus("TWEET Exception : " + ex.ToString());

            }

        }

        /// <summary>
        /// The event time is taken on arrival and passed on, so flood and repeat windows compare
        /// receive times. vParm3 to vParm5 and vReserved are not used.
        /// </summary>
        private void ActiveHome_RecvAction(object bszRecv, object vParm1, object vParm2, object vParm3, object vParm4, object vParm5, object vReserved)
        {
            DateTime eventTime = DateTime.Now;
            X10CommandReceived(bszRecv, vParm1, vParm2, eventTime);
        }

        private void mnuiConfigureSettings_Click(object sender, System.EventArgs e)
        {
            fSettings oSettings = new fSettings();

            // The dialog is modal. Cancel returns without touching the running state; any other
            // result applies the settings.
            DialogResult dr = oSettings.ShowDialog(this);

            if (dr == DialogResult.Cancel)
                return;

            ApplySettings();
        }

        /// <summary>
        /// Brings the watchers, timers, indicators, voice and look in line with the settings, at
        /// start and after the settings dialog saves them.
        /// </summary>
        public void ApplySettings()
        {
            if (Whiteboard._DispatchSettings.bCacheImages)
            {
                // The img_cache folder is checked only while caching is on. If creating it fails,
                // a message is shown and the rest of the settings are still applied.
                if (!System.IO.Directory.Exists(Whiteboard.StartupPath + "\\img_cache"))
                {
                    //our cache direcory went away, recreate it
                    try
                    {
                        System.IO.Directory.CreateDirectory(Whiteboard.StartupPath + "\\img_cache");
                    }
                    catch
                    {
                        MessageBox.Show("Your images will not be cached for external processing", "Unable to create the img_cache subdirectory");
                    }
                }
            }
            // Watchers are set up before the timers and indicators, and whether or not caching
            // succeeded.
            SetupWatchers();
            if (!mnuiDisableWebAlerts.Checked)
            {
                if (Whiteboard._DispatchSettings.WebAlerts != null && Whiteboard._DispatchSettings.WebAlerts.Count > 0)
                {
                    // The web-alert interval is in minutes: 15 gives 900000 ms. Nothing is started
                    // when the web-alert menu switch is on or the list is empty.
                    timerWebAlert.Interval = Whiteboard._DispatchSettings.iWebAlertIntervalMinutes * 60 * 1000;
                    timerWebAlert.Enabled = true;
                    // A value of -1 turns the initial sync off; 0 or more is passed to
                    // SyncWebAlerts.
                    if (Whiteboard._DispatchSettings.iSyncWebAlertsMinutes > -1)
                        SyncWebAlerts(Whiteboard._DispatchSettings.iSyncWebAlertsMinutes);
                }
            }
            if (Whiteboard._DispatchSettings.TwitterEnabled)
            {
                Indicate(Indicator.TwitterConfigured, IndicatorStatus.Green);
                if (Whiteboard._DispatchSettings.TwitterPingEnabled)
                {
                    Indicate(Indicator.TwitterPingConfigured, IndicatorStatus.Green);
                    // The keep-alive timer is restarted only if it was stopped or its interval
                    // changed. Reapplying unchanged settings keeps its current countdown. Example:
                    // 30 minutes gives 1800000 ms.
                    if (!timerTwitterKeepAlive.Enabled || timerTwitterKeepAlive.Interval != Whiteboard._DispatchSettings.TwitterPingIntervalMins * 60 * 1000)
                    {
                        timerTwitterKeepAlive.Enabled = false;
                        timerTwitterKeepAlive.Interval = Whiteboard._DispatchSettings.TwitterPingIntervalMins * 60 * 1000;
                        timerTwitterKeepAlive.Enabled = true;
                    }
                }
                else
                {
                    Indicate(Indicator.TwitterPingConfigured, IndicatorStatus.Grey);
                    timerTwitterKeepAlive.Enabled = false;
                }

            }
            else
            {
                Indicate(Indicator.TwitterConfigured, IndicatorStatus.Grey);
                Indicate(Indicator.TwitterPingConfigured, IndicatorStatus.Grey);

            }
            // The email indicator turns green only with alerts enabled, server, destination,
            // subject and return address all non-empty, and destination and server both different
            // from the two fixed strings compared here.
            if (Whiteboard._DispatchSettings.bSendEmailAlerts && 
                !Whiteboard._DispatchSettings.EmailDestinationAddress.Equals("alirtreceeveremail@email.com") &&
                !Whiteboard._DispatchSettings.SMTPserver.Equals("smtp.myisp.com") && Whiteboard._DispatchSettings.SMTPserver.Length > 0 && 
                Whiteboard._DispatchSettings.EmailDestinationAddress.Length > 0 && 
                Whiteboard._DispatchSettings.EmailSubjectHeader.Length > 0 && Whiteboard._DispatchSettings.EmailReturnAddress.Length > 0)
            {
                Indicate(Indicator.EmailConfigured, IndicatorStatus.Green);
            }
            else
                Indicate(Indicator.EmailConfigured, IndicatorStatus.Grey);

            if (Whiteboard._DispatchSettings.bTTSEnable)
            {

                try
                {
                    // GetVoices with empty filters returns every installed SAPI voice, and
                    // iTTSVoice picks one by index. An out-of-range index or a speech error leaves
                    // the current voice unchanged.
                    ISpeechObjectTokens voices = Whiteboard.speech.GetVoices("", "");
                    Whiteboard.speech.Voice = voices.Item(Whiteboard._DispatchSettings.iTTSVoice);
                }
                catch { }
            }
            // The form is customized only when it is visible.
            if (Visible)
                CustomizeForm();

        }

        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            fAbout about = new fAbout(csBuildID);
            about.Show();
        }

        /// <summary>
        /// The Checked flag is the whole switch. X10CommandReceived reads it before playing a
        /// trigger's chime.
        /// </summary>
        private void mnuiDisableSounds_Click(object sender, System.EventArgs e)
        {
            mnuiDisableSounds.Checked = !mnuiDisableSounds.Checked;
        }

        /// <summary>
        /// This switch blocks trigger alert emails in DispatchTriggerAlert. Power emails have their
        /// own switch.
        /// </summary>
        private void mnuiDisableEmails_Click(object sender, System.EventArgs e)
        {
            mnuiDisableEmails.Checked = !mnuiDisableEmails.Checked;
        }

        /// <summary>
        /// Both trigger tweets and power tweets test this flag before calling TweetMessage.
        /// TweetMessage itself does not check it.
        /// </summary>
        private void mnuiDisableTwitter_Click(object sender, System.EventArgs e)
        {
            mnuiDisableTwitter.Checked = !mnuiDisableTwitter.Checked;
        }
        /// <summary>
        /// Gates trigger RunCommand and the global launch file. The power failure and restore
        /// commands ignore it.
        /// </summary>
        private void mnuiDisableFileLaunch_Click(object sender, System.EventArgs e)
        {
            mnuiDisableFileLaunch.Checked = !mnuiDisableFileLaunch.Checked;
        }




        /// <summary>
        /// Closes the form through the normal close path.
        /// </summary>
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }




        /// <summary>
        /// Shows details for the first selected alert, taken from the QueuedAlert stored in the
        /// item's Tag. Nothing happens if no alert is selected.
        /// </summary>
        private void mnuiViewAlertDetails_Click(object sender, System.EventArgs e)
        {
            if (lvAlertsRaised.SelectedItems.Count == 0)
                return;

            fAlertInfo alerti = new fAlertInfo();
            alerti.SetFormData((QueuedAlert)lvAlertsRaised.SelectedItems[0].Tag);
            
            alerti.Show();

        }

        /// <summary>
        /// Removes the selected alert from the list and, if present, from the queue. The
        /// raised-alerts LED turns grey even if other alerts remain.
        /// </summary>
        private void mnuiClearAlert_Click(object sender, System.EventArgs e)
        {
            if (lvAlertsRaised.SelectedItems.Count == 0)
                return;

            ListViewItem lvi = lvAlertsRaised.SelectedItems[0];

            if (Whiteboard.QACollection.Contains((QueuedAlert)lvi.Tag))
                Whiteboard.QACollection.Remove((QueuedAlert)lvi.Tag);

            lvAlertsRaised.Items.Remove(lvi);

            Indicate(Indicator.AlertsRaised, IndicatorStatus.Grey);
        }


        private void mnuiViewStatistics_Click(object sender, System.EventArgs e)
        {

            // Elapsed time counts from SystemStartTime, not from the last arm. The viewer receives
            // the live statistics and settings objects.
            TimeSpan tsTimeElapsed = DateTime.Now.Subtract(Whiteboard._DispatchStatistics.SystemStartTime);
            PresentedStatistics myps = new PresentedStatistics(Whiteboard.bArmed, tsTimeElapsed, Whiteboard.bEavesdropRequested);
            
            fStatsViewer fstatview = new fStatsViewer(myps, Whiteboard._DispatchStatistics, Whiteboard._DispatchSettings);
            fstatview.Show();
            fstatview.FadeIn();

        }

        /// <summary>
        /// Blocks both the outage and the restore power emails.
        /// </summary>
        private void mnuiDisablePowerEmails_Click(object sender, System.EventArgs e)
        {
            mnuiDisablePowerEmails.Checked = !mnuiDisablePowerEmails.Checked;
        }

        private void mnuiCycleService_Click(object sender, System.EventArgs e)
        {
            // Cycling is offered only on the Win32NT platform. The confirmation message is shown
            // once CycleService returns.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                MessageBox.Show("Since you are not running a WindowsNT based operating system, I cannot do that.", "Feature not supported for your OS");
            else
            {
                CycleService();
                MessageBox.Show("The x10nets Service has been Cycled.", "Cycle x10nets Service");
            }
        }



    }
}
