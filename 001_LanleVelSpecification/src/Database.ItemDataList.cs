/*
 * Loads line items from a SQLite database into ItemData objects. It also looks up part names and
 * attributes, stores named column-viewing layouts, and creates a few auxiliary tables. Reads go
 * through FillData or a local SQLiteDataAdapter, which fill a DataTable over a new connection
 * opened from the shared ConnectionString and closed again on every call. Writes go through the
 * two PerformCommand overloads. Each runs one statement in its own ReadCommitted transaction and
 * returns the new rowid for statements containing "INSERT", 0 for other successful statements, or
 * -1 after showing the error in a message box. The column-viewing methods read and write
 * COLUMN_VIEWING_DATA, so CreateColumnViewData has to have run against a database before they can
 * find that table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Windows.Forms;
using static LanleVel.Specification.DataDefinitions;


namespace LanleVel.Specification
{
    public partial class Database
    {
        // get item data
        // input param: bool - to expand item
        public List<ItemData> GetItemDataList(bool expand = false, double expQty = 0.0)
        {
            // create an empty array
            List<ItemData> itemArray = new List<ItemData>();

            // Any exception raised while reading or converting a row lands in the catch below,
            // which returns the items mapped before the failing row. Examples are a missing
            // required column or a cell whose stored type does not match its cast. The caller then
            // gets a shorter list and no error.
            try
            {
                // The parameterless GetItemData call supplies the raw item rows. Every column read
                // below outside the two optional blocks must exist in this table, or the indexer
                // throws.
                DataTable tempTable = GetItemData();

                // sort by line number
                DataView view = tempTable.DefaultView;
                // The sort expression is applied to the default view only; the underlying table
                // keeps its original row order.
                view.Sort = "LINE_NUMBER ASC";
                // ToTable copies the rows in view order, so walking sortedTable by index visits
                // items by ascending LINE_NUMBER. Indexing tempTable.Rows directly would ignore
                // the sort.
                DataTable sortedTable = view.ToTable();

                // create a ItemData object
                for (int row = 0; row < sortedTable.Rows.Count; row++)
                {
                    // Each row becomes exactly one new ItemData, added to the result in the same
                    // sorted order.
                    DataRow tableRow = sortedTable.Rows[row];
                    ItemData itemData = new ItemData();

                    // retrieve values
                    object objCheck = tableRow["ID"];
                    // Every column follows the same pattern: test for DBNull, convert when
                    // present, otherwise write a fixed default. The defaults are -1 for ID, Status
                    // and the first LineNumber read, "" for text, 0.0 for doubles, false for flags
                    // and null for byte arrays.
                    if (objCheck != DBNull.Value)
                    {
                        // Convert.ToInt32 accepts whatever numeric type the adapter produced, such
                        // as a long from an INTEGER column, where a direct unboxing cast to int
                        // would throw.
                        itemData.ID = Convert.ToInt32(tableRow["ID"]);
                    }
                    else
                        itemData.ID = -1;

                    // BOM line
                    objCheck = tableRow["LINE_NUMBER"];
                    // LINE_NUMBER is read again near the end of the loop, and that later read sets
                    // LineNumber to 0 when the cell is null. A null LINE_NUMBER therefore ends as
                    // 0, not -1.
                    if (objCheck != DBNull.Value)
                    {
                        itemData.LineNumber = Convert.ToInt32(tableRow["LINE_NUMBER"]);
                    }
                    else
                        itemData.LineNumber = -1;

                    objCheck = tableRow["STATUS"];
                    // A null status becomes -1, keeping it apart from any status value actually
                    // stored.
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Status = Convert.ToInt32(tableRow["STATUS"]);
                    }
                    else
                        itemData.Status = -1;

                    objCheck = tableRow["ENT_CODE"];
                    if (objCheck != DBNull.Value)
                    {
                        // The direct string cast requires the cell to hold text. A number stored
                        // in ENT_CODE would throw InvalidCastException and stop the whole read
                        // through the outer catch.
                        itemData.EnterpriseCode = ((string)tableRow["ENT_CODE"]);
                    }
                    else
                        itemData.EnterpriseCode = "";

                    objCheck = tableRow["ENT_DESC"];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.EnterpriseDescription = ((string)tableRow["ENT_DESC"]);
                    }
                    else
                        itemData.EnterpriseDescription = "";

                    objCheck = tableRow["CAT_CODE"];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.CatalogCode = ((string)tableRow["CAT_CODE"]);
                    }
                    else
                        itemData.CatalogCode = "";

                    objCheck = tableRow["CAT_DESC"];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.CatalogDescription = ((string)tableRow["CAT_DESC"]);
                    }
                    else
                        itemData.CatalogDescription = "";

                    // From here on the column name is held in name, so the DBNull test and the
                    // read always use the same column.
                    string name = "CAT_VERSION";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.CatalogVersion = ((string)tableRow[name]);
                    }
                    else
                        itemData.CatalogVersion = "";

                    name = "QTY";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // The unboxing cast succeeds only if the adapter produced a double for
                        // this cell. Any other boxed numeric type throws and ends the read.
                        itemData.Quantity = ((double)tableRow[name]);
                    }
                    else
                        itemData.Quantity = 0.0;

                    // Only Quantity is multiplied. For example, QTY 3 with expand true and expQty
                    // 2 gives 6. The extended prices, weights and volumes below are copied from
                    // the row unscaled. With expand true and the default expQty of 0.0, every
                    // quantity becomes 0.
                    if (expand) itemData.Quantity *= expQty;

                    name = "PART_NUM";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.PartNumber = ((string)tableRow[name]);
                    }
                    else
                        itemData.PartNumber = "";

                    name = "PART_DESC";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.PartDescription = ((string)tableRow[name]);
                    }
                    else
                        itemData.PartDescription = "";

                    name = "PART_DESC_EXT";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.PartDescriptionExtended = ((string)tableRow[name]);
                    }
                    else
                        itemData.PartDescriptionExtended = "";

                    name = "PART_TYPE";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.PartType = ((string)tableRow[name]);
                    }
                    else
                        itemData.PartType = "";

                    name = "TAG1";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Tag1 = ((string)tableRow[name]);
                    }
                    else
                        itemData.Tag1 = "";

                    name = "TAG2";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Tag2 = ((string)tableRow[name]);
                    }
                    else
                        itemData.Tag2 = "";

                    name = "TAG3";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Tag3 = ((string)tableRow[name]);
                    }
                    else
                        itemData.Tag3 = "";

                    name = "TAG4";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Tag4 = ((string)tableRow[name]);
                    }
                    else
                        itemData.Tag4 = "";

                    name = "TAG5";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Tag5 = ((string)tableRow[name]);
                    }
                    else
                        itemData.Tag5 = "";

                    name = "LIST_PRICE";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // Price columns are copied as stored; no price or extension is
                        // recalculated here from Quantity.
                        itemData.ListPrice = ((double)tableRow[name]);
                    }
                    else
                        itemData.ListPrice = 0.0;

                    name = "LIST_PRICE_LOCKED";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // The bool cast needs the adapter to have produced a boolean for this
                        // column. A cell read back as an integer 0 or 1 would throw instead.
                        itemData.ListPriceLocked = ((bool)tableRow[name]);
                    }
                    else
                        itemData.ListPriceLocked = false;

                    name = "LIST_PRICE_EXT";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.ListPriceExtended = ((double)tableRow[name]);
                    }
                    else
                        itemData.ListPriceExtended = 0.0;

                    name = "CUSTOMER_PRICE";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // CUSTOMER_* columns fill the Sell* properties and DEALER_* columns fill
                        // the Purchase* properties, so column names and property names differ from
                        // here on.
                        itemData.SellPrice = ((double)tableRow[name]);
                    }
                    else
                        itemData.SellPrice = 0.0;

                    name = "CUSTOMER_EXT";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.SellPriceExtended = ((double)tableRow[name]);
                    }
                    else
                        itemData.SellPriceExtended = 0.0;

                    name = "CUSTOMER_PERCENT";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // The percent columns are copied as stored; nothing here derives them from
                        // the prices.
                        itemData.SellPercent = ((double)tableRow[name]);
                    }
                    else
                        itemData.SellPercent = 0.0;

                    name = "DEALER_PRICE";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.PurchasePrice = ((double)tableRow[name]);
                    }
                    else
                        itemData.PurchasePrice = 0.0;

                    name = "DEALER_EXT";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.PurchasePriceExtended = ((double)tableRow[name]);
                    }
                    else
                        itemData.PurchasePriceExtended = 0.0;

                    name = "DEALER_PERCENT";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.PurchasePercent = ((double)tableRow[name]);
                    }
                    else
                        itemData.PurchasePercent = 0.0;

                    name = "MARGIN";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Margin = ((double)tableRow[name]);
                    }
                    else
                        itemData.Margin = 0.0;

                    name = "MARGIN_EXT";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.MarginExtended = ((double)tableRow[name]);
                    }
                    else
                        itemData.MarginExtended = 0.0;

                    name = "MARGIN_PERCENT";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.MarginPercent = ((double)tableRow[name]);
                    }
                    else
                        itemData.MarginPercent = 0.0;

                    name = "PRICE_ZONE";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // A null price zone becomes 0, not -1 as for ID and Status.
                        itemData.PriceZone = Convert.ToInt32(tableRow[name]);
                    }
                    else
                        itemData.PriceZone = 0;

                    name = "TAXABLE";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // A null TAXABLE cell reads as not taxable.
                        itemData.Taxable = ((bool)tableRow[name]);
                    }
                    else
                        itemData.Taxable = false;

                    name = "IMAGE_FILE";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.ImageFileName = ((string)tableRow[name]);
                    }
                    else
                        itemData.ImageFileName = "";

                    name = "PART_CLASS";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.PartClass = ((string)tableRow[name]);
                    }
                    else
                        itemData.PartClass = "";

                    name = "GENERIC_CODE";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.GenericCode = ((string)tableRow[name]);
                    }
                    else
                        itemData.GenericCode = "";

                    name = "WEIGHT";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Weight = ((double)tableRow[name]);
                    }
                    else
                        itemData.Weight = 0.0;

                    name = "WEIGHT_EXT";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.ExtendedWeight = ((double)tableRow[name]);
                    }
                    else
                        itemData.ExtendedWeight = 0.0;

                    name = "VOLUME";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Volume = ((double)tableRow[name]);
                    }
                    else
                        itemData.Volume = 0.0;

                    name = "VOLUME_EXT";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.ExtendedVolume = ((double)tableRow[name]);
                    }
                    else
                        itemData.ExtendedVolume = 0.0;

                    name = "TYPE_PATH";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // TYPE_PATH is kept as a raw string; nothing here splits or checks it.
                        itemData.TypePath = ((string)tableRow[name]);
                    }
                    else
                        itemData.TypePath = "";

                    name = "TOC_INDEX";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // Convert.ToInt32 also accepts a long here. A null TOC_INDEX becomes 0.
                        itemData.TocIndex = Convert.ToInt32(tableRow[name]);
                    }
                    else
                        itemData.TocIndex = 0;

                    name = "SPECIAL_NUMBER";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.SpecialNumber = ((string)tableRow[name]);
                    }
                    else
                        itemData.SpecialNumber = "";

                    name = "SIF_NOTE";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.SifNote = ((string)tableRow[name]);
                    }
                    else
                        itemData.SifNote = "";

                    name = "REPORT_NOTE";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.ReportNote = ((string)tableRow[name]);
                    }
                    else
                        itemData.ReportNote = "";

                    name = "CREATOR_NAME";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.CreatorName = ((string)tableRow[name]);
                    }
                    else
                        itemData.CreatorName = "";

                    name = "CREATE_DATE_TIME";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // Both timestamps stay as the stored strings and are never parsed into
                        // DateTime, so their format is whatever the writer used.
                        itemData.CreateDateTime = ((string)tableRow[name]);
                    }
                    else
                        itemData.CreateDateTime = "";

                    name = "MODIFICATION_DATE_TIME";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.ModificationDateTime = ((string)tableRow[name]);
                    }
                    else
                        itemData.ModificationDateTime = "";

                    name = "MODIFICATION_USER";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.ModificationUser = ((string)tableRow[name]);
                    }
                    else
                        itemData.ModificationUser = "";

                    name = "LINE_ITEM_NOTES";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.LineItemNotes = ((string)tableRow[name]);
                    }
                    else
                        itemData.LineItemNotes = "";

                    name = "LINE_NUMBER";
                    objCheck = tableRow[name];

                    if (objCheck != DBNull.Value)
                    {
                        // This second read of LINE_NUMBER overwrites the value set at the top of
                        // the loop. It only changes the result for a null cell, which becomes 0
                        // here instead of -1.
                        itemData.LineNumber = Convert.ToInt32(tableRow[name]);
                    }
                    else
                        itemData.LineNumber = 0;

                    name = "ALIAS";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Alias = ((string)tableRow[name]);
                    }
                    else
                        itemData.Alias = "";

                    name = "ALIAS_DESC";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.AliasDescription = ((string)tableRow[name]);
                    }
                    else
                        itemData.AliasDescription = "";

                    name = "PROJECT_ID";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // Unlike the other integer columns, this is a direct unboxing cast, so it
                        // succeeds only when the adapter produced an Int32. A null PROJECT_ID
                        // defaults to 1 rather than 0 or -1.
                        itemData.ProjectID = (Int32)(tableRow[name]);
                    }
                    else
                        itemData.ProjectID = 1;

                    name = "RECORD_LOCKED";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // A null RECORD_LOCKED reads as unlocked.
                        itemData.RecordLocked = ((bool)tableRow[name]);
                    }
                    else
                        itemData.RecordLocked = false;

                    name = "BLOCK_ID";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.BlockId = ((string)tableRow[name]);
                    }
                    else
                        itemData.BlockId = "";

                    name = "BREAD_CRUMB_TRAIL";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // BREAD_CRUMB_TRAIL fills CatalogLocation; the column and property names
                        // do not match.
                        itemData.CatalogLocation = ((string)tableRow[name]);
                    }
                    else
                        itemData.CatalogLocation = "";

                    name = "BLANK3";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Blank3 = ((string)tableRow[name]);
                    }
                    else
                        itemData.Blank3 = "";

                    name = "VISUAL_INDICATOR_GRP_ID";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // VISUAL_INDICATOR_GRP_ID is read as text even though the property name
                        // speaks of a number.
                        itemData.VisualIndicatorGroupNumber = ((string)tableRow[name]);
                    }
                    else
                        itemData.VisualIndicatorGroupNumber = "";

                    name = "VISUAL_INDICATOR";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // The cast hands over the array held in the DataTable cell, and a null
                        // cell leaves VisualIndicator null. Code using this property must handle
                        // null.
                        itemData.VisualIndicator = ((byte[])tableRow[name]);
                    }
                    else
                        itemData.VisualIndicator = null;

                    name = "BLANK6";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Blank6 = ((string)tableRow[name]);
                    }
                    else
                        itemData.Blank6 = "";

                    name = "BLANK7";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Blank7 = ((string)tableRow[name]);
                    }
                    else
                        itemData.Blank7 = "";

                    name = "BLANK8";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Blank8 = ((string)tableRow[name]);
                    }
                    else
                        itemData.Blank8 = "";

                    name = "BLANK9";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        // BLANK9 and BLANK10 are read as doubles, while the other BLANK columns
                        // are read as strings.
                        itemData.Blank9 = ((double)tableRow[name]);
                    }
                    else
                        itemData.Blank9 = 0.0;

                    name = "BLANK10";
                    objCheck = tableRow[name];
                    if (objCheck != DBNull.Value)
                    {
                        itemData.Blank10 = ((double)tableRow[name]);
                    }
                    else
                        itemData.Blank10 = 0.0;

                    //---------------------------------------------------
                    // ITEMDATA TABLE ADDITIONS, THAT ARE OPTIONAL!!!!!
                    //---------------------------------------------------
                    if (sortedTable.Columns.Contains("AREA"))
                    {
                        // Only the presence of AREA is tested, yet this block reads fifteen
                        // columns. If AREA exists and any of the others is missing, the indexer
                        // throws and the outer catch ends the read. When AREA is absent, all
                        // fifteen properties keep whatever ItemData sets by default.
                        name = "AREA";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            itemData.Area = ((string)tableRow[name]);
                        }
                        else
                            itemData.Area = "";

                        name = "BASE";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            // BASE is read as a double; a text value in that column would throw.
                            itemData.Base = ((double)tableRow[name]);
                        }
                        else
                            itemData.Base = 0.0;

                        name = "CATEGORY";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            itemData.Category = ((string)tableRow[name]);
                        }
                        else
                            itemData.Category = "";

                        name = "MARKUP_PERCENT";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            // MARKUP_PERCENT is copied as stored, not derived from the prices.
                            itemData.MarkupPercent = ((double)tableRow[name]);
                        }
                        else
                            itemData.MarkupPercent = 0.0;

                        name = "PART_KEY";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            itemData.PartKey = ((string)tableRow[name]);
                        }
                        else
                            itemData.PartKey = "";

                        name = "PREVIEW";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            // PREVIEW holds image bytes and is null when empty. RemoveAllImages
                            // sets this column to NULL on every row, after which every Preview
                            // read here is null.
                            itemData.Preview = ((byte[])tableRow[name]);
                        }
                        else
                            itemData.Preview = null;

                        name = "PRICELIST";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            itemData.PriceList = ((string)tableRow[name]);
                        }
                        else
                            itemData.PriceList = "";

                        name = "SKU";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            itemData.SKU = ((string)tableRow[name]);
                        }
                        else
                            itemData.SKU = "";

                        name = "SOURCE";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            itemData.Source = ((string)tableRow[name]);
                        }
                        else
                            itemData.Source = "";

                        name = "LENGTH";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            // LENGTH and YARDAGE are read as strings, so any units or formatting
                            // stay as stored.
                            itemData.Length = ((string)tableRow[name]);
                        }
                        else
                            itemData.Length = "";

                        name = "INDTAG";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            // The INDTAG column fills the property IND_Tag.
                            itemData.IND_Tag = ((string)tableRow[name]);
                        }
                        else
                            itemData.IND_Tag = "";

                        name = "RECONFIGURATION";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            itemData.Reconfiguration = ((string)tableRow[name]);
                        }
                        else
                            itemData.Reconfiguration = "";

                        name = "LEADTIME";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            itemData.Leadtime = ((string)tableRow[name]);
                        }
                        else
                            itemData.Leadtime = "";

                        name = "YARDAGE";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            itemData.Yardage = ((string)tableRow[name]);
                        }
                        else
                            itemData.Yardage = "";

                        name = "PRICE_ZONE_DESC";
                        // PRICE_ZONE_DESC belongs to the optional block, unlike PRICE_ZONE, which
                        // is always read above.
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            itemData.PriceZoneDescription = ((string)tableRow[name]);
                        }
                        else
                            itemData.PriceZoneDescription = "";
                    }

                    // GENERAL_MARKINGS alone decides whether both it and COLOR_CODING are read. A
                    // table that has the first column but not the second throws on the second
                    // read.
                    if (sortedTable.Columns.Contains("GENERAL_MARKINGS"))
                    {
                        name = "GENERAL_MARKINGS";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            itemData.GeneralMarkings = ((string)tableRow[name]);
                        }
                        else
                            itemData.GeneralMarkings = "";

                        name = "COLOR_CODING";
                        objCheck = tableRow[name];
                        if (objCheck != DBNull.Value)
                        {
                            itemData.ColorCoding = ((string)tableRow[name]);
                        }
                        else
                            itemData.ColorCoding = "";

                    }

                    // Items are appended in LINE_NUMBER order, so the list index follows the
                    // sorted row order.
                    itemArray.Add(itemData);
                }

                // An empty source table returns an empty list.
                return itemArray;
            }
            catch (Exception ex)
            {
                // Returning the partial list here means callers cannot tell a failed read from a
                // shorter item table.
                return itemArray;
            }
        }

        // get the item data and sort by catalog code!
        public DataTable GetItemDataSortedBycatalog()
        {
            // Unlike the line-number sort in GetItemDataList, this sort is done by SQLite through
            // ORDER BY.
            DataTable tableItemData = new DataTable();

            // SQLite matches column names without regard to case, so cat_code selects CAT_CODE.
            // The embedded line breaks are only whitespace inside the statement. The result lacks
            // several columns that GetItemDataList requires, such as RECORD_LOCKED, BLOCK_ID and
            // the BLANK columns, so this table cannot be fed to that mapping loop.
            string str = "SELECT ID, STATUS, ENT_CODE, ENT_DESC, cat_code, cat_desc, cat_date, cat_version, QTY, PART_NUM, PART_DESC, PART_DESC_EXT, PART_TYPE, TAG1, TAG2, TAG3, TAG4, TAG5, LIST_PRICE, \r\n                         LIST_PRICE_LOCKED, LIST_PRICE_EXT, CUSTOMER_PERCENT, CUSTOMER_PRICE, CUSTOMER_EXT, DEALER_PRICE, DEALER_PERCENT, DEALER_EXT, MARGIN, MARGIN_PERCENT, MARGIN_EXT, \r\n                         PRICE_ZONE, PRICE_ZONE_DESC, TAXABLE, IMAGE_FILE, PART_CLASS, GENERIC_CODE, WEIGHT, WEIGHT_EXT, VOLUME, VOLUME_EXT, TYPE_PATH, \r\n                         TOC_INDEX, SPECIAL_NUMBER, SIF_NOTE, REPORT_NOTE, CREATOR_NAME, CREATE_DATE_TIME, MODIFICATION_DATE_TIME, MODIFICATION_USER, LINE_ITEM_NOTES, LINE_NUMBER, ALIAS, ALIAS_DESC,\r\n                         PROJECT_ID  FROM  ITEM_DATA ORDER BY cat_code ASC; ";
            // FillData appends the query result to the empty table created above.
            FillData(str, ref tableItemData);

            return tableItemData;
        }

     
        // get catalog part name and description
        public string GetPartNameAndDescription(int in_partID)
        {
            // return value
            string retPartNameDesc = "";

            // get all
            DataTable tableItemData = GetItemData(in_partID);

            // Only the first returned row is used. When no item has this ID, the empty string
            // comes back.
            if (tableItemData.Rows.Count > 0)
            {
                // The direct cast throws if PART_NUM is null. PART_DESC goes through
                // Convert.ToString, which turns a null cell into "". For example, part "A100" with
                // description "Desk" yields "A100 : Desk", and with a null description "A100 : ".
                retPartNameDesc = (string)tableItemData.Rows[0]["PART_NUM"];
                retPartNameDesc = retPartNameDesc + " : " + Convert.ToString(tableItemData.Rows[0]["PART_DESC"]);
            }

            return retPartNameDesc;
        }

        // get one part name    
        public string GetPartName(int in_partID)
        {
            // return value
            string retPartName = "";

            // get all
            DataTable tableItemData = GetItemData(in_partID);

            // Returns "" when no row matches this ID.
            if (tableItemData.Rows.Count > 0)
            {
                // The direct string cast throws if PART_NUM is null in the matching row.
                retPartName = (string)tableItemData.Rows[0]["PART_NUM"];
            }

            return retPartName;
        }

        // get one part description   
        public string GetPartDescription(int in_partID)
        {
            // return value
            string retPartDesc = "";

            // get all
            DataTable tableItemData = GetItemData(in_partID);

            if (tableItemData.Rows.Count > 0)
            {
                // The direct string cast throws if PART_DESC is null, whereas
                // GetPartNameAndDescription reads the same column with Convert.ToString.
                retPartDesc = (string)tableItemData.Rows[0]["PART_DESC"];
            }

            return retPartDesc;
        }

        /* This belongs in the parts database */
        /* Get Attributes from the database */
        // get the attribute data of a part, in_partID - catalog ID #
        public DataTable GetAttributeData(int in_partID)
        {
            // allow enough data to be returned
            DataTable attributeDataTable = new DataTable();

            // The ID is written into the statement as a quoted literal. Every attribute row with
            // that PART_ID is returned, so one part can yield several rows.
            string str = string.Format("SELECT ID, PART_ID, NOTE, DESCRIPTION FROM ATTRIBUTE_DATA WHERE PART_ID='{0}' ;", in_partID.ToString());

            FillData(str, ref attributeDataTable);

            return attributeDataTable;
        }

        // get ALL the attribute data 
        public DataTable GetAttributeData()
        {
            // allow enough data to be returned
            DataTable attributeDataTable = new DataTable();

            // Returns every attribute row for every part, with all columns.
            string str = "SELECT * FROM ATTRIBUTE_DATA; ";

            FillData(str, ref attributeDataTable);

            return attributeDataTable;
        }

        public void CreateColumnViewData()
        {
            try
            {
                // IF NOT EXISTS makes repeated calls leave an existing table and its rows
                // unchanged. Because ID is declared INTEGER and is the sole primary key, SQLite
                // uses it as the rowid. That is why InsertColumnViewData can omit ID and receive
                // the new value from LastInsertRowId.
                string str = "CREATE TABLE IF NOT EXISTS  'COLUMN_VIEWING_DATA' ( 'ID'\tINTEGER, 'TYPE'\tTEXT, 'NAME' TEXT, 'DESCRIPTION'  TEXT, 'COLUMNDATA' TEXT , PRIMARY KEY(ID) )";

                // PerformCommand returns 0 on success. On a failed statement it returns -1 after
                // its own message box rather than throwing, so this catch only sees exceptions
                // raised while opening the connection.
                long retVal = PerformCommand(str);
            }
            catch (SystemException ex)
            {
                // The method name is added to the exception's Data dictionary before rethrowing,
                // to identify where it came from.
                ex.Data.Add("CreateColumnViewData", "CreateColumnViewData");
                throw ex;
            }
        }
        // get the COLUMNDATA of what columns are showing
        public DataTable GetColumnViewData(string in_Name)
        {
            // allow enough data to be returned
            DataTable columnDataTable = new DataTable();

            // The name is bound as a parameter, so quotes in it need no escaping. Compare
            // GetColumnViewDataByName, which doubles them by hand.
            string str = "SELECT * FROM COLUMN_VIEWING_DATA WHERE NAME=@name ;";

            // A local connection and adapter are used here because FillData accepts only a command
            // string and cannot carry parameters.
            using (SQLiteConnection dbConnection = new SQLiteConnection(ConnectionString, true))
            {
                dbConnection.Open();
                using (SQLiteCommand command = new SQLiteCommand(str, dbConnection))
                {
                    // A null name is bound as "", so it matches rows whose NAME is empty rather
                    // than none.
                    command.Parameters.AddWithValue("@name", in_Name ?? "");
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                    {
                        // Every row with this NAME is returned; nothing limits the result to one
                        // row.
                        adapter.Fill(columnDataTable);
                    }
                }

                dbConnection.Close(); // close connection
            }

            return columnDataTable;
        }

        // get the COLUMNDATA of what columns are showing
        public DataTable GetColumnViewData()
        {
            // allow enough data to be returned
            DataTable columnDataTable = new DataTable();

            // Returns all stored layouts, whatever their TYPE.
            string str = "SELECT * FROM COLUMN_VIEWING_DATA; ";

            FillData(str, ref columnDataTable);

            return columnDataTable;
        }

        /// <summary>
        /// GetColumnViewData
        /// </summary>
        /// <param name="in_Name"></param>
        /// <returns>RowData</returns>
        public ColumnViewData GetColumnViewDataByName(string in_Name)
        {
            // add '' around " ' "
            if (in_Name.Contains("'")) // let's replace with two '' ; 
            {
                // Each single quote is doubled so the name stays inside the quoted SQL literal
                // below. For example, Q3's layout becomes Q3''s layout. A null in_Name throws at
                // the Contains call above.
                in_Name = in_Name.Replace("'", "''");
            }

            // allow enough data to be returned
            DataTable columnDataTable = new DataTable();

            string str = "SELECT * FROM COLUMN_VIEWING_DATA WHERE NAME='" + in_Name + "' ; ";

            // The escaped name is concatenated into the statement and read through FillData, which
            // takes no parameters.
            FillData(str, ref columnDataTable);

            // If no row matches, this fresh object is returned unchanged, with whatever
            // ColumnViewData sets by default.
            ColumnViewData tempViewData = new ColumnViewData();

            // this query should only return one row!
            if (columnDataTable.Rows.Count > 0)
            {
                // Only the first matching row is used even if several share the name.
                // Convert.ToString turns null cells into "" rather than throwing.
                tempViewData.ID = Convert.ToInt32(columnDataTable.Rows[0]["ID"]);
                tempViewData.Type = Convert.ToString(columnDataTable.Rows[0]["TYPE"]);
                tempViewData.Name = Convert.ToString(columnDataTable.Rows[0]["NAME"]);
                tempViewData.Description = Convert.ToString(columnDataTable.Rows[0]["DESCRIPTION"]);
                tempViewData.ColumnData = Convert.ToString(columnDataTable.Rows[0]["COLUMNDATA"]);
            };

            return tempViewData;
        }

        //=======================================================
        // function to insert column viewing data
        //=======================================================
        public int InsertColumnViewData(ColumnViewData in_ViewData)
        {
            // -1 is returned only if PerformCommand reports a failure.
            int retVal = -1;

            // The command is created without a connection. PerformCommand(SQLiteCommand) copies
            // its text and clones its parameters onto a connection of its own.
            using (SQLiteCommand dcom = new SQLiteCommand("INSERT INTO COLUMN_VIEWING_DATA (TYPE, NAME, DESCRIPTION, COLUMNDATA) " +
                                                          "VALUES (@type, @name, @description, @columnData ); "))
            {
                dcom.Parameters.AddWithValue("@type", in_ViewData.Type);
                dcom.Parameters.AddWithValue("@name", in_ViewData.Name);
                dcom.Parameters.AddWithValue("@description", in_ViewData.Description);
                dcom.Parameters.AddWithValue("@columnData", in_ViewData.ColumnData);
                string mystr = dcom.CommandText;
                // Because the command text contains "INSERT", a successful insert returns the new
                // row's ID, which SQLite assigns since ID is omitted.
                retVal = (int)PerformCommand(dcom);
            }

            return retVal;
        }

        /* Updates the column viewing data table */
        public void UpdateColumnViewData(ColumnViewData in_ColumnViewData)
        {

            try
            {
                // This update opens its own connection and runs without an explicit transaction.
                // So a failure here is tagged and rethrown to the caller, instead of being shown
                // in a message box as PerformCommand does.
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    // Open
                    conn.Open();

                    using (SQLiteCommand dcom = new SQLiteCommand("UPDATE COLUMN_VIEWING_DATA SET " +
                                                                  "TYPE=@type, NAME=@name, DESCRIPTION=@description, COLUMNDATA=@columndata WHERE ID=@Id ;", conn))
                    {
                        // The row is matched by ID alone. If no row has that ID, nothing changes
                        // and no error is raised. NAME can be changed here too, which affects
                        // later lookups by name.
                        dcom.Parameters.AddWithValue("@Id", in_ColumnViewData.ID);
                        dcom.Parameters.AddWithValue("@type", in_ColumnViewData.Type);
                        dcom.Parameters.AddWithValue("@name", in_ColumnViewData.Name);
                        dcom.Parameters.AddWithValue("@description", in_ColumnViewData.Description);
                        dcom.Parameters.AddWithValue("@columndata", in_ColumnViewData.ColumnData);

                        dcom.ExecuteNonQuery();
                    }
                }
            }
            catch (SystemException ex)
            {
                // The tag key added here reads "UpdatePartDetails", not this method's name.
                ex.Data.Add("UpdatePartDetails", "UpdatePartDetails.");
                throw ex;
            }


        }

        /* Removes Images from ITEM_DATA table */
        public void RemoveAllImages()
        {
            // Clears PREVIEW on every ITEM_DATA row at once. The statement fails when the table
            // has no PREVIEW column, and PerformCommand then shows the error and returns -1.
            string stringCommand = "UPDATE ITEM_DATA SET PREVIEW = NULL;";

            long retVal = PerformCommand(stringCommand);
        }

        //=======================================================
        // function to delete column viewing data by name
        //=======================================================
        public void DeleteColumnViewData(string in_Name)
        {
            // Every row with this NAME is deleted, so duplicate names are all removed together.
            using (SQLiteCommand dcom = new SQLiteCommand("DELETE FROM COLUMN_VIEWING_DATA WHERE NAME=@name ;"))
            {
                // A null name is bound as "", deleting only rows whose NAME is empty.
                dcom.Parameters.AddWithValue("@name", in_Name ?? "");

                long retVal = PerformCommand(dcom);
            }
        }

        //=======================================================
        // function to delete column viewing data by row id
        //=======================================================
        public void DeleteColumnViewData(int in_rowID)
        {
            // Deletes at most one row, since ID is the primary key. A missing ID deletes nothing
            // and still returns 0 from PerformCommand.
            string str = string.Format("DELETE FROM COLUMN_VIEWING_DATA WHERE ID='{0}' ;", in_rowID);

            long retVal = PerformCommand(str);
        }

        // fill a table with the result of a query
        public void FillData(string commandString, ref DataTable in_table)
        {
            // create the connection
            using (SQLiteConnection dbConnection = new SQLiteConnection(ConnectionString, true))
            {
                // Each call opens and closes its own connection from ConnectionString, so no
                // connection or transaction is shared between reads.
                dbConnection.Open();
                // set the command
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(commandString, dbConnection))
                {
                    // fill data
                    adapter.Fill(in_table);
                }

                dbConnection.Close(); // close connection
            }
        }

        /// <summary>
        /// Does the same work as the ref overload above. Neither one reassigns the caller's table;
        /// both only add rows to it.
        /// </summary>
        public void FillData(string commandString, DataTable in_table)
        {
            // create the connection
            using (SQLiteConnection dbConnection = new SQLiteConnection(ConnectionString, true))
            {
                // Fill appends to in_table, so passing a table that already has rows adds the new
                // rows after them.
                dbConnection.Open();
                // set the command
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(commandString, dbConnection))
                {
                    // fill data
                    adapter.Fill(in_table);
                }

                // The explicit Close is repeated by the using block's dispose.
                dbConnection.Close(); // close connection 
            }
        }

        //=======================================================
        // function to perform command
        //=======================================================

        // perform command, optionally on another connection string
        public long PerformCommand(string commandString, string in_connectionString = "")
        {
            // -1 stays as the result when the statement fails inside the inner try.
            long retVal = -1;

            string conString = "";
            try
            {
                // An empty argument selects this instance's ConnectionString. Any other value runs
                // the statement against a different database.
                if (in_connectionString == "")
                {
                    conString = this.ConnectionString;
                }
                else
                {
                    conString = in_connectionString;
                }


                using (SQLiteConnection dbConnection = new SQLiteConnection(conString, true))
                {
                    dbConnection.Open(); // open connection to database
                    // Each call wraps exactly one statement in its own transaction, so several
                    // calls are never atomic together.
                    using (SQLiteTransaction transaction = dbConnection.BeginTransaction(IsolationLevel.ReadCommitted))
                    {
                        using (SQLiteCommand command = dbConnection.CreateCommand())
                        {
                            try
                            {
                                // Prepare Command for SQLITE DB table UPDATE
                                command.CommandText = commandString;
                                command.ExecuteNonQuery();
                                transaction.Commit();
                                // The test is a case-sensitive substring search of the whole
                                // statement. For example, "INSERT INTO ..." returns the new rowid,
                                // while "insert into ..." or any UPDATE, DELETE or CREATE returns
                                // 0.
                                if (commandString.Contains("INSERT"))
                                {
                                    // The connection was opened just for this statement, so
                                    // LastInsertRowId is the rowid this insert produced.
                                    retVal = dbConnection.LastInsertRowId;
                                }
                                else
                                {
                                    retVal = 0;
                                }
                                dbConnection.Close(); // close connection 
                            }
                            catch (Exception ex)
                            {
                                // A failed statement is rolled back and shown to the user with its
                                // text and the exception. The method then returns -1 instead of
                                // throwing, so callers learn of the failure only from the return
                                // value.
                                transaction.Rollback();
                                MessageBox.Show("Command: " + commandString + "\n\nError: " + ex.ToString());
                            }
                            finally
                            {
                                dbConnection.Close(); // close connection 
                                command.Dispose();
                                transaction.Dispose();
                            }

                        }  // using command

                    } // using transation
                }  // using dbConnection


                return retVal;

            }
            catch (System.SystemException ex)
            {
                // Rethrows SystemExceptions raised outside the inner try, such as failures opening
                // the connection or beginning the transaction.
                throw ex;
            }
        }

        /// <summary>
        /// This overload runs a parameterized command that callers build without a connection.
        /// </summary>
        public long PerformCommand(SQLiteCommand inputCommand)
        {
            long retVal = -1;
            // A null command returns -1 without opening the database.
            if (inputCommand == null) return retVal;

            try
            {
                using (SQLiteConnection dbConnection = new SQLiteConnection(this.ConnectionString, true))
                {
                    dbConnection.Open(); // open connection to database
                    using (SQLiteTransaction transaction = dbConnection.BeginTransaction(IsolationLevel.ReadCommitted))
                    {
                        using (SQLiteCommand command = dbConnection.CreateCommand())
                        {
                            try
                            {
                                // Prepare Command for SQLITE DB table UPDATE
                                command.CommandText = inputCommand.CommandText;

                                // Parameters are cloned onto a new command on this method's own
                                // connection, leaving the caller's command and its parameters
                                // untouched. A parameter that is not ICloneable, or whose clone is
                                // not an SQLiteParameter, is skipped.
                                var clonedParameters = new List<SQLiteParameter>();
                                foreach (var parameter in inputCommand.Parameters)
                                {
                                    System.ICloneable cloneable = parameter as System.ICloneable;
                                    if (cloneable != null)
                                    {
                                        System.Data.SQLite.SQLiteParameter clone = cloneable.Clone() as System.Data.SQLite.SQLiteParameter;
                                        if (clone != null)
                                        {
                                            clonedParameters.Add(clone);
                                        }
                                    }
                                }

                                command.Parameters.AddRange(clonedParameters.ToArray());

                                command.ExecuteNonQuery();
                                transaction.Commit();
                                // This INSERT test reads the copied command text, with the same
                                // case-sensitive match as the string overload.
                                if (command.CommandText.Contains("INSERT"))
                                {
                                    retVal = dbConnection.LastInsertRowId;
                                }
                                else
                                {
                                    retVal = 0;
                                }
                                dbConnection.Close(); // close connection 
                            }
                            catch (Exception ex)
                            {
                                transaction.Rollback();
                                // On failure the rollback and message box match the string
                                // overload, and -1 is returned.
                                MessageBox.Show("Command: " + inputCommand.CommandText + "\n\nError: " + ex.ToString());
                            }
                            finally
                            {
                                command.Dispose();
                                transaction.Dispose();
                                dbConnection.Close(); // close connection
                            }

                        }  // using command

                    } // using transation
                }  // using dbConnection

                return retVal;

            }
            catch (System.SystemException ex)
            {
                throw ex;
            }
        }

        // Salesman - Management Table


        public void CreateSalesmanTable()
        {
            try
            {
                // The nvarchar declarations give these columns SQLite TEXT affinity; SQLite does
                // not enforce the lengths. ID is the sole INTEGER primary key, so SQLite assigns
                // it on insert when omitted.
                string str = "CREATE TABLE IF NOT EXISTS  'SALESMAN' ( 'ID'\tINTEGER, 'PROJECT_ID'\tINTEGER, 'FIRSTNAME'\tnvarchar(255), 'LASTNAME'\tnvarchar(255), 'ADDRESS'\tnvarchar(255), 'CITY'\tnvarchar(255), 'STATE'\tnvarchar(40), 'COUNTRY'\tnvarchar(80), 'PHONE'\tnvarchar(20), 'CREATE_DATE'\tnvarchar(40),'MODIFICATION_DATE'\tnvarchar(40),PRIMARY KEY(ID) )";

                long retVal = PerformCommand(str);
            }
            catch (SystemException ex)
            {
                // PerformCommand already handles statement failures itself, so only
                // connection-level SystemExceptions reach this rethrow.
                throw ex;
            }
        }

        public void CreateNotesTable()
        {
            try
            {
                // IF NOT EXISTS leaves an existing NOTES table as it is, even if its columns
                // differ from this definition.
                string str = "CREATE TABLE IF NOT EXISTS  'NOTES' ( 'ID'\tINTEGER, 'PROJECT_ID'\tINTEGER, 'NOTES'\tnvarchar(255),'NOTES1'\tnvarchar(255),'NOTES2'\tnvarchar(255),'NOTES3'\tnvarchar(255),'NOTES4'\tnvarchar(255),'NOTES5'\tnvarchar(255),'NOTES6'\tnvarchar(255),'NOTES7'\tnvarchar(255),'NOTES8'\tnvarchar(255),'CUSTOM_NOTES'\tnvarchar(255),'CUSTOM_NOTES1'\tnvarchar(255),'CUSTOM_NOTES2'\tnvarchar(255), 'CUSTOM_NOTES3'\tnvarchar(255),PRIMARY KEY(ID) )";

                long retVal = PerformCommand(str);
            }
            catch (SystemException ex)
            {
                // As in CreateColumnViewData, the method name is added to the exception's Data
                // before rethrowing.
                ex.Data.Add("CreateNotesTable", "CreateNotesTable");
                throw ex;
            }
        }
    }
}
