/*
 * Creates, renames, migrates and inspects tables of a SQLite database, and reads and writes the
 * option clipboard and the part option swatches. Most methods build one SQL statement and hand it
 * to PerformCommand. On failure they add the method's name to the exception's Data and rethrow.
 * The readers either open their own connection from ConnectionString or go through FillData. The
 * copy methods pull rows from tables prefixed Old_ into newly created tables, so the Old_ source
 * and the target must both exist when they run; RenameTable and the Create methods can set that
 * up. Swatch names flow from SWATCH_DATA into PART_OPTIONS through CopySwatchName, then into the
 * PART_OPTION_SWATCHES snapshot, then out through getPartOptionSwatches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace LanleVel.Specification
{
    public partial class Database
    {
        /// <summary>
        /// Because of IF NOT EXISTS, calling this on a database that already has ADDITIONAL_CHARGE
        /// changes nothing, so an older layout keeps its old columns. ID is declared exactly
        /// INTEGER and is the only primary key column, so SQLite makes it the rowid alias and fills
        /// it in when an insert leaves it out.
        /// </summary>
        public void CreateAddtionalChargeTable()
        {
            try
            {

                // SQLite reads the single-quoted names in a CREATE TABLE as identifiers, so the
                // table and its columns are created without the quotes.
                string commandString = "CREATE TABLE IF NOT EXISTS  'ADDITIONAL_CHARGE' ( 'ID'	INTEGER, 'PROJECT_ID'	INTEGER, 'DESCRIPTION'	nvarchar(255), 'PERCENTAGE'	DOUBLE, 'ENT_CODE' nvarchar(255), 'CAT_CODE' nvarchar(255), 'PERCENTAGE_OF'	nvarchar(50),'CHOICE_OF'	nvarchar(50), 'BILL_TO'	nvarchar(50), 'AMOUNT'	DOUBLE, 'TAXABLE' BOOLEAN, 'CHARGE_AMOUNT'	DOUBLE, 'STRCHARGE_AMOUNT' nvarchar(50),  PRIMARY KEY(ID) )";


                PerformCommand(commandString, "");
            }
            catch (SystemException ex)
            {
                // Tags the exception with this method's name under a key of the same text, then
                // rethrows it to the caller.
                ex.Data.Add("CreateAddtionalChargeTable", "CreateAddtionalChargeTable");
                throw ex;
            }
        }
        /// <summary>
        /// The statement is built by plain concatenation, so dataType and defaultValue land in the
        /// SQL verbatim, and a text default needs its own quotes. For example, ("TAX", "NOTE",
        /// "TEXT", "''") yields ALTER TABLE TAX ADD COLUMN NOTE TEXT DEFAULT '';. Rows that already
        /// exist then read back that default. SQLite rejects adding a column that is already there
        /// and the error is rethrown, so CheckIfColumnExists can be asked first.
        /// </summary>
        public void AlterTableAddColumn(string tableName, string columnName,string dataType, string defaultValue)
        {
            try
            {

                string commandString = "ALTER TABLE "+ tableName + " ADD COLUMN " + columnName + " "+ dataType + " DEFAULT "+ defaultValue + ";";
                
                PerformCommand(commandString, "");
            }
            catch (Exception ex)
            {
                ex.Data.Add("AlterTableAddColumn", "AlterTableAddColumn");
                throw ex;
            }
        }

        /// <summary>
        /// TAX keeps a numeric TAX_AMOUNT next to a text STRTAX_AMOUNT. As with the other IF NOT
        /// EXISTS creators, an existing TAX table is left as it is.
        /// </summary>
        public void CreateTaxTable()
        {
            try
            {

                string commandString = "CREATE TABLE IF NOT EXISTS  'TAX' ( 'ID'	INTEGER, 'PROJECT_ID'	INTEGER, 'DESCRIPTION'	nvarchar(255),'TAX_RATE' DOUBLE,'APPLY_TO'	nvarchar(50), 'TAX_AMOUNT'	DOUBLE,  'STRTAX_AMOUNT' nvarchar(50)," +
                                        " PRIMARY KEY(ID) )";


                PerformCommand(commandString, "");
            }
            catch (SystemException ex)
            {
                ex.Data.Add("CreateTaxTable", "CreateTaxTable");
                throw ex;
            }
        }



        // Checks the table_name exists or not
        public bool tableExists(string tableName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    SQLiteCommand cmd = conn.CreateCommand();
                    // ExecuteScalar returns the first column of the first row. For a sqlite_master
                    // row that column is type, which is 'table' here, so a non-null result means a
                    // matching row exists. The name is compared with SQLite's default binary
                    // collation, so "tax" does not find a table created as TAX, even though SQL
                    // statements would accept either spelling.
                    cmd.CommandText = "SELECT * FROM sqlite_master WHERE type = 'table' AND name = @name";
                    cmd.Parameters.Add("@name", DbType.String).Value = tableName;

                    bool exists = cmd.ExecuteScalar() != null;
                    conn.Close();
                    return exists;
                }
            }
            catch (Exception ex)
            {
                ex.Data.Add("tableExists", "tableExists");
                throw;
            }
        }



        /// <summary>
        /// START_DATE and END_DATE are plain text, so their format and any ordering depend on the
        /// code that writes and reads them.
        /// </summary>
        public void CreateDiscountTableNote()
        {
            try
            {

                string commandString = "CREATE TABLE IF NOT EXISTS 'DISCOUNT_NOTES'( 'ID'	INTEGER, 'PROJECT_ID'	INTEGER, 'TABLE_NAME' nvarchar(225),'START_DATE'  nvarchar(225), 'END_DATE' nvarchar(225),'DESCRIPTION_NOTES'  nvarchar(225), PRIMARY KEY(ID) )";

                PerformCommand(commandString, "");
            }
            catch (Exception ex)
            {
                ex.Data.Add("CreateDiscountTableNote", "CreateDiscountTableNote");
                throw;
            }

        }

        /// <summary>
        /// Each DISCOUNTS row pairs a selection made of manufacturer, catalog, part number, generic
        /// code and five tags with dealer and customer percentages. Each percentage sits beside a
        /// text formula column, and the row also carries a TIER and a MIN..MAX range. ACTIVE is
        /// declared bool, a type name that SQLite gives numeric affinity.
        /// </summary>
        public void CreateDiscountTable()
        {
            try
            {

                string commandString = "CREATE TABLE IF NOT EXISTS 'DISCOUNTS'( 'ID'	INTEGER, 'PROJECT_ID'	INTEGER, 'Manufacturer_Code' nvarchar(10),'Catalog_Code'  nvarchar(10), 'PART_NUMBER' nvarchar(225),'GENERIC_CODE'  nvarchar(15),'GENERIC_DESC'  nvarchar(225), 'TAG1' nvarchar(225),'TAG2' nvarchar(225), 'TAG3' nvarchar(225),'TAG4' nvarchar(225), 'TAG5' nvarchar(225), 'DEALER_PERCENT_MINUS' DOUBLE ,'DEALER_PERCENT_MINUS_FORMULA' nvarchar(225) , 'DEALER_PERCENT_PLUS' DOUBLE,'DEALER_PERCENT_PLUS_FORMULA' nvarchar(225),'DEALER_SERVICE_FEE' DOUBLE,'CUSTOMER_PERCENT_MINUS' DOUBLE,'CUSTOMER_PERCENT_MINUS_FORMULA' nvarchar(225),'CUSTOMER_PERCENT_PLUS' DOUBLE,'CUSTOMER_PERCENT_PLUS_FORMULA' nvarchar(225),'MARGIN_PERCENT' DOUBLE,'COST_PERCENT' DOUBLE, 'TIER'  nvarchar(10),  'MIN'    DOUBLE ,'MAX'  DOUBLE, 'ACTIVE' bool, PRIMARY KEY(ID) )";

                PerformCommand(commandString, "");
            }
            catch (Exception ex)
            {
                ex.Data.Add("CreateDiscountTable", "CreateDiscountTable");
                throw;
            }
        }
        /// <summary>
        /// Copies every row of Old_ADDRESS3 into ADDRESS_3 across the same seventeen columns, IDs
        /// included. Nothing clears ADDRESS_3 first, so a second call tries to add the same rows
        /// again.
        /// </summary>
        public void copyADDRESS3Table()
        {
            try
            {
                string commandString = "INSERT INTO  ADDRESS_3(ID, PROJECT_ID, TYPE, CODE,COMPANY,ADDRESS1,ADDRESS2,ADDRESS3,CITY,STATE,COUNTRY,POSTALCODE,CONTACTNAME,PHONE,EMAIL,CREATE_DATE,MODIFICATION_DATE)" +
                                  " SELECT ID, PROJECT_ID, TYPE, CODE,COMPANY,ADDRESS1,ADDRESS2,ADDRESS3,CITY,STATE,COUNTRY,POSTALCODE,CONTACTNAME,PHONE,EMAIL,CREATE_DATE,MODIFICATION_DATE from Old_ADDRESS3;";

                PerformCommand(commandString, "");
            }
            catch (Exception ex)
            {
                ex.Data.Add("copyADDRESS3Table", "copyADDRESS3Table");
                throw ex;
            }
        }
        /// <summary>
        /// Same pattern as copyADDRESS3Table, reading Old_SOLDTO into SOLDTO with IDs kept as they
        /// are.
        /// </summary>
        public void copySOLDTOTable()
        {
            try
            {
                string commandString = "INSERT INTO  SOLDTO(ID, PROJECT_ID, TYPE, CODE,COMPANY,ADDRESS1,ADDRESS2,ADDRESS3,CITY,STATE,COUNTRY,POSTALCODE,CONTACTNAME,PHONE,EMAIL,CREATE_DATE,MODIFICATION_DATE)" +
                                  " SELECT ID, PROJECT_ID, TYPE, CODE,COMPANY,ADDRESS1,ADDRESS2,ADDRESS3,CITY,STATE,COUNTRY,POSTALCODE,CONTACTNAME,PHONE,EMAIL,CREATE_DATE,MODIFICATION_DATE from Old_SOLDTO;";
                PerformCommand(commandString, "");
            }
            catch (Exception ex)
            {
                ex.Data.Add("copySOLDTOTable", "copySOLDTOTable");
                throw ex;
            }
        }
        /// <summary>
        /// Same pattern again, reading Old_SHIPTO into SHIPTO with IDs kept as they are.
        /// </summary>
        public void copySHIPTOTable()
        {
            try
            {
                string commandString = "INSERT INTO  SHIPTO(ID, PROJECT_ID, TYPE, CODE,COMPANY,ADDRESS1,ADDRESS2,ADDRESS3,CITY,STATE,COUNTRY,POSTALCODE,CONTACTNAME,PHONE,EMAIL,CREATE_DATE,MODIFICATION_DATE)" +
                                  " SELECT ID, PROJECT_ID, TYPE, CODE,COMPANY,ADDRESS1,ADDRESS2,ADDRESS3,CITY,STATE,COUNTRY,POSTALCODE,CONTACTNAME,PHONE,EMAIL,CREATE_DATE,MODIFICATION_DATE from Old_SHIPTO;";
                PerformCommand(commandString, "");
            }
            catch (Exception ex)
            {
                ex.Data.Add("copySHIPTOTable", "copySHIPTOTable");
                throw ex;
            }
        }
        /// <summary>
        /// Copies ten columns from Old_ADDITIONAL_CHARGE. ENT_CODE, CAT_CODE and STRCHARGE_AMOUNT
        /// are not in the list, so the copied rows hold NULL there. IDs are kept, and ID is the
        /// primary key of ADDITIONAL_CHARGE, so one clashing ID aborts the whole INSERT and none of
        /// its rows remain.
        /// </summary>
        public void copyAdditionalChargeToNewTable()
        {
            try
            {
                string commandString = "INSERT INTO ADDITIONAL_CHARGE(ID,PROJECT_ID,DESCRIPTION, PERCENTAGE, PERCENTAGE_OF,CHOICE_OF, BILL_TO, AMOUNT, TAXABLE, CHARGE_AMOUNT)" +
                                  " SELECT  ID,PROJECT_ID,DESCRIPTION, PERCENTAGE, PERCENTAGE_OF,CHOICE_OF, BILL_TO, AMOUNT, TAXABLE, CHARGE_AMOUNT  from Old_ADDITIONAL_CHARGE;";
                PerformCommand(commandString, "");
            }
            catch (Exception ex)
            {
                ex.Data.Add("copyAdditionalChargeToNewTable", "copyAdditionalChargeToNewTable");
                throw ex;
            }
        }
        /// <summary>
        /// ID and PROJECT_ID are left out, so SQLite assigns fresh IDs through the rowid alias; two
        /// old rows copied into an empty table become IDs 1 and 2. PROJECT_ID and CUSTOM stay NULL
        /// on every copied row.
        /// </summary>
        public void copyProjectManagementToNewTable()
        {
            try
            {
                string commandString = "INSERT INTO PROJECT_MANAGEMENT(NAME, SALES_NUMBER, DEPARTMENT, PHONE, MOBILE, EMAIL)" +
                                  " SELECT  NAME, SALES_NUMBER, DEPARTMENT, PHONE, MOBILE, EMAIL from Old_PROJECT_MANAGEMENT;";
                PerformCommand(commandString, "");
            }
            catch (Exception ex)
            {
                ex.Data.Add("copyProjectManagementToNewTable", "copyProjectManagementToNewTable");
                throw ex;
            }

        }
        public DataTable GetTableInfo(string tableName)
        {

            using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
            {
                conn.Open();

                using (var cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "PRAGMA table_info(" + tableName + ");";
                    DataTable data = new DataTable();

                    SQLiteDataAdapter adapter = null;
                    try
                    {
                        adapter = new SQLiteDataAdapter(cmd);
                        adapter.Fill(data);
                        conn.Close();
                        return data;

                    }
                    catch (Exception ex)
                    {
                        ex.Data.Add("Table_info", "Table_info");
                        throw ex;
                    }

                }
            }
        }

        /// <summary>
        /// Both names go into the statement as they are. SQLite fails if new_tblName is already
        /// taken or old_tblName does not exist, and that error is rethrown. Renaming a table to its
        /// Old_ name produces the source that the copy methods read.
        /// </summary>
        public void RenameTable(string old_tblName, string new_tblName)
        {
            try
            {
                string commandString = "ALTER TABLE "+ old_tblName + " RENAME To "+ new_tblName+";" ;

                
                PerformCommand(commandString, "");         
            }
            catch (Exception ex)
            {
                ex.Data.Add("RenameTable", "RenameTable");
                throw ex;
            }
        }


        public bool CheckIfColumnExists(string tableName, string columnName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();

                    using (var cmd = new SQLiteCommand(conn))
                    {
                        cmd.CommandText = string.Format("PRAGMA table_info({0})", tableName);
                        SQLiteDataReader reader = cmd.ExecuteReader();
                        int nameIndex = reader.GetOrdinal("Name");

                        while (reader.Read())
                        {
                            if (reader.GetString(nameIndex).Equals(columnName))
                            {
                                reader.Close();
                                conn.Close();
                                return true;
                            }
                        }
                        reader.Close();
                    }
                    conn.Close();

                }
            }
            catch (Exception ex)
            {
                ex.Data.Add("CheckIfColumnExists", "CheckIfColumnExists");

                // The tagged exception goes no further, so a caller cannot tell a failed check
                // from a column that really exists.
                return true;
            }

            return false;
        }



        /// <summary>
        /// copyProjectManagementToNewTable fills this table from Old_PROJECT_MANAGEMENT.
        /// </summary>
        public void CreatePROJECTMANAGEMENTTable()
        {
            try
            {

                string commandString = "CREATE TABLE IF NOT EXISTS  'PROJECT_MANAGEMENT' ( 'ID'	INTEGER, 'PROJECT_ID'	INTEGER, 'NAME'	nvarchar(255), 'SALES_NUMBER'	nvarchar(80), 'DEPARTMENT'	nvarchar(255),  'PHONE'	nvarchar(40),'MOBILE'	nvarchar(40), 'EMAIL'	nvarchar(80),'CUSTOM'	nvarchar(80),PRIMARY KEY(ID) )";


                PerformCommand(commandString, "");
            }
            catch (SystemException ex)
            {
                ex.Data.Add("CreatePROJECTMANAGEMENTTable", "CreatePROJECTMANAGEMENTTable");
                throw ex;
            }
        }


        /// <summary>
        /// Rows carry PART_NUM, ENT_CODE, CAT_CODE and five tags with an OPTION_CODE, OPTION_DESC
        /// and OPT_COUNT_COL. Unlike most tables here, there is no PROJECT_ID column.
        /// </summary>
        public void CreateStandardOptionTable()
        {
            try
            {

                string commandString = "CREATE TABLE IF NOT EXISTS  'STANDARD_OPTION_DATA' ( 'ID'	INTEGER, 'PART_NUM'	nvarchar(512), 'ENT_CODE'	nvarchar(255),'CAT_CODE'	nvarchar(255),'TAG1'	nvarchar(255), 'TAG2'	nvarchar(255),  'TAG3'	nvarchar(255), 'TAG4'	nvarchar(255), 'TAG5'	nvarchar(255), 'OPTION_CODE'	nvarchar(255), 'OPTION_DESC'	nvarchar(512), 'OPT_COUNT_COL'	INTEGER, PRIMARY KEY(ID) )";


                PerformCommand(commandString, "");
            }
            catch (SystemException ex)
            {
                ex.Data.Add("CreateStandardOptionTable", "CreateStandardOptionTable");
                throw ex;
            }
        }
        /// <summary>
        /// Returns every SALESMAN row, unfiltered, in a new DataTable filled by FillData.
        /// </summary>
        public DataTable GetSalesmanData()
        {
            DataTable dt = new DataTable();

            string retrieveQuery =
                "SELECT * FROM SALESMAN; ";

            FillData(retrieveQuery, ref dt);

            return dt;
        }
        /// <summary>
        /// Unlike the CREATE TABLE methods, this has no IF NOT EXISTS. Once PART_INDEX exists, a
        /// second call makes SQLite reject the statement. SQLiteException derives from
        /// SystemException, so the catch tags it and rethrows. The index covers ID, then PART_ID.
        /// </summary>
        public void CreatePartOptionsTableIndex()
        {
            try
            {

                string commandString = "CREATE INDEX PART_INDEX ON 'PART_OPTIONS'('ID','PART_ID');";


                PerformCommand(commandString, "");
            }
            catch (SystemException ex)
            {
                ex.Data.Add("CreatePartOptionsTableIndex", "CreatePartOptionsTableIndex");
                throw ex;
            }
        }
        /// <summary>
        /// The same duplicate rule applies: a second call fails because ITEMDATA_INDEX already
        /// exists.
        /// </summary>
        public void CreatePartItemDataTableIndex()
        {
            try
            {

                string commandString = "CREATE INDEX ITEMDATA_INDEX ON 'ITEM_DATA'('ID');";


                PerformCommand(commandString, "");
            }
            catch (SystemException ex)
            {
                ex.Data.Add("CreatePartItemDataTableIndex", "CreatePartItemDataTableIndex");
                throw ex;
            }
        }
        /// <summary>
        /// Rewrites the column in every row, since there is no WHERE clause, turning NULL into an
        /// empty string and leaving other values alone. NULL becomes '', 'abc' stays 'abc' and 0
        /// stays 0. Table and column names are concatenated in without quotes.
        /// </summary>
        public void UpdateNullValue(string Table_Name, string Column_Name)
        {
            try
            {
                string commandString = "UPDATE " + Table_Name + " SET " + Column_Name + "= IfNull(" + Column_Name + ",'')";

                PerformCommand(commandString, "");

            }
            catch (Exception ex)
            {
                ex.Data.Add("UpdateNullValue", "UpdateNullValue");
                throw ex;
            }
        }
        /// <summary>
        /// A correlated subquery runs for each PART_OPTIONS row and takes Name from the SWATCH_DATA
        /// row whose OPTION_ID equals that option's id. An option with no such row gets NULL, which
        /// overwrites any name it had. If several rows match, SQLite uses the first one it finds.
        /// SQLite names are case-insensitive, so the mixed-case spelling still reaches
        /// PART_OPTIONS.SWATCH_NAME.
        /// </summary>
        public void CopySwatchName()
        {
            try
            {
                string commandString = "Update Part_options set swatch_Name =( select Name from swatch_data where part_options.id = swatch_data.OPTION_ID);";
                PerformCommand(commandString, "");
            }
            catch (Exception ex)
            {
                ex.Data.Add("CopySwatchName", "CopySwatchName");
                throw ex;
            }
        }

        /// <summary>
        /// The connection string comes from the parameter, which hides the class's ConnectionString
        /// member, so this can compact a file other than the one the other methods use. VACUUM
        /// rebuilds the whole database file to reclaim free pages. The Close before Open acts on a
        /// connection that has not been opened yet.
        /// </summary>
        public void CompactDatabase(string ConnectionString)
        {
            using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
            {
                conn.Close();
                conn.Open();

                SQLiteCommand cmd = conn.CreateCommand();
                try
                {
                    cmd.CommandText = "VACUUM";
                    cmd.ExecuteNonQuery();
                    conn.Close();

                }
                catch (Exception ex)
                {
                    ex.Data.Add("CompactDatabase", "CompactDatabase");
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Copies nine columns, IDs included, from Old_PART_OPTIONS. SWATCH_NAME is not copied and
        /// stays NULL until CopySwatchName fills it. Because ID is AUTOINCREMENT, later inserts
        /// continue above the largest copied ID: after copying IDs up to 500, the next new option
        /// gets 501.
        /// </summary>
        public void CopyPartOptionsTable()
        {
            try
            {
                string commandString = "INSERT INTO  PART_OPTIONS(ID, PART_ID, CODE, PROMPT, DESCRIPTION, PRICE, OPTION_TABLE_REFERENCE, KEY_NUMBER, G_TABLE_REFERENCE)" +
                                  " SELECT ID, PART_ID, CODE, PROMPT, DESCRIPTION, PRICE, OPTION_TABLE_REFERENCE, KEY_NUMBER, G_TABLE_REFERENCE from Old_PART_OPTIONS;";


                PerformCommand(commandString, "");
            }
            catch (Exception ex)
            {
                ex.Data.Add("CopyPartOptionsTable", "CopyPartOptionsTable");
                throw ex;
            }
        }
        /// <summary>
        /// ID is INTEGER PRIMARY KEY AUTOINCREMENT, so SQLite does not reuse an ID even after the
        /// highest row is deleted. SWATCH_NAME is the column that CopySwatchName writes and
        /// CreatePartOptionSwatchTable reads.
        /// </summary>
        public void CreatePartOptionsTable()
        {
            try
            {
                string commandString = "CREATE TABLE IF NOT EXISTS 'PART_OPTIONS' ( 'ID'	INTEGER PRIMARY KEY AUTOINCREMENT, 'PART_ID'	INTEGER, 'CODE'	TEXT," +
                                  " 'PROMPT'	TEXT, 'DESCRIPTION'	TEXT, 'PRICE'	REAL, 'OPTION_TABLE_REFERENCE'	TEXT, 'KEY_NUMBER'	TEXT, 'G_TABLE_REFERENCE'	TEXT, 'SWATCH_NAME' TEXT); ";
                PerformCommand(commandString, "");
            }
            catch (SystemException ex)
            {
                ex.Data.Add("CreatePartOptionsTable", "CreatePartOptionsTable");
                throw ex;
            }
        }

        /// <summary>
        /// Each row holds one option (PROMPT, CODE, OPT_DESCRIPTION, PRICE) under a clipboard NAME
        /// and DESCRIPTION, so one named clipboard is the set of rows sharing NAME.
        /// InsertOptionClipboardData does not write ACTIVE or Column1 to Column4, so these stay
        /// NULL on rows it adds.
        /// </summary>
        public void CreateOptionClipboardTable()
        {
            try
            {
                string commandString = "CREATE TABLE IF NOT EXISTS 'OPTION_CLIPBOARD' ( 'ID'	INTEGER PRIMARY KEY AUTOINCREMENT, 'NAME'	TEXT, 'DESCRIPTION' TEXT,  'PROMPT'	TEXT, 'CODE'	TEXT, 'OPT_DESCRIPTION'	TEXT, 'PRICE'	REAL, 'ACTIVE' BOOLEAN, 'Column1' REAL,'Column2' REAL,'Column3' TEXT,'Column4' TEXT); ";
                PerformCommand(commandString, "");
            }
            catch (SystemException ex)
            {
                ex.Data.Add("CreateOptionClipboardTable", "CreateOptionClipboardTable");
                throw ex;
            }
        }

        /// <summary>
        /// DISTINCT applies to the whole triple, so a name appears once for each different
        /// DESCRIPTION and ACTIVE pair among its rows. Three rows for clipboard A with one shared
        /// description give one result row. If one of them has a different description, A is listed
        /// twice. Exceptions pass to the caller unchanged.
        /// </summary>
        public DataTable GetPartOptionClipboardName()
        {
            DataTable dt = new DataTable();

            try
            {

                string retrieveQuery =
                "SELECT DISTINCT NAME, DESCRIPTION, ACTIVE FROM OPTION_CLIPBOARD; ";


                FillData(retrieveQuery, ref dt);

            }
            catch (Exception ex)
            {
                throw;
            }
            return dt;
        }

        /// <summary>
        /// The adapter's Fill opens the closed connection itself and closes it again, so no
        /// explicit Open is needed. A null name is sent as an empty string, which matches only rows
        /// whose NAME is '' and not rows where NAME is NULL.
        /// </summary>
        public DataTable GetPartOptionClipboard(string in_Name)
        {
            DataTable dt = new DataTable();

            try
            {

                string retrieveQuery =
                "SELECT * FROM OPTION_CLIPBOARD WHERE NAME = @name ; ";

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                using (var cmd = new SQLiteCommand(retrieveQuery, conn))
                {
                    cmd.Parameters.AddWithValue("@name", in_Name ?? "");
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                    }
                }

            }
            catch (Exception ex)
            {
                throw;
            }
            return dt;
        }

        /// <summary>
        /// Turns each OPTION_CLIPBOARD row returned for in_Name into one OptionClipboard, in the
        /// order SQLite returns them, and leaves a property unset when its column is NULL. CODE and
        /// OPT_DESCRIPTION are cast straight to string, so a value there that SQLite did not store
        /// as text throws InvalidCastException. The other columns go through ToString, so PRICE, a
        /// REAL, comes back in its text form. ACTIVE is not read.
        /// </summary>
        public List<DataDefinitions.OptionClipboard> GetOptionClipboardList(string in_Name)
        {
            var poClipList = new List<DataDefinitions.OptionClipboard>();
            try
            {
                //get option clipboard info
                DataTable dataTable = GetPartOptionClipboard(in_Name);
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    DataRow dataRow = dataTable.Rows[i];
                    DataDefinitions.OptionClipboard currOption = new DataDefinitions.OptionClipboard();
                    object columnObj = dataRow["NAME"];
                    if (columnObj != DBNull.Value)
                        currOption.ClipboardName = columnObj.ToString();

                    columnObj = dataRow["DESCRIPTION"];
                    if (columnObj != DBNull.Value)
                        currOption.ClipboardDecription = columnObj.ToString();

                    columnObj = dataRow["PROMPT"];
                    if (columnObj != DBNull.Value)
                        currOption.ClipboardOptionPrompt = columnObj.ToString();

                    columnObj = dataRow["CODE"];
                    if (columnObj != DBNull.Value)
                        currOption.ClipboardOptionCode = (string)columnObj;

                    columnObj = dataRow["OPT_DESCRIPTION"];
                    if (columnObj != DBNull.Value)
                        currOption.ClipboardOptionDecription = (string)columnObj;

                    columnObj = dataRow["PRICE"];
                    if (columnObj != DBNull.Value)
                        currOption.ClipboardOptionPrice = columnObj.ToString();


                    poClipList.Add(currOption);
                }


                return poClipList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds one row per call using bound parameters, matched by name, so the order of the
        /// AddWithValue calls need not follow the column list. PRICE has REAL affinity, so a price
        /// string such as "12.5" is stored as the number 12.5, while text that is not numeric stays
        /// text. The method returns whatever PerformCommand gives back, cast to int; -1 is only the
        /// value before that call.
        /// </summary>
        public int InsertOptionClipboardData(DataDefinitions.OptionClipboard in_optionClipboard)
        {
            try
            {
                int result = -1;

                var cmd_PartOption = new SQLiteCommand("INSERT INTO OPTION_CLIPBOARD" +
                                            " (NAME, DESCRIPTION, PROMPT, CODE,OPT_DESCRIPTION,  PRICE)" +
                                            " VALUES" +
                                            " (@name,@description,@prompt, @code,  @opt_description, @price); "
                                                               );
                cmd_PartOption.Parameters.AddWithValue("@name", in_optionClipboard.ClipboardName);
                cmd_PartOption.Parameters.AddWithValue("@description", in_optionClipboard.ClipboardDecription);
                cmd_PartOption.Parameters.AddWithValue("@code", in_optionClipboard.ClipboardOptionCode);
                cmd_PartOption.Parameters.AddWithValue("@prompt", in_optionClipboard.ClipboardOptionPrompt);
                cmd_PartOption.Parameters.AddWithValue("@opt_description", in_optionClipboard.ClipboardOptionDecription);
                cmd_PartOption.Parameters.AddWithValue("@price", in_optionClipboard.ClipboardOptionPrice); 
                String str = cmd_PartOption.CommandText;

                result = (int)PerformCommand(cmd_PartOption);

                return result;
            }
            catch (Exception ex)
            {
                ex.Data.Add("InsertOptionClipboardData", "InsertOptionClipboardData");
                throw ex;
            }
        }
        /// <summary>
        /// Removes every row of the named clipboard in one statement. A null name becomes "", which
        /// deletes only rows whose NAME is the empty string. A name with no rows deletes nothing
        /// and raises no error.
        /// </summary>
        public void DeleteOptionClipboard(string in_Name)
        {
            int rslt = -1;
            try
            {
                String str = "DELETE FROM OPTION_CLIPBOARD WHERE NAME=@name ;";

                var cmd_DeletePartData = new SQLiteCommand();

                cmd_DeletePartData.CommandText = str;
                cmd_DeletePartData.Parameters.AddWithValue("@name", in_Name ?? "");
                rslt = (int)PerformCommand(cmd_DeletePartData);
            }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// HEIGHT, WIDTH, DEPTH, DEF_HEIGHT and INSTALL_HEIGHT are TEXT, so they keep whatever
        /// units or formatting the writer used. PKG_COUNT and LOCK_CNT are integers.
        /// </summary>
        public void CreatePartDetailTable()
        {
            try
            {
                string commandString = "CREATE TABLE IF NOT EXISTS 'PART_DETAILS' ( 'ID'	INTEGER PRIMARY KEY AUTOINCREMENT, 'PART_ID' INTEGER, 'PART_TYPE'	TEXT, 'VENDOR_CODE'	TEXT," +
                                  " 'CUST_TAG'	TEXT, 'HEIGHT'	TEXT, 'WIDTH'	TEXT, 'DEPTH'	TEXT, 'DIMENSIONS'	TEXT , " +
                                  "'PKG_COUNT'	INTEGER, 'LOCK_CNT'	INTEGER, 'DEF_HEIGHT'	TEXT, 'INSTALL_HEIGHT'	TEXT ); ";

                PerformCommand(commandString, "");

            }
            catch (SystemException ex)
            {
                ex.Data.Add("CreatePartDetailTable", "CreatePartDetailTable");
                throw ex;
            }
        }

        /// <summary>
        /// Reads the PART_OPTION_SWATCHES snapshot and keeps only rows whose SWATCH_NAME is not
        /// NULL, which drops options whose swatch name found no SWATCH_DATA row in the left join.
        /// For each kept row, a NULL image leaves SwatchImage unset and a NULL prompt becomes "".
        /// Image bytes go through ByteArrayToImage.
        /// </summary>
        public List<DataDefinitions.PartOptionSwatches> getPartOptionSwatches()
        {
            try
            {
                List<DataDefinitions.PartOptionSwatches> lstPartOptSwatch = new List<DataDefinitions.PartOptionSwatches>();
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();

                    using (SQLiteCommand cmdPartOpts = new SQLiteCommand("select * from PART_OPTION_SWATCHES", conn))
                    {
                        using (SQLiteDataReader opts = cmdPartOpts.ExecuteReader())
                        {
                            if (opts != null)
                            {
                                while (opts.Read())
                                {
                                    DataDefinitions.PartOptionSwatches swatchOpt = new DataDefinitions.PartOptionSwatches();

                                    object value = opts["SWATCH_NAME"];
                                    if (value != DBNull.Value)
                                    {
                                        // A NULL PART_ID turns into empty text here, so int.Parse
                                        // throws FormatException, which the SystemException catch
                                        // tags and rethrows.
                                        swatchOpt.PartID = int.Parse(opts["PART_ID"].ToString());
                                        swatchOpt.SwatchName = value.ToString();

                                        value = opts["SWATCH_IMAGE"];
                                        if (value != DBNull.Value)
                                        {
                                            byte[] imgValue = (byte[])value;
                                            if (imgValue != null)
                                                swatchOpt.SwatchImage = ByteArrayToImage(imgValue);
                                        }

                                        value = opts["OPT_PROMPT"];
                                        swatchOpt.OptionPrompt = value.ToString();

                                        lstPartOptSwatch.Add(swatchOpt);
                                    }
                                }
                            }
                            opts.Close();
                        }
                    }
                }

                return lstPartOptSwatch;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("getPartOptionSwatches", "getPartOptionSwatches");
                throw ex;
            }
        }

        /// <summary>
        /// Builds PART_OPTION_SWATCHES with CREATE TABLE AS SELECT, so it is a copy of the join
        /// taken at the first call. Once it exists, later calls change nothing, and later edits to
        /// PART_OPTIONS or SWATCH_DATA do not show up in it. The left join keeps options whose
        /// SWATCH_NAME has no SWATCH_DATA match, with NULL name and image. The != '' test also
        /// drops NULL SWATCH_NAME, since NULL compared with '' is not true. An option whose name
        /// matches two SWATCH_DATA rows appears twice.
        /// </summary>
        public void CreatePartOptionSwatchTable()
        {
            try
            {
                string commandString = "CREATE TABLE IF NOT EXISTS PART_OPTION_SWATCHES AS SELECT  PART_OPTIONS.PART_ID, PART_OPTIONS.CODE AS OPT_CODE, PART_OPTIONS.PROMPT AS OPT_PROMPT, SWATCH_DATA.NAME As SWATCH_NAME, SWATCH_DATA.IMAGE AS SWATCH_IMAGE " +
                                " FROM(PART_OPTIONS LEFT OUTER JOIN SWATCH_DATA ON PART_OPTIONS.SWATCH_NAME = SWATCH_DATA.NAME)WHERE PART_OPTIONS.SWATCH_NAME !=''; ";

                PerformCommand(commandString, "");
            }
            catch (SystemException ex)
            {
                ex.Data.Add("CreatePartOptionSwatchTable", "CreatePartOptionSwatchTable");
                throw ex;
            }
        }

        /// <summary>
        /// Holds up to ten prompt, swatch name and image sets per part, in columns numbered 1
        /// through 10. ID is INTEGER PRIMARY KEY without AUTOINCREMENT, so SQLite may reuse the ID
        /// of a deleted highest row.
        /// </summary>
        public void CreatePartSwatchTable()
        {
            try
            {

                string commandString = "CREATE TABLE IF NOT EXISTS 'PART_SWATCH' ( 'ID'	INTEGER PRIMARY KEY , 'PART_ID'	INTEGER, 'OPTION_PROMPT1'	TEXT,'OPTION_PROMPT2'	TEXT,'OPTION_PROMPT3'	TEXT,'OPTION_PROMPT4'	TEXT,'OPTION_PROMPT5'	TEXT,'OPTION_PROMPT6'	TEXT,'OPTION_PROMPT7'	TEXT,'OPTION_PROMPT8'	TEXT,'OPTION_PROMPT9'	TEXT,'OPTION_PROMPT10' TEXT," +
                                        "'SWATCH_NAME1'	TEXT,'SWATCH_NAME2'	TEXT,'SWATCH_NAME3'	TEXT,'SWATCH_NAME4'	TEXT,'SWATCH_NAME5'	TEXT,'SWATCH_NAME6'	TEXT,'SWATCH_NAME7'	TEXT,'SWATCH_NAME8'	TEXT,'SWATCH_NAME9'	TEXT,'SWATCH_NAME10' TEXT," +
                                        " 'SWATCH_IMAGE1' BLOB,'SWATCH_IMAGE2' BLOB,'SWATCH_IMAGE3' BLOB,'SWATCH_IMAGE4' BLOB,'SWATCH_IMAGE5' BLOB,'SWATCH_IMAGE6' BLOB,'SWATCH_IMAGE7' BLOB,'SWATCH_IMAGE8' BLOB,'SWATCH_IMAGE9' BLOB,'SWATCH_IMAGE10' BLOB" +
                                        "  ); ";

                PerformCommand(commandString, "");

            }
            catch (SystemException ex)
            {
                ex.Data.Add("CreatePartSwatchTable", "CreatePartSwatchTable");
                throw ex;
            }
        }


    }
}
