/*
 * Shows an always-on-top alert window with a description banner, an icon and read-only text. On
 * load the window is placed just above the top of the screen, and FadeIn then slides it down into
 * view. SetAlertInfo fills in the text and, for an update notice, shows a button that opens
 * UpdaterForm and closes the alert.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace X10Dispatch
{
	/// <summary>
	/// Summary description for fWebAlertNotice.
	/// </summary>
	public class fWebAlertNotice : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox picAlertIcon;
		private System.Windows.Forms.TextBox txtGrabText;
		private System.Windows.Forms.Label lblAlertDescription;
        private System.Windows.Forms.Button btnUpdate;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public fWebAlertNotice()
		{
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
            panel1 = new System.Windows.Forms.Panel();
            btnUpdate = new System.Windows.Forms.Button();
            lblAlertDescription = new System.Windows.Forms.Label();
            picAlertIcon = new System.Windows.Forms.PictureBox();
            txtGrabText = new System.Windows.Forms.TextBox();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(picAlertIcon)).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(btnUpdate);
            panel1.Controls.Add(lblAlertDescription);
            panel1.Controls.Add(picAlertIcon);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(490, 80);
            panel1.TabIndex = 4;
            // 
            // btnUpdate
            // 
            btnUpdate.BackColor = System.Drawing.Color.Gainsboro;
            btnUpdate.Dock = System.Windows.Forms.DockStyle.Bottom;
            btnUpdate.Location = new System.Drawing.Point(0, 49);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new System.Drawing.Size(410, 31);
            btnUpdate.TabIndex = 6;
            btnUpdate.Text = "Update Now!";
            btnUpdate.UseVisualStyleBackColor = false;
            btnUpdate.Visible = false;
            btnUpdate.Click += new System.EventHandler(btnUpdate_Click);
            // 
            // lblAlertDescription
            // 
            lblAlertDescription.BackColor = System.Drawing.Color.OrangeRed;
            lblAlertDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            lblAlertDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            lblAlertDescription.ForeColor = System.Drawing.Color.White;
            lblAlertDescription.Location = new System.Drawing.Point(0, 0);
            lblAlertDescription.Name = "lblAlertDescription";
            lblAlertDescription.Size = new System.Drawing.Size(410, 80);
            lblAlertDescription.TabIndex = 5;
            lblAlertDescription.Text = "Custom Alert Description";
            // 
            // picAlertIcon
            // 
            picAlertIcon.BackColor = System.Drawing.Color.Black;
            picAlertIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            picAlertIcon.Dock = System.Windows.Forms.DockStyle.Right;
            picAlertIcon.Location = new System.Drawing.Point(410, 0);
            picAlertIcon.Name = "picAlertIcon";
            picAlertIcon.Size = new System.Drawing.Size(80, 80);
            picAlertIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            picAlertIcon.TabIndex = 4;
            picAlertIcon.TabStop = false;
            // 
            // txtGrabText
            // 
            txtGrabText.BackColor = System.Drawing.Color.Cornsilk;
            txtGrabText.Dock = System.Windows.Forms.DockStyle.Fill;
            txtGrabText.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            txtGrabText.Location = new System.Drawing.Point(0, 80);
            txtGrabText.Multiline = true;
            txtGrabText.Name = "txtGrabText";
            txtGrabText.ReadOnly = true;
            txtGrabText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtGrabText.Size = new System.Drawing.Size(490, 240);
            txtGrabText.TabIndex = 5;
            // 
            // fWebAlertNotice
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            BackColor = System.Drawing.Color.DarkSeaGreen;
            ClientSize = new System.Drawing.Size(490, 320);
            Controls.Add(txtGrabText);
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "fWebAlertNotice";
            Text = "X10Dispatch : Web Alert Notice";
            TopMost = true;
            Load += new System.EventHandler(fWebAlertNotice_Load);
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(picAlertIcon)).EndInit();
            ResumeLayout(false);
            PerformLayout();

		}
		#endregion

        /// <summary>
        /// Moves the window down 3 pixels per step, starting at minus Height, and calls DoEvents so
        /// each position gets painted. With a Height of 320 the steps run 320, 317 … 2, so the
        /// final line snaps Top to exactly 0.
        /// </summary>
        public void FadeIn()
        {
            for (int x = this.Height; x >= 0; x -= 3)
            {
                this.Top = -x;
                Application.DoEvents();
            }
            this.Top = 0;
        }

		private void fWebAlertNotice_Load(object sender, System.EventArgs e)
		{
            // Starting fully above the screen lets FadeIn slide the window into view. On a virtual
            // screen at least 1024 pixels wide it sits 250 pixels from the left; otherwise it sits
            // at the left edge.
            this.Top = -this.Height;
            if (SystemInformation.VirtualScreen.Width >= 1024)
            {
                this.Left = 250;
            }
            else
            {
                this.Left = 0;
            }

            // Set the notice icon
            try
            {
                System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                System.IO.Stream fs = null;

                // The icon comes from an embedded resource. If the resource is missing or fails to
                // load, the alert simply shows no image.
                fs = asm.GetManifestResourceStream("X10Dispatch.Images.wa_icon_exclam.jpg");
                if (fs != null)
                    this.picAlertIcon.Image = Image.FromStream(fs);
            }
            catch
            {

            }
		}

		public void SetAlertInfo(string sDescription, string sGrabText, bool IsUpdateNotice)
		{
            if (IsUpdateNotice)
                btnUpdate.Visible = true;

			lblAlertDescription.Text = sDescription;

            string sTemp = "";
            // Only ordinary alerts get the current date and time plus a blank line before the
            // grabbed text. Update notices show the grabbed text alone.
            if (!IsUpdateNotice)
                sTemp = System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString()
                            + "\r\n\r\n";

			if (sGrabText.Length > 0)
				sTemp += sGrabText;

			this.txtGrabText.Text = sTemp;
			// Clears any selection and puts the caret at the start of the text.
			this.txtGrabText.SelectionStart = 0;
			this.txtGrabText.SelectionLength = 0;			

		}        

        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            // Opens the updater as a separate modeless window before closing this alert.
            Form fUpdater = new UpdaterForm();
            fUpdater.Show();

            this.Close();
        }
	}
}
