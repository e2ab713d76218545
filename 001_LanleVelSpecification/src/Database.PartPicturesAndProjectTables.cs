/*
 * Stores and reads per-part pictures and status icons in a SQLite database, and creates or extends
 * the project-related tables. Picture rows live in PICTURE_DATA keyed by PART_ID. Reads either
 * open their own SQLiteConnection or go through FillData, while most writes go through
 * PerformCommand. Images move as byte arrays: InsertPicture reads a file into bytes for
 * InsertPictureData, ByteArrayToImage decodes stored bytes, and GetPartPictureThumbNail prefers
 * the file named in PATH and falls back to the stored IMAGE bytes. Most methods add a key to the
 * exception's Data dictionary before rethrowing it, so callers can tell which method failed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using static LanleVel.Specification.DataDefinitions;

namespace LanleVel.Specification
{
   
    public partial class Database
    {
        /// <summary>
        /// Returns the NAME column of the part's PICTURE_DATA row. If several rows match, the loop
        /// keeps the value from the last row read. If no row matches, the result is the empty
        /// string set below.
        /// </summary>
        public string GetPartPictureName(int partID)
        {
            string partPictureName = "";
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(ConnectionString, true))
                {
                    connection.Open();
                    SQLiteCommand command = new SQLiteCommand("select NAME from PICTURE_DATA  WHERE PART_ID=@partID;", connection);
                    command.Parameters.AddWithValue("@partID", partID);
                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        partPictureName = reader["NAME"].ToString();
                    }
                    reader.Close();
                }
            }
            catch (SystemException ex)
            {
                // IDictionary.Add rejects a key that is already present, so this key must not
                // already be in ex.Data. GetPartPicture adds this same key.
                ex.Data.Add("Get Part Picture Name", "GetPartPictureName");
                throw ex;
            }
            return partPictureName;
        }

        /// <summary>
        /// Copies every PICTURE_DATA row of the source part into a new row for the destination part
        /// with INSERT ... SELECT. All listed columns except ID are carried over. If the source
        /// part has no picture rows, nothing is inserted. The return value is PerformCommand's
        /// result cast to int.
        /// </summary>
        public int CopyPartImage(int sourcePartId, int destinationPartId)
        {
            int returnCode = -1;
            try
            {
                // Both ids are ints formatted straight into the SQL text. {0} is the destination
                // id, placed bare as the new PART_ID. {1} is the source id, placed in quotes in
                // the WHERE clause.
                string command1 = string.Format("INSERT INTO PICTURE_DATA (PART_ID, NAME, IMAGE, CAT_CODE, TAG1, TAG2, TAG3, TAG4, TAG5, PATH, LOCK ) SELECT {0}, NAME, IMAGE, CAT_CODE, TAG1, TAG2, TAG3, TAG4, TAG5, PATH, LOCK FROM PICTURE_DATA WHERE PART_ID='{1}' ; ",
                    destinationPartId, sourcePartId);
                SQLiteCommand command = new SQLiteCommand(command1);
                returnCode = (int)PerformCommand(command);
                return returnCode;
            }
            catch (Exception ex)
            {
                ex.Data.Add("CopyPartImage", "CopyPartImage");
                throw ex;
            }
        }

        /// <summary>
        /// Works the same way as CopyPartImage, but for STATUS_ICON_DATA. Each icon row of the
        /// source part is duplicated under the destination part id, and only ICON is copied.
        /// </summary>
        public int CopyPartStatusIcon(int sourcePartId, int destinationPartId)
        {
            int returnCode = -1;
            try
            {
                string command1 = string.Format("INSERT INTO STATUS_ICON_DATA (PART_ID, ICON ) SELECT {0}, ICON FROM STATUS_ICON_DATA WHERE PART_ID='{1}' ; ",
                    destinationPartId, sourcePartId);
                SQLiteCommand command = new SQLiteCommand(command1);
                returnCode = (int)PerformCommand(command);
                return returnCode;
            }
            catch (Exception ex)
            {
                ex.Data.Add("CopyPartStatusIcon", "CopyPartStatusIcon");
                throw ex;
            }
        }

        /// <summary>
        /// Copies SWATCH_NAME from the source option row to the destination option row. If no row
        /// has the source ID, the subquery yields NULL, and the destination's SWATCH_NAME is set to
        /// NULL. If no row has the destination ID, nothing changes.
        /// </summary>
        public int CopyOptionSwatchData(int sourceOptionId, int destinationOptionId)
        {
            int returnCode = -1;
            try
            {
                // The argument order is reversed relative to the placeholders: {0} is the
                // destination (the row updated) and {1} is the source (the row read).
                string command1 = string.Format("UPDATE PART_OPTIONS SET SWATCH_NAME = (SELECT SWATCH_NAME FROM PART_OPTIONS WHERE ID='{1}') WHERE ID='{0}' ; ",
                   destinationOptionId, sourceOptionId);
                SQLiteCommand command = new SQLiteCommand(command1);
                returnCode = (int)PerformCommand(command);
                return returnCode;
            }
            catch (Exception ex)
            {
                ex.Data.Add("CopyOptionSwatchData", "CopyOptionSwatchData");
                throw ex;                
            }
        }

        /// <summary>
        /// Deletes every row whose PART_ID matches, in whichever table is named. The table name is
        /// concatenated because SQL parameters can only stand for values, not identifiers. The
        /// named table must therefore exist and have a PART_ID column, or the command fails.
        /// </summary>
        public void DeleteRow(string Part_ID, string in_Table)
        {
            SQLiteCommand command = new SQLiteCommand("DELETE FROM " + in_Table + " WHERE PART_ID=@partId;");
            command.Parameters.AddWithValue("@partId", Part_ID);
            PerformCommand(command);
        }

        /// <summary>
        /// Adds one STATUS_ICON_DATA row holding the part id and icon. ID is not supplied, so it is
        /// left for the database to assign. The result is PerformCommand's return value cast to
        /// int.
        /// </summary>
        public int InsertStatusIconData(DataDefinitions.StatusIconData in_IconData)
        {
            int returnCode = -1;
            try
            {              

                    SQLiteCommand command = new SQLiteCommand("INSERT INTO STATUS_ICON_DATA (PART_ID, ICON ) VALUES (@partId,   @Icon); ");

                    command.Parameters.AddWithValue("@partId", in_IconData.PartID);
                    command.Parameters.AddWithValue("@Icon", in_IconData.Icon);
                    string commandStr = command.CommandText;
                    returnCode = (int)this.PerformCommand(command);
                    return returnCode;
               
            }
            catch (Exception ex)
            {
                ex.Data.Add("InsertStatusIconData", "InsertStatusIconData");
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites both PART_ID and ICON of the row whose ID equals id, on a dedicated
        /// connection. If no row has that ID, no row changes and no error is raised.
        /// </summary>
        public void UpdateStatusIconData(DataDefinitions.StatusIconData in_IconData, int id)
        {
            try
            {

                using (SQLiteConnection connection = new SQLiteConnection(this.ConnectionString, true))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand("UPDATE STATUS_ICON_DATA SET  PART_ID=@in_partId, ICON =@statusIcon  WHERE ID=@Id", connection))
                    {

                        command.Parameters.AddWithValue("@Id", id);
                        command.Parameters.AddWithValue("@in_partId", in_IconData.PartID);
                        command.Parameters.AddWithValue("@statusIcon", in_IconData.Icon);
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("UpdateStatusIconData", "UpdateStatusIconData");
                throw ex;
            }
        }

        /// <summary>
        /// Returns every column of each PICTURE_DATA row for the part, or an empty table if none
        /// match. The id arrives as a string and is bound as a parameter. SQLiteDataAdapter.Fill
        /// opens and closes the unopened connection itself.
        /// </summary>
        public DataTable GetPictureData(string in_partID)
        {
            DataTable rdtPart = new DataTable();
            using (SQLiteConnection connection = new SQLiteConnection(this.ConnectionString, true))
            using (SQLiteCommand command = new SQLiteCommand("SELECT * FROM PICTURE_DATA WHERE PART_ID=@partID ; ", connection))
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
            {
                command.Parameters.AddWithValue("@partID", in_partID);
                adapter.Fill(rdtPart);
            }
            return rdtPart;
        }

        public DataTable GetPictureDatas()
        {
            DataTable rdtPart = new DataTable();
            // GROUP BY PATH yields one row per distinct PATH value. In SQLite, the other columns
            // of each result row come from one of the rows in that group.
            string _commandstr = "SELECT  *  FROM PICTURE_DATA GROUP BY PATH; ";
            this.FillData(_commandstr, ref rdtPart);
            return rdtPart;

        }

        /// <summary>
        /// Returns the Lock value that GetPictureInformation yields. For a part with no picture
        /// row, that is the Lock of a newly constructed PictureData.
        /// </summary>
        public bool isPartPictureLocked(int in_partID)
        {
            bool isLocked = false;
            try
            {
                PictureData picData = GetPictureInformation(in_partID);
                isLocked = picData.Lock;
                return isLocked;
            }
            catch (Exception ex)
            {
                ex.Data.Add("isPartPictureLocked", "isPartPictureLocked");
                throw ex;
            }
        }

        /// <summary>
        /// Builds one PictureData from the part's PICTURE_DATA rows. Each row overwrites the fields
        /// it has values for, so with several rows the result can mix them. Example: row 1 has NAME
        /// "a" and row 2 has NAME NULL. The result then has row 2's ID but keeps NAME "a".
        /// </summary>
        public PictureData GetPictureInformation(int in_partID)
        {
            PictureData pictureData = new PictureData();

            System.Data.DataTable dt = new System.Data.DataTable();
            // The int id is concatenated into the SQL text in quotes.
            string _commandstr = "SELECT * FROM PICTURE_DATA WHERE PART_ID='" + in_partID.ToString() + "' ; ";
            this.FillData(_commandstr, ref dt);
            // With no rows, the newly constructed object is returned with its default field
            // values.
            if (dt.Rows.Count == 0) return pictureData; 
            
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    System.Data.DataRow dr = dt.Rows[i];
                    Object o_iD = dr["ID"];
                    // SQLite integers come back boxed as Int64, so they are unboxed as Int64
                    // before narrowing to int. Unboxing directly to int would throw. ID and
                    // PART_ID are not tested for DBNull, so a NULL in either makes the cast throw.
                    if (o_iD != null) { pictureData.ID = Convert.ToInt32((Int64)o_iD); }
                    Object o_PartID = dr["PART_ID"];
                    if (o_PartID != null) { pictureData.PartID = Convert.ToInt32((Int64)o_PartID); }
                    Object o_Name = dr["NAME"];
                    if (o_Name != null && o_Name != DBNull.Value) { pictureData.Name = (string)o_Name; }
                    Object o_FilePath = dr["PATH"];
                    if (o_FilePath != null && o_FilePath != DBNull.Value) { pictureData.FilePath = (string)o_FilePath; }
                    Object o_picture = dr["IMAGE"];
                    if (o_picture != null && o_picture != DBNull.Value) { pictureData.Picture = (byte[])o_picture; }
                    Object o_Catcode = dr["CAT_CODE"];
                    if (o_Catcode != null && o_Catcode != DBNull.Value) { pictureData.CatalogCode = (string)o_Catcode; }
                    Object o_tag = dr["TAG1"];
                    if (o_tag != null && o_tag != DBNull.Value) { pictureData.Tag1 = (string)o_tag; }
                    o_tag = dr["TAG2"];
                    if (o_tag != null && o_tag != DBNull.Value) { pictureData.Tag2 = (string)o_tag; }
                    o_tag = dr["TAG3"];
                    if (o_tag != null && o_tag != DBNull.Value) { pictureData.Tag3 = (string)o_tag; }
                    o_tag = dr["TAG4"];
                    if (o_tag != null && o_tag != DBNull.Value) { pictureData.Tag4 = (string)o_tag; }
                    o_tag = dr["TAG5"];
                    if (o_tag != null && o_tag != DBNull.Value) { pictureData.Tag5 = (string)o_tag; }
                    Object o_lock = dr["LOCK"];
                    // LOCK is unboxed as bool, so the value must arrive as a boxed bool. A NULL
                    // value (DBNull) or an integer-typed value makes this cast throw
                    // InvalidCastException.
                    if (o_lock != null) { pictureData.Lock = (bool)o_lock; }
                }
                return pictureData;
            

        }

        /// <summary>
        /// An Image made by FromStream needs its stream for the image's whole lifetime. Copying it
        /// into a new Bitmap lets both the stream and the decoded image be disposed, which releases
        /// the file. The caller owns the returned Bitmap. FileMode.Open throws if the file does not
        /// exist.
        /// </summary>
        public static Image GetImageFromFileNonLocking(string imageFilename)
        {
            Image myImage = null;

            //File lock free
            using (FileStream fileStream = new FileStream(imageFilename, FileMode.Open, FileAccess.Read))
            using (System.Drawing.Image loadedImage = System.Drawing.Image.FromStream(fileStream))
            {
                myImage = new Bitmap(loadedImage);
            }

            return myImage;
        }

        /// <summary>
        /// Returns -1 without touching the database when the file does not exist. Otherwise it
        /// returns InsertPictureData's result. Name gets just the file name and FilePath the path
        /// as passed. Example: "pics/chair.png" gives Name "chair.png" and FilePath
        /// "pics/chair.png".
        /// </summary>
        public int InsertPicture(string in_imageFileName, int in_partId)
        {
            int result = -1;
            try
            {
                PictureData pic_data= new PictureData();               
                System.Drawing.Image img = null;
                if (File.Exists(in_imageFileName))
                {
                    byte[] imageByte;
                    using (FileStream fileStream = new FileStream(in_imageFileName, FileMode.Open, FileAccess.Read))
                    {
                        img = System.Drawing.Image.FromStream(fileStream);
                        // The image is converted to bytes inside the using block, while the file
                        // stream it was decoded from is still open.
                        imageByte = ImageToByteArray(img);
                    }
                    pic_data.PartID= in_partId;
                    pic_data.Picture = imageByte;
                    pic_data.Name = Path.GetFileName(in_imageFileName);
                    pic_data.FilePath = in_imageFileName;
                   result = this.InsertPictureData(pic_data, false);
                }
                return result;
            }
            catch (Exception ex)
            {
                ex.Data.Add("InsertPicture", "InsertPicture");
                throw ex;                
            }
        }

        /// <summary>
        /// Uses only the first picture row of the part. If the file named in PATH exists, the
        /// thumbnail is made from that file. Otherwise it is made from the stored IMAGE bytes.
        /// Returns null when the part has no row or when the stored bytes decode to nothing.
        /// </summary>
        public Image GetPartPictureThumbNail(int in_partId)
        {
            Image newImage = null;
            try
            {
                DataTable partInformationTable = null;
                partInformationTable = GetPictureData(in_partId.ToString());

                if (partInformationTable.Rows.Count > 0)
                {
                    // For a NULL PATH, the as cast yields null. File.Exists(null) returns false,
                    // so such rows fall through to the stored bytes.
                    if (File.Exists(partInformationTable.Rows[0]["PATH"] as string))
                    {

                        Image original;
                        original = GetImageFromFileNonLocking((string)partInformationTable.Rows[0]["PATH"]);
                        Size myThumbnailSize = Database.GetThumbnailSize(original);

                        // GetThumbnailImage produces a separate image, so the full-size original
                        // can be disposed right after.
                        Image temp = original.GetThumbnailImage(myThumbnailSize.Width, myThumbnailSize.Height, null, new IntPtr());
                        original.Dispose();
                        newImage = temp;
                    }
                    else
                    {
                        // A NULL IMAGE becomes null through the as cast, and ByteArrayToImage then
                        // returns null, so the method returns null.
                        byte[] byteImage = partInformationTable.Rows[0]["IMAGE"] as byte[];
                        newImage = ByteArrayToImage(byteImage);

                        if (newImage != null)
                        {
                            Size myThumbnailSize = Database.GetThumbnailSize(newImage);

                            Image temp = newImage.GetThumbnailImage(myThumbnailSize.Width, myThumbnailSize.Height, null, new IntPtr());
                            newImage.Dispose();
                            newImage = temp;
                        }
                    }
                }
                return newImage;
            }
            catch (SystemException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Decodes the IMAGE column of each matching row, keeping the image from the last row read.
        /// No match returns null. A NULL IMAGE makes the (byte[]) cast throw InvalidCastException.
        /// </summary>
        public Image GetPartPicture(int in_partId)
        {
            Image image = null;
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(ConnectionString, true))
                {
                    connection.Open();
                    SQLiteCommand command = new SQLiteCommand("select IMAGE from PICTURE_DATA WHERE PART_ID=@partID;", connection);
                    command.Parameters.AddWithValue("@partID", in_partId);
                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        byte[] image1 = (byte[])reader["IMAGE"];
                        image = ByteArrayToImage(image1);
                    }
                    reader.Close();
                }
            }
            catch (SystemException ex)
            {
                // This Data key is the same one GetPartPictureName adds.
                ex.Data.Add("Get Part Picture Name", "GetPartPictureName");
                throw ex;
            }
            return image;
        }


        /// <summary>
        /// Scales the image so its longer side becomes 100 pixels, keeping the aspect ratio. For
        /// square images the height branch is used, which gives the same factor. Example: 400x300
        /// gives factor 0.25 and 100x75. A 50x20 image gives factor 2 and 100x40, so small images
        /// are enlarged.
        /// </summary>
        public static Size GetThumbnailSize(Image original)
        {
            // Width and height.
            int originalWidth = original.Width;
            int originalHeight = original.Height;

            // Calculate Required ThumbnailSize
            double factor;
            if (originalWidth > originalHeight)
            {
                factor = 100 / (double)originalWidth;
            }
            else
            {
                factor = 100 / (double)originalHeight;
            }
            // The int casts truncate. Example: 300x199 gives factor 1/3, and 199/3 = 66.33
            // truncates to a height of 66.
            return new Size((int)(originalWidth * factor), (int)(originalHeight * factor));
        }

        /// <summary>
        /// convert byte[] to image
        /// </summary>
        /// <param name="byteArrayIn"></param>
        /// <returns></returns>
        public static Image ByteArrayToImage(byte[] byteArrayIn)
        {
            // A null or empty array returns null before BitConverter reads it.
            if (byteArrayIn == null || byteArrayIn.Length == 0) return null;

            // BitConverter reads the first four bytes as an Int32, so an array of one to three
            // bytes makes it throw. If those four bytes form zero, the method returns null without
            // decoding.
            int imgdatasize = BitConverter.ToInt32(byteArrayIn, 0);
            if (imgdatasize == 0) return null;

            Image returnImage = null;
            if (byteArrayIn != null)
            {
                if (byteArrayIn.Length != 0)
                {
                    // The MemoryStream is left open, because an Image created by FromStream reads
                    // from its stream while the image is in use.
                    MemoryStream ms_img = new MemoryStream(byteArrayIn);
                    returnImage = Image.FromStream(ms_img);
                    return returnImage;
                }
                else
                    return returnImage;
            }
            else
                return returnImage;
        }

        /// <summary>
        /// This updates the Images table.
        /// </summary>
        /// <param name="in_OptionTable"></param>

        public void UpdatePartPictureData(System.Data.DataTable in_OptionTable)
        {
            // Writes the pending changes in in_OptionTable back to PICTURE_DATA through a
            // SQLiteDataAdapter. Added rows become INSERTs, Modified rows UPDATEs and Deleted rows
            // DELETEs, and Unchanged rows are skipped. IMAGE and LOCK are not part of any command,
            // so edits to those columns are not written. The table must have ID, PART_ID, NAME,
            // CAT_CODE, TAG1 to TAG5 and PATH columns.
            using (SQLiteConnection newConnection = new SQLiteConnection(this.ConnectionString, true))
            {
                newConnection.Open();
                // This SELECT only becomes the adapter's SelectCommand. Update runs the three
                // commands set below and does not execute it.
                SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT PART_ID, NAME, CAT_CODE, TAG1, TAG2, TAG3, TAG4, TAG5, PATH FROM PICTURE_DATA ; ", newConnection);

                // This command is used only for its text. The adapter gets a new command built
                // from that text and bound to newConnection.
                SQLiteCommand command = new SQLiteCommand("UPDATE PICTURE_DATA SET PART_ID=@partId, NAME=@name, CAT_CODE=@cat_code, TAG1=@tag1,TAG2=@tag2, TAG3=@tag3, TAG4=@tag4, TAG5=@tag5, PATH=@path WHERE PICTURE_DATA.ID=@pictures_id ;");

                adapter.UpdateCommand = new SQLiteCommand(command.CommandText, newConnection);
                // Each parameter names a source DataTable column, so the adapter fills it from
                // that column of the row being saved.
                adapter.UpdateCommand.Parameters.Add("@partId", DbType.Int32, 1000, "PART_ID");
                adapter.UpdateCommand.Parameters.Add("@name", DbType.String, 256, "NAME");
                adapter.UpdateCommand.Parameters.Add("@cat_code", DbType.String, 1024, "CAT_CODE");
                adapter.UpdateCommand.Parameters.Add("@tag1", DbType.String, 1024, "TAG1");
                adapter.UpdateCommand.Parameters.Add("@tag2", DbType.String, 1024, "TAG2");
                adapter.UpdateCommand.Parameters.Add("@tag3", DbType.String, 1024, "TAG3");
                adapter.UpdateCommand.Parameters.Add("@tag4", DbType.String, 1024, "TAG4");
                adapter.UpdateCommand.Parameters.Add("@tag5", DbType.String, 1024, "TAG5");
                adapter.UpdateCommand.Parameters.Add("@path", DbType.String, 1024, "PATH");
                // The WHERE id is taken from the row's Original version, so the update targets the
                // row as it was loaded even if ID was edited in the table.
                var picParam = adapter.UpdateCommand.Parameters.Add("@pictures_id", DbType.Int64, 1000, "ID");
                picParam.SourceColumn = "ID";
                picParam.SourceVersion = DataRowVersion.Original;


                // ID is left out of the INSERT, so new rows get their ID from the database, while
                // IMAGE and LOCK start empty.
                SQLiteCommand commandI = new SQLiteCommand("INSERT INTO PICTURE_DATA (PART_ID, NAME, CAT_CODE, TAG1, TAG2, TAG3, TAG4, TAG5, PATH) VALUES (@partId, @name, @cat_code, @tag1, @tag2, @tag3, @tag4, @tag5, @path ); ");
                adapter.InsertCommand = new SQLiteCommand(commandI.CommandText, newConnection);
                adapter.InsertCommand.Parameters.Add("@partId", DbType.Int32, 1000, "PART_ID");
                adapter.InsertCommand.Parameters.Add("@name", DbType.String, 256, "NAME");
                adapter.InsertCommand.Parameters.Add("@cat_code", DbType.String, 1024, "CAT_CODE");
                adapter.InsertCommand.Parameters.Add("@tag1", DbType.String, 1024, "TAG1");
                adapter.InsertCommand.Parameters.Add("@tag2", DbType.String, 1024, "TAG2");
                adapter.InsertCommand.Parameters.Add("@tag3", DbType.String, 1024, "TAG3");
                adapter.InsertCommand.Parameters.Add("@tag4", DbType.String, 1024, "TAG4");
                adapter.InsertCommand.Parameters.Add("@tag5", DbType.String, 1024, "TAG5");
                adapter.InsertCommand.Parameters.Add("@path", DbType.String, 1024, "PATH");


                SQLiteCommand commandD = new SQLiteCommand("DELETE FROM PICTURE_DATA WHERE ID=@partID ; ");
                adapter.DeleteCommand = new SQLiteCommand(commandD.CommandText, newConnection);
                // Although the parameter is named @partID, it is bound to the ID column, so the
                // delete targets the picture row's own ID. The Original version is needed because
                // a deleted DataRow has no Current version.
                var partParam = adapter.DeleteCommand.Parameters.Add("@partID", DbType.Int32, 1000, "ID");
                partParam.SourceVersion = DataRowVersion.Original;

                // DataAdapter.Update processes each changed row and accepts its changes on
                // success. An UPDATE or DELETE that affects zero rows raises
                // DBConcurrencyException.
                adapter.Update(in_OptionTable);
                newConnection.Close();
            }

        }



        public void CreateAttributeDataTable()
        {
            try
            {
                // IF NOT EXISTS makes this a no-op when the table is already present.
                // AUTOINCREMENT makes SQLite assign each new row an ID larger than any used before
                // in this table.
                this.PerformCommand("CREATE TABLE IF NOT EXISTS 'ATTRIBUTE_DATA' ( 'ID'	INTEGER PRIMARY KEY AUTOINCREMENT, 'PART_ID' INTEGER, 'NOTE' TEXT, 'DESCRIPTION'	TEXT ); ",
                    "");
            }
            catch (SystemException mx)
            {
                throw mx;
            }
        }

        public void CreateShipToTable()
        {
            try
            {

                // The ID column is declared INTEGER with PRIMARY KEY(ID), which in SQLite makes it
                // the rowid, so inserts that omit ID get one assigned. The nvarchar lengths are
                // not enforced by SQLite. Dates are stored as text.
                string commandString =
                      "CREATE TABLE IF NOT EXISTS  'SHIPTO' ( 'ID'	INTEGER, 'PROJECT_ID'INTEGER,'TYPE'	nvarchar(255),'CODE'	nvarchar(80), " +
                     "'COMPANY'	nvarchar(255), 'ADDRESS1'	nvarchar(255),'ADDRESS2'	nvarchar(255),'ADDRESS3'	nvarchar(255), 'CITY'	nvarchar(40), 'STATE'	nvarchar(40), 'COUNTRY'	nvarchar(255), 'POSTALCODE'	nvarchar(20), 'CONTACTNAME'	nvarchar(255), " +
                     "'PHONE'	nvarchar(40), 'EMAIL'	nvarchar(40), 'CUSTOM'	nvarchar(40), 'CREATE_DATE'	nvarchar(40),'MODIFICATION_DATE'	nvarchar(40),PRIMARY KEY(ID) )";

                this.PerformCommand(commandString, "");
            }
            catch (SystemException sx)
            {
                sx.Data.Add("CreateShipToTable", "CreateShipToTable");
                throw sx;
            }
        }

        public void CreateAddress3Table()
        {
            try
            {

                // Has the same column set as SHIPTO, including TYPE, three address lines and
                // CUSTOM.
                string commandString =
                      "CREATE TABLE IF NOT EXISTS  'ADDRESS_3' ( 'ID'	INTEGER, 'PROJECT_ID'	INTEGER,'TYPE'	nvarchar(255), 'CODE'	nvarchar(80), " +
                     "'COMPANY'	nvarchar(255), 'ADDRESS1'	nvarchar(255),'ADDRESS2'	nvarchar(255),'ADDRESS3'	nvarchar(255), 'CITY'	nvarchar(40), 'STATE'	nvarchar(40), " +
                     "'COUNTRY'	nvarchar(255), 'POSTALCODE'	nvarchar(20), 'CONTACTNAME'	nvarchar(255), 'PHONE'	nvarchar(40), 'EMAIL'	nvarchar(40),'CUSTOM'	nvarchar(40),  'CREATE_DATE'	nvarchar(40),'MODIFICATION_DATE'	nvarchar(40),PRIMARY KEY(ID) )";

                this.PerformCommand(commandString, "");
            }
            catch (SystemException sx)
            {
                sx.Data.Add("CreateAddress3Table", "CreateAddress3Table");
                throw sx;
            }
        }


        public void CreateSoldToTable()
        {
            try
            {

                // Has the same column layout as SHIPTO and ADDRESS_3.
                string commandString =
                     "CREATE TABLE IF NOT EXISTS  'SOLDTO' ( 'ID'	INTEGER, 'PROJECT_ID'	INTEGER, " +
                     "'TYPE'	nvarchar(255), 'CODE'	nvarchar(80), 'COMPANY'	nvarchar(255), 'ADDRESS1'	nvarchar(255), 'ADDRESS2'	nvarchar(255),'ADDRESS3'	nvarchar(255),'CITY'	nvarchar(40), 'STATE'	nvarchar(40), " +
                     "'COUNTRY'	nvarchar(255), 'POSTALCODE'	nvarchar(20), 'CONTACTNAME'	nvarchar(255), 'PHONE'	nvarchar(40), 'EMAIL'	nvarchar(40),'CUSTOM'	nvarchar(40), 'CREATE_DATE'	nvarchar(40),'MODIFICATION_DATE'	nvarchar(40),PRIMARY KEY(ID) )";
                this.PerformCommand(commandString, "");
            }
            catch (SystemException sx)
            {
                sx.Data.Add("CreateSoldToTable", "CreateSoldToTable");
                throw sx;
            }
        }

        public void CreateDealerInfoTable()
        {
            try
            {

                // Matches SOLDTO except that there is no CUSTOM column.
                string commandString =
                     "CREATE TABLE IF NOT EXISTS  'DEALERINFO' ( 'ID'	INTEGER, 'PROJECT_ID'	INTEGER, " +
                     "'TYPE'	nvarchar(255), 'CODE'	nvarchar(80), 'COMPANY'	nvarchar(255), 'ADDRESS1'	nvarchar(255), 'ADDRESS2'	nvarchar(255),'ADDRESS3'	nvarchar(255),'CITY'	nvarchar(40), 'STATE'	nvarchar(40), " +
                     "'COUNTRY'	nvarchar(255), 'POSTALCODE'	nvarchar(20), 'CONTACTNAME'	nvarchar(255), 'PHONE'	nvarchar(40), 'EMAIL'	nvarchar(40), 'CREATE_DATE'	nvarchar(40),'MODIFICATION_DATE'	nvarchar(40),PRIMARY KEY(ID) )";

                this.PerformCommand(commandString, "");
            }
            catch (SystemException sx)
            {
                sx.Data.Add("CreateDEALERINFOTable", "CreateDEALERINFOTable");
                throw sx;
            }
        }

        public void CreateBillToTable()
        {
            try
            {

                // Unlike the tables above, this one has a single ADDRESS column, a FAX column and
                // no TYPE. The catch rethrows without adding a Data key.
                string commandString =
                     "CREATE TABLE IF NOT EXISTS  'BILLTO' ( 'ID'	INTEGER, 'PROJECT_ID'	INTEGER," +
                     "'CODE'	nvarchar(80), 'COMPANY'	nvarchar(255), 'ADDRESS'	nvarchar(255), 'CITY'	nvarchar(40), 'STATE'	nvarchar(40), " +
                     "'COUNTRY'	nvarchar(255), 'POSTALCODE'	nvarchar(20), 'CONTACTNAME'	nvarchar(255), 'PHONE'	nvarchar(40), 'FAX'	nvarchar(40), 'CREATE_DATE'	nvarchar(40),'MODIFICATION_DATE'	nvarchar(40),PRIMARY KEY(ID) )";

                this.PerformCommand(commandString, "");
            }
            catch (SystemException sx)
            {
                throw sx;
            }
        }

        public void CreateInstallationInformationTable()
        {
            try
            {

                // Has the same column layout as BILLTO.
                string commandString =
                     "CREATE TABLE IF NOT EXISTS  'INSTALLATION_INFO' ( 'ID'	INTEGER, 'PROJECT_ID'	INTEGER," +
                     "'CODE'	nvarchar(80), 'COMPANY'	nvarchar(255), 'ADDRESS'	nvarchar(255), 'CITY'	nvarchar(40), 'STATE'	nvarchar(40), " +
                     "'COUNTRY'	nvarchar(255), 'POSTALCODE'	nvarchar(20), 'CONTACTNAME'	nvarchar(255), 'PHONE'	nvarchar(40), 'FAX'	nvarchar(40), 'CREATE_DATE'	nvarchar(40),'MODIFICATION_DATE'	nvarchar(40),PRIMARY KEY(ID) )";

                this.PerformCommand(commandString, "");
            }
            catch (SystemException sx)
            {
                throw sx;
            }
        }

        public void CreateOrderInformationTable()
        {
            try
            {

                // Holds order numbers, three dealer and three customer custom label/value pairs,
                // order, ship and install dates with notes, and BILL_TYPE. All dates are stored as
                // text.
                string commandString =
                     "CREATE TABLE IF NOT EXISTS  'ORDER_INFORMATION' ( 'ID'	INTEGER, 'PROJECT_ID'	INTEGER, 'TYPE'	nvarchar(20), 'PO_NUMBER'	nvarchar(80), 'JOB_NUMBER'	nvarchar(80), 'CONTRACT_NUMBER' nvarchar(255), 'ACCOUNT_NUMBER'	nvarchar(255), " +
                     "'REVISION_NUMBER' nvarchar(40),  'AUTHORIZED_BY'	nvarchar(255), 'ORDER_TYPE'	nvarchar(255), 'DEALER_CUSTOM1_LBL'	nvarchar(255),'DEALER_CUSTOM1_VALUE'	nvarchar(255),'DEALER_CUSTOM2_LBL'	nvarchar(255),'DEALER_CUSTOM2_VALUE'	nvarchar(255)," +
                     "'DEALER_CUSTOM3_LBL'	nvarchar(255),'DEALER_CUSTOM3_VALUE'	nvarchar(255),'CUSTOMER_CUSTOM1_LBL'	nvarchar(255),'CUSTOMER_CUSTOM1_VALUE'	nvarchar(255),'CUSTOMER_CUSTOM2_LBL'	nvarchar(255), " +
                     "'CUSTOMER_CUSTOM2_VALUE'	nvarchar(255), 'CUSTOMER_CUSTOM3_LBL'	nvarchar(255),'CUSTOMER_CUSTOM3_VALUE'	nvarchar(255), 'ORDER_DATE'	nvarchar(40), 'ORDER_NOTE'	nvarchar(255), 'SHIP_DATE'	nvarchar(255),'SHIP_NOTE'	nvarchar(255), 'INSTALL_DATE'	nvarchar(255), 'INSTALL_NOTE'	nvarchar(255), 'BILL_TYPE'	nvarchar(40),PRIMARY KEY(ID) )";

                this.PerformCommand(commandString, "");
            }
            catch (SystemException sx)
            {
                sx.Data.Add("CreateOrderInformationTable", "CreateOrderInformationTable");
                throw sx;
            }
        }

        /// <summary>
        /// Returns every ORDER_INFORMATION row, for all projects, through FillData.
        /// </summary>
        public DataTable GetOrderInformation()
        {
            DataTable rdtOrderInfo = new DataTable();
            string _commandstr = "SELECT * FROM ORDER_INFORMATION; ";
            this.FillData(_commandstr, ref rdtOrderInfo);
            return rdtOrderInfo;

        }

        public void CreateCommentsTable()
        {
            try
            {

                // Holds comments and shipping notes keyed by ID, with no PROJECT_ID column.
                string commandString =
                      "CREATE TABLE IF NOT EXISTS  'COMMENTS' ( 'ID'	INTEGER, 'COMMENTS'	nvarchar(255), 'SHIPPING_NOTES'	nvarchar(255),  'CREATE_DATE'	nvarchar(40),'MODIFICATION_DATE'	nvarchar(40),PRIMARY KEY(ID) )";

                this.PerformCommand(commandString, "");
            }
            catch (SystemException sx)
            {
                throw sx;
            }
        }



        public void DropTable(string inTable)
        {
            try
            {
                // The table name is concatenated into the SQL. IF EXISTS means a missing table
                // causes no error.
                string commandstr = "DROP TABLE IF EXISTS " + inTable + ";";
                this.PerformCommand(commandstr, "");
            }
            catch (SystemException sx)
            {
                sx.Data.Add("DropTable", "DropTable");
                throw sx;
            }
        }



        /// <summary>
        /// Alters Items field table with more columns for CET.
        /// </summary>
        /// <param name="OldTblName"></param>
        public void AlterItemDataTableAddNewCETColumns(string OldTblName)
        {
            try
            {
                // Each entry is a column definition appended after ADD COLUMN. "PREVIEW" has no
                // type, which SQLite accepts as a column with no declared type.
                List<string> inCommands = new List<string>
                    { "PRICE_ZONE_DESC nvarchar(255) DEFAULT '' ",
                    "AREA nvarchar(255) DEFAULT '' ",
                    "BASE REAL DEFAULT 0",
                    "CATEGORY nvarchar(255) DEFAULT ''",
                    "MARKUP_PERCENT REAL DEFAULT 0",
                    "PART_KEY nvarchar(255) DEFAULT ''",
                    "PREVIEW",
                    "PRICELIST nvarchar(255) DEFAULT ''",
                    "SKU nvarchar(255) DEFAULT ''",
                    "SOURCE nvarchar(255) DEFAULT ''",
                    "LENGTH nvarchar(255) DEFAULT ''",
                    "INDTAG nvarchar(255) DEFAULT ''",
                    "RECONFIGURATION nvarchar(255) DEFAULT ''",
                    "LEADTIME nvarchar(255) DEFAULT ''",
                    "YARDAGE nvarchar(255) DEFAULT ''"
                };

                // Each column is added by its own ALTER TABLE. SQLite fails ADD COLUMN for a
                // column that already exists, and the whole loop sits inside one try, so the first
                // failure stops it. Example: if AREA already exists, PRICE_ZONE_DESC is added,
                // AREA throws, and BASE through YARDAGE are not added.
                foreach (string inCommand in inCommands)
                {
                    string commandstr = "ALTER TABLE " + OldTblName + " ADD COLUMN " + inCommand + ";";
                    this.PerformCommand(commandstr, "");
                }

            }
            catch (Exception ex)
            {
                ex.Data.Add("AlterItemDataTableAddNewColumns", "AlterItemDataTableAddNewColumns");
                throw ex;
            }
        }

        public void AlterItemDataTableAddNewColumnsForFenvalor(string OldTblName)
        {
            try
            {
                // Adds two text columns with an empty-string default. Each is a separate ALTER
                // TABLE, so if the first column already exists, the second is not attempted.
                List<string> inCommands = new List<string>
                    {
                    "GENERAL_MARKINGS nvarchar(255) DEFAULT ''",
                    "COLOR_CODING nvarchar(255) DEFAULT ''"
                };

                foreach (string inCommand in inCommands)
                {
                    string commandstr = "ALTER TABLE " + OldTblName + " ADD COLUMN " + inCommand + ";";
                    this.PerformCommand(commandstr, "");
                }
            }
            catch (Exception ex)
            {
                ex.Data.Add("AlterItemDataTableAddNewColumns", "AlterItemDataTableAddNewColumns");
                throw ex;
            }
        }
        
        public void AlterProjectInformationTableAddNewColumns(string OldTblName)
        {
            try
            {
                // Adds the single DATA_ID text column, defaulting to the empty string. This throws
                // if the table already has that column.
                List<string> inCommands = new List<string>
                    {
                    "DATA_ID nvarchar(255) DEFAULT '' "
                };

                foreach (string inCommand in inCommands)
                {
                    string commandstr = "ALTER TABLE " + OldTblName + " ADD COLUMN " + inCommand + ";";
                    this.PerformCommand(commandstr, "");
                }

            }
            catch (Exception ex)
            {
                ex.Data.Add("AlterProjectInformationTableAddNewColumns", "AlterProjectInformationTableAddNewColumns");
                throw ex;
            }
        }
    }
}
