using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using WebServerLib;
using System.ServiceProcess;
using System.Web;

namespace X10Dispatch
{
	#region Class definition
	public partial class fSettings : System.Windows.Forms.Form
	{
		/***********************************
		 * INITIALIZECOMPONENTS PART 2      *
		 ***********************************/
		private void InitializeComponentPart2() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fSettings));
			// Tree Window for Macro Collections
			this.tvMacroCollection.SelectedImageIndex = 8;
			this.tvMacroCollection.Size = new System.Drawing.Size(256, 272);
			this.tvMacroCollection.TabIndex = 15;
			this.tvMacroCollection.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvMacroCollection_AfterSelect);
			// Label for Current Macro Action Configuration Property Grid
			this.label110.Location = new System.Drawing.Point(368, 152);
			this.label110.Name = "label110";
			this.label110.Size = new System.Drawing.Size(152, 16);
			this.label110.TabIndex = 14;
			this.label110.Text = "Action/Step Configuration :";
			// Add Action Button
			this.btnMacroAddAction.BackColor = System.Drawing.SystemColors.Control;
			this.btnMacroAddAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnMacroAddAction.ForeColor = System.Drawing.Color.Brown;
			this.btnMacroAddAction.Location = new System.Drawing.Point(338, 168);
			this.btnMacroAddAction.Name = "btnMacroAddAction";
			this.btnMacroAddAction.Size = new System.Drawing.Size(30, 24);
			this.btnMacroAddAction.TabIndex = 12;
			this.btnMacroAddAction.Text = "<<";
			this.toolTip1.SetToolTip(btnMacroAddAction, "Add to Selected Macro");
			this.btnMacroAddAction.UseVisualStyleBackColor = false;
			this.btnMacroAddAction.Click += new System.EventHandler(this.btnMacroAddAction_Click);
			// Available Actions Label
			this.label109.Location = new System.Drawing.Point(368, 8);
			this.label109.Name = "label109";
			this.label109.Size = new System.Drawing.Size(100, 16);
			this.label109.TabIndex = 11;
			this.label109.Text = "Available Actions :";
			// New Macro Button
			this.btnMacroAdd.Location = new System.Drawing.Point(168, 328);
			this.btnMacroAdd.Name = "btnMacroAdd";
			this.btnMacroAdd.Size = new System.Drawing.Size(40, 18);
			this.btnMacroAdd.TabIndex = 9;
			this.btnMacroAdd.Text = "Add";
			this.btnMacroAdd.Click += new System.EventHandler(this.btnMacroAdd_Click);
			// Macro Actions Property Grid
			this.propMacroActionSettings.HelpVisible = false;
			this.propMacroActionSettings.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propMacroActionSettings.Location = new System.Drawing.Point(368, 168);
			this.propMacroActionSettings.Name = "propMacroActionSettings";
			this.propMacroActionSettings.Size = new System.Drawing.Size(272, 178);
			this.propMacroActionSettings.TabIndex = 6;
			this.propMacroActionSettings.ToolbarVisible = false;
			// Macro Textbox
			this.txtMacroName.Location = new System.Drawing.Point(96, 304);
			this.txtMacroName.Name = "txtMacroName";
			this.txtMacroName.Size = new System.Drawing.Size(176, 20);
			this.txtMacroName.TabIndex = 4;
			// Macro Name Label
			this.label107.Location = new System.Drawing.Point(16, 304);
			this.label107.Name = "label107";
			this.label107.Size = new System.Drawing.Size(80, 16);
			this.label107.TabIndex = 3;
			this.label107.Text = "Macro Name :";
			// Delete Macro Button
			this.btnMacroDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnMacroDelete.Image")));
			this.btnMacroDelete.Location = new System.Drawing.Point(272, 24);
			this.btnMacroDelete.Name = "btnMacroDelete";
			this.btnMacroDelete.Size = new System.Drawing.Size(22, 26);
			this.btnMacroDelete.TabIndex = 2;
			this.toolTip1.SetToolTip(btnMacroDelete, "Delete Selected Macro or Action");
			this.btnMacroDelete.Click += new System.EventHandler(this.btnMacroDelete_Click);
			// Macro Collections Label
			this.label106.Location = new System.Drawing.Point(16, 8);
			this.label106.Name = "label106";
			this.label106.Size = new System.Drawing.Size(152, 16);
			this.label106.TabIndex = 1;
			this.label106.Text = "Existing Dispatch Macros :";

			//
			// X10Server Tab
			//
			this.tabPage10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tabPage10.Controls.Add(this.chkCustomWeb);
			this.tabPage10.Controls.Add(this.chkHttpVariableAccess);
			this.tabPage10.Controls.Add(this.chkWebMacroEnable);
			this.tabPage10.Controls.Add(this.chkPasswordProtectMacros);
			this.tabPage10.Controls.Add(this.txtMacroPassword);
			this.tabPage10.Controls.Add(this.label128);
			this.tabPage10.Controls.Add(this.numWebSessionTimeout);
			this.tabPage10.Controls.Add(this.btnWebServerControlPadColorReset);
			this.tabPage10.Controls.Add(this.btnWebServerControlPadColor);
			this.tabPage10.Controls.Add(this.label124);
			this.tabPage10.Controls.Add(this.txtWebServerControlPadColor);
			this.tabPage10.Controls.Add(this.chkWebDisableControlPad);
			this.tabPage10.Controls.Add(this.chkWebCompactControlPad);
			this.tabPage10.Controls.Add(this.picUnsecuredLocal);
			this.tabPage10.Controls.Add(this.txtWebUnsecuredAddrPrefix);
			this.tabPage10.Controls.Add(this.chkWebUnsecuredLocal);
			this.tabPage10.Controls.Add(this.chkPasswordProtectWebsite);
			this.tabPage10.Controls.Add(this.txtWebsitePassword);
			this.tabPage10.Controls.Add(this.btnWebResetFooter);
			this.tabPage10.Controls.Add(this.btnWebResetWelcome);
			this.tabPage10.Controls.Add(this.chkWebHideLogo);
			this.tabPage10.Controls.Add(this.btnWebServerHyperlinkHoverColorReset);
			this.tabPage10.Controls.Add(this.btnWebServerHyperlinkHoverColor);
			this.tabPage10.Controls.Add(this.label90);
			this.tabPage10.Controls.Add(this.txtWebServerHyperlinkHoverColor);
			this.tabPage10.Controls.Add(this.btnWebServerHyperlinkColorReset);
			this.tabPage10.Controls.Add(this.btnWebServerHyperlinkColor);
			this.tabPage10.Controls.Add(this.label91);
			this.tabPage10.Controls.Add(this.txtWebServerHyperlinkColor);
			this.tabPage10.Controls.Add(this.label89);
			this.tabPage10.Controls.Add(this.txtWebServerHyperlinkCaption);
			this.tabPage10.Controls.Add(this.btnWebServerTextColorReset);
			this.tabPage10.Controls.Add(this.btnWebServerTextColor);
			this.tabPage10.Controls.Add(this.label88);
			this.tabPage10.Controls.Add(this.txtWebServerTextColor);
			this.tabPage10.Controls.Add(this.btnWebServerAddHyperlinkToFooter);
			this.tabPage10.Controls.Add(this.label87);
			this.tabPage10.Controls.Add(this.txtWebServerAddHyperlinkToFooter);
			this.tabPage10.Controls.Add(this.label86);
			this.tabPage10.Controls.Add(this.txtWebServerCustomFooter);
			this.tabPage10.Controls.Add(this.txtWebWelcomeMessage);
			this.tabPage10.Controls.Add(this.label85);
			this.tabPage10.Controls.Add(this.btnWebServerBackgroundColorReset);
			this.tabPage10.Controls.Add(this.btnWebServerBackgroundColorSelect);
			this.tabPage10.Controls.Add(this.label82);
			this.tabPage10.Controls.Add(this.txtWebServerBackgroundColor);
			this.tabPage10.Controls.Add(this.picWebServer);
			this.tabPage10.Controls.Add(this.numWebPort);
			this.tabPage10.Controls.Add(this.chkRunWebServer);
			this.tabPage10.ImageIndex = 22;
			this.tabPage10.Location = new System.Drawing.Point(4, 42);
			this.tabPage10.Name = "tabPage10";
			this.tabPage10.Size = new System.Drawing.Size(642, 352);
			this.tabPage10.TabIndex = 9;
			this.tabPage10.Text = "Web Server";
			this.tabPage10.UseVisualStyleBackColor = true;
			// chkHttpVariableAccess
			this.chkHttpVariableAccess.Location = new System.Drawing.Point(296, 23);
			this.chkHttpVariableAccess.Name = "chkHttpVariableAccess";
			this.chkHttpVariableAccess.Size = new System.Drawing.Size(185, 15);
			this.chkHttpVariableAccess.TabIndex = 233;
			this.chkHttpVariableAccess.Text = "Enable HTTP to Set Variables";
			this.chkHttpVariableAccess.UseVisualStyleBackColor = true;
			// chkWebMacroEnable
			this.chkWebMacroEnable.AutoSize = true;
			this.chkWebMacroEnable.Location = new System.Drawing.Point(349, 127);
			this.chkWebMacroEnable.Name = "chkWebMacroEnable";
			this.chkWebMacroEnable.Size = new System.Drawing.Size(140, 17);
			this.chkWebMacroEnable.TabIndex = 197;
			this.chkWebMacroEnable.Text = "Enable Macros via Web";
			this.chkWebMacroEnable.UseVisualStyleBackColor = true;
			// chkPasswordProtectMacros
			this.chkPasswordProtectMacros.AutoSize = true;
			this.chkPasswordProtectMacros.Location = new System.Drawing.Point(388, 143);
			this.chkPasswordProtectMacros.Name = "chkPasswordProtectMacros";
			this.chkPasswordProtectMacros.Size = new System.Drawing.Size(102, 17);
			this.chkPasswordProtectMacros.TabIndex = 196;
			this.chkPasswordProtectMacros.Text = "With password :";
			this.chkPasswordProtectMacros.UseVisualStyleBackColor = true;
			// txtMacroPassword
			this.txtMacroPassword.Location = new System.Drawing.Point(516, 140);
			this.txtMacroPassword.Name = "txtMacroPassword";
			this.txtMacroPassword.Size = new System.Drawing.Size(114, 20);
			this.txtMacroPassword.TabIndex = 195;
			// label128
			this.label128.AutoSize = true;
			this.label128.Location = new System.Drawing.Point(383, 108);
			this.label128.Name = "label128";
			this.label128.Size = new System.Drawing.Size(122, 13);
			this.label128.TabIndex = 193;
			this.label128.Text = "Session Timeout (Mins) :";
			// numWebSessionTimeout
			this.numWebSessionTimeout.Location = new System.Drawing.Point(515, 106);
			this.numWebSessionTimeout.Name = "numWebSessionTimeout";
			this.numWebSessionTimeout.Size = new System.Drawing.Size(114, 20);
			this.numWebSessionTimeout.TabIndex = 192;
			// btnWebServerControlPadColorReset
			this.btnWebServerControlPadColorReset.Location = new System.Drawing.Point(270, 182);
			this.btnWebServerControlPadColorReset.Name = "btnWebServerControlPadColorReset";
			this.btnWebServerControlPadColorReset.Size = new System.Drawing.Size(48, 20);
			this.btnWebServerControlPadColorReset.TabIndex = 191;
			this.btnWebServerControlPadColorReset.Text = "Reset";
			this.btnWebServerControlPadColorReset.Click += new System.EventHandler(this.btnWebServerControlPadColorReset_Click);
			// btnWebServerControlPadColor
			this.btnWebServerControlPadColor.Location = new System.Drawing.Point(246, 182);
			this.btnWebServerControlPadColor.Name = "btnWebServerControlPadColor";
			this.btnWebServerControlPadColor.Size = new System.Drawing.Size(24, 20);
			this.btnWebServerControlPadColor.TabIndex = 190;
			this.btnWebServerControlPadColor.Text = "...";
			this.btnWebServerControlPadColor.Click += new System.EventHandler(this.btnWebServerControlPadColor_Click);
			// label124
			this.label124.Location = new System.Drawing.Point(56, 182);
			this.label124.Name = "label124";
			this.label124.Size = new System.Drawing.Size(132, 16);
			this.label124.TabIndex = 189;
			this.label124.Text = "ControlPad Page Color :";
			// txtWebServerControlPadColor
			this.txtWebServerControlPadColor.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(65)), ((System.Byte)(65)), ((System.Byte)(65)));
			this.txtWebServerControlPadColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtWebServerControlPadColor.Location = new System.Drawing.Point(194, 182);
			this.txtWebServerControlPadColor.Name = "txtWebServerControlPadColor";
			this.txtWebServerControlPadColor.ReadOnly = true;
			this.txtWebServerControlPadColor.Size = new System.Drawing.Size(48, 20);
			this.txtWebServerControlPadColor.TabIndex = 188;
			// chkWebDisableControlPad
			this.chkWebDisableControlPad.AutoSize = true;
			this.chkWebDisableControlPad.Location = new System.Drawing.Point(349, 206);
			this.chkWebDisableControlPad.Name = "chkWebDisableControlPad";
			this.chkWebDisableControlPad.Size = new System.Drawing.Size(119, 17);
			this.chkWebDisableControlPad.TabIndex = 187;
			this.chkWebDisableControlPad.Text = "Disable Control Pad";
			this.chkWebDisableControlPad.UseVisualStyleBackColor = true;
			// chkWebCompactControlPad
			this.chkWebCompactControlPad.AutoSize = true;
			this.chkWebCompactControlPad.Location = new System.Drawing.Point(474, 206);
			this.chkWebCompactControlPad.Name = "chkWebCompactControlPad";
			this.chkWebCompactControlPad.Size = new System.Drawing.Size(123, 17);
			this.chkWebCompactControlPad.TabIndex = 186;
			this.chkWebCompactControlPad.Text = "Compact ControlPad";
			this.chkWebCompactControlPad.UseVisualStyleBackColor = true;
			// picUnsecuredLocal
			this.picUnsecuredLocal.Image = ((System.Drawing.Image)(resources.GetObject("picUnsecuredLocal.Image")));
			this.picUnsecuredLocal.Location = new System.Drawing.Point(496, 182);
			this.picUnsecuredLocal.Name = "picUnsecuredLocal";
			this.picUnsecuredLocal.Size = new System.Drawing.Size(16, 16);
			this.picUnsecuredLocal.TabIndex = 184;
			this.picUnsecuredLocal.TabStop = false;
			this.picUnsecuredLocal.Click += new System.EventHandler(this.picUnsecuredLocal_Click);
			// txtWebUnsecuredAddrPrefix
			this.txtWebUnsecuredAddrPrefix.Location = new System.Drawing.Point(515, 182);
			this.txtWebUnsecuredAddrPrefix.Name = "txtWebUnsecuredAddrPrefix";
			this.txtWebUnsecuredAddrPrefix.Size = new System.Drawing.Size(114, 20);
			this.txtWebUnsecuredAddrPrefix.TabIndex = 183;
			// chkWebUnsecuredLocal
			this.chkWebUnsecuredLocal.Location = new System.Drawing.Point(349, 164);
			this.chkWebUnsecuredLocal.Name = "chkWebUnsecuredLocal";
			this.chkWebUnsecuredLocal.Size = new System.Drawing.Size(280, 18);
			this.chkWebUnsecuredLocal.TabIndex = 182;
			this.chkWebUnsecuredLocal.Text = "Don\'t require password if user has ip starting with :";
			// chkPasswordProtectWebsite
			this.chkPasswordProtectWebsite.Location = new System.Drawing.Point(349, 89);
			this.chkPasswordProtectWebsite.Name = "chkPasswordProtectWebsite";
			this.chkPasswordProtectWebsite.Size = new System.Drawing.Size(163, 18);
			this.chkPasswordProtectWebsite.TabIndex = 181;
			this.chkPasswordProtectWebsite.Text = "Protect Website, password :";
			// txtWebsitePassword
			this.txtWebsitePassword.Location = new System.Drawing.Point(515, 86);
			this.txtWebsitePassword.Name = "txtWebsitePassword";
			this.txtWebsitePassword.Size = new System.Drawing.Size(114, 20);
			this.txtWebsitePassword.TabIndex = 179;
			// btnWebResetFooter
			this.btnWebResetFooter.Location = new System.Drawing.Point(586, 236);
			this.btnWebResetFooter.Name = "btnWebResetFooter";
			this.btnWebResetFooter.Size = new System.Drawing.Size(48, 23);
			this.btnWebResetFooter.TabIndex = 175;
			this.btnWebResetFooter.Text = "Reset";
			this.btnWebResetFooter.Click += new System.EventHandler(this.btnWebResetFooter_Click);
			// btnWebResetWelcome
			this.btnWebResetWelcome.Location = new System.Drawing.Point(586, 40);
			this.btnWebResetWelcome.Name = "btnWebResetWelcome";
			this.btnWebResetWelcome.Size = new System.Drawing.Size(48, 23);
			this.btnWebResetWelcome.TabIndex = 165;
			this.btnWebResetWelcome.Text = "Reset";
			this.btnWebResetWelcome.Click += new System.EventHandler(this.btnResetWelcome_Click);
			// chkWebHideLogo
			this.chkWebHideLogo.AutoSize = true;
			this.chkWebHideLogo.Location = new System.Drawing.Point(296, 7);
			this.chkWebHideLogo.Name = "chkWebHideLogo";
			this.chkWebHideLogo.Size = new System.Drawing.Size(223, 17);
			this.chkWebHideLogo.TabIndex = 162;
			this.chkWebHideLogo.Text = "Hide the X10Dispatch Logo in web pages";
			// btnWebServerHyperlinkHoverColorReset
			this.btnWebServerHyperlinkHoverColorReset.Location = new System.Drawing.Point(270, 159);
			this.btnWebServerHyperlinkHoverColorReset.Name = "btnWebServerHyperlinkHoverColorReset";
			this.btnWebServerHyperlinkHoverColorReset.Size = new System.Drawing.Size(48, 20);
			this.btnWebServerHyperlinkHoverColorReset.TabIndex = 173;
			this.btnWebServerHyperlinkHoverColorReset.Text = "Reset";
			this.btnWebServerHyperlinkHoverColorReset.Click += new System.EventHandler(this.btnWebServerHyperlinkHoverColorReset_Click);
			// btnWebServerHyperlinkHoverColor
			this.btnWebServerHyperlinkHoverColor.Location = new System.Drawing.Point(246, 159);
			this.btnWebServerHyperlinkHoverColor.Name = "btnWebServerHyperlinkHoverColor";
			this.btnWebServerHyperlinkHoverColor.Size = new System.Drawing.Size(24, 20);
			this.btnWebServerHyperlinkHoverColor.TabIndex = 172;
			this.btnWebServerHyperlinkHoverColor.Text = "...";
			this.btnWebServerHyperlinkHoverColor.Click += new System.EventHandler(this.btnWebServerHyperlinkHoverColor_Click);
			// label90
			this.label90.Location = new System.Drawing.Point(56, 159);
			this.label90.Name = "label90";
			this.label90.Size = new System.Drawing.Size(128, 16);
			this.label90.TabIndex = 128;
			this.label90.Text = "Hyperlink Hover Color :";
			// txtWebServerHyperlinkHoverColor
			this.txtWebServerHyperlinkHoverColor.BackColor = System.Drawing.Color.White;
			this.txtWebServerHyperlinkHoverColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtWebServerHyperlinkHoverColor.Location = new System.Drawing.Point(194, 159);
			this.txtWebServerHyperlinkHoverColor.Name = "txtWebServerHyperlinkHoverColor";
			this.txtWebServerHyperlinkHoverColor.ReadOnly = true;
			this.txtWebServerHyperlinkHoverColor.Size = new System.Drawing.Size(48, 20);
			this.txtWebServerHyperlinkHoverColor.TabIndex = 127;
			// btnWebServerHyperlinkColorReset
			this.btnWebServerHyperlinkColorReset.Location = new System.Drawing.Point(270, 135);
			this.btnWebServerHyperlinkColorReset.Name = "btnWebServerHyperlinkColorReset";
			this.btnWebServerHyperlinkColorReset.Size = new System.Drawing.Size(48, 20);
			this.btnWebServerHyperlinkColorReset.TabIndex = 171;
			this.btnWebServerHyperlinkColorReset.Text = "Reset";
			this.btnWebServerHyperlinkColorReset.Click += new System.EventHandler(this.btnWebServerHyperlinkColorReset_Click);
			// btnWebServerHyperlinkColor
			this.btnWebServerHyperlinkColor.Location = new System.Drawing.Point(246, 135);
			this.btnWebServerHyperlinkColor.Name = "btnWebServerHyperlinkColor";
			this.btnWebServerHyperlinkColor.Size = new System.Drawing.Size(24, 20);
			this.btnWebServerHyperlinkColor.TabIndex = 170;
			this.btnWebServerHyperlinkColor.Text = "...";
			this.btnWebServerHyperlinkColor.Click += new System.EventHandler(this.btnWebServerHyperlinkColor_Click);
			// label91
			this.label91.Location = new System.Drawing.Point(56, 135);
			this.label91.Name = "label91";
			this.label91.Size = new System.Drawing.Size(120, 16);
			this.label91.TabIndex = 124;
			this.label91.Text = "Hyperlink Text Color :";
			// txtWebServerHyperlinkColor
			this.txtWebServerHyperlinkColor.BackColor = System.Drawing.Color.White;
			this.txtWebServerHyperlinkColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtWebServerHyperlinkColor.Location = new System.Drawing.Point(194, 135);
			this.txtWebServerHyperlinkColor.Name = "txtWebServerHyperlinkColor";
			this.txtWebServerHyperlinkColor.ReadOnly = true;
			this.txtWebServerHyperlinkColor.Size = new System.Drawing.Size(48, 20);
			this.txtWebServerHyperlinkColor.TabIndex = 123;
			// label89
			this.label89.Location = new System.Drawing.Point(176, 326);
			this.label89.Name = "label89";
			this.label89.Size = new System.Drawing.Size(96, 16);
			this.label89.TabIndex = 122;
			this.label89.Text = "with this caption :";
			// txtWebServerHyperlinkCaption
			this.txtWebServerHyperlinkCaption.Location = new System.Drawing.Point(272, 326);
			this.txtWebServerHyperlinkCaption.Name = "txtWebServerHyperlinkCaption";
			this.txtWebServerHyperlinkCaption.Size = new System.Drawing.Size(256, 20);
			this.txtWebServerHyperlinkCaption.TabIndex = 177;
			this.txtWebServerHyperlinkCaption.Text = "My Link";
			// btnWebServerTextColorReset
			this.btnWebServerTextColorReset.Location = new System.Drawing.Point(270, 111);
			this.btnWebServerTextColorReset.Name = "btnWebServerTextColorReset";
			this.btnWebServerTextColorReset.Size = new System.Drawing.Size(48, 20);
			this.btnWebServerTextColorReset.TabIndex = 168;
			this.btnWebServerTextColorReset.Text = "Reset";
			this.btnWebServerTextColorReset.Click += new System.EventHandler(this.btnWebServerTextColorReset_Click);
			// btnWebServerTextColor
			this.btnWebServerTextColor.Location = new System.Drawing.Point(246, 111);
			this.btnWebServerTextColor.Name = "btnWebServerTextColor";
			this.btnWebServerTextColor.Size = new System.Drawing.Size(24, 20);
			this.btnWebServerTextColor.TabIndex = 168;
			this.btnWebServerTextColor.Text = "...";
			this.btnWebServerTextColor.Click += new System.EventHandler(this.btnWebServerTextColor_Click);
			// label88
			this.label88.Location = new System.Drawing.Point(56, 111);
			this.label88.Name = "label88";
			this.label88.Size = new System.Drawing.Size(120, 16);
			this.label88.TabIndex = 118;
			this.label88.Text = "Text Color :";
			// txtWebServerTextColor
			this.txtWebServerTextColor.BackColor = System.Drawing.Color.White;
			this.txtWebServerTextColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtWebServerTextColor.Location = new System.Drawing.Point(194, 111);
			this.txtWebServerTextColor.Name = "txtWebServerTextColor";
			this.txtWebServerTextColor.ReadOnly = true;
			this.txtWebServerTextColor.Size = new System.Drawing.Size(48, 20);
			this.txtWebServerTextColor.TabIndex = 117;
			// btnWebServerAddHyperlinkToFooter
			this.btnWebServerAddHyperlinkToFooter.Location = new System.Drawing.Point(536, 302);
			this.btnWebServerAddHyperlinkToFooter.Name = "btnWebServerAddHyperlinkToFooter";
			this.btnWebServerAddHyperlinkToFooter.Size = new System.Drawing.Size(48, 23);
			this.btnWebServerAddHyperlinkToFooter.TabIndex = 178;
			this.btnWebServerAddHyperlinkToFooter.Text = "Add";
			this.btnWebServerAddHyperlinkToFooter.Click += new System.EventHandler(this.btnWebServerAddHyperlinkToFooter_Click);
			// label87
			this.label87.Location = new System.Drawing.Point(56, 302);
			this.label87.Name = "label87";
			this.label87.Size = new System.Drawing.Size(216, 16);
			this.label87.TabIndex = 115;
			this.label87.Text = "Add a Hyperlink to this URL to the footer :";
			// txtWebServerAddHyperlinkToFooter
			this.txtWebServerAddHyperlinkToFooter.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtWebServerAddHyperlinkToFooter.Location = new System.Drawing.Point(272, 302);
			this.txtWebServerAddHyperlinkToFooter.Name = "txtWebServerAddHyperlinkToFooter";
			this.txtWebServerAddHyperlinkToFooter.Size = new System.Drawing.Size(256, 20);
			this.txtWebServerAddHyperlinkToFooter.TabIndex = 176;
			this.txtWebServerAddHyperlinkToFooter.Text = "http://";
			// label86
			this.label86.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label86.Location = new System.Drawing.Point(56, 220);
			this.label86.Name = "label86";
			this.label86.Size = new System.Drawing.Size(216, 16);
			this.label86.TabIndex = 113;
			this.label86.Text = "Custom HTML footer (Optional) :";
			// txtWebServerCustomFooter
			this.txtWebServerCustomFooter.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtWebServerCustomFooter.Location = new System.Drawing.Point(56, 236);
			this.txtWebServerCustomFooter.Multiline = true;
			this.txtWebServerCustomFooter.Name = "txtWebServerCustomFooter";
			this.txtWebServerCustomFooter.Size = new System.Drawing.Size(528, 64);
			this.txtWebServerCustomFooter.TabIndex = 174;
			this.txtWebServerCustomFooter.Text = "<HR>This WebServer is Powered by : \'Electricity\' ;) <BR>";
			// txtWebWelcomeMessage
			this.txtWebWelcomeMessage.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtWebWelcomeMessage.Location = new System.Drawing.Point(192, 40);
			this.txtWebWelcomeMessage.Multiline = true;
			this.txtWebWelcomeMessage.Name = "txtWebWelcomeMessage";
			this.txtWebWelcomeMessage.Size = new System.Drawing.Size(392, 40);
			this.txtWebWelcomeMessage.TabIndex = 164;
			this.txtWebWelcomeMessage.Text = "Welcome to the X10Dispatch Web Interface.";
			// label85
			this.label85.Location = new System.Drawing.Point(56, 40);
			this.label85.Name = "label85";
			this.label85.Size = new System.Drawing.Size(144, 16);
			this.label85.TabIndex = 110;
			this.label85.Text = "Welcome Message :";
			// btnWebServerBackgroundColorReset
			this.btnWebServerBackgroundColorReset.Location = new System.Drawing.Point(270, 87);
			this.btnWebServerBackgroundColorReset.Name = "btnWebServerBackgroundColorReset";
			this.btnWebServerBackgroundColorReset.Size = new System.Drawing.Size(48, 20);
			this.btnWebServerBackgroundColorReset.TabIndex = 167;
			this.btnWebServerBackgroundColorReset.Text = "Reset";
			this.btnWebServerBackgroundColorReset.Click += new System.EventHandler(this.btnWebServerBackgroundColorReset_Click);
			// btnWebServerBackgroundColorSelect
			this.btnWebServerBackgroundColorSelect.Location = new System.Drawing.Point(246, 87);
			this.btnWebServerBackgroundColorSelect.Name = "btnWebServerBackgroundColorSelect";
			this.btnWebServerBackgroundColorSelect.Size = new System.Drawing.Size(24, 20);
			this.btnWebServerBackgroundColorSelect.TabIndex = 166;
			this.btnWebServerBackgroundColorSelect.Text = "...";
			this.btnWebServerBackgroundColorSelect.Click += new System.EventHandler(this.btnWebServerBackgroundColorSelect_Click);
			// label82
			this.label82.Location = new System.Drawing.Point(56, 86);
			this.label82.Name = "label82";
			this.label82.Size = new System.Drawing.Size(136, 17);
			this.label82.TabIndex = 107;
			this.label82.Text = "Page Background Color :";
			// txtWebServerBackgroundColor
			this.txtWebServerBackgroundColor.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(51)), ((System.Byte)(102)), ((System.Byte)(255)));
			this.txtWebServerBackgroundColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtWebServerBackgroundColor.Location = new System.Drawing.Point(194, 87);
			this.txtWebServerBackgroundColor.Name = "txtWebServerBackgroundColor";
			this.txtWebServerBackgroundColor.ReadOnly = true;
			this.txtWebServerBackgroundColor.Size = new System.Drawing.Size(48, 20);
			this.txtWebServerBackgroundColor.TabIndex = 106;
			// picWebServer
			this.picWebServer.Image = ((System.Drawing.Image)(resources.GetObject("picWebServer.Image")));
			this.picWebServer.Location = new System.Drawing.Point(264, 8);
			this.picWebServer.Name = "picWebServer";
			this.picWebServer.Size = new System.Drawing.Size(16, 16);
			this.picWebServer.TabIndex = 105;
			this.picWebServer.TabStop = false;
			this.picWebServer.Click += new System.EventHandler(this.picWebServer_Click);
			// numWebPort
			this.numWebPort.Location = new System.Drawing.Point(192, 8);
			this.numWebPort.Maximum = new decimal(new int[] {
            64500,
            0,
            0,
            0});
			this.numWebPort.Name = "numWebPort";
			this.numWebPort.Size = new System.Drawing.Size(64, 20);
			this.numWebPort.TabIndex = 161;
			// chkRunWebServer
			this.chkRunWebServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkRunWebServer.Location = new System.Drawing.Point(16, 10);
			this.chkRunWebServer.Name = "chkRunWebServer";
			this.chkRunWebServer.Size = new System.Drawing.Size(176, 16);
			this.chkRunWebServer.TabIndex = 160;
			this.chkRunWebServer.Text = "Run a WebServer on Port :";

			//
			// WebAlerts
			//
			this.tabPage8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tabPage8.Controls.Add(this.picWebAlert);
			this.tabPage8.Controls.Add(this.groupBox2);
			this.tabPage8.Controls.Add(this.label46);
			this.tabPage8.Controls.Add(this.label45);
			this.tabPage8.Controls.Add(this.numWebAlertInterval);
			this.tabPage8.ImageIndex = 20;
			this.tabPage8.Location = new System.Drawing.Point(4, 42);
			this.tabPage8.Name = "tabPage8";
			this.tabPage8.Size = new System.Drawing.Size(642, 352);
			this.tabPage8.TabIndex = 7;
			this.tabPage8.Text = "WebAlerts";
			this.tabPage8.UseVisualStyleBackColor = true;
			// picWebAlert
			this.picWebAlert.Image = ((System.Drawing.Image)(resources.GetObject("picWebAlert.Image")));
			this.picWebAlert.Location = new System.Drawing.Point(16, 8);
			this.picWebAlert.Name = "picWebAlert";
			this.picWebAlert.Size = new System.Drawing.Size(24, 16);
			this.picWebAlert.TabIndex = 93;
			this.picWebAlert.TabStop = false;
			this.picWebAlert.Click += new System.EventHandler(this.picWebAlert_Click);
			// groupBox2
			this.groupBox2.Controls.Add(this.btnNewCustomAlert);
			this.groupBox2.Controls.Add(this.chkWebAlertHardwired);
			this.groupBox2.Controls.Add(this.chkWebAlertDisabled);
			this.groupBox2.Controls.Add(this.label129);
			this.groupBox2.Controls.Add(this.label58);
			this.groupBox2.Controls.Add(this.ddlWebAlertAction);
			this.groupBox2.Controls.Add(this.ddlWebAlertMacro);
			this.groupBox2.Controls.Add(this.btnListenCustomWav);
			this.groupBox2.Controls.Add(this.label28);
			this.groupBox2.Controls.Add(this.ddlCustomAlertWav);
			this.groupBox2.Controls.Add(this.chkCustomAlertEmail);
			this.groupBox2.Controls.Add(this.btnUpdateCustomAlert);
			this.groupBox2.Controls.Add(this.btnTestCustomAlert);
			this.groupBox2.Controls.Add(this.numCustomGrabLength);
			this.groupBox2.Controls.Add(this.label53);
			this.groupBox2.Controls.Add(this.label51);
			this.groupBox2.Controls.Add(this.numCustomGrabStart);
			this.groupBox2.Controls.Add(this.chkCustomAlertGrabText);
			this.groupBox2.Controls.Add(this.label47);
			this.groupBox2.Controls.Add(this.txtCustomAlertDescription);
			this.groupBox2.Controls.Add(this.btnRemoveCustomAlert);
			this.groupBox2.Controls.Add(this.btnAddCustomAlert);
			this.groupBox2.Controls.Add(this.txtCustomAlertSearchText);
			this.groupBox2.Controls.Add(this.rbCustomAlertContains);
			this.groupBox2.Controls.Add(this.rbCustomAlertNotContain);
			this.groupBox2.Controls.Add(this.label50);
			this.groupBox2.Controls.Add(this.numCustomAlertTimer);
			this.groupBox2.Controls.Add(this.label49);
			this.groupBox2.Controls.Add(this.txtCustomAlertURL);
			this.groupBox2.Controls.Add(this.lvCustomAlerts);
			this.groupBox2.Location = new System.Drawing.Point(8, 29);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(624, 307);
			this.groupBox2.TabIndex = 92;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Custom Web Alerts :";
			// btnNewCustomAlert
			this.btnNewCustomAlert.Location = new System.Drawing.Point(342, 153);
			this.btnNewCustomAlert.Name = "btnNewCustomAlert";
			this.btnNewCustomAlert.Size = new System.Drawing.Size(60, 23);
			this.btnNewCustomAlert.TabIndex = 123;
			this.btnNewCustomAlert.Text = "New";
			this.btnNewCustomAlert.UseVisualStyleBackColor = true;
			this.btnNewCustomAlert.Click += new System.EventHandler(this.btnNewCustomAlert_Click);
			// chkWebAlertHardwired
			this.chkWebAlertHardwired.AutoSize = true;
			this.chkWebAlertHardwired.Location = new System.Drawing.Point(252, 154);
			this.chkWebAlertHardwired.Name = "chkWebAlertHardwired";
			this.chkWebAlertHardwired.Size = new System.Drawing.Size(74, 17);
			this.chkWebAlertHardwired.TabIndex = 122;
			this.chkWebAlertHardwired.Text = "Hardwired";
			this.chkWebAlertHardwired.UseVisualStyleBackColor = true;
			// chkWebAlertDisabled
			this.chkWebAlertDisabled.AutoSize = true;
			this.chkWebAlertDisabled.Location = new System.Drawing.Point(184, 154);
			this.chkWebAlertDisabled.Name = "chkWebAlertDisabled";
			this.chkWebAlertDisabled.Size = new System.Drawing.Size(67, 17);
			this.chkWebAlertDisabled.TabIndex = 121;
			this.chkWebAlertDisabled.Text = "Disabled";
			this.chkWebAlertDisabled.UseVisualStyleBackColor = true;
			// label129
			this.label129.AutoSize = true;
			this.label129.Location = new System.Drawing.Point(382, 247);
			this.label129.Name = "label129";
			this.label129.Size = new System.Drawing.Size(66, 13);
			this.label129.TabIndex = 120;
			this.label129.Text = "Run Action :";
			// label58
			this.label58.AutoSize = true;
			this.label58.Location = new System.Drawing.Point(382, 219);
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size(66, 13);
			this.label58.TabIndex = 119;
			this.label58.Text = "Run Macro :";
			// ddlWebAlertAction
			this.ddlWebAlertAction.FormattingEnabled = true;
			this.ddlWebAlertAction.Location = new System.Drawing.Point(468, 247);
			this.ddlWebAlertAction.Name = "ddlWebAlertAction";
			this.ddlWebAlertAction.Size = new System.Drawing.Size(144, 21);
			this.ddlWebAlertAction.TabIndex = 118;
			// ddlWebAlertMacro
			this.ddlWebAlertMacro.FormattingEnabled = true;
			this.ddlWebAlertMacro.Location = new System.Drawing.Point(468, 219);
			this.ddlWebAlertMacro.Name = "ddlWebAlertMacro";
			this.ddlWebAlertMacro.Size = new System.Drawing.Size(144, 21);
			this.ddlWebAlertMacro.TabIndex = 117;
			// btnListenCustomWav
			this.btnListenCustomWav.Location = new System.Drawing.Point(567, 191);
			this.btnListenCustomWav.Name = "btnListenCustomWav";
			this.btnListenCustomWav.Size = new System.Drawing.Size(45, 21);
			this.btnListenCustomWav.TabIndex = 109;
			this.btnListenCustomWav.Text = "Listen";
			this.btnListenCustomWav.Click += new System.EventHandler(this.btnListenCustomWav_Click);
			// label28
			this.label28.Location = new System.Drawing.Point(382, 193);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(50, 14);
			this.label28.TabIndex = 113;
			this.label28.Text = "Sound :";
			// ddlCustomAlertWav
			this.ddlCustomAlertWav.DropDownWidth = 140;
			this.ddlCustomAlertWav.ItemHeight = 13;
			this.ddlCustomAlertWav.Location = new System.Drawing.Point(468, 191);
			this.ddlCustomAlertWav.Name = "ddlCustomAlertWav";
			this.ddlCustomAlertWav.Size = new System.Drawing.Size(93, 21);
			this.ddlCustomAlertWav.TabIndex = 108;
			// chkCustomAlertEmail
			this.chkCustomAlertEmail.Location = new System.Drawing.Point(20, 284);
			this.chkCustomAlertEmail.Name = "chkCustomAlertEmail";
			this.chkCustomAlertEmail.Size = new System.Drawing.Size(56, 16);
			this.chkCustomAlertEmail.TabIndex = 107;
			this.chkCustomAlertEmail.Text = "Email";
			// btnUpdateCustomAlert
			this.btnUpdateCustomAlert.Location = new System.Drawing.Point(468, 153);
			this.btnUpdateCustomAlert.Name = "btnUpdateCustomAlert";
			this.btnUpdateCustomAlert.Size = new System.Drawing.Size(71, 23);
			this.btnUpdateCustomAlert.TabIndex = 115;
			this.btnUpdateCustomAlert.Text = "Update";
			this.btnUpdateCustomAlert.Click += new System.EventHandler(this.btnUpdateCustomAlert_Click);
			// btnTestCustomAlert
			this.btnTestCustomAlert.BackColor = System.Drawing.Color.Gainsboro;
			this.btnTestCustomAlert.Location = new System.Drawing.Point(258, 231);
			this.btnTestCustomAlert.Name = "btnTestCustomAlert";
			this.btnTestCustomAlert.Size = new System.Drawing.Size(63, 21);
			this.btnTestCustomAlert.TabIndex = 113;
			this.btnTestCustomAlert.Text = "Test Alert";
			this.btnTestCustomAlert.UseVisualStyleBackColor = false;
			this.btnTestCustomAlert.Click += new System.EventHandler(this.btnTestCustomAlert_Click);
			// numCustomGrabLength
			this.numCustomGrabLength.Location = new System.Drawing.Point(510, 284);
			this.numCustomGrabLength.Maximum = new decimal(new int[] {
            1500,
            0,
            0,
            0});
			this.numCustomGrabLength.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.numCustomGrabLength.Name = "numCustomGrabLength";
			this.numCustomGrabLength.Size = new System.Drawing.Size(56, 20);
			this.numCustomGrabLength.TabIndex = 112;
			this.numCustomGrabLength.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
			// label53
			this.label53.Location = new System.Drawing.Point(454, 284);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(48, 16);
			this.label53.TabIndex = 107;
			this.label53.Text = "Length :";
			// label51
			this.label51.Location = new System.Drawing.Point(326, 284);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(72, 16);
			this.label51.TabIndex = 106;
			this.label51.Text = "Start Offset :";
			// numCustomGrabStart
			this.numCustomGrabStart.Location = new System.Drawing.Point(398, 284);
			this.numCustomGrabStart.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.numCustomGrabStart.Name = "numCustomGrabStart";
			this.numCustomGrabStart.Size = new System.Drawing.Size(48, 20);
			this.numCustomGrabStart.TabIndex = 111;
			// chkCustomAlertGrabText
			this.chkCustomAlertGrabText.Location = new System.Drawing.Point(82, 284);
			this.chkCustomAlertGrabText.Name = "chkCustomAlertGrabText";
			this.chkCustomAlertGrabText.Size = new System.Drawing.Size(214, 16);
			this.chkCustomAlertGrabText.TabIndex = 110;
			this.chkCustomAlertGrabText.Text = "Grab and include text near text match : ";
			// label47
			this.label47.Location = new System.Drawing.Point(17, 208);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(64, 16);
			this.label47.TabIndex = 103;
			this.label47.Text = "Alert Desc :";
			// txtCustomAlertDescription
			this.txtCustomAlertDescription.Location = new System.Drawing.Point(81, 208);
			this.txtCustomAlertDescription.Name = "txtCustomAlertDescription";
			this.txtCustomAlertDescription.Size = new System.Drawing.Size(240, 20);
			this.txtCustomAlertDescription.TabIndex = 102;
			this.txtCustomAlertDescription.Text = "My Generic Alert has happened!";
			// btnRemoveCustomAlert
			this.btnRemoveCustomAlert.Location = new System.Drawing.Point(544, 153);
			this.btnRemoveCustomAlert.Name = "btnRemoveCustomAlert";
			this.btnRemoveCustomAlert.Size = new System.Drawing.Size(72, 23);
			this.btnRemoveCustomAlert.TabIndex = 116;
			this.btnRemoveCustomAlert.Text = "Remove";
			this.btnRemoveCustomAlert.Click += new System.EventHandler(this.btnRemoveCustomAlert_Click);
			// btnAddCustomAlert
			this.btnAddCustomAlert.Location = new System.Drawing.Point(406, 153);
			this.btnAddCustomAlert.Name = "btnAddCustomAlert";
			this.btnAddCustomAlert.Size = new System.Drawing.Size(57, 23);
			this.btnAddCustomAlert.TabIndex = 114;
			this.btnAddCustomAlert.Text = "Add";
			this.btnAddCustomAlert.Click += new System.EventHandler(this.btnAddCustomAlert_Click);
			// txtCustomAlertSearchText
			this.txtCustomAlertSearchText.Location = new System.Drawing.Point(81, 254);
			this.txtCustomAlertSearchText.Name = "txtCustomAlertSearchText";
			this.txtCustomAlertSearchText.Size = new System.Drawing.Size(240, 20);
			this.txtCustomAlertSearchText.TabIndex = 105;
			this.txtCustomAlertSearchText.Text = "Text to Search For";
			// rbCustomAlertContains
			this.rbCustomAlertContains.Checked = true;
			this.rbCustomAlertContains.Location = new System.Drawing.Point(20, 234);
			this.rbCustomAlertContains.Name = "rbCustomAlertContains";
			this.rbCustomAlertContains.Size = new System.Drawing.Size(117, 18);
			this.rbCustomAlertContains.TabIndex = 103;
			this.rbCustomAlertContains.TabStop = true;
			this.rbCustomAlertContains.Text = "\'If page Contains\' :";
			// rbCustomAlertNotContain
			this.rbCustomAlertNotContain.Location = new System.Drawing.Point(137, 234);
			this.rbCustomAlertNotContain.Name = "rbCustomAlertNotContain";
			this.rbCustomAlertNotContain.Size = new System.Drawing.Size(120, 16);
			this.rbCustomAlertNotContain.TabIndex = 104;
			this.rbCustomAlertNotContain.Text = "\'Does not Contain\' :";
			// label50
			this.label50.Location = new System.Drawing.Point(17, 156);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(96, 16);
			this.label50.TabIndex = 96;
			this.label50.Text = "Timer interval(s) :";
			// numCustomAlertTimer
			this.numCustomAlertTimer.Location = new System.Drawing.Point(113, 154);
			this.numCustomAlertTimer.Name = "numCustomAlertTimer";
			this.numCustomAlertTimer.Size = new System.Drawing.Size(53, 20);
			this.numCustomAlertTimer.TabIndex = 106;
			this.numCustomAlertTimer.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// label49
			this.label49.Location = new System.Drawing.Point(17, 184);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(32, 16);
			this.label49.TabIndex = 94;
			this.label49.Text = "Url :";
			// txtCustomAlertURL
			this.txtCustomAlertURL.Location = new System.Drawing.Point(81, 184);
			this.txtCustomAlertURL.Name = "txtCustomAlertURL";
			this.txtCustomAlertURL.Size = new System.Drawing.Size(240, 20);
			this.txtCustomAlertURL.TabIndex = 101;
			this.txtCustomAlertURL.Text = "http://www.yoursite.com/youralertpage.aspx";
			// lvCustomAlerts
			this.lvCustomAlerts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader6,
            this.columnHeader10,
            this.columnHeader8,
            this.columnHeader16,
            this.columnHeader9,
            this.columnHeader14});
			this.lvCustomAlerts.FullRowSelect = true;
			this.lvCustomAlerts.Location = new System.Drawing.Point(8, 16);
			this.lvCustomAlerts.Name = "lvCustomAlerts";
			this.lvCustomAlerts.Size = new System.Drawing.Size(610, 131);
			this.lvCustomAlerts.TabIndex = 100;
			this.lvCustomAlerts.UseCompatibleStateImageBehavior = false;
			this.lvCustomAlerts.View = System.Windows.Forms.View.Details;
			this.lvCustomAlerts.SelectedIndexChanged += new System.EventHandler(this.lvCustomAlerts_SelectedIndexChanged);
			// columnHeader7
			this.columnHeader7.Text = "Description";
			this.columnHeader7.Width = 140;
			// columnHeader6
			this.columnHeader6.Text = "Url";
			this.columnHeader6.Width = 140;
			// columnHeader10
			this.columnHeader10.Text = "Disabled";
			// columnHeader8
			this.columnHeader8.Text = "Timer";
			this.columnHeader8.Width = 50;
			// columnHeader16
			this.columnHeader16.Text = "Sound";
			// columnHeader9
			this.columnHeader9.Text = "Macro";
			this.columnHeader9.Width = 65;
			// columnHeader14
			this.columnHeader14.Text = "Action";
			// label46
			this.label46.Location = new System.Drawing.Point(312, 10);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(72, 16);
			this.label46.TabIndex = 65;
			this.label46.Text = "(In Minutes)";
			// label45
			this.label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label45.Location = new System.Drawing.Point(48, 10);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(200, 16);
			this.label45.TabIndex = 61;
			this.label45.Text = "[WebAlert Timer/Refresh Resolution] :";
			// numWebAlertInterval
			this.numWebAlertInterval.Location = new System.Drawing.Point(248, 8);
			this.numWebAlertInterval.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numWebAlertInterval.Name = "numWebAlertInterval";
			this.numWebAlertInterval.Size = new System.Drawing.Size(56, 20);
			this.numWebAlertInterval.TabIndex = 90;
			this.numWebAlertInterval.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});

			//
			// Schedules
			//
			this.tabPage14.Controls.Add(this.label25);
			this.tabPage14.Controls.Add(this.dtpScheduledStart);
			this.tabPage14.Controls.Add(this.label3);
			this.tabPage14.Controls.Add(this.numScheduledInterval);
			this.tabPage14.Controls.Add(this.rbScheduleInterval);
			this.tabPage14.Controls.Add(this.btnScheduleNew);
			this.tabPage14.Controls.Add(this.btnScheduleDelete);
			this.tabPage14.Controls.Add(this.btnScheduleUpdate);
			this.tabPage14.Controls.Add(this.btnScheduleAdd);
			this.tabPage14.Controls.Add(this.label114);
			this.tabPage14.Controls.Add(this.ddlScheduledAction);
			this.tabPage14.Controls.Add(this.txtScheduledEventDescription);
			this.tabPage14.Controls.Add(this.label113);
			this.tabPage14.Controls.Add(this.label77);
			this.tabPage14.Controls.Add(this.label76);
			this.tabPage14.Controls.Add(this.label60);
			this.tabPage14.Controls.Add(this.rbScheduleWeekends);
			this.tabPage14.Controls.Add(this.rbScheduleWeekdays);
			this.tabPage14.Controls.Add(this.rbScheduleDaily);
			this.tabPage14.Controls.Add(this.ddlScheduledMacro);
			this.tabPage14.Controls.Add(this.lstScheduledEvents);
			this.tabPage14.Controls.Add(this.label55);
			this.tabPage14.Controls.Add(this.dtpScheduledTime);
			this.tabPage14.ImageIndex = 29;
			this.tabPage14.Location = new System.Drawing.Point(4, 42);
			this.tabPage14.Name = "tabPage14";
			this.tabPage14.Size = new System.Drawing.Size(642, 352);
			this.tabPage14.TabIndex = 13;
			this.tabPage14.Text = "Schedules";
			this.tabPage14.UseVisualStyleBackColor = true;
			// label25
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(478, 267);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(49, 13);
			this.label25.TabIndex = 25;
			this.label25.Text = "Starting :";
			// dtpScheduledStart
			this.dtpScheduledStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpScheduledStart.Location = new System.Drawing.Point(481, 285);
			this.dtpScheduledStart.Name = "dtpScheduledStart";
			this.dtpScheduledStart.Size = new System.Drawing.Size(110, 20);
			this.dtpScheduledStart.TabIndex = 24;
			// label3
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(593, 241);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 13);
			this.label3.TabIndex = 23;
			this.label3.Text = "days.";
			// numScheduledInterval
			this.numScheduledInterval.Location = new System.Drawing.Point(542, 242);
			this.numScheduledInterval.Name = "numScheduledInterval";
			this.numScheduledInterval.Size = new System.Drawing.Size(47, 20);
			this.numScheduledInterval.TabIndex = 22;
			// rbScheduleInterval
			this.rbScheduleInterval.AutoSize = true;
			this.rbScheduleInterval.Location = new System.Drawing.Point(461, 240);
			this.rbScheduleInterval.Name = "rbScheduleInterval";
			this.rbScheduleInterval.Size = new System.Drawing.Size(80, 17);
			this.rbScheduleInterval.TabIndex = 21;
			this.rbScheduleInterval.TabStop = true;
			this.rbScheduleInterval.Text = "Run every :";
			this.rbScheduleInterval.UseVisualStyleBackColor = true;
			// btnScheduleNew
			this.btnScheduleNew.Location = new System.Drawing.Point(306, 190);
			this.btnScheduleNew.Name = "btnScheduleNew";
			this.btnScheduleNew.Size = new System.Drawing.Size(75, 23);
			this.btnScheduleNew.TabIndex = 20;
			this.btnScheduleNew.Text = "New";
			this.btnScheduleNew.UseVisualStyleBackColor = true;
			this.btnScheduleNew.Click += new System.EventHandler(this.btnScheduleNew_Click);
			// btnScheduleDelete
			this.btnScheduleDelete.Location = new System.Drawing.Point(306, 279);
			this.btnScheduleDelete.Name = "btnScheduleDelete";
			this.btnScheduleDelete.Size = new System.Drawing.Size(75, 23);
			this.btnScheduleDelete.TabIndex = 19;
			this.btnScheduleDelete.Text = "Delete";
			this.btnScheduleDelete.UseVisualStyleBackColor = true;
			this.btnScheduleDelete.Click += new System.EventHandler(this.btnScheduleDelete_Click);
			// btnScheduleUpdate
			this.btnScheduleUpdate.Location = new System.Drawing.Point(306, 249);
			this.btnScheduleUpdate.Name = "btnScheduleUpdate";
			this.btnScheduleUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnScheduleUpdate.TabIndex = 18;
			this.btnScheduleUpdate.Text = "Update";
			this.btnScheduleUpdate.UseVisualStyleBackColor = true;
			this.btnScheduleUpdate.Click += new System.EventHandler(this.btnScheduleUpdate_Click);
			// btnScheduleAdd
			this.btnScheduleAdd.Location = new System.Drawing.Point(306, 219);
			this.btnScheduleAdd.Name = "btnScheduleAdd";
			this.btnScheduleAdd.Size = new System.Drawing.Size(75, 23);
			this.btnScheduleAdd.TabIndex = 17;
			this.btnScheduleAdd.Text = "Add";
			this.btnScheduleAdd.UseVisualStyleBackColor = true;
			this.btnScheduleAdd.Click += new System.EventHandler(this.btnScheduleAdd_Click);
			// label114
			this.label114.AutoSize = true;
			this.label114.Location = new System.Drawing.Point(340, 144);
			this.label114.Name = "label114";
			this.label114.Size = new System.Drawing.Size(100, 13);
			this.label114.TabIndex = 16;
			this.label114.Text = "Standalone Action :";
			// ddlScheduledAction
			this.ddlScheduledAction.FormattingEnabled = true;
			this.ddlScheduledAction.Location = new System.Drawing.Point(461, 144);
			this.ddlScheduledAction.Name = "ddlScheduledAction";
			this.ddlScheduledAction.Size = new System.Drawing.Size(121, 21);
			this.ddlScheduledAction.TabIndex = 15;
			// txtScheduledEventDescription
			this.txtScheduledEventDescription.Location = new System.Drawing.Point(461, 64);
			this.txtScheduledEventDescription.Name = "txtScheduledEventDescription";
			this.txtScheduledEventDescription.Size = new System.Drawing.Size(121, 20);
			this.txtScheduledEventDescription.TabIndex = 14;
			// label113
			this.label113.AutoSize = true;
			this.label113.Location = new System.Drawing.Point(340, 64);
			this.label113.Name = "label113";
			this.label113.Size = new System.Drawing.Size(97, 13);
			this.label113.TabIndex = 13;
			this.label113.Text = "Event Description :";
			// label77
			this.label77.AutoSize = true;
			this.label77.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label77.Location = new System.Drawing.Point(32, 17);
			this.label77.Name = "label77";
			this.label77.Size = new System.Drawing.Size(349, 13);
			this.label77.TabIndex = 12;
			this.label77.Text = "Use this tab for setting up schedules for launching macros.  ";
			// label76
			this.label76.AutoSize = true;
			this.label76.Location = new System.Drawing.Point(340, 119);
			this.label76.Name = "label76";
			this.label76.Size = new System.Drawing.Size(78, 13);
			this.label76.TabIndex = 10;
			this.label76.Text = "Macro to Run :";
			// label60
			this.label60.AutoSize = true;
			this.label60.Location = new System.Drawing.Point(340, 94);
			this.label60.Name = "label60";
			this.label60.Size = new System.Drawing.Size(90, 13);
			this.label60.TabIndex = 9;
			this.label60.Text = "Scheduled Time :";
			// rbScheduleWeekends
			this.rbScheduleWeekends.AutoSize = true;
			this.rbScheduleWeekends.Location = new System.Drawing.Point(461, 214);
			this.rbScheduleWeekends.Name = "rbScheduleWeekends";
			this.rbScheduleWeekends.Size = new System.Drawing.Size(101, 17);
			this.rbScheduleWeekends.TabIndex = 8;
			this.rbScheduleWeekends.Text = "Weekends Only";
			this.rbScheduleWeekends.UseVisualStyleBackColor = true;
			// rbScheduleWeekdays
			this.rbScheduleWeekdays.AutoSize = true;
			this.rbScheduleWeekdays.Location = new System.Drawing.Point(461, 195);
			this.rbScheduleWeekdays.Name = "rbScheduleWeekdays";
			this.rbScheduleWeekdays.Size = new System.Drawing.Size(100, 17);
			this.rbScheduleWeekdays.TabIndex = 7;
			this.rbScheduleWeekdays.Text = "Weekdays Only";
			this.rbScheduleWeekdays.UseVisualStyleBackColor = true;
			// rbScheduleDaily
			this.rbScheduleDaily.AutoSize = true;
			this.rbScheduleDaily.Checked = true;
			this.rbScheduleDaily.Location = new System.Drawing.Point(461, 177);
			this.rbScheduleDaily.Name = "rbScheduleDaily";
			this.rbScheduleDaily.Size = new System.Drawing.Size(74, 17);
			this.rbScheduleDaily.TabIndex = 6;
			this.rbScheduleDaily.TabStop = true;
			this.rbScheduleDaily.Text = "Every Day";
			this.rbScheduleDaily.UseVisualStyleBackColor = true;
			// ddlScheduledMacro
			this.ddlScheduledMacro.FormattingEnabled = true;
			this.ddlScheduledMacro.Location = new System.Drawing.Point(461, 116);
			this.ddlScheduledMacro.Name = "ddlScheduledMacro";
			this.ddlScheduledMacro.Size = new System.Drawing.Size(121, 21);
			this.ddlScheduledMacro.TabIndex = 3;
			// lstScheduledEvents
			this.lstScheduledEvents.FormattingEnabled = true;
			this.lstScheduledEvents.Location = new System.Drawing.Point(35, 64);
			this.lstScheduledEvents.Name = "lstScheduledEvents";
			this.lstScheduledEvents.Size = new System.Drawing.Size(260, 238);
			this.lstScheduledEvents.TabIndex = 2;
			this.lstScheduledEvents.Click += new System.EventHandler(this.lstScheduledEvents_Click);
			// label55
			this.label55.AutoSize = true;
			this.label55.Location = new System.Drawing.Point(32, 48);
			this.label55.Name = "label55";
			this.label55.Size = new System.Drawing.Size(100, 13);
			this.label55.TabIndex = 1;
			this.label55.Text = "Scheduled Events :";
			// dtpScheduledTime
			this.dtpScheduledTime.CustomFormat = "h:mm tt";
			this.dtpScheduledTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpScheduledTime.Location = new System.Drawing.Point(461, 90);
			this.dtpScheduledTime.Name = "dtpScheduledTime";
			this.dtpScheduledTime.ShowUpDown = true;
			this.dtpScheduledTime.Size = new System.Drawing.Size(121, 20);
			this.dtpScheduledTime.TabIndex = 0;
			this.dtpScheduledTime.Value = new System.DateTime(2005, 12, 17, 12, 0, 0, 0);

			//
			// App-Control
			//
			this.tabPage12.Controls.Add(this.btnClearAppFields);
			this.tabPage12.Controls.Add(this.btnClearFeatureFields);
			this.tabPage12.Controls.Add(this.label100);
			this.tabPage12.Controls.Add(this.txtEAWindowClass);
			this.tabPage12.Controls.Add(this.btnEATestApp);
			this.tabPage12.Controls.Add(this.btnEATestAppFeature);
			this.tabPage12.Controls.Add(this.lstExtAppFeatures);
			this.tabPage12.Controls.Add(this.lstExtApplications);
			this.tabPage12.Controls.Add(this.btnEAAddFeature);
			this.tabPage12.Controls.Add(this.btnEADeleteFeature);
			this.tabPage12.Controls.Add(this.btnEADeleteApp);
			this.tabPage12.Controls.Add(this.btnEAUpdateApp);
			this.tabPage12.Controls.Add(this.label103);
			this.tabPage12.Controls.Add(this.btnEAUpdateFeature);
			this.tabPage12.Controls.Add(this.label102);
			this.tabPage12.Controls.Add(this.label98);
			this.tabPage12.Controls.Add(this.label101);
			this.tabPage12.Controls.Add(this.label97);
			this.tabPage12.Controls.Add(this.txtEAWindowTitle);
			this.tabPage12.Controls.Add(this.btnEAAddApp);
			this.tabPage12.Controls.Add(this.txtEAFeatureName);
			this.tabPage12.Controls.Add(this.txtEAFeatureCommandID);
			this.tabPage12.ImageIndex = 24;
			this.tabPage12.Location = new System.Drawing.Point(4, 42);
			this.tabPage12.Name = "tabPage12";
			this.tabPage12.Size = new System.Drawing.Size(642, 352);
			this.tabPage12.TabIndex = 11;
			this.tabPage12.Text = "App Control";
			this.tabPage12.UseVisualStyleBackColor = true;
			// btnClearAppFields
			this.btnClearAppFields.Location = new System.Drawing.Point(248, 272);
			this.btnClearAppFields.Name = "btnClearAppFields";
			this.btnClearAppFields.Size = new System.Drawing.Size(50, 18);
			this.btnClearAppFields.TabIndex = 238;
			this.btnClearAppFields.Text = "New";
			this.btnClearAppFields.Click += new System.EventHandler(this.btnClearAppFields_Click);
			// btnClearFeatureFields
			this.btnClearFeatureFields.Location = new System.Drawing.Point(568, 272);
			this.btnClearFeatureFields.Name = "btnClearFeatureFields";
			this.btnClearFeatureFields.Size = new System.Drawing.Size(50, 18);
			this.btnClearFeatureFields.TabIndex = 237;
			this.btnClearFeatureFields.Text = "New";
			this.btnClearFeatureFields.Click += new System.EventHandler(this.btnClearFeatureFields_Click);
			// label100
			this.label100.Location = new System.Drawing.Point(16, 248);
			this.label100.Name = "label100";
			this.label100.Size = new System.Drawing.Size(88, 16);
			this.label100.TabIndex = 47;
			this.label100.Text = "Window Class :";
			// txtEAWindowClass
			this.txtEAWindowClass.Location = new System.Drawing.Point(112, 248);
			this.txtEAWindowClass.Name = "txtEAWindowClass";
			this.txtEAWindowClass.Size = new System.Drawing.Size(184, 20);
			this.txtEAWindowClass.TabIndex = 222;
			// btnEATestApp
			this.btnEATestApp.Location = new System.Drawing.Point(232, 304);
			this.btnEATestApp.Name = "btnEATestApp";
			this.btnEATestApp.Size = new System.Drawing.Size(64, 23);
			this.btnEATestApp.TabIndex = 226;
			this.btnEATestApp.Text = "Test";
			this.btnEATestApp.Click += new System.EventHandler(this.btnEATestApp_Click);
			// btnEATestAppFeature
			this.btnEATestAppFeature.Location = new System.Drawing.Point(544, 304);
			this.btnEATestAppFeature.Name = "btnEATestAppFeature";
			this.btnEATestAppFeature.Size = new System.Drawing.Size(72, 23);
			this.btnEATestAppFeature.TabIndex = 236;
			this.btnEATestAppFeature.Text = "Test";
			this.btnEATestAppFeature.Click += new System.EventHandler(this.btnEATestAppFeature_Click);
			// lstExtAppFeatures
			this.lstExtAppFeatures.Location = new System.Drawing.Point(320, 40);
			this.lstExtAppFeatures.Name = "lstExtAppFeatures";
			this.lstExtAppFeatures.Size = new System.Drawing.Size(296, 173);
			this.lstExtAppFeatures.TabIndex = 230;
			this.lstExtAppFeatures.SelectedIndexChanged += new System.EventHandler(this.lstExtAppFeatures_SelectedIndexChanged);
			// lstExtApplications
			this.lstExtApplications.Location = new System.Drawing.Point(16, 40);
			this.lstExtApplications.Name = "lstExtApplications";
			this.lstExtApplications.Size = new System.Drawing.Size(280, 173);
			this.lstExtApplications.TabIndex = 220;
			this.lstExtApplications.SelectedIndexChanged += new System.EventHandler(this.lstExtApplications_SelectedIndexChanged);
			// btnEAAddFeature
			this.btnEAAddFeature.Location = new System.Drawing.Point(320, 304);
			this.btnEAAddFeature.Name = "btnEAAddFeature";
			this.btnEAAddFeature.Size = new System.Drawing.Size(72, 23);
			this.btnEAAddFeature.TabIndex = 233;
			this.btnEAAddFeature.Text = "Add";
			this.btnEAAddFeature.Click += new System.EventHandler(this.btnEAAddFeature_Click);
			// btnEADeleteFeature
			this.btnEADeleteFeature.Location = new System.Drawing.Point(472, 304);
			this.btnEADeleteFeature.Name = "btnEADeleteFeature";
			this.btnEADeleteFeature.Size = new System.Drawing.Size(64, 23);
			this.btnEADeleteFeature.TabIndex = 235;
			this.btnEADeleteFeature.Text = "Delete";
			this.btnEADeleteFeature.Click += new System.EventHandler(this.btnEADeleteFeature_Click);
			// btnEADeleteApp
			this.btnEADeleteApp.Location = new System.Drawing.Point(160, 304);
			this.btnEADeleteApp.Name = "btnEADeleteApp";
			this.btnEADeleteApp.Size = new System.Drawing.Size(64, 23);
			this.btnEADeleteApp.TabIndex = 225;
			this.btnEADeleteApp.Text = "Delete";
			this.btnEADeleteApp.Click += new System.EventHandler(this.btnEADeleteApp_Click);
			// btnEAUpdateApp
			this.btnEAUpdateApp.Location = new System.Drawing.Point(88, 304);
			this.btnEAUpdateApp.Name = "btnEAUpdateApp";
			this.btnEAUpdateApp.Size = new System.Drawing.Size(64, 23);
			this.btnEAUpdateApp.TabIndex = 224;
			this.btnEAUpdateApp.Text = "Update";
			this.btnEAUpdateApp.Click += new System.EventHandler(this.btnEAUpdateApp_Click);
			// label103
			this.label103.Location = new System.Drawing.Point(320, 24);
			this.label103.Name = "label103";
			this.label103.Size = new System.Drawing.Size(304, 16);
			this.label103.TabIndex = 36;
			this.label103.Text = "Configured Features available for the selected Application :";
			// btnEAUpdateFeature
			this.btnEAUpdateFeature.Location = new System.Drawing.Point(400, 304);
			this.btnEAUpdateFeature.Name = "btnEAUpdateFeature";
			this.btnEAUpdateFeature.Size = new System.Drawing.Size(64, 23);
			this.btnEAUpdateFeature.TabIndex = 234;
			this.btnEAUpdateFeature.Text = "Update";
			this.btnEAUpdateFeature.Click += new System.EventHandler(this.btnEAUpdateFeature_Click);
			// label102
			this.label102.Location = new System.Drawing.Point(320, 248);
			this.label102.Name = "label102";
			this.label102.Size = new System.Drawing.Size(136, 16);
			this.label102.TabIndex = 34;
			this.label102.Text = "Feature\'s CommandID :";
			// label98
			this.label98.Location = new System.Drawing.Point(320, 224);
			this.label98.Name = "label98";
			this.label98.Size = new System.Drawing.Size(184, 16);
			this.label98.TabIndex = 33;
			this.label98.Text = "Feature Name (Can be anything) :";
			// label101
			this.label101.Location = new System.Drawing.Point(16, 224);
			this.label101.Name = "label101";
			this.label101.Size = new System.Drawing.Size(80, 16);
			this.label101.TabIndex = 31;
			this.label101.Text = "Window Title :";
			// label97
			this.label97.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label97.Location = new System.Drawing.Point(16, 24);
			this.label97.Name = "label97";
			this.label97.Size = new System.Drawing.Size(272, 16);
			this.label97.TabIndex = 29;
			this.label97.Text = "Configured External Applications :";
			// txtEAWindowTitle
			this.txtEAWindowTitle.Location = new System.Drawing.Point(112, 224);
			this.txtEAWindowTitle.Name = "txtEAWindowTitle";
			this.txtEAWindowTitle.Size = new System.Drawing.Size(184, 20);
			this.txtEAWindowTitle.TabIndex = 221;
			// btnEAAddApp
			this.btnEAAddApp.Location = new System.Drawing.Point(16, 304);
			this.btnEAAddApp.Name = "btnEAAddApp";
			this.btnEAAddApp.Size = new System.Drawing.Size(64, 23);
			this.btnEAAddApp.TabIndex = 223;
			this.btnEAAddApp.Text = "Add";
			this.btnEAAddApp.Click += new System.EventHandler(this.btnEAAddApp_Click);
			// txtEAFeatureName
			this.txtEAFeatureName.Location = new System.Drawing.Point(504, 224);
			this.txtEAFeatureName.Name = "txtEAFeatureName";
			this.txtEAFeatureName.Size = new System.Drawing.Size(112, 20);
		}
	}
	#endregion Class definition
}
