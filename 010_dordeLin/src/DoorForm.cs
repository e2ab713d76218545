/*
 * Presents a dialog that collects door placement settings, restores them from the current user's
 * registry and, on a valid Draw click, writes them both back to the registry and to shared static
 * fields. The constructor fills the combo boxes and restores the radio and check states, and those
 * assignments fire the CheckedChanged handlers that enable or disable the dependent controls.
 * btnApply_Click validates the three dimension texts, sets apply, then runs the save methods in an
 * order where the jamb flag is stored before jamb width and depth read it. Closing without apply
 * zeroes doorHeight and doorWidth, so a cancelled dialog leaves zero dimensions in the shared
 * fields.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using static Common.Methods;
using static dordeLin.Methods;
using static dordeLin.OpeningDraw;
using psCommon;
using static dordeLin.JambClass;

namespace dordeLin
{
    public partial class DoorForm : Form
    {
        /// <summary>
        /// Registry path under HKEY_CURRENT_USER built from the company and software names; every
        /// load and save in this form reads or writes values in this one key.
        /// </summary>
        public static string regFolder = $"Software\\{psCommon.Methods.companyName}\\{Commands.psDrawDoorsSoftwareName}";
        private PictureBox picbx045;
        private RadioButton optbtnDrawOpening;
        private Button btnApply;
        private Button btnCancel;
        private ComboBox cmbbxHeight;
        private Label lblHeight;
        private RadioButton optbtnDrawDoor;
        private GroupBox frmDoorProperties;
        private GroupBox frmDoorSwing;
        private PictureBox picbx090;
        private RadioButton optbtn170;
        private RadioButton optbtn90;
        private RadioButton optbtn45;
        private PictureBox picbx170;
        private CheckBox chkbxDrawDoubleDoors;
        private GroupBox frmJambDimensions;
        private ComboBox cmbbxJambDepth;
        private Label lblJambDepth;
        private ComboBox cmbbxJambWidth;
        private Label lblJambWidth;
        private CheckBox chkbxDrawJambs;
        private ComboBox cmbbxWidth;
        private Label lblWidth;

        /// <summary>
        /// Order matters: InitializeComponent must run first because it creates the controls and
        /// wires the CheckedChanged handlers, so the later calls that change a Checked value also
        /// run the handlers that enable or disable the dependent controls.
        /// </summary>
        public DoorForm()
        {
            InitializeComponent();
            loadDoorHeigths();
            loadDoorWidths();
            loadJambWidths();
            loadJambDepths();
            setOpeningOrDoor();
            setDoorOpeningAngle();
            setDrawDoubleDoors();
            // Jamb state is restored through the dordeLin.Methods helper, which is given the key
            // path, the check box and both jamb combo boxes.
            dordeLin.Methods.setDrawJambs(regFolder, chkbxDrawJambs, cmbbxJambWidth, cmbbxJambDepth);
           
            // Replaces the designer's fixed caption with the title from Commands.
            Text = Commands.psDrawDoorsTitle;
        }

        //events
        private void optbtnDrawOpening_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling one radio button unchecks the other, so both handlers run;
            // manageWhatToDrawStatus reads only optbtnDrawDoor, so running it twice gives the same
            // result.
            manageWhatToDrawStatus();
        }

        private void optbtnDrawDoor_CheckedChanged(object sender, EventArgs e)
        {
            manageWhatToDrawStatus();
        }

        private void chkbxDrawJambs_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on every change of the jamb check box, including any made while the constructor
            // restores saved state.
            manageDrawJambsStatus();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without setting apply, so DoorForm_FormClosed zeroes the door dimensions.
            Close();
        }

        /// <summary>
        /// Stays false unless all three values validate in btnApply_Click; DoorForm_FormClosed uses
        /// it to tell a Draw close from Cancel or the window's close box.
        /// </summary>
        bool apply = false;
        private void btnApply_Click(object sender, EventArgs e)
        {
            // The && short-circuits, so validation stops at the first failing field, and the jamb
            // fields are checked even when jambs are turned off. If any check fails nothing is
            // saved and the form stays open.
            if (validateValue(cmbbxWidth.Text, "door width") && validateValue(cmbbxJambWidth.Text, "jamb width") && validateValue(cmbbxJambDepth.Text, "jamb depth"))
            {
                // Set before Close so that the FormClosed handler, which runs inside Close, sees
                // the apply path and keeps the saved values.
                apply = true;
                saveDoorHeights();
                saveDoorWidths();
                saveOpeningOrDoor();
                saveDoorOpeningAngle();
                saveDrawDoubleDoors();
                // Must run before saveJambWidths and saveJambDepths, which read the updated
                // drawJambs to decide between saving a value and storing zero.
                drawJambs = dordeLin.Methods.saveDrawJambs(chkbxDrawJambs, drawJambs, regFolder);
                saveJambWidths();
                saveJambDepths();
                Close();
            }
        }

        private void DoorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cancel, the close box or any other close without a successful Draw lands here; zero
            // in the fields that saveDoorHeights and saveDoorWidths fill marks that nothing was
            // applied.
            if (apply == false)
            {
                Close();
                doorHeight = 0;
                doorWidth = 0;
            }
        }

        //methods
        private void loadDoorHeigths()
        {
            // The height box is filled here even though it and its label start hidden in the
            // designer.
            loadLastFive(regFolder, cmbbxHeight, defaultDoorHeigths);
        }

        private void loadDoorWidths()
        {
            loadLastFive(regFolder, cmbbxWidth, defaultDoorWidths);
        }

        private void setOpeningOrDoor()
        {
            // Read-only open; null when the key has never been written, which falls through to the
            // Draw Door default below.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder);
            if (regKey != null)
            {
                try
                {
                    // A missing value makes GetValue return null and ToString throw, and text
                    // other than true or false makes Convert.ToBoolean throw; the empty catch
                    // swallows both and they end at the Draw Door default. Parsing ignores case,
                    // so the lowercase strings from saveOpeningOrDoor read back correctly.
                    bool drawDoor = Convert.ToBoolean(regKey.GetValue("optbtnDrawDoor").ToString());
                    if (drawDoor == true)
                    {
                        optbtnDrawOpening.Checked = false;
                        optbtnDrawDoor.Checked = true;
                        // The finally block still closes the key when returning from inside try.
                        return;
                    }
                    optbtnDrawOpening.Checked = true;
                    optbtnDrawDoor.Checked = false;
                    return;
                }

                catch
                {

                }
                finally
                {
                    regKey.Close();
                }
            }
            optbtnDrawOpening.Checked = false;
            optbtnDrawDoor.Checked = true;
        }

        private void setDoorOpeningAngle()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder);
            if (regKey != null)
            {
                //code to set door opening angle
                try
                {
                    string result = regKey.GetValue("optbtnDoorOpeningAngle").ToString();
                    // Only "090" and "170" are recognised; "045", any other text and a missing
                    // value all end at the 45-degree default after finally closes the key.
                    if (result == "090")
                    {
                        optbtn45.Checked = false;
                        optbtn90.Checked = true;
                        optbtn170.Checked = false;
                        return;
                    }
                    else if (result == "170")
                    {
                        optbtn45.Checked = false;
                        optbtn90.Checked = false;
                        optbtn170.Checked = true;
                        return;
                    }
                } catch { } finally { regKey.Close(); }
            }
            optbtn45.Checked = true;
            optbtn90.Checked = false;
            optbtn170.Checked = false;
        }

        private void setDrawDoubleDoors()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder);
            if (regKey != null)
            {
                try
                {
                    bool result = Convert.ToBoolean(regKey.GetValue("chkbxDrawDoubleDoors").ToString());
                    if (result == true)
                    {
                        chkbxDrawDoubleDoors.Checked = true;
                        return;
                    }
                }
                catch { }
                finally { regKey.Close(); }
            }
            chkbxDrawDoubleDoors.Checked = false;
        }

        private void setDrawJambs()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder);
            if (regKey != null)
            {
                try
                {
                    bool result = Convert.ToBoolean(regKey.GetValue("chkbxDrawJambs").ToString());
                    if (result == true)
                    {
                        chkbxDrawJambs.Checked = true;
                        return;
                    }
                }
                catch { }
            }
            chkbxDrawJambs.Checked = false;
        }

        private void loadJambWidths()
        {
            loadLastFive(regFolder, cmbbxJambWidth, defaultJambWidths);
        }

        private void loadJambDepths()
        {
            // Jamb depth uses the WithWallWidth helper pair for both load and save, unlike the
            // other three combo boxes.
            loadLastFiveWithWallWidth(regFolder, cmbbxJambDepth, defaultJambDepths);
        }


        private void saveDoorHeights()
        {
            // DoorForm_FormClosed resets this field to zero when the form closes without apply.
            OpeningDraw.doorHeight = dordeLin.Methods.saveLastFive(cmbbxHeight, defaultDoorHeigths, regFolder);
        }

        private void saveDoorWidths()
        {
            OpeningDraw.doorWidth = dordeLin.Methods.saveLastFive(cmbbxWidth, defaultDoorWidths, regFolder);
        }

        private void saveJambWidths()
        {
            // When jambs are off the combo box text is not saved to the registry and the shared
            // width is set to zero instead; saveJambDepths follows the same rule.
            if(drawJambs)
                jambWidth = dordeLin.Methods.saveLastFive(cmbbxJambWidth, defaultJambWidths, regFolder);
            else
                jambWidth = 0;
        }

        private void saveJambDepths()
        {
            if(drawJambs)
                jambDepth = dordeLin.Methods.saveLastFiveWithWallWidth(cmbbxJambDepth, defaultJambDepths, regFolder);
            else
                jambDepth = 0;
        }

        private void saveOpeningOrDoor()
        {
            if (optbtnDrawDoor.Checked == true)
                drawDoor = true;
            else
                drawDoor = false;

            // Opened writable and created if it does not exist yet; the null check covers a create
            // that returns null.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder, true);
            if (regKey == null)
                regKey = Registry.CurrentUser.CreateSubKey(regFolder);
            if (regKey != null)
            {
                deleteRegistrySubKeys(regKey, "optbtnDrawDoor");
                // Written as lowercase text rather than a registry boolean, which setOpeningOrDoor
                // parses back with Convert.ToBoolean.
                regKey.SetValue("optbtnDrawDoor", OpeningDraw.drawDoor ? "true" : "false");
                regKey.Close();
            }
        }

        private void saveDoorOpeningAngle()
        {
            //code to save door opening angle
            string result;
            // The three-digit strings match the comparisons in setDoorOpeningAngle; if neither 45
            // nor 90 is checked the result is "170".
            if (optbtn45.Checked == true)
                result = "045";
            else if (optbtn90.Checked == true)
                result = "090";
            else
                result = "170";

            // Set before the registry write, so the shared angle is updated even if the key cannot
            // be opened or created.
            OpeningDraw.doorOpenAngle = result;
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder, true);
            if (regKey == null)
                regKey = Registry.CurrentUser.CreateSubKey(regFolder);

            if (regKey != null)
            {
                regKey.SetValue("optbtnDoorOpeningAngle", result);
                regKey.Close();
            }
        }

        private void saveDrawDoubleDoors()
        {
            if (chkbxDrawDoubleDoors.Checked == true)
                drawDoubleDoors = true;
            else
                drawDoubleDoors = false;

            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder, true);
            if (regKey == null)
                regKey = Registry.CurrentUser.CreateSubKey(regFolder);
            if (regKey != null)
            {
                deleteRegistrySubKeys(regKey, "chkbxDrawDoubleDoors");
                regKey.SetValue("chkbxDrawDoubleDoors", drawDoubleDoors ? "true" : "false");
                regKey.Close();
            }
        }

        private void saveDrawJambs()
        {
            if (chkbxDrawJambs.Checked == true)
                drawJambs = true;
            else
                drawJambs = false;

            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder, true);
            if (regKey == null)
                regKey = Registry.CurrentUser.CreateSubKey(regFolder);
            if (regKey != null)
            {
                deleteRegistrySubKeys(regKey, "doorDrawJambs");
                regKey.SetValue("doorDrawJambs", drawJambs ? "true" : "false");
            }
        }

        private void manageWhatToDrawStatus()
        {
            //manage status of control if drawing openings only

            if (optbtnDrawDoor.Checked == true)
            {
                // Disabling a GroupBox also disables the controls inside it, so drawing only an
                // opening disables swing angle, double doors and every jamb control, including the
                // jamb check box.
                frmDoorProperties.Enabled = true;
                frmJambDimensions.Enabled = true;

                // Swing pictures switch between the dr045, dr090, dr170 images and their
                // g-suffixed counterparts to follow the enabled state.
                picbx045.Image = Properties.Resources.dr045;
                picbx090.Image = Properties.Resources.dr090;
                picbx170.Image = Properties.Resources.dr170;
            }
            else
            {
                frmDoorProperties.Enabled = false;
                frmJambDimensions.Enabled = false;

                picbx045.Image = Properties.Resources.dr045g;
                picbx090.Image = Properties.Resources.dr090g;
                picbx170.Image = Properties.Resources.dr170g;
            }
        }

        private void manageDrawJambsStatus()
        {
            // Only the jamb labels and combo boxes change here; the check box itself stays enabled
            // unless manageWhatToDrawStatus disables the whole group.
            if (chkbxDrawJambs.Checked == true)
            {
                lblJambWidth.Enabled = true;
                cmbbxJambWidth.Enabled = true;
                lblJambDepth.Enabled = true;
                cmbbxJambDepth.Enabled = true;
            }
            else
            {
                lblJambWidth.Enabled = false;
                cmbbxJambWidth.Enabled = false;
                lblJambDepth.Enabled = false;
                cmbbxJambDepth.Enabled = false;
            }
        }
    }
}
