/*
 * Builds a check tree of parent groups, categories and three fixed leaves (Symbol, Install Text,
 * Part Number) from two parallel table sets, one unprefixed and one under the "sdb." prefix. Named
 * views are stored in sdb.MasterLayers_States and listed in lstViews behind a synthetic "Default"
 * row with id 0. Choosing a view re-checks leaves from sdb.MasterLayers_States_Categories, and
 * while a saved view is selected each leaf check change is written at once. Load View turns the
 * checked leaves into a thawed layer list and every other layer into a frozen list, writes both to
 * temp files and ends the dialog with OK. The isLoading flag stops AfterCheck from writing while
 * code rather than the user changes checks, and the tree must exist before views are applied,
 * which is why Shown calls LoadTree before LoadStates.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CategoryManager.v8;
using CategoryManager.v8.My;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace CategoryManager.v8
{
    public partial class frmMain
    {
        /// <summary>
        /// Single database wrapper used by every query below; it is opened in frmMain_Load and
        /// closed in frmMain_FormClosing.
        /// </summary>
        public clsSQL sql;
        /// <summary>
        /// True while the tree is rebuilt or checks are set in code; TreeView1_AfterCheck writes
        /// nothing while it is set.
        /// </summary>
        private bool isLoading;

        /// <summary>
        /// Handlers are attached and isLoading is set before InitializeComponent, so check events
        /// raised during control setup are not saved.
        /// </summary>
        public frmMain()
        {
            FormClosing += frmMain_FormClosing;
            Load += frmMain_Load;
            Shown += frmMain_Shown;
            sql = new clsSQL();
            isLoading = true;
            InitializeComponent();
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' literal, e.g. O'Neil becomes
        /// O''Neil; null is returned as is. The same doubling is the escape rule in
        /// DataTable.Select filters, where LoadState also uses it.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            sql.SQLClose();
        }

        /// <summary>
        /// File steps run before the connection opens. A user file is created only when the copy
        /// step returns false, and tables are created only in files this call reports as new, and
        /// only if SQLOpen succeeds.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            bool masterCreated = sql.CreateMasterFile();
            var userCopied = sql.CopyDefaultFileToUserFile();
            var defaultCopied = sql.CopyUserFileToDefaultFile();
            var userCreated = false;
            if (!userCopied)
            {
                userCreated = sql.CreateUserFile();
            }

            if (sql.SQLOpen(modVars.Master_File, modVars.User_File))
            {
                if (masterCreated)
                {
                    sql.CreateMasterTables();
                }

                if (userCreated)
                {
                    sql.CreateUserTables();
                    sql.CopyUserFileToDefaultFile();
                }
            }
        }

        /// <summary>
        /// LoadStates ends in SelectState, which checks existing leaf nodes, so the tree has to be
        /// built first.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            LoadTree();
            LoadStates();
        }

        /// <summary>
        /// Writes the text with trailing pipes trimmed, followed by a newline. Any exception is
        /// shown in a message box and returns false, and btnLoad_Click then stops before setting
        /// DialogResult.
        /// </summary>
        private bool WriteTemp(string myfile, string mystring)
        {
            try
            {
                using (var writer = new StreamWriter(myfile))
                {
                    writer.WriteLine(mystring.TrimEnd('|'));
                    writer.Close();
                }

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns every layer name from both layer tables that is not in the thawed list, with a
        /// pipe after each. For example, thawed "A|B|" splits into A, B and an empty entry, so
        /// layers A, B and C give "C|". Matching is exact and case-sensitive. Empty input splits
        /// into one empty entry, so every layer comes out frozen.
        /// </summary>
        private string GetFrozenLayers(string thawedlayers)
        {
            var result = "";
            var thawedList = thawedlayers.Split('|').ToList();
            var dt = sql.SQLQueryDT("SELECT * FROM MasterLayers_Layers ORDER BY Lyr_Name ASC;");
            var nd = sql.SQLQueryDT("SELECT * FROM sdb.MasterLayers_Layers ORDER BY Lyr_Name ASC;");
            // Merge appends the sdb rows to the unprefixed ones, so both sets are checked against
            // the thawed list.
            dt.Merge(nd);
            foreach (DataRow row in dt.Rows)
            {
                var layerName = Conversions.ToString(row["Lyr_Name"]);
                var index = thawedList.IndexOf(layerName);
                if (index == -1)
                {
                    result = result + layerName + "|";
                }
            }

            return result;
        }

        /// <summary>
        /// Walks parent (level 0), category (level 1) and leaf (level 2) nodes. For each checked
        /// leaf it collects the names of layers assigned to that category with the matching layer
        /// type. The result ends in a pipe, and a layer assigned to several checked leaves appears
        /// once for each.
        /// </summary>
        private string GetThawedLayers()
        {
            var result = "";
            foreach (TreeNode parentNode in TriStateTreeView1.Nodes)
            {
                foreach (TreeNode categoryNode in parentNode.Nodes)
                {
                    // Category and leaf nodes carry the category's DataRow in Tag, as set in
                    // LoadTreeFromTables.
                    var row = (DataRow)categoryNode.Tag;
                    var catId = Conversions.ToString(row["cat_id"]);
                    foreach (TreeNode leafNode in categoryNode.Nodes)
                    {
                        if (!leafNode.Checked)
                        {
                            continue;
                        }

                        // These Lyr_Type codes are Symbol 0, Part Number 1 and Install Text 2.
                        // They differ from the leaf codes 1, 2 and 3 used for stored views. A leaf
                        // with any other text stays -1 and is skipped.
                        var layerType = -1;
                        var text = leafNode.Text;
                        if (Operators.CompareString(text, "Symbol", false) == 0)
                        {
                            layerType = 0;
                        }
                        else if (Operators.CompareString(text, "Install Text", false) == 0)
                        {
                            layerType = 2;
                        }
                        else if (Operators.CompareString(text, "Part Number", false) == 0)
                        {
                            layerType = 1;
                        }

                        if (layerType != -1)
                        {
                            // Both table sets are queried with the same cat_id, whichever set the
                            // category node came from.
                            var dt = sql.SQLQueryDT("SELECT * FROM MasterLayers_Assigned mla LEFT JOIN MasterLayers_Layers mll ON mla.Lyr_id = mll.Lyr_id WHERE Cat_id='" + SqlText(catId) + "' AND Lyr_Type='" + Conversions.ToString(layerType) + "';");
                            var nd = sql.SQLQueryDT("SELECT * FROM sdb.MasterLayers_Assigned mla LEFT JOIN sdb.MasterLayers_Layers mll ON mla.Lyr_id = mll.Lyr_id WHERE Cat_id='" + SqlText(catId) + "' AND Lyr_Type='" + Conversions.ToString(layerType) + "';");
                            dt.Merge(nd);
                            foreach (DataRow layerRow in dt.Rows)
                            {
                                var layerName = Conversions.ToString(layerRow["Lyr_Name"]);
                                result = result + layerName + "|";
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Unchecks every given node and all its descendants. Each change raises AfterCheck, so
        /// callers set isLoading first when nothing should be written.
        /// </summary>
        public void UncheckAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = false;
                CheckChildren(node, false);
            }
        }

        /// <summary>
        /// Depth-first: a node's children are set before the node itself.
        /// </summary>
        private void CheckChildren(TreeNode rootNode, bool isChecked)
        {
            foreach (TreeNode node in rootNode.Nodes)
            {
                CheckChildren(node, isChecked);
                node.Checked = isChecked;
            }
        }

        /// <summary>
        /// The "Default" view, which is never stored: every check is cleared and only the Symbol
        /// leaves are checked.
        /// </summary>
        private void DefaultCheckboxes()
        {
            isLoading = true;
            UncheckAllNodes(TriStateTreeView1.Nodes);
            foreach (TreeNode parentNode in TriStateTreeView1.Nodes)
            {
                foreach (TreeNode categoryNode in parentNode.Nodes)
                {
                    foreach (TreeNode leafNode in categoryNode.Nodes)
                    {
                        if (Operators.CompareString(leafNode.Text, "Symbol", false) == 0)
                        {
                            leafNode.Checked = true;
                        }
                    }
                }
            }

            isLoading = false;
        }

        /// <summary>
        /// Sets each leaf whose text matches exactly. isLoading is left false here, so with a saved
        /// view selected each change goes through EditTreeState and is written at once.
        /// </summary>
        private void CheckCheckboxes(string node_text, bool node_check)
        {
            foreach (TreeNode parentNode in TriStateTreeView1.Nodes)
            {
                foreach (TreeNode categoryNode in parentNode.Nodes)
                {
                    foreach (TreeNode leafNode in categoryNode.Nodes)
                    {
                        if (Operators.CompareString(leafNode.Text, node_text, false) == 0)
                        {
                            leafNode.Checked = node_check;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The synthetic Default row gets state_id 0 and is inserted at index 0, so saved views
        /// start at index 1.
        /// </summary>
        private void LoadStates()
        {
            var table = sql.SQLQueryDT("SELECT * FROM sdb.MasterLayers_States ORDER BY state_name ASC;");
            var row = table.NewRow();
            row["state_id"] = 0;
            row["state_name"] = "Default";
            table.Rows.InsertAt(row, 0);
            lstViews.DisplayMember = "state_name";
            lstViews.DataSource = table;
            // The stored index is restored only when it is within the list's upper bound;
            // otherwise the selection made by data binding stays.
            int lastView = My.MySettingsProperty.Settings.lastview;
            if (lastView <= (lstViews.Items.Count - 1))
            {
                lstViews.SelectedIndex = lastView;
            }

            SelectState();
        }

        /// <summary>
        /// Clears all checks, then checks each leaf that has a stored row for its category and leaf
        /// code (Symbol 1, Install Text 2, Part Number 3). Rows are matched on cat_id alone; tbl_id
        /// is not part of the filter.
        /// </summary>
        private void LoadState(string stateid)
        {
            isLoading = true;
            var table = sql.SQLQueryDT("SELECT * FROM sdb.MasterLayers_States_Categories WHERE state_id='" + SqlText(stateid) + "';");
            UncheckAllNodes(TriStateTreeView1.Nodes);
            foreach (TreeNode parentNode in TriStateTreeView1.Nodes)
            {
                foreach (TreeNode categoryNode in parentNode.Nodes)
                {
                    var row = (DataRow)categoryNode.Tag;
                    var catId = Conversions.ToString(row["cat_id"]);
                    var stateRows = table.Select(string.Format("cat_id='{0}'", SqlText(catId)));
                    foreach (TreeNode leafNode in categoryNode.Nodes)
                    {
                        var leaf = 0;
                        var text = leafNode.Text;
                        if (Operators.CompareString(text, "Symbol", false) == 0)
                        {
                            leaf = 1;
                        }
                        else if (Operators.CompareString(text, "Install Text", false) == 0)
                        {
                            leaf = 2;
                        }
                        else if (Operators.CompareString(text, "Part Number", false) == 0)
                        {
                            leaf = 3;
                        }
                        else
                        {
                            continue;
                        }

                        // The VB comparison lets a stored leaf value of either 2 or "2" match code
                        // 2.
                        var match = stateRows.FirstOrDefault(q => Operators.ConditionalCompareObjectEqual(q["leaf"], leaf, false));
                        if (match != null)
                        {
                            leafNode.Checked = true;
                        }
                    }
                }
            }

            isLoading = false;
        }

        /// <summary>
        /// Inserts the view name, then reads back the highest state_id as the new view's id. It
        /// then builds one INSERT per checked leaf into a single batch. For example, Symbol checked
        /// in one category and Symbol plus Part Number in another gives three statements sent in
        /// one SQLExecute call. If nothing is checked, an empty string is sent.
        /// </summary>
        private void SaveState(string statename)
        {
            sql.SQLExecute("INSERT INTO sdb.MasterLayers_States (state_name) VALUES ('" + SqlText(statename) + "');");
            var query = "SELECT state_id FROM sdb.MasterLayers_States ORDER BY state_id DESC LIMIT 1;";
            var stateId = Conversions.ToLong(sql.SQLExecuteScalar(query));
            var statements = string.Empty;
            foreach (TreeNode parentNode in TriStateTreeView1.Nodes)
            {
                foreach (TreeNode categoryNode in parentNode.Nodes)
                {
                    var row = (DataRow)categoryNode.Tag;
                    var catId = Conversions.ToString(row["cat_id"]);
                    var tblId = Conversions.ToString(row["tbl_id"]);
                    foreach (TreeNode leafNode in categoryNode.Nodes)
                    {
                        if (!leafNode.Checked)
                        {
                            continue;
                        }

                        var leaf = -1;
                        var text = leafNode.Text;
                        if (Operators.CompareString(text, "Symbol", false) == 0)
                        {
                            leaf = 1;
                        }
                        else if (Operators.CompareString(text, "Install Text", false) == 0)
                        {
                            leaf = 2;
                        }
                        else if (Operators.CompareString(text, "Part Number", false) == 0)
                        {
                            leaf = 3;
                        }

                        if (leaf != -1)
                        {
                            statements += "INSERT INTO sdb.MasterLayers_States_Categories (state_id, cat_id, tbl_id, leaf) VALUES ('" + Conversions.ToString(stateId) + "','" + SqlText(catId) + "','" + SqlText(tblId) + "','" + Conversions.ToString(leaf) + "');";
                        }
                    }
                }
            }

            sql.SQLExecute(statements);
        }

        /// <summary>
        /// Stores only the name with no category rows, so loading this view shows every leaf
        /// unchecked.
        /// </summary>
        private void NewState(string statename)
        {
            sql.SQLExecute("INSERT INTO sdb.MasterLayers_States (state_name) VALUES ('" + SqlText(statename) + "');");
        }

        /// <summary>
        /// No ValueMember is set, so SelectedItem and SelectedValue are both the bound row, and
        /// index 0 is read as the view id. Id "0" is the Default row and gets DefaultCheckboxes;
        /// any other id is loaded from the database. The selected index is saved to settings on
        /// every call.
        /// </summary>
        private void SelectState()
        {
            if (Operators.CompareString(Conversions.ToString(NewLateBinding.LateIndexGet(lstViews.SelectedItem, new object[] { 0 }, null)), "0", false) != 0)
            {
                LoadState(Conversions.ToString(NewLateBinding.LateIndexGet(lstViews.SelectedValue, new object[] { 0 }, null)));
            }
            else
            {
                DefaultCheckboxes();
            }

            My.MySettingsProperty.Settings.lastview = lstViews.SelectedIndex;
            My.MySettingsProperty.Settings.Save();
        }

        private void EditState()
        {
        }

        /// <summary>
        /// An empty id does nothing. After the delete, the tree and the view list are rebuilt, and
        /// the list's selection is reapplied.
        /// </summary>
        private void RemoveState(string stateid)
        {
            if (Operators.CompareString(stateid, "", false) != 0)
            {
                sql.SQLExecute("DELETE FROM sdb.MasterLayers_States WHERE state_id='" + SqlText(stateid) + "';");
                LoadTree();
                LoadStates();
            }
        }

        /// <summary>
        /// Only mouse clicks apply a view here; moving the selection with the keyboard does not
        /// call SelectState.
        /// </summary>
        private void lstViews_MouseClick(object sender, MouseEventArgs e)
        {
            SelectState();
        }

        /// <summary>
        /// The unprefixed tables are loaded with tbl_id 0 and then the sdb tables with tbl_id 1.
        /// Their parents become separate top-level nodes, with the first set listed first.
        /// </summary>
        private void LoadTree()
        {
            isLoading = true;
            TriStateTreeView1.Nodes.Clear();
            LoadTreeFromTables("MasterLayers_Parent", "MasterLayers_Categories", 0);
            LoadTreeFromTables("sdb.MasterLayers_Parent", "sdb.MasterLayers_Categories", 1);
            isLoading = false;
        }

        /// <summary>
        /// The tbl_id argument is stamped into each category row so that leaves can later report
        /// which table set they came from.
        /// </summary>
        private void LoadTreeFromTables(string parent_table, string category_table, int tbl_id)
        {
            var dt = sql.SQLQueryDT(string.Format("SELECT * FROM {0} ORDER BY Parent_Name ASC;", parent_table));
            foreach (DataRow row in dt.Rows)
            {
                var child = new TreeNode();
                TriStateTreeView1.Nodes.Add(child);
                child.StateImageIndex = 0;
                child.Text = Conversions.ToString(row["Parent_Name"]);
                child.Tag = row;
                // The parent's id column is matched against Parent_id as a quoted string.
                var nd = sql.SQLQueryDT(string.Format("SELECT * FROM {1} WHERE Parent_id='{0}' ORDER BY Cat_Name ASC;", SqlText(Convert.ToString(row["id"])), category_table));
                var column = new DataColumn();
                column.ColumnName = "Tbl_id";
                column.DataType = typeof(int);
                column.DefaultValue = false;

                nd.Columns.Add(column);
                foreach (DataRow categoryRow in nd.Rows)
                {
                    categoryRow["Tbl_id"] = tbl_id;
                }

                // ToTable makes a sorted copy, so category and leaf Tags point at rows of that
                // copy, which include the added Tbl_id column.
                var dv = new DataView(nd)
                {
                    Sort = "Cat_Name ASC"
                };
                foreach (DataRow sortedRow in dv.ToTable().Rows)
                {
                    var categoryNode = new TreeNode();
                    child.Nodes.Add(categoryNode);
                    categoryNode.StateImageIndex = 0;
                    categoryNode.Text = Conversions.ToString(sortedRow["Cat_Name"]);
                    categoryNode.Tag = sortedRow;
                    // Every category gets these three leaves in this order. All three share the
                    // category row as Tag, so a leaf alone gives EditTreeState its Cat_id and
                    // tbl_id.
                    var values = new[]
                    {
                        "Symbol",
                        "Install Text",
                        "Part Number"
                    };
                    foreach (var text in values)
                    {
                        var leafNode = new TreeNode();
                        categoryNode.Nodes.Add(leafNode);
                        leafNode.StateImageIndex = 0;
                        leafNode.Text = text;
                        leafNode.Tag = sortedRow;
                    }
                }

                child.Expand();
            }
        }

        /// <summary>
        /// Only leaf (level 2) changes are saved; check changes on parent or category nodes are
        /// ignored.
        /// </summary>
        private void TreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (!isLoading && (e.Node.Level == 2))
            {
                EditTreeState(e.Node);
            }
        }

        /// <summary>
        /// Does nothing for the Default view (id "0"). A check inserts a row for the view, category
        /// and leaf code, and an uncheck deletes rows matching cat_id, leaf and state_id. For
        /// example, checking Install Text under category 7 in view 3 inserts ('3','7',tbl,'2').
        /// Leaf text outside the three names gives code 0.
        /// </summary>
        private void EditTreeState(TreeNode node)
        {
            if (Operators.CompareString(Conversions.ToString(NewLateBinding.LateIndexGet(lstViews.SelectedValue, new object[] { 0 }, null)), "0", false) != 0)
            {
                var row = (DataRow)node.Tag;
                var stateId = Conversions.ToString(NewLateBinding.LateIndexGet(lstViews.SelectedValue, new object[] { 0 }, null));
                // "Cat_id" and "tbl_id" differ in case from other uses, such as the added
                // "Tbl_id"; DataRow name lookup falls back to case-insensitive matching when the
                // name is unique.
                var catId = Conversions.ToString(row["Cat_id"]);
                var tblId = Conversions.ToString(row["tbl_id"]);
                var leaf = 0;
                var text = node.Text;
                if (Operators.CompareString(text, "Symbol", false) == 0)
                {
                    leaf = 1;
                }
                else if (Operators.CompareString(text, "Install Text", false) == 0)
                {
                    leaf = 2;
                }
                else if (Operators.CompareString(text, "Part Number", false) == 0)
                {
                    leaf = 3;
                }

                if (node.Checked)
                {
                    var query = "";
                    query += "INSERT INTO sdb.MasterLayers_States_Categories (state_id, cat_id, tbl_id, leaf) VALUES ('" + SqlText(stateId) + "','" + SqlText(catId) + "','" + SqlText(tblId) + "','" + Conversions.ToString(leaf) + "');";
                    sql.SQLExecute(query);
                }
                else
                {
                    var deleteQuery = "DELETE FROM sdb.MasterLayers_States_Categories WHERE cat_id='" + SqlText(catId) + "' AND leaf='" + Conversions.ToString(leaf) + "' AND state_id='" + SqlText(stateId) + "';";
                    sql.SQLExecute(deleteQuery);
                }
            }
        }

        /// <summary>
        /// Fresh temp file paths go into modVars for whatever reads them after the dialog ends. The
        /// thawed list is built first because the frozen list is derived from it. The frozen file
        /// is written only if the thawed write succeeded, and only when both succeed does setting
        /// DialogResult close the modal form with OK. For example, "L1|L2|" is written as "L1|L2".
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            modVars.Temp_File_Thawed = Path.GetTempFileName();
            modVars.Temp_File_Frozen = Path.GetTempFileName();
            var thawedLayers = GetThawedLayers();
            var frozenLayers = GetFrozenLayers(thawedLayers);
            if (WriteTemp(modVars.Temp_File_Thawed, thawedLayers.TrimEnd('|')))
            {
                if (WriteTemp(modVars.Temp_File_Frozen, frozenLayers.TrimEnd('|')))
                {
                    DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// The Delete key goes through the same confirmation as Edit &gt; Remove View.
        /// </summary>
        private void lstViews_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                mnuRemoveView.PerformClick();
            }
        }

        /// <summary>
        /// The context-menu items forward to the main-menu items with PerformClick, so each action
        /// has a single handler.
        /// </summary>
        private void RemoveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mnuRemoveView.PerformClick();
        }

        /// <summary>
        /// An empty name skips the insert, but the view list is still reloaded whenever OK is
        /// pressed.
        /// </summary>
        private void mnuNewView_Click(object sender, EventArgs e)
        {
            var saveState = new frmSaveState
            {
                Text = "New View"
            };
            if (saveState.ShowDialog() == DialogResult.OK)
            {
                if (Operators.CompareString(saveState.TextBox1.Text, "", false) != 0)
                {
                    NewState(saveState.TextBox1.Text);
                }

                LoadStates();
            }
        }

        /// <summary>
        /// Saves the current checks under a new view name; an empty name saves nothing.
        /// </summary>
        private void mnuSaveView_Click(object sender, EventArgs e)
        {
            var saveState = new frmSaveState();
            if (saveState.ShowDialog() == DialogResult.OK)
            {
                if (Operators.CompareString(saveState.TextBox1.Text, "", false) != 0)
                {
                    SaveState(saveState.TextBox1.Text);
                }

                LoadStates();
            }
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The Default row cannot be removed, and removal needs a Yes answer.
        /// </summary>
        private void mnuRemoveView_Click(object sender, EventArgs e)
        {
            if (Operators.CompareString(Conversions.ToString(NewLateBinding.LateIndexGet(lstViews.SelectedValue, new object[] { 0 }, null)), "0", false) != 0)
            {
                var expression = "Are you sure you want to remove this view?";
                if (Interaction.MsgBox(expression, MsgBoxStyle.YesNo, "Category Manager") == MsgBoxResult.Yes)
                {
                    RemoveState(Conversions.ToString(NewLateBinding.LateIndexGet(lstViews.SelectedValue, new object[] { 0 }, null)));
                }
            }
        }

        /// <summary>
        /// Once the layer dialog closes, the tree and views are rebuilt so they reflect whatever
        /// that dialog changed in the tables.
        /// </summary>
        private void mnuManageLayers_Click(object sender, EventArgs e)
        {
            var admin = new frmAdmin();
            admin.ShowDialog();
            LoadTree();
            LoadStates();
        }

        private void SaveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mnuSaveView.PerformClick();
        }

        private void NewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mnuNewView.PerformClick();
        }

        /// <summary>
        /// The Select All and Clear All items each set one leaf kind across every category.
        /// </summary>
        private void mnuSelSym_Click(object sender, EventArgs e)
        {
            CheckCheckboxes("Symbol", true);
        }

        private void mnuSelText_Click(object sender, EventArgs e)
        {
            CheckCheckboxes("Install Text", true);
        }

        private void mnuSelPN_Click(object sender, EventArgs e)
        {
            CheckCheckboxes("Part Number", true);
        }

        private void mnuClearSym_Click(object sender, EventArgs e)
        {
            CheckCheckboxes("Symbol", false);
        }

        private void mnuClearText_Click(object sender, EventArgs e)
        {
            CheckCheckboxes("Install Text", false);
        }

        private void mnuClearPN_Click(object sender, EventArgs e)
        {
            CheckCheckboxes("Part Number", false);
        }

        /// <summary>
        /// These handlers route the tree's context menu to the matching Edit menu items.
        /// </summary>
        private void SymbolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mnuSelSym.PerformClick();
        }

        private void InstallTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mnuSelText.PerformClick();
        }

        private void PartNumberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mnuSelPN.PerformClick();
        }

        private void SymbolToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            mnuClearSym.PerformClick();
        }

        private void InstallTextToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            mnuClearText.PerformClick();
        }

        private void PartNumberToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            mnuClearPN.PerformClick();
        }
    }
}
