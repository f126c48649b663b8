/*
 * Switches the main form between a normal window and three docked sidebar layouts, and writes the
 * program's on-screen logs. Each layout change adjusts the desktop working area through
 * SystemInformationWritable, places and sizes the form, and rebuilds the tray icon. The shared
 * Whiteboard.bRedock flag marks a layout change in progress so that ResetWindow does not start
 * another one. Each logging method re-invokes itself on the UI thread when called from another
 * thread, may append to a text file under the logs folder, and trims its text box once it passes
 * MAX_LOG_LENGTH. The image panel code sets up file watchers and the refresh timer for up to four
 * images from Whiteboard._DispatchSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Linq.Expressions;
using System.Security.Permissions;

using System.Threading;

using X10Dispatch.Classes;

using EventHistory = X10Dispatch.EventHistory;

namespace X10Dispatch
{
    public partial class fMain : Form
    {
        #region Systray Restore
        /// <summary>
        /// Restores a plain sizable 456x672 window at (10,10) from the tray menu, first giving the
        /// working area back its full virtual-screen width so no docked strip stays reserved.
        /// </summary>
        private void mnuiSystrayRestore_Click( object sender, EventArgs e )
        {
            #region Multiple X Monitors

            // Rectangle is a struct, so this is a copy; the widened width takes effect only when
            // it is assigned back two lines below.
            Rectangle workingArea = SystemInformationWritable.WorkingArea;
            workingArea.Width = SystemInformation.VirtualScreen.Width;
            SystemInformationWritable.WorkingArea = workingArea;

            // Whether the form was borderless (full or slim sidebar) must be read before
            // FormBorderStyle is set to Sizable, because afterwards this test would always be
            // false. Only in that case is the tray icon rebuilt at the end.
            bool bReDocked = false;
            if ( FormBorderStyle == FormBorderStyle.None ) bReDocked = true;

            FormBorderStyle = FormBorderStyle.Sizable;
            ShowInTaskbar = true;
            Show();
            WindowState = FormWindowState.Normal;
            Top = 10;
            Left = 10;
            Height = 672;
            Width = 456;
            TopMost = false;
            MaximizeBox = true;
            MinimizeBox = true;
            Show();

            if ( bReDocked ) RefreshSysTrayIcon();

            #endregion
        }

        #endregion

        #region SideBar/PX-Panel Logic

        /// <summary>
        /// Reapplies the configured WindowMode after a desktop change. The guards let it act only
        /// when redocking is enabled, the form is not minimized, the form is borderless (full or
        /// slim sidebar; mini mode uses FixedToolWindow and so is skipped) and no other layout
        /// change is under way.
        /// </summary>
        private void ResetWindow()
        {
            if ( !Whiteboard._DispatchSettings.bRedock ) return;
            if ( WindowState == FormWindowState.Minimized ) return;
            if ( FormBorderStyle != FormBorderStyle.None ) return;
            if ( Whiteboard.bRedock ) return;

            // Blocks nested or repeated calls while the layout is rebuilt. RestoreAsWindow clears
            // this flag itself before returning, and the flag is cleared again after the switch.
            Whiteboard.bRedock = true;

            //  Allow some time for resolution change
            Thread.Sleep( 300 );

            // Any exception from the layout methods is swallowed here so execution always reaches
            // the line that clears Whiteboard.bRedock; without the catch, the flag would stay true
            // and every later ResetWindow would return at once.
            try
            {
                LogStatus( "Desktop Resolution changed to : " + SystemInformation.VirtualScreen.Width + "x" + SystemInformation.VirtualScreen.Height );
                // Mode 1 is a normal window, 2 the full sidebar, 3 the slim sidebar and 4 the mini
                // sidebar; 0 and any other value fall through to the full sidebar.
                switch ( Whiteboard._DispatchSettings.WindowMode )
                {
                    case 1:
                        RestoreAsWindow();
                        break;
                    case 2:
                        ActivateFullSidebar();
                        break;
                    case 3:
                        ActivateSlimSidebar();
                        break;
                    case 4:
                        ActivateMiniSidebar();
                        break;
                    default:
                        ActivateFullSidebar();
                        break;
                }
            }
            catch { }

            Whiteboard.bRedock = false;
        }

        private delegate void SetResChangeCB();

        /// <summary>
        /// Marshals onto the UI thread using tabControl1's InvokeRequired, then only raises
        /// Whiteboard.bResChangeCB and makes sure timerMiniStats is running. It does not change the
        /// layout itself.
        /// </summary>
        private void ResChangeCB()
        {
            if ( tabControl1.InvokeRequired )
            {
                SetResChangeCB d = new SetResChangeCB( ResChangeCB );
                Invoke( d, new object[] { } );
            }
            else
            {
                Whiteboard.bResChangeCB = true;
                if ( !timerMiniStats.Enabled ) timerMiniStats.Enabled = true;
            }
        }

        /// <summary>
        /// Resolution-change handler; it may be raised off the UI thread, which is why it goes
        /// through ResChangeCB instead of touching controls directly.
        /// </summary>
        private void ResolutionChanged( object sender, EventArgs e )
        {
            ResChangeCB();
        }

        #region Dock Toggle
        /// <summary>
        /// Toggles docking. A sizable window goes to CustomizeForm when a WindowMode other than 0
        /// is set, or to the full sidebar when it is 0. Any other border style (borderless sidebars
        /// or the mini tool window) returns to a normal window.
        /// </summary>
        private void panelTop_DoubleClick( object sender, EventArgs e )
        {
            if ( this.FormBorderStyle == FormBorderStyle.Sizable )
            {
                #region Customize Logic
                if ( Whiteboard._DispatchSettings.WindowMode != 0 )
                    this.CustomizeForm();
                else
                    ActivateFullSidebar();
                #endregion

            }
            else
            {
                RestoreAsWindow();
            }
        }
        #endregion

        /// <summary>
        /// Creates a new SysTray bound to this form and stores it in Whiteboard.sysTray, replacing
        /// the previous reference. It sets the first icon of ilsIcons, contextMenu1 and the
        /// double-click handler on the new instance. Every layout change calls this so the tray
        /// entry matches the new taskbar setting.
        /// </summary>
        private void RefreshSysTrayIcon()
        {
            Whiteboard.sysTray = new SysTray( this );
            Whiteboard.sysTray.IconImageList = this.ilsIcons;
            Whiteboard.sysTray.IconIndex = 0;
            Whiteboard.sysTray.Menu = contextMenu1;
            Whiteboard.sysTray.ToolTipText = "X10 Dispatch";
            Whiteboard.sysTray.ShowInSysTray = true;
            Whiteboard.sysTray.DoubleClick += new EventHandler( notifyIcon1_DoubleClick );

        }

        #region Sidebar Modes
        /// <summary>
        /// Docks a borderless 450-pixel sidebar at the right edge. The working area is narrowed by
        /// 450 so maximized windows stay clear of it. Example: with a 1920-wide virtual screen and
        /// a working area starting at x=0, the width becomes 1470, and the form sits at Left=1470
        /// and fills 1470 to 1920.
        /// </summary>
        private void ActivateFullSidebar()
        {
            #region Multiple X Monitors
            this.Hide();
            FormBorderStyle = FormBorderStyle.None;
            lblMiniStatEventCaption.Visible = true;
            MaximizeBox = false;
            MinimizeBox = false;
            // Name is the control's Name property, not the title bar text (Text), so the caption
            // does not change.
            Name = "X10 Dispatch SideBar";
            ShowInTaskbar = false;
            RefreshSysTrayIcon();

            if ( Whiteboard._DispatchSettings.bEnableImagePanel && !panelBottom.Visible )
                panelBottom.Visible = true;

            // A copy is taken before narrowing so the form height comes from the unchanged
            // working-area bottom.
            Rectangle originalWorkArea = SystemInformationWritable.WorkingArea;
            Rectangle workingArea = SystemInformationWritable.WorkingArea;
            workingArea.Width = SystemInformation.VirtualScreen.Width - 450;
            SystemInformationWritable.WorkingArea = workingArea;

            // Lets pending window messages run after the working area change, before the form is
            // positioned and shown.
            Application.DoEvents();

            Top = 0;
            Left = workingArea.Right;
            Size = new Size( 450, originalWorkArea.Bottom );
            Show();
            #endregion
        }

        /// <summary>
        /// Same layout as the full sidebar but 200 pixels wide and without the event caption label.
        /// Example: a 1920-wide virtual screen gives a working width of 1720, and the form covers
        /// 1720 to 1920.
        /// </summary>
        private void ActivateSlimSidebar()
        {
            #region Multiple X Monitors
            this.Hide();
            FormBorderStyle = FormBorderStyle.None;
            lblMiniStatEventCaption.Visible = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "X10 Dispatch SideBar";
            ShowInTaskbar = false;
            RefreshSysTrayIcon();

            if ( Whiteboard._DispatchSettings.bEnableImagePanel && !panelBottom.Visible )
                panelBottom.Visible = true;

            Rectangle originalWorkArea = SystemInformationWritable.WorkingArea;
            Rectangle workingArea = SystemInformationWritable.WorkingArea;
            workingArea.Width = SystemInformation.VirtualScreen.Width;
            workingArea.Width = SystemInformation.VirtualScreen.Width - 200;
            SystemInformationWritable.WorkingArea = workingArea;

            Application.DoEvents();

            Top = 0;
            Size = new Size( 200, originalWorkArea.Bottom );
            Left = workingArea.Right;
            Show();
            #endregion
        }

        /// <summary>
        /// Floating 200x265 tool window, 40 pixels from the top at the right of the virtual screen
        /// (1920 wide gives Left=1720). It keeps a border and a taskbar button, hides the image
        /// panel, stays topmost, and gives the working area its full width back.
        /// </summary>
        private void ActivateMiniSidebar()
        {
            #region Multiple X Monitors
            this.Hide();
            lblMiniStatEventCaption.Visible = false;
            Rectangle workingArea = SystemInformationWritable.WorkingArea;

            ShowInTaskbar = true;
            workingArea.Width = SystemInformation.VirtualScreen.Width;
            SystemInformationWritable.WorkingArea = workingArea;

            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Top = 40;
            Left = SystemInformation.VirtualScreen.Width - 200;
            Width = 200;
            panelBottom.Visible = false;
            Height = 265;
            ShowInTaskbar = true;
            RefreshSysTrayIcon();

            TopMost = true;
            Show();
            #endregion
        }

        /// <summary>
        /// Returns to a normal sizable 456-wide window at (10,10) that is 700 high when the image
        /// panel is enabled and 488 otherwise. It restores the full working-area width first. It
        /// sets and clears Whiteboard.bRedock itself, so it also guards direct calls such as the
        /// dock toggle.
        /// </summary>
        private void RestoreAsWindow()
        {
            #region Multiple X Monitors
            Whiteboard.bRedock = true;
            this.Hide();
            TopMost = false;
            MaximizeBox = true;
            MinimizeBox = true;

            Rectangle workingArea = SystemInformationWritable.WorkingArea;

            ShowInTaskbar = true;
            workingArea.Width = SystemInformation.VirtualScreen.Width;
            SystemInformationWritable.WorkingArea = workingArea;

            FormBorderStyle = FormBorderStyle.Sizable;

            if ( Whiteboard._DispatchSettings.bEnableImagePanel && !panelBottom.Visible )
                panelBottom.Visible = true;

            Top = 10;
            Left = 10;
            if ( Whiteboard._DispatchSettings.bEnableImagePanel )
                Height = 700;
            else
                Height = 488;
            Width = 456;
            RefreshSysTrayIcon();
            Show();

            Whiteboard.bRedock = false;

            #endregion
        }

        /// <summary>
        /// Each sidebar menu item holds Whiteboard.bRedock around its switch so a
        /// resolution-triggered ResetWindow cannot interleave. For RestoreAsWindow the inner method
        /// already clears the flag, so the final assignment only repeats it.
        /// </summary>
        private void mnuiSidebarNone_Click( object sender, EventArgs e )
        {
            Whiteboard.bRedock = true;

            RestoreAsWindow();

            Whiteboard.bRedock = false;
        }

        private void mnuiSidebarFull_Click( object sender, EventArgs e )
        {
            Whiteboard.bRedock = true;
            ActivateFullSidebar();
            Whiteboard.bRedock = false;
        }

        private void mnuiSidebarSlim_Click( object sender, EventArgs e )
        {
            Whiteboard.bRedock = true;
            ActivateSlimSidebar();
            Whiteboard.bRedock = false;
        }

        private void mnuiSidebarMini_Click( object sender, EventArgs e )
        {
            Whiteboard.bRedock = true;
            ActivateMiniSidebar();
            Whiteboard.bRedock = false;
        }
        #endregion

        /// <summary>
        /// A right-click reapplies the configured WindowMode through ResetWindow, subject to all of
        /// its guards.
        /// </summary>
        private void btnToggleDock_MouseUp( object sender, MouseEventArgs e )
        {
            if ( e.Button == MouseButtons.Right ) ResetWindow();
        }
        #endregion

        #region Logging

        private delegate void SetLogX10Callback( string Transport, string DeviceCode, string Command, DateTime eventTime );

        /// <summary>
        /// Logs X10 activity to the X10 Log
        /// </summary>
        /// <param name="Transport">Command Source</param>
        /// <param name="DeviceCode">Device</param>
        /// <param name="Command">X10 Command</param>
        /// <param name="eventTime">Device Timestamp</param>
        void LogX10Command( String Transport, string DeviceCode, string Command, DateTime eventTime )
        {
            // Called from other threads, it re-invokes itself on the UI thread with the same
            // arguments, because txtLog may only be changed there.
            if ( this.txtLog.InvokeRequired )
            {
                SetLogX10Callback d = new SetLogX10Callback( LogX10Command );
                Invoke( d, new object[] { Transport, DeviceCode, Command, eventTime } );
            }
            else
            {
                // Every command is recorded in the event history before the on-screen text is
                // built, with an empty friendly name.
                AddEventHistory( Transport, DeviceCode, Command, eventTime, "" );
                string timeString = eventTime.ToLongTimeString();
                // Whiteboard.LastLogMessage holds the date of the last date header. On the first
                // entry of a new day, a header is prepended to both txtLog and txtStatus, so the
                // three logging methods that check it share one header per day.
                if ( Whiteboard.LastLogMessage != DateTime.Now.Date )
                {
                    txtLog.Text = "[" + DateTime.Now.Date.ToLongDateString() + "]\r\n" + txtLog.Text;
                    txtStatus.Text = "[" + DateTime.Now.Date.ToLongDateString() + "]\r\n" + txtStatus.Text;
                    Whiteboard.LastLogMessage = DateTime.Now.Date;
                }

                // Newest lines go on top. When the box is too long, the new line is kept with only
                // the first MAX_LOG_LENGTH/2 characters of the old text. The text is then cut back
                // at the last "\r\n" so no half line remains; chop+1 keeps the '\r' of that break,
                // and a truncation notice is added at the bottom.
                if ( txtLog.Text.Length > MAX_LOG_LENGTH )
                {
                    // truncate string to preserve emory and process if ran as Service for extended 
                    txtLog.Text = timeString + ": " + Transport + " " + DeviceCode + " " + Command + "\r\n" + txtLog.Text.Substring( 0, MAX_LOG_LENGTH / 2 );
                    int chop = txtLog.Text.LastIndexOf( "\r\n" );
                    if ( chop > -1 )
                        txtLog.Text = txtLog.Text.Substring( 0, chop + 1 );

                    txtLog.Text += "\r\nLog Truncated to preserve memory.\r\n";
                }
                else
                    txtLog.Text = timeString + ": " + Transport + " " + DeviceCode + " " + Command + "\r\n" + txtLog.Text;

                // Puts the caret at the start so the newest entry, at the top, is the one in view.
                txtLog.SelectionStart = 0;
                txtLog.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Appends to the shared history. When the count passes 2000 (at the 2001st entry), it
        /// keeps only the 1000 entries with the latest EventDateTime, so the list size swings
        /// between 1000 and 2000. The kept list is in descending time order, and later entries are
        /// appended after it.
        /// </summary>
        void AddEventHistory( string Transport, string DeviceCode, string Command, DateTime eventTime, string FriendlyName )
        {
            Whiteboard._EventHistory.Add( new EventHistory( Transport, DeviceCode, Command, eventTime, FriendlyName ) );
            if ( Whiteboard._EventHistory.Count > 2000 )
            {
                List<EventHistory> mostRecentEventHistory =
                    ( from eventhistory in Whiteboard._EventHistory
                      orderby eventhistory.EventDateTime descending
                      select eventhistory ).Take( 1000 ).ToList();

                Whiteboard._EventHistory = mostRecentEventHistory;
            }
        }

        private delegate void SetLogX10FriendlyCallback( String Transport, string DeviceCode, string Command, DateTime eventTime, string FriendlyName );

        /// <summary>
        /// Same flow as LogX10Command, but the visible line shows only the bracketed friendly name,
        /// while the history entry keeps transport, device and command as well.
        /// </summary>
        void LogFriendlyX10Command( String Transport, string DeviceCode, string Command, DateTime eventTime, string FriendlyName )
        {
            if ( this.txtLog.InvokeRequired )
            {
                SetLogX10FriendlyCallback d = new SetLogX10FriendlyCallback( LogFriendlyX10Command );
                Invoke( d, new object[] { Transport, DeviceCode, Command, eventTime, FriendlyName } );
            }
            else
            {
                AddEventHistory( Transport, DeviceCode, Command, eventTime, FriendlyName );
                string timeString = eventTime.ToLongTimeString();
                if ( Whiteboard.LastLogMessage != DateTime.Now.Date )
                {
                    txtLog.Text = "[" + DateTime.Now.Date.ToLongDateString() + "]\r\n" + txtLog.Text;
                    txtStatus.Text = "[" + DateTime.Now.Date.ToLongDateString() + "]\r\n" + txtStatus.Text;
                    Whiteboard.LastLogMessage = DateTime.Now.Date;
                }

                if ( txtLog.Text.Length > MAX_LOG_LENGTH )
                {
                    // truncate string to preserve emory and process if ran as Service for extended 
                    txtLog.Text = timeString + ": [" + FriendlyName + "]\r\n" + txtLog.Text.Substring( 0, MAX_LOG_LENGTH / 2 );
                    // Unlike the other boxes, the cut here excludes the '\r' of the last break,
                    // and the notice starts with its own line break.
                    int chop = txtLog.Text.LastIndexOf( "\r\n" );
                    if ( chop > -1 )
                        txtLog.Text = txtLog.Text.Substring( 0, chop );

                    txtLog.Text += "\r\nLog Truncated to preserve memory.\r\n";
                }
                else
                    txtLog.Text = timeString + ": [" + FriendlyName + "]\r\n" + txtLog.Text;

                txtLog.SelectionStart = 0;
                txtLog.SelectionLength = 0;
            }
        }

        private delegate void SetQueuedAlertCallback( QueuedAlert qa );

        /// <summary>
        /// Marshals onto the UI thread through lvAlertsRaised. It may append to AlertLog.txt,
        /// ignoring file errors. It publishes the alert as x10d_AlertSource, x10d_AlertMessage and
        /// x10d_AlertTime in Whiteboard.Variables, adds a list row, records an AlertHistory entry
        /// and brings the alerts tab forward.
        /// </summary>
        void LogAlert( QueuedAlert qa )
        {
            if ( this.lvAlertsRaised.InvokeRequired )
            {
                SetQueuedAlertCallback d = new SetQueuedAlertCallback( LogAlert );
                Invoke( d, new object[] { qa } );
            }
            else
            {
                if ( Whiteboard._DispatchSettings.bLoggingAlerts )
                {
                    try
                    {
                        File.AppendAllText( Whiteboard.StartupPath + @"\logs\AlertLog.txt", DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + " : [" + qa.sAlertSource + "] " + qa.sAlertMessage + "\r\n" );
                    }
                    catch ( Exception ) { }
                }

                Whiteboard.Variables["x10d_AlertSource"] = qa.sAlertSource;
                Whiteboard.Variables["x10d_AlertMessage"] = qa.sAlertMessage;
                Whiteboard.Variables["x10d_AlertTime"] = qa.dtAlertTime.ToLongTimeString();

                // Columns are time, source, message, then "yes" or "no" for email and for Twitter
                // consumption; Tag keeps the QueuedAlert itself for later use by whoever reads the
                // row.
                ListViewItem lvi = new ListViewItem( qa.dtAlertTime.ToLongTimeString() );
                lvi.SubItems.Add( qa.sAlertSource );
                lvi.SubItems.Add( qa.sAlertMessage );
                if ( qa.bConsumedByEmail )
                    lvi.SubItems.Add( "yes" );
                else
                    lvi.SubItems.Add( "no" );
                if ( qa.bConsumedByTwitter )
                    lvi.SubItems.Add( "yes" );
                else
                    lvi.SubItems.Add( "no" );

                lvi.Tag = qa;
                lvAlertsRaised.Items.Add( lvi );

                //  Update the AlertHistory
                AlertHistory ah = new AlertHistory( qa.dtAlertTime, qa.sAlertSource, qa.sAlertMessage, qa.bConsumedByEmail, qa.bConsumedByTwitter );
                Whiteboard._AlertHistory.Add( ah );

                if ( tabControl1.SelectedTab != tabPageAlertsRaised ) tabControl1.SelectedTab = tabPageAlertsRaised;
            }
        }

        /// <summary>
        /// Public entry point for status lines. The file append runs before the empty-string check,
        /// so an empty status still writes a timestamped line to StatusLog.txt but leaves the text
        /// box unchanged.
        /// </summary>
        public void LogStatus( string StatusString )
        {
            if ( this.txtStatus.InvokeRequired )
            {
                SetLogStatusCallback d = new SetLogStatusCallback( LogStatus );
                Invoke( d, new object[] { StatusString } );
            }
            else
            {
                if ( Whiteboard._DispatchSettings.bLoggingStatus )
                {
                    try
                    {
                        File.AppendAllText( Whiteboard.StartupPath + @"\logs\StatusLog.txt", DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + " : " + StatusString + "\r\n" );
                    }
                    catch ( Exception ) { }
                }

                if ( StatusString.Length == 0 ) return;

                string timeString = DateTime.Now.ToLongTimeString();
                if ( Whiteboard.LastLogMessage != DateTime.Now.Date )
                {
                    txtLog.Text = "[" + DateTime.Now.Date.ToLongDateString() + "]\r\n" + txtLog.Text;
                    txtStatus.Text = "[" + DateTime.Now.Date.ToLongDateString() + "]\r\n" + txtStatus.Text;
                    Whiteboard.LastLogMessage = DateTime.Now.Date;
                }

                // Same newest-on-top trimming as txtLog: the new line plus the first
                // MAX_LOG_LENGTH/2 old characters, cut back to the last break. Here the notice is
                // appended without a leading line break.
                if ( txtStatus.Text.Length > MAX_LOG_LENGTH )
                {
                    // truncate string to preserve emory and process if ran as Service for extended 
                    txtStatus.Text = timeString + ": " + StatusString + "\r\n" + txtStatus.Text.Substring( 0, MAX_LOG_LENGTH / 2 );
                    int chop = txtStatus.Text.LastIndexOf( "\r\n" );
                    if ( chop > -1 )
                        txtStatus.Text = txtStatus.Text.Substring( 0, chop + 1 );

                    txtStatus.Text += "Log Truncated to preserve memory.";
                }
                else
                    txtStatus.Text = timeString + ": " + StatusString + "\r\n" + txtStatus.Text;

                txtStatus.SelectionStart = 0;
                txtStatus.SelectionLength = 0;
            }
        }

        private delegate void SetLogCmdReceivedCallback( string CommandString );

        /// <summary>
        /// Unlike the other boxes, txtMessages grows at the bottom (oldest first) and has no date
        /// header, so trimming drops MAX_LOG_LENGTH/2 characters from the front instead of the
        /// back.
        /// </summary>
        void LogCommandReceived( string CommandString )
        {
            if ( this.txtMessages.InvokeRequired )
            {
                SetLogCmdReceivedCallback d = new SetLogCmdReceivedCallback( LogCommandReceived );
                Invoke( d, new object[] { CommandString } );
            }
            else
            {
                if ( Whiteboard._DispatchSettings.bLoggingRemote )
                {
                    try
                    {
                        File.AppendAllText( Whiteboard.StartupPath + @"\logs\RemoteLog.txt",
                            DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + " : " + CommandString + "\r\n" );
                    }
                    catch ( Exception ) { }
                }

                string timeString = DateTime.Now.ToLongTimeString();
                txtMessages.Text = txtMessages.Text + "\r\n" + timeString + ": " + CommandString;
                if ( txtMessages.Text.Length > MAX_LOG_LENGTH )
                {
                    // truncate string to preserve emory and process if ran as Service for extended 
                    txtMessages.Text = txtMessages.Text.Substring( MAX_LOG_LENGTH / 2 );
                    // After the front is cut, the first line is usually partial; skipping past the
                    // first "\r\n" (firstBreak + 2 covers both characters) makes the box start on a
                    // whole line. If no line break is found, the partial text is kept as is.
                    int firstBreak = txtMessages.Text.IndexOf( "\r\n" );
                    if ( firstBreak > -1 )
                        txtMessages.Text = txtMessages.Text.Substring( firstBreak + 2 );
                }
            }
        }

        private delegate void SetLogCmdEnteredCallback( string CommandString );

        /// <summary>
        /// Same bottom-append and front-trim as LogCommandReceived, but it writes no log file and
        /// scrolls to the end afterwards so the newest entry stays in view.
        /// </summary>
        void LogCommandEntered( string CommandString )
        {
            if ( this.txtMessages.InvokeRequired )
            {
                SetLogCmdEnteredCallback d = new SetLogCmdEnteredCallback( LogCommandEntered );
                Invoke( d, new object[] { CommandString } );
            }
            else
            {
                string timeString = DateTime.Now.ToLongTimeString();
                txtMessages.Text = txtMessages.Text + "\r\n" + timeString + ": " + CommandString;
                if ( txtMessages.Text.Length > MAX_LOG_LENGTH )
                {
                    // truncate string to preserve emory and process if ran as Service for extended 
                    txtMessages.Text = txtMessages.Text.Substring( MAX_LOG_LENGTH / 2 );
                    int firstBreak = txtMessages.Text.IndexOf( "\r\n" );
                    if ( firstBreak > -1 )
                        txtMessages.Text = txtMessages.Text.Substring( firstBreak + 2 );
                }

                //  Bottom
                txtMessages.SelectionStart = txtMessages.Text.Length;
                txtMessages.SelectionLength = 0;
                txtMessages.ScrollToCaret();

            }
        }

        private delegate void SetLogNotesReceivedCallback( string NoteString );

        /// <summary>
        /// Newest-on-top log like txtStatus, but without the daily header and without resetting the
        /// caret. Its file output goes to NotesLog.txt only when bLoggingNotes is set.
        /// </summary>
        void LogNotesReceived( string NoteString )
        {
            if ( this.txtNotes.InvokeRequired )
            {
                SetLogNotesReceivedCallback d = new SetLogNotesReceivedCallback( LogNotesReceived );
                Invoke( d, new object[] { NoteString } );
            }
            else
            {
                if ( Whiteboard._DispatchSettings.bLoggingNotes )
                {
                    try
                    {
                        File.AppendAllText( Whiteboard.StartupPath + @"\logs\NotesLog.txt",
                            DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + " : " + NoteString + "\r\n" );
                    }
                    catch ( Exception ) { }
                }

                string timeString = DateTime.Now.ToLongTimeString();
                if ( txtNotes.Text.Length > MAX_LOG_LENGTH )
                {
                    // truncate string to preserve emory and process if ran as Service for extended 
                    txtNotes.Text = timeString + ": " + NoteString + "\r\n" + txtNotes.Text.Substring( 0, MAX_LOG_LENGTH / 2 );
                    int chop = txtNotes.Text.LastIndexOf( "\r\n" );
                    if ( chop > -1 )
                        txtNotes.Text = txtNotes.Text.Substring( 0, chop + 1 );

                    txtNotes.Text += "Log Truncated to preserve memory.";
                }
                else
                    txtNotes.Text = timeString + ": " + NoteString + "\r\n" + txtNotes.Text;
            }
        }
        #endregion

        #region Image Panel
        /// <summary>
        /// All four watchers are switched off before any Path or Filter change, so none fires while
        /// being reconfigured. If setting up one watcher throws, the later ones stay disabled.
        /// </summary>
        private void SetupWatchers()
        {
            string Path;
            string Filter;

            fileSystemWatcher1.EnableRaisingEvents = false;
            fileSystemWatcher2.EnableRaisingEvents = false;
            fileSystemWatcher3.EnableRaisingEvents = false;
            fileSystemWatcher4.EnableRaisingEvents = false;

            if ( Whiteboard._DispatchSettings.bImage1ASAP && !Whiteboard._DispatchSettings.Image1URL.Contains( "http://" ) )
            {
                Path = System.IO.Path.GetDirectoryName( Whiteboard._DispatchSettings.Image1URL );
                Filter = System.IO.Path.GetFileName( Whiteboard._DispatchSettings.Image1URL );
                fileSystemWatcher1.Path = Path;
                fileSystemWatcher1.Filter = Filter;
                fileSystemWatcher1.EnableRaisingEvents = true;
            }
            else
            {
                fileSystemWatcher1.EnableRaisingEvents = false;
            }

            if ( Whiteboard._DispatchSettings.bImage2ASAP && !Whiteboard._DispatchSettings.Image2URL.Contains( "http://" ) )
            {
                Path = System.IO.Path.GetDirectoryName( Whiteboard._DispatchSettings.Image2URL );
                Filter = System.IO.Path.GetFileName( Whiteboard._DispatchSettings.Image2URL );
                fileSystemWatcher2.Path = Path;
                fileSystemWatcher2.Filter = Filter;
                fileSystemWatcher2.EnableRaisingEvents = true;
            }
            else
            {
                fileSystemWatcher2.EnableRaisingEvents = false;
            }

            if ( Whiteboard._DispatchSettings.bImage3ASAP && !Whiteboard._DispatchSettings.Image3URL.Contains( "http://" ) )
            {
                Path = System.IO.Path.GetDirectoryName( Whiteboard._DispatchSettings.Image3URL );
                Filter = System.IO.Path.GetFileName( Whiteboard._DispatchSettings.Image3URL );
                fileSystemWatcher3.Path = Path;
                fileSystemWatcher3.Filter = Filter;
                fileSystemWatcher3.EnableRaisingEvents = true;
            }
            else
            {
                fileSystemWatcher3.EnableRaisingEvents = false;
            }

            if ( Whiteboard._DispatchSettings.bImage4ASAP && !Whiteboard._DispatchSettings.Image4URL.Contains( "http://" ) )
            {
                Path = System.IO.Path.GetDirectoryName( Whiteboard._DispatchSettings.Image4URL );
                Filter = System.IO.Path.GetFileName( Whiteboard._DispatchSettings.Image4URL );
                fileSystemWatcher4.Path = Path;
                fileSystemWatcher4.Filter = Filter;
                fileSystemWatcher4.EnableRaisingEvents = true;
            }
            else
            {
                fileSystemWatcher4.EnableRaisingEvents = false;
            }


        }

        /// <summary>
        /// Applies the image settings. The timer interval comes from seconds, so a refresh rate of
        /// 30 gives 30000 ms. It is set even when the panel is disabled, and a rate of 0 gives an
        /// interval the Windows Forms timer rejects with an exception.
        /// </summary>
        private void SetupImagePanel()
        {
            timerImage.Interval = Whiteboard._DispatchSettings.ImageRefreshRate * 1000;

            if ( !Whiteboard._DispatchSettings.bEnableImagePanel )
            {
                panelBottom.Visible = false;
                timerImage.Enabled = false;
            }
            else
            {
                // Four-image mode needs the taller 354-pixel panel; otherwise 176 pixels holds the
                // smaller layout.
                if ( Whiteboard._DispatchSettings.bEnable4ImageMode )
                    panelBottom.Height = 354;
                else
                    panelBottom.Height = 176;

                panelBottom.Visible = true;
                Application.DoEvents();
                timerImage.Enabled = true;

                // Each image loads in its own try so a failing source does not stop the rest. An
                // empty setting clears that picture box, and its tick counter is reset to 0 either
                // way.
                try
                {
                    if ( Whiteboard._DispatchSettings.Image1URL != "" )
                        RefreshImage( 1 );
                    else
                        pictureBox1.Image = null;

                    Whiteboard.iImage1Ticks = 0;
                    Application.DoEvents();
                }
                catch
                { }

                try
                {
                    if ( Whiteboard._DispatchSettings.Image2URL != "" )
                        RefreshImage( 2 );
                    else
                        pictureBox2.Image = null;

                    Whiteboard.iImage2Ticks = 0;
                    Application.DoEvents();
                }
                catch
                { }

                try
                {
                    if ( Whiteboard._DispatchSettings.Image3URL != "" )
                        RefreshImage( 3 );
                    else
                        pictureBox3.Image = null;

                    Whiteboard.iImage3Ticks = 0;
                    Application.DoEvents();
                }
                catch
                { }

                try
                {
                    if ( Whiteboard._DispatchSettings.Image4URL != "" )
                        RefreshImage( 4 );
                    else
                        pictureBox4.Image = null;

                    Whiteboard.iImage4Ticks = 0;
                    Application.DoEvents();
                }
                catch
                { }
            }
        }

        [Obsolete]
        System.Drawing.Image OldLoadImage( string url )
        {
            System.Drawing.Image imgImage = null;

            if ( url.ToLower().StartsWith( "http:" ) )
            {
                // web link
                using ( WebClient wc = new WebClient() )
                {
                    Stream inputImgStream = wc.OpenRead( url );
                    imgImage = System.Drawing.Image.FromStream( inputImgStream );
                    inputImgStream.Close();
                }
            }
            else
            {
                //
                // local file access
                // stream opened will be left opened if image is assigned to picture box
                //
                FileStream fs = new FileStream( url, FileMode.Open, FileAccess.Read );
                // For names ending in "gif", the file stream is left open and this is reported
                // through LogStatus; for other files it is closed once the image is built.
                imgImage = System.Drawing.Image.FromStream( fs );

                // check if image is 'animated gif'
                if ( url.ToLower().EndsWith( "gif" ) )
                {
                    LogStatus( "Leaving stream " + url + " open for possible animation" );
                }
                else
                {
                    fs.Close();
                }
            }

            return imgImage;
        }
        #endregion
    }
}
