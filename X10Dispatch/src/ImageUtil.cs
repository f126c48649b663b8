using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;

namespace X10Dispatch
{
	/// <summary>
	/// Loads the camera images of the four slots (and the weather image, slot 5).
	/// </summary>
	public static class ImageUtil
	{
		/// <summary>
		/// Reads an image from an http(s) address or a file. The bytes are read whole, so the
		/// file is not kept open and may be replaced while the image is shown.
		/// </summary>
		public static Image ImageURIToImage(string sURI)
		{
			byte[] byImage;
			if (sURI.StartsWith("http:", StringComparison.OrdinalIgnoreCase) || sURI.StartsWith("https:", StringComparison.OrdinalIgnoreCase))
			{
				using (WebClient wc = new WebClient())
				{
					byImage = wc.DownloadData(sURI);
				}
			}
			else
			{
				byImage = File.ReadAllBytes(sURI);
			}
			return Image.FromStream(new MemoryStream(byImage));
		}

		/// <summary>
		/// Slot n's source: its URL or file, or, when the slot takes AHP autostills, the newest
		/// image in the autostill folder. "" when the slot has none.
		/// </summary>
		public static string DetermineImageURI(int iIndex)
		{
			X10Dispatch.DispatchSettings ds = fMain.Whiteboard._DispatchSettings;
			string sURI = "";
			bool bAutostill = false;
			switch (iIndex)
			{
				case 1: sURI = ds.Image1URL; bAutostill = ds.bImage1Autostill; break;
				case 2: sURI = ds.Image2URL; bAutostill = ds.bImage2Autostill; break;
				case 3: sURI = ds.Image3URL; bAutostill = ds.bImage3Autostill; break;
				case 4: sURI = ds.Image4URL; bAutostill = ds.bImage4Autostill; break;
			}
			if (bAutostill && Directory.Exists(ds.sAHPAutostillBasedir))
			{
				string sNewest = "";
				DateTime dtNewest = DateTime.MinValue;
				foreach (string sFile in Directory.GetFiles(ds.sAHPAutostillBasedir, "*.jpg", SearchOption.AllDirectories))
				{
					if (File.GetLastWriteTime(sFile) > dtNewest)
					{
						dtNewest = File.GetLastWriteTime(sFile);
						sNewest = sFile;
					}
				}
				sURI = sNewest;
			}
			return sURI == null ? "" : sURI;
		}

		/// <summary>
		/// Writes slot n's image as a JPEG to sPath: the one shown in its picture box, else one
		/// read from its source.
		/// </summary>
		public static void DispatchImageToFile(int iIndex, string sPath)
		{
			Image img = null;
			fMain f = fMain.Whiteboard.fMainInstance;
			switch (iIndex)
			{
				case 1: img = f.pictureBox1.Image; break;
				case 2: img = f.pictureBox2.Image; break;
				case 3: img = f.pictureBox3.Image; break;
				case 4: img = f.pictureBox4.Image; break;
			}
			if (img == null)
			{
				img = ImageURIToImage(DetermineImageURI(iIndex));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(sPath));
			// Through a FileStream: Image.Save(path) hands the path to GDI+ as it is.
			using (FileStream fs = File.Create(sPath))
				img.Save(fs, ImageFormat.Jpeg);
		}
	}
}
