/*
 * Builds the palette control that lets the user pick a part number by typing it, double-clicking a
 * recent entry or dragging an entry out of the list, then asks the shared catalog reader control
 * to search for that part. Recent part numbers are kept in the registry under OemPn.regFolder and
 * written back into the list, current entry first, after each successful search. Much of the state
 * is static and shared with other classes, such as the last part number and the dragged list.
 * Several flags record focus, edits and whether insertion should proceed. The catalog reader
 * control must exist before any search, which the Load handler ensures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using DataTable = System.Data.DataTable;
using System.IO;
using EnterpriseManagerControl.v8;
using Microsoft.Win32;


namespace prideRa
{
    public class DragDropControl : UserControl
    {
        /// <summary>
        /// Last part number typed and placed; SortPartNumbers falls back to it as the head of the
        /// list when no drag has set partNumber.
        /// </summary>
        public static string pn = "";
        /// <summary>
        /// Set to the list box when a drag starts and not reset in this class, so from then on
        /// SortPartNumbers and DragLeave read the list's current text through it.
        /// </summary>
        public static ListBox partNumber;
        public static int intPartNumberSelectedIndex;
        public static int indexOfItem = 0;
        /// <summary>
        /// Area around the last mouse-down point; MouseMove starts a drag only once the pointer
        /// leaves it, and a successful drag-out resets it to Empty.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// Set while the drag-out search runs and cleared after a successful search.
        /// </summary>
        public static bool runFromDD = false;
        /// <summary>
        /// Set true when Place starts and false whenever a search finds no part.
        /// </summary>
        public static bool makeInsertion = true;
        /// <summary>
        /// Toggle state for click-to-select-all in the text box; Enter and several handlers force
        /// it true.
        /// </summary>
        public bool isTextFocused = false;
        /// <summary>
        /// Chooses in Place between searching the typed text and the list text. TextChanged also
        /// fires for assignments made in code, so copying a list item into the box sets it too.
        /// </summary>
        public bool isTextChanged = false;
        public static string currentPN = "";

        private System.Windows.Forms.Button btnPlace;
        private System.Windows.Forms.Button btnClearList;
        private System.Windows.Forms.ListBox lstPartNumber;
        public System.Windows.Forms.TextBox txtPartNumber;

        private System.ComponentModel.IContainer components = null;

        public DragDropControl()
        {
            InitializeComponent();
            // The Click handler is attached here because the designer code does not wire it.
            txtPartNumber.Click += txtPartNumber_Click;
        }

        private void DragDropControl_Load(object sender, EventArgs e)
        {
            UpdatePartNumberTextBox();
            // Every search below goes through the catalog reader control; if it does not exist
            // yet, the catalog palette is created to obtain it and then hidden.
            if (CatalogPaletteControl.catalogReaderControl1 == null)
            {
                CatalogPalette.CreateCatalogPalette();
                CatalogPalette.psPaletteSet.Visible = false;
            }
        }

        /// <summary>
        /// method for CatalogReaderControl 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public static void MfcInformationDataChanged(Object sender, EventArgs args)
        {
            // The body only casts the arguments to the catalog event type; the search paths detach
            // and re-attach this handler so it stays attached once.
            CatalogReaderControl.MfcInformationDataChangedEventArgs e = (CatalogReaderControl.MfcInformationDataChangedEventArgs)args;
        }

        /// <summary>
        /// uses loadPartNumber method and updaes the text box. 
        /// </summary>
        public void UpdatePartNumberTextBox()
        {
            // Whatever loadPartNumbers leaves selected in the list is copied to the text box; with
            // no selection the box keeps its text.
            Methods.loadPartNumbers(lstPartNumber);
            if (lstPartNumber.SelectedItem != null)
            {
                txtPartNumber.Text = lstPartNumber.SelectedItem.ToString();
            }
        }

        public void UpdatePartNumbersListBox()
        {
            // An empty saved list leaves the current items in place instead of clearing them.
            string[] partNumbers = Common.Methods.readLast50(OemPn.regFolder, "lstPartNumber");
            if (partNumbers.Length != 0)
            {
                lstPartNumber.Items.Clear();
                lstPartNumber.Items.AddRange(partNumbers);
            }
            // Selecting index 0 makes the first saved entry current.
            if (lstPartNumber.Items.Count > 0)
                lstPartNumber.SelectedIndex = 0;
        }

        /// <summary>
        /// method that checks if the entry is a duplicate. 
        /// </summary>
        public void SaveToRegFolder()
        {
            // Nothing is saved unless the list's current text passes the validity check.
            if (Common.valid.str(lstPartNumber.Text.ToString()))
            {
                // Keeps the first occurrence of each item in list order, at most 10: items A, B,
                // A, C give A, B, C followed by one null slot, and slots past the distinct count
                // stay null when passed on.
                string[] newItem = new string[lstPartNumber.Items.Count];
                int newKey = 0;
                foreach (string input in lstPartNumber.Items)
                {
                    if (!newItem.Contains(input))
                    {
                        newItem[newKey] = input;
                        newKey++;
                    }
                    if (newKey == 10)
                    {
                        // cap to 10 strings
                        break;
                    }
                }
                Common.Methods.saveLast50(OemPn.regFolder, "lstPartNumber", lstPartNumber.Text.ToString(), newItem);
            }
        }

        public void SortPartNumbers()
        {
            // Rebuilds the list with the current part number first, followed by the saved items in
            // their order without it.
            string[] savedItem = Common.Methods.readLast50(OemPn.regFolder, "lstPartNumber");
            List<string> newItem = new List<string>();
            if (partNumber == null)
            {
                newItem.Add(pn.ToString());
            }
            else
            {
                newItem.Add(partNumber.Text.ToString());
            }

            // Concatenate the save items into the new array, removing duplicate entries along the way.
            // Maximum of 50 items. 
            for (int i = 0, j = 1; i < savedItem.Length; i++, j++)
            {
                // When a saved item equals the head, i is advanced once to step over it: head B
                // with saved A, B, C gives B, A, C. Only that single entry is skipped, and j is
                // not read.
                if (newItem[0] == savedItem[i])
                {
                    i++;
                }
                // Covers the head matching the last saved item, where the extra increment moves i
                // past the end.
                if (i < savedItem.Length)
                {
                    newItem.Add(savedItem[i]);
                }
            }

            // Clear the list to allow the repopulation of it in accordance with the new array.
            if (savedItem.Length != 0)
            {
                lstPartNumber.Items.Clear();
                lstPartNumber.Items.AddRange(newItem.ToArray());
            }
            Common.Methods.saveLast50(OemPn.regFolder, "lstPartNumber", newItem[0], newItem.ToArray());
        }

        /// <summary>
        /// method to capture an index change event. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void lstPartNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the newly selected item into the text box and records its index in the shared
            // static field.
            txtPartNumber.Text = lstPartNumber.SelectedItem.ToString();
            intPartNumberSelectedIndex = lstPartNumber.SelectedIndex;
        }

        public void txtPartNumber_Click(object sender, EventArgs e)
        {
            // Alternates select-all and deselect on successive clicks; because Enter sets the flag
            // before a focusing click arrives, the first click into the box deselects and the next
            // one selects all.
            if (!isTextFocused)
            {
                txtPartNumber.SelectAll();
                isTextFocused = true;
            }
            else if (isTextFocused)
            {
                txtPartNumber.DeselectAll();
                isTextFocused = false;
            }
        }

        private void btnPlace_Click(object sender, EventArgs e)
        {
            // Detaching before attaching keeps a single subscription however often Place is
            // pressed, since a new delegate for the same static method compares equal.
            makeInsertion = true;
            CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged -= new EventHandler<EnterpriseManagerControl.v8.CatalogReaderControl.MfcInformationDataChangedEventArgs>(MfcInformationDataChanged);
            CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged += new EventHandler<EnterpriseManagerControl.v8.CatalogReaderControl.MfcInformationDataChangedEventArgs>(MfcInformationDataChanged);
            ManufactureInformation mfcInfo = new ManufactureInformation();
            // Typed text is searched when the box was edited; otherwise the list's current text is
            // used.
            if (isTextChanged)
            {
                // An edited but empty box skips the search and goes straight to the file cleanup
                // at the end.
                if (!string.IsNullOrEmpty(txtPartNumber.Text))
                {
                    string input = pn = txtPartNumber.Text.ToString();

                    // Codes are blanked so the catalog search matches on the part name alone.
                    mfcInfo.Code = "";
                    mfcInfo.CatalogInfo.Code = "";
                    mfcInfo.PartInformation.Name = input;

                    insertPn.skipInserting = false;
                    bool partFound = CatalogPaletteControl.catalogReaderControl1.SearchForParts(mfcInfo, true);
                    // On a miss the box is refreshed from the list, focus and caret restored, both
                    // flags reset and insertion disabled before returning, so the file cleanup
                    // below does not run.
                    if (!partFound)
                    {
                        MessageBox.Show("Part is not found");
                        UpdatePartNumberTextBox();
                        txtPartNumber.Focus();
                        txtPartNumber.Select(txtPartNumber.Text.Length, 0);
                        isTextFocused = true;
                        isTextChanged = false;
                        makeInsertion= false;
                        return;
                    }
                    // Selecting the newly added last item makes the list's Text equal the input,
                    // which SaveToRegFolder then validates and stores as the current entry.
                    lstPartNumber.Items.Add(input);

                    int idx = lstPartNumber.Items.Count - 1;
                    lstPartNumber.SetSelected(idx, true);
                    //Update the list in the registry
                    SaveToRegFolder();
                    SortPartNumbers();
                }
            }
            else
            {
                mfcInfo.Code = "";
                mfcInfo.CatalogInfo.Code = "";
                mfcInfo.PartInformation.Name = lstPartNumber.Text.ToString();
                // Saved before the search, so the chosen entry is recorded even when the part is
                // not found.
                SaveToRegFolder();
                insertPn.skipInserting = false;
                bool partFound = CatalogPaletteControl.catalogReaderControl1.SearchForParts(mfcInfo, true);
                if (!partFound)
                {
                    MessageBox.Show("Part is not found");
                    UpdatePartNumberTextBox();
                    txtPartNumber.Focus();
                    txtPartNumber.Select(txtPartNumber.Text.Length, 0);
                    isTextFocused = true;
                    isTextChanged = false;
                    makeInsertion = false;
                    return;
                }
                UpdatePartNumberTextBox();
                SortPartNumbers();
            }


            // Reached only by paths that did not return early; the file at Methods.folderPath is
            // deleted if present and the shared symbol, part and code fields are blanked.
            if (File.Exists(Methods.folderPath))
            {
                File.Delete(Methods.folderPath);
                Methods.Symbol2D = "";
                Methods.Symbol3D = "";
                Methods.PartNumber = "";
                Methods.CatalogCode = "";
                Methods.EnterpriseCode = "";
            }
        }
        private void txtPartNumber_KeyDown(object sender, KeyEventArgs e)
        {

            // Enter in the text box runs the same path as the Place button.
            if (e.KeyCode == Keys.Enter)
            {

                btnPlace_Click(this, new EventArgs());
            }
        }

        private void txtPartNumber_Enter(object sender, EventArgs e)
        {
            isTextFocused = true;
        }

        private void txtPartNumber_TextChanged(object sender, EventArgs e)
        {
            isTextChanged = true;
        }

        private void btnClearList_Click(object sender, EventArgs e)
        {
            txtPartNumber.Text = "";
            lstPartNumber.Items.Clear();
            lstPartNumber.Text = "";
            // The key is opened writable, or created when missing, so the saved list can be
            // removed; the list and box are cleared first so nothing stale stays on screen.
            RegistryKey hnd = Registry.CurrentUser.OpenSubKey(OemPn.regFolder, true);
            if (hnd == null) hnd = Registry.CurrentUser.CreateSubKey(OemPn.regFolder);
            if (hnd != null) Common.Methods.deleteRegistrySubKeys(hnd, "lstPartNumber");
            if (hnd != null) hnd.Close();
            txtPartNumber.Focus();
            txtPartNumber.Select(txtPartNumber.Text.Length, 0);
            isTextFocused = true;
        }

        private void lstPartNumbers_MouseDown(object sender, MouseEventArgs e)
        {
            if (lstPartNumber.Items.Count > 0)
            {
                // Get the index of the item the mouse is below.
                indexOfItem = lstPartNumber.IndexFromPoint(e.X, e.Y);
                // IndexFromPoint returns -1 for a point below the last item, so such clicks do
                // nothing.
                if (indexOfItem < 0) return;

                if (indexOfItem >= 0 && indexOfItem < lstPartNumber.Items.Count)
                    this.Invalidate();
                // Selecting the item under the cursor before copying makes lstPartNumber.Text
                // refer to it.
                lstPartNumber.SetSelected(indexOfItem, true);

                txtPartNumber.Text = lstPartNumber.Text.ToString();
                // Remember the point where the mouse down occurred. The DragSize indicates
                // the size that the mouse can move before a drag event should be started.                
                Size dragSize = SystemInformation.DragSize;

                // Create a rectangle using the DragSize, with the mouse position being
                // at the center of the rectangle.
                dragBoxFromMouseDown = new Rectangle(new System.Drawing.Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                // The drag box is centred on the press: a press at (100, 50) with a 4 × 4 drag
                // size spans x 98 to 102 and y 48 to 52.
                isTextFocused = true;
            }
        }

        public void insertBlock()
        {
            // The user's ORTHOMODE setting is stored on CatalogPaletteControl before insertion
            // starts.
            CatalogPaletteControl.UserOrtho = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("ORTHOMODE");
            // A part with neither a 2D nor a 3D symbol only produces a warning.
            if (string.IsNullOrEmpty(Methods.Symbol2D) && (string.IsNullOrEmpty(Methods.Symbol3D)))
            {
                MessageBox.Show("No symbol for this part", "Warning");
            }
            else
            {
                // Insertion also needs both a part number and a catalog code; without them only
                // the cursor info is switched back on.
                if (!string.IsNullOrEmpty(Methods.PartNumber) && !string.IsNullOrEmpty(Methods.CatalogCode))
                {
                    // All four insertPn flags are set before insertPnMethod is called, and
                    // SaveSnap follows it.
                    insertPn.repeat = true;
                    insertPn.skipInserting = false;
                    insertPn.skipRotating = false;
                    insertPn.hideBlock = false;
                    insertPn.insertPnMethod(false);
                    insertPn.SaveSnap();
                }
                psCursorPartInfo.psCursorInfoOn();
            }
        }
        private void lstPartNumber_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
        }

        /// <summary>
        /// method to insert a block 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstPartNumber_DoubleClick(object sender, EventArgs e)
        {
            // Same search as Place's list path: detach and re-attach the handler, search by the
            // list's text with blank codes, and save the list first so the entry is kept even on a
            // miss.
            CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged -= new EventHandler<EnterpriseManagerControl.v8.CatalogReaderControl.MfcInformationDataChangedEventArgs>(MfcInformationDataChanged);
            CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged += new EventHandler<EnterpriseManagerControl.v8.CatalogReaderControl.MfcInformationDataChangedEventArgs>(MfcInformationDataChanged);
            ManufactureInformation mfc2 = new ManufactureInformation();

            mfc2.Code = "";
            mfc2.CatalogInfo.Code = "";
            mfc2.PartInformation.Name = lstPartNumber.Text.ToString();
            SaveToRegFolder();
            insertPn.skipInserting = false;
            bool r = CatalogPaletteControl.catalogReaderControl1.SearchForParts(mfc2, true);
            if (!r)
            {
                MessageBox.Show("Part is not found");
                UpdatePartNumberTextBox();
                txtPartNumber.Focus();
                txtPartNumber.Select(txtPartNumber.Text.Length, 0);
                isTextFocused = true;
                isTextChanged = false;
                makeInsertion= false;
                return;
            }
            UpdatePartNumberTextBox();
            SortPartNumbers();
            runFromDD = false;
        }


        private void lstPartNumber_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag begins only while the left button is held and the pointer has left the box
            // recorded at mouse-down.
            if(e.Button == MouseButtons.Left)
            {
                if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    partNumber = lstPartNumber;
                    // The list box itself is the drag data, and DoDragDrop does not return until
                    // the drag ends.
                    lstPartNumber.DoDragDrop(partNumber, DragDropEffects.Move);
                }
            }
        }

        private void lstPartNumber_Leave(object sender, EventArgs e)
        {
        }

        private void lstPartNumber_DragOver(object sender, DragEventArgs e)
        {
            // Always reports Move so the pointer shows a valid drop over the list.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// method for indication where the block will be inserted on drop. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstPartNumber_DragLeave(object sender, EventArgs e)
        {
            // The catalog search runs when the dragged pointer leaves the list rather than on a
            // drop, and only when the text box holds something. The part name comes from the
            // list's text through partNumber, or is empty when no drag has set it.
            if (txtPartNumber.Text != "")
            {
                CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged -= new EventHandler<EnterpriseManagerControl.v8.CatalogReaderControl.MfcInformationDataChangedEventArgs>(MfcInformationDataChanged);
                CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged += new EventHandler<EnterpriseManagerControl.v8.CatalogReaderControl.MfcInformationDataChangedEventArgs>(MfcInformationDataChanged);
                ManufactureInformation mfc = new ManufactureInformation();
                runFromDD = true;

                mfc.Code = "";
                mfc.CatalogInfo.Code = "";
                mfc.PartInformation.Name = (partNumber != null) ? partNumber.Text.ToString() : "";
                //! the information I need to check what was clicked
                insertPn.skipInserting = false;
                // Unlike Place and double-click, this search passes false as its second argument
                // and shows no message on a miss.
                bool partFound = CatalogPaletteControl.catalogReaderControl1.SearchForParts(mfc, false);
                if (!partFound)
                {
                    UpdatePartNumberTextBox();
                    isTextFocused = true;
                    txtPartNumber.Focus();
                    txtPartNumber.Select(txtPartNumber.Text.Length, 0);
                    isTextChanged = false;
                    makeInsertion = false;
                    return;
                }
                else
                {
                    // On success the name becomes the fallback part number, the box and list are
                    // reloaded and re-sorted, and the drag box is emptied so MouseMove starts no
                    // new drag before the next mouse-down.
                    pn = mfc.PartInformation.Name;
                    UpdatePartNumberTextBox();
                    UpdatePartNumbersListBox();
                    SortPartNumbers();
                    dragBoxFromMouseDown = Rectangle.Empty;
                    runFromDD = false;
                }
            }


        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: the list is anchored on all sides so it grows with the palette, the two
        /// buttons stay bottom-left and the text box spans the top. It wires the list's drag, mouse
        /// and double-click events and the text box's change, enter and key events that drive the
        /// flows above.
        /// </summary>
        public void InitializeComponent()
        {
            this.lstPartNumber = new System.Windows.Forms.ListBox();
            this.btnPlace = new System.Windows.Forms.Button();
            this.btnClearList = new System.Windows.Forms.Button();
            this.txtPartNumber = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lstPartNumber
            // 
            this.lstPartNumber.AllowDrop = true;
            this.lstPartNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.lstPartNumber.FormattingEnabled = true;
            this.lstPartNumber.ItemHeight = 16;
            this.lstPartNumber.Location = new System.Drawing.Point(4, 36);
            this.lstPartNumber.Margin = new System.Windows.Forms.Padding(4);
            this.lstPartNumber.Name = "lstPartNumber";
            this.lstPartNumber.Size = new System.Drawing.Size(215, 260);
            this.lstPartNumber.TabIndex = 0;
            this.lstPartNumber.DragOver += new System.Windows.Forms.DragEventHandler(this.lstPartNumber_DragOver);
            this.lstPartNumber.DragLeave += new System.EventHandler(this.lstPartNumber_DragLeave);
            this.lstPartNumber.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.lstPartNumber_QueryContinueDrag);
            this.lstPartNumber.DoubleClick += new System.EventHandler(this.lstPartNumber_DoubleClick);
            this.lstPartNumber.Leave += new System.EventHandler(this.lstPartNumber_Leave);
            this.lstPartNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstPartNumbers_MouseDown);
            this.lstPartNumber.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstPartNumber_MouseMove);
            // 
            // btnPlace
            // 
            this.btnPlace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPlace.Location = new System.Drawing.Point(113, 309);
            this.btnPlace.Margin = new System.Windows.Forms.Padding(4);
            this.btnPlace.Name = "btnPlace";
            this.btnPlace.Size = new System.Drawing.Size(96, 28);
            this.btnPlace.TabIndex = 3;
            this.btnPlace.Text = "Place";
            this.btnPlace.UseVisualStyleBackColor = true;
            this.btnPlace.Click += new System.EventHandler(this.btnPlace_Click);
            // 
            // btnClearList
            // 
            this.btnClearList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearList.Location = new System.Drawing.Point(4, 309);
            this.btnClearList.Margin = new System.Windows.Forms.Padding(4);
            this.btnClearList.Name = "btnClearList";
            this.btnClearList.Size = new System.Drawing.Size(96, 28);
            this.btnClearList.TabIndex = 4;
            this.btnClearList.Text = "Clear List";
            this.btnClearList.UseVisualStyleBackColor = true;
            this.btnClearList.Click += new System.EventHandler(this.btnClearList_Click);
            // 
            // txtPartNumber
            // 
            this.txtPartNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPartNumber.Location = new System.Drawing.Point(4, 4);
            this.txtPartNumber.Margin = new System.Windows.Forms.Padding(4);
            this.txtPartNumber.Name = "txtPartNumber";
            this.txtPartNumber.Size = new System.Drawing.Size(215, 22);
            this.txtPartNumber.TabIndex = 6;
            this.txtPartNumber.TextChanged += new System.EventHandler(this.txtPartNumber_TextChanged);
            this.txtPartNumber.Enter += new System.EventHandler(this.txtPartNumber_Enter);
            this.txtPartNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPartNumber_KeyDown);
            // 
            // DragDropControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtPartNumber);
            this.Controls.Add(this.btnClearList);
            this.Controls.Add(this.btnPlace);
            this.Controls.Add(this.lstPartNumber);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DragDropControl";
            this.Size = new System.Drawing.Size(225, 347);
            this.Load += new System.EventHandler(this.DragDropControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
