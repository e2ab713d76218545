/*
 * Moves project data between SQLite tables and creates the item, CAD block and project information
 * tables. Also stores swatch images and CAD block records, and reads and updates the single
 * project information row. Every method goes through PerformCommand or FillData on the rest of the
 * Database class. Swatches link to part options only by name: PART_OPTIONS.SWATCH_NAME is matched
 * against SWATCH_DATA.NAME. Images are re-encoded to PNG before storage, and the
 * NormalizeImageBytesForStorage helpers can shrink them to fit a pixel and byte budget.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace LanleVel.Specification
{

    public partial class Database
    {
        /// <summary>
        /// This method inserts data from old database to new database.
        /// </summary>
        /// <param name="newTableName">New database table name.</param>
        /// <param name="old_tableName">Old database table name.</param>
        public void MigrateItemData(string newTableName, string old_tableName)
        {
            // Copies every item row from the old table into the new one with INSERT ... SELECT,
            // keeping each ID. An ID that already exists in the destination makes SQLite reject
            // the statement. Columns missing from this list, such as PRICE_ZONE_DESC and AREA
            // through COLOR_CODING, are left at their defaults in the new rows.
            try
            {
                string sqlCommand = "INSERT INTO " + newTableName + "(ID , STATUS ,   ENT_CODE,  ENT_DESC ,  CAT_CODE ,  CAT_DESC, CAT_DATE,   CAT_VERSION,  QTY,  PART_NUM,  PART_DESC,  PART_DESC_EXT,   PART_TYPE, TAG1,  TAG2,  TAG3,  TAG4,   TAG5,  LIST_PRICE, LIST_PRICE_LOCKED,  LIST_PRICE_EXT,  CUSTOMER_PERCENT,   CUSTOMER_PRICE,  CUSTOMER_EXT,  DEALER_PRICE,  DEALER_PERCENT,  DEALER_EXT,  MARGIN,   MARGIN_PERCENT,  MARGIN_EXT,  PRICE_ZONE,  TAXABLE,  IMAGE_FILE,   PART_CLASS,  GENERIC_CODE,  WEIGHT,  WEIGHT_EXT,  VOLUME,  VOLUME_EXT,TYPE_PATH, TOC_INDEX,SPECIAL_NUMBER,SIF_NOTE,  REPORT_NOTE,CREATOR_NAME,CREATE_DATE_TIME,   MODIFICATION_DATE_TIME, MODIFICATION_USER, LINE_ITEM_NOTES,  LINE_NUMBER  , ALIAS,  ALIAS_DESC, PROJECT_ID,  RECORD_LOCKED , BLOCK_ID, BREAD_CRUMB_TRAIL, BLANK3, VISUAL_INDICATOR_GRP_ID,  VISUAL_INDICATOR, BLANK6, BLANK7, BLANK8,  BLANK9, BLANK10  ) SELECT  ID , STATUS ,   ENT_CODE,  ENT_DESC ,  CAT_CODE ,  CAT_DESC, CAT_DATE,   CAT_VERSION,  QTY,  PART_NUM,  PART_DESC,  PART_DESC_EXT,   PART_TYPE, TAG1,  TAG2,  TAG3,  TAG4,   TAG5,  LIST_PRICE, LIST_PRICE_LOCKED,  LIST_PRICE_EXT,  CUSTOMER_PERCENT,   CUSTOMER_PRICE,  CUSTOMER_EXT,  DEALER_PRICE,  DEALER_PERCENT,  DEALER_EXT,  MARGIN,   MARGIN_PERCENT,  MARGIN_EXT,  PRICE_ZONE,  TAXABLE,  IMAGE_FILE,   PART_CLASS,  GENERIC_CODE,  WEIGHT,  WEIGHT_EXT,  VOLUME,  VOLUME_EXT,TYPE_PATH, TOC_INDEX,SPECIAL_NUMBER,SIF_NOTE,  REPORT_NOTE,CREATOR_NAME,CREATE_DATE_TIME,   MODIFICATION_DATE_TIME, MODIFICATION_USER, LINE_ITEM_NOTES,  LINE_NUMBER  , ALIAS,  ALIAS_DESC, PROJECT_ID,  RECORD_LOCKED , BLOCK_ID, BREAD_CRUMB_TRAIL, BLANK3, VISUAL_INDICATOR_GRP_ID,  VISUAL_INDICATOR, BLANK6, BLANK7, BLANK8,  BLANK9, BLANK10  from " + old_tableName + ";";
                PerformCommand(sqlCommand, "");
            }
            catch (Exception ex)
            {
                // Tags the exception with the method name before rethrowing, so a caller can tell
                // which copy step failed.
                ex.Data.Add("MigrateItemData", "MigrateItemData");
                throw ex;
            }
        }
        /// <summary>
        /// This method copies project information from old database table.
        /// </summary>
        /// <param name="tableName">New database table name.</param>
        /// <param name="old_tableName">Old database table name.</param>
        public void CopyProjectInformationTable(string tableName, string old_tableName)
        {
            // Copies the 27 columns that CreateProjectInformationTable defines, IDs included, from
            // the old project table into the new one. The destination must not already hold those
            // IDs, or the insert fails.
            try
            {
                string sqlCommand = "INSERT INTO " + tableName + "(ID, DATA_ID, PRJ_NAME, PRJ_FILENAME, NUMBER_OF_RECORDS, CREATE_DATE, MOD_DATE, VERSION, CURRENCY, LANGUAGE, UNIT_OF_MEASURE, UNIT_OF_VOLUME, UNIT_OF_WEIGHT, UNIT_OF_AREA, TOTAL_LIST, TOTAL_SELL, TOTAL_SELL_PERCENTAGE, TOTAL_PURCHASE, TOTAL_PURCHASE_PERCENTAGE, TOTAL_MARGIN, TOTAL_MARGIN_PERCENTAGE, TOTAL_DEALER_CHARGE_TAX, TOTAL_CUSTOMER_CHARGE_TAX, TOTAL_DEALER_ORDER, TOTAL_CUSTOMER_ORDER, USER_ID, STANDARD_OPTION_FILE )  SELECT ID, DATA_ID, PRJ_NAME, PRJ_FILENAME, NUMBER_OF_RECORDS, CREATE_DATE, MOD_DATE, VERSION, CURRENCY, LANGUAGE, UNIT_OF_MEASURE, UNIT_OF_VOLUME, UNIT_OF_WEIGHT, UNIT_OF_AREA, TOTAL_LIST, TOTAL_SELL, TOTAL_SELL_PERCENTAGE, TOTAL_PURCHASE, TOTAL_PURCHASE_PERCENTAGE, TOTAL_MARGIN, TOTAL_MARGIN_PERCENTAGE, TOTAL_DEALER_CHARGE_TAX, TOTAL_CUSTOMER_CHARGE_TAX, TOTAL_DEALER_ORDER, TOTAL_CUSTOMER_ORDER, USER_ID, STANDARD_OPTION_FILE  from " + old_tableName + ";";
                PerformCommand(sqlCommand, "");
            }
            catch (Exception ex)
            {
                ex.Data.Add("CopyProjectInformationTable", "CopyProjectInformationTable");
                throw ex;
            }
        }
        /// <summary>
        /// This method copies data from older version of database table.
        /// </summary>
        /// <param name="tableName">New database table name.</param>
        /// <param name="old_tableName">Old database table name.</param>
        public void CopyItemDataTableForFenvalor(string tableName, string old_tableName)
        {
            // Same copy as MigrateItemData, plus 17 more columns (PRICE_ZONE_DESC, AREA through
            // COLOR_CODING). The source table must already have all of them, or SQLite rejects the
            // whole statement and no rows move.
            try
            {
                string sqlCommand = "INSERT INTO " + tableName + "(ID , STATUS ,   ENT_CODE,  ENT_DESC ,  CAT_CODE ,  CAT_DESC, CAT_DATE,   CAT_VERSION,  QTY,  PART_NUM,  PART_DESC,  PART_DESC_EXT,   PART_TYPE, TAG1,  TAG2,  TAG3,  TAG4,   TAG5,  LIST_PRICE, LIST_PRICE_LOCKED,  LIST_PRICE_EXT,  CUSTOMER_PERCENT,   CUSTOMER_PRICE,  CUSTOMER_EXT,  DEALER_PRICE,  DEALER_PERCENT,  DEALER_EXT,  MARGIN,   MARGIN_PERCENT,  MARGIN_EXT,  PRICE_ZONE,  TAXABLE,  IMAGE_FILE,   PART_CLASS,  GENERIC_CODE,  WEIGHT,  WEIGHT_EXT,  VOLUME,  VOLUME_EXT,TYPE_PATH, TOC_INDEX,SPECIAL_NUMBER,SIF_NOTE,  REPORT_NOTE,CREATOR_NAME,CREATE_DATE_TIME,   MODIFICATION_DATE_TIME, MODIFICATION_USER, LINE_ITEM_NOTES,  LINE_NUMBER  , ALIAS,  ALIAS_DESC, PROJECT_ID,  RECORD_LOCKED , BLOCK_ID, BREAD_CRUMB_TRAIL, BLANK3, VISUAL_INDICATOR_GRP_ID,  VISUAL_INDICATOR, BLANK6, BLANK7, BLANK8,  BLANK9, BLANK10, PRICE_ZONE_DESC,AREA, BASE, CATEGORY, MARKUP_PERCENT,  PART_KEY, PREVIEW, PRICELIST, SKU, SOURCE, LENGTH, INDTAG,  RECONFIGURATION, LEADTIME, YARDAGE, GENERAL_MARKINGS, COLOR_CODING  ) SELECT  ID , STATUS ,   ENT_CODE,  ENT_DESC ,  CAT_CODE ,  CAT_DESC, CAT_DATE,   CAT_VERSION,  QTY,  PART_NUM,  PART_DESC,  PART_DESC_EXT,   PART_TYPE, TAG1,  TAG2,  TAG3,  TAG4,   TAG5,  LIST_PRICE, LIST_PRICE_LOCKED,  LIST_PRICE_EXT,  CUSTOMER_PERCENT,   CUSTOMER_PRICE,  CUSTOMER_EXT,  DEALER_PRICE,  DEALER_PERCENT,  DEALER_EXT,  MARGIN,   MARGIN_PERCENT,  MARGIN_EXT,  PRICE_ZONE,  TAXABLE,  IMAGE_FILE,   PART_CLASS,  GENERIC_CODE,  WEIGHT,  WEIGHT_EXT,  VOLUME,  VOLUME_EXT,TYPE_PATH, TOC_INDEX,SPECIAL_NUMBER,SIF_NOTE,  REPORT_NOTE,CREATOR_NAME,CREATE_DATE_TIME,   MODIFICATION_DATE_TIME, MODIFICATION_USER, LINE_ITEM_NOTES,  LINE_NUMBER  , ALIAS,  ALIAS_DESC, PROJECT_ID,  RECORD_LOCKED , BLOCK_ID, BREAD_CRUMB_TRAIL, BLANK3, VISUAL_INDICATOR_GRP_ID,  VISUAL_INDICATOR, BLANK6, BLANK7, BLANK8,  BLANK9, BLANK10,PRICE_ZONE_DESC, AREA, BASE, CATEGORY, MARKUP_PERCENT,  PART_KEY, PREVIEW, PRICELIST, SKU, SOURCE, LENGTH, INDTAG,  RECONFIGURATION, LEADTIME, YARDAGE, GENERAL_MARKINGS, COLOR_CODING from " + old_tableName + ";";
                PerformCommand(sqlCommand, "");
            }
            catch (Exception ex)
            {
                // The exception is tagged with the key CopyItemDataTable, not this method's own
                // name, so search for that key when tracing failures.
                ex.Data.Add("CopyItemDataTable", "CopyItemDataTable");
                throw ex;
            }
        }
        /// <summary>
        /// This method create project item data table.
        /// </summary>
        public void CreateItemDataTable()
        {
            // Creates ITEM_DATA without IF NOT EXISTS, so a second call fails because the table
            // exists and the error is rethrown. ID is INTEGER PRIMARY KEY, so it aliases SQLite's
            // rowid. CREATE_DATE_TIME defaults to CURRENT_TIMESTAMP only when an insert leaves it
            // out. The migration methods list it explicitly, so a NULL in the source stays NULL.
            try
            {
                string sqlCommand = "CREATE TABLE 'ITEM_DATA' (  'ID'  INTEGER PRIMARY KEY, 'STATUS'  INTEGER,   'ENT_CODE'  nvarchar(255),  'ENT_DESC'  nvarchar(255),  'CAT_CODE'  nvarchar(255),  'CAT_DESC' nvarchar(255), 'CAT_DATE'  nvarchar(255),   'CAT_VERSION'  nvarchar(255),  'QTY'  REAL,  'PART_NUM'  nvarchar(255),  'PART_DESC'  nvarchar(255),  'PART_DESC_EXT'  nvarchar(255),   'PART_TYPE'  nvarchar(255), 'TAG1'  nvarchar(255),  'TAG2'  nvarchar(255),  'TAG3'  nvarchar(255),  'TAG4'  nvarchar(255),   'TAG5'  nvarchar(255),  'LIST_PRICE'  REAL, 'LIST_PRICE_LOCKED'  BOOL,  'LIST_PRICE_EXT'  REAL,  'CUSTOMER_PERCENT'  REAL,   'CUSTOMER_PRICE'  REAL,  'CUSTOMER_EXT'  REAL,  'DEALER_PRICE'  REAL,  'DEALER_PERCENT'  REAL,  'DEALER_EXT'  REAL,  'MARGIN'  REAL,   'MARGIN_PERCENT'  REAL,  'MARGIN_EXT'  REAL,  'PRICE_ZONE'  INTEGER,  'PRICE_ZONE_DESC' nvarchar(255), 'TAXABLE'  BOOL,  'IMAGE_FILE'  nvarchar(255),   'PART_CLASS'  nvarchar(255),  'GENERIC_CODE'  nvarchar(255),  'WEIGHT'  REAL,  'WEIGHT_EXT'  REAL,  'VOLUME'  REAL,  'VOLUME_EXT'  REAL,'TYPE_PATH'  nvarchar(255), 'TOC_INDEX'  INTEGER,'SPECIAL_NUMBER'  nvarchar(255),'SIF_NOTE'  nvarchar(255),  'REPORT_NOTE'  nvarchar(255),'CREATOR_NAME'  nvarchar(255),'CREATE_DATE_TIME'  nvarchar(255) DEFAULT CURRENT_TIMESTAMP,   'MODIFICATION_DATE_TIME'  nvarchar(255), 'MODIFICATION_USER' nvarchar(255), 'LINE_ITEM_NOTES'  nvarchar(255),  'LINE_NUMBER'  INTEGER , 'ALIAS'  nvarchar(255),  'ALIAS_DESC' nvarchar(255), 'PROJECT_ID' int,  'RECORD_LOCKED' BOOL, 'BLOCK_ID' nvarchar(255), 'BREAD_CRUMB_TRAIL' nvarchar(1024), 'BLANK3' nvarchar(255), 'VISUAL_INDICATOR_GRP_ID' nvarchar(255),  'VISUAL_INDICATOR' BLOB, 'BLANK6' nvarchar(255), 'BLANK7' nvarchar(255), 'BLANK8' nvarchar(255),  'BLANK9' REAL, 'BLANK10' REAL,  'AREA'  nvarchar(255) , 'BASE'  REAL, 'CATEGORY'  nvarchar(255), 'MARKUP_PERCENT' REAL, 'PART_KEY'  nvarchar(255), 'PREVIEW' BLOB,  'PRICELIST' nvarchar(255), 'SKU'  nvarchar(255), 'SOURCE' nvarchar(255), 'LENGTH' nvarchar(255), 'INDTAG' nvarchar(255),  'RECONFIGURATION' nvarchar(255), 'LEADTIME' nvarchar(255), 'YARDAGE'   nvarchar(255),  'GENERAL_MARKINGS'   nvarchar(255), 'COLOR_CODING'   nvarchar(255)   ); ";
                PerformCommand(sqlCommand, "");
            }
            catch (SystemException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fits a part image into a 1024-pixel long edge and 400 * 1024 = 409600 bytes.
        /// </summary>
        private static byte[] NormalizePartImageBytes(byte[] imageBytes)
        {
            return NormalizeImageBytesForStorage(imageBytes, 1024, 400 * 1024);
        }

        /// <summary>
        /// Fits a grouping image into a 1280-pixel long edge and 700 * 1024 = 716800 bytes.
        /// </summary>
        private static byte[] NormalizeGroupingImageBytes(byte[] imageBytes)
        {
            return NormalizeImageBytesForStorage(imageBytes, 1280, 700 * 1024);
        }

        /// <summary>
        /// Uses the same 1280-pixel and 716800-byte limits as grouping images, for project custom
        /// images.
        /// </summary>
        private static byte[] NormalizeProjectCustomImageBytes(byte[] imageBytes)
        {
            return NormalizeImageBytesForStorage(imageBytes, 1280, 700 * 1024);
        }

        /// <summary>
        /// Decodes the bytes, caps the long edge and re-encodes as PNG. It keeps shrinking until
        /// the PNG fits maxBytes or the image is 1x1. Any decode or draw failure returns the input
        /// unchanged. An image already inside both limits is still re-encoded as PNG, so the result
        /// can be larger than the input.
        /// </summary>
        private static byte[] NormalizeImageBytesForStorage(byte[] sourceBytes, int maxLongEdgePixels, int maxBytes)
        {
            // Null or empty input is returned as is, without trying to decode it.
            if (sourceBytes == null || sourceBytes.Length == 0)
            {
                return sourceBytes;
            }

            try
            {
                using (MemoryStream sourceStream = new MemoryStream(sourceBytes))
                using (Image sourceImage = Image.FromStream(sourceStream))
                {
                    int width = sourceImage.Width;
                    int height = sourceImage.Height;
                    int longEdge = Math.Max(width, height);
                    // Scales both sides by the same factor to keep the aspect ratio. For example,
                    // 4000x3000 with a 1024 cap gives scale 0.256, so the size becomes 1024x768.
                    // Math.Max keeps a very thin side from rounding to 0.
                    if (longEdge > maxLongEdgePixels)
                    {
                        double scale = (double)maxLongEdgePixels / longEdge;
                        width = Math.Max(1, (int)Math.Round(width * scale));
                        height = Math.Max(1, (int)Math.Round(height * scale));
                    }

                    byte[] normalizedBytes = sourceBytes;

                    // Each pass redraws from the full-size source image, not from the previous
                    // smaller result, so quality is not lost step by step.
                    while (true)
                    {
                        using (Bitmap resizedBitmap = new Bitmap(width, height))
                        {
                            using (Graphics graphics = Graphics.FromImage(resizedBitmap))
                            {
                                // A new Bitmap defaults to 32bpp ARGB. Clearing to transparent
                                // keeps alpha in the output wherever the source has none.
                                graphics.Clear(Color.Transparent);
                                graphics.DrawImage(sourceImage, 0, 0, width, height);
                            }

                            normalizedBytes = EncodePngImage(resizedBitmap);
                        }

                        // The 1x1 check ends the loop even when the byte limit can never be met,
                        // so the method always returns.
                        if (normalizedBytes.Length <= maxBytes || (width == 1 && height == 1))
                        {
                            return normalizedBytes;
                        }

                        int smallerWidth = Math.Max(1, (int)Math.Floor(width * ImageDownscaleStep));
                        int smallerHeight = Math.Max(1, (int)Math.Floor(height * ImageDownscaleStep));

                        // When the floor leaves both sides unchanged, each side is cut by one
                        // pixel instead, so every pass makes the image smaller and the loop can
                        // end.
                        if (smallerWidth == width && smallerHeight == height)
                        {
                            smallerWidth = Math.Max(1, width - 1);
                            smallerHeight = Math.Max(1, height - 1);
                        }

                        width = smallerWidth;
                        height = smallerHeight;
                    }
                }
            }
            catch
            {
                return sourceBytes;
            }
        }

        /// <summary>
        /// Saves the image to memory as PNG and returns the bytes. The caller keeps ownership of
        /// the image.
        /// </summary>
        private static byte[] EncodePngImage(Image image)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                image.Save(memoryStream, ImageFormat.Png);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// A null image gives an empty byte array, not null, because the empty stream is still
        /// turned into an array. Otherwise the image is copied into a new Bitmap and the copy is
        /// saved, so the result is PNG whatever format the source used.
        /// </summary>
        public static byte[] ImageToByteArray(Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                if (image != null)
                {
                    using (Bitmap bmp = new Bitmap(image))
                    {
                        bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Adds a swatch keyed by name. An empty name returns -1 without touching the database.
        /// INSERT OR IGNORE skips a row that would break a uniqueness constraint instead of raising
        /// an error. The return value is whatever PerformCommand reports, cast to int.
        /// </summary>
        public int InsertSwatchData(DataDefinitions.SwatchData in_SwatchData)
        {
            int res = -1;
            try
            {
                // Only the empty string is caught here. A null name gets past this check.
                if (in_SwatchData.Name == "") return res;

                SQLiteCommand cmd = new SQLiteCommand("INSERT OR IGNORE INTO SWATCH_DATA ( NAME, IMAGE) VALUES ( @name, @image ); ");
                cmd.Parameters.AddWithValue("@name", in_SwatchData.Name);
                cmd.Parameters.AddWithValue("@image", ImageToByteArray(in_SwatchData.Swatch));
                string abc = cmd.CommandText;
                res = (int)PerformCommand(cmd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return res;

        }

        /// <summary>
        /// Inserts a swatch that also carries OPTION_ID, so SWATCH_DATA must have that column for
        /// this to work. There is no empty-name check and no try block, so failures reach the
        /// caller directly.
        /// </summary>
        public int InsertSwatchData_Original(DataDefinitions.SwatchData in_SwatchData)
        {
            int res = -1;

            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO SWATCH_DATA (OPTION_ID, NAME, IMAGE) VALUES (@optionId, @name, @image ); ");
            cmd.Parameters.AddWithValue("@optionId", in_SwatchData.ID);
            cmd.Parameters.AddWithValue("@name", in_SwatchData.Name);
            cmd.Parameters.AddWithValue("@image", ImageToByteArray(in_SwatchData.Swatch));
            string abc = cmd.CommandText;
            res = (int)PerformCommand(cmd);
            return res;
        }

        /// <summary>
        /// Finds the swatch for one part option by joining PART_OPTIONS to SWATCH_DATA on the
        /// swatch name, then filtering on the option ID. Because of the WHERE clause, an option
        /// whose SWATCH_NAME matches no swatch gives no row. In that case an empty SwatchData is
        /// returned.
        /// </summary>
        public DataDefinitions.SwatchData GetSwatchData(int in_optionId)
        {
            try
            {
                DataDefinitions.SwatchData swatchData = new DataDefinitions.SwatchData();
                DataTable dt = new DataTable();

                string sqlCommand = "SELECT * FROM (SELECT  PART_OPTIONS.PART_ID,PART_OPTIONS.ID AS OPTION_ID, SWATCH_DATA.NAME, SWATCH_DATA.IMAGE  FROM PART_OPTIONS LEFT OUTER JOIN  SWATCH_DATA  WHERE PART_OPTIONS.SWATCH_NAME = SWATCH_DATA.NAME ORDER BY PART_OPTIONS.PART_ID) WHERE OPTION_ID=" + in_optionId.ToString() + ";";

                FillData(sqlCommand, ref dt);
                if (dt.Rows.Count > 0)
                {
                    // Only the first row is used. If several swatch rows share the option's name,
                    // the others are ignored.
                    swatchData.Name = (string)dt.Rows[0]["NAME"];
                    byte[] data = (byte[])dt.Rows[0]["IMAGE"];
                    if (data != null)
                    {
                        // The stored bytes are turned back into an Image by ByteArrayToImage,
                        // defined elsewhere in this class.
                        swatchData.Swatch = ByteArrayToImage(data);
                    }
                }
                return swatchData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Looks up a swatch directly by SWATCH_DATA.OPTION_ID rather than through PART_OPTIONS.
        /// This matches rows written with an option ID, as InsertSwatchData_Original does. If no
        /// row matches, an empty SwatchData is returned.
        /// </summary>
        public DataDefinitions.SwatchData GetSwatchData_ORIGINAL(int in_optionId)
        {
            try
            {
                DataDefinitions.SwatchData swatchData = new DataDefinitions.SwatchData();
                DataTable dt = new DataTable();

                string sqlCommand = string.Format("SELECT * FROM SWATCH_DATA WHERE SWATCH_DATA.OPTION_ID='{0}' ;", in_optionId);

                FillData(sqlCommand, ref dt);
                if (dt.Rows.Count > 0)
                {
                    swatchData.Name = (string)dt.Rows[0]["NAME"];
                    byte[] data = (byte[])dt.Rows[0]["IMAGE"];
                    if (data != null)
                    {
                        swatchData.Swatch = ByteArrayToImage(data);
                    }
                }
                return swatchData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns each distinct pair of swatch name and image that some part option refers to.
        /// Swatches no option uses are left out.
        /// </summary>
        public DataTable GetSwatchData()
        {
                DataTable swatchDataTable = new DataTable();

                string sqlCommand = "SELECT DISTINCT PART_OPTIONS.SWATCH_NAME, SWATCH_DATA.IMAGE  FROM PART_OPTIONS LEFT OUTER JOIN SWATCH_DATA WHERE PART_OPTIONS.SWATCH_NAME = SWATCH_DATA.NAME;";

                FillData(sqlCommand, ref swatchDataTable);
                return swatchDataTable;
        }

        /// <summary>
        /// Replaces the image of every SWATCH_DATA row whose NAME equals the given name. If no row
        /// has that name, nothing changes and no row is added.
        /// </summary>
        public void UpdateSwatchData(DataDefinitions.SwatchData in_SwatchData)
        {
            int res = -1;
            SQLiteCommand cmd = new SQLiteCommand("UPDATE SWATCH_DATA SET IMAGE = @image Where NAME = @name");
            cmd.Parameters.AddWithValue("@name", in_SwatchData.Name);
            // A null Swatch stores an empty byte array, not NULL, because of how ImageToByteArray
            // handles null.
            cmd.Parameters.AddWithValue("@image", ImageToByteArray(in_SwatchData.Swatch));
            string abc = cmd.CommandText;
            res = (int)PerformCommand(cmd);
        }

        /// <summary>
        /// Deletes swatches by the name the given option points to, not by option ID. Any other
        /// option that uses the same SWATCH_NAME loses its swatch too.
        /// </summary>
        public void DeleteSwatchData(int in_optionId)
        {
            int res = -1;
            try
            {
                string loadingsqlCommand = string.Format("DELETE FROM SWATCH_DATA WHERE NAME IN (SELECT SWATCH_NAME FROM PART_OPTIONS WHERE ID='{0}') ;", in_optionId.ToString());
                SQLiteCommand cmd_loadingsql = new SQLiteCommand();
                cmd_loadingsql.CommandText = loadingsqlCommand;
                res = (int)PerformCommand(cmd_loadingsql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes every row from SWATCH_DATA. PART_OPTIONS keeps its SWATCH_NAME values, so
        /// lookups then find no swatch.
        /// </summary>
        public void ClearSwatchDatatable()
        {
            int res = -1;
            string loadingsqlCommand = string.Format("DELETE FROM SWATCH_DATA; ");
            SQLiteCommand cmd_loadingsql = new SQLiteCommand();
            cmd_loadingsql.CommandText = loadingsqlCommand;
            res = (int)PerformCommand(cmd_loadingsql);
        }

        #region CADBlockData

        /// <summary>
        /// Creates the CAD block table only if it does not exist, so calling it again is harmless.
        /// Each row links a PART_ID to a BLOCK_ID and DRAWING_NAME, and one part can have many
        /// rows.
        /// </summary>
        public void CreateCADBlockTable()
        {
            try
            {
                PerformCommand(
                    "CREATE TABLE IF NOT EXISTS 'CAD_BLOCK_DATA' ( " +
                    "'ID'\tINTEGER PRIMARY KEY , " +
                    "'PART_ID'\tINTEGER, " +
                    "'BLOCK_ID'\tTEXT, " +
                    "'DRAWING_NAME' TEXT  " +
                    "); ", "");
            }
            catch (SystemException ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Returns all CAD block rows for a part as a raw DataTable. The table is empty when the
        /// part has none.
        /// </summary>
        public DataTable GetCADBlockInformation(int in_partId)
        {
            try
            {
                DataTable cadBlockInformation = new DataTable();
                string loadingsqlCommand = string.Format("SELECT * FROM CAD_BLOCK_DATA WHERE CAD_BLOCK_DATA.PART_ID='{0}' ;", in_partId);
                FillData(loadingsqlCommand, ref cadBlockInformation);
                return cadBlockInformation;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns every CAD block row for all parts.
        /// </summary>
        public DataTable GetCADBlockInformationTable()
        {
            try
            {
                DataTable cadBlockInformation = new DataTable();
                string loadingsqlCommand = string.Format("SELECT * FROM CAD_BLOCK_DATA ; ");
                FillData(loadingsqlCommand, ref cadBlockInformation);
                return cadBlockInformation;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes all CAD block rows for the part. A part with no rows is not an error.
        /// </summary>
        public void DeleteCADBlockInformation(int in_partID)
        {
            int res = -1;
            string sqlCommand = string.Format("DELETE FROM CAD_BLOCK_DATA WHERE CAD_BLOCK_DATA.PART_ID='{0}' ; ", in_partID);
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.CommandText = sqlCommand;
            res = (int)PerformCommand(cmd);
        }

        /// <summary>
        /// Turns the part's CAD block rows into objects. A NULL column leaves that property at its
        /// default.
        /// </summary>
        public List<DataDefinitions.CADBlockInformation> GetCADBlockInformationList(int in_partId)
        {
            List<DataDefinitions.CADBlockInformation> CADBlockInformationList = new List<DataDefinitions.CADBlockInformation>();
            try
            {

                DataTable tempCADBlockInformation = new DataTable();
                string loadingsqlCommand = string.Format("SELECT * FROM CAD_BLOCK_DATA WHERE CAD_BLOCK_DATA.PART_ID='{0}' ;", in_partId);
                FillData(loadingsqlCommand, ref tempCADBlockInformation);
                if (tempCADBlockInformation.Rows.Count > 0)
                {
                    for (int i = 0; i < tempCADBlockInformation.Rows.Count; i++)
                    {
                        DataDefinitions.CADBlockInformation tempInfo = new DataDefinitions.CADBlockInformation();
                        var columnName = "ID";
                        object columnValue = tempCADBlockInformation.Rows[i][columnName];
                        if (columnValue != null && columnValue != DBNull.Value)
                        {
                            // System.Data.SQLite returns INTEGER columns as Int64, so the value is
                            // unboxed as long first. Convert.ToInt32 then throws OverflowException
                            // if the value is outside the int range.
                            tempInfo.ID = Convert.ToInt32((Int64)tempCADBlockInformation.Rows[i][columnName]);

                        }
                        columnName = "PART_ID";
                        columnValue = tempCADBlockInformation.Rows[i][columnName];
                        if (columnValue != null && columnValue != DBNull.Value)
                        {
                            tempInfo.PartID = Convert.ToInt32((Int64)tempCADBlockInformation.Rows[i][columnName]);
                        }

                        columnName = "BLOCK_ID";
                        columnValue = tempCADBlockInformation.Rows[i][columnName];
                        if (columnValue != null && columnValue != DBNull.Value)
                        {
                            tempInfo.BlockID = (string)tempCADBlockInformation.Rows[i][columnName];
                        }
                        columnName = "DRAWING_NAME";
                        columnValue = tempCADBlockInformation.Rows[i][columnName];
                        if (columnValue != null && columnValue != DBNull.Value)
                        {
                            tempInfo.DrawingName = (string)tempCADBlockInformation.Rows[i][columnName];
                        }

                        CADBlockInformationList.Add(tempInfo);
                    }
                }
                return CADBlockInformationList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds one CAD block row and lets SQLite assign ID. Unlike the other methods here, any
        /// failure returns -1 instead of throwing. That includes a null DrawingName, which throws
        /// at the Replace call.
        /// </summary>
        public int InsertCADBlockInformation(DataDefinitions.CADBlockInformation in_CADBlockData)
        {
            int res = -1;
            try
            {
                string drawingName = in_CADBlockData.DrawingName.Replace("'", "''");
                SQLiteCommand cmd = new SQLiteCommand(
                     "INSERT INTO CAD_BLOCK_DATA (PART_ID, BLOCK_ID, DRAWING_NAME) VALUES (@partid, @blockid, @drawingname ); ");
                cmd.Parameters.AddWithValue("@partid", in_CADBlockData.PartID);
                cmd.Parameters.AddWithValue("@blockid", in_CADBlockData.BlockID);
                cmd.Parameters.AddWithValue("@drawingname", in_CADBlockData.DrawingName);
                string abc = cmd.CommandText;
                res = (int)PerformCommand(cmd);

                return res;
            }
            catch (Exception)
            {
                return res;
            }

        }


        /// <summary>
        /// Overwrites PART_ID, BLOCK_ID and DRAWING_NAME of the row with the given ID. If the ID
        /// matches no row, nothing changes.
        /// </summary>
        public void UpdateCADBlockInformation(DataDefinitions.CADBlockInformation in_BlockInfo)
        {
            int res = -1;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand(
                    "UPDATE CAD_BLOCK_DATA SET PART_ID=@partid,  BLOCK_ID=@blockid, DRAWING_NAME=@drawingName WHERE ID=@id ; ");
                cmd.Parameters.AddWithValue("@id", in_BlockInfo.ID);
                cmd.Parameters.AddWithValue("@partid", in_BlockInfo.PartID);
                cmd.Parameters.AddWithValue("@blockid", in_BlockInfo.BlockID);
                cmd.Parameters.AddWithValue("@drawingName", in_BlockInfo.DrawingName);
                string abc = cmd.CommandText;
                res = (int)PerformCommand(cmd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Builds the CREATE statement from format arguments. Placeholder 0 is the table name, and
        /// 1 and 2 together make the AUTOINCREMENT ID column. Placeholders 3 to 28 are each a full
        /// column definition, giving 27 columns in all. IF NOT EXISTS makes repeat calls harmless.
        /// </summary>
        public void CreateProjectInformationTable()
        {
            try
            {
                string tableCommand = string.Format("CREATE TABLE IF NOT EXISTS {0} ({1} {2},{3} ,{4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13}, {14}, {15}, {16} , {17}, {18}, {19}, {20}, {21}, {22}, {23}, {24}, {25}, {26}, {27}, {28} );", "PROJECT_INFORMATION", "ID", "INTEGER PRIMARY KEY AUTOINCREMENT", "DATA_ID TEXT", "PRJ_NAME TEXT", "PRJ_FILENAME TEXT", "NUMBER_OF_RECORDS INT", "CREATE_DATE TEXT", "MOD_DATE  TEXT", "VERSION  TEXT", "CURRENCY TEXT", "LANGUAGE TEXT", "UNIT_OF_MEASURE TEXT", "UNIT_OF_VOLUME TEXT", "UNIT_OF_WEIGHT TEXT", "UNIT_OF_AREA  TEXT", "TOTAL_LIST REAL", "TOTAL_SELL REAL", "TOTAL_SELL_PERCENTAGE REAL", "TOTAL_PURCHASE REAL", "TOTAL_PURCHASE_PERCENTAGE REAL", "TOTAL_MARGIN REAL", "TOTAL_MARGIN_PERCENTAGE REAL", "TOTAL_DEALER_CHARGE_TAX REAL", "TOTAL_CUSTOMER_CHARGE_TAX REAL", "TOTAL_DEALER_ORDER REAL", "TOTAL_CUSTOMER_ORDER REAL", "USER_ID INTEGER", "STANDARD_OPTION_FILE TEXT");
                PerformCommand(tableCommand, "");
            }
            catch (SystemException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string and formats numbers and dates with the
        /// current culture. For example, 1234.5 becomes "1234,5" under a culture that uses a comma
        /// as the decimal separator. Every value bound in UpdateProjectData goes through this.
        /// </summary>
        private static string ToParameterText(object value)
        {
            return Convert.ToString(value);
        }

        /// <summary>
        /// Updates 17 of the project row's columns, matched by ID. DATA_ID, the percentage, margin,
        /// tax and order totals are not changed. Because of ToParameterText, null properties are
        /// stored as empty strings rather than NULL.
        /// </summary>
        public int UpdateProjectData(DataDefinitions.ProjectInformation in_projectData)
        {
            int res = -1;
            SQLiteCommand cmd = new SQLiteCommand("UPDATE PROJECT_INFORMATION SET CREATE_DATE=@createDate, CURRENCY=@currency, LANGUAGE=@language , MOD_DATE=@modDate, NUMBER_OF_RECORDS=@numberOfRecords,  PRJ_FILENAME=@prjFileName,  PRJ_NAME=@prjName,  TOTAL_LIST=@totalList, TOTAL_PURCHASE=@totalPurchase, TOTAL_SELL=@totalSell, UNIT_OF_AREA=@unitOfArea, UNIT_OF_MEASURE=@unitOfMeasure , UNIT_OF_WEIGHT=@unitOfWeight,  UNIT_OF_VOLUME=@unitOfVolume,  USER_ID=@userId, VERSION=@version, STANDARD_OPTION_FILE=@standardOptionFile   WHERE PROJECT_INFORMATION.ID=@id ;");
            cmd.Parameters.AddWithValue("@id", ToParameterText(in_projectData.id));
            cmd.Parameters.AddWithValue("@createDate", ToParameterText(in_projectData.CreationDate));
            cmd.Parameters.AddWithValue("@currency", ToParameterText(in_projectData.Currency));
            cmd.Parameters.AddWithValue("@language", ToParameterText(in_projectData.Language));
            cmd.Parameters.AddWithValue("@modDate", ToParameterText(in_projectData.ModificationDate));
            cmd.Parameters.AddWithValue("@numberOfRecords", ToParameterText(in_projectData.NumberOfRecords));
            cmd.Parameters.AddWithValue("@prjFileName", ToParameterText(in_projectData.ProjectFileName));
            cmd.Parameters.AddWithValue("@prjName", ToParameterText(in_projectData.ProjectName));
            cmd.Parameters.AddWithValue("@totalList", ToParameterText(in_projectData.TotalList));
            cmd.Parameters.AddWithValue("@totalPurchase", ToParameterText(in_projectData.TotalPurchase));
            cmd.Parameters.AddWithValue("@totalSell", ToParameterText(in_projectData.TotalSell));
            cmd.Parameters.AddWithValue("@unitOfArea", ToParameterText(in_projectData.UnitOfArea));
            cmd.Parameters.AddWithValue("@unitOfMeasure", ToParameterText(in_projectData.UnitOfMeasure));
            cmd.Parameters.AddWithValue("@unitOfWeight", ToParameterText(in_projectData.UnitOfWeight));
            cmd.Parameters.AddWithValue("@unitOfVolume", ToParameterText(in_projectData.UnitOfVolume));
            cmd.Parameters.AddWithValue("@userId", ToParameterText(in_projectData.UserId));
            cmd.Parameters.AddWithValue("@version", ToParameterText(in_projectData.Version));
            cmd.Parameters.AddWithValue("@standardOptionFile", ToParameterText(in_projectData.StandardOptionFile));
            res = (int)PerformCommand(cmd);
            return res;
        }

        /// <summary>
        /// Reads only the row with ID 1. The DataTable is empty if that row does not exist.
        /// </summary>
        public DataTable GetProjectInformation()
        {
            DataTable dataTable = new DataTable();
            string sqlCommand = "SELECT * FROM PROJECT_INFORMATION WHERE ID = 1; ";
            FillData(sqlCommand, ref dataTable);
            return dataTable;
        }
    }
}
