/*
 * Drives the timed and command-driven side of the main form: a one-minute scheduler runs
 * configured macros and standalone actions, a stats timer refreshes the mini statistics labels,
 * and text commands from the console or scripts are parsed and carried out. The scheduler, the
 * command handler and the report builders all read and change the shared Whiteboard state, such as
 * settings, statistics, macros, variables and the armed flag. Email and picture alerts build an
 * SMTP message from the stored mail settings, and SendPictureAlert first refreshes and saves a
 * cached image to attach. Replies reach the user only through the form's logging methods, so most
 * commands answer only when the source is the console.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.ServiceProcess;
using System.Windows.Forms;
using WebServerLib;
using ActiveHomeScriptLib;
using SpeechLib;
using X10Dispatch.Classes;
using System.Net.Sockets;

namespace X10Dispatch
{
	public partial class fMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Compares each schedule's hour and minute with the current time, so an item fires at most
		/// once per tick. It then drops the item if a day filter rejects today, and finally runs
		/// its macro and its action. A single item may carry both, and both run in that order.
		/// </summary>
		private void timerScheduler_Tick(object sender, System.EventArgs e)
		{
			DateTime TimeNow = DateTime.Now;
			// Whatever the starting interval was, every later tick is one minute apart. This lets
			// the hour and minute match catch each scheduled minute about once.
			if (timerScheduler.Interval != 60000) timerScheduler.Interval = 60000;

			foreach(Schedule aScheduleItem in Whiteboard._Schedules)
			{
				// Only the time of day of ScheduledTime is compared; its date is ignored here.
				if (aScheduleItem.ScheduledTime.Hour == TimeNow.Hour && aScheduleItem.ScheduledTime.Minute == TimeNow.Minute)
				{
					// Weekday items are skipped on Saturday and Sunday. Here `continue` moves on
					// to the next schedule item.
					if (aScheduleItem.Weekdays)
					{
						if (TimeNow.DayOfWeek == DayOfWeek.Saturday) continue;
						if (TimeNow.DayOfWeek == DayOfWeek.Sunday) continue;
					}

					// Day-interval items run only on days whose whole-day distance from StartDate
					// is a multiple of DateInterval. For example, with a start on day 0, an
					// interval of 3 and a current time 6 days and some hours later,
					// DaysPassed.Days is 6 and 6 % 3 = 0, so the item runs. On day 7 the result is
					// 1 and it is skipped. DateInterval must be nonzero for the modulo.
					if (aScheduleItem.DayInterval)
					{
						DateTime StartTime	= aScheduleItem.StartDate;
						DateTime NowTime	= System.DateTime.Now;
						TimeSpan DaysPassed	= NowTime - StartTime;

						// Subtracting the hour part only moves both times back to the start of
						// their hour-zero. The minutes stay, and DaysPassed was already taken from
						// the unadjusted times. The adjusted pair is used only for the
						// before-start test below.
						StartTime = StartTime.AddHours(-StartTime.Hour);
						NowTime = NowTime.AddHours(-NowTime.Hour);

						if (NowTime < StartTime) continue;

						int iModResult = DaysPassed.Days % aScheduleItem.DateInterval;

						if (iModResult != 0) continue;

					}

					// Weekend items are skipped Monday to Friday. Inside the switch, `continue`
					// still applies to the enclosing foreach, so it skips to the next schedule
					// item rather than leaving the switch.
					if (aScheduleItem.Weekends)
					{
						switch(TimeNow.DayOfWeek)
						{
							case DayOfWeek.Monday: continue;
							case DayOfWeek.Tuesday: continue;
							case DayOfWeek.Wednesday: continue;
							case DayOfWeek.Thursday: continue;
							case DayOfWeek.Friday: continue;
						}
					}

					// Macros are looked up by name in the shared macro list and run with
					// "Schedule" as the caller. Errors are logged, and the loop carries on with
					// the other items.
					if (aScheduleItem.ScheduledMacro.Length > 0)
					{
						try 
						{
							DispatchMacro aDispatchMacro = Whiteboard._DispatchMacros.Find(aScheduleItem.ScheduledMacro);
							
							if (aDispatchMacro == null)
							{
								LogStatus("Scheduled Event refers to invalid macro : " + aScheduleItem.ScheduledMacro);
								// A missing macro skips the whole item, so any action on the same
								// item does not run either.
								continue;
							}

							LogStatus("Running Scheduled Macro : " + aScheduleItem.ScheduledMacro);
							aDispatchMacro.MacroItem.PerformMacro("Schedule");
						}

						catch (Exception ex)
						{
							LogStatus("Exec Scheduled Macro Error : " + ex.ToString());
						}
					}
					
					// Standalone actions are not stored at top level. They live as items inside
					// the macro named "Standalone Actions", so that group is found first and the
					// action is then looked up inside it.
					if (aScheduleItem.ScheduledAction.Length > 0)
					{
						try 
						{
							DispatchMacro aDispatchMacro = Whiteboard._DispatchMacros.Find("Standalone Actions");
							
							if (aDispatchMacro == null)
							{
								LogStatus("Scheduled Event error; Unable to find Standalone Actions group ");
								continue;
							}
							
							DispatchAction aDispatchAction = aDispatchMacro.MacroItem.Find(aScheduleItem.ScheduledAction);

							if (aDispatchAction == null)
							{
								LogStatus("Scheduled Event refers to invalid action : " + aScheduleItem.ScheduledAction);
								continue;
							}

							LogStatus("Running Scheduled Action : " + aScheduleItem.ScheduledAction);
							aDispatchAction.PerformAction("Schedule");
						}

						catch (Exception ex)
						{
							LogStatus("Exec Scheduled Action Error : " + ex.ToString());
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Runs periodically to apply pending window changes and redraw the mini statistics labels.
		/// Any exception is swallowed so the timer keeps ticking.
		/// </summary>
		private void timerMiniStats_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// The flag is cleared before the window is reset, so each change request is
				// handled once. If mini stats are switched off, the timer disables itself and only
				// a new request can matter again once something re-enables it.
				if (Whiteboard.bResChangeCB == true)
				{
					Whiteboard.bResChangeCB = false;
					ResetWindow();
					if (Whiteboard._DispatchSettings.bShowMiniStats == false)
					{
						timerMiniStats.Enabled = false;
						return;
					}
				}

				// This is a one-time hide: the first tick that sees the form minimized hides it
				// and clears the flag. Later minimizes leave the form shown.
				if (bInitWindowHide == true)
					if (FormWindowState.Minimized == this.WindowState)
					{
						bInitWindowHide = false;
						this.Hide();
					}
				
				// In window mode 1 the labels are not updated. The flag and hide handling above
				// still runs.
				if (Whiteboard._DispatchSettings.WindowMode == 1) return;

				DispatchStatistics aDispatchStatistics = Whiteboard._DispatchStatistics;
				
				TimeSpan Uptime = DateTime.Now.Subtract(aDispatchStatistics.SystemStartTime);

				// Example: an uptime of 1 day, 2:03:04 shows as "1d 2h 3m 4s".
				lblMiniStatUptime.Text = Uptime.Days + "d " + Uptime.Hours + "h " + Uptime.Minutes + "m " + Uptime.Seconds + "s";
				lblMiniStatEvents.Text = aDispatchStatistics.TotalEventsHeard.ToString();
				lblMiniStatTriggers.Text = aDispatchStatistics.TotalTriggersHeard.ToString();
				lblMiniStatTwitterSent.Visible = (aDispatchStatistics.CurrentTwitterMessagesSent > 0);
				lblMiniStatEmailSent.Visible = (aDispatchStatistics.CurrentEmailsSent > 0);
				// The flood label is shown whenever the count is positive, but its text is only
				// refreshed while flood protection is on.
				lblFloodCount.Visible = Whiteboard.iFloodCount > 0;
				if (Whiteboard._DispatchSettings.bFloodProtect)
				{
					lblFloodCount.Text = Whiteboard.iFloodCount.ToString();
				}
			}
	
			catch
			{

			}
		}
		/// <summary>
		/// Acts as a one-shot: it refreshes image slot 3 once and then stops its own timer until
		/// something enables it again.
		/// </summary>
		private void timerASAP3_Tick(object sender, System.EventArgs e)
		{
			RefreshImage(3);
			timerASAP3.Enabled = false;
		}

		/// <summary>
		/// Works the same as the slot 3 handler, for image slot 4 and timerASAP4.
		/// </summary>
		private void timer4ASAP_Tick(object sender, System.EventArgs e)
		{
			RefreshImage(4);
			timerASAP4.Enabled = false;
		}

		/// <summary>
		/// Emails the image in a slot as an attachment, showing a wait cursor meanwhile. If the
		/// slot has no image URI, it only logs and sends nothing.
		/// </summary>
		public void SendPictureAlert(int ImageIndex, string AlertSubject, string AlertMessage)
		{
			Cursor TempCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			if (ImageUtil.DetermineImageURI(ImageIndex) == "")
				LogStatus("No Image or Unable to Save Image for Emailing.");
			else
			{
				RefreshImage(ImageIndex);
				// Slots 1–4 save to img_cache\ImageN.jpg, and slot 5 saves to
				// img_cache\weather.jpg. The image is refreshed and written to that file before
				// the attachment reads it.
				string ImageFile = Whiteboard.StartupPath + "\\img_cache\\Image" + ImageIndex.ToString() + ".jpg";
				if (ImageIndex == 5) ImageFile = Whiteboard.StartupPath + "\\img_cache\\weather.jpg";
				ImageUtil.DispatchImageToFile(ImageIndex, ImageFile);

				try
				{
					System.Net.Mail.MailMessage smtpMessage = new System.Net.Mail.MailMessage(); 
					// A configured picturephone address takes priority; otherwise the mail goes to
					// the normal destination address.
					if (Whiteboard._DispatchSettings.PicturephoneAddress == "")
						smtpMessage.To.Add(Whiteboard._DispatchSettings.EmailDestinationAddress);
					else
						smtpMessage.To.Add(Whiteboard._DispatchSettings.PicturephoneAddress);
					smtpMessage.From = new System.Net.Mail.MailAddress(Whiteboard._DispatchSettings.EmailReturnAddress);
					smtpMessage.Subject = AlertSubject;
					smtpMessage.Body = AlertMessage;
					System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
					smtpClient.Host = Whiteboard._DispatchSettings.SMTPserver;
					smtpClient.Port = Whiteboard._DispatchSettings.iEmailPort;
					// SSL and credentials are applied only when authentication is required.
					// Without authentication, EnableSsl keeps the SmtpClient default.
					if (Whiteboard._DispatchSettings.EmailRequiresAuth)
					{
						smtpClient.EnableSsl = Whiteboard._DispatchSettings.bEmailSSL;
						smtpClient.Credentials = new System.Net.NetworkCredential(Whiteboard._DispatchSettings.EmailAuthUsername, Whiteboard._DispatchSettings.EmailAuthPassword); 
					}

					// The attachment carries the cache file's creation, write and access times in
					// its content disposition. Disposed at the end of the try, sent or not, which
					// closes the cache file for the next picture alert.
					using System.Net.Mail.Attachment data = new System.Net.Mail.Attachment(ImageFile, System.Net.Mime.MediaTypeNames.Application.Octet); 
					System.Net.Mime.ContentDisposition disposition = data.ContentDisposition; 
					disposition.CreationDate = System.IO.File.GetCreationTime(ImageFile); 
					disposition.ModificationDate = System.IO.File.GetLastWriteTime(ImageFile); 
					disposition.ReadDate = System.IO.File.GetLastAccessTime(ImageFile); 
					smtpMessage.Attachments.Add(data); 
					smtpClient.Send(smtpMessage);
				}

				catch(Exception e)
				{
					// Logs the outer message and, when present, the inner exception message, then
					// restores the cursor. The success message is skipped.
					LogStatus("Error in SendPictureAlert() : " + e.Message + (e.InnerException == null ? "" : " : " + e.InnerException.Message));
					Cursor.Current = TempCursor;
					return;
				}
				LogStatus("Picture Alert Dispatched.");
				Cursor.Current = TempCursor;
			}
		}

		/// <summary>
		/// Sends a plain text email using the same SMTP settings as picture alerts. The wait cursor
		/// is restored whether or not the send fails.
		/// </summary>
		public void SendEmailAlert(string AlertSubject, string AlertMessage, bool IsWebAlert)
		{
			Cursor TempCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			// The dispatched message is logged before sending is attempted. A failure therefore
			// appears as a second, error line.
			LogStatus("Email Alert Dispatched.");

			try
			{
				System.Net.Mail.MailMessage smtpMessage = new System.Net.Mail.MailMessage(); 
				smtpMessage.To.Add(Whiteboard._DispatchSettings.EmailDestinationAddress);
				smtpMessage.From = new System.Net.Mail.MailAddress(Whiteboard._DispatchSettings.EmailReturnAddress);
				smtpMessage.Subject = AlertSubject;
				smtpMessage.Body = AlertMessage;
				System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
				smtpClient.Host = Whiteboard._DispatchSettings.SMTPserver;
				smtpClient.Port = Whiteboard._DispatchSettings.iEmailPort;
				if (Whiteboard._DispatchSettings.EmailRequiresAuth)
				{
					smtpClient.EnableSsl = Whiteboard._DispatchSettings.bEmailSSL;
					smtpClient.Credentials = new System.Net.NetworkCredential(Whiteboard._DispatchSettings.EmailAuthUsername, Whiteboard._DispatchSettings.EmailAuthPassword); 
				}
				smtpClient.Send(smtpMessage);

			}

			catch(Exception e)
			{
				LogStatus("Error in SendEmailAlert() : " + e.Message + (e.InnerException == null ? "" : " : " + e.InnerException.Message));
			}

			Cursor.Current = TempCursor;

		}

		/// <summary>
		/// Builds a multi-line, CRLF-separated status report from Whiteboard flags, settings and
		/// statistics, for the console "stats" command.
		/// </summary>
		private string GenerateStatistics()
		{
			string RetVal = "";

			RetVal = RetVal + "System is currently " + (Whiteboard.bArmed ? "ARMED.\r\n" : "NOT ARMED.\r\n");

			TimeSpan Uptime = DateTime.Now.Subtract(Whiteboard._DispatchStatistics.SystemStartTime);

			RetVal = RetVal   +  "Uptime : " 
			                     + Uptime.Days.ToString() + " days " 
				                 + Uptime.Hours.ToString() + " hours " 
				                 + Uptime.Minutes.ToString() + " minutes " 
							     + Uptime.Seconds.ToString() + " seconds.\r\n";

			RetVal = RetVal   +  "System Started At : " + Whiteboard._DispatchStatistics.SystemStartTime.ToString() + "\r\n";

			// An arm time with a year before 1920 counts as never set; the default DateTime has
			// year 1. The arm time is also hidden whenever the system is disarmed.
			if ((Whiteboard._DispatchStatistics.SystemArmTime.Year < 1920) || (!Whiteboard.bArmed))
				RetVal = RetVal + "System Armed At : (n/a)\r\n";
			else
				RetVal = RetVal + "System Armed At : " + Whiteboard._DispatchStatistics.SystemArmTime.ToString() + "\r\n";

			RetVal = RetVal + "Email Spam Prevention is " + (Whiteboard._DispatchSettings.bEmailSpamPrevent ? "On.\r\n" : "Off.\r\n");
			if (Whiteboard._DispatchSettings.bEmailSpamPrevent)
				RetVal = RetVal + "Email Spam Settings : Limit to " 
					            + Whiteboard._DispatchSettings.iEmailLimit.ToString() 
						        + (Whiteboard._DispatchSettings.bEmailLimitIsPerTrigger ? " Emails per trigger.\r\n" : " Emails.\r\n");

			if (Whiteboard._DispatchSettings.WebAlerts != null)
			{
				if (Whiteboard._DispatchSettings.WebAlerts.Count > 0)
					RetVal = RetVal + "Number of Custom WebAlerts : " 
									+ Whiteboard._DispatchSettings.WebAlerts.Count.ToString()
									+ "\r\n";
			}

			RetVal = RetVal + "Remote Eavesdropping is : " + (Whiteboard.bEavesdropRequested ? "Engaged\r\n" : "Not Engaged\r\n");
			RetVal = RetVal + "Total Events Heard : " + Whiteboard._DispatchStatistics.TotalEventsHeard.ToString() + "\r\n";
			RetVal = RetVal + "Total Triggers Heard : " + Whiteboard._DispatchStatistics.TotalTriggersHeard.ToString() + "\r\n";
			RetVal = RetVal + "Total Sounds Played : " + Whiteboard._DispatchStatistics.TotalSoundsPlayed.ToString() + "\r\n";
			// The "MSN" line reports the Twitter message counters, as a total and a current count.
			RetVal = RetVal + "Total/Current MSN Msgs Sent : " 
				            + Whiteboard._DispatchStatistics.TotalTwitterMessagesSent.ToString() + " / "
				            + Whiteboard._DispatchStatistics.CurrentTwitterMessagesSent.ToString() + "\r\n";
			RetVal = RetVal + "Total/Current Emails Sent : "
							+ Whiteboard._DispatchStatistics.TotalEmailsSent.ToString() + " / "
							+ Whiteboard._DispatchStatistics.CurrentEmailsSent.ToString() + "\r\n";
			// The counts here are the number of distinct profiled triggers in each list, not the
			// number of firings.
			RetVal = RetVal + "Total/Current Triggers Profiled "
				            + Whiteboard._DispatchStatistics.EventStatisticsTotal.Count.ToString() + " / "
				            + Whiteboard._DispatchStatistics.EventStatisticsCurrent.Count.ToString() + "\r\n";

			return RetVal;
		}

		/// <summary>
		/// Lists each currently profiled trigger as [transport,device,command] [fired] [twitter]
		/// [email] under a header row. It returns an explanatory sentence when the list is empty.
		/// </summary>
		private string GenerateCurrentTriggerStats()
		{
			string RetVal = "Current Triggers : ";

			if (Whiteboard._DispatchStatistics.EventStatisticsCurrent.Count == 0)
			{
				RetVal = RetVal + "There no current triggers being profiled.  " +
					              "A trigger begins being profiled the first time it fires while armed. " +
					              "'Current' triggers are erased when the system is disarmed.";
			}

			else
			{
				
				// One header and one line per statistic. The row layout matches
				// GenerateTotalTriggerStats, so both can be read the same way.
				RetVal = RetVal + "\r\n[Trigger][CountFired][CountTwitter][CountEmail]\r\n";


				foreach(EventStatistic ThisStat in Whiteboard._DispatchStatistics.EventStatisticsCurrent)
				{
					RetVal = RetVal + "["
						+ ThisStat.TransportCode + "," 
						+ ThisStat.DeviceCode + "," 
						+ ThisStat.Command + "] [" 
						+ ThisStat.TotalTimesFired.ToString() + "] ["
						+ ThisStat.TotalTwitterMessages.ToString() + "] ["
						+ ThisStat.TotalEmailsSent + "]\r\n";
				}
			}

			return RetVal;
		}

		/// <summary>
		/// Works the same as GenerateCurrentTriggerStats, but over the all-time statistics list.
		/// </summary>
		private string GenerateTotalTriggerStats()
		{
			string RetVal = "Total Triggers : ";

			if (Whiteboard._DispatchStatistics.EventStatisticsTotal.Count == 0)
				RetVal = RetVal + "There have been no triggers profiled.  A trigger begins being profiled the first time it fires.";

			else
			{
				
				RetVal = RetVal + "\r\n[Trigger][CountFired][CountTwitter][CountEmail]\r\n";


				foreach(EventStatistic ThisStat in Whiteboard._DispatchStatistics.EventStatisticsTotal)
				{
					RetVal = RetVal + "["
						+ ThisStat.TransportCode + "," 
						+ ThisStat.DeviceCode + "," 
						+ ThisStat.Command + "] [" 
						+ ThisStat.TotalTimesFired.ToString() + "] ["
						+ ThisStat.TotalTwitterMessages.ToString() + "] ["
						+ ThisStat.TotalEmailsSent + "]\r\n";
				}
			}

			return RetVal;
		}

		/// <summary>
		/// Expects the request already lowercased and trimmed, as ProcessCommand passes it.
		/// Commands without arguments match exactly, and those that take arguments match by prefix.
		/// Anything else gets the "no help" reply.
		/// </summary>
		string ProvideHelp(string sHelpRequest)
		{
			// A bare "help" returns the command list; "help <command>" returns one description.
			if (sHelpRequest == "help")
			{
				string HelpText = "Available Commands are :\r\n";
				HelpText = HelpText + "Help <command>\r\n";
				HelpText = HelpText + "Ver(sion)\r\n";

				HelpText = HelpText + "Stats\r\n";

				HelpText = HelpText + "Arm/Disarm\r\n";
				HelpText = HelpText + "History\r\n";
				HelpText = HelpText + "Emp1/2/3/4 (email pic1-4)\r\n";
				HelpText = HelpText + "Clear History\r\n";
				HelpText = HelpText + "Cycle Service\r\n";
				HelpText = HelpText + "Sendplc <device> <command>\r\n";
				HelpText = HelpText + "Send Image1/Image2/Image3/Image4\r\n";
				HelpText = HelpText + "Request IP\r\n";
				HelpText = HelpText + "Reset WebAlerts\r\n";
				HelpText = HelpText + "Reset PowerAlerts\r\n";
				HelpText = HelpText + "Notes\r\n";
				HelpText = HelpText + "Add Note <note text>\r\n";
				HelpText = HelpText + "ExtNotes\r\n";
				HelpText = HelpText + "TTSSpeak <message>\r\n";
				HelpText = HelpText + "RunMaco <Macro Name>\r\n";
				HelpText = HelpText + "SetVariable VarName=VarValue\r\n";
				HelpText = HelpText + "ShowVars\r\n";
				HelpText = HelpText + "ClearVars\r\n";
				
				return HelpText;
			}

			else if (sHelpRequest == "help help") return "Is that really necessary...\r\n";
			else if (sHelpRequest == "help ver") return "Yea... this tells you the version of x10dispatch.\r\n";
			else if (sHelpRequest == "help stats") return "This provides all the statistics which x10dispatch is maintaining.\r\n";
			else if (sHelpRequest == "help arm") return "This remotely arms x10dispatch immediately (although if timer delay is specified then non-msn disarming will still use that).\r\n";
			else if (sHelpRequest == "help disarm") return "This remotely disarms x10dispatch immediately.\r\n";
			else if (sHelpRequest == "help history") return "This command provides you with approximately 1500 characters of your most recent x10 activity.\r\n";
			else if (sHelpRequest == "help clear history") return "This remotely clears the x10 history log.\r\n";
			else if (sHelpRequest == "help cycle service") return "This remotely cycles the x10nets service (not fully tested via msn... use as last resort to revive x10 responsiveness)\r\n";
			else if (sHelpRequest == "help request ip") return "This command will provide you with the IP Address of the computer which x10dipatch is running on.  Supports web ip checkers, if configured.  Also supports the x10 dispatch web server by providing you with a url of the main page.\r\n";
			else if (sHelpRequest == "help webcheck weather") return "This command will perform a 'live' check for a weather alert, if you have configured those settings.\r\n";
			else if (sHelpRequest == "help reset webalerts") return "This command will reset weather and custom web alerts, meaning these alerts will once again be dispatched if they fire (Perhaps useful for interest in receiving 'upgraded' weather alerts).\r\n";
			else if (sHelpRequest == "help reset poweralerts") return "This command will reset power alerts, so if you have configured power alerts to send only the first power off and on events and you've already received those events, this will allow 1 subsequent cycle of alerts (off/on).\r\n";
			else if (sHelpRequest == "help notes") return "This command will send the information contained in the textbox of the 'notes' tab in x10dispatch's main screen (up to about 1500chars).\r\n";
			else if (sHelpRequest == "help add note") return "This command (followed by text) will add the text specified to the textbox in the notes tab of the x10dispatch main screen. (You might use this to send yourself a link for when you return home).\r\n";
			else if (sHelpRequest.StartsWith("help emp")) return "emp1 sends image in slot 1 to picturephone or email address, emp2-4 perform similarly, 5 is weather.\r\n";
			else if (sHelpRequest.StartsWith("help send image")) return "Send Image1 will send (via msn) the image in slot 1. Image2-4 work similarly.  This functionality is very particular to firewalls/routers.  Configure router to forward port 6891 for this feature if using router (or use more 'firewall-friendly' web server).\r\n";
			else if (sHelpRequest.StartsWith("help sendplc")) return "Allows you to send simple x10 commands to your x10 network.  You might use this to trigger a macro, turn on a light, etc.  An example of using this command might be 'sendplc b1 on'.";
			else if (sHelpRequest == "help extnotes") return "If an external note file has been configured, this will return up to the first 1500 characters of its contents.";
			else if (sHelpRequest.StartsWith("help ttsspeak")) return "This command will speak the phase following it at the computer where x10dispatch is running.";
			else if (sHelpRequest.StartsWith("help runmacro")) return "This command will execute the x10Dispatch Macro with the name specified in the command line";
			else if (sHelpRequest.StartsWith("help setvariable")) return "This command will allow you to set a variable value in the current dispatcher variable memory.";
			else if (sHelpRequest == "help showvars") return "This command will list all user variables which have been set in the current dispatcher variable memory.";
			else if (sHelpRequest == "help clearvars") return "This command will erase all user variables in the dispatcher memory.";
			else return "No help is available for that command.\r\n";
		}

		/// <summary>
		/// Parses one command line and acts on it. Matching uses a lowercased copy, but arguments
		/// for add note, runmacro, ttsspeak and setvariable are cut from the original text so their
		/// case is kept. Console requests get replies through LogCommandEntered. Script requests
		/// usually act silently or log to the status log, and some commands act only for the
		/// console.
		/// </summary>
		public void ProcessCommand(string sMessage, CommandSource MsgSource)
		{
			string CleanMessage;
			bool bPerformMacroResult = false;
			// Only the first matching branch runs, so prefix tests such as "help" and "sendplc"
			// take any line that starts with those letters.
			CleanMessage = sMessage.ToLower();
			LogCommandEntered(sMessage);

			if (CleanMessage.StartsWith("help")) 
			{
				if (MsgSource == CommandSource.Console)
				{
					// Help is only answered on the console, so a script "help" does nothing beyond
					// the log entry above.
					string HelpResponse = ProvideHelp(CleanMessage.Trim());
					LogCommandEntered(HelpResponse);
				}
			}

			else if ((CleanMessage == "ver") || (CleanMessage == "version")) 
			{
				if (MsgSource == CommandSource.Console) 
				{
					LogCommandEntered("Build Version : " + csBuildID + "\r\n");
				}
			}

			else if (CleanMessage == "request ip")
			{
				string sIPAnswer;
				try
				{
					// Behind a firewall a web IP checker sees the outside address: the first one in
					// its page. Otherwise the addresses this computer's name resolves to.
					string sAddresses = "";
					if (Whiteboard._DispatchSettings.bFirewalledIPmode)
						using (WebClient wc = new WebClient())
							sAddresses = System.Text.RegularExpressions.Regex.Match(wc.DownloadString(Whiteboard._DispatchSettings.IPRequestWebpage), @"\b\d{1,3}(\.\d{1,3}){3}\b").Value;
					else
						foreach (IPAddress ipa in Dns.GetHostByName(Dns.GetHostName()).AddressList)
							sAddresses += (sAddresses.Length > 0 ? ", " : "") + ipa.ToString();
					sIPAnswer = "IP Address : " + sAddresses + "\r\n";
					if (Whiteboard._DispatchSettings.bRunWebServer)
						sIPAnswer += "Web Server : http://" + sAddresses.Split(',')[0] + ":" + Whiteboard._DispatchSettings.iWebServerPort.ToString() + "/\r\n";
				}
				catch (Exception ex)
				{
					sIPAnswer = "IP request failed : " + ex.Message;
				}
				// Sources other than Console and Script get no reply, though the lookup still ran.
				switch (MsgSource)
				{
					case CommandSource.Console: LogCommandEntered(sIPAnswer); break;
					case CommandSource.Script: LogStatus(sIPAnswer); break;
				}
			}

			else if (CleanMessage == "extnotes")
			{
				// The configured external notes file is read in full each time the command runs.
				StreamReader NotesFileObject = File.OpenText(Whiteboard._DispatchSettings.sExternalNotes);
				string Notes = NotesFileObject.ReadToEnd();
				NotesFileObject.Close();

				if (MsgSource == CommandSource.Console)
				{
					// Notes longer than 1500 characters are cut to the first 1500 and sent through
					// LogCommandReceived. Shorter notes go through LogCommandEntered with a
					// trailing CRLF.
					if (Notes.Length > 1500)
						LogCommandReceived(Notes.Substring(0,1500));
					else
						LogCommandEntered(Notes + "\r\n");
				}
			}

			else if (CleanMessage.StartsWith("sendplc")) 
			{
				string SendPLCResponse;

				if (MsgSource == CommandSource.Console) 
				{
					// The seven characters of "sendplc" are dropped and the rest is trimmed, so
					// "sendplc b1 on" sends "b1 on". With an event server it goes out as
					// "sendplc;b1 on;;"; otherwise through the ActiveHome object.
					if (Whiteboard._DispatchSettings.bConnectToEventServer)
					{
						SendPLCResponse = CleanMessage.Substring(7, CleanMessage.Length-7).Trim();
						EventServerSendCommand("sendplc;" + SendPLCResponse + ";;");
						LogCommandEntered("X10 Command Sent to Event Server.");
					}
					else
					{
						try
						{
							SendPLCResponse = CleanMessage.Substring(7, CleanMessage.Length-7).Trim();
							Whiteboard.ActiveHomeObj.SendAction("sendplc", SendPLCResponse, null, null);
							LogCommandEntered("X10 Command Sent.");
						}

						catch (Exception ex)
						{
							LogCommandEntered("X10 Command not sent : " + ex.Message);
						}
					}
				}

				// Does the same sending as the console path, but without replies. ActiveHome
				// failures are swallowed.
				if (MsgSource == CommandSource.Script)
				{
					if (Whiteboard._DispatchSettings.bConnectToEventServer)
					{
						SendPLCResponse = CleanMessage.Substring(7, CleanMessage.Length-7).Trim();
						EventServerSendCommand("sendplc;" + SendPLCResponse + ";;");
					}

					else
					{
						try
						{
							SendPLCResponse = CleanMessage.Substring(7, CleanMessage.Length-7).Trim();
							Whiteboard.ActiveHomeObj.SendAction("sendplc", SendPLCResponse, null, null);
						}

						catch
						{
						}
					}
				}
			}

			else if (CleanMessage.StartsWith("emp")) 
			{
				// emp1–emp4 send the picture alert and return at once. Any other "emp…" text falls
				// through to the console error below.
				switch (CleanMessage)
				{
					case "emp1": 
						SendPictureAlert(1, "msn img1 req", "Img1 (as requested via msn)"); 
						return;

					case "emp2":
						SendPictureAlert(2, "msn img2 req", "Img2 (as requested via msn)");
						return;

					case "emp3":
						SendPictureAlert(3, "msn img3 req", "Img3 (as requested via msn)");
						return;

					case "emp4":
						SendPictureAlert(4, "msn img4 req", "Img4 (as requested via msn)");
						return;
				}
				
				if (MsgSource == CommandSource.Console) 
				{
					LogCommandEntered("Unknown Image Index; emp1-4 supported.");
				}
			}
			
			else if (CleanMessage == "cycle service") 
			{
				if (MsgSource == CommandSource.Console) 
				{
					// Cycling the service needs a Windows NT platform. The console is told when it
					// isn't; a script silently skips it.
					if (Environment.OSVersion.Platform != System.PlatformID.Win32NT)
					{
						LogCommandReceived("Since you are not running a WindowsNT based operating system, I cannot do that.");
						return;
					}

					CycleService();
					LogCommandEntered("Service has been cycled.");
				}

				if (MsgSource == CommandSource.Script)
				{
					if (Environment.OSVersion.Platform == System.PlatformID.Win32NT)
						CycleService();
				}
			}
			
			else if (CleanMessage == "stats") 
			{
				// The stats report is given only to the console, with a pointer to the trigstat
				// subcommands.
				if (MsgSource == CommandSource.Console) 
				{
					string StatText = GenerateStatistics();
					StatText = StatText + "\r\nType 'trigstat' for more detailed information about individual triggers.\r\n";
					LogCommandEntered(StatText);
				}
			}

			else if (CleanMessage == "history")
			{
				if (MsgSource == CommandSource.Console) 
				{
					LogCommandEntered("Dude you're AT console.. just LOOK at history :P\r\n");
				}
			}

			else if (CleanMessage == "reset webalerts")
			{
				if (MsgSource == CommandSource.Console) 
				{
					ResetWebAlerts();
					LogCommandEntered("Web Alerts have been reset.");
				}

				if (MsgSource == CommandSource.Script)
				{
					ResetWebAlerts();
				}
			}

			else if (CleanMessage.StartsWith("trigstat"))
			{
				// The subcommand must match exactly after lowercasing. The reset subcommands clear
				// statistics for any source, but only the console gets a confirmation.
				if (CleanMessage == "trigstat current")
				{
					string StatsRetVal = GenerateCurrentTriggerStats();
					switch (MsgSource)
					{
						case CommandSource.Console: LogCommandEntered(StatsRetVal + "\r\n"); break;
					}
				}

				else if (CleanMessage == "trigstat total")
				{
					string StatsRetVal = GenerateTotalTriggerStats();
					switch (MsgSource)
					{
						case CommandSource.Console: LogCommandEntered(StatsRetVal + "\r\n"); break;
					}
				}

				else if (CleanMessage == "trigstat resetcurrent")
				{
					Whiteboard._DispatchStatistics.ResetCurrentStats();
					switch (MsgSource)
					{
						case CommandSource.Console: LogCommandEntered("Current Statistics have been cleared."); break;
					}
				}

				else if (CleanMessage == "trigstat resettotal")
				{
					Whiteboard._DispatchStatistics.ResetAllStats();
					switch (MsgSource)
					{
						case CommandSource.Console: LogCommandEntered("All Statistics have been cleared."); break;
					}
				}

				else 
				{
					switch (MsgSource)
					{
						case CommandSource.Console: LogCommandEntered("Syntax : trigstat (<current>,<total>,<resetcurrent>,<resettotal>)\r\n"); break;
					}
				}
			}

			else if (CleanMessage == "arm")
			{
				if (MsgSource == CommandSource.Console) 
				{
					// Arming and disarming go through Indicate with the ArmStatus indicator, red
					// for armed and grey for disarmed, rather than setting Whiteboard.bArmed here.
					Indicate(Indicator.ArmStatus, IndicatorStatus.Red);
					LogCommandEntered("You have armed the system.");
				}

				if (MsgSource == CommandSource.Script)
				{
					Indicate(Indicator.ArmStatus, IndicatorStatus.Red);
				}
			}

			else if (CleanMessage == "disarm")
			{
				if (MsgSource == CommandSource.Console) 
				{
					Indicate(Indicator.ArmStatus, IndicatorStatus.Grey);
					LogCommandEntered("You have disarmed the system.");
				}
				
				if (MsgSource == CommandSource.Script)
				{
					Indicate(Indicator.ArmStatus, IndicatorStatus.Grey);
				}
			}

			else if (CleanMessage == "send image1")
			{
				// The send image1–4 commands send nothing from either source; the console only
				// gets a refusal message.
				if (MsgSource == CommandSource.Console) 
				{
					LogCommandEntered("Cannot send msn image to console");
					return;
				}
				
				if (MsgSource == CommandSource.Script)
				{
					return;
				}
			}


			else if (CleanMessage == "send image2")
			{
				if (MsgSource == CommandSource.Console) 
				{
					LogCommandEntered("Cannot send msn image to console");
					return;
				}
				
				if (MsgSource == CommandSource.Script)
				{
					return;
				}
			}

			else if (CleanMessage == "send image3")
			{
				if (MsgSource == CommandSource.Console) 
				{
					LogCommandEntered("Cannot send msn image to console");
					return;
				}
				
				if (MsgSource == CommandSource.Script)
				{
					return;
				}
			}
			
			else if (CleanMessage == "send image4")
			{
				if (MsgSource == CommandSource.Console) 
				{
					LogCommandEntered("Cannot send msn image to console");
					return;
				}
				
				if (MsgSource == CommandSource.Script)
				{
					return;
				}
			}

			else if (CleanMessage == "reset poweralerts") 
			{
				if (MsgSource == CommandSource.Console) 
				{
					// Unchecking the menu item re-enables power emails; an already unchecked item
					// is left alone.
					if (mnuiDisablePowerEmails.Checked) mnuiDisablePowerEmails.Checked = false;
					LogCommandEntered("Emails are re-enabled for the next power interruption/restoration (if configured to do so).");
					
				}

				if (MsgSource == CommandSource.Script)
				{
					if (mnuiDisablePowerEmails.Checked) mnuiDisablePowerEmails.Checked = false;
				}
			}

			else if (CleanMessage == "clear history") 
			{
				if (MsgSource == CommandSource.Console) 
				{
					// Clears the on-screen history log for both console and script requests.
					txtLog.Text = "";
				}

				if (MsgSource == CommandSource.Script)
				{
					txtLog.Text = "";
				}
			}
			
			else if (CleanMessage.StartsWith("add note")) 
			{
				if (MsgSource == CommandSource.Console) 
				{
					// Eight characters ("add note") are removed from the original-case text and
					// the rest is trimmed, so the note keeps its capitals.
					LogNotesReceived(sMessage.Substring(8, sMessage.Length-8).Trim());
					LogCommandEntered("Note Added.");
				}

				if (MsgSource == CommandSource.Script)
				{
					LogNotesReceived(sMessage.Substring(8, sMessage.Length-8).Trim());
				}
			}

			else if (CleanMessage.StartsWith("runmacro")) 
			{
				if (MsgSource == CommandSource.Console) 
				{
					try
					{
						// Skips "runmacro" plus one separator character. With no name after it,
						// Substring throws and the catch reports a syntax error. Only console
						// requests are handled; script requests do nothing.
						string MacroName = sMessage.Substring(9).Trim();
						DispatchMacro aMacro = Whiteboard._DispatchMacros.Find(MacroName);

						if (aMacro == null)
						{
							LogCommandEntered("Invalid Macro Name.");
							return;
						}

						DispatchMacroItem aMacroItem = aMacro.MacroItem;
						// PerformMacro is called with "Console" as the caller. "Macro Executed."
						// is logged whether or not it returned 0.
						if (aMacroItem != null) bPerformMacroResult = (aMacroItem.PerformMacro("Console") == 0);

						LogCommandEntered("Macro Executed.");
					}

					catch
					{
						LogCommandEntered("Error in runmacro syntax.");
					}
				}

			}

			else if (CleanMessage.StartsWith("ttsspeak")) 
			{

				if (MsgSource == CommandSource.Console) 
				{
					// The console refuses to speak while sounds are disabled in the main
					// instance's menu. The script path below makes no such check.
					if (Whiteboard.fMainInstance.mnuiDisableSounds.Checked) 
					{
						LogCommandEntered("Sounds are disabled.  Sound not played.");
						return;
					}
					
					try
					{
						string TextToSpeak	= sMessage.Substring(8).Trim();
						SpeakEasy(TextToSpeak);
					}

					catch
					{
						LogCommandEntered("Error in ttsspeak syntax.");
					}
				}

				if (MsgSource == CommandSource.Script)
				{
					try
					{
						// Removes the eight characters of "ttsspeak" and trims, keeping the
						// original case of the spoken text.
						string TextToSpeak	= sMessage.Substring(8).Trim();
						SpeakEasy(TextToSpeak);
					}

					catch
					{
						LogStatus("Error in ttsspeak syntax.");
					}
				}
			}

			else if (CleanMessage == "notes")
			{
				if (MsgSource == CommandSource.Console) 
				{
					if (txtNotes.Text.Length == 0)
						LogCommandReceived("The notes area is empty.");
					else
						LogCommandEntered(txtNotes.Text);
				}
			}

			else if (CleanMessage.StartsWith("setvariable"))
			{
				string VariableName;
				string VariableValue;
				string VariableArgument;
				int	EqualLocation;

				VariableName = "";
				VariableValue = "";
				VariableArgument = "";

				try
				{
					// Skips "setvariable" and one separator, 12 characters in all. Example:
					// "SetVariable Temp=72" gives "Temp=72". With nothing after the command,
					// Substring throws and the malformed-syntax message is logged.
					VariableArgument = sMessage.Substring(12);
					EqualLocation = VariableArgument.IndexOf("=");
					
					if (EqualLocation == -1)
					{
						switch (MsgSource)
						{
							case CommandSource.Console: LogCommandEntered("Malformed SetVariable command; Syntax is : SetVariable VarName=VarValue"); break;
							case CommandSource.Script:	LogStatus("Malformed SetVariable command in script"); break;
						}
					}

					else
					{
						// Splits at the first '=', so the value may itself contain '='. The name
						// is not trimmed, so spaces around it stay part of the key.
						VariableName = VariableArgument.Substring(0, EqualLocation);
						VariableValue = VariableArgument.Substring(EqualLocation+1);
						// Assigning through the indexer adds a new variable or overwrites an
						// existing one with the same name.
						Whiteboard.Variables[VariableName] = VariableValue;
						switch (MsgSource)
						{
							case CommandSource.Console: LogCommandEntered("Variable Set. Current Variable Count : " + Whiteboard.Variables.Count.ToString() + "."); break;
						}
					}
				}

				catch
				{
					switch (MsgSource)
					{
						case CommandSource.Console: LogCommandEntered("Malformed SetVariable command; Syntax is : SetVariable VarName=VarValue"); break;
						case CommandSource.Script:	LogStatus("Malformed SetVariable command in script"); break;
					}
				}
			}

			else if (CleanMessage == "showvars")
			{
				string RetString;
				RetString = "Current Dispatcher Variable Values :\r\n";
				// Lists each variable as "key : value" in whatever order the dictionary
				// enumerates. The listing is replied only to the console.
				if (Whiteboard.Variables.Count == 0)
				{
					RetString = RetString + "(List is Empty)";
				}

				else
				{
					foreach(DictionaryEntry de in Whiteboard.Variables)
					{
						RetString = RetString + de.Key + " : " + de.Value + "\r\n";
					}
				}

				switch (MsgSource)
				{
					case CommandSource.Console:	LogCommandEntered(RetString + "\r\n"); break;
				}
			}

			else if (CleanMessage == "clearvars")
			{
				// Every dispatcher variable is cleared for any source; only the console gets a
				// confirmation.
				Whiteboard.Variables.Clear();
				switch (MsgSource)
				{
					case CommandSource.Console: LogCommandEntered("Dispatcher Variables Cleared."); break;
				}
			}
		}

		/// <summary>
		/// Double-clicking the tray icon shows the hidden form and restores it from minimized.
		/// </summary>
		private void notifyIcon1_DoubleClick(object sender, System.EventArgs e)
		{
			this.Show();
			this.WindowState = FormWindowState.Normal;
		}

		/// <summary>
		/// The tray Exit item closes the main form through the normal Close path.
		/// </summary>
		private void mnuiSystrayExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
