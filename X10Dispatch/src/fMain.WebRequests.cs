/*
 * Serves each HTTP request for the dispatcher's web interface. ServeHTTPData strips the query
 * string and classifies the path with WebServer.DetermineRequestType, answering unsupported paths
 * with a 404. It then applies optional password protection and routes the request to the
 * custom-file, page, JSON or image sender. Login state lives in
 * Whiteboard._DispatchStatistics.WebAuths, keyed by client address without its port; each entry's
 * SeedDateTime ticks are the seed sent with the login page and later hashed with the password, so
 * the seed time must be stored before a login page goes out. SendCustomFile writes its own header
 * and streams files from the CustomWeb folder, loading them with ReadWholeArray, and
 * ParseURLParams turns a query string into decoded key/value pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.IO;
using WebServerLib;
using WebServerLib.TCPServer;


// Our base namespace
namespace X10Dispatch
{
    public partial class fMain : Form
    {
        /// <summary>
        /// The response starts as 200 OK and is overwritten only on the 404 path or by the sender
        /// chosen at the end. Every branch that answers early returns, so at most one response is
        /// written per call.
        /// </summary>
        private void ServeHTTPData(ThreadedClient cUserConnection, HTTPServer.HTTPConnection TConnection, string sRemoteIP)
        {
            TConnection.Response_Number = HTTPServer.ResponseCodes.Response_200;
            TConnection.Response_Text = "OK";

            string sFilename = "";
            // Only the part before the first '?' is classified and compared, e.g.
            // "/x10d_index.htm?AuthHash=AB12" becomes "/x10d_index.htm"; Request_Filename keeps
            // the query for the login check and the senders.
            int iURLParamsStart = TConnection.Request_Filename.IndexOf("?");
            if (iURLParamsStart != -1)
            {
                sFilename = TConnection.Request_Filename.Substring(0, iURLParamsStart);
            }
            else
            {
                sFilename = TConnection.Request_Filename;
            }
            WebServer.x10dWebRequestType oRequestType = WebServer.DetermineRequestType(sFilename);
            if (oRequestType == WebServer.x10dWebRequestType.Unsupported)
            {
                TConnection.Response_Number = HTTPServer.ResponseCodes.Response_404;
                TConnection.Response_Text = "Error";
                TConnection.Response_ContentType = "text/html";
                // The requested name is HTML-encoded before it is appended to the 404 body, so any
                // markup in the path is shown as text.
                Whiteboard.WebServerObj.SendHTTPResponse(cUserConnection, ref TConnection, Whiteboard.WebServerObj.Return404() + "\r\n" + System.Web.HttpUtility.HtmlEncode(TConnection.Request_Filename));
                return;
            }

            // we have a valid request, get the Auth and IP address of the client
            String RemoteIP = "";
            // Drops the port from "host:port" so every connection from one client maps to the same
            // WebAuths entry; a value without ':' is used whole.
            int iIPEnds = sRemoteIP.IndexOf(":");
            if (iIPEnds == -1)
            {
                RemoteIP = sRemoteIP;
            }
            else
            {
                RemoteIP = sRemoteIP.Substring(0, iIPEnds);
            }
            sRemoteIP = RemoteIP;

            /// Authenticate ///
            Classes.Authorization oAuth;
            // Logout removes the client's entry and serves the index page instead; with protection
            // on, the now unknown client is sent a fresh login page.
            if (sFilename == "/logout.htm")
            {
                oAuth = Whiteboard._DispatchStatistics.WebAuths.Find(sRemoteIP);
                if (oAuth != null)
                {
                    Whiteboard._DispatchStatistics.WebAuths.Remove(oAuth);
                }
                sFilename = "/index.htm";
            }

            string sSeed;
            // Protection applies only when it is enabled and a non-empty password is set;
            // otherwise every request skips straight to routing.
            if (Whiteboard._DispatchSettings.bWebPasswordProtect && Whiteboard._DispatchSettings.sWebPassword.Length > 0)
            {
                // we have to protect, see if we are allowed to use a localhost prefix
                if (!Whiteboard._DispatchSettings.bWebUnsecuredLocal ||
                     !sRemoteIP.StartsWith(Whiteboard._DispatchSettings.sUnsecuredLocalPrefix))
                {
                    // it's a request from outside our local prefix and WebPasswordProtect = true
                    // find the client
                    oAuth = Whiteboard._DispatchStatistics.WebAuths.Find(RemoteIP);
                    // let the user request the logo file before they log in
                    bool allowRequestFile = (sFilename == "/logo.gif");
                    // First contact from this address: a new entry is stored with the seed time,
                    // and the seed is the tick count of that same DateTime, so the hash check can
                    // rebuild it from SeedDateTime. The logo is exempt so the login page can show
                    // it.
                    if (oAuth == null && !allowRequestFile)
                    {
                        // new client needs to log in.. and we can't find anything about him.
                        // add his ip and date to the list
                        // get a random seed
                        DateTime dt = System.DateTime.Now;
                        sSeed = dt.Ticks.ToString();
                        oAuth = new Classes.Authorization(RemoteIP, dt);
                        Whiteboard._DispatchStatistics.WebAuths.Add(oAuth);
                        // send the client a log in page
                        SendLoginPage(cUserConnection, TConnection, "Please Login :",
                                       sRemoteIP, sSeed);
                        return;
                    }
                    else if ( !allowRequestFile )
                    {
                        // we know the client but have to see if they are authorized
                        // and if the session has not timed out
                        if (oAuth.Authorized)
                        {
                            // The session age is measured from SeedDateTime, which this method
                            // sets only when it issues a seed, so it runs from the last login page
                            // rather than the last request. Example: with iWebSessionTimout 30, an
                            // age of 31 minutes is more than 30 and forces a new login.
                            TimeSpan span = System.DateTime.Now.Subtract(oAuth.SeedDateTime);
                            if (span.TotalMinutes > Whiteboard._DispatchSettings.iWebSessionTimout)
                            {
                                // A new seed and Authorized = false mean the next request must
                                // carry a hash made from this seed.
                                DateTime dt = System.DateTime.Now;
                                sSeed = dt.Ticks.ToString();
                                oAuth.SeedDateTime = dt;
                                oAuth.Authorized = false;
                                SendLoginPage(cUserConnection, TConnection,
                                    "Your Session has timed out, please log in again.",
                                    sRemoteIP, sSeed); 
                                return;
                            }
                        }
                        else
                        {
                            // we know the client, not authorized, see if we're logging in
                            if ((sFilename == "/x10d_index.htm") && 
                                 (TConnection.Request_Filename.IndexOf("?AuthHash=") != -1))
                            {
                                // we're trying to authenticate, compare the Auth hashes
                                iURLParamsStart = TConnection.Request_Filename.IndexOf("?");
                                // sArgs starts at the '?', and Substring(10) skips the ten
                                // characters of "?AuthHash=", e.g. "?AuthHash=ab12" gives "AB12".
                                // Upper-casing the submission lets it match an expected hash
                                // regardless of the client's letter case.
                                string sArgs = TConnection.Request_Filename.Substring(iURLParamsStart);
                                string sSubmittedAuthHash = sArgs.Substring(10).ToUpper();
                                // The expected hash is built from the stored seed's tick string
                                // followed by the password, so it matches only a client that
                                // hashed the same seed and password.
                                string sAuthHash = WebServer.ComputeAuthHash(oAuth.SeedDateTime.Ticks.ToString().Trim()
                                                                      + Whiteboard._DispatchSettings.sWebPassword);
                                if (sSubmittedAuthHash != sAuthHash)
                                {
                                    // A wrong hash replaces the seed, so a hash built for the old
                                    // seed no longer matches.
                                    DateTime dt = System.DateTime.Now;
                                    sSeed = dt.Ticks.ToString();
                                    oAuth.SeedDateTime = dt;
                                    oAuth.Authorized = false;

                                    SendLoginPage(cUserConnection, TConnection,
                                                   "You entered an invalid password.",
                                                   sRemoteIP, sSeed);
                                    return;
                                }
                                // we're authorized
                                oAuth.Authorized = true;
                            }
                            else
                            {
                                // An unauthorized client asking for any other page gets a fresh
                                // seed and the login page.
                                DateTime dt = System.DateTime.Now;
                                sSeed = dt.Ticks.ToString();
                                oAuth.SeedDateTime = dt;
                                oAuth.Authorized = false;
                                SendLoginPage(cUserConnection, TConnection,
                                               "Need to re-authorize :",
                                               sRemoteIP, sSeed);
                                return;
                            }
                        }
                    } // else allowed to proceed
                } //else unsecured local
            } //else web password protect

            // Unsupported requests returned earlier, so one of the branches below handles the
            // request. SendCustomFile sets its own content type; the other senders get one here.
            if (oRequestType == WebServer.x10dWebRequestType.CustomFile)
            {
                SendCustomFile(cUserConnection, TConnection);
            }

            else if (oRequestType == WebServer.x10dWebRequestType.HTML)
            {
                TConnection.Response_ContentType = "text/html";
                SendPage(cUserConnection, TConnection, sFilename, sRemoteIP);
            }

            else if (oRequestType == WebServer.x10dWebRequestType.JSON)
            {
                TConnection.Response_ContentType = "application/json";
                SendJson(cUserConnection, TConnection, sFilename, sRemoteIP);
            }

            else if (oRequestType == WebServer.x10dWebRequestType.Image)
            {
                // This compares the full Request_Filename, so only an exact "/logo.gif" with no
                // query is labeled GIF; every other image is sent as JPEG.
                if (TConnection.Request_Filename == "/logo.gif")
                    TConnection.Response_ContentType = "image/gif";
                else
                    TConnection.Response_ContentType = "image/jpeg";
                SendImage(cUserConnection, TConnection);
            }

        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked, so it loops until the array is full, e.g.
        /// 10,000 bytes may arrive as 4,096, 4,096 and 1,808. An empty array returns at once.
        /// </summary>
        public static void ReadWholeArray(Stream stream, byte[] data)
        {
            int offset = 0;
            int remaining = data.Length;
            while (remaining > 0)
            {
                int read = stream.Read(data, offset, remaining);
                // Read returns 0 at end of stream; without this check the loop would never end, so
                // it throws EndOfStreamException giving the bytes still missing.
                if (read <= 0)
                    throw new EndOfStreamException
                        (String.Format("End of stream reached with {0} bytes left to read", remaining));
                remaining -= read;
                offset += read;
            }
        }

        /// <summary>
        /// Maps the URL to a file under CustomWeb, picks a content type from the extension, and
        /// writes the header and body straight to the client socket instead of using
        /// SendHTTPResponse. A missing, disallowed or unserved file gets the standard 404.
        /// </summary>
        private void SendCustomFile(ThreadedClient cUserConnection, HTTPServer.HTTPConnection TConnection)
        {

            string sFileName = "";
            string sHeaderBuffer = "";

            try
            {

                string loc = Util.GetProgramLocation();
                // Drops the query and the leading '/', turns '/' into '\' and lower-cases, e.g.
                // "/Media/Clip.MP4?t=1" becomes "media\clip.mp4". Lower-casing makes the extension
                // tests below case-insensitive.
                sFileName = TConnection.Request_Filename.Split('?')[0].Substring(1);
                sFileName = sFileName.Replace("/", "\\").ToLower();

                if (Whiteboard._DispatchSettings.bTTSAnnounceWebRequests && (sFileName.EndsWith(".htm") || sFileName.EndsWith(".html")))
                {
                    SpeakEasy("Web User requesting Custom page");
                }


                // check first in the CustomWeb directory
                string fn = (sFileName.StartsWith("/"))
                    ? (loc + @"\CustomWeb" + sFileName)
                    : (loc + @"\CustomWeb\" + sFileName);
                // Both paths pass through GetFullPath so ".." segments are resolved before the
                // prefix test; a request that resolves outside the CustomWeb folder is answered
                // with the 404.
                string sCustomWebDir = System.IO.Path.GetFullPath(loc + @"\CustomWeb\");
                fn = System.IO.Path.GetFullPath(fn);
               
                if (Whiteboard._DispatchSettings.bServeCustomWeb &&
                    fn.StartsWith(sCustomWebDir, StringComparison.OrdinalIgnoreCase) &&
                    System.IO.File.Exists(fn))
                {
                    // Starts empty so that an extension matching none of the tests below falls
                    // back to application/octet-stream.
                    TConnection.Response_ContentType = "";
                    if (sFileName.EndsWith(".htm") || sFileName.EndsWith(".html"))
                        TConnection.Response_ContentType = "text/html";
                    if (sFileName.EndsWith(".jpg") || sFileName.EndsWith(".jpeg") || sFileName.EndsWith(".jpe"))
                        TConnection.Response_ContentType = "image/jpeg";
                    if (sFileName.EndsWith(".gif"))
                        TConnection.Response_ContentType = "image/gif";
                    if (sFileName.EndsWith(".png"))
                        TConnection.Response_ContentType = "image/png";
                    if (sFileName.EndsWith(".tif") || sFileName.EndsWith(".tiff"))
                        TConnection.Response_ContentType = "image/tiff";
                    if (sFileName.EndsWith(".css"))
                        TConnection.Response_ContentType = "text/css";
                    if (sFileName.EndsWith(".js"))
                        TConnection.Response_ContentType = "text/javascript";

                    // web media display
                    if (sFileName.EndsWith(".mp4"))
                        TConnection.Response_ContentType = "video/mp4";
                    if( sFileName.EndsWith(".avi"))
                        TConnection.Response_ContentType = "video/x-msvideo";
                    if( sFileName.EndsWith(".mov"))
                        TConnection.Response_ContentType = "video/quicktime";
                    if( sFileName.EndsWith(".mpg") )
	                    TConnection.Response_ContentType = "video/mpeg";
                    if (sFileName.EndsWith(".mp3"))
                        TConnection.Response_ContentType = "audio/mpeg";
                    if (sFileName.EndsWith(".wav"))
                        TConnection.Response_ContentType = "audio/x-wav";
                    if (sFileName.EndsWith(".zip"))
                        TConnection.Response_ContentType = "application/zip";
                    if (sFileName.EndsWith(".xls"))
                        TConnection.Response_ContentType = "application/vnd.ms-excel";
                    if (sFileName.EndsWith(".doc"))
                        TConnection.Response_ContentType = "application/msword";
                    if (sFileName.EndsWith(".ppt"))
                        TConnection.Response_ContentType = "application/vnd.ms-powerpoint";
                    if (sFileName.EndsWith(".pdf"))
                        TConnection.Response_ContentType = "application/pdf";
                    if (sFileName.EndsWith(".txt"))
                        TConnection.Response_ContentType = "text/plain";
                    if (sFileName.EndsWith(".rtf"))
                        TConnection.Response_ContentType = "application/rtf";
                    if (sFileName.EndsWith(".xml"))
                        TConnection.Response_ContentType = "text/xml";
                    if (sFileName.EndsWith(".m4a"))
                        TConnection.Response_ContentType = "audio/x-m4a";
                    if (sFileName.EndsWith(".svg"))
                        TConnection.Response_ContentType = "image/svg+xml";
                    if (sFileName.EndsWith(".mht"))
                        TConnection.Response_ContentType = "message/rfc822";
                    if (sFileName.EndsWith(".mid"))
                        TConnection.Response_ContentType = "audio/mid";

                    if (TConnection.Response_ContentType == "")
                        TConnection.Response_ContentType = "application/octet-stream";

                    System.IO.FileInfo file = new System.IO.FileInfo(fn);
                   

                    int i = 0;
                    // The socket's send buffer size sets the chunk size for writing the body.
                    int iMaxTCPPacketSize = cUserConnection.Client.SendBufferSize;

                    // When another handler has already answered, nothing more is written.
                    if (TConnection.Response_Handled)
                    {
                        return;
                    }

                    // build up header to send
                    sHeaderBuffer += TConnection.Request_HTTPVersion + " 200  " + TConnection.Response_Text + "\r\n";
                    sHeaderBuffer += "Server: " + TConnection.Response_ServerType + "\r\n";
                    sHeaderBuffer += "Date: " + System.DateTime.Now.ToUniversalTime().ToString("r") + "\r\n";
                    sHeaderBuffer += "Last-Modified: " + System.DateTime.Now.ToUniversalTime().ToString("r") + "\r\n";
                    sHeaderBuffer += "Content-Type: " + TConnection.Response_ContentType + "\r\n";
                    // Content-Length comes from FileInfo before the file is read, and the body
                    // written is the fStream.Length bytes read below.
                    sHeaderBuffer += "Content-Length: " + file.Length.ToString() + "\r\n\r\n";
                    //		And send it out to the client
                    NetworkStream nStream = cUserConnection.Client.GetStream();
                    byte[] byHeaderBuffer = System.Text.Encoding.ASCII.GetBytes(sHeaderBuffer);

                    nStream.Write(byHeaderBuffer, 0, byHeaderBuffer.Length);

                    i = 0;

                    FileStream fStream = new FileStream(fn, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    if (fStream == null)
                    {
                        return;
                    }

                    // The whole file is loaded into memory before any of it is sent.
                    byte[] byFileImageBuffer = new byte[fStream.Length];
                    ReadWholeArray(fStream, byFileImageBuffer);
                    fStream.Close();

                    // Large bodies are written in send-buffer-sized chunks, e.g. 20,000 bytes with
                    // an 8,192-byte buffer goes out as 8,192, 8,192 and 3,616.
                    if (byFileImageBuffer.Length > iMaxTCPPacketSize)
                    {
                        while (i < byFileImageBuffer.Length)
                        {
                            if (i + iMaxTCPPacketSize > byFileImageBuffer.Length)
                                nStream.Write(byFileImageBuffer, i, (byFileImageBuffer.Length - i));
                            else
                                nStream.Write(byFileImageBuffer, i, iMaxTCPPacketSize);
                            i += iMaxTCPPacketSize;
                        }
                    }
                    else
                    {
                        nStream.Write(byFileImageBuffer, 0, byFileImageBuffer.Length);
                    }

                    // The client socket is closed unless the request asked for keep-alive; the
                    // header value is compared in lower case.
                    if (TConnection.Request_ConnectionType.ToLower() != "keep-alive")
                    {
                        cUserConnection.Client.Close();
                    }

                    nStream.Flush();
                    nStream.Close();

                } //end if

                else //send 404
                {
                    // return a 404, the file wasn't found or you don't want to serve it
                    TConnection.Response_Number = HTTPServer.ResponseCodes.Response_404;
                    TConnection.Response_Text = "Error";
                    TConnection.Response_ContentType = "text/html";
                    Whiteboard.WebServerObj.SendHTTPResponse(cUserConnection, ref TConnection, Whiteboard.WebServerObj.Return404() + "\r\n" + System.Web.HttpUtility.HtmlEncode(TConnection.Request_Filename));
                    return;
                }

            }

            // Once the 200 header is built and sent, an error is not answered with a 404 on the
            // same connection: it goes up to ThreadedClient's read loop, which closes it.
            catch (Exception) when (sHeaderBuffer == "")
            {
                // Nothing has been written yet, so the client can still get the standard 404 page.
                TConnection.Response_Number = HTTPServer.ResponseCodes.Response_404;
                TConnection.Response_Text = "Error";
                TConnection.Response_ContentType = "text/html";
                Whiteboard.WebServerObj.SendHTTPResponse(cUserConnection, ref TConnection, Whiteboard.WebServerObj.Return404() + "\r\n" + System.Web.HttpUtility.HtmlEncode(TConnection.Request_Filename));
            }

        }

        /// <summary>
        /// Splits everything after the first '?' on '&amp;', and splits each piece at its first
        /// '=', URL-decoding key and value. Example: "?a=1&amp;b=x%20y&amp;flag&amp;k=p=q" gives
        /// a="1", b="x y", k="p=q", and "flag" is skipped for lacking '='. Without '?', the table
        /// is empty. A repeated key makes Hashtable.Add throw ArgumentException.
        /// </summary>
        private Hashtable ParseURLParams(string RequestFilename)
        {
            Hashtable htParams = new Hashtable();
            int i = RequestFilename.IndexOf("?");
            if (i != -1)
            {
                string sArgs = RequestFilename.Substring(i + 1);
                string[] sArglist = sArgs.Split('&');
                foreach (string sArg in sArglist)
                {
                    string sKey = "";
                    string sVal = "";
                    int j = sArg.IndexOf("=");
                    if (j != -1)
                    {
                        sKey = sArg.Substring(0, j);
                        sVal = sArg.Substring(j + 1);
                        htParams.Add(System.Web.HttpUtility.UrlDecode(sKey), System.Web.HttpUtility.UrlDecode(sVal));
                    }
                }
            }

            return htParams;
        }
    }
}
