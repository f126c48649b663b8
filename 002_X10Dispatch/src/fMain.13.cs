using System;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
	/// <summary>
	/// The web server.
	/// </summary>
	public partial class fMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// At start: the web server on iWebServerPort when bRunWebServer.
		/// </summary>
		private void SetupWebServer()
		{
		}

		private void StopWebServer()
		{
		}

		private void SendLoginPage(WebServerLib.TCPServer.ThreadedClient cUserConnection, WebServerLib.TCPServer.HTTPServer.HTTPConnection TConnection, string sMessage, string sRemoteIP, string sSeed)
		{
		}

		private void SendPage(WebServerLib.TCPServer.ThreadedClient cUserConnection, WebServerLib.TCPServer.HTTPServer.HTTPConnection TConnection, string sFilename, string sRemoteIP)
		{
		}

		private void SendJson(WebServerLib.TCPServer.ThreadedClient cUserConnection, WebServerLib.TCPServer.HTTPServer.HTTPConnection TConnection, string sFilename, string sRemoteIP)
		{
		}

		private void SendImage(WebServerLib.TCPServer.ThreadedClient cUserConnection, WebServerLib.TCPServer.HTTPServer.HTTPConnection TConnection)
		{
		}

		private void mnuiBrowseLocalWebServer_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuiSystrayWebserver_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuiViewControlPad_Click(object sender, System.EventArgs e)
		{
		}
	}
}
