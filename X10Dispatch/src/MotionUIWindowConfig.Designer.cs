namespace X10Dispatch
{
	partial class MotionUIWindowConfig {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MotionUIWindowConfig));
            this.rdNewAddress = new System.Windows.Forms.RadioButton();
            this.rdExistingAddress = new System.Windows.Forms.RadioButton();
            this.pbMotionSensor = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.cbKeycodes = new System.Windows.Forms.ComboBox();
            this.cbUnitcodes = new System.Windows.Forms.ComboBox();
            this.cbHousecodes = new System.Windows.Forms.ComboBox();
            this.tbKeycode = new System.Windows.Forms.TextBox();
            this.tbHousecode = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbMotionSensor)).BeginInit();
            this.SuspendLayout();
            // 
            // rdNewAddress
            // 
            this.rdNewAddress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rdNewAddress.Location = new System.Drawing.Point(176, 16);
            this.rdNewAddress.Name = "rdNewAddress";
            this.rdNewAddress.Size = new System.Drawing.Size(88, 16);
            this.rdNewAddress.TabIndex = 0;
            this.rdNewAddress.Text = "A &New address";
            this.rdNewAddress.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // rdExistingAddress
            // 
            this.rdExistingAddress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rdExistingAddress.Location = new System.Drawing.Point(176, 72);
            this.rdExistingAddress.Name = "rdExistingAddress";
            this.rdExistingAddress.Size = new System.Drawing.Size(80, 16);
            this.rdExistingAddress.TabIndex = 2;
            this.rdExistingAddress.Text = "An &Existing address";
            this.rdExistingAddress.Click += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // pbMotionSensor
            // 
            this.pbMotionSensor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbMotionSensor.Image = global::X10Dispatch.Properties.Resources.UnknownX10;
            this.pbMotionSensor.Location = new System.Drawing.Point(8, 16);
            this.pbMotionSensor.Name = "pbMotionSensor";
            this.pbMotionSensor.Size = new System.Drawing.Size(112, 104);
            this.pbMotionSensor.TabIndex = 0;
            this.pbMotionSensor.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(336, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Location = new System.Drawing.Point(256, 160);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(72, 24);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "OK";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cbKeycodes
            // 
            this.cbKeycodes.Location = new System.Drawing.Point(176, 120);
            this.cbKeycodes.Name = "cbKeycodes";
            this.cbKeycodes.Size = new System.Drawing.Size(64, 21);
            this.cbKeycodes.TabIndex = 6;
            // 
            // cbUnitcodes
            // 
            this.cbUnitcodes.Location = new System.Drawing.Point(176, 96);
            this.cbUnitcodes.Name = "cbUnitcodes";
            this.cbUnitcodes.Size = new System.Drawing.Size(64, 21);
            this.cbUnitcodes.TabIndex = 5;
            // 
            // cbHousecodes
            // 
            this.cbHousecodes.Location = new System.Drawing.Point(176, 40);
            this.cbHousecodes.Name = "cbHousecodes";
            this.cbHousecodes.Size = new System.Drawing.Size(40, 21);
            this.cbHousecodes.TabIndex = 1;
            // 
            // tbKeycode
            // 
            this.tbKeycode.Location = new System.Drawing.Point(248, 120);
            this.tbKeycode.Name = "tbKeycode";
            this.tbKeycode.ReadOnly = true;
            this.tbKeycode.Size = new System.Drawing.Size(56, 20);
            this.tbKeycode.TabIndex = 3;
            // 
            // tbHousecode
            // 
            this.tbHousecode.Location = new System.Drawing.Point(224, 40);
            this.tbHousecode.Name = "tbHousecode";
            this.tbHousecode.ReadOnly = true;
            this.tbHousecode.Size = new System.Drawing.Size(80, 20);
            this.tbHousecode.TabIndex = 2;
            // 
            // MotionUIWindowConfig
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(418, 192);
            this.Controls.Add(this.rdExistingAddress);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.cbKeycodes);
            this.Controls.Add(this.cbUnitcodes);
            this.Controls.Add(this.cbHousecodes);
            this.Controls.Add(this.tbKeycode);
            this.Controls.Add(this.tbHousecode);
            this.Controls.Add(this.rdNewAddress);
            this.Controls.Add(this.pbMotionSensor);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MotionUIWindowConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "X10 Motion Extensions";
            this.Load += new System.EventHandler(this.MotionSensorAlert_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbMotionSensor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
