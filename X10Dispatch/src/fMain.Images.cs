using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	/// <summary>
	/// Camera images and web alerts.
	/// </summary>
	public partial class fMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// The slot whose picture was last clicked; the picture menu acts on it.
		/// </summary>
		private int iImageMenuSlot = 1;

		/// <summary>
		/// Loads slot n's image into its picture box, stamped with its time when the settings ask,
		/// and writes it to the cache and the slot's history. A failed load keeps the last picture.
		/// </summary>
		public void RefreshImage(int iIndex)
		{
			X10Dispatch.DispatchSettings ds = Whiteboard._DispatchSettings;
			string sURI = ImageUtil.DetermineImageURI(iIndex);
			if (sURI == "")
				return;
			try
			{
				Image img = ImageUtil.ImageURIToImage(sURI);
				bool bWeb = sURI.StartsWith("http", StringComparison.OrdinalIgnoreCase);
				if (bWeb ? ds.bTimestampWebImages : ds.bTimestampLocalImages)
				{
					// Drawn as the image viewer does: black, then white one pixel lower right. A web
					// image takes the time it was fetched, a file its last write time.
					img = new Bitmap(img);
					DateTime dt = bWeb ? DateTime.Now : File.GetLastWriteTime(sURI);
					string sStamp = dt.ToShortDateString() + " " + dt.ToLongTimeString();
					using (Graphics gr = Graphics.FromImage(img))
					using (Font drawFont = new Font("Courier New", 12, FontStyle.Bold))
					{
						gr.DrawString(sStamp, drawFont, Brushes.Black, 5.0F, 5.0F);
						gr.DrawString(sStamp, drawFont, Brushes.WhiteSmoke, 6.0F, 6.0F);
					}
				}
				new PictureBox[] { pictureBox1, pictureBox2, pictureBox3, pictureBox4 }[iIndex - 1].Image = img;

				if (ds.bCacheImages)
					ImageUtil.DispatchImageToFile(iIndex, Whiteboard.StartupPath + "\\img_cache\\Image" + iIndex + ".jpg");
				// The history is a ring of ImageHistoryCount files per slot, the oldest overwritten.
				if (new bool[] { ds.bImgHistory1, ds.bImgHistory2, ds.bImgHistory3, ds.bImgHistory4 }[iIndex - 1])
				{
					int iNum = iIndex == 1 ? iHistory1++ : iIndex == 2 ? iHistory2++ : iIndex == 3 ? iHistory3++ : iHistory4++;
					ImageUtil.DispatchImageToFile(iIndex, Whiteboard.StartupPath + "\\img_history\\Image" + iIndex + "_" + (iNum % ds.ImageHistoryCount) + ".jpg");
				}
				if (ds.bLogImageRefresh)
					LogStatus("Image " + iIndex + " refreshed from " + sURI);
			}
			catch (Exception e)
			{
				if (ds.bLogImageRefresh)
					LogStatus("Image " + iIndex + " refresh failed : " + e.Message);
			}
		}

		/// <summary>
		/// Shows slot n's saved history, newest first.
		/// </summary>
		private void ShowImageHistory(int iIndex)
		{
			string sDir = Whiteboard.StartupPath + "\\img_history";
			string[] sFiles = Directory.Exists(sDir) ? Directory.GetFiles(sDir, "Image" + iIndex + "_*.jpg") : new string[0];
			if (sFiles.Length == 0)
			{
				LogStatus("No history images for slot " + iIndex + ".");
				return;
			}
			Array.Sort(sFiles, delegate(string a, string b) { return File.GetLastWriteTime(b).CompareTo(File.GetLastWriteTime(a)); });
			DispatchImage di = new DispatchImage();
			di.UpdateDescription = "Image " + iIndex + " History";
			foreach (string sFile in sFiles)
			{
				FileImage fi = new FileImage();
				fi.Filename = sFile;
				fi.LastUpdated = File.GetLastWriteTime(sFile);
				di.CurrentFileInfo.Add(fi);
			}
			new fImageHistory(di).Show();
		}

		/// <summary>
		/// Opens the image viewer on slot n's source.
		/// </summary>
		private void ShowImageViewer(int iIndex)
		{
			try
			{
				new ImageViewer(ImageUtil.DetermineImageURI(iIndex)).Show();
			}
			catch (Exception e)
			{
				LogStatus("Unable to view image " + iIndex + " : " + e.Message);
			}
		}

		/// <summary>
		/// Times the web-alert timer's next tick for minute iMinutes of the hour (the next one to
		/// come); that tick puts the interval back, so the checks keep that alignment.
		/// </summary>
		public void SyncWebAlerts(int iMinutes)
		{
			DateTime dtNow = DateTime.Now;
			DateTime dtNext = dtNow.Date.AddHours(dtNow.Hour).AddMinutes(iMinutes);
			if (dtNext <= dtNow)
				dtNext = dtNext.AddHours(1);
			bool bEnabled = timerWebAlert.Enabled;
			timerWebAlert.Enabled = false;
			timerWebAlert.Interval = (int)Math.Max(1, dtNext.Subtract(dtNow).TotalMilliseconds);
			timerWebAlert.Enabled = bEnabled;
			LogStatus("WebAlerts synchronized to :" + iMinutes.ToString("00"));
		}

		/// <summary>
		/// Lets fired web alerts (and the weather alert) fire again.
		/// </summary>
		public void ResetWebAlerts()
		{
			foreach (WebAlert w in Whiteboard._DispatchSettings.WebAlerts)
				w.bFired = false;
			Whiteboard.bSentWeatherAlert = false;
			ledWebAlert.Image = picGrey.Image;
			btnResetWebAlerts.Visible = false;
		}

		/// <summary>
		/// Fetches the alert's page and fires the alert when the page contains its text (or, with
		/// bContains off, does not).
		/// </summary>
		public void CheckWebAlert(WebAlert w)
		{
			try
			{
				string sGrab;
				if (!w.ReadPage(out sGrab))
					return;
				FireWebAlert(w, sGrab);
			}
			catch (Exception e)
			{
				LogStatus("WebAlert '" + w.sDescription + "' check failed : " + e.Message);
			}
		}

		/// <summary>
		/// Fires a web alert: notice, LED, sound, speech, e-mail, then its macro and standalone
		/// action. It fires no more until ResetWebAlerts.
		/// </summary>
		public void FireWebAlert(WebAlert w, string sGrabText)
		{
			w.bFired = true;
			LogStatus("WebAlert Fired : " + w.sDescription);
			ledWebAlert.Image = picRed.Image;
			ledWebAlert.Visible = true;
			btnResetWebAlerts.Visible = true;
			fWebAlertNotice fNotice = new fWebAlertNotice();
			fNotice.SetAlertInfo(w.sDescription, sGrabText, false);
			fNotice.Show();
			fNotice.FadeIn();

			if (!mnuiDisableSounds.Checked && w.sSound.Length > 0)
				HandleSound(w.sSound);
			if (Whiteboard._DispatchSettings.bTTSAnnounceWebalerts)
				SpeakEasy("Web Alert. " + w.sDescription);
			if (w.bEmail && !mnuiDisableEmails.Checked && Whiteboard._DispatchSettings.bSendEmailAlerts)
				SendEmailAlert(Whiteboard._DispatchSettings.EmailSubjectHeader, "(" + DateTime.Now.ToLongTimeString() + ") : " + w.sDescription + "\r\n" + sGrabText, true);

			// As with triggers, a hardwired alert runs its macro and action whether or not the
			// system is armed; any other only while armed.
			if (!w.bHardwired && !Whiteboard.bArmed)
				return;
			if (w.sMacroName.Length > 0)
			{
				LogStatus("Executing Macro : " + w.sMacroName);
				DispatchMacro m = Whiteboard._DispatchMacros.Find(w.sMacroName);
				if (m != null)
					m.MacroItem.PerformMacro("WebAlert");
			}
			if (w.sActionName.Length > 0)
			{
				DispatchMacro m = Whiteboard._DispatchMacros.Find("Standalone Actions");
				if (m != null)
				{
					LogStatus("Executing Standalone Action : " + w.sActionName);
					DispatchAction da = m.MacroItem.Find(w.sActionName);
					if (da != null)
						da.PerformAction("WebAlert");
				}
			}
		}

		/// <summary>
		/// Each slot refreshes every iImageNRefreshInterval ticks of ImageRefreshRate seconds.
		/// </summary>
		private void timerImage_Tick(object sender, System.EventArgs e)
		{
			X10Dispatch.DispatchSettings ds = Whiteboard._DispatchSettings;
			TickImage(1, ref Whiteboard.iImage1Ticks, ds.iImage1RefreshInterval, ds.Image1URL);
			TickImage(2, ref Whiteboard.iImage2Ticks, ds.iImage2RefreshInterval, ds.Image2URL);
			TickImage(3, ref Whiteboard.iImage3Ticks, ds.iImage3RefreshInterval, ds.Image3URL);
			TickImage(4, ref Whiteboard.iImage4Ticks, ds.iImage4RefreshInterval, ds.Image4URL);
		}

		private void TickImage(int iIndex, ref int iTicks, int iInterval, string sURL)
		{
			if (++iTicks < iInterval)
				return;
			iTicks = 0;
			if (sURL != "")
				RefreshImage(iIndex);
		}

		// One write raises more than one Changed event. Slots 1 and 2 refresh on the first and
		// let the others of the next second go; slots 3 and 4 start their one-shot timer, which
		// refreshes once a second later.
		private void fileSystemWatcher1_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
			if (DateTime.Now.Subtract(dtImg1ASAP).TotalSeconds < 1)
				return;
			dtImg1ASAP = DateTime.Now;
			RefreshImage(1);
		}

		private void fileSystemWatcher2_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
			if (DateTime.Now.Subtract(dtImg2ASAP).TotalSeconds < 1)
				return;
			dtImg2ASAP = DateTime.Now;
			RefreshImage(2);
		}

		private void fileSystemWatcher3_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
			timerASAP3.Enabled = true;
		}

		private void fileSystemWatcher4_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
			timerASAP4.Enabled = true;
		}

		private void Images_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			iImageMenuSlot = int.Parse((string)((Control)sender).Tag);
		}

		private void menuItemImage1Refresh_Click(object sender, System.EventArgs e)
		{
			RefreshImage(iImageMenuSlot);
		}

		private void menuItemImage1History_Click(object sender, System.EventArgs e)
		{
			ShowImageHistory(iImageMenuSlot);
		}

		private void stcmPopupImage1_Click(object sender, System.EventArgs e)
		{
			ShowImageViewer(1);
		}

		private void stcmPopupImage2_Click(object sender, System.EventArgs e)
		{
			ShowImageViewer(2);
		}

		private void stcmPopupImage3_Click(object sender, System.EventArgs e)
		{
			ShowImageViewer(3);
		}

		private void stcmPopupImage4_Click(object sender, System.EventArgs e)
		{
			ShowImageViewer(4);
		}

		private void stcmHistory1_Click(object sender, System.EventArgs e)
		{
			ShowImageHistory(1);
		}

		private void stcmHistory2_Click(object sender, System.EventArgs e)
		{
			ShowImageHistory(2);
		}

		private void stcmHistory3_Click(object sender, System.EventArgs e)
		{
			ShowImageHistory(3);
		}

		private void stcmHistory4_Click(object sender, System.EventArgs e)
		{
			ShowImageHistory(4);
		}

		/// <summary>
		/// Each enabled alert that has not fired is checked every iTimerResolution ticks.
		/// </summary>
		private void timerWebAlert_Tick(object sender, System.EventArgs e)
		{
			// After a synchronized first tick the regular interval comes back.
			int iInterval = Whiteboard._DispatchSettings.iWebAlertIntervalMinutes * 60 * 1000;
			if (timerWebAlert.Interval != iInterval)
				timerWebAlert.Interval = iInterval;
			foreach (WebAlert w in Whiteboard._DispatchSettings.WebAlerts)
			{
				if (w.bDisabled || w.bFired || ++w.iTicks < w.iTimerResolution)
					continue;
				w.iTicks = 0;
				CheckWebAlert(w);
			}
		}

		private void SetWebAlertSync(int iMinutes)
		{
			Whiteboard._DispatchSettings.iSyncWebAlertsMinutes = iMinutes;
			SyncWebAlerts(iMinutes);
		}

		private void mnuiWebSyncTopOfHour_Click(object sender, System.EventArgs e)
		{
			SetWebAlertSync(0);
		}

		private void mnuiWebSync15After_Click(object sender, System.EventArgs e)
		{
			SetWebAlertSync(15);
		}

		private void mnuiWebSync20After_Click(object sender, System.EventArgs e)
		{
			SetWebAlertSync(20);
		}

		private void mnuiWebSync30After_Click(object sender, System.EventArgs e)
		{
			SetWebAlertSync(30);
		}

		private void mnuiWebSync45After_Click(object sender, System.EventArgs e)
		{
			SetWebAlertSync(45);
		}

		private void mnuiDisableWebAlerts_Click(object sender, System.EventArgs e)
		{
			mnuiDisableWebAlerts.Checked = !mnuiDisableWebAlerts.Checked;
			timerWebAlert.Enabled = false;
			// Enabling again starts the timer as the settings do.
			if (!mnuiDisableWebAlerts.Checked && Whiteboard._DispatchSettings.WebAlerts.Count > 0)
			{
				timerWebAlert.Interval = Whiteboard._DispatchSettings.iWebAlertIntervalMinutes * 60 * 1000;
				timerWebAlert.Enabled = true;
				if (Whiteboard._DispatchSettings.iSyncWebAlertsMinutes > -1)
					SyncWebAlerts(Whiteboard._DispatchSettings.iSyncWebAlertsMinutes);
			}
		}

		private void btnResetWebAlerts_Click(object sender, System.EventArgs e)
		{
			ResetWebAlerts();
			LogStatus("Web Alerts have been reset.");
		}
	}
}
