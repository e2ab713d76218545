using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using CategoryManager.v8;
using Xunit;
using CoreApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace CategoryManager.Tests
{
    // The Category Manager on layer databases made for the run: a category "Desks" whose Symbol layer is DESK-SYM
    // and whose Part Number layer is DESK-PN; WALL belongs to no category.
    [Collection("AutoCAD host")]
    public class CategoryManagerTests
    {
        static readonly string Plugin = typeof(CategoryManager.AutoCAD.v8.CategoryManagerAutoCAD.MyCommands).Assembly.Location;

        static string folder;

        static CategoryManagerTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "CategoryManager-" + Guid.NewGuid().ToString("N"));
            modVars.Master_File = Path.Combine(folder, "MasterLayers.db");
            modVars.User_File = Path.Combine(folder, "UserLayers.db");
            clsSQL.Default_File = Path.Combine(folder, "UserLayers.default.db");
            var sql = new clsSQL();
            sql.CreateMasterFile();
            sql.CreateUserFile();
            sql.SQLOpen(modVars.Master_File, modVars.User_File);
            sql.CreateMasterTables();
            sql.CreateUserTables();
            Assert.True(sql.SQLExecute("INSERT INTO MasterLayers_Parent (Parent_Name) VALUES ('Furniture');" +
                "INSERT INTO MasterLayers_Categories (Parent_id, Cat_Name) VALUES (1, 'Desks');" +
                "INSERT INTO MasterLayers_Layers (Lyr_Name, Lyr_Type) VALUES ('DESK-SYM', 0), ('DESK-PN', 1), ('WALL', 0);" +
                "INSERT INTO MasterLayers_Assigned (Cat_id, Lyr_id) VALUES (1, 1), (1, 2);" +
                "INSERT INTO sdb.MasterLayers_Parent (Parent_Name) VALUES ('Office');" +
                "INSERT INTO sdb.MasterLayers_Categories (Parent_id, Cat_Name) VALUES (1, 'Chairs');" +
                "INSERT INTO sdb.MasterLayers_Layers (Lyr_Name, Lyr_Type) VALUES ('CHAIR', 0);"));
            sql.SQLClose();
        }

        static string Drawing() => Drawing(out _);

        // With a paper-space viewport in the layout, whose handle comes out.
        static string Drawing(out string viewport)
        {
            string path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".dwg");
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                    foreach (string name in new[] { "DESK-SYM", "DESK-PN", "WALL" })
                    {
                        var layer = new LayerTableRecord { Name = name, IsFrozen = name == "DESK-SYM" };
                        lt.Add(layer);
                        tr.AddNewlyCreatedDBObject(layer, true);
                    }
                    var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                    var ps = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.PaperSpace], OpenMode.ForWrite);
                    var vp = new Viewport { CenterPoint = new Autodesk.AutoCAD.Geometry.Point3d(5, 4, 0), Width = 8, Height = 5 };
                    ps.AppendEntity(vp);
                    tr.AddNewlyCreatedDBObject(vp, true);
                    viewport = vp.Handle.ToString();
                    tr.Commit();
                }
                db.SaveAs(path, DwgVersion.Current);
            }
            return path;
        }

        static bool IsFrozen(string layer)
        {
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                return ((LayerTableRecord)tr.GetObject(lt[layer], OpenMode.ForRead)).IsFrozen;
            }
        }

        [Fact]
        public void LoadViewThawsTheTickedCategoryLayersAndFreezesTheOthers()
        {
            // The Default view ticks the Symbol leaf of every category.
            ScriptHost.Run(Drawing(), new[] { "NETLOAD", Plugin, "CategoryManager", "click btnLoad" });
            Assert.False(IsFrozen("DESK-SYM"));
            Assert.True(IsFrozen("DESK-PN"));
            Assert.True(IsFrozen("WALL"));
        }

        // A view picked from the list applies on its click: "Nothing", saved with no leaf ticked, then Desks' Part Number
        // ticked in the tree (kept in that view): only DESK-PN is thawed. The Default view is picked again afterwards.
        [Fact]
        public void AViewPickedFromTheListAndATickedLeafDecideTheLayers()
        {
            try
            {
                ScriptHost.Run(Drawing(), new[] { "NETLOAD", Plugin, "CategoryManager", "click mnuClearSym", "click mnuSaveView", "set TextBox1 Nothing", "click btnOK",
                    "click lstViews Nothing", "set TriStateTreeView1 Furniture/Desks/Part Number true", "click btnLoad" });
                Assert.False(IsFrozen("DESK-PN"));
                Assert.True(IsFrozen("DESK-SYM"));
                Assert.True(IsFrozen("WALL"));
                Assert.Equal(new[] { "3" }, Rows(Query(modVars.User_File, "SELECT c.leaf FROM MasterLayers_States_Categories c JOIN MasterLayers_States s ON s.state_id = c.state_id WHERE s.state_name = 'Nothing';")));
            }
            finally { ScriptHost.Run(Drawing(), new[] { "NETLOAD", Plugin, "CategoryManager", "click lstViews Default", "close" }); }
        }

        [Fact]
        public void InALayoutViewportTheLayersAreFrozenInThatViewportOnly()
        {
            ScriptHost.Run(Drawing(out string vp), new[] { "TILEMODE", "0", "CVPORT", "2", "NETLOAD", Plugin, "CategoryManager", "click btnLoad" });
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var viewport = (Viewport)tr.GetObject(db.GetObjectId(false, new Handle(Convert.ToInt64(vp, 16)), 0), OpenMode.ForRead);
                var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                Assert.True(viewport.IsLayerFrozenInViewport(lt["WALL"]));
                Assert.False(viewport.IsLayerFrozenInViewport(lt["DESK-SYM"]));
            }
            Assert.False(IsFrozen("WALL"));
        }

        [Fact]
        public void SaveViewAsKeepsTheTickedLeavesInTheUserDatabase()
        {
            ScriptHost.Run(Drawing(), new[] { "NETLOAD", Plugin, "CategoryManager", "click mnuSelPN", "click mnuSaveView", "set TextBox1 PN view", "click btnOK", "close" });
            var sql = new clsSQL();
            sql.SQLOpen(modVars.User_File, "");
            DataTable leaves = sql.SQLQueryDT("SELECT leaf FROM MasterLayers_States_Categories c JOIN MasterLayers_States s ON s.state_id = c.state_id WHERE s.state_name = 'PN view' AND c.tbl_id = 0 ORDER BY leaf;");
            sql.SQLClose();
            // Symbol (1) from the Default view, and Part Number (3) ticked by Select All.
            Assert.Equal(new long[] { 1, 3 }, leaves.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r["leaf"])).ToArray());
        }

        static DataTable Query(string file, string query)
        {
            var sql = new clsSQL();
            sql.SQLOpen(file, "");
            DataTable t = sql.SQLQueryDT(query);
            sql.SQLClose();
            return t;
        }

        static string[] Rows(DataTable t) => t.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();

        // Manage Layers on the user database: a category and a subcategory, a layer added, typed and assigned (not before it has a type),
        // another added and removed.
        [Fact]
        public void ManageLayersWritesCategoriesLayersAndAssignmentsToTheUserDatabase()
        {
            ScriptHost.Run(Drawing(), new[] { "NETLOAD", Plugin, "CategoryManager", "click mnuManageLayers",
                "click ParentToolStripMenuItem", "set TextBox1 Lighting", "click Button1", "close",
                "click CategoriesToolStripMenuItem", "set ComboBox1 Lighting", "set TextBox1 Lamps", "click Button1", "close",
                "click AddLayersToolStripMenuItem", "set TextBox1 LAMP", "click btnOK",
                // Rows by name: CHAIR, LAMP; columns Lyr_id, Lyr_Name, Lyr_Type, then Lamps. A layer is typed before it is assigned.
                "set C1TrueDBGrid1[1,3] True", "click OK", "set C1TrueDBGrid1[1,2] Part Number", "set C1TrueDBGrid1[1,3] True",
                "click AddLayersToolStripMenuItem", "set TextBox1 TEMP", "click btnOK",
                "set C1TrueDBGrid1[2,2] Symbol", "click RemoveLayersToolStripMenuItem", "click Yes", "close", "close" });
            Assert.Equal(new[] { "1|CHAIR|0", "2|LAMP|1" }, Rows(Query(modVars.User_File, "SELECT Lyr_id, Lyr_Name, Lyr_Type FROM MasterLayers_Layers ORDER BY Lyr_id;")));
            Assert.Equal(new[] { "Lighting|Lamps|LAMP" }, Rows(Query(modVars.User_File, "SELECT p.Parent_Name, c.Cat_Name, l.Lyr_Name FROM MasterLayers_Assigned a " +
                "JOIN MasterLayers_Categories c ON c.Cat_id = a.Cat_id JOIN MasterLayers_Parent p ON p.id = c.Parent_id JOIN MasterLayers_Layers l ON l.Lyr_id = a.Lyr_id;")));
        }

        // The master database (after its warning), then another file with the same categories: the grid shows and edits that file.
        [Fact]
        public void OpenDatabaseShowsAndEditsTheChosenFile()
        {
            string other = Path.Combine(folder, "Other.db");
            File.Copy(modVars.Master_File, other);
            var sql = new clsSQL();
            sql.SQLOpen(other, "");
            sql.SQLExecute("INSERT INTO MasterLayers_Layers (Lyr_Name, Lyr_Type) VALUES ('AAA', 0);");
            sql.SQLClose();
            // Rows by name: AAA, DESK-PN, DESK-SYM, WALL; columns Lyr_id, Lyr_Name, Lyr_Type, Desks.
            ScriptHost.Run(Drawing(), new[] { "NETLOAD", Plugin, "CategoryManager", "click mnuManageLayers",
                "click OpenDefaultDatabaseToolStripMenuItem", "click Yes", "click OpenDatabaseToolStripMenuItem", "file " + other,
                "set C1TrueDBGrid1[0,3] True", "close", "close" });
            Assert.Equal(new[] { "1|1", "1|2", "1|4" }, Rows(Query(other, "SELECT Cat_id, Lyr_id FROM MasterLayers_Assigned ORDER BY Lyr_id;")));
            Assert.Equal(new[] { "1|1", "1|2" }, Rows(Query(modVars.Master_File, "SELECT Cat_id, Lyr_id FROM MasterLayers_Assigned ORDER BY Lyr_id;")));
        }

        [Fact]
        public void CancelLeavesTheLayersAsTheyWere()
        {
            ScriptHost.Run(Drawing(), new[] { "NETLOAD", Plugin, "CategoryManager", "close" });
            Assert.True(IsFrozen("DESK-SYM"));
            Assert.False(IsFrozen("WALL"));
        }
    }
}
