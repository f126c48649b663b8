/*
 * Holds the program's saved configuration and a few small types it uses. DispatchSettings keeps
 * every option as a public field whose initializer is its default. LoadSettings reads the XML
 * settings file named in the shared Whiteboard state and copies each public field onto the current
 * instance. When nothing is read, it writes the defaults out instead. The file also defines
 * Schedule (a timed macro with recurrence flags and its list text), ExtAppControl (Win32 imports
 * for finding windows and sending them messages) and DispatchMacro (a named macro item).
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using System.Net.Sockets;
using System.Net.Mail;
using WebServerLib;
using System.ServiceProcess;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Net.NetworkInformation;
using X10Dispatch.Classes;
using Twitterizer;

namespace X10Dispatch
{
    /// <summary>
    /// Each public field takes part in loading through reflection, so a newly added public field is
    /// read and written with no further code; its initializer is the value used until a file
    /// supplies one.
    /// </summary>
    public class DispatchSettings
    {
        public DispatchTriggers TriggerList;
        public WebAlertCollection WebAlerts;
        public bool BeginnerMode = false;

        public bool TwitterEnabled = false;
        public string TwitterAccessToken = "";
        public string TwitterAccessTokenSecret = "";
        public string TwitterConsumerKey = "";
        public string TwitterConsumerKeySecret = "";
        public bool TwitterPingEnabled = false;
        public int TwitterPingIntervalMins = 60;
        public string TwitterPingMessage = "Active Monitoring continues to be in effect";
        public bool TwitterLimitEnabled = false;
        public int TwitterLimitCount = 50;

        public bool bMonitorPower = false;
        public bool bCycleService = false;
        public bool bLaunchOnPowerFailure = false;
        public bool bLaunchOnPowerRestore = false;
        public string LaunchCommandOnPowerFail = "";
        public string LaunchCommandOnPowerRestore = "";
        public bool bPowerSendOnlyOffOn = false;
        public bool bPowerSendEmail = false;
        public string sStartupSound = "";
        public int iSyncWebAlertsMinutes = -1;
        public bool bServeCustomWeb = false;
        public bool bLaunchFile = false;
        public string strLaunchFileName = "";
        public bool bLaunchWithEnviron = false;
        public bool bLoggingStatus = false;
        public bool bLoggingNotes = false;
        public bool bLoggingAlerts = false;
        public bool bLoggingRemote = false;
        public bool bSendEmailAlerts = false;
        public string EmailDestinationAddress = "alirtreceeveremail@email.com";
        public string PicturephoneAddress = "";

        public string EmailSubjectHeader = "This is an x10dispatch alert!";
        public string EmailReturnAddress = "sentfrom@myisp.com";
        public string SMTPserver = "smtp.myisp.com";
        public bool EmailRequiresAuth = false;
        public string EmailAuthUsername = "username";
        public string EmailAuthPassword = "password";
        public bool bEmailMonitorPop = false;
        public string EmailPopAddress = "pop.myisp.com";
        public string EmailPopUsername = "";
        public string EmailPopPassword = "";
        public int EmailPopPort = 110;
        public bool bEmailSSL = false;
        public int iEmailPort = 25;
        public bool bEmailSpamPrevent = true;
        public int iEmailLimit = 1;
        public bool bEmailLimitIsPerTrigger = true;
        public int iTrigPicEmailDelay = 0;
        public int iWebAlertIntervalMinutes = 30;
        public bool bPreventSoundSpam = false;
        public int SoundSpamDelay = 60;
        public bool bPreventSameSoundOnly = false;
        public bool bSoundPreventTimespan = false;
        /// <summary>
        /// Only the time of day matters in these bounds: 09:00 and 21:00 by default.
        /// </summary>
        public DateTime tSoundPreventBefore = new DateTime(1900, 1, 1, 9, 0, 0);
        public DateTime tSoundPreventAfter = new DateTime(1900, 1, 1, 21, 0, 0);

        public string sDelayedAlertWarningWav = "";
        public string sAlertDispatchedWav = "";
        public bool bUseFriendlyX10Names = false;
        public bool bUseOnlyFriendlyNames = false;
        public bool bHttpVariableAccess = false;
        public bool bEliminateRedundantEvents = false;
        public bool bFloodProtect = false;
        public int iFloodSecs = 20;
        public int iFloodCount = 20;
        public string sFloodAlertMacroName = "";
        public bool bFirewalledIPmode = false;
        public string IPRequestWebpage = @"http://checkip.dyndns.org/";
        public bool bEnableBalloonTips = true;
        public int WindowMode = 0;
        public int DefaultArmDelay = 30;
        /// <summary>
        /// Stored as a packed ARGB int rather than a Color, so it saves as a plain number.
        /// Color.FromArgb(r, g, b) gives alpha 255, and Color.FromArgb(int) turns the value back
        /// into a Color.
        /// </summary>
        public int FormColorARGB = Color.FromArgb(128, 128, 255).ToArgb();
        public string sSkinImage = "";
        public bool bTransparentLEDpanel = false;
        public bool bStartupFullscreen = false;
        public bool bArmAutomatically = false;
        public bool bRedock = false;
        public bool bEnableImagePanel = false;
        public bool bCacheImages = false;
        public bool bLogImageRefresh = false;
        public string Image1URL = "";
        public string Image2URL = "";
        public string Image3URL = "";
        public string Image4URL = "";
        public bool bEnable4ImageMode = false;
        public int ImageRefreshRate = 60;
        public int ImageHistoryCount = 10;
        public bool bImage1Autostill = false;
        public bool bImage2Autostill = false;
        public bool bImage3Autostill = false;
        public bool bImage4Autostill = false;
        public bool bImgHistory1 = false;
        public bool bImgHistory2 = false;
        public bool bImgHistory3 = false;
        public bool bImgHistory4 = false;
        public bool bImage1ASAP = false;
        public bool bImage2ASAP = false;
        public bool bImage3ASAP = false;
        public bool bImage4ASAP = false;
        public string sAHPAutostillBasedir = "";
        public int iImage1RefreshInterval = 1;
        public int iImage2RefreshInterval = 1;
        public int iImage3RefreshInterval = 1;
        public int iImage4RefreshInterval = 1;
        public int iImageViewerRefreshRate = 0;
        public bool bImageViewerStayOnTop = false;
        public bool bImageViewerZoom2x = false;
        public bool bTimestampLocalImages = false;
        public bool bTimestampWebImages = false;
        public string sExternalNotes = "";
        public bool bExternalNoteIsCSV = false;
        public bool bExternalNoteReverse = false;
        public bool bConnectToEventServer = false;
        public string strX10EventServerIP = "192.168.1.100";
        public int iX10EventServerPort = 8100;
        public bool bEventServerReconnect = true;
        public int iEventServerReconnectMins = 2;
        public bool bRunWebServer = false;
        public int iWebServerPort = 8080;
        public string WebBackgroundHTMLColor = "#3366ff";
        public string WebTextHTMLColor = "#ffffff";
        public string WebLinkColor = "#ffffff";
        public string WebLinkHoverColor = "#ffffff";
        public string sWebWelcomeMessage = "Welcome to the X10Dispatch Web Interface.";
        public string sWebCustomFooter = @"<HR>This WebServer is Powered by : 'E-lectricity' ;) <BR>";
        public bool bWebHideLogo = false;
        public string sMacroPassword = "CHANGE_ME";
        public int iTicketTimeoutSecs = 60;
        public long lWebLastTicketUsed = 0;
        public bool bWebUnsecuredLocal = false;
        public string sUnsecuredLocalPrefix = "192.168.1.";
        public bool bWebCompactControlPad = false;
        public bool bWebDisableControlPad = false;
        public string WebControlPadHTMLColor = "#656565";
        public bool bWebPasswordProtect = true;
        public bool bWebMacroEnable = false;
        public bool bWebMacroProtect = true;
        public string sWebPassword = "CHANGE_ME";
        public int iWebSessionTimout = 5; //in minutes


        //fullscreen toolbar settings
        public bool bFSToolbar = false;
        public bool bFSSOT = false;
        public bool bFSLockLayout = false;
        public int iFSToolX = 0;
        public int iFSToolY = 0;
        public int iFSToolWidth = 0;
        public int iFSToolHeight = 0;
        public double iFSZoom1 = 1.0;
        public double iFSZoom2 = 1.0;
        public double iFSZoom3 = 1.0;
        public double iFSZoom4 = 1.0;
        public bool bFSImg1 = true;
        public bool bFSImg2 = true;
        public bool bFSImg3 = true;
        public bool bFSImg4 = true;
        public bool bFSAlerts = true;
        public int iFSImg1X = 0;
        public int iFSImg1Y = 0;
        public int iFSImg2X = 0;
        public int iFSImg2Y = 0;
        public int iFSImg3X = 0;
        public int iFSImg3Y = 0;
        public int iFSImg4X = 0;
        public int iFSImg4Y = 0;
        public int iFSAlertX = 0;
        public int iFSAlertY = 0;

        //TTS SETTINGS
        public bool bTTSEnable = false;
        public bool bTTSAnnounceWeatherAlerts = false;
        public bool bTTSAnnounceWebalerts = false;
        public bool bTTSAnnounceWebRequests = false;
        public int iTTSVoice = 0; //index of speech engine list
        public int TTSVoiceRate = -2;
        /// <summary>
        /// The page that View > TTS A Random Quote speaks a quote from.
        /// </summary>
        public string sTTSQuoteWebpage = @"http://www.qotd.org/";

        //GUI settings
        public bool bShowMiniStats = false;

        /// <summary>
        /// Public and parameterless, the form XML serializers such as XmlSerializer need to create
        /// the type before filling its fields.
        /// </summary>
        public DispatchSettings()
        {
        }

        /// <summary>
        /// Reads the saved settings (FileLocations.XMLSettingsFile) into this object. Without a
        /// file the defaults stay, and they are written so that the next start finds them.
        /// </summary>
        public void LoadSettings()
        {
            // Whiteboard._DispatchFileLocations must already be set up before this is called, or
            // there is no path to read.
            string path = Whiteboard._DispatchFileLocations.XMLSettingsFile;
            // A null result covers both a missing file and one that could not be read into a
            // DispatchSettings.
            object obj = Util.LoadXml(path, typeof(DispatchSettings));
            if (obj == null)
            {
                // Writes the current field values (the defaults on a fresh instance), so the next
                // call finds a file.
                SaveSettings();
                return;
            }
            // Copies onto this instance instead of replacing it, so code holding a reference to
            // this object sees the loaded values. The copy is shallow: TriggerList and WebAlerts
            // become the loaded object's instances.
            foreach (System.Reflection.FieldInfo field in typeof(DispatchSettings).GetFields())
                field.SetValue(this, field.GetValue(obj));
        }

        public void SaveSettings()
        {
            // Overwrites the whole settings file with every public field of this instance.
            Util.SaveXml(Whiteboard._DispatchFileLocations.XMLSettingsFile, this);
        }
    }
}

namespace X10Dispatch.Classes
{
    /// <summary>
    /// One scheduled event: a macro to run at a time of day, repeating daily, on weekdays, on
    /// weekends, or every DateInterval days from StartDate.
    /// </summary>
    public class Schedule
    {
        public string EventDescription = "";
        public DateTime ScheduledTime = DateTime.MinValue;
        public string ScheduledMacro = "";
        public string ScheduledAction = ""; //rev1.00
        public bool Daily = true;
        public bool Weekdays = false;
        public bool Weekends = false;
        /// <summary>
        /// When true, ToString describes the schedule by StartDate and DateInterval and ignores the
        /// Daily, Weekdays and Weekends flags.
        /// </summary>
        public bool DayInterval = false;
        public DateTime StartDate = DateTime.MinValue;
        public int DateInterval = 0;

        /// <summary>
        /// The parameterless form leaves Daily true and all other flags false.
        /// </summary>
        public Schedule()
        {
        }
        /// <summary>
        /// Leaves DayInterval false, StartDate at DateTime.MinValue, DateInterval 0 and
        /// ScheduledAction empty.
        /// </summary>
        public Schedule(string _EventDescription, DateTime _ScheduledTime, string _ScheduledMacro,
            bool _Daily, bool _Weekdays, bool _Weekends)
        {
            EventDescription = _EventDescription;  //name of event listed in schedule list
            ScheduledTime = _ScheduledTime;      //time to execute
            ScheduledMacro = _ScheduledMacro;    //macro or "action" depending on file version
            Daily = _Daily;   //should it run again at the same time tommorow
            Weekdays = _Weekdays; //run monday-friday at this time
            Weekends = _Weekends; //run saturday and sundayat this time
        }
        /// <summary>
        /// Builds the text shown for the event in a list, for example "Lights : 7:00 PM (Daily)",
        /// or "Pump : Every 3 Days starting " plus StartDate's short date when DayInterval is set.
        /// </summary>
        public override string ToString()
        {
            string suffix = "";
            if (DayInterval)
            {
                return EventDescription + " : Every " + DateInterval.ToString() + " Days starting "
                    + StartDate.ToShortDateString();
            }
            else
            {
                // Later flags overwrite earlier ones. With Daily and Weekends both true the suffix
                // is " (Weekends)". With no flag set there is no suffix.
                if (Daily) suffix = " (Daily)";
                if (Weekdays) suffix = " (Weekdays)";
                if (Weekends) suffix = " (Weekends)";
                return EventDescription + " : " + ScheduledTime.ToShortTimeString() + suffix;
            }
        }
    }
}

namespace X10Dispatch
{
    /// <summary>
    /// Win32 P/Invoke declarations for locating another program's windows and sending them
    /// messages; window handles are passed as int.
    /// </summary>
    public class ExtAppControl
    {
        // SendMessage Param
        public const int WM_COMMAND = 0x111;

        /// <summary>
        /// Matches a top-level window by class name and/or title; the Win32 call returns 0 when no
        /// window matches.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        public static extern int FindWindow(string strClassName, string strWindowName);

        /// <summary>
        /// Searches the children of hwndParent, starting after hwndChildAfter (0 starts from the
        /// first child).
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "FindWindowEx")]
        public static extern int FindWindowEx(int hwndParent, int hwndChildAfter, string strClassName, string strWindowName);

        /// <summary>
        /// lParam is marshalled as a pointer to an ANSI (LPStr) string for messages that take text.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(int hWnd, int Msg, int wParam, [MarshalAs(UnmanagedType.LPStr)] string lParam);

        /// <summary>
        /// Overload for messages whose lParam is a plain integer.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);
    }
}

namespace X10Dispatch.Classes
{
    /// <summary>
    /// A named macro. MacroName is written as an XML attribute and MacroItem as a child element.
    /// </summary>
    [Serializable]
    public class DispatchMacro
    {
        [XmlAttribute("MacroName")]
        public string MacroName;
        public DispatchMacroItem MacroItem;

        public DispatchMacro()
        {
        }
        /// <summary>
        /// List controls show the macro by its name; this returns null if MacroName was never set.
        /// </summary>
        public override string ToString()
        {
            return MacroName;
        }
        public DispatchMacro(string _MacroName, DispatchMacroItem _MacroItem)
        {
            MacroName = _MacroName;
            MacroItem = _MacroItem;
        }
    }
}
