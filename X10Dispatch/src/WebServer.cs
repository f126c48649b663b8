using System;
using System.Security.Cryptography;
using System.Text;

namespace X10Dispatch
{
	/// <summary>
	/// What the program's web server serves: which requests it knows and how logins are checked.
	/// </summary>
	public class WebServer
	{
		public enum x10dPageType
		{
			Index,
			EmailPreview,
			Summary,
			Alerts,
			History,
			Macro,
			Status,
			ExtNotes,
			Statistics,
			Images,
			ImageViewer,
			ShowVariables,
			ControlPad
		}

		public enum x10dWebRequestType
		{
			Unsupported,
			CustomFile,
			HTML,
			JSON,
			Image
		}

		/// <summary>
		/// The kind of request a path (without its query) asks for; Unsupported answers 404.
		/// </summary>
		public static x10dWebRequestType DetermineRequestType(string sFilename)
		{
			string sFile = sFilename.ToLower();
			if (PageType(sFile) != null)
			{
				return x10dWebRequestType.HTML;
			}
			if (sFile == "/logo.gif" || sFile == "/image1.jpg" || sFile == "/image2.jpg" || sFile == "/image3.jpg" || sFile == "/image4.jpg")
			{
				return x10dWebRequestType.Image;
			}
			if (sFile == "/variables.json")
			{
				return x10dWebRequestType.JSON;
			}
			// a file of CustomWeb\ (named in lower case, as SendCustomFile looks it up)
			if (sFile.Length > 1 && System.IO.File.Exists(Util.GetProgramLocation() + "/CustomWeb/" + sFile.Substring(1)))
			{
				return x10dWebRequestType.CustomFile;
			}
			return x10dWebRequestType.Unsupported;
		}

		/// <summary>
		/// The page a path names, or null when it names none.
		/// </summary>
		public static x10dPageType? PageType(string sFilename)
		{
			switch (sFilename.ToLower().TrimStart('/'))
			{
				case "":
				case "index.htm":
				case "x10d_index.htm": return x10dPageType.Index;
				case "logout.htm": return x10dPageType.Index;
				case "x10d_summary.htm": return x10dPageType.Summary;
				case "alerts.htm": return x10dPageType.Alerts;
				case "history.htm": return x10dPageType.History;
				case "macros.htm": return x10dPageType.Macro;
				case "status.htm": return x10dPageType.Status;
				case "extnotes.htm": return x10dPageType.ExtNotes;
				case "stats.htm": return x10dPageType.Statistics;
				case "images.htm": return x10dPageType.Images;
				case "viewimage.htm": return x10dPageType.ImageViewer;
				case "showvars.htm": return x10dPageType.ShowVariables;
				case "email_preview.htm": return x10dPageType.EmailPreview;
				case "controlpad.htm": return x10dPageType.ControlPad;
			}
			return null;
		}

		/// <summary>
		/// The MD5 of the text (seed followed by password) as upper-case hex, as the login page
		/// computes it in the browser.
		/// </summary>
		public static string ComputeAuthHash(string sText)
		{
			byte[] byHash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(sText));
			StringBuilder sb = new StringBuilder();
			foreach (byte b in byHash)
			{
				sb.Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}
}
