/*
 * Holds the dispatcher's settings as one object that XmlSerializer reads from and writes to the
 * file named by Whiteboard._DispatchFileLocations.XMLSettingsFile. LoadedObject builds a new
 * instance from that file on every read, and SaveSettings writes an instance back under that
 * instance's lock. Every public read/write property and public field goes into the XML, while
 * private and internal fields do not. Most members are plain pairs of a private field and a
 * property. CreateTriggers is the one step with logic: it expands each stored trigger into one
 * DispatchTrigger per value in Whiteboard._DispatchTriggers.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// Summary description for DispatchSettings.
	/// </summary>

	[Serializable()]
	public class DispatchSettings
	{
		#region Other Stuff 
		/// <summary>
		/// XmlSerializer needs this public parameterless constructor. It runs before the file's
		/// values are applied, so a setting missing from the file keeps its initializer value: ""
		/// for the string settings that have one, 0 or false for the others.
		/// </summary>
		public DispatchSettings()
		{
		}

		internal static DispatchSettings LoadedObject {
			get {
				// UriBuilder reads the configured location as a URI whose path part has characters
				// such as spaces percent-escaped; UnescapeDataString turns "%20" back into a space
				// before the file is opened.
				UriBuilder uri = new UriBuilder(Whiteboard._DispatchFileLocations.XMLSettingsFile);
				string path = Uri.UnescapeDataString(uri.Path);
				// Each read opens and deserializes the file again and returns a new object, with
				// nothing cached; a missing or malformed file surfaces as the reader's or the
				// serializer's exception.
				XmlSerializer deserializer = new XmlSerializer(typeof(DispatchSettings));
				using (TextReader textReader = new StreamReader(path))
				{
					return (DispatchSettings)deserializer.Deserialize(textReader);
				}
			}
		}
		#endregion 
		#region Member Variables

		/// <summary>
		/// One integer setting per key of a telephone keypad, 0 to 9 plus star and pound, each
		/// exposed through its DTMF property.
		/// </summary>
		private int dtmf0;
		private int dtmf1;
		private int dtmf2;
		private int dtmf3;
		private int dtmf4;
		private int dtmf5;
		private int dtmf6;
		private int dtmf7;
		private int dtmf8;
		private int dtmf9;
		private int dtmfstar;
		private int dtmfpound;

		/// <summary>
		/// These backing fields are private, so they reach the XML only through the public
		/// properties below, under the property names.
		/// </summary>
		private int m_X10Port;
		private int m_CMDataPort;
		private int m_CMStatePort;
		private bool m_DebugMode;
		private bool m_NeverOn;
		private bool m_NeverOff;
		private bool m_SuppressTips;
		private bool m_AutoStartServices;
		private bool m_HavePatch;
		private DispatchTriggers m_Triggers;
		private int m_TrayClickBehavior;
		private bool m_MixXInterpretations;
		private bool m_UseOldSaveSystem;
		private bool m_ArchiveStartups;
		private bool m_ArchiveLog;
		private bool m_DoDebugNotices;
		private bool m_RestartEveryPSOne;
		private bool m_RestartWhenPSOneCorrupt;
		private bool m_RestartWhenAborted;
		private bool m_RestartWhenTooShort;
		private bool m_EmailMonitorPop;
		private bool m_IsFirstStartup;

		/// <summary>
		/// A private object with no public property, so it is never written to the file. Each
		/// instance, including one from LoadedObject, gets its own through the initializer, so the
		/// lock only keeps two saves of the same instance apart.
		/// </summary>
		private object settingsLock = new object();

		private string m_x10dYyyyMmDd;
        private int m_x10dPatchBuild;

		/// <summary>
		/// Internal, so XmlSerializer skips it and it reads false after every load.
		/// </summary>
		internal bool triggersMigrated = false;

		/// <summary>
		/// Public fields, so XmlSerializer writes them too, as Width and Height or X and Y.
		/// </summary>
		public System.Drawing.Size TxSize;
		public System.Drawing.Point TxPoint;
#endregion
#region Properties
    	
		/// <summary>
		/// Writes every public setting of this instance to XMLSettingsFile, replacing the file's
		/// content; the path is used as configured, without the UriBuilder step that LoadedObject
		/// applies.
		/// </summary>
		public void SaveSettings()
		{
			lock (settingsLock) {
				XmlSerializer serializer;
				// The writer opens and empties the file before the serializer is built, so a
				// failure while building the serializer or serializing leaves the file empty or
				// partly written.
				using (TextWriter textWriter = new StreamWriter(Whiteboard._DispatchFileLocations.XMLSettingsFile))
				{
					serializer = new XmlSerializer(typeof(DispatchSettings));
					serializer.Serialize(textWriter, this);
				}
			}
		}

		/// <summary>
		/// Plain get/set pairs over the dtmf fields; nothing here checks the range of the stored
		/// values.
		/// </summary>
		public int DTMFStar {
			get { return dtmfstar; }
			set { dtmfstar = value; }
		}

		public int DTMFPound {
			get { return dtmfpound; }
			set { dtmfpound = value; }
		}
		public int DTMF0 {
			get { return dtmf0; }
			set { dtmf0 = value; }
		}
		public int DTMF1 {
			get { return dtmf1; }
			set { dtmf1 = value; }
		}
		public int DTMF2 {
			get { return dtmf2; }
			set { dtmf2 = value; }
		}
		public int DTMF3 {
			get { return dtmf3; }
			set { dtmf3 = value; }
		}
		public int DTMF4 {
			get { return dtmf4; }
			set { dtmf4 = value; }
		}
		public int DTMF5 {
			get { return dtmf5; }
			set { dtmf5 = value; }
		}
		public int DTMF6 {
			get { return dtmf6; }
			set { dtmf6 = value; }
		}
		public int DTMF7 {
			get { return dtmf7; }
			set { dtmf7 = value; }
		}
		public int DTMF8 {
			get { return dtmf8; }
			set { dtmf8 = value; }
		}
		public int DTMF9 {
			get { return dtmf9; }
			set { dtmf9 = value; }
		}

		///<summary>
		///   Restart if aborted.
		///</summary>
		///<remarks></remarks>
		public bool RestartWhenAborted {
			get { return this.m_RestartWhenAborted; }
			set { this.m_RestartWhenAborted = value; }
		}

		///<summary>
		///   Restart when PSOne seems to be messed up.
		///</summary>
		///<remarks></remarks>
		public bool RestartWhenPSOneCorrupt {
			get { return this.m_RestartWhenPSOneCorrupt; }
			set { this.m_RestartWhenPSOneCorrupt = value; }
		}

		///<summary>
		///   Automatically restart DispatchService4 every now and then.
		///</summary>
		///<remarks></remarks>
		public bool RestartEveryPSOne {
			get { return this.m_RestartEveryPSOne; }
			set { this.m_RestartEveryPSOne = value; }
		}

		///<summary>
		///   Restart if process time is shorter than this setting.
		///</summary>
		///<remarks></remarks>
		public bool RestartWhenTooShort {
			get { return this.m_RestartWhenTooShort; }
			set { this.m_RestartWhenTooShort = value; }
		}

		///<summary>
		///   Do debug notice.
		///</summary>
		///<remarks></remarks>
		public bool DoDebugNotice {
			// The property is named DoDebugNotice while its field is m_DoDebugNotices; the XML
			// element follows the property name.
			get { return this.m_DoDebugNotices; }
			set { this.m_DoDebugNotices = value; }
		}

		///<summary>
		///   Archive startups.
		///</summary>
		///<remarks></remarks>
		public bool ArchiveStartups {
			get { return this.m_ArchiveStartups; }
			set { this.m_ArchiveStartups = value; }
		}

		///<summary>
		///   Archive log.
		///</summary>
		///<remarks></remarks>
		public bool ArchiveLog {
			get { return this.m_ArchiveLog; }
			set { this.m_ArchiveLog = value; }
		}

		///<summary>
		///   Is first startup.
		///</summary>
		///<remarks></remarks>
		public bool IsFirstStartup {
			get { return this.m_IsFirstStartup; }
			set { this.m_IsFirstStartup = value; }
		}

		///<summary>
		///   Use old saving system.
		///</summary>
		///<remarks></remarks>
		public bool UseOldSaveSystem {
			get { return this.m_UseOldSaveSystem; }
			set { this.m_UseOldSaveSystem = value; }
		}

		///<summary>
		///   Mix interpretations together.
		///</summary>
		///<remarks></remarks>
		public bool MixXInterpretations {
			get { return this.m_MixXInterpretations; }
			set { this.m_MixXInterpretations = value; }
		}

		///<summary>
		///   Have X10Patch.
		///</summary>
		///<remarks></remarks>
		public bool HavePatch {
			get { return this.m_HavePatch; }
			set { this.m_HavePatch = value; }
		}

		///<summary>
		///   Auto start services or not.
		///</summary>
		///<remarks></remarks>
		public bool AutoStartServices {
			get { return this.m_AutoStartServices; }
			set { this.m_AutoStartServices = value; }
		}

		///<summary>
		///   Suppress tips or not.
		///</summary>
		///<remarks></remarks>
		public bool SuppressTips {
			get { return this.m_SuppressTips; }
			set { this.m_SuppressTips = value; }
		}

		///<summary>
		///   Debug mode or not.
		///</summary>
		///<remarks></remarks>
		public bool DebugMode {
			get { return this.m_DebugMode; }
			set { this.m_DebugMode = value; }
		}

		///<summary>
		///   The NeverOn mode.
		///</summary>
		///<remarks></remarks>
		public bool NeverOn {
			get { return this.m_NeverOn; }
			set { this.m_NeverOn = value; }
		}

		///<summary>
		///   The NeverOff mode.
		///</summary>
		///<remarks></remarks>
		public bool NeverOff {
			get { return this.m_NeverOff; }
			set { this.m_NeverOff = value; }
		}

		///<summary>
		///   Triggers list.
		///</summary>
		///<remarks></remarks>
		public DispatchTriggers Triggers {
			// No initializer sets m_Triggers, so it stays null after a load whose file has no
			// Triggers element; CreateTriggers needs it set.
			get { return this.m_Triggers; }
			set { this.m_Triggers = value; }
		}

		///<summary>
		///   Click behavior.
		///</summary>
		///<remarks></remarks>
		public int iTrayClickBehavior {
			// Stored as an int under the XML element iTrayClickBehavior; this class gives its
			// values no meaning.
			get { return this.m_TrayClickBehavior; }
			set { this.m_TrayClickBehavior = value; }
		}

		///<summary>
		///   The COM port.
		///</summary>
		///<remarks></remarks>
		public int X10Port {
			get { return this.m_X10Port; }
			set { this.m_X10Port = value; }
		}

		///<summary>
		///   The data line for cm11a.
		///</summary>
		///<remarks></remarks>
		public int CMDataPort {
			get { return this.m_CMDataPort; }
			set { this.m_CMDataPort = value; }
		}

		///<summary>
		///   The state of the line for the cm11a.
		///</summary>
		///<remarks></remarks>
		public int CMStatePort {
			get { return this.m_CMStatePort; }
			set { this.m_CMStatePort = value; }
		}

		///<summary>
		///   Whether or not to monitor E-Mail.
		///</summary>
		///<remarks></remarks>
		public bool bEmailMonitorPop {
			get { return this.m_EmailMonitorPop; }
			set { this.m_EmailMonitorPop = value; }
		}

		///<summary>
		///   The version as set by the official compile.
		///</summary>
		///<remarks></remarks>
		public string x10dYyyyMmDd {
			// Only a string: no format is checked when it is set or loaded.
			get { return this.m_x10dYyyyMmDd; }
			set { this.m_x10dYyyyMmDd = value; }
		}

		///<summary>
		///   The Patch build number.
		///</summary>
		///<remarks></remarks>
		public int x10dPatchBuild { 
			get { return m_x10dPatchBuild; }
			set { m_x10dPatchBuild = value; }
		}
        #endregion

		/// <summary>
		/// Expands the stored list: a trigger whose Values are {3, 7} becomes two DispatchTriggers
		/// with Value 3 and Value 7, both sharing its Filename, ActionString, Name and Enabled.
		/// </summary>
		public void CreateTriggers()
		{
			DispatchTrigger Tempdt;
			// Results are appended to Whiteboard._DispatchTriggers without clearing it or checking
			// for existing entries, so each call adds the full set again.
			foreach (TriggerSufficient Temptrigger in m_Triggers.Array) {
				//' CONVERT FROM SINGULAR TRIGGER FORMAT
				//' NEW COOLERER TRIGGER FORMAT

				//' DUPLICATE FOR EACH VALUE
				foreach (int val in Temptrigger.Values) {
					Tempdt = new DispatchTrigger();
					Tempdt.Filename = Temptrigger.Filename;
					Tempdt.ActionString = Temptrigger.ActionString;
					Tempdt.Name = Temptrigger.Name;
					Tempdt.Value = val;
					Tempdt.Enabled = Temptrigger.Enabled;
					// Every expanded trigger starts with RaisesAlert off, whatever the source
					// trigger held.
					Tempdt.RaisesAlert = false;
					Whiteboard._DispatchTriggers.Add(Tempdt);

				}
			}
        }
    	#region Email Stuff
    	/// <summary>
    	/// The e-mail and web settings are declared beside their properties but serialize like the
    	/// fields above; their strings start as "" rather than null.
    	/// </summary>
    	private string m_EmailAlertFromAddress = "";
    	public string EmailAlertFromAddress {
			get {
				return m_EmailAlertFromAddress;
			}
			set {
				m_EmailAlertFromAddress = value;
			}
		}

    	private string m_EmailAlertToAddress = "";
    	public string EmailAlertToAddress {
			get {
				return m_EmailAlertToAddress;
			}
			set {
				m_EmailAlertToAddress = value;
			}
		}

    	private string m_EmailAlertSubject = "";
    	public string EmailAlertSubject {
			get {
				return m_EmailAlertSubject;
			}
			set {
				m_EmailAlertSubject = value;
			}
		}

    	private string m_EmailAlertBody = "";
    	public string EmailAlertBody {
			get {
				return m_EmailAlertBody;
			}
			set {
				m_EmailAlertBody = value;
			}
		}

    	private string m_EmailPopAddress = "";
    	public string EmailPopAddress {
			get { return m_EmailPopAddress; }
			set { m_EmailPopAddress = value; }
		}

    	private string m_EmailPopUsername = "";
    	public string EmailPopUsername {
			get { return m_EmailPopUsername; }
			set { m_EmailPopUsername = value; }
		}

    	private string m_EmailPopPassword = "";
    	public string EmailPopPassword {
			get { return m_EmailPopPassword; }
			set { m_EmailPopPassword = value; }
		}

    	/// <summary>
    	/// The integer e-mail settings start at 0 when the file lacks them, and nothing here checks
    	/// their range.
    	/// </summary>
    	private int m_EmailPopPort;
    	public int EmailPopPort {
			get { return m_EmailPopPort; }
			set { m_EmailPopPort = value; }
		}

    	private int m_EmailCheckIntervalSeconds;
    	public int EmailCheckIntervalSeconds {
			get { return m_EmailCheckIntervalSeconds; }
			set { m_EmailCheckIntervalSeconds = value; }
		}

    	private int m_EmailMonitorIdleMinutes;
    	public int iEmailMonitorIdleMinutes {
			get { return m_EmailMonitorIdleMinutes; }
			set { m_EmailMonitorIdleMinutes = value; }
		}

    	private int m_EmailMonitorIdleHours;
    	public int iEmailMonitorIdleHours {
			get { return m_EmailMonitorIdleHours; }
			set { m_EmailMonitorIdleHours = value; }
		}

    	#endregion
    	#region Web Stuff
    	private string m_WebLinkColor = "";
    	public string WebLinkColor {
			get { return m_WebLinkColor; }
			set { m_WebLinkColor = value; }
		}

    	private string m_WebLinkHoverColor = "";
    	public string WebLinkHoverColor {
			get { return m_WebLinkHoverColor; }
			set { m_WebLinkHoverColor = value; }
		}

    	private string m_WebBackgroundHTMLColor = "";
    	public string WebBackgroundHTMLColor {
			get { return m_WebBackgroundHTMLColor; }
			set { m_WebBackgroundHTMLColor = value; }
		}

    	private string m_WebTextHTMLColor = "";
    	public string WebTextHTMLColor {
			get { return m_WebTextHTMLColor; }
			set { m_WebTextHTMLColor = value; }
		}

    	private bool m_WebHideLogo;
    	public bool bWebHideLogo {
			get { return m_WebHideLogo; }
			set { m_WebHideLogo = value; }
		}

    	private string m_WebWelcomeMessage = "";
    	public string sWebWelcomeMessage {
			get { return m_WebWelcomeMessage; }
			set { m_WebWelcomeMessage = value; }
		}

    	private bool m_WebPasswordProtect;
    	public bool bWebPasswordProtect {
			get { return m_WebPasswordProtect; }
			set { m_WebPasswordProtect = value; }
		}

    	private string m_WebPassword = "";
    	public string sWebPassword {
			get { return m_WebPassword; }
			set { m_WebPassword = value; }
		}

    	private bool m_WebUnsecuredLocal;
    	public bool bWebUnsecuredLocal {
			get { return m_WebUnsecuredLocal; }
			set { m_WebUnsecuredLocal = value; }
		}

    	private string m_UnsecuredLocalPrefix = "";
    	public string sUnsecuredLocalPrefix {
			get { return m_UnsecuredLocalPrefix; }
			set { m_UnsecuredLocalPrefix = value; }
		}

    	/// <summary>
    	/// The property name keeps the spelling Timout, and that spelling is the XML element name,
    	/// so renaming it stops files written under this name from loading the value.
    	/// </summary>
    	private int m_WebSessionTimout;
    	public int iWebSessionTimout {
			get { return m_WebSessionTimout; }
			set { m_WebSessionTimout = value; }
		}

    	private string m_ExternalNotes = "";
    	public string sExternalNotes {
			get { return m_ExternalNotes; }
			set { m_ExternalNotes = value; }
		}

    	private bool m_ExternalNoteIsCSV;
    	public bool bExternalNoteIsCSV {
			get { return m_ExternalNoteIsCSV; }
			set { m_ExternalNoteIsCSV = value; }
		}

    	private bool m_ExternalNoteReverse;
    	public bool bExternalNoteReverse {
			get { return m_ExternalNoteReverse; }
			set { m_ExternalNoteReverse = value; }
		}

    	private bool m_WebMacroEnable;
    	public bool bWebMacroEnable {
			get { return m_WebMacroEnable; }
			set { m_WebMacroEnable = value; }
		}

    	private bool m_WebDisableControlPad;
    	public bool bWebDisableControlPad {
			get { return m_WebDisableControlPad; }
			set { m_WebDisableControlPad = value; }
		}

    	private bool m_WebMacroProtect;
    	public bool bWebMacroProtect {
			get { return m_WebMacroProtect; }
			set { m_WebMacroProtect = value; }
		}

    	private string m_WebCustomFooter = "";
    	public string sWebCustomFooter {
			get { return m_WebCustomFooter; }
			set { m_WebCustomFooter = value; }
		}

    	private bool m_EnableImagePanel;
    	public bool bEnableImagePanel {
			get { return m_EnableImagePanel; }
			set { m_EnableImagePanel = value; }
		}

    	private bool m_Enable4ImageMode;
    	public bool bEnable4ImageMode {
			get { return m_Enable4ImageMode; }
			set { m_Enable4ImageMode = value; }
		}

    	/// <summary>
    	/// Four image URL strings, stored as given with no URL check; bEnableImagePanel and
    	/// bEnable4ImageMode are separate flags, and nothing here links them to these values.
    	/// </summary>
    	private string m_Image1URL = "";
    	public string Image1URL {
			get { return m_Image1URL; }
			set { m_Image1URL = value; }
		}

    	private string m_Image2URL = "";
    	public string Image2URL {
			get { return m_Image2URL; }
			set { m_Image2URL = value; }
		}

    	private string m_Image3URL = "";
    	public string Image3URL {
			get { return m_Image3URL; }
			set { m_Image3URL = value; }
		}

    	private string m_Image4URL = "";
    	public string Image4URL {
			get { return m_Image4URL; }
			set { m_Image4URL = value; }
		}
    	#endregion
    }
}
