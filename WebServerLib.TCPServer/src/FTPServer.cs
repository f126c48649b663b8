/*
 * Serves FTP commands over a ThreadedServer. Each received line is split into a command and its
 * parameter, checked against the login state, handled by a matching branch, and answered with one
 * reply line built from the FTPResponseCodes templates. Each connection's state is an FTPClient
 * struct kept in the client's sExtraValues, and the dispatcher writes it back before raising
 * events, before helpers that read it, and at the end. Most commands first raise a public event
 * that gets the struct by ref, so host code can authenticate users, set the root or refuse the
 * action. Data for LIST, NLST, STOR and RETR moves only over outbound connections to the address
 * given by PORT, and paths are checked against RootDirectory with IsWithinRoot.
 */
using System;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace WebServerLib.TCPServer
{
	/// <summary>
	/// Wraps one ThreadedServer and turns its connect, data and disconnect callbacks into FTP
	/// replies; the public events below let host code watch or steer each command.
	/// </summary>
	public class FTPServer
	{
		/// <summary>
		/// Per-connection state, stored boxed in ThreadedClient.sExtraValues. Because it is a
		/// struct, every unboxing yields an independent copy, so a change made to a local copy is
		/// lost unless it is assigned back to sExtraValues; handlers receive it by ref so their
		/// edits land in the dispatcher's copy.
		/// </summary>
		public struct FTPClient
		{
			
			/// <summary>
			/// Set by USER to its parameter as sent; a non-empty value is what lets PASS past the
			/// login gate.
			/// </summary>
			public string Username;
			
			/// <summary>
			/// Stored by PASS for a ClientLogin handler to check; this class never compares it with
			/// anything.
			/// </summary>
			public string Password;
			
			/// <summary>
			/// Nothing in this class sets this to true; a handler receiving the struct by ref,
			/// normally on ClientLogin, must do so. Until then only USER, PASS and QUIT get a real
			/// answer.
			/// </summary>
			public bool Authenticated;
			
			/// <summary>
			/// Local path the session is confined to, supplied by a handler during PASS; one
			/// trailing backslash is stripped there, so C:\ftp\ becomes C:\ftp.
			/// </summary>
			public string RootDirectory;
			
			/// <summary>
			/// Path shown to the client, always starting with a backslash: a new connection starts
			/// at \ and CWD docs turns it into \docs.
			/// </summary>
			public string CurrentDirectory;
			
			public string CurrentFile;
			
			/// <summary>
			/// File name, relative to LocalDirectory, chosen by the last RETR, STOR or RNFR
			/// preparation and read by the transfer or RNTO step that follows; set to empty when
			/// preparation fails.
			/// </summary>
			public string LocalFile;
			
			/// <summary>
			/// Byte offset from REST at which the next RETR starts reading; reset to 0 after a RETR
			/// transfer runs.
			/// </summary>
			public int LocalFileOffset;
			
			/// <summary>
			/// Full local path of the working directory; equals RootDirectory right after PASS and
			/// is moved by CWD and CDUP.
			/// </summary>
			public string LocalDirectory;
			
			/// <summary>
			/// First word of the line as typed, case kept; the dispatcher compares an uppercase
			/// copy.
			/// </summary>
			public string CurrentCommand;
			
			/// <summary>
			/// Text after the first space, trimmed; empty when the line has no space.
			/// </summary>
			public string CommandParams;
			
			
			/// <summary>
			/// Reply produced for the last command, stored just before the struct is written back.
			/// </summary>
			public string LastReponse;
			
			/// <summary>
			/// Reset to true at the start of every command; a handler can set it false to have that
			/// command refused with a User not allowed reply.
			/// </summary>
			public bool AllowAction;
			
			
			/// <summary>
			/// Cleared by PORT. While true, LIST, NLST, STOR and RETR open no data connection;
			/// nothing in this class sets it.
			/// </summary>
			public bool Passive;
			
			/// <summary>
			/// Dotted address from the last accepted PORT command; data connections are opened to
			/// IP and Port.
			/// </summary>
			public string IP;
			
			/// <summary>
			/// Port from PORT, computed as the first port byte times 256 plus the second.
			/// </summary>
			public int Port;
			
			public System.Net.Sockets.TcpClient[] FTPDataSocket_NORM;
			
			public System.Net.Sockets.TcpListener FTPDataSocket_PASV;
		}

		/// <summary>
		/// Reply templates, each starting with its three-digit FTP code. The %s and %d markers are
		/// filled by plain text substitution with Strings.Replace, so a %d may receive any text,
		/// such as an exception message.
		/// </summary>
		public struct FTPResponseCodes
		{
			
			public const string msgDftBanner = "220 VB.Net FTP Server ready (Version 1.0).";
			
			public const string msgTooMuchClients = "421 Too many users connected.";
			
			/// <summary>
			/// Filled with the command as typed, so FOO yields 500 FOO: command not understood.
			/// </summary>
			public const string msgCmdUnknown = "500 %s: command not understood.";
			
			public const string msgLoginFailed = "530 Login incorrect.";
			
			public const string msgNotLogged = "530 Please login with USER and PASS.";
			
			public const string msgNoUser = "503 Login with USER first.";
			
			public const string msgLogged = "230 User %s logged in.";
			
			public const string msgPassRequired = "331 Password required for %s.";

			
			public const string msgCWDSuccess = "250 CWD command successful. %s is current directory.";
			
			public const string msgCWDFailed = "501 CWD failed. %s";
			
			public const string msgPWDSuccess = "257 %s is current directory.";
			
			public const string msgQuit = "221 Goodbye.";
			
			public const string msgPortSuccess = "200 Port command successful.";
			
			public const string msgPortFailed = "501 Invalid PORT command.";

			
			public const string msgStorDisabled = "500 Cannot STOR.";
			
			public const string msgStorSuccess = "150 Opening data connection for %s.";
			
			public const string msgStorFailed = "501 Cannot STOR. %s";
			
			public const string msgStorAborted = "426 Connection closed %s.";
			
			public const string msgStorOk = "226 File received ok";
			
			/// <summary>
			/// The %d here is replaced with exception message text, not a number.
			/// </summary>
			public const string msgStorError = "426 Connection closed transfer aborted. Error #%d";

			
			public const string msgRetrDisabled = "500 Cannot RETR.";
			
			public const string msgRetrSuccess = "150 Opening data connection for %s.";
			
			public const string msgRetrFailed = "501 Cannot RETR. %s";
			
			public const string msgRetrAborted = "426 Connection closed %s.";
			
			public const string msgRetrOk = "226 File sent ok";
			
			public const string msgRetrError = "426 Connection closed transfer aborted. Error #%d";

			
			public const string msgSystem = "215 UNIX Type: L8 VB.Net FTP Server";
			
			public const string msgDirOpen = "150 Opening data connection for directory list.";
			
			public const string msgDirFailed = "451 Failed: %s.";
			
			public const string msgTypeOk = "200 Type set to %s.";
			
			public const string msgTypeFailed = "500 TYPE %s: command not understood.";

			
			public const string msgDeleNotExists = "550 %s: no such file or directory.";
			
			public const string msgDeleOk = "250 File %s deleted.";
			
			public const string msgDeleFailed = "450 File %s cant be deleted.";
			
			public const string msgDeleSyntax = "501 Syntax error in parameter.";
			
			public const string msgDeleDisabled = "500 Cannot DELE.";

			
			public const string msgRnfrNotExists = "550 %s: no such file or directory.";
			
			public const string msgRnfrSyntax = "501 Syntax error is parameter.";
			
			public const string msgRnfrOk = "350 File exists, ready for destination name.";
			
			public const string msgRntoNotExists = "550 %s: no such file or directory.";
			
			public const string msgRntoAlready = "553 %s: file already exists.";
			
			/// <summary>
			/// RNTOFTPFile puts the old name in %s and the new one in %d, giving 250 File a.txt
			/// renamed to b.txt.
			/// </summary>
			public const string msgRntoOk = "250 File %s renamed to %d.";
			
			public const string msgRntoFailed = "450 File %s cant be renamed.";
			
			public const string msgRntoSyntax = "501 Syntax error in parameter.";

			
			public const string msgMkdOk = "257 %s: directory created.";
			
			public const string msgMkdAlready = "550 %s: file or directory already exists.";
			
			public const string msgMkdFailed = "550 %s: cant create directory.";
			
			public const string msgMkdSyntax = "501 Syntax error in parameter.";

			
			public const string msgRmdOk = "250 %s: directory removed.";
			
			public const string msgRmdNotExists = "550 %s: no such directory.";
			
			public const string msgRmdFailed = "550 %s: cant remove directory.";
			
			public const string msgRmdSyntax = "501 Syntax error in parameter.";

			
			public const string msgNoopOk = "200 Ok. Parameter was %s.";

			
			public const string msgAborOk = "225 ABOR command successful.";

			
			public const string msgPasvLocal = "227 Entering Passive Mode (127,0,0,1,%d,%d).";
			
			public const string msgPasvRemote = "227 Entering Passive Mode (%d,%d,%d,%d,%d,%d).";
			
			public const string msgPasvExcept = "500 PASV exception: %s.";

			
			public const string msgSizeOk = "213 %d";
			
			public const string msgSizeFailed = "550 Command failed: %s.";
			
			public const string msgSizeSyntax = "501 Syntax error in parameter.";

			
			public const string msgRestOk = "350 REST supported. Ready to resume at byte offset %d.";
			
			/// <summary>
			/// Has no placeholder, so the Replace call in the REST branch returns it unchanged.
			/// </summary>
			public const string msgRestZero = "501 Required byte offset parameter bad or missing.";
			
			public const string msgRestFailed = "501 Syntax error in parameter: %s.";

			
			public const string msgAppeFailed = "550 APPE failed.";
			
			public const string msgAppeSuccess = "150 Opening data connection for %s (append).";
			
			public const string msgAppeDisabled = "500 Cannot APPE.";
			
			public const string msgAppeAborted = "426 Connection closed %s.";
			
			public const string msgAppeOk = "226 File received ok";
			
			public const string msgAppeError = "426 Connection closed transfer aborted. Error #%d";
			
			public const string msgAppeReady = "150 APPE supported.  Ready to append file %s at offset %d.";

			
			public const string msgStruOk = "200 Ok. STRU parameter %s ignored.";

			
			public const string msgSendComplete = "226 Transfer complete";
			
			public const string msgSendFailed = "501 Transfer Failed";
			
			public const string msgSendDirStart = "150 Opening ASCII mode data connection for %s.";

			public int iInstance;
		}
		
		/// <summary>
		/// Raised for NLST before the name list is built; a handler may set AllowAction false or
		/// change LocalDirectory to list elsewhere.
		/// </summary>
		private event Client_NLSTEventHandler Client_NLSTEvent;
		
		public delegate void Client_NLSTEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		/// <summary>
		/// The private delegate field holds the handlers; these add and remove accessors are marked
		/// Synchronized, which locks this FTPServer instance, so handlers attached from several
		/// threads are all kept. Every event below follows the same pattern.
		/// </summary>
		public event Client_NLSTEventHandler Client_NLST
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_NLSTEvent = (Client_NLSTEventHandler) Delegate.Combine(Client_NLSTEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_NLSTEvent = (Client_NLSTEventHandler) Delegate.Remove(Client_NLSTEvent, value);
			}
		}
		
		
		/// <summary>
		/// Raised on PASS after Password is stored; the handler is expected to set Authenticated
		/// and RootDirectory, which the dispatcher reads right after.
		/// </summary>
		private event ClientLoginEventHandler ClientLoginEvent;
		
		public delegate void ClientLoginEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event ClientLoginEventHandler ClientLogin
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ClientLoginEvent = (ClientLoginEventHandler) Delegate.Combine(ClientLoginEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ClientLoginEvent = (ClientLoginEventHandler) Delegate.Remove(ClientLoginEvent, value);
			}
		}

		
		/// <summary>
		/// Raised on QUIT before the goodbye reply; edits made by the handler are not stored, since
		/// that branch returns before the final write-back.
		/// </summary>
		private event ClientLogoutEventHandler ClientLogoutEvent;
		
		public delegate void ClientLogoutEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event ClientLogoutEventHandler ClientLogout
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ClientLogoutEvent = (ClientLogoutEventHandler) Delegate.Combine(ClientLogoutEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ClientLogoutEvent = (ClientLogoutEventHandler) Delegate.Remove(ClientLogoutEvent, value);
			}
		}

		
		/// <summary>
		/// Raised for every line after it is split and before the login gate, so a handler can
		/// rewrite CurrentCommand to change which branch runs, or set AllowAction. USER and PASS
		/// read the local cmdParams, so a rewritten CommandParams does not reach them.
		/// </summary>
		private event ClientActionEventHandler ClientActionEvent;
		
		public delegate void ClientActionEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event ClientActionEventHandler ClientAction
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ClientActionEvent = (ClientActionEventHandler) Delegate.Combine(ClientActionEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ClientActionEvent = (ClientActionEventHandler) Delegate.Remove(ClientActionEvent, value);
			}
		}

		
		/// <summary>
		/// The wrapped line server; assigned only through cServer so its events get hooked.
		/// </summary>
		private ThreadedServer _cServer;
		
		/// <summary>
		/// Raised for CWD before ChangeCurrentDir runs; the CommandParams left by the handler is
		/// the target used.
		/// </summary>
		private event Client_CWDEventHandler Client_CWDEvent;
		
		public delegate void Client_CWDEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_CWDEventHandler Client_CWD
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_CWDEvent = (Client_CWDEventHandler) Delegate.Combine(Client_CWDEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_CWDEvent = (Client_CWDEventHandler) Delegate.Remove(Client_CWDEvent, value);
			}
		}
		
		/// <summary>
		/// Raised for LIST before the long listing of LocalDirectory is built.
		/// </summary>
		private event Client_LISTEventHandler Client_LISTEvent;
		
		public delegate void Client_LISTEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_LISTEventHandler Client_LIST
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_LISTEvent = (Client_LISTEventHandler) Delegate.Combine(Client_LISTEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_LISTEvent = (Client_LISTEventHandler) Delegate.Remove(Client_LISTEvent, value);
			}
		}
		
		/// <summary>
		/// Raised for CDUP before the parent directory is computed.
		/// </summary>
		private event Client_CDUPEventHandler Client_CDUPEvent;
		
		public delegate void Client_CDUPEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_CDUPEventHandler Client_CDUP
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_CDUPEvent = (Client_CDUPEventHandler) Delegate.Combine(Client_CDUPEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_CDUPEvent = (Client_CDUPEventHandler) Delegate.Remove(Client_CDUPEvent, value);
			}
		}
		
		/// <summary>
		/// Raised for HELP; the only effect is choosing between the fixed help text and a refusal.
		/// </summary>
		private event Client_HELPEventHandler Client_HELPEvent;
		
		public delegate void Client_HELPEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_HELPEventHandler Client_HELP
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_HELPEvent = (Client_HELPEventHandler) Delegate.Combine(Client_HELPEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_HELPEvent = (Client_HELPEventHandler) Delegate.Remove(Client_HELPEvent, value);
			}
		}

		/// <summary>
		/// Raised for MKD before the root check and directory creation.
		/// </summary>
		private event Client_MKDEventHandler Client_MKDEvent;
		
		public delegate void Client_MKDEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_MKDEventHandler Client_MKD
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_MKDEvent = (Client_MKDEventHandler) Delegate.Combine(Client_MKDEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_MKDEvent = (Client_MKDEventHandler) Delegate.Remove(Client_MKDEvent, value);
			}
		}
		
		/// <summary>
		/// Raised for REST before the offset is parsed and stored.
		/// </summary>
		private event Client_RESTEventHandler Client_RESTEvent;
		
		public delegate void Client_RESTEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_RESTEventHandler Client_REST
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_RESTEvent = (Client_RESTEventHandler) Delegate.Combine(Client_RESTEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_RESTEvent = (Client_RESTEventHandler) Delegate.Remove(Client_RESTEvent, value);
			}
		}
		
		/// <summary>
		/// Raised for DELE before the root check and deletion.
		/// </summary>
		private event Client_DELEEventHandler Client_DELEEvent;
		
		public delegate void Client_DELEEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_DELEEventHandler Client_DELE
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_DELEEvent = (Client_DELEEventHandler) Delegate.Combine(Client_DELEEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_DELEEvent = (Client_DELEEventHandler) Delegate.Remove(Client_DELEEvent, value);
			}
		}
		
		/// <summary>
		/// Raised for RETR before the download is prepared; a handler may refuse it or change
		/// CommandParams to serve another file.
		/// </summary>
		private event Client_RETREventHandler Client_RETREvent;
		
		public delegate void Client_RETREventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_RETREventHandler Client_RETR
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_RETREvent = (Client_RETREventHandler) Delegate.Combine(Client_RETREvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_RETREvent = (Client_RETREventHandler) Delegate.Remove(Client_RETREvent, value);
			}
		}

		/// <summary>
		/// Raised for STOR before the upload is prepared.
		/// </summary>
		private event Client_STOREventHandler Client_STOREvent;
		
		public delegate void Client_STOREventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_STOREventHandler Client_STOR
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_STOREvent = (Client_STOREventHandler) Delegate.Combine(Client_STOREvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_STOREvent = (Client_STOREventHandler) Delegate.Remove(Client_STOREvent, value);
			}
		}
		
		/// <summary>
		/// Raised for PASV; the reply is the same refusal whatever the handler does, differing only
		/// in its text.
		/// </summary>
		private event Client_PASVEventHandler Client_PASVEvent;
		
		public delegate void Client_PASVEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_PASVEventHandler Client_PASV
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_PASVEvent = (Client_PASVEventHandler) Delegate.Combine(Client_PASVEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_PASVEvent = (Client_PASVEventHandler) Delegate.Remove(Client_PASVEvent, value);
			}
		}
		
		/// <summary>
		/// Raised when a connection opens, before its FTPClient state is created and the banner
		/// sent, so sExtraValues is not yet filled by this class at that point.
		/// </summary>
		private event ClientConnectedEventHandler ClientConnectedEvent;
		
		public delegate void ClientConnectedEventHandler(ThreadedClient sender);
		
		public event ClientConnectedEventHandler ClientConnected
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ClientConnectedEvent = (ClientConnectedEventHandler) Delegate.Combine(ClientConnectedEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ClientConnectedEvent = (ClientConnectedEventHandler) Delegate.Remove(ClientConnectedEvent, value);
			}
		}
		
		/// <summary>
		/// Only passes the notification on; no FTP state is touched.
		/// </summary>
		private event ClientDisConnectedEventHandler ClientDisConnectedEvent;
		
		public delegate void ClientDisConnectedEventHandler(ThreadedClient sender);
		
		public event ClientDisConnectedEventHandler ClientDisConnected
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ClientDisConnectedEvent = (ClientDisConnectedEventHandler) Delegate.Combine(ClientDisConnectedEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ClientDisConnectedEvent = (ClientDisConnectedEventHandler) Delegate.Remove(ClientDisConnectedEvent, value);
			}
		}
		
		/// <summary>
		/// Raised for PORT before the address is parsed and checked.
		/// </summary>
		private event Client_PORTEventHandler Client_PORTEvent;
		
		public delegate void Client_PORTEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_PORTEventHandler Client_PORT
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_PORTEvent = (Client_PORTEventHandler) Delegate.Combine(Client_PORTEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_PORTEvent = (Client_PORTEventHandler) Delegate.Remove(Client_PORTEvent, value);
			}
		}
		
		
		/// <summary>
		/// Forwards status text from the ThreadedServer unchanged.
		/// </summary>
		private event StatusUpdateEventHandler StatusUpdateEvent;
		
		public delegate void StatusUpdateEventHandler(string sStatus);
		
		public event StatusUpdateEventHandler StatusUpdate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				StatusUpdateEvent = (StatusUpdateEventHandler) Delegate.Combine(StatusUpdateEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				StatusUpdateEvent = (StatusUpdateEventHandler) Delegate.Remove(StatusUpdateEvent, value);
			}
		}
		
		/// <summary>
		/// Raised for RMD before the root check and removal.
		/// </summary>
		private event Client_RMDEventHandler Client_RMDEvent;
		
		public delegate void Client_RMDEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_RMDEventHandler Client_RMD
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_RMDEvent = (Client_RMDEventHandler) Delegate.Combine(Client_RMDEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_RMDEvent = (Client_RMDEventHandler) Delegate.Remove(Client_RMDEvent, value);
			}
		}
		
		/// <summary>
		/// Raised for RNFR before the source file is checked.
		/// </summary>
		private event Client_RNFREventHandler Client_RNFREvent;
		
		public delegate void Client_RNFREventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_RNFREventHandler Client_RNFR
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_RNFREvent = (Client_RNFREventHandler) Delegate.Combine(Client_RNFREvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_RNFREvent = (Client_RNFREventHandler) Delegate.Remove(Client_RNFREvent, value);
			}
		}
		
		/// <summary>
		/// Raised with each received line after its CR LF pairs are removed, before it is parsed.
		/// </summary>
		private event DataReceivedEventHandler DataReceivedEvent;
		
		public delegate void DataReceivedEventHandler(ThreadedClient sender, string Data);
		
		public event DataReceivedEventHandler DataReceived
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				DataReceivedEvent = (DataReceivedEventHandler) Delegate.Combine(DataReceivedEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				DataReceivedEvent = (DataReceivedEventHandler) Delegate.Remove(DataReceivedEvent, value);
			}
		}
		
		/// <summary>
		/// Raised for RNTO before both names are checked against the root.
		/// </summary>
		private event Client_RNTOEventHandler Client_RNTOEvent;
		
		public delegate void Client_RNTOEventHandler(ThreadedClient sender, ref FTPClient TFTPClient);
		
		public event Client_RNTOEventHandler Client_RNTO
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				Client_RNTOEvent = (Client_RNTOEventHandler) Delegate.Combine(Client_RNTOEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				Client_RNTOEvent = (Client_RNTOEventHandler) Delegate.Remove(Client_RNTOEvent, value);
			}
		}

		/// <summary>
		/// The setter is synchronized and moves the four subscriptions: it unhooks them from the
		/// previous server before hooking the new one, so a replaced server no longer calls into
		/// this instance and the same server is not hooked twice.
		/// </summary>
		public virtual ThreadedServer cServer
		{
			get
			{
				return _cServer;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_cServer != null)
				{
					_cServer.StatusUpdate -= new ThreadedServer.StatusUpdateEventHandler(cServer_StatusUpdate);
					_cServer.DataReceived -= new ThreadedServer.DataReceivedEventHandler(cServer_DataReceived);
					_cServer.ClientDisConnected -= new ThreadedServer.ClientDisConnectedEventHandler(cServer_ClientDisConnected);
					_cServer.ClientConnected -= new ThreadedServer.ClientConnectedEventHandler(cServer_ClientConnected);
				}
				_cServer = value;
				if (_cServer != null)
				{
					_cServer.StatusUpdate += new ThreadedServer.StatusUpdateEventHandler(cServer_StatusUpdate);
					_cServer.DataReceived += new ThreadedServer.DataReceivedEventHandler(cServer_DataReceived);
					_cServer.ClientDisConnected += new ThreadedServer.ClientDisConnectedEventHandler(cServer_ClientDisConnected);
					_cServer.ClientConnected += new ThreadedServer.ClientConnectedEventHandler(cServer_ClientConnected);
				}
			}
		}
		
		/// <summary>
		/// Fires ClientConnected first, then creates and stores the connection's state, then sends
		/// the 220 banner; every later command depends on that stored state.
		/// </summary>
		private void cServer_ClientConnected(ThreadedClient sender)
		{
			if (ClientConnectedEvent != null)
			{
				ClientConnectedEvent(sender);
			}
			// The fresh state is unauthenticated, has no root until PASS, and starts at the client
			// path \ with AllowAction true.
			FTPServer.FTPClient FTPClient = default(FTPServer.FTPClient);
			FTPClient.AllowAction = true;
			FTPClient.CurrentDirectory = "\\";
			sender.sExtraValues = FTPClient;
			this.SendFTPResponse(sender, FTPResponseCodes.msgDftBanner);
		}
		
		private void cServer_ClientDisConnected(ThreadedClient sender)
		{
			if (ClientDisConnectedEvent != null)
			{
				ClientDisConnectedEvent(sender);
			}
		}
		
		/// <summary>
		/// Handles one command line: strip CR LF, split at the first space, raise DataReceived and
		/// ClientAction, apply the login gate, run the matching branch, then store the state and
		/// send the reply. Branches that use a data connection send their own replies and leave
		/// sReturn empty so the final send is skipped.
		/// </summary>
		private void cServer_DataReceived(ThreadedClient sender, string Data)
		{
			// A connection with no stored state gets a default struct, which is unauthenticated
			// and has empty fields.
			FTPServer.FTPClient FTPClient = sender.sExtraValues == null ? default(FTPServer.FTPClient) : (FTPServer.FTPClient) sender.sExtraValues;
			// Removes every CR LF pair, not only the trailing one, so the whole Data is handled as
			// one command line.
			string sLine = Strings.Replace(Data, "\r\n", "", 1, -1, CompareMethod.Binary);
			FTPClient.AllowAction = true;
			if (DataReceivedEvent != null)
			{
				DataReceivedEvent(sender, sLine);
			}
			// InStr is 1-based and returns 0 when there is no space. For CWD docs it returns 4:
			// Mid from 1 for 4 characters gives CWD plus the space, trimmed to CWD, and Mid from 5
			// gives docs.
			int intSpace = Strings.InStr(Strings.LCase(sLine), " ", CompareMethod.Binary);
			string Command;
			string cmdParams;
			if (intSpace != 0)
			{
				Command = Strings.Trim(Strings.Mid(sLine, 1, intSpace));
				cmdParams = Strings.Trim(Strings.Mid(sLine, intSpace + 1, sLine.Length));
			}
			else
			{
				Command = sLine;
				cmdParams = "";
			}
			FTPClient.CurrentCommand = Command;
			FTPClient.CommandParams = cmdParams;
			if (ClientActionEvent != null)
			{
				ClientActionEvent(sender, ref FTPClient);
			}
			// Stores the struct as it now stands, including ClientAction's edits, before any
			// branch or helper reads sExtraValues.
			sender.sExtraValues = FTPClient;
			string sReturn = null;
			// Until PASS logs the user in, only USER, PASS (after USER) and QUIT are taken.
			if (!FTPClient.Authenticated & !(StringType.StrCmp(Strings.UCase(FTPClient.CurrentCommand), "USER", false) == 0) & !(StringType.StrCmp(Strings.UCase(FTPClient.CurrentCommand), "QUIT", false) == 0) & (StringType.StrCmp(FTPClient.Username, "", false) == 0 | !(StringType.StrCmp(Strings.UCase(FTPClient.CurrentCommand), "PASS", false) == 0)))
			{
				// The same reply goes out whatever the command, including a PASS sent before any
				// USER.
				sReturn = FTPResponseCodes.msgNotLogged;
			}
			else
			{
				// Uppercase copy so commands match in any case; replies that echo the command
				// still show it as typed.
				string sCommand = Strings.UCase(FTPClient.CurrentCommand);
				if (StringType.StrCmp(sCommand, "USER", false) == 0)
				{
					// Only records the name; any password check happens on PASS.
					FTPClient.Username = cmdParams;
					sReturn = Strings.Replace(FTPResponseCodes.msgPassRequired, "%s", FTPClient.Username, 1, -1, CompareMethod.Binary);
				}
				else if (StringType.StrCmp(sCommand, "PASS", false) == 0)
				{
					FTPClient.Password = cmdParams;
					if (ClientLoginEvent != null)
					{
						// The handler must set Authenticated, and normally RootDirectory, on this
						// ref copy for the checks below to see them.
						ClientLoginEvent(sender, ref FTPClient);
					}
					// Drops one trailing backslash so paths built as root, backslash and name have
					// a single separator: C:\ftp\ becomes C:\ftp.
					if (StringType.StrCmp(Strings.Right(FTPClient.RootDirectory, 1), "\\", false) == 0)
					{
						FTPClient.RootDirectory = Strings.Mid(FTPClient.RootDirectory, 1, Strings.Len(FTPClient.RootDirectory) - 1);
					}
					// Every PASS resets the working directory to the root, whether or not the
					// login succeeded.
					FTPClient.LocalDirectory = FTPClient.RootDirectory;
					if (FTPClient.Authenticated)
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgLogged, "%s", FTPClient.Username, 1, -1, CompareMethod.Binary);
					}
					else
					{
						sReturn = FTPResponseCodes.msgLoginFailed;
					}
				}
				else if (StringType.StrCmp(sCommand, "TYPE", false) == 0)
				{
					// Any type is accepted and echoed; nothing else changes, and file transfers
					// always copy raw bytes.
					sReturn = Strings.Replace(FTPResponseCodes.msgTypeOk, "%s", FTPClient.CommandParams, 1, -1, CompareMethod.Binary);
				}
				else if (StringType.StrCmp(sCommand, "REST", false) == 0)
				{
					// Stored first so a handler reading sExtraValues sees the current state; the
					// same step comes before every event raised below.
					sender.sExtraValues = FTPClient;
					if (Client_RESTEvent != null)
					{
						Client_RESTEvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// An empty parameter gets the syntax-error reply with an empty %s.
						if (StringType.StrCmp(FTPClient.CommandParams, "", false) == 0)
						{
							sReturn = Strings.Replace(FTPResponseCodes.msgRestFailed, "%s", FTPClient.CommandParams, 1, -1, CompareMethod.Binary);
						}
						else if (!Information.IsNumeric(FTPClient.CommandParams))
						{
							sReturn = Strings.Replace(FTPResponseCodes.msgRestZero, "%s", FTPClient.CommandParams, 1, -1, CompareMethod.Binary);
						}
						else
						{
							// REST 1024 stores 1024 here and replies 350 REST supported. Ready to
							// resume at byte offset 1024. Only RETR reads the offset.
							FTPClient.LocalFileOffset = IntegerType.FromString(FTPClient.CommandParams);
							sReturn = Strings.Replace(FTPResponseCodes.msgRestOk, "%d", FTPClient.CommandParams, 1, -1, CompareMethod.Binary);
						}
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgRestFailed, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "NOOP", false) == 0)
				{
					sReturn = Strings.Replace(FTPResponseCodes.msgNoopOk, "%s", FTPClient.CommandParams, 1, -1, CompareMethod.Binary);
				}
				else if (StringType.StrCmp(sCommand, "PWD", false) == 0)
				{
					// The directory is wrapped in double quotes, giving 257 "\docs" is current
					// directory.
					sReturn = Strings.Replace(FTPResponseCodes.msgPWDSuccess, "%s", "\"" + FTPClient.CurrentDirectory + "\"", 1, -1, CompareMethod.Binary);
				}
				else if (StringType.StrCmp(sCommand, "CWD", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_CWDEvent != null)
					{
						Client_CWDEvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// Both arguments refer into the same local struct, so ChangeCurrentDir
						// updates LocalDirectory and CurrentDirectory in it directly.
						sReturn = this.ChangeCurrentDir(ref FTPClient, ref FTPClient.CommandParams);
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgCWDFailed, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "PORT", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_PORTEvent != null)
					{
						Client_PORTEvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// Any PORT, accepted or not, puts the session back into active mode.
						FTPClient.Passive = false;
						// Expects six comma-separated numbers: four address parts followed by two
						// port bytes.
						string[] PortParams = Strings.Split(FTPClient.CommandParams, ",", -1, CompareMethod.Binary);
						// The data connection goes only to the client's own address, on a port given as two bytes.
						if (PortParams.GetUpperBound(0) == 5 && StringType.StrCmp(PortParams[0] + "." + PortParams[1] + "." + PortParams[2] + "." + PortParams[3], ((System.Net.IPEndPoint) sender.Client.Client.RemoteEndPoint).Address.ToString(), false) == 0 && byte.TryParse(PortParams[4], out byte P1) && byte.TryParse(PortParams[5], out byte P2))
						{
							// Rebuilt from the four parts; the check above makes this text equal
							// to the client's own address.
							FTPClient.IP = "";
							FTPClient.IP = FTPClient.IP + PortParams[0] + ".";
							FTPClient.IP = FTPClient.IP + PortParams[1] + ".";
							FTPClient.IP = FTPClient.IP + PortParams[2] + ".";
							FTPClient.IP = FTPClient.IP + PortParams[3];
							// For 192,168,1,5,19,137 the port is 19 * 256 + 137 = 5001. Parsing
							// each part as a byte keeps it within 0 to 255, so the result stays
							// within 0 to 65535.
							FTPClient.Port = P1 * 256 + P2;
							sReturn = FTPResponseCodes.msgPortSuccess;
						}
						else
						{
							sReturn = FTPResponseCodes.msgPortFailed;
						}
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgPortFailed, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "CDUP", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_CDUPEvent != null)
					{
						Client_CDUPEvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// If the parent lies outside the root, LocalDirectory stays as it is, so
						// CDUP at the root stays at the root.
						string sParentDir = this.GetParentDir(FTPClient.LocalDirectory);
						if (this.IsWithinRoot(FTPClient.RootDirectory, sParentDir))
						{
							FTPClient.LocalDirectory = sParentDir;
						}
						// The client path is recomputed from the local one: with root C:\ftp,
						// moving from C:\ftp\docs\img to C:\ftp\docs gives \docs, and reaching the
						// root gives \.
						FTPClient.CurrentDirectory = this.GetRemoteFromLocal(FTPClient.LocalDirectory, FTPClient.RootDirectory);
						sReturn = Strings.Replace(FTPResponseCodes.msgCWDSuccess, "%s", FTPClient.CurrentDirectory, 1, -1, CompareMethod.Binary);
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgCWDFailed, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "LIST", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_LISTEvent != null)
					{
						Client_LISTEvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// false selects the long listing with dates, sizes and <DIR> markers.
						string sReply = this.BuildDirpacket(FTPClient.LocalDirectory, false);
						sReturn = FTPResponseCodes.msgDirOpen;
						// Active mode: the 150 line goes out on the control connection first, then
						// the listing is pushed to IP and Port, then the 226 or 501 result is
						// sent; sReturn is emptied so nothing more is sent at the end.
						if (!FTPClient.Passive)
						{
							FTPClient.LastReponse = sReturn;
							// Stored so ConnectToAndSendData, which reads sExtraValues, sees the
							// current IP and Port.
							sender.sExtraValues = FTPClient;
							sReturn = Strings.Replace(FTPResponseCodes.msgSendDirStart, "%s", FTPClient.CurrentDirectory, 1, -1, CompareMethod.Binary);
							this.SendFTPResponse(sender, sReturn);
							sReturn = this.ConnectToAndSendData(ref sender, ref sReply);
							this.SendFTPResponse(sender, sReturn);
							sReturn = "";
						}
						else
						{
							Interaction.MsgBox("passive not supported atm", MsgBoxStyle.OkOnly, null);
						}
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgDirFailed, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "NLST", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_NLSTEvent != null)
					{
						Client_NLSTEvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// true selects bare file names; NLST leaves directories out.
						string sReply = this.BuildDirpacket(FTPClient.LocalDirectory, true);
						sReturn = FTPResponseCodes.msgDirOpen;
						if (!FTPClient.Passive)
						{
							FTPClient.LastReponse = sReturn;
							sender.sExtraValues = FTPClient;
							sReturn = Strings.Replace(FTPResponseCodes.msgSendDirStart, "%s", FTPClient.CurrentDirectory, 1, -1, CompareMethod.Binary);
							this.SendFTPResponse(sender, sReturn);
							sReturn = this.ConnectToAndSendData(ref sender, ref sReply);
							this.SendFTPResponse(sender, sReturn);
							sReturn = "";
						}
						else
						{
							Interaction.MsgBox("passive not supported atm", MsgBoxStyle.OkOnly, null);
						}
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgDirFailed, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "SYST", false) == 0)
				{
					sReturn = FTPResponseCodes.msgSystem;
				}
				else if (StringType.StrCmp(sCommand, "DELE", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_DELEEvent != null)
					{
						Client_DELEEvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// The path is resolved before the check, so a parameter such as ..\..\x
						// that leaves the root is answered as not existing and the disk is not
						// touched.
						if (this.IsWithinRoot(FTPClient.RootDirectory, FTPClient.LocalDirectory + "\\" + FTPClient.CommandParams))
						{
							sReturn = this.DeleteFTPFile(FTPClient.LocalDirectory, FTPClient.CommandParams);
						}
						else
						{
							sReturn = Strings.Replace(FTPResponseCodes.msgDeleNotExists, "%s", FTPClient.CommandParams, 1, -1, CompareMethod.Binary);
						}
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgDeleDisabled, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "MKD", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_MKDEvent != null)
					{
						Client_MKDEvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// A target outside the root gets the cannot-create reply.
						if (this.IsWithinRoot(FTPClient.RootDirectory, FTPClient.LocalDirectory + "\\" + FTPClient.CommandParams))
						{
							sReturn = this.MakeFTPDirectory(FTPClient.LocalDirectory, FTPClient.CommandParams);
						}
						else
						{
							sReturn = Strings.Replace(FTPResponseCodes.msgMkdFailed, "%s", FTPClient.CommandParams, 1, -1, CompareMethod.Binary);
						}
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgMkdFailed, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "RMD", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_RMDEvent != null)
					{
						Client_RMDEvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// A directory outside the root is reported as not existing.
						if (this.IsWithinRoot(FTPClient.RootDirectory, FTPClient.LocalDirectory + "\\" + FTPClient.CommandParams))
						{
							sReturn = this.DeleteFTPDirectory(FTPClient.LocalDirectory, FTPClient.CommandParams);
						}
						else
						{
							sReturn = Strings.Replace(FTPResponseCodes.msgRmdNotExists, "%s", FTPClient.CommandParams, 1, -1, CompareMethod.Binary);
						}
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgRmdFailed, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "RNFR", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_RNFREvent != null)
					{
						Client_RNFREvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// RNFRFTPFile records the file in LocalFile for the RNTO that follows; a
						// failed RNFR clears it.
						sReturn = this.RNFRFTPFile(ref FTPClient, FTPClient.LocalDirectory, FTPClient.CommandParams);
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgRnfrNotExists, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "RNTO", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_RNTOEvent != null)
					{
						Client_RNTOEvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// Both the remembered source and the new name must resolve under the root.
						if (this.IsWithinRoot(FTPClient.RootDirectory, FTPClient.LocalDirectory + "\\" + FTPClient.LocalFile) && this.IsWithinRoot(FTPClient.RootDirectory, FTPClient.LocalDirectory + "\\" + FTPClient.CommandParams))
						{
							// Without an earlier successful RNFR, LocalFile is empty or unset, so
							// the source path is the directory itself, which FileInfo does not
							// report as an existing file, and the reply is 550.
							sReturn = this.RNTOFTPFile(FTPClient.LocalDirectory, FTPClient.LocalFile, FTPClient.CommandParams);
						}
						else
						{
							sReturn = Strings.Replace(FTPResponseCodes.msgRntoFailed, "%s", FTPClient.LocalFile, 1, -1, CompareMethod.Binary);
						}
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgRntoFailed, "%s", FTPClient.LocalFile, 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "STOR", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_STOREvent != null)
					{
						Client_STOREvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// Refuses names outside the root or that already exist; on success the
						// reply starts with 150 and LocalFile holds the name.
						sReturn = this.PrepairFileUpload(ref FTPClient, FTPClient.LocalDirectory, FTPClient.CommandParams);
						if (!FTPClient.Passive)
						{
							// Only a 150 reply starts the transfer; any other reply falls through
							// to the normal send at the end.
							if (Strings.InStr(sReturn, "150", CompareMethod.Binary) != 0)
							{
								FTPClient.LastReponse = sReturn;
								// Stored so ConnectToGetFile sees LocalFile, IP and Port.
								sender.sExtraValues = FTPClient;
								this.SendFTPResponse(sender, sReturn);
								sReturn = this.ConnectToGetFile(ref sender);
								this.SendFTPResponse(sender, sReturn);
								sReturn = "";
							}
						}
						else
						{
							Interaction.MsgBox("passive not supported atm", MsgBoxStyle.OkOnly, null);
						}
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgStorDisabled, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "RETR", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_RETREvent != null)
					{
						Client_RETREvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// On success the reply starts with 150 and LocalFile holds the name;
						// otherwise it is a 501.
						sReturn = this.PrepairFileDownload(ref FTPClient, FTPClient.LocalDirectory, FTPClient.CommandParams);
						if (!FTPClient.Passive)
						{
							if (Strings.InStr(sReturn, "150", CompareMethod.Binary) != 0)
							{
								FTPClient.LastReponse = sReturn;
								// ConnectToSendFile reads LocalFile, IP, Port and LocalFileOffset
								// from this stored copy.
								sender.sExtraValues = FTPClient;
								this.SendFTPResponse(sender, sReturn);
								sReturn = this.ConnectToSendFile(ref sender);
								// Cleared in the local copy, which is stored at the end, so the
								// next RETR starts at byte 0 unless REST is sent again.
								FTPClient.LocalFileOffset = 0;
								this.SendFTPResponse(sender, sReturn);
								sReturn = "";
							}
						}
						else
						{
							Interaction.MsgBox("passive not supported atm", MsgBoxStyle.OkOnly, null);
						}
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgRetrFailed, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "PASV", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_PASVEvent != null)
					{
						Client_PASVEvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// PASV is always answered with 500 PASV exception: Not Implemented.
						sReturn = Strings.Replace(FTPResponseCodes.msgPasvExcept, "%s", "Not Implemented", 1, -1, CompareMethod.Binary);
					}
					else
					{
						sReturn = Strings.Replace(FTPResponseCodes.msgPasvExcept, "%s", "User not allowed", 1, -1, CompareMethod.Binary);
					}
				}
				else if (StringType.StrCmp(sCommand, "QUIT", false) == 0)
				{
					if (ClientLogoutEvent != null)
					{
						ClientLogoutEvent(sender, ref FTPClient);
					}
					sReturn = FTPResponseCodes.msgQuit;
					this.SendFTPResponse(sender, sReturn);
					// The branch returns right after this, skipping the final store and send; the
					// 221 reply has already gone out.
					sender.CloseClientConnection();
					return;
				}
				else if (StringType.StrCmp(sCommand, "HELP", false) == 0)
				{
					sender.sExtraValues = FTPClient;
					if (Client_HELPEvent != null)
					{
						Client_HELPEvent(sender, ref FTPClient);
					}
					if (FTPClient.AllowAction)
					{
						// Sent as is, without a reply code.
						sReturn = "No Help Available";
					}
					else
					{
						sReturn = "500 User not allowed";
					}
				}
				else
				{
					// Uses the command as typed, so the client sees its own spelling.
					sReturn = Strings.Replace(FTPResponseCodes.msgCmdUnknown, "%s", FTPClient.CurrentCommand, 1, -1, CompareMethod.Binary);
				}
			}
			// Common exit: remember the reply, store the struct so the next line sees this
			// command's effects, and send; SendFTPResponse drops an empty reply.
			FTPClient.LastReponse = sReturn;
			sender.sExtraValues = FTPClient;
			this.SendFTPResponse(sender, sReturn);
		}
		
		/// <summary>
		/// Checks that the file exists and resolves under the root, records it in LocalFile, and
		/// returns a 150 reply showing name and size, such as 150 Opening data connection for
		/// report.pdf(2048). Any failure yields 501 with the requested name.
		/// </summary>
		private string PrepairFileDownload(ref FTPServer.FTPClient aFTPSTRUCT, string sParent, string sFilename)
		{
			FileInfo fFile = new FileInfo(sParent + "\\" + sFilename);
			string PrepairFileDownloadRet;
			try
			{
				if (fFile.Exists && this.IsWithinRoot(aFTPSTRUCT.RootDirectory, sParent + "\\" + sFilename))
				{
					string strFile = fFile.Name + "(" + StringType.FromLong(fFile.Length) + ")";
					PrepairFileDownloadRet = Strings.Replace(FTPResponseCodes.msgRetrSuccess, "%s", strFile, 1, -1, CompareMethod.Binary);
					aFTPSTRUCT.LocalFile = sFilename;
				}
				else
				{
					aFTPSTRUCT.LocalFile = "";
					PrepairFileDownloadRet = Strings.Replace(FTPResponseCodes.msgRetrFailed, "%s", sFilename, 1, -1, CompareMethod.Binary);
				}
			}
			catch (Exception)
			{
				PrepairFileDownloadRet = Strings.Replace(FTPResponseCodes.msgRetrFailed, "%s", sFilename, 1, -1, CompareMethod.Binary);
			}
			return PrepairFileDownloadRet;
		}
		
		/// <summary>
		/// Accepts only a new file under the root. An existing file is refused with its size in the
		/// 501 reply, so an upload never overwrites; an exception puts its message into the 426
		/// template.
		/// </summary>
		private string PrepairFileUpload(ref FTPServer.FTPClient aFTPSTRUCT, string sParent, string sFilename)
		{
			FileInfo fFile = new FileInfo(sParent + "\\" + sFilename);
			string PrepairFileUploadRet;
			try
			{
				if (!this.IsWithinRoot(aFTPSTRUCT.RootDirectory, sParent + "\\" + sFilename))
				{
					PrepairFileUploadRet = Strings.Replace(FTPResponseCodes.msgStorFailed, "%s", sFilename, 1, -1, CompareMethod.Binary);
					aFTPSTRUCT.LocalFile = "";
				}
				else if (fFile.Exists)
				{
					string strFile = fFile.Name + "(" + StringType.FromLong(fFile.Length) + ")";
					PrepairFileUploadRet = Strings.Replace(FTPResponseCodes.msgStorFailed, "%s", strFile, 1, -1, CompareMethod.Binary);
					aFTPSTRUCT.LocalFile = "";
				}
				else
				{
					PrepairFileUploadRet = Strings.Replace(FTPResponseCodes.msgStorSuccess, "%s", sFilename, 1, -1, CompareMethod.Binary);
					aFTPSTRUCT.LocalFile = sFilename;
				}
			}
			catch (Exception ex)
			{
				PrepairFileUploadRet = Strings.Replace(FTPResponseCodes.msgStorError, "%d", ex.Message, 1, -1, CompareMethod.Binary);
			}
			return PrepairFileUploadRet;
		}
		
		/// <summary>
		/// Receives an upload: checks that the target is still absent, connects out to the PORT
		/// address, and writes everything read into a newly created file until the client closes.
		/// Returns the 226 or 426 reply for the caller to send.
		/// </summary>
		public string ConnectToGetFile(ref ThreadedClient cUserConnection)
		{
			// Reads the state the dispatcher stored just before the call.
			FTPServer.FTPClient FTPClient = cUserConnection.sExtraValues == null ? default(FTPServer.FTPClient) : (FTPServer.FTPClient) cUserConnection.sExtraValues;
			string ConnectToGetFileRet;
			try
			{
				int intByteSize;
				byte[] arrData;
				TcpClient ClientSocket;
				FileInfo fTest;
				FileStream fStream;
				int intDataRead;
				string sFilePath = FTPClient.LocalDirectory + "\\" + FTPClient.LocalFile;
				fTest = new FileInfo(sFilePath);
				// Checked again because the file may have appeared since STOR was prepared; this
				// reply shows the full local path.
				if (fTest.Exists)
				{
					ConnectToGetFileRet = Strings.Replace(FTPResponseCodes.msgStorFailed, "%s", sFilePath, 1, -1, CompareMethod.Binary);
				}
				else
				{
					ClientSocket = new TcpClient();
					ClientSocket.Connect(FTPClient.IP, FTPClient.Port);
					NetworkStream NetStream = ClientSocket.GetStream();
					arrData = new byte[ClientSocket.ReceiveBufferSize + 1];
					intByteSize = ClientSocket.ReceiveBufferSize;
					// CreateNew throws if the file exists by now; that is caught and reported as
					// 426.
					fStream = new FileStream(sFilePath, FileMode.CreateNew, FileAccess.Write);
					// Read blocks until bytes arrive and returns 0 once the client closes the data
					// connection; the loop ends on a zero read with no data pending.
					do
					{
						intDataRead = NetStream.Read(arrData, 0, intByteSize);
						fStream.Write(arrData, 0, intDataRead);
					}
					while (!(!NetStream.DataAvailable & intDataRead == 0));
					fStream.Close();
					NetStream.Close();
					ClientSocket.Close();
					ConnectToGetFileRet = FTPResponseCodes.msgStorOk;
				}
			}
			catch (Exception ex)
			{
				// Any connect, create, read or write failure puts the exception message into the
				// 426 template.
				ConnectToGetFileRet = Strings.Replace(FTPResponseCodes.msgStorError, "%d", ex.Message, 1, -1, CompareMethod.Binary);
			}
			return ConnectToGetFileRet;
		}
		
		/// <summary>
		/// Sends a download: connects out to the PORT address, opens LocalFile under
		/// LocalDirectory, seeks to LocalFileOffset and streams the rest in chunks of up to
		/// SendBufferSize + 1 bytes. Returns 226, or 426 with the exception message.
		/// </summary>
		public string ConnectToSendFile(ref ThreadedClient cUserConnection)
		{
			FTPServer.FTPClient FTPClient = cUserConnection.sExtraValues == null ? default(FTPServer.FTPClient) : (FTPServer.FTPClient) cUserConnection.sExtraValues;
			string ConnectToSendFileRet;
			byte[] arrData;
			TcpClient ClientSocket;
			FileInfo fTest;
			BinaryReader brStreamReader;
			FileStream fStream;
			// Arithmetic in this block is checked, so the int position overflowing on a file
			// longer than int.MaxValue bytes throws and turns into a 426 reply.
			checked
			{
				try
				{
					ClientSocket = new TcpClient();
					ClientSocket.Connect(FTPClient.IP, FTPClient.Port);
					NetworkStream NetStream = ClientSocket.GetStream();
					arrData = new byte[ClientSocket.SendBufferSize + 1];
					string sFilePath = FTPClient.LocalDirectory + "\\" + FTPClient.LocalFile;
					fTest = new FileInfo(sFilePath);
					fStream = new FileStream(sFilePath, FileMode.Open, FileAccess.Read);
					brStreamReader = new BinaryReader(fStream);
					// A REST offset starts the file there.
					int intStreamPos = FTPClient.LocalFileOffset;
					fStream.Position = intStreamPos;
					// Example: a 10000-byte file with offset 4000 and an 8193-byte buffer needs
					// one read of 6000 bytes, after which the position is 10000 and the loop ends.
					// An offset at or past the length sends nothing and still replies 226.
					while (intStreamPos < fTest.Length)
					{
						int intBytesRead = fStream.Read(arrData, 0, arrData.Length);
						// Ends early if the file shrank while it was being sent.
						if (intBytesRead == 0)
						{
							break;
						}
						NetStream.Write(arrData, 0, intBytesRead);
						intStreamPos += intBytesRead;
						NetStream.Flush();
					}
					NetStream.Flush();
					fStream.Close();
					brStreamReader.Close();
					NetStream.Close();
					ClientSocket.Close();
					ConnectToSendFileRet = FTPResponseCodes.msgRetrOk;
				}
				catch (Exception ex)
				{
					ConnectToSendFileRet = Strings.Replace(FTPResponseCodes.msgRetrError, "%d", ex.Message, 1, -1, CompareMethod.Binary);
				}
				return ConnectToSendFileRet;
			}
		}
		
		/// <summary>
		/// Renames sOLDFilename to sNEWFilename within sParent only when the source exists and the
		/// target does not; an exception from the rename gives 450.
		/// </summary>
		private string RNTOFTPFile(string sParent, string sOLDFilename, string sNEWFilename)
		{
			FileInfo fOLD = new FileInfo(sParent + "\\" + sOLDFilename);
			FileInfo fNEW = new FileInfo(sParent + "\\" + sNEWFilename);
			string RNTOFTPFileRet;
			try
			{
				if (fOLD.Exists)
				{
					if (!fNEW.Exists)
					{
						FileSystem.Rename(sParent + "\\" + sOLDFilename, sParent + "\\" + sNEWFilename);
						string sReplacer = Strings.Replace(FTPResponseCodes.msgRntoOk, "%s", sOLDFilename, 1, -1, CompareMethod.Binary);
						RNTOFTPFileRet = Strings.Replace(sReplacer, "%d", sNEWFilename, 1, -1, CompareMethod.Binary);
					}
					else
					{
						RNTOFTPFileRet = Strings.Replace(FTPResponseCodes.msgRntoAlready, "%s", sNEWFilename, 1, -1, CompareMethod.Binary);
					}
				}
				else
				{
					RNTOFTPFileRet = Strings.Replace(FTPResponseCodes.msgRntoNotExists, "%s", sOLDFilename, 1, -1, CompareMethod.Binary);
				}
			}
			catch (Exception)
			{
				RNTOFTPFileRet = Strings.Replace(FTPResponseCodes.msgRntoFailed, "%s", sOLDFilename, 1, -1, CompareMethod.Binary);
			}
			return RNTOFTPFileRet;
		}
		
		/// <summary>
		/// Marks sFilename as the rename source when it exists as a file under the root; otherwise
		/// LocalFile is cleared so a following RNTO finds no source.
		/// </summary>
		private string RNFRFTPFile(ref FTPServer.FTPClient aFTPSTRUCT, string sParent, string sFilename)
		{
			FileInfo fFile = new FileInfo(sParent + "\\" + sFilename);
			string RNFRFTPFileRet;
			try
			{
				if (fFile.Exists && this.IsWithinRoot(aFTPSTRUCT.RootDirectory, sParent + "\\" + sFilename))
				{
					RNFRFTPFileRet = FTPResponseCodes.msgRnfrOk;
					aFTPSTRUCT.LocalFile = sFilename;
				}
				else
				{
					aFTPSTRUCT.LocalFile = "";
					RNFRFTPFileRet = Strings.Replace(FTPResponseCodes.msgRnfrNotExists, "%s", sFilename, 1, -1, CompareMethod.Binary);
				}
			}
			catch (Exception)
			{
				RNFRFTPFileRet = Strings.Replace(FTPResponseCodes.msgRnfrSyntax, "%s", sFilename, 1, -1, CompareMethod.Binary);
			}
			return RNFRFTPFileRet;
		}
		
		/// <summary>
		/// Deletes one file; a directory name is reported as not existing because FileInfo.Exists
		/// is false for directories.
		/// </summary>
		private string DeleteFTPFile(string sParent, string sFilename)
		{
			string DeleteFTPFileRet;
			FileInfo fFile = new FileInfo(sParent + "\\" + sFilename);
			try
			{
				if (fFile.Exists)
				{
					fFile.Delete();
					DeleteFTPFileRet = Strings.Replace(FTPResponseCodes.msgDeleOk, "%s", sFilename, 1, -1, CompareMethod.Binary);
				}
				else
				{
					DeleteFTPFileRet = Strings.Replace(FTPResponseCodes.msgDeleNotExists, "%s", sFilename, 1, -1, CompareMethod.Binary);
				}
			}
			catch (Exception)
			{
				DeleteFTPFileRet = Strings.Replace(FTPResponseCodes.msgDeleFailed, "%s", sFilename, 1, -1, CompareMethod.Binary);
			}
			return DeleteFTPFileRet;
		}
		
		/// <summary>
		/// DirectoryInfo.Delete without arguments removes only an empty directory; a non-empty one
		/// throws and is answered 550 cant remove directory.
		/// </summary>
		private string DeleteFTPDirectory(string sParent, string sDir)
		{
			string DeleteFTPDirectoryRet;
			DirectoryInfo dDir = new DirectoryInfo(sParent + "\\" + sDir);
			try
			{
				if (dDir.Exists)
				{
					dDir.Delete();
					DeleteFTPDirectoryRet = Strings.Replace(FTPResponseCodes.msgRmdOk, "%s", sDir, 1, -1, CompareMethod.Binary);
				}
				else
				{
					DeleteFTPDirectoryRet = Strings.Replace(FTPResponseCodes.msgRmdNotExists, "%s", sDir, 1, -1, CompareMethod.Binary);
				}
			}
			catch (Exception)
			{
				DeleteFTPDirectoryRet = Strings.Replace(FTPResponseCodes.msgRmdFailed, "%s", sDir, 1, -1, CompareMethod.Binary);
			}
			return DeleteFTPDirectoryRet;
		}
		
		/// <summary>
		/// Create also makes any missing intermediate directories, so MKD a\b works when a is
		/// absent.
		/// </summary>
		private string MakeFTPDirectory(string sParent, string sDir)
		{
			DirectoryInfo dDir = new DirectoryInfo(sParent + "\\" + sDir);
			string MakeFTPDirectoryRet;
			try
			{
				if (!dDir.Exists)
				{
					dDir.Create();
					MakeFTPDirectoryRet = Strings.Replace(FTPResponseCodes.msgMkdOk, "%s", sDir, 1, -1, CompareMethod.Binary);
				}
				else
				{
					MakeFTPDirectoryRet = Strings.Replace(FTPResponseCodes.msgMkdAlready, "%s", sDir, 1, -1, CompareMethod.Binary);
				}
			}
			catch (Exception)
			{
				MakeFTPDirectoryRet = Strings.Replace(FTPResponseCodes.msgMkdFailed, "%s", sDir, 1, -1, CompareMethod.Binary);
			}
			return MakeFTPDirectoryRet;
		}
		
		/// <summary>
		/// Handles two forms. A name without a backslash is resolved against LocalDirectory and
		/// appended to both paths. A name containing a backslash is treated as a path from the
		/// root, so \docs with root C:\ftp gives LocalDirectory C:\ftp\docs and CurrentDirectory
		/// \docs. Either way the target must exist and resolve under the root, otherwise 501 with
		/// the requested name.
		/// </summary>
		private string ChangeCurrentDir(ref FTPServer.FTPClient aFTPSTRUCT, ref string sDirectory)
		{
			string ChangeCurrentDirRet;
			try
			{
				if (Strings.InStr(sDirectory, "\\", CompareMethod.Binary) == 0)
				{
					DirectoryInfo dChange = new DirectoryInfo(aFTPSTRUCT.LocalDirectory + "\\" + sDirectory);
					if (dChange.Exists && this.IsWithinRoot(aFTPSTRUCT.RootDirectory, aFTPSTRUCT.LocalDirectory + "\\" + sDirectory))
					{
						aFTPSTRUCT.LocalDirectory = aFTPSTRUCT.LocalDirectory + "\\" + sDirectory;
						// Avoids a doubled separator at the root: from \ CWD docs gives \docs, and
						// from \docs CWD img gives \docs\img.
						if (StringType.StrCmp(aFTPSTRUCT.CurrentDirectory, "\\", false) != 0)
						{
							aFTPSTRUCT.CurrentDirectory = aFTPSTRUCT.CurrentDirectory + "\\" + sDirectory;
						}
						else
						{
							aFTPSTRUCT.CurrentDirectory = "\\" + sDirectory;
						}
						ChangeCurrentDirRet = Strings.Replace(FTPResponseCodes.msgCWDSuccess, "%s", "\"" + aFTPSTRUCT.CurrentDirectory + "\"", 1, -1, CompareMethod.Binary);
					}
					else
					{
						ChangeCurrentDirRet = Strings.Replace(FTPResponseCodes.msgCWDFailed, "%s", sDirectory, 1, -1, CompareMethod.Binary);
					}
				}
				else
				{
					DirectoryInfo dChange = new DirectoryInfo(aFTPSTRUCT.RootDirectory + "\\" + sDirectory);
					if (dChange.Exists && this.IsWithinRoot(aFTPSTRUCT.RootDirectory, aFTPSTRUCT.RootDirectory + sDirectory))
					{
						aFTPSTRUCT.LocalDirectory = aFTPSTRUCT.RootDirectory + sDirectory;
						aFTPSTRUCT.CurrentDirectory = sDirectory;
						ChangeCurrentDirRet = Strings.Replace(FTPResponseCodes.msgCWDSuccess, "%s", "\"" + aFTPSTRUCT.CurrentDirectory + "\"", 1, -1, CompareMethod.Binary);
					}
					else
					{
						ChangeCurrentDirRet = Strings.Replace(FTPResponseCodes.msgCWDFailed, "%s", sDirectory, 1, -1, CompareMethod.Binary);
					}
				}
			}
			catch (Exception)
			{
				ChangeCurrentDirRet = Strings.Replace(FTPResponseCodes.msgCWDFailed, "%s", sDirectory, 1, -1, CompareMethod.Binary);
			}
			return ChangeCurrentDirRet;
		}
		
		/// <summary>
		/// Resolves both paths to absolute form, which removes . and .. segments, then tests
		/// whether the path starts with the root, ignoring case. The added backslash keeps sibling
		/// names apart: C:\ftp\ is not a prefix of C:\ftp2\x\, and C:\ftp\docs\..\..\x resolves to
		/// C:\x\ and is rejected. Any exception from GetFullPath counts as outside.
		/// </summary>
		private bool IsWithinRoot(string sRoot, string sPath)
		{
			try
			{
				string sFullRoot = Path.GetFullPath(sRoot + "\\");
				string sFullPath = Path.GetFullPath(sPath + "\\");
				return sFullPath.StartsWith(sFullRoot, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}
		
		/// <summary>
		/// Returns the full path of the parent, so C:\ftp\docs gives C:\ftp.
		/// </summary>
		private string GetParentDir(string sDirectory)
		{
			DirectoryInfo dDirInfo = new DirectoryInfo(sDirectory);
			return dDirInfo.Parent.FullName;
		}
		
		/// <summary>
		/// Removes the root prefix by length and makes sure the result starts with a backslash:
		/// local C:\ftp\docs with root C:\ftp gives \docs, and the root itself gives \. It requires
		/// sLocal to begin with sRoot.
		/// </summary>
		private string GetRemoteFromLocal(string sLocal, string sRoot)
		{
			string sReturn = Strings.Mid(sLocal, sRoot.Length + 1, sLocal.Length);
			if (StringType.StrCmp(Strings.Mid(sReturn, 1, 1), "\\", false) != 0)
			{
				sReturn = "\\" + sReturn;
			}
			return sReturn;
		}
		
		private string FormatLocalDirectory(string sLocal, string sRemote)
		{
			string sReturn = sLocal;
			if (StringType.StrCmp(Strings.Mid(sReturn, Strings.Len(sReturn), Strings.Len(sReturn)), "\\", false) == 0)
			{
				sReturn = Strings.Mid(sReturn, 1, Strings.Len(sReturn) - 1);
			}
			sReturn += sRemote;
			sReturn = Strings.Replace(sReturn, "/", "\\", 1, -1, CompareMethod.Binary);
			return sReturn;
		}
		
		/// <summary>
		/// Appends CR LF to form one reply line; an empty response is dropped, which is how
		/// branches that already replied suppress the final send.
		/// </summary>
		public void SendFTPResponse(ThreadedClient cUserConnection, string sResponse)
		{
			if (StringType.StrCmp(sResponse, "", false) == 0)
			{
				return;
			}
			cUserConnection.SendData(sResponse + "\r\n");
		}
		
		/// <summary>
		/// Opens an outbound data connection to the stored IP and Port, writes sData as ASCII and
		/// closes it; the close marks the end of the data for the client. Characters outside ASCII
		/// go out as question marks. Returns 226, or 501 on any failure.
		/// </summary>
		public string ConnectToAndSendData(ref ThreadedClient cUserConnection, ref string sData)
		{
			FTPServer.FTPClient FTPClient = cUserConnection.sExtraValues == null ? default(FTPServer.FTPClient) : (FTPServer.FTPClient) cUserConnection.sExtraValues;
			string ConnectToAndSendDataRet;
			try
			{
				TcpClient ClientSocket = new TcpClient();
				ClientSocket.Connect(FTPClient.IP, FTPClient.Port);
				NetworkStream NetStream = ClientSocket.GetStream();
				byte[] arrData = Encoding.ASCII.GetBytes(sData);
				NetStream.Write(arrData, 0, arrData.Length);
				NetStream.Flush();
				NetStream.Close();
				ClientSocket.Close();
				ConnectToAndSendDataRet = FTPResponseCodes.msgSendComplete;
			}
			catch (Exception)
			{
				ConnectToAndSendDataRet = FTPResponseCodes.msgSendFailed;
			}
			return ConnectToAndSendDataRet;
		}
		
		/// <summary>
		/// Builds a listing of sDirectory with one CR LF ended line per entry. ShortDir lists only
		/// file names; otherwise directories come first as date, time, &lt;DIR&gt; and name, then
		/// files as date, time, size in bytes and name.
		/// </summary>
		public string BuildDirpacket(string sDirectory, bool ShortDir)
		{
			DirectoryInfo dCurrentDir = new DirectoryInfo(sDirectory);
			string sResult = null;
			if (ShortDir)
			{
				FileInfo[] fFiles = dCurrentDir.GetFiles();
				for (int iFile = 0; iFile < fFiles.Length; iFile++)
				{
					FileInfo fFile = fFiles[iFile];
					sResult = sResult + fFile.Name + "\r\n";
				}
			}
			else
			{
				DirectoryInfo[] dDirs = dCurrentDir.GetDirectories();
				for (int iDir = 0; iDir < dDirs.Length; iDir++)
				{
					DirectoryInfo dDir = dDirs[iDir];
					// Dates use MM-dd-yy and times a 12-hour hh:mm followed by the AM or PM marker
					// from tt.
					string sDay = Strings.Format(dDir.LastWriteTime, "MM-dd-yy");
					string sTime = Strings.Format(dDir.LastWriteTime, "hh:mmtt");
					sResult = sResult + sDay + "  " + sTime + "  <DIR>          " + dDir.Name + "\r\n";
				}
				FileInfo[] fFiles = dCurrentDir.GetFiles();
				for (int iFile = 0; iFile < fFiles.Length; iFile++)
				{
					FileInfo fFile = fFiles[iFile];
					string sDay = Strings.Format(fFile.LastWriteTime, "MM-dd-yy");
					string sTime = Strings.Format(fFile.LastWriteTime, "hh:mmtt");
					sResult = sResult + sDay + "  " + sTime + "                 " + StringType.FromLong(fFile.Length) + " " + fFile.Name + "\r\n";
				}
			}
			// An empty directory leaves sResult null, which the VB string comparison treats as
			// empty, so a single space line is sent instead of an empty body.
			if (StringType.StrCmp(sResult, "", false) == 0)
			{
				sResult = " \r\n";
			}
			return sResult;
		}
		
		private void cServer_StatusUpdate(string sStatus)
		{
			if (StatusUpdateEvent != null)
			{
				StatusUpdateEvent(sStatus);
			}
		}
		
		/// <summary>
		/// Starts the wrapped ThreadedServer; FTP state is created only per connection, as clients
		/// connect.
		/// </summary>
		public void StartServer()
		{
			cServer.StartServer();
		}
		
		public void StopServer()
		{
			cServer.StopServer();
		}
		
		/// <summary>
		/// Creates the wrapped server through the cServer setter so its events are hooked, then
		/// sets port 21, the standard FTP control port.
		/// </summary>
		public FTPServer()
		{
			cServer = new ThreadedServer();
			cServer.LocalPort = 21;
		}
	}
}
