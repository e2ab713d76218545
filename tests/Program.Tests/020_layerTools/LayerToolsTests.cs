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
        }
    }
}
