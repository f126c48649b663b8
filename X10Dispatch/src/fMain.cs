/*
 * Defines the program's main window and its entry point. Main turns on visual styles, runs one
 * instance of the form, and shows any exception that escapes in a message box. The class declares
 * native imports for power status, the console session id and sound playback, plus constants for
 * the build tag, the log size limit and a 140-character message cap. Its fields hold the form's
 * controls, menus, timers and file watchers, and four numbered sets of public timestamp and
 * counter fields. Dispose releases the component container before the base form cleans up.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Web;
using System.Windows.Forms;

using Twitterizer;

using WebServerLib;

namespace X10Dispatch
{
    public partial class fMain : System.Windows.Forms.Form
    {

        /// <summary>
        /// Win32 fills the SystemPowerStatus struct through the out parameter and returns false if
        /// the call fails. The loader adds the .dll extension to the bare "kernel32" name.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("kernel32", EntryPoint = "GetSystemPowerStatus")]
        internal static extern bool GetSystemPowerStatus(out SystemPowerStatus sps);
 
        /// <summary>
        /// Win32 returns the session id attached to the physical console, or 0xFFFFFFFF when no
        /// session is attached at that moment.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint WTSGetActiveConsoleSessionId();

        /// <summary>
        /// SetLastError = true lets callers read the failure code with Marshal.GetLastWin32Error
        /// right after PlaySound returns false.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "PlaySound", SetLastError = true)]
        private static extern bool PlaySound(string pszSound, IntPtr hMod, SoundFlags sf);


        /// <summary>
        /// The compiler copies const values into every assembly that uses them, so other assemblies
        /// see a new value only after they are rebuilt.
        /// </summary>
        public const string csBuildID = "4.0.0";

        /// <summary>
        /// The on-screen logs are cut back to half once their text is longer than this.
        /// </summary>
        public const int MAX_LOG_LENGTH = 16 * 1024;

        /// <summary>
        /// Length limit in characters. Being const, it is copied into callers at build time, like
        /// the build tag.
        /// </summary>
        public const int MAX_TWITTER_MESSAGE_LEN = 140;

        public const string UpdateImageURI = "";


        #region Windows Crap

        private System.Windows.Forms.Button SendFileButton;

        private System.Windows.Forms.MainMenu mainMenu1;

        private System.Windows.Forms.MenuItem menuItem1;

        private System.Windows.Forms.MenuItem menuItem2;

        private System.Windows.Forms.MenuItem menuItem3;

        private System.Windows.Forms.MenuItem menuItem5;

        private System.Windows.Forms.MenuItem menuItem6;

        /// <summary>
        /// Components created with this container are disposed when Dispose disposes the container.
        /// </summary>
        private IContainer components;

        private System.Windows.Forms.Timer timerArm;

        private System.Windows.Forms.Timer timerAlert;


        /// <summary>
        /// These menu items are public, unlike most controls here, so code holding a reference to
        /// the form can read or change them.
        /// </summary>
        public MenuItem mnuiDisableSounds;

        public MenuItem mnuiDisableEmails;

        public MenuItem mnuiDisableTwitter;

        private MenuItem menuItem8;

        public MenuItem mnuiDisableFileLaunch;

        #endregion

        #region Main

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for the clipboard, drag-and-drop and the
        /// common dialogs.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // The try also covers the form's constructor, so a failure while building controls is
            // reported the same way. After the message box, Main returns and the process ends.
            try
            {
                // This must run before any control is created, so it comes before new fMain().
                Application.EnableVisualStyles();

                // Run blocks until the form closes and its message loop ends.
                Application.Run(new fMain());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "An Exception Occurred");
            }
        }
        #endregion

        /// <summary>
        /// DateTime.MinValue is the starting value. It is earlier than every other DateTime, so any
        /// real time compares as later.
        /// </summary>
        public DateTime dtImg1ASAP = DateTime.MinValue;
        public DateTime dtImg2ASAP = DateTime.MinValue;
        public DateTime dtImg3ASAP = DateTime.MinValue;
        public DateTime dtImg4ASAP = DateTime.MinValue;

        /// <summary>
        /// Counters start at zero for each of the four numbered sets.
        /// </summary>
        public int iHistory1 = 0;
        public int iHistory2 = 0;
        public int iHistory3 = 0;
        public int iHistory4 = 0;

        /// <summary>
        /// Starts false, so the window is not hidden at start unless code sets this flag before the
        /// form is shown.
        /// </summary>
        public bool bInitWindowHide = false;

        /// <summary>
        /// The fields declared here are null until InitializeComponent has created and wired the
        /// controls.
        /// </summary>
        public fMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// disposing is true when called through Dispose() and false from the finalizer. Managed
        /// components are touched only in the first case, because during finalization they may
        /// already be finalized.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container stays null when the form has no components that need it, so the
                // check prevents a NullReferenceException.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call runs on both paths so the form always releases its window handle.
            base.Dispose(disposing);
        }


        #region Controls
        private ContextMenu contextMenu1;

        private MenuItem mnuiSystrayRestore;

        private MenuItem mnuiSystrayExit;

        private Label lblArmDelay;

        private PictureBox ledTwitterConfigured;
        private Label label4;

        private PictureBox picRedFlash;
        private PictureBox ledAlertsDispatched;
        private PictureBox ledAlertsRaised;
        private PictureBox ledEmailConfig;
        private PictureBox ledTwitterPingConfigured;
        private PictureBox ledArmed;
        private Label label12;
        private Label label11;
        private Label label9;
        private Label label8;
        private Label label7;
        private PictureBox picGrey;
        private PictureBox picRed;
        private PictureBox picGreen;
        private PictureBox picGreenFlash;

        private Label label10;

        private Button btnDisarmSystem;

        private Button btnArmSystem;

        private ImageList ilsIcons;
        private Panel panelTop;
        private MenuItem menuItem7;
        private MenuItem mnuiSidebarNone;
        private MenuItem mnuiSidebarFull;
        private MenuItem mnuiSidebarSlim;
        private MenuItem mnuiSidebarMini;
        private MenuItem menuItem13;

        private Panel panelLights;

        private Panel panelBottom;

        private Panel panelLogs;

        private System.Windows.Forms.Timer timerImage;

        private System.Windows.Forms.Timer timerTwitterKeepAlive;

        private ContextMenu contextMenuImage1;

        private MenuItem menuItemImage1Refresh;


        private PictureBox ledEventServer;
        private Label lblEventServerStatus;

        private Label label1;

        /// <summary>
        /// With the namespaces imported above, the unqualified Timer means
        /// System.Windows.Forms.Timer. Its Tick runs on the UI thread, so handlers can update
        /// controls directly.
        /// </summary>
        private Timer timerEventServerPing;

        private Timer timerWebAlert;

        private MenuItem mnuiDisableWebAlerts;
        private Button btnResetWebAlerts;
        private PictureBox ledWebAlert;
        private MenuItem mnuiViewAlertDetails;
        private MenuItem mnuiClearAlert;
        private ContextMenu contextMenuAlerts;
        private MenuItem menuItem9;
        private MenuItem mnuiViewStatistics;
        /// <summary>
        /// These picture boxes are public and numbered 1 to 4, matching the four public timestamp
        /// and counter fields.
        /// </summary>
        public PictureBox pictureBox1;
        public PictureBox pictureBox2;
        public PictureBox pictureBox3;
        public PictureBox pictureBox4;

        private MenuItem menuItem10;

        #endregion
        #region Details
        private MenuItem menuItem11;

        private MenuItem mnuiWebSyncTopOfHour;

        private MenuItem mnuiWebSync15After;

        private MenuItem mnuiWebSync20After;

        private MenuItem mnuiWebSync30After;

        private MenuItem mnuiWebSync45After;
        private MenuItem menuItem12;

        private MenuItem mnuiCycleService;

        /// <summary>
        /// This timer is public, so code outside the form can start or stop it.
        /// </summary>
        public System.Windows.Forms.Timer timerCountdown;

        private MenuItem mnuiTriggerSummary;
        private MenuItem mnuiSystemTray;

        private Button btnToggleDock;

        /// <summary>
        /// Value is a decimal kept within the control's Minimum and Maximum, so code that reads it
        /// must convert it to an integer type.
        /// </summary>
        public NumericUpDown numArmDelay;

        private MenuItem mnuiBrowseProgramFolder;

        private MenuItem menuItem14;

        private MenuItem menuItem19;

        private MenuItem menuItem20;

        private MenuItem mnuiConfigureSettings;

        private MenuItem stcmConfigureSettings;

        private MenuItem stcmViewStatistics;

        private MenuItem stcmTriggerSummary;

        private MenuItem stcmBrowseFolder;

        private MenuItem stcmPopupImage1;
        private MenuItem stcmPopupImage2;
        private MenuItem stcmPopupImage3;
        private MenuItem stcmPopupImage4;

        private MenuItem mnuiVisitWebsite;

        private MenuItem menuItem15;
        private MenuItem menuItem17;
        private MenuItem mnuiBrowseLocalWebServer;
        private MenuItem mnuiFullScreen;

        #endregion
        #region Logs


        private TabControl tabControl1;

        private TabPage tabPage3;

        public TextBox txtLog;

        private TabPage tabPageRemoteCommands;

        private TabPage tabPage7;

        public TextBox txtStatus;

        private TabPage tabPageAlertsRaised;

        public ListView lvAlertsRaised;

        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader5;

        private ColumnHeader columnHeader2;

        private ColumnHeader columnHeader3;

        private ColumnHeader columnHeader4;
        private Button btnClearPendingAlerts;
        private TabPage tabPage6;

        public TextBox txtNotes;

        private TextBox textBox1;
        #endregion
        #region Form Display
        private Panel pnlLiveStats;

        private Label lblMiniStatUptime;

        private Label label3;

        private Label lblMiniStatEventCaption;

        private Label lblMiniStatEvents;

        private Label lblMiniStatTriggers;

        private Label label5;

        private Timer timerMiniStats;
        private Label lblMiniStatEmailSent;

        private Label lblMiniStatTwitterSent;

        private MenuItem menuItem18;

        private MenuItem menuItem21;

        private MenuItem menuItem22;

        private MenuItem mnuiViewAlertLog;

        private MenuItem mnuiViewStatusLog;

        private MenuItem mnuiViewRemoteLog;

        private MenuItem mnuiViewNotesLog;
        private Timer timerScheduler;

        private MenuItem mnuiTTSQuote;

        private MenuItem menuItem24;
        private MenuItem mnuiBackupFiles;
        private MenuItem menuItem23;

        private MenuItem menuItem27;

        private MenuItem mnuiReconnectEventServer;
        private MenuItem menuItem26;
        private Label lblFloodCount;

        private MenuItem mnuiViewControlPad;

        public TextBox txtMessages;

        #endregion
        private TextBox txtConsole;

        /// <summary>
        /// FileSystemWatcher raises its events on thread-pool threads unless SynchronizingObject is
        /// set. Handlers that touch controls need that object set, or must marshal the call with
        /// Invoke.
        /// </summary>
        private FileSystemWatcher fileSystemWatcher1;
        private FileSystemWatcher fileSystemWatcher2;
        private FileSystemWatcher fileSystemWatcher3;
        private FileSystemWatcher fileSystemWatcher4;

        /// <summary>
        /// Like the other unqualified timers, these tick on the UI thread and only while Enabled is
        /// true.
        /// </summary>
        private Timer timerASAP3;
        private Timer timerASAP4;

        private MenuItem menuItemImage1History;
        private MenuItem mnuiSystrayFullscreen;
        private MenuItem mnuiSystrayWebserver;
        private MenuItem mnuiSystrayOnlineHelp;
        private MenuItem menuItem25;
        private MenuItem stcmHistory1;
        private MenuItem stcmHistory2;
        private MenuItem stcmHistory3;
        private MenuItem stcmHistory4;
        /// <summary>
        /// A plain MenuItem reports its toggle state through Checked, which code reads to decide
        /// whether the option is active.
        /// </summary>
        private MenuItem mnuiDisablePowerEmails;
    }
}
