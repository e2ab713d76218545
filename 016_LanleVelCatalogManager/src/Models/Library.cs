/*
 * Builds an in-memory model of enterprises, their catalogs and price-list rows, and compares it
 * with a stored set of active catalogs kept in an XML file. BindData drops disabled rows, adds
 * working columns and builds the ds DataSet with its relations. It then loads the stored active
 * set and copies its Active flags and price zones onto the catalog rows before marking each
 * current catalog. GetUpdated lists origins whose catalog is new or newer than the active one,
 * ActivateUpdated applies such a table to the active tables, and WriteXML saves ds to the active
 * file. dtCatalogs and dtCatalogsActive must share a column order, because rows are copied between
 * them by position.
 */
using Mitavan.Lib;
using Mitavan.Lib.IO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LanleVel.CatalogManager.Models
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot("NewDataSet", IsNullable = false)]
    public class Library
    {
        /// <summary>
        /// Remote enterprises whose DISABLE is not 1, sorted by ENT_NAME; named "ent" and used as
        /// the parent side of the ParentToChild relation.
        /// </summary>
        public DataTable dtEnterprises;
        public DataTable dtCatalogs;
        /// <summary>
        /// Price-list rows limited to the CAT_IDs of kept catalogs; replaced by a copy owned by
        /// ds_active when no active file exists.
        /// </summary>
        public DataTable dtPriceList;
        /// <summary>
        /// Enterprise and catalog tables of the stored active set, read from the active XML file or
        /// copied from ds when that file is missing.
        /// </summary>
        public DataTable dtEnterprisesActive;
        public DataTable dtCatalogsActive;
        public DataTable dtTestCatalogs;
        public DataTable dtManifest;
        /// <summary>
        /// Holds the ent, cat and lst tables built by BindData, and is recreated on every bind.
        /// </summary>
        public DataSet ds = new DataSet();
        public DataSet ds_active = new DataSet();
        /// <summary>
        /// Bound to the catalog default view; FilterCurrent and FilterLegacy set its row filter.
        /// </summary>
        public BindingSource bs1 = new BindingSource();

        /// <summary>
        /// Only the enterprise and catalog tables are required; BindData handles a missing
        /// test-catalog, manifest or price-list table.
        /// </summary>
        public Library(DataTable _Enterprises, DataTable _Catalogs, DataTable _TestCatalogs = null, DataTable _Manifest = null, DataTable _PriceList = null)
        {
            BindData(_Enterprises, _Catalogs, _TestCatalogs, _Manifest, _PriceList);
        }
        /// <summary>
        /// Re-runs BindData on the tables the instance already holds, rebuilding ds, its relations
        /// and the active set; a working column is added only when it is missing, so columns
        /// already present are kept.
        /// </summary>
        public void Rebind()
        {
            BindData(dtEnterprises, dtCatalogs, dtTestCatalogs, dtManifest, dtPriceList);
        }
        private void BindData(DataTable _Enterprises, DataTable _Catalogs, DataTable _TestCatalogs = null, DataTable _Manifest = null, DataTable _PriceList = null)
        {

            // Drops enterprises flagged DISABLE = 1, then makes the ENT_NAME sort permanent
            // through DefaultView.ToTable, so the table's own rows are in name order.
            dtEnterprises = _Enterprises.Select("DISABLE <> 1").CopyToDataTable(_Enterprises);
            dtEnterprises.TableName = "ent";
            dtEnterprises.DefaultView.Sort = "ENT_NAME ASC";
            dtEnterprises = dtEnterprises.DefaultView.ToTable();

            // A catalog survives only when it is not disabled and its enterprise was kept, so the
            // catalog of a disabled enterprise disappears even if its own flag is clear.
            List<Int64> ents = dtEnterprises.AsEnumerable().Select(x => x.Field<Int64>("ID")).ToList();
            dtCatalogs = _Catalogs.Select("DISABLE <> 1").AsEnumerable().Where(x => ents.Contains(x.Field<Int64>("ENT_ID"))).CopyToDataTable(_Catalogs);
            dtCatalogs.TableName = "cat";

            List<Int64> cats = dtCatalogs.AsEnumerable().Select(x => x.Field<Int64>("CAT_ID")).ToList();
            // With no price list, an empty table holding only a CAT_ID column is used, so the
            // filter below and the PriceList relation still find that column.
            if (_PriceList == null)
                _PriceList = new DataTable { Columns = { { "CAT_ID", typeof(Int64) } } };
            dtPriceList = _PriceList.AsEnumerable().Where(x => cats.Contains(x.Field<Int64>("CAT_ID"))).CopyToDataTable(_PriceList);
            dtPriceList.TableName = "lst";

            if (_TestCatalogs != null)
            {
                dtTestCatalogs = _TestCatalogs.Copy();
            }
            dtManifest = _Manifest?.Copy();

            // The working columns must exist before the active set is loaded, since
            // SyncActiveToDataSet, SetPriceZones and SetCurrent write Active, PriceZone and
            // isCurrent.
            AddAdditionalEnterpriseColumns(dtEnterprises);
            AddAdditionalCatalogColumns(dtCatalogs);
            RemoveTestCatalogs();
            dtCatalogs.SetColumnsOrder(dtCatalogs.GetColumns().Select(column => column.ColumnName).ToArray());

            ds = new DataSet();
            ds.Tables.Add(dtEnterprises);
            ds.Tables.Add(dtCatalogs);
            ds.Tables.Add(dtPriceList);
            ds.AcceptChanges();
            // The false argument creates no constraints, so a catalog or price row whose parent
            // key is missing does not throw.
            ds.Relations.Add("ParentToChild", ds.Tables["ent"].Columns["ID"], ds.Tables["cat"].Columns["ENT_ID"], false);
            ds.Relations.Add("PriceList", ds.Tables["cat"].Columns["CAT_ID"], ds.Tables["lst"].Columns["CAT_ID"], false);

            // The later steps depend on order: LoadActiveCatalogs fills ds_active, which
            // SetPriceZones reads, and SetCurrent runs last on the final catalog rows.
            bs1.DataSource = dtCatalogs.DefaultView;
            LoadActiveCatalogs();
            SetPriceZones();
            SetCurrent();
        }
        /// <summary>
        /// Removes catalogs with DISABLE = 2 unless dtTestCatalogs lists their enterprise or has
        /// any row with EnterpriseId 0. For example, a test catalog of enterprise 7 stays when an
        /// EnterpriseId=7 or EnterpriseId=0 row exists. With no test table, or one without columns,
        /// every test catalog is removed.
        /// </summary>
        private void RemoveTestCatalogs()
        {
            string entid = "";
            DataRow[] test_rows = dtCatalogs.Select("DISABLE='2'");
            for (int row = test_rows.Length - 1; row >= 0; row--)
            {
                entid = test_rows[row]["ENT_ID"].ToString();
                if (dtTestCatalogs != null && dtTestCatalogs.Columns.Count > 0)
                {
                    DataRow[] filtered_rows = dtTestCatalogs.Select("EnterpriseId=" + entid);
                    DataRow[] unassigned_rows = dtTestCatalogs.Select("EnterpriseId=0");
                    if (filtered_rows.Count() == 0 & unassigned_rows.Count() == 0)
                    {
                        test_rows[row].Delete();
                    }

                }
                else
                {
                    test_rows[row].Delete();
                }

            }
        }
        /// <summary>
        /// Each column is added only when missing. ENT_NAME, Status and Active are each moved to
        /// ordinal 0 in turn, so when all three are added the order starts Active, Status,
        /// ENT_NAME. That puts ENT_NAME at index 2, as GetUpdated relies on. isCurrent and
        /// PriceZone go at the end, and PriceZone defaults to 1.
        /// </summary>
        private void AddAdditionalCatalogColumns(DataTable dt)
        {

            if (!dt.Columns.Contains("ENT_NAME"))
            {
                DataColumn column = new DataColumn();
                column.DataType = System.Type.GetType("System.String");
                column.DefaultValue = "";
                column.ColumnName = "ENT_NAME";
                dt.Columns.Add(column);
                column.SetOrdinal(0);
            }

            if (!dt.Columns.Contains("Status"))
            {
                DataColumn column = new DataColumn();
                column.DataType = System.Type.GetType("System.String");
                column.DefaultValue = "";
                column.ColumnName = "Status";
                dt.Columns.Add(column);
                column.SetOrdinal(0);
            }
            if (!dt.Columns.Contains("Active"))
            {
                DataColumn column = new DataColumn();
                column.DataType = System.Type.GetType("System.Boolean");
                column.DefaultValue = false;
                column.ColumnName = "Active";
                dt.Columns.Add(column);
                column.SetOrdinal(0);
            }
            if (!dt.Columns.Contains("isCurrent"))
            {
                DataColumn column = new DataColumn();
                column.DataType = System.Type.GetType("System.Boolean");
                column.DefaultValue = false;
                column.ColumnName = "isCurrent";
                dt.Columns.Add(column);
            }
            if (!dt.Columns.Contains("PriceZone"))
            {
                DataColumn column = new DataColumn();
                column.DataType = System.Type.GetType("System.Int32");
                column.DefaultValue = 1;
                column.ColumnName = "PriceZone";
                dt.Columns.Add(column);
            }

        }
        /// <summary>
        /// Adds a Boolean Active column at ordinal 0, defaulting to false, when it is missing.
        /// </summary>
        private void AddAdditionalEnterpriseColumns(DataTable dt)
        {
            if (!dt.Columns.Contains("Active"))
            {
                DataColumn column = new DataColumn();
                column.DataType = System.Type.GetType("System.Boolean");
                column.DefaultValue = false;
                column.ColumnName = "Active";
                dt.Columns.Add(column);
                column.SetOrdinal(0);
            }
        }
        /// <summary>
        /// Writes a copy of ds, not ds_active, with its schema to the active file after creating
        /// the file's folder. ENT_NAME is dropped from the copy only, and LoadActiveCatalogs adds
        /// it back when reading. Returns true whenever no exception is thrown.
        /// </summary>
        public bool WriteXML()
        {
            Folders.Create(PMPointer.GetCatalogsActiveFolder());
            DataSet temp_ds = ds.Copy();
            temp_ds.Tables["cat"].Columns.Remove("ENT_NAME"); // remove unused columns
            temp_ds.WriteXml(Mitavan.Lib.PMPointer.GetCatalogsActivePath(), XmlWriteMode.WriteSchema);

            return true;
        }
        /// <summary>
        /// When the active file exists, its cat and ent tables become the active set and their
        /// Active flags are copied onto dtCatalogs. Otherwise copies of the current ds tables
        /// become the active set.
        /// </summary>
        public void LoadActiveCatalogs()
        {

            ds_active = new DataSet();
            if (File.Exists(Mitavan.Lib.PMPointer.GetCatalogsActivePath()))
            {
                ds_active.ReadXml(Mitavan.Lib.PMPointer.GetCatalogsActivePath(), XmlReadMode.ReadSchema);

                dtCatalogsActive = ds_active.Tables["cat"];
                dtEnterprisesActive = ds_active.Tables["ent"];

                AddAdditionalEnterpriseColumns(dtEnterprisesActive);
                AddAdditionalCatalogColumns(dtCatalogsActive);
                // Matches the column order of dtCatalogs, because CopyDataRowToCatalogsActive
                // copies rows by position through ItemArray.
                dtCatalogsActive.SetColumnsOrder(dtCatalogs.GetColumns().Select(column => column.ColumnName).ToArray());
                SyncActiveToDataSet();

            }
            else
            {
                dtCatalogsActive = ds.Tables["cat"].Copy();
                dtEnterprisesActive = ds.Tables["ent"].Copy();
                // dtPriceList now points to a copy owned by ds_active.
                dtPriceList = ds.Tables["lst"].Copy();

                ds_active.Tables.Add(dtCatalogsActive);
                ds_active.Tables.Add(dtEnterprisesActive);
                ds_active.Tables.Add(dtPriceList);
                AddAdditionalEnterpriseColumns(dtEnterprisesActive);
                AddAdditionalCatalogColumns(dtCatalogsActive);
                dtCatalogsActive.SetColumnsOrder(dtCatalogs.GetColumns().Select(column => column.ColumnName).ToArray());

            }

        }
        /// <summary>
        /// For each stored catalog with Active true, marks every dtCatalogs row with the same
        /// CAT_ID as active; it only sets flags and never clears one.
        /// </summary>
        private void SyncActiveToDataSet()
        {
            DataRow[] active_rows = ds_active.Tables["cat"].AsEnumerable().Where(c => c.Field<bool>("Active")).ToArray();
            foreach (DataRow item in active_rows)
            {
                string id = item["CAT_ID"].ToString();
                DataRow[] selected_rows = dtCatalogs.AsEnumerable().Where(c => c.Field<Int64>("CAT_ID") == Convert.ToInt64(id)).ToArray();
                foreach (DataRow row in selected_rows)
                {
                    row["Active"] = true;
                }
            }
        }
        /// <summary>
        /// Copies each stored zone other than 1 onto the dtCatalogs rows with the same CAT_ID: a
        /// stored CAT_ID 42 with PriceZone 3 gives remote row 42 zone 3. Returns early when
        /// ds_active has no cat table.
        /// </summary>
        private void SetPriceZones()
        {
            if (ds_active.Tables["cat"] == null)
            {
                return;
            }
            DataRow[] priceZoneRows = ds_active.Tables["cat"].AsEnumerable().Where(c => !(c.Field<int>("PriceZone") == 1)).ToArray();
            foreach (DataRow item in priceZoneRows)
            {
                string id = item["CAT_ID"].ToString();
                string zone = item["PriceZone"].ToString();
                DataRow[] selected_rows = dtCatalogs.AsEnumerable().Where(c => c.Field<Int64>("CAT_ID") == Convert.ToInt64(id)).ToArray();
                foreach (DataRow row in selected_rows)
                {
                    row["PriceZone"] = zone;
                }
            }
        }
        /// <summary>
        /// Parses VER and gives null for an invalid version; the default comparer ranks null below
        /// any Version, so descending sorts put such rows last.
        /// </summary>
        private static Version VersionOf(DataRow row) => Version.TryParse(row.Field<String>("VER"), out Version ver) ? ver : null;
        /// <summary>
        /// Among catalogs whose END_DATE is today or later, sorted by version descending, flags the
        /// first row of each CAT_CODE and ENT_ID pair as current. For example, unexpired versions
        /// 2.1 and 1.9 of code A for enterprise 5 make 2.1 current and leave 1.9 unchanged; expired
        /// rows are never flagged.
        /// </summary>
        private void SetCurrent()
        {
            // Formatting and then parsing today's date drops the time of day, so a catalog that
            // ends today still counts.
            string myTime = DateTime.Now.ToString("yyyy-MM-dd");
            DataRow[] filtered_rows = dtCatalogs.AsEnumerable()
                .Where(c => DateTime.Parse(c.Field<String>("END_DATE")) >= DateTime.Parse(myTime))
                .OrderByDescending(VersionOf).ToArray();

            // Records each CAT_CODE and ENT_ID pair that already has a current row; both values
            // are compared as strings.
            DataTable cached_cats = new DataTable();
            cached_cats.Columns.Add("CAT_CODE");
            cached_cats.Columns.Add("ENT_ID");
            for (int i = 0; i < filtered_rows.Count(); i++)
            {
                string catcode = filtered_rows[i]["CAT_CODE"].ToString();
                string entid = filtered_rows[i]["ENT_ID"].ToString();
                DataRow[] cached_rows = cached_cats.AsEnumerable().Where(c => c.Field<String>("CAT_CODE") == catcode && c.Field<String>("ENT_ID") == entid).ToArray();
                if (cached_rows.Count() == 0)
                {
                    cached_cats.Rows.Add(catcode, entid);
                    filtered_rows[i]["isCurrent"] = true;
                }
            }
        }
        public void FilterCurrent(long entid)
        {
            bs1.Filter = string.Format("ENT_ID='{0}' AND isCurrent='True'", entid);
        }
        /// <summary>
        /// Shows the enterprise's catalogs not flagged current, which includes expired rows and
        /// older versions.
        /// </summary>
        public void FilterLegacy(long entid)
        {
            bs1.Filter = string.Format("ENT_ID='{0}' AND isCurrent='False'", entid);
        }
        /// <summary>
        /// Distinct ORIGIN_CAT_ID values of the remote catalogs; GetUpdated checks one origin at a
        /// time.
        /// </summary>
        public long[] GetOriginIds()
        {
            return dtCatalogs.AsEnumerable().Select(x => (Int64)(x["ORIGIN_CAT_ID"])).Distinct().ToArray();
        }
        /// <summary>
        /// Returns rows shaped like dtCatalogs for each origin whose newest remote catalog is
        /// missing from the active set (Status New) or newer than the newest active catalog (Status
        /// Updated). An origin with stored rows but none active yields nothing. Status is also
        /// written to the remote row itself. When a progress form is given, it advances once per
        /// origin.
        /// </summary>
        public DataTable GetUpdated(ref frmProgress frmProg)
        {
            if (frmProg != null)
            {
                frmProg.progressBar1.Maximum = GetOriginIds().Count();
            }

            DataTable updated = dtCatalogs.Clone();

            foreach (var org_id in GetOriginIds())
            {
                if (frmProg != null)
                {
                    frmProg.progressBar1.Value += 1;
                }

                DataRow[] filter_org_id_all_cats = dtCatalogsActive.AsEnumerable().Where(c => c.Field<Int64>("ORIGIN_CAT_ID") == org_id).OrderByDescending(VersionOf).ToArray();
                DataRow[] active_org_id = filter_org_id_all_cats.AsEnumerable().Where(c => c.Field<Boolean>("Active")).OrderByDescending(VersionOf).ToArray();
                // Newest remote version of this origin; never null here, because the origin IDs
                // come from dtCatalogs.
                DataRow remote_row = dtCatalogs.AsEnumerable().Where(c => c.Field<Int64>("ORIGIN_CAT_ID") == org_id).OrderByDescending(VersionOf).FirstOrDefault();


                if (filter_org_id_all_cats.Count() == 0)
                {
                    remote_row["Status"] = "New";
                    string ent_name = dtEnterprises.AsEnumerable().Where(c => c.Field<long>("ID") == (long)remote_row["ENT_ID"]).FirstOrDefault()["ENT_NAME"].ToString();
                    var values = remote_row.ItemArray;
                    // Index 2 is ENT_NAME under the column order set by
                    // AddAdditionalCatalogColumns, so the enterprise name replaces the value
                    // there.
                    values.SetValue(ent_name, 2);
                    updated.Rows.Add(values);
                }

                if (active_org_id.Count() != 0)
                {

                    string fileA_Ver = active_org_id[0]["VER"].ToString();
                    string fileB_Ver = remote_row["VER"].ToString();
                    // Version compares each part as a number, so active 1.2 against remote 1.10
                    // gives a negative result and the origin is reported as Updated. Unlike
                    // VersionOf, this constructor throws on a malformed VER.
                    Version fileA_cmp = new Version(fileA_Ver);
                    Version fileB_cmp = new Version(fileB_Ver);

                    int isnew = fileA_cmp.CompareTo(fileB_cmp);
                    if (isnew < 0)
                    {
                        remote_row["Status"] = "Updated";
                        string ent_name = dtEnterprises.AsEnumerable().Where(c => c.Field<long>("ID") == (long)remote_row["ENT_ID"]).FirstOrDefault()["ENT_NAME"].ToString();
                        var values = remote_row.ItemArray;
                        values.SetValue(ent_name, 2);
                        updated.Rows.Add(values);
                    }
                }
            }
            return updated;
        }

        /// <summary>
        /// Applies rows that carry Status, CAT_ID, ORIGIN_CAT_ID and ENT_ID to the active set. A
        /// New row is copied in as active. Any other status first deactivates the origin's active
        /// catalogs in both the active set and dtCatalogs. It then activates the not-yet-active
        /// remote catalog with that CAT_ID, keeping the old price zone. Returns true when no
        /// exception occurs.
        /// </summary>
        public bool ActivateUpdated(DataTable dt)
        {
            try
            {
                foreach (DataRow row in dt.Rows)
                {
                    long catid = (long)row["CAT_ID"];
                    long originid = (long)row["ORIGIN_CAT_ID"];
                    long entid = (long)row["ENT_ID"];
                    DataRow a_ent = dtEnterprisesActive.AsEnumerable().Where(c => c.Field<long>("ID") == entid).FirstOrDefault();
                    DataRow d_ent = dtEnterprises.AsEnumerable().Where(c => c.Field<long>("ID") == entid).FirstOrDefault();
                    // Only a remote row that is not already active qualifies, so a catalog
                    // activated earlier is not copied twice.
                    DataRow new_cat = dtCatalogs.AsEnumerable().Where(c => c.Field<long>("CAT_ID") == catid && !c.Field<bool>("Active")).FirstOrDefault();

                    DataRow[] actives = dtCatalogsActive.AsEnumerable().Where(c => c.Field<Int64>("ORIGIN_CAT_ID") == originid && c.Field<bool>("Active")).ToArray();

                    if (row["Status"].ToString() == "New")
                    {
                        CopyDataRowToCatalogsActive(d_ent, a_ent, new_cat);
                    }
                    else
                    {
                        // The zone of the last deactivated catalog is the one kept; if none is
                        // deactivated, it stays 1.
                        string zone = "1";
                        foreach (DataRow item in actives)
                        {
                            item["Active"] = false;
                            item["isCurrent"] = false;
                            zone = item["PriceZone"].ToString();
                            long id = (long)item["CAT_ID"];
                            DataRow local_row = dtCatalogs.AsEnumerable().Where(c => c.Field<Int64>("CAT_ID") == id).FirstOrDefault();
                            if (local_row != null)
                            {
                                local_row["Active"] = false;
                                local_row["isCurrent"] = false;
                            }
                        }

                        if (new_cat != null)
                        {
                            // The old zone is kept only if the new catalog has that many zones:
                            // zone 3 against a PriceZoneCount of 2 resets the zone to 1 and logs
                            // an error.
                            if (Convert.ToInt32(zone) > Convert.ToInt32(new_cat["PriceZoneCount"]))
                            {
                                new_cat["PriceZone"] = 1;
                                Globals.logger.Error(string.Format("Price Zone {3} Missing from {0} - {1} (Version: {2})", new_cat["CAT_CODE"], new_cat["CAT_NAME"], new_cat["VER"], zone));
                            }
                            else
                            {
                                new_cat["PriceZone"] = Convert.ToInt32(zone);
                            }

                            // PriceZone is set before copying, so the active copy carries it.
                            CopyDataRowToCatalogsActive(d_ent, a_ent, new_cat);
                        }


                    }

                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return true;
        }
        /// <summary>
        /// When the enterprise is missing from the active set and a remote enterprise row is given,
        /// adds that enterprise first. Then appends a copy of the catalog row by position and marks
        /// both the copy and the source Active.
        /// </summary>
        private void CopyDataRowToCatalogsActive(DataRow remote_ent, DataRow active_ent, DataRow remote_cat, bool activeState = true, bool currentState = true)
        {
            if (active_ent == null)
            {
                if (remote_ent != null)
                {
                    CopyDataRowToEnterpriseActive(remote_ent);
                }

            }
            DataRow cat = dtCatalogsActive.NewRow();
            cat.ItemArray = remote_cat.ItemArray;
            cat["Active"] = activeState;
            remote_cat["Active"] = activeState;

            dtCatalogsActive.Rows.Add(cat);
        }
        /// <summary>
        /// Copies the enterprise row by position into the active enterprises and flags both rows
        /// Active.
        /// </summary>
        private void CopyDataRowToEnterpriseActive(DataRow remote_ent, bool activeState = true)
        {
            DataRow ent = dtEnterprisesActive.NewRow();
            ent.ItemArray = remote_ent.ItemArray;
            ent["Active"] = activeState;
            remote_ent["Active"] = activeState;
            dtEnterprisesActive.Rows.Add(ent);
        }

        /// <summary>
        /// Filled by Deserialize from dtEnterprises.
        /// </summary>
        [XmlAttribute("ent")]
        public List<Enterprise> Enterprises { get; set; }
        private List<Catalog> DeserializeCatalogs(long entid)
        {
            return dtCatalogs.Select($"ENT_ID = {entid}").AsEnumerable().Select(row => new Catalog(row)).OrderBy(x => x.Name).ThenByDescending(x => x.Version).ToList();
        }
        /// <summary>
        /// Builds Enterprise objects sorted by name, each holding its catalogs from
        /// DeserializeCatalogs sorted by name and then by version descending.
        /// </summary>
        private void Deserialize()
        {
            Enterprises = dtEnterprises.AsEnumerable().Select(row => new Enterprise(row) { Catalogs = DeserializeCatalogs(row.Field<Int64>("ID")) }).OrderBy(x => x.Name).ToList();
        }
    }
}
