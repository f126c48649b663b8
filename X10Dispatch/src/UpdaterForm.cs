using System;
using System.Drawing;
using System.Windows.Forms;

namespace X10Dispatch
{
	/// <summary>
	/// Opened from an update notice: says which build runs and where updates are announced.
	/// </summary>
	public class UpdaterForm : System.Windows.Forms.Form
	{
		public UpdaterForm()
		{
			Text = "X10 Dispatch Update";
			ClientSize = new Size(300, 70);
			Label lblUpdate = new Label();
			lblUpdate.Dock = DockStyle.Fill;
			lblUpdate.Text = "You are running build " + fMain.csBuildID + ".\r\nSee the X10 Dispatch web page for newer builds.";
			Controls.Add(lblUpdate);
		}
	}
}
