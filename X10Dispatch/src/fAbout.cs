/*
 * Builds the About dialog entirely in code: a fixed dialog without maximize or minimize buttons, a
 * label holding the name and the build ID passed in, and an OK button that closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace X10Dispatch
{
	/// <summary>
	/// Help > About: the program's name and build.
	/// </summary>
	public class fAbout : System.Windows.Forms.Form
	{
		public Label lblBuild;

		public fAbout(string sBuildID)
		{
			Text = "About X10 Dispatch";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(300, 90);
			lblBuild = new Label();
			lblBuild.Location = new Point(12, 12);
			lblBuild.Size = new Size(276, 40);
			lblBuild.Text = "X10 Dispatch\r\nBuild " + sBuildID;
			Button btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.Location = new Point(213, 58);
			btnOK.Click += new EventHandler(btnOK_Click);
			Controls.Add(lblBuild);
			Controls.Add(btnOK);
			// Enter also closes the dialog through OK.
			AcceptButton = btnOK;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
