/*
 * Saves project totals, part options and part details to a SQLite database, and runs cleanup
 * queries that find or remove orphaned, duplicate or renumbered rows. Some methods open their own
 * connection from ConnectionString and run one statement on it. Others build a command with no
 * connection and pass it to PerformCommand. The lookup methods only return lists of IDs and leave
 * any deleting to the caller. PurgeOutDuplicateData and NormalizeSingleProjectId change data
 * directly, and NormalizeSingleProjectId runs all its statements in one transaction, so the
 * project table and the PROJECT_ID columns are changed together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using static LanleVel.Specification.DataDefinitions;
using System.Windows.Forms;
using System.Data.Linq;

namespace LanleVel.Specification
{
    public partial class Database
    {
        #region public methods
        /// <summary>
        /// Update dealer and customer charge tax and dealer and customer order
        /// </summary>
        public void UpdateProjectInformation_AdditionalCharges(ProjectInformation prjInfo, int id)
        {
            // Only SystemException is caught here; any other exception passes through untouched
            // and without the tag added below.
            try
            {
                // Every call opens a new connection, and the using block disposes it on exit,
                // whether or not the update succeeds.
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    
                    // Only the four charge and order totals change; the other PROJECT_INFORMATION
                    // columns of row id keep their values. If no row has that ID, the UPDATE
                    // affects zero rows and raises no error, because the affected count is not
                    // checked.
                    using (SQLiteCommand pCommand =
                        new SQLiteCommand("UPDATE PROJECT_INFORMATION SET " + 
                           " TOTAL_DEALER_CHARGE_TAX =@dealerTax, TOTAL_CUSTOMER_CHARGE_TAX =@customerTax, " +
                           "TOTAL_DEALER_ORDER =@dealerOrder, TOTAL_CUSTOMER_ORDER = @customerOrder " +
                           " WHERE ID=@Id" , conn))
                    {
                        // Parameters are bound by name, so the order of these calls does not have
                        // to match the order of the placeholders in the SQL.
                        pCommand.Parameters.AddWithValue("@Id", id);
                        pCommand.Parameters.AddWithValue("@dealerTax", prjInfo.TotalDealerChargeTax);
                        pCommand.Parameters.AddWithValue("@customerTax", prjInfo.TotalCustomerChargeTax);
                        pCommand.Parameters.AddWithValue("@dealerOrder", prjInfo.TotalDealerOrder);
                        pCommand.Parameters.AddWithValue("@customerOrder", prjInfo.TotalCustomerOrder);
                        pCommand.ExecuteNonQuery();
                        
                    }

                }
            }
            catch (SystemException ex)
            {
                // Adds this method's name to the exception's Data dictionary, so a handler further
                // up can tell where it came from, then rethrows it.
                ex.Data.Add("UpdateProjectInformation_AdditionalCharges", "UpdateProjectInformation_AdditionalCharges");
                throw ex;
            }
        }

        /// <summary>
        /// Writes the file name, project name and record count of row id on a new connection.
        /// Unlike the additional-charges update, it rethrows without adding anything to the
        /// exception.
        /// </summary>
        public void UpdateProjectInformationFileName(ProjectInformation prjInfo, int id)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
                    
                    using (SQLiteCommand pCommand =
                        new SQLiteCommand("UPDATE PROJECT_INFORMATION SET " +
                            " PRJ_FILENAME=@filename, PRJ_NAME=@prjName, NUMBER_OF_RECORDS = @recordNum " +
                            " WHERE ID=@Id", conn))
                    {
                        pCommand.Parameters.AddWithValue("@Id", id);
                        pCommand.Parameters.AddWithValue("@filename", prjInfo.ProjectFileName);
                        pCommand.Parameters.AddWithValue("@prjName", prjInfo.ProjectName);
                        pCommand.Parameters.AddWithValue("@recordNum", prjInfo.NumberOfRecords);
                        pCommand.ExecuteNonQuery();
                        
                        
                    }
                    conn.Close();
                }
            }
            catch (System.SystemException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rewrites every listed column of the project row whose ID is in_projectInfo.id, including
        /// the dates and USER_ID. The command has no connection of its own; PerformCommand executes
        /// it.
        /// </summary>
        public void UpdateProject(ProjectInformation in_projectInfo)
        {
            using (SQLiteCommand pCommand = new SQLiteCommand("UPDATE PROJECT_INFORMATION " +
                "SET PRJ_NAME=@prjName, PRJ_FILENAME=@filename, NUMBER_OF_RECORDS=@recordNum, CREATE_DATE=@createDate, " +
                " MOD_DATE=@modDate, VERSION=@version, CURRENCY=@currency, LANGUAGE=@language, UNIT_OF_MEASURE=@unitOfMeasure, UNIT_OF_VOLUME=@unitOfVolume, " +
                " UNIT_OF_WEIGHT=@unitOfWeight, UNIT_OF_AREA=@unitOfArea, TOTAL_LIST=@totalList, TOTAL_SELL=@totalSell, TOTAL_PURCHASE=@totalPurchase, " +
                " TOTAL_PURCHASE_PERCENTAGE = @totalPurchasePercentage, TOTAL_MARGIN = @totalMargin, TOTAL_MARGIN_PERCENTAGE = @totalMarginPercentage, " +
                " TOTAL_DEALER_CHARGE_TAX =@dealerTax," +
                "TOTAL_CUSTOMER_CHARGE_TAX =@customerTax," +
                "TOTAL_DEALER_ORDER=@dealerOrder, " +
                " TOTAL_CUSTOMER_ORDER =@customerOrder, USER_ID=@userId " +
                "WHERE PROJECT_INFORMATION.ID=@Id ;"))
            {
                pCommand.Parameters.AddWithValue("@prjName", in_projectInfo.ProjectName);
                pCommand.Parameters.AddWithValue("@filename", in_projectInfo.ProjectFileName);
                // From here on, most values are bound as their ToString() text rather than their
                // native type. Dates and numbers therefore reach the database in whatever text
                // form ToString gives them, and for DateTime and floating-point values that form
                // follows the current culture.
                pCommand.Parameters.AddWithValue("@recordNum", in_projectInfo.NumberOfRecords.ToString());
                pCommand.Parameters.AddWithValue("@createDate", in_projectInfo.CreationDate.ToString());
                pCommand.Parameters.AddWithValue("@modDate", in_projectInfo.ModificationDate.ToString());
                pCommand.Parameters.AddWithValue("@version", in_projectInfo.Version.ToString());
                pCommand.Parameters.AddWithValue("@currency", in_projectInfo.Currency.ToString());
                pCommand.Parameters.AddWithValue("@language", in_projectInfo.Language.ToString());
                pCommand.Parameters.AddWithValue("@unitOfMeasure", in_projectInfo.UnitOfMeasure.ToString());
                pCommand.Parameters.AddWithValue("@unitOfVolume", in_projectInfo.UnitOfVolume.ToString());
                pCommand.Parameters.AddWithValue("@unitOfWeight", in_projectInfo.UnitOfWeight.ToString());
                pCommand.Parameters.AddWithValue("@unitOfArea", in_projectInfo.UnitOfArea.ToString());
                pCommand.Parameters.AddWithValue("@totalList", in_projectInfo.TotalList.ToString());
                pCommand.Parameters.AddWithValue("@totalSell", in_projectInfo.TotalSell.ToString());
                pCommand.Parameters.AddWithValue("@totalPurchase", in_projectInfo.TotalPurchase.ToString());
                pCommand.Parameters.AddWithValue("@totalPurchasePercentage", in_projectInfo.TotalPurchasePercentage.ToString());
                pCommand.Parameters.AddWithValue("@totalMargin", in_projectInfo.TotalMargin.ToString());
                pCommand.Parameters.AddWithValue("@totalMarginPercentage", in_projectInfo.TotalMarginPercentage.ToString());
                pCommand.Parameters.AddWithValue("@dealerTax", in_projectInfo.TotalDealerChargeTax.ToString());
                pCommand.Parameters.AddWithValue("@customerTax", in_projectInfo.TotalCustomerChargeTax.ToString());
                pCommand.Parameters.AddWithValue("@dealerOrder", in_projectInfo.TotalDealerOrder.ToString());
                pCommand.Parameters.AddWithValue("@customerOrder", in_projectInfo.TotalCustomerOrder.ToString());
                pCommand.Parameters.AddWithValue("@userId", in_projectInfo.UserId.ToString());
                // The row key is bound with its own type, so the WHERE comparison is not made
                // against text.
                pCommand.Parameters.AddWithValue("@Id", in_projectInfo.id);
                this.PerformCommand(pCommand);
            }
        }

        /// <summary>
        /// Runs caller-supplied SQL text inside a ReadCommitted transaction and returns the
        /// connection's last inserted rowid. If executing the text throws, the work is rolled back
        /// and the exception is not rethrown, so the caller gets -1 instead of an exception.
        /// </summary>
        public long InsertRecordsbySQLCMD(string strPartOptionsCMD)
        {
            long retVal = -1;
            try
            {
                using (SQLiteConnection sqlL1 = new SQLiteConnection(ConnectionString, true))
                {
                    sqlL1.Open();
                    SQLiteCommand c1 = sqlL1.CreateCommand();

                    SQLiteTransaction t1 = null;
                    try
                    {
                        // The transaction is started before CommandText is set, so everything the
                        // text does is committed or rolled back as one unit.
                        t1 = sqlL1.BeginTransaction(IsolationLevel.ReadCommitted);

                        c1.CommandText = strPartOptionsCMD;
                        c1.ExecuteNonQuery();

                        // LastInsertRowId is read before Commit, on this same connection. If the
                        // text holds several INSERTs, only the last row's ID is returned. If it
                        // holds none, the fresh connection has inserted nothing, so the value is 0
                        // rather than -1.
                        retVal = sqlL1.LastInsertRowId;
                        t1.Commit();

                        sqlL1.Close();

                    }
                    catch (System.Exception)
                    {
                        // t1 is null when BeginTransaction itself failed, and in that case there
                        // is nothing to roll back.
                        if (t1 != null)
                            t1.Rollback();
                    }
                    finally
                    {
                        // The finally block runs on both the success path and the failure path, so
                        // the command, the transaction and the connection are released either way.
                        c1.Dispose();
                        if (t1 != null)
                            t1.Dispose();
                        sqlL1.Close();
                    }
                }
            }
            catch (System.SystemException ex)
            {
                throw ex;
            }

            return retVal;
        }
        
        /// <summary>
        /// Inserts one option row, including SWATCH_NAME, through PerformCommand and returns
        /// PerformCommand's result cast to int.
        /// </summary>
        public int InsertPartOptions(DataDefinitions.OptionData in_Option)
        {
            int retVal = -1;
            using (SQLiteCommand pCommand = new SQLiteCommand("INSERT INTO PART_OPTIONS (PART_ID, CODE, PROMPT, DESCRIPTION, PRICE, "+
                           " OPTION_TABLE_REFERENCE, KEY_NUMBER, G_TABLE_REFERENCE,SWATCH_NAME) VALUES (@partId, @code, @prompt, @description, @price, @optiontablereference, @keynumber, @gtablereference,@swatchName ); "))
            {
                pCommand.Parameters.AddWithValue("@partId", in_Option.PartID);
                pCommand.Parameters.AddWithValue("@code", in_Option.Code);
                pCommand.Parameters.AddWithValue("@prompt", in_Option.Prompt);
                pCommand.Parameters.AddWithValue("@description", in_Option.Description);
                pCommand.Parameters.AddWithValue("@price", in_Option.Price);
                pCommand.Parameters.AddWithValue("@optiontablereference", in_Option.OptionTableReference);
                pCommand.Parameters.AddWithValue("@keynumber", in_Option.KeyNumber);
                // The option's SubOptionGroup value is stored in the G_TABLE_REFERENCE column.
                pCommand.Parameters.AddWithValue("@gtablereference", in_Option.SubOptionGroup);
                pCommand.Parameters.AddWithValue("@swatchName", in_Option.SwatchName);
                string query = pCommand.CommandText;
                retVal = (int)this.PerformCommand(pCommand);
            }
            return retVal;
        }

        /// <summary>
        /// Copies all option rows of sourcePartId under destinationPartId with a single
        /// INSERT…SELECT. ID is not in the column list, so the new rows get the table's default ID.
        /// Example: if part 12 has 3 options, copying to part 40 adds 3 rows with PART_ID 40. A
        /// source with no options adds nothing, and any options that part 40 already has are kept.
        /// </summary>
        public int CopyPartOptions(int sourcePartId, int destinationPartId)
        {
            int retVal = -1;
            try
            {
                // The part IDs are formatted straight into the SQL text; because both are ints,
                // only digits (and possibly a minus sign) can appear there.
                string strCommand = String.Format("INSERT INTO PART_OPTIONS "+
                    "(PART_ID, CODE, PROMPT, DESCRIPTION, PRICE, OPTION_TABLE_REFERENCE, KEY_NUMBER, G_TABLE_REFERENCE, SWATCH_NAME ) "+
                " SELECT {0}, CODE, PROMPT, DESCRIPTION, PRICE, OPTION_TABLE_REFERENCE, KEY_NUMBER, G_TABLE_REFERENCE, SWATCH_NAME " +
                " FROM PART_OPTIONS WHERE PART_ID='{1}' ; ", destinationPartId, sourcePartId);
                SQLiteCommand pCommand = new SQLiteCommand(strCommand);
                retVal = (int)this.PerformCommand(pCommand);
                return retVal;
            }
            catch (System.Exception ex)
            {
                ex.Data.Add("CopyPartOptions", "CopyPartOptions");
                throw ex;
            }
            
        }

        /// <summary>
        /// Returns one entry for each row of in_tableName whose PART_ID equals in_partId. The list
        /// length is therefore that part's row count, and every entry equals in_partId; an empty
        /// list means the part has no rows in that table. in_tableName is placed into the SQL as
        /// written and must name a table that has a PART_ID column, otherwise ExecuteReader throws.
        /// </summary>
        public List<int> GetPartID(int in_partId, string in_tableName)
        {
            List<int> outList = new List<int>();
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(ConnectionString, true))
                {
                    connection.Open();
                    SQLiteCommand cmd = new SQLiteCommand("select  PART_ID  from  " + in_tableName + " WHERE PART_ID="+in_partId.ToString()+";", connection);
                    SQLiteDataReader m_dbCursor = cmd.ExecuteReader();
                    while (m_dbCursor.Read())
                    {
                        outList.Add(Convert.ToInt32(m_dbCursor["PART_ID"]));
                    }
                    m_dbCursor.Close();
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            
            return outList;
        }

        /// <summary>
        /// Returns the full rows of primartKeyTableTable whose ID never appears as a PART_ID in
        /// in_tableName, that is, parents with no child rows. Example: parent IDs 1, 2 and 3 with
        /// child PART_IDs 1 and 3 give the row with ID 2. By SQL rules, if any PART_ID in the
        /// subquery is NULL, NOT IN is never true and no rows come back.
        /// </summary>
        public DataTable FoundPartID(string in_tableName, string primartKeyTableTable)
        {
            DataTable dt = new DataTable();
                string strCommand = "select * from "
                                    + primartKeyTableTable
                                    + " where ID not in ( select  PART_ID  from  "
                                    + in_tableName
                                    + ");";
                // FillData receives dt by ref and fills it with the query result; dt starts out
                // empty.
                FillData(strCommand, ref dt);
            return dt;
        }

        /// <summary>
        /// Works in the opposite direction to FoundPartID: it returns the PART_ID of each row in
        /// in_tableName that has no matching ID in primartKeyTableTable, that is, orphaned child
        /// rows. A missing part with 3 child rows appears 3 times. Rows whose PART_ID is NULL are
        /// not returned, because NULL NOT IN (...) is not true.
        /// </summary>
        public List<int>PurgeTableID(string in_tableName, string primartKeyTableTable)
        {
            List<int> outList = new List<int>();
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(ConnectionString, true))
                {
                    connection.Open();
                    SQLiteCommand cmd = new SQLiteCommand("select * from ( "
                                                            + in_tableName
                                                            + " ) where Part_ID not in ( select  ID  from  "
                                                            + primartKeyTableTable
                                                            + ");", connection);
                    SQLiteDataReader m_dbCursor = cmd.ExecuteReader();
                    while (m_dbCursor.Read())
                    {
                        outList.Add(Convert.ToInt32(m_dbCursor["PART_ID"]));
                    }
                    m_dbCursor.Close();
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("PurgeTableID", "PurgeTableID");
                throw ex;
            }
            return outList;
        }

        /// <summary>
        /// Returns each PART_ID that occurs in more than one row of in_TableName, once each because
        /// of GROUP BY. Example: PART_IDs 5, 5, 7, 9, 9, 9 give [5, 9]. NULL PART_IDs form one
        /// group of their own; if two or more rows have a NULL PART_ID, Convert.ToInt32 receives
        /// DBNull and throws InvalidCastException.
        /// </summary>
        public List<int>FoundDuplicates(string in_TableName)
        {
            List<int> outList = new List<int>();
            try
            {
                string strCommand = "SELECT PART_ID from " + in_TableName + " group by PART_ID having count(1) > 1;";
                using (SQLiteConnection connection = new SQLiteConnection(ConnectionString, true))
                {
                    connection.Open();
                    SQLiteCommand cmd = new SQLiteCommand(strCommand, connection);
                    SQLiteDataReader m_dbCursor = cmd.ExecuteReader();
                    while (m_dbCursor.Read())
                    {
                        outList.Add(Convert.ToInt32(m_dbCursor["PART_ID"]));
                    }
                    m_dbCursor.Close();
                }
     
            }
            catch (SystemException ex)
            {
                ex.Data.Add("FoundDuplicates", "FoundDuplicates");
                throw ex;
            }
            return outList;
        }

        /// <summary>
        /// Keeps only the row with the smallest ID for each PART_ID and deletes the rest. Example:
        /// rows (ID 3, part 5), (ID 8, part 5) and (ID 4, part 7) lose only ID 8. The DELETE runs
        /// only when FoundDuplicates reports at least one repeated PART_ID, so any exception from
        /// that check propagates before anything is deleted.
        /// </summary>
        public void PurgeOutDuplicateData(string in_tableName)
        {
            if (FoundDuplicates(in_tableName).Count > 0)
            {
                try
                {
                    string strCommand = string.Format("DELETE FROM " + in_tableName + " " +
                                                      "WHERE ID NOT IN(SELECT min(ID) FROM " + in_tableName + " GROUP BY PART_ID); ");
                    // This is the string overload of PerformCommand; there are no parameters here,
                    // because the table name is part of the SQL text.
                    this.PerformCommand(strCommand);
                }

                catch (System.Exception ex)
                {
                    ex.Data.Add("PurgeOutDuplicateData", "PurgeOutDuplicateData");
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Returns the OPTION_ID of every SWATCH_DATA row whose OPTION_ID matches no
        /// PART_OPTIONS.ID, that is, swatches whose option no longer exists. The method only reads
        /// data; removing those rows is up to the caller.
        /// </summary>
        public List<int>PurgeSwatchTalbleID()
        {
            List<int> outList = new List<int>();
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(ConnectionString, true))
                {
                    connection.Open();
                    SQLiteCommand cmd = new SQLiteCommand("select * from (  SWATCH_DATA  ) where OPTION_ID not in ( select  ID  from  PART_OPTIONS  );"
                                                            , connection);
                    SQLiteDataReader m_dbCursor = cmd.ExecuteReader();
                    while (m_dbCursor.Read())
                    {
                        outList.Add(Convert.ToInt32(m_dbCursor["OPTION_ID"]));
                    }
                    m_dbCursor.Close();
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("PurgeSwatchTalbleID", "PurgeSwatchTalbleID");
                throw ex;
            }
            return outList;
        }

        /// <summary>
        /// Works like CopyPartOptions, but for PART_DETAILS. Every details row of sourcePartId is
        /// copied under destinationPartId, so a source part with 2 details rows adds 2 rows. Rows
        /// already under the destination part are kept rather than replaced.
        /// </summary>
        public int CopyPartDetails(int sourcePartId, int destinationPartId)
        {
            int retVal = -1;
            try
            {
                string strCommand = String.Format("INSERT INTO PART_DETAILS " +
                    "(PART_ID, PART_TYPE, VENDOR_CODE, CUST_TAG, HEIGHT, WIDTH, DEPTH, DIMENSIONS, PKG_COUNT, LOCK_CNT, DEF_HEIGHT, INSTALL_HEIGHT ) " +
                " SELECT {0}, PART_TYPE, VENDOR_CODE, CUST_TAG, HEIGHT, WIDTH, DEPTH, DIMENSIONS, PKG_COUNT, LOCK_CNT, DEF_HEIGHT, INSTALL_HEIGHT " +
                " FROM PART_DETAILS WHERE PART_ID='{1}' ; ", destinationPartId, sourcePartId);
                SQLiteCommand pCommand = new SQLiteCommand(strCommand);
                retVal = (int)this.PerformCommand(pCommand);
                return retVal;
            }
            catch (Exception ex)
            {
                ex.Data.Add("CopyPartDetails", "CopyPartDetails");
                throw ex;
            }
        }

        /// <summary>
        /// Performs the same insert as InsertPartOptions, but SWATCH_NAME is not in the column
        /// list, so that column gets the table's default value instead of in_Option.SwatchName.
        /// </summary>
        public int InsertPartOptionsSQlite(DataDefinitions.OptionData in_Option)
        {
            int retVal = -1;

            string strCommand = "INSERT INTO PART_OPTIONS (PART_ID, CODE, PROMPT, DESCRIPTION, PRICE, " +
                           " OPTION_TABLE_REFERENCE, KEY_NUMBER, G_TABLE_REFERENCE) " +
                           "VALUES (@partId, @code, @prompt, @description, @price, @optiontablereference, @keynumber, @gtablereference );";
            SQLiteCommand pCommand = new SQLiteCommand(strCommand);
            pCommand.Parameters.AddWithValue("@partId", in_Option.PartID);
            pCommand.Parameters.AddWithValue("@code", in_Option.Code);
            pCommand.Parameters.AddWithValue("@prompt", in_Option.Prompt);
            pCommand.Parameters.AddWithValue("@description", in_Option.Description);
            pCommand.Parameters.AddWithValue("@price", in_Option.Price);
            pCommand.Parameters.AddWithValue("@optiontablereference", in_Option.OptionTableReference);
            pCommand.Parameters.AddWithValue("@keynumber", in_Option.KeyNumber);
            pCommand.Parameters.AddWithValue("@gtablereference", in_Option.SubOptionGroup);
            retVal = (int)this.PerformCommand(pCommand);
            return retVal;
        }

        /// <summary>
        /// Replaces every occurrence of oldString with replaceString in one column, across all
        /// options of partId, using SQLite's replace(). Example: column OPTION_PROMPT, old "Oak"
        /// and new "Ash" turn "Oak top" into "Ash top" in every PROMPT of that part. An empty
        /// oldString leaves values unchanged, and a NULL column stays NULL.
        /// </summary>
        public void ReplacePartOption(string columnName, string oldString, string replaceString, int partId)
        {

            // Removes every "OPTION_" substring, case-sensitively, so a grid column name matches
            // the table column: OPTION_CODE becomes CODE.
            if (columnName.Contains("OPTION_"))
                columnName = columnName.Replace("OPTION_", "");

            // After that, any name that contains DESC becomes DESCRIPTION. Both OPTION_DESC and
            // DESC therefore end up as DESCRIPTION.
            if (columnName.Contains("DESC"))
                columnName = "DESCRIPTION";

            // The column name cannot be a SQL parameter, so it is formatted into the text and used
            // on both sides of the assignment; only the strings and the part ID are bound.
            string strCommand = string.Format("UPDATE PART_OPTIONS SET {0} = replace({0}, @oldString, @replaceString ) WHERE PART_ID=@partId ;",
                    columnName);
            SQLiteCommand pCommand = new SQLiteCommand(strCommand);
            pCommand.Parameters.AddWithValue("@oldString", oldString);
            pCommand.Parameters.AddWithValue("@replaceString", replaceString);
            pCommand.Parameters.AddWithValue("@partId", partId.ToString());

            int retVal = (int)this.PerformCommand(pCommand);
        }

        /// <summary>
        /// Overwrites every option column except SWATCH_NAME in the row whose ID is in_Option.ID.
        /// PART_ID is rewritten as well, so giving a different PartID moves the option to that
        /// part.
        /// </summary>
        public int UpdatePartOption(DataDefinitions.OptionData in_Option)
        {
            int retVal = -1;
            string strCommand = "UPDATE PART_OPTIONS SET PART_ID=@partId, CODE=@code, PROMPT=@prompt, " +
                "DESCRIPTION=@description, PRICE=@price, OPTION_TABLE_REFERENCE=@optiontablereference, KEY_NUMBER=@keynumber, " +
                "G_TABLE_REFERENCE=@gtablereference WHERE ID=@id ;";
            SQLiteCommand pCommand = new SQLiteCommand(strCommand);
            pCommand.Parameters.AddWithValue("@partId", in_Option.PartID);
            pCommand.Parameters.AddWithValue("@code", in_Option.Code);
            pCommand.Parameters.AddWithValue("@prompt", in_Option.Prompt);
            pCommand.Parameters.AddWithValue("@description", in_Option.Description);
            pCommand.Parameters.AddWithValue("@price", in_Option.Price);
            pCommand.Parameters.AddWithValue("@optiontablereference", in_Option.OptionTableReference);
            pCommand.Parameters.AddWithValue("@keynumber", in_Option.KeyNumber);
            pCommand.Parameters.AddWithValue("@gtablereference", in_Option.SubOptionGroup);
            pCommand.Parameters.AddWithValue("@id", in_Option.ID);
            retVal = (int)this.PerformCommand(pCommand);
            return retVal;
        }

        /// <summary>
        /// Sends the pending changes of in_OptionTable to PART_OPTIONS. SQLiteCommandBuilder builds
        /// INSERT, UPDATE and DELETE statements from the schema of the SELECT *, and the adapter
        /// applies them to Added, Modified and Deleted rows; Unchanged rows are skipped. The
        /// DataTable's columns must match PART_OPTIONS, and the table needs a primary key for the
        /// update and delete commands to be built.
        /// </summary>
        public void UpdatePartOptions(DataTable in_OptionTable)
        {
            
            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString, true))
            {
                connection.Open();
                try
                {
                    SQLiteDataAdapter dbAdapter = new SQLiteDataAdapter("SELECT * FROM PART_OPTIONS; ", connection);
                    SQLiteCommandBuilder cb = new SQLiteCommandBuilder(dbAdapter);
                    
                    dbAdapter.UpdateCommand = cb.GetUpdateCommand();
                    dbAdapter.InsertCommand = cb.GetInsertCommand();
                    dbAdapter.DeleteCommand = cb.GetDeleteCommand();
                    // Each row that is written successfully is marked Unchanged, so a second call
                    // does not send it again. No transaction is used, so if a later row fails, the
                    // earlier rows stay written.
                    dbAdapter.AcceptChangesDuringUpdate = true;
                    dbAdapter.Update(in_OptionTable);
                }
                catch (System.Exception ex)
                {
                    ex.Data.Add("UpdatePartOptions", "UpdatePartOptions");
                    throw ex;
                }
                connection.Close();

            }
        }

        /// <summary>
        /// Deletes only when both ID and PART_ID match, so an option whose stored part differs from
        /// in_Option.PartID is left in place.
        /// </summary>
        public void DeletePartOption(DataDefinitions.OptionData in_Option)
        {
            string strCommand = String.Format("DELETE FROM PART_OPTIONS WHERE ID='{0}' AND PART_ID='{1}' ;", in_Option.ID,
                in_Option.PartID);
            this.PerformCommand(strCommand);
        }

        /// <summary>
        /// Removes every option of the part; a part with no options simply affects zero rows.
        /// </summary>
        public void DeletePartOptions(int in_PartId)
        {

            string strCommand = String.Format("DELETE FROM PART_OPTIONS WHERE PART_ID='{0}' ;", in_PartId);
            this.PerformCommand(strCommand);
        }

        /// <summary>
        /// Removes every details row of the part, in one statement.
        /// </summary>
        public void DeletePartDetails(int in_PartId)
        {

            string strCommand = String.Format("DELETE FROM PART_DETAILS WHERE PART_ID='{0}' ;", in_PartId);
            this.PerformCommand(strCommand);
        }

        /// <summary>
        /// Returns the row count of in_tablename. Any SystemException, for example a missing table,
        /// is caught and 0 is returned, so a result of 0 can mean either an empty table or a failed
        /// query.
        /// </summary>
        public int GetRowCounts(string in_tablename)
        {
            string strCmd = string.Format("SELECT COUNT(*) AS rec_count FROM {0};", in_tablename);
            int nCount = 0;
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(ConnectionString, true))
                {
                    using (SQLiteCommand pCommand = new SQLiteCommand(connection))
                    {
                        connection.Open();
                        pCommand.CommandType = CommandType.Text;
                        pCommand.CommandText = strCmd;
                        SQLiteDataReader recordSet = pCommand.ExecuteReader();
                        // COUNT(*) always yields exactly one row, even for an empty table, so the
                        // single Read picks up the count.
                        if (recordSet.HasRows)
                        {
                            recordSet.Read();
                            nCount = Convert.ToInt32(recordSet["rec_count"].ToString());
                        }
                        recordSet.Close();
                    }
                }
                return nCount;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetRowCounts", "GetRowCounts");
                return 0;
            }
        }
            
        /// <summary>
        /// Normalizes only when the caller reports more than one project row; with the default of
        /// 1, a plain call does nothing.
        /// </summary>
        public void DeleteInvalidProjectID(int in_Cnt = 1)
        {
            if (in_Cnt > 1)
            {
                this.NormalizeSingleProjectId();
            }
        }

        /// <summary>
        /// Reduces PROJECT_INFORMATION to a single row with ID 1 and points every PROJECT_ID column
        /// in the database at it. All statements share one transaction, so either all of them take
        /// effect or none do.
        /// </summary>
        public void NormalizeSingleProjectId()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(ConnectionString, true))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted))
                    {
                        // Step 1: if a row with ID 1 exists, every other project row is dropped.
                        // Example: IDs {1, 4, 7} become {1}.
                        ExecuteNonQuery(connection, transaction, "DELETE FROM PROJECT_INFORMATION WHERE ID <> 1 AND EXISTS (SELECT 1 FROM PROJECT_INFORMATION WHERE ID = 1);");

                        // Step 2: otherwise the lowest ID is renumbered to 1. Example: IDs {4, 7}
                        // become {1, 7}. The NOT EXISTS guard stops this from running when step 1
                        // left an ID 1, so no second row can take ID 1.
                        ExecuteNonQuery(connection, transaction,
                            "UPDATE PROJECT_INFORMATION SET ID = 1 " +
                            "WHERE ID = (SELECT MIN(ID) FROM PROJECT_INFORMATION) " +
                            "AND NOT EXISTS (SELECT 1 FROM PROJECT_INFORMATION WHERE ID = 1);");

                        // Step 3: ID 1 now exists whenever the table had any rows, so this removes
                        // what is left: {1, 7} becomes {1}. An empty table stays empty through all
                        // three steps.
                        ExecuteNonQuery(connection, transaction, "DELETE FROM PROJECT_INFORMATION WHERE ID <> 1;");

                        // Lists the user tables from sqlite_master, skipping SQLite's internal
                        // sqlite_ tables.
                        var userTables = new DataTable();
                        using (var cmd = new SQLiteCommand(
                            "SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%';",
                            connection,
                            transaction))
                        using (var adapter = new SQLiteDataAdapter(cmd))
                        {
                            // Fill reads all table names before the loop starts, so no reader is
                            // still open while the updates below run on the same connection.
                            adapter.Fill(userTables);
                        }

                        foreach (DataRow row in userTables.Rows)
                        {
                            var tableName = row["name"].ToString();
                            // Tables without a PROJECT_ID column, including PROJECT_INFORMATION
                            // unless it has one, are skipped.
                            if (!TableHasProjectIdColumn(connection, transaction, tableName))
                            {
                                continue;
                            }

                            // NULL is matched explicitly because NULL <> 1 is not true in SQL;
                            // without IS NULL, rows with no project would keep it.
                            var strCommand = string.Format(
                                "UPDATE {0} SET PROJECT_ID = 1 WHERE PROJECT_ID IS NULL OR PROJECT_ID <> 1;",
                                QuoteSqliteIdentifier(tableName));
                            ExecuteNonQuery(connection, transaction, strCommand);
                        }

                        // Commit is reached only if every statement succeeded. If any statement
                        // throws, the using block disposes the transaction without committing, and
                        // all changes are rolled back.
                        transaction.Commit();
                    }
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("NormalizeSingleProjectId", "NormalizeSingleProjectId");
                throw ex;
            }
        }

        /// <summary>
        /// Runs one statement on the given connection and passes the transaction, so the statement
        /// commits or rolls back together with the others.
        /// </summary>
        private static void ExecuteNonQuery(SQLiteConnection conn, SQLiteTransaction transaction, string commandText)
        {
            using (var command = new SQLiteCommand(commandText, conn, transaction))
            {
                command.ExecuteNonQuery();
            }
        }

        private static bool TableHasProjectIdColumn(SQLiteConnection conn, SQLiteTransaction transaction, string tableName)
        {
            using (var command = new SQLiteCommand("PRAGMA table_info(" + QuoteSqliteIdentifier(tableName) + ");", conn, transaction))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    if (string.Equals(reader["name"].ToString(), "PROJECT_ID", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private static string QuoteSqliteIdentifier(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Sets PROJECT_ID to 1 on every row of one table, ITEM_DATA by default, whose value
        /// differs from 1. Unlike NormalizeSingleProjectId, rows with a NULL PROJECT_ID are left
        /// alone, because NULL &lt;&gt; 1 is not true.
        /// </summary>
        public void CorrectInvalidProjectID(string in_tableName = "ITEM_DATA")
        {
            string strCommand = string.Format("UPDATE '{0}' SET PROJECT_ID = 1 WHERE PROJECT_ID <> 1;", in_tableName);
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(ConnectionString, true))
                {
                    connection.Open();

                    using (SQLiteCommand pCommand = new SQLiteCommand(strCommand, connection))
                    {
                        pCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (System.SystemException ex)
            {
                ex.Data.Add("CorrectInvalidProjectID", "CorrectInvalidProjectID");
                throw ex;
            }
        }

        /// <summary>
        /// Removes every picture row of the part.
        /// </summary>
        public void DeletePartPictureData(int in_PartId)
        {
            string strCommand = String.Format("DELETE FROM PICTURE_DATA WHERE PART_ID='{0}' ;", in_PartId);
            this.PerformCommand(strCommand);
        }

        /// <summary>
        /// Removes every status icon row of the part.
        /// </summary>
        public void DeleteStatusIconData(int in_PartId)
        {
            string strCommand = String.Format("DELETE FROM STATUS_ICON_DATA WHERE PART_ID='{0}' ;", in_PartId);
            this.PerformCommand(strCommand);
        }

        /// <summary>
        /// Inserts one details row built from in_details and returns PerformCommand's result cast
        /// to int; no check is made for an existing details row of the same part.
        /// </summary>
        public int InsertPartDetails(PartDetails in_details)
        {
            int retVal = -1;
            SQLiteCommand pCommand = new SQLiteCommand("INSERT INTO PART_DETAILS (PART_ID, PART_TYPE, VENDOR_CODE, CUST_TAG, HEIGHT, " +
                " WIDTH, DEPTH, DIMENSIONS, PKG_COUNT, LOCK_CNT, DEF_HEIGHT, INSTALL_HEIGHT) " +
                            "VALUES (@partId, @parttype, @vendorCode, @custtag, @height, @width, @depth, @dimensions, @pkgcount, @lockcount, @defheight, @installheight ); ");
            pCommand.Parameters.AddWithValue("@partId", in_details.PartID);
            pCommand.Parameters.AddWithValue("@parttype", in_details.PartType);
            pCommand.Parameters.AddWithValue("@vendorCode", in_details.VendorCode);
            pCommand.Parameters.AddWithValue("@custtag", in_details.CustomerTag);
            pCommand.Parameters.AddWithValue("@height", in_details.Height);
            pCommand.Parameters.AddWithValue("@width", in_details.Width);
            pCommand.Parameters.AddWithValue("@depth", in_details.Depth);
            pCommand.Parameters.AddWithValue("@dimensions", in_details.Dimensions);
            pCommand.Parameters.AddWithValue("@pkgcount", in_details.PackageCount);
            pCommand.Parameters.AddWithValue("@lockcount", in_details.LockCount);
            pCommand.Parameters.AddWithValue("@defheight", in_details.DefaultHeight);
            pCommand.Parameters.AddWithValue("@installheight", in_details.InstallHeight);
            string query = pCommand.CommandText;
            retVal = (int)this.PerformCommand(pCommand);
            return retVal;
        }

        public void UpdatePartDetails(PartDetails in_PartDetails)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(ConnectionString, true))
                {
                    connection.Open();
                    using (SQLiteCommand pCommand = 
                         new SQLiteCommand("UPDATE PART_DETAILS " +
                            "SET PART_ID=@partid, PART_TYPE=@parttype, VENDOR_CODE=@vendorCode, CUST_TAG=@custtag, HEIGHT=@height, WIDTH=@width, " +
                            "DEPTH=@depth, DIMENSIONS=@dimension, PKG_COUNT=@pkgcount, LOCK_CNT=@lockcnt, " +
                            "DEF_HEIGHT=@defHeight, INSTALL_HEIGHT=@installHeight  WHERE PART_ID=@partid;", connection))
                    {
                        pCommand.Parameters.AddWithValue("@partid", in_PartDetails.PartID);
                        pCommand.Parameters.AddWithValue("@parttype", in_PartDetails.PartType);
                        pCommand.Parameters.AddWithValue("@vendorCode", in_PartDetails.VendorCode);
                        pCommand.Parameters.AddWithValue("@custtag", in_PartDetails.CustomerTag);
                        pCommand.Parameters.AddWithValue("@height", in_PartDetails.Height);
                        pCommand.Parameters.AddWithValue("@width", in_PartDetails.Width);
                        pCommand.Parameters.AddWithValue("@depth", in_PartDetails.Depth);
                        pCommand.Parameters.AddWithValue("@dimension", in_PartDetails.Dimensions);
                        pCommand.Parameters.AddWithValue("@pkgcount", in_PartDetails.PackageCount);
                        pCommand.Parameters.AddWithValue("@lockcnt", in_PartDetails.LockCount);
                        pCommand.Parameters.AddWithValue("@defHeight", in_PartDetails.DefaultHeight);
                        pCommand.Parameters.AddWithValue("@installHeight", in_PartDetails.InstallHeight);
                        pCommand.Parameters.AddWithValue("@id", in_PartDetails.ID);
                        pCommand.ExecuteNonQuery();
                    }
                }

            }
            catch (System.SystemException ex)
            {
                ex.Data.Add("UpdatePartDetails", "UpdatePartDetails.");
                throw ex;
            }
        }

        /// <summary>
        /// Sends the pending row changes of in_PartDetails to PART_DETAILS, the same way
        /// UpdatePartOptions does for options. Unlike that method, it has no catch, so exceptions
        /// reach the caller untagged.
        /// </summary>
        public void UpdatePartDetails(DataTable in_PartDetails)
        {
            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString, true))
            {
                connection.Open();
                    SQLiteDataAdapter dbAdapter = new SQLiteDataAdapter("SELECT * FROM PART_DETAILS; ", connection);
                    SQLiteCommandBuilder cb = new SQLiteCommandBuilder(dbAdapter);

                    dbAdapter.UpdateCommand = cb.GetUpdateCommand();
                    dbAdapter.InsertCommand = cb.GetInsertCommand();
                    dbAdapter.DeleteCommand = cb.GetDeleteCommand();
                    dbAdapter.AcceptChangesDuringUpdate = true;
                    dbAdapter.Update(in_PartDetails);
                connection.Close();
            }
        }

        #endregion

    }
}
