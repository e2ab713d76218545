/*
 * Drives the catalog update check and the catalog manager dialog from tables supplied by the
 * server. Check can first read version keys from the manifest and warn when the server is out of
 * date. CheckforUpdates then honours a stored remind-me date, builds the shared Globals.Lib, and
 * either opens the manager or asks Globals.Lib for updated catalogs and offers them in an
 * activation dialog. Open shows the single shared manager form, or only writes the library's XML,
 * and shows the form again whenever it closes with Retry. State is shared through Globals, so
 * Globals.Lib must be built before Open runs without the manager.
 */
using C1.Win.Themes;
using Mitavan.Lib;
using Mitavan.Lib.UI;
using LanleVel.CatalogManager.Models;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LanleVel.CatalogManager
{
    public class CatManager
    {
        /// <summary>
        /// Filled from the manifest by CheckServerVersion. Each field keeps its previous value when
        /// its key is missing, and isUpdateRequired is compared against the exact text "True".
        /// </summary>
        private string isUpdateRequired = "False";
        private string NewServerVersion = "";
        private string ServerVersion = "";

        /// <summary>
        /// Returns true only when the dialog, or the silent XML write, ends with OK. Any result
        /// other than OK or Retry gives false.
        /// </summary>
        public bool Open(DataTable Enterprises, DataTable Catalogs, DataTable Test_Catalogs = null, DataTable Manifest = null, DataTable Price_List = null, bool showManager = true)
        {
            // A Retry result runs the missing-catalog check again, which repeats its warning when
            // a table is empty, and shows the same form again.
            while (true)
            {
                Globals.isCatalogsMissing = CheckCatalogsMissing(Enterprises, Catalogs);

                // The form is built once and kept in Globals.frm, so later calls reuse it with the
                // tables passed on the first call.
                if (Globals.frm == null)
                    Globals.frm = new frmCatalogManager(Enterprises, Catalogs, Test_Catalogs, Manifest, Price_List);
                
                DialogResult dr;
                if (showManager)
                    dr = Globals.frm.ShowDialog();
                else
                {
                    // Without the dialog, Globals.Lib must already exist. A successful write
                    // clears the modified flag and counts as OK.
                    if (Globals.Lib.WriteXML())
                    {
                        Globals.isModified = false;
                        dr = DialogResult.OK;
                    } 
                    else
                        dr = DialogResult.Cancel;
                }

                bool ret = false;
                if (dr == DialogResult.OK)
                    ret = true;
                else
                {
                    if (dr == DialogResult.Retry)
                        continue;
                    else
                        ret = false;
                }
                return ret;
            }
        }

        /// <summary>
        /// Skips the manifest version check and always passes a null manifest and price list. The
        /// manager button is enabled, and the manager is shown if it is opened.
        /// </summary>
        public bool Check(DataTable Enterprises, DataTable Catalogs, DataTable Test_Catalogs = null)
        {
            return this.CheckforUpdates(Enterprises, Catalogs, Test_Catalogs, null, null, true, true);
        }

        public bool Check(DataTable Enterprises, DataTable Catalogs, DataTable Test_Catalogs = null, DataTable Manifest = null, DataTable Price_List = null, bool showManager = true)
        {
            // This step only warns; the update check below runs whatever the server version is.
            CheckServerVersion(Manifest);

            return this.CheckforUpdates(Enterprises, Catalogs, Test_Catalogs, Manifest, Price_List, true, showManager);
        }

        private void CheckServerVersion(DataTable Manifest)
        {
            if (Manifest == null)
                return;

            // Check Server Version
            DataRow[] dr = Manifest.Select("PM_Key='isUpdateRequired'");
            if (dr.Count() != 0)
                this.isUpdateRequired = dr[0].Field<string>("PM_Value");

            dr = Manifest.Select("PM_Key='NewServerVersion'");
            if (dr.Count() != 0)
                this.NewServerVersion = dr[0].Field<string>("PM_Value");

            dr = Manifest.Select("PM_Key='ServerVersion'");
            if (dr.Count() != 0)
                this.ServerVersion = dr[0].Field<string>("PM_Value");

            bool isMinimumRequired = false;
            dr = Manifest.Select("PM_Key='Tables Version'");
            if (dr.Count() != 0)
            {
                var tblversion = dr[0].Field<string>("PM_Value");
                var appVersion = new Version(tblversion);
                var minVersion = new Version("1.0.08");
                // Example: a Tables Version of "1.0.5" parses to 1.0.5, which compares below 1.0.8
                // (the minimum's "08" parses as 8). The minimum warning then fires with 1.1.00 as
                // the target version.
                int versionComparison = appVersion.CompareTo(minVersion);
                if (versionComparison < 0)
                {
                    isMinimumRequired = true;
                    this.NewServerVersion = "1.1.00";
                }
            }

            // The explicit update flag takes precedence. The tables-version warning shows only
            // when that flag is not "True", so at most one message appears.
            if (this.isUpdateRequired == "True")
            {
                string msg = string.Format("Your CI Library Warehouse (Version: {0}) is currently out of date. Please update to version {1} before you continue.", this.ServerVersion, this.NewServerVersion);
                MessageBox.Show(msg, "Server Update Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (isMinimumRequired == true)
            {
                string msg = string.Format("Your CI Library Warehouse is currently out of date. Please update to a version >= {0} before you continue.", this.NewServerVersion);
                MessageBox.Show(msg, "Server Update Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            
        }
        /// <summary>
        /// Returns true only when the user activates the offered updates. It returns Open's result
        /// when the active-catalogs file is absent or the user asks for the manager, and false in
        /// every other case. Each exit closes the progress form first.
        /// </summary>
        private bool CheckforUpdates(DataTable Enterprises, DataTable Catalogs, DataTable Test_Catalogs = null, DataTable Manifest = null, DataTable Price_List = null, bool ShowManagerButton = true, bool showManager = true)
        {
            frmProgress frmProg = null;
            this.ShowProgressBar(ref frmProg);

            // While a reminder is set and its date, compared by day only, is still after today,
            // the check ends quietly. On or after that day the reminder is cleared and saved so
            // checks resume. Example: with a reminder on the 10th, a check on the 9th returns
            // false, and a check on the 10th proceeds.
            var remindme = LanleVel.CatalogManager.Properties.Settings.Default.remindme;
            if (remindme)
            {
                var dt = LanleVel.CatalogManager.Properties.Settings.Default.reminddate;
                var now = DateTime.Now;
                int result = DateTime.Compare(dt.Date, now.Date);
                if (result > 0)
                {
                    this.CloseProgressBar(ref frmProg);
                    return false;
                }
                else
                {
                    LanleVel.CatalogManager.Properties.Settings.Default.remindme = false;
                    LanleVel.CatalogManager.Properties.Settings.Default.Save();
                }
            }

            // Warns here when either table is null or empty. The library is rebuilt only when both
            // tables have rows; otherwise Globals.Lib keeps any earlier instance.
            var resMissing = CheckCatalogsMissing(Enterprises, Catalogs);
            if (!resMissing)
                Globals.Lib = new Models.Library(Enterprises, Catalogs, Test_Catalogs, Manifest, Price_List);

            // With no enterprises the user sees the data path and may cancel; any other result
            // continues.
            if (Enterprises.Rows.Count == 0)
            {
                var msg = new frmNoCatalogs();
                msg.label1.Text = PMPointer.GetDataPath();
                var res = msg.ShowDialog();
                if (res == DialogResult.Cancel)
                {
                    this.CloseProgressBar(ref frmProg);
                    return false;
                }
            }

            // When there is no active-catalogs file yet, the user goes straight to the manager,
            // before the missing-catalogs exit below.
            if (!File.Exists(PMPointer.GetCatalogsActivePath()))
            {
                this.CloseProgressBar(ref frmProg);
                return this.Open(Enterprises, Catalogs, Test_Catalogs, Manifest, Price_List, showManager);
            }

            if (resMissing)
            {
                this.CloseProgressBar(ref frmProg);
                return false;
            }

            // GetUpdated receives the progress form by reference. A null result or an empty table
            // offers nothing and returns false.
            var updated = Globals.Lib.GetUpdated(ref frmProg);
            this.CloseProgressBar(ref frmProg);
            if (updated != null)
            {
                if (updated.Rows.Count != 0)
                {
                    var frmAct = new frmActivate(updated);
                    // Lets callers of Check hide the route to the manager in the activation
                    // dialog.
                    frmAct.btnOpenManager.Enabled = ShowManagerButton;
                    var res = frmAct.ShowDialog();
                    if (res == DialogResult.OK)
                        return true;
                    else
                    {
                        // The Open Catalog Manager button closes the dialog with Retry. Cancel,
                        // which comes from Manufacturer Notes, Esc or a chosen reminder date,
                        // falls through to false.
                        if (res == DialogResult.Retry)                        
                            return this.Open(Enterprises, Catalogs, Test_Catalogs, Manifest, Price_List, showManager);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The progress form is created only when Themes.isSpec() is false. Otherwise frmProg stays
        /// null, which CloseProgressBar tolerates, so callers can always pair the two calls.
        /// </summary>
        private void ShowProgressBar(ref frmProgress frmProg)
        {
            var hasSPEC = Mitavan.Lib.UI.Themes.isSpec();
            if (!hasSPEC)
            {
                frmProg = new frmProgress();
                frmProg.Show();
            }
        }
        private void CloseProgressBar(ref frmProgress frmProg)
        {
            if (frmProg != null)
                frmProg.Close();
        }

        /// <summary>
        /// Returns true and shows a warning unless both tables are non-null with at least one row.
        /// It also writes the result to Globals.isCatalogsMissing.
        /// </summary>
        private bool CheckCatalogsMissing(DataTable _ent, DataTable _cat)
        {
            if (_ent != null && _cat != null && _ent.Rows.Count != 0 && _cat.Rows.Count != 0)
            {
                Globals.isCatalogsMissing = false;
                return false;
            }
            else
            {
                string msg = "Catalogs are missing on the server.";
                MessageBox.Show(msg, "Catalogs Missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Globals.isCatalogsMissing = true;
                return true;
            }
        }
    }
}
