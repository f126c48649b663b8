using System;
using System.Drawing;
using System.Resources;

namespace X10Dispatch.Properties
{
	/// <summary>
	/// The program's images (Properties/Resources.resx), written by hand: no resource generator
	/// runs in this build.
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("X10Dispatch.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static Bitmap MotionSensor { get { return (Bitmap)ResourceManager.GetObject("MotionSensor"); } }
		internal static Bitmap MotionSensorLight { get { return (Bitmap)ResourceManager.GetObject("MotionSensorLight"); } }
		internal static Bitmap DoorSensor { get { return (Bitmap)ResourceManager.GetObject("DoorSensor"); } }
		internal static Bitmap RemoteMore { get { return (Bitmap)ResourceManager.GetObject("RemoteMore"); } }
		internal static Bitmap UnknownX10 { get { return (Bitmap)ResourceManager.GetObject("UnknownX10"); } }

		/// <summary>
		/// The program's icon, used as a form icon and as a picture.
		/// </summary>
		internal static IconResource x10d { get { return new IconResource((Icon)ResourceManager.GetObject("x10d")); } }

		internal class IconResource
		{
			private Icon icon;

			public IconResource(Icon _icon)
			{
				icon = _icon;
			}

			public static implicit operator Icon(IconResource r)
			{
				return r.icon;
			}

			public static implicit operator Image(IconResource r)
			{
				return r.icon.ToBitmap();
			}
		}
	}
}
