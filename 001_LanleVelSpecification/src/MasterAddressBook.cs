/*
 * Keeps a local SQLite address-book database with tables for companies, sales staff, company and
 * order types, tax and additional-charge rates, dealer details, print notes, custom labels and
 * custom SIF code profiles. The constructor builds a new file with every table and its seed rows.
 * For an existing file it rebuilds each older table that lacks its newest column by renaming it,
 * recreating it, copying the shared columns and dropping the old copy. Most inserts build a
 * parameterised SQLiteCommand with no connection and pass it to PerformCommand, which runs it on a
 * fresh connection in its own transaction and returns the new rowid. Reads, updates and deletes
 * open their own short-lived connection. Every instance shares one static connection string, and
 * the import methods insert company rows one at a time from CSV files, key=value files or another
 * database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using static LanleVel.Specification.DataDefinitions;

namespace LanleVel.Specification
{
    public class MasterAddressBook
    {
        
        /// <summary>
        /// Static, so one value serves every instance: whichever constructor or ConnectionString
        /// setter ran last decides which database file all instances open, including ones made with
        /// the parameterless constructor.
        /// </summary>
        static string       m_connectionString;
        /// <summary>
        /// Set only by the file-based constructor, by joining folder and file name with plain
        /// string concatenation and no separator added in between.
        /// </summary>
        public  string      databaseFile;
        /// <summary>
        /// Holds "COMPANY", which is the name of the table created by CreateCompanyAddressTable and
        /// targeted by the company insert, update, search and delete methods.
        /// </summary>
        public  string      COMPANYADDRESS = "COMPANY";
        public  string      SALESINFO = "";
        /// <summary>
        /// Holds "COMPANYCODE", which is the name of the snapshot table that CreateCODETable drops
        /// and rebuilds from COMPANY.
        /// </summary>
        public  string      COMPANYCODE = "COMPANYCODE";
        /// <summary>
        /// On a new database this is filled by InitializeCompanyType and copied row by row into
        /// COMPANYTYPE. ReadAllCompanyTYPE and ReadOrderTYPE both empty it without refilling it.
        /// </summary>
        public  List<string> companyTypeList = new List<string>();
        /// <summary>
        /// Filled by InitializeOrderType when a new database is built, then inserted one entry at a
        /// time into ORDERTYPE in list order.
        /// </summary>
        public  List<LanleVel.Specification.orderType> orderTypeList = new List<orderType>();
        #region Data Initialization and Validation
        /// <summary>
        /// appFolder must already end with a path separator, because the two arguments are simply
        /// joined. For example, "C:\Data\" plus "book.db" gives "C:\Data\book.db", while "C:\Data"
        /// plus "book.db" gives "C:\Databook.db". The connection string is written to the shared
        /// static field before any table work, so every helper called below opens that file.
        /// </summary>
        public MasterAddressBook(string appFolder, string fileName)
        {
            databaseFile = appFolder + fileName;
            // The wait cursor stays up through the schema work and is set back to the default at
            // the end of the constructor.
            Cursor.Current = Cursors.WaitCursor;
            // Every create, copy and insert helper below opens its own connection from this value,
            // so it has to be assigned before the first of them runs.
            this.ConnectionString           = "Data Source=" + databaseFile + ";Version=3;New=False;Compress=True; ";
            // A missing file means the database is built from nothing: an empty file, then every
            // table, then the seed rows. An existing file goes through the upgrade checks in the
            // else branch instead.
            if (false == System.IO.File.Exists(databaseFile))
            {
                // The file has to exist before any table is created, since each create method
                // below opens its own connection on this path.
                CreateAddressDatabase(databaseFile);
                CreateCompanyAddressTable();
                // CreateCODETable and CreateSTATETable use CREATE TABLE AS SELECT DISTINCT on
                // COMPANY, so they have to run after CreateCompanyAddressTable. With COMPANY still
                // empty here, each produces an empty one-column table.
                CreateCODETable();
                CreateSTATETable();
                 // The list must be filled before the loop below reads it. On this fresh table
                 // Customer, Vendor, Installer and Manufacturer become COMPANYTYPE rows with IDs 1
                 // to 4.
                 InitializeCompanyType();
                // COMPANYTYPE has to exist before InsertCompanyType runs, because each insert
                // executes right away through PerformCommand.
                CreateCompanyTYPETable();
                foreach (string type in companyTypeList)
                {
                    // Each type is inserted in its own connection and transaction. An empty entry
                    // would be skipped by InsertCompanyType without touching the database.
                    InsertCompanyType(type);
                }
                
                // The table is created with its CUSTOM column already present, so later runs find
                // that column and skip the PROJECT_MANAGEMENT rebuild.
                CreatePROJECTMANAGEMENTTable();
                // Same order as for company types: fill the list, create ORDERTYPE, then insert
                // each entry. N, R, Q and RL receive IDs 1 to 4.
                InitializeOrderType();
                CreateOrderTYPETable();
                foreach (orderType type in orderTypeList)
                {
                    InsertOrderType(type);
                }
                CreateDealerCustomLabelTable();
                // The DEALER_CUSTOMER_LABEL table is still empty, so this row gets ID 1. ID 1 is
                // the only row that ReadAllCustomerLabels reads.
                InsertDealerCustomerLabelSQLite(InitialCustomerLabel());
               CreatePrintNotesTable();
               CreateTaxTable();
               // ADDITIONAL_CHARGE and DEALERINFO are created here as well. The checks after the
               // if/else then find both tables already present.
               CreateAdditonalChargeTable();
                CreateDealerInformationTable();
                // Creates CUSTOMSIFCODES with its full current column set, including the six
                // columns that end at KeyNumber.
                createCustomSifCodesTable();
                CustomSIFCodes customSifCodes = new CustomSIFCodes();
                // Stores one profile row built from a default CustomSIFCodes object. Whatever
                // values that object starts with become the first row of the table.
                int id = InsertCustomSIFCodes(customSifCodes);
            }
            else
            {

                // OptionPrice is the first of the six newest CUSTOMSIFCODES columns, so its
                // absence marks the older layout. The old table is renamed away first because
                // createCustomSifCodesTable uses CREATE TABLE IF NOT EXISTS and would otherwise
                // leave the old table in place.
                if (false == CheckIfColumnExists("CUSTOMSIFCODES", "OptionPrice"))
                {
                    RenameTable("CUSTOMSIFCODES", "OLD_CUSTOMSIFCODES");

                    createCustomSifCodesTable();

                    // Copies only the columns that both layouts share, so the six new columns are
                    // NULL in every copied row at this point.
                    copyCustomCodesToNewTable();

                    // Writes fixed codes into the six new columns, but only for the row whose
                    // Profile is ProjectSpec. Every other copied profile keeps NULL in those
                    // columns.
                    updateCUSTOMSIFCODES();

                    // The old table is dropped last, after the copy has committed in its own
                    // transaction, so the old rows still exist until they are in the new table.
                    dropTable("OLD_CUSTOMSIFCODES");
                }
                
                // The same rename, create, copy and drop sequence applies to PROJECT_MANAGEMENT
                // when it has no CUSTOM column. The copied rows leave out ID, so SQLite numbers
                // them afresh, and CUSTOM is NULL in each.
                if (false == CheckIfColumnExists("PROJECT_MANAGEMENT", "CUSTOM"))
                {
                    RenameTable("PROJECT_MANAGEMENT", "Old_" + "PROJECT_MANAGEMENT");

                    CreatePROJECTMANAGEMENTTable();

                    copyProjectManagementToNewTable();

                    dropTable("Old_" + "PROJECT_MANAGEMENT");
                }

                // COMPANY is rebuilt the same way when it has no CUSTOM column. IDs are assigned
                // anew in copy order, and CUSTOM starts as NULL for every copied company.
                if (false == CheckIfColumnExists("COMPANY", "CUSTOM"))
                {
                    RenameTable("COMPANY", "Old_" +  "COMPANY");

                    CreateCompanyAddressTable();

                    copyCompanyInfoToNewTable();

                    dropTable("Old_" + "COMPANY");
                }
                
                
            }

            // These two checks run on both paths. They add the charge and dealer tables to an
            // existing file that lacks them.
            if (checkTableExist("ADDITIONAL_CHARGE") == false)
            {
                CreateAdditonalChargeTable();
            }

            if (checkTableExist("DEALERINFO") == false)
            {
                CreateDealerInformationTable();
            }
            // The cursor is restored only when the constructor reaches this point.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Builds an instance without touching any file. It uses whatever static connection string
        /// an earlier instance or ConnectionString left behind, and databaseFile stays null.
        /// </summary>
        public MasterAddressBook()
        {

        }

        /// <summary>
        /// Wraps a name in double quotes and doubles any quote inside it, so the name is read as
        /// one identifier. For example, my"tbl becomes "my""tbl", and null becomes "", an empty
        /// quoted name.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }

        private bool CheckIfColumnExists(string tableName, string columnName)
        {
               try
                {
                    using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                    {
                        conn.Open();
                    using (SQLiteCommand myCommand = new SQLiteCommand(conn))
                    {
                        myCommand.CommandText = String.Format("PRAGMA table_info({0})", tableName);
                        var reader = myCommand.ExecuteReader();
                        // The position of the column that holds each column's name is looked up
                        // once, before the loop reads the rows.
                        var name = reader.GetOrdinal("Name");
                        while (reader.Read())
                        {
                            // Stops at the first match. A table without that column reads every
                            // row and falls through to the false result.
                            if (reader.GetString(name).Equals(columnName))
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
                catch(Exception ex)
                {
                    ex.Data.Add("CheckIfColumnExists", "CheckIfColumnExists");
                    return true;
                }
                return false;
        }

        /// <summary>
        /// Asks sqlite_master for a table row with exactly this name. ExecuteScalar returns the
        /// first column of the first row, or null when no row matches, so a non-null result means
        /// the table exists. Unlike CheckIfColumnExists, failures here are tagged and rethrown.
        /// </summary>
        private bool checkTableExist(string tblName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    SQLiteCommand command = conn.CreateCommand();
                    command.CommandText = "SELECT * FROM sqlite_master WHERE type = 'table' AND name = @name";
                    // The name is bound as a parameter, so any name can be passed without quoting
                    // it into the SQL text.
                    command.Parameters.Add("@name", DbType.String).Value = tblName;
                    Boolean hasTable = command.ExecuteScalar() != null;
                    conn.Close();

                    return hasTable;
                }
            }
            catch(Exception ex)
            {
                ex.Data.Add("tableExists", "tableExists");
                throw;
            }
            

      
        }



        /// <summary>
        /// Reads every row of the table into a DataTable only to test whether at least one row came
        /// back. A missing table, or any other SystemException, returns false instead of an error,
        /// so false means either empty or unreadable.
        /// </summary>
        public bool HasData(string tableName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    SQLiteDataAdapter da;
                    // The table name is quoted by QuoteIdentifier because it cannot be bound as a
                    // parameter.
                    da = new SQLiteDataAdapter("select * from " + QuoteIdentifier(tableName) + ";", conn);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    if (dt.Rows.Count != 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("HasData", "IfTableHasData");
                return false;
            }
        }

        /// <summary>
        /// Appends to companyTypeList without clearing it first, so calling it a second time would
        /// add each of the four names again.
        /// </summary>
        private void InitializeCompanyType()
        {
            companyTypeList.Add("Customer");
            companyTypeList.Add("Vendor");
            companyTypeList.Add("Installer");
            companyTypeList.Add("Manufacturer");
        }
        /// <summary>
        /// Builds the default label set: "Custom 1" to "Custom 3", each used for both the dealer
        /// and the customer slot of the same number. The constructor stores it as the first
        /// DEALER_CUSTOMER_LABEL row.
        /// </summary>
        public DealerCustomerLabel InitialCustomerLabel()
        {
            DealerCustomerLabel dealerCustomLabel = new DealerCustomerLabel();
            string cCustom1LBL = "Custom 1";
            dealerCustomLabel.DealerCustom1LBL = cCustom1LBL;
            dealerCustomLabel.CustomerCustom1LBL = cCustom1LBL;
            string cCustom2LBL = "Custom 2";
            dealerCustomLabel.DealerCustom2LBL = cCustom2LBL;
            dealerCustomLabel.CustomerCustom2LBL = cCustom2LBL;
            string cCustom3LBL = "Custom 3";
            dealerCustomLabel.DealerCustom3LBL = cCustom3LBL;
            dealerCustomLabel.CustomerCustom3LBL = cCustom3LBL;

            return dealerCustomLabel;
        }
        /// <summary>
        /// Adds four code and description pairs. List order decides their ORDERTYPE IDs on a new
        /// database.
        /// </summary>
        private void InitializeOrderType()
        {
            orderType type;
            type = new orderType("N", "Normal");
            orderTypeList.Add(type);
            type = new orderType("R", "Rush");
            orderTypeList.Add(type);
            type = new orderType("Q", "Clockwork");
            orderTypeList.Add(type);
            type = new orderType("RL", "Rush International");
            orderTypeList.Add(type);

        }
        #endregion

        #region Create tables methods

        /// <summary>
        /// Reads and writes the static field, so assigning it through any instance redirects every
        /// instance to the new database.
        /// </summary>
        public string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }

        #region DEALER INFORMATION 

        /// <summary>
        /// ID is declared INTEGER and named in PRIMARY KEY(ID), so it aliases the rowid and inserts
        /// that leave it out get the next number. SQLite does not enforce the declared nvarchar
        /// lengths, so longer text is still stored. IF NOT EXISTS lets the constructor call this on
        /// existing files without error.
        /// </summary>
        public void CreateDealerInformationTable()
        {
            try
            {
                string sqlCommand =
                    "CREATE TABLE IF NOT EXISTS  " + "'DEALERINFO'" + " ( " +
                    "'ID'" + "\t" + "INTEGER" + ", '" +

                   "PROJECT_ID'" + "\t" + "INTEGER" + ", '" +
                    "TYPE'" + "\t" + "nvarchar(255)" + ", '" +
                    "CODE'" + "\t" + "nvarchar(80)" + ", '" +
                    "COMPANY'" + "\t" + "nvarchar(255)" + ", '" +
                    "ADDRESS1'" + "\t" + "nvarchar(255)" + ", '" +
                    "ADDRESS2'" + "\t" + "nvarchar(255)" + "," +
                    "'ADDRESS3'" + "\t" + "nvarchar(255)" + "," +
                    "'CITY'" + "\t" + "nvarchar(40)" + ", '" +
                    "STATE'" + "\t" + "nvarchar(40)" + ", '" +
                    "COUNTRY'" + "\t" + "nvarchar(255)" + ", '" +
                    "POSTALCODE'" + "\t" + "nvarchar(20)" + ", '" +
                    "CONTACTNAME'" + "\t" + "nvarchar(255)" + ", '" +
                    "PHONE'" + "\t" + "nvarchar(40)" + ", '" +
                    "EMAIL'" + "\t" + "nvarchar(40)" + ", '" +
                   "CREATE_DATE'" + "\t" + "nvarchar(40)" + ",'" +
                   "MODIFICATION_DATE'" + "\t" + "nvarchar(40)" + "," +
                  

                    "PRIMARY KEY(ID) )";


                // The text contains no INSERT, so PerformCommand returns 0 here.
                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("CreateDEALERINFOTable", "CreateDEALERINFOTable");
                throw e;
            }
        }


        /// <summary>
        /// ID has no AUTOINCREMENT, so after every row is deleted the next insert gets ID 1 again.
        /// That is the only row ReadAllDealerInfoData reads.
        /// </summary>
        public void DeleteAllDEALINFOData()
        {
            DeleteAllFromTable("DEALERINFO");
        }

        /// <summary>
        /// ProjectId goes into PROJECT_ID, and ID is left for SQLite to assign. The new rowid comes
        /// back from PerformCommand and is cast to int. Failures are tagged and rethrown, so the
        /// starting value is replaced whenever the method returns normally.
        /// </summary>
        public int InsertProjectInfoDealerInfoSQLite(DealerInformation in_Dealer)
        {
            int rowID = 1;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO DEALERINFO " +
                                                                        "('PROJECT_ID', 'TYPE', 'CODE', 'COMPANY', 'ADDRESS1','ADDRESS2','ADDRESS3', 'CITY', 'STATE', 'COUNTRY', 'POSTALCODE', 'CONTACTNAME', 'PHONE', 'EMAIL', " +
                                                                        "'CREATE_DATE','MODIFICATION_DATE') VALUES " +
                                                                        " ( @id, @Type, @Code, @Company, @Address1,@Address2,@Address3," +
                                                                        "@City,@State,@Country,@PostalCode,@ContactName,@Phone,@Email,@CreateDate,@ModificationDate); ");
                cmd.Parameters.AddWithValue("@id", in_Dealer.ProjectId);
                cmd.Parameters.AddWithValue("@Type", in_Dealer.Type);
                cmd.Parameters.AddWithValue("@Code", in_Dealer.Code);
                cmd.Parameters.AddWithValue("@Company", in_Dealer.Company);
                cmd.Parameters.AddWithValue("@Address1", in_Dealer.Address1);
                cmd.Parameters.AddWithValue("@Address2", in_Dealer.Address2);
                cmd.Parameters.AddWithValue("@Address3", in_Dealer.Address3);
                cmd.Parameters.AddWithValue("@City", in_Dealer.City);
                cmd.Parameters.AddWithValue("@State", in_Dealer.State);
                cmd.Parameters.AddWithValue("@Country", in_Dealer.Country);
                cmd.Parameters.AddWithValue("@PostalCode", in_Dealer.PostalCode);
                cmd.Parameters.AddWithValue("@ContactName", in_Dealer.ContactName);
                cmd.Parameters.AddWithValue("@Phone", in_Dealer.Phone);
                cmd.Parameters.AddWithValue("@Email", in_Dealer.Email);
                cmd.Parameters.AddWithValue("@CreateDate", in_Dealer.CreateDate);
                cmd.Parameters.AddWithValue("@ModificationDate", in_Dealer.ModificationDate);

                string com = cmd.CommandText;
                rowID = (int)PerformCommand(cmd);
            }
            catch (Exception ex)
            {
                ex.Data.Add("InsertProjectInfoDealerInfo", "InsertProjectInfoDealerInfo");
                throw ex;
            }
            return (rowID);
        }

        /// <summary>
        /// Fills the caller's object from the row with ID 1 only. If that row is absent, the object
        /// keeps the values it came in with. CREATE_DATE and MODIFICATION_DATE are written by the
        /// insert but not read back here.
        /// </summary>
        public void ReadAllDealerInfoData(ref DealerInformation in_DealerInfo)
        {

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    SQLiteCommand command = new SQLiteCommand("select * from DEALERINFO WHERE ID=1;", conn);
                    SQLiteDataReader reader = command.ExecuteReader();

                    // ID is the primary key, so at most one row matches and the loop body runs
                    // once or not at all.
                    while (reader.Read())
                    {

                        // ToString turns a NULL column into an empty string, so absent values
                        // arrive as "" rather than null.
                        in_DealerInfo.ProjectId = reader["PROJECT_ID"].ToString();
                        in_DealerInfo.Type = reader["TYPE"].ToString();
                        in_DealerInfo.Code = reader["CODE"].ToString();
                        in_DealerInfo.Company = reader["COMPANY"].ToString();
                        in_DealerInfo.Address1 = reader["ADDRESS1"].ToString();
                        in_DealerInfo.Address2 = reader["ADDRESS2"].ToString();
                        in_DealerInfo.Address3 = reader["ADDRESS3"].ToString();
                        in_DealerInfo.City = reader["CITY"].ToString();
                        in_DealerInfo.State = reader["STATE"].ToString();
                        in_DealerInfo.Country = reader["COUNTRY"].ToString();
                        in_DealerInfo.PostalCode = reader["POSTALCODE"].ToString();
                        in_DealerInfo.ContactName = reader["CONTACTNAME"].ToString();
                        in_DealerInfo.Phone = reader["PHONE"].ToString();
                        in_DealerInfo.Email = reader["EMAIL"].ToString();
                    }
                    reader.Close();

                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("ReadAllDEALERINFOData", "ReadAllDEALERINFOData");
                throw ex;
            }
        }

        #endregion

        /// <summary>
        /// Current CUSTOMSIFCODES layout: an INTEGER rowid key plus text columns, ending with
        /// OptionPrice to KeyNumber. OptionPrice is the column the constructor tests to decide
        /// whether to rebuild the table. Column names are what the copy, insert, update and read
        /// methods rely on, so renaming one here means changing all of them.
        /// </summary>
        public void createCustomSifCodesTable()
        {
            try
            {
                string sqlCommand =
                    "CREATE TABLE IF NOT EXISTS  " + "'CUSTOMSIFCODES'" + " ( " +
                    "'ID'" + "\t" + "INTEGER" + ", " +
                    "'Profile' nvarchar(20)" + ", '" +
                    "Validation'" + "\t" + "nvarchar(20)" + ", '" +
                    "FileTitle'" + "\t" + "nvarchar(20)" + ",  " +
                    " 'DateLastSaved'" + "\t" + "nvarchar(20)" + ", '" +
                    "TimeLastSaved'" + "\t" + "nvarchar(20)" + ", '" +
                    "ProjectTime'" + "\t" + "nvarchar(20)" + ",'" +
                    "NumberOFITems'" + "\t" + "nvarchar(20)" + ",'" +
                    "Language'" + "\t" + "nvarchar(20)" + ", '" +
                    "Currency'" + "\t" + "nvarchar(20)" + ", '" +
                    "UnitOfMeasure'" + "\t" + "nvarchar(20)" + ", '" +
                    "UnitOfVolume'" + "\t" + "nvarchar(20)" + ", '" +
                    "UnitOfArea'" + "\t" + "nvarchar(255)" + ", '" +
                    "UnitOFWeight'" + "\t" + "nvarchar(20)" + ", '" +
                    "TotalListPrice'" + "\t" + "nvarchar(20)" + ", '" +
                    "TotalPurchasePrice'" + "\t" + "nvarchar(20)" + ",'" +
                    "TotalSellPrice'" + "\t" + "nvarchar(20)" + ",'" +
                    "MFG'" + "\t" + "nvarchar(20)" + ",'" +
                    "PartNumber'" + "\t" + "nvarchar(20)" + ",'" +
                    "Qty'" + "\t" + "nvarchar(20)" + ",'" +
                    "PartClass'" + "\t" + "nvarchar(20)" + ",'" +
                    "Tag1'" + "\t" + "nvarchar(20)" + ",'" +
                    "Tag2'" + "\t" + "nvarchar(20)" + ",'" +
                    "Tag3'" + "\t" + "nvarchar(20)" + ",'" +
                    "Tag4'" + "\t" + "nvarchar(20)" + ",'" +
                    "Tag5'" + "\t" + "nvarchar(20)" + ",'" +
                    "PartDescription'" + "\t" + "nvarchar(20)" + ",'" +
                    "PartDescriptionExt'" + "\t" + "nvarchar(20)" + ",'" +
                    "ModelDescription'" + "\t" + "nvarchar(20)" + ",'" +
                    "PartDescriptionExp'" + "\t" + "nvarchar(20)" + ",'" +
                    "UnitList'" + "\t" + "nvarchar(20)" + ",'" +
                    "DealerNet'" + "\t" + "nvarchar(20)" + ",'" +
                    "CustomerPercent'" + "\t" + "nvarchar(20)" + ",'" +
                    "UnitCustomer'" + "\t" + "nvarchar(20)" + ",'" +
                    "DealerPercent'" + "\t" + "nvarchar(20)" + ",'" +
                    "UnitDealer'" + "\t" + "nvarchar(20)" + ",'" +
                    "Weight'" + "\t" + "nvarchar(20)" + ",'" +
                    "Volume'" + "\t" + "nvarchar(20)" + ",'" +
                    "OptionCodes'" + "\t" + "nvarchar(20)" + ",'" +
                    "OptionDescriptions'" + "\t" + "nvarchar(20)" + ",'" +
                    "NoteName'" + "\t" + "nvarchar(20)" + ",'" +
                    "NoteDescriptions'" + "\t" + "nvarchar(20)" + ",'" +
                    "Taxable'" + "\t" + "nvarchar(20)" + ",'" +
                    "Zone'" + "\t" + "nvarchar(20)" + ",'" +
                    "ImageFileName'" + "\t" + "nvarchar(20)" + ", '" +
                    "OK'" + "\t" + "nvarchar(20)" + ",'" +
                    "GenericCode'" + "\t" + "nvarchar(20)" + ",'" +
                    "TypePath'" + "\t" + "nvarchar(20)" + ",'" +
                    "TOCIndex'" + "\t" + "nvarchar(20)" + ",'" +
                    "EnterpriseCode'" + "\t" + "nvarchar(20)" + ",'" +
                    "EnterpriseDescription'" + "\t" + "nvarchar(20)" + ",'" +
                    "SpecialNumber'" + "\t" + "nvarchar(20)" + ",'" +
                    "SifNote'" + "\t" + "nvarchar(20)" + ",'" +
                    "ReportNote'" + "\t" + "nvarchar(20)" + ",'" +
                    "OptionPrice'" + "\t" + "nvarchar(20)" + ",'" +
                    "LockedListPrice'" + "\t" + "nvarchar(20)" + ",'" +
                    "OptionTableReference'" + "\t" + "nvarchar(20)" + ",'" +
                    "OptionPrompt'" + "\t" + "nvarchar(20)" + ", '" +
                    "SubOptionGroup'" + "\t" + "nvarchar(20)" + ", '" +
                    "KeyNumber'" + "\t" + "nvarchar(20)" + ",  " +
                    "PRIMARY KEY(ID) )";

                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("createCustomSifCodesTable", "createCustomSifCodesTable");
                throw e;
            }
        }
        #region ALTER TABLES
        /// <summary>
        /// Must run after RenameTable has moved the old table to OLD_CUSTOMSIFCODES and
        /// createCustomSifCodesTable has made the new one. The INSERT and SELECT lists name the
        /// same columns in the same order, because values are paired by position. ID and the six
        /// newer columns are left out, so IDs are reassigned and those columns start as NULL.
        /// </summary>
        public void copyCustomCodesToNewTable()
        {
            try
            {
                string statement = "INSERT INTO CUSTOMSIFCODES" +
                   "(Profile, Validation, FileTitle, DateLastSaved, TimeLastSaved, ProjectTime, " +
                    "NumberOFITems, Language, Currency, UnitOfMeasure, UnitOfVolume, UnitOfArea, UnitOFWeight, TotalListPrice, " +
                    "TotalPurchasePrice, TotalSellPrice, MFG, PartNumber, Qty, PartClass, Tag1, Tag2, Tag3, Tag4, Tag5, " +
                    "PartDescription, PartDescriptionExt, ModelDescription, PartDescriptionExp, UnitList, DealerNet, CustomerPercent, " +
                    "UnitCustomer, DealerPercent, UnitDealer, Weight, Volume, OptionCodes, OptionDescriptions, NoteName, NoteDescriptions, " +
                    "Taxable, Zone, ImageFileName, OK, GenericCode, TypePath, TOCIndex, EnterpriseCode, EnterpriseDescription, SpecialNumber, " +
                    "SifNote, ReportNote)" +

                "SELECT " +
                      "Profile, Validation, FileTitle,   DateLastSaved, TimeLastSaved, ProjectTime,NumberOFITems,Language, Currency, UnitOfMeasure  " +
                      "  , UnitOfVolume, UnitOfArea  , UnitOFWeight, TotalListPrice  , TotalPurchasePrice  ," +
                      "TotalSellPrice   ,MFG  ,PartNumber   ,Qty  ,PartClass,Tag1 ,Tag2 ,Tag3 ,Tag4 ,Tag5 ,PartDescription  ,PartDescriptionExt," +
                      "ModelDescription,PartDescriptionExp,UnitList,DealerNet,CustomerPercent,UnitCustomer   ,DealerPercent    ,UnitDealer   ,Weight   ," +
                      "Volume   ,OptionCodes  ,OptionDescriptions   ,NoteName ,NoteDescriptions ,Taxable  ,Zone ,ImageFileName, OK  ,GenericCode  ,TypePath ,TOCIndex" +
                      ",EnterpriseCode,EnterpriseDescription,SpecialNumber,SifNote  ,ReportNote from OLD_CUSTOMSIFCODES;";

                // The text contains INSERT, so PerformCommand returns the rowid of the last copied
                // row. The copy runs in one transaction, so it either moves every row or none.
                PerformCommand(statement);
            }
            catch (Exception ex)
            {
                ex.Data.Add("COPYCUSTOMCODES", "COPYCUSTOMCODES");
                throw ex;
            }
        }

        /// <summary>
        /// Runs between CreatePROJECTMANAGEMENTTable and dropping Old_PROJECT_MANAGEMENT. The six
        /// shared columns are copied, CUSTOM stays NULL, and IDs are renumbered by SQLite in copy
        /// order.
        /// </summary>
        public void copyProjectManagementToNewTable()
        {
            try
            {
                string statement = "INSERT INTO PROJECT_MANAGEMENT (NAME, SALES_NUMBER, DEPARTMENT, PHONE, MOBILE, EMAIL) SELECT  NAME, SALES_NUMBER, DEPARTMENT, PHONE, MOBILE, EMAIL from Old_PROJECT_MANAGEMENT;";
                PerformCommand(statement);
            }
            catch (Exception ex)
            {
                ex.Data.Add("copyProjectManagementToNewTable", "copyProjectManagementToNewTable");
                throw ex;
            }


        }

        /// <summary>
        /// Runs between CreateCompanyAddressTable and dropping Old_COMPANY. It copies the thirteen
        /// columns shared with the older layout, leaving ID to be reassigned and CUSTOM as NULL.
        /// </summary>
        public void copyCompanyInfoToNewTable()
        {
            try
            {
                string statement =
                  "INSERT INTO COMPANY(TYPE, CODE, COMPANY, ADDRESS1,ADDRESS2,ADDRESS3, CITY, STATE, COUNTRY, POSTALCODE, CONTACTNAME, PHONE, EMAIL)" +
               "SELECT   TYPE, CODE, COMPANY, ADDRESS1,ADDRESS2,ADDRESS3, CITY, STATE, COUNTRY, POSTALCODE, CONTACTNAME, PHONE, EMAIL from Old_COMPANY;";
                PerformCommand(statement);

            }
            catch (Exception ex)
            {
                ex.Data.Add("copyCompanyInfoToNewTable", "copyCompanyInfoToNewTable");
                throw ex;
            }
        }

        /// <summary>
        /// The quoted name with IF EXISTS means an absent table drops nothing and raises no error.
        /// </summary>
        public void dropTable(string in_tblName)
        {
            try
            {
                string statement = "DROP TABLE IF EXISTS " + QuoteIdentifier(in_tblName) + ";";
                PerformCommand(statement);
            }
            catch (Exception ex)
            {
                ex.Data.Add("dropTable", "dropTable");
                throw ex;
            }
        }
        /// <summary>
        /// Adds the six newer columns in place with ALTER TABLE and then writes fixed codes into
        /// them on every row, not only on the ProjectSpec profile as updateCUSTOMSIFCODES does. All
        /// twelve statements go through one PerformCommand call and so share one transaction. This
        /// method has no catch of its own, so failures arrive tagged only by PerformCommand.
        /// </summary>
        public void alterCustomSifCodesTable()
        {
            string statement =
                "ALTER TABLE 'CUSTOMSIFCODES' ADD COLUMN 'OptionPrice' nvarchar(20); " +
                "ALTER TABLE 'CUSTOMSIFCODES' ADD COLUMN 'LockedListPrice' nvarchar(20); " +
                "ALTER TABLE 'CUSTOMSIFCODES' ADD COLUMN 'OptionTableReference' nvarchar(20); " +
                "ALTER TABLE 'CUSTOMSIFCODES' ADD COLUMN 'OptionPrompt' nvarchar(20); " +
                "ALTER TABLE 'CUSTOMSIFCODES' ADD COLUMN 'SubOptionGroup' nvarchar(20); " +
                "ALTER TABLE 'CUSTOMSIFCODES' ADD COLUMN 'KeyNumber' nvarchar(20); " +
                "UPDATE 'CUSTOMSIFCODES' SET 'OptionPrice' = 'OL'; " +
                "UPDATE 'CUSTOMSIFCODES' SET 'LockedListPrice' = 'LL'; " +
                "UPDATE 'CUSTOMSIFCODES' SET 'OptionTableReference' = 'PO';" +
                "UPDATE 'CUSTOMSIFCODES' SET 'OptionPrompt' = 'OG';" +
                "UPDATE 'CUSTOMSIFCODES' SET 'SubOptionGroup' = 'GX'; " +
                "UPDATE 'CUSTOMSIFCODES' SET 'KeyNumber' = 'KW';";

            PerformCommand(statement);
        }

        /// <summary>
        /// Writes the same six fixed codes used by alterCustomSifCodesTable, but only into the row
        /// whose Profile equals ProjectSpec. SQLite identifiers ignore case, so ProFile resolves to
        /// the Profile column.
        /// </summary>
        private void updateCUSTOMSIFCODES()
        {
            try
            {
                string statement =
                     "UPDATE CUSTOMSIFCODES SET " +
                     "OptionPrice='OL'," +
                     "LockedListPrice='LL'," +
                     "OptionTableReference='PO'," +
                     "OptionPrompt='OG'," +
                     "SubOptionGroup='GX'," +
                     "KeyNumber='KW' WHERE ProFile='ProjectSpec';";


                PerformCommand(statement);
            }
            catch (Exception ex)
            {
                ex.Data.Add("updateCUSTOMSIFCODES", "updateCUSTOMSIFCODES");
                throw ex;
            }
        }
        /// <summary>
        /// Both names go into ALTER TABLE ... RENAME TO unquoted, unlike dropTable. The constructor
        /// uses this to move a table aside before creating the new layout under the original name.
        /// </summary>
        private void RenameTable(string old_tblName, string new_tblName)
        {
            try
            {
                string statement =
                  "ALTER TABLE " + old_tblName + " " + "RENAME To " + new_tblName + ";";


                PerformCommand(statement);
            }
            catch (Exception ex)
            {
                ex.Data.Add("RenameTable", "RenameTable");
                throw ex;
            }


        }
        #endregion

        /// <summary>
        /// Makes the empty database file at the given path. Tables are then added over separate
        /// connections by the create methods.
        /// </summary>
        public void CreateAddressDatabase(string inputString)
        {
            try
            {
                SQLiteConnection.CreateFile(inputString);
            }
            catch (SystemException e)
            {
                e.Data.Add("CreateAddressDatabase", "CreateAddressDatabase");
                throw e;
            }
        }

        /// <summary>
        /// CUSTOM is the last column, and it is the one the constructor checks for to decide
        /// whether COMPANY needs rebuilding. Any change to these columns also affects the company
        /// insert, update, copy and read methods, which name them explicitly.
        /// </summary>
        public void CreateCompanyAddressTable()
        {
            try
            {
                string sqlCommand =
                    "CREATE TABLE IF NOT EXISTS  " + "'COMPANY'" + " ( " +
                    "'ID'" + "\t" + "INTEGER" + ", '" +
                    "TYPE'" + "\t" + "nvarchar(255)" + ", '" +
                    "CODE'" + "\t" + "nvarchar(80)" + ", '" +
                    "COMPANY'" + "\t" + "nvarchar(255)" + ", '" +
                    "ADDRESS1'" + "\t" + "nvarchar(255)" + ", '" +
                    "ADDRESS2'" + "\t" + "nvarchar(255)" + "," +
                    "'ADDRESS3'" + "\t" + "nvarchar(255)" + "," +
                    "'CITY'" + "\t" + "nvarchar(40)" + ", '" +
                    "STATE'" + "\t" + "nvarchar(40)" + ", '" +
                    "COUNTRY'" + "\t" + "nvarchar(255)" + ", '" +
                    "POSTALCODE'" + "\t" + "nvarchar(20)" + ", '" +
                    "CONTACTNAME'" + "\t" + "nvarchar(255)" + ", '" +
                    "PHONE'" + "\t" + "nvarchar(40)" + ", '" +
                    "EMAIL'" + "\t" + "nvarchar(40)" + ", '" +
                    "CUSTOM'" + "\t" + "nvarchar(40)" + ",  " +
                    "PRIMARY KEY(ID) )";


                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("CreateCompanyAddressTable", "CreateCompanyAddressTable");
                throw e;
            }
        }
        /// <summary>
        /// Holds three customer and three dealer label texts per row. The constructor seeds it with
        /// one row, which becomes ID 1.
        /// </summary>
        public void CreateDealerCustomLabelTable()
        {
            try
            {
                string sqlCommand =
                      "CREATE TABLE IF NOT EXISTS  " + "'DEALER_CUSTOMER_LABEL'" + " ( " +
                    "'ID'" + "\t" + "INTEGER" + ", '" +
                    "CUSTOMER_CUSTOM1LBL'" + "\t" + "nvarchar(255)" + "," +
                    "'CUSTOMER_CUSTOM2LBL'" + "\t" + "nvarchar(255)" + "," +
                    "'CUSTOMER_CUSTOM3LBL'" + "\t" + "nvarchar(255)" + ",  " +


                    " 'DEALER_CUSTOM1LBL'  nvarchar(255)" + ",'" +
                    "DEALER_CUSTOM2LBL' nvarchar(255)" + ",'" +
                    "DEALER_CUSTOM3LBL' nvarchar(255)" + "," +

                    "PRIMARY KEY(ID) )";


                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("CreateDealerCustomLabelTable", "CreateDealerCustomLabelTable");
                throw e;
            }
        }

        /// <summary>
        /// Eight text slots and a PRINT flag per row, with ID as the rowid key. IF NOT EXISTS
        /// leaves an existing NOTES table untouched.
        /// </summary>
        public void CreateNotesTable()
        {
            try
            {
                string sqlCommand =
                      "CREATE TABLE IF NOT EXISTS  " + "'NOTES'" + " ( " +
                    "'ID'" + "\t" + "INTEGER" + ", '" +
                    "NOTES1'" + "\t" + "nvarchar(255)" + "," +
                    "'NOTES2'" + "\t" + "nvarchar(255)" + "," +
                    "'NOTES3'" + "\t" + "nvarchar(255)" + "," +
                    "'NOTES4'" + "\t" + "nvarchar(255)" + "," +
                    "'NOTES5'" + "\t" + "nvarchar(255)" + "," +
                    "'NOTES6'" + "\t" + "nvarchar(255)" + "," +
                    "'NOTES7'" + "\t" + "nvarchar(255)" + "," +
                    "'NOTES8'" + "\t" + "nvarchar(255)" + "," +
                     "'PRINT' BOOLEAN" + "," +

                    "PRIMARY KEY(ID) )";


                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("CreateNotesTable", "CreateNotesTable");
                throw e;
            }
        }

        /// <summary>
        /// One note text and a BOOLEAN PRINT flag per row. ReadAllPrintNotes casts PRINT straight
        /// to bool, so rows are expected to carry a value there.
        /// </summary>
        public void CreatePrintNotesTable()
        {
            try
            {
                string sqlCommand =
                      "CREATE TABLE IF NOT EXISTS  " + "'PRINT_NOTES'" + " ( " +
                    "'ID'" + "\t" + "INTEGER" + ", '" +
                    "NOTES'" + "\t" + "nvarchar(255)" + ",'" +

                     "PRINT' BOOLEAN" + "," +

                    "PRIMARY KEY(ID) )";


                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("CreatePrintNotesTable", "CreatePrintNotesTable");
                throw e;
            }
        }

        /// <summary>
        /// Stores one company type name per row. The constructor fills it on a new database, and
        /// ReadAllCompanyTYPE reads it back.
        /// </summary>
        public void CreateCompanyTYPETable()
        {
            try
            {
                string sqlCommand =
                      "CREATE TABLE IF NOT EXISTS  " + "'COMPANYTYPE'" + " ( " +
                    "'ID'" + "\t" + "INTEGER" + ", '" +
                    "TYPE'" + "\t" + "nvarchar(80)" + "," +

                    "PRIMARY KEY(ID) )";


                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("CreateCompanyTYPETable", "CreateCompanyTYPETable");
                throw e;
            }
        }

        /// <summary>
        /// COUNT(*) returns a boxed long, which Convert.ToInt32 turns into an int. An empty table
        /// gives 0, and a missing table throws, is tagged and is rethrown.
        /// </summary>
        public int CompanyTypeCount()
        {
            string sqlCommand =
                   "SELECT COUNT(*) FROM COMPANYTYPE";
            int rowCount = 0;
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlCommand, conn))
                    {
                        rowCount = Convert.ToInt32((cmd.ExecuteScalar()));
                    }

                }

                return rowCount;

            }
            catch (SystemException ex)
            {
                ex.Data.Add("CompanyTypeCount", "CompanyTypeCount");
                throw ex;
            }

        }

        /// <summary>
        /// Stores order type codes with their descriptions. InsertOrderType writes them and
        /// ReadOrderTYPE reads them back as orderType objects.
        /// </summary>
        public void CreateOrderTYPETable()
        {
            try
            {
                string sqlCommand =
                      "CREATE TABLE IF NOT EXISTS  " + "'ORDERTYPE'" + " ( " +
                    "'ID'" + "\t" + "INTEGER" + ", '" +
                    "CODE'" + "\t" + "nvarchar(80)" + ",'" +
                    "DESCRIPTION'" + "\t" + "nvarchar(255)" + "," +

                    "PRIMARY KEY(ID) )";


                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("CreateOrderTYPETable", "CreateOrderTYPETable");
                throw e;
            }
        }

        /// <summary>
        /// Drops COMPANYCODE and rebuilds it as a snapshot of the distinct CODE values now in
        /// COMPANY. Later changes to COMPANY do not reach it until this runs again. For example,
        /// codes A, B, A and NULL give three rows: A, B and NULL. Both statements run in one
        /// PerformCommand transaction.
        /// </summary>
        public void CreateCODETable()
        {
            try
            {
                string sqlCommand = "drop table if exists COMPANYCODE; CREATE TABLE COMPANYCODE AS SELECT DISTINCT CODE FROM COMPANY;";
                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("CreateCODETable", "CreateCODETable");
                throw e;
            }
        }

        /// <summary>
        /// Same snapshot approach as CreateCODETable, using STATE values. The table is rebuilt from
        /// scratch on each call, so any rows added to COMPANYSTATE directly are lost.
        /// </summary>
        public void CreateSTATETable()
        {
            try
            {
                string sqlCommand = "drop table if exists COMPANYSTATE; CREATE TABLE COMPANYSTATE AS SELECT DISTINCT STATE FROM COMPANY;";
                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("CreateSTATETable", "CreateSTATETable");
                throw e;
            }
        }

        /// <summary>
        /// The layout includes CUSTOM, the column the constructor checks for. The copy and insert
        /// methods name these columns explicitly.
        /// </summary>
        public void CreatePROJECTMANAGEMENTTable()
        {
            try
            {
                string sqlCommand =
                      "CREATE TABLE IF NOT EXISTS  " + "'PROJECT_MANAGEMENT'" + " ( " +
                   "'ID'" + "\t" + "INTEGER" + ", '" +
                    "NAME'" + "\t" + "nvarchar(255)" + ", '" +
                    "SALES_NUMBER'" + "\t" + "nvarchar(80)" + ", '" +
                    "DEPARTMENT'" + "\t" + "nvarchar(255)" + ",  '" +
                    "PHONE'" + "\t" + "nvarchar(40)" + ",'" +
                    "MOBILE'" + "\t" + "nvarchar(40)" + ", '" +
                    "EMAIL'" + "\t" + "nvarchar(80)" + ",'" +
                    "CUSTOM'" + "\t" + "nvarchar(80)" + "," +

                    "PRIMARY KEY(ID) )";


                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("CreatePROJECTMANAGEMENTTable", "CreatePROJECTMANAGEMENTTable");
                throw e;
            }
        }

        public void CreateTaxTable()
        {
            try
            {
                string sqlCommand =
                    "CREATE TABLE IF NOT EXISTS  " + "'TAX'" + " ( " +
                    "'ID'" + "\t" + "INTEGER" + ", " +
                    "'DESCRIPTION'" + "\t" + "nvarchar(255)" + "," +
                    "'TAX_RATE'" + "\t" + "DOUBLE" + "," +
                    "'APPLY_TO'" + "\t" + "nvarchar(50)" + ", " +
                    "'INCLUDE_TAX'" + "\t" + "BOOLEAN" + ", " +
                    " 'TAX_AMOUNT'" + "\t" + "DOUBLE" + ", " +
                    "PRIMARY KEY(ID) )";


                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("CreateTaxTable", "CreateTaxTable");
                throw e;
            }
        }
        /// <summary>
        /// PERCENTAGE, AMOUNT and CHARGE_AMOUNT are DOUBLE, while TAXABLE and INCLUDECHARGE are
        /// BOOLEAN. GetAdditionalChargeData reads all of them back. The constructor also calls this
        /// for existing files that lack the table.
        /// </summary>
        public void CreateAdditonalChargeTable()
        {
            try
            {
                string sqlCommand =
                    "CREATE TABLE IF NOT EXISTS  " + "'ADDITIONAL_CHARGE'" + " ( " +
                    "'ID'" + "\t" + "INTEGER" + ", '" +

                    "DESCRIPTION'" + "\t" + "nvarchar(255)" + ", '" +
                    "PERCENTAGE'" + "\t" + "DOUBLE" + ", '" +

                    "ENT_CODE' nvarchar(255)" + ", '" +
                    "CAT_CODE' nvarchar(255)" + ", '" +


                    "PERCENTAGE_OF'" + "\t" + "nvarchar(50)" + ",'" +
                    "CHOICE_OF'" + "\t" + "nvarchar(50)" + ",'" +
                    "BILL_TO'" + "\t" + "nvarchar(50)" + ", '" +

                    "AMOUNT'" + "\t" + "DOUBLE" + ", '" +
                    "TAXABLE'" + "\t" + "BOOLEAN" + ", '" +
                    "INCLUDECHARGE'" + "\t" + "BOOLEAN" + ",'" +
                    "CHARGE_AMOUNT'" + "\t" + "DOUBLE" + ",    " +
                    "PRIMARY KEY(ID) )";



                PerformCommand(sqlCommand);

            }
            catch (SystemException e)
            {
                e.Data.Add("CreateAdditonalChargeTable", "CreateAdditonalChargeTable");
                throw e;
            }
        }

        public int InsertAdditionalCharges(AdditionalChargeInformation AddCharge)
        {
            int rowID = -1;

            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO ADDITIONAL_CHARGE ( " +

                                                     "'DESCRIPTION'" + "\t" + ",'PERCENTAGE'," +
                                                    "'ENT_CODE', 'CAT_CODE', " +
                                                    "'PERCENTAGE_OF','CHOICE_OF'," +
                                                    "'BILL_TO', 'AMOUNT', 'TAXABLE', 'INCLUDECHARGE', " +
                                                    "'CHARGE_AMOUNT'" +

                    ") VALUES ( " +


                                                   "@description, @percentage," +
                                                   "@enterprise, @catalogue," +
                                                    "@applyTo,@choiceOf," +
                                                    "@billTo,@amount," +
                                                    "@taxable, @includecharge," +
                                                    "@chargeAmount" +
                    " ); ");


            cmd.Parameters.AddWithValue("@description", AddCharge.Description);
            cmd.Parameters.AddWithValue("@percentage", AddCharge.Percentage);
            cmd.Parameters.AddWithValue("@enterprise", AddCharge.EnterpriseCode);
            cmd.Parameters.AddWithValue("@catalogue", AddCharge.CatalogueCode);
            cmd.Parameters.AddWithValue("@applyTo", AddCharge.PercentageOf);
            cmd.Parameters.AddWithValue("@choiceOf", AddCharge.ChoiceOf);
            cmd.Parameters.AddWithValue("@billTo", AddCharge.BillTo);
            cmd.Parameters.AddWithValue("@amount", AddCharge.Amount);
            cmd.Parameters.AddWithValue("@taxable", AddCharge.Taxable);
            cmd.Parameters.AddWithValue("@includecharge", AddCharge.IncludeCharge);
            cmd.Parameters.AddWithValue("@chargeAmount", AddCharge.ChargeAmount);


            string com = cmd.CommandText;
            // PerformCommand clones these parameters onto its own connection. The new rowid it
            // returns is cast to int for the caller.
            rowID = (int)PerformCommand(cmd);

            return (rowID);
        }

        /// <summary>
        /// The description acts as the key. Every TAX row whose DESCRIPTION equals in_Description
        /// gets the new rate, apply-to text and include flag, and TAX_AMOUNT is reset to 0 each
        /// time. DESCRIPTION is written back with the value it was matched on, so it never changes.
        /// If no row matches, nothing changes and no error is raised.
        /// </summary>
        public void UpdateTaxInfo(string in_Description, double in_Rate, string in_Apply, bool in_Include)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand("UPDATE TAX SET DESCRIPTION =@Descr, TAX_RATE=@taxRate, APPLY_TO=@applyTo, INCLUDE_TAX =@include, TAX_AMOUNT=@taxAmnt  WHERE DESCRIPTION = @Descr", conn))
                    {
                        cmd.Parameters.AddWithValue("@Descr", in_Description);
                        cmd.Parameters.AddWithValue("@taxRate", in_Rate);
                        cmd.Parameters.AddWithValue("@applyTo", in_Apply);
                        cmd.Parameters.AddWithValue("@include", in_Include);
                        cmd.Parameters.AddWithValue("@taxAmnt", 0d);
                        int rowsUpdated = cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SystemException Ex)
            {
                throw Ex;
            }

        }
        /// <summary>
        /// An empty conn argument means this instance's connection string. Any other value is used
        /// as a full connection string, so ADDITIONAL_CHARGE is read from that database instead.
        /// </summary>
        public List<AdditionalChargeInformation> GetAdditionalChargeData(string conn = "")
        {
            List<AdditionalChargeInformation> TaxCharge = new List<AdditionalChargeInformation>();
            string connectionString = conn;

            if (connectionString == "")
            {
                connectionString = ConnectionString;
            }

            try
            {
                using (SQLiteConnection sqConn = new SQLiteConnection(connectionString, true))
                {
                    sqConn.Open();
                    using (SQLiteCommand command = new SQLiteCommand("select * from ADDITIONAL_CHARGE", sqConn))
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    AdditionalChargeInformation Addchg = new AdditionalChargeInformation();
                                    // ID is read through its text form and parsed back into the
                                    // nullable id.
                                    Addchg.id = new int?(int.Parse(reader["ID"].ToString()));
                                    Addchg.Description = reader["DESCRIPTION"].ToString();
                                    Addchg.Percentage = Convert.ToDouble(reader["PERCENTAGE"].ToString());
                                    Addchg.EnterpriseCode = reader["ENT_CODE"].ToString();
                                    Addchg.CatalogueCode = reader["CAT_CODE"].ToString();
                                    Addchg.PercentageOf = reader["PERCENTAGE_OF"].ToString();
                                    Addchg.ChoiceOf = reader["CHOICE_OF"].ToString();
                                    Addchg.BillTo = reader["BILL_TO"].ToString();
                                    Addchg.Amount = Convert.ToDouble(reader["AMOUNT"].ToString());
                                    // The direct bool casts need an actual boolean value from the
                                    // provider. TAXABLE and INCLUDECHARGE are therefore expected
                                    // to be non-NULL on every row.
                                    Addchg.Taxable = (bool)reader["TAXABLE"];
                                    Addchg.IncludeCharge = (bool)reader["INCLUDECHARGE"];
                                    Addchg.ChargeAmount = Convert.ToDouble(reader["CHARGE_AMOUNT"].ToString());

                                    TaxCharge.Add(Addchg);
                                }
                            }
                            reader.Close();
                        }
                    }
                }
                return TaxCharge;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetAdditionalChargeData", "GetAdditionalChargeData");
                throw ex;
            }
        }

        /// <summary>
        /// Writes the five tax columns and returns the new rowid from PerformCommand, cast to int.
        /// ID is left to SQLite. Errors are tagged and rethrown.
        /// </summary>
        public int InsertAddedTax(TaxInformation sTax)
        {
            int rowID = -1;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO TAX ( " +
                                                        "'DESCRIPTION'" + "\t" + "," +
                                                        "'TAX_RATE'" + "\t" + "," +
                                                        "'APPLY_TO'" + "\t" + "," +
                                                        "'INCLUDE_TAX'" + "\t" + "," +
                                                        "'TAX_AMOUNT'" + "\t" +
                                                        " ) VALUES ( " +
                                                        "@description, @taxRate," +
                                                        "@applyTo, @includeTax, @amount); ");

                cmd.Parameters.AddWithValue("@description", sTax.Description);
                cmd.Parameters.AddWithValue("@taxRate", sTax.TaxRate);
                cmd.Parameters.AddWithValue("@applyTo", sTax.ApplyTo);
                cmd.Parameters.AddWithValue("@includeTax", sTax.includeTax);
                cmd.Parameters.AddWithValue("@amount", sTax.TaxAmount);


                string com = cmd.CommandText;
                rowID = (int)PerformCommand(cmd);
            }
            catch (Exception ex)
            {
                ex.Data.Add("InsertAddedTax", "InsertAddedTax");
                throw ex;
            }
            return (rowID);
        }

        /// <summary>
        /// Follows the same connection-string rule as GetAdditionalChargeData: empty means this
        /// instance's database. Rows come back in the order SQLite returns them, since there is no
        /// ORDER BY.
        /// </summary>
        public List<TaxInformation> GetTaxData(string conn = "")
        {
            List<TaxInformation> Tax = new List<TaxInformation>();
            string connectionString = conn;

            if (connectionString == "")
            {
                connectionString = ConnectionString;
            }
            try
            {
                using (SQLiteConnection sqConn = new SQLiteConnection(connectionString, true))
                {
                    sqConn.Open();
                    using (SQLiteCommand command = new SQLiteCommand("select * from TAX", sqConn))
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    TaxInformation tx = new TaxInformation();
                                    tx.id = new int?(int.Parse(reader["ID"].ToString()));
                                    tx.Description = reader["DESCRIPTION"].ToString();
                                    tx.TaxRate = Convert.ToDouble(reader["TAX_RATE"].ToString());
                                    tx.ApplyTo = reader["APPLY_TO"].ToString();
                                    // INCLUDE_TAX is cast directly to bool, and TAX_RATE and
                                    // TAX_AMOUNT are parsed from text, so all three are expected
                                    // to be non-NULL.
                                    tx.includeTax = (bool)reader["INCLUDE_TAX"];
                                    tx.TaxAmount = Convert.ToDouble(reader["TAX_AMOUNT"].ToString());

                                    Tax.Add(tx);
                                }
                            }
                            reader.Close();
                        }
                    }
                }
                return Tax;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetTaxData", "GetTaxData");
                throw ex;
            }
        }
        /// <summary>
        /// Removes every row from the named table, which is quoted by QuoteIdentifier. An empty
        /// table simply deletes nothing. A missing table throws, is tagged and is rethrown. Unlike
        /// PerformCommand, no explicit transaction is opened.
        /// </summary>
        public void DeleteAllFromTable(string tbl)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM " + QuoteIdentifier(tbl), conn))
                    {
                        int rowsUpdated = cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SystemException e)
            {
                e.Data.Add("DeleteAllFromTable", "DeleteAllFromTable");
                throw e;
            }
        }
        #endregion

        #region Sales person methods
        /// <summary>
        /// Writes all seven sales-person columns and returns the new ID. ID is left to SQLite.
        /// </summary>
        public int InsertProjectInfoManagementSQLite(ProjectManagement in_PrjManagement)
        {
            int rowID = 1;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO PROJECT_MANAGEMENT" +
                                                    "('NAME', 'SALES_NUMBER', 'DEPARTMENT', 'PHONE', 'MOBILE', 'EMAIL','CUSTOM') " +
                                                    "VALUES (@_NAME,  @_SALES_NUMBER,  @_DEPARTMENT,  @_PHONE,  @_MOBILE,  @_EMAIL, @_CUSTOM); ");

                cmd.Parameters.AddWithValue("@_NAME", in_PrjManagement.Name);
                cmd.Parameters.AddWithValue("@_SALES_NUMBER", in_PrjManagement.SalesNumber);
                cmd.Parameters.AddWithValue("@_DEPARTMENT", in_PrjManagement.Department);
                cmd.Parameters.AddWithValue("@_PHONE", in_PrjManagement.Phone);
                cmd.Parameters.AddWithValue("@_MOBILE", in_PrjManagement.Mobile);
                cmd.Parameters.AddWithValue("@_EMAIL", in_PrjManagement.Email);
                cmd.Parameters.AddWithValue("@_CUSTOM", in_PrjManagement.Custom);


                string com = cmd.CommandText;
                rowID = (int)PerformCommand(cmd);
            }
            catch (Exception ex)
            {
                ex.Data.Add("InsertProjectInfoManagement", "InsertProjectInfoManagement");
                throw ex;
            }
            return rowID;
        }
        /// <summary>
        /// Deletes every row that matches all three of name, sales number and department exactly. A
        /// NULL stored in any of those columns never equals a parameter, so such rows are not
        /// removed this way. There is no catch, so errors arrive tagged by PerformCommand.
        /// </summary>
        public void DeleteProjectManagementData(string Name, string SalesNumber, string Department)
        {
            int rowID = -1;
            SQLiteCommand cmd = new SQLiteCommand("DELETE FROM PROJECT_MANAGEMENT WHERE Name = @name and SALES_NUMBER = @salesnumber and DEPARTMENT = @department");

            cmd.Parameters.AddWithValue("@name", Name);
            cmd.Parameters.AddWithValue("@salesnumber", SalesNumber);
            cmd.Parameters.AddWithValue("@department", Department);

            string com = cmd.CommandText;
            rowID = (int)PerformCommand(cmd);

        }
        /// <summary>
        /// Overwrites all seven data columns of the row with this ID. A missing ID updates nothing
        /// and raises no error.
        /// </summary>
        public void UpdateProjectManagement(int id, ProjectManagement in_PrjManagement)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand("UPDATE PROJECT_MANAGEMENT SET NAME=@name,SALES_NUMBER=@salesnum," +
                                                        " DEPARTMENT=@department, PHONE=@phone,MOBILE=@mobile,EMAIL=@email,CUSTOM=@custom " +
                                                        " WHERE ID=@Id", conn))
                    {
                        cmd.Parameters.AddWithValue("@Id", id);
                        cmd.Parameters.AddWithValue("@name", in_PrjManagement.Name);
                        cmd.Parameters.AddWithValue("@salesnum", in_PrjManagement.SalesNumber);
                        cmd.Parameters.AddWithValue("@department", in_PrjManagement.Department);
                        cmd.Parameters.AddWithValue("@phone", in_PrjManagement.Phone);
                        cmd.Parameters.AddWithValue("@mobile", in_PrjManagement.Mobile);
                        cmd.Parameters.AddWithValue("@email", in_PrjManagement.Email);
                        cmd.Parameters.AddWithValue("@custom", in_PrjManagement.Custom);
                        int rowsUpdated = cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("UpdateProjectManagement", "UpdateProjectManagement");
                throw ex;
            }
        }

        /// <summary>
        /// Returns one object per row whose NAME equals name exactly, or an empty list when there
        /// is none. Each object carries its ID so it can be passed to UpdateProjectManagement.
        /// </summary>
        public List<ProjectManagement> GetSalesInfoByName(string name)
        {
            List<ProjectManagement> prjManagement = new List<ProjectManagement>();
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    SQLiteCommand command = new SQLiteCommand("select * from PROJECT_MANAGEMENT WHERE NAME=@name;", conn);
                    command.Parameters.AddWithValue("@name", name);
                    SQLiteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        ProjectManagement prj = new ProjectManagement();
                        prj.id = new int?(int.Parse(reader["ID"].ToString()));
                        prj.Name = reader["NAME"].ToString();
                        prj.SalesNumber = reader["SALES_NUMBER"].ToString();
                        prj.Department = reader["DEPARTMENT"].ToString();
                        prj.Phone = reader["PHONE"].ToString();
                        prj.Mobile = reader["MOBILE"].ToString();
                        prj.Email = reader["EMAIL"].ToString();
                        prj.Custom = reader["CUSTOM"].ToString();

                        prjManagement.Add(prj);
                    }
                    reader.Close();
                }
                return prjManagement;
            }
            catch (SystemException ex)
            {

                ex.Data.Add("GetSalesInfoName", "GetSalesInfoName");
                throw ex;
            }
        }

        /// <summary>
        /// Runs the same query as GetSalesInfoByName, but every match overwrites the one object, so
        /// the last row read wins. With no match, the caller gets a fresh ProjectManagement with
        /// none of its fields set here.
        /// </summary>
        public ProjectManagement GetSalesInfoName(string name)
        {
            ProjectManagement prjManagement = new ProjectManagement();
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    SQLiteCommand command = new SQLiteCommand("select * from PROJECT_MANAGEMENT WHERE NAME=@name;", conn);
                    command.Parameters.AddWithValue("@name", name);
                    SQLiteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        prjManagement.id = new int?(int.Parse(reader["ID"].ToString()));
                        prjManagement.Name = reader["NAME"].ToString();
                        prjManagement.SalesNumber = reader["SALES_NUMBER"].ToString();
                        prjManagement.Department = reader["DEPARTMENT"].ToString();
                        prjManagement.Phone = reader["PHONE"].ToString();
                        prjManagement.Mobile = reader["MOBILE"].ToString();
                        prjManagement.Email = reader["EMAIL"].ToString();
                        prjManagement.Custom = reader["CUSTOM"].ToString();
                    }

                    reader.Close();
                }
                return prjManagement;
            }
            catch (SystemException ex)
            {

                ex.Data.Add("GetSalesInfoName", "GetSalesInfoName");
                throw ex;
            }



        }

        /// <summary>
        /// Runs raw SQL text on a new connection inside a ReadCommitted transaction and commits. It
        /// then reads LastInsertRowId from that same connection, because the value belongs to the
        /// connection. The INSERT test is a case-sensitive substring check: text written as "insert
        /// into" returns 0, while any text containing INSERT returns the rowid of the last inserted
        /// row. On failure the transaction is rolled back and the exception is rethrown.
        /// </summary>
        public long PerformCommand(string commandString)
        {
            long rowID = -1;
            try
            {

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))

                {
                    conn.Open();
                    SQLiteTransaction transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    SQLiteCommand cmd = conn.CreateCommand();
                    try
                    {
                        cmd.CommandText = commandString;
                        // ExecuteNonQuery runs every statement in the text, which is how the
                        // drop-and-create pairs and alterCustomSifCodesTable work in a single
                        // call.
                        cmd.ExecuteNonQuery();
                        transaction.Commit();
                        // Any text containing INSERT returns a rowid, whether it is a single-row
                        // insert or a bulk copy. For example, copyCompanyInfoToNewTable gets the
                        // rowid of its last copied company.
                        if (commandString.Contains("INSERT"))
                        {
                            rowID = conn.LastInsertRowId;
                        }
                        else
                        {
                            // Creates, drops, renames and updates report 0, which separates
                            // success from the initial -1.
                            rowID = 0;
                        }
                        conn.Close();
                    }
                    catch (Exception ex)
                    {
                        // Rolling back undoes every statement in the text, so a multi-statement
                        // command such as CreateCODETable leaves the database as it was.
                        transaction.Rollback();
                        ex.Data.Add("PerformCommand", "PerformCommand");
                        throw ex;
                    }
                    finally
                    {
                        // Closing an already closed connection has no effect, so this runs after
                        // both the success and the failure paths.
                        conn.Close();
                        cmd.Dispose();
                        transaction.Dispose();
                    }

                }


                return rowID;
            }
            catch (SystemException ex)
            {

                ex.Data.Add("PerformCommand", "PerformCommand");
                throw ex;

            }

        }

        /// <summary>
        /// Runs the same quoted DELETE as DeleteAllFromTable, with its own tag on failure.
        /// DeleteAllPrintNotes goes through this one.
        /// </summary>
        public void DeleteAllDataFromTable(string dTable)
        {
            try
            {

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM " + QuoteIdentifier(dTable), conn))
                    {
                        int rowsUpdated = cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("DeleteAllDataFromTable", "DeleteAllDataFromTable");
                throw ex;
            }
        }

        public void DeleteAllPrintNotes()
        {
            DeleteAllDataFromTable("PRINT_NOTES");
        }
        /// <summary>
        /// Executes a command that the caller built without a connection. The text is copied and
        /// each parameter cloned onto a new command bound to a fresh connection, so the caller's
        /// command and its parameters are left as they were. A null command returns -1 without
        /// opening anything. Otherwise the result is the new rowid when the text contains INSERT
        /// (case-sensitive), and 0 for any other text.
        /// </summary>
        public long PerformCommand(SQLiteCommand inputCommand)
        {
            long rowID = -1;
            if (inputCommand == null)
            {
                return rowID;
            }
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))

                {
                    conn.Open();
                    SQLiteTransaction transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    SQLiteCommand cmd = conn.CreateCommand();
                    try
                    {
                        cmd.CommandText = inputCommand.CommandText;
                        List<SQLiteParameter> paramList = new List<SQLiteParameter>();
                        // Only items that clone to an SQLiteParameter are carried over to the new
                        // command.
                        foreach (var item in inputCommand.Parameters)
                        {
                            if (item is ICloneable)
                            {
                                if (((ICloneable)item).Clone() is SQLiteParameter itemclone)
                                {
                                    paramList.Add(itemclone);
                                }
                            }
                        }
                        // Parameters are attached before execution, so each placeholder in the
                        // text is bound by name to its cloned value.
                        cmd.Parameters.AddRange(paramList.ToArray());
                        cmd.ExecuteNonQuery();
                        transaction.Commit();

                        // LastInsertRowId is read after the commit, from the connection that ran
                        // the insert.
                        if (cmd.CommandText.Contains("INSERT"))
                        {
                            rowID = conn.LastInsertRowId;
                        }
                        else
                        {
                            rowID = 0;
                        }
                        conn.Close();
                    }
                    catch (Exception)
                    {
                        // The bare throw keeps the original stack. The outer catch then adds the
                        // PerformCommand tag.
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        cmd.Dispose();
                        transaction.Dispose();
                        conn.Close();
                    }

                }


                return rowID;
            }
            catch (SystemException ex)
            {

                ex.Data.Add("PerformCommand", "PerformCommand");
                throw ex;
            }

        }

        /// <summary>
        /// A null or empty type returns -1 without touching the database. Otherwise the new
        /// COMPANYTYPE rowid is returned as an int.
        /// </summary>
        public int InsertCompanyType(string sType)
        {
            int rowID = -1;
            if(string.IsNullOrEmpty(sType) == false)
            {
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO COMPANYTYPE " +
                "('TYPE') " +
                "VALUES (@type ); ");

                cmd.Parameters.AddWithValue("@type", sType);
               
                string com = cmd.CommandText;
                rowID = (int)PerformCommand(cmd);
            }
            return (rowID);


        }
        /// <summary>
        /// The orderType must not be null, since its code and description are read before the
        /// insert runs. There is no catch, so errors arrive tagged by PerformCommand.
        /// </summary>
        public int InsertOrderType(orderType sType)
        {
            int rowID = -1;
            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO ORDERTYPE " +
                "('CODE', 'DESCRIPTION') " +
                "VALUES (@type, @description ); ");

            cmd.Parameters.AddWithValue("@type", sType.code);
            cmd.Parameters.AddWithValue("@description", sType.description);

            string com = cmd.CommandText;
            rowID = (int)PerformCommand(cmd);

            return (rowID);


        }

        /// <summary>
        /// Stores one note text with its print flag and returns the new rowid. PRINT_NOTES has to
        /// exist already.
        /// </summary>
        public int InsertPrintNotes(PrintNotes sNotes)
        {
            int rowID = -1;
            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO PRINT_NOTES " +
                "('NOTES', 'PRINT') " +
                "VALUES (@notes,@print); ");

            cmd.Parameters.AddWithValue("@notes", sNotes.Notes);
            cmd.Parameters.AddWithValue("@print", sNotes.Print);

            string com = cmd.CommandText;
            rowID = (int)PerformCommand(cmd);
            return (rowID);


        }

        #endregion

        #region Import Company Address
        /// <summary>
        /// Reads a whole CSV file into a DataTable of strings. The header line is split on every
        /// comma with no quote handling, while data lines go through SplitCSVLine. Each column is
        /// named after its trimmed header, and a blank first line gives a table with no columns and
        /// no rows. Example: header CODE, COMPANY, CITY and line A1,"North, Ltd" give CODE A1,
        /// COMPANY North, Ltd and an empty CITY.
        /// </summary>
        public static DataTable ConvertCSVtoDataTable(string strFilePath)
        {
            DataTable dt = new DataTable();
            try
            {
                using (StreamReader sr = new StreamReader(strFilePath))
                {
                    string headerLine = sr.ReadLine();
                    if (String.IsNullOrWhiteSpace(headerLine))
                    {
                        return dt;
                    }
                    string[] headers = headerLine.Split(',');
                    foreach (string header in headers)
                    {
                        // Header names must be distinct, because adding a second column with an
                        // existing name makes DataColumnCollection.Add throw. That error is tagged
                        // and rethrown below.
                        dt.Columns.Add(header.Trim());
                    }
                    while (!sr.EndOfStream)
                    {
                        string dataLine = sr.ReadLine();

                        // A blank or whitespace-only data line adds no row, so trailing empty
                        // lines do not turn into empty companies.
                        if (String.IsNullOrWhiteSpace(dataLine))
                        {
                            continue;
                        }
                        string[] rows = SplitCSVLine(dataLine);
                        DataRow dr = dt.NewRow();
                        // Loops over the header count, so missing trailing fields become empty
                        // strings and fields beyond the last header are dropped.
                        for (int i = 0; i < headers.Length; i++)
                        {
                            dr[i] = i < rows.Length ? rows[i].Trim(): "";
                        }
                        dt.Rows.Add(dr);

                    }
                }
            }
            catch (Exception ex)
            {
                ex.Data.Add("ConvertCSVtoDataTable", "ConvertCSVtoDataTable");
                throw ex;
            }

            return dt;
        }

        // Splits one CSV line at its commas, except those inside a quoted field; the quotes around a field
        // are taken off, and a doubled quote inside them stands for one quote.
        private static string[] SplitCSVLine(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool inQuotes = false;
            for (int i = 0; i < line.Length; i++)
            {
                // Inside quotes, two quotes in a row stand for one literal quote, and the index
                // skips the second. For example, "say ""hi""" yields say "hi".
                if (inQuotes && line[i] == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (line[i] == '"' && (inQuotes || field.ToString().Trim().Length == 0))
                {
                    inQuotes = !inQuotes;
                }
                else if (line[i] == ',' && !inQuotes)
                {
                    // A comma outside quotes ends the current field. A comma inside quotes is kept
                    // as text, so "North, Ltd" stays one field.
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(line[i]);
                }
            }
            // The last field is always added, so a line ending in a comma yields a final empty
            // field. For example, a,b, gives three fields.
            fields.Add(field.ToString());
            return fields.ToArray();
        }


        /// <summary>
        /// Builds one CompanyInformation per CSV row, taking each field from the column of the same
        /// name when the file has one and using an empty string otherwise. Each row is then
        /// inserted through InsertCompanyAddressSQLite in its own transaction. The method returns
        /// Yes when at least one row was imported and None for a file without data rows. A failure
        /// part-way leaves the earlier rows in COMPANY, and the error is tagged and rethrown.
        /// </summary>
        public DialogResult ImportCompanyAddressCSV(string csvFile)
        {
            try
            {
                DataTable dt = MasterAddressBook.ConvertCSVtoDataTable(csvFile);
                List<CompanyInformation> companyList = new List<CompanyInformation>();
                DataColumnCollection columns = dt.Columns;
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    CompanyInformation companyAddress = new CompanyInformation();
                    companyAddress.Type = columns.Contains("TYPE") ? dt.Rows[i]["TYPE"].ToString() : "";
                    companyAddress.Code = columns.Contains("CODE") ? dt.Rows[i]["CODE"].ToString() : "";
                    companyAddress.Company = columns.Contains("COMPANY") ? dt.Rows[i]["COMPANY"].ToString() : "";
                    companyAddress.Address1 = columns.Contains("ADDRESS1") ? dt.Rows[i]["ADDRESS1"].ToString() : "";
                    companyAddress.Address2 = columns.Contains("ADDRESS2") ? dt.Rows[i]["ADDRESS2"].ToString() : "";
                    companyAddress.Address3 = columns.Contains("ADDRESS3") ? dt.Rows[i]["ADDRESS3"].ToString() : "";
                    companyAddress.City = columns.Contains("CITY") ? dt.Rows[i]["CITY"].ToString() : "";
                    companyAddress.State = columns.Contains("STATE") ? dt.Rows[i]["STATE"].ToString() : "";
                    companyAddress.Country = columns.Contains("COUNTRY") ? dt.Rows[i]["COUNTRY"].ToString() : "";
                    companyAddress.PostalCode = columns.Contains("POSTALCODE") ? dt.Rows[i]["POSTALCODE"].ToString() : "";
                    companyAddress.ContactName = columns.Contains("CONTACTNAME") ? dt.Rows[i]["CONTACTNAME"].ToString() : "";
                    companyAddress.Phone = columns.Contains("PHONE") ? dt.Rows[i]["PHONE"].ToString() : "";
                    companyAddress.Email = columns.Contains("EMAIL") ? dt.Rows[i]["EMAIL"].ToString() : "";
                    companyAddress.Custom = columns.Contains("CUSTOM") ? dt.Rows[i]["CUSTOM"].ToString() : "";

                    companyList.Add(companyAddress);

                }

                if (companyList.Count > 0)
                {
                    foreach (CompanyInformation iRow in companyList)
                    {
                        // Writes back the rowid that SQLite assigned, so the caller's objects
                        // carry their new IDs.
                        iRow.ID = (int)InsertCompanyAddressSQLite(iRow);
                    }

                    return DialogResult.Yes;

                }
                else
                {
                    return DialogResult.None;
                }
            }
            catch (Exception ex)
            {
                ex.Data.Add("ImportCompanyAddressCSV", "ImportCompanyAddressCSV");
                throw ex;
            }
        }

        /// <summary>
        /// in_connection is a full connection string to another database. Its COMPANY rows are read
        /// with GetAllCompanyInfo and inserted into this instance's database, and each object's ID
        /// is replaced by its new rowid here. There is no catch, so failures arrive tagged by the
        /// inner methods. The result is Yes when the source had any rows and None otherwise.
        /// </summary>
        public DialogResult ImportCompanyAddressTable(string in_connection)
        {
            List<CompanyInformation> companyList = GetAllCompanyInfo(in_connection);

            if (companyList.Count > 0)
            {
                foreach (CompanyInformation iRow in companyList)
                {
                    iRow.ID = (int)InsertCompanyAddressSQLite(iRow);
                }

                return DialogResult.Yes;

            }
            else
            {
                return DialogResult.None;
            }

        }

        /// <summary>
        /// Reads a text file of key=value lines in which each Company= line starts a new company
        /// and the lines after it fill that company in. [Company] lines, blank lines and lines
        /// without = are ignored, and unknown keys are skipped. Zip maps to PostalCode and Name to
        /// ContactName, while Type is never set from the file. A missing file, or any error while
        /// reading or inserting, gives None; companies already inserted before the error stay in
        /// COMPANY.
        /// </summary>
        public DialogResult ImportPSCIF(string psCIFName, ToolStripProgressBar progressbar = null)
        {
            // Make sure it exists

            if (System.IO.File.Exists(psCIFName) == true)
            {
                try
                {
                    System.IO.StreamReader sr = new System.IO.StreamReader(psCIFName);
                    string line;
                    string fieldName = "";
                    string fieldValue = "";


                    List<CompanyInformation> companyList = new List<CompanyInformation>();
                    // Stays at -1 until the first Company= line. A field line before that one
                    // would index position -1, which throws and ends in the catch below with None.
                    int listPos = -1;

                    while (sr.Peek() != -1)  // Stop when at end of file
                    {
                        // Only the whole line is trimmed. The key keeps any spaces before =, so
                        // "Code = A1" has the key "Code " and matches no case.
                        line = sr.ReadLine().Trim();

                        if (line.Length > 0)
                        {
                            if (line != "[Company]")
                            {

                                if (line.Contains("="))
                                {

                                    // Splits at the first =, so Email=a=b gives the key Email and
                                    // the value a=b.
                                    int charPos = line.IndexOf("=");
                                    fieldName = line.Substring(0, charPos);
                                    fieldValue = line.Substring(charPos + 1);
                                    switch (fieldName)
                                    {
                                        // Each Company= line appends a new record and moves
                                        // listPos to it. The field lines that follow fill that
                                        // record until the next Company= line.
                                        case "Company":

                                            CompanyInformation newComp = new CompanyInformation();
                                            companyList.Add(newComp);
                                            listPos++;

                                            companyList[listPos].Company = fieldValue;
                                            break;
                                        case "Code":
                                            companyList[listPos].Code = fieldValue;
                                            break;
                                        case "City":
                                            companyList[listPos].City = fieldValue;
                                            break;
                                        case "State":
                                            companyList[listPos].State = fieldValue;
                                            break;
                                        case "Address1":
                                            companyList[listPos].Address1 = fieldValue;
                                            break;
                                        case "Address2":
                                            companyList[listPos].Address2 = fieldValue;
                                            break;
                                        case "Address3":
                                            companyList[listPos].Address3 = fieldValue;
                                            break;
                                        case "Zip":
                                            companyList[listPos].PostalCode = fieldValue;
                                            break;
                                        case "Country":
                                            companyList[listPos].Country = fieldValue;
                                            break;
                                        case "Name":
                                            companyList[listPos].ContactName = fieldValue;
                                            break;
                                        case "Phone":
                                            companyList[listPos].Phone = fieldValue;
                                            break;
                                        case "Email":
                                            companyList[listPos].Email = fieldValue;
                                            break;
                                        case "Custom":
                                            companyList[listPos].Custom = fieldValue;
                                            break;
                                        default:

                                            break;

                                    }

                                }

                            }

                        }

                    }
                    //IF THE LIST HAS DATA
                    if (companyList.Count > 0)
                    {
                        // Each company is inserted in its own transaction through
                        // InsertCompanyAddressSQLite, and its new ID is stored back on the object.
                        foreach (CompanyInformation iRow in companyList)
                        {
                            iRow.ID = (int)InsertCompanyAddressSQLite(iRow);
                        }

                        return DialogResult.Yes;

                    }
                    else
                    {
                        return DialogResult.None;
                    }
                }
                catch (Exception ex)
                {
                    ex.Data.Add("ImportPSCIF", "ImportPSCIF");
                    // The error is tagged but not rethrown, so the caller sees None, the same
                    // result as a file with no companies.
                    return DialogResult.None;
                }

            }
            return DialogResult.None;
        }

        /// <summary>
        /// Runs the same INSERT as InsertCompanyAddressSQLite and differs only in parameter names
        /// and the tag added on failure. ID is assigned by SQLite, and the new rowid is returned as
        /// an int.
        /// </summary>
        public int InsertCompanyAddress(CompanyInformation in_company)
        {
            int rowID = 1;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO COMPANY " +
                                                                        "(  'TYPE','CODE',  'COMPANY', 'ADDRESS1', 'ADDRESS2','ADDRESS3','CITY', 'STATE', 'COUNTRY', 'POSTALCODE', 'CONTACTNAME', 'PHONE', 'EMAIL','CUSTOM' )" +
                                                                        "VALUES (@type, @code,  @company, @address1,@address2,@address3," +
                                                                        "@city, @state, @country, @postalcode, @contactname, @phone, @email, @custom); ");

                cmd.Parameters.AddWithValue("@type", in_company.Type);
                cmd.Parameters.AddWithValue("@code", in_company.Code);
                cmd.Parameters.AddWithValue("@company", in_company.Company);
                cmd.Parameters.AddWithValue("@address1", in_company.Address1);
                cmd.Parameters.AddWithValue("@address2", in_company.Address2);
                cmd.Parameters.AddWithValue("@address3", in_company.Address3);
                cmd.Parameters.AddWithValue("@city", in_company.City);
                cmd.Parameters.AddWithValue("@state", in_company.State);
                cmd.Parameters.AddWithValue("@country", in_company.Country);
                cmd.Parameters.AddWithValue("@postalcode", in_company.PostalCode);
                cmd.Parameters.AddWithValue("@contactname", in_company.ContactName);
                cmd.Parameters.AddWithValue("@phone", in_company.Phone);
                cmd.Parameters.AddWithValue("@email", in_company.Email);
                cmd.Parameters.AddWithValue("@custom", in_company.Custom);


                string com = cmd.CommandText;
                rowID = (int)PerformCommand(cmd);
            }
            catch (SystemException e)
            {
                e.Data.Add("InsertCompanyAddress", "InsertCompanyAddress");
                throw e;
            }
            return rowID;
        }


        /// <summary>
        /// Writes the fourteen data columns of one company and returns its new rowid. The three
        /// import methods use this for every row they read.
        /// </summary>
        public int InsertCompanyAddressSQLite(CompanyInformation in_company)
        {
            int rowID = 1;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO COMPANY" +
                                                                        "(  'TYPE', 'CODE', 'COMPANY'," +
                                                                        "'ADDRESS1','ADDRESS2','ADDRESS3', 'CITY', 'STATE', 'COUNTRY'," +
                                                                        "'POSTALCODE', 'CONTACTNAME', 'PHONE', 'EMAIL','CUSTOM') " +
                                                                        " VALUES( @Type, @Code, @Company," +
                                                                        "                      @Address1, @Address2, @Address3, @City,@State,@Country,@PostalCode,@ContactName, @Phone,@Email,@Custom); ");

                cmd.Parameters.AddWithValue("@Type", in_company.Type);
                cmd.Parameters.AddWithValue("@Code", in_company.Code);
                cmd.Parameters.AddWithValue("@Company", in_company.Company);
                cmd.Parameters.AddWithValue("@Address1", in_company.Address1);
                cmd.Parameters.AddWithValue("@Address2", in_company.Address2);
                cmd.Parameters.AddWithValue("@Address3", in_company.Address3);
                cmd.Parameters.AddWithValue("@City", in_company.City);
                cmd.Parameters.AddWithValue("@State", in_company.State);
                cmd.Parameters.AddWithValue("@Country", in_company.Country);
                cmd.Parameters.AddWithValue("@PostalCode", in_company.PostalCode);
                cmd.Parameters.AddWithValue("@ContactName", in_company.ContactName);
                cmd.Parameters.AddWithValue("@Phone", in_company.Phone);
                cmd.Parameters.AddWithValue("@Email", in_company.Email);
                cmd.Parameters.AddWithValue("@Custom", in_company.Custom);


                string com = cmd.CommandText;
                rowID = (int)PerformCommand(cmd);
            }
            catch (SystemException e)
            {
                e.Data.Add("InsertCompanyAddressSQLite", "InsertCompanyAddressSQLite");
                throw e;
            }
            return rowID;
        }



        #endregion

        #region Import Custom Code
        /// <summary>
        /// Some properties go to columns with different names: CreationDate into DateLastSaved,
        /// ModificationDate into TimeLastSaved, and LockedList into LockedListPrice.
        /// GetCustomSIFCodes reads them back the same way. ID is left to SQLite, and the new rowid
        /// is returned.
        /// </summary>
        public int InsertCustomSIFCodes(CustomSIFCodes customSifCodes)
        {
            int rowID = 1;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO CUSTOMSIFCODES " +
                                                                        "( " +
                                                                        "'Profile', " +
                                                                        "'Validation', " +
                                                                        "'FileTitle' , " +
                                                                        "'DateLastSaved'," +
                                                                        "'TimeLastSaved', " +
                                                                        "'ProjectTime', " +
                                                                        "'NumberOFITems', " +
                                                                        "'Language', " +
                                                                        "'Currency', " +
                                                                        "'UnitOfMeasure'," +
                                                                        " 'UnitOfVolume'," +
                                                                        " 'UnitOfArea'," +
                                                                        " 'UnitOFWeight'," +
                                                                        " 'TotalListPrice'," +
                                                                        " 'TotalPurchasePrice'," +
                                                                        "'TotalSellPrice'," +
                                                                        "'MFG'," +
                                                                        "'PartNumber'," +
                                                                        "'Qty'," +
                                                                        "'PartClass'," +
                                                                        "'Tag1'," +
                                                                        "'Tag2'," +
                                                                        "'Tag3'," +
                                                                        "'Tag4'," +
                                                                        "'Tag5'," +
                                                                        "'PartDescription'," +
                                                                        "'PartDescriptionExt'," +
                                                                        "'ModelDescription'," +
                                                                        "'PartDescriptionExp'," +
                                                                        "'UnitList'," +
                                                                        "'DealerNet'," +
                                                                        "'CustomerPercent'," +
                                                                        "'UnitCustomer'," +
                                                                        "'DealerPercent'," +
                                                                        "'UnitDealer'," +
                                                                        "'Weight'," +
                                                                        "'Volume'," +
                                                                        "'OptionCodes'," +
                                                                        "'OptionDescriptions'," +
                                                                        "'NoteName'," +
                                                                        "'NoteDescriptions'," +
                                                                        "'Taxable'," +
                                                                        "'Zone'," +
                                                                        "'ImageFileName'," +
                                                                        " 'OK'," +
                                                                        "'GenericCode'," +
                                                                        "'TypePath'," +
                                                                        "'TOCIndex'," +
                                                                        "'EnterpriseCode'," +
                                                                        "'EnterpriseDescription'," +
                                                                        "'SpecialNumber'," +
                                                                        "'SifNote'," +
                                                                        "'ReportNote'," +
                                                                        "'OptionPrice'," +
                                                                        "'LockedListPrice'," +
                                                                        "'OptionTableReference'," +
                                                                        "'OptionPrompt'," +
                                                                        "'SubOptionGroup'," +
                                                                        "'KeyNumber'" +
                                                                        " ) VALUES( " +
                                                                        "@_Profile, " +
                                                                        "@_Validation, " +
                                                                        "@_FileTitle , " +
                                                                        "@_DateLastSaved," +
                                                                        "@_TimeLastSaved, " +
                                                                        "@_ProjectTime, " +
                                                                        "@_NumberOFITems, " +
                                                                        "@_Language, " +
                                                                        "@_Currency, " +
                                                                        "@_UnitOfMeasure," +
                                                                        " @_UnitOfVolume," +
                                                                        " @_UnitOfArea," +
                                                                        " @_UnitOFWeight," +
                                                                        " @_TotalListPrice," +
                                                                        " @_TotalPurchasePrice," +
                                                                        "@_TotalSellPrice," +
                                                                        "@_MFG," +
                                                                        "@_PartNumber," +
                                                                        "@_Qty," +
                                                                        "@_PartClass," +
                                                                        "@_Tag1," +
                                                                        "@_Tag2," +
                                                                        "@_Tag3," +
                                                                        "@_Tag4," +
                                                                        "@_Tag5," +
                                                                        "@_PartDescription," +
                                                                        "@_PartDescriptionExt," +
                                                                        "@_ModelDescription," +
                                                                        "@_PartDescriptionExp," +
                                                                        "@_UnitList," +
                                                                        "@_DealerNet," +
                                                                        "@_CustomerPercent," +
                                                                        "@_UnitCustomer," +
                                                                        "@_DealerPercent," +
                                                                        "@_UnitDealer," +
                                                                        "@_Weight," +
                                                                        "@_Volume," +
                                                                        "@_OptionCodes," +
                                                                        "@_OptionDescriptions," +
                                                                        "@_NoteName," +
                                                                        "@_NoteDescriptions," +
                                                                        "@_Taxable," +
                                                                        "@_Zone," +
                                                                        "@_ImageFileName," +
                                                                        " @_OK," +
                                                                        "@_GenericCode," +
                                                                        "@_TypePath," +
                                                                        "@_TOCIndex," +
                                                                        "@_EnterpriseCode," +
                                                                        "@_EnterpriseDescription," +
                                                                        "@_SpecialNumber," +
                                                                        "@_SifNote," +
                                                                        "@_ReportNote," +
                                                                        "@_OptionPrice," +
                                                                        "@_LockedListPrice," +
                                                                        "@_OptionTableReference," +
                                                                        "@_OptionPrompt," +
                                                                        "@_SubOptionGroup," +
                                                                        "@_KeyNumber" +
                                                                        "); ");

                cmd.Parameters.AddWithValue("@_Profile", customSifCodes.Profile);
                cmd.Parameters.AddWithValue("@_Validation", customSifCodes.Validation);
                cmd.Parameters.AddWithValue("@_FileTitle", customSifCodes.FileTitle);
                cmd.Parameters.AddWithValue("@_DateLastSaved", customSifCodes.CreationDate);
                cmd.Parameters.AddWithValue("@_TimeLastSaved", customSifCodes.ModificationDate);
                cmd.Parameters.AddWithValue("@_ProjectTime", customSifCodes.ProjectTime);
                cmd.Parameters.AddWithValue("@_NumberOFITems", customSifCodes.NumberOFITems);
                cmd.Parameters.AddWithValue("@_Language", customSifCodes.Language);
                cmd.Parameters.AddWithValue("@_Currency", customSifCodes.Currency);
                cmd.Parameters.AddWithValue("@_UnitOfMeasure", customSifCodes.UnitOfMeasure);
                cmd.Parameters.AddWithValue("@_UnitOfVolume", customSifCodes.UnitOfVolume);
                cmd.Parameters.AddWithValue("@_UnitOfArea", customSifCodes.UnitOfArea);
                cmd.Parameters.AddWithValue("@_UnitOFWeight", customSifCodes.UnitOFWeight);
                cmd.Parameters.AddWithValue("@_TotalListPrice", customSifCodes.TotalListPrice);
                cmd.Parameters.AddWithValue("@_TotalPurchasePrice", customSifCodes.TotalPurchasePrice);
                cmd.Parameters.AddWithValue("@_TotalSellPrice", customSifCodes.TotalSellPrice);
                cmd.Parameters.AddWithValue("@_MFG", customSifCodes.MFG);
                cmd.Parameters.AddWithValue("@_PartNumber", customSifCodes.PartNumber);
                cmd.Parameters.AddWithValue("@_Qty", customSifCodes.Qty);
                cmd.Parameters.AddWithValue("@_PartClass", customSifCodes.PartClass);
                cmd.Parameters.AddWithValue("@_Tag1", customSifCodes.Tag1);
                cmd.Parameters.AddWithValue("@_Tag2", customSifCodes.Tag2);
                cmd.Parameters.AddWithValue("@_Tag3", customSifCodes.Tag3);
                cmd.Parameters.AddWithValue("@_Tag4", customSifCodes.Tag4);
                cmd.Parameters.AddWithValue("@_Tag5", customSifCodes.Tag5);
                cmd.Parameters.AddWithValue("@_PartDescription", customSifCodes.PartDescription);
                cmd.Parameters.AddWithValue("@_PartDescriptionExt", customSifCodes.PartDescriptionExt);
                cmd.Parameters.AddWithValue("@_ModelDescription", customSifCodes.ModelDescription);
                cmd.Parameters.AddWithValue("@_PartDescriptionExp", customSifCodes.PartDescriptionExp);
                cmd.Parameters.AddWithValue("@_UnitList", customSifCodes.UnitList);
                cmd.Parameters.AddWithValue("@_DealerNet", customSifCodes.DealerNet);
                cmd.Parameters.AddWithValue("@_CustomerPercent", customSifCodes.CustomerPercent);
                cmd.Parameters.AddWithValue("@_UnitCustomer", customSifCodes.UnitCustomer);
                cmd.Parameters.AddWithValue("@_DealerPercent", customSifCodes.DealerPercent);
                cmd.Parameters.AddWithValue("@_UnitDealer", customSifCodes.UnitDealer);
                cmd.Parameters.AddWithValue("@_Weight", customSifCodes.Weight);
                cmd.Parameters.AddWithValue("@_Volume", customSifCodes.Volume);
                cmd.Parameters.AddWithValue("@_OptionCodes", customSifCodes.OptionCodes);
                cmd.Parameters.AddWithValue("@_OptionDescriptions", customSifCodes.OptionDescriptions);
                cmd.Parameters.AddWithValue("@_NoteName", customSifCodes.NoteName);
                cmd.Parameters.AddWithValue("@_NoteDescriptions", customSifCodes.NoteDescriptions);
                cmd.Parameters.AddWithValue("@_Taxable", customSifCodes.Taxable);
                cmd.Parameters.AddWithValue("@_Zone", customSifCodes.Zone);
                cmd.Parameters.AddWithValue("@_ImageFileName", customSifCodes.ImageFileName);
                cmd.Parameters.AddWithValue("@_OK", customSifCodes.OK);
                cmd.Parameters.AddWithValue("@_GenericCode", customSifCodes.GenericCode);
                cmd.Parameters.AddWithValue("@_TypePath", customSifCodes.TypePath);
                cmd.Parameters.AddWithValue("@_TOCIndex", customSifCodes.TOCIndex);
                cmd.Parameters.AddWithValue("@_EnterpriseCode", customSifCodes.EnterpriseCode);
                cmd.Parameters.AddWithValue("@_EnterpriseDescription", customSifCodes.EnterpriseDescription);
                cmd.Parameters.AddWithValue("@_SpecialNumber", customSifCodes.SpecialNumber);
                cmd.Parameters.AddWithValue("@_SifNote", customSifCodes.SifNote);
                cmd.Parameters.AddWithValue("@_ReportNote", customSifCodes.ReportNote);
                cmd.Parameters.AddWithValue("@_OptionPrice", customSifCodes.OptionPrice);
                cmd.Parameters.AddWithValue("@_LockedListPrice", customSifCodes.LockedList);
                cmd.Parameters.AddWithValue("@_OptionTableReference", customSifCodes.OptionTableReference);
                cmd.Parameters.AddWithValue("@_OptionPrompt", customSifCodes.OptionPrompt);
                cmd.Parameters.AddWithValue("@_SubOptionGroup", customSifCodes.SubOptionGroup);
                cmd.Parameters.AddWithValue("@_KeyNumber", customSifCodes.KeyNumber);
                string com = cmd.CommandText;
                rowID = (int)PerformCommand(cmd);
            }
            catch (SystemException e)
            {
                e.Data.Add("InsertCustomSIFCodes", "InsertCustomSIFCodes");
                throw e;
            }
            return rowID;
        }



        /// <summary>
        /// Overwrites every column of each row whose Profile equals pf. Profile is written with pf,
        /// the same value it was matched on, so customSifCodes.Profile is ignored and a profile
        /// cannot be renamed here. If no row matches, nothing changes.
        /// </summary>
        public void UpdateCustomSIFCodes(string pf, CustomSIFCodes customSifCodes)
        {
            try
            {

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))

                {


                    conn.Open();
                    using (var cmd = new SQLiteCommand(
                        "UPDATE CUSTOMSIFCODES SET " +
                                                    "Profile = @pf, " +
                                                    "Validation =@vd, " +
                                                    "FileTitle=@st , " +
                                                    "DateLastSaved=@dt," +
                                                    "TimeLastSaved=@tm, " +
                                                    "ProjectTime=@pt, " +
                                                    "NumberOFITems=@nr, " +
                                                    "Language=@la, " +
                                                    "Currency=@cu, " +
                                                    "UnitOfMeasure=@um, " +
                                                    "UnitOfVolume=@uv, " +
                                                    "UnitOfArea=@ua,  " +
                                                    "UnitOFWeight=@uw,  " +
                                                    "TotalListPrice=@tl,  " +
                                                    "TotalPurchasePrice=@tp, " +
                                                    "TotalSellPrice=@ts, " +
                                                    "MFG=@mc, PartNumber=@pn, " +
                                                    "Qty=@qt, " +
                                                    "PartClass=@pc, " +
                                                    "Tag1=@t1, " +
                                                    "Tag2=@t2, " +
                                                    "Tag3=@t3, " +
                                                    "Tag4=@t4, " +
                                                    "Tag5=@t5, " +
                                                    "PartDescription=@pd, " +
                                                    "PartDescriptionExt=@pe, " +
                                                    "ModelDescription=@md, " +
                                                    "PartDescriptionExp=@ed, " +
                                                    "UnitList=@pl, " +
                                                    "DealerNet=@dp," +
                                                    "CustomerPercent=@sminus, " +
                                                    "UnitCustomer=@sp, " +
                                                    "DealerPercent=@ppcnt, " +
                                                    "UnitDealer=@bp, " +
                                                    "Weight=@wt, " +
                                                    "Volume=@vo," +
                                                    "OptionCodes=@on, " +
                                                    "OptionDescriptions=@od, " +
                                                    "NoteName=@an, " +
                                                    "NoteDescriptions=@ad, " +
                                                    "Taxable=@ta, " +
                                                    "Zone=@pz, " +
                                                    "ImageFileName=@im,  " +
                                                    "OK=@ok, " +
                                                    "GenericCode=@gc, " +
                                                    "TypePath=@tk, " +
                                                    "TOCIndex=@tc," +
                                                    "EnterpriseCode=@ec," +
                                                    "EnterpriseDescription=@de, " +
                                                    "SpecialNumber=@sn, " +
                                                    "SifNote=@nl, " +
                                                    "ReportNote=@ne," +
                                                    "OptionPrice=@ol, " +
                                                    "LockedListPrice=@ll , " +
                                                    " OptionTableReference =@po, " +
                                                    " OptionPrompt=@og , " +
                                                    "SubOptionGroup =@gx, " +
                                                    " KeyNumber=@kw " +

                                                  "  WHERE Profile = @pf", conn))
                    {


                        // @pf appears twice in the statement, once in SET and once in WHERE, and
                        // both uses take this one value.
                        cmd.Parameters.AddWithValue("@pf", pf);
                        cmd.Parameters.AddWithValue("@vd", customSifCodes.Validation);
                        cmd.Parameters.AddWithValue("@st", customSifCodes.FileTitle);
                        cmd.Parameters.AddWithValue("@dt", customSifCodes.CreationDate);
                        cmd.Parameters.AddWithValue("@tm", customSifCodes.ModificationDate);
                        cmd.Parameters.AddWithValue("@pt", customSifCodes.ProjectTime);
                        cmd.Parameters.AddWithValue("@nr", customSifCodes.NumberOFITems);
                        cmd.Parameters.AddWithValue("@la", customSifCodes.Language);
                        cmd.Parameters.AddWithValue("@cu", customSifCodes.Currency);
                        cmd.Parameters.AddWithValue("@um", customSifCodes.UnitOfMeasure);
                        cmd.Parameters.AddWithValue("@uv", customSifCodes.UnitOfVolume);
                        cmd.Parameters.AddWithValue("@ua", customSifCodes.UnitOfArea);
                        cmd.Parameters.AddWithValue("@uw", customSifCodes.UnitOFWeight);
                        cmd.Parameters.AddWithValue("@tl", customSifCodes.TotalListPrice);
                        cmd.Parameters.AddWithValue("@tp", customSifCodes.TotalPurchasePrice);
                        cmd.Parameters.AddWithValue("@ts", customSifCodes.TotalSellPrice);
                        cmd.Parameters.AddWithValue("@mc", customSifCodes.MFG);
                        cmd.Parameters.AddWithValue("@pn", customSifCodes.PartNumber);
                        cmd.Parameters.AddWithValue("@qt", customSifCodes.Qty);
                        cmd.Parameters.AddWithValue("@pc", customSifCodes.PartClass);
                        cmd.Parameters.AddWithValue("@t1", customSifCodes.Tag1);
                        cmd.Parameters.AddWithValue("@t2", customSifCodes.Tag2);
                        cmd.Parameters.AddWithValue("@t3", customSifCodes.Tag3);
                        cmd.Parameters.AddWithValue("@t4", customSifCodes.Tag4);
                        cmd.Parameters.AddWithValue("@t5", customSifCodes.Tag5);
                        cmd.Parameters.AddWithValue("@pd", customSifCodes.PartDescription);
                        cmd.Parameters.AddWithValue("@pe", customSifCodes.PartDescriptionExt);
                        cmd.Parameters.AddWithValue("@md", customSifCodes.ModelDescription);
                        cmd.Parameters.AddWithValue("@ed", customSifCodes.PartDescriptionExp);
                        cmd.Parameters.AddWithValue("@pl", customSifCodes.UnitList);
                        cmd.Parameters.AddWithValue("@dp", customSifCodes.DealerNet);
                        cmd.Parameters.AddWithValue("@sminus", customSifCodes.CustomerPercent);
                        cmd.Parameters.AddWithValue("@sp", customSifCodes.UnitCustomer);
                        cmd.Parameters.AddWithValue("@ppcnt", customSifCodes.DealerPercent);
                        cmd.Parameters.AddWithValue("@bp", customSifCodes.UnitDealer);
                        cmd.Parameters.AddWithValue("@wt", customSifCodes.Weight);
                        cmd.Parameters.AddWithValue("@vo", customSifCodes.Volume);
                        cmd.Parameters.AddWithValue("@on", customSifCodes.OptionCodes);
                        cmd.Parameters.AddWithValue("@od", customSifCodes.OptionDescriptions);
                        cmd.Parameters.AddWithValue("@an", customSifCodes.NoteName);
                        cmd.Parameters.AddWithValue("@ad", customSifCodes.NoteDescriptions);
                        cmd.Parameters.AddWithValue("@ta", customSifCodes.Taxable);
                        cmd.Parameters.AddWithValue("@pz", customSifCodes.Zone);
                        cmd.Parameters.AddWithValue("@im", customSifCodes.ImageFileName);
                        cmd.Parameters.AddWithValue("@ok", customSifCodes.OK);
                        cmd.Parameters.AddWithValue("@gc", customSifCodes.GenericCode);
                        cmd.Parameters.AddWithValue("@tk", customSifCodes.TypePath);
                        cmd.Parameters.AddWithValue("@tc", customSifCodes.TOCIndex);
                        cmd.Parameters.AddWithValue("@ec", customSifCodes.EnterpriseCode);
                        cmd.Parameters.AddWithValue("@de", customSifCodes.EnterpriseDescription);
                        cmd.Parameters.AddWithValue("@sn", customSifCodes.SpecialNumber);
                        cmd.Parameters.AddWithValue("@nl", customSifCodes.SifNote);
                        cmd.Parameters.AddWithValue("@ne", customSifCodes.ReportNote);
                        cmd.Parameters.AddWithValue("@ol", customSifCodes.OptionPrice);
                        cmd.Parameters.AddWithValue("@ll", customSifCodes.LockedList);
                        cmd.Parameters.AddWithValue("@po", customSifCodes.OptionTableReference);
                        cmd.Parameters.AddWithValue("@og", customSifCodes.OptionPrompt);
                        cmd.Parameters.AddWithValue("@gx", customSifCodes.SubOptionGroup);
                        cmd.Parameters.AddWithValue("@kw", customSifCodes.KeyNumber);


                        int rowsUpdated = cmd.ExecuteNonQuery();
                    }
                }

            }
            catch (SystemException ex)
            {
                ex.Data.Add("UpdateCustomSIFCodes", "UpdateCustomSIFCodes");
                throw ex;
            }
        }
        /// <summary>
        /// Deletes every row whose Profile equals the given name exactly. GetCustomSIFCodes, by
        /// contrast, first narrows its results with a LIKE search.
        /// </summary>
        public void DeleteCustomProfile(string in_profileName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    string whereString = "= @profile ";

                    string deleteCustomSIF = "DELETE FROM CUSTOMSIFCODES WHERE Profile " + whereString + " ;";

                    using (SQLiteCommand cmd = new SQLiteCommand(deleteCustomSIF, conn))
                    {
                        cmd.Parameters.AddWithValue("@profile", in_profileName);
                        int rowsUpdated = cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("DeleteCustomProfile", "DeleteCustomProfile");
                throw ex;
            }
        }

        /// <summary>
        /// Deletes by name, not by ID, so every COMPANY row that carries exactly this name is
        /// removed, whatever its ID.
        /// </summary>
        public void DeleteCompany(string in_companyName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    string whereString = "= @company ";

                    string deleteCompany = "DELETE FROM COMPANY WHERE COMPANY " + whereString + " ;";

                    using (SQLiteCommand cmd = new SQLiteCommand(deleteCompany, conn))
                    {
                        cmd.Parameters.AddWithValue("@company", in_companyName);
                        int rowsUpdated = cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("DeleteCompany", "DeleteCompany");
                throw ex;
            }
        }

        /// <summary>
        /// Rewrites all fourteen data columns of the row with this ID, including COMPANY, so this
        /// overload can rename a company. A missing ID changes nothing.
        /// </summary>
        public void UpdateCompanyAddress(int id, CompanyInformation in_company)
        {
            try
            {

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))

                {


                    conn.Open();
                    using (var cmd = new SQLiteCommand("UPDATE COMPANY SET TYPE =@type, CODE=@code,  COMPANY=@Company, ADDRESS1=@Address1,ADDRESS2=@Address2,ADDRESS3=@Address3, " +
                        "CITY=@city, STATE=@state, COUNTRY=@country, POSTALCODE=@zip, CONTACTNAME=@name, PHONE=@phone, EMAIL=@email, CUSTOM=@custom " +
                        "WHERE ID=@Id", conn))
                    {


                        cmd.Parameters.AddWithValue("@Id", id);
                        cmd.Parameters.AddWithValue("@type", in_company.Type);
                        cmd.Parameters.AddWithValue("@code", in_company.Code);
                        cmd.Parameters.AddWithValue("@Company", in_company.Company);
                        cmd.Parameters.AddWithValue("@Address1", in_company.Address1);
                        cmd.Parameters.AddWithValue("@Address2", in_company.Address2);
                        cmd.Parameters.AddWithValue("@Address3", in_company.Address3);
                        cmd.Parameters.AddWithValue("@city", in_company.City);
                        cmd.Parameters.AddWithValue("@state", in_company.State);
                        cmd.Parameters.AddWithValue("@country", in_company.Country);
                        cmd.Parameters.AddWithValue("@zip", in_company.PostalCode);
                        cmd.Parameters.AddWithValue("@name", in_company.ContactName);
                        cmd.Parameters.AddWithValue("@phone", in_company.Phone);
                        cmd.Parameters.AddWithValue("@email", in_company.Email);
                        cmd.Parameters.AddWithValue("@custom", in_company.Custom);

                        int rowsUpdated = cmd.ExecuteNonQuery();
                    }
                }

            }
            catch (SystemException ex)
            {
                ex.Data.Add("UpdateCompanyAddress", "UpdateCompanyAddress");
                throw ex;
            }
        }
        public void UpdateCompanyAddress(CompanyInformation in_company)
        {
            try
            {

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))

                {


                    conn.Open();
                    using (var cmd = new SQLiteCommand("UPDATE COMPANY SET TYPE =@type, CODE=@code,  COMPANY=@Company, ADDRESS1=@Address1,ADDRESS2=@Address2,ADDRESS3=@Address3, " +
                        "CITY=@city, STATE=@state, COUNTRY=@country, POSTALCODE=@zip, CONTACTNAME=@name, PHONE=@phone, EMAIL=@email, CUSTOM=@custom " +
                        "WHERE COMPANY=@Company and " + "ID=" + in_company.ID.ToString(), conn))
                    {


                        cmd.Parameters.AddWithValue("@type", in_company.Type);
                        cmd.Parameters.AddWithValue("@code", in_company.Code);
                        cmd.Parameters.AddWithValue("@Company", in_company.Company);
                        cmd.Parameters.AddWithValue("@Address1", in_company.Address1);
                        cmd.Parameters.AddWithValue("@Address2", in_company.Address2);
                        cmd.Parameters.AddWithValue("@Address3", in_company.Address3);
                        cmd.Parameters.AddWithValue("@city", in_company.City);
                        cmd.Parameters.AddWithValue("@state", in_company.State);
                        cmd.Parameters.AddWithValue("@country", in_company.Country);
                        cmd.Parameters.AddWithValue("@zip", in_company.PostalCode);
                        cmd.Parameters.AddWithValue("@name", in_company.ContactName);
                        cmd.Parameters.AddWithValue("@phone", in_company.Phone);
                        cmd.Parameters.AddWithValue("@email", in_company.Email);
                        cmd.Parameters.AddWithValue("@custom", in_company.Custom);

                        int rowsUpdated = cmd.ExecuteNonQuery();
                    }
                }

            }
            catch (SystemException ex)
            {
                ex.Data.Add("UpdateCompanyAddress", "UpdateCompanyAddress");
                throw ex;
            }
        }
        /// <summary>
        /// Overwrites all six label texts of the row with this ID. ID 1 is the row the constructor
        /// seeds and the one ReadAllCustomerLabels reads.
        /// </summary>
        public void UpdateDealerCustomerLabel(int id, DealerCustomerLabel in_CustDealerLbl)
        {
            try
            {

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))

                {


                    conn.Open();
                    using (var cmd = new SQLiteCommand("UPDATE DEALER_CUSTOMER_LABEL SET " +
                        "CUSTOMER_CUSTOM1LBL= @cust1, " +
                        "CUSTOMER_CUSTOM2LBL = @cust2, " +
                        "CUSTOMER_CUSTOM3LBL=@cust3, " +
                        "DEALER_CUSTOM1LBL=@dealer1, " +
                        "DEALER_CUSTOM2LBL=@dealer2, " +
                        "DEALER_CUSTOM3LBL=@dealer3 " + "WHERE ID=@Id", conn))
                    {


                        cmd.Parameters.AddWithValue("@Id", id);
                        cmd.Parameters.AddWithValue("@cust1", in_CustDealerLbl.CustomerCustom1LBL);
                        cmd.Parameters.AddWithValue("@cust2", in_CustDealerLbl.CustomerCustom2LBL);
                        cmd.Parameters.AddWithValue("@cust3", in_CustDealerLbl.CustomerCustom3LBL);
                        cmd.Parameters.AddWithValue("@dealer1", in_CustDealerLbl.DealerCustom1LBL);
                        cmd.Parameters.AddWithValue("@dealer2", in_CustDealerLbl.DealerCustom2LBL);
                        cmd.Parameters.AddWithValue("@dealer3", in_CustDealerLbl.DealerCustom3LBL);
                        int rowsUpdated = cmd.ExecuteNonQuery();
                    }
                }

            }
            catch (SystemException ex)
            {
                ex.Data.Add("UpdateDealerCustomerLabel", "UpdateDealerCustomerLabel");
                throw ex;
            }
        }

        /// <summary>
        /// Stores the three customer and three dealer label texts as a new row. On an empty table
        /// that row gets ID 1.
        /// </summary>
        public int InsertDealerCustomerLabelSQLite(DealerCustomerLabel in_CustDealerLbl)
        {
            int rowID = 1;
            try
            {

                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO DEALER_CUSTOMER_LABEL " +
                                                                        " ( 'CUSTOMER_CUSTOM1LBL', 'CUSTOMER_CUSTOM2LBL', 'CUSTOMER_CUSTOM3LBL' , " +
                                                                        "'DEALER_CUSTOM1LBL', 'DEALER_CUSTOM2LBL' , 'DEALER_CUSTOM3LBL' ) " +
                                                                        "VALUES " +
                                                                        " ( @CustomerCustom1LBL, @CustomerCustom2LBL," +
                                                                        "@CustomerCustom3LBL, @DealerCustom1LBL, @DealerCustom2LBL, @DealerCustom3LBL); ");

                cmd.Parameters.AddWithValue("@CustomerCustom1LBL", in_CustDealerLbl.CustomerCustom1LBL);
                cmd.Parameters.AddWithValue("@CustomerCustom2LBL", in_CustDealerLbl.CustomerCustom2LBL);
                cmd.Parameters.AddWithValue("@CustomerCustom3LBL", in_CustDealerLbl.CustomerCustom3LBL);
                cmd.Parameters.AddWithValue("@DealerCustom1LBL", in_CustDealerLbl.DealerCustom1LBL);
                cmd.Parameters.AddWithValue("@DealerCustom2LBL", in_CustDealerLbl.DealerCustom2LBL);
                cmd.Parameters.AddWithValue("@DealerCustom3LBL", in_CustDealerLbl.DealerCustom3LBL);
                string com = cmd.CommandText;
                rowID = (int)PerformCommand(cmd);
            }
            catch (SystemException e)
            {
                e.Data.Add("InsertDealerCustomerLabelSQLite", "InsertDealerCustomerLabelSQLite");
                throw e;
            }
            return rowID;
        }




        #endregion

        #region Read Methods
        /// <summary>
        /// Returns every TYPE in COMPANYTYPE in the order SQLite yields them, since there is no
        /// ORDER BY. It also empties the companyTypeList field without refilling it, so after this
        /// call the field is empty and the returned list holds the types.
        /// </summary>
        public List<string> ReadAllCompanyTYPE()
        {
            List<string> types = new List<string>();
            companyTypeList.Clear();
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    SQLiteCommand command = new SQLiteCommand("select * from COMPANYTYPE;", conn);
                    SQLiteDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {

                        types.Add(reader["TYPE"].ToString());
                    }
                    reader.Close();
                }
                return types;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("ReadAllCompanyTYPE", "ReadAllCompanyTYPE");
                throw ex;
            }

        }

        /// <summary>
        /// A NULL or empty Profile becomes "" and is skipped. Duplicate names are kept, one entry
        /// per row.
        /// </summary>
        public List<string> GetCustomSIFProfileName()
        {
            List<string> stringProfile =  new List<string>();
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    SQLiteCommand command = new SQLiteCommand("select profile from CUSTOMSIFCODES;", conn);
                    SQLiteDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        var profile = reader["Profile"].ToString();
                        if (profile != "") stringProfile.Add(profile);
                    }
                    reader.Close();
                }
                return stringProfile;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetCustomSIFProfileName", "GetCustomSIFProfileName");
                throw ex;
            }
        }

        /// <summary>
        /// An empty name returns a new CustomSIFCodes without running any query. Otherwise LIKE
        /// '%name%' pre-selects rows containing the name, and only a row whose Profile equals it
        /// exactly, case included, is copied. No row containing the name gives null; rows that
        /// contain it but none that matches exactly give a fresh default object; several exact
        /// matches give the last one read. Example: Spec with profiles ProjectSpec and Spec copies
        /// Spec only, while spec finds both, since LIKE ignores ASCII case, but copies neither.
        /// </summary>
        public CustomSIFCodes GetCustomSIFCodes(string in_profileName)
        {
            CustomSIFCodes customSifCodes = new CustomSIFCodes();
            try
            {
                if (in_profileName != "")
                {
                    using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                    {
                        conn.Open();
                        string whereString = "LIKE '%' || @profile || '%' ";

                        SQLiteCommand command = new SQLiteCommand("select * from CUSTOMSIFCODES  Where Profile " + whereString + " ;", conn);
                        command.Parameters.AddWithValue("@profile", in_profileName);
                        SQLiteDataReader reader = command.ExecuteReader();
                        // HasRows decides between the null result and the object result before any
                        // row is read.
                        bool rowsExist = reader.HasRows;

                        if (rowsExist == true)
                        {
                            while (reader.Read())
                            {
                                if (reader["Profile"].ToString() == in_profileName)
                                {
                                    customSifCodes.Profile = reader["Profile"].ToString();
                                    customSifCodes.Validation = reader["Validation"].ToString();
                                    customSifCodes.FileTitle = reader["FileTitle"].ToString();
                                    customSifCodes.CreationDate = reader["DateLastSaved"].ToString();
                                    customSifCodes.ModificationDate = reader["TimeLastSaved"].ToString();
                                    customSifCodes.ProjectTime = reader["ProjectTime"].ToString();
                                    customSifCodes.NumberOFITems = reader["NumberOFITems"].ToString();
                                    customSifCodes.Language = reader["Language"].ToString();
                                    customSifCodes.Currency = reader["Currency"].ToString();
                                    customSifCodes.UnitOfMeasure = reader["UnitOfMeasure"].ToString();
                                    customSifCodes.UnitOfVolume = reader["UnitOfVolume"].ToString();
                                    customSifCodes.UnitOfArea = reader["UnitOfArea"].ToString();
                                    customSifCodes.UnitOFWeight = reader["UnitOFWeight"].ToString();
                                    customSifCodes.TotalListPrice = reader["TotalListPrice"].ToString();
                                    customSifCodes.TotalPurchasePrice = reader["TotalPurchasePrice"].ToString();
                                    customSifCodes.TotalSellPrice = reader["TotalSellPrice"].ToString();
                                    customSifCodes.MFG = reader["MFG"].ToString();
                                    customSifCodes.PartNumber = reader["PartNumber"].ToString();
                                    customSifCodes.Qty = reader["Qty"].ToString();
                                    customSifCodes.PartClass = reader["PartClass"].ToString();
                                    customSifCodes.Tag1 = reader["Tag1"].ToString();
                                    customSifCodes.Tag2 = reader["Tag2"].ToString();
                                    customSifCodes.Tag3 = reader["Tag3"].ToString();
                                    customSifCodes.Tag4 = reader["Tag4"].ToString();
                                    customSifCodes.Tag5 = reader["Tag5"].ToString();
                                    customSifCodes.PartDescription = reader["PartDescription"].ToString();
                                    customSifCodes.PartDescriptionExt = reader["PartDescriptionExt"].ToString();
                                    customSifCodes.ModelDescription = reader["ModelDescription"].ToString();
                                    customSifCodes.PartDescriptionExp = reader["PartDescriptionExp"].ToString();
                                    customSifCodes.UnitList = reader["UnitList"].ToString();
                                    customSifCodes.DealerNet = reader["DealerNet"].ToString();
                                    customSifCodes.CustomerPercent = reader["CustomerPercent"].ToString();
                                    customSifCodes.UnitCustomer = reader["UnitCustomer"].ToString();
                                    customSifCodes.DealerPercent = reader["DealerPercent"].ToString();
                                    customSifCodes.UnitDealer = reader["UnitDealer"].ToString();
                                    customSifCodes.Weight = reader["Weight"].ToString();
                                    customSifCodes.Volume = reader["Volume"].ToString();
                                    customSifCodes.OptionCodes = reader["OptionCodes"].ToString();
                                    customSifCodes.OptionDescriptions = reader["OptionDescriptions"].ToString();
                                    customSifCodes.NoteName = reader["NoteName"].ToString();
                                    customSifCodes.NoteDescriptions = reader["NoteDescriptions"].ToString();
                                    customSifCodes.Taxable = reader["Taxable"].ToString();
                                    customSifCodes.Zone = reader["Zone"].ToString();
                                    customSifCodes.ImageFileName = reader["ImageFileName"].ToString();
                                    customSifCodes.OK = reader["OK"].ToString();
                                    customSifCodes.GenericCode = reader["GenericCode"].ToString();
                                    customSifCodes.TypePath = reader["TypePath"].ToString();
                                    customSifCodes.TOCIndex = reader["TOCIndex"].ToString();
                                    customSifCodes.EnterpriseCode = reader["EnterpriseCode"].ToString();
                                    customSifCodes.EnterpriseDescription = reader["EnterpriseDescription"].ToString();
                                    customSifCodes.SpecialNumber = reader["SpecialNumber"].ToString();
                                    customSifCodes.SifNote = reader["SifNote"].ToString();
                                    customSifCodes.ReportNote = reader["ReportNote"].ToString();
                                    customSifCodes.OptionPrice = reader["OptionPrice"].ToString();
                                    customSifCodes.LockedList = reader["LockedListPrice"].ToString();
                                    customSifCodes.OptionTableReference = reader["OptionTableReference"].ToString();
                                    customSifCodes.OptionPrompt = reader["OptionPrompt"].ToString();
                                    customSifCodes.SubOptionGroup = reader["SubOptionGroup"].ToString();
                                    customSifCodes.KeyNumber = reader["KeyNumber"].ToString();
                                }

                            }
                        }
                        else
                        {
                            // Null is returned only when the LIKE search found no row at all.
                            customSifCodes = null;
                        }
                        reader.Close();
                    }
                }
                return customSifCodes;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetCustomSIFCodes", "GetCustomSIFCodes");
                throw ex;
            }
        }


        /// <summary>
        /// Builds one orderType per ORDERTYPE row from CODE and DESCRIPTION, with no ORDER BY. It
        /// empties companyTypeList and leaves orderTypeList as it was.
        /// </summary>
        public List<LanleVel.Specification.orderType> ReadOrderTYPE()
        {
            List<LanleVel.Specification.orderType> types = new List<LanleVel.Specification.orderType>();
            companyTypeList.Clear();
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    SQLiteCommand command = new SQLiteCommand("select * from ORDERTYPE;", conn);
                    SQLiteDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        LanleVel.Specification.orderType prj = new LanleVel.Specification.orderType(reader["CODE"].ToString(), reader["DESCRIPTION"].ToString());

                        types.Add(prj);
                    }
                    reader.Close();
                }
                return types;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("ReadOrderTYPE", "ReadOrderTYPE");
                throw ex;
            }

        }

        /// <summary>
        /// Returns every PRINT_NOTES row in the order SQLite yields them. PRINT is cast directly to
        /// bool, so each row is expected to hold a non-NULL PRINT value.
        /// </summary>
        public List<PrintNotes> ReadAllPrintNotes()
        {
            try
            {
                List<PrintNotes> notes = new List<PrintNotes>();

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    SQLiteCommand command = new SQLiteCommand("select * from PRINT_NOTES;", conn);
                    SQLiteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        PrintNotes printNotes = new PrintNotes();
                        printNotes.Notes = reader["NOTES"].ToString();
                        printNotes.Print = (bool)reader["PRINT"];
                        notes.Add(printNotes);
                    }
                    reader.Close();
                }
                return notes;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("ReadAllPrintNotes", "ReadAllPrintNotes");
                throw ex;
            }
        }
        /// <summary>
        /// Reads only the row with ID 1, the one the constructor inserts into a new database. If
        /// that row is missing, the caller gets a new DealerCustomerLabel with none of its labels
        /// set here.
        /// </summary>
        public DealerCustomerLabel ReadAllCustomerLabels()
        {
            DealerCustomerLabel dealerCustomerLabel = new DealerCustomerLabel();
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    SQLiteCommand command = new SQLiteCommand("select * from DEALER_CUSTOMER_LABEL WHERE ID=1;", conn);
                    SQLiteDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        dealerCustomerLabel.CustomerCustom1LBL = reader["CUSTOMER_CUSTOM1LBL"].ToString();
                        dealerCustomerLabel.CustomerCustom2LBL = reader["CUSTOMER_CUSTOM2LBL"].ToString();
                        dealerCustomerLabel.CustomerCustom3LBL = reader["CUSTOMER_CUSTOM3LBL"].ToString();
                        dealerCustomerLabel.DealerCustom1LBL = reader["DEALER_CUSTOM1LBL"].ToString();
                        dealerCustomerLabel.DealerCustom2LBL = reader["DEALER_CUSTOM2LBL"].ToString();
                        dealerCustomerLabel.DealerCustom3LBL = reader["DEALER_CUSTOM3LBL"].ToString();
                    }

                    reader.Close();
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("ReadAllCustomerLabels", "ReadAllCustomerLabels");
                throw ex;
            }
            return dealerCustomerLabel;


        }
        /// <summary>
        /// Returns one object per PROJECT_MANAGEMENT row, each with its ID and all seven data
        /// columns, in the order SQLite yields them.
        /// </summary>
        public List<ProjectManagement> GetSalesInfoAll()
        {
            try
            {
                List<ProjectManagement> prjManagement = new List<ProjectManagement>();
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand("select * from PROJECT_MANAGEMENT", conn))
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    ProjectManagement prj = new ProjectManagement();
                                    prj.id = new int?(int.Parse(reader["ID"].ToString()));
                                    prj.Name = reader["NAME"].ToString();
                                    prj.SalesNumber = reader["SALES_NUMBER"].ToString();
                                    prj.Department = reader["DEPARTMENT"].ToString();
                                    prj.Phone = reader["PHONE"].ToString();
                                    prj.Mobile = reader["MOBILE"].ToString();
                                    prj.Email = reader["EMAIL"].ToString();
                                    prj.Custom = reader["CUSTOM"].ToString();

                                    prjManagement.Add(prj);
                                }
                            }
                            reader.Close();
                        }
                    }
                }
                return prjManagement;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetSalesInfoAll", "GetSalesInfoAll");
                throw ex;
            }
        }
        /// <summary>
        /// Uses the connection string passed in rather than this instance's, so it can read COMPANY
        /// from another database, as ImportCompanyAddressTable does. Pass ConnectionString to read
        /// this instance's own table.
        /// </summary>
        public List<CompanyInformation> GetAllCompanyInfo(string in_connectionString)
        {
            List<CompanyInformation> companyInfo = new List<CompanyInformation>();
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(in_connectionString, true))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand("select * from COMPANY", conn))
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    CompanyInformation company = new CompanyInformation();
                                    company.ID = new int?(int.Parse(reader["ID"].ToString()));
                                    company.Company = reader["COMPANY"].ToString();
                                    company.Phone = reader["PHONE"].ToString();
                                    company.Email = reader["EMAIL"].ToString();
                                    company.Type = reader["Type"].ToString();
                                    company.ContactName = reader["ContactName"].ToString();
                                    company.PostalCode = reader["PostalCode"].ToString();
                                    company.Country = reader["Country"].ToString();
                                    company.State = reader["State"].ToString();
                                    company.City = reader["City"].ToString();
                                    company.Address1 = reader["Address1"].ToString();
                                    company.Address2 = reader["Address2"].ToString();
                                    company.Address3 = reader["Address3"].ToString();
                                    company.Code = reader["Code"].ToString();
                                    company.Custom = reader["CUSTOM"].ToString();

                                    companyInfo.Add(company);
                                }
                            }
                            reader.Close();
                        }
                    }
                }
                return companyInfo;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetAllCompanyInfo", "GetAllCompanyInfo");
                throw ex;
            }

        }

        /// <summary>
        /// Returns the COMPANY value of every row whose name contains in_companyName, compared
        /// without regard to ASCII case by LIKE. Duplicates are kept and NULL names are skipped. An
        /// empty search gives '%%', which matches every non-NULL name, and a % or _ in the search
        /// text acts as a wildcard.
        /// </summary>
        public List<string> SearchCompanys(string in_companyName)
        {
            List<string> companys = new List<string>();
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    string whereString = "LIKE '%' || @company || '%' ";

                    using (SQLiteCommand command = new SQLiteCommand("select * from COMPANY where COMPANY " + whereString + ";", conn))
                    {
                        command.Parameters.AddWithValue("@company", in_companyName);
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    var company = reader["COMPANY"];
                                    if (company != DBNull.Value)
                                    {
                                        companys.Add(company.ToString());
                                    }
                                }
                            }
                            reader.Close();
                        }
                    }
                }
                return companys;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("SearchCompanys", "SearchCompanys");
                throw ex;
            }
        }
        /// <summary>
        /// Uses the same substring match as SearchCompanys but returns whole COMPANY rows as
        /// DataRows. The connection is never opened here: Fill opens it for the query and closes it
        /// again. Exceptions are neither caught nor tagged.
        /// </summary>
        public DataRow[] searchRow(string searchstring)
        {
            DataTable dt = new DataTable();
            using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter("select * from COMPANY where COMPANY.company like '%' || @company || '%';", conn))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@company", searchstring);
                adapter.Fill(dt);
            }
            // Select with no filter returns every row of the filled table, in fill order.
            DataRow[] findRow = dt.Select();
            return findRow;

        }
        #endregion


    }
}
