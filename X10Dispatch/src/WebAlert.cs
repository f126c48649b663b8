using System;
using System.Net;
using System.Xml.Serialization;

namespace X10Dispatch
{
	/// <summary>
	/// A page watched by the web-alert timer: it fires when the page contains (or, with bContains
	/// off, does not contain) sSearchText, and then fires no more until it is reset.
	/// </summary>
	[Serializable()]
	public class WebAlert
	{
		public string sDescription = "";
		public string sUrl = "";
		public string sSearchText = "";
		public bool bContains = true;
		public bool bGrabText = false;
		public int iGrabStart = 0;
		public int iGrabLength = 0;
		/// <summary>
		/// The page is checked every iTimerResolution ticks of the web-alert timer.
		/// </summary>
		public int iTimerResolution = 1;
		public string sSound = "";
		public string sMacroName = "";
		public string sActionName = "";
		public bool bEmail = false;
		public bool bDisabled = false;
		public bool bHardwired = false;
		[XmlIgnore]
		public bool bFired = false;
		[XmlIgnore]
		public int iTicks = 0;

		/// <summary>
		/// Reads the page and tells whether the alert fires on it. sGrab is then iGrabLength
		/// characters starting iGrabStart from the match (a negative start reaches back before it),
		/// cut at the ends of the page.
		/// </summary>
		public bool ReadPage(out string sGrab)
		{
			string sPage;
			using (WebClient wc = new WebClient())
				sPage = wc.DownloadString(sUrl);
			int iMatch = sPage.IndexOf(sSearchText);
			sGrab = "";
			if (bGrabText && iMatch >= 0)
			{
				int iStart = Math.Min(Math.Max(iMatch + iGrabStart, 0), sPage.Length);
				sGrab = sPage.Substring(iStart, Math.Min(Math.Max(iGrabLength, 0), sPage.Length - iStart));
			}
			return (iMatch >= 0) == bContains;
		}

		public override string ToString()
		{
			return sDescription;
		}
	}

	[Serializable()]
	public class WebAlertCollection : System.Collections.CollectionBase
	{
		public WebAlert this[int index]
		{
			get { return (WebAlert)List[index]; }
			set { List[index] = value; }
		}

		public int Add(WebAlert value)
		{
			return (List.Add(value));
		}

		public void Remove(WebAlert value)
		{
			List.Remove(value);
		}
	}
}
