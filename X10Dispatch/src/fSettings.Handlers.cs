/*
 * Event handlers for the settings form: they keep the image refresh labels in step with the
 * numeric inputs, let the user pick or reset web interface colors and texts, manage external
 * applications and their command features, and edit the macro tree. External applications live in
 * the shared fMain.Whiteboard._ExtAppCollection, and the list boxes are unbound and rebound after
 * each change so they show its current contents. Window tests look a window up by title, or by
 * class when a class is given, and can send it WM_COMMAND with a feature's command ID. In the
 * macro tree, image index 9 marks a macro group and each action node's Tag holds its
 * DispatchAction. The property grid edits a clone of an action until Update copies it back into
 * the node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using X10Dispatch.Classes;

namespace X10Dispatch
{
    public partial class fSettings : Form
    {

        /// <summary>
        /// Shows how long image 2 waits between refreshes: the base refresh rate times image 2's
        /// interval, as seconds or minutes and seconds. For example, a rate of 15 and an interval
        /// of 5 give 75, shown as "1m 15s".
        /// </summary>
        private void RecalcImage2RefreshRate()
        {
            // Decimal.ToInt16 throws OverflowException for values outside the Int16 range. The
            // product is computed as an int.
            int iTime = Decimal.ToInt16(numImageRefreshRate.Value) * Decimal.ToInt16(numImage2Interval.Value);
            // The test is strictly greater than 60, so exactly 60 shows as "60s", while 120 shows
            // as "2m 0s".
            if (iTime > 60)
            {
                // Integer division gives whole minutes, and the next line leaves the remaining
                // seconds. For 130: minutes = 2 and iTime = 130 - 120 = 10.
                int minutes = (iTime / 60);
                iTime = iTime - (minutes * 60);
                lblImage2Rate.Text = minutes.ToString() + "m " + iTime.ToString() + "s";
            }
            else
                lblImage2Rate.Text = iTime.ToString() + "s";
        }

        /// <summary>
        /// Same computation as for image 2, using image 3's interval and label.
        /// </summary>
        private void RecalcImage3RefreshRate()
        {
            int iTime = Decimal.ToInt16(numImageRefreshRate.Value) * Decimal.ToInt16(numImage3Interval.Value);
            if (iTime > 60)
            {
                int minutes = (iTime / 60);
                iTime = iTime - (minutes * 60);
                lblImage3Rate.Text = minutes.ToString() + "m " + iTime.ToString() + "s";
            }
            else
                lblImage3Rate.Text = iTime.ToString() + "s";
        }

        /// <summary>
        /// Same computation as for image 2, using image 4's interval and label.
        /// </summary>
        private void RecalcImage4RefreshRate()
        {
            int iTime = Decimal.ToInt16(numImageRefreshRate.Value) * Decimal.ToInt16(numImage4Interval.Value);
            if (iTime > 60)
            {
                int minutes = (iTime / 60);
                iTime = iTime - (minutes * 60);
                lblImage4Rate.Text = minutes.ToString() + "m " + iTime.ToString() + "s";
            }
            else
                lblImage4Rate.Text = iTime.ToString() + "s";
        }


        /// <summary>
        /// Every image label depends on numImageRefreshRate, so a change to that shared rate must
        /// refresh all four labels.
        /// </summary>
        private void RecalculateImageRefreshRates()
        {
            RecalcImage1RefreshRate();
            RecalcImage2RefreshRate();
            RecalcImage3RefreshRate();
            RecalcImage4RefreshRate();
        }

        /// <summary>
        /// Each interval box affects only its own image's label, so only that one label is
        /// recalculated.
        /// </summary>
        private void numImage1Interval_ValueChanged(object sender, EventArgs e)
        {
            RecalcImage1RefreshRate();
        }

        private void numImage2Interval_ValueChanged(object sender, EventArgs e)
        {
            RecalcImage2RefreshRate();
        }

        private void numImage3Interval_ValueChanged(object sender, EventArgs e)
        {
            RecalcImage3RefreshRate();
        }

        private void numImage4Interval_ValueChanged(object sender, EventArgs e)
        {
            RecalcImage4RefreshRate();
        }

        /// <summary>
        /// The base rate is a factor in every image's time, so all labels are recalculated.
        /// </summary>
        private void numImageRefreshRate_ValueChanged(object sender, EventArgs e)
        {
            RecalculateImageRefreshRates();
        }

        /// <summary>
        /// The chosen color is stored as the BackColor of the text box, which serves as the color's
        /// holder. Cancelling the dialog leaves the current color unchanged.
        /// </summary>
        private void btnWebServerBackgroundColorSelect_Click(object sender, EventArgs e)
        {
            DialogResult res = colorDialog1.ShowDialog();
            if (res == DialogResult.OK)
                this.txtWebServerBackgroundColor.BackColor = colorDialog1.Color;
        }

        private void btnWebServerBackgroundColorReset_Click(object sender, EventArgs e)
        {
            // ColorTranslator.FromHtml parses the hex string into a Color, which becomes the text
            // box's BackColor.
            txtWebServerBackgroundColor.BackColor = System.Drawing.ColorTranslator.FromHtml("#3366ff");
        }

        private void btnWebServerTextColorReset_Click(object sender, EventArgs e)
        {
            txtWebServerTextColor.BackColor = System.Drawing.ColorTranslator.FromHtml("#ffffff");
        }

        /// <summary>
        /// colorDialog1 is shared by every color button, so it opens with whatever color was chosen
        /// last.
        /// </summary>
        private void btnWebServerTextColor_Click(object sender, EventArgs e)
        {
            DialogResult res = colorDialog1.ShowDialog();
            if (res == DialogResult.OK)
                this.txtWebServerTextColor.BackColor = colorDialog1.Color;
        }

        /// <summary>
        /// Appends an HTML anchor on a new line of the footer text. The URL and caption are
        /// inserted exactly as typed, and the footer's existing text is kept.
        /// </summary>
        private void btnWebServerAddHyperlinkToFooter_Click(object sender, EventArgs e)
        {
            txtWebServerCustomFooter.Text +=
              "\r\n<A href=\"" + txtWebServerAddHyperlinkToFooter.Text + "\">" + txtWebServerHyperlinkCaption.Text + "</A>";
        }

        private void btnWebServerHyperlinkColorReset_Click(object sender, EventArgs e)
        {
            txtWebServerHyperlinkColor.BackColor = System.Drawing.ColorTranslator.FromHtml("#ffffff");
        }

        private void btnWebServerHyperlinkHoverColorReset_Click(object sender, EventArgs e)
        {
            txtWebServerHyperlinkHoverColor.BackColor = System.Drawing.ColorTranslator.FromHtml("#ffffff");
        }

        private void btnWebServerHyperlinkColor_Click(object sender, EventArgs e)
        {
            DialogResult res = colorDialog1.ShowDialog();
            if (res == DialogResult.OK)
                this.txtWebServerHyperlinkColor.BackColor = colorDialog1.Color;
        }

        private void btnWebServerHyperlinkHoverColor_Click(object sender, EventArgs e)
        {
            DialogResult res = colorDialog1.ShowDialog();
            if (res == DialogResult.OK)
                this.txtWebServerHyperlinkHoverColor.BackColor = colorDialog1.Color;
        }

        /// <summary>
        /// Replaces the welcome text with its default; nothing else on the form changes.
        /// </summary>
        private void btnResetWelcome_Click(object sender, EventArgs e)
        {
            txtWebWelcomeMessage.Text = "Welcome to the X10Dispatch Web Interface.";
        }

        /// <summary>
        /// Replaces the whole custom footer, including any hyperlinks added earlier, with the
        /// default HTML.
        /// </summary>
        private void btnWebResetFooter_Click(object sender, EventArgs e)
        {
            txtWebServerCustomFooter.Text = "<HR>This WebServer is Powered by : 'Electricity' ;) <BR>";
        }

        private void btnWebServerControlPadColor_Click(object sender, EventArgs e)
        {
            DialogResult res = colorDialog1.ShowDialog();
            if (res == DialogResult.OK)
                this.txtWebServerControlPadColor.BackColor = colorDialog1.Color;
        }

        private void btnWebServerControlPadColorReset_Click(object sender, EventArgs e)
        {
            txtWebServerControlPadColor.BackColor = System.Drawing.ColorTranslator.FromHtml("#656565");
        }

        #region "External Applications"

        /// <summary>
        /// If both a title and a class are entered, the class lookup runs second and its result
        /// replaces the title lookup's. A handle of 0 means no window matched.
        /// </summary>
        private void btnEATestFindWind_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts at 0 so that, with both boxes empty, no lookup runs and the "not found"
                // message shows.
                int intHandle = 0;
                if (txtEAWindowTitle.Text.Length > 0)
                    intHandle = ExtAppControl.FindWindow(null, txtEAWindowTitle.Text);
                if (txtEAWindowClass.Text.Length > 0)
                    intHandle = ExtAppControl.FindWindow(txtEAWindowClass.Text, null);

                if (intHandle == 0)
                    MessageBox.Show("A Window with the Title you specified could not be found", "Window not found");
                else
                    MessageBox.Show("A Window with that title was found... its handle is : " + intHandle.ToString(), "Your window was found");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error Encountered Finding Window");
            }
        }

        /// <summary>
        /// Finds the window the same way as the find test, then sends it the fixed command 18000 as
        /// a test.
        /// </summary>
        private void btnEATestAppFunc1_Click(object sender, EventArgs e)
        {
            try
            {
                int intHandle = 0;
                if (txtEAWindowTitle.Text.Length > 0)
                    intHandle = ExtAppControl.FindWindow(null, txtEAWindowTitle.Text);
                if (txtEAWindowClass.Text.Length > 0)
                    intHandle = ExtAppControl.FindWindow(txtEAWindowClass.Text, null);

                if (intHandle == 0)
                {
                    MessageBox.Show("A Window with the Title you specified could not be found", "Window not found");
                    return;
                }

                // The third argument goes out as wParam, the command identifier the target window
                // receives.
                ExtAppControl.SendMessage(intHandle, ExtAppControl.WM_COMMAND, 18000, 0);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error Encountered Finding Window");
            }

        }

        public void DisplayFeatures(ExtApplication ea)
        {
        }


        /// <summary>
        /// Adds a feature to the external application selected in lstExtApplications. With no
        /// application selected, it does nothing.
        /// </summary>
        private void btnEAAddFeature_Click(object sender, EventArgs e)
        {
            if (this.lstExtApplications.SelectedItem == null)
                return;

            // A CommandID that is not a whole number counts as missing.
            int iCommandID;
            // An empty name or a CommandID that does not parse ends the method before anything is
            // changed.
            if ((txtEAFeatureName.Text == "") || !Int32.TryParse(txtEAFeatureCommandID.Text, out iCommandID))
            {
                MessageBox.Show("You are required to enter both a FeatureName and CommandID", "Missing Required Information");
                return;
            }
            else
            {
                AppFeature newFeature = new AppFeature(txtEAFeatureName.Text, iCommandID);
                //And our ExtApp..
                ExtApplication ea = (ExtApplication)this.lstExtApplications.SelectedItem;
                ea.AppFeatures.Add(newFeature);
                // Setting DataSource to null and back to the same collection makes the ListBox
                // reread it, so the new feature appears. Rebinding also resets DisplayMember, so
                // it is set again afterwards.
                lstExtAppFeatures.DataSource = null;
                lstExtAppFeatures.DataSource = ea.AppFeatures;
                lstExtAppFeatures.DisplayMember = "FeatureName";

                //Reset our textboxes
                txtEAFeatureCommandID.Text = "";
                txtEAFeatureName.Text = "";

            }
        }

        /// <summary>
        /// Copies the selected feature into the edit boxes, where Update and the feature test read
        /// it back.
        /// </summary>
        private void lstExtAppFeatures_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstExtAppFeatures.SelectedItem == null)
                return;

            AppFeature af = (AppFeature)lstExtAppFeatures.SelectedItem;
            txtEAFeatureName.Text = af.FeatureName;
            txtEAFeatureCommandID.Text = af.CommandID.ToString();
        }

        /// <summary>
        /// Sends the command ID currently in the text box, which is not necessarily the selected
        /// feature's. Int32.Parse throws on non-numeric text, and the catch block reports it in a
        /// message box.
        /// </summary>
        private void btnEATestAppFeature_Click(object sender, EventArgs e)
        {
            try
            {
                int intHandle = 0;
                if (txtEAWindowTitle.Text.Length > 0)
                    intHandle = ExtAppControl.FindWindow(null, txtEAWindowTitle.Text);
                if (txtEAWindowClass.Text.Length > 0)
                    intHandle = ExtAppControl.FindWindow(txtEAWindowClass.Text, null);

                if (intHandle == 0)
                {
                    MessageBox.Show("A Window with the Title you specified could not be found", "Window not found");
                    return;
                }

                // WM_COMMAND carries the feature's command ID as wParam, and lParam is 0.
                ExtAppControl.SendMessage(intHandle, ExtAppControl.WM_COMMAND, Int32.Parse(txtEAFeatureCommandID.Text), 0);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error Encountered Finding Window");
            }
        }

        /// <summary>
        /// Edits the selected feature in place, so the change lands in the application's
        /// AppFeatures collection without any add or remove. Validation runs before the selected
        /// feature is checked, so a missing feature selection after valid input simply returns.
        /// </summary>
        private void btnEAUpdateFeature_Click(object sender, EventArgs e)
        {
            if (this.lstExtApplications.SelectedItem == null)
                return;


            // Check that we've entered the require fields; a CommandID that is not a whole number counts as missing
            int iCommandID;
            if ((txtEAFeatureName.Text == "") || !Int32.TryParse(txtEAFeatureCommandID.Text, out iCommandID))
            {
                MessageBox.Show("You are required to enter both a FeatureName and CommandID", "Missing Required Information");
                return;
            }

            // With no feature selected, SelectedItem is null and the cast gives null, which the
            // next line catches.
            AppFeature selectedAppFeature = (AppFeature)lstExtAppFeatures.SelectedItem;
            if (selectedAppFeature == null)
                return;

            selectedAppFeature.FeatureName = txtEAFeatureName.Text;
            selectedAppFeature.CommandID = iCommandID;

            // The ListBox is unbound and rebound so that it shows the renamed feature.
            this.lstExtAppFeatures.DataSource = null;
            ExtApplication ea = (ExtApplication)lstExtApplications.SelectedItem;
            this.lstExtAppFeatures.DataSource = ea.AppFeatures;

            // Reset the textboxes
            txtEAFeatureCommandID.Text = "";
            txtEAFeatureName.Text = "";
        }

        private void btnClearFeatureFields_Click(object sender, EventArgs e)
        {
            txtEAFeatureCommandID.Text = "";
            txtEAFeatureName.Text = "";
        }

        /// <summary>
        /// Removes the selected feature from the selected application's collection. Both list
        /// selections are required.
        /// </summary>
        private void btnEADeleteFeature_Click(object sender, EventArgs e)
        {
            if (this.lstExtApplications.SelectedItem == null)
                return;

            if (this.lstExtAppFeatures.SelectedItem == null)
                return;

            try
            {
                //First get our ExtApp..

                ExtApplication ea = (ExtApplication)this.lstExtApplications.SelectedItem;
                AppFeature selFeature = (AppFeature)lstExtAppFeatures.SelectedItem;
                // The list is unbound before Remove, so the control is not bound to the collection
                // while it shrinks. It is rebound afterwards.
                lstExtAppFeatures.DataSource = null;
                ea.AppFeatures.Remove(selFeature);
                lstExtAppFeatures.DataSource = ea.AppFeatures;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Unable to remove AppFeature due to :", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a new application from the title and class boxes, with an empty third argument.
        /// It adds the application to the shared collection and rebinds the list so the entry
        /// shows. Nothing stops duplicate entries.
        /// </summary>
        private void btnEAAddApp_Click(object sender, EventArgs e)
        {
            try
            {
                ExtApplication newApp = new ExtApplication(txtEAWindowTitle.Text, txtEAWindowClass.Text, "");
                fMain.Whiteboard._ExtAppCollection.Add(newApp);
                lstExtApplications.DataSource = null;
                lstExtApplications.DataSource = fMain.Whiteboard._ExtAppCollection;

                // Reset controls now..
                this.txtEAFeatureName.Text = "";
                this.txtEAWindowClass.Text = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Overwrites the selected application's name and class with the text box values, then
        /// rebinds so the list shows the new name.
        /// </summary>
        private void btnEAUpdateApp_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstExtApplications.SelectedItem == null)
                    return;
                ExtApplication selectedApp = (ExtApplication)lstExtApplications.SelectedItem;
                selectedApp.AppName = txtEAWindowTitle.Text;
                selectedApp.AppClass = txtEAWindowClass.Text;
                lstExtApplications.DataSource = null;
                lstExtApplications.DataSource = fMain.Whiteboard._ExtAppCollection;

                // Reset controls now..
                this.txtEAFeatureName.Text = "";
                this.txtEAWindowClass.Text = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Removes the selected application from the shared collection. Its features go with it,
        /// since they are held in its AppFeatures.
        /// </summary>
        private void btnEADeleteApp_Click(object sender, EventArgs e)
        {
            if (this.lstExtApplications.SelectedItem == null)
                return;

            ExtApplication ea = (ExtApplication)lstExtApplications.SelectedItem;
            // The list is unbound before the removal, and then rebound to the same shared
            // collection once the form's manager of it has dropped the old position.
            lstExtApplications.DataSource = null;
            fMain.Whiteboard._ExtAppCollection.Remove(ea);
            ((CurrencyManager)BindingContext[fMain.Whiteboard._ExtAppCollection]).Refresh();
            lstExtApplications.DataSource = fMain.Whiteboard._ExtAppCollection;

            // And reset the form controls
            this.txtEAWindowTitle.Text = "";
            this.txtEAWindowClass.Text = "";
        }

        /// <summary>
        /// Fills the application fields from the selection and binds the feature list to that
        /// application's own AppFeatures, so later feature edits act on that collection directly.
        /// The feature edit boxes are cleared so that values from the previous application are not
        /// carried over.
        /// </summary>
        private void lstExtApplications_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstExtApplications.SelectedItem == null)
                return;
            ExtApplication selectedApp = (ExtApplication)lstExtApplications.SelectedItem;

            //Update our Window Title/Handle/FeatureBox
            txtEAWindowTitle.Text = selectedApp.AppName;
            txtEAWindowClass.Text = selectedApp.AppClass;
            txtEAFeatureCommandID.Text = "";
            txtEAFeatureName.Text = "";

            lstExtAppFeatures.DataSource = selectedApp.AppFeatures;
        }

        /// <summary>
        /// Reports only whether a window matches. The title/class order is the same as in the find
        /// test, so the class wins when both are given.
        /// </summary>
        private void btnEATestApp_Click(object sender, EventArgs e)
        {
            try
            {
                int intHandle = 0;
                if (txtEAWindowTitle.Text.Length > 0)
                    intHandle = ExtAppControl.FindWindow(null, txtEAWindowTitle.Text);
                if (txtEAWindowClass.Text.Length > 0)
                    intHandle = ExtAppControl.FindWindow(txtEAWindowClass.Text, null);

                if (intHandle == 0)
                {
                    MessageBox.Show("A Window with the Title you specified could not be found", "Window not found");
                    return;
                }
                else
                    MessageBox.Show("A Window with the title or class WAS found", "Window Found");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error Encountered Finding Window");
            }

        }

        private void btnClearAppFields_Click(object sender, EventArgs e)
        {
            this.txtEAWindowClass.Text = "";
            this.txtEAWindowTitle.Text = "";
        }

        /// <summary>
        /// Refills the feature drop-down from the chosen application. It puts a blank feature with
        /// command ID 0 first, so "no feature" can be chosen.
        /// </summary>
        private void ddl_x10ExtApps_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddl_x10ExtApps.SelectedItem != null)
            {
                // Clearing first keeps features of a previously chosen application out of the
                // list.
                ddl_x10AppFeatures.Items.Clear();
                ddl_x10AppFeatures.Items.Add(new AppFeature("", 0));

                ExtApplication ea = (ExtApplication)ddl_x10ExtApps.SelectedItem;
                AppFeatureCollection afc = ea.AppFeatures;

                foreach (AppFeature af in afc)
                {
                    ddl_x10AppFeatures.Items.Add(af);
                }
            }
        }

        #endregion

        #region "Macro"

        /// <summary>
        /// DisplayMacroCollection 
        ///  Displays our current Macro Collection
        /// </summary>
        private void DisplayMacroCollection()
        {
            // Builds the tree from fMain.Whiteboard._DispatchMacros. It expects a root at Nodes[0]
            // whose first child is the "Standalone Actions" group, so a macro with that name adds
            // its actions there instead of creating a second group.
            foreach (DispatchMacro dm in fMain.Whiteboard._DispatchMacros)
            {

                TreeNode tnMacroGroup;
                // Add our Macro to our DispatchMacro List
                //Ignore the Standalone Actions Group, already exists.
                if (dm.MacroName == "Standalone Actions")
                {
                    tnMacroGroup = this.tvMacroCollection.Nodes[0].Nodes[0];
                }
                else
                {
                    // Image index 9 marks macro group nodes; the other handlers rely on it to tell
                    // groups from actions.
                    tnMacroGroup = new TreeNode(dm.MacroName, 9, 9);
                    this.tvMacroCollection.Nodes[0].Nodes.Add(tnMacroGroup);
                }

                // Now we need to add the individual Macro Actions to our List
                foreach (DispatchAction da in dm.MacroItem)
                {
                    TreeNode tnDispatchAction = null;

                    // The action's full type name picks its label and icon. The labels must match
                    // those in btnMacroAddAction_Click and tvMacroCollection_AfterSelect, which
                    // look actions up by node text.
                    switch (da.GetType().ToString())
                    {
                        case "X10Dispatch.Classes.ArmAction":
                            tnDispatchAction = new TreeNode("Arm", 2, 2);
                            break;

                        case "X10Dispatch.Classes.DisarmAction":
                            tnDispatchAction = new TreeNode("Disarm", 1, 1);
                            break;

                        case "X10Dispatch.Classes.SendPLCAction":
                            tnDispatchAction = new TreeNode("SendPLC", 3, 3);
                            break;

                        case "X10Dispatch.Classes.RunProgramAction":
                            tnDispatchAction = new TreeNode("Run Program", 7, 7);
                            break;

                        case "X10Dispatch.Classes.DelayAction":
                            tnDispatchAction = new TreeNode("Delay", 4, 4);
                            break;

                        case "X10Dispatch.Classes.TweetAction":
                            tnDispatchAction = new TreeNode("Tweet", 6, 6);
                            break;

                        case "X10Dispatch.Classes.EmailImageAction":
                            tnDispatchAction = new TreeNode("Email Image", 6, 6);
                            break;

                        case "X10Dispatch.Classes.CountdownAction":
                            tnDispatchAction = new TreeNode("Countdown", 13, 13);
                            break;


                        case "X10Dispatch.Classes.TTSSpeakAction":
                            tnDispatchAction = new TreeNode("TTS Speak", 5, 5);
                            break;

                        case "X10Dispatch.Classes.TTSDateTimeAction":
                            tnDispatchAction = new TreeNode("TTS DateTime", 5, 5);
                            break;

                        case "X10Dispatch.Classes.TTSCountdownAction":
                            tnDispatchAction = new TreeNode("TTS Countdown", 5, 5);
                            break;

                        case "X10Dispatch.Classes.TTSMailCheckAction":
                            tnDispatchAction = new TreeNode("TTS MailCheck", 5, 5);
                            break;

                        case "X10Dispatch.Classes.TTSMailSummaryAction":
                            tnDispatchAction = new TreeNode("TTS MailSummary", 5, 5);
                            break;

                        case "X10Dispatch.Classes.EmailTextAction":
                            tnDispatchAction = new TreeNode("Email Text", 6, 6);
                            break;

                        case "X10Dispatch.Classes.AppControlAction":
                            tnDispatchAction = new TreeNode("App Control", 12, 12);
                            break;

                        case "X10Dispatch.Classes.RunDispatcherScriptAction":
                            tnDispatchAction = new TreeNode("Run Dispatcher Script", 14, 14);
                            break;

                        case "X10Dispatch.Classes.ResetWebalertsAction":
                            tnDispatchAction = new TreeNode("Reset WebAlerts", 5, 5);
                            break;
                    }

                    // The node's Tag holds the action object itself, and the edit, update and move
                    // handlers read it from there.
                    tnDispatchAction.Tag = da;
                    tnMacroGroup.Nodes.Add(tnDispatchAction);
                }
            }
            // Expands every node so all macros and their actions are visible once loaded.
            tvMacroCollection.ExpandAll();
        }

        /// <summary>
        /// btnMacroAdd_Click
        ///  Add a new Macro to our system and TreeView Collection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMacroAdd_Click(object sender, EventArgs e)
        {
            // A name made only of spaces counts as empty, because it is trimmed first.
            if (txtMacroName.Text.Trim().Length == 0)
            {
                MessageBox.Show("You must enter a Macro Name before adding", "Missing required information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            #region "Try Add New Macro to Tree"
            try
            {
                // New macros always go under the root node and become siblings of "Standalone
                // Actions".
                TreeNode tnRootNode = this.tvMacroCollection.Nodes[0];
                tnRootNode.Expand();
                //Add Our Macro to the Tree

                TreeNode tnMacroGroup = new TreeNode(txtMacroName.Text.Trim());

                // The Tag holds a DispatchMacro with an empty DispatchMacroItem. This method
                // changes only the tree; it adds nothing to fMain.Whiteboard._DispatchMacros.
                DispatchMacroItem dma = new DispatchMacroItem();
                tnMacroGroup.Tag = new DispatchMacro(txtMacroName.Text.Trim(), dma);

                tnMacroGroup.ImageIndex = 9;
                tnMacroGroup.SelectedImageIndex = 9;
                tnRootNode.Nodes.Add(tnMacroGroup);
                // Selecting the new group lets actions be added to it right away.
                this.tvMacroCollection.SelectedNode = tnMacroGroup;
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error has occurred", ex.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            #endregion
        }

        /// <summary>
        /// btnMacroAddAction_Click
        ///  Add a new Action to the Selected Macro
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMacroAddAction_Click(object sender, EventArgs e)
        {
            // Gathers every validation problem into a single message, so the user sees them all at
            // once.
            string sErr = "";
            if (propMacroActionSettings.SelectedObject == null)
                sErr += "- You have not selected and configured an action to add.\r\n";

            TreeNode tnSelectedMacroNode = this.tvMacroCollection.SelectedNode;
            // Only a node with image index 9, a macro group, can receive actions; the root and
            // action nodes are refused.
            if ((tnSelectedMacroNode == null) || (tnSelectedMacroNode.ImageIndex != 9))
                sErr += "- You must select a valid macro/group to add the action to.\r\n";

            if (sErr.Length > 0)
            {
                MessageBox.Show(sErr, "Unable to add Macro Action due to the following errors :", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Create our action based upon selected add.

            string actionText = "";
            int actionImage = 0;
            // Maps the configured object's full type name to the tree label and icon. A type with
            // no case here leaves actionImage at 0.
            switch (propMacroActionSettings.SelectedObject.GetType().ToString())
            {
                case "X10Dispatch.Classes.ArmAction":
                    actionText = "Arm";
                    actionImage = 2;
                    break;

                case "X10Dispatch.Classes.DisarmAction":
                    actionText = "Disarm";
                    actionImage = 1;
                    break;

                case "X10Dispatch.Classes.SendPLCAction":
                    actionText = "SendPLC";
                    actionImage = 3;
                    break;

                case "X10Dispatch.Classes.RunProgramAction":
                    actionText = "Run Program";
                    actionImage = 7;
                    break;

                case "X10Dispatch.Classes.DelayAction":
                    actionText = "Delay";
                    actionImage = 4;
                    break;

                case "X10Dispatch.Classes.TweetAction":
                    actionText = "Tweet";
                    actionImage = 6;
                    break;

                case "X10Dispatch.Classes.EmailImageAction":
                    actionText = "Email Image";
                    actionImage = 6;
                    break;

                case "X10Dispatch.Classes.CountdownAction":
                    actionText = "Countdown";
                    actionImage = 13;
                    break;

                case "X10Dispatch.Classes.TTSSpeakAction":
                    actionText = "TTS Speak";
                    actionImage = 5;
                    break;

                case "X10Dispatch.Classes.TTSDateTimeAction":
                    actionText = "TTS DateTime";
                    actionImage = 5;
                    break;

                case "X10Dispatch.Classes.TTSMailSummaryAction":
                    actionText = "TTS MailSummary";
                    actionImage = 5;
                    break;

                case "X10Dispatch.Classes.TTSCountdownAction":
                    actionText = "TTS Countdown";
                    actionImage = 5;
                    break;

                case "X10Dispatch.Classes.TTSMailCheckAction":
                    actionText = "TTS MailCheck";
                    actionImage = 5;
                    break;

                case "X10Dispatch.Classes.EmailTextAction":
                    actionText = "Email Text";
                    actionImage = 6;
                    break;

                case "X10Dispatch.Classes.AppControlAction":
                    actionText = "App Control";
                    actionImage = 12;
                    break;

                case "X10Dispatch.Classes.RunDispatcherScriptAction":
                    actionText = "Run Dispatcher Script";
                    actionImage = 14;
                    break;
            }

            // Zero is never assigned by any case, so it signals a type not listed above, and the
            // action is not added.
            if (actionImage == 0)
            {
                MessageBox.Show("Unknown Action Type", "Unable to Add Action", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Add our New Action to our Selected Macro
            TreeNode tnMacroAction = new TreeNode(actionText);
            // The Tag holds the very object shown in the grid. The grid is cleared at the end so
            // that further edits there cannot change this node's action.
            tnMacroAction.Tag = propMacroActionSettings.SelectedObject;
            tnMacroAction.ImageIndex = actionImage;
            tnMacroAction.SelectedImageIndex = actionImage;
            tnSelectedMacroNode.Nodes.Add(tnMacroAction);
            tnSelectedMacroNode.Expand();
            this.propMacroActionSettings.SelectedObject = null;
        }

        /// <summary>
        /// btnMacroDelete_Click
        ///    Delete a Macro or Action from our tree
        /// </summary>
        /// <param name="sender"></param>
        private void btnMacroDelete_Click(object sender, EventArgs e)
        {
            TreeNode tnSelectedMacroNode = this.tvMacroCollection.SelectedNode;
            // Image index 8 and -1 mark nodes that are neither groups nor actions. The Standalone
            // Actions group is matched by its text, since it also has image index 9.
            if ((tnSelectedMacroNode == null) || (tnSelectedMacroNode.ImageIndex == 8) || (tnSelectedMacroNode.ImageIndex == -1) || (tnSelectedMacroNode.Text == "Standalone Actions"))
            {
                MessageBox.Show("The selected item cannot be deleted.", "Unable to delete Item", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Display our Confirmation Message and call the appropriate functionality
            if (tnSelectedMacroNode.ImageIndex == 9)
            {
                DialogResult drRes = MessageBox.Show("Are you sure you want to delete the Macro " + tnSelectedMacroNode.Text + " and all of its actions?", "Confirm Deletion of Macro", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (drRes != DialogResult.OK)
                    return;
            }
            else
            {
                // Display our confirmation message and delete the selected action
                DialogResult drRes = MessageBox.Show("Are you sure you want to delete the " + tnSelectedMacroNode.Text + " Action", "Confirm Deletion of Action", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (drRes != DialogResult.OK)
                    return;
            }
            // Delete the Selected Node
            tnSelectedMacroNode.Remove();
            this.propMacroActionSettings.SelectedObject = null;
        }

        /// <summary>
        /// btnMacroUpdateAction_Click
        ///  Update the selected Action in the Tree
        /// </summary>
        /// <param name="sender"></param>
        private void btnMacroUpdateAction_Click(object sender, EventArgs e)
        {
            TreeNode tnSelectedAction = this.tvMacroCollection.SelectedNode;
            if (propMacroActionSettings.SelectedObject == null)
            {
                MessageBox.Show("You have not selected and configured an action to add.", "Cannot update Macro Action", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only action nodes qualify: the root-type images (8, -1) and groups (9) are rejected.
            if ((tnSelectedAction == null) || (tnSelectedAction.ImageIndex == 8) || (tnSelectedAction.ImageIndex == -1) || tnSelectedAction.ImageIndex == 9)
            {
                MessageBox.Show("The item selected in the tree is not a valid action to be updated.", "Cannot update Macro Action", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The edited action must be of the same type as the selected one
            if (tnSelectedAction.Tag.GetType().ToString() != propMacroActionSettings.SelectedObject.GetType().ToString())
            {
                MessageBox.Show("The Selected Item in MacroList is not an action of the same type as the edited Action", "Unable to Update Action with Current Edited Action", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // if everything is ok...

            //Display our Confirmation Message..
            DialogResult drRes = MessageBox.Show("Are you sure you want to update the selected Action?", "Confirm Action Update", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (drRes != DialogResult.OK)
                return;

            //Update the current tag
            tnSelectedAction.Tag = propMacroActionSettings.SelectedObject;

        }

        /// <summary>
        /// btnMacroActionMoveUp_Click
        ///  Moves the Selected Action Up on the Tree
        /// </summary>
        /// <param name="sender"></param>
        private void btnMacroActionMoveUp_Click(object sender, EventArgs e)
        {
            TreeNode tnSelectedAction = this.tvMacroCollection.SelectedNode;
            if (this.tvMacroCollection.SelectedNode == null)
            {
                MessageBox.Show("There is no Action Selected for its Sequence to be Changed", "Cannot MoveUp an Action", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if ((tnSelectedAction.ImageIndex == 8) || (tnSelectedAction.ImageIndex == -1) || tnSelectedAction.ImageIndex == 9)
            {
                MessageBox.Show("The item selected in the tree is not a valid action to be moved.", "Cannot MoveUp Macro Action", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //If the previous node is null  cannot move up
            if (tnSelectedAction.PrevNode == null)
                return;

            //Lets save some current  values of our Tree Node
            TreeNode tnTemp = new TreeNode(tnSelectedAction.Text, tnSelectedAction.ImageIndex, tnSelectedAction.SelectedImageIndex);
            tnTemp.Tag = tnSelectedAction.Tag;


            // Now move our sutff..
            TreeNode tnPrevNode = tnSelectedAction.PrevNode;
            tnSelectedAction.Text = tnPrevNode.Text;
            tnSelectedAction.ImageIndex = tnPrevNode.ImageIndex;
            tnSelectedAction.SelectedImageIndex = tnPrevNode.SelectedImageIndex;
            tnSelectedAction.Tag = tnPrevNode.Tag;

            // Now move our sutff..
            tnPrevNode.Text = tnTemp.Text;
            tnPrevNode.ImageIndex = tnTemp.ImageIndex;
            tnPrevNode.SelectedImageIndex = tnTemp.SelectedImageIndex;
            tnPrevNode.Tag = tnTemp.Tag;

            // Selection follows the moved content, so pressing the button again keeps moving the
            // same action up.
            this.tvMacroCollection.SelectedNode = tnPrevNode;
        }

        /// <summary>
        /// btnMacroActionMoveDown_Click
        ///  Moves the Selected Action Down in the Tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMacroActionMoveDown_Click(object sender, EventArgs e)
        {
            TreeNode tnSelectedAction = this.tvMacroCollection.SelectedNode;
            if (tnSelectedAction == null)
            {
                MessageBox.Show("There is no Action Selected for its Sequence to be Changed", "Cannot MoveDown an Action", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if ((tnSelectedAction.ImageIndex == 8) || (tnSelectedAction.ImageIndex == -1) || tnSelectedAction.ImageIndex == 9)
            {
                MessageBox.Show("The item selected in the tree is not a valid action to be moved.", "Cannot MoveDown Macro Action", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //If the next node is null  cannot move down
            if (tnSelectedAction.NextNode == null)
                return;

            //Lets save some current  values of our Tree Node
            TreeNode tnTemp = new TreeNode(tnSelectedAction.Text, tnSelectedAction.ImageIndex, tnSelectedAction.SelectedImageIndex);
            tnTemp.Tag = tnSelectedAction.Tag;


            // Now move our sutff..
            TreeNode tnNextNode = tnSelectedAction.NextNode;
            tnSelectedAction.Text = tnNextNode.Text;
            tnSelectedAction.ImageIndex = tnNextNode.ImageIndex;
            tnSelectedAction.SelectedImageIndex = tnNextNode.SelectedImageIndex;
            tnSelectedAction.Tag = tnNextNode.Tag;

            // Now move our sutff..
            tnNextNode.Text = tnTemp.Text;
            tnNextNode.ImageIndex = tnTemp.ImageIndex;
            tnNextNode.SelectedImageIndex = tnTemp.SelectedImageIndex;
            tnNextNode.Tag = tnTemp.Tag;

            // Selecting the node also fires AfterSelect, which loads a clone of the moved action
            // into the property grid.
            this.tvMacroCollection.SelectedNode = tnNextNode;
        }


        /// <summary>
        /// btnMacroRename_Click
        ///  Change the Name of the selected Macro
        /// </summary>
        /// <param name="sender"></param>
        private void btnMacroRename_Click(object sender, EventArgs e)
        {
            TreeNode selectedMacro = this.tvMacroCollection.SelectedNode;
            if (selectedMacro == null)
            {
                MessageBox.Show("You need to select a valid Macro to rename it", "Unable to Rename Macro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (selectedMacro.ImageIndex != 9)
            {
                MessageBox.Show("You need to select a valid Macro to rename it", "Unable to Rename Macro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (selectedMacro.Text == "Standalone Actions")
            {
                MessageBox.Show("You cannot rename the Standalone Actions Group", "Unable to Rename Macro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The check uses the trimmed text, but the next line assigns the untrimmed text.
            if (txtMacroName.Text.Trim().Length == 0)
            {
                MessageBox.Show("You need to enter a valid Macro Name", "Unable to Rename Macro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Macro Has been selected, rename it
            selectedMacro.Text = txtMacroName.Text;
        }


        /// <summary>
        /// Loads the selected node into the editors. A group fills the name box; an action puts a
        /// clone into the property grid and highlights the matching entry in lvMacroActions.
        /// </summary>
        private void tvMacroCollection_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode tnSelectedNode = this.tvMacroCollection.SelectedNode;

            // Is the selected node a macro??
            if (tnSelectedNode.ImageIndex == 9)
            {
                // Set our textbox
                txtMacroName.Text = tnSelectedNode.Text;
            }
            else
            {
                // Nodes with image index 8 or -1 are neither groups nor actions, so nothing is
                // loaded.
                if ((tnSelectedNode.ImageIndex == 8) || (tnSelectedNode.ImageIndex == -1))
                {
                    return;
                }
                else
                {
                    // Set our property grid with our object 
                    Classes.DispatchAction da = (Classes.DispatchAction)tnSelectedNode.Tag;

                    // Clone the object so we don't edit the original..
                    da = da.Clone();

                    this.propMacroActionSettings.SelectedObject = da;
                    // Matches the node's text to a fixed index in lvMacroActions, so the order of
                    // those list items must match these indexes. Text with no case here, such as
                    // "Reset WebAlerts", selects nothing.
                    switch (tnSelectedNode.Text)
                    {
                        case "Arm":
                            this.lvMacroActions.Items[0].Selected = true;
                            break;

                        case "Disarm":
                            lvMacroActions.Items[1].Selected = true;
                            break;

                        case "Delay":
                            this.lvMacroActions.Items[2].Selected = true;
                            break;

                        case "SendPLC":
                            this.lvMacroActions.Items[3].Selected = true;
                            break;


                        case "Run Program":
                            this.lvMacroActions.Items[4].Selected = true;
                            break;


                        case "App Control":
                            this.lvMacroActions.Items[5].Selected = true;
                            ((Classes.AppControlAction)da).PrepareEdit();
                            break;

                        case "Tweet":
                            this.lvMacroActions.Items[6].Selected = true;
                            break;

                        case "Email Text":
                            this.lvMacroActions.Items[7].Selected = true;
                            break;

                        case "Email Image":
                            this.lvMacroActions.Items[8].Selected = true;
                            break;

                        case "Countdown":
                            this.lvMacroActions.Items[9].Selected = true;
                            break;

                        case "TTS Speak":
                            this.lvMacroActions.Items[10].Selected = true;
                            break;

                        case "TTS DateTime":
                            this.lvMacroActions.Items[11].Selected = true;
                            break;

                        case "TTS Countdown":
                            this.lvMacroActions.Items[12].Selected = true;
                            break;

                        case "TTS MailCheck":
                            this.lvMacroActions.Items[13].Selected = true;
                            break;

                        case "TTS MailSummary":
                            this.lvMacroActions.Items[14].Selected = true;
                            break;

                        case "Run Dispatcher Script":
                            lvMacroActions.Items[15].Selected = true;
                            break;
                    }
                }
            }
        }

        #endregion

    }
}
