/*
 * Builds the HTML of each web interface page as one string, chosen by the page type: each type has
 * its own block, the blocks are tested one after another, and a type with no block gives back an
 * empty string. The pages read the main window's controls (lvAlertsRaised, txtLog, txtStatus,
 * txtNotes) and the shared Whiteboard settings, statistics, variables and macros, and some also
 * read a POP3 inbox or the external notes file. The remote IP decides what the index and summary
 * say about authorization and whether they offer the Control Pad link. Colours, welcome text and
 * footer go into the pages as stored in the settings.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	public partial class fMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// sRemoteIP feeds the authorization lookup, the local-access tests and the macro calls;
		/// RequestFilename is read only by the Macro block (through RunWebMacro) and the
		/// ImageViewer block (through ParseURLParams).
		/// </summary>
		private string GeneratePage (WebServer.x10dPageType pt, string sRemoteIP, string RequestFilename)
		{
			string page = "";
			Authorization auth = null;
			// Any exception in the lookup leaves auth null; on a protected index page that shows
			// the inconsistent-authorization line in place of the session details.
			try {
				auth = Whiteboard._DispatchStatistics.WebAuths.Find (sRemoteIP);
			}
			catch {
			}

			if (pt == WebServer.x10dPageType.Index) {
				page += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
				page += "<html>\r\n";
				page += "\t<head>\r\n";
				page += "\t\t<title>x10Dispatch Web Interface</title>\r\n";
				page += "\t\t<meta name=\"GENERATOR\" content=\"Dispatcher\">\r\n";
				page += "\t\t<meta name=\"ProgId\" content=\"x10dispatcher\">\r\n";
				page += "\t\t<meta name=\"Originator\" content=\"x10dispatcher\">\r\n";
				// The link and body colours from the settings are pasted into the CSS as they
				// stand.
				page += " <style type=\"text/css\">a { text-decoration:none; font-weight: bold; color: " + Whiteboard._DispatchSettings.WebLinkColor + "; } a:hover { text-decoration:underline; color: " + Whiteboard._DispatchSettings.WebLinkHoverColor + "; } </style>\r\n";
				page += " <style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "; color: " + Whiteboard._DispatchSettings.WebTextHTMLColor + "} </style>\r\n";
				page += "\t</head>\r\n";
				page += "\t<body>\r\n";
				if (! Whiteboard._DispatchSettings.bWebHideLogo) page += "<img src=\"logo.gif\"><br><br>\r\n";
				page += "<font size=\"+1\"><b>" + Whiteboard._DispatchSettings.sWebWelcomeMessage + "</font></b><br><hr><br>\r\n";
				// Protection applies only when it is switched on and a password is set; an empty
				// password gives the open-mode line even with bWebPasswordProtect on.
				if (Whiteboard._DispatchSettings.bWebPasswordProtect && Whiteboard._DispatchSettings.sWebPassword.Length > 0) {
					// A client counts as unsecured local only when bWebUnsecuredLocal is on and
					// its IP starts with sUnsecuredLocalPrefix; any other client gets the
					// authorization details below.
					if (! Whiteboard._DispatchSettings.bWebUnsecuredLocal || ! sRemoteIP.StartsWith (Whiteboard._DispatchSettings.sUnsecuredLocalPrefix)) {
						if (auth == null) {
							page += "[Inconsistent authorization error, user from " + sRemoteIP + "]<br><hr><br>";
						}
						else {
							page += "<A href=\"/logout.htm\">[Logout]</a><br><br>";
							// The count covers every entry in WebAuths, so it is the number of
							// authorized remote users, not this user's place among them.
							page += "Authorized User from " + sRemoteIP + ", you are 1 out of " + Whiteboard._DispatchStatistics.WebAuths.Count.ToString () + " remote users authoriz(ing).<br>";
							page += "Current Server DateTime is " + DateTime.Now.ToShortDateString () + " <b>" + DateTime.Now.ToLongTimeString () + "</b>.<br>";
							page += "You were authorized at " + auth.SeedDateTime.ToShortDateString () + " <b>" + auth.SeedDateTime.ToLongTimeString () + "</b>.<br>";
							// Time left is the authorization time plus iWebSessionTimout minutes,
							// minus now: authorized at 10:00 with a timeout of 30, a request at
							// 10:12:30 shows 0h 17m 30s. Only the hours, minutes and seconds parts
							// are printed, so whole days are not shown, and after expiry the parts
							// come out negative.
							TimeSpan remaining = auth.SeedDateTime.AddMinutes (Whiteboard._DispatchSettings.iWebSessionTimout) - DateTime.Now;
							page += "Your session will expire in <b>" + remaining.Hours + "h " + remaining.Minutes + "m " + remaining.Seconds + "s.</b><br><hr><br>";
						}
					}
					else {
						page += "[Running in unsecured local access mode]<br><hr><br>";
					}
				}
				else {
					page += "[Server is Running in Open Mode]<br><hr><br>";
				}
				page += "Your available commands are :<br><br>";
				page += "<A href=\"/x10d_summary.htm\">[View Summary Page]</A><br><br>";
				page += "<A href=\"/alerts.htm\">View Alert Log</A><br>";
				page += "<A href=\"/history.htm\">View X10 History</A><br>";
				page += "<A href=\"/stats.htm\">View Dispatch Statistics</A><br>";
				page += "<A href=\"/images.htm\">View Dispatch Images</A><br>";
				page += "<A href=\"/status.htm\">View Status Log</A><br>";
				// The External Notes link needs a setting that is not blank after trimming;
				// otherwise a <br> is written in its place.
				if (Whiteboard._DispatchSettings.sExternalNotes.Trim ().Length > 0)
					page += "<A href=\"/extnotes.htm\">View External Notes</A><br>";
				else
					page += "<br>";
				if (Whiteboard._DispatchSettings.bEmailMonitorPop) page += "<A href=\"/email_preview.htm\">View Preview of Email Inbox</A><br>";
				// The Control Pad link needs macros enabled and the pad not disabled; with
				// bWebMacroProtect on it is also limited to unsecured local clients, so other
				// clients see only Run Macros.
				if (Whiteboard._DispatchSettings.bWebMacroEnable) {
					page += "<br><A href=\"/macros.htm\">Run Macros</A><br>";
					if (! Whiteboard._DispatchSettings.bWebDisableControlPad) {
						if (Whiteboard._DispatchSettings.bWebMacroProtect) {
							if (Whiteboard._DispatchSettings.bWebUnsecuredLocal && sRemoteIP.StartsWith (Whiteboard._DispatchSettings.sUnsecuredLocalPrefix)) {
								page += "<A href=\"/controlpad.htm\">Control Pad</A><br>";
							}
						}
						else {
							page += "<A href=\"/controlpad.htm\">Control Pad</A><br>";
						}
					}
				}
				page += "</font><BR>" + Whiteboard._DispatchSettings.sWebCustomFooter;
				page += " </body>";
				page += "</html>";
			}

			if (pt == WebServer.x10dPageType.EmailPreview) {
				page += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
				page += "<html>";
				page += "\t<head>";
				page += "\t\t<title>x10Dispatch Email Preview</title>";
				page += "\t\t<meta name=\"GENERATOR\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += "\t\t<meta name=\"ProgId\" content=\"VisualStudio.HTML\">";
				page += "\t\t<meta name=\"Originator\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += " <style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "; color: " + Whiteboard._DispatchSettings.WebTextHTMLColor + "} </style>\r\n";
				page += "\t</head>";
				page += "\t<body>";
				page += "<font size=\"+1\"><b>Email Inbox as of : " + DateTime.Now.ToShortDateString () + " " + DateTime.Now.ToLongTimeString () + " :</b></font><br><br>";
				// A new POP3 client is built from the stored credentials on every request for this
				// page, and the inbox is read while the page is built.
				Pop3.Pop3Client pop = new Pop3.Pop3Client (Whiteboard._DispatchSettings.EmailPopUsername, Whiteboard._DispatchSettings.EmailPopPassword, Whiteboard._DispatchSettings.EmailPopAddress);
				try {
					pop.OpenInbox ();
					page += "Inbox Message Count : " + pop.MessageCount.ToString () + "<br><br>";
					page += "<TABLE id=\"Table1\" cellSpacing=\"1\" cellPadding=\"1\" width=\"100%\" border=\"1\">";
					page += "<TR><TD>From</TD><TD>Subject</TD><TD>Preview</TD><TR>";
					// NextEmail moves to the next message; the loop ends when it returns false,
					// which an empty inbox does at once.
					while (pop.NextEmail ()) {
						// For a multipart message the components are scanned only until the first
						// body component, which gives that message one row built from pop.Body; a
						// message with no body component adds no row. A plain message always adds
						// one row.
						if (pop.IsMultipart) {
							bool found = false;
							IEnumerator parts = pop.MultipartEnumerator;
							while (! found && parts.MoveNext ()) {
								Pop3.Pop3Component component = (Pop3.Pop3Component)parts.Current;
								if (component.IsBody) {
									string preview = WebParser.StripHTMLTags (pop.Body);
									// Tags are stripped before the cut, so the limit counts
									// visible text: a body of 450 characters after stripping shows
									// its first 300.
									if (preview.Length > 300) preview = preview.Substring (0, 300);
									// From, subject and preview are HTML-encoded, so markup in a
									// message shows as text instead of changing the page.
									page += "<TR><TD>" + System.Web.HttpUtility.HtmlEncode (pop.From) + "</TD><TD>" + System.Web.HttpUtility.HtmlEncode (pop.Subject) + "</TD><TD>" + System.Web.HttpUtility.HtmlEncode (preview) + "</TD></TR>";
									found = true;
								}
							}
						}
						else {
							string preview = WebParser.StripHTMLTags (pop.Body);
							if (preview.Length > 300) preview = preview.Substring (0, 300);
							page += "<TR><TD>" + System.Web.HttpUtility.HtmlEncode (pop.From) + "</TD><TD>" + System.Web.HttpUtility.HtmlEncode (pop.Subject) + "</TD><TD>" + System.Web.HttpUtility.HtmlEncode (preview) + "</TD></TR>";
						}
					}
					pop.CloseConnection ();
				}
				catch (Exception ex) {
					// The full exception text, stack trace included, becomes a table row as it
					// stands.
					page += "<TR><TD>" + ex.ToString () + "</TD></TR>";
					// An inbox that opened is closed here too; one that did not is closed already.
					try { pop.CloseConnection (); } catch { }
				}
				// The table is closed on both paths, after success and after failure.
				page += "</TABLE>";
				page += " </body>";
				page += "</html>";
			}

			if (pt == WebServer.x10dPageType.Summary) {
				page += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
				page += "<html>\r\n";
				page += "\t<head>\r\n";
				page += "\t\t<title>x10Dispatch Web Summary Interface</title>\r\n";
				page += "\t\t<meta name=\"GENERATOR\" content=\"Dispatcher\">\r\n";
				page += "\t\t<meta name=\"ProgId\" content=\"x10dispatcher\">\r\n";
				page += "\t\t<meta name=\"Originator\" content=\"x10dispatcher\">\r\n";
				page += " <style type=\"text/css\">a { text-decoration:none; font-weight: bold; color: " + Whiteboard._DispatchSettings.WebLinkColor + "; } a:hover { text-decoration:underline; color: " + Whiteboard._DispatchSettings.WebLinkHoverColor + "; } </style>\r\n";
				page += " <style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "; color: " + Whiteboard._DispatchSettings.WebTextHTMLColor + "} </style>\r\n";
				page += "\t</head>\r\n";
				page += "\t<body>\r\n";
				if (! Whiteboard._DispatchSettings.bWebHideLogo) page += "<img src=\"/logo.gif\"><br><br>\r\n";
				page += "<font size=\"+1\"><b>" + Whiteboard._DispatchSettings.sWebWelcomeMessage + "</b></font><br><br>\r\n";
				page += "Summary Page Generated : " + DateTime.Now.ToShortDateString () + " " + DateTime.Now.ToLongTimeString () + "<br><br>\r\n";

				string extraLinks = "";
				// Extra links follow the five fixed ones. Here External Notes is tested with != ""
				// while the index tests the trimmed length, so a path of only spaces gives the
				// link here but not there.
				if (Whiteboard._DispatchSettings.bEmailMonitorPop) extraLinks += "  <A HREF=\"email_preview.htm\">[Email Preview]</A>\r\n";
				if (Whiteboard._DispatchSettings.sExternalNotes != "") extraLinks += "  <A HREF=\"extnotes.htm\">[Ext Notes]</A>\r\n";
				if (Whiteboard._DispatchSettings.bEnableImagePanel) extraLinks += "  <A HREF=\"images.htm\">[Images]</A>\r\n";
				if (Whiteboard._DispatchSettings.bWebMacroEnable) {
					extraLinks += "  <A HREF=\"macros.htm\">[Run Macros]</A>\r\n";
					// Same Control Pad rule as the index page, with the local test done through
					// IsUnsecuredLocal.
					if (! Whiteboard._DispatchSettings.bWebDisableControlPad && (! Whiteboard._DispatchSettings.bWebMacroProtect || IsUnsecuredLocal (sRemoteIP))) {
						extraLinks += "  <A HREF=\"controlpad.htm\">[ControlPad]</A>\r\n";
					}
				}
				page += "<A HREF=\"x10d_index.htm\">[Home]</A>  <A HREF=\"history.htm\">[History]</A>  <A HREF=\"stats.htm\">[Stats]</A>  <A HREF=\"status.htm\">[Status Log]</A>  <A HREF=\"alerts.htm\">[Alerts]</A>" + extraLinks + "<br><br>";

				page += "<hr><font size=\"+1\"><b>Images :</b></font><br><br>";
				// Images 1 and 2 show when their URL is set, 3 and 4 only in four-image mode as
				// well; each 240 x 180 thumbnail opens the ImageViewer page with its index and a
				// 30-second refresh.
				if (Whiteboard._DispatchSettings.bEnableImagePanel) {
					page += "Here are copies of your images refreshed on : " + DateTime.Now.ToShortDateString () + " " + DateTime.Now.ToLongTimeString () + "<br>";
					page += "(Click on any of them to bring up an auto-refreshed copy)<br><br>";
					if (Whiteboard._DispatchSettings.Image1URL != "") {
						page += "<img height=180 width=240 src='/image1.jpg' onclick=\"window.open('viewimage.htm?ImageIndex=1&RefreshSeconds=30');\">&nbsp";
					}
					if (Whiteboard._DispatchSettings.Image2URL != "") {
						page += "<img height=180 width=240 src='/image2.jpg' onclick=\"window.open('viewimage.htm?ImageIndex=2&RefreshSeconds=30');\">&nbsp";
					}
					if (Whiteboard._DispatchSettings.bEnable4ImageMode) {
						if (Whiteboard._DispatchSettings.Image3URL != "") {
							page += "<img height=180 width=240 src='/image3.jpg' onclick=\"window.open('viewimage.htm?ImageIndex=3&RefreshSeconds=30');\">&nbsp";
						}
						if (Whiteboard._DispatchSettings.Image4URL != "") {
							page += "<img height=180 width=240 src='/image4.jpg' onclick=\"window.open('viewimage.htm?ImageIndex=4&RefreshSeconds=30');\">&nbsp";
						}
					}
				}
				else {
					page += "You do not have the image panel enabled!";
				}

				page += "<hr><font size=\"+1\"><b>Alerts :</b></font><br><br>";
				if (lvAlertsRaised.Items.Count > 0) {
					page += "Here are the alerts currently indicated as of : " + DateTime.Now.ToShortDateString () + " " + DateTime.Now.ToLongTimeString () + " :<br><br>";
					page += "<TABLE id=\"Table1\" cellSpacing=\"1\" cellPadding=\"1\" width=\"400\" border=\"1\">";
					page += "<TR><TD>Alert Time</TD><TD>Type</TD><TD>Description</TD><TD>Sent Email</TD><TD>Sent MSN</TD><TR>";
					foreach (ListViewItem alertItem in lvAlertsRaised.Items) {
						// Subitems 0 to 4 are read, so every raised alert item needs at least five
						// columns; one with fewer throws and the page is not built.
						page += "<TR><TD>" + alertItem.SubItems[0].Text + "</TD><TD>" + alertItem.SubItems[1].Text + "</TD><TD>" + alertItem.SubItems[2].Text + "</TD><TD>" + alertItem.SubItems[3].Text + "</TD><TD>" + alertItem.SubItems[4].Text + "</TD><TR>";
					}
					page += "</TABLE>";
				}
				else {
					page += "No Alerts have been raised. (As of " + DateTime.Now.ToLongTimeString () + ")";
				}

				page += "<hr><font size=\"+1\"><b>Abbreviated X10 History :</b></font><br><br>";
				// Only the part of txtLog that Util.TruncateOnLineBoundary gives back for a limit
				// of 600 is shown, with CRLF turned into <br>.
				string history = Util.TruncateOnLineBoundary (txtLog.Text, 600);
				history = history.Replace ("\r\n", "<br>");
				if (history.Trim ().Length == 0)
					page += "There is no X10 Activity in the log.";
				else
					page += history;

				page += "<hr><font size=\"+1\"><b>Statistics :</b></font><br><br>";
				// The three statistics texts are joined with line breaks, as on the Statistics
				// page.
				string stats = GenerateStatistics ().Replace ("\r\n", "<br>");
				stats += "<br>" + GenerateTotalTriggerStats ().Replace ("\r\n", "<br>");
				stats += "<br><br>" + GenerateCurrentTriggerStats ().Replace ("\r\n", "<br>");
				page += stats;

				// The section needs non-blank status text; the no-status message shows only when
				// the full text is not blank but the shortened text is.
				if (txtStatus.Text.Trim ().Length > 0) {
					string status = Util.TruncateOnLineBoundary (txtStatus.Text, 800);
					status = status.Replace ("\r\n", "<br>");
					if (status.Trim ().Length == 0) {
						page += "There is no X10d Status Info in the log.";
					}
					else {
						page += "<hr><font size=\"+1\"><b>Abbreviated X10Dispatch Status Log</b></font><br><br>";
						page += status;
					}
				}

				if (txtNotes.Text.Trim ().Length > 0) {
					// Tags are stripped from the notes before CRLF becomes <BR>, so markup typed
					// in the notes shows as its text only.
					string notes = WebParser.StripHTMLTags (txtNotes.Text);
					notes = notes.Replace ("\r\n", "<BR>");
					page += "<hr><font size=\"+1\"><b>Notes :</b></font><br><br>";
					page += notes;
				}

				if (Whiteboard.Variables.Count > 0) {
					string varTable = "<hr><font size=\"+1\"><b>Variable Summary : </b></font><a href=\"showvars.htm\">[details]</a><br><br>";
					varTable += "<TABLE id=\"tblVariables\" cellSpacing=\"1\" cellPadding=\"1\" width=\"400\" border=\"1\">";
					varTable += "<TR><TD>Variable Name</TD><TD>Variable Value</TD><TR>";
					int shown = 0;
					foreach (DictionaryEntry entry in Whiteboard.Variables) {
						// The check reads shown before it is incremented: values 0 to 10 pass and
						// 11 breaks, so the table shows at most 11 variables.
						if (shown++ > 10) break;
						varTable += "<TR><TD>" + entry.Key.ToString () + "</TD><TD>" + entry.Value.ToString () + "</TD></TR>";
					}
					varTable += "</TABLE>";
					page += varTable;
				}

				if (Whiteboard._DispatchSettings.sExternalNotes.Trim ().Length > 0) {
					try {
						if (File.Exists (Whiteboard._DispatchSettings.sExternalNotes)) {
							// The whole file is read into memory and closed before any of it is
							// formatted.
							StreamReader reader = File.OpenText (Whiteboard._DispatchSettings.sExternalNotes);
							string notesText = reader.ReadToEnd ();
							reader.Close ();
							if (Whiteboard._DispatchSettings.bExternalNoteIsCSV) {
								// CRLF is turned into LF first, so files with either line ending
								// split the same way; a trailing newline leaves an empty last
								// element.
								notesText = notesText.Replace ("\r\n", "\n");
								string[] lines = notesText.Split ('\n');
								// A path that contains "CallLog" (case-sensitive) gets the Caller
								// ID heading; any other path gets the CSV notes heading.
								if (Whiteboard._DispatchSettings.sExternalNotes.IndexOf ("CallLog") == -1)
									page += "<hr><font size=\"+1\"><b>Abbreviated External CSV Notes :</b></font><br><br>";
								else
									page += "<hr><font size=\"+1\"><b>Abbreviated Caller ID Log :</b></font><br><br>";
								page += "<table border = \"1\">";
								// rows starts at 1 and is incremented after each row, reaching 9
								// after the eighth row, so at most 8 rows are shown.
								int rows = 1;
								// Reverse order starts at the last line of the file; with a
								// trailing newline that line is empty, so the first row shown is
								// empty and counts toward the 8.
								if (Whiteboard._DispatchSettings.bExternalNoteReverse) {
									for (int i = lines.Length - 1; i >= 0; i--) {
										page += "<tr>";
										// Every comma starts a new cell, and cells go into the
										// table unencoded.
										foreach (string cell in lines[i].Split (','))
											page += "<td>" + cell + "</td>";
										page += "</tr>";
										if (++rows > 8) break;
									}
								}
								else {
									foreach (string line in lines) {
										page += "<tr>";
										foreach (string cell in line.Split (','))
											page += "<td>" + cell + "</td>";
										page += "</tr>";
										if (++rows > 8) break;
									}
								}
								page += "</table>";
							}
							else {
								// Plain notes keep their text as read, with only CRLF turned into
								// <br>.
								notesText = notesText.Replace ("\r\n", "<br>");
								page += "<hr><font size=\"+1\"><b>External Notes :</b></font><br><br>";
								page += notesText;
							}
						}
						else page += "<hr>The External Notes file was not found<br>";
					}
					catch (Exception ex) {
						// Any read failure shows only the exception message, and the rest of the
						// summary is still built.
						page += "<hr>Unable to read the External Notes file : " + ex.Message + "<br>";
					}
				}
				page += "<BR>" + Whiteboard._DispatchSettings.sWebCustomFooter;
				page += " </body>";
				page += "</html>";
			}

			// Full list of raised alerts, in the same five-column layout as the summary.
			if (pt == WebServer.x10dPageType.Alerts) {
				page += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
				page += "<html>";
				page += "\t<head>";
				page += "\t\t<title>x10Dispatch Alert Log</title>";
				page += "\t\t<meta name=\"GENERATOR\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += "\t\t<meta name=\"ProgId\" content=\"VisualStudio.HTML\">";
				page += "\t\t<meta name=\"Originator\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += " <style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "; color: " + Whiteboard._DispatchSettings.WebTextHTMLColor + "} </style>\r\n";
				page += "\t</head>";
				page += "\t<body>";
				if (lvAlertsRaised.Items.Count > 0) {
					page += "<font size=\"+1\"><b>Alerts indicated as of : " + DateTime.Now.ToShortDateString () + " " + DateTime.Now.ToLongTimeString () + " :</b></font><br><br>";
					page += "<TABLE id=\"Table1\" cellSpacing=\"1\" cellPadding=\"1\" width=\"400\" border=\"1\">";
					page += "<TR><TD>Alert Time</TD><TD>Type</TD><TD>Description</TD><TD>Sent Email</TD><TD>Sent MSN</TD><TR>";
					foreach (ListViewItem alertItem in lvAlertsRaised.Items) {
						page += "<TR><TD>" + alertItem.SubItems[0].Text + "</TD><TD>" + alertItem.SubItems[1].Text + "</TD><TD>" + alertItem.SubItems[2].Text + "</TD><TD>" + alertItem.SubItems[3].Text + "</TD><TD>" + alertItem.SubItems[4].Text + "</TD></TR>";
					}
					page += "</TABLE>";
				}
				else {
					page += "<font size=\"+1\"><b>No Alerts have been raised. (As of " + DateTime.Now.ToLongTimeString () + ")</b></font><br>";
				}
				page += " </body>";
				page += "</html>";
			}

			if (pt == WebServer.x10dPageType.History) {
				page += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
				page += "<html>";
				page += "\t<head>";
				page += "\t\t<title>x10Dispatch History Log</title>";
				page += "\t\t<meta name=\"GENERATOR\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += "\t\t<meta name=\"ProgId\" content=\"VisualStudio.HTML\">";
				page += "\t\t<meta name=\"Originator\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += " <style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "; color: " + Whiteboard._DispatchSettings.WebTextHTMLColor + "} </style>\r\n";
				page += "\t</head>";
				page += "\t<body>";
				page += "<font size=\"+1\"><b>X10 Activity Log as of : " + DateTime.Now.ToShortDateString () + " " + DateTime.Now.ToLongTimeString () + "</b></font><br><br>";
				// Unlike the summary, the whole of txtLog is shown without shortening.
				string history = txtLog.Text.Replace ("\r\n", "<br>");
				if (history.Trim ().Length == 0)
					page += "There is no X10 Activity in the log.";
				else
					page += history;
				page += " </body>";
				page += "</html>";
			}

			if (pt == WebServer.x10dPageType.Macro) {
				page += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
				page += "<html>";
				page += "\t<head>";
				page += "\t\t<title>x10Dispatch Macros</title>";
				page += "\t\t<meta name=\"GENERATOR\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += "\t\t<meta name=\"ProgId\" content=\"VisualStudio.HTML\">";
				page += "\t\t<meta name=\"Originator\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += " <style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "; color: " + Whiteboard._DispatchSettings.WebTextHTMLColor + "} </style>\r\n";
				page += "\t</head>";
				page += "\t<body>";
				page += "<font size=\"+1\"><b>X10 Activity Log as of : " + DateTime.Now.ToShortDateString () + " " + DateTime.Now.ToLongTimeString () + "</b></font><br><br>";
				// RunWebMacro runs first with the request, so whatever it returns comes before the
				// password field and the macro list.
				page += RunWebMacro (sRemoteIP, RequestFilename) + WebMacroPasswordField (sRemoteIP);
				foreach (DispatchMacro macro in Whiteboard._DispatchMacros) {
					// Every macro except the one named "Standalone Actions" gets a link that leads
					// back to macros.htm through WebMacroLink.
					if (macro.MacroName != "Standalone Actions") page += WebMacroLink ("macros.htm", macro.MacroName) + "<br>";
				}
				page += " </body>";
				page += "</html>";
			}

			if (pt == WebServer.x10dPageType.Status) {
				page += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
				page += "<html>";
				page += "\t<head>";
				page += "\t\t<title>x10Dispatch Status Log</title>";
				page += "\t\t<meta name=\"GENERATOR\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += "\t\t<meta name=\"ProgId\" content=\"VisualStudio.HTML\">";
				page += "\t\t<meta name=\"Originator\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += " <style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "; color: " + Whiteboard._DispatchSettings.WebTextHTMLColor + "} </style>\r\n";
				page += "\t</head>";
				page += "\t<body>";
				page += "<font size=\"+1\"><b>X10Dispatch Status Log as of : " + DateTime.Now.ToShortDateString () + " " + DateTime.Now.ToLongTimeString () + "</b></font><br><br>";
				// The whole status text is shown, CRLF turned into <br>.
				string status = txtStatus.Text.Replace ("\r\n", "<br>");
				if (status.Trim ().Length == 0)
					page += "There is no X10d Status Info in the log.";
				else
					page += status;
				page += " </body>";
				page += "</html>";
			}

			if (pt == WebServer.x10dPageType.ExtNotes) {
				page += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
				page += "<html>";
				page += "\t<head>";
				page += "\t\t<title>x10Dispatch External Notes File</title>";
				page += "\t\t<meta name=\"GENERATOR\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += "\t\t<meta name=\"ProgId\" content=\"VisualStudio.HTML\">";
				page += "\t\t<meta name=\"Originator\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += " <style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "; color: " + Whiteboard._DispatchSettings.WebTextHTMLColor + "} </style>\r\n";
				page += "\t</head>";
				page += "\t<body text=\"" + Whiteboard._DispatchSettings.WebTextHTMLColor + "\" bgColor=\"" + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "\" link=\"yellow\" alink=\"white\" vlink=\"yellow\">";
				page += "<font size=\"+1\"><b>External Notes as of : " + DateTime.Now.ToShortDateString () + " " + DateTime.Now.ToLongTimeString () + "</b></font><br><br>";
				// The file is read and formatted as in the summary, but every line is shown with
				// no row limit; a blank setting gives the not-configured line.
				if (Whiteboard._DispatchSettings.sExternalNotes.Trim ().Length > 0) {
					try {
						if (File.Exists (Whiteboard._DispatchSettings.sExternalNotes)) {
							StreamReader reader = File.OpenText (Whiteboard._DispatchSettings.sExternalNotes);
							string notesText = reader.ReadToEnd ();
							reader.Close ();
							if (Whiteboard._DispatchSettings.bExternalNoteIsCSV) {
								notesText = notesText.Replace ("\r\n", "\n");
								string[] lines = notesText.Split ('\n');
								if (Whiteboard._DispatchSettings.sExternalNotes.IndexOf ("CallLog") == -1)
									page += "<hr><font size=\"+1\"><b>External CSV Notes :</b></font><br><br>";
								else
									page += "<hr><font size=\"+1\"><b>Caller ID Log :</b></font><br><br>";
								page += "<table border = \"1\">";
								if (Whiteboard._DispatchSettings.bExternalNoteReverse) {
									for (int i = lines.Length - 1; i >= 0; i--) {
										page += "<tr>";
										foreach (string cell in lines[i].Split (','))
											page += "<td>" + cell + "</td>";
										page += "</tr>";
									}
								}
								else {
									foreach (string line in lines) {
										page += "<tr>";
										foreach (string cell in line.Split (','))
											page += "<td>" + cell + "</td>";
										page += "</tr>";
									}
								}
								page += "</table>";
							}
							else {
								notesText = notesText.Replace ("\r\n", "<br>");
								page += "<hr><font size=\"+1\"><b>External Notes :</b></font><br><br>";
								page += notesText;
							}
						}
						else page += "<hr>The External Notes file was not found<br>";
					}
					catch (Exception ex) {
						page += "<hr>Unable to read the External Notes file : " + ex.Message + "<br>";
					}
				}
				else {
					page += "External Notes are not configured<br>";
				}
				page += " </body>";
				page += "</html>";
			}

			if (pt == WebServer.x10dPageType.Statistics) {
				page += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
				page += "<html>";
				page += "\t<head>";
				page += "\t\t<title>x10Dispatch Stats</title>";
				page += "\t\t<meta name=\"GENERATOR\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += "\t\t<meta name=\"ProgId\" content=\"VisualStudio.HTML\">";
				page += "\t\t<meta name=\"Originator\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += " <style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "; color: " + Whiteboard._DispatchSettings.WebTextHTMLColor + "} </style>\r\n";
				page += "\t</head>";
				page += "\t<body>";
				page += "<font size=\"+1\"><b>X10Dispatch Statistics as of : " + DateTime.Now.ToShortDateString () + " " + DateTime.Now.ToLongTimeString () + "</b></font><br><br>";
				// The same three statistics texts as the summary, with CRLF turned into <br>.
				string stats = GenerateStatistics ().Replace ("\r\n", "<br>");
				stats += "<br>" + GenerateTotalTriggerStats ().Replace ("\r\n", "<br>");
				stats += "<br><br>" + GenerateCurrentTriggerStats ().Replace ("\r\n", "<br>");
				page += stats;
				page += " </body>";
				page += "</html>";
			}

			if (pt == WebServer.x10dPageType.Images) {
				page += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
				page += "<html>";
				page += "\t<head>";
				page += "\t\t<title>x10Dispatch Images</title>";
				page += "\t\t<meta name=\"GENERATOR\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += "\t\t<meta name=\"ProgId\" content=\"VisualStudio.HTML\">";
				page += "\t\t<meta name=\"Originator\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += " <style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "; color: " + Whiteboard._DispatchSettings.WebTextHTMLColor + "} </style>\r\n";
				page += "\t</head>";
				page += "\t<body>";
				// Same choice of images as the summary, shown at full size, each with a label and
				// opening the same auto-refresh viewer.
				if (Whiteboard._DispatchSettings.bEnableImagePanel) {
					page += "<font size=\"+1\"><b>Here are copies of your images refreshed on : " + DateTime.Now.ToShortDateString () + " " + DateTime.Now.ToLongTimeString () + "</b></font><br>";
					page += "(Click on any of them to bring up an auto-refreshed copy)<br><br>";
					if (Whiteboard._DispatchSettings.Image1URL != "") {
						page += "Image 1 : <br>";
						page += "<img src='/image1.jpg' onclick=\"window.open('viewimage.htm?ImageIndex=1&RefreshSeconds=30');\"><br><br>";
					}
					if (Whiteboard._DispatchSettings.Image2URL != "") {
						page += "Image 2 : <br>";
						page += "<img src='/image2.jpg' onclick=\"window.open('viewimage.htm?ImageIndex=2&RefreshSeconds=30');\"><br><br>";
					}
					if (Whiteboard._DispatchSettings.bEnable4ImageMode) {
						if (Whiteboard._DispatchSettings.Image3URL != "") {
							page += "Image 3 : <br>";
							page += "<img src='/image3.jpg' onclick=\"window.open('viewimage.htm?ImageIndex=3&RefreshSeconds=30');\"><br><br>";
						}
						if (Whiteboard._DispatchSettings.Image4URL != "") {
							page += "Image 4 : <br>";
							page += "<img src='/image4.jpg' onclick=\"window.open('viewimage.htm?ImageIndex=4&RefreshSeconds=30');\"><br><br>";
						}
					}
				}
				else {
					page += "You do not have the image panel enabled!";
				}
				page += " </body>";
				page += "</html>";
			}

			if (pt == WebServer.x10dPageType.ImageViewer) {
				// Query values come from ParseURLParams on the request; a missing key reads as
				// null here.
				Hashtable urlParams = ParseURLParams (RequestFilename);
				page += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
				page += "<html>";
				page += "\t<head>";
				page += "\t\t<title>Dispatch Image Viewer</title>";
				page += "\t\t<meta name=\"GENERATOR\" content=\"Dispatcher\">";
				page += "\t\t<meta name=\"ProgId\" content=\"x10dispatcher\">";
				page += "\t\t<meta name=\"Originator\" content=\"x10dispatcher\">";
				// The refresh meta tag is written only when both ImageIndex and RefreshSeconds are
				// given, and its value is HTML-encoded.
				if (urlParams["ImageIndex"] != null && urlParams["RefreshSeconds"] != null)
					page += "     <meta http-equiv='Refresh' content='" + System.Web.HttpUtility.HtmlEncode (urlParams["RefreshSeconds"].ToString ()) + "'>";
				page += " <style type=\"text/css\">a { text-decoration:none; font-weight: bold; color: " + Whiteboard._DispatchSettings.WebLinkColor + "; } a:hover { text-decoration:underline; color: " + Whiteboard._DispatchSettings.WebLinkHoverColor + "; } </style>\r\n";
				page += " <style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "; color: " + Whiteboard._DispatchSettings.WebTextHTMLColor + "} </style>\r\n";
				page += "\t</head>";
				page += "\t<body>";
				if (urlParams["ImageIndex"] != null) {
					page += "Monitoring Dispatch Image " + System.Web.HttpUtility.HtmlEncode (urlParams["ImageIndex"].ToString ());
					if (urlParams["RefreshSeconds"] != null) page += " with Refresh of " + System.Web.HttpUtility.HtmlEncode (urlParams["RefreshSeconds"].ToString ()) + " seconds";
					page += ".<br><br>";
				}
				if (urlParams["ImageIndex"] == null) {
					// Without ImageIndex the page shows the sample URL and no image.
					page += "Invalid Request.  Sample URL : viewimage.htm?ImageIndex=1&RefreshReconds=30><br><br>";
				}
				else {
					// The index is URL-encoded and then HTML-encoded before it goes into src and
					// href: ImageIndex=2 gives "/image2.jpg" and links such as
					// "viewimage.htm?ImageIndex=2&RefreshSeconds=5".
					string imageIndex = System.Web.HttpUtility.HtmlEncode (System.Web.HttpUtility.UrlEncode (urlParams["ImageIndex"].ToString ()));
					page += "<img src=\"/image" + imageIndex + ".jpg\"><br><br>Refresh this Image Every : <br>";
					page += "<a href='viewimage.htm?ImageIndex=" + imageIndex + "&RefreshSeconds=5'>5 seconds</a>&nbsp&nbsp";
					page += "<a href='viewimage.htm?ImageIndex=" + imageIndex + "&RefreshSeconds=10'>10 seconds</a>&nbsp&nbsp";
					page += "<a href='viewimage.htm?ImageIndex=" + imageIndex + "&RefreshSeconds=20'>20 seconds</a>&nbsp&nbsp";
					page += "<a href='viewimage.htm?ImageIndex=" + imageIndex + "&RefreshSeconds=30'>30 seconds</a>&nbsp&nbsp";
					page += "<a href='viewimage.htm?ImageIndex=" + imageIndex + "&RefreshSeconds=60'>60 seconds</a>";
				}
				page += " </body>";
				page += "</html>";
			}

			if (pt == WebServer.x10dPageType.ShowVariables) {
				page += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
				page += "<html>";
				page += "\t<head>";
				page += "\t\t<title>x10Dispatch Variables Log</title>";
				page += "\t\t<meta name=\"GENERATOR\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += "\t\t<meta name=\"ProgId\" content=\"VisualStudio.HTML\">";
				page += "\t\t<meta name=\"Originator\" content=\"Microsoft Visual Studio .NET 7.1\">";
				page += " <style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + Whiteboard._DispatchSettings.WebBackgroundHTMLColor + "; color: " + Whiteboard._DispatchSettings.WebTextHTMLColor + "} </style>\r\n";
				page += "\t</head>";
				page += "\t<body>";
				// Every variable is listed here, unlike the summary, which stops at 11.
				if (Whiteboard.Variables.Count > 0) {
					page += "<font size=\"+1\"><b>Variables contained as of : " + DateTime.Now.ToShortDateString () + " " + DateTime.Now.ToLongTimeString () + " :</b></font><br><br>";
					page += "<TABLE id=\"Table1\" cellSpacing=\"1\" cellPadding=\"1\" width=\"400\" border=\"1\">";
					page += "<TR><TD>Variable Name</TD><TD>Variable Value</TD><TR>";
					foreach (DictionaryEntry entry in Whiteboard.Variables) {
						page += "<TR><TD>" + entry.Key.ToString () + "</TD><TD>" + entry.Value.ToString () + "</TD></TR>";
					}
					page += "</TABLE>";
				}
				else {
					page += "<font size=\"+1\"><b>No variables have been declared. (As of " + DateTime.Now.ToLongTimeString () + ")</b></font><br>";
				}
				page += "<br><a href='x10d_index.htm'>Return to Index</a><br></body></html>";
			}

			// Stays empty when no block matched the page type.
			return page;
		}
	}
}
