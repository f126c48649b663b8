/*
 * Lists the save times of a DispatchImage's CurrentFileInfo entries on the left and shows the
 * picture of the chosen one, loaded by ImageUtil.ImageURIToImage from its Filename. List positions
 * match collection positions, which the selection handler relies on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace X10Dispatch
{
	/// <summary>
	/// A slot's saved images (DispatchImage.CurrentFileInfo, newest first): pick a time on the
	/// left to see its picture.
	/// </summary>
	public class fImageHistory : Form
	{
		private ListBox lstTimes = new ListBox();
		private PictureBox picImage = new PictureBox();
		private DispatchImage _Image;

		public fImageHistory(DispatchImage di)
		{
			_Image = di;
			Text = di.UpdateDescription;
			ClientSize = new Size(520, 240);
			lstTimes.Dock = DockStyle.Left;
			lstTimes.Width = 160;
			picImage.Dock = DockStyle.Fill;
			picImage.SizeMode = PictureBoxSizeMode.Zoom;
			Controls.Add(picImage);
			Controls.Add(lstTimes);
			foreach (FileImage fi in di.CurrentFileInfo)
				lstTimes.Items.Add(fi.LastUpdated.ToShortDateString() + " " + fi.LastUpdated.ToLongTimeString());
			lstTimes.SelectedIndexChanged += new EventHandler(lstTimes_SelectedIndexChanged);
			// Selecting the first entry after the handler is attached loads its picture at once;
			// an empty history shows no picture.
			if (lstTimes.Items.Count > 0)
				lstTimes.SelectedIndex = 0;
		}

		private void lstTimes_SelectedIndexChanged(object sender, EventArgs e)
		{
			picImage.Image = ImageUtil.ImageURIToImage(_Image.CurrentFileInfo[lstTimes.SelectedIndex].Filename);
		}
	}
}
