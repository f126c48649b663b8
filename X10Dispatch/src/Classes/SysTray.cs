using System;
using System.Windows.Forms;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// The program's icon in the notification area, over a NotifyIcon. Only one shows at a time:
	/// a new SysTray removes the icon of the one before it.
	/// </summary>
	public class SysTray
	{
		private static SysTray current = null;
		private NotifyIcon notifyIcon;
		private ImageList imageList;
		private int iIconIndex = 0;

		public event EventHandler DoubleClick
		{
			add { notifyIcon.DoubleClick += value; }
			remove { notifyIcon.DoubleClick -= value; }
		}

		public SysTray(Form owner)
		{
			if (current != null)
			{
				current.Dispose();
			}
			current = this;
			notifyIcon = new NotifyIcon();
		}

		public ImageList IconImageList
		{
			get { return imageList; }
			set { imageList = value; IconIndex = iIconIndex; }
		}

		/// <summary>
		/// The image of IconImageList shown as the icon.
		/// </summary>
		public int IconIndex
		{
			get { return iIconIndex; }
			set
			{
				iIconIndex = value;
				if (imageList != null && iIconIndex < imageList.Images.Count)
				{
					notifyIcon.Icon = System.Drawing.Icon.FromHandle(((System.Drawing.Bitmap)imageList.Images[iIconIndex]).GetHicon());
				}
			}
		}

		public ContextMenu Menu
		{
			get { return notifyIcon.ContextMenu; }
			set { notifyIcon.ContextMenu = value; }
		}

		public string ToolTipText
		{
			get { return notifyIcon.Text; }
			set { notifyIcon.Text = value; }
		}

		public bool ShowInSysTray
		{
			get { return notifyIcon.Visible; }
			set { notifyIcon.Visible = value; }
		}

		public void ShowBalloonTip(string sText, NotifyIconBalloonIconFlags flags, string sTitle, int iTimeoutMs)
		{
			ToolTipIcon icon = ToolTipIcon.None;
			if (flags == NotifyIconBalloonIconFlags.NIIF_INFO) icon = ToolTipIcon.Info;
			if (flags == NotifyIconBalloonIconFlags.NIIF_WARNING) icon = ToolTipIcon.Warning;
			if (flags == NotifyIconBalloonIconFlags.NIIF_ERROR) icon = ToolTipIcon.Error;
			notifyIcon.ShowBalloonTip(iTimeoutMs, sTitle, sText, icon);
		}

		/// <summary>
		/// Takes the icon out of the notification area.
		/// </summary>
		public void Dispose()
		{
			notifyIcon.Visible = false;
			notifyIcon.Dispose();
			if (current == this)
			{
				current = null;
			}
		}
	}
}
