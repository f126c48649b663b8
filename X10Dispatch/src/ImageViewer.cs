/*
 * Shows one picture source in a resizable tool window and reloads it on demand, on a timer, or
 * whenever the zoom changes. The constructor loads the picture from _URI through
 * ImageUtil.ImageURIToImage. It then sizes the window and starts the refresh timer from the shared
 * dispatch settings on fMain.Whiteboard. The context menu items call the same handlers as the main
 * menu items, but those handlers set check marks on the main menu items, and only stay-on-top
 * copies its check to the context menu. Each reload puts the new picture into pictureBox1 and then
 * disposes the one it replaced.
 */
namespace X10Dispatch
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Viewer window for one picture source held in _URI. The picture box stretches the image to
    /// the client area, so the window's client size sets the zoom.
    /// </summary>
    public class ImageViewer : Form
    {
        #region Fields (42) 

        /// <summary>
        /// Attached to pictureBox1, which fills the form, so right-clicking the picture opens this
        /// menu; its items reuse the main menu handlers.
        /// </summary>
        private ContextMenu contextMenu1;
        private IContainer components;
        private MainMenu mainMenu1;
        private MenuItem mnuiFileClose;
        private MenuItem mnuiFileSave;
        private MenuItem cmRefresh1Second;
        private MenuItem cmRefresh5Minutes;
        private MenuItem cmRefresh5Seconds;
        private MenuItem cmRefresh15Seconds;
        private MenuItem cmRefresh30Seconds;
        private MenuItem cmRefresh60Seconds;
        private MenuItem cmRefreshNow;
        /// <summary>
        /// Context menu copy of mnuiStayOnTop; its check is copied from that item and is not
        /// toggled on its own.
        /// </summary>
        private MenuItem cmSOT;
        private MenuItem cmStopRefresh;
        private MenuItem cmZoom1x;
        private MenuItem cmZoom2x;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private MenuItem menuItem5;
        private MenuItem menuItem6;
        private MenuItem menuItem7;
        private MenuItem mnuiRefresh1Sec;
        private MenuItem mnuiRefresh5Mins;
        private MenuItem mnuiRefresh5Sec;
        private MenuItem mnuiRefresh15Sec;
        private MenuItem mnuiRefresh30Sec;
        private MenuItem mnuiRefresh60Sec;
        private MenuItem mnuiRefreshNow;
        private MenuItem mnuiStayOnTop;
        private MenuItem mnuiStopRefresh;
        private MenuItem mnuiZoom1x;
        private MenuItem mnuiZoom2x;
        private MenuItem mnuiZoom75pct;
        private MenuItem mnuiZoom50pct;
        private MenuItem mnuiZoom25pct;
        /// <summary>
        /// Holds the current picture; every reload puts the new picture here and disposes the one
        /// it held.
        /// </summary>
        private PictureBox pictureBox1;
        private SaveFileDialog dlgSave;
        /// <summary>
        /// Created inside components, so disposing the form also disposes this timer; its Interval
        /// is in milliseconds.
        /// </summary>
        private Timer timerRefresh;

        /// <summary>
        /// When true, each timer tick draws the source file's last write time onto the new picture;
        /// only timerRefresh_Tick reads it.
        /// </summary>
        private Boolean _Timestamp = false;
        /// <summary>
        /// The source passed to ImageUtil.ImageURIToImage on every load; the parameterless
        /// constructor leaves it empty.
        /// </summary>
        private String _URI = "";

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Loads no picture.
        /// </summary>
        public ImageViewer()
        {
            // Builds the controls only; no picture is loaded, no settings are read, and the timer
            // stays off.
            InitializeComponent();
        }

        public ImageViewer(String sURI)
        {
            // Must come first, because every line below sets properties on controls that
            // InitializeComponent creates.
            this.InitializeComponent();
            this._URI = sURI;
            // Everything below reads the size of this first picture.
            this.pictureBox1.Image = ImageUtil.ImageURIToImage(this._URI);

            // Starting options come from the shared dispatch settings. Both stay-on-top items
            // share one handler, so both checks are set together.
            if (fMain.Whiteboard._DispatchSettings.bImageViewerStayOnTop)
            {
                this.mnuiStayOnTop.Checked = true;
                this.cmSOT.Checked = true;
                this.TopMost = this.mnuiStayOnTop.Checked;
            }

            if (fMain.Whiteboard._DispatchSettings.bImageViewerZoom2x)
            {
                this.mnuiZoom2x.Checked = true;
                // Clears the 1X check that InitializeComponent sets by default, so only 2X shows
                // as checked.
                this.mnuiZoom1x.Checked = false;
                // With StretchImage, doubling the client size doubles the shown picture, e.g.
                // 320x240 becomes 640x480.
                this.SetClientSizeCore(this.pictureBox1.Image.Width*2, this.pictureBox1.Image.Height*2);
            }
            else this.SetClientSizeCore(this.pictureBox1.Image.Width, this.pictureBox1.Image.Height);
            

            // The setting is in seconds and the timer takes milliseconds, so 30 gives 30000. Zero
            // or less leaves auto refresh off.
            if (fMain.Whiteboard._DispatchSettings.iImageViewerRefreshRate > 0)
            {
                this.timerRefresh.Interval = fMain.Whiteboard._DispatchSettings.iImageViewerRefreshRate * 1000;
                // A WinForms timer ticks first one full interval after it is enabled, so the first
                // automatic reload comes after that delay, not at once.
                this.timerRefresh.Enabled = true;
            }
        }

        #endregion Constructors 

        #region Methods (19) 

        // Protected Methods (1) 

        protected override void Dispose(Boolean disposing)
        {
            // The refresh timer belongs to components, so disposing here stops its ticks once the
            // form is gone.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // Private Methods (18) 

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(ImageViewer));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.cmRefreshNow = new System.Windows.Forms.MenuItem();
            this.cmRefresh1Second = new System.Windows.Forms.MenuItem();
            this.cmRefresh5Seconds = new System.Windows.Forms.MenuItem();
            this.cmRefresh15Seconds = new System.Windows.Forms.MenuItem();
            this.cmRefresh30Seconds = new System.Windows.Forms.MenuItem();
            this.cmRefresh60Seconds = new System.Windows.Forms.MenuItem();
            this.cmRefresh5Minutes = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.cmStopRefresh = new System.Windows.Forms.MenuItem();
            this.cmZoom2x = new System.Windows.Forms.MenuItem();
            this.cmZoom1x = new System.Windows.Forms.MenuItem();
            this.cmSOT = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuiStayOnTop = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuiFileSave = new System.Windows.Forms.MenuItem();
            this.mnuiFileClose = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuiRefreshNow = new System.Windows.Forms.MenuItem();
            this.mnuiRefresh1Sec = new System.Windows.Forms.MenuItem();
            this.mnuiRefresh5Sec = new System.Windows.Forms.MenuItem();
            this.mnuiRefresh15Sec = new System.Windows.Forms.MenuItem();
            this.mnuiRefresh30Sec = new System.Windows.Forms.MenuItem();
            this.mnuiRefresh60Sec = new System.Windows.Forms.MenuItem();
            this.mnuiRefresh5Mins = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnuiStopRefresh = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnuiZoom2x = new System.Windows.Forms.MenuItem();
            this.mnuiZoom1x = new System.Windows.Forms.MenuItem();
            this.dlgSave = new System.Windows.Forms.SaveFileDialog();
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.mnuiZoom75pct = new System.Windows.Forms.MenuItem();
            this.mnuiZoom50pct = new System.Windows.Forms.MenuItem();
            this.mnuiZoom25pct = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.ContextMenu = this.contextMenu1;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(384, 321);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem6,
            this.cmZoom2x,
            this.cmZoom1x,
            this.cmSOT});
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 0;
            this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.cmRefreshNow,
            this.cmRefresh1Second,
            this.cmRefresh5Seconds,
            this.cmRefresh15Seconds,
            this.cmRefresh30Seconds,
            this.cmRefresh60Seconds,
            this.cmRefresh5Minutes,
            this.menuItem7,
            this.cmStopRefresh});
            this.menuItem6.Text = "Refresh";
            // 
            // cmRefreshNow
            // 
            this.cmRefreshNow.Index = 0;
            this.cmRefreshNow.Text = "Now";
            this.cmRefreshNow.Click += new System.EventHandler(this.mnuiRefreshNow_Click);
            // 
            // cmRefresh1Second
            // 
            this.cmRefresh1Second.Index = 1;
            this.cmRefresh1Second.Text = "Every 1 Second";
            this.cmRefresh1Second.Click += new System.EventHandler(this.mnuiRefresh1Sec_Click);
            // 
            // cmRefresh5Seconds
            // 
            this.cmRefresh5Seconds.Index = 2;
            this.cmRefresh5Seconds.Text = "Every 5 Seconds";
            this.cmRefresh5Seconds.Click += new System.EventHandler(this.mnuiRefresh5Sec_Click);
            // 
            // cmRefresh15Seconds
            // 
            this.cmRefresh15Seconds.Index = 3;
            this.cmRefresh15Seconds.Text = "Every 15 Seconds";
            this.cmRefresh15Seconds.Click += new System.EventHandler(this.mnuiRefresh15Sec_Click);
            // 
            // cmRefresh30Seconds
            // 
            this.cmRefresh30Seconds.Index = 4;
            this.cmRefresh30Seconds.Text = "Every 30 Seconds";
            this.cmRefresh30Seconds.Click += new System.EventHandler(this.mnuiRefresh30Sec_Click);
            // 
            // cmRefresh60Seconds
            // 
            this.cmRefresh60Seconds.Index = 5;
            this.cmRefresh60Seconds.Text = "Every 60 Seconds";
            this.cmRefresh60Seconds.Click += new System.EventHandler(this.mnuiRefresh60Sec_Click);
            // 
            // cmRefresh5Minutes
            // 
            this.cmRefresh5Minutes.Index = 6;
            this.cmRefresh5Minutes.Text = "Every 5 Minutes";
            this.cmRefresh5Minutes.Click += new System.EventHandler(this.mnuiRefresh5Mins_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 7;
            this.menuItem7.Text = "-";
            // 
            // cmStopRefresh
            // 
            this.cmStopRefresh.Index = 8;
            this.cmStopRefresh.Text = "Stop Refresh";
            this.cmStopRefresh.Click += new System.EventHandler(this.mnuiStopRefresh_Click);
            // 
            // cmZoom2x
            // 
            this.cmZoom2x.Index = 1;
            this.cmZoom2x.Text = "Zoom 2X";
            this.cmZoom2x.Click += new System.EventHandler(this.mnuiZoom2x_Click);
            // 
            // cmZoom1x
            // 
            this.cmZoom1x.Index = 2;
            this.cmZoom1x.Text = "Zoom 1X";
            this.cmZoom1x.Click += new System.EventHandler(this.mnuiZoom1x_Click);
            // 
            // cmSOT
            // 
            this.cmSOT.Index = 3;
            this.cmSOT.Text = "Stay On Top";
            this.cmSOT.Click += new System.EventHandler(this.mnuiStayOnTop_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem3});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuiStayOnTop,
            this.menuItem4,
            this.mnuiFileSave,
            this.mnuiFileClose});
            this.menuItem1.Text = "File";
            // 
            // mnuiStayOnTop
            // 
            this.mnuiStayOnTop.Index = 0;
            this.mnuiStayOnTop.Text = "Stay On &Top";
            this.mnuiStayOnTop.Click += new System.EventHandler(this.mnuiStayOnTop_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 1;
            this.menuItem4.Text = "-";
            // 
            // mnuiFileSave
            // 
            this.mnuiFileSave.Index = 2;
            this.mnuiFileSave.Text = "&Save";
            this.mnuiFileSave.Click += new System.EventHandler(this.mnuiFileSave_Click);
            // 
            // mnuiFileClose
            // 
            this.mnuiFileClose.Index = 3;
            this.mnuiFileClose.Text = "&Close";
            this.mnuiFileClose.Click += new System.EventHandler(this.mnuiFileClose_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuiRefreshNow,
            this.mnuiRefresh1Sec,
            this.mnuiRefresh5Sec,
            this.mnuiRefresh15Sec,
            this.mnuiRefresh30Sec,
            this.mnuiRefresh60Sec,
            this.mnuiRefresh5Mins,
            this.menuItem5,
            this.mnuiStopRefresh});
            this.menuItem2.Text = "Refresh";
            // 
            // mnuiRefreshNow
            // 
            this.mnuiRefreshNow.Index = 0;
            this.mnuiRefreshNow.Text = "&Now";
            this.mnuiRefreshNow.Click += new System.EventHandler(this.mnuiRefreshNow_Click);
            // 
            // mnuiRefresh1Sec
            // 
            this.mnuiRefresh1Sec.Index = 1;
            this.mnuiRefresh1Sec.Text = "Every 1 seconds";
            this.mnuiRefresh1Sec.Click += new System.EventHandler(this.mnuiRefresh1Sec_Click);
            // 
            // mnuiRefresh5Sec
            // 
            this.mnuiRefresh5Sec.Index = 2;
            this.mnuiRefresh5Sec.Text = "Every 5 seconds";
            this.mnuiRefresh5Sec.Click += new System.EventHandler(this.mnuiRefresh5Sec_Click);
            // 
            // mnuiRefresh15Sec
            // 
            this.mnuiRefresh15Sec.Index = 3;
            this.mnuiRefresh15Sec.Text = "Every 15 seconds";
            this.mnuiRefresh15Sec.Click += new System.EventHandler(this.mnuiRefresh15Sec_Click);
            // 
            // mnuiRefresh30Sec
            // 
            this.mnuiRefresh30Sec.Index = 4;
            this.mnuiRefresh30Sec.Text = "Every 30 seconds";
            this.mnuiRefresh30Sec.Click += new System.EventHandler(this.mnuiRefresh30Sec_Click);
            // 
            // mnuiRefresh60Sec
            // 
            this.mnuiRefresh60Sec.Index = 5;
            this.mnuiRefresh60Sec.Text = "Every 60 seconds";
            this.mnuiRefresh60Sec.Click += new System.EventHandler(this.mnuiRefresh60Sec_Click);
            // 
            // mnuiRefresh5Mins
            // 
            this.mnuiRefresh5Mins.Index = 6;
            this.mnuiRefresh5Mins.Text = "Every 5 Minutes";
            this.mnuiRefresh5Mins.Click += new System.EventHandler(this.mnuiRefresh5Mins_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 7;
            this.menuItem5.Text = "-";
            // 
            // mnuiStopRefresh
            // 
            this.mnuiStopRefresh.Index = 8;
            this.mnuiStopRefresh.Text = "Stop Refresh";
            this.mnuiStopRefresh.Click += new System.EventHandler(this.mnuiStopRefresh_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuiZoom2x,
            this.mnuiZoom1x,
            this.mnuiZoom75pct,
            this.mnuiZoom50pct,
            this.mnuiZoom25pct});
            this.menuItem3.Text = "Zoom";
            // 
            // mnuiZoom2x
            // 
            this.mnuiZoom2x.Index = 0;
            this.mnuiZoom2x.RadioCheck = true;
            this.mnuiZoom2x.Text = "2X";
            this.mnuiZoom2x.Click += new System.EventHandler(this.mnuiZoom2x_Click);
            // 
            // mnuiZoom1x
            // 
            this.mnuiZoom1x.Checked = true;
            this.mnuiZoom1x.Index = 1;
            this.mnuiZoom1x.RadioCheck = true;
            this.mnuiZoom1x.Text = "1X";
            this.mnuiZoom1x.Click += new System.EventHandler(this.mnuiZoom1x_Click);
            // 
            // timerRefresh
            // 
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            // 
            // mnuiZoom75pct
            // 
            this.mnuiZoom75pct.Index = 2;
            this.mnuiZoom75pct.RadioCheck = true;
            this.mnuiZoom75pct.Text = "75%";
            this.mnuiZoom75pct.Click += new System.EventHandler(this.mnuiZoom75pct_Click);
            // 
            // mnuiZoom50pct
            // 
            this.mnuiZoom50pct.Index = 3;
            this.mnuiZoom50pct.RadioCheck = true;
            this.mnuiZoom50pct.Text = "50%";
            this.mnuiZoom50pct.Click += new System.EventHandler(this.mnuiZoom50pct_Click);
            // 
            // mnuiZoom25pct
            // 
            this.mnuiZoom25pct.Index = 4;
            this.mnuiZoom25pct.RadioCheck = true;
            this.mnuiZoom25pct.Text = "25%";
            this.mnuiZoom25pct.Click += new System.EventHandler(this.mnuiZoom25pct_Click);
            // 
            // ImageViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(384, 342);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "ImageViewer";
            this.Text = "ImageViewer";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private void mnuiFileClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Saves the picture at its own pixel size, not at the zoomed window size, and includes any
        /// timestamp drawn on it.
        /// </summary>
        private void mnuiFileSave_Click(object sender, EventArgs e)
        {
            try
            {
                String sFileName;
                SaveFileDialog dlgSave = new System.Windows.Forms.SaveFileDialog();
                // Each filter is a label|pattern pair; the filter the user picks does not choose
                // the format, only the file name's ending does.
                dlgSave.Filter = "JPEG Images (*.jpg,*.jpeg)|*.jpg;*.jpeg|Gif Images (*.gif)|*.gif|Bitmaps (*.bmp)|*.bmp";
                // If the dialog is cancelled or closed, the result is not OK and nothing is saved.
                DialogResult drSave = dlgSave.ShowDialog();

                if (drSave == DialogResult.OK)
                {
                    sFileName = dlgSave.FileName;
                    String sLowerName = sFileName.ToLower();
                    // The format is picked from the end of the file name, in any case. A name
                    // matching none of the three endings is not written, and a message says so,
                    // as it does for a save error.
                    if (sLowerName.EndsWith("jpg") || sLowerName.EndsWith("jpeg")) this.pictureBox1.Image.Save(sFileName, ImageFormat.Jpeg);
                    else if (sLowerName.EndsWith("gif")) this.pictureBox1.Image.Save(sFileName, ImageFormat.Gif);
                    else if (sLowerName.EndsWith("bmp")) this.pictureBox1.Image.Save(sFileName, ImageFormat.Bmp);
                    else MessageBox.Show("The file name must end in .jpg, .jpeg, .gif or .bmp.", "Image not saved");
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the dialog or from Image.Save, shows its message here and the
                // handler returns normally.
                MessageBox.Show(ex.Message, "Image not saved");
            }
        }

        /// <summary>
        /// Both Stay On Top items call this handler, so a click in either menu flips the same
        /// state.
        /// </summary>
        private void mnuiStayOnTop_Click(object sender, EventArgs e)
        {
            // The main menu item holds the state. The context menu check and TopMost are copied
            // from it.
            this.mnuiStayOnTop.Checked = !this.mnuiStayOnTop.Checked;
            this.cmSOT.Checked = this.mnuiStayOnTop.Checked;
            this.TopMost = this.mnuiStayOnTop.Checked;
        }

        /// <summary>
        /// Reloads the picture and resets the zoom to 1X, whereas a timer tick keeps the current
        /// zoom.
        /// </summary>
        private void mnuiRefreshNow_Click(object sender, EventArgs e)
        {
            Image imgOld = this.pictureBox1.Image;
            this.pictureBox1.Image = ImageUtil.ImageURIToImage(this._URI);            
            // The old picture is disposed only after the box holds the new one, so the box never
            // draws a disposed image.
            imgOld.Dispose();
            // This sizes the window to the picture's natural size, so 1X is checked.
            this.SetClientSizeCore(this.pictureBox1.Image.Width, this.pictureBox1.Image.Height);
            this.mnuiZoom25pct.Checked = false;
            this.mnuiZoom1x.Checked = true;
            this.mnuiZoom2x.Checked = false;
            this.mnuiZoom50pct.Checked = false;
            this.mnuiZoom75pct.Checked = false;
        }

        /// <summary>
        /// Each refresh-rate item sets the interval in milliseconds and enables the timer; choosing
        /// another rate replaces the interval.
        /// </summary>
        private void mnuiRefresh1Sec_Click(object sender, EventArgs e)
        {
            timerRefresh.Interval = 1000;
            timerRefresh.Enabled = true;
        }

        private void mnuiRefresh5Sec_Click(object sender, EventArgs e)
        {
            // 5000 ms, shared by the 5-second items in both menus.
            timerRefresh.Interval = 5000;
            timerRefresh.Enabled = true;
        }

        private void mnuiRefresh15Sec_Click(object sender, EventArgs e)
        {
            timerRefresh.Interval = 15000;
            timerRefresh.Enabled = true;
        }

        private void mnuiRefresh30Sec_Click(object sender, EventArgs e)
        {
            timerRefresh.Interval = 30000;
            timerRefresh.Enabled = true;
        }

        private void mnuiRefresh60Sec_Click(object sender, EventArgs e)
        {
            timerRefresh.Interval = 60000;
            timerRefresh.Enabled = true;
        }

        private void mnuiRefresh5Mins_Click(object sender, EventArgs e)
        {
            // 300000 ms is 5 minutes.
            timerRefresh.Interval = 300000;
            timerRefresh.Enabled = true;
        }

        /// <summary>
        /// Errors are swallowed, so a failed load keeps the last picture and the timer keeps
        /// running.
        /// </summary>
        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            try
            {
                // Loads a fresh picture on every tick, whether or not the source has changed.
                Image img = ImageUtil.ImageURIToImage(this._URI);

                // The stamp reads the file's last write time, so it only applies to sources that
                // are not http addresses.
                if (this._Timestamp && !this._URI.ToLower().StartsWith("http"))
                {
                    Font drawFont = new Font("Courier New", 12, FontStyle.Bold);
                    SolidBrush drawBrushWhite = new SolidBrush(Color.WhiteSmoke);
                    SolidBrush drawBrushBlack = new SolidBrush(Color.Black);

                    // The stamp is drawn onto the newly loaded picture itself, so it becomes part
                    // of the image and stays there if the picture is later saved.
                    Graphics gr = Graphics.FromImage(img);
                    // Black is drawn first and white one pixel lower right over it, so the stamp
                    // stays readable on light and dark pictures.
                    gr.DrawString(File.GetLastWriteTime(this._URI).ToShortDateString() + " " + File.GetLastWriteTime(this._URI).ToLongTimeString(), drawFont, drawBrushBlack, 5.0F, 5.0F);
                    gr.DrawString(File.GetLastWriteTime(this._URI).ToShortDateString() + " " + File.GetLastWriteTime(this._URI).ToLongTimeString(), drawFont, drawBrushWhite, 6.0F, 6.0F);
                }

                // The window is not resized here, so the zoom set by the user carries over to each
                // new picture. The picture it replaces is disposed.
                if (img != null)
                {
                    Image imgOld = this.pictureBox1.Image;
                    this.pictureBox1.Image = img;
                    imgOld.Dispose();
                }
            }
            catch { }
        }

        /// <summary>
        /// Clears the other zoom checks, reloads the source, then doubles the client size; a
        /// 400x300 picture gives an 800x600 window.
        /// </summary>
        private void mnuiZoom2x_Click(object sender, EventArgs e)
        {
            // Every zoom handler clears the other zoom items, so only one radio check shows.
            this.mnuiZoom25pct.Checked = false;
            this.mnuiZoom2x.Checked = true;
            this.mnuiZoom1x.Checked = false;
            this.mnuiZoom50pct.Checked = false;
            this.mnuiZoom75pct.Checked = false;

            // A failure while loading or sizing is dropped. The picture and window size stay as
            // they were at that point, and the checks above have already changed.
            try
            {
                // Each zoom reloads the source first, so the size is based on the current picture.
                Image imgOld = this.pictureBox1.Image;
                this.pictureBox1.Image = ImageUtil.ImageURIToImage(this._URI);
                imgOld.Dispose();
                this.SetClientSizeCore(this.pictureBox1.Image.Width * 2, this.pictureBox1.Image.Height * 2);
            }
            catch
            {
                // ignore
            }

        }

        /// <summary>
        /// Follows the same steps as mnuiZoom2x_Click with a factor of 1, so the window matches the
        /// picture's own pixel size.
        /// </summary>
        private void mnuiZoom1x_Click(object sender, EventArgs e)
        {
            this.mnuiZoom25pct.Checked = false;
            this.mnuiZoom1x.Checked = true;
            this.mnuiZoom2x.Checked = false;
            this.mnuiZoom50pct.Checked = false;
            this.mnuiZoom75pct.Checked = false;
            try
            {
                Image imgOld = this.pictureBox1.Image;
                this.pictureBox1.Image = ImageUtil.ImageURIToImage(this._URI);
                imgOld.Dispose();
                this.SetClientSizeCore(this.pictureBox1.Image.Width, this.pictureBox1.Image.Height);
            }
            catch
            {
                // ignore
            }
        }

        private void mnuiStopRefresh_Click(object sender, EventArgs e)
        {
            // Only disables the timer. The last interval stays until another refresh rate is
            // picked.
            this.timerRefresh.Enabled = false;
        }

        /// <summary>
        /// Follows the same reload-then-size steps as the other zoom handlers, with a factor of
        /// 0.75.
        /// </summary>
        private void mnuiZoom75pct_Click(object sender, EventArgs e)
        {
            this.mnuiZoom25pct.Checked = false;
            this.mnuiZoom75pct.Checked = true;
            this.mnuiZoom1x.Checked = false;
            this.mnuiZoom2x.Checked = false;
            this.mnuiZoom50pct.Checked = false;
            try
            {
                Image imgOld = this.pictureBox1.Image;
                this.pictureBox1.Image = ImageUtil.ImageURIToImage(this._URI);
                imgOld.Dispose();
                // The cast drops fractions: 640x480 gives 480x360, and a width of 333 gives 249.
                this.SetClientSizeCore((int)(this.pictureBox1.Image.Width * 0.75), (int)(this.pictureBox1.Image.Height * 0.75));
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Halves the size: 640x480 gives 320x240, and an odd width such as 333 gives 166 because
        /// the cast drops the .5.
        /// </summary>
        private void mnuiZoom50pct_Click(object sender, EventArgs e)
        {
            this.mnuiZoom25pct.Checked = false;
            this.mnuiZoom50pct.Checked = true;
            this.mnuiZoom1x.Checked = false;
            this.mnuiZoom2x.Checked = false;
            this.mnuiZoom75pct.Checked = false;
            try
            {
                Image imgOld = this.pictureBox1.Image;
                this.pictureBox1.Image = ImageUtil.ImageURIToImage(this._URI);
                imgOld.Dispose();
                this.SetClientSizeCore((int)(this.pictureBox1.Image.Width * 0.5), (int)(this.pictureBox1.Image.Height * 0.5));
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Quarter size: 640x480 gives 160x120.
        /// </summary>
        private void mnuiZoom25pct_Click(object sender, EventArgs e)
        {
            this.mnuiZoom25pct.Checked = true;
            this.mnuiZoom50pct.Checked = false;
            this.mnuiZoom1x.Checked = false;
            this.mnuiZoom2x.Checked = false;
            this.mnuiZoom75pct.Checked = false;
            try
            {
                Image imgOld = this.pictureBox1.Image;
                this.pictureBox1.Image = ImageUtil.ImageURIToImage(this._URI);
                imgOld.Dispose();
                // At 25%, an image under 4 pixels on a side gives a client size of zero on that
                // side.
                this.SetClientSizeCore((int)(this.pictureBox1.Image.Width * 0.25), (int)(this.pictureBox1.Image.Height * 0.25));
            }
            catch
            {
                // ignore
            }
        }

        #endregion Methods 
    }
}
