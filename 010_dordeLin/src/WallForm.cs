/*
 * Collects wall-drawing settings (thickness, height, justification, end caps, breaking at
 * intersections and a pick radius) and hands them to the static Wall fields. On Load, each control
 * is filled from values stored under the current user's registry key Wall.regFolder. The thickness
 * list merges the last stored user values with Wall.defaultWallWidths and adds a size label to
 * each known standard value. Draw validates the thickness, writes every setting to both the
 * registry and Wall, sets apply and closes. Any close without a successful Draw resets
 * Wall.wallWidth and Wall.wallHeight to 0.0.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using nordeTix;
using DB = Autodesk.AutoCAD.DatabaseServices;
using layerTools;
using Microsoft.Win32;
using psCommon;
using dordeLin;

namespace dordeLin
{
    public partial class WallForm : Form
    {
        public WallForm()
        {
            // Creates the controls and wires the Load, FormClosed and button handlers, so it must
            // run before any control is touched.
            InitializeComponent();
        }

        private void WallForm_Load(object sender, EventArgs e)
        {
            loadWallWidths();
            // The height combo is hidden in the designer, but it is still loaded here and saved on
            // Draw through the shared helpers, so its stored value carries over between uses.
            Methods.loadWallHeights(Wall.regFolder, cmbbxHeight, null);
            loadWallJusification();
            loadWallEndCaps();
            loadBreakAtIntersections();

            // The title comes from Commands rather than the designer text.
            this.Text = Commands.psDrawWallsTitle;
        }

        /// <summary>
        /// The radius label and trackbar are only disabled, never cleared, so the trackbar value is
        /// saved whether or not breaking is on.
        /// </summary>
        private void chkbxBreak_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxBreak.Checked)
            {
                lblAdjacentWallLocatorRadius.Enabled = true;
                trkBrPickSize.Enabled = true;
            }
            else
            {
                lblAdjacentWallLocatorRadius.Enabled = false;
                trkBrPickSize.Enabled = false;
            }
        }

        private void WallForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // FormClosed also runs after Draw's own Close call; the apply flag is what tells a
            // Draw apart from the title-bar close button or Escape.
            if (!apply)
            {
                this.Close();
                Wall.wallWidth = 0.0;
                Wall.wallHeight = 0.0;
            }
        }

        /// <summary>
        /// Cancel's Close also raises FormClosed, which resets the same two fields again because
        /// apply is still false.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            Wall.wallWidth = 0.0;
            Wall.wallHeight = 0.0;
        }

        /// <summary>
        /// Set only by a Draw that passes validation; read by WallForm_FormClosed.
        /// </summary>
        bool apply = false;
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Validation runs on the raw combo text, size label included; when it fails, nothing
            // is saved and the form stays open.
            if (Methods.validateValue(cmbbxWidth.Text, "wall thickness"))
            {
                apply = true;
                // Each save method writes its own Wall field. Close comes last so that FormClosed
                // already sees apply as true.
                saveWallWidths();
                Methods.saveWallHeights(Wall.regFolder, cmbbxHeight);
                saveWallJusification();
                saveWallEndCaps();
                saveBreakAtIntersections();

                this.Close();
            }
        }

        //READ AND WRITE REGISTRY VALUES
        private void loadWallWidths()
        {
            // PREVIOUS USER ENTERED VALUES (LAST 5)
            string[] vLast05Strings = Common.Methods.readLast05(Wall.regFolder, "cmbbxWidth");

            // USER VALUES ARE STRINGS, CONVERT THEM TO DOUBLE
            double[] vLast05Doubles = new double[vLast05Strings.Length];
            for (int i = 0; i < vLast05Strings.Length; i++)
                vLast05Doubles[i] = Convert.ToDouble(vLast05Strings[i]);

            // WE CAN ALSO HAVE USER ENTERED VALUES OF IN THE DEFAULT ARRAY
            double[] vUserDoubles = new double[0];
            // Copies the stored values in their stored order, so they come before any default in
            // the list.
            foreach (double vDouble in vLast05Doubles)
            {
                vUserDoubles = (double[])Common.Methods.ResizeArray(vUserDoubles, vUserDoubles.Length + 1);
                vUserDoubles[vUserDoubles.Length - 1] = vDouble;
            }

            // A default is appended only when no stored value equals it exactly. For example,
            // stored {4.5} with defaults {4.5, 6} gives {4.5, 6}.
            for (int i = 0; i < Wall.defaultWallWidths.Length; i++)
                if (!vUserDoubles.Contains(Wall.defaultWallWidths[i]))
                {
                    vUserDoubles = (double[])Common.Methods.ResizeArray(vUserDoubles, vUserDoubles.Length + 1);
                    vUserDoubles[vUserDoubles.Length - 1] = Wall.defaultWallWidths[i];
                }

            string[] vDisplayStrings = new string[vUserDoubles.Length];

            // NOW WE HAVE TO TAKE EACH OF THESE DOUBLES TO A STRING
            // BUT WITH THE RIGHT UNITS DEPENDING ON WHAT UNITS WE ARE IN
            for (int i = 0; i < vUserDoubles.Length; i++)
            {
                // ToDistance formats the value in the drawing's units. Only the first matching
                // size array adds a label, checked in the order: half-inch drywall, five-eighth
                // drywall, then 4-, 6- and 8-inch block.
                string vWidth = nordeTix.Methods.ToDistance(vUserDoubles[i]);
                if (Wall.halfInchDrywall.Contains(vUserDoubles[i]))
                    vWidth = vWidth + Wall.halfInchDrywallLabel;
                else if (Wall.fiveEighthDrywall.Contains (vUserDoubles [i]))
                    vWidth = vWidth + Wall.fiveEighthDrywallLabel;
                else if (Wall.fourInchBlock.Contains (vUserDoubles [i]))
                    vWidth = vWidth + Wall.fourInchBlockLabel;
                else if (Wall.sixInchBlock.Contains (vUserDoubles [i]))
                    vWidth = vWidth + Wall.sixInchBlockLabel;
                else if (Wall.eightInchBlock.Contains (vUserDoubles [i]))
                    vWidth = vWidth + Wall.eightInchBlockLabel;

                vDisplayStrings [i] = vWidth;
            }

            // ADD THESE STRINGS TO THE COMBO BOX
            cmbbxWidth.Items.AddRange(vDisplayStrings);

            // AND SET THE DEFAULT TO BE THE FIRST ONE
            cmbbxWidth.SelectedIndex = 0;
        }

        /// <summary>
        /// A missing rdBtnJustify value makes GetValue return null, which Convert.ToInt16 turns
        /// into 0 (Left). Stored values are strings "0" to "2": 0 is Left, 1 is Center, 2 is Right,
        /// and any other number also gives Left.
        /// </summary>
        private void loadWallJusification()
        {
            // SEE FOR SAVED VALUES IN REGISTRY
            RegistryKey vRegKey = Registry.CurrentUser.OpenSubKey(Wall.regFolder);
            if (vRegKey != null)
            {
                int vUL = Convert.ToInt16(vRegKey.GetValue("rdBtnJustify"));

                switch (vUL)
                {
                    case 0:
                        rdBtnJustifyLeft.Checked = true;
                        break;
                    case 1:
                        rdBtnJustifyCenter.Checked = true;
                        break;
                    case 2:
                        rdBtnJustifyRight.Checked = true;
                        break;
                    default:
                        rdBtnJustifyLeft.Checked = true;
                        break;
                }
                vRegKey.Close();
            }
            else
                // FIRST TIME USING THIS FORM
                rdBtnJustifyLeft.Checked = true;
        }

        /// <summary>
        /// Uses the codes written by saveWallEndCaps: 0 None, 1 Start, 2 End, 3 Both, 4 Auto. A
        /// missing or unknown value gives None.
        /// </summary>
        private void loadWallEndCaps()
        {
            // SEE FOR SAVED VALUES IN REGISTRY
            RegistryKey vRegKey = Registry.CurrentUser.OpenSubKey(Wall.regFolder);
            if (vRegKey != null)
            {
                int vUL = Convert.ToInt16(vRegKey.GetValue("rdBtnEndCaps"));

                switch (vUL)
                {
                    case 0:
                        rdBtnEndCapNone.Checked = true;
                        break;
                    case 1:
                        rdBtnEndCapStart.Checked = true;
                        break;
                    case 2:
                        rdBtnEndCapEnd.Checked = true;
                        break;
                    case 3:
                        rdBtnEndCapBoth.Checked = true;
                        break;
                    case 4:
                        rdBtnEndCapAuto.Checked = true;
                        break;
                    default:
                        rdBtnEndCapNone.Checked = true;
                        break;
                }
                vRegKey.Close();
            }
            else
                // FIRST TIME USING THIS FORM
                rdBtnEndCapNone.Checked = true;
        }

        /// <summary>
        /// Only a stored 1 checks the box. A missing trkBrPickSize reads as 0, and TrackBar.Value
        /// throws if a value falls outside the trackbar's Minimum to Maximum range. On first use
        /// the trackbar keeps its designer value.
        /// </summary>
        private void loadBreakAtIntersections()
        {
            // SEE FOR SAVED VALUES IN REGISTRY
            RegistryKey vRegKey = Registry.CurrentUser.OpenSubKey(Wall.regFolder);
            if (vRegKey != null)
            {
                int vUL = Convert.ToInt16(vRegKey.GetValue("chkbxBreak"));

                if (vUL == 1)
                    chkbxBreak.Checked = true;
                else
                    chkbxBreak.Checked = false;

                int vSize = Convert.ToInt16(vRegKey.GetValue("trkBrPickSize"));

                trkBrPickSize.Value = vSize;
                vRegKey.Close();
            }
            else
                // FIRST TIME USING THIS FORM
                chkbxBreak.Checked = true;
        }
        /// <summary>
        /// Builds the list of values to remember. The typed thickness goes first when it parses
        /// above 0, followed by every combo item that is not a standard labelled size. Example:
        /// typed 7.25 with items "3" and a labelled block size gives {7.25, 3}. The typed value can
        /// also appear again through the items.
        /// </summary>
        private void saveWallWidths()
        {
            // SAVE THE USER-ENTERED WALL WIDTH
            double vWidth = 0.0;
            double[] vLast05 = new double[0];
            string x = cmbbxWidth.Text;

            x = removeWallWidthSuffix(x);
            vWidth = nordeTix.Methods.DistanceStringTo(x);

            // A parsed width of 0 or less neither updates Wall.wallWidth nor becomes the first
            // saved entry.
            if (vWidth > 0.0)
            {
                // SAVE THIS AS THE GLOBAL wallWidth
                Wall.wallWidth = vWidth;

                // ADD THIS VALUE TO THE LAST 05
                vLast05 = (double[])Common.Methods.ResizeArray(vLast05, vLast05.Length + 1);
                vLast05[vLast05.Length - 1] = vWidth;
            }

            for (int i = 0; i < cmbbxWidth.Items.Count; i++)
            {
                x = cmbbxWidth.Items[i].ToString();
                double vOtherValue = getUserWallWidth(x);
                // Standard sizes return -1.0 and are left out. They come back from
                // Wall.defaultWallWidths on the next load, so only custom values take up the
                // remembered slots.
                if (vOtherValue > 0.0)
                {
                    // A NEW USER ENTERED VALUE - ADD IT TO LAST05
                    vLast05 = (double[])Common.Methods.ResizeArray(vLast05, vLast05.Length + 1);
                    vLast05[vLast05.Length - 1] = vOtherValue;
                }
            }

            // PUT THESE VALUES INTO A STRING ARRAY
            string[] vStrings = new string[vLast05.Length];

            for (int i = 0; i < vLast05.Length; i++)
                vStrings[i] = vLast05[i].ToString();

            // The first entry is passed as the current value: the typed width when it was
            // positive, otherwise the first custom item.
            if (vStrings != null && vStrings.Count() > 0)
                Common.Methods.saveLast05(Wall.regFolder, "cmbbxWidth", vStrings[0], vStrings);
        }

        /// <summary>
        /// Removes at most one label, the first that matches in the if-chain; text ending in no
        /// known label is returned unchanged.
        /// </summary>
        public static string removeWallWidthSuffix(string x)
        {
            if (x.EndsWith(Wall.halfInchDrywallLabel))
                x = x.Substring(0, x.Length - Wall.halfInchDrywallLabel.Length);
            else if (x.EndsWith(Wall.fiveEighthDrywallLabel))
                x = x.Substring(0, x.Length - Wall.fiveEighthDrywallLabel.Length);
            else if (x.EndsWith(Wall.fourInchBlockLabel))
                x = x.Substring(0, x.Length - Wall.fourInchBlockLabel.Length);
            else if (x.EndsWith(Wall.sixInchBlockLabel))
                x = x.Substring(0, x.Length - Wall.sixInchBlockLabel.Length);
            else if (x.EndsWith(Wall.eightInchBlockLabel))
                x = x.Substring(0, x.Length - Wall.eightInchBlockLabel.Length);

            return x;
        }

        private double getUserWallWidth(string x)
        {
            x = removeWallWidthSuffix(x);

            double vDouble = nordeTix.Methods.DistanceStringTo(x);

            // Returns the parsed value only if it is in none of the five standard size arrays. The
            // -1.0 sentinel, like a parse result of 0, fails the caller's > 0 test.
            if (!Wall.halfInchDrywall.Contains(vDouble)
                && !Wall.fiveEighthDrywall.Contains(vDouble)
                && !Wall.fourInchBlock.Contains(vDouble)
                && !Wall.sixInchBlock.Contains(vDouble)
                && !Wall.eightInchBlock.Contains(vDouble))
                return vDouble;
            else
                return -1.0;
        }

        private void saveWallJusification()
        {
            // The key is opened writable, but if it does not exist, neither the registry nor
            // Wall.wallJustification is updated.
            RegistryKey vRegKey = Registry.CurrentUser.OpenSubKey(Wall.regFolder, true);
            if (vRegKey != null)
            {
                int vSelection = -1;

                if (rdBtnJustifyLeft.Checked == true)
                    vSelection = 0;
                else if (rdBtnJustifyCenter.Checked == true)
                    vSelection = 1;
                else if (rdBtnJustifyRight.Checked == true)
                    vSelection = 2;

                if (vSelection >= 0)
                {
                    // SAVE THIS AS THE GLOBAL wallJustification
                    Wall.wallJustification = vSelection;

                    // Uses the same 0 to 2 codes that loadWallJusification reads back.
                    vRegKey.SetValue("rdBtnJustify", vSelection.ToString());
                }
                vRegKey.Close();

            }
        }

        private void saveWallEndCaps()
        {
            // As with justification, a missing key leaves both the registry and Wall.wallEndCap
            // untouched.
            RegistryKey vRegKey = Registry.CurrentUser.OpenSubKey(Wall.regFolder, true);
            if (vRegKey != null)
            {
                int vSelection = -1;

                if (rdBtnEndCapNone.Checked == true)
                    vSelection = 0;
                else if (rdBtnEndCapStart.Checked == true)
                    vSelection = 1;
                else if (rdBtnEndCapEnd.Checked == true)
                    vSelection = 2;
                else if (rdBtnEndCapBoth.Checked == true)
                    vSelection = 3;
                else if (rdBtnEndCapAuto.Checked == true)
                    vSelection = 4;

                if (vSelection >= 0)
                {
                    // SAVE THIS AS THE GLOBAL wallEndCap
                    Wall.wallEndCap = vSelection;

                    // Uses the 0 to 4 codes that loadWallEndCaps maps back to the radio buttons.
                    vRegKey.SetValue("rdBtnEndCaps", vSelection.ToString());
                }
                vRegKey.Close();

            }
        }

        private void saveBreakAtIntersections()
        {
            // SAVE THE VALUES FOR BREAKING AT INTERSECTIONS
            Wall.wallIntersections = chkbxBreak.Checked;
            // Both Wall fields are set before the key is opened, so unlike justification and end
            // caps they update even when the registry key is missing.
            Wall.wallPickSize = trkBrPickSize.Value;

            RegistryKey vRegKey = Registry.CurrentUser.OpenSubKey(Wall.regFolder, true);
            if (vRegKey != null)
            {
                int vSelection = -1;

                if (chkbxBreak.Checked == true)
                    vSelection = 1;
                else
                    vSelection = 0;

                // vSelection is always 0 or 1 at this point, so this test always passes.
                if (vSelection >= 0)
                    vRegKey.SetValue("chkbxBreak", vSelection.ToString());

                // The trackbar value is saved whatever the checkbox state, which lets
                // loadBreakAtIntersections restore it either way.
                vRegKey.SetValue("trkBrPickSize", trkBrPickSize.Value.ToString());
                vRegKey.Close();
            }

        }

    }
}
