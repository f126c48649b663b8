/*
 * Shows a borderless window the size of the primary screen holding four picture boxes, an alert
 * list and a toolbar panel, each placed and sized from DispatchSettings. A one-second timer copies
 * the main window's four images and rebuilds the alert list from its raised alerts. All parts
 * share the same mouse handlers: pressing records the grab point, moving with the left button
 * shifts the part, and releasing writes every part's place back to the settings, all skipped while
 * bFSLockLayout is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace X10Dispatch
{
	/// <summary>
	/// View > Full Screen: a borderless window over the whole screen with the four images and the
	/// raised alerts where the bFS*/iFS* settings put them (images at their zoom), and the toolbar
	/// when bFSToolbar. Unless the layout is locked, a part is dragged to a new place. Escape or a
	/// double-click closes it.
	/// </summary>
	public class fFullScreen : System.Windows.Forms.Form
	{
		public Button btnArm, btnDisarm;
		private fMain main;
		private PictureBox[] pics = new PictureBox[4];
		private ListBox lbAlerts;
		private Panel pnlToolbar;
		private Timer timerRefresh;
		/// <summary>
		/// Grab point inside the pressed control, in that control's own coordinates; set on
		/// MouseDown and used by every MouseMove of the drag.
		/// </summary>
		private Point ptDrag;

		public fFullScreen(fMain fmain)
		{
			main = fmain;
			DispatchSettings ds = fMain.Whiteboard._DispatchSettings;
			Text = "X10 Dispatch";
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			Bounds = Screen.PrimaryScreen.Bounds;
			BackColor = Color.Black;
			TopMost = ds.bFSSOT;
			KeyPreview = true;
			bool[] bShow = { ds.bFSImg1, ds.bFSImg2, ds.bFSImg3, ds.bFSImg4 };
			int[] iX = { ds.iFSImg1X, ds.iFSImg2X, ds.iFSImg3X, ds.iFSImg4X };
			int[] iY = { ds.iFSImg1Y, ds.iFSImg2Y, ds.iFSImg3Y, ds.iFSImg4Y };
			double[] dZoom = { ds.iFSZoom1, ds.iFSZoom2, ds.iFSZoom3, ds.iFSZoom4 };
			for (int i = 0; i < 4; i++)
			{
				pics[i] = new PictureBox();
				pics[i].SizeMode = PictureBoxSizeMode.StretchImage;
				pics[i].BackColor = Color.DimGray;
				pics[i].Visible = bShow[i];
				// A part never placed (0,0) gets its place in a 2 x 2 grid.
				pics[i].Location = iX[i] == 0 && iY[i] == 0 ? new Point(i % 2 * 232, i / 2 * 184) : new Point(iX[i], iY[i]);
				// Base tile 224 x 176 scaled by the zoom and truncated to whole pixels: zoom 2
				// gives 448 x 352.
				pics[i].Size = new Size((int)(224 * dZoom[i]), (int)(176 * dZoom[i]));
				AddPart(pics[i]);
			}
			lbAlerts = new ListBox();
			lbAlerts.BackColor = Color.Firebrick;
			lbAlerts.ForeColor = Color.White;
			lbAlerts.Size = new Size(440, 176);
			lbAlerts.Location = ds.iFSAlertX == 0 && ds.iFSAlertY == 0 ? new Point(464, 0) : new Point(ds.iFSAlertX, ds.iFSAlertY);
			lbAlerts.Visible = ds.bFSAlerts;
			AddPart(lbAlerts);
			pnlToolbar = new Panel();
			pnlToolbar.BackColor = Color.DimGray;
			// Y defaults to 376 only when both X and Y are 0; a width or height of 0 or less falls
			// back to 244 or 32, room for the three 76-pixel buttons at 4, 84 and 164.
			pnlToolbar.Bounds = new Rectangle(ds.iFSToolX, ds.iFSToolY == 0 && ds.iFSToolX == 0 ? 376 : ds.iFSToolY, ds.iFSToolWidth > 0 ? ds.iFSToolWidth : 244, ds.iFSToolHeight > 0 ? ds.iFSToolHeight : 32);
			pnlToolbar.Visible = ds.bFSToolbar;
			btnArm = AddButton("Arm", 4);
			btnDisarm = AddButton("Disarm", 84);
			AddButton("Window", 164).Click += new EventHandler(fFullScreen_DoubleClick);
			AddPart(pnlToolbar);
			timerRefresh = new Timer();
			timerRefresh.Interval = 1000;
			timerRefresh.Tick += new EventHandler(timerRefresh_Tick);
			timerRefresh.Enabled = true;
			DoubleClick += new EventHandler(fFullScreen_DoubleClick);
			KeyDown += new KeyEventHandler(fFullScreen_KeyDown);
			FormClosed += new FormClosedEventHandler(fFullScreen_FormClosed);
			// Running the first tick now fills images and alerts without waiting a second for the
			// timer.
			timerRefresh_Tick(this, EventArgs.Empty);
		}

		private Button AddButton(string sText, int iLeft)
		{
			Button btn = new Button();
			btn.Text = sText;
			btn.BackColor = Color.FromArgb(224, 224, 224);
			btn.Bounds = new Rectangle(iLeft, 4, 76, 24);
			pnlToolbar.Controls.Add(btn);
			return btn;
		}

		private void AddPart(Control c)
		{
			// Only parts added here can be dragged; the toolbar buttons sit inside the panel and
			// get none of these handlers.
			c.MouseDown += new MouseEventHandler(Part_MouseDown);
			c.MouseMove += new MouseEventHandler(Part_MouseMove);
			c.MouseUp += new MouseEventHandler(Part_MouseUp);
			Controls.Add(c);
		}

		/// <summary>
		/// Shows the main window's current images and raised alerts.
		/// </summary>
		private void timerRefresh_Tick(object sender, EventArgs e)
		{
			PictureBox[] sources = { main.pictureBox1, main.pictureBox2, main.pictureBox3, main.pictureBox4 };
			for (int i = 0; i < 4; i++)
				pics[i].Image = sources[i].Image;
			// Only the item counts are compared, so a raised list that changes but keeps its count
			// is not rebuilt.
			if (lbAlerts.Items.Count == main.lvAlertsRaised.Items.Count)
				return;
			lbAlerts.Items.Clear();
			foreach (ListViewItem lvi in main.lvAlertsRaised.Items)
				lbAlerts.Items.Add(lvi.Text + "  " + lvi.SubItems[1].Text + " : " + lvi.SubItems[2].Text);
		}

		private void Part_MouseDown(object sender, MouseEventArgs e)
		{
			ptDrag = e.Location;
		}

		private void Part_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left || fMain.Whiteboard._DispatchSettings.bFSLockLayout)
				return;
			Control c = (Control)sender;
			// Mouse coordinates are relative to the control, which moves with the mouse, so the
			// offset from ptDrag is the step: grabbed at (10, 10) and now at (25, 12) shifts the
			// part 15 right and 2 down.
			c.Location = new Point(c.Left + e.X - ptDrag.X, c.Top + e.Y - ptDrag.Y);
		}

		/// <summary>
		/// Keeps the layout in the settings once a part is dropped.
		/// </summary>
		private void Part_MouseUp(object sender, MouseEventArgs e)
		{
			DispatchSettings ds = fMain.Whiteboard._DispatchSettings;
			if (ds.bFSLockLayout)
				return;
			// Every part's place is stored, not only the dropped one's, so parts still at their
			// default places get those places written too.
			ds.iFSImg1X = pics[0].Left; ds.iFSImg1Y = pics[0].Top;
			ds.iFSImg2X = pics[1].Left; ds.iFSImg2Y = pics[1].Top;
			ds.iFSImg3X = pics[2].Left; ds.iFSImg3Y = pics[2].Top;
			ds.iFSImg4X = pics[3].Left; ds.iFSImg4Y = pics[3].Top;
			ds.iFSAlertX = lbAlerts.Left; ds.iFSAlertY = lbAlerts.Top;
			ds.iFSToolX = pnlToolbar.Left; ds.iFSToolY = pnlToolbar.Top;
			ds.iFSToolWidth = pnlToolbar.Width; ds.iFSToolHeight = pnlToolbar.Height;
		}

		private void fFullScreen_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				Close();
		}

		private void fFullScreen_DoubleClick(object sender, EventArgs e)
		{
			Close();
		}

		private void fFullScreen_FormClosed(object sender, FormClosedEventArgs e)
		{
			timerRefresh.Enabled = false;
		}
	}
}
