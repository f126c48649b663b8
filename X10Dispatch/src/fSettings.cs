/*
 * Each handler here writes a control's new value straight into Whiteboard._DispatchSettings or
 * fMain.service as soon as it changes, so no separate save step is needed for these settings. A
 * change to a key-mapping spinner does three things: it updates the matching trigger row's
 * tooltip, stores the value, and regenerates the Startup.hsl script from all twelve spinners plus
 * the triggers that have an image. Port and data-line text boxes are checked when they lose focus;
 * bad input is logged and focus is sent back. Closing the form records its size and position.
 */
using System;
using System.Windows.Forms;
using X10Dispatch.Classes;
namespace X10Dispatch
{
	public partial class fSettings : System.Windows.Forms.Form
	{
		#region Event Handlers
		private void numEmailPort_ValueChanged (object sender, System.EventArgs e)
		{
			// Convert.ToInt32 rounds a fractional decimal to the nearest integer, with ties going
			// to even, whereas the (int) casts used elsewhere in this file truncate.
			Whiteboard._DispatchSettings.EmailPopPort = Convert.ToInt32 (numEmailPort.Value);
		}

		private void numMailCheckInterval_ValueChanged (object sender, EventArgs e)
		{
			Whiteboard._DispatchSettings.EmailCheckIntervalSeconds = (int)numMailCheckInterval.Value;
		}

		private void chkMonitorEmail_CheckedChanged (object sender, System.EventArgs e)
		{
			Whiteboard._DispatchSettings.bEmailMonitorPop = chkMonitorEmail.Checked;
		}

		private void rdMouseClick_CheckedChanged (object sender, System.EventArgs e)
		{
			// CheckedChanged also fires on the button that is being unchecked, so the Checked test
			// keeps that event from overwriting the stored value.
			if (rdMouseClick.Checked) Whiteboard._DispatchSettings.iTrayClickBehavior = 0;
		}

		private void rdDoubleClick_CheckedChanged (object sender, System.EventArgs e)
		{
			if (rdDoubleClick.Checked) Whiteboard._DispatchSettings.iTrayClickBehavior = 1;
		}

		private void rdShowConfigWindow_CheckedChanged (object sender, System.EventArgs e)
		{
			if (rdShowConfigWindow.Checked) Whiteboard._DispatchSettings.iTrayClickBehavior = 0;
		}

		private void rdClockView_CheckedChanged (object sender, System.EventArgs e)
		{
			if (rdShowClock.Checked) Whiteboard._DispatchSettings.iTrayClickBehavior = 1;
			if (rdShowClock.Checked) this.WindowState = FormWindowState.Minimized;
		}

		private void numToF_ValueChanged (object sender, System.EventArgs e)
		{
			// While fMain.DTMFLock is set, nothing is stored and no script is written; only the
			// label below is refreshed.
			if (! fMain.DTMFLock) {
				foreach (System.Windows.Forms.ListViewItem i in lvTriggers.Items) {
					// Rows are matched by item text equal to the spinner's control name, so a row
					// whose text is "numToF_3" gets the tooltip when numToF_3 changes.
					if (i.Text == ((NumericUpDown)(sender)).Name) {
						i.ToolTipText = "Action: X10 Key  Value: " + ((NumericUpDown)(sender)).Value.ToString ();
					}
				}
				// The sender's name picks the DTMF field to store. A name outside these cases
				// stores nothing, but the script is still rewritten.
				switch (((NumericUpDown)(sender)).Name) {
					case "numToF_0" :
						Whiteboard._DispatchSettings.DTMF0 = (int)numToF_0.Value;
						break;
					case "numToF_1" :
							Whiteboard._DispatchSettings.DTMF1 = (int)numToF_1.Value;
						break;
					case "numToF_2" :
							Whiteboard._DispatchSettings.DTMF2 = (int)numToF_2.Value;
						break;
					case "numToF_3" :
							Whiteboard._DispatchSettings.DTMF3 = (int)numToF_3.Value;
						break;
					case "numToF_4" :
							Whiteboard._DispatchSettings.DTMF4 = (int)numToF_4.Value;
						break;
					case "numToF_5" :
							Whiteboard._DispatchSettings.DTMF5 = (int)numToF_5.Value;
						break;
					case "numToF_6" :
							Whiteboard._DispatchSettings.DTMF6 = (int)numToF_6.Value;
						break;
					case "numToF_7" :
							Whiteboard._DispatchSettings.DTMF7 = (int)numToF_7.Value;
						break;
					case "numToF_8" :
							Whiteboard._DispatchSettings.DTMF8 = (int)numToF_8.Value;
						break;
					case "numToF_9" :
							Whiteboard._DispatchSettings.DTMF9 = (int)numToF_9.Value;
						break;
					case "numToF_star" :
							Whiteboard._DispatchSettings.DTMFStar = (int)numToF_star.Value;
						break;
					case "numToF_pound" :
							Whiteboard._DispatchSettings.DTMFPound = (int)numToF_pound.Value;
						break;
				}
				UpdateStartUp ();
			}
			// The label is always built from numToF_0, whichever spinner changed; for example, a
			// value of 4 shows "To F5:".
			lblToF.Text = "To F" + ((int)numToF_0.Value + 1).ToString () + ":";
		}

		/// <summary>
		/// Builds the script from the spinners' current values, not from the stored settings. Its
		/// order is: clear the completion flag, the optional directives, the twelve SET lines, the
		/// trigger text, and finally the completion flag.
		/// </summary>
		private void UpdateStartUp()
		{
			string ToWrite;
			// The opening IF/DELVAR block removes a completion flag left from an earlier run, so
			// the flag exists again only once the script reaches its last line.
			ToWrite = "IF EXISTS X10STARTCMPLT THEN" + Environment.NewLine;
			ToWrite += "\tDELVAR X10STARTCMPLT" + Environment.NewLine;
			ToWrite += "ENDIF" + Environment.NewLine;
			if (Whiteboard._DispatchSettings.NeverOff) ToWrite += "#NEVEROFF" + Environment.NewLine;
			if (Whiteboard._DispatchSettings.NeverOn) ToWrite += "#NEVERON" + Environment.NewLine;
			if (Whiteboard._DispatchSettings.DebugMode) ToWrite += "#DEBUG" + Environment.NewLine;
			ToWrite += "SET DTMF0 " + ((int)numToF_0.Value).ToString () + Environment.NewLine;
			ToWrite += "SET DTMF1 " + ((int)numToF_1.Value).ToString () + Environment.NewLine;
			ToWrite += "SET DTMF2 " + ((int)numToF_2.Value).ToString () + Environment.NewLine;
			ToWrite += "SET DTMF3 " + ((int)numToF_3.Value).ToString () + Environment.NewLine;
			ToWrite += "SET DTMF4 " + ((int)numToF_4.Value).ToString () + Environment.NewLine;
			ToWrite += "SET DTMF5 " + ((int)numToF_5.Value).ToString () + Environment.NewLine;
			ToWrite += "SET DTMF6 " + ((int)numToF_6.Value).ToString () + Environment.NewLine;
			ToWrite += "SET DTMF7 " + ((int)numToF_7.Value).ToString () + Environment.NewLine;
			ToWrite += "SET DTMF8 " + ((int)numToF_8.Value).ToString () + Environment.NewLine;;
			ToWrite += "SET DTMF9 " + ((int)numToF_9.Value).ToString () + Environment.NewLine;
			ToWrite += "SET DTMFSTAR " + ((int)numToF_star.Value).ToString () + Environment.NewLine;
			ToWrite += "SET DTMFPOUND " + ((int)numToF_pound.Value).ToString () + Environment.NewLine;
			foreach (System.Windows.Forms.ListViewItem i in lvTriggers.Items) {
				// Only trigger rows with an image assigned, meaning ImageIndex is not -1, are
				// written, and each such row's Tag must hold a TriggerSufficient or the cast
				// throws.
				if (i.ImageIndex != -1) {
					ToWrite = ToWrite + TriggersToString (((TriggerSufficient)(i.Tag)));
				}
			}
			// This line is appended last so the flag is set only after every preceding line of the
			// script.
			ToWrite +="SET X10STARTCMPLT 1" + Environment.NewLine;
			
			// The whole script is regenerated and written on every qualifying change.
			Util.WriteAutoGenFile(project.ProjectRoot + @"\Startup.hsl",ToWrite);
		}

		private void rdHoursTime_CheckedChanged (object sender, application_host.GUI.GUIEventArgs e)
		{
			fMain.service.restartTime = Util.DecodeTime (rdHoursTime.Value);
			if (timeFirstActionTime.Visible) {
				// While the first-action time picker is visible, the first action is kept equal to
				// the restart time.
				fMain.service.firstAction = fMain.service.restartTime;
			}
		}

		private void rdMinutesTime_CheckedChanged (object sender, application_host.GUI.GUIEventArgs e)
		{
			// The control's value is taken as seconds; for example, 90 gives a span of 1 minute 30
			// seconds.
			fMain.service.restartTime = TimeSpan.FromSeconds ((int)rdMinutesTime.Value);
			if (timeFirstActionTime.Visible) {
				fMain.service.firstAction = fMain.service.restartTime;
			}
		}

		private void rdDaysTime_CheckedChanged (object sender, application_host.GUI.GUIEventArgs e)
		{
			// One second is added to the whole days; for example, 2 gives 2 days 00:00:01.
			fMain.service.restartTime = TimeSpan.FromDays ((int)rdDaysTime.Value) + TimeSpan.FromSeconds (1);
			if (timeFirstActionTime.Visible) {
				fMain.service.firstAction = fMain.service.restartTime;
			}
		}

		private void rdMinTYPHoursTime_CheckedChanged (object sender, application_host.GUI.GUIEventArgs e)
		{
			// These three handlers apply the same hours, seconds and days conversions as above,
			// but to restartWhenLessThen.
			fMain.service.restartWhenLessThen = Util.DecodeTime (rdMinTYPHoursTime.Value);
		}

		private void rdMinTYPMinutesTime_CheckedChanged (object sender, application_host.GUI.GUIEventArgs e)
		{
			fMain.service.restartWhenLessThen = TimeSpan.FromSeconds ((int)rdMinTYPMinutesTime.Value);
		}

		private void rdMinTYPDaysTime_CheckedChanged (object sender, application_host.GUI.GUIEventArgs e)
		{
			fMain.service.restartWhenLessThen = TimeSpan.FromDays ((int)rdMinTYPDaysTime.Value) + TimeSpan.FromSeconds (1);
		}

		private void chAbortedRestart_CheckedChanged (object sender, application_host.GUI.GUIEventArgs e)
		{
			// The abort-restart delay is read from mtRestartIfAborted as seconds, whichever
			// control raised the event.
			fMain.service.restartScriptAbortRestart = TimeSpan.FromSeconds ((int)mtRestartIfAborted.Value);
		}

		private void tbEmailAddress_TextChanged (object sender, System.EventArgs e)
		{
			// The text is stored on every keystroke, so partial input is saved as it is typed.
			Whiteboard._DispatchSettings.EmailPopAddress = tbEmailAddress.Text;
		}

		private void tbEmailUsername_TextChanged (object sender, System.EventArgs e)
		{
			Whiteboard._DispatchSettings.EmailPopUsername = tbEmailUsername.Text;
		}

		private void tbEmailPassword_TextChanged (object sender, System.EventArgs e)
		{
			Whiteboard._DispatchSettings.EmailPopPassword = tbEmailPassword.Text;
		}

		private void rdShowClock_CheckedChanged (object sender, System.EventArgs e)
		{
			if (rdShowClock.Checked) Whiteboard._DispatchSettings.iTrayClickBehavior = 2;
			// After the tray behaviour is set, the settings window is minimized.
			if (rdShowClock.Checked) this.WindowState = FormWindowState.Minimized;
		}

		private void Settings_FormClosing (object sender, FormClosingEventArgs e)
		{
			// Size and position are written back by reference on every close, whatever caused it.
			Util.PositionToSettings (this, ref Whiteboard._DispatchSettings.TxSize, ref  Whiteboard._DispatchSettings.TxPoint);
		}

 		private void txtX10ComPort_LostFocus (object sender, System.EventArgs e)
		{
			// Non-numeric text is logged and focus is returned to the box, and the stored port is
			// left unchanged.
			if (! Util.IsNum (txtX10ComPort.Text)) {
				fMain.Log ("Invalid Format - COM port needs to be a number", LogType.LOG_TYPE_ERROR);
				txtX10ComPort.Focus ();
				return;
			}

			Whiteboard._DispatchSettings.X10Port = Convert.ToInt32 (txtX10ComPort.Text);
		}

		private void txtCMData_LostFocus (object sender, System.EventArgs e)
		{
			if (! Util.IsNum (txtCMData.Text)) {
				fMain.Log ("Invalid Format - Data line needs to be a number", LogType.LOG_TYPE_ERROR);
				txtCMData.Focus ();
				return;
			}

			Whiteboard._DispatchSettings.CMDataPort = Convert.ToInt32 (txtCMData.Text);
		}

		private void txtCMState_LostFocus (object sender, System.EventArgs e)
		{
			if (! Util.IsNum (txtCMState.Text)) {
				fMain.Log ("Invalid Format - State line needs to be a number", LogType.LOG_TYPE_ERROR);
				txtCMState.Focus ();
				return;
			}

			Whiteboard._DispatchSettings.CMStatePort = Convert.ToInt32 (txtCMState.Text);
		}


		private void cbEmailCheckIfIdle_CheckedChanged (object sender, application_host.GUI.GUIEventArgs e)
		{
			// The visibility of the idle-email table follows the checkbox.
			if (cbEmailCheckIfIdle.Checked)
				tblIdlingEmail.Send_Visible_Update (true);
			else
				tblIdlingEmail.Send_Visible_Update (false);
		}



		void MtEmailIdleTimeMm_LostFocus (object sender, System.EventArgs e)
		{
			// This only warns and refocuses. The value over 59 has already been stored by the
			// ValueChanged handler below.
			if (mtEmailIdleTimeMM.Value > 59) {
				fMain.Log ("Email Idle Time - Minutes must be 59 or less.", LogType.LOG_TYPE_ERROR);
				mtEmailIdleTimeMM.Focus ();
				return;
			}
		}

		private void mtEmailIdleTimeMM_ValueChanged (object sender, System.EventArgs e)
		{
			// Hours and minutes are both stored again whenever the minutes spinner changes.
			Whiteboard._DispatchSettings.iEmailMonitorIdleMinutes = Convert.ToInt32 (mtEmailIdleTimeMM.Value);
			Whiteboard._DispatchSettings.iEmailMonitorIdleHours = Convert.ToInt32 (mtEmailIdleTimeHH.Value);
		}
		
#endregion
	}
}
