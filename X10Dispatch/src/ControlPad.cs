/*
 * Hosts a web browser that loads controlpad.htm from the application's own web server, built from
 * the first address resolved for the local host name and the port in the shared `fMain.Whiteboard`
 * settings. The form starts hidden above the screen and fully transparent. `FadeIn` shows it at
 * the right edge of the primary working area and slides it down to the top.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using X10Dispatch.Classes;

namespace X10Dispatch {
    /// <summary>
    /// ControlPad window  class.
    /// </summary>
    public class ControlPad : System.Windows.Forms.Form
    {
        private System.Windows.Forms.WebBrowser webBrowser1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlPad));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            //
            // webBrowser1
            //
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(364, 351);
            this.webBrowser1.TabIndex = 2;
            //
            // ControlPad
            //
            this.ClientSize = new System.Drawing.Size(364, 351);
            this.Controls.Add(this.webBrowser1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ControlPad";
            this.Text = "X10Dispatch Macro ControlPad";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ControlPad()
        {
            InitializeComponent();

            // Starting above the screen and transparent keeps the window from flashing in its
            // default spot before `FadeIn` positions it.
            this.Top = -this.Height;
            Opacity = .0;
            string strHostName;
            System.Net.IPAddress[] addresses;
            strHostName = System.Net.Dns.GetHostName();
            System.Net.IPHostEntry ip;
            ip = System.Net.Dns.GetHostByName(strHostName);
            addresses = ip.AddressList;
            webBrowser1.Navigate("http://" + addresses[0].ToString() + ":" + fMain.Whiteboard._DispatchSettings.iWebServerPort.ToString() + "/controlpad.htm");

        }

        /// <summary>
        /// Fade in the the window.
        /// </summary>
        public void FadeIn()
        {
            this.Show();

            Opacity = .0;
            Top = -Height;
            Left = Screen.PrimaryScreen.WorkingArea.Width - Width;

            Opacity = 1;
            for (int i = Height; i >= 0; i -= 3)
            {
                Top = -i;
                // The loop blocks the UI thread, so pumping messages each step lets the form
                // repaint at each position.
                System.Windows.Forms.Application.DoEvents();
            }
            // This is needed when `Height` is not a multiple of 3: with 350 the loop stops at Top
            // = -2.
            Top = 0;
        }

    } // class ControlPad
}
