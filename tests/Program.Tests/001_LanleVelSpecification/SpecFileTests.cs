using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using LanleVel.Specification;
using Xunit;
using static LanleVel.Specification.DataDefinitions;

namespace LanleVelSpecification.Tests
{
    public class SpecFileTests
    {
        internal static Database NewDb(out string file)
        {
            file = Path.Combine(Path.GetTempPath(), "spec_" + Guid.NewGuid().ToString("N") + ".pmx");
            var db = new Database(file);
            Assert.True(db.CreateDatabase());
            return db;
        }
        static Database NewDb() => NewDb(out _);
        static bool IsPlain(string file) => File.ReadAllBytes(file).Take(15).SequenceEqual(System.Text.Encoding.ASCII.GetBytes("SQLite format 3"));
        static byte[] Png(int w, int h) { using (var b = new Bitmap(w, h)) using (var m = new MemoryStream()) { b.Save(m, System.Drawing.Imaging.ImageFormat.Png); return m.ToArray(); } }

        [Fact]
        public void Job1_CreateTestCompactAndPasswords()
        {
            var db = NewDb(out var file);
            Assert.True(db.TestConnection());
            Assert.Equal(28, db.GetSchemaTables().Rows.Cast<DataRow>().Count(r => !((string)r["name"]).StartsWith("sqlite_")));
            Assert.False(IsPlain(file));
            db.ClearPassword();
            Assert.True(IsPlain(file));
            db.SetPassword();
            Assert.False(IsPlain(file));
            db.CompactDatabase(db.ConnectionString);
            Assert.True(db.TestConnection());
            db.ResetPassword();
            Assert.True(IsPlain(file));
        }

        [Fact]
        public void EncryptedFileDoesNotOpenWithoutPassword()
        {
            var db = NewDb();
            Assert.ThrowsAny<Exception>(() => db.CompactDatabase(db.ConnectionStringNoPassword));
        }

        [Fact]
        public void Job2_LineItems()
        {
            var db = NewDb();
            db.InsertItemData(new ItemData { PartNumber = "D2", Quantity = 3, ListPrice = 50, Tag1 = "B", LineNumber = 2 });
            db.InsertItemData(new ItemData { PartNumber = "D1", Quantity = 2, ListPrice = 100, Tag1 = "A", LineNumber = 1 });
            var list = db.GetItemDataList(true, 2);
            Assert.Equal(new[] { "D1", "D2" }, list.Select(i => i.PartNumber));
            Assert.Equal(new[] { 4.0, 6.0 }, list.Select(i => i.Quantity));
            var table = db.GetItemData();
            table.Rows[0]["TAG1"] = "A";
            db.UpdateItemData(table);
            Assert.Equal(150.0, Convert.ToDouble(db.GetListPriceTotalsByTag("TAG1", "A").Rows[0]["TOTAL"]));
            int noDescription = db.InsertItemData(new ItemData { PartNumber = "D3", PartDescription = null, LineNumber = 3 });
            Assert.Equal("D3 : ", db.GetPartNameAndDescription(noDescription));
        }

        [Fact]
        public void Job3_OptionsClipboardAndStandardOptions()
        {
            var db = NewDb();
            db.InsertPartOptions(new OptionData { PartID = 1, Code = "C1", Prompt = "Finish", Description = "Red", Price = 5 });
            var opt = db.GetOptionList("1").Single();
            opt.Description = "Blue";
            db.UpdatePartOption(opt);
            db.ReplacePartOption("OPTION_DESC", "Blue", "Dark Blue", 1);
            db.CopyPartOptions(1, 2);
            Assert.Equal("Dark Blue", db.GetOptionList("2").Single().Description);
            Assert.True(db.ComparePartOptions(1, 2));
            db.DeletePartOption(opt);
            Assert.Empty(db.GetOptionList("1"));

            db.CreateOptionClipboardTable();
            db.InsertOptionClipboardData(new OptionClipboard { ClipboardName = "Fav", ClipboardOptionCode = "C9", ClipboardOptionPrice = "3.5" });
            Assert.Equal("C9", db.GetOptionClipboardList("Fav").Single().ClipboardOptionCode);
            db.DeleteOptionClipboard("Fav");
            Assert.Empty(db.GetOptionClipboardList("Fav"));

            db.InsertStandardOptionData(new StandardOptionData { PartNumber = "D1", OptionCode = "C1" });
            var std = db.GetStandardOptionData();
            std.Rows[0]["OPTION_CODE"] = "C2";
            db.UpdateStandardOptionData(std);
            Assert.Equal("C2", db.GetStandardOptionData().Rows[0]["OPTION_CODE"]);
        }

        [Fact]
        public void Job4_PartDetailsAndAttributes()
        {
            var db = NewDb();
            db.InsertPartDetails(new PartDetails { PartID = 1, PartType = "Desk", Dimensions = "30x60", PackageCount = 2 });
            var details = db.GetPartDetails(1);
            details.Rows[0]["DIMENSIONS"] = "30x72";
            details.Rows[0]["PKG_COUNT"] = 3;
            db.UpdatePartDetailsData(details);
            db.CopyPartDetails(1, 2);
            var copied = db.GetPartDetails(2).Rows[0];
            Assert.Equal("30x72", copied["DIMENSIONS"]);
            Assert.Equal(3L, Convert.ToInt64(copied["PKG_COUNT"]));

            db.InsertAtttributeData(new AttributeData { PartId = 1, Note = "Fabric", Description = "Grade 3" });
            db.CopyAttributes(1, 2);
            db.GetAttributeNotes(2, out var notes, out var descriptions);
            Assert.Contains("Fabric", notes);
            Assert.Contains("Grade 3", descriptions);
            db.DeleteAttributeData(1);
            Assert.Empty(db.GetAttributeList(1));
        }

        [Fact]
        public void Job5_PicturesSwatchesAndIcons()
        {
            var db = NewDb();
            db.InsertPictureData(new PictureData { PartID = 1, Name = "big", Picture = Png(3000, 1500) }, true);
            var stored = db.GetPartPicture(1);
            Assert.Equal(new Size(1024, 512), stored.Size);
            Assert.NotNull(db.GetPartPictureThumbNail(1));
            db.CopyPartImage(1, 2);
            Assert.Equal("big", db.GetPartPictureName(2));
            // A part with two pictures: updating one by its id leaves the other as it was.
            db.InsertPictureData(new PictureData { PartID = 7, Name = "front", Picture = Png(8, 8) });
            db.InsertPictureData(new PictureData { PartID = 7, Name = "back", Picture = Png(8, 8) });
            var front = db.GetPictureData("7").Rows[0];
            db.UpdatePictureData(new PictureData { PartID = 7, Name = "front2", Picture = (byte[])front["IMAGE"] }, Convert.ToInt32(front["ID"]));
            Assert.Equal(new[] { "front2", "back" }, db.GetPictureData("7").Rows.Cast<DataRow>().Select(r => (string)r["NAME"]));
            var pictures = db.GetPictureData("7");
            pictures.Rows[1].Delete();
            db.UpdatePartPictureData(pictures);
            Assert.Equal(new[] { "front2" }, db.GetPictureData("7").Rows.Cast<DataRow>().Select(r => (string)r["NAME"]));

            db.InsertPartOptions(new OptionData { PartID = 1, Code = "C1", SwatchName = "Red" });
            db.InsertPartOptions(new OptionData { PartID = 1, Code = "C2" });
            var ids = db.GetOptionList("1").Select(o => o.ID.Value).ToArray();
            db.InsertSwatchData(new SwatchData("Red", new Bitmap(8, 8), ids[0]));
            db.UpdateSwatchData(new SwatchData("Red", new Bitmap(16, 16), ids[0]));
            Assert.Equal(16, db.GetSwatchData(ids[0]).Swatch.Width);
            db.CopyOptionSwatchData(ids[0], ids[1]);
            Assert.Equal("Red", db.GetSwatchData(ids[1]).Name);
            db.DeleteSwatchData(ids[0]);
            Assert.Equal(0, db.GetSwatchData().Rows.Cast<DataRow>().Count(r => r["IMAGE"] != DBNull.Value));

            db.InsertStatusIconData(new StatusIconData { PartID = 1, Icon = Png(16, 16) });
            db.CopyPartStatusIcon(1, 3);
            db.DeleteStatusIconData(1);
            Assert.Equal(new[] { 3L }, db.GetPartID(3, "STATUS_ICON_DATA").Select(i => (long)i).Concat(db.GetPartID(1, "STATUS_ICON_DATA").Select(i => (long)i)));
        }
        [Fact]
        public void Job6_ProjectHeaderCustomInfoGroupsViewsAndBlocks()
        {
            var db = NewDb();
            db.InsertProject(new ProjectInformation { ProjectName = "Office", ProjectFileName = "office.pmx" });
            var project = db.GetProjectInformationClass();
            project.ProjectName = "HQ";
            db.UpdateProjectInformation(project);
            Assert.Equal("HQ", db.GetProjectInformationClass().ProjectName);

            db.InsertProjectLevelCustomInformation(new ProjectCustomInformation { ProjectNote1 = "n1", ProjectImage1 = Png(2000, 1000) });
            var custom = new ProjectCustomInformation();
            db.GetAllProjectCustomInformation(ref custom);
            Assert.Equal("n1", custom.ProjectNote1);
            Assert.Equal(1280, Image.FromStream(new MemoryStream(custom.ProjectImage1)).Width);

            db.InsertGroupInformation(new GroupInformation { GroupedBy = "TAG1", GroupName = "Floor 1", TotalList = 10 });
            Assert.Equal(10.0, db.GetGroupingInformation("Floor 1").TotalList);

            db.InsertColumnViewData(new ColumnViewData("grid", "Mine", "desc", "A;B"));
            var view = db.GetColumnViewDataByName("Mine");
            view.ColumnData = "A";
            db.UpdateColumnViewData(view);
            Assert.Equal("A", db.GetColumnViewDataByName("Mine").ColumnData);

            db.InsertCADBlockInformation(new CADBlockInformation(1, "2F", "plan.dwg"));
            Assert.Equal("plan.dwg", db.GetCADBlockInformationList(1).Single().DrawingName);
        }

        // The project's order totals and a group's margin are read back as stored, so a group updated from what was read keeps its margin.
        [Fact]
        public void Job6_OrderTotalsAndGroupMarginReadBack()
        {
            var db = NewDb();
            db.InsertProject(new ProjectInformation { ProjectName = "Office", ProjectFileName = "office.pmx" });
            db.UpdateProjectInformation_AdditionalCharges(120.5, 80.25, 36695.25, 41000.75, 1);
            var project = db.GetProjectInformationClass();
            Assert.Equal((36695.25, 41000.75), (project.TotalDealerOrder, project.TotalCustomerOrder));

            db.InsertGroupInformation(new GroupInformation { GroupedBy = "TAG1", GroupName = "Floor 1", TotalList = 10, TotalMargin = 2.5 });
            var group = db.GetGroupingInformation("Floor 1");
            group.GroupDescription = "First floor";
            db.UpdateGroupInformation(group);
            Assert.Equal(2.5, db.GetGroupingInformation("Floor 1").TotalMargin);
        }

        [Fact]
        public void Job7_AddressesOrderPeopleNotesChargesTaxDiscounts()
        {
            var db = NewDb();
            db.InsertProjectInfoShipTo(new ShipToInformation { Company = "Ship Co" });
            db.InsertProjectInfoSoldTo(new SoldToInformation { Company = "Sold Co" });
            db.InsertProjectInfoAddress3(new Address3Information { Company = "Third Co" });
            db.InsertProjectInfoDealerInfoSQLite(new DealerInformation { Company = "Dealer Co" });
            var ship = new ShipToInformation(); db.ReadAllShipToData(ref ship);
            var sold = new SoldToInformation(); db.ReadAllSoldToData(ref sold);
            var third = new Address3Information(); db.ReadAllAddress3Data(ref third);
            var dealer = new DealerInformation(); db.ReadAllDealerInfoData(ref dealer);
            Assert.Equal(new[] { "Ship Co", "Sold Co", "Third Co", "Dealer Co" }, new[] { ship.Company, sold.Company, third.Company, dealer.Company });

            db.InsertOrderInformationSQLite(new OrderInformation { type = "N", PoNumber = "PO1" });
            Assert.Equal("PO1", db.GetOrderInfoAllData().Single().PoNumber);
            db.InsertProjectInfoManagementSQLite(new ProjectManagement { Name = "Ann", Department = "Sales" });
            Assert.Equal("Sales", db.GetSalesInfoName("Ann").Department);
            Assert.Equal("Ann", db.GetSalesInfoAllData().Single().Name);
            Assert.Empty(db.GetSalesmanData().Rows);

            db.InsertNotes(new NotesTable { Notes = "deliver", CustomNotes1 = "c1" });
            Assert.Equal("deliver", db.ReadAllNotes().Notes);
            var notes = new NotesTable();
            db.ReadAllNotes(ref notes);
            Assert.Equal("c1", notes.CustomNotes1);

            db.InsertAdditionalCharges(new AdditionalCharge { Description = "Freight", Amount = 25 });
            Assert.Equal(25.0, db.GetAdditionalChargeData().Single().Amount);
            var taxId = db.InsertAddedTax(new AddedTax { Description = "VAT", TaxRate = 8 });
            db.UpdateTaxAmount(12.5, taxId);
            Assert.Equal(12.5, db.GetTaxData().Single().TaxAmount);
            db.InsertDiscountDataSQLite(new DiscountData { Manufacturer = "ACME", Tier = "1", DealerPercentMinus = 40 });
            Assert.Equal(40.0, db.GetDiscountsData().Single().DealerPercentMinus);
            db.InsertDiscountNotes(new DiscountNotes { descriptionNotes = "spring" });
            Assert.Equal("spring", db.GetDiscountNotes().descriptionNotes);
        }
        [Fact]
        public void NextRowIDOfAnEmptyTableIsMinusOne()
        {
            var db = NewDb();
            Assert.Equal(-1, db.NextRowID("NOTES"));
            db.InsertNotes(new NotesTable { Notes = "n" });
            Assert.Equal(2, db.NextRowID("NOTES"));
        }
        [Fact]
        public void Job8_MigrateAnOlderFile()
        {
            var db = NewDb();
            db.InsertItemData(new ItemData { PartNumber = "OLD1", Quantity = 1, LineNumber = 1 });
            db.InsertPartOptions(new OptionData { PartID = 1, Code = "C1" });
            int optionId = db.GetOptionList("1").Single().ID.Value;
            // Make it an older file: ITEM_DATA without the last columns, PART_OPTIONS without SWATCH_NAME, swatches keyed by option id.
            db.PerformCommand("ALTER TABLE ITEM_DATA DROP COLUMN GENERAL_MARKINGS; ALTER TABLE ITEM_DATA DROP COLUMN COLOR_CODING; ALTER TABLE PART_OPTIONS DROP COLUMN SWATCH_NAME;");
            db.DropTable("SWATCH_DATA");
            db.CreateSwatchTable_ORIGINAL();
            db.InsertSwatchData_Original(new SwatchData("Red", new Bitmap(8, 8), optionId));
            db.InsertSwatchData_Original(new SwatchData("Gone", new Bitmap(8, 8), 99));

            db.RenameTable("ITEM_DATA", "Old_ITEM_DATA");
            db.AlterItemDataTableAddNewColumnsForFenvalor("Old_ITEM_DATA");
            db.CreateItemDataTable();
            db.CopyItemDataTableForFenvalor("ITEM_DATA", "Old_ITEM_DATA");
            Assert.False(db.CheckIfColumnExists("PART_OPTIONS", "SWATCH_NAME"));
            db.AlterTableAddColumn("PART_OPTIONS", "SWATCH_NAME", "TEXT", "''");
            db.CopySwatchName();
            Assert.Equal(new[] { 99 }, db.PurgeSwatchTalbleID());
            db.RenameTable("SWATCH_DATA", "Old_SWATCH_DATA");
            db.CreateSwatchTable();
            db.CopySwatchDataTable();

            Assert.Equal("OLD1", db.GetItemDataList().Single().PartNumber);
            Assert.Equal("Red", db.GetSwatchData(optionId).Name);
        }
    }
}
