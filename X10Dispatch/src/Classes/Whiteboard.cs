/*
 * Holds one shared set of fields that several parts of the program read and write directly: the
 * main window, the ActiveHome object, settings and collections, speech, network connection pieces,
 * flags, counters and timestamps. Fields with initializers are ready on construction, while other
 * references stay null until code assigns them. The constructor marks the four image timestamps
 * unset, and three static properties read through to X10Dispatch.Whiteboard.
 */
using System;

using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Collections.Generic;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// Whiteboard holds variables that multiple modules need to access.
	/// 
	/// Use the three letter Hungarian convention to designate the .NET type of each variable.
	/// NET types: http://msdn.microsoft.com/msdnmag/issues/01/12/net/default.aspx
	/// </summary>
	public class Whiteboard
	{
		public fMain fMainInstance;			// Lets us access methods on the main window
		public string StartupPath;			// X10D startup directory
		public DateTime dtPseudoNull;		// Represents an uninitialized DateTime variable-- can't assign null to a DateTime variable in .NET, sadly
		public ActiveHomeScriptLib.ActiveHome ActiveHomeObj;
		/// <summary>
		/// These start null, so a reader must allow for null until they are assigned.
		/// </summary>
		public X10Dispatch.DispatchSettings _DispatchSettings = null;
		public DispatchStatistics _DispatchStatistics = null;
		public ExtApplicationCollection _ExtAppCollection = null;
		public DispatchMacroCollection _DispatchMacros = null;
		public ScheduleCollection _Schedules = null;
		public SysTray sysTray;
		public SpeechLib.SpVoice speech;
		public bool bTTSSoundSuppress = false;
		/// <summary>
		/// Created here, unlike the null references above, so these exist from construction on.
		/// </summary>
		public DispatchTriggers PendingTriggers = new DispatchTriggers();
		public string sQueuedTwitterAlert = "";
		public QueuedAlertCollection QACollection = new QueuedAlertCollection();
		public bool bPowerOK = true;
		public bool bArmed = false;
		public bool bEavesdropRequested = false;
		/// <summary>
		/// Tick counters for the weather alert and the four images, all starting at zero.
		/// </summary>
		public int iWeatherAlertTicks = 0;
		public int iImage1Ticks = 0;
		public int iImage2Ticks = 0;
		public int iImage3Ticks = 0;
		public int iImage4Ticks = 0;
		public bool bSentWeatherAlert = false;
		public bool bDismissWeatherAlert = false;
		public DateTime dtImg1;
		public DateTime dtImg2;
		public DateTime dtImg3;
		public DateTime dtImg4;
		public string sCountdownWav = "";
		public bool bRedock = false;
		public bool bRedockButton = false;
		public bool bResChangeCB = false;
		public List<EventHistory> _EventHistory = new List<EventHistory>();
		public List<AlertHistory> _AlertHistory = new List<AlertHistory>();
		/// <summary>
		/// SVSFlagsAsync makes SAPI Speak calls return at once instead of waiting for the speech to
		/// end.
		/// </summary>
		public SpeechLib.SpeechVoiceSpeakFlags SpFlags = SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync;
		public string sLastTransport = "";
		public string sLastDeviceCode = "";
		public string sLastCommand = "";
		/// <summary>
		/// Both start at construction time, so elapsed-time checks against them count from startup.
		/// </summary>
		public DateTime dtLastEventTime = DateTime.Now;
		public DateTime dtLastUpdateCheck = DateTime.Now;
		/// <summary>
		/// A fixed past moment, so the first comparison with the current time sees the last sound
		/// as long ago.
		/// </summary>
		public DateTime LastSoundPlayed = new DateTime(1999, 1, 1, 1, 1, 1);
		public string LastSoundFilename = "";
		public DateTime LastLogMessage = DateTime.MinValue;
		public int iReceiveFileCount = 0;
		public bool bConnectedToServer = false;
		public DateTime dtLastHeardFrom = DateTime.MinValue;
		public Int32 iFloodCount = 0;
		public string TwitterPendingMessage = "";
		public WebServerLib.TCPServer.HTTPServer WebServerObj = null;
		public System.IO.FileStream gfs = null;
		public TcpClient socketForServer;
		public NetworkStream networkStream;
		public StreamReader streamreader;
		public StreamWriter streamwriter;
		public Thread thReceiveX10Events;

		public System.Collections.Hashtable Variables = new System.Collections.Hashtable();

		/// <summary>
		/// The older line's singletons, which code in this namespace reaches as Whiteboard.
		/// </summary>
		public static FileLocations _DispatchFileLocations { get { return X10Dispatch.Whiteboard._DispatchFileLocations; } }
		/// <summary>
		/// Each read goes straight to X10Dispatch.Whiteboard, so this class keeps no copy of its
		/// own.
		/// </summary>
		public static RegistryAccess _DispatchRegistry { get { return X10Dispatch.Whiteboard._DispatchRegistry; } }
		public static DispatchTriggers _DispatchTriggers { get { return X10Dispatch.Whiteboard._DispatchTriggers; } }

		public Whiteboard()
		{
			dtPseudoNull = DateTime.MinValue;
			// Sharing the marker lets a test like dtImg1 == dtPseudoNull show no image time is
			// stored yet.
			dtImg1 = dtPseudoNull;
			dtImg2 = dtPseudoNull;
			dtImg3 = dtPseudoNull;
			dtImg4 = dtPseudoNull;
		}
	}
}
