using System;
using System.Drawing;
using System.Windows.Forms;

namespace X10Dispatch
{
	/// <summary>
	/// The tips window: Tutor.Cast sets Tip, and the pep tab shows one of Whiteboard.PepTip.
	/// </summary>
	public class fTutor : System.Windows.Forms.Form
	{
		public static string Tip = "";
		public Label pepTipTab;
		public Label pepTip;

		public fTutor()
		{
			Text = "X10 Dispatch Tips";
			ClientSize = new Size(300, 120);
			pepTipTab = new Label();
			pepTipTab.Dock = DockStyle.Top;
			pepTipTab.Height = 8;
			pepTip = new Label();
			pepTip.Dock = DockStyle.Fill;
			Controls.Add(pepTip);
			Controls.Add(pepTipTab);
		}

		/// <summary>
		/// Shows the latest tip.
		/// </summary>
		public void RefreshPepTip()
		{
			if (pepTip.InvokeRequired)
			{
				Invoke(new MethodInvoker(RefreshPepTip));
				return;
			}
			pepTip.Text = Tip;
		}
	}

	/// <summary>
	/// The pep talk window that Tutor.PepEntry opens: the tips, one after another.
	/// </summary>
	public class fPepSpeech : System.Windows.Forms.Form
	{
		public fPepSpeech()
		{
			Text = "X10 Dispatch Tips";
			ClientSize = new Size(300, 160);
			TextBox txtTips = new TextBox();
			txtTips.Multiline = true;
			txtTips.ReadOnly = true;
			txtTips.Dock = DockStyle.Fill;
			foreach (object tip in Whiteboard.PepTip)
			{
				txtTips.Text += tip.ToString() + "\r\n";
			}
			Controls.Add(txtTips);
		}
	}
}
