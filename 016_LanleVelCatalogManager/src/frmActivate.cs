/*
 * Dialog that lists updated catalogs, passed in as a DataTable, and lets the user activate them,
 * open the manager, set a reminder date or view manufacturer notes. On load it reorders, hides and
 * captions the table's columns in the grid, sizes them to the grid width and sorts by enterprise.
 * A cell-style handler colours the status cells and greys disabled rows. The dialog's result tells
 * CatManager.CheckforUpdates what to do next: OK after a successful activation and XML write,
 * Retry to open the manager, and Cancel otherwise.
 */
using C1.Win.TrueDBGrid;
using Mitavan.Lib;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace LanleVel.CatalogManager
{
    public partial class frmActivate : C1.Win.Ribbon.C1RibbonForm
    {
        /// <summary>
        /// The updated-catalog table from Globals.Lib.GetUpdated. It is shown in the grid and
        /// handed back to Globals.Lib.ActivateUpdated.
        /// </summary>
        DataTable dt;
        /// <summary>
        /// Text colour for the cells of rows whose DISABLE value is 2.
        /// </summary>
        Color myColor = SystemColors.GrayText;
        public frmActivate(DataTable _dt)
        {
            InitializeComponent();
            dt = _dt;
        }

        private void frmActivate_Load(object sender, EventArgs e)
        {
            if (dt != null)
            {
                // Moves the version column to the last position so it is displayed rightmost.
                DataColumn dc = dt.Columns["VER"];
                dc.SetOrdinal(dt.Columns.Count - 1);
                c1TrueDBGrid1.DataSource = dt;
                // Technical and date columns are hidden; the debug setting below shows the three
                // ID columns again.
                c1TrueDBGrid1.Splits[0].DisplayColumns["Active"].Visible = false;
                c1TrueDBGrid1.Splits[0].DisplayColumns["CAT_ID"].Visible = false;
                c1TrueDBGrid1.Splits[0].DisplayColumns["ORIGIN_CAT_ID"].Visible = false;
                c1TrueDBGrid1.Splits[0].DisplayColumns["PROGRAM_ID"].Visible = false;
                c1TrueDBGrid1.Splits[0].DisplayColumns["ENT_ID"].Visible = false;
                c1TrueDBGrid1.Splits[0].DisplayColumns["DISABLE"].Visible = false;
                c1TrueDBGrid1.Splits[0].DisplayColumns["notes"].Visible = false;
                c1TrueDBGrid1.Splits[0].DisplayColumns["isCurrent"].Visible = false;
                c1TrueDBGrid1.Splits[0].DisplayColumns["PriceZoneCount"].Visible = false;
                c1TrueDBGrid1.Splits[0].DisplayColumns["PriceZone"].Visible = false;
                c1TrueDBGrid1.Splits[0].DisplayColumns["START_DATE"].Visible = false;
                c1TrueDBGrid1.Splits[0].DisplayColumns["END_DATE"].Visible = false;

                if (LanleVel.CatalogManager.Properties.Settings.Default.isDebug)
                {
                    c1TrueDBGrid1.Splits[0].DisplayColumns["CAT_ID"].Visible = true;
                    c1TrueDBGrid1.Splits[0].DisplayColumns["ORIGIN_CAT_ID"].Visible = true;
                    c1TrueDBGrid1.Splits[0].DisplayColumns["ENT_ID"].Visible = true;
                }

                // The sizing code and FetchCellStyle refer to display columns by these captions,
                // such as "Catalog" and "Version".
                c1TrueDBGrid1.Columns["CAT_ID"].Caption = "Catalog ID";
                c1TrueDBGrid1.Columns["CAT_CODE"].Caption = "Code";
                c1TrueDBGrid1.Columns["CAT_NAME"].Caption = "Catalog";
                c1TrueDBGrid1.Columns["VER"].Caption = "Version";
                c1TrueDBGrid1.Columns["START_DATE"].Caption = "Start Date";
                c1TrueDBGrid1.Columns["END_DATE"].Caption = "End Date";
                c1TrueDBGrid1.Columns["NOTES"].Caption = "Notes";
                c1TrueDBGrid1.Columns["ORIGIN_CAT_ID"].Caption = "Origin Id";
                c1TrueDBGrid1.Columns["ENT_ID"].Caption = "Enterprise Id";
                c1TrueDBGrid1.Columns["ENT_NAME"].Caption = "Enterprise";
                // Catalog and Enterprise get a fixed width of 175 each. Other visible columns size
                // to their content, and all visible widths are summed.
                int totalColumnWidth = 0;
                foreach (C1.Win.TrueDBGrid.C1DisplayColumn column in this.c1TrueDBGrid1.Splits[0].DisplayColumns)
                {
                    if (column.Visible)
                    {
                        if (column.Name == "Catalog" || column.Name == "Enterprise")
                        {
                            column.Width = 175;
                        }
                        else
                        {
                            column.AutoSize();
                        }
                        totalColumnWidth += column.Width;
                    }
                }

                // Both widths are divided by the grid's DPI scale so they are in the same units as
                // the column widths.
                int _verticalScrollBarWidth = (int)(SystemInformation.VerticalScrollBarWidth / Mitavan.Lib.UI.DPI.GetDpiScaleForControl(this.c1TrueDBGrid1));
                int _clientWidth = (int)(this.c1TrueDBGrid1.ClientSize.Width / Mitavan.Lib.UI.DPI.GetDpiScaleForControl(this.c1TrueDBGrid1));

                // Calculate the remaining space
                int remainingSpace = _clientWidth - totalColumnWidth - _verticalScrollBarWidth;

                // Example: a client width of 600, columns totalling 450 and a scroll bar of 17
                // leave 133 spare, so Catalog grows from 175 to 278 after the 30-unit margin. When
                // the columns overflow, the sum is negative and Catalog shrinks.
                c1TrueDBGrid1.Splits[0].DisplayColumns["Catalog"].Width = c1TrueDBGrid1.Splits[0].DisplayColumns["Catalog"].Width + remainingSpace - 30; // Setting to 0 causes selection not to apepar

                // Any gap left on the right is filled by the last column.
                c1TrueDBGrid1.ExtendRightColumn = true;
                c1TrueDBGrid1.Columns["ENT_NAME"].SortDirection = SortDirEnum.Ascending;
            }
        }

        /// <summary>
        /// The form closes with OK only when activation and the XML write both succeed; otherwise
        /// it stays open. Activate is also the AcceptButton, so pressing Enter runs this handler.
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            if (Globals.Lib.ActivateUpdated(dt))
            {
                if (Globals.Lib.WriteXML())
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Status cells are green for Updated and blue for New. DISABLE is read from the row by its
        /// field name, while the other cases match captions.
        /// </summary>
        private void c1TrueDBGrid1_FetchCellStyle(object sender, FetchCellStyleEventArgs e)
        {
            switch (this.c1TrueDBGrid1.Splits[0].DisplayColumns[e.Col].Name)
            {
                case "Status":

                    if (this.c1TrueDBGrid1[e.Row, e.Col] != null)
                    {
                        var stat = (string)this.c1TrueDBGrid1[e.Row, e.Col];
                        switch (stat)
                        {
                            case "Updated":
                                e.CellStyle.ForeColor = Color.Green;
                                break;
                            case "New":
                                e.CellStyle.ForeColor = Color.Blue;
                                break;
                        }
                    }
                    break;
                case "DISABLE":
                    break;
                // Catalog, Code, Version and the two date columns turn grey when the row's DISABLE
                // value is 2.
                case "Catalog":
                    if (Convert.ToInt32(this.c1TrueDBGrid1[e.Row, "DISABLE"]) == 2)
                    {
                        e.CellStyle.ForeColor =  myColor;
                    }
                    break;
                case "Code":
                    if (Convert.ToInt32(this.c1TrueDBGrid1[e.Row, "DISABLE"]) == 2)
                    {
                        e.CellStyle.ForeColor = myColor;
                    }
                    break;
                case "Version":
                    if (Convert.ToInt32(this.c1TrueDBGrid1[e.Row, "DISABLE"]) == 2)
                    {
                        e.CellStyle.ForeColor = myColor;
                    }
                    break;
                case "Start Date":
                    if (Convert.ToInt32(this.c1TrueDBGrid1[e.Row, "DISABLE"]) == 2)
                    {
                        e.CellStyle.ForeColor = myColor;
                    }
                    break;
                case "End Date":
                    if (Convert.ToInt32(this.c1TrueDBGrid1[e.Row, "DISABLE"]) == 2)
                    {
                        e.CellStyle.ForeColor = myColor;
                    }
                    break;
            }
        }

        /// <summary>
        /// Choosing a date stores the reminder and closes the form with Cancel, so CheckforUpdates
        /// returns false and skips later checks until that day. Dismissing the date dialog clears
        /// any reminder and leaves this form open.
        /// </summary>
        private void btnRemindMe_Click(object sender, EventArgs e)
        {
            using (frmDate frm = new frmDate())
            {
                var res = frm.ShowDialog();
                if (res == DialogResult.OK)
                {
                    LanleVel.CatalogManager.Properties.Settings.Default.remindme = true;
                    LanleVel.CatalogManager.Properties.Settings.Default.reminddate = frm.dtpDate.Value;
                    LanleVel.CatalogManager.Properties.Settings.Default.Save();
                    DialogResult = DialogResult.Cancel;
                }
                else
                {
                    LanleVel.CatalogManager.Properties.Settings.Default.remindme = false;
                    LanleVel.CatalogManager.Properties.Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Raises the form above other windows when it is first shown, alongside its TopMost
        /// setting.
        /// </summary>
        private void frmActivate_Shown(object sender, EventArgs e)
        {
            this.BringToFront();
        }

        /// <summary>
        /// This button is also the CancelButton and has a Cancel result, so a click or Esc opens
        /// the notes page and closes the dialog. Launch errors are logged, not shown.
        /// </summary>
        private void btnMFGNotes_Click(object sender, EventArgs e)
        {
            try
            {
                Utilities.StartProcess("https://support.example/hc/en-us/sections/11969975997335-Manufacturer-Notes");
            }
            catch (Exception ex)
            {
                Globals.logger.Error(ex, ex.ToString());
            }
        }
    }
}
