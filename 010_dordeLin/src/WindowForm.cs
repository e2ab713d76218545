/*
 * Collects a window opening's width, pane layout and jamb sizes, fills its combo boxes from the
 * registry folder in regFolder, and on Draw writes the choices back to the registry and into
 * static fields of OpeningDraw. The constructor raises loading so that filling the controls does
 * not trigger the pane-count alerts. After that, every change to the pane option or pane count is
 * checked by isOpeningBigEnough and rolled back to previousNumberOfPanes when it fails. The apply
 * flag tells the two ways out apart: Draw sets it before saving and closing, while Cancel or the
 * close box leave it false, so FormClosed zeroes the header, height and width in OpeningDraw.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using ACApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Common;
using dordeLin.Properties;
using psCommon;
using nordeTix;

namespace dordeLin
{
    public class WindowForm : Form
    {
        /// <summary>
        /// Registry path shared by every load and save in this form; setWindowPanes and
        /// saveWindowPanesOption open it under the current user hive.
        /// </summary>
        public static string regFolder = string.Format("Software\\{0}\\{1}", psCommon.Methods.companyName, Commands.psDrawWindowsSoftwareName);

        private Button grphbtnPickHeader;
        private ComboBox cmbbxHeader;
        private Label lblHeader;
        private Button grphbtnPickHeight;
        private ComboBox cmbbxHeight;
        private Label lblHeight;
        private Button grphbtnPickSize;
        private ComboBox cmbbxWidth;
        private Label lblWidth;
        private RadioButton optbtnDrawMultPanes;
        private RadioButton optbtnDrawOnePane;
        private ComboBox cmbbxNumberOfPanes;
        private Button btnSize;
        private GroupBox frmJambDimensions;
        private ComboBox cmbbxJambDepth;
        private Label lblJambDepth;
        private ComboBox cmbbxJambWidth;
        private Label lblJambWidth;
        private CheckBox chkbxDrawJambs;
        private Button btnCancel;
        private Button btnApply;

        /// <summary>
        /// True only inside the constructor. Setting the radio buttons there raises their
        /// CheckedChanged handlers, and this flag makes those handlers skip the fit check and its
        /// alert.
        /// </summary>
        private bool loading = false;
        /// <summary>
        /// Set only by a Draw click that passes validation; WindowForm_FormClosed reads it to
        /// decide whether to clear the OpeningDraw sizes.
        /// </summary>
        private bool apply = false;

        /// <summary>
        /// Last pane count that passed the fit check; the pane-count handlers restore it when a new
        /// count is rejected. Starts at 0.
        /// </summary>
        private int previousNumberOfPanes = 0;

        private System.ComponentModel.IContainer components = null;


        public WindowForm()
        {
            loading = true;

            InitializeComponent();

            loadWindowHeaders();
            loadWindowHeigths();
            loadWindowWidths();
            loadWindowPanes();
            loadJambWidths();
            loadJambDepths();

            // Must follow all the load calls, because the fit check it runs reads the pane count,
            // jamb width and window width combo boxes.
            setWindowPanes();

            Methods.setDrawJambs(regFolder, chkbxDrawJambs, cmbbxJambWidth, cmbbxJambDepth);

            loading = false;

            Text = Commands.psDrawWindowsTitle;
        }

        /// <summary>
        /// Reset the window controls when draw one pane option is checked.
        /// </summary>
        private void optbtnDrawOnePane_CheckedChanged(object sender, EventArgs e)
        {
            // The pane count text is left as it is, only disabled, so switching back to multiple
            // panes rechecks the same count.
            cmbbxNumberOfPanes.Enabled = false;
            btnSize.Enabled = false;
        }

        /// <summary>
        /// Reset the window controls when draw multiple panes option is checked.
        /// </summary>
        private void optbtnDrawMultPanes_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both buttons of the pair, for unchecking as well as
            // checking; only the button becoming checked does any work.
            if (!optbtnDrawMultPanes.Checked)
                return;

            if (!loading && !isOpeningBigEnough())
            {
                ACApp.ShowAlertDialog("The number of panes is too many to fit in the window width.");

                // Falls back to the "2" list item. Changing SelectedIndex raises
                // cmbbxNumberOfPanes_SelectedIndexChanged, which checks the fit again for that
                // count.
                cmbbxNumberOfPanes.SelectedIndex = cmbbxNumberOfPanes.Items.IndexOf("2");
            }
            else
            {
                // Reached after a passing fit check, which needs parsable text, or during loading
                // without that check. The Int16 round trip normalises the text, so " 03" becomes
                // "3", and the result is stored as the accepted count.
                cmbbxNumberOfPanes.Text = Convert.ToInt16(cmbbxNumberOfPanes.Text).ToString();
                previousNumberOfPanes = Convert.ToInt16(cmbbxNumberOfPanes.Text);
            }

            cmbbxNumberOfPanes.Enabled = true;
            btnSize.Enabled = true;
        }

        /// <summary>
        /// Calculate the lengths of the glass and show them in a tool tip window.
        /// </summary>
        private void btnSize_Click(object sender, EventArgs e)
        {
            // A zero or negative result from any of the three parses skips the tooltip without a
            // message.
            double windowWidth = Methods.isValidDouble(cmbbxWidth.Text);
            double jambWidth = Methods.isValidDouble(cmbbxJambWidth.Text);
            int numberOfPanes = Methods.isValidInteger(cmbbxNumberOfPanes.Text);

            if (windowWidth > 0 && jambWidth > 0 && numberOfPanes > 0)
            {
                double paneLength = WindowClass.getPaneLength(windowWidth, jambWidth, numberOfPanes);

                if (paneLength > 0)
                {
                    ToolTip tooltip = new ToolTip();

                    // A jamb depth equal to Methods.wallWidth is shown as "TBD" instead of a
                    // number; the tooltip stays up for 5000 ms.
                    string tooltipString = string.Format("Overall window size:\t{0}\nJamb width:\t\t{1}\nJamb depth\t\t{2}\nTotal number of jambs\t{3}\nNumber of window panes:\t{4}\nGlass width:\t\t{5}", 
                        windowWidth.ToDistance(), jambWidth.ToDistance(), cmbbxJambDepth.Text == Methods.wallWidth ? "TBD" : Methods.isValidDouble(cmbbxJambDepth.Text).ToString(), numberOfPanes.ToString(), (numberOfPanes - 1).ToString(), paneLength.ToDistance());
                    tooltip.Show(tooltipString, btnSize, 5000);
                }
            }
        }

        /// <summary>
        /// Enable or disable the jamb depth and jamb width.
        /// </summary>
        private void chkbxDrawJambs_CheckedChanged(object sender, EventArgs e)
        {
            // Enables both jamb combo boxes only while the checkbox is ticked.
            if (chkbxDrawJambs.Checked)
            {
                cmbbxJambWidth.Enabled = true;
                cmbbxJambDepth.Enabled = true;
            }
            else
            {
                cmbbxJambWidth.Enabled = false;
                cmbbxJambDepth.Enabled = false;
            }
        }

        /// <summary>
        /// Check that the selected number of panes fits in the window width.
        /// </summary>
        private void cmbbxNumberOfPanes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shares its logic with cmbbxNumberOfPanes_TextChanged. Example: width 36, jamb 4 and
            // 9 panes give 9 × 4 = 36, which is not below 36, so the count reverts to the previous
            // value, say 3 (12 < 36). Setting Text raises TextChanged, which checks the restored
            // count.
            if (!loading && !isOpeningBigEnough())
            {
                ACApp.ShowAlertDialog("The number of panes enter is too many to fit in the window width.");
                cmbbxNumberOfPanes.Text = previousNumberOfPanes.ToString();
            }
            else
            {
                cmbbxNumberOfPanes.Text = Convert.ToInt16(cmbbxNumberOfPanes.Text).ToString();
                previousNumberOfPanes = Convert.ToInt16(cmbbxNumberOfPanes.Text);
            }
        }

        /// <summary>
        /// Check that the entered number of panes fits in the window width.
        /// </summary>
        private void cmbbxNumberOfPanes_TextChanged(object sender, EventArgs e)
        {
            // TextChanged fires on each keystroke, so typing "12" checks "1" first. Clearing the
            // box makes the count parse as 0, which fails the check and brings back the previous
            // count with an alert.
            if (!loading && !isOpeningBigEnough())
            {
                ACApp.ShowAlertDialog("The number of panes enter is too many to fit in the window width.");
                cmbbxNumberOfPanes.Text = previousNumberOfPanes.ToString();
            }
            else
            {
                cmbbxNumberOfPanes.Text = Convert.ToInt16(cmbbxNumberOfPanes.Text).ToString();
                previousNumberOfPanes = Convert.ToInt16(cmbbxNumberOfPanes.Text);
            }
        }

        /// <summary>
        /// Close the form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();

            // Also clears the Wall sizes. FormClosed then runs with apply still false, so the
            // OpeningDraw header, height and width are zeroed as well.
            Wall.wallWidth = 0;
            Wall.wallHeight = 0;
        }

        /// <summary>
        /// Apply the changes and close the form.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // validate window width, jamb width and depth
            if (Methods.validateValue(cmbbxWidth.Text, "window width") && Methods.validateValue(cmbbxJambWidth.Text, "jamb width") && Methods.validateValue(cmbbxJambDepth.Text, "jamb depth"))
            {
                // Set before Close so that WindowForm_FormClosed keeps the values saved below.
                apply = true;

                // Each save writes to the registry and stores its return value in the matching
                // OpeningDraw field for the drawing code. saveDrawJambs also receives the current
                // flag and returns the new one.
                saveWindowHeaders();
                saveWindowHeights();
                saveWindowWidths();
                saveWindowPanesNumber();
                saveWindowPanesOption();
                OpeningDraw.drawJambs = Methods.saveDrawJambs(chkbxDrawJambs, OpeningDraw.drawJambs, regFolder);
                saveJambWidths();
                saveJambDepths();

                Close();
            }
        }

        /// <summary>
        /// If the close window button is clicked, set the relevant variables to 0.
        /// </summary>
        private void WindowForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after Cancel, the close box and Draw. It resets only the header, height and
            // width; the pane and jamb fields in OpeningDraw keep their values.
            if (!apply)
            {
                Close();
                OpeningDraw.windowHeader = 0;
                OpeningDraw.windowHeight = 0;
                OpeningDraw.windowWidth = 0;
            }
        }

        /// <summary>
        /// Load the saved window headers from the registry.
        /// </summary>
        private void loadWindowHeaders()
        {
            // Each load passes the registry folder, the target combo box and a default list. The
            // matching save method passes the same default list to saveLastFive.
            Methods.loadLastFive(regFolder, cmbbxHeader, OpeningDraw.defaultWindowHeaders);
        }

        /// <summary>
        /// Load the saved window heights from the registry.
        /// </summary>
        private void loadWindowHeigths()
        {
            Methods.loadLastFive(regFolder, cmbbxHeight, OpeningDraw.defaultWindowHeigths);
        }

        /// <summary>
        /// Load the saved window widths from the registry.
        /// </summary>
        private void loadWindowWidths()
        {
            Methods.loadLastFive(regFolder, cmbbxWidth, OpeningDraw.defaultWindowWidths);
        }

        /// <summary>
        /// Load the saved window number of panes from the registry.
        /// </summary>
        private void loadWindowPanes()
        {
            Methods.loadLastFive(regFolder, cmbbxNumberOfPanes, OpeningDraw.defaultWindowPanes);
        }

        /// <summary>
        /// Load the window panes radio button from the registry and set it to draw multiple panes or one pane.
        /// </summary>
        private void setWindowPanes()
        {
            // Opened read-only. A missing key returns null and leads to the one-pane default
            // below.
            RegistryKey windowhKey = Registry.CurrentUser.OpenSubKey(regFolder);

            if (windowhKey != null)
            {
                try
                {
                    // Reads the "true"/"false" string written by saveWindowPanesOption. A missing
                    // value makes ToString throw, and the empty catch sends control to the
                    // one-pane default.
                    if (!Convert.ToBoolean(windowhKey.GetValue("optbtnDrawOnePane").ToString()))
                    {
                        // Multiple panes are restored only if the loaded count still fits the
                        // loaded width and jamb width.
                        if (isOpeningBigEnough())
                        {
                            optbtnDrawOnePane.Checked = false;
                            // loading is still true here, so optbtnDrawMultPanes_CheckedChanged
                            // skips the alert and just stores the count.
                            optbtnDrawMultPanes.Checked = true;
                            previousNumberOfPanes = Convert.ToInt16(cmbbxNumberOfPanes.Text);

                            // The finally block still closes the key on this early return.
                            return;
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    windowhKey.Close();
                }
            }

            // Reached when the key or value is missing or unreadable, when one pane was saved, or
            // when the saved count does not fit.
            optbtnDrawOnePane.Checked = true;
            optbtnDrawMultPanes.Checked = false;
        }

        /// <summary>
        /// Load the saved jamb widths from the registry.
        /// </summary>
        private void loadJambWidths()
        {
            Methods.loadLastFive(regFolder, cmbbxJambWidth, JambClass.defaultJambWidths);
        }

        /// <summary>
        /// Load the saved jamb depths from the registry.
        /// </summary>
        private void loadJambDepths()
        {
            // Depth uses the wall-width variant; the depth text can equal Methods.wallWidth, which
            // btnSize_Click reports as "TBD".
            Methods.loadLastFiveWithWallWidth(regFolder, cmbbxJambDepth, JambClass.defaultJambDepths);
        }

        /// <summary>
        /// Check if the window opening is big enough to accomodate the number of panes entered wiht the jamb width.
        /// </summary>
        private bool isOpeningBigEnough()
        {
            // Each parse has its own try, so a field that fails to parse stays 0 and makes the
            // check fail.
            int numberOfPanes = 0;
            double jambWidth = 0;
            double windowWidth = 0;

            try
            {
                numberOfPanes = Convert.ToInt16(cmbbxNumberOfPanes.Text);
            }
            catch
            {
            }

            try
            {
                // Jamb width is read even when Draw Jambs is unticked.
                jambWidth = cmbbxJambWidth.Text.DistanceStringTo();
            }
            catch
            {
            }

            try
            {
                windowWidth = cmbbxWidth.Text.DistanceStringTo();
            }
            catch
            {
            }

            // The panes' jamb widths must be strictly less than the window width. Example: 3 panes
            // with jamb 2 need more than 6, so a width of 6 fails and 7 passes.
            if (numberOfPanes > 0 && jambWidth > 0 && windowWidth > 0)
                if (numberOfPanes * jambWidth < windowWidth)
                    return true;

            return false;
        }

        /// <summary>
        /// Save the window headers to the registry.
        /// </summary>
        private void saveWindowHeaders()
        {
            OpeningDraw.windowHeader = Methods.saveLastFive(cmbbxHeader, OpeningDraw.defaultWindowHeaders, regFolder);
        }

        /// <summary>
        /// Save the window heights to the registry.
        /// </summary>
        private void saveWindowHeights()
        {
            OpeningDraw.windowHeight = Methods.saveLastFive(cmbbxHeight, OpeningDraw.defaultWindowHeigths, regFolder);
        }

        /// <summary>
        /// Save the window widths to the registry.
        /// </summary>
        private void saveWindowWidths()
        {
            OpeningDraw.windowWidth = Methods.saveLastFive(cmbbxWidth, OpeningDraw.defaultWindowWidths, regFolder);
        }

        /// <summary>
        /// Save the window number of panes to the registry.
        /// </summary>
        private void saveWindowPanesNumber()
        {
            OpeningDraw.windowPanes = Methods.saveLastFive(cmbbxNumberOfPanes, OpeningDraw.defaultWindowPanes, regFolder);
        }

        /// <summary>
        /// Save the window panes option to the registry, whether one window pane or multiple panes.
        /// </summary>
        private void saveWindowPanesOption()
        {
            // The flag is set before the registry write so that the same value goes to both
            // places.
            if (optbtnDrawOnePane.Checked)
                OpeningDraw.windowOnePane = true;
            else
                OpeningDraw.windowOnePane = false;

            // Opened writable and created when missing; a null from both calls skips the write
            // without a message.
            RegistryKey windowKey = Registry.CurrentUser.OpenSubKey(regFolder, true);

            if (windowKey == null)
                windowKey = Registry.CurrentUser.CreateSubKey(regFolder);

            if (windowKey != null)
            {
                Common.Methods.deleteRegistrySubKeys(windowKey, "optbtnDrawOnePane");
                // Stored as lowercase text, which Convert.ToBoolean in setWindowPanes accepts.
                windowKey.SetValue("optbtnDrawOnePane", OpeningDraw.windowOnePane ? "true" : "false");
                windowKey.Close();
            }
        }

        /// <summary>
        /// Save the jamb widths to the registry.
        /// </summary>
        private void saveJambWidths()
        {
            OpeningDraw.jambWidth = Methods.saveLastFive(cmbbxJambWidth, JambClass.defaultJambWidths, regFolder);
        }

        /// <summary>
        /// Save the jamb depths to the registry.
        /// </summary>
        private void saveJambDepths()
        {
            // Wall-width counterpart of the jamb depth load.
            OpeningDraw.jambDepth = Methods.saveLastFiveWithWallWidth(cmbbxJambDepth, JambClass.defaultJambDepths, regFolder);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, then lets Form release
            // the controls.
            if (disposing && (components != null))
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowForm));
            this.grphbtnPickHeader = new System.Windows.Forms.Button();
            this.cmbbxHeader = new System.Windows.Forms.ComboBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.grphbtnPickHeight = new System.Windows.Forms.Button();
            this.cmbbxHeight = new System.Windows.Forms.ComboBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.grphbtnPickSize = new System.Windows.Forms.Button();
            this.cmbbxWidth = new System.Windows.Forms.ComboBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.optbtnDrawMultPanes = new System.Windows.Forms.RadioButton();
            this.optbtnDrawOnePane = new System.Windows.Forms.RadioButton();
            this.cmbbxNumberOfPanes = new System.Windows.Forms.ComboBox();
            this.btnSize = new System.Windows.Forms.Button();
            this.frmJambDimensions = new System.Windows.Forms.GroupBox();
            this.chkbxDrawJambs = new System.Windows.Forms.CheckBox();
            this.cmbbxJambDepth = new System.Windows.Forms.ComboBox();
            this.lblJambDepth = new System.Windows.Forms.Label();
            this.cmbbxJambWidth = new System.Windows.Forms.ComboBox();
            this.lblJambWidth = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.frmJambDimensions.SuspendLayout();
            this.SuspendLayout();
            // 
            // grphbtnPickHeader
            // 
            this.grphbtnPickHeader.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.grphbtnPickHeader.Image = global::dordeLin.Properties.Resources.getDistance;
            this.grphbtnPickHeader.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnPickHeader.Location = new System.Drawing.Point(193, 7);
            this.grphbtnPickHeader.Name = "grphbtnPickHeader";
            this.grphbtnPickHeader.Size = new System.Drawing.Size(24, 24);
            this.grphbtnPickHeader.TabIndex = 1;
            this.grphbtnPickHeader.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnPickHeader.UseVisualStyleBackColor = true;
            this.grphbtnPickHeader.Visible = false;
            // 
            // cmbbxHeader
            // 
            this.cmbbxHeader.FormattingEnabled = true;
            this.cmbbxHeader.Location = new System.Drawing.Point(96, 10);
            this.cmbbxHeader.Name = "cmbbxHeader";
            this.cmbbxHeader.Size = new System.Drawing.Size(121, 21);
            this.cmbbxHeader.TabIndex = 0;
            this.cmbbxHeader.Visible = false;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Location = new System.Drawing.Point(12, 13);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(84, 13);
            this.lblHeader.TabIndex = 100;
            this.lblHeader.Text = "Window Header";
            this.lblHeader.Visible = false;
            // 
            // grphbtnPickHeight
            // 
            this.grphbtnPickHeight.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.grphbtnPickHeight.Image = global::dordeLin.Properties.Resources.getDistance;
            this.grphbtnPickHeight.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnPickHeight.Location = new System.Drawing.Point(193, 34);
            this.grphbtnPickHeight.Name = "grphbtnPickHeight";
            this.grphbtnPickHeight.Size = new System.Drawing.Size(24, 24);
            this.grphbtnPickHeight.TabIndex = 3;
            this.grphbtnPickHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnPickHeight.UseVisualStyleBackColor = true;
            this.grphbtnPickHeight.Visible = false;
            // 
            // cmbbxHeight
            // 
            this.cmbbxHeight.FormattingEnabled = true;
            this.cmbbxHeight.Location = new System.Drawing.Point(96, 37);
            this.cmbbxHeight.Name = "cmbbxHeight";
            this.cmbbxHeight.Size = new System.Drawing.Size(121, 21);
            this.cmbbxHeight.TabIndex = 2;
            this.cmbbxHeight.Visible = false;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(12, 40);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(80, 13);
            this.lblHeight.TabIndex = 103;
            this.lblHeight.Text = "Window Height";
            this.lblHeight.Visible = false;
            // 
            // grphbtnPickSize
            // 
            this.grphbtnPickSize.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.grphbtnPickSize.Image = global::dordeLin.Properties.Resources.getDistance;
            this.grphbtnPickSize.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnPickSize.Location = new System.Drawing.Point(193, 7);
            this.grphbtnPickSize.Name = "grphbtnPickSize";
            this.grphbtnPickSize.Size = new System.Drawing.Size(24, 24);
            this.grphbtnPickSize.TabIndex = 5;
            this.grphbtnPickSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnPickSize.UseVisualStyleBackColor = true;
            this.grphbtnPickSize.Visible = false;
            // 
            // cmbbxWidth
            // 
            this.cmbbxWidth.FormattingEnabled = true;
            this.cmbbxWidth.Location = new System.Drawing.Point(96, 10);
            this.cmbbxWidth.Name = "cmbbxWidth";
            this.cmbbxWidth.Size = new System.Drawing.Size(121, 21);
            this.cmbbxWidth.TabIndex = 4;
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(12, 13);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(77, 13);
            this.lblWidth.TabIndex = 106;
            this.lblWidth.Text = "Window Width";
            // 
            // optbtnDrawMultPanes
            // 
            this.optbtnDrawMultPanes.AutoSize = true;
            this.optbtnDrawMultPanes.Location = new System.Drawing.Point(15, 60);
            this.optbtnDrawMultPanes.Name = "optbtnDrawMultPanes";
            this.optbtnDrawMultPanes.Size = new System.Drawing.Size(122, 17);
            this.optbtnDrawMultPanes.TabIndex = 7;
            this.optbtnDrawMultPanes.TabStop = true;
            this.optbtnDrawMultPanes.Text = "Draw Multiple Panes";
            this.optbtnDrawMultPanes.UseVisualStyleBackColor = true;
            this.optbtnDrawMultPanes.CheckedChanged += new System.EventHandler(this.optbtnDrawMultPanes_CheckedChanged);
            // 
            // optbtnDrawOnePane
            // 
            this.optbtnDrawOnePane.AutoSize = true;
            this.optbtnDrawOnePane.Location = new System.Drawing.Point(15, 37);
            this.optbtnDrawOnePane.Name = "optbtnDrawOnePane";
            this.optbtnDrawOnePane.Size = new System.Drawing.Size(101, 17);
            this.optbtnDrawOnePane.TabIndex = 6;
            this.optbtnDrawOnePane.TabStop = true;
            this.optbtnDrawOnePane.Text = "Draw One Pane";
            this.optbtnDrawOnePane.UseVisualStyleBackColor = true;
            this.optbtnDrawOnePane.CheckedChanged += new System.EventHandler(this.optbtnDrawOnePane_CheckedChanged);
            // 
            // cmbbxNumberOfPanes
            // 
            this.cmbbxNumberOfPanes.FormattingEnabled = true;
            this.cmbbxNumberOfPanes.Location = new System.Drawing.Point(143, 60);
            this.cmbbxNumberOfPanes.Name = "cmbbxNumberOfPanes";
            this.cmbbxNumberOfPanes.Size = new System.Drawing.Size(44, 21);
            this.cmbbxNumberOfPanes.TabIndex = 8;
            this.cmbbxNumberOfPanes.SelectedIndexChanged += new System.EventHandler(this.cmbbxNumberOfPanes_SelectedIndexChanged);
            this.cmbbxNumberOfPanes.TextChanged += new System.EventHandler(this.cmbbxNumberOfPanes_TextChanged);
            // 
            // btnSize
            // 
            this.btnSize.Location = new System.Drawing.Point(193, 60);
            this.btnSize.Name = "btnSize";
            this.btnSize.Size = new System.Drawing.Size(24, 21);
            this.btnSize.TabIndex = 9;
            this.btnSize.Text = "?";
            this.btnSize.UseVisualStyleBackColor = true;
            this.btnSize.Click += new System.EventHandler(this.btnSize_Click);
            // 
            // frmJambDimensions
            // 
            this.frmJambDimensions.Controls.Add(this.chkbxDrawJambs);
            this.frmJambDimensions.Controls.Add(this.cmbbxJambDepth);
            this.frmJambDimensions.Controls.Add(this.lblJambDepth);
            this.frmJambDimensions.Controls.Add(this.cmbbxJambWidth);
            this.frmJambDimensions.Controls.Add(this.lblJambWidth);
            this.frmJambDimensions.Location = new System.Drawing.Point(15, 87);
            this.frmJambDimensions.Name = "frmJambDimensions";
            this.frmJambDimensions.Size = new System.Drawing.Size(202, 67);
            this.frmJambDimensions.TabIndex = 117;
            this.frmJambDimensions.TabStop = false;
            // 
            // chkbxDrawJambs
            // 
            this.chkbxDrawJambs.AutoSize = true;
            this.chkbxDrawJambs.Location = new System.Drawing.Point(6, 0);
            this.chkbxDrawJambs.Name = "chkbxDrawJambs";
            this.chkbxDrawJambs.Size = new System.Drawing.Size(122, 17);
            this.chkbxDrawJambs.TabIndex = 0;
            this.chkbxDrawJambs.Text = "Draw Jambs (on/off)";
            this.chkbxDrawJambs.UseVisualStyleBackColor = true;
            this.chkbxDrawJambs.CheckedChanged += new System.EventHandler(this.chkbxDrawJambs_CheckedChanged);
            // 
            // cmbbxJambDepth
            // 
            this.cmbbxJambDepth.FormattingEnabled = true;
            this.cmbbxJambDepth.Location = new System.Drawing.Point(106, 36);
            this.cmbbxJambDepth.Name = "cmbbxJambDepth";
            this.cmbbxJambDepth.Size = new System.Drawing.Size(90, 21);
            this.cmbbxJambDepth.TabIndex = 2;
            // 
            // lblJambDepth
            // 
            this.lblJambDepth.AutoSize = true;
            this.lblJambDepth.Location = new System.Drawing.Point(103, 20);
            this.lblJambDepth.Name = "lblJambDepth";
            this.lblJambDepth.Size = new System.Drawing.Size(36, 13);
            this.lblJambDepth.TabIndex = 98;
            this.lblJambDepth.Text = "Depth";
            // 
            // cmbbxJambWidth
            // 
            this.cmbbxJambWidth.FormattingEnabled = true;
            this.cmbbxJambWidth.Location = new System.Drawing.Point(9, 36);
            this.cmbbxJambWidth.Name = "cmbbxJambWidth";
            this.cmbbxJambWidth.Size = new System.Drawing.Size(90, 21);
            this.cmbbxJambWidth.TabIndex = 1;
            // 
            // lblJambWidth
            // 
            this.lblJambWidth.AutoSize = true;
            this.lblJambWidth.Location = new System.Drawing.Point(6, 20);
            this.lblJambWidth.Name = "lblJambWidth";
            this.lblJambWidth.Size = new System.Drawing.Size(35, 13);
            this.lblJambWidth.TabIndex = 97;
            this.lblJambWidth.Text = "Width";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::dordeLin.Properties.Resources.RedXMark32;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(15, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Image = global::dordeLin.Properties.Resources.CheckMarkGreen32;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(131, 160);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 11;
            this.btnApply.Text = "Draw";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // WindowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(231, 213);
            this.Controls.Add(this.frmJambDimensions);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnSize);
            this.Controls.Add(this.cmbbxNumberOfPanes);
            this.Controls.Add(this.optbtnDrawMultPanes);
            this.Controls.Add(this.optbtnDrawOnePane);
            this.Controls.Add(this.grphbtnPickSize);
            this.Controls.Add(this.cmbbxWidth);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.grphbtnPickHeight);
            this.Controls.Add(this.cmbbxHeight);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.grphbtnPickHeader);
            this.Controls.Add(this.cmbbxHeader);
            this.Controls.Add(this.lblHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(247, 249);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(247, 249);
            this.Name = "WindowForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Place Window";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WindowForm_FormClosed);
            this.frmJambDimensions.ResumeLayout(false);
            this.frmJambDimensions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
