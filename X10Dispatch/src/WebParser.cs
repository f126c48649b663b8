using System;
using System.Text.RegularExpressions;

namespace X10Dispatch
{
	/// <summary>
	/// Text helpers for pages read from the web or shown on the program's own pages.
	/// </summary>
	public static class WebParser
	{
		/// <summary>
		/// The text of an HTML fragment: tags removed, the common entities decoded.
		/// </summary>
		public static string StripHTMLTags(string sHTML)
		{
			string sText = Regex.Replace(sHTML, "<[^>]*>", "");
			return System.Web.HttpUtility.HtmlDecode(sText);
		}
	}
}
