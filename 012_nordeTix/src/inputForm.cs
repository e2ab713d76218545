/*
 * Collects keypad clicks into an ordered list of text tokens and shows their concatenation in a
 * read-only box, which is also kept in the public passBackString field. Digit, symbol, angle and
 * fraction buttons each append one token through buildDistanceString, Backspace drops the last
 * token, and picking a saved entry appends that whole entry as one token. Apply, or
 * double-clicking a saved entry, writes a semicolon-joined recent list through
 * Common.Methods.saveLast with the new or chosen entry first, then closes with DialogResult.OK.
 * Cancel closes with DialogResult.Cancel and saves nothing.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.EditorInput;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace nordeTix
{
    public class inputForm : Form
    {
        /// <summary>
        /// previousValues may be null; the saved list then starts empty, and the field holds null
        /// instead of the empty array from its initializer.
        /// </summary>
        public inputForm(string[] _previousValues)
        {
            InitializeComponent();

            this.previousValues = _previousValues;
            this.clickedValues = new string[0];

            this.passBackString = "";
            txtBxPassBack.Text = this.passBackString;

            if (this.previousValues != null)
            {
                lstBxDSaved.Items.AddRange(this.previousValues);
            }
        }

        /// <summary>
        /// Entries shown in the saved list, in the order given; Apply checks the current text
        /// against this array, not against the list box.
        /// </summary>
        public string[] previousValues = new string[0];
        /// <summary>
        /// One element per click, so a multi-character preset such as "&lt;135" or a whole saved
        /// entry is a single element and one Backspace removes it.
        /// </summary>
        public string[] clickedValues = new string[0];

        /// <summary>
        /// Rebuilt from clickedValues and copied to txtBxPassBack after every change, so the two
        /// always show the same text.
        /// </summary>
        public string passBackString = "";

        private IContainer components = null;

        private void btn01_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("1");
        }
        private void btn02_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("2");
        }
        private void btn03_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("3");
        }
        private void btn04_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("4");
        }
        private void btn05_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("5");
        }
        private void btn06_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("6");
        }
        private void btn07_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("7");
        }
        private void btn08_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("8");
        }
        private void btn09_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("9");
        }
        private void btn00_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("0");
        }
        private void btnDPoint_Click(object sender, EventArgs e)
        {
            this.buildDistanceString(".");
        }
        private void btnDComma_Click(object sender, EventArgs e)
        {
            this.buildDistanceString(",");
        }
        private void btnDDash_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("-");
        }
        private void btnAtSign_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("@");
        }
        private void btnForwardslash_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("/");
        }
        private void btnLessThan_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("<");
        }
        private void btnDFeet_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("'");
        }
        private void btnDInch_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("\"");
        }
        /// <summary>
        /// Removes the last token, not the last character: tokens "1","2","&lt;45" show "12&lt;45"
        /// and become "12" after one press. With no tokens it only redraws an empty string.
        /// </summary>
        private void btnDBackspace_Click(object sender, EventArgs e)
        {
            if (this.clickedValues.Length > 0)
            {
                this.clickedValues = (string[])Common.Methods.ResizeArray(this.clickedValues, this.clickedValues.Length - 1);
            }

            // Rebuilt from scratch and not trimmed, because the removed token may be several
            // characters long.
            this.passBackString = "";

            for(int i = 0; i < this.clickedValues.Length; i++)
            {
                this.passBackString = string.Format("{0}{1}", this.passBackString, this.clickedValues[i]);
            }

            txtBxPassBack.Text = this.passBackString;
        }
        private void btn000_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("<0");
        }
        private void btn045_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("<45");
        }
        private void btn090_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("<90");
        }
        private void btn135_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("<135");
        }
        private void btn180_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("<180");
        }
        private void btn225_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("<225");
        }
        private void btn270_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("<270");
        }
        private void btn315_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("<315");
        }
        /// <summary>
        /// Goes through buildDistanceStringFraction, which may insert a dash first; the other
        /// fraction buttons append their text directly.
        /// </summary>
        private void btn18_Click(object sender, EventArgs e)
        {
            this.buildDistanceStringFraction("1/8");
        }
        private void btn14_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("1/4");
        }
        private void btn38_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("3/8");
        }
        private void btn12_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("1/2");
        }
        private void btn58_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("5/8");
        }
        private void button34_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("3/4");
        }
        private void btn78_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("7/8");
        }
        /// <summary>
        /// "/16" and "/32" carry only the denominator, so the numerator comes from digits clicked
        /// first: 5 then n/16 gives "5/16".
        /// </summary>
        private void btnN16_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("/16");
        }
        private void btnN32_Click(object sender, EventArgs e)
        {
            this.buildDistanceString("/32");
        }
        private void lstBxDSaved_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.clickedValues = (string[])Common.Methods.ResizeArray(this.clickedValues, this.clickedValues.Length + 1);
            this.clickedValues[this.clickedValues.Length - 1] = lstBxDSaved.Items[lstBxDSaved.SelectedIndex].ToString();

            this.passBackString = "";

            for (int i = 0; i < this.clickedValues.Length; i++)
            {
                this.passBackString = string.Format("{0}{1}", this.passBackString, this.clickedValues[i]);
            }

            txtBxPassBack.Text = this.passBackString;
        }

        /// <summary>
        /// Saves the recent list with the double-clicked entry moved to the front, then closes as
        /// OK; this handler does not change passBackString, so the returned text is whatever was
        /// already built.
        /// </summary>
        private void lstBxDSaved_DoubleClick(object sender, EventArgs e)
        {
            if (lstBxDSaved.SelectedIndex < 0) { return; }

            string[] _storeMyArray = new string[25]; 

            int _insertIndex = 0;

            _storeMyArray[_insertIndex] = lstBxDSaved.Items[lstBxDSaved.SelectedIndex].ToString();

            _insertIndex++;

            // Copies list items in their current order, skipping any already stored, so the
            // selected entry is not repeated: list A,B,C with C double-clicked gives C,A,B.
            for (int i = 0; i < this.lstBxDSaved.Items.Count; i++)
            {
                string _item = lstBxDSaved.Items[i].ToString();

                if (i == _storeMyArray.Count()) { break; }

                if (!_storeMyArray.Contains(_item))
                {
                    _storeMyArray[_insertIndex] = _item;
                    _insertIndex++;
                }
            }

            // Joins filled slots with semicolons; slots are filled from the front without gaps, so
            // the first null ends the list, e.g. "C;A;B".
            string _joinedValues = _storeMyArray[0];

            for (int i = 1; i < _storeMyArray.Count(); i++)
            {
                if ( _storeMyArray[i] == null) { break; }

                _joinedValues = string.Format("{0};{1}", _joinedValues, _storeMyArray[i]);
            }
            // Same folder and key as Apply, so both handlers overwrite one stored list.
            Common.Methods.saveLast(DistanceInput.regFolder, DistanceInput.distanceRegistryName, _joinedValues);

            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Saves only when previousValues does not already contain the text; a known entry is
        /// returned without reordering the stored list.
        /// </summary>
        private void grphbtnApply_Click(object sender, EventArgs e)
        {
            // check variable holding off if the input is
            // being done for Distance or Angle

            bool _isDistance = false;

            Autodesk.AutoCAD.ApplicationServices.Document _document = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            
            if (_document.CommandInProgress == Properties.Settings.Default.sDistanceInputName)
            {
                _isDistance = true;
            }

            string _enteredText = "";

            _enteredText = txtBxPassBack.Text;

            // Example: list A,B and text "5'<45" saves "5'<45;A;B". With nothing clicked the text
            // is empty, so the saved string starts with the separator, as in ";A;B".
            if (this.previousValues == null || !this.previousValues.Contains(_enteredText))
            {
                string[] _storeMyArray = new string[25];

                int _insertIndex = 0;

                _storeMyArray[_insertIndex] = _enteredText;

                _insertIndex++;

                for (int i = 0; i < this.lstBxDSaved.Items.Count; i++)
                {
                    string _item = lstBxDSaved.Items[i].ToString();

                    if (_insertIndex == _storeMyArray.Count()) { break; }

                    if (!_storeMyArray.Contains(_item))
                    {
                        _storeMyArray[_insertIndex] = _item;
                        _insertIndex++;
                    }
                }

                string _passBackString = _storeMyArray[0];

                for (int i = 1; i < _storeMyArray.Count(); i++)
                {
                    if (_storeMyArray[i] == null) { break; }

                    _passBackString = string.Format("{0};{1}", _passBackString, _storeMyArray[i]);
                }
                Common.Methods.saveLast(DistanceInput.regFolder, DistanceInput.distanceRegistryName, _passBackString);
            }
 
            // Closes as OK whether or not anything was saved; the result is the text in
            // passBackString.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void chkBxMakeRightClick_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The form's CancelButton is this button, so Esc also arrives here; the stored list is
        /// left untouched.
        /// </summary>
        private void grphbtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Appends v as a new last token, then concatenates every token in order: tokens
        /// "1","2","'" plus v "6" give "12'6".
        /// </summary>
        private void buildDistanceString(string v)
        {
            this.clickedValues = (string[])Common.Methods.ResizeArray(this.clickedValues, this.clickedValues.Length + 1);
            this.clickedValues[this.clickedValues.Length - 1] = v;

            this.passBackString = "";

            for (int i = 0; i < this.clickedValues.Length; i++)
            {
                this.passBackString = string.Format("{0}{1}", this.passBackString, this.clickedValues[i]);
            }

            txtBxPassBack.Text = this.passBackString;
        }

        /// <summary>
        /// Puts a "-" token before v when something is already built and the last token is not "-":
        /// tokens "1","'","6" plus "1/8" give "1'6-1/8". On an empty board or right after a dash, v
        /// is appended alone.
        /// </summary>
        private void buildDistanceStringFraction(string v)
        {
            if (this.clickedValues.Length > 0)
            {
                if (this.clickedValues.Last() != "-")
                {
                    // The dash is its own token, so removing both the fraction and the dash takes
                    // two Backspace presses.
                    this.clickedValues = (string[])Common.Methods.ResizeArray(this.clickedValues, this.clickedValues.Length + 1);
                    this.clickedValues[this.clickedValues.Length - 1] = "-";
                }
            }
            this.buildDistanceString(v);
        }

        /// <summary>
        /// Releases the designer container when it exists, then lets Form dispose its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out a fixed-size dialog (minimum and maximum size are equal) and attaches each
        /// button's Click to its handler above; Apply is the AcceptButton and Cancel the
        /// CancelButton, so Enter and Esc reach those handlers. Some captions differ from the text
        /// appended, e.g. "n/16" appends "/16" and "Feet" appends "'".
        /// </summary>
        private void InitializeComponent()
        {
            this.grpBxNumbers = new System.Windows.Forms.GroupBox();
            this.btn00 = new System.Windows.Forms.Button();
            this.btn09 = new System.Windows.Forms.Button();
            this.btn08 = new System.Windows.Forms.Button();
            this.btn07 = new System.Windows.Forms.Button();
            this.btn06 = new System.Windows.Forms.Button();
            this.btn05 = new System.Windows.Forms.Button();
            this.btn04 = new System.Windows.Forms.Button();
            this.btn03 = new System.Windows.Forms.Button();
            this.btn02 = new System.Windows.Forms.Button();
            this.btn01 = new System.Windows.Forms.Button();
            this.grpBxCharacters = new System.Windows.Forms.GroupBox();
            this.btnDBackspace = new System.Windows.Forms.Button();
            this.btnDInch = new System.Windows.Forms.Button();
            this.btnDFeet = new System.Windows.Forms.Button();
            this.btnLessThan = new System.Windows.Forms.Button();
            this.btnForwardslash = new System.Windows.Forms.Button();
            this.btnAtSign = new System.Windows.Forms.Button();
            this.btnDDash = new System.Windows.Forms.Button();
            this.btnDComma = new System.Windows.Forms.Button();
            this.btnDPoint = new System.Windows.Forms.Button();
            this.grpBxAngles = new System.Windows.Forms.GroupBox();
            this.btn315 = new System.Windows.Forms.Button();
            this.btn270 = new System.Windows.Forms.Button();
            this.btn225 = new System.Windows.Forms.Button();
            this.btn000 = new System.Windows.Forms.Button();
            this.btn180 = new System.Windows.Forms.Button();
            this.btn045 = new System.Windows.Forms.Button();
            this.btn090 = new System.Windows.Forms.Button();
            this.btn135 = new System.Windows.Forms.Button();
            this.grpBxPresets = new System.Windows.Forms.GroupBox();
            this.btn38 = new System.Windows.Forms.Button();
            this.btn14 = new System.Windows.Forms.Button();
            this.btn18 = new System.Windows.Forms.Button();
            this.button34 = new System.Windows.Forms.Button();
            this.btn58 = new System.Windows.Forms.Button();
            this.btn12 = new System.Windows.Forms.Button();
            this.btnN32 = new System.Windows.Forms.Button();
            this.btnN16 = new System.Windows.Forms.Button();
            this.btn78 = new System.Windows.Forms.Button();
            this.grphbtnApply = new System.Windows.Forms.Button();
            this.grphbtnCancel = new System.Windows.Forms.Button();
            this.grpBxPassBack = new System.Windows.Forms.GroupBox();
            this.txtBxPassBack = new System.Windows.Forms.TextBox();
            this.lstBxDSaved = new System.Windows.Forms.ListBox();
            this.grpBxNumbers.SuspendLayout();
            this.grpBxCharacters.SuspendLayout();
            this.grpBxAngles.SuspendLayout();
            this.grpBxPresets.SuspendLayout();
            this.grpBxPassBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBxNumbers
            // 
            this.grpBxNumbers.Controls.Add(this.btn00);
            this.grpBxNumbers.Controls.Add(this.btn09);
            this.grpBxNumbers.Controls.Add(this.btn08);
            this.grpBxNumbers.Controls.Add(this.btn07);
            this.grpBxNumbers.Controls.Add(this.btn06);
            this.grpBxNumbers.Controls.Add(this.btn05);
            this.grpBxNumbers.Controls.Add(this.btn04);
            this.grpBxNumbers.Controls.Add(this.btn03);
            this.grpBxNumbers.Controls.Add(this.btn02);
            this.grpBxNumbers.Controls.Add(this.btn01);
            this.grpBxNumbers.Location = new System.Drawing.Point(2, 2);
            this.grpBxNumbers.Name = "grpBxNumbers";
            this.grpBxNumbers.Size = new System.Drawing.Size(98, 134);
            this.grpBxNumbers.TabIndex = 0;
            this.grpBxNumbers.TabStop = false;
            this.grpBxNumbers.Text = "Numbers";
            // 
            // btn00
            // 
            this.btn00.Location = new System.Drawing.Point(24, 103);
            this.btn00.Name = "btn00";
            this.btn00.Size = new System.Drawing.Size(50, 22);
            this.btn00.TabIndex = 9;
            this.btn00.Text = "0";
            this.btn00.UseVisualStyleBackColor = true;
            this.btn00.Click += new System.EventHandler(this.btn00_Click);
            // 
            // btn09
            // 
            this.btn09.Location = new System.Drawing.Point(66, 75);
            this.btn09.Name = "btn09";
            this.btn09.Size = new System.Drawing.Size(22, 22);
            this.btn09.TabIndex = 8;
            this.btn09.Text = "9";
            this.btn09.UseVisualStyleBackColor = true;
            this.btn09.Click += new System.EventHandler(this.btn09_Click);
            // 
            // btn08
            // 
            this.btn08.Location = new System.Drawing.Point(38, 75);
            this.btn08.Name = "btn08";
            this.btn08.Size = new System.Drawing.Size(22, 22);
            this.btn08.TabIndex = 7;
            this.btn08.Text = "8";
            this.btn08.UseVisualStyleBackColor = true;
            this.btn08.Click += new System.EventHandler(this.btn08_Click);
            // 
            // btn07
            // 
            this.btn07.Location = new System.Drawing.Point(10, 75);
            this.btn07.Name = "btn07";
            this.btn07.Size = new System.Drawing.Size(22, 22);
            this.btn07.TabIndex = 6;
            this.btn07.Text = "7";
            this.btn07.UseVisualStyleBackColor = true;
            this.btn07.Click += new System.EventHandler(this.btn07_Click);
            // 
            // btn06
            // 
            this.btn06.Location = new System.Drawing.Point(66, 47);
            this.btn06.Name = "btn06";
            this.btn06.Size = new System.Drawing.Size(22, 22);
            this.btn06.TabIndex = 5;
            this.btn06.Text = "6";
            this.btn06.UseVisualStyleBackColor = true;
            this.btn06.Click += new System.EventHandler(this.btn06_Click);
            // 
            // btn05
            // 
            this.btn05.Location = new System.Drawing.Point(38, 47);
            this.btn05.Name = "btn05";
            this.btn05.Size = new System.Drawing.Size(22, 22);
            this.btn05.TabIndex = 4;
            this.btn05.Text = "5";
            this.btn05.UseVisualStyleBackColor = true;
            this.btn05.Click += new System.EventHandler(this.btn05_Click);
            // 
            // btn04
            // 
            this.btn04.Location = new System.Drawing.Point(10, 47);
            this.btn04.Name = "btn04";
            this.btn04.Size = new System.Drawing.Size(22, 22);
            this.btn04.TabIndex = 3;
            this.btn04.Text = "4";
            this.btn04.UseVisualStyleBackColor = true;
            this.btn04.Click += new System.EventHandler(this.btn04_Click);
            // 
            // btn03
            // 
            this.btn03.Location = new System.Drawing.Point(66, 19);
            this.btn03.Name = "btn03";
            this.btn03.Size = new System.Drawing.Size(22, 22);
            this.btn03.TabIndex = 2;
            this.btn03.Text = "3";
            this.btn03.UseVisualStyleBackColor = true;
            this.btn03.Click += new System.EventHandler(this.btn03_Click);
            // 
            // btn02
            // 
            this.btn02.Location = new System.Drawing.Point(38, 19);
            this.btn02.Name = "btn02";
            this.btn02.Size = new System.Drawing.Size(22, 22);
            this.btn02.TabIndex = 1;
            this.btn02.Text = "2";
            this.btn02.UseVisualStyleBackColor = true;
            this.btn02.Click += new System.EventHandler(this.btn02_Click);
            // 
            // btn01
            // 
            this.btn01.Location = new System.Drawing.Point(10, 19);
            this.btn01.Name = "btn01";
            this.btn01.Size = new System.Drawing.Size(22, 22);
            this.btn01.TabIndex = 0;
            this.btn01.Text = "1";
            this.btn01.UseVisualStyleBackColor = true;
            this.btn01.Click += new System.EventHandler(this.btn01_Click);
            // 
            // grpBxCharacters
            // 
            this.grpBxCharacters.Controls.Add(this.btnDBackspace);
            this.grpBxCharacters.Controls.Add(this.btnDInch);
            this.grpBxCharacters.Controls.Add(this.btnDFeet);
            this.grpBxCharacters.Controls.Add(this.btnLessThan);
            this.grpBxCharacters.Controls.Add(this.btnForwardslash);
            this.grpBxCharacters.Controls.Add(this.btnAtSign);
            this.grpBxCharacters.Controls.Add(this.btnDDash);
            this.grpBxCharacters.Controls.Add(this.btnDComma);
            this.grpBxCharacters.Controls.Add(this.btnDPoint);
            this.grpBxCharacters.Location = new System.Drawing.Point(106, 2);
            this.grpBxCharacters.Name = "grpBxCharacters";
            this.grpBxCharacters.Size = new System.Drawing.Size(199, 134);
            this.grpBxCharacters.TabIndex = 10;
            this.grpBxCharacters.TabStop = false;
            this.grpBxCharacters.Text = "Characters";
            // 
            // btnDBackspace
            // 
            this.btnDBackspace.Location = new System.Drawing.Point(10, 103);
            this.btnDBackspace.Name = "btnDBackspace";
            this.btnDBackspace.Size = new System.Drawing.Size(179, 22);
            this.btnDBackspace.TabIndex = 9;
            this.btnDBackspace.Text = "Backspace";
            this.btnDBackspace.UseVisualStyleBackColor = true;
            this.btnDBackspace.Click += new System.EventHandler(this.btnDBackspace_Click);
            // 
            // btnDInch
            // 
            this.btnDInch.Location = new System.Drawing.Point(103, 75);
            this.btnDInch.Name = "btnDInch";
            this.btnDInch.Size = new System.Drawing.Size(86, 22);
            this.btnDInch.TabIndex = 7;
            this.btnDInch.Text = "Inch";
            this.btnDInch.UseVisualStyleBackColor = true;
            this.btnDInch.Click += new System.EventHandler(this.btnDInch_Click);
            // 
            // btnDFeet
            // 
            this.btnDFeet.Location = new System.Drawing.Point(10, 75);
            this.btnDFeet.Name = "btnDFeet";
            this.btnDFeet.Size = new System.Drawing.Size(86, 22);
            this.btnDFeet.TabIndex = 6;
            this.btnDFeet.Text = "Feet";
            this.btnDFeet.UseVisualStyleBackColor = true;
            this.btnDFeet.Click += new System.EventHandler(this.btnDFeet_Click);
            // 
            // btnLessThan
            // 
            this.btnLessThan.Location = new System.Drawing.Point(134, 47);
            this.btnLessThan.Name = "btnLessThan";
            this.btnLessThan.Size = new System.Drawing.Size(55, 22);
            this.btnLessThan.TabIndex = 5;
            this.btnLessThan.Text = "<";
            this.btnLessThan.UseVisualStyleBackColor = true;
            this.btnLessThan.Click += new System.EventHandler(this.btnLessThan_Click);
            // 
            // btnForwardslash
            // 
            this.btnForwardslash.Location = new System.Drawing.Point(72, 47);
            this.btnForwardslash.Name = "btnForwardslash";
            this.btnForwardslash.Size = new System.Drawing.Size(55, 22);
            this.btnForwardslash.TabIndex = 4;
            this.btnForwardslash.Text = "/";
            this.btnForwardslash.UseVisualStyleBackColor = true;
            this.btnForwardslash.Click += new System.EventHandler(this.btnForwardslash_Click);
            // 
            // btnAtSign
            // 
            this.btnAtSign.Location = new System.Drawing.Point(10, 47);
            this.btnAtSign.Name = "btnAtSign";
            this.btnAtSign.Size = new System.Drawing.Size(55, 22);
            this.btnAtSign.TabIndex = 3;
            this.btnAtSign.Text = "@";
            this.btnAtSign.UseVisualStyleBackColor = true;
            this.btnAtSign.Click += new System.EventHandler(this.btnAtSign_Click);
            // 
            // btnDDash
            // 
            this.btnDDash.Location = new System.Drawing.Point(134, 19);
            this.btnDDash.Name = "btnDDash";
            this.btnDDash.Size = new System.Drawing.Size(55, 22);
            this.btnDDash.TabIndex = 2;
            this.btnDDash.Text = "dash";
            this.btnDDash.UseVisualStyleBackColor = true;
            this.btnDDash.Click += new System.EventHandler(this.btnDDash_Click);
            // 
            // btnDComma
            // 
            this.btnDComma.Location = new System.Drawing.Point(72, 19);
            this.btnDComma.Name = "btnDComma";
            this.btnDComma.Size = new System.Drawing.Size(55, 22);
            this.btnDComma.TabIndex = 1;
            this.btnDComma.Text = "comma";
            this.btnDComma.UseVisualStyleBackColor = true;
            this.btnDComma.Click += new System.EventHandler(this.btnDComma_Click);
            // 
            // btnDPoint
            // 
            this.btnDPoint.Location = new System.Drawing.Point(10, 19);
            this.btnDPoint.Name = "btnDPoint";
            this.btnDPoint.Size = new System.Drawing.Size(55, 22);
            this.btnDPoint.TabIndex = 0;
            this.btnDPoint.Text = "period";
            this.btnDPoint.UseVisualStyleBackColor = true;
            this.btnDPoint.Click += new System.EventHandler(this.btnDPoint_Click);
            // 
            // grpBxAngles
            // 
            this.grpBxAngles.Controls.Add(this.btn315);
            this.grpBxAngles.Controls.Add(this.btn270);
            this.grpBxAngles.Controls.Add(this.btn225);
            this.grpBxAngles.Controls.Add(this.btn000);
            this.grpBxAngles.Controls.Add(this.btn180);
            this.grpBxAngles.Controls.Add(this.btn045);
            this.grpBxAngles.Controls.Add(this.btn090);
            this.grpBxAngles.Controls.Add(this.btn135);
            this.grpBxAngles.Location = new System.Drawing.Point(2, 142);
            this.grpBxAngles.Name = "grpBxAngles";
            this.grpBxAngles.Size = new System.Drawing.Size(151, 107);
            this.grpBxAngles.TabIndex = 10;
            this.grpBxAngles.TabStop = false;
            this.grpBxAngles.Text = "Angles";
            // 
            // btn315
            // 
            this.btn315.Location = new System.Drawing.Point(100, 75);
            this.btn315.Name = "btn315";
            this.btn315.Size = new System.Drawing.Size(39, 22);
            this.btn315.TabIndex = 8;
            this.btn315.Text = "<315";
            this.btn315.UseVisualStyleBackColor = true;
            this.btn315.Click += new System.EventHandler(this.btn315_Click);
            // 
            // btn270
            // 
            this.btn270.Location = new System.Drawing.Point(55, 75);
            this.btn270.Name = "btn270";
            this.btn270.Size = new System.Drawing.Size(39, 22);
            this.btn270.TabIndex = 7;
            this.btn270.Text = "<270";
            this.btn270.UseVisualStyleBackColor = true;
            this.btn270.Click += new System.EventHandler(this.btn270_Click);
            // 
            // btn225
            // 
            this.btn225.Location = new System.Drawing.Point(10, 75);
            this.btn225.Name = "btn225";
            this.btn225.Size = new System.Drawing.Size(39, 22);
            this.btn225.TabIndex = 6;
            this.btn225.Text = "<225";
            this.btn225.UseVisualStyleBackColor = true;
            this.btn225.Click += new System.EventHandler(this.btn225_Click);
            // 
            // btn000
            // 
            this.btn000.Location = new System.Drawing.Point(100, 47);
            this.btn000.Name = "btn000";
            this.btn000.Size = new System.Drawing.Size(39, 22);
            this.btn000.TabIndex = 5;
            this.btn000.Text = "<0";
            this.btn000.UseVisualStyleBackColor = true;
            this.btn000.Click += new System.EventHandler(this.btn000_Click);
            // 
            // btn180
            // 
            this.btn180.Location = new System.Drawing.Point(10, 47);
            this.btn180.Name = "btn180";
            this.btn180.Size = new System.Drawing.Size(39, 22);
            this.btn180.TabIndex = 3;
            this.btn180.Text = "<180";
            this.btn180.UseVisualStyleBackColor = true;
            this.btn180.Click += new System.EventHandler(this.btn180_Click);
            // 
            // btn045
            // 
            this.btn045.Location = new System.Drawing.Point(100, 19);
            this.btn045.Name = "btn045";
            this.btn045.Size = new System.Drawing.Size(39, 22);
            this.btn045.TabIndex = 2;
            this.btn045.Text = "<45";
            this.btn045.UseVisualStyleBackColor = true;
            this.btn045.Click += new System.EventHandler(this.btn045_Click);
            // 
            // btn090
            // 
            this.btn090.Location = new System.Drawing.Point(55, 19);
            this.btn090.Name = "btn090";
            this.btn090.Size = new System.Drawing.Size(39, 22);
            this.btn090.TabIndex = 1;
            this.btn090.Text = "<90";
            this.btn090.UseVisualStyleBackColor = true;
            this.btn090.Click += new System.EventHandler(this.btn090_Click);
            // 
            // btn135
            // 
            this.btn135.Location = new System.Drawing.Point(10, 19);
            this.btn135.Name = "btn135";
            this.btn135.Size = new System.Drawing.Size(39, 22);
            this.btn135.TabIndex = 0;
            this.btn135.Text = "<135";
            this.btn135.UseVisualStyleBackColor = true;
            this.btn135.Click += new System.EventHandler(this.btn135_Click);
            // 
            // grpBxPresets
            // 
            this.grpBxPresets.Controls.Add(this.btn38);
            this.grpBxPresets.Controls.Add(this.btn14);
            this.grpBxPresets.Controls.Add(this.btn18);
            this.grpBxPresets.Controls.Add(this.button34);
            this.grpBxPresets.Controls.Add(this.btn58);
            this.grpBxPresets.Controls.Add(this.btn12);
            this.grpBxPresets.Controls.Add(this.btnN32);
            this.grpBxPresets.Controls.Add(this.btnN16);
            this.grpBxPresets.Controls.Add(this.btn78);
            this.grpBxPresets.Location = new System.Drawing.Point(159, 142);
            this.grpBxPresets.Name = "grpBxPresets";
            this.grpBxPresets.Size = new System.Drawing.Size(146, 107);
            this.grpBxPresets.TabIndex = 10;
            this.grpBxPresets.TabStop = false;
            this.grpBxPresets.Text = "Presets";
            // 
            // btn38
            // 
            this.btn38.Location = new System.Drawing.Point(98, 75);
            this.btn38.Name = "btn38";
            this.btn38.Size = new System.Drawing.Size(38, 22);
            this.btn38.TabIndex = 8;
            this.btn38.Text = "3/8";
            this.btn38.UseVisualStyleBackColor = true;
            this.btn38.Click += new System.EventHandler(this.btn38_Click);
            // 
            // btn14
            // 
            this.btn14.Location = new System.Drawing.Point(54, 75);
            this.btn14.Name = "btn14";
            this.btn14.Size = new System.Drawing.Size(38, 22);
            this.btn14.TabIndex = 7;
            this.btn14.Text = "1/4";
            this.btn14.UseVisualStyleBackColor = true;
            this.btn14.Click += new System.EventHandler(this.btn14_Click);
            // 
            // btn18
            // 
            this.btn18.Location = new System.Drawing.Point(10, 75);
            this.btn18.Name = "btn18";
            this.btn18.Size = new System.Drawing.Size(38, 22);
            this.btn18.TabIndex = 6;
            this.btn18.Text = "1/8";
            this.btn18.UseVisualStyleBackColor = true;
            this.btn18.Click += new System.EventHandler(this.btn18_Click);
            // 
            // button34
            // 
            this.button34.Location = new System.Drawing.Point(98, 47);
            this.button34.Name = "button34";
            this.button34.Size = new System.Drawing.Size(38, 22);
            this.button34.TabIndex = 5;
            this.button34.Text = "3/4";
            this.button34.UseVisualStyleBackColor = true;
            this.button34.Click += new System.EventHandler(this.button34_Click);
            // 
            // btn58
            // 
            this.btn58.Location = new System.Drawing.Point(54, 47);
            this.btn58.Name = "btn58";
            this.btn58.Size = new System.Drawing.Size(38, 22);
            this.btn58.TabIndex = 4;
            this.btn58.Text = "5/8";
            this.btn58.UseVisualStyleBackColor = true;
            this.btn58.Click += new System.EventHandler(this.btn58_Click);
            // 
            // btn12
            // 
            this.btn12.Location = new System.Drawing.Point(10, 47);
            this.btn12.Name = "btn12";
            this.btn12.Size = new System.Drawing.Size(38, 22);
            this.btn12.TabIndex = 3;
            this.btn12.Text = "1/2";
            this.btn12.UseVisualStyleBackColor = true;
            this.btn12.Click += new System.EventHandler(this.btn12_Click);
            // 
            // btnN32
            // 
            this.btnN32.Location = new System.Drawing.Point(98, 19);
            this.btnN32.Name = "btnN32";
            this.btnN32.Size = new System.Drawing.Size(38, 22);
            this.btnN32.TabIndex = 2;
            this.btnN32.Text = "n/32";
            this.btnN32.UseVisualStyleBackColor = true;
            this.btnN32.Click += new System.EventHandler(this.btnN32_Click);
            // 
            // btnN16
            // 
            this.btnN16.Location = new System.Drawing.Point(54, 19);
            this.btnN16.Name = "btnN16";
            this.btnN16.Size = new System.Drawing.Size(38, 22);
            this.btnN16.TabIndex = 1;
            this.btnN16.Text = "n/16";
            this.btnN16.UseVisualStyleBackColor = true;
            this.btnN16.Click += new System.EventHandler(this.btnN16_Click);
            // 
            // btn78
            // 
            this.btn78.Location = new System.Drawing.Point(10, 19);
            this.btn78.Name = "btn78";
            this.btn78.Size = new System.Drawing.Size(38, 22);
            this.btn78.TabIndex = 0;
            this.btn78.Text = "7/8";
            this.btn78.UseVisualStyleBackColor = true;
            this.btn78.Click += new System.EventHandler(this.btn78_Click);
            // 
            // grphbtnApply
            // 
            this.grphbtnApply.Image = global::nordeTix.Properties.Resources.CheckMark___Green___32;
            this.grphbtnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnApply.Location = new System.Drawing.Point(229, 302);
            this.grphbtnApply.Margin = new System.Windows.Forms.Padding(0);
            this.grphbtnApply.Name = "grphbtnApply";
            this.grphbtnApply.Size = new System.Drawing.Size(76, 40);
            this.grphbtnApply.TabIndex = 20;
            this.grphbtnApply.Text = "Apply";
            this.grphbtnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnApply.UseVisualStyleBackColor = true;
            this.grphbtnApply.Click += new System.EventHandler(this.grphbtnApply_Click);
            // 
            // grphbtnCancel
            // 
            this.grphbtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.grphbtnCancel.Image = global::nordeTix.Properties.Resources.X_Mark___Red_32;
            this.grphbtnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnCancel.Location = new System.Drawing.Point(2, 302);
            this.grphbtnCancel.Name = "grphbtnCancel";
            this.grphbtnCancel.Size = new System.Drawing.Size(76, 40);
            this.grphbtnCancel.TabIndex = 19;
            this.grphbtnCancel.Text = "Cancel";
            this.grphbtnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnCancel.UseVisualStyleBackColor = true;
            this.grphbtnCancel.Click += new System.EventHandler(this.grphbtnCancel_Click);
            // 
            // grpBxPassBack
            // 
            this.grpBxPassBack.Controls.Add(this.txtBxPassBack);
            this.grpBxPassBack.Location = new System.Drawing.Point(2, 255);
            this.grpBxPassBack.Name = "grpBxPassBack";
            this.grpBxPassBack.Size = new System.Drawing.Size(303, 41);
            this.grpBxPassBack.TabIndex = 22;
            this.grpBxPassBack.TabStop = false;
            this.grpBxPassBack.Text = "String to pass back...";
            // 
            // txtBxPassBack
            // 
            this.txtBxPassBack.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxPassBack.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxPassBack.Location = new System.Drawing.Point(10, 19);
            this.txtBxPassBack.Name = "txtBxPassBack";
            this.txtBxPassBack.ReadOnly = true;
            this.txtBxPassBack.Size = new System.Drawing.Size(283, 13);
            this.txtBxPassBack.TabIndex = 0;
            // 
            // lstBxDSaved
            // 
            this.lstBxDSaved.FormattingEnabled = true;
            this.lstBxDSaved.Location = new System.Drawing.Point(311, 2);
            this.lstBxDSaved.Name = "lstBxDSaved";
            this.lstBxDSaved.Size = new System.Drawing.Size(120, 342);
            this.lstBxDSaved.TabIndex = 23;
            this.lstBxDSaved.SelectedIndexChanged += new System.EventHandler(this.lstBxDSaved_SelectedIndexChanged);
            this.lstBxDSaved.DoubleClick += new System.EventHandler(this.lstBxDSaved_DoubleClick);
            // 
            // inputForm
            // 
            this.AcceptButton = this.grphbtnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.grphbtnCancel;
            this.ClientSize = new System.Drawing.Size(433, 344);
            this.Controls.Add(this.lstBxDSaved);
            this.Controls.Add(this.grpBxPassBack);
            this.Controls.Add(this.grphbtnApply);
            this.Controls.Add(this.grphbtnCancel);
            this.Controls.Add(this.grpBxPresets);
            this.Controls.Add(this.grpBxAngles);
            this.Controls.Add(this.grpBxCharacters);
            this.Controls.Add(this.grpBxNumbers);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(449, 380);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(449, 380);
            this.Name = "inputForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Input Board";
            this.grpBxNumbers.ResumeLayout(false);
            this.grpBxCharacters.ResumeLayout(false);
            this.grpBxAngles.ResumeLayout(false);
            this.grpBxPresets.ResumeLayout(false);
            this.grpBxPassBack.ResumeLayout(false);
            this.grpBxPassBack.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private GroupBox grpBxNumbers;
        private Button btn00;
        private Button btn09;
        private Button btn08;
        private Button btn07;
        private Button btn06;
        private Button btn05;
        private Button btn04;
        private Button btn03;
        private Button btn02;
        private Button btn01;
        private GroupBox grpBxCharacters;
        private Button btnDBackspace;
        private Button btnDInch;
        private Button btnDFeet;
        private Button btnDPoint;
        private GroupBox grpBxAngles;
        private Button btn315;
        private Button btn270;
        private Button btn225;
        private Button btn000;
        private Button btn180;
        private Button btn045;
        private Button btn090;
        private Button btn135;
        private GroupBox grpBxPresets;
        private Button btn38;
        private Button btn14;
        private Button btn18;
        private Button button34;
        private Button btn58;
        private Button btn12;
        private Button btnN32;
        private Button btnN16;
        private Button btn78;
        private Button grphbtnApply;
        private Button grphbtnCancel;
        private GroupBox grpBxPassBack;
        /// <summary>
        /// Read-only mirror of passBackString; Apply takes its Text as the entry to save.
        /// </summary>
        private TextBox txtBxPassBack;
        /// <summary>
        /// Recent entries; the order of its current items, not previousValues, decides the order of
        /// the list that gets saved.
        /// </summary>
        private ListBox lstBxDSaved;
        private Button btnLessThan;
        private Button btnForwardslash;
        private Button btnAtSign;
        private Button btnDDash;
        private Button btnDComma;
    }
}
