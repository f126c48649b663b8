using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Sockets;
using System.Web;
using System.Windows.Forms;
using WebServerLib.TCPServer;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	/// <summary>
	/// The web server.
	/// </summary>
	public partial class fMain : System.Windows.Forms.Form
	{
		private delegate string GeneratePageCallback(WebServer.x10dPageType pt, string sRemoteIP, string sRequest);

		/// <summary>
		/// MD5 (RFC 1321) of the UTF-8 bytes of a text as upper-case hex, as WebServer.ComputeAuthHash.
		/// </summary>
		private const string csMD5Script = @"function md5(s){s=unescape(encodeURIComponent(s));var n=s.length,m=((n+8)>>6)*16+16,w=[],k=[],h=[0x67452301,0xefcdab89,0x98badcfe,0x10325476],r=[7,12,17,22,5,9,14,20,4,11,16,23,6,10,15,21],i,j,o='';
for(i=0;i<64;i++)k[i]=Math.floor(Math.abs(Math.sin(i+1))*4294967296)|0;
for(i=0;i<m;i++)w[i]=0;for(i=0;i<n;i++)w[i>>2]|=s.charCodeAt(i)<<(i%4*8);w[n>>2]|=0x80<<(n%4*8);w[m-2]=n*8;
for(j=0;j<m;j+=16){var a=h[0],b=h[1],c=h[2],d=h[3],f,g,q,t,x;for(i=0;i<64;i++){q=i>>4;
if(q==0){f=(b&c)|(~b&d);g=i}else if(q==1){f=(b&d)|(c&~d);g=(5*i+1)%16}else if(q==2){f=b^c^d;g=(3*i+5)%16}else{f=c^(b|~d);g=7*i%16}
t=d;d=c;c=b;x=(a+f+k[i]+w[j+g])|0;b=(b+(x<<r[q*4+i%4]|x>>>(32-r[q*4+i%4])))|0;a=t}
h[0]=h[0]+a|0;h[1]=h[1]+b|0;h[2]=h[2]+c|0;h[3]=h[3]+d|0}
for(i=0;i<16;i++)o+=('0'+(h[i>>2]>>>(i%4*8)&255).toString(16)).slice(-2);return o.toUpperCase()}";

		/// <summary>
		/// A 1x1 blank GIF standing in for the logo.
		/// </summary>
		private static readonly byte[] byLogoGif = { 0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 1, 0, 1, 0, 0x80, 0, 0, 0, 0, 0, 0xff, 0xff, 0xff, 0x21, 0xf9, 4, 1, 0, 0, 0, 0, 0x2c, 0, 0, 0, 0, 1, 0, 1, 0, 0, 2, 2, 0x44, 1, 0, 0x3b };

		/// <summary>
		/// At start: the web server on iWebServerPort when bRunWebServer. Each request comes to
		/// ServeHTTPData on its client's thread.
		/// </summary>
		private void SetupWebServer()
		{
			if (!Whiteboard._DispatchSettings.bRunWebServer)
				return;
			Whiteboard.WebServerObj = new HTTPServer();
			Whiteboard.WebServerObj.LocalPort = Whiteboard._DispatchSettings.iWebServerPort;
			Whiteboard.WebServerObj.RequestReceived += new HTTPServer.RequestReceivedEventHandler(ServeHTTPData);
			Whiteboard.WebServerObj.StartServer();
			LogStatus("Web server started on port " + Whiteboard._DispatchSettings.iWebServerPort + ".");
		}

		private void StopWebServer()
		{
			if (Whiteboard.WebServerObj != null)
				Whiteboard.WebServerObj.StopServer();
		}

		/// <summary>
		/// The login form. Its script sends the MD5 of seed and password (see ComputeAuthHash),
		/// never the password itself.
		/// </summary>
		private void SendLoginPage(ThreadedClient cUserConnection, HTTPServer.HTTPConnection TConnection, string sMessage, string sRemoteIP, string sSeed)
		{
			DispatchSettings s = Whiteboard._DispatchSettings;
			string page = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n<html>\r\n<head>\r\n<title>x10Dispatch Login</title>\r\n";
			page += "<style type=\"text/css\">body { font-family:Arial; font-size:10pt; background-color: " + s.WebBackgroundHTMLColor + "; color: " + s.WebTextHTMLColor + "} </style>\r\n";
			page += "<script type=\"text/javascript\">\r\n" + csMD5Script + "\r\nfunction login() { location.href = '/x10d_index.htm?AuthHash=' + md5('" + sSeed + "' + document.getElementById('pw').value); return false; }\r\n</script>\r\n</head>\r\n<body>\r\n";
			if (!s.bWebHideLogo) page += "<img src=\"/logo.gif\"><br><br>\r\n";
			page += "<font size=\"+1\"><b>" + s.sWebWelcomeMessage + "</b></font><br><hr><br>\r\n" + sMessage + "<br><br>\r\n";
			page += "<form onsubmit=\"return login();\">Password : <input type=\"password\" id=\"pw\"> <input type=\"submit\" value=\"Login\"></form>\r\n";
			page += s.sWebCustomFooter + "</body>\r\n</html>";
			TConnection.Response_ContentType = "text/html";
			Whiteboard.WebServerObj.SendHTTPResponse(cUserConnection, ref TConnection, page);
		}

		/// <summary>
		/// A page of GeneratePage or the control pad, made on the window's thread since it reads
		/// the window's logs and lists and may run a macro; the e-mail preview only reads the inbox.
		/// </summary>
		private void SendPage(ThreadedClient cUserConnection, HTTPServer.HTTPConnection TConnection, string sFilename, string sRemoteIP)
		{
			WebServer.x10dPageType pt = WebServer.PageType(sFilename).Value;
			GeneratePageCallback generate = (pt == WebServer.x10dPageType.ControlPad) ? new GeneratePageCallback(GenerateControlPad) : new GeneratePageCallback(GeneratePage);
			string page = (pt == WebServer.x10dPageType.EmailPreview) ? generate(pt, sRemoteIP, TConnection.Request_Filename) : (string)Invoke(generate, pt, sRemoteIP, TConnection.Request_Filename);
			Whiteboard.WebServerObj.SendHTTPResponse(cUserConnection, ref TConnection, page);
		}

		/// <summary>
		/// The control pad: the macros as links (one a line, or side by side when compact) on
		/// WebControlPadHTMLColor; following one runs its macro.
		/// </summary>
		private string GenerateControlPad(WebServer.x10dPageType pt, string sRemoteIP, string sRequest)
		{
			DispatchSettings s = Whiteboard._DispatchSettings;
			string page = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n<html>\r\n<head>\r\n<title>X10Dispatch Macro ControlPad</title>\r\n";
			page += "<style type=\"text/css\">a { text-decoration:none; font-weight: bold; color: " + s.WebLinkColor + "; } a:hover { text-decoration:underline; color: " + s.WebLinkHoverColor + "; } </style>\r\n";
			page += "<style type=\"text/css\">body { font-family:Arial; font-size:" + (s.bWebCompactControlPad ? "8pt" : "10pt") + "; background-color: " + s.WebControlPadHTMLColor + "; color: " + s.WebTextHTMLColor + "} </style>\r\n</head>\r\n<body>\r\n";
			if (!s.bWebMacroEnable || s.bWebDisableControlPad)
				return page + "The Control Pad is disabled.</body>\r\n</html>";
			if (!s.bWebCompactControlPad) page += "<font size=\"+1\"><b>Macro Control Pad</b></font><br><br>\r\n";
			page += RunWebMacro(sRemoteIP, sRequest) + WebMacroPasswordField(sRemoteIP);
			foreach (DispatchMacro macro in Whiteboard._DispatchMacros)
			{
				if (macro.MacroName != "Standalone Actions") page += WebMacroLink("controlpad.htm", macro.MacroName) + (s.bWebCompactControlPad ? " &nbsp; " : "<br><br>") + "\r\n";
			}
			return page + "</body>\r\n</html>";
		}

		/// <summary>
		/// Runs the macro that a followed link names (?Macro=name&amp;Ticket=n) and says how it went;
		/// "" when none is named. A ticket is the time its page was made: it runs once
		/// (lWebLastTicketUsed) and within iTicketTimeoutSecs, so a reload runs nothing.
		/// </summary>
		private string RunWebMacro(string sRemoteIP, string sRequest)
		{
			Hashtable htParams = ParseURLParams(sRequest);
			if (htParams["Macro"] == null) return "";
			DispatchSettings s = Whiteboard._DispatchSettings;
			string sMacroName = htParams["Macro"].ToString();
			DispatchMacro aMacro = Whiteboard._DispatchMacros.Find(sMacroName);
			long lTicket;
			long.TryParse((string)htParams["Ticket"], out lTicket);
			TimeSpan span = new TimeSpan(DateTime.Now.Ticks - lTicket);
			string sResult = "Macro Executed : " + sMacroName;
			if (!s.bWebMacroEnable)
				sResult = "Macros are not enabled via the web.";
			else if (s.bWebMacroProtect && !IsUnsecuredLocal(sRemoteIP) && (string)htParams["Password"] != s.sMacroPassword)
				sResult = "Wrong macro password.";
			else if (lTicket <= s.lWebLastTicketUsed || span.Ticks < 0 || span.TotalSeconds > s.iTicketTimeoutSecs)
				sResult = "This link was used or has expired; use the links below.";
			else if (aMacro == null)
				sResult = "Invalid Macro Name.";
			else
			{
				s.lWebLastTicketUsed = lTicket;
				if (aMacro.MacroItem != null) aMacro.MacroItem.PerformMacro("Web");
				LogStatus("Web user at " + sRemoteIP + " ran macro " + sMacroName + ".");
			}
			return "<b>" + sResult + "</b><br><br>\r\n";
		}

		private bool IsUnsecuredLocal(string sRemoteIP)
		{
			return Whiteboard._DispatchSettings.bWebUnsecuredLocal && sRemoteIP.StartsWith(Whiteboard._DispatchSettings.sUnsecuredLocalPrefix);
		}

		/// <summary>
		/// The macro password box of a page of macro links, when running them needs it.
		/// </summary>
		private string WebMacroPasswordField(string sRemoteIP)
		{
			return (Whiteboard._DispatchSettings.bWebMacroProtect && !IsUnsecuredLocal(sRemoteIP)) ? "Macro Password : <input type=\"password\" id=\"pw\"><br><br>\r\n" : "";
		}

		/// <summary>
		/// A link that runs a macro once: it names the macro, carries a new ticket and adds the
		/// macro password typed in the page, if it has the box.
		/// </summary>
		private string WebMacroLink(string sPage, string sMacroName)
		{
			return "<a href=\"" + sPage + "?Macro=" + Uri.EscapeDataString(sMacroName) + "&Ticket=" + DateTime.Now.Ticks + "\" onclick=\"var p = document.getElementById('pw'); if (!p) return true; location.href = this.href + '&Password=' + encodeURIComponent(p.value); return false;\">" + sMacroName + "</a>";
		}

		/// <summary>
		/// /variables.json, when bHttpVariableAccess: sets the variables that the query names
		/// (?Name=Value&amp;...) and answers all of them as one JSON object.
		/// </summary>
		private void SendJson(ThreadedClient cUserConnection, HTTPServer.HTTPConnection TConnection, string sFilename, string sRemoteIP)
		{
			string sJson = "{\"error\":\"HTTP variable access is not enabled\"}";
			if (!Whiteboard._DispatchSettings.bHttpVariableAccess)
			{
				TConnection.Response_Number = HTTPServer.ResponseCodes.Response_403;
				TConnection.Response_Text = "Forbidden";
			}
			else
			{
				sJson = (string)Invoke(new Func<string>(delegate
				{
					foreach (DictionaryEntry entry in ParseURLParams(TConnection.Request_Filename))
						Whiteboard.Variables[entry.Key] = entry.Value;
					string sPairs = "";
					foreach (DictionaryEntry entry in Whiteboard.Variables)
						sPairs += (sPairs == "" ? "" : ",") + HttpUtility.JavaScriptStringEncode(entry.Key.ToString(), true) + ":" + HttpUtility.JavaScriptStringEncode(entry.Value.ToString(), true);
					return "{" + sPairs + "}";
				}));
			}
			Whiteboard.WebServerObj.SendHTTPResponse(cUserConnection, ref TConnection, sJson);
		}

		/// <summary>
		/// /logo.gif (a blank placeholder) or /image1..4.jpg: the slot's picture as shown in its
		/// box, else read from its source, as a JPEG; 404 when the slot has none.
		/// </summary>
		private void SendImage(ThreadedClient cUserConnection, HTTPServer.HTTPConnection TConnection)
		{
			byte[] byImage = byLogoGif;
			if (!TConnection.Request_Filename.ToLower().StartsWith("/logo.gif"))
			{
				int iIndex = TConnection.Request_Filename[6] - '0';
				try
				{
					byImage = (byte[])Invoke(new Func<byte[]>(delegate
					{
						PictureBox[] pics = { pictureBox1, pictureBox2, pictureBox3, pictureBox4 };
						Image img = pics[iIndex - 1].Image ?? ImageUtil.ImageURIToImage(ImageUtil.DetermineImageURI(iIndex));
						MemoryStream ms = new MemoryStream();
						img.Save(ms, ImageFormat.Jpeg);
						return ms.ToArray();
					}));
				}
				catch (Exception)
				{
					TConnection.Response_Number = HTTPServer.ResponseCodes.Response_404;
					TConnection.Response_Text = "Error";
					TConnection.Response_ContentType = "text/html";
					Whiteboard.WebServerObj.SendHTTPResponse(cUserConnection, ref TConnection, Whiteboard.WebServerObj.Return404() + "\r\n" + HttpUtility.HtmlEncode(TConnection.Request_Filename));
					return;
				}
			}
			// SendHTTPResponse sends text, so the bytes go out here
			string sHeader = TConnection.Request_HTTPVersion + " 200 OK\r\nServer: " + TConnection.Response_ServerType + "\r\nContent-Type: " + TConnection.Response_ContentType
				+ "\r\nContent-Length: " + byImage.Length + "\r\nConnection: " + TConnection.Request_ConnectionType + "\r\n\r\n";
			NetworkStream nStream = cUserConnection.Client.GetStream();
			nStream.Write(System.Text.Encoding.ASCII.GetBytes(sHeader), 0, sHeader.Length);
			nStream.Write(byImage, 0, byImage.Length);
			if (TConnection.Request_ConnectionType.ToLower() != "keep-alive")
				Whiteboard.WebServerObj.cServer.CloseClient(cUserConnection);
		}

		/// <summary>
		/// Opens the program's own web site in the default browser.
		/// </summary>
		private void mnuiBrowseLocalWebServer_Click(object sender, System.EventArgs e)
		{
			OpenWithDefaultProgram("http://localhost:" + Whiteboard._DispatchSettings.iWebServerPort + "/");
		}

		private void mnuiSystrayWebserver_Click(object sender, System.EventArgs e)
		{
			mnuiBrowseLocalWebServer_Click(sender, e);
		}

		private void mnuiViewControlPad_Click(object sender, System.EventArgs e)
		{
			new ControlPad().FadeIn();
		}
	}
}
