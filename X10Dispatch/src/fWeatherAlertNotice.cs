/*
 * Shows a weather alert in a top-most tool window that slides in from the left edge of the screen.
 * SetAlertText fills the text box and picks a warning icon from embedded resources by keywords in
 * the text. It also loads an optional weather image whose URI is given to the constructor. The
 * Load handler parks the window just off-screen to the left, so FadeIn must come after Show.
 * Dismiss sets bDismissWeatherAlert on fMain.Whiteboard before closing. A left click on the
 * weather image opens it in an ImageViewer.
 */
using System;
using System.IO;
using System.Reflection;
using System.Net.Sockets;
using System.Net.Mail;
using WebServerLib;
using System.ServiceProcess;
using System.Diagnostics.Eventing.Reader;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Net.NetworkInformation;
using Twitterizer;

namespace X10Dispatch
{
    /// <summary>
	/// Summary description for fWeatherAlertNotice.
	/// </summary>
	public class fWeatherAlertNotice : System.Windows.Forms.Form
	{
		/// <summary>
		/// Gets the keyword-chosen icon from SetAlertText.
		/// </summary>
		private System.Windows.Forms.PictureBox picWarning;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtAlert;
        private System.Windows.Forms.Button btnDismiss;
        private System.Windows.Forms.PictureBox picWeatherImage;
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// URI of the extra weather image; null means none. Only the second constructor sets it.
        /// </summary>
        private string sWeatherImage = null;

        public fWeatherAlertNotice()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        /// <summary>
        /// The URI is stored before InitializeComponent; SetAlertText and the mouse handler read it
        /// later.
        /// </summary>
        public fWeatherAlertNotice(string WeatherImage)
        {
            sWeatherImage = WeatherImage;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
         this.picWarning = new System.Windows.Forms.PictureBox();
         this.label1 = new System.Windows.Forms.Label();
         this.txtAlert = new System.Windows.Forms.TextBox();
         this.picWeatherImage = new System.Windows.Forms.PictureBox();
         this.btnDismiss = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // picWarning
         // 
         this.picWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.picWarning.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
         this.picWarning.Location = new System.Drawing.Point(352, 0);
         this.picWarning.Name = "picWarning";
         this.picWarning.Size = new System.Drawing.Size(192, 136);
         this.picWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
         this.picWarning.TabIndex = 0;
         this.picWarning.TabStop = false;
         // 
         // label1
         // 
         this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
         this.label1.Font = new System.Drawing.Font("Times New Roman", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label1.ForeColor = System.Drawing.Color.Crimson;
         this.label1.Location = new System.Drawing.Point(0, 0);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(352, 40);
         this.label1.TabIndex = 1;
         this.label1.Text = "Weather Alert";
         this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // txtAlert
         // 
         this.txtAlert.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.txtAlert.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
         this.txtAlert.BorderStyle = System.Windows.Forms.BorderStyle.None;
         this.txtAlert.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.txtAlert.ForeColor = System.Drawing.Color.White;
         this.txtAlert.Location = new System.Drawing.Point(0, 48);
         this.txtAlert.Multiline = true;
         this.txtAlert.Name = "txtAlert";
         this.txtAlert.ReadOnly = true;
         this.txtAlert.Size = new System.Drawing.Size(352, 296);
         this.txtAlert.TabIndex = 2;
         this.txtAlert.Text = "";
         // 
         // picWeatherImage
         // 
         this.picWeatherImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.picWeatherImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
         this.picWeatherImage.Location = new System.Drawing.Point(352, 136);
         this.picWeatherImage.Name = "picWeatherImage";
         this.picWeatherImage.Size = new System.Drawing.Size(192, 152);
         this.picWeatherImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
         this.picWeatherImage.TabIndex = 3;
         this.picWeatherImage.TabStop = false;
         this.picWeatherImage.Click += new System.EventHandler(this.picWeatherImage_Click);
         this.picWeatherImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picWeatherImage_MouseDown);
         // 
         // btnDismiss
         // 
         this.btnDismiss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.btnDismiss.BackColor = System.Drawing.Color.Gray;
         this.btnDismiss.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.btnDismiss.ForeColor = System.Drawing.Color.White;
         this.btnDismiss.Location = new System.Drawing.Point(440, 304);
         this.btnDismiss.Name = "btnDismiss";
         this.btnDismiss.Size = new System.Drawing.Size(96, 32);
         this.btnDismiss.TabIndex = 6;
         this.btnDismiss.Text = "Dismiss";
         this.btnDismiss.Click += new System.EventHandler(this.btnDismiss_Click);
         // 
         // fWeatherAlertNotice
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
         this.ClientSize = new System.Drawing.Size(544, 342);
         this.Controls.Add(this.btnDismiss);
         this.Controls.Add(this.picWeatherImage);
         this.Controls.Add(this.txtAlert);
         this.Controls.Add(this.label1);
         this.Controls.Add(this.picWarning);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
         this.Name = "fWeatherAlertNotice";
         this.ShowInTaskbar = false;
         this.Text = "X10Dispatch : Weather Alert Notice";
         this.TopMost = true;
         this.Load += new System.EventHandler(this.fWeatherAlertNotice_Load);
         this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Keywords are matched case-insensitively, in order, and the first hit wins. Text with
        /// both "tornado" and "rain" gets the tornado icon, and "flooding" is checked before
        /// "rain".
        /// </summary>
        public void SetAlertText(string sAlertText)
        {
            try
            {
                txtAlert.Text = sAlertText;
                // Puts the caret at the start with nothing selected, so the alert opens scrolled
                // to its top.
                txtAlert.SelectionStart = 0;
                txtAlert.SelectionLength = 0;
                //try to pick the right image
                Assembly myAssembly = Assembly.GetExecutingAssembly();
                Stream myStream = null;
                string sLower = sAlertText.ToLower();
                if (sLower.IndexOf("hurricane") != -1)
                    myStream = myAssembly.GetManifestResourceStream("X10Dispatch.Images.wa_icon_hurricane.jpg");
                else if (sLower.IndexOf("tornado") != -1)
                    myStream = myAssembly.GetManifestResourceStream("X10Dispatch.Images.wa_icon_tornado.jpg");
                else if (sLower.IndexOf("snow") != -1)
                    myStream = myAssembly.GetManifestResourceStream("X10Dispatch.Images.wa_icon_snow.jpg");
                else if (sLower.IndexOf("lightning") != -1)
                    myStream = myAssembly.GetManifestResourceStream("X10Dispatch.Images.wa_icon_lightning.jpg");
                else if (sLower.IndexOf("flooding") != -1)
                    myStream = myAssembly.GetManifestResourceStream("X10Dispatch.Images.wa_icon_flooding.jpg");
                else if (sLower.IndexOf("rain") != -1)
                    myStream = myAssembly.GetManifestResourceStream("X10Dispatch.Images.wa_icon_downpour.jpg");
                else
                    myStream = myAssembly.GetManifestResourceStream("X10Dispatch.Images.wa_icon_exclam.jpg");

                // GetManifestResourceStream returns null for a name that isn't embedded; the
                // previous icon then stays.
                if (myStream != null)
                    picWarning.Image = Image.FromStream(myStream);
            }
            catch(Exception me)
            {
                // Any failure while setting the text or icon shows the exception text in the alert
                // box in place of the alert.
                txtAlert.Text = me.ToString();
            }
            // Kept in its own try, so a failing image load leaves the text and icon in place and
            // is silently ignored.
            try
            {
                if (sWeatherImage == null)
                    picWeatherImage.Image = null;
                else
                    picWeatherImage.Image = ImageUtil.ImageURIToImage(sWeatherImage);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Slides the window right 2 pixels per step from Left = -Width. For an even width, the
        /// loop ends at Left = 2 before the snap to 0. Application.DoEvents repaints at each step,
        /// and the caller waits until the slide ends.
        /// </summary>
        public void FadeIn()
        {
            for (int i = this.Width; i >= -2; i -= 2)
            {
                this.Left = -i;
                Application.DoEvents();
            }
            this.Left = 0;
        }

        private void fWeatherAlertNotice_Load(object sender, System.EventArgs e)
        {
            // Sits 100 pixels down on a virtual screen at least 600 pixels tall, and at the top on
            // a smaller one.
            if (SystemInformation.VirtualScreen.Height >= 600)
                this.Top = 100;
            else
                this.Top = 0;

            this.Left = -this.Width;
        }

        /// <summary>
        /// The flag on the main form's shared state tells other code the user dismissed the alert.
        /// </summary>
        private void btnDismiss_Click(object sender, System.EventArgs e)
        {
            fMain.Whiteboard.bDismissWeatherAlert = true;
            this.Close();
        }

        private void picWeatherImage_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Any mouse button first moves the window back to its start position if it sits lower
            // than 100.
            if (this.Top > 100)
            {
                this.Left = 0;
                this.Top = 100;
            }
            if (e.Button == MouseButtons.Left)
            {
                // Opens the weather image URI in a viewer placed 4 pixels below this window.
                ImageViewer iv = new ImageViewer(sWeatherImage);
                iv.Show();
                iv.Top = this.Top + this.Height + 4;
                iv.Left = 10;
            }
        }

        private void picWeatherImage_Click(object sender, System.EventArgs e)
        {
        }
    }
}
