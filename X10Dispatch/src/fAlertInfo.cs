/*
 * Shows one queued alert read-only: SetFormData fills a multiline box that fills the window with
 * the alert's time, source, message and whether e-mail and Twitter sent it. Call it after
 * construction; until then the box stays empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	/// <summary>
	/// The details of one raised alert (Alerts Raised > View Alert Details).
	/// </summary>
	public class fAlertInfo : System.Windows.Forms.Form
	{
		public TextBox txtAlertInfo;

		public fAlertInfo()
		{
			Text = "Alert Details";
			ClientSize = new Size(360, 160);
			txtAlertInfo = new TextBox();
			txtAlertInfo.Multiline = true;
			txtAlertInfo.ReadOnly = true;
			txtAlertInfo.Dock = DockStyle.Fill;
			Controls.Add(txtAlertInfo);
		}

		public void SetFormData(QueuedAlert qa)
		{
			txtAlertInfo.Text = "Time : " + qa.dtAlertTime.ToString() + "\r\n"
				+ "Source : " + qa.sAlertSource + "\r\n"
				+ "Message : " + qa.sAlertMessage + "\r\n"
				+ "Sent by Email : " + (qa.bConsumedByEmail ? "yes" : "no") + "\r\n"
				+ "Sent by Twitter : " + (qa.bConsumedByTwitter ? "yes" : "no");
		}
	}
}
