/*
 * Creates, fills and reads the SQLite tables for part swatches, swatch data, pictures, project
 * custom information, grouping totals and status icons, as one part of the partial Database class.
 * The Create methods run CREATE TABLE IF NOT EXISTS through PerformCommand, so each table must be
 * created before the insert, update or read methods that use it are called. Insert and delete
 * methods build an SQLiteCommand with no connection and pass it to PerformCommand, while the
 * update methods and the project-info reader open their own connection from ConnectionString.
 * Grouping lookups fill a DataTable through FillData and map its first row with FillGroupingInfo.
 * Most failures are tagged with a label in Exception.Data and rethrown.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Drawing.Imaging;
using static LanleVel.Specification.DataDefinitions;


namespace LanleVel.Specification
{
    public partial class Database
    {
        /// <summary>
        /// Writes one PART_SWATCH row holding a part id, ten option prompts, ten swatch names and
        /// ten swatch images, and returns PerformCommand's result cast to int.
        /// </summary>
        public int InsertPartSwatch(PartSwatch partSwathes)
        {
            // Stays -1 only until PerformCommand returns; any failure leaves by the rethrow rather
            // than by returning this value.
            int hResults = -1;

            try
            {
                // The column list mixes backtick and single-quote quoting; SQLite reads both as
                // column names here. The thirty-one columns pair with the thirty-one placeholders
                // by position, so adding a column means adding a placeholder at the same position.
                SQLiteCommand cmd = new SQLiteCommand(
                    "INSERT INTO PART_SWATCH( `PART_ID`, " +
                        "'OPTION_PROMPT1'," +
                        "'OPTION_PROMPT2'," +
                        "'OPTION_PROMPT3'," +
                        "'OPTION_PROMPT4'," +
                        "'OPTION_PROMPT5'," +
                        "'OPTION_PROMPT6'," +
                        "'OPTION_PROMPT7'," +
                        "'OPTION_PROMPT8'," +
                        "'OPTION_PROMPT9'," +
                        "'OPTION_PROMPT10', " +
                        "'SWATCH_NAME1'," +
                        "'SWATCH_NAME2'," +
                        "'SWATCH_NAME3'," +
                        "'SWATCH_NAME4'," +
                        "'SWATCH_NAME5'," +
                        "'SWATCH_NAME6'," +
                        "'SWATCH_NAME7'," +
                        "'SWATCH_NAME8'," +
                        "'SWATCH_NAME9'," +
                        "'SWATCH_NAME10'," +
                        " `SWATCH_IMAGE1`," +
                        "`SWATCH_IMAGE2`," +
                        "`SWATCH_IMAGE3`," +
                        "`SWATCH_IMAGE4`," +
                        "`SWATCH_IMAGE5`," +
                        "`SWATCH_IMAGE6`," +
                        "`SWATCH_IMAGE7`," +
                        "`SWATCH_IMAGE8`," +
                        "`SWATCH_IMAGE9`," +
                        "`SWATCH_IMAGE10`" +
                        ")  VALUES(" +
                          "@partId, " +
                          "@optionPrompt1," +
                          "@optionPrompt2," +
                          "@optionPrompt3," +
                          "@optionPrompt4," +
                          "@optionPrompt5," +
                          "@optionPrompt6," +
                          "@optionPrompt7," +
                          "@optionPrompt8," +
                          "@optionPrompt9," +
                          "@optionPrompt10," +
                          "@swatchName1, " +
                          "@swatchName2," +
                          "@swatchName3," +
                          "@swatchName4," +
                          "@swatchName5," +
                          "@swatchName6," +
                          "@swatchName7," +
                          "@swatchName8," +
                          "@swatchName9," +
                          "@swatchName10, " +
                          "@swatchImage1, " +
                          "@swatchImage2, " +
                          "@swatchImage3, " +
                          "@swatchImage4, " +
                          "@swatchImage5, " +
                          "@swatchImage6, " +
                          "@swatchImage7, " +
                          "@swatchImage8, " +
                          "@swatchImage9, " +
                          "@swatchImage10 ); ");

                // Parameters are matched by name, so the order of these AddWithValue calls need
                // not follow the VALUES list. Each image is turned into bytes by ImageToByteArray
                // before binding.
                cmd.Parameters.AddWithValue("@partId", partSwathes.PartID);
                cmd.Parameters.AddWithValue("@swatchImage1", ImageToByteArray(partSwathes.Swatch1));
                cmd.Parameters.AddWithValue("@swatchImage2", ImageToByteArray(partSwathes.Swatch2));
                cmd.Parameters.AddWithValue("@swatchImage3", ImageToByteArray(partSwathes.Swatch3));
                cmd.Parameters.AddWithValue("@swatchImage4", ImageToByteArray(partSwathes.Swatch4));
                cmd.Parameters.AddWithValue("@swatchImage5", ImageToByteArray(partSwathes.Swatch5));
                cmd.Parameters.AddWithValue("@swatchImage6", ImageToByteArray(partSwathes.Swatch6));
                cmd.Parameters.AddWithValue("@swatchImage7", ImageToByteArray(partSwathes.Swatch7));
                cmd.Parameters.AddWithValue("@swatchImage8", ImageToByteArray(partSwathes.Swatch8));
                cmd.Parameters.AddWithValue("@swatchImage9", ImageToByteArray(partSwathes.Swatch9));
                cmd.Parameters.AddWithValue("@swatchImage10", ImageToByteArray(partSwathes.Swatch10));
                // ToString is called on every name and prompt, so a null in any of these twenty
                // fields throws before the command runs and no row is written.
                cmd.Parameters.AddWithValue("@swatchName1", partSwathes.SwatchName1.ToString());
                cmd.Parameters.AddWithValue("@swatchName2", partSwathes.SwatchName2.ToString());
                cmd.Parameters.AddWithValue("@swatchName3", partSwathes.SwatchName3.ToString());
                cmd.Parameters.AddWithValue("@swatchName4", partSwathes.SwatchName4.ToString());
                cmd.Parameters.AddWithValue("@swatchName5", partSwathes.SwatchName5.ToString());
                cmd.Parameters.AddWithValue("@swatchName6", partSwathes.SwatchName6.ToString());
                cmd.Parameters.AddWithValue("@swatchName7", partSwathes.SwatchName7.ToString());
                cmd.Parameters.AddWithValue("@swatchName8", partSwathes.SwatchName8.ToString());
                cmd.Parameters.AddWithValue("@swatchName9", partSwathes.SwatchName9.ToString());
                cmd.Parameters.AddWithValue("@swatchName10", partSwathes.SwatchName10.ToString());
                cmd.Parameters.AddWithValue("@optionPrompt1", partSwathes.OptionPrompt1.ToString());
                cmd.Parameters.AddWithValue("@optionPrompt2", partSwathes.OptionPrompt2.ToString());
                cmd.Parameters.AddWithValue("@optionPrompt3", partSwathes.OptionPrompt3.ToString());
                cmd.Parameters.AddWithValue("@optionPrompt4", partSwathes.OptionPrompt4.ToString());
                cmd.Parameters.AddWithValue("@optionPrompt5", partSwathes.OptionPrompt5.ToString());
                cmd.Parameters.AddWithValue("@optionPrompt6", partSwathes.OptionPrompt6.ToString());
                cmd.Parameters.AddWithValue("@optionPrompt7", partSwathes.OptionPrompt7.ToString());
                cmd.Parameters.AddWithValue("@optionPrompt8", partSwathes.OptionPrompt8.ToString());
                cmd.Parameters.AddWithValue("@optionPrompt9", partSwathes.OptionPrompt9.ToString());
                cmd.Parameters.AddWithValue("@optionPrompt10", partSwathes.OptionPrompt10.ToString());
                string d_string = cmd.CommandText;


                // PerformCommand runs the connectionless command; whatever it returns is cast to
                // int, so it must return an int-compatible value or the cast throws.
                hResults = (int)PerformCommand(cmd);
                return hResults;

            }
            catch (Exception ex)
            {
                // Tags the exception with this method's name so callers can tell where it arose,
                // then rethrows it.
                ex.Data.Add("InsertPartSwatch", "InsertPartSwatch");
                throw ex;
            }
        }



        /// <summary>
        /// Copies swatch rows from Old_SWATCH_DATA into SWATCH_DATA; both tables must already
        /// exist, so CreateSwatchTable has to run first.
        /// </summary>
        public void CopySwatchDataTable()
        {
            try
            {
                // DISTINCT drops only rows equal in both NAME and IMAGE. A name paired with two
                // different images still yields two rows, and the primary key on NAME then makes
                // the whole insert fail. For example, rows (Red, A), (Red, A) and (Blue, B) copy
                // as two rows.
                string tsql = "INSERT INTO  SWATCH_DATA(  NAME, IMAGE) " +
                    "SELECT  distinct   NAME, IMAGE from Old_SWATCH_DATA;";

                PerformCommand(tsql, "");
            }
            catch (Exception ex)
            {
                ex.Data.Add("CopySwatchDataTable", "CopySwatchDataTable");
                throw ex;
            }
        }


        /// <summary>
        /// Creates SWATCH_DATA keyed by NAME, so each swatch name can appear once and inserting a
        /// duplicate name fails.
        /// </summary>
        public void CreateSwatchTable()
        {
            try
            {

                // IF NOT EXISTS leaves an existing SWATCH_DATA untouched, so a database that
                // already has the table keeps its old columns.
                string createTable = "CREATE TABLE IF NOT EXISTS 'SWATCH_DATA' " +
                                     "( " +
                                         "'NAME' TEXT PRIMARY KEY UNIQUE, " +
                                         "'IMAGE' BLOB " +
                                     "); ";

                PerformCommand(createTable, "");
            }
            catch (SystemException ex)
            {
                ex.Data.Add("CreateSwatchTable", "CreateSwatchTable");
                throw ex;
            }
        }
        /// <summary>
        /// Builds a SWATCH_DATA layout with an integer ID and an OPTION_ID. It uses the same table
        /// name as CreateSwatchTable, so whichever of the two runs first fixes the schema and the
        /// other does nothing.
        /// </summary>
        public void CreateSwatchTable_ORIGINAL()
        {
            try
            {

                // Here ID is the primary key and NAME is plain text, so duplicate names are
                // allowed in this layout.
                string createTable = "CREATE TABLE IF NOT EXISTS 'SWATCH_DATA' " +
                                     "( " +
                                         "'ID'	INTEGER PRIMARY KEY , " +
                                         "'OPTION_ID'	INTEGER, " +
                                         "'NAME'	TEXT, " +
                                         "'IMAGE' BLOB " +
                                     " ); ";

                PerformCommand(createTable, "");
            }
            catch (SystemException ex)
            {
                // Uses the label "CreateSwatchTable", the same one CreateSwatchTable uses, so the
                // tag alone does not show which of the two failed.
                ex.Data.Add("CreateSwatchTable", "CreateSwatchTable");
                throw ex;
            }
        }
 
        /// <summary>
        /// Creates PICTURE_DATA, which holds one image per row with its part id, name, catalog
        /// code, five tags, a file path and a lock flag.
        /// </summary>
        public void CreatePictureDataTable()
        {
            try
            {

                // ID is INTEGER PRIMARY KEY, so SQLite assigns it when an insert leaves it out, as
                // InsertPictureData does.
                string createTable = "CREATE TABLE IF NOT EXISTS 'PICTURE_DATA' " +
                                     "( " +
                                     "'ID'	INTEGER PRIMARY KEY , " +
                                     "'PART_ID'	INTEGER, " +
                                     "'NAME'	TEXT, " +
                                     "'IMAGE' BLOB, " +
                                     "'CAT_CODE'	TEXT, " +
                                     "'TAG1'	TEXT, " +
                                     "'TAG2'	TEXT, " +
                                     "'TAG3'	TEXT, " +
                                     "'TAG4'	TEXT, " +
                                     "'TAG5' TEXT, " +
                                     "'PATH' TEXT, " +
                                     "'LOCK' BOOL " +
                                     "); ";

                PerformCommand(createTable, "");
            }
            catch (SystemException ex)
            {
                ex.Data.Add("CreatePictureDataTable", "CreatePictureDataTable");
                throw ex;
            }
        }

    
        /// <summary>
        /// Creates PROJECT_CUSTOM_INFO with four image blobs and four text notes per project;
        /// unlike most Create methods, it rethrows without adding a tag.
        /// </summary>
        public void CreateProjectLevelCustomInformation()
        {
            try
            {
                string tsql = "CREATE TABLE IF NOT EXISTS 'PROJECT_CUSTOM_INFO' " +
                                "( " +
                                "'ID'	INTEGER PRIMARY KEY , " +
                                "'PROJECT_ID'  INTEGER,  " +
                                "'PROJECT_IMAGE1' BLOB, " +
                                 "'PROJECT_IMAGE2' BLOB, " +
                                  "'PROJECT_IMAGE3' BLOB, " +
                                   "'PROJECT_IMAGE4' BLOB,  " +
                                "'PROJECT_NOTE1'	TEXT, " +
                                "'PROJECT_NOTE2'	TEXT, " +
                                "'PROJECT_NOTE3'	TEXT, " +
                                "'PROJECT_NOTE4'	TEXT " +
                                "); ";

                PerformCommand(tsql, "");

            }
            catch (SystemException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one PROJECT_CUSTOM_INFO row. When normalizeForUserImage is true, which is the
        /// default, each of the four images goes through NormalizeProjectCustomImageBytes first;
        /// when false, the stored bytes are the caller's bytes as given.
        /// </summary>
        public int InsertProjectLevelCustomInformation(ProjectCustomInformation in_projectCustomInfo, bool normalizeForUserImage = true)
        {
            int id = -1;


            try
            {

                // ID is left out of the column list, so SQLite assigns it.
                // GetAllProjectCustomInformation reads only the row with ID 1.
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO PROJECT_CUSTOM_INFO " +
                           " (PROJECT_ID, PROJECT_IMAGE1,PROJECT_IMAGE2,PROJECT_IMAGE3,PROJECT_IMAGE4,PROJECT_NOTE1,PROJECT_NOTE2,PROJECT_NOTE3,PROJECT_NOTE4 ) " +
                           "VALUES " +
                           "(@projectId, @image1, @image2,@image3,@image4, @Note1, @Note2, @Note3, @Note4 ); ");

                cmd.Parameters.AddWithValue("@projectId", in_projectCustomInfo.ProjectID);
                // Each image is normalized or passed through on its own, using the same flag for
                // all four.
                cmd.Parameters.AddWithValue("@image1", normalizeForUserImage ? NormalizeProjectCustomImageBytes(in_projectCustomInfo.ProjectImage1) : in_projectCustomInfo.ProjectImage1);
                cmd.Parameters.AddWithValue("@image2", normalizeForUserImage ? NormalizeProjectCustomImageBytes(in_projectCustomInfo.ProjectImage2) : in_projectCustomInfo.ProjectImage2);
                cmd.Parameters.AddWithValue("@image3", normalizeForUserImage ? NormalizeProjectCustomImageBytes(in_projectCustomInfo.ProjectImage3) : in_projectCustomInfo.ProjectImage3);
                cmd.Parameters.AddWithValue("@image4", normalizeForUserImage ? NormalizeProjectCustomImageBytes(in_projectCustomInfo.ProjectImage4) : in_projectCustomInfo.ProjectImage4);
                cmd.Parameters.AddWithValue("@Note1", in_projectCustomInfo.ProjectNote1);
                cmd.Parameters.AddWithValue("@Note2", in_projectCustomInfo.ProjectNote2);
                cmd.Parameters.AddWithValue("@Note3", in_projectCustomInfo.ProjectNote3);
                cmd.Parameters.AddWithValue("@Note4", in_projectCustomInfo.ProjectNote4);
                string d_string = cmd.CommandText;

                // Records PerformCommand's result cast to int; it is returned after the try block,
                // so the -1 start value is returned only if no exception escapes and the
                // assignment never happens.
                id = (int)PerformCommand(cmd);
            }
            catch (Exception ex)
            {
                ex.Data.Add("InsertProjectLevelCustomInformation", "InsertProjectLevelCustomInformation");
                throw ex;
            }
            return id;
        }

        /// <summary>
        /// Loads project custom information into the caller's object through ref. Only the row with
        /// ID 1 is read, and the caller's object is changed in place.
        /// </summary>
        public void GetAllProjectCustomInformation(ref ProjectCustomInformation in_customInfo)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(this.ConnectionString, true))
                {
                    conn.Open();
                    // The ID is fixed at 1 in the SQL text, so rows with other IDs are never read
                    // here.
                    SQLiteCommand cmd = new SQLiteCommand("select * from  PROJECT_CUSTOM_INFO WHERE ID=1;", conn);
                    SQLiteDataReader r = cmd.ExecuteReader();
                    // ID is the primary key, so this loop runs at most once. If no row has ID 1,
                    // the loop never runs and in_customInfo keeps every value it had on entry.
                    while (r.Read())
                    {
                        in_customInfo.ProjectID = r["PROJECT_ID"].ToString();

                        // A NULL image column leaves the matching property as it was, instead of
                        // setting it to null. A non-NULL value must be a byte array, or the cast
                        // throws.
                        object o = r["PROJECT_IMAGE1"];
                        if (o != DBNull.Value)
                        {
                            byte[] img1 = (byte[])(o);
                            in_customInfo.ProjectImage1 = img1;
                        }
                        o = r["PROJECT_IMAGE2"];
                        if (o != DBNull.Value)
                        {
                            byte[] img2 = (byte[])(o);
                            in_customInfo.ProjectImage2 = img2;
                        }
                        o = r["PROJECT_IMAGE3"];
                        if (o != DBNull.Value)
                        {
                            byte[] img3 = (byte[])(o);
                            in_customInfo.ProjectImage3 = img3;
                        }
                        o = r["PROJECT_IMAGE4"];
                        if (o != DBNull.Value)
                        {
                            byte[] img4 = (byte[])(o);
                            in_customInfo.ProjectImage4 = img4;
                        }
                        // A NULL note becomes an empty string, because DBNull.ToString returns
                        // String.Empty.
                        in_customInfo.ProjectNote1 = r["PROJECT_NOTE1"].ToString();
                        in_customInfo.ProjectNote2 = r["PROJECT_NOTE2"].ToString();
                        in_customInfo.ProjectNote3 = r["PROJECT_NOTE3"].ToString();
                        in_customInfo.ProjectNote4 = r["PROJECT_NOTE4"].ToString();
                    }

                    r.Close();

                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetAllProjectCustomInformation", "GetAllProjectCustomInformation");
                throw ex;
            }
        }

        /// <summary>
        /// Creates GROUPING_DATA, one row per group, holding the grouping key, name, description,
        /// record count, money totals, average percentages, options text and four image blobs.
        /// </summary>
        public void CreateGroupingDataTable()
        {
            try
            {

                // The money and percent columns are REAL and TOTAL_RECORDS is INTEGER.
                // FillGroupingInfo converts them back to double and int.
                string tsql = "CREATE TABLE IF NOT EXISTS 'GROUPING_DATA' " +
                              "( " +
                              "'ID'	INTEGER PRIMARY KEY , " +
                              "'PROJECT_ID'  INTEGER, " +
                              "'GROUP_BY'	TEXT, " +
                              "'NAME' TEXT, " +
                              "'DESCRIPTION'	TEXT, " +
                              "'TOTAL_RECORDS'	INTEGER, " +
                              "'MFG_IN_GROUP'	TEXT, " +
                              "'TOTAL_LIST'	REAL, " +
                              "'TOTAL_DEALER'	REAL, " +
                              "'TOTAL_CUSTOMER' REAL, " +
                              "'TOTAL_MARGIN' REAL, " +
                              "'AVG_DEALER_PERCENT' REAL, " +
                              "'AVG_CUSTOMER_PERCENT' REAL, " +
                              "'AVG_MARGIN_PERCENT' REAL, " +
                              "'OPTIONS_IN_GROUP' TEXT, " +
                              "'IMAGE1' BLOB, " +
                              "'IMAGE2' BLOB, " +
                              "'IMAGE3' BLOB, " +
                              "'IMAGE4' BLOB  " +
                              "); ";

                PerformCommand(tsql, "");


            }
            catch (SystemException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one GROUPING_DATA row and returns PerformCommand's result cast to int. When
        /// normalizeForUserImage is true, which is the default, the four images pass through
        /// NormalizeGroupingImageBytes first.
        /// </summary>
        public int InsertGroupInformation(GroupInformation in_GroupInformation, bool normalizeForUserImage = true)
        {
            int id = -1;


            try
            {

                // ID is not in the column list, so SQLite assigns it. The eighteen columns match
                // the eighteen placeholders by position.
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO GROUPING_DATA( `PROJECT_ID`,`GROUP_BY`,`NAME`,`DESCRIPTION`,`TOTAL_RECORDS`,`MFG_IN_GROUP`,`TOTAL_LIST`,`TOTAL_DEALER`,`TOTAL_CUSTOMER`,`TOTAL_MARGIN`,`AVG_DEALER_PERCENT`,`AVG_CUSTOMER_PERCENT`,`AVG_MARGIN_PERCENT`, " +
                    "'OPTIONS_IN_GROUP', " +
                    "'IMAGE1', " +
                    "'IMAGE2', " +
                    "'IMAGE3', " +
                    "'IMAGE4' " +
                           " )  VALUES(" +
                         "@projectId, " +
                         "@grpby, " +
                         "@name, " +
                         "@desc, " +
                         "@totrec, " +
                         "@mfgingrp, " +
                         "@totlist, " +
                         "@totdeal, " +
                         "@totcus, " +
                         "@totmargin, " +
                         "@avgdeal, " +
                         "@avgcust, " +
                         "@avgmargin, " +
                        "@optingrp, " +
                         "@img1, " +
                         "@img2, " +
                         "@img3, " +
                         "@img4 ); ");


                // Values are bound as they stand, with no null-to-empty conversion, so a null
                // string property is passed to AddWithValue unchanged.
                cmd.Parameters.AddWithValue("@projectId", in_GroupInformation.ProjectID);
                cmd.Parameters.AddWithValue("@grpby", in_GroupInformation.GroupedBy);
                cmd.Parameters.AddWithValue("@name", in_GroupInformation.GroupName);
                cmd.Parameters.AddWithValue("@desc", in_GroupInformation.GroupDescription);
                cmd.Parameters.AddWithValue("@totrec", in_GroupInformation.TotalRecords);
                cmd.Parameters.AddWithValue("@mfgingrp", in_GroupInformation.MfgsInGroup);
                cmd.Parameters.AddWithValue("@totlist", in_GroupInformation.TotalList);
                cmd.Parameters.AddWithValue("@totdeal", in_GroupInformation.TotalDealer);
                cmd.Parameters.AddWithValue("@totcus", in_GroupInformation.TotalCustomer);
                cmd.Parameters.AddWithValue("@totmargin", in_GroupInformation.TotalMargin);
                cmd.Parameters.AddWithValue("@avgdeal", in_GroupInformation.AverageDealerPercent);
                cmd.Parameters.AddWithValue("@avgcust", in_GroupInformation.AverageCustomerPercent);
                cmd.Parameters.AddWithValue("@avgmargin", in_GroupInformation.AverageMarginPercent);
                cmd.Parameters.AddWithValue("@optingrp", in_GroupInformation.OptionsInGroup);
                // Each image slot is normalized or passed through on its own, using the same flag.
                cmd.Parameters.AddWithValue("@img1", normalizeForUserImage ? NormalizeGroupingImageBytes(in_GroupInformation.Image1) : in_GroupInformation.Image1);
                cmd.Parameters.AddWithValue("@img2", normalizeForUserImage ? NormalizeGroupingImageBytes(in_GroupInformation.Image2) : in_GroupInformation.Image2);
                cmd.Parameters.AddWithValue("@img3", normalizeForUserImage ? NormalizeGroupingImageBytes(in_GroupInformation.Image3) : in_GroupInformation.Image3);
                cmd.Parameters.AddWithValue("@img4", normalizeForUserImage ? NormalizeGroupingImageBytes(in_GroupInformation.Image4) : in_GroupInformation.Image4);
                string d_string = cmd.CommandText;

                // PerformCommand's result is cast to int and returned from inside the try block.
                id = (int)PerformCommand(cmd);
                return id;
            }
            catch (Exception ex)
            {
                // The tag label is "InsertGroupData", not the method name.
                ex.Data.Add("InsertGroupData", "InsertGroupData");
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites every column of the GROUPING_DATA row whose ID equals in_GroupInformation.ID.
        /// It uses its own connection rather than PerformCommand, and returns nothing.
        /// </summary>
        public void UpdateGroupInformation(GroupInformation in_GroupInformation, bool normalizeForUserImage = true)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(this.ConnectionString, true))
                {
                    conn.Open();
                    // All eighteen data columns are set at once, so a property left unset on the
                    // object overwrites the stored value. If no row has that ID, nothing changes
                    // and no error is raised.
                    using (SQLiteCommand cmd = new SQLiteCommand("UPDATE GROUPING_DATA SET PROJECT_ID=@projectId,GROUP_BY=@grpby , NAME=@name , DESCRIPTION=@desc , TOTAL_RECORDS=@totrec ,MFG_IN_GROUP=@mfgingrp ,TOTAL_LIST=@totlist , TOTAL_DEALER=@totdeal ,  TOTAL_CUSTOMER=@totcust, TOTAL_MARGIN=@totmargin, AVG_DEALER_PERCENT=@avgdeal,AVG_CUSTOMER_PERCENT=@avgcust, AVG_MARGIN_PERCENT=@avgmargin, OPTIONS_IN_GROUP=@optingrp,  IMAGE1=@img1, IMAGE2=@img2, IMAGE3=@img3 , IMAGE4=@img4 WHERE  ID=@id;", conn))
                    {
                        cmd.Parameters.AddWithValue("@projectId", in_GroupInformation.ProjectID);
                        cmd.Parameters.AddWithValue("@grpby", in_GroupInformation.GroupedBy);
                        cmd.Parameters.AddWithValue("@name", in_GroupInformation.GroupName);
                        cmd.Parameters.AddWithValue("@desc", in_GroupInformation.GroupDescription);
                        cmd.Parameters.AddWithValue("@totrec", in_GroupInformation.TotalRecords);
                        cmd.Parameters.AddWithValue("@mfgingrp", in_GroupInformation.MfgsInGroup);
                        cmd.Parameters.AddWithValue("@totlist", in_GroupInformation.TotalList);
                        cmd.Parameters.AddWithValue("@totdeal", in_GroupInformation.TotalDealer);
                        // The placeholder here is @totcust, while the insert uses @totcus; each
                        // name only has to match within its own statement.
                        cmd.Parameters.AddWithValue("@totcust", in_GroupInformation.TotalCustomer);
                        cmd.Parameters.AddWithValue("@totmargin", in_GroupInformation.TotalMargin);
                        cmd.Parameters.AddWithValue("@avgdeal", in_GroupInformation.AverageDealerPercent);
                        cmd.Parameters.AddWithValue("@avgcust", in_GroupInformation.AverageCustomerPercent);
                        cmd.Parameters.AddWithValue("@avgmargin", in_GroupInformation.AverageMarginPercent);
                        cmd.Parameters.AddWithValue("@optingrp", in_GroupInformation.OptionsInGroup);
                        cmd.Parameters.AddWithValue("@img1", normalizeForUserImage ? NormalizeGroupingImageBytes(in_GroupInformation.Image1) : in_GroupInformation.Image1);
                        cmd.Parameters.AddWithValue("@img2", normalizeForUserImage ? NormalizeGroupingImageBytes(in_GroupInformation.Image2) : in_GroupInformation.Image2);
                        cmd.Parameters.AddWithValue("@img3", normalizeForUserImage ? NormalizeGroupingImageBytes(in_GroupInformation.Image3) : in_GroupInformation.Image3);
                        cmd.Parameters.AddWithValue("@img4", normalizeForUserImage ? NormalizeGroupingImageBytes(in_GroupInformation.Image4) : in_GroupInformation.Image4);
                        // ID comes from the object, so it should be one read back through
                        // GetGroupingInformation or returned by the insert path.
                        cmd.Parameters.AddWithValue("@id", in_GroupInformation.ID);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("UpdateGroupData", "UpdateGroupData");
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the GROUPING_DATA row whose ID matches. Any exception from PerformCommand passes
        /// out untagged, since there is no try block.
        /// </summary>
        public void DeleteGroupInformation(int in_GroupId)
        {
            int id = -1;

            // The id is quoted as text, for example 7 gives DELETE FROM GROUPING_DATA WHERE
            // ID='7'. SQLite applies the INTEGER affinity of ID to '7', so it matches the row with
            // ID 7.
            string sqlStmt = string.Format("DELETE FROM GROUPING_DATA WHERE ID='{0}' ;", in_GroupId.ToString());
            SQLiteCommand dbcmd = new System.Data.SQLite.SQLiteCommand();
            dbcmd.CommandText = sqlStmt;

            id = (int)PerformCommand(dbcmd);
        }


        /// <summary>
        /// Deletes every GROUPING_DATA row with the given name; since NAME is not unique, more than
        /// one row can go.
        /// </summary>
        public void DeleteGroupInformation(string in_groupName)
        {
            int id = -1;

            string sqlStmt = "DELETE FROM GROUPING_DATA WHERE NAME=@name ;";
            SQLiteCommand dbcmd = new System.Data.SQLite.SQLiteCommand();
            dbcmd.CommandText = sqlStmt;
            // A null name becomes an empty string, so it deletes rows whose NAME is '' but not
            // rows whose NAME is NULL, because NULL never equals ''.
            dbcmd.Parameters.AddWithValue("@name", in_groupName ?? string.Empty);

            id = (int)PerformCommand(dbcmd);
        }


        /// <summary>
        /// Removes all groups whose TOTAL_RECORDS is 0. Rows where TOTAL_RECORDS is NULL are kept,
        /// because NULL=0 is not true in SQL.
        /// </summary>
        public void PurgeGroupInformation()
        {
            int id = -1;

            string sqlStmt = "DELETE FROM GROUPING_DATA WHERE TOTAL_RECORDS=0;";
            SQLiteCommand dbcmd = new System.Data.SQLite.SQLiteCommand();
            dbcmd.CommandText = sqlStmt;

            id = (int)PerformCommand(dbcmd);
        }

        /// <summary>
        /// Returns every GROUPING_DATA row as a DataTable through FillData; an empty table gives a
        /// DataTable with no rows.
        /// </summary>
        public DataTable GetGroupingInformation()
        {
            DataTable dt1 = new DataTable();
            string queryStr = "SELECT * FROM GROUPING_DATA; ";
            FillData(queryStr, ref dt1);
            return dt1;
        }


        /// <summary>
        /// Returns the group with the given ID. When no row matches, it still returns a new
        /// GroupInformation with default values rather than null.
        /// </summary>
        public GroupInformation GetGroupingInformation(int in_Id)
        {
            GroupInformation grpInfo = new GroupInformation();
            DataTable dt = new DataTable();

            // The id is built into the SQL text as a quoted number, for example 12 gives WHERE
            // ID='12'.
            string queryStr = "SELECT * FROM GROUPING_DATA WHERE ID='" + in_Id.ToString() + "' ; ";
            FillData(queryStr, ref dt);
            // FillGroupingInfo copies only the first row of dt and leaves grpInfo unchanged when
            // dt is empty.
            FillGroupingInfo(ref grpInfo, dt);

            return grpInfo;
        }

        /// <summary>
        /// Finds a group by NAME. Like the id overload, it returns a default-valued object when no
        /// row matches.
        /// </summary>
        public GroupInformation GetGroupingInformation(string in_GroupName)
        {

            // Doubles single quotes so the name can sit inside the quoted SQL literal, for example
            // Kid's Room becomes 'Kid''s Room'. A null name throws here, because Contains is
            // called on it.
            if (in_GroupName.Contains("'"))
            {
                in_GroupName = in_GroupName.Replace("'", "''");
            }

            GroupInformation grpInfo = new GroupInformation();
            DataTable dt = new DataTable();

            // NAME is not unique, so several rows may match; only the first one FillData returns
            // is used.
            string queryStr = "SELECT * FROM GROUPING_DATA WHERE NAME='" + in_GroupName + "' ; ";
            FillData(queryStr, ref dt);
            FillGroupingInfo(ref grpInfo, dt);

            return grpInfo;
        }


        /// <summary>
        /// Finds a group by its GROUP_BY value. Unlike the other lookups, it returns null when no
        /// row matches.
        /// </summary>
        public GroupInformation GetGroupingInformationByTag(string in_GroupBy)
        {
            // The null check lets a null tag through; concatenating null gives an empty string, so
            // the query becomes GROUP_BY='' and matches only empty keys.
            if (in_GroupBy != null && in_GroupBy.Contains("'"))
            {
                in_GroupBy = in_GroupBy.Replace("'", "''");
            }

            GroupInformation grpInfo = new GroupInformation();
            DataTable dt = new DataTable();

            string queryStr = "SELECT * FROM GROUPING_DATA WHERE GROUP_BY='" + in_GroupBy + "' ; ";
            FillData(queryStr, ref dt);
            FillGroupingInfo(ref grpInfo, dt);

            // The choice between null and a filled object rests on the row count, because
            // FillGroupingInfo alone does not show whether anything was found.
            if (dt.Rows.Count > 0)
                return grpInfo;
            else
                return null;
        }


        /// <summary>
        /// Maps the first row of dt onto groupingInfo. It does nothing when dt has no rows, and
        /// later rows are ignored.
        /// </summary>
        private static void FillGroupingInfo(ref GroupInformation groupingInfo, DataTable dt)
        {


            if (dt.Rows.Count > 0)
            {
                try { 
                DataRow r = dt.Rows[0];
                // A NULL ID or TOTAL_RECORDS becomes 0. Convert.ToInt32 narrows the 64-bit integer
                // SQLite returns, and throws if the value exceeds the range of int.
                groupingInfo.ID = Convert.ToInt32(r["ID"] != DBNull.Value ? r["ID"] : 0);
                // The as-cast turns both NULL and any non-string value into an empty string, so a
                // name stored as a number reads back as "".
                groupingInfo.GroupedBy = r["GROUP_BY"] as string ?? string.Empty;
                groupingInfo.GroupName = r["NAME"] as string ?? string.Empty;
                groupingInfo.GroupDescription = r["DESCRIPTION"] as string ?? string.Empty;
                groupingInfo.MfgsInGroup = r["MFG_IN_GROUP"] as string ?? string.Empty;
                groupingInfo.TotalList = r["TOTAL_LIST"] != DBNull.Value ? Convert.ToDouble(r["TOTAL_LIST"]) : 0;
                groupingInfo.TotalDealer = r["TOTAL_DEALER"] != DBNull.Value ? Convert.ToDouble(r["TOTAL_DEALER"]) : 0;
                groupingInfo.TotalCustomer = r["TOTAL_CUSTOMER"] != DBNull.Value ? Convert.ToDouble(r["TOTAL_CUSTOMER"]) : 0;
                groupingInfo.TotalMargin = r["TOTAL_MARGIN"] != DBNull.Value ? Convert.ToDouble(r["TOTAL_MARGIN"]) : 0;
                groupingInfo.TotalRecords = Convert.ToInt32(r["TOTAL_RECORDS"] != DBNull.Value ? r["TOTAL_RECORDS"] : 0);
                groupingInfo.AverageCustomerPercent = r["AVG_CUSTOMER_PERCENT"] != DBNull.Value ? Convert.ToDouble(r["AVG_CUSTOMER_PERCENT"]) : 0;
                groupingInfo.AverageDealerPercent = r["AVG_DEALER_PERCENT"] != DBNull.Value ? Convert.ToDouble(r["AVG_DEALER_PERCENT"]) : 0;
                groupingInfo.AverageMarginPercent = r["AVG_MARGIN_PERCENT"] != DBNull.Value ? Convert.ToDouble(r["AVG_MARGIN_PERCENT"]) : 0;
                groupingInfo.OptionsInGroup = r["OPTIONS_IN_GROUP"] as string ?? string.Empty;
                // As in the project reader, a NULL image leaves the property as it was on
                // groupingInfo, and any non-NULL value must be a byte array, or the cast throws.
                object o = r["IMAGE1"];
                if (o != DBNull.Value)
                {
                    byte[] icon1 = (byte[])(o);
                    groupingInfo.Image1 = icon1;
                }

                o = r["IMAGE2"];
                if (o != DBNull.Value)
                {
                    byte[] icon2 = (byte[])(o);
                    groupingInfo.Image2 = icon2;
                }

                o = r["IMAGE3"];
                if (o != DBNull.Value)
                {
                    byte[] icon3 = (byte[])(o);
                    groupingInfo.Image3 = icon3;
                }
                o = r["IMAGE4"];
                if (o != DBNull.Value)
                {
                    byte[] icon4 = (byte[])(o);
                    groupingInfo.Image4 = icon4;
                }

                } 
                catch (Exception ex)
                {
                    // Any mapping failure, such as a missing column or a failed cast, is tagged
                    // and rethrown, so callers never get a partly filled object returned quietly.
                    ex.Data.Add("FillGroupingInfo", "FillGroupingInfo");
                    throw ex;
                }
            }
        }



        /// <summary>
        /// Creates STATUS_ICON_DATA, one icon blob per row keyed by part id; like the other Create
        /// methods it leaves an existing table as it is, and it rethrows without a tag.
        /// </summary>
        public void CreateStatusIconDataTable()
        {
            try
            {

                string tsql = "CREATE TABLE IF NOT EXISTS 'STATUS_ICON_DATA' " +
                              "( " +
                              "'ID'	INTEGER PRIMARY KEY , " +
                              "'PART_ID'	INTEGER, " +
                              "'ICON' BLOB " +
                              "); ";

                PerformCommand(tsql, "");


            }
            catch (SystemException ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Inserts picture data.
        /// </summary>
        public int InsertPictureData(PictureData in_PictureData, bool normalizeForUserImage = false)
        {
            // Returns PerformCommand's result cast to int. Unlike the grouping and project
            // inserts, normalizeForUserImage defaults to false here, so the picture is stored as
            // given unless the caller asks for NormalizePartImageBytes.
            int id = -1;


            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO PICTURE_DATA " +
                    "(PART_ID, NAME, IMAGE, CAT_CODE, TAG1, TAG2, TAG3, TAG4, TAG5, PATH, LOCK ) " +
                    "VALUES " +
                    "(@partId, @name,  @image, @catcode, @tag1, @tag2, @tag3, @tag4, @tag5, @path, @locked ); "))
                {
                   // The chosen bytes are worked out once and bound to @image; when the flag is
                   // false, a null Picture is passed to AddWithValue unchanged.
                   var imageBytes = normalizeForUserImage ? NormalizePartImageBytes(in_PictureData.Picture) : in_PictureData.Picture;

                   cmd.Parameters.AddWithValue("@partId", in_PictureData.PartID);
                   cmd.Parameters.AddWithValue("@name", in_PictureData.Name);
                   cmd.Parameters.AddWithValue("@image", imageBytes);
                   cmd.Parameters.AddWithValue("@catcode", in_PictureData.CatalogCode);
                   cmd.Parameters.AddWithValue("@tag1", in_PictureData.Tag1);
                   cmd.Parameters.AddWithValue("@tag2", in_PictureData.Tag2);
                   cmd.Parameters.AddWithValue("@tag3", in_PictureData.Tag3);
                   cmd.Parameters.AddWithValue("@tag4", in_PictureData.Tag4);
                   cmd.Parameters.AddWithValue("@tag5", in_PictureData.Tag5);
                   cmd.Parameters.AddWithValue("@path", in_PictureData.FilePath);
                   cmd.Parameters.AddWithValue("@locked", in_PictureData.Lock);
                   string d_string = cmd.CommandText;

                    
                    // The command is disposed by the using block after PerformCommand returns, so
                    // PerformCommand must finish with it before then.
                    id = (int)PerformCommand(cmd);
                }
                return id;
            }
            catch (Exception ex)
            {
                ex.Data.Add("InsertPictureData", "InsertPictureData");
                throw ex;
            }

        }

        /// <summary>
        /// Overwrites every column of the PICTURE_DATA row with the given id, using its own
        /// connection. The id comes from the separate parameter, not from in_PictureData.
        /// </summary>
        public void UpdatePictureData(PictureData in_PictureData, Int32 id, bool normalizeForUserImage = false)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(this.ConnectionString, true))
                {
                    conn.Open();
                    // All eleven data columns are set, so unset properties overwrite stored
                    // values. An id with no matching row changes nothing and raises no error.
                    using (SQLiteCommand cmd = new SQLiteCommand("UPDATE PICTURE_DATA SET  PART_ID=@partId, NAME=@name, IMAGE=@image, CAT_CODE=@catcode, TAG1= @tag1, TAG2=@tag2, TAG3=@tag3, TAG4=@tag4, TAG5=@tag5, PATH=@path, LOCK=@locked WHERE ID=@id", conn))
                    {

                        // Normalization defaults to false here as well, matching
                        // InsertPictureData, so updates and inserts store the same bytes for the
                        // same input.
                        var imageBytes = normalizeForUserImage ? NormalizePartImageBytes(in_PictureData.Picture) : in_PictureData.Picture;

                        cmd.Parameters.AddWithValue("@partId", in_PictureData.PartID);
                        cmd.Parameters.AddWithValue("@name", in_PictureData.Name);
                        cmd.Parameters.AddWithValue("@image", imageBytes);
                        cmd.Parameters.AddWithValue("@catcode", in_PictureData.CatalogCode);
                        cmd.Parameters.AddWithValue("@tag1", in_PictureData.Tag1);
                        cmd.Parameters.AddWithValue("@tag2", in_PictureData.Tag2);
                        cmd.Parameters.AddWithValue("@tag3", in_PictureData.Tag3);
                        cmd.Parameters.AddWithValue("@tag4", in_PictureData.Tag4);
                        cmd.Parameters.AddWithValue("@tag5", in_PictureData.Tag5);
                        cmd.Parameters.AddWithValue("@path", in_PictureData.FilePath);
                        cmd.Parameters.AddWithValue("@locked", in_PictureData.Lock);
                        // Binds the row to change; this is the only place the id parameter is
                        // used.
                        cmd.Parameters.AddWithValue("@id", id);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("UpdatePictureData", "UpdatePictureData");
                throw ex;
            }

        }

    }
}
