using Autodesk.AutoCAD.DatabaseServices;
using Microsoft.Win32;
using Program.Tests.psCommon;
using Xunit;

namespace Program.Tests.layerTools
{
    [Collection("AutoCAD host")]
    public class LayerToolsTests
    {
        static LayerTableRecord Layer(string name)
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return (LayerTableRecord)tr.GetObject(((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead))[name], OpenMode.ForRead);
        }

        [Fact]
        public void LayersAllOff_SparesTheCurrentLayer_AndTheFormMergesALayerIntoAnother()
        {
            string plugin = typeof(global::layerTools.Methods).Assembly.Location;
            string dwg = Acad.Drawing(out string[] h, (Acad.Line(0, 0, 1, 1), "A"), (Acad.Line(5, 5, 6, 6), "B"));
            Acad.Run(dwg, "NETLOAD", plugin, "layersAllOff");
            Assert.True(Layer("A").IsOff && Layer("B").IsOff);
            Assert.False(Layer("0").IsOff);

            Registry.CurrentUser.DeleteSubKeyTree(global::layerTools.ListEntitiesOnLayer.regFolder, false);
            Acad.Run(dwg, "NETLOAD", plugin, "listEntitiesOnLayer",
                "set chkBxEntityCount true", "set chkBxLayerOn true", "set rdBtnNothing true",
                "set lstBxLayers A  (Entities: 1, Blocks: 1)", "click btnMerge",
                "set lstBxMergeTo B  (Entities: 1, Blocks: 1)", "click btnOK", "click btnOK");
            Assert.Equal("B", Acad.Get<Line>(h[0]).Layer);

            // Run again in another drawing: the form erases from the drawing now open.
            string dwg2 = Acad.Drawing(out string[] h2, (Acad.Line(0, 0, 1, 1), "C"));
            Acad.Run(dwg2, "NETLOAD", plugin, "listEntitiesOnLayer", "set rdBtnErase true", "set lstBxLayers C  (Entities: 1, Blocks: 1)", "click btnOK");
            Database db2 = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            Assert.True(db2.GetObjectId(false, new Handle(System.Convert.ToInt64(h2[0], 16)), 0).IsErased);
        }

        // With entity counts on, the list leaves the xref layer out: the saved layers are picked again by name.
        [Fact]
        public void ListEntitiesOnLayer_PicksTheSavedLayersAgain_WithXrefLayersLeftOut()
        {
            string dwg = Acad.Drawing(out _, (Acad.Line(0, 0, 1, 1), "A|X"), (Acad.Line(2, 2, 3, 3), "DOORS"), (Acad.Line(4, 4, 5, 5), "WALLS"));
            string reg = global::layerTools.ListEntitiesOnLayer.regFolder;
            Registry.CurrentUser.DeleteSubKeyTree(reg, false);
            global::Common.Methods.saveLast(reg, "chkBxEntityCount", "1");
            global::Common.Methods.saveLast(reg, "rdBtnNothing", "1");
            global::Common.Methods.saveLast(reg, "previousSelected", "DOORS,WALLS,");
            string output = Acad.Run(dwg, "NETLOAD", typeof(global::layerTools.Methods).Assembly.Location, "listEntitiesOnLayer", "click btnOK");
            Assert.Contains("LINE Layer: \"DOORS\"", output);
            Assert.Contains("LINE Layer: \"WALLS\"", output);
        }

        // A layer name with its own parentheses is taken back whole from the list with counts.
        [Fact]
        public void ListEntitiesOnLayer_TakesBackLayerNamesWithParentheses()
        {
            string plugin = typeof(global::layerTools.Methods).Assembly.Location;
            string dwg = Acad.Drawing(out string[] h, (Acad.Line(0, 0, 1, 1), "(A)"), (Acad.Line(2, 2, 3, 3), "B(1)"));
            Registry.CurrentUser.DeleteSubKeyTree(global::layerTools.ListEntitiesOnLayer.regFolder, false);
            Acad.Run(dwg, "NETLOAD", plugin, "listEntitiesOnLayer", "set chkBxEntityCount true", "set chkBxLayerOn true", "set rdBtnNothing true",
                "set lstBxLayers (A)  (Entities: 1, Blocks: 1)", "click btnMerge", "set lstBxMergeTo B(1)  (Entities: 1, Blocks: 1)", "click btnOK", "click btnOK");
            Assert.Equal("B(1)", Acad.Get<Line>(h[0]).Layer);
            Registry.CurrentUser.DeleteSubKeyTree(global::layerTools.ListEntitiesOnLayer.regFolder, false);
            Acad.Run(dwg, "NETLOAD", plugin, "listEntitiesOnLayer", "set chkBxEntityCount true", "set rdBtnErase true", "set lstBxLayers B(1)  (Entities: 1, Blocks: 1)", "click btnOK");
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            Assert.True(db.GetObjectId(false, new Handle(System.Convert.ToInt64(h[1], 16)), 0).IsErased);
        }

        // A name already in use is refused and asked for again.
        [Fact]
        public void TestCreateLayer_AsksAgainAfterAnExistingName()
        {
            string dwg = Acad.Drawing(out _, (Acad.Line(0, 0, 1, 1), "DOORS"));
            Acad.Run(dwg, "NETLOAD", typeof(global::layerTools.Methods).Assembly.Location, "testCreateLayer", "DOORS", "click OK", "WALLS");
            Assert.Equal("WALLS", Layer("WALLS").Name);
        }
    }
}
