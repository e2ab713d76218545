/*
 * Runs a click-driven keypad that builds a distance and an angle string and returns them as one
 * relative polar entry. Each click appends one token to a per-field array, rebuilds that field's
 * text from the array, and re-checks whether Apply may be enabled. Backspace removes the last
 * token, so a fraction, dash or saved entry is removed whole. On Apply, any value not among the
 * entries passed to the constructor is put at the head of a recent list of up to 25 and stored
 * through Common.Methods.saveLast. The caller then reads passBackString once DialogResult is OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using nordeTix;

namespace nordeTix
{
    public partial class distanceInputForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// Entries handed in by the caller; they fill the saved list and decide on Apply whether
        /// the typed distance is new and must be stored.
        /// </summary>
        public string[] previousDistanceValues = new string[] { };
        /// <summary>
        /// One element per click or saved pick, in order; the shown text is always the plain
        /// concatenation of these elements.
        /// </summary>
        public string[] clickedDistanceValues = new string[] { };
        public string distancePassBackString = "";
        public string[] previousAngleValues = new string[] { };
        public string[] clickedAngleValues = new string[] { };
        public string anglePassBackString = "";
        public string passBackString = "";

        /// <summary>
        /// Either array may be null, in which case its saved list simply starts empty.
        /// </summary>
        public distanceInputForm(string[] _previousDistanceValues, string[] _previousAngleValues)
        {

            InitializeComponent();

            previousDistanceValues = _previousDistanceValues;
            clickedDistanceValues = new string[] { };
            distancePassBackString = "";

            //add that to text box
            this.txtBxDistance.Text = distancePassBackString;
            if (previousDistanceValues != null) this.lstBxDSaved.Items.AddRange(previousDistanceValues); //repopulate last used distances

            previousAngleValues = _previousAngleValues;
            clickedAngleValues = new string[] { };
            anglePassBackString = "";

            //add that to text box
            this.txtBxAngle.Text = anglePassBackString;
            if (previousAngleValues != null) this.lstBxASaved.Items.AddRange(previousAngleValues); //repopulate last used angles

            // Both text boxes are empty at this point, so Apply must start disabled.
            applyDisable();
        }

        //distances
        private void btnD01_Click(object sender, EventArgs e) { buildDistanceString("1"); }
        private void btnD02_Click(object sender, EventArgs e) { buildDistanceString("2"); }
        private void btnD03_Click(object sender, EventArgs e) { buildDistanceString("3"); }
        private void btnD04_Click(object sender, EventArgs e) { buildDistanceString("4"); }
        private void btnD05_Click(object sender, EventArgs e) { buildDistanceString("5"); }
        private void btnD06_Click(object sender, EventArgs e) { buildDistanceString("6"); }
        private void btnD07_Click(object sender, EventArgs e) { buildDistanceString("7"); }
        private void btnD08_Click(object sender, EventArgs e) { buildDistanceString("8"); }
        private void btnD09_Click(object sender, EventArgs e) { buildDistanceString("9"); }
        private void btnD00_Click(object sender, EventArgs e) { buildDistanceString("0"); }
        /// <summary>
        /// Separators and unit marks are appended with no check on order; whether the result is
        /// usable is judged only by the parse in shouldApplyBeEnabled.
        /// </summary>
        private void btnDPoint_Click(object sender, EventArgs e) { buildDistanceString("."); }
        private void btnDComma_Click(object sender, EventArgs e) { buildDistanceString(","); }
        private void btnDDash_Click(object sender, EventArgs e) { buildDistanceString("-"); }
        private void btnDFeet_Click(object sender, EventArgs e) { buildDistanceString("'"); }
        private void btnDInch_Click(object sender, EventArgs e) { buildDistanceString("\""); }
        private void btnDBackspace_Click(object sender, EventArgs e)
        {
            // On an empty array the resize is skipped, and the loop below just rebuilds an empty
            // string.
            if (clickedDistanceValues.Length != 0) clickedDistanceValues = (string[])Common.Methods.ResizeArray(clickedDistanceValues, clickedDistanceValues.Length - 1);

            //reset the string
            distancePassBackString = "";

            //build a string by iterating over the array
            for (Int32 i = 0; i < clickedDistanceValues.Length; i++) distancePassBackString = String.Format("{0}{1}", distancePassBackString, clickedDistanceValues[i]);

            //add that to text box
            this.txtBxDistance.Text = distancePassBackString;
            applyShouldApplyBeEnabled();
        }

        /// <summary>
        /// Fractions go through buildDistanceStringFraction, which may insert a "-" before the
        /// fraction.
        /// </summary>
        private void btnD18_Click(object sender, EventArgs e) { buildDistanceStringFraction("1/8"); }
        private void btnD14_Click(object sender, EventArgs e) { buildDistanceStringFraction("1/4"); }
        private void btnD38_Click(object sender, EventArgs e) { buildDistanceStringFraction("3/8"); }
        private void btnD12_Click(object sender, EventArgs e) { buildDistanceStringFraction("1/2"); }
        private void btnD58_Click(object sender, EventArgs e) { buildDistanceStringFraction("5/8"); }
        private void btnD34_Click(object sender, EventArgs e) { buildDistanceStringFraction("3/4"); }
        private void btnD78_Click(object sender, EventArgs e) { buildDistanceStringFraction("7/8"); }
        /// <summary>
        /// These append only the denominator, so the digits already typed become the numerator: "3"
        /// then n/16 gives "3/16", and "5-3" then n/16 gives "5-3/16".
        /// </summary>
        private void btnDN16_Click(object sender, EventArgs e) { buildDistanceString("/16"); }
        private void btnDN32_Click(object sender, EventArgs e) { buildDistanceString("/32"); }

        private void lstBxDSaved_SelectedIndexChanged(object sender, EventArgs e)
        {
            clickedDistanceValues = (string[])Common.Methods.ResizeArray(clickedDistanceValues, clickedDistanceValues.Length + 1);
            // The whole saved entry becomes one token appended after what is typed: picking "5'"
            // after typing "1" gives "15'", and one backspace removes the "5'" again.
            clickedDistanceValues[clickedDistanceValues.Length - 1] = lstBxDSaved.Items[lstBxDSaved.SelectedIndex].ToString();

            //reset the string
            distancePassBackString = "";

            //build a string by iterating over the array
            for (Int32 i = 0; i < clickedDistanceValues.Length; i++) distancePassBackString = String.Format("{0}{1}", distancePassBackString, clickedDistanceValues[i]);

            //add that to text box
            this.txtBxDistance.Text = distancePassBackString;
            applyShouldApplyBeEnabled();
        }


        //angles
        private void btnA01_Click(object sender, EventArgs e) { buildAngleString("1"); }
        private void btnA02_Click(object sender, EventArgs e) { buildAngleString("2"); }
        private void btnA03_Click(object sender, EventArgs e) { buildAngleString("3"); }
        private void btnA04_Click(object sender, EventArgs e) { buildAngleString("4"); }
        private void btnA05_Click(object sender, EventArgs e) { buildAngleString("5"); }
        private void btnA06_Click(object sender, EventArgs e) { buildAngleString("6"); }
        private void btnA07_Click(object sender, EventArgs e) { buildAngleString("7"); }
        private void btnA08_Click(object sender, EventArgs e) { buildAngleString("8"); }
        private void btnA09_Click(object sender, EventArgs e) { buildAngleString("9"); }
        private void btnA00_Click(object sender, EventArgs e) { buildAngleString("0"); }

        private void btnAPoint_Click(object sender, EventArgs e) { buildAngleString("."); }
        /// <summary>
        /// Appends the same "0" token as btnA00_Click.
        /// </summary>
        private void btnA000_Click(object sender, EventArgs e) { buildAngleString("0"); }
        /// <summary>
        /// Preset angles are appended, not substituted: pressing 90 after typing "1" gives "190".
        /// </summary>
        private void btnA045_Click(object sender, EventArgs e) { buildAngleString("45"); }
        private void btnA090_Click(object sender, EventArgs e) { buildAngleString("90"); }
        private void btnA135_Click(object sender, EventArgs e) { buildAngleString("135"); }
        private void btnA180_Click(object sender, EventArgs e) { buildAngleString("180"); }
        private void btnA225_Click(object sender, EventArgs e) { buildAngleString("225"); }
        private void btnA270_Click(object sender, EventArgs e) { buildAngleString("270"); }
        private void btnA315_Click(object sender, EventArgs e) { buildAngleString("315"); }

        private void btnABackspace_Click(object sender, EventArgs e)
        {
            // Drops one whole token, so a preset such as "135" disappears in a single backspace.
            if (clickedAngleValues.Length != 0) clickedAngleValues = (string[])Common.Methods.ResizeArray(clickedAngleValues, clickedAngleValues.Length - 1);

            //reset the string
            anglePassBackString = "";

            //build a string by iterating over the array
            for (Int32 i = 0; i < clickedAngleValues.Length; i++) anglePassBackString = String.Format("{0}{1}", anglePassBackString, clickedAngleValues[i]);

            //add that to text box
            this.txtBxAngle.Text = anglePassBackString;
            applyShouldApplyBeEnabled();
        }

        private void lstBxASaved_SelectedIndexChanged(object sender, EventArgs e)
        {
            clickedAngleValues = (string[])Common.Methods.ResizeArray(clickedAngleValues, clickedAngleValues.Length + 1);
            // As with distances, the saved angle is one token appended to the current text.
            clickedAngleValues[clickedAngleValues.Length - 1] = lstBxASaved.Items[lstBxASaved.SelectedIndex].ToString();

            //reset the string
            anglePassBackString = "";

            //build a string by iterating over the array
            for (Int32 i = 0; i < clickedAngleValues.Length; i++) anglePassBackString = String.Format("{0}{1}", anglePassBackString, clickedAngleValues[i]);

            //add that to text box
            this.txtBxAngle.Text = anglePassBackString;
            applyShouldApplyBeEnabled();
        }


        //bottom buttons            
        private void grphbtnApply_Click(object sender, EventArgs e)
        {
            //get the distance text box and save it if previously unsaved
            string tempDistancePassback = this.txtBxDistance.Text;
            // Compares against the array passed to the constructor, not the list box; a value
            // already in it is not saved again and its place in the stored order stays the same.
            if (previousDistanceValues == null || !previousDistanceValues.Contains(tempDistancePassback))
            {
                // At most 25 entries are kept: the new value plus up to 24 from the list.
                string[] values = new string[25];
                Int32 filledCount = 0;

                //set first string to this distance
                values[filledCount] = tempDistancePassback;
                filledCount++;

                //repopulate values, skipping duplicates
                for (Int32 i = 0; i < this.lstBxDSaved.Items.Count; i++)
                {
                    String temp = this.lstBxDSaved.Items[i].ToString();
                    // Once all 25 slots are filled, the rest of the list is dropped.
                    if (filledCount == values.Count()) break;
                    // Contains also scans the still-null slots, so it finds only real matches; a
                    // repeated list entry is kept once.
                    if (!values.Contains(temp)) { values[filledCount] = temp; filledCount++; } //only add to list if not there
                }

                // Joins the filled slots with ";": a new "5'" with the list ["3'", "4'"] gives
                // "5';3';4'".
                string joinedValues = values[0];
                for (int i = 1; i < values.Count(); i++)
                {
                    // Slots are filled from the front, so the first null marks the end of the
                    // data.
                    if (values[i] == null) break;
                    joinedValues = (String.Format("{0};{1}", joinedValues, values[i]));
                }

                // Only the stored value changes; this form's list box is left as it was.
                Common.Methods.saveLast(DistanceInput.regFolder, DistanceInput.distanceRegistryName, joinedValues);
            }

            //get the angle text box and save it if previously unsaved
            string tempAnglePassback = this.txtBxAngle.Text;
            // Same new-entry, cap and join steps as for distances, stored under the angle name.
            if (previousAngleValues == null || !previousAngleValues.Contains(tempAnglePassback))
            {
                string[] values = new string[25];
                Int32 filledCount = 0;

                //set first string to this angle
                values[filledCount] = tempAnglePassback;
                filledCount++;

                //repopulate values, skipping duplicates
                for (Int32 i = 0; i < this.lstBxASaved.Items.Count; i++)
                {
                    String temp = this.lstBxASaved.Items[i].ToString();
                    if (filledCount == values.Count()) break;
                    if (!values.Contains(temp)) { values[filledCount] = temp; filledCount++; } //only add to list if not there
                }

                string joinedValues = values[0];
                for (int i = 1; i < values.Count(); i++)
                {
                    if (values[i] == null) break;
                    joinedValues = (String.Format("{0};{1}", joinedValues, values[i]));
                }

                Common.Methods.saveLast(DistanceInput.regFolder, DistanceInput.angleRegistryName, joinedValues);
            }

            // AutoCAD reads "@distance<angle" as a point relative to the last one: "5'" and "90"
            // give "@5'<90".
            this.passBackString = String.Format("@{0}<{1}", tempDistancePassback, tempAnglePassback);

            // Setting DialogResult before Close tells the caller of ShowDialog that passBackString
            // is filled.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void grphbtnCancel_Click(object sender, EventArgs e)
        {
            // passBackString is left empty on this path.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void applyDisable()
        {
            this.grphbtnApply.Enabled = false;
            // Resets the colour to the form's own, so the disabled look matches the background.
            this.grphbtnApply.BackColor = this.BackColor;
        }

        private void applyEnable()
        {
            this.grphbtnApply.Enabled = true;
            // The green marks that the current pair of values passed shouldApplyBeEnabled.
            this.grphbtnApply.BackColor = Color.DarkSeaGreen;
        }

        private void applyShouldApplyBeEnabled()
        {
            // Called after every token added, so the button follows the text after each click.
            if (shouldApplyBeEnabled()) applyEnable();
            else applyDisable();
        }
        private void buildDistanceString(String v)
        {
            // Grows the array by one slot and writes the token into the new last slot.
            clickedDistanceValues = (string[])Common.Methods.ResizeArray(clickedDistanceValues, clickedDistanceValues.Length + 1);
            clickedDistanceValues[clickedDistanceValues.Length - 1] = v;

            //reset the string
            distancePassBackString = "";

            //build a string by iterating over the array
            for (Int32 i = 0; i < clickedDistanceValues.Length; i++) distancePassBackString = String.Format("{0}{1}", distancePassBackString, clickedDistanceValues[i]);

            //add that to text box
            this.txtBxDistance.Text = distancePassBackString;
            // Must run after the text box is set, because shouldApplyBeEnabled reads the text
            // boxes, not the arrays.
            applyShouldApplyBeEnabled();
        }

        private void buildDistanceStringFraction(String v)
        {
            // A dash goes between a whole number and a fraction: "5" then 1/2 gives tokens
            // ["5","-","1/2"] shown as "5-1/2". With nothing typed, or right after a "-", no extra
            // dash is added, so 1/2 alone gives "1/2".
            if (clickedDistanceValues.Length != 0 && clickedDistanceValues.Last() != "-")
            {
                clickedDistanceValues = (string[])Common.Methods.ResizeArray(clickedDistanceValues, clickedDistanceValues.Length + 1);
                clickedDistanceValues[clickedDistanceValues.Length - 1] = "-";
            }
            buildDistanceString(v);
        }

        private void buildAngleString(String v)
        {
            // Grows the angle array by one slot and writes the token into the new last slot.
            clickedAngleValues = (string[])Common.Methods.ResizeArray(clickedAngleValues, clickedAngleValues.Length + 1);
            clickedAngleValues[clickedAngleValues.Length - 1] = v;

            //reset the string
            anglePassBackString = "";

            //build a string by iterating over the array
            for (Int32 i = 0; i < clickedAngleValues.Length; i++) anglePassBackString = String.Format("{0}{1}", anglePassBackString, clickedAngleValues[i]);

            //add that to text box
            this.txtBxAngle.Text = anglePassBackString;
            // Re-checked here too, since Apply needs both fields to be filled.
            applyShouldApplyBeEnabled();
        }

        private bool shouldApplyBeEnabled()
        {

            //need to both be valid strings

            bool _r = false;

            string dist = this.txtBxDistance.Text;
            string ang = this.txtBxAngle.Text;
            // An empty field in either box keeps Apply disabled without attempting a parse.
            if (dist.Length > 0 && ang.Length > 0)
            {
                try
                {
                    // Both strings go through the same parser, and any exception it throws leaves
                    // the result false, so text that does not parse (for example "5--") never
                    // enables Apply.
                    double d = Methods.DistanceStringTo(dist);
                    double a = Methods.DistanceStringTo(ang);
                    // The angle only has to parse; its value, zero included, is not tested. A
                    // distance of zero or less keeps Apply disabled.
                    if (d > 0) _r = true; //any positive distance will do
                }
                catch { }
            }

            return _r;

        }

    }
}
