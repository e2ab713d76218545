// textTools' text-style helpers on the stand-in's current drawing.
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Program.Tests.textTools
{
    public class TextStyleTests
    {
        [Fact]
        public void AssertOrMakeTextStyle_AddsTheStyleOnce_AndUnknownNamesFallBackToStandard()
        {
            Database db = AcApp.DocumentManager.Open(null).Database;
            ObjectId standard;
            using (Transaction tr = db.TransactionManager.StartTransaction())
                standard = ((TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead))["Standard"];

            Assert.Equal(standard, global::textTools.Methods.getTextStyleId("psArchText"));
            ObjectId made = global::textTools.Methods.assertOrMakeTextStyle("psArchText", "archquik.shx");
            Assert.NotEqual(standard, made);
            Assert.Equal(made, global::textTools.Methods.assertOrMakeTextStyle("psArchText", "other.shx"));
            Assert.Equal(made, global::textTools.Methods.getTextStyleId("psArchText"));
            using (Transaction tr = db.TransactionManager.StartTransaction())
                Assert.Equal("archquik.shx", ((TextStyleTableRecord)tr.GetObject(made, OpenMode.ForRead)).FileName);
        }
    }
}
