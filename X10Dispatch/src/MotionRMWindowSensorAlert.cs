/*
 * Dialog that ties a RemoteMore trigger to an X10 address. The address is either new, built from
 * house, unit and key code lists, or the existing one parsed from the trigger being configured.
 * All input and output goes through Whiteboard: the form reads _DispatchTriggerBeingConfigured,
 * _DispatchMotionSensors and _DispatchSettings, and it sets NewAddress and SelectedAddress on
 * _DispatchUserConfig. InitializeAssociation presets the controls, Save checks the choice and
 * stores the address, and loading without HavePatch cancels the dialog at once.
 */
using System;
using System.Windows.Forms;
using X10Dispatch.Classes;
using X10Dispatch.Properties;

namespace X10Dispatch
{
	/// <summary>
	/// Summary description for MotionRMWindowSensorAlert.
	/// </summary>
	public partial class MotionRMWindowSensorAlert : System.Windows.Forms.Form
	{
		/// <summary>
		/// These controls are created and laid out by InitializeComponent in the designer part of
		/// this class.
		/// </summary>
		private System.Windows.Forms.RadioButton rdNewAddress;
		private System.Windows.Forms.RadioButton rdExistingAddress;
		private System.Windows.Forms.PictureBox pbMotionSensor;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.ComboBox cbKeycodes;
		private System.Windows.Forms.ComboBox cbUnitcodes;
		private System.Windows.Forms.ComboBox cbHousecodes;
		private System.Windows.Forms.TextBox tbKeycode;
		private System.Windows.Forms.TextBox tbHousecode;

		public MotionRMWindowSensorAlert()
		{
			// InitializeComponent has to run first because SetupListboxes fills its combo boxes;
			// the icon set afterwards replaces the designer's icon.
			InitializeComponent();
			SetupListboxes();
            this.Icon = Resources.x10d;
		}

		public DateTime InitializeAssociation()
		{
			string[] sTestKeycode;
				
			// With no recorded sensors, the existing-address option is disabled.
			if (Whiteboard._DispatchMotionSensors.count == 0) rdExistingAddress.Enabled = false;

			// The expanded Filename is split on '.'. For example, "AB.3" gives ["AB","3"].
			sTestKeycode  = Util.Expander(Whiteboard._DispatchTriggerBeingConfigured.Filename).Split('.');

			// A Name still equal to the dialog title means no address is set yet, so the form
			// opens in new-address mode.
			if ( Whiteboard._DispatchTriggerBeingConfigured.Name == "RemoteMore Association" )
			{
				rdNewAddress.Checked = true;
			}
			else
			{
				// This branch has no length check: fewer than two parts, or an empty first part,
				// throws. With ["AB","3"], the key code is "3", the house code is "B", and the
				// unit entry is the one for "A-".
				tbKeycode.Text = sTestKeycode[1];
				tbHousecode.Text = sTestKeycode[0].Remove(0,1);
				cbUnitcodes.SelectedIndex = Util.SearchX10(cbUnitcodes,sTestKeycode[0].Substring(0,1) + "-");
				cbKeycodes.SelectedIndex = Util.SearchX10(cbKeycodes,sTestKeycode[1]);
				Whiteboard._DispatchUserConfig.NewAddress = false;
				rdExistingAddress.Checked = true;
			}

			return DateTime.Now;
		}

		private void SetupListboxes()
		{
			// Adds the letters A to P as house codes and "A-" to "P-" as unit entries; the unit
			// list starts empty, so the Count check admits all 16.
			char[] tempHouse  = {'A','B','C','D','E','F','G','H','I','J','K','L','M','N','O','P'};
			foreach (char houseletter in tempHouse)
			{
				cbHousecodes.Items.Add(houseletter.ToString());
				if (cbUnitcodes.Items.Count < 16) cbUnitcodes.Items.Add(houseletter.ToString() + "-");
			}

			for (int kc=0; kc < 16; kc++)
			{
				cbKeycodes.Items.Add(Util.X10(kc));
			}

			cbHousecodes.SelectedIndex = 0;
			cbKeycodes.SelectedIndex = 0;
			cbUnitcodes.SelectedIndex = 0;
		}

		/// <summary>
		/// Shared by rdNewAddress.CheckedChanged and rdExistingAddress.Click; it records whether
		/// the new-address button is checked.
		/// </summary>
		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			Whiteboard._DispatchUserConfig.NewAddress = rdNewAddress.Checked;
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if (! Whiteboard._DispatchUserConfig.NewAddress)
			{
				// The existing house code must start with the selected unit letter. For example,
				// "AB" passes with "A-" and fails with "B-", which shows the mismatch message and
				// keeps the dialog open.
				if (! tbHousecode.Text.ToUpper().StartsWith(cbUnitcodes.Text.ToUpper().Substring(0,1)))
				{
					MessageBox.Show("House Code Mismatch");
					cbUnitcodes.Focus();
					return;
				}
				Whiteboard._DispatchUserConfig.SelectedAddress = tbHousecode.Text.ToUpper() + cbUnitcodes.Text.Substring(0,1) + "." + tbKeycode.Text;
			}
			else
			{
				// New mode: house "C", unit "D-" and key "5" give the address "CD.5".
				Whiteboard._DispatchUserConfig.SelectedAddress = cbHousecodes.Text + cbUnitcodes.Text.Substring(0,1) + "." + cbKeycodes.Text;
			}
			
			// Set here because the OK button carries no DialogResult, so OK is returned only after
			// the checks pass.
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void MotionSensorAlert_Load(object sender, System.EventArgs e)
		{
			// Without the patch, the form hides, shows the message, and closes with Cancel.
			if (! Whiteboard._DispatchSettings.HavePatch)
			{
				this.Hide();
				MessageBox.Show("This function requires the installation of X10Patch.");
				DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}
	}
}
