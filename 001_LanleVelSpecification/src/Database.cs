/*
 * Wraps one SQLite project database file. It builds connection strings from the file path and
 * dbPassword, creates a new file with its full set of tables, changes or clears the file's
 * password, and reads parts, options, attributes, items, schema and price totals into DataTables.
 * Most readers build SQL text and pass it, with a new or caller-supplied DataTable, to FillData.
 * GetOptionList and GetAttributeList then turn those tables into typed lists. Text values placed
 * in SQL go through EscapeSqlValue, and column or table names through QuoteIdentifier. The file
 * name is the shared state: every connection-string getter rebuilds from it, so setting
 * CurrentDatabase redirects every later call.
 */
using static LanleVel.Specification.DataDefinitions;
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Security.Principal;
using System.Windows.Forms;
using System.Collections.Generic;

namespace LanleVel.Specification
{
    /// Description: This class handles the database operations
    public partial class Database
    {
        /// <summary>
        /// Holds the last connection string any getter built. Each getter overwrites it when read,
        /// so a value stored through a setter lasts only until the next read of ConnectionString,
        /// ConnectionStringNoPassword or ConnectionStringWithPassword.
        /// </summary>
        private string m_connectionString;
        private string m_databaseFileName;
        /// <summary>
        /// Taken from dbPassword once, in the constructor. SetPassword applies it to the file.
        /// </summary>
        private string m_password;
        private const double ImageDownscaleStep = 0.85;

        public Database(string databaseFile)
        {
            // set the primary database
            m_databaseFileName = databaseFile;
            // The connection string built here is rebuilt on every read of the getters, so later
            // uses see the current file name rather than this first value.
            m_password = dbPassword;
            m_connectionString = "Data Source=" + m_databaseFileName + ";" +
                "Version=3;" + "New=False;" + "Compress=True; Password=" + dbPassword + "; ";
        }

        /// <summary>
        /// Only the stored path changes here. The connection strings pick up a new value the next
        /// time a getter is read, and open connections are not touched.
        /// </summary>
        public string CurrentDatabase
        {
            get { return m_databaseFileName; }
            set { m_databaseFileName = value; }
        }

        public string FlexReportConnectionString
        {
            get
            {
                string FRDatabaseForConnection = "";
                // The default is the normal password connection string with a provider prefix in
                // front.
                string rval = string.Format("Provider=System.Data.SQLite; {0} ", ConnectionString);
                // A path starting with two backslashes is a UNC network path. For example,
                // \\host\share\p.db becomes //host/share/p.db in the Data Source, and the string
                // is rebuilt without calling ConnectionString.
                if (m_databaseFileName.StartsWith(@"\\"))
                {
                    FRDatabaseForConnection = m_databaseFileName.Replace(@"\", "/");

                    rval = "Provider = System.Data.SQLite;" +
                           "  Data Source=" + FRDatabaseForConnection + ";" +
                           "Version=3;" + "New=False;" + "Compress=True; Password=" + dbPassword + "; ";
                }

                return rval;
            }
        }

        public string ConnectionString
        {
            get
            {
                // Rebuilt from m_databaseFileName and dbPassword on every read, so anything set
                // through the setter is replaced here.
                m_connectionString = "Data Source=" + m_databaseFileName + ";" +
                "Version=3;" + "New=False;" + "Compress=True; Password=" + dbPassword + "; ";
                return m_connectionString;
            }
            set { m_connectionString = value; }
        }

        public string ConnectionStringNoPassword
        {
            get
            {
                // Same as ConnectionString but with no Password key. SetPassword uses it to open a
                // file that is not yet encrypted.
                m_connectionString = "Data Source=" + m_databaseFileName + ";" +
                "Version=3;" + "New=False;" + "Compress=True; " ;
                return m_connectionString;
            }
            set { m_connectionString = value; }
        }

        public string ConnectionStringWithPassword
        {
            get
            {
                // Builds the same text as ConnectionString. ResetPassword uses it to open a file
                // that is already encrypted.
                m_connectionString = "Data Source=" + m_databaseFileName + ";" +
                "Version=3;" + "New=False;" + "Compress=True; Password=" + dbPassword + "; ";
                return m_connectionString;
            }
            set { m_connectionString = value; }
        }

        /// <summary>
        /// Returns true only when the file exists after CreateFile and every table call has
        /// finished. Any SystemException gets a "CreateDatabase" entry in its Data and is thrown
        /// again, so callers see an exception rather than false.
        /// </summary>
        public bool CreateDatabase()
        {
            bool rval = false;
            try
            {
                // CreateFile makes a new empty file and replaces any file already at
                // CurrentDatabase, so calling this on an existing project wipes it.
                SQLiteConnection.CreateFile(CurrentDatabase);

                if (System.IO.File.Exists(CurrentDatabase))
                {
                    // The tables are created one at a time, in this order. Each index call comes
                    // after the table calls listed before it.
                    CreateItemDataTable();
                    CreatePartDetailTable();
                    CreateProjectInformationTable();
                    CreateAttributeDataTable();
                    CreateCommentsTable();
                    CreateOrderInformationTable();
                    CreatePartOptionsTable();
                    CreatePartOptionsTableIndex();
                    CreatePartItemDataTableIndex();
                    CreateSwatchTable();
                    CreatePictureDataTable();
                    CreateStatusIconDataTable();

                    CreateSalesmanTable();
                    CreatePROJECTMANAGEMENTTable();
                    CreateShipToTable();
                    CreateSoldToTable();
                    CreateAddress3Table();
                    CreateDealerInfoTable();
                    CreateInstallationInformationTable();
                    CreateBillToTable();
                    CreateNotesTable();
                    CreateAddtionalChargeTable();
                    CreateTaxTable();
                    CreateDiscountTable();
                    CreateDiscountTableNote();
                    CreateGroupingDataTable();
                    CreateStandardOptionTable();
                    CreateCADBlockTable();
                    CreateProjectLevelCustomInformation();
                    CreateColumnViewData();


                    rval = true;
                }
            }
            catch (SystemException e)
            {
                e.Data.Add("CreateDatabase", "CreateDatabase");
                throw e;
            }

            return rval;
        }

       
        /// <summary>
        /// Opens the file without a password and encrypts it with m_password. Call this on an
        /// unencrypted file; once it has run, later connections must use ConnectionString or
        /// ConnectionStringWithPassword.
        /// </summary>
        public void SetPassword()
        {
            using (var encryptedConnection = new SQLiteConnection(ConnectionStringNoPassword, true))
            {
                encryptedConnection.Open();
                encryptedConnection.ChangePassword(m_password);
                encryptedConnection.Close();
            }
        }

        /// <summary>
        /// Opens the file with dbPassword and sets an empty password, which removes encryption. A
        /// file with a different password cannot be opened here.
        /// </summary>
        public void ResetPassword()
        {
            using (var encryptedConnection = new SQLiteConnection(ConnectionStringWithPassword, true))
            {
                encryptedConnection.Open();
                encryptedConnection.ChangePassword("");
                encryptedConnection.Close();
            }
        }

        /// <summary>
        /// Does the same work as ResetPassword, because ConnectionString and
        /// ConnectionStringWithPassword build identical text.
        /// </summary>
        public void ClearPassword()
        {
            using (var encryptedConnection = new SQLiteConnection(ConnectionString, true))
            {
                encryptedConnection.Open();
                encryptedConnection.ChangePassword("");
                encryptedConnection.Close();
            }
        }

        /// <summary>
        /// Probes the file by reading all of ITEM_DATA. A missing table, a wrong password or an
        /// unreadable file all throw inside GetItemData and come back as false rather than an
        /// exception.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                bool rval = false;
                DataTable ItemTable = GetItemData();

                if (ItemTable != null)
                {
                    rval = true;
                }
                else
                {
                    rval = false;
                }

                return rval;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Compares the two parts' options by position, reading each part's rows from the database.
        /// The counts must match, and then PROMPT, CODE and DESCRIPTION must match row by row;
        /// PRICE is not compared. Two parts with no options give true. The query has no ORDER BY,
        /// so the result depends on the order the rows come back in.
        /// </summary>
        public bool ComparePartOptions(int part_id1, int part_id2)
        {
            bool match = false;

            DataTable OptionsTable1 = GetPartOptions(part_id1.ToString());
            DataTable OptionsTable2 = GetPartOptions(part_id2.ToString());

            if (OptionsTable1.Rows.Count != OptionsTable2.Rows.Count)
            {
                return match;
            }

            for (int i = 0; i < OptionsTable1.Rows.Count; i++)
            {
                // The as-cast turns DBNull into null, so two empty cells count as equal. The ==
                // operator on strings is an ordinal, case-sensitive compare.
                if ((OptionsTable1.Rows[i]["PROMPT"] as string) != (OptionsTable2.Rows[i]["PROMPT"] as string))
                {
                    return match;
                }

                if ((OptionsTable1.Rows[i]["CODE"] as string) != (OptionsTable2.Rows[i]["CODE"] as string))
                {
                    return match;
                }

                if ((OptionsTable1.Rows[i]["DESCRIPTION"] as string) != (OptionsTable2.Rows[i]["DESCRIPTION"] as string))
                {
                    return match;
                }
            }

            match = true;

            return match;
        }

        /// <summary>
        /// Same comparison as the overload above, but run on an already loaded PART_OPTIONS table
        /// through DataTable.Select, so it makes no database query. The table must have PART_ID,
        /// PROMPT, CODE and DESCRIPTION columns.
        /// </summary>
        public bool ComparePartOptions(System.Data.DataTable partOptionTable, int part_id1, int part_id2)
        {
            bool match = false;
            // The filter is a DataColumn expression, for example "PART_ID = 12". Select returns
            // the rows in the table's current order.
            String queryString = String.Format("PART_ID = {0}", part_id1.ToString());

            DataRow[] OptionsTable1 = partOptionTable.Select(queryString);

            queryString = String.Format("PART_ID = {0}", part_id2.ToString());
            DataRow[] OptionsTable2 = partOptionTable.Select(queryString);

            if (OptionsTable1.Length != OptionsTable2.Length)
            {
                return match;
            }

            for (int i = 0; i < OptionsTable1.Length; i++)
            {
                if ((OptionsTable1[i]["PROMPT"] as string) != (OptionsTable2[i]["PROMPT"] as string))
                {
                    return match;
                }

                if ((OptionsTable1[i]["CODE"] as string) != (OptionsTable2[i]["CODE"] as string))
                {
                    return match;
                }

                if ((OptionsTable1[i]["DESCRIPTION"] as string) != (OptionsTable2[i]["DESCRIPTION"] as string))
                {
                    return match;
                }
            }

            match = true;

            return match;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// it's becomes it''s. A null value gives null, which concatenates as empty text.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Splits on dots and wraps each part in double quotes, doubling any double quote inside a
        /// part. For example ITEM_DATA.TAG1 becomes "ITEM_DATA"."TAG1". A null name throws
        /// NullReferenceException from Split.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            string[] parts = name.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = "\"" + parts[i].Replace("\"", "\"\"") + "\"";
            }
            return string.Join(".", parts);
        }

        public System.Data.DataTable GetPartOptionsSwatches(string in_partId)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // LEFT OUTER JOIN keeps options with no matching SWATCH_DATA row; their swatch columns
            // come back as DBNull.
            string queryCommand = "SELECT * FROM PART_OPTIONS LEFT OUTER JOIN SWATCH_DATA ON SWATCH_DATA.NAME = PART_OPTIONS.SWATCH_NAME " +
                                  "WHERE PART_OPTIONS.PART_ID = " +
                                  " '" + EscapeSqlValue(in_partId) + "' ; ";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        public System.Data.DataTable GetPartOptions(string in_partID)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            // PART_ID is compared with a quoted text literal, and the value is escaped first.
            string queryCommand
                = "SELECT PROMPT, CODE, DESCRIPTION, PRICE, G_TABLE_REFERENCE, ID, KEY_NUMBER, OPTION_TABLE_REFERENCE, PART_ID,SWATCH_NAME FROM PART_OPTIONS WHERE PART_ID='" + EscapeSqlValue(in_partID) + "' ; ";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        /// <summary>
        /// Each option row becomes an OptionData. Columns holding DBNull leave that property at its
        /// default.
        /// </summary>
        public List<OptionData> GetOptionList(string in_partID)
        {
            var list = new List<OptionData>();

            try
            {
                System.Data.DataTable OptionTable = GetPartOptions(in_partID);

                for (int i = 0; i < OptionTable.Rows.Count; ++i)
                {
                    DataRow row = OptionTable.Rows[i];
                    var option = new OptionData();
                    object rowData = row["ID"];
                    if (rowData != DBNull.Value)
                    {
                        // The (Int64) unboxing needs the cell to hold a long exactly, which SQLite
                        // integer columns give. Any other boxed type throws InvalidCastException,
                        // and a value outside int range throws OverflowException in
                        // Convert.ToInt32.
                        option.ID = Convert.ToInt32((Int64)rowData);
                    }

                    rowData = row["PART_ID"];
                    if (rowData != DBNull.Value)
                    {
                        option.PartID = Convert.ToInt32((Int64)rowData);
                    }

                    rowData = row["PROMPT"];
                    if (rowData != DBNull.Value)
                    {
                        option.Prompt = rowData.ToString();
                    }

                    rowData = row["CODE"];
                    if (rowData != DBNull.Value)
                    {
                        option.Code = ((string)rowData);
                    }

                    rowData = row["DESCRIPTION"];
                    if (rowData != DBNull.Value)
                    {
                        option.Description = ((string)rowData);
                    }

                    rowData = row["PRICE"];
                    if (rowData != DBNull.Value)
                    {
                        option.Price = Convert.ToDouble(rowData);
                    }

                    rowData = row["G_TABLE_REFERENCE"];
                    if (rowData != DBNull.Value)
                    {
                        option.SubOptionGroup = ((string)rowData);
                    }

                    rowData = row["KEY_NUMBER"];
                    if (rowData != DBNull.Value)
                    {
                        option.KeyNumber = ((string)rowData);
                    }

                    rowData = row["OPTION_TABLE_REFERENCE"];
                    if (rowData != DBNull.Value)
                    {
                        option.OptionTableReference = ((string)rowData);
                    }

                    rowData = row["SWATCH_NAME"];
                    if (rowData != DBNull.Value)
                    {
                        option.SwatchName = ((string)rowData);
                    }

                    list.Add(option);
                }

                return list;
            }
            catch (Exception ex)
            {
                // Any failure is thrown again as is, so a single bad row aborts the whole list.
                throw ex;
            }
        }

        /// <summary>
        /// Works like GetOptionList but for GetAttributeData rows, reading ID, PART_ID, NOTE and
        /// DESCRIPTION. The same Int64 unboxing rule applies to the two id columns.
        /// </summary>
        public List<AttributeData> GetAttributeList(int in_partID)
        {
            var list = new List<AttributeData>();
            try
            {
                System.Data.DataTable AttributeTable = GetAttributeData(in_partID);

                for (int i = 0; i < AttributeTable.Rows.Count; ++i)
                {
                    DataRow row = AttributeTable.Rows[i];
                    var attribute = new AttributeData();

                    object rowData = row["ID"];

                    if (rowData != DBNull.Value)
                    {
                        attribute.ID = Convert.ToInt32((Int64)rowData);
                    }

                    rowData = row["PART_ID"];
                    if (rowData != DBNull.Value)
                    {
                        attribute.PartId = Convert.ToInt32((Int64)rowData);
                    }

                    rowData = row["NOTE"];
                    if (rowData != DBNull.Value)
                    {
                        attribute.Note = rowData.ToString();
                    }

                    rowData = row["DESCRIPTION"];
                    if (rowData != DBNull.Value)
                    {
                        attribute.Description = (string)rowData;
                    }

                    list.Add(attribute);
                }

                return list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies the file of the db argument, not of this instance, and overwrites any file
        /// already at tempDatabasePath.
        /// </summary>
        public void CopyCurrentDatabaseToTemp(Database db, string tempDatabasePath)
        {
            System.IO.File.Copy(db.CurrentDatabase, tempDatabasePath, true);
        }

        public System.Data.DataTable GetPartOptionsGrouped()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // Returns one row per PART_ID: its codes joined with CHAR(25) and its descriptions
            // joined with newlines (CHAR(10)). There are no column aliases, so callers reach the
            // columns by position.
            string queryCommand = "SELECT PART_ID, group_concat(CODE, CHAR(25)), group_concat(DESCRIPTION, CHAR(10)) FROM part_options GROUP BY PART_ID; ";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        public void CreateConcatenatedPartOptionsTable()
        {
            // Drops and rebuilds OPTIONSTABLE from PART_OPTIONS each time, so it reflects the
            // options only as they were when this ran. Here both codes and descriptions are joined
            // with newlines.
            string queryCommand = "DROP TABLE IF EXISTS OPTIONSTABLE; " +
                                   "CREATE TABLE OPTIONSTABLE AS " +
                                   "SELECT PART_ID, GROUP_CONCAT(CODE, CHAR(10)), GROUP_CONCAT(DESCRIPTION, CHAR(10)) " +
                                   "FROM PART_OPTIONS " +
                                   "GROUP BY PART_ID;";

            PerformCommand(queryCommand, "");
        }

        // --------------------------------------------------------------------------------
        // GetPartsByTag
        // --------------------------------------------------------------------------------
        public System.Data.DataTable GetPartsByTag(string in_tagColumn, string in_tagValue)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // The column name is quoted as an identifier and the value escaped as a literal. For
            // example, ("TAG1", "Lobby") selects WHERE "TAG1"='Lobby'.
            string queryCommand = "SELECT * FROM ITEM_DATA WHERE " + QuoteIdentifier(in_tagColumn) + "='" + EscapeSqlValue(in_tagValue) + "' ; ";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }


        // --------------------------------------------------------------------------------
        // GetPartsTotalsByTag
        // --------------------------------------------------------------------------------
        public System.Data.DataTable GetPartsTotalsByTag(string in_tagColumn, string in_tagValue, string in_priceExtColumn, System.Data.DataTable in_ItemData)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // The table name comes from in_ItemData.TableName, not from a fixed name, so the
            // passed table must be named after a real table in the file. Without GROUP BY this
            // gives exactly one row, and SQLite takes the bare price column from one of the
            // matching rows. With no match, TOTAL is NULL.
            string queryCommand = "SELECT " + QuoteIdentifier(in_priceExtColumn) + ", " +
                                   "SUM(" + QuoteIdentifier(in_priceExtColumn) + ") AS[TOTAL] FROM " + QuoteIdentifier(in_ItemData.TableName) + " WHERE " +
                                  QuoteIdentifier(in_tagColumn) + " = '" + EscapeSqlValue(in_tagValue) + "' ; ";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        // --------------------------------------------------------------------------------
        //  GetPartOptionTotal
        // --------------------------------------------------------------------------------
        public System.Data.DataTable GetPartOptionTotal(int in_partId)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // Always one row. TOTAL is DBNull when the part has no options, because SUM over zero
            // rows is NULL. The part id is an int, so it needs no escaping.
            string queryCommand = "SELECT SUM(PART_OPTIONS.PRICE) AS TOTAL" +
                                  " FROM PART_OPTIONS" +
                                  " WHERE PART_OPTIONS.PART_ID='" + in_partId.ToString() + "'  ; ";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        // This function will get all totals for the project.
        // GetExtendedTotals
        // --------------------------------------------------------------------------------
        public System.Data.DataTable GetExtendedTotals()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // One row holding the sums of the three extended columns over all of ITEM_DATA. Each
            // sum is NULL when the table is empty.
            string queryCommand = "SELECT SUM(ITEM_DATA.LIST_PRICE_EXT) AS TOTAL_LIST, " +
                                  " SUM(ITEM_DATA.CUSTOMER_EXT) AS TOTAL_CUSTOMER, " +
                                  "SUM(DEALER_EXT) AS TOTAL_DEALER FROM ITEM_DATA  ; ";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        // --------------------------------------------------------------------------------
        // GetListPriceTotalsByTag
        // --------------------------------------------------------------------------------
        public System.Data.DataTable GetListPriceTotalsByTag(string tagColumnName, string tagValue)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // GROUP is a keyword, so the alias is put in quotes. This sums unit LIST_PRICE rather
            // than LIST_PRICE_EXT, so quantities are not applied here.
            string queryCommand = "SELECT ITEM_DATA." + QuoteIdentifier(tagColumnName) +
                                  " AS 'GROUP' , SUM(ITEM_DATA.LIST_PRICE) AS TOTAL FROM ITEM_DATA WHERE " + QuoteIdentifier(tagColumnName) + "='" + EscapeSqlValue(tagValue) + "' ;";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        public System.Data.DataTable GetManufacturersByTag(string tagName, string tagValue)
        {
            string sqlTagName = tagName;

            System.Data.DataTable dataTable = new System.Data.DataTable();

            // Returns each distinct ENT_DESC among the items whose given tag column equals
            // tagValue.
            string queryCommand = "SELECT DISTINCT ENT_DESC FROM ITEM_DATA WHERE ITEM_DATA." + QuoteIdentifier(sqlTagName) + "='" + EscapeSqlValue(tagValue) + "' ; ";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        /// <summary>
        /// Uses the ADO.NET metadata collection "Tables", whose columns follow the provider's
        /// schema format. GetSchemaTables instead returns raw sqlite_master rows.
        /// </summary>
        public DataTable GetDatabaseSchema()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            try
            {
                using (var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    dataTable = conn.GetSchema("Tables");
                    conn.Close();
                }

                return dataTable;
            }
            catch (SystemException e)
            {
                throw e;
            }
        }

        public DataTable GetSchemaTables()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // sqlite_master rows carry type, name, tbl_name, rootpage and the CREATE sql text for
            // each table.
            string queryCommand = "SELECT * FROM SQLITE_MASTER WHERE TYPE='table' ;";
            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        // --------------------------------------------------------------------------------
        //  GetPartOptions
        // --------------------------------------------------------------------------------
        public DataTable GetPartOptions()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // Reads all options for every part with the same column list as the per-part overload,
            // including SWATCH_NAME.
            string queryCommand = "SELECT PROMPT, CODE, DESCRIPTION, PRICE, G_TABLE_REFERENCE, " +
                                  "ID, KEY_NUMBER, OPTION_TABLE_REFERENCE, PART_ID,SWATCH_NAME FROM PART_OPTIONS ; ";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        public void GetPartOptions(ref System.Data.DataTable in_DataTable)
        {
            // Leaves out SWATCH_NAME, unlike the other two GetPartOptions overloads. It fills the
            // caller's table through FillData instead of returning a new one.
            string queryCommand = "SELECT PROMPT, CODE, DESCRIPTION, PRICE, G_TABLE_REFERENCE, " +
                                  "ID, KEY_NUMBER, OPTION_TABLE_REFERENCE, PART_ID FROM PART_OPTIONS ; ";

            FillData(queryCommand, ref in_DataTable);
        }

        // --------------------------------------------------------------------------------
        //  GetPartDetails
        // --------------------------------------------------------------------------------
        public DataTable GetPartDetails(int in_partID)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // The int is formatted into a quoted literal that PART_ID is compared with.
            string queryCommand = string.Format("SELECT * FROM PART_DETAILS WHERE PART_DETAILS.PART_ID='{0}'", in_partID);

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        public DataTable GetPartDetails()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // Sorted by PART_ID so each part's detail rows come back together.
            string queryCommand = "SELECT * FROM PART_DETAILS ORDER BY PART_ID; ";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        // --------------------------------------------------------------------------------
        //  GetItemDataSelectionCommand
        // --------------------------------------------------------------------------------
        public string GetItemDataSelectionCommand()
        {
            // Shared by both GetItemData overloads, so changing this query changes both.
            string queryCommand = "SELECT * FROM ITEM_DATA; ";

            return queryCommand;
        }

        public System.Data.DataTable GetStandardOptionData()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            string queryCommand = "SELECT * FROM STANDARD_OPTION_DATA ; ";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        /// <summary>
        /// SQLITE_SEQUENCE keeps the last AUTOINCREMENT value per table, and a table's row appears
        /// only after its first insert. The result is that value, or -1 when the table has no row
        /// there.
        /// </summary>
        public int GetCurrentIdFromTable(string in_tableName)
        {
            int current_Id = -1;
            System.Data.DataTable dataTable = new System.Data.DataTable();

            string queryCommand = string.Format("SELECT * FROM SQLITE_SEQUENCE WHERE name='{0}';", EscapeSqlValue(in_tableName));

            FillData(queryCommand, ref dataTable);

            if (dataTable.Rows.Count > 0)
            {
                current_Id = Convert.ToInt32((Int64)dataTable.Rows[0]["seq"]);
            }
            return current_Id;
        }

        /// <summary>
        /// Predicts the next AUTOINCREMENT id. For example, seq 41 gives 42, and a table with no
        /// sequence row gives 1.
        /// </summary>
        public int GetNextIdFrom(string in_tableName)
        {
            int current_Id = -1;
            System.Data.DataTable dataTable = new System.Data.DataTable();

            string queryCommand = string.Format("SELECT * FROM SQLITE_SEQUENCE WHERE name='{0}';", EscapeSqlValue(in_tableName));

            FillData(queryCommand, ref dataTable);

            if (dataTable.Rows.Count > 0)
            {
                current_Id = Convert.ToInt32((Int64)dataTable.Rows[0]["seq"]);
            }

            // This hack is needed because the ITEM_DATA
            // table has no records and was never ADDED to.
            // The AUTOINCREMENT field forces the value to
            // start at 1 because the sequence never incremented
            // the value.
            if (current_Id == -1)
            {
                current_Id = 1;
            }
            else
                if (current_Id != -1)
            {
                current_Id++;
            }

            return current_Id;
        }

        /// <summary>
        /// Loads every ITEM_DATA column into a new table. TestConnection relies on this to probe
        /// the file.
        /// </summary>
        public System.Data.DataTable GetItemData()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            string queryCommand = GetItemDataSelectionCommand();

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }

        /// <summary>
        /// Fills the caller's table instead of making a new one, using the same query as the
        /// overload above.
        /// </summary>
        public void GetItemData(ref System.Data.DataTable inDataTable)
        {
            string queryCommand = GetItemDataSelectionCommand();

            FillData(queryCommand, ref inDataTable);
        }

        public void GetItemDataForViewing(ref System.Data.DataTable in_DataTable)
        {
            // Renames most columns to display headings, such as part_num to [Part Number]. id,
            // status, line_number and project_id keep their raw names, so code that looks up those
            // columns by name still finds them.
            string queryCommand = "select id, status," +
                " ent_code as [Manufacturer Code], CAT_CODE as [Catalog Code], CAT_DESC as [Catalog Description], " +
                "qty  as [Quantity], part_num  as [Part Number] , part_desc as [Part Description], " +
                "part_type as [Part Type], tag1 as [Tag 1], tag2  as [Tag 2], tag3 as [Tag 3], tag4 as [Tag 4], " +
                "tag5 as [Tag 5], list_price as [List Price], list_price_locked as [Locked Price], list_price_ext as [List Price Extended], " +
                "customer_percent as [Customer Percent], customer_price as [Customer Price], customer_ext as [Customer Extended], " +
                "dealer_price as [Dealer Price], dealer_percent as [Dealer Percent], dealer_ext as [Dealer Extended], " +
                "margin as [Margin], margin_percent as [Margin Percent], margin_ext as [Margin Extended], " +
                "price_zone as [Price Zone], taxable  as [Taxable], cat_date as [Catalog Date], cat_version as [Catalog Version], " +
                "part_desc_ext as [Part Description Ext], image_file as [Image Filename], ent_desc as [Manufacturer Description] , " +
                "part_class as [Part Class], generic_code as [Generic Code], weight as [Weight], weight_ext as [Weight Extended], " +
                "volume  as [Volume], volume_ext as [Volume Extended], type_path as [Type Path], toc_index as [Table of Contents Index], " +
                "special_number as [Special Number], sif_note as [SIF Note], report_note as [Report Note], creator_name as [Creator], " +
                "create_date_time as [Create Date], modification_date_time as [Modification Date], " +
                "modification_user as [Modification User], line_item_notes as [Line Item Notes], line_number, alias as [Alias], " +
                "alias_desc as [Alias Description], project_id " +
                "FROM ITEM_DATA; ";

            FillData(queryCommand, ref in_DataTable);
        }

        public DataTable GetItemData(int in_partID)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // Lists the ITEM_DATA columns by name, so a file missing any of them fails this query.
            // The id is compared as a quoted literal and returns at most the rows with that ID.
            string queryCommand = "SELECT ID, STATUS, ENT_CODE, ENT_DESC, CAT_CODE, CAT_DESC, CAT_DATE, CAT_VERSION, QTY, PART_NUM, PART_DESC, PART_DESC_EXT, PART_TYPE, TAG1, TAG2, TAG3, TAG4, TAG5, LIST_PRICE, \r\n" +
                "                         LIST_PRICE_LOCKED, LIST_PRICE_EXT, CUSTOMER_PERCENT, CUSTOMER_PRICE, CUSTOMER_EXT, DEALER_PRICE, DEALER_PERCENT, DEALER_EXT, MARGIN, MARGIN_PERCENT, MARGIN_EXT, \r\n" +
                "                         PRICE_ZONE, PRICE_ZONE_DESC, TAXABLE, IMAGE_FILE, PART_CLASS, GENERIC_CODE, WEIGHT, WEIGHT_EXT, VOLUME, VOLUME_EXT, TYPE_PATH, \r\n" +
                "                         TOC_INDEX, SPECIAL_NUMBER, SIF_NOTE, REPORT_NOTE, CREATOR_NAME, CREATE_DATE_TIME, MODIFICATION_DATE_TIME, MODIFICATION_USER, LINE_ITEM_NOTES, LINE_NUMBER, ALIAS, ALIAS_DESC,\r\n" +
                "                         PROJECT_ID, RECORD_LOCKED, BLOCK_ID, BREAD_CRUMB_TRAIL, BLANK3, VISUAL_INDICATOR_GRP_ID, VISUAL_INDICATOR, BLANK6, BLANK7, BLANK8, BLANK9, BLANK10, \r\n" +
                "                         AREA, BASE, CATEGORY, MARKUP_PERCENT, PART_KEY, PREVIEW, PRICELIST, SKU, SOURCE, LENGTH, INDTAG, RECONFIGURATION, LEADTIME, YARDAGE, GENERAL_MARKINGS, COLOR_CODING" +
                " FROM  ITEM_DATA WHERE ID='" + in_partID.ToString() + "' ;";

            FillData(queryCommand, ref dataTable);

            return dataTable;
        }
    }
}
