/*
 * Saves edited DataTables back to a SQLite database and runs single-row inserts, updates, deletes
 * and reads for part details, attributes, addresses, sold-to data and project management rows.
 * Table-level saves build a SQLiteDataAdapter on a fresh connection, give it insert, update and
 * delete commands written by hand or by SQLiteCommandBuilder, and let Update() pick a command from
 * each row's state. Single-row methods build a parameterised command with no connection and pass
 * it to PerformCommand, or open their own connection inline, so no connection is kept between
 * calls. ADDRESS_3 and SOLDTO are written, read and cleared only at row ID 1, so those methods
 * must agree on that key.
 */
using static LanleVel.Specification.DataDefinitions;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace LanleVel.Specification
{
    public partial class Database
    {
        #region PART_DETAILS table operations

        /// <summary>
        /// Writes every pending change in in_DetailsTable to PART_DETAILS: Added rows go through
        /// the INSERT below, Modified rows through the UPDATE, Deleted rows through the DELETE, and
        /// Unchanged rows are skipped. The table must carry the columns named as source columns
        /// below (ID, PART_ID, PART_TYPE and so on), because each parameter reads its value from
        /// that column of the row being saved.
        /// </summary>
        public void UpdatePartDetailsData(DataTable in_DetailsTable)
        {
            // The connection lives only for this call; the using block disposes it even when
            // Update throws partway through the rows.
            using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
            {
                conn.Open();

                // An adapter with hand-written commands; all three commands below are bound to
                // conn, which must be open before Update runs them.
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                SQLiteCommand command;
                // Lists the PART_DETAILS columns that the parameters below map. Update() itself
                // runs only the insert, update and delete commands.
                adapter.SelectCommand = new SQLiteCommand("SELECT ID, PART_ID, PART_TYPE, VENDOR_CODE, CUST_TAG, HEIGHT, WIDTH, DEPTH, DIMENSIONS, PKG_COUNT, LOCK_CNT, DEF_HEIGHT, INSTALL_HEIGHT FROM PART_DETAILS " + ";", conn);

                #region UPDATE PART_DETAILS
                // This first command object only carries the SQL text; the copy made on the next
                // line is the one bound to conn and given to the adapter.
                command = new SQLiteCommand("UPDATE PART_DETAILS SET PART_ID=@partId, PART_TYPE=@parttype, VENDOR_CODE=@vendorCode, CUST_TAG=@custtag, HEIGHT=@height, WIDTH=@width, DEPTH=@depth, DIMENSIONS=@dimensions, PKG_COUNT=@packageCount, LOCK_CNT=@lockCount, DEF_HEIGHT=@defheight, INSTALL_HEIGHT=@installheight WHERE PART_DETAILS.ID=@detail_id ;");
                adapter.UpdateCommand = new SQLiteCommand(command.CommandText, conn);

                // Each Add names the SQL parameter, its DbType and size, and the DataTable column
                // it reads. For a modified row with PART_ID 7 and HEIGHT "80", @partId becomes 7
                // and @height "80" when that row's UPDATE runs.
                adapter.UpdateCommand.Parameters.Add("@partId", DbType.Int32, 1000, "PART_ID");
                adapter.UpdateCommand.Parameters.Add("@parttype", DbType.String, 1024, "PART_TYPE");
                adapter.UpdateCommand.Parameters.Add("@vendorCode", DbType.String, 1024, "VENDOR_CODE");
                adapter.UpdateCommand.Parameters.Add("@custtag", DbType.String, 1024, "CUST_TAG");
                adapter.UpdateCommand.Parameters.Add("@height", DbType.String, 1024, "HEIGHT");
                adapter.UpdateCommand.Parameters.Add("@width", DbType.String, 1024, "WIDTH");
                adapter.UpdateCommand.Parameters.Add("@depth", DbType.String, 1024, "DEPTH");
                adapter.UpdateCommand.Parameters.Add("@dimensions", DbType.String, 1024, "DIMENSIONS");

                adapter.UpdateCommand.Parameters.Add("@packageCount", DbType.Int32, 1000, "PKG_COUNT");
                adapter.UpdateCommand.Parameters.Add("@lockCount", DbType.Int32, 1024, "LOCK_CNT");
                adapter.UpdateCommand.Parameters.Add("@defheight", DbType.String, 1024, "DEF_HEIGHT");
                adapter.UpdateCommand.Parameters.Add("@installheight", DbType.String, 1024, "INSTALL_HEIGHT");

                // The row to change is found by its ID, not by PART_ID, so several detail rows may
                // share a PART_ID and still be updated one at a time.
                SQLiteParameter parameter = adapter.UpdateCommand.Parameters.Add("@detail_id", DbType.Int32, 1000, "ID");
                parameter.SourceColumn = "ID";
                // Reading the Original version keeps the WHERE clause on the stored key even if ID
                // was edited in the DataTable. A row whose ID went from 5 to 6 still updates the
                // database row 5.
                parameter.SourceVersion = DataRowVersion.Original;
                #endregion UPDATE PART_DETAILS

                #region INSERT PART_DETAILS

                // ID is left out of the column list, so SQLite supplies the key for each new row.
                // The IDs that existing rows get in the DataTable do not reach the database
                // through this statement.
                command = new SQLiteCommand("INSERT INTO PART_DETAILS (PART_ID, PART_TYPE, VENDOR_CODE, CUST_TAG, HEIGHT,  WIDTH, DEPTH, DIMENSIONS, PKG_COUNT, LOCK_CNT, DEF_HEIGHT, INSTALL_HEIGHT) " +
                                            "VALUES (@partId, @parttype, @vendorCode, @custtag, @height, @width, @depth, @dimensions, @pkgcount, @lockcount, @defheight, @installheight ); ");
                adapter.InsertCommand = new SQLiteCommand(command.CommandText, conn);
                adapter.InsertCommand.Parameters.Add("@partId", DbType.Int32, 1000, "PART_ID");
                adapter.InsertCommand.Parameters.Add("@parttype", DbType.String, 1024, "PART_TYPE");
                adapter.InsertCommand.Parameters.Add("@vendorCode", DbType.String, 1024, "VENDOR_CODE");
                adapter.InsertCommand.Parameters.Add("@custtag", DbType.String, 1024, "CUST_TAG");
                adapter.InsertCommand.Parameters.Add("@height", DbType.String, 1024, "HEIGHT");
                adapter.InsertCommand.Parameters.Add("@width", DbType.String, 1024, "WIDTH");
                adapter.InsertCommand.Parameters.Add("@depth", DbType.String, 1024, "DEPTH");
                adapter.InsertCommand.Parameters.Add("@dimensions", DbType.String, 1024, "DIMENSIONS");

                // These parameter names (@pkgcount, @lockcount) differ from the UPDATE's
                // @packageCount and @lockCount. Each matches its own SQL text, so a rename must
                // change the statement and the Add call together.
                adapter.InsertCommand.Parameters.Add("@pkgcount", DbType.Int32, 1000, "PKG_COUNT");
                adapter.InsertCommand.Parameters.Add("@lockcount", DbType.Int32, 1024, "LOCK_CNT");
                adapter.InsertCommand.Parameters.Add("@defheight", DbType.String, 1024, "DEF_HEIGHT");
                adapter.InsertCommand.Parameters.Add("@installheight", DbType.String, 1024, "INSTALL_HEIGHT");

                #endregion INSERT PART_DETAILS

                #region DELETE PART_DETAILS

                // This DELETE matches on PART_ID rather than ID. Removing one DataTable row
                // deletes every PART_DETAILS row that has the same PART_ID value.
                command = new SQLiteCommand("DELETE FROM PART_DETAILS WHERE PART_ID=@part_id ; ");
                adapter.DeleteCommand = new SQLiteCommand(command.CommandText, conn);

                parameter = adapter.DeleteCommand.Parameters.Add("@part_id", DbType.Int32, 1000, "PART_ID");

                #endregion DELETE PART_DETAILS

                // Runs the command for each changed row in table order. With the default
                // AcceptChangesDuringUpdate, each row that succeeds is marked Unchanged, so
                // calling this again does not repeat it. A failing row throws, and the rows saved
                // before it stay saved.
                adapter.Update(in_DetailsTable);

                conn.Close();
            } // CONNECTION STMT
        } // UpdatePartDetailsData

        #endregion

        #region GENERAL TABLE OPERATIONS

        /// <summary>
        /// Saves the pending changes of any DataTable to the table named tableName, with commands
        /// generated from that table's schema. Because the generated UPDATE and DELETE need a key
        /// to locate rows, the database table needs a primary key or unique column. The DataTable's
        /// columns must line up with what SELECT * returns.
        /// </summary>
        public void UpdateDataTable(DataTable inDataTable, string tableName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();

                    SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                    // The table name is joined into the SQL text as given, so it must be a valid
                    // SQLite table name; the builder reads this SELECT's schema to write the other
                    // three commands.
                    SQLiteCommand selectCommand = new SQLiteCommand("SELECT * FROM " + tableName + "; ", conn);
                    adapter.SelectCommand = selectCommand;
                    // The builder takes its metadata from adapter.SelectCommand, so the
                    // SelectCommand must be assigned before the Get calls below.
                    SQLiteCommandBuilder commandBuilder = new SQLiteCommandBuilder(adapter);
                    // Generating the three commands up front means a table with no key column
                    // fails here, before any row is written.
                    adapter.UpdateCommand = commandBuilder.GetUpdateCommand();
                    adapter.InsertCommand = commandBuilder.GetInsertCommand();
                    adapter.DeleteCommand = commandBuilder.GetDeleteCommand();

                    // #1. set acceptChangesDuringUpdate to true
                    adapter.AcceptChangesDuringUpdate = true;
                    // #2. accept changes to sata table
                    adapter.Update(inDataTable);

                    // Close is followed by Dispose at the end of the using block; either one
                    // releases the connection.
                    conn.Close();
                } // CONNECTION STMT
            }
            catch (System.Exception e)
            {
                // Any failure in opening the connection, building commands or saving rows goes
                // back to the caller.
                throw e;
            }
        } // UpdateDataTable

        #endregion

        #region ATTRIBUTE_DATA TABLE OPERATIONS

        /// <summary>
        /// Adds one ATTRIBUTE_DATA row for in_AttribData.PartId and returns PerformCommand's result
        /// cast to int. The ID column is left for SQLite to assign.
        /// </summary>
        public int InsertAtttributeData(DataDefinitions.AttributeData in_AttribData)
        {
            int result = -1;

            // The command has no connection of its own; PerformCommand runs it. The using block
            // disposes the command once that call returns or throws.
            using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO ATTRIBUTE_DATA (PART_ID, NOTE, DESCRIPTION) VALUES (@partId, @note, @description ); "))
            {
                cmd.Parameters.AddWithValue("@partId", in_AttribData.PartId);
                cmd.Parameters.AddWithValue("@note", in_AttribData.Note);
                cmd.Parameters.AddWithValue("@description", in_AttribData.Description);
                String query = cmd.CommandText;
                // The cast to int throws InvalidCastException at run time if PerformCommand
                // returns anything other than a boxed int.
                result = (int)PerformCommand(cmd);
            }

            return result;
        } //InsertAtttributeData

        /// <summary>
        /// Joins every attribute row of one part into two newline-separated strings. For rows with
        /// notes "A" and "B", attributeNotes is "A\nB\n". A part with no rows gives two empty
        /// strings. A NULL column turns into "", so that row adds only "\n".
        /// </summary>
        public void GetAttributeNotes(long partID, out String attributeNotes, out String attributeDescriptions)
        {
            try
            {
                // GetAttributeData takes an int, so partID is narrowed to int here.
                DataTable tbl = GetAttributeData((int)partID);

                attributeNotes = "";
                attributeDescriptions = "";

                // Both strings are built in the same pass, so line n of attributeNotes and line n
                // of attributeDescriptions come from the same row.
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    // The row indexer returns DBNull.Value, not null, for a NULL column, and
                    // DBNull's ToString gives "". The ?. guard therefore does not change the
                    // result for database NULLs.
                    attributeNotes += tbl.Rows[i]["NOTE"]?.ToString() + "\n";
                    attributeDescriptions += tbl.Rows[i]["DESCRIPTION"]?.ToString() + "\n";
                } // for
            }
            catch (System.Exception exp)
            {
                // Tags the exception with this method's name in its Data dictionary before passing
                // it up, so callers can see where it came from.
                exp.Data.Add("GetAttributeNotes", "GetAttributeNotes");
                throw exp;
            }
        } // GetAttributeNotes

        /// <summary>
        /// Loads every ATTRIBUTE_DATA row, for all parts, into the caller's table through FillData.
        /// </summary>
        public void GetAttributes(ref DataTable in_DataTable)
        {
            String strSQL = "SELECT * FROM ATTRIBUTE_DATA; ";

            this.FillData(strSQL, ref in_DataTable);
        }

        /// <summary>
        /// Saves ATTRIBUTE_DATA changes with hand-written commands, the same way
        /// UpdatePartDetailsData does for PART_DETAILS. The DataTable must have ID, PART_ID, NOTE
        /// and DESCRIPTION columns.
        /// </summary>
        public void UpdateAtttributeData_OLD(DataTable in_AttribTable)
        {
            using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
            {
                conn.Open();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                SQLiteCommand command;
                // The parameters below map these four columns.
                adapter.SelectCommand = new SQLiteCommand("SELECT ID, PART_ID, NOTE, DESCRIPTION FROM ATTRIBUTE_DATA; ", conn);

                #region UPDATE

                command = new SQLiteCommand("UPDATE ATTRIBUTE_DATA SET PART_ID=@partId, NOTE=@note, DESCRIPTION=@description WHERE ATTRIBUTE_DATA.ID=@AttribID ;");
                adapter.UpdateCommand = new SQLiteCommand(command.CommandText, conn);

                adapter.UpdateCommand.Parameters.Add("@partId", DbType.Int32, 1000, "PART_ID");
                adapter.UpdateCommand.Parameters.Add("@note", DbType.String, 256, "NOTE");
                adapter.UpdateCommand.Parameters.Add("@description", DbType.String, 1024, "DESCRIPTION");

                // ID is declared Int64 here and read from the Original version, so an edited ID
                // still targets the stored row.
                SQLiteParameter parameter = adapter.UpdateCommand.Parameters.Add("@AttribID", DbType.Int64, 1000, "ID");
                parameter.SourceColumn = "ID";
                parameter.SourceVersion = DataRowVersion.Original;

                #endregion UPDATE

                #region INSERT INTO ATTRIBUTE_DATA
                // New rows get their ID from SQLite, since ID is not in the column list.
                command = new SQLiteCommand("INSERT INTO ATTRIBUTE_DATA (PART_ID, NOTE, DESCRIPTION) VALUES (@partId, @note, @description ); ");
                adapter.InsertCommand = new SQLiteCommand(command.CommandText, conn);

                adapter.InsertCommand.Parameters.Add("@partId", DbType.Int32, 1000, "PART_ID");
                adapter.InsertCommand.Parameters.Add("@note", DbType.String, 1024, "NOTE");
                parameter = adapter.InsertCommand.Parameters.Add("@description", DbType.String, 1024, "DESCRIPTION");

                #endregion INSERT ATTRIBUTE_DATA

                #region DELETE FROM ATTRIBUTE_DATA

                // Unlike the PART_DETAILS delete, this removes one row by its own ID.
                command = new SQLiteCommand("DELETE FROM ATTRIBUTE_DATA WHERE ID=@AttribID ; ");
                adapter.DeleteCommand = new SQLiteCommand(command.CommandText, conn);

                // A Deleted row only keeps its Original values, so the key is bound to
                // DataRowVersion.Original.
                parameter = adapter.DeleteCommand.Parameters.Add("@AttribID", DbType.Int32);
                parameter.SourceColumn = "ID";
                parameter.SourceVersion = DataRowVersion.Original;
                #endregion DELETE FROM ATTRIBUTE_DATA

                // #1. set acceptChangesDuringUpdate to true
                adapter.AcceptChangesDuringUpdate = true;
                // #2. accept changes to sata table
                var p = adapter.InsertCommand.Parameters;
                // AcceptChangesDuringUpdate, set to true above, marks each row that saves
                // successfully as Unchanged.
                adapter.Update(in_AttribTable);

                conn.Close();
            } // CONNECTION STMT
        } // UpdateAtttributeData_OLD

        /// <summary>
        /// Saves ATTRIBUTE_DATA changes using commands that SQLiteCommandBuilder derives from
        /// SELECT *. The DataTable therefore has to match the full table layout, and the table
        /// needs a key the builder can use in WHERE clauses.
        /// </summary>
        public void UpdateAtttributeData(DataTable in_AttribTable)
        {
            using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
            {
                conn.Open();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter();

                SQLiteCommand selectCommand = new SQLiteCommand("SELECT * FROM ATTRIBUTE_DATA; ", conn);
                adapter.SelectCommand = selectCommand;
                // The builder reads the schema from the SELECT assigned just above, so the two
                // assignments cannot change order.
                SQLiteCommandBuilder commandBuilder = new SQLiteCommandBuilder(adapter);
                adapter.UpdateCommand = commandBuilder.GetUpdateCommand();
                adapter.InsertCommand = commandBuilder.GetInsertCommand();
                adapter.DeleteCommand = commandBuilder.GetDeleteCommand();

                // #1. set acceptChangesDuringUpdate to true
                adapter.AcceptChangesDuringUpdate = true;
                // #2. accept changes to sata table
                adapter.Update(in_AttribTable);

                conn.Close();
            } // CONNECTION STMT
        } // UpdateAtttributeData

        /// <summary>
        /// Overwrites PART_ID, NOTE and DESCRIPTION of the row whose ID equals in_AttribData.ID, so
        /// one call can also move an attribute to another part. If no row has that ID, nothing
        /// changes.
        /// </summary>
        public int UpdateAtttributeData(DataDefinitions.AttributeData in_AttribData)
        {
            int result = -1;

            using (SQLiteCommand cmd = new SQLiteCommand("UPDATE ATTRIBUTE_DATA SET PART_ID=@partId, NOTE=@note, DESCRIPTION=@description WHERE ATTRIBUTE_DATA.ID=@id ;"))
            {
                cmd.Parameters.AddWithValue("@partId", in_AttribData.PartId);
                cmd.Parameters.AddWithValue("@note", in_AttribData.Note);
                cmd.Parameters.AddWithValue("@description", in_AttribData.Description);
                // @id selects the row; the three values before it are the new contents.
                cmd.Parameters.AddWithValue("@id", in_AttribData.ID);
                result = (int)PerformCommand(cmd);
            }

            return result;
        } // UpdateAtttributeData

        /// <summary>
        /// Deletes a single attribute row only when both its ID and its PART_ID match. An ID that
        /// belongs to another part deletes nothing.
        /// </summary>
        public void DeleteAtttributeData(DataDefinitions.AttributeData in_AttribData)
        {
            // Requiring PART_ID as well means an attribute is removed only through the part it
            // belongs to.
            using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM ATTRIBUTE_DATA WHERE ATTRIBUTE_DATA.ID=@id AND PART_ID=@partId ;"))
            {
                cmd.Parameters.AddWithValue("@id", in_AttribData.ID);
                cmd.Parameters.AddWithValue("@partId", in_AttribData.PartId);
                PerformCommand(cmd);
            }
        } // DeleteAtttributeData

        /// <summary>
        /// Removes every attribute row of one part; a part with no rows is not an error.
        /// </summary>
        public void DeleteAttributeData(int part_id)
        {
            using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM ATTRIBUTE_DATA WHERE PART_ID=@partId ;"))
            {
                cmd.Parameters.AddWithValue("@partId", part_id);
                PerformCommand(cmd);
            }
        } // DeleteAttributeData

        /// <summary>
        /// Empties ATTRIBUTE_DATA for every part in one statement.
        /// </summary>
        public void DeleteAllAtttributeData()
        {
            try
            {
                String query = "DELETE FROM ATTRIBUTE_DATA ;";
                // Uses the PerformCommand overload that takes SQL text and a second string, here
                // "".
                PerformCommand(query, "");
            }
            catch (Exception)
            {
                throw;
            }
        } //DeleteAllAtttributeData

        /// <summary>
        /// Copies each NOTE and DESCRIPTION row of sourcePartId under destinationPartId in a single
        /// INSERT ... SELECT. If the source part has 3 rows, 3 new rows are added with the
        /// destination's PART_ID and new IDs. Rows the destination part already had are kept.
        /// </summary>
        public int CopyAttributes(int sourcePartId, int destinationPartId)
        {
            int result = -1;

            try
            {
                // Both part IDs are passed as parameters; @destinationPartId is selected as a
                // constant, so every copied row gets that value in PART_ID.
                String strSQL = "INSERT INTO ATTRIBUTE_DATA (PART_ID, NOTE, DESCRIPTION )  SELECT @destinationPartId, NOTE, DESCRIPTION " +
                                                                                " FROM ATTRIBUTE_DATA" +
                                                                                " WHERE PART_ID=@sourcePartId ; ";
                SQLiteCommand cmd = new SQLiteCommand(strSQL);
                cmd.Parameters.AddWithValue("@destinationPartId", destinationPartId);
                cmd.Parameters.AddWithValue("@sourcePartId", sourcePartId);
                // On failure the catch below tags the exception with this method's name and
                // rethrows it.
                result = (int)PerformCommand(cmd);

                return result;
            }
            catch (Exception exp)
            {
                exp.Data.Add("CopyAttributes", "CopyAttributes");
                throw exp;
            }
        } // CopyAttributes

        #endregion ATTRIBUTE_DATA TABLE OPERATIONS

        /// <summary>
        /// Returns the ID of the row with the largest rowid in tableName, or -1 if the table is
        /// empty. For rows with IDs 3, 7 and 9 inserted in that order, it returns 9.
        /// </summary>
        public long GetLastInsertRowID(String tableName)
        {
            long result = -1;

            try
            {
                SQLiteConnection dbConnection = new SQLiteConnection(ConnectionString, true);
                dbConnection.Open();
                // The table name is joined into the SQL as given. Ordering by rowid descending
                // with LIMIT 1 reads just the newest-rowid row.
                string sql = "select ID from " + tableName + " order by rowid desc limit 1;";
                SQLiteCommand command = new SQLiteCommand(sql, dbConnection);
                // ExecuteScalar returns null for an empty table, which becomes -1. An integer ID
                // arrives as a boxed long, which the long? cast unboxes.
                result = (long?)command.ExecuteScalar() ?? -1;

                dbConnection.Close();

                return result;
            }
            catch (SystemException e)
            {
                throw e;
            }
        } // GetLastInsertRowID

        /// <summary>
        /// Adds a trigger on ITEM_DATA: after each row update where the new MODIFICATION_DATE_TIME
        /// is earlier than the old one, that row's value is set to CURRENT_TIMESTAMP. The statement
        /// has no IF NOT EXISTS, so running it when the trigger already exists makes SQLite report
        /// an error.
        /// </summary>
        public void CreateModificationTrigger()
        {
            // The trigger's inner UPDATE matches the changed row by OLD.ID.
            string sql = "CREATE TRIGGER [UpdateModificationTime] AFTER UPDATE ON ITEM_DATA FOR EACH ROW WHEN NEW.MODIFICATION_DATE_TIME < OLD.MODIFICATION_DATE_TIME BEGIN UPDATE ITEM_DATA SET MODIFICATION_DATE_TIME=CURRENT_TIMESTAMP WHERE ID=OLD.ID ; END;";

            PerformCommand(sql, "");
        }

        /// <summary>
        /// Predicts the next ID as one past the ID found by GetLastInsertRowID. If the last ID is
        /// 41, this returns 42. For an empty table it returns -1 unchanged.
        /// </summary>
        public long NextRowID(string tableName)
        {
            long nextRow = GetLastInsertRowID(tableName);
            // -1 is passed through so callers can still tell an empty table apart from a real ID.
            if (-1 != nextRow)
                nextRow++;

            return nextRow;
        } // NextRowID

        #region Address3 table DB Operations 

        /// <summary>
        /// Inserts a row to ADDRESS_3 table
        /// </summary>
        /// <param name="in_Address3"> address information to insert </param>

        public int InsertProjectInfoAddress3(DataDefinitions.Address3Information in_Address3)
        {
            // Inserts one ADDRESS_3 row built from every field of in_Address3, including both
            // dates, and returns PerformCommand's result as an int. ID is not in the column list,
            // so SQLite assigns it. The other ADDRESS_3 methods only work on the row whose ID is
            // 1.
            int result = -1;

            try
            {
                // Each column in the list is paired by position with a parameter in VALUES. Adding
                // a column means updating both lists and adding a matching AddWithValue call
                // below.
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO ADDRESS_3 ('PROJECT_ID', 'TYPE','CODE', 'COMPANY', 'ADDRESS1','ADDRESS2', 'ADDRESS3','CITY', 'STATE', 'COUNTRY', 'POSTALCODE', 'CONTACTNAME', 'PHONE', 'EMAIL', 'CUSTOM', 'CREATE_DATE','MODIFICATION_DATE') VALUES  ( @project_id, @type, @code, @company, @address1,@address2,@address3, @city, @state, @country, @postalcode, @contactname, @phone, @email,@custom, @create_date,@modification_date); ");
                cmd.Parameters.AddWithValue("@project_id", in_Address3.ProjectId);
                cmd.Parameters.AddWithValue("@type", in_Address3.Type);
                cmd.Parameters.AddWithValue("@code", in_Address3.Code);
                cmd.Parameters.AddWithValue("@company", in_Address3.Company);
                cmd.Parameters.AddWithValue("@address1", in_Address3.Address1);
                cmd.Parameters.AddWithValue("@address2", in_Address3.Address2);
                cmd.Parameters.AddWithValue("@address3", in_Address3.Address3);
                cmd.Parameters.AddWithValue("@city", in_Address3.City);
                cmd.Parameters.AddWithValue("@state", in_Address3.State);
                cmd.Parameters.AddWithValue("@country", in_Address3.Country);
                cmd.Parameters.AddWithValue("@postalcode", in_Address3.PostalCode);
                cmd.Parameters.AddWithValue("@contactname", in_Address3.ContactName);
                cmd.Parameters.AddWithValue("@phone", in_Address3.Phone);
                cmd.Parameters.AddWithValue("@email", in_Address3.email);
                cmd.Parameters.AddWithValue("@custom", in_Address3.custom);
                cmd.Parameters.AddWithValue("@create_date", in_Address3.CreateDate);
                cmd.Parameters.AddWithValue("@modification_date", in_Address3.ModificationDate);
                String query = cmd.CommandText;
                // If this fails, the catch below tags the exception with this method's name and
                // rethrows it.
                result = (int)PerformCommand(cmd);
            }
            catch (System.Exception exp)
            {
                exp.Data.Add("InsertProjectInfoAddress3", "InsertProjectInfoAddress3");
                throw exp;
            }

            return result;
        } //InsertProjectInfoAddress3

        /// <summary>
        /// Runs the same ADDRESS_3 insert as InsertProjectInfoAddress3, with unquoted column names
        /// and no catch, so exceptions reach the caller without the added Data entry.
        /// </summary>
        public int InsertProjectInfoAddress3SQLite(DataDefinitions.Address3Information in_Address3)
        {
            // This starting value is always replaced by PerformCommand's result or skipped by an
            // exception.
            int result = 1;

            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO ADDRESS_3 (PROJECT_ID, TYPE, CODE, COMPANY, ADDRESS1,ADDRESS2,ADDRESS3, CITY, STATE, COUNTRY, POSTALCODE, CONTACTNAME, PHONE, EMAIL,CUSTOM, CREATE_DATE,MODIFICATION_DATE) " +
                                            "VALUES  (@project_id, @type, @code, @company, @address1, @address2, @address3, @city, @state, @country, @postalcode, @contactname, @phone, @email, @custom, @create_date, @modification_date );");
            cmd.Parameters.AddWithValue("@project_id", in_Address3.ProjectId);
            cmd.Parameters.AddWithValue("@type", in_Address3.Type);
            cmd.Parameters.AddWithValue("@code", in_Address3.Code);
            cmd.Parameters.AddWithValue("@company", in_Address3.Company);
            cmd.Parameters.AddWithValue("@address1", in_Address3.Address1);
            cmd.Parameters.AddWithValue("@address2", in_Address3.Address2);
            cmd.Parameters.AddWithValue("@address3", in_Address3.Address3);
            cmd.Parameters.AddWithValue("@city", in_Address3.City);
            cmd.Parameters.AddWithValue("@state", in_Address3.State);
            cmd.Parameters.AddWithValue("@country", in_Address3.Country);
            cmd.Parameters.AddWithValue("@postalcode", in_Address3.PostalCode);
            cmd.Parameters.AddWithValue("@contactname", in_Address3.ContactName);
            cmd.Parameters.AddWithValue("@phone", in_Address3.Phone);
            cmd.Parameters.AddWithValue("@email", in_Address3.email);
            cmd.Parameters.AddWithValue("@custom", in_Address3.custom);
            cmd.Parameters.AddWithValue("@create_date", in_Address3.CreateDate);
            cmd.Parameters.AddWithValue("@modification_date", in_Address3.ModificationDate);
            result = (int)PerformCommand(cmd);


            return result;
        } // InsertProjectInfoAddress3SQLite

        /// <summary>
        /// Overwrites every column of the ADDRESS_3 row with ID 1 from in_Address3. No ID from the
        /// argument is used, so this relies on the address row already existing under ID 1. If it
        /// does not, nothing is updated.
        /// </summary>
        public int UpdateAddress3Data(DataDefinitions.Address3Information in_Address3)
        {
            int result = -1;

            // The fixed ID=1 in the WHERE clause matches ReadAllAddress3Data and
            // DeleteAllAddress3Data, which also read or delete only ID 1.
            SQLiteCommand cmd = new SQLiteCommand("UPDATE ADDRESS_3 " +
                                         "SET PROJECT_ID=@project_id, " +
                                             "TYPE=@type," +
                                             "CODE=@code, " +
                                             "COMPANY=@company, " +
                                             "ADDRESS1=@address1," +
                                             "ADDRESS2=@address2," +
                                             "ADDRESS3=@address3, " +
                                             "CITY=@city, " +
                                             "STATE=@state, " +
                                             "COUNTRY=@country, " +
                                             "POSTALCODE=@postalcode, " +
                                             "CONTACTNAME=@contactname, " +
                                             "PHONE=@phone, " +
                                             "EMAIL=@email," +
                                             "CUSTOM=@custom, " +
                                             "CREATE_DATE=@create_date," +
                                             "MODIFICATION_DATE=@modification_date " +
                                         "WHERE ADDRESS_3.ID=1 ;");

            // All seventeen parameters are filled, including CREATE_DATE, so the stored creation
            // date becomes whatever the caller passes.
            cmd.Parameters.AddWithValue("@project_id", in_Address3.ProjectId);
            cmd.Parameters.AddWithValue("@type", in_Address3.Type);
            cmd.Parameters.AddWithValue("@code", in_Address3.Code);
            cmd.Parameters.AddWithValue("@company", in_Address3.Company);
            cmd.Parameters.AddWithValue("@address1", in_Address3.Address1);
            cmd.Parameters.AddWithValue("@address2", in_Address3.Address2);
            cmd.Parameters.AddWithValue("@address3", in_Address3.Address3);
            cmd.Parameters.AddWithValue("@city", in_Address3.City);
            cmd.Parameters.AddWithValue("@state", in_Address3.State);
            cmd.Parameters.AddWithValue("@country", in_Address3.Country);
            cmd.Parameters.AddWithValue("@postalcode", in_Address3.PostalCode);
            cmd.Parameters.AddWithValue("@contactname", in_Address3.ContactName);
            cmd.Parameters.AddWithValue("@phone", in_Address3.Phone);
            cmd.Parameters.AddWithValue("@email", in_Address3.email);
            cmd.Parameters.AddWithValue("@custom", in_Address3.custom);
            cmd.Parameters.AddWithValue("@create_date", in_Address3.CreateDate);
            cmd.Parameters.AddWithValue("@modification_date", in_Address3.ModificationDate);
            result = (int)PerformCommand(cmd);

            return result;

        } // UpdateAddress3Data

        #endregion Address3 table DB Operations 

        #region PROJECT_MANAGEMENT table DB operations

        /// <summary>
        /// Inserts one PROJECT_MANAGEMENT row from in_PrjManagement and returns PerformCommand's
        /// result as an int. Failures are tagged with this method's name before being rethrown.
        /// </summary>
        public int InsertProjectInfoManagementSQLite(DataDefinitions.ProjectManagement in_PrjManagement)
        {
            int result = 1;

            try
            {
                // The eight quoted column names are paired by position with the eight parameters
                // in VALUES; ID is left to SQLite.
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO PROJECT_MANAGEMENT( 'PROJECT_ID',  'NAME', 'SALES_NUMBER', 'DEPARTMENT', 'PHONE', 'MOBILE', 'EMAIL','CUSTOM') VALUES  ( @_ProjectId, @_Name, @_SalesNumber, @_Department, @_Phone, @_Mobile, @_Email,@_Custom  ); ");

                cmd.Parameters.AddWithValue("@_ProjectId", in_PrjManagement.ProjectId);
                cmd.Parameters.AddWithValue("@_Name", in_PrjManagement.Name);
                cmd.Parameters.AddWithValue("@_SalesNumber", in_PrjManagement.SalesNumber);
                cmd.Parameters.AddWithValue("@_Department", in_PrjManagement.Department);
                cmd.Parameters.AddWithValue("@_Phone", in_PrjManagement.Phone);
                cmd.Parameters.AddWithValue("@_Mobile", in_PrjManagement.Mobile);
                cmd.Parameters.AddWithValue("@_Email", in_PrjManagement.Email);
                cmd.Parameters.AddWithValue("@_Custom", in_PrjManagement.Custom);
                String query = cmd.CommandText;
                result = (int)PerformCommand(cmd);
            }
            catch (System.Exception exp)
            {
                exp.Data.Add("InsertProjectInfoManagementSQLite", "InsertProjectInfoManagementSQLite");
                throw exp;
            }

            return result;
        } // InsertProjectInfoManagementSQLite

        /// <summary>
        /// Overwrites every data column of the PROJECT_MANAGEMENT row whose ID equals
        /// in_PrjManagement.id. If no row has that ID, nothing changes.
        /// </summary>
        public int UpdateProjectManagement(DataDefinitions.ProjectManagement in_PrjManagement)
        {
            int result = -1;

            SQLiteCommand cmd = new SQLiteCommand("UPDATE PROJECT_MANAGEMENT SET " +
                                                "PROJECT_ID=@_ProjectId,  " +
                                                "NAME=@_Name," +
                                                "SALES_NUMBER=@_SalesNumber, " +
                                                "DEPARTMENT=@_Department, " +
                                                "PHONE=@_Phone," +
                                                "MOBILE=@_Mobile," +
                                                "EMAIL=@_Email," +
                                                "CUSTOM=@_Custom " +
                                            "WHERE  ID=@_Id ;");
            cmd.Parameters.AddWithValue("@_ProjectId", in_PrjManagement.ProjectId);
            cmd.Parameters.AddWithValue("@_Name", in_PrjManagement.Name);
            cmd.Parameters.AddWithValue("@_SalesNumber", in_PrjManagement.SalesNumber);
            cmd.Parameters.AddWithValue("@_Department", in_PrjManagement.Department);
            cmd.Parameters.AddWithValue("@_Phone", in_PrjManagement.Phone);
            cmd.Parameters.AddWithValue("@_Mobile", in_PrjManagement.Mobile);
            cmd.Parameters.AddWithValue("@_Email", in_PrjManagement.Email);
            cmd.Parameters.AddWithValue("@_Custom", in_PrjManagement.Custom);
            // The key comes from the lowercase id member, which is separate from ProjectId.
            // Updating PROJECT_ID does not move the key.
            cmd.Parameters.AddWithValue("@_Id", in_PrjManagement.id);
            result = (int)PerformCommand(cmd);
            return result;
        } // UpdateProjectManagement


        #endregion PROJECT_MANAGEMENT table DB operations 

        #region Empties Tables 

        /// <summary>
        /// Deletes every PROJECT_MANAGEMENT row whose DEPARTMENT equals the given value; rows of
        /// other departments stay.
        /// </summary>
        public void DeleteProjectManagementData(string department)
        {
            int result = -1;
            // The department is sent as a parameter, so its text is compared as a value and is not
            // parsed as SQL.
            SQLiteCommand cmd = new SQLiteCommand("DELETE FROM PROJECT_MANAGEMENT WHERE DEPARTMENT = @department ");
            cmd.Parameters.AddWithValue("@department", department);
            String query = cmd.CommandText;
            result = (int)PerformCommand(cmd);

        }

        /// <summary>
        /// Deletes every ORDER_INFORMATION row whose TYPE equals the given value.
        /// </summary>
        public void DeleteOrderInformationData(string type)
        {
            int result = -1;
            // The comparison uses =, so only exact matches are deleted.
            SQLiteCommand cmd = new SQLiteCommand("DELETE FROM ORDER_INFORMATION WHERE TYPE = @type ");
            cmd.Parameters.AddWithValue("@type", type);
            String query = cmd.CommandText;
            result = (int)PerformCommand(cmd);

        }

        /// <summary>
        /// Deletes only the ADDRESS_3 row with Id 1, the single row that UpdateAddress3Data and
        /// ReadAllAddress3Data use.
        /// </summary>
        public void DeleteAllAddress3Data()
        {
            DeleteDataFromTable("ADDRESS_3", 1, ConnectionString);
        }

        /// <summary>
        /// Removes only row Id 1 of SOLDTO, the same row ReadAllSoldToData reads. The three methods
        /// below likewise remove only row Id 1 of their tables.
        /// </summary>
        public void DeleteAllSoldToData()
        {
            DeleteDataFromTable("SOLDTO", 1, ConnectionString);
        }

        public void DeleteAllShipToData()
        {
            DeleteDataFromTable("SHIPTO", 1, ConnectionString);
        }

        public void DeleteAllDEALINFOData()
        {
            DeleteDataFromTable("DEALERINFO", 1, ConnectionString);
        }

        public void DeleteAllNotes()
        {
            DeleteDataFromTable("NOTES", 1, ConnectionString);
        }

        /// <summary>
        /// Removes every row of the table named tbl, which is joined into the SQL as given. An
        /// empty table is not an error.
        /// </summary>
        public void DeleteAllFromTable(string tbl)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();

                    // The count of deleted rows is not returned to the caller.
                    using (var cmd = new SQLiteCommand("DELETE FROM " + tbl, conn))
                    {
                        int row = cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }
            catch (SystemException e)
            {
                e.Data.Add("DeleteAllFromTable", "DeleteAllFromTable");
                throw e;
            }
        } // DeleteAllFromTable

        /// <summary>
        /// Deletes the row of dTable whose Id equals id. Column names in SQLite are
        /// case-insensitive, so Id matches an ID column. If no row has that id, nothing is deleted.
        /// </summary>
        public void DeleteDataFromTable(string dTable, int id, string connectionString)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();

                    // Only the row key is a parameter; the table name is joined into the SQL text
                    // and must be a valid name.
                    using (var cmd = new SQLiteCommand("DELETE FROM " + dTable + " WHERE Id=@Id", conn))
                    {
                        // An id of 1 is what every DeleteAll wrapper above passes.
                        cmd.Parameters.AddWithValue("@Id", id);
                        int row = cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SystemException e)
            {
                e.Data.Add("DeleteDataFromTable", "DeleteDataFromTable");
                throw e;
            }
        } // DeleteDataFromTable

        #endregion Empties tables 

        #region Reads the Address3, SoldTo, ShipTo tables

        /// <summary>
        /// Reads the ADDRESS_3 row with ID 1
        /// </summary>
        /// <param name="in_Address3"> address3 information filled from the table. </param>
        public void ReadAllAddress3Data(ref DataDefinitions.Address3Information in_Address3)
        {
            try
            {
                // Reads the ADDRESS_3 row with ID 1 into in_Address3. Because the argument is
                // passed by ref, the assignments reach the caller's variable even if
                // Address3Information is a value type.
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();

                    // Only ID 1 is read, the same row UpdateAddress3Data writes.
                    SQLiteCommand command = new SQLiteCommand("select * from ADDRESS_3 WHERE ID=1;", conn);
                    SQLiteDataReader reader = command.ExecuteReader();

                    // If no row has ID 1, the loop body never runs and in_Address3 keeps the
                    // values it came in with.
                    while (reader.Read())
                    {

                        // A NULL column becomes "" through DBNull's ToString. CREATE_DATE and
                        // MODIFICATION_DATE are not copied into in_Address3.
                        in_Address3.ProjectId = reader["PROJECT_ID"].ToString();
                        
                        in_Address3.Type = reader["TYPE"].ToString();
                        in_Address3.Code = reader["CODE"].ToString();
                        in_Address3.Company = reader["COMPANY"].ToString();
                        in_Address3.Address1 = reader["ADDRESS1"].ToString();
                        in_Address3.Address2 = reader["ADDRESS2"].ToString();
                        in_Address3.Address3 = reader["ADDRESS3"].ToString();
                        in_Address3.City = reader["CITY"].ToString();
                        in_Address3.State = reader["STATE"].ToString();
                        in_Address3.Country = reader["COUNTRY"].ToString();
                        in_Address3.PostalCode = reader["POSTALCODE"].ToString();
                        in_Address3.ContactName = reader["CONTACTNAME"].ToString();
                        in_Address3.Phone = reader["PHONE"].ToString();
                        in_Address3.email = reader["EMAIL"].ToString();
                        in_Address3.custom = reader["CUSTOM"].ToString();
                    }
                    reader.Close();
                }
            }
            catch (SystemException e)
            {
                e.Data.Add("ReadAllAddress3Data", "ReadAllAddress3Data");
                throw e;
            }
        } // ReadAllAddress3Data

        /// <summary>
        /// Reads the SOLDTO row with ID 1
        /// </summary>
        /// <param name="in_SoldTo"> soldto information filled from the table. </param>
        public void ReadAllSoldToData(ref DataDefinitions.SoldToInformation in_SoldTo)
        {
            try
            {
                // Reads the SOLDTO row with ID 1 into in_SoldTo, the same way ReadAllAddress3Data
                // reads ADDRESS_3. If the row is missing, in_SoldTo keeps its incoming values.
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();

                    SQLiteCommand command = new SQLiteCommand("select * from SOLDTO WHERE ID=1;", conn);

                    SQLiteDataReader reader = command.ExecuteReader();

                    // The loop runs at most once when ID is unique. If several rows had ID 1, the
                    // last one read would win.
                    while (reader.Read())
                    {

                        // Each column is copied as a string, and a NULL column becomes "".
                        in_SoldTo.ProjectId = reader["PROJECT_ID"].ToString();

                        in_SoldTo.Type = reader["TYPE"].ToString();
                        in_SoldTo.Code = reader["CODE"].ToString();
                        in_SoldTo.Company = reader["COMPANY"].ToString();
                        in_SoldTo.Address1 = reader["ADDRESS1"].ToString();
                        in_SoldTo.Address2 = reader["ADDRESS2"].ToString();
                        in_SoldTo.Address3 = reader["ADDRESS3"].ToString();
                        in_SoldTo.City = reader["CITY"].ToString();
                        in_SoldTo.State = reader["STATE"].ToString();
                        in_SoldTo.Country = reader["COUNTRY"].ToString();
                        in_SoldTo.PostalCode = reader["POSTALCODE"].ToString();
                        in_SoldTo.ContactName = reader["CONTACTNAME"].ToString();
                        in_SoldTo.Phone = reader["PHONE"].ToString();
                        in_SoldTo.Email = reader["EMAIL"].ToString();
                        in_SoldTo.custom = reader["CUSTOM"].ToString();
                    }
                    reader.Close();
                }
            }
            catch (SystemException e)
            {
                e.Data.Add("ReadAllSoldToData", "ReadAllSoldToData");
                throw e;
            }
        } // ReadAllSoldToData

        #endregion Reads the Address3 , SodlTo and ShipTo tables
    } // Database
}
