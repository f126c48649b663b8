using System;
using System.Windows.Forms;
using System.Drawing;


namespace X10Dispatch
{
    public partial class fSettings : System.Windows.Forms.Form
    {

        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fSettings));
      txtEAFeatureName.TabIndex = 231;
      txtEAFeatureCommandID.Location = new System.Drawing.Point(504, 248);
      txtEAFeatureCommandID.Name = "txtEAFeatureCommandID";
      txtEAFeatureCommandID.Size = new System.Drawing.Size(112, 20);
      txtEAFeatureCommandID.TabIndex = 232;
      // 
      // checkBox1
      // 
      this.checkBox1.AutoSize = true;
      this.checkBox1.Location = new System.Drawing.Point(498, 185);
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.Size = new System.Drawing.Size(119, 17);
      this.checkBox1.TabIndex = 187;
      this.checkBox1.Text = "Disable Control Pad";
      this.checkBox1.UseVisualStyleBackColor = true;
      // 
      // checkBox2
      // 
      this.checkBox2.AutoSize = true;
      this.checkBox2.Location = new System.Drawing.Point(368, 185);
      this.checkBox2.Name = "checkBox2";
      this.checkBox2.Size = new System.Drawing.Size(123, 17);
      this.checkBox2.TabIndex = 186;
      this.checkBox2.Text = "Compact ControlPad";
      this.checkBox2.UseVisualStyleBackColor = true;
      // 
      // linkLabel1
      // 
      this.linkLabel1.AutoSize = true;
      this.linkLabel1.Location = new System.Drawing.Point(574, 2);
      this.linkLabel1.Name = "linkLabel1";
      this.linkLabel1.Size = new System.Drawing.Size(62, 13);
      this.linkLabel1.TabIndex = 185;
      this.linkLabel1.TabStop = true;
      this.linkLabel1.Text = "Online Help";
      // 
      // pictureBox2
      // 
      this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
      this.pictureBox2.Location = new System.Drawing.Point(496, 159);
      this.pictureBox2.Name = "pictureBox2";
      this.pictureBox2.Size = new System.Drawing.Size(16, 16);
      this.pictureBox2.TabIndex = 184;
      this.pictureBox2.TabStop = false;
      // 
      // textBox1
      // 
      this.textBox1.Location = new System.Drawing.Point(512, 159);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(120, 20);
      this.textBox1.TabIndex = 183;
      // 
      // checkBox3
      // 
      this.checkBox3.Location = new System.Drawing.Point(368, 130);
      this.checkBox3.Name = "checkBox3";
      this.checkBox3.Size = new System.Drawing.Size(256, 31);
      this.checkBox3.TabIndex = 182;
      this.checkBox3.Text = "Don\'t require password if client requesting macro page has ip starting with :";
      // 
      // checkBox4
      // 
      this.checkBox4.Location = new System.Drawing.Point(368, 94);
      this.checkBox4.Name = "checkBox4";
      this.checkBox4.Size = new System.Drawing.Size(138, 18);
      this.checkBox4.TabIndex = 181;
      this.checkBox4.Text = "Enable Web Macros";
      // 
      // label115
      // 
      this.label115.Location = new System.Drawing.Point(384, 112);
      this.label115.Name = "label115";
      this.label115.Size = new System.Drawing.Size(128, 16);
      this.label115.TabIndex = 180;
      this.label115.Text = "Web Macro Password :";
      // 
      // textBox2
      // 
      this.textBox2.Location = new System.Drawing.Point(512, 107);
      this.textBox2.Name = "textBox2";
      this.textBox2.Size = new System.Drawing.Size(120, 20);
      this.textBox2.TabIndex = 179;
      // 
      // checkBox5
      // 
      this.checkBox5.Location = new System.Drawing.Point(296, 24);
      this.checkBox5.Name = "checkBox5";
      this.checkBox5.Size = new System.Drawing.Size(320, 16);
      this.checkBox5.TabIndex = 163;
      this.checkBox5.Text = "Show 3 Day Weather Outlook (Configure ZIP in WebAlerts)";
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(586, 236);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(48, 23);
      this.button1.TabIndex = 175;
      this.button1.Text = "Reset";
      // 
      // button2
      // 
      this.button2.Location = new System.Drawing.Point(586, 48);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(48, 23);
      this.button2.TabIndex = 165;
      this.button2.Text = "Reset";
      // 
      // checkBox6
      // 
      this.checkBox6.Location = new System.Drawing.Point(296, 8);
      this.checkBox6.Name = "checkBox6";
      this.checkBox6.Size = new System.Drawing.Size(232, 16);
      this.checkBox6.TabIndex = 162;
      this.checkBox6.Text = "Hide the X10Dispatch Logo in web pages";
      // 
      // button3
      // 
      this.button3.Location = new System.Drawing.Point(288, 164);
      this.button3.Name = "button3";
      this.button3.Size = new System.Drawing.Size(48, 20);
      this.button3.TabIndex = 173;
      this.button3.Text = "Reset";
      // 
      // button4
      // 
      this.button4.Location = new System.Drawing.Point(264, 164);
      this.button4.Name = "button4";
      this.button4.Size = new System.Drawing.Size(24, 20);
      this.button4.TabIndex = 172;
      this.button4.Text = "...";
      // 
      // label116
      // 
      this.label116.Location = new System.Drawing.Point(56, 164);
      this.label116.Name = "label116";
      this.label116.Size = new System.Drawing.Size(128, 16);
      this.label116.TabIndex = 128;
      this.label116.Text = "Hyperlink Hover Color :";
      // 
      // textBox3
      // 
      this.textBox3.BackColor = System.Drawing.Color.White;
      this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.textBox3.Location = new System.Drawing.Point(208, 164);
      this.textBox3.Name = "textBox3";
      this.textBox3.ReadOnly = true;
      this.textBox3.Size = new System.Drawing.Size(48, 20);
      this.textBox3.TabIndex = 127;
      // 
      // button5
      // 
      this.button5.Location = new System.Drawing.Point(288, 140);
      this.button5.Name = "button5";
      this.button5.Size = new System.Drawing.Size(48, 20);
      this.button5.TabIndex = 171;
      this.button5.Text = "Reset";
      // 
      // button6
      // 
      this.button6.Location = new System.Drawing.Point(264, 140);
      this.button6.Name = "button6";
      this.button6.Size = new System.Drawing.Size(24, 20);
      this.button6.TabIndex = 170;
      this.button6.Text = "...";
      // 
      // label117
      // 
      this.label117.Location = new System.Drawing.Point(56, 140);
      this.label117.Name = "label117";
      this.label117.Size = new System.Drawing.Size(120, 16);
      this.label117.TabIndex = 124;
      this.label117.Text = "Hyperlink Text Color :";
      // 
      // textBox4
      // 
      this.textBox4.BackColor = System.Drawing.Color.White;
      this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.textBox4.Location = new System.Drawing.Point(208, 140);
      this.textBox4.Name = "textBox4";
      this.textBox4.ReadOnly = true;
      this.textBox4.Size = new System.Drawing.Size(48, 20);
      this.textBox4.TabIndex = 123;
      // 
      // label118
      // 
      this.label118.Location = new System.Drawing.Point(176, 326);
      this.label118.Name = "label118";
      this.label118.Size = new System.Drawing.Size(96, 16);
      this.label118.TabIndex = 122;
      this.label118.Text = "with this caption :";
      // 
      // textBox5
      // 
      this.textBox5.Location = new System.Drawing.Point(272, 326);
      this.textBox5.Name = "textBox5";
      this.textBox5.Size = new System.Drawing.Size(256, 20);
      this.textBox5.TabIndex = 177;
      this.textBox5.Text = "My Link";
      // 
      // button7
      // 
      this.button7.Location = new System.Drawing.Point(288, 116);
      this.button7.Name = "button7";
      this.button7.Size = new System.Drawing.Size(48, 20);
      this.button7.TabIndex = 168;
      this.button7.Text = "Reset";
      // 
      // button8
      // 
      this.button8.Location = new System.Drawing.Point(264, 116);
      this.button8.Name = "button8";
      this.button8.Size = new System.Drawing.Size(24, 20);
      this.button8.TabIndex = 168;
      this.button8.Text = "...";
      // 
      // label119
      // 
      this.label119.Location = new System.Drawing.Point(56, 116);
      this.label119.Name = "label119";
      this.label119.Size = new System.Drawing.Size(120, 16);
      this.label119.TabIndex = 118;
      this.label119.Text = "Text Color :";
      // 
      // textBox6
      // 
      this.textBox6.BackColor = System.Drawing.Color.White;
      this.textBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.textBox6.Location = new System.Drawing.Point(208, 116);
      this.textBox6.Name = "textBox6";
      this.textBox6.ReadOnly = true;
      this.textBox6.Size = new System.Drawing.Size(48, 20);
      this.textBox6.TabIndex = 117;
      // 
      // button9
      // 
      this.button9.Location = new System.Drawing.Point(536, 302);
      this.button9.Name = "button9";
      this.button9.Size = new System.Drawing.Size(48, 23);
      this.button9.TabIndex = 178;
      this.button9.Text = "Add";
      // 
      // label120
      // 
      this.label120.Location = new System.Drawing.Point(56, 302);
      this.label120.Name = "label120";
      this.label120.Size = new System.Drawing.Size(216, 16);
      this.label120.TabIndex = 115;
      this.label120.Text = "Add a Hyperlink to this URL to the footer :";
      // 
      // textBox7
      // 
      this.textBox7.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.textBox7.Location = new System.Drawing.Point(272, 302);
      this.textBox7.Name = "textBox7";
      this.textBox7.Size = new System.Drawing.Size(256, 20);
      this.textBox7.TabIndex = 176;
      this.textBox7.Text = "http://";
      // 
      // label121
      // 
      this.label121.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.label121.Location = new System.Drawing.Point(56, 220);
      this.label121.Name = "label121";
      this.label121.Size = new System.Drawing.Size(216, 16);
      this.label121.TabIndex = 113;
      this.label121.Text = "Custom HTML footer (Optional) :";
      // 
      // textBox8
      // 
      this.textBox8.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.textBox8.Location = new System.Drawing.Point(56, 236);
      this.textBox8.Multiline = true;
      this.textBox8.Name = "textBox8";
      this.textBox8.Size = new System.Drawing.Size(528, 64);
      this.textBox8.TabIndex = 174;
      this.textBox8.Text = "<HR>This WebServer is Powered by : \'Electricity\' ;) <BR>";
      // 
      // textBox9
      // 
      this.textBox9.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.textBox9.Location = new System.Drawing.Point(208, 48);
      this.textBox9.Multiline = true;
      this.textBox9.Name = "textBox9";
      this.textBox9.Size = new System.Drawing.Size(376, 40);
      this.textBox9.TabIndex = 164;
      this.textBox9.Text = "Welcome to the X10Dispatch Web Interface.";
      // 
      // label122
      // 
      this.label122.Location = new System.Drawing.Point(56, 48);
      this.label122.Name = "label122";
      this.label122.Size = new System.Drawing.Size(144, 16);
      this.label122.TabIndex = 110;
      this.label122.Text = "Welcome Message :";
      // 
      // button10
      // 
      this.button10.Location = new System.Drawing.Point(288, 92);
      this.button10.Name = "button10";
      this.button10.Size = new System.Drawing.Size(48, 20);
      this.button10.TabIndex = 167;
      this.button10.Text = "Reset";
      // 
      // button11
      // 
      this.button11.Location = new System.Drawing.Point(264, 92);
      this.button11.Name = "button11";
      this.button11.Size = new System.Drawing.Size(24, 20);
      this.button11.TabIndex = 166;
      this.button11.Text = "...";
      // 
      // label123
      // 
      this.label123.Location = new System.Drawing.Point(56, 92);
      this.label123.Name = "label123";
      this.label123.Size = new System.Drawing.Size(152, 16);
      this.label123.TabIndex = 107;
      this.label123.Text = "Webpage Background Color :";
      // 
      // textBox10
      // 
      this.textBox10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(255)))));
      this.textBox10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.textBox10.Location = new System.Drawing.Point(208, 92);
      this.textBox10.Name = "textBox10";
      this.textBox10.ReadOnly = true;
      this.textBox10.Size = new System.Drawing.Size(48, 20);
      this.textBox10.TabIndex = 106;
      // 
      // pictureBox3
      // 
      this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
      this.pictureBox3.Location = new System.Drawing.Point(264, 8);
      this.pictureBox3.Name = "pictureBox3";
      this.pictureBox3.Size = new System.Drawing.Size(16, 16);
      this.pictureBox3.TabIndex = 105;
      this.pictureBox3.TabStop = false;
      // 
      // numericUpDown1
      // 
      this.numericUpDown1.Location = new System.Drawing.Point(192, 8);
      this.numericUpDown1.Maximum = new decimal(new int[] {
            64500,
            0,
            0,
            0});
      this.numericUpDown1.Name = "numericUpDown1";
      this.numericUpDown1.Size = new System.Drawing.Size(64, 20);
      this.numericUpDown1.TabIndex = 161;
      // 
      // checkBox7
      // 
      this.checkBox7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.checkBox7.Location = new System.Drawing.Point(16, 10);
      this.checkBox7.Name = "checkBox7";
      this.checkBox7.Size = new System.Drawing.Size(176, 16);
      this.checkBox7.TabIndex = 160;
      this.checkBox7.Text = "Run a WebServer on Port :";
      // 
      // btnApplyChanges
      // 
      this.btnApplyChanges.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnApplyChanges.ImageIndex = 16;
      this.btnApplyChanges.ImageList = this.ilsIcons;
      this.btnApplyChanges.Location = new System.Drawing.Point(445, 400);
      this.btnApplyChanges.Name = "btnApplyChanges";
      this.btnApplyChanges.Size = new System.Drawing.Size(104, 26);
      this.btnApplyChanges.TabIndex = 242;
      this.btnApplyChanges.Text = "Apply Changes";
      this.btnApplyChanges.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnApplyChanges.UseVisualStyleBackColor = true;
      this.btnApplyChanges.Click += new System.EventHandler(this.btnApplyChanges_Click);
      // 
      // lblChangesApplied
      // 
      this.lblChangesApplied.AutoSize = true;
      this.lblChangesApplied.Location = new System.Drawing.Point(4, 401);
      this.lblChangesApplied.Name = "lblChangesApplied";
      this.lblChangesApplied.Size = new System.Drawing.Size(0, 13);
      this.lblChangesApplied.TabIndex = 243;
      // 
      // lnkBeginnerAdvanced
      // 
      this.lnkBeginnerAdvanced.AutoSize = true;
      this.lnkBeginnerAdvanced.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lnkBeginnerAdvanced.Location = new System.Drawing.Point(200, 410);
      this.lnkBeginnerAdvanced.Name = "lnkBeginnerAdvanced";
      this.lnkBeginnerAdvanced.Size = new System.Drawing.Size(149, 13);
      this.lnkBeginnerAdvanced.TabIndex = 244;
      this.lnkBeginnerAdvanced.TabStop = true;
      this.lnkBeginnerAdvanced.Tag = "B";
      this.lnkBeginnerAdvanced.Text = "Switch to Beginner Mode";
      this.lnkBeginnerAdvanced.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkBeginnerAdvanced_LinkClicked);
      // 
      // chkCustomWeb
      // 
      this.chkCustomWeb.AutoSize = true;
      this.chkCustomWeb.Location = new System.Drawing.Point(536, 7);
      this.chkCustomWeb.Name = "chkCustomWeb";
      this.chkCustomWeb.Size = new System.Drawing.Size(84, 17);
      this.chkCustomWeb.TabIndex = 234;
      this.chkCustomWeb.Text = "CustomWeb";
      this.chkCustomWeb.UseVisualStyleBackColor = true;
      // 
      // fSettings
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(650, 432);
            this.Controls.Add(this.lnkBeginnerAdvanced);
            this.Controls.Add(this.lblChangesApplied);
            this.Controls.Add(this.btnApplyChanges);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnRevertToSaved);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fSettings";
            this.Text = "X10 Dispatch Settings";
            this.Load += new System.EventHandler(this.fSettings_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panelTrigTop.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picChimeOnly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHardwiredInfo)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picEventServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEventServerReconnectMins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numArmDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numX10dPort)).EndInit();
            this.tabPage11.ResumeLayout(false);
            this.tabPage11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSoundSpamNotice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSoundSpamDelay)).EndInit();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSMTPSSLTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSMTPPortTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSMTPPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPictureAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpamLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSMTPAuthTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSMSGateways)).EndInit();
            this.tabPage9.ResumeLayout(false);
            this.tabPage9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImgAsap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImageHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImageHistoryCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAutostillsAliaser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picScheduledUploading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImage4Interval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImage3Interval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImage2Interval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImage1Interval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImageCacheInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAHPCamInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImageRefreshRate)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_TwitterLimitCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_TwitterKeepAliveMins)).EndInit();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFloodProtect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFloodProtectSecs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFloodProtectCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPicEmailDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDelayPicInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImageViewerRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picExternalNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEnvironNotice)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabPage13.ResumeLayout(false);
            this.tabPage13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPage10.ResumeLayout(false);
            this.tabPage10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numWebSessionTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUnsecuredLocal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWebServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWebPort)).EndInit();
            this.tabPage8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picWebAlert)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCustomGrabLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCustomGrabStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCustomAlertTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWebAlertInterval)).EndInit();
            this.tabPage14.ResumeLayout(false);
            this.tabPage14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numScheduledInterval)).EndInit();
            this.tabPage12.ResumeLayout(false);
            this.tabPage12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();


        }

    }
}
