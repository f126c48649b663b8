using System;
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
			string sLine = "SET " + t.Name.ToUpper().Replace(" ", "_");
			foreach (int iValue in t.Values)
			{
				sLine += " " + iValue.ToString();
			}
			return sLine + Environment.NewLine;
		}

		private void PopulateChimeLists()
		{
		}

		private void PopulateChimeAppLists()
		{
		}

		private void PopulateSkinLists()
		{
		}

		private void RecalcImage1RefreshRate()
		{
			// The same calculation as for images 2 to 4, using the image 1 interval.
			int iTime = Decimal.ToInt16(numImageRefreshRate.Value) * Decimal.ToInt16(numImage1Interval.Value);
			if (iTime > 60)
			{
				int minutes = (iTime / 60);
				iTime = iTime - (minutes * 60);
				lblImage1Rate.Text = minutes.ToString() + "m " + iTime.ToString() + "s";
			}
			else
				lblImage1Rate.Text = iTime.ToString() + "s";
		}

		private void btnAddCustomAlert_Click(object sender, System.EventArgs e)
		{
		}

		private void btnAddTrigger_Click(object sender, System.EventArgs e)
		{
		}

		private void btnAlerDispatchedWavListen_Click(object sender, System.EventArgs e)
		{
		}

		private void btnApplyChanges_Click(object sender, System.EventArgs e)
		{
		}

		private void btnCancelTrigEdit_Click(object sender, System.EventArgs e)
		{
		}

		private void btnDelayedAlertWarningListen_Click(object sender, System.EventArgs e)
		{
		}

		private void btnEditTrigger_Click(object sender, System.EventArgs e)
		{
		}

		private void btnListenCustomWav_Click(object sender, System.EventArgs e)
		{
		}

		private void btnListenStartupSound_Click(object sender, System.EventArgs e)
		{
		}

		private void btnMiscSetupPhoneBook_Click(object sender, System.EventArgs e)
		{
		}

		private void btnNewCustomAlert_Click(object sender, System.EventArgs e)
		{
		}

		private void btnNewTrigger_Click(object sender, System.EventArgs e)
		{
		}

		private void btnRemoveCustomAlert_Click(object sender, System.EventArgs e)
		{
		}

		private void btnRemoveTrigger_Click(object sender, System.EventArgs e)
		{
		}

		private void btnResetFormColor_Click(object sender, System.EventArgs e)
		{
		}

		private void btnResetFullscreen_Click(object sender, System.EventArgs e)
		{
		}

		private void btnRevertToSaved_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
		}

		private void btnScheduleAdd_Click(object sender, System.EventArgs e)
		{
		}

		private void btnScheduleDelete_Click(object sender, System.EventArgs e)
		{
		}

		private void btnScheduleNew_Click(object sender, System.EventArgs e)
		{
		}

		private void btnScheduleUpdate_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSelectExternalNotes_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSelectFile_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSelectFormColor_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSelectImage1_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSelectImage2_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSelectImage3_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSelectImage4_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSelectPowerFailureCommand_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSelectPowerRestoreCommand_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSelectTriggerCommand_Click(object sender, System.EventArgs e)
		{
		}

		private void btnTestAHPCamPlugin_Click(object sender, System.EventArgs e)
		{
		}

		private void btnTestCustomAlert_Click(object sender, System.EventArgs e)
		{
		}

		private void btnTestEmail_Click(object sender, System.EventArgs e)
		{
		}

		private void btnTestGenericCommand_Click(object sender, System.EventArgs e)
		{
		}

		private void btnTestTweet_Click(object sender, System.EventArgs e)
		{
		}

		private void btnTriggerCommandClear_Click(object sender, System.EventArgs e)
		{
		}

		private void btnTriggerCommandTest_Click(object sender, System.EventArgs e)
		{
		}

		private void btnUpdateCustomAlert_Click(object sender, System.EventArgs e)
		{
		}

		private void btnUpdateTrigger_Click(object sender, System.EventArgs e)
		{
		}

		private void btn_x10ChimePreview_Click(object sender, System.EventArgs e)
		{
		}

		private void chkEmailMonitorPop_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void chkSMTPAuthorize_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void lblSMSGateways_Click(object sender, System.EventArgs e)
		{
		}

		private void lnkAlertDialer_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
		}

		private void lnkBeginnerAdvanced_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
		}

		private void lnkPhoneTray_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
		}

		private void lstScheduledEvents_Click(object sender, System.EventArgs e)
		{
		}

		private void lvCustomAlerts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void lvMacroActions_Click(object sender, System.EventArgs e)
		{
		}

		private void lvTriggers_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
		}

		private void picAHPCamInfo_Click(object sender, System.EventArgs e)
		{
		}

		private void picAutostillsAliaser_Click(object sender, System.EventArgs e)
		{
		}

		private void picChimeOnly_Click(object sender, System.EventArgs e)
		{
		}

		private void picDelayPicInfo_Click(object sender, System.EventArgs e)
		{
		}

		private void picEnvironNotice_Click(object sender, System.EventArgs e)
		{
		}

		private void picEventServer_Click(object sender, System.EventArgs e)
		{
		}

		private void picExternalNotes_Click(object sender, System.EventArgs e)
		{
		}

		private void picFloodProtect_Click(object sender, System.EventArgs e)
		{
		}

		private void picHardwiredInfo_Click(object sender, System.EventArgs e)
		{
		}

		private void picImageCacheInfo_Click(object sender, System.EventArgs e)
		{
		}

		private void picImageHistory_Click(object sender, System.EventArgs e)
		{
		}

		private void picImgAsap_Click(object sender, System.EventArgs e)
		{
		}

		private void picPictureAddress_Click(object sender, System.EventArgs e)
		{
		}

		private void picSMSGateways_Click(object sender, System.EventArgs e)
		{
		}

		private void picSMTPAuthTip_Click(object sender, System.EventArgs e)
		{
		}

		private void picSMTPPortTip_Click(object sender, System.EventArgs e)
		{
		}

		private void picSMTPSSLTip_Click(object sender, System.EventArgs e)
		{
		}

		private void picScheduledUploading_Click(object sender, System.EventArgs e)
		{
		}

		private void picSoundSpamNotice_Click(object sender, System.EventArgs e)
		{
		}

		private void picUnsecuredLocal_Click(object sender, System.EventArgs e)
		{
		}

		private void picVolume_Click(object sender, System.EventArgs e)
		{
		}

		private void picWebAlert_Click(object sender, System.EventArgs e)
		{
		}

		private void picWebServer_Click(object sender, System.EventArgs e)
		{
		}
	}
}
