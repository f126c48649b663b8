using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace X10Dispatch {
	public partial class fMain : System.Windows.Forms.Form {

		/// <summary>
		/// Builds the window; dock order makes panelLogs fill between top and bottom panels.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fMain));
			this.SendFileButton = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuiBackupFiles = new System.Windows.Forms.MenuItem();
			this.menuItem23 = new System.Windows.Forms.MenuItem();
			this.menuItem27 = new System.Windows.Forms.MenuItem();
			this.mnuiReconnectEventServer = new System.Windows.Forms.MenuItem();
			this.menuItem26 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.mnuiSidebarNone = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.mnuiSidebarFull = new System.Windows.Forms.MenuItem();
			this.mnuiSidebarSlim = new System.Windows.Forms.MenuItem();
			this.mnuiSidebarMini = new System.Windows.Forms.MenuItem();
			this.mnuiSystemTray = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuiConfigureSettings = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.mnuiDisableSounds = new System.Windows.Forms.MenuItem();
			this.mnuiDisableEmails = new System.Windows.Forms.MenuItem();
			this.mnuiDisableTwitter = new System.Windows.Forms.MenuItem();
			this.mnuiDisableFileLaunch = new System.Windows.Forms.MenuItem();
			this.mnuiDisableWebAlerts = new System.Windows.Forms.MenuItem();
			this.mnuiDisablePowerEmails = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.mnuiCycleService = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.mnuiWebSyncTopOfHour = new System.Windows.Forms.MenuItem();
			this.mnuiWebSync15After = new System.Windows.Forms.MenuItem();
			this.mnuiWebSync20After = new System.Windows.Forms.MenuItem();
			this.mnuiWebSync30After = new System.Windows.Forms.MenuItem();
			this.mnuiWebSync45After = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.mnuiViewStatistics = new System.Windows.Forms.MenuItem();
			this.mnuiTriggerSummary = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.mnuiBrowseLocalWebServer = new System.Windows.Forms.MenuItem();
			this.mnuiViewControlPad = new System.Windows.Forms.MenuItem();
			this.mnuiBrowseProgramFolder = new System.Windows.Forms.MenuItem();
			this.mnuiFullScreen = new System.Windows.Forms.MenuItem();
			this.menuItem21 = new System.Windows.Forms.MenuItem();
			this.mnuiTTSQuote = new System.Windows.Forms.MenuItem();
			this.menuItem24 = new System.Windows.Forms.MenuItem();
			this.menuItem22 = new System.Windows.Forms.MenuItem();
			this.mnuiViewAlertLog = new System.Windows.Forms.MenuItem();
			this.mnuiViewStatusLog = new System.Windows.Forms.MenuItem();
			this.mnuiViewRemoteLog = new System.Windows.Forms.MenuItem();
			this.mnuiViewNotesLog = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.mnuiVisitWebsite = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.timerArm = new System.Windows.Forms.Timer(this.components);
			this.timerAlert = new System.Windows.Forms.Timer(this.components);
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.mnuiSystrayRestore = new System.Windows.Forms.MenuItem();
			this.mnuiSystrayFullscreen = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.stcmPopupImage1 = new System.Windows.Forms.MenuItem();
			this.stcmPopupImage2 = new System.Windows.Forms.MenuItem();
			this.stcmPopupImage3 = new System.Windows.Forms.MenuItem();
			this.stcmPopupImage4 = new System.Windows.Forms.MenuItem();
			this.menuItem25 = new System.Windows.Forms.MenuItem();
			this.stcmHistory1 = new System.Windows.Forms.MenuItem();
			this.stcmHistory2 = new System.Windows.Forms.MenuItem();
			this.stcmHistory3 = new System.Windows.Forms.MenuItem();
			this.stcmHistory4 = new System.Windows.Forms.MenuItem();
			this.menuItem19 = new System.Windows.Forms.MenuItem();
			this.mnuiSystrayWebserver = new System.Windows.Forms.MenuItem();
			this.stcmBrowseFolder = new System.Windows.Forms.MenuItem();
			this.stcmViewStatistics = new System.Windows.Forms.MenuItem();
			this.stcmTriggerSummary = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.stcmConfigureSettings = new System.Windows.Forms.MenuItem();
			this.mnuiSystrayOnlineHelp = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
			this.mnuiSystrayExit = new System.Windows.Forms.MenuItem();
			this.panelTop = new System.Windows.Forms.Panel();
			this.numArmDelay = new System.Windows.Forms.NumericUpDown();
			this.btnToggleDock = new System.Windows.Forms.Button();
			this.ledWebAlert = new System.Windows.Forms.PictureBox();
			this.btnResetWebAlerts = new System.Windows.Forms.Button();
			this.ilsIcons = new System.Windows.Forms.ImageList(this.components);
			this.lblEventServerStatus = new System.Windows.Forms.Label();
			this.lblArmDelay = new System.Windows.Forms.Label();
			this.panelLights = new System.Windows.Forms.Panel();
			this.ledEventServer = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ledTwitterConfigured = new System.Windows.Forms.PictureBox();
			this.label4 = new System.Windows.Forms.Label();
			this.picRedFlash = new System.Windows.Forms.PictureBox();
			this.ledAlertsDispatched = new System.Windows.Forms.PictureBox();
			this.ledAlertsRaised = new System.Windows.Forms.PictureBox();
			this.ledEmailConfig = new System.Windows.Forms.PictureBox();
			this.ledTwitterPingConfigured = new System.Windows.Forms.PictureBox();
			this.ledArmed = new System.Windows.Forms.PictureBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.picGrey = new System.Windows.Forms.PictureBox();
			this.picRed = new System.Windows.Forms.PictureBox();
			this.picGreen = new System.Windows.Forms.PictureBox();
			this.picGreenFlash = new System.Windows.Forms.PictureBox();
			this.label10 = new System.Windows.Forms.Label();
			this.btnDisarmSystem = new System.Windows.Forms.Button();
			this.btnArmSystem = new System.Windows.Forms.Button();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.contextMenuImage1 = new System.Windows.Forms.ContextMenu();
			this.menuItemImage1Refresh = new System.Windows.Forms.MenuItem();
			this.menuItemImage1History = new System.Windows.Forms.MenuItem();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panelLogs = new System.Windows.Forms.Panel();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.txtLog = new System.Windows.Forms.TextBox();
			this.tabPage7 = new System.Windows.Forms.TabPage();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.tabPageRemoteCommands = new System.Windows.Forms.TabPage();
			this.txtMessages = new System.Windows.Forms.TextBox();
			this.txtConsole = new System.Windows.Forms.TextBox();
			this.tabPageAlertsRaised = new System.Windows.Forms.TabPage();
			this.lvAlertsRaised = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuAlerts = new System.Windows.Forms.ContextMenu();
			this.mnuiViewAlertDetails = new System.Windows.Forms.MenuItem();
			this.mnuiClearAlert = new System.Windows.Forms.MenuItem();
			this.btnClearPendingAlerts = new System.Windows.Forms.Button();
			this.tabPage6 = new System.Windows.Forms.TabPage();
			this.txtNotes = new System.Windows.Forms.TextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.pnlLiveStats = new System.Windows.Forms.Panel();
			this.lblFloodCount = new System.Windows.Forms.Label();
			this.lblMiniStatEmailSent = new System.Windows.Forms.Label();
			this.lblMiniStatTwitterSent = new System.Windows.Forms.Label();
			this.lblMiniStatTriggers = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblMiniStatEvents = new System.Windows.Forms.Label();
			this.lblMiniStatUptime = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblMiniStatEventCaption = new System.Windows.Forms.Label();
			this.timerImage = new System.Windows.Forms.Timer(this.components);
			this.timerTwitterKeepAlive = new System.Windows.Forms.Timer(this.components);
			this.timerEventServerPing = new System.Windows.Forms.Timer(this.components);
			this.timerWebAlert = new System.Windows.Forms.Timer(this.components);
			this.timerCountdown = new System.Windows.Forms.Timer(this.components);
			this.timerMiniStats = new System.Windows.Forms.Timer(this.components);
			this.timerScheduler = new System.Windows.Forms.Timer(this.components);
			this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
			this.fileSystemWatcher2 = new System.IO.FileSystemWatcher();
			this.fileSystemWatcher3 = new System.IO.FileSystemWatcher();
			this.fileSystemWatcher4 = new System.IO.FileSystemWatcher();
			this.timerASAP3 = new System.Windows.Forms.Timer(this.components);
			this.timerASAP4 = new System.Windows.Forms.Timer(this.components);
			this.panelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numArmDelay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ledWebAlert)).BeginInit();
			this.panelLights.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ledEventServer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ledTwitterConfigured)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picRedFlash)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ledAlertsDispatched)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ledAlertsRaised)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ledEmailConfig)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ledTwitterPingConfigured)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ledArmed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picGrey)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picRed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picGreen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picGreenFlash)).BeginInit();
			this.panelBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panelLogs.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage7.SuspendLayout();
			this.tabPageRemoteCommands.SuspendLayout();
			this.tabPageAlertsRaised.SuspendLayout();
			this.tabPage6.SuspendLayout();
			this.pnlLiveStats.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher4)).BeginInit();
			this.SuspendLayout();
			// 
			// SendFileButton
			// 
			this.SendFileButton.Location = new System.Drawing.Point(0, 0);
			this.SendFileButton.Name = "SendFileButton";
			this.SendFileButton.Size = new System.Drawing.Size(75, 23);
			this.SendFileButton.TabIndex = 43;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem7,
            this.menuItem3,
            this.menuItem9,
            this.menuItem5});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuiBackupFiles,
            this.menuItem23,
            this.menuItem27,
            this.mnuiReconnectEventServer,
            this.menuItem26,
            this.menuItem2});
			this.menuItem1.Text = "&File";
			// 
			// mnuiBackupFiles
			// 
			this.mnuiBackupFiles.Index = 0;
			this.mnuiBackupFiles.Text = "Backup your X10Dispatcher...";
			this.mnuiBackupFiles.Click += new System.EventHandler(this.mnuiBackupFiles_Click);
			// 
			// menuItem23
			// 
			this.menuItem23.Index = 1;
			this.menuItem23.Text = "Restore your X10Dispatcher...";
			this.menuItem23.Click += new System.EventHandler(this.menuItem23_Click);
			// 
			// menuItem27
			// 
			this.menuItem27.Index = 2;
			this.menuItem27.Text = "-";
			// 
			// mnuiReconnectEventServer
			// 
			this.mnuiReconnectEventServer.Index = 3;
			this.mnuiReconnectEventServer.Text = "Reconnect to Event Server";
			this.mnuiReconnectEventServer.Visible = false;
			this.mnuiReconnectEventServer.Click += new System.EventHandler(this.mnuiReconnectEventServer_Click);
			// 
			// menuItem26
			// 
			this.menuItem26.Index = 4;
			this.menuItem26.Text = "-";
			this.menuItem26.Visible = false;
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 5;
			this.menuItem2.Text = "E&xit";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			this.menuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuiSidebarNone,
            this.menuItem13,
            this.mnuiSidebarFull,
            this.mnuiSidebarSlim,
            this.mnuiSidebarMini,
            this.mnuiSystemTray});
			this.menuItem7.Text = "Dock";
			// 
			// mnuiSidebarNone
			// 
			this.mnuiSidebarNone.Index = 0;
			this.mnuiSidebarNone.Shortcut = System.Windows.Forms.Shortcut.F4;
			this.mnuiSidebarNone.Text = "Normal Window";
			this.mnuiSidebarNone.Click += new System.EventHandler(this.mnuiSidebarNone_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 1;
			this.menuItem13.Text = "-";
			// 
			// mnuiSidebarFull
			// 
			this.mnuiSidebarFull.Index = 2;
			this.mnuiSidebarFull.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.mnuiSidebarFull.Text = "Full Sidebar";
			this.mnuiSidebarFull.Click += new System.EventHandler(this.mnuiSidebarFull_Click);
			// 
			// mnuiSidebarSlim
			// 
			this.mnuiSidebarSlim.Index = 3;
			this.mnuiSidebarSlim.Shortcut = System.Windows.Forms.Shortcut.F6;
			this.mnuiSidebarSlim.Text = "Slim Sidebar";
			this.mnuiSidebarSlim.Click += new System.EventHandler(this.mnuiSidebarSlim_Click);
			// 
			// mnuiSidebarMini
			// 
			this.mnuiSidebarMini.Index = 4;
			this.mnuiSidebarMini.Text = "Compact Mode";
			this.mnuiSidebarMini.Click += new System.EventHandler(this.mnuiSidebarMini_Click);
			// 
			// mnuiSystemTray
			// 
			this.mnuiSystemTray.Index = 5;
			this.mnuiSystemTray.Shortcut = System.Windows.Forms.Shortcut.F7;
			this.mnuiSystemTray.Text = "Minimize to System Tray";
			this.mnuiSystemTray.Click += new System.EventHandler(this.mnuiSystemTray_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuiConfigureSettings,
            this.menuItem8,
            this.mnuiDisableSounds,
            this.mnuiDisableEmails,
            this.mnuiDisableTwitter,
            this.mnuiDisableFileLaunch,
            this.mnuiDisableWebAlerts,
            this.mnuiDisablePowerEmails,
            this.menuItem12,
            this.mnuiCycleService,
            this.menuItem10,
            this.menuItem11});
			this.menuItem3.Text = "&Options";
			// 
			// mnuiConfigureSettings
			// 
			this.mnuiConfigureSettings.Index = 0;
			this.mnuiConfigureSettings.Shortcut = System.Windows.Forms.Shortcut.F8;
			this.mnuiConfigureSettings.Text = "&Configure Settings...";
			this.mnuiConfigureSettings.Click += new System.EventHandler(this.mnuiConfigureSettings_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 1;
			this.menuItem8.Text = "-";
			// 
			// mnuiDisableSounds
			// 
			this.mnuiDisableSounds.Index = 2;
			this.mnuiDisableSounds.Text = "Disable Sounds";
			this.mnuiDisableSounds.Click += new System.EventHandler(this.mnuiDisableSounds_Click);
			// 
			// mnuiDisableEmails
			// 
			this.mnuiDisableEmails.Index = 3;
			this.mnuiDisableEmails.Text = "Disable Email Alerts";
			this.mnuiDisableEmails.Click += new System.EventHandler(this.mnuiDisableEmails_Click);
			// 
			// mnuiDisableTwitter
			// 
			this.mnuiDisableTwitter.Index = 4;
			this.mnuiDisableTwitter.Text = "Disable Twitter Alerts";
			this.mnuiDisableTwitter.Click += new System.EventHandler(this.mnuiDisableTwitter_Click);
			// 
			// mnuiDisableFileLaunch
			// 
			this.mnuiDisableFileLaunch.Index = 5;
			this.mnuiDisableFileLaunch.Text = "Disable File Launch";
			this.mnuiDisableFileLaunch.Click += new System.EventHandler(this.mnuiDisableFileLaunch_Click);
			// 
			// mnuiDisableWebAlerts
			// 
			this.mnuiDisableWebAlerts.Index = 6;
			this.mnuiDisableWebAlerts.Text = "Disable Web Alerts";
			this.mnuiDisableWebAlerts.Click += new System.EventHandler(this.mnuiDisableWebAlerts_Click);
			// 
			// mnuiDisablePowerEmails
			// 
			this.mnuiDisablePowerEmails.Index = 7;
			this.mnuiDisablePowerEmails.Text = "Disable Power Alert Emails";
			this.mnuiDisablePowerEmails.Click += new System.EventHandler(this.mnuiDisablePowerEmails_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 8;
			this.menuItem12.Text = "-";
			// 
			// mnuiCycleService
			// 
			this.mnuiCycleService.Index = 9;
			this.mnuiCycleService.Text = "Cycle (Reset) x10nets Service";
			this.mnuiCycleService.Click += new System.EventHandler(this.mnuiCycleService_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 10;
			this.menuItem10.Text = "-";
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 11;
			this.menuItem11.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuiWebSyncTopOfHour,
            this.mnuiWebSync15After,
            this.mnuiWebSync20After,
            this.mnuiWebSync30After,
            this.mnuiWebSync45After});
			this.menuItem11.Text = "Synchronize Web Alerts to...";
			// 
			// mnuiWebSyncTopOfHour
			// 
			this.mnuiWebSyncTopOfHour.Index = 0;
			this.mnuiWebSyncTopOfHour.Text = "Top of the Hour";
			this.mnuiWebSyncTopOfHour.Click += new System.EventHandler(this.mnuiWebSyncTopOfHour_Click);
			// 
			// mnuiWebSync15After
			// 
			this.mnuiWebSync15After.Index = 1;
			this.mnuiWebSync15After.Text = "15 After";
			this.mnuiWebSync15After.Click += new System.EventHandler(this.mnuiWebSync15After_Click);
			// 
			// mnuiWebSync20After
			// 
			this.mnuiWebSync20After.Index = 2;
			this.mnuiWebSync20After.Text = "20 After";
			this.mnuiWebSync20After.Click += new System.EventHandler(this.mnuiWebSync20After_Click);
			// 
			// mnuiWebSync30After
			// 
			this.mnuiWebSync30After.Index = 3;
			this.mnuiWebSync30After.Text = "30 After";
			this.mnuiWebSync30After.Click += new System.EventHandler(this.mnuiWebSync30After_Click);
			// 
			// mnuiWebSync45After
			// 
			this.mnuiWebSync45After.Index = 4;
			this.mnuiWebSync45After.Text = "45 After";
			this.mnuiWebSync45After.Click += new System.EventHandler(this.mnuiWebSync45After_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 3;
			this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuiViewStatistics,
            this.mnuiTriggerSummary,
            this.menuItem15,
            this.mnuiBrowseLocalWebServer,
            this.mnuiViewControlPad,
            this.mnuiBrowseProgramFolder,
            this.mnuiFullScreen,
            this.menuItem21,
            this.mnuiTTSQuote,
            this.menuItem24,
            this.menuItem22});
			this.menuItem9.Text = "View";
			// 
			// mnuiViewStatistics
			// 
			this.mnuiViewStatistics.Index = 0;
			this.mnuiViewStatistics.Shortcut = System.Windows.Forms.Shortcut.F9;
			this.mnuiViewStatistics.Text = "Statistics";
			this.mnuiViewStatistics.Click += new System.EventHandler(this.mnuiViewStatistics_Click);
			// 
			// mnuiTriggerSummary
			// 
			this.mnuiTriggerSummary.Index = 1;
			this.mnuiTriggerSummary.Text = "Trigger Summary";
			this.mnuiTriggerSummary.Click += new System.EventHandler(this.mnuiTriggerSummary_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 2;
			this.menuItem15.Text = "-";
			// 
			// mnuiBrowseLocalWebServer
			// 
			this.mnuiBrowseLocalWebServer.Index = 3;
			this.mnuiBrowseLocalWebServer.Shortcut = System.Windows.Forms.Shortcut.F12;
			this.mnuiBrowseLocalWebServer.Text = "Browse Your X10Dispatch Web Server";
			this.mnuiBrowseLocalWebServer.Click += new System.EventHandler(this.mnuiBrowseLocalWebServer_Click);
			// 
			// mnuiViewControlPad
			// 
			this.mnuiViewControlPad.Index = 4;
			this.mnuiViewControlPad.Shortcut = System.Windows.Forms.Shortcut.F10;
			this.mnuiViewControlPad.Text = "View Macro Control Pad";
			this.mnuiViewControlPad.Click += new System.EventHandler(this.mnuiViewControlPad_Click);
			// 
			// mnuiBrowseProgramFolder
			// 
			this.mnuiBrowseProgramFolder.Index = 5;
			this.mnuiBrowseProgramFolder.Text = "Browse Program Folder";
			this.mnuiBrowseProgramFolder.Click += new System.EventHandler(this.mnuiBrowseProgramFolder_Click);
			// 
			// mnuiFullScreen
			// 
			this.mnuiFullScreen.Index = 6;
			this.mnuiFullScreen.Shortcut = System.Windows.Forms.Shortcut.F11;
			this.mnuiFullScreen.Text = "Full Screen";
			this.mnuiFullScreen.Click += new System.EventHandler(this.mnuiFullScreen_Click);
			// 
			// menuItem21
			// 
			this.menuItem21.Index = 7;
			this.menuItem21.Text = "-";
			// 
			// mnuiTTSQuote
			// 
			this.mnuiTTSQuote.Index = 8;
			this.mnuiTTSQuote.Text = "TTS A Random Quote (from qotd.org)";
			this.mnuiTTSQuote.Click += new System.EventHandler(this.mnuiTTSQuote_Click);
			// 
			// menuItem24
			// 
			this.menuItem24.Index = 9;
			this.menuItem24.Text = "-";
			// 
			// menuItem22
			// 
			this.menuItem22.Index = 10;
			this.menuItem22.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuiViewAlertLog,
            this.mnuiViewStatusLog,
            this.mnuiViewRemoteLog,
            this.mnuiViewNotesLog});
			this.menuItem22.Text = "Log Files";
			// 
			// mnuiViewAlertLog
			// 
			this.mnuiViewAlertLog.Index = 0;
			this.mnuiViewAlertLog.Text = "View Alert Log";
			this.mnuiViewAlertLog.Click += new System.EventHandler(this.mnuiViewAlertLog_Click);
			// 
			// mnuiViewStatusLog
			// 
			this.mnuiViewStatusLog.Index = 1;
			this.mnuiViewStatusLog.Text = "View Status Log";
			this.mnuiViewStatusLog.Click += new System.EventHandler(this.mnuiViewStatusLog_Click);
			// 
			// mnuiViewRemoteLog
			// 
			this.mnuiViewRemoteLog.Index = 2;
			this.mnuiViewRemoteLog.Text = "View Remote Log";
			this.mnuiViewRemoteLog.Click += new System.EventHandler(this.mnuiViewRemoteLog_Click);
			// 
			// mnuiViewNotesLog
			// 
			this.mnuiViewNotesLog.Index = 3;
			this.mnuiViewNotesLog.Text = "View Notes Log";
			this.mnuiViewNotesLog.Click += new System.EventHandler(this.mnuiViewNotesLog_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 4;
			this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuiVisitWebsite,
            this.menuItem18,
            this.menuItem6});
			this.menuItem5.Text = "&Help";
			// 
			// mnuiVisitWebsite
			// 
			this.mnuiVisitWebsite.Index = 0;
			this.mnuiVisitWebsite.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.mnuiVisitWebsite.Text = "X10Dispatch Web Page";
			this.mnuiVisitWebsite.Click += new System.EventHandler(this.mnuiVisitWebsite_Click);
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 1;
			this.menuItem18.Text = "-";
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 2;
			this.menuItem6.Text = "&About/QuickHelp";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// timerArm
			// 
			this.timerArm.Interval = 10000;
			this.timerArm.Tick += new System.EventHandler(this.timerArm_Tick);
			// 
			// timerAlert
			// 
			this.timerAlert.Tick += new System.EventHandler(this.timerAlert_Tick);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuiSystrayRestore,
            this.mnuiSystrayFullscreen,
            this.menuItem14,
            this.menuItem25,
            this.menuItem19,
            this.mnuiSystrayWebserver,
            this.stcmBrowseFolder,
            this.stcmViewStatistics,
            this.stcmTriggerSummary,
            this.menuItem17,
            this.stcmConfigureSettings,
            this.mnuiSystrayOnlineHelp,
            this.menuItem20,
            this.mnuiSystrayExit});

			this.mnuiSystrayRestore.Index = 0;
			this.mnuiSystrayRestore.Text = "Restore";
			this.mnuiSystrayRestore.Click += new System.EventHandler(this.mnuiSystrayRestore_Click);
			// 
			// mnuiSystrayFullscreen
			// 
			this.mnuiSystrayFullscreen.Index = 1;
			this.mnuiSystrayFullscreen.Text = "Show Fullscreen/Toolbar";
			this.mnuiSystrayFullscreen.Click += new System.EventHandler(this.mnuiSystrayFullscreen_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 2;
			this.menuItem14.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.stcmPopupImage1,
            this.stcmPopupImage2,
            this.stcmPopupImage3,
            this.stcmPopupImage4});
			this.menuItem14.Text = "Image Viewer";
			// 
			// stcmPopupImage1
			// 
			this.stcmPopupImage1.Index = 0;
			this.stcmPopupImage1.Text = "Slot 1";
			this.stcmPopupImage1.Click += new System.EventHandler(this.stcmPopupImage1_Click);
			// 
			// stcmPopupImage2
			// 
			this.stcmPopupImage2.Index = 1;
			this.stcmPopupImage2.Text = "Slot 2";
			this.stcmPopupImage2.Click += new System.EventHandler(this.stcmPopupImage2_Click);
			// 
			// stcmPopupImage3
			// 
			this.stcmPopupImage3.Index = 2;
			this.stcmPopupImage3.Text = "Slot 3";
			this.stcmPopupImage3.Click += new System.EventHandler(this.stcmPopupImage3_Click);
			// 
			// stcmPopupImage4
			// 
			this.stcmPopupImage4.Index = 3;
			this.stcmPopupImage4.Text = "Slot 4";
			this.stcmPopupImage4.Click += new System.EventHandler(this.stcmPopupImage4_Click);
			// 
			// menuItem25
			// 
			this.menuItem25.Index = 3;
			this.menuItem25.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.stcmHistory1,
            this.stcmHistory2,
            this.stcmHistory3,
            this.stcmHistory4});
			this.menuItem25.Text = "Image History";
			// 
			// stcmHistory1
			// 
			this.stcmHistory1.Index = 0;
			this.stcmHistory1.Text = "Slot 1";
			this.stcmHistory1.Click += new System.EventHandler(this.stcmHistory1_Click);
			// 
			// stcmHistory2
			// 
			this.stcmHistory2.Index = 1;
			this.stcmHistory2.Text = "Slot 2";
			this.stcmHistory2.Click += new System.EventHandler(this.stcmHistory2_Click);
			// 
			// stcmHistory3
			// 
			this.stcmHistory3.Index = 2;
			this.stcmHistory3.Text = "Slot 3";
			this.stcmHistory3.Click += new System.EventHandler(this.stcmHistory3_Click);
			// 
			// stcmHistory4
			// 
			this.stcmHistory4.Index = 3;
			this.stcmHistory4.Text = "Slot 4";
			this.stcmHistory4.Click += new System.EventHandler(this.stcmHistory4_Click);
			// 
			// menuItem19
			// 
			this.menuItem19.Index = 4;
			this.menuItem19.Text = "-";
			// 
			// mnuiSystrayWebserver
			// 
			this.mnuiSystrayWebserver.Index = 5;
			this.mnuiSystrayWebserver.Text = "Browse Web Server";
			this.mnuiSystrayWebserver.Click += new System.EventHandler(this.mnuiSystrayWebserver_Click);
			// 
			// stcmBrowseFolder
			// 
			this.stcmBrowseFolder.Index = 6;
			this.stcmBrowseFolder.Text = "Browse Program Folder";
			this.stcmBrowseFolder.Click += new System.EventHandler(this.mnuiBrowseProgramFolder_Click);
			// 
			// stcmViewStatistics
			// 
			this.stcmViewStatistics.Index = 7;
			this.stcmViewStatistics.Text = "Statistics";
			this.stcmViewStatistics.Click += new System.EventHandler(this.mnuiViewStatistics_Click);
			// 
			// stcmTriggerSummary
			// 
			this.stcmTriggerSummary.Index = 8;
			this.stcmTriggerSummary.Text = "Trigger Summary";
			this.stcmTriggerSummary.Click += new System.EventHandler(this.mnuiTriggerSummary_Click);
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 9;
			this.menuItem17.Text = "-";
			// 
			// stcmConfigureSettings
			// 
			this.stcmConfigureSettings.Index = 10;
			this.stcmConfigureSettings.Text = "Configure Settings";
			this.stcmConfigureSettings.Click += new System.EventHandler(this.mnuiConfigureSettings_Click);
			// 
			// mnuiSystrayOnlineHelp
			// 
			this.mnuiSystrayOnlineHelp.Index = 11;
			this.mnuiSystrayOnlineHelp.Text = "Online Help";
			this.mnuiSystrayOnlineHelp.Click += new System.EventHandler(this.mnuiSystrayOnlineHelp_Click);
			// 
			// menuItem20
			// 
			this.menuItem20.Index = 12;
			this.menuItem20.Text = "-";
			// 
			// mnuiSystrayExit
			// 
			this.mnuiSystrayExit.Index = 13;
			this.mnuiSystrayExit.Text = "Exit";
			this.mnuiSystrayExit.Click += new System.EventHandler(this.mnuiSystrayExit_Click);
			// 
			// panelTop
			// 
			this.panelTop.BackColor = System.Drawing.Color.Transparent;
			this.panelTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelTop.Controls.Add(this.numArmDelay);
			this.panelTop.Controls.Add(this.btnToggleDock);
			this.panelTop.Controls.Add(this.ledWebAlert);
			this.panelTop.Controls.Add(this.btnResetWebAlerts);
			this.panelTop.Controls.Add(this.lblEventServerStatus);
			this.panelTop.Controls.Add(this.lblArmDelay);
			this.panelTop.Controls.Add(this.panelLights);
			this.panelTop.Controls.Add(this.label10);
			this.panelTop.Controls.Add(this.btnDisarmSystem);
			this.panelTop.Controls.Add(this.btnArmSystem);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(440, 224);
			this.panelTop.TabIndex = 38;
			this.panelTop.DoubleClick += new System.EventHandler(this.panelTop_DoubleClick);

			// 
			// numArmDelay
			// 
			this.numArmDelay.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numArmDelay.Location = new System.Drawing.Point(366, 66);
			this.numArmDelay.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.numArmDelay.Name = "numArmDelay";
			this.numArmDelay.Size = new System.Drawing.Size(50, 26);
			this.numArmDelay.TabIndex = 47;

			// 
			// btnToggleDock
			// 
			this.btnToggleDock.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnToggleDock.Image = ((System.Drawing.Image)(resources.GetObject("btnToggleDock.Image")));
			this.btnToggleDock.Location = new System.Drawing.Point(379, 106);
			this.btnToggleDock.Name = "btnToggleDock";
			this.btnToggleDock.Size = new System.Drawing.Size(38, 34);
			this.btnToggleDock.TabIndex = 46;
			this.btnToggleDock.UseVisualStyleBackColor = false;
			this.btnToggleDock.Click += new System.EventHandler(this.btnToggleDock_Click);
			this.btnToggleDock.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnToggleDock_MouseUp);
			// 
			// ledWebAlert
			// 
			this.ledWebAlert.BackColor = System.Drawing.Color.Transparent;
			this.ledWebAlert.Image = ((System.Drawing.Image)(resources.GetObject("ledWebAlert.Image")));
			this.ledWebAlert.Location = new System.Drawing.Point(21, 148);
			this.ledWebAlert.Name = "ledWebAlert";
			this.ledWebAlert.Size = new System.Drawing.Size(16, 16);
			this.ledWebAlert.TabIndex = 45;
			this.ledWebAlert.TabStop = false;
			this.ledWebAlert.Tag = "5";
			this.ledWebAlert.Visible = false;
			// 
			// btnResetWebAlerts
			// 
			this.btnResetWebAlerts.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnResetWebAlerts.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnResetWebAlerts.ImageIndex = 14;
			this.btnResetWebAlerts.ImageList = this.ilsIcons;
			this.btnResetWebAlerts.Location = new System.Drawing.Point(44, 144);
			this.btnResetWebAlerts.Name = "btnResetWebAlerts";
			this.btnResetWebAlerts.Size = new System.Drawing.Size(112, 33);
			this.btnResetWebAlerts.TabIndex = 44;
			this.btnResetWebAlerts.Text = "Reset WebAlerts";
			this.btnResetWebAlerts.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnResetWebAlerts.UseVisualStyleBackColor = false;
			this.btnResetWebAlerts.Visible = false;
			this.btnResetWebAlerts.Click += new System.EventHandler(this.btnResetWebAlerts_Click);
			// 
			// ilsIcons
			// 
			this.ilsIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilsIcons.ImageStream")));
			this.ilsIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.ilsIcons.Images.SetKeyName(0, "");
			this.ilsIcons.Images.SetKeyName(1, "");
			this.ilsIcons.Images.SetKeyName(2, "");
			this.ilsIcons.Images.SetKeyName(3, "");
			this.ilsIcons.Images.SetKeyName(4, "");
			this.ilsIcons.Images.SetKeyName(5, "");
			this.ilsIcons.Images.SetKeyName(6, "");
			this.ilsIcons.Images.SetKeyName(7, "");
			this.ilsIcons.Images.SetKeyName(8, "");
			this.ilsIcons.Images.SetKeyName(9, "");
			this.ilsIcons.Images.SetKeyName(10, "");
			this.ilsIcons.Images.SetKeyName(11, "");
			this.ilsIcons.Images.SetKeyName(12, "");
			this.ilsIcons.Images.SetKeyName(13, "");
			this.ilsIcons.Images.SetKeyName(14, "");
			this.ilsIcons.Images.SetKeyName(15, "");
			this.ilsIcons.Images.SetKeyName(16, "");
			this.ilsIcons.Images.SetKeyName(17, "msnicon_red2.bmp");
			this.ilsIcons.Images.SetKeyName(18, "msnicon_green2.bmp");
			this.ilsIcons.Images.SetKeyName(19, "msnicon_default2.bmp");
			// 
			// lblEventServerStatus
			// 
			this.lblEventServerStatus.BackColor = System.Drawing.Color.Gainsboro;
			this.lblEventServerStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblEventServerStatus.Location = new System.Drawing.Point(208, 168);
			this.lblEventServerStatus.Name = "lblEventServerStatus";
			this.lblEventServerStatus.Size = new System.Drawing.Size(200, 30);
			this.lblEventServerStatus.TabIndex = 43;
			this.lblEventServerStatus.Visible = false;
			// 
			// lblArmDelay
			// 
			this.lblArmDelay.BackColor = System.Drawing.Color.Transparent;
			this.lblArmDelay.Location = new System.Drawing.Point(236, 86);
			this.lblArmDelay.Name = "lblArmDelay";
			this.lblArmDelay.Size = new System.Drawing.Size(72, 24);
			this.lblArmDelay.TabIndex = 41;
			this.lblArmDelay.Text = "(In Seconds)";
			this.lblArmDelay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// panelLights
			// 
			this.panelLights.BackColor = System.Drawing.Color.DimGray;
			this.panelLights.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelLights.Controls.Add(this.ledEventServer);
			this.panelLights.Controls.Add(this.label1);
			this.panelLights.Controls.Add(this.ledTwitterConfigured);
			this.panelLights.Controls.Add(this.label4);
			this.panelLights.Controls.Add(this.picRedFlash);
			this.panelLights.Controls.Add(this.ledAlertsDispatched);
			this.panelLights.Controls.Add(this.ledAlertsRaised);
			this.panelLights.Controls.Add(this.ledEmailConfig);
			this.panelLights.Controls.Add(this.ledTwitterPingConfigured);
			this.panelLights.Controls.Add(this.ledArmed);
			this.panelLights.Controls.Add(this.label12);
			this.panelLights.Controls.Add(this.label11);
			this.panelLights.Controls.Add(this.label9);
			this.panelLights.Controls.Add(this.label8);
			this.panelLights.Controls.Add(this.label7);
			this.panelLights.Controls.Add(this.picGrey);
			this.panelLights.Controls.Add(this.picRed);
			this.panelLights.Controls.Add(this.picGreen);
			this.panelLights.Controls.Add(this.picGreenFlash);
			this.panelLights.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.panelLights.ForeColor = System.Drawing.Color.White;
			this.panelLights.Location = new System.Drawing.Point(8, 8);
			this.panelLights.Name = "panelLights";
			this.panelLights.Size = new System.Drawing.Size(176, 130);
			this.panelLights.TabIndex = 40;
			// 
			// ledEventServer
			// 
			this.ledEventServer.Image = ((System.Drawing.Image)(resources.GetObject("ledEventServer.Image")));
			this.ledEventServer.Location = new System.Drawing.Point(152, 104);
			this.ledEventServer.Name = "ledEventServer";
			this.ledEventServer.Size = new System.Drawing.Size(16, 16);
			this.ledEventServer.TabIndex = 47;
			this.ledEventServer.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 104);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 46;
			this.label1.Text = "Event Server :";
			// 
			// ledTwitterConfigured
			// 
			this.ledTwitterConfigured.Image = ((System.Drawing.Image)(resources.GetObject("ledTwitterConfigured.Image")));
			this.ledTwitterConfigured.Location = new System.Drawing.Point(152, 56);
			this.ledTwitterConfigured.Name = "ledTwitterConfigured";
			this.ledTwitterConfigured.Size = new System.Drawing.Size(16, 16);
			this.ledTwitterConfigured.TabIndex = 45;
			this.ledTwitterConfigured.TabStop = false;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(126, 16);
			this.label4.TabIndex = 44;
			this.label4.Text = "Twitter Configured :";
			// 
			// picRedFlash
			// 
			this.picRedFlash.Image = ((System.Drawing.Image)(resources.GetObject("picRedFlash.Image")));
			this.picRedFlash.Location = new System.Drawing.Point(192, 56);
			this.picRedFlash.Name = "picRedFlash";
			this.picRedFlash.Size = new System.Drawing.Size(16, 16);
			this.picRedFlash.TabIndex = 43;
			this.picRedFlash.TabStop = false;
			this.picRedFlash.Tag = "5";
			this.picRedFlash.Visible = false;
			// 
			// ledAlertsDispatched
			// 
			this.ledAlertsDispatched.Image = ((System.Drawing.Image)(resources.GetObject("ledAlertsDispatched.Image")));
			this.ledAlertsDispatched.Location = new System.Drawing.Point(152, 40);
			this.ledAlertsDispatched.Name = "ledAlertsDispatched";
			this.ledAlertsDispatched.Size = new System.Drawing.Size(16, 16);
			this.ledAlertsDispatched.TabIndex = 42;
			this.ledAlertsDispatched.TabStop = false;
			// 
			// ledAlertsRaised
			// 
			this.ledAlertsRaised.Image = ((System.Drawing.Image)(resources.GetObject("ledAlertsRaised.Image")));
			this.ledAlertsRaised.Location = new System.Drawing.Point(152, 24);
			this.ledAlertsRaised.Name = "ledAlertsRaised";
			this.ledAlertsRaised.Size = new System.Drawing.Size(16, 16);
			this.ledAlertsRaised.TabIndex = 41;
			this.ledAlertsRaised.TabStop = false;
			// 
			// ledEmailConfig
			// 
			this.ledEmailConfig.Image = ((System.Drawing.Image)(resources.GetObject("ledEmailConfig.Image")));
			this.ledEmailConfig.Location = new System.Drawing.Point(152, 88);
			this.ledEmailConfig.Name = "ledEmailConfig";
			this.ledEmailConfig.Size = new System.Drawing.Size(16, 16);
			this.ledEmailConfig.TabIndex = 40;
			this.ledEmailConfig.TabStop = false;
			// 
			// ledTwitterPingConfigured
			// 
			this.ledTwitterPingConfigured.Image = ((System.Drawing.Image)(resources.GetObject("ledTwitterPingConfigured.Image")));
			this.ledTwitterPingConfigured.Location = new System.Drawing.Point(152, 72);
			this.ledTwitterPingConfigured.Name = "ledTwitterPingConfigured";
			this.ledTwitterPingConfigured.Size = new System.Drawing.Size(16, 16);
			this.ledTwitterPingConfigured.TabIndex = 39;
			this.ledTwitterPingConfigured.TabStop = false;
			// 
			// ledArmed
			// 
			this.ledArmed.Image = ((System.Drawing.Image)(resources.GetObject("ledArmed.Image")));
			this.ledArmed.Location = new System.Drawing.Point(152, 8);
			this.ledArmed.Name = "ledArmed";
			this.ledArmed.Size = new System.Drawing.Size(16, 16);
			this.ledArmed.TabIndex = 38;
			this.ledArmed.TabStop = false;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 24);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(100, 16);
			this.label12.TabIndex = 37;
			this.label12.Text = "Alerts Raised :";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 40);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(126, 16);
			this.label11.TabIndex = 36;
			this.label11.Text = "Alerts Dispatched :";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 88);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(112, 16);
			this.label9.TabIndex = 35;
			this.label9.Text = "Email Configured :";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 72);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(138, 16);
			this.label8.TabIndex = 34;
			this.label8.Text = "Twitter Ping Enabled :";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 8);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 16);
			this.label7.TabIndex = 33;
			this.label7.Text = "Armed :";
			// 
			// picGrey
			// 
			this.picGrey.Image = ((System.Drawing.Image)(resources.GetObject("picGrey.Image")));
			this.picGrey.Location = new System.Drawing.Point(192, 72);
			this.picGrey.Name = "picGrey";
			this.picGrey.Size = new System.Drawing.Size(16, 16);
			this.picGrey.TabIndex = 32;
			this.picGrey.TabStop = false;
			this.picGrey.Tag = "3";
			this.picGrey.Visible = false;
			// 
			// picRed
			// 
			this.picRed.Image = ((System.Drawing.Image)(resources.GetObject("picRed.Image")));
			this.picRed.Location = new System.Drawing.Point(192, 40);
			this.picRed.Name = "picRed";
			this.picRed.Size = new System.Drawing.Size(16, 16);
			this.picRed.TabIndex = 31;
			this.picRed.TabStop = false;
			this.picRed.Tag = "4";
			this.picRed.Visible = false;
			// 
			// picGreen
			// 
			this.picGreen.Image = ((System.Drawing.Image)(resources.GetObject("picGreen.Image")));
			this.picGreen.Location = new System.Drawing.Point(192, 24);
			this.picGreen.Name = "picGreen";
			this.picGreen.Size = new System.Drawing.Size(16, 16);
			this.picGreen.TabIndex = 30;
			this.picGreen.TabStop = false;
			this.picGreen.Tag = "0";
			this.picGreen.Visible = false;
			// 
			// picGreenFlash
			// 
			this.picGreenFlash.Image = ((System.Drawing.Image)(resources.GetObject("picGreenFlash.Image")));
			this.picGreenFlash.Location = new System.Drawing.Point(192, 8);
			this.picGreenFlash.Name = "picGreenFlash";
			this.picGreenFlash.Size = new System.Drawing.Size(16, 16);
			this.picGreenFlash.TabIndex = 29;
			this.picGreenFlash.TabStop = false;
			this.picGreenFlash.Tag = "1";
			this.picGreenFlash.Visible = false;
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.Color.Transparent;
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label10.Location = new System.Drawing.Point(203, 69);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(152, 23);
			this.label10.TabIndex = 39;
			this.label10.Text = "Arm/Disarm Delay";
			// 
			// btnDisarmSystem
			// 
			this.btnDisarmSystem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnDisarmSystem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDisarmSystem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnDisarmSystem.ImageIndex = 8;
			this.btnDisarmSystem.ImageList = this.ilsIcons;
			this.btnDisarmSystem.Location = new System.Drawing.Point(312, 12);
			this.btnDisarmSystem.Name = "btnDisarmSystem";
			this.btnDisarmSystem.Size = new System.Drawing.Size(104, 38);
			this.btnDisarmSystem.TabIndex = 38;
			this.btnDisarmSystem.Text = "DISARM";
			this.btnDisarmSystem.UseVisualStyleBackColor = false;
			this.btnDisarmSystem.Click += new System.EventHandler(this.btnDisarmSystem_Click);
			// 
			// btnArmSystem
			// 
			this.btnArmSystem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnArmSystem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnArmSystem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnArmSystem.ImageIndex = 12;
			this.btnArmSystem.ImageList = this.ilsIcons;
			this.btnArmSystem.Location = new System.Drawing.Point(206, 12);
			this.btnArmSystem.Name = "btnArmSystem";
			this.btnArmSystem.Size = new System.Drawing.Size(92, 38);
			this.btnArmSystem.TabIndex = 37;
			this.btnArmSystem.Text = "ARM";
			this.btnArmSystem.UseVisualStyleBackColor = false;
			this.btnArmSystem.Click += new System.EventHandler(this.btnArmSystem_Click);
			// 
			// panelBottom
			// 
			this.panelBottom.BackColor = System.Drawing.Color.Gainsboro;
			this.panelBottom.Controls.Add(this.pictureBox4);
			this.panelBottom.Controls.Add(this.pictureBox3);
			this.panelBottom.Controls.Add(this.pictureBox2);
			this.panelBottom.Controls.Add(this.pictureBox1);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 441);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(440, 176);
			this.panelBottom.TabIndex = 41;
			this.panelBottom.Visible = false;
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackColor = System.Drawing.Color.DimGray;
			this.pictureBox4.ContextMenu = this.contextMenuImage1;
			this.pictureBox4.Location = new System.Drawing.Point(224, 178);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(224, 176);
			this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox4.TabIndex = 5;
			this.pictureBox4.TabStop = false;
			this.pictureBox4.Tag = "4";
			this.pictureBox4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Images_MouseDown);
			// 
			// contextMenuImage1
			//
			this.contextMenuImage1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemImage1Refresh,
            this.menuItemImage1History});
			// 
			// menuItemImage1Refresh
			// 
			this.menuItemImage1Refresh.Index = 0;
			this.menuItemImage1Refresh.Text = "Refresh";
			this.menuItemImage1Refresh.Click += new System.EventHandler(this.menuItemImage1Refresh_Click);
			// 
			// menuItemImage1History
			// 
			this.menuItemImage1History.Index = 1;
			this.menuItemImage1History.Text = "View History";
			this.menuItemImage1History.Click += new System.EventHandler(this.menuItemImage1History_Click);
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = System.Drawing.Color.DimGray;
			this.pictureBox3.ContextMenu = this.contextMenuImage1;
			this.pictureBox3.Location = new System.Drawing.Point(0, 178);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(224, 176);
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox3.TabIndex = 4;
			this.pictureBox3.TabStop = false;
			this.pictureBox3.Tag = "3";
			this.pictureBox3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Images_MouseDown);
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.DimGray;
			this.pictureBox2.ContextMenu = this.contextMenuImage1;
			this.pictureBox2.Location = new System.Drawing.Point(224, 0);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(224, 176);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 3;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Tag = "2";
			this.pictureBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Images_MouseDown);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.DimGray;
			this.pictureBox1.ContextMenu = this.contextMenuImage1;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(224, 176);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Tag = "1";
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Images_MouseDown);
			// 
			// panelLogs
			// 
			this.panelLogs.BackColor = System.Drawing.SystemColors.Control;
			this.panelLogs.Controls.Add(this.tabControl1);
			this.panelLogs.Controls.Add(this.pnlLiveStats);
			this.panelLogs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLogs.Location = new System.Drawing.Point(0, 224);
			this.panelLogs.Name = "panelLogs";
			this.panelLogs.Size = new System.Drawing.Size(440, 217);
			this.panelLogs.TabIndex = 42;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage7);
			this.tabControl1.Controls.Add(this.tabPageRemoteCommands);
			this.tabControl1.Controls.Add(this.tabPageAlertsRaised);
			this.tabControl1.Controls.Add(this.tabPage6);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.ImageList = this.ilsIcons;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = new System.Drawing.Point(6, 4);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(440, 196);
			this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tabControl1.TabIndex = 41;
			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.Color.Transparent;
			this.tabPage3.Controls.Add(this.txtLog);
			this.tabPage3.ImageIndex = 2;
			this.tabPage3.Location = new System.Drawing.Point(4, 25);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(432, 167);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "X10 Commands";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// txtLog
			// 
			this.txtLog.BackColor = System.Drawing.Color.DimGray;
			this.txtLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtLog.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtLog.ForeColor = System.Drawing.Color.White;
			this.txtLog.Location = new System.Drawing.Point(0, 0);
			this.txtLog.Multiline = true;
			this.txtLog.Name = "txtLog";
			this.txtLog.ReadOnly = true;
			this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtLog.Size = new System.Drawing.Size(432, 167);
			this.txtLog.TabIndex = 1;
			this.txtLog.WordWrap = false;
			// 
			// tabPage7
			// 
			this.tabPage7.Controls.Add(this.txtStatus);
			this.tabPage7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tabPage7.ImageIndex = 15;
			this.tabPage7.Location = new System.Drawing.Point(4, 25);
			this.tabPage7.Name = "tabPage7";
			this.tabPage7.Size = new System.Drawing.Size(432, 167);
			this.tabPage7.TabIndex = 4;
			this.tabPage7.Text = "Status";
			this.tabPage7.UseVisualStyleBackColor = true;
			// 
			// txtStatus
			// 
			this.txtStatus.BackColor = System.Drawing.Color.DimGray;
			this.txtStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtStatus.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtStatus.ForeColor = System.Drawing.Color.White;
			this.txtStatus.Location = new System.Drawing.Point(0, 0);
			this.txtStatus.Multiline = true;
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.ReadOnly = true;
			this.txtStatus.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtStatus.Size = new System.Drawing.Size(432, 167);
			this.txtStatus.TabIndex = 37;
			this.txtStatus.WordWrap = false;
			// 
			// tabPageRemoteCommands
			// 
			this.tabPageRemoteCommands.Controls.Add(this.txtMessages);
			this.tabPageRemoteCommands.Controls.Add(this.txtConsole);
			this.tabPageRemoteCommands.ImageIndex = 3;
			this.tabPageRemoteCommands.Location = new System.Drawing.Point(4, 25);
			this.tabPageRemoteCommands.Name = "tabPageRemoteCommands";
			this.tabPageRemoteCommands.Size = new System.Drawing.Size(432, 167);
			this.tabPageRemoteCommands.TabIndex = 0;
			this.tabPageRemoteCommands.Text = "Remote Cmds";
			this.tabPageRemoteCommands.UseVisualStyleBackColor = true;
			this.tabPageRemoteCommands.Visible = false;
			// 
			// txtMessages
			// 
			this.txtMessages.BackColor = System.Drawing.Color.DimGray;
			this.txtMessages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtMessages.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtMessages.ForeColor = System.Drawing.Color.White;
			this.txtMessages.Location = new System.Drawing.Point(0, 0);
			this.txtMessages.Multiline = true;
			this.txtMessages.Name = "txtMessages";
			this.txtMessages.ReadOnly = true;
			this.txtMessages.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtMessages.Size = new System.Drawing.Size(432, 147);
			this.txtMessages.TabIndex = 14;
			this.txtMessages.Text = "Type \'help\' for a list of commands.";
			this.txtMessages.WordWrap = false;
			// 
			// txtConsole
			// 
			this.txtConsole.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.txtConsole.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.txtConsole.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtConsole.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtConsole.Location = new System.Drawing.Point(0, 147);
			this.txtConsole.Name = "txtConsole";
			this.txtConsole.Size = new System.Drawing.Size(432, 20);
			this.txtConsole.TabIndex = 13;
			this.txtConsole.Text = ">";
			this.txtConsole.Enter += new System.EventHandler(this.txtConsole_Enter);
			this.txtConsole.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtConsole_KeyPress);
			this.txtConsole.Leave += new System.EventHandler(this.txtConsole_Leave);
			// 
			// tabPageAlertsRaised
			// 
			this.tabPageAlertsRaised.Controls.Add(this.lvAlertsRaised);
			this.tabPageAlertsRaised.Controls.Add(this.btnClearPendingAlerts);
			this.tabPageAlertsRaised.ImageIndex = 1;
			this.tabPageAlertsRaised.Location = new System.Drawing.Point(4, 25);
			this.tabPageAlertsRaised.Name = "tabPageAlertsRaised";
			this.tabPageAlertsRaised.Size = new System.Drawing.Size(432, 167);
			this.tabPageAlertsRaised.TabIndex = 1;
			this.tabPageAlertsRaised.Text = "Alerts Raised";
			this.tabPageAlertsRaised.UseVisualStyleBackColor = true;
			this.tabPageAlertsRaised.Visible = false;
			// 
			// lvAlertsRaised
			// 
			this.lvAlertsRaised.BackColor = System.Drawing.Color.Firebrick;
			this.lvAlertsRaised.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader5,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
			this.lvAlertsRaised.ContextMenu = this.contextMenuAlerts;
			this.lvAlertsRaised.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAlertsRaised.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lvAlertsRaised.ForeColor = System.Drawing.Color.White;
			this.lvAlertsRaised.FullRowSelect = true;
			this.lvAlertsRaised.Location = new System.Drawing.Point(0, 0);
			this.lvAlertsRaised.Name = "lvAlertsRaised";
			this.lvAlertsRaised.Size = new System.Drawing.Size(432, 144);
			this.lvAlertsRaised.TabIndex = 1;
			this.lvAlertsRaised.UseCompatibleStateImageBehavior = false;
			this.lvAlertsRaised.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Alert Time";
			this.columnHeader1.Width = 85;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Type";
			this.columnHeader5.Width = 50;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Description";
			this.columnHeader2.Width = 155;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Sent Email";
			this.columnHeader3.Width = 75;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Sent Twitter";
			this.columnHeader4.Width = 70;
			// 
			// contextMenuAlerts
			// 
			this.contextMenuAlerts.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuiViewAlertDetails,
            this.mnuiClearAlert});
			// 
			// mnuiViewAlertDetails
			// 
			this.mnuiViewAlertDetails.Index = 0;
			this.mnuiViewAlertDetails.Text = "View Details";
			this.mnuiViewAlertDetails.Click += new System.EventHandler(this.mnuiViewAlertDetails_Click);
			// 
			// mnuiClearAlert
			// 
			this.mnuiClearAlert.Index = 1;
			this.mnuiClearAlert.Text = "Clear Alert";
			this.mnuiClearAlert.Click += new System.EventHandler(this.mnuiClearAlert_Click);
			// 
			// btnClearPendingAlerts
			// 
			this.btnClearPendingAlerts.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnClearPendingAlerts.Location = new System.Drawing.Point(0, 144);
			this.btnClearPendingAlerts.Name = "btnClearPendingAlerts";
			this.btnClearPendingAlerts.Size = new System.Drawing.Size(432, 23);
			this.btnClearPendingAlerts.TabIndex = 0;
			this.btnClearPendingAlerts.Text = "Clear All Alerts";
			this.btnClearPendingAlerts.Click += new System.EventHandler(this.btnClearPendingAlerts_Click);
			// 
			// tabPage6
			// 
			this.tabPage6.Controls.Add(this.txtNotes);
			this.tabPage6.Controls.Add(this.textBox1);
			this.tabPage6.ImageIndex = 16;
			this.tabPage6.Location = new System.Drawing.Point(4, 25);
			this.tabPage6.Name = "tabPage6";
			this.tabPage6.Size = new System.Drawing.Size(432, 167);
			this.tabPage6.TabIndex = 3;
			this.tabPage6.Text = "Notes";
			this.tabPage6.UseVisualStyleBackColor = true;
			// 
			// txtNotes
			// 
			this.txtNotes.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtNotes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtNotes.Location = new System.Drawing.Point(0, 0);
			this.txtNotes.MaxLength = 1024;
			this.txtNotes.Multiline = true;
			this.txtNotes.Name = "txtNotes";
			this.txtNotes.Size = new System.Drawing.Size(432, 167);
			this.txtNotes.TabIndex = 1;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(100, 20);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "textBox1";
			// 
			// pnlLiveStats
			// 
			this.pnlLiveStats.BackColor = System.Drawing.Color.Black;
			this.pnlLiveStats.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlLiveStats.Controls.Add(this.lblFloodCount);
			this.pnlLiveStats.Controls.Add(this.lblMiniStatEmailSent);
			this.pnlLiveStats.Controls.Add(this.lblMiniStatTwitterSent);
			this.pnlLiveStats.Controls.Add(this.lblMiniStatTriggers);
			this.pnlLiveStats.Controls.Add(this.label5);
			this.pnlLiveStats.Controls.Add(this.lblMiniStatEvents);
			this.pnlLiveStats.Controls.Add(this.lblMiniStatUptime);
			this.pnlLiveStats.Controls.Add(this.label3);
			this.pnlLiveStats.Controls.Add(this.lblMiniStatEventCaption);
			this.pnlLiveStats.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlLiveStats.Location = new System.Drawing.Point(0, 196);
			this.pnlLiveStats.Name = "pnlLiveStats";
			this.pnlLiveStats.Size = new System.Drawing.Size(440, 21);
			this.pnlLiveStats.TabIndex = 40;
			this.pnlLiveStats.Visible = false;
			// 
			// lblFloodCount
			// 
			this.lblFloodCount.AutoSize = true;
			this.lblFloodCount.ForeColor = System.Drawing.Color.Lime;
			this.lblFloodCount.Location = new System.Drawing.Point(380, 1);
			this.lblFloodCount.Name = "lblFloodCount";
			this.lblFloodCount.Size = new System.Drawing.Size(13, 13);
			this.lblFloodCount.TabIndex = 8;
			this.lblFloodCount.Text = "0";
			this.lblFloodCount.Visible = false;
			// 
			// lblMiniStatEmailSent
			// 
			this.lblMiniStatEmailSent.AutoSize = true;
			this.lblMiniStatEmailSent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMiniStatEmailSent.ForeColor = System.Drawing.Color.Lime;
			this.lblMiniStatEmailSent.Location = new System.Drawing.Point(421, 0);
			this.lblMiniStatEmailSent.Name = "lblMiniStatEmailSent";
			this.lblMiniStatEmailSent.Size = new System.Drawing.Size(15, 13);
			this.lblMiniStatEmailSent.TabIndex = 7;
			this.lblMiniStatEmailSent.Text = "E";
			this.lblMiniStatEmailSent.Visible = false;
			// 
			// lblMiniStatTwitterSent
			// 
			this.lblMiniStatTwitterSent.AutoSize = true;
			this.lblMiniStatTwitterSent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMiniStatTwitterSent.ForeColor = System.Drawing.Color.Lime;
			this.lblMiniStatTwitterSent.Location = new System.Drawing.Point(406, 0);
			this.lblMiniStatTwitterSent.Name = "lblMiniStatTwitterSent";
			this.lblMiniStatTwitterSent.Size = new System.Drawing.Size(17, 13);
			this.lblMiniStatTwitterSent.TabIndex = 6;
			this.lblMiniStatTwitterSent.Text = "M";
			this.lblMiniStatTwitterSent.Visible = false;
			// 
			// lblMiniStatTriggers
			// 
			this.lblMiniStatTriggers.AutoSize = true;
			this.lblMiniStatTriggers.ForeColor = System.Drawing.Color.Lime;
			this.lblMiniStatTriggers.Location = new System.Drawing.Point(340, 1);
			this.lblMiniStatTriggers.Name = "lblMiniStatTriggers";
			this.lblMiniStatTriggers.Size = new System.Drawing.Size(13, 13);
			this.lblMiniStatTriggers.TabIndex = 5;
			this.lblMiniStatTriggers.Text = "0";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.ForeColor = System.Drawing.Color.Lime;
			this.label5.Location = new System.Drawing.Point(277, 1);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 13);
			this.label5.TabIndex = 4;
			this.label5.Text = "# Triggers  :";
			// 
			// lblMiniStatEvents
			// 
			this.lblMiniStatEvents.AutoSize = true;
			this.lblMiniStatEvents.ForeColor = System.Drawing.Color.Lime;
			this.lblMiniStatEvents.Location = new System.Drawing.Point(225, 1);
			this.lblMiniStatEvents.Name = "lblMiniStatEvents";
			this.lblMiniStatEvents.Size = new System.Drawing.Size(13, 13);
			this.lblMiniStatEvents.TabIndex = 3;
			this.lblMiniStatEvents.Text = "0";
			// 
			// lblMiniStatUptime
			// 
			this.lblMiniStatUptime.AutoSize = true;
			this.lblMiniStatUptime.ForeColor = System.Drawing.Color.Lime;
			this.lblMiniStatUptime.Location = new System.Drawing.Point(45, 1);
			this.lblMiniStatUptime.Name = "lblMiniStatUptime";
			this.lblMiniStatUptime.Size = new System.Drawing.Size(65, 13);
			this.lblMiniStatUptime.TabIndex = 2;
			this.lblMiniStatUptime.Text = "0d 0h 0m 0s";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.Color.Lime;
			this.label3.Location = new System.Drawing.Point(1, 1);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(46, 13);
			this.label3.TabIndex = 1;
			this.label3.Text = "Uptime :";
			// 
			// lblMiniStatEventCaption
			// 
			this.lblMiniStatEventCaption.AutoSize = true;
			this.lblMiniStatEventCaption.ForeColor = System.Drawing.Color.Lime;
			this.lblMiniStatEventCaption.Location = new System.Drawing.Point(144, 1);
			this.lblMiniStatEventCaption.Name = "lblMiniStatEventCaption";
			this.lblMiniStatEventCaption.Size = new System.Drawing.Size(81, 13);
			this.lblMiniStatEventCaption.TabIndex = 0;
			this.lblMiniStatEventCaption.Text = "# X10 Events  :";
			// 
			// timerImage
			// 
			this.timerImage.Enabled = true;
			this.timerImage.Interval = 60000;
			this.timerImage.Tick += new System.EventHandler(this.timerImage_Tick);
			// 
			// timerTwitterKeepAlive
			// 
			this.timerTwitterKeepAlive.Tick += new System.EventHandler(this.timerTwitterPing_Tick);
			// 
			// timerEventServerPing
			// 
			this.timerEventServerPing.Interval = 30000;
			this.timerEventServerPing.Tick += new System.EventHandler(this.timerEventServerPing_Tick);
			// 
			// timerWebAlert
			// 
			this.timerWebAlert.Tick += new System.EventHandler(this.timerWebAlert_Tick);
			// 
			// timerCountdown
			// 
			this.timerCountdown.Tick += new System.EventHandler(this.timerCountdown_Tick);
			// 
			// timerMiniStats
			// 
			this.timerMiniStats.Enabled = true;
			this.timerMiniStats.Interval = 1000;
			this.timerMiniStats.Tick += new System.EventHandler(this.timerMiniStats_Tick);
			// 
			// timerScheduler
			// 
			this.timerScheduler.Interval = 60000;
			this.timerScheduler.Tick += new System.EventHandler(this.timerScheduler_Tick);
			// 
			// fileSystemWatcher1
			// 
			this.fileSystemWatcher1.EnableRaisingEvents = true;
			this.fileSystemWatcher1.SynchronizingObject = this;
			this.fileSystemWatcher1.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Changed);
			// 
			// fileSystemWatcher2
			// 
			this.fileSystemWatcher2.EnableRaisingEvents = true;
			this.fileSystemWatcher2.SynchronizingObject = this;
			this.fileSystemWatcher2.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher2_Changed);
			// 
			// fileSystemWatcher3
			// 
			this.fileSystemWatcher3.EnableRaisingEvents = true;
			this.fileSystemWatcher3.NotifyFilter = System.IO.NotifyFilters.LastWrite;
			this.fileSystemWatcher3.SynchronizingObject = this;
			this.fileSystemWatcher3.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher3_Changed);
			// 
			// fileSystemWatcher4
			// 
			this.fileSystemWatcher4.EnableRaisingEvents = true;
			this.fileSystemWatcher4.NotifyFilter = System.IO.NotifyFilters.LastWrite;
			this.fileSystemWatcher4.SynchronizingObject = this;
			this.fileSystemWatcher4.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher4_Changed);
			// 
			// timerASAP3
			// 
			this.timerASAP3.Interval = 1000;
			this.timerASAP3.Tick += new System.EventHandler(this.timerASAP3_Tick);
			// 
			// timerASAP4
			// 
			this.timerASAP4.Interval = 1000;
			this.timerASAP4.Tick += new System.EventHandler(this.timer4ASAP_Tick);
			// 
			// fMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.DarkSeaGreen;
			this.ClientSize = new System.Drawing.Size(440, 617);
			this.Controls.Add(this.panelLogs);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.panelTop);
			this.Controls.Add(this.SendFileButton);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(456, 2000);
			this.Menu = this.mainMenu1;
			this.Name = "fMain";
			this.Text = "X10 Dispatcher";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.fMain_Closing);
			this.Load += new System.EventHandler(this.fMain_Load);
			this.Move += new System.EventHandler(this.fMain_Move);
			this.Resize += new System.EventHandler(this.fMain_Resize);
			this.panelTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numArmDelay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ledWebAlert)).EndInit();
			this.panelLights.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ledEventServer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ledTwitterConfigured)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picRedFlash)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ledAlertsDispatched)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ledAlertsRaised)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ledEmailConfig)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ledTwitterPingConfigured)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ledArmed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picGrey)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picRed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picGreen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picGreenFlash)).EndInit();
			this.panelBottom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panelLogs.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.tabPage7.ResumeLayout(false);
			this.tabPage7.PerformLayout();
			this.tabPageRemoteCommands.ResumeLayout(false);
			this.tabPageRemoteCommands.PerformLayout();
			this.tabPageAlertsRaised.ResumeLayout(false);
			this.tabPage6.ResumeLayout(false);
			this.tabPage6.PerformLayout();
			this.pnlLiveStats.ResumeLayout(false);
			this.pnlLiveStats.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher4)).EndInit();
			this.ResumeLayout(false);

		}

	}

}
