/*
 * Stores project address blocks (ship-to, sold-to, dealer), standard option rows, order
 * information, notes, additional charges and tax rows in a SQLite database, and reads order
 * information back. Most methods copy the fields of a DataDefinitions object into named parameters
 * of a SQLiteCommand and pass it to PerformCommand, returning its result as an int.
 * UpdateStandardOptionData, GetOrderInfoAllData and UpdateTaxAmount instead open their own
 * connection from ConnectionString. The update methods match rows by PROJECT_ID, by TYPE or by ID,
 * so the caller must know which key a given table uses. Several methods record their own name in
 * the exception's Data before rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace LanleVel.Specification
{
    public partial class Database
    {
        #region Information Public Functions

        /// <summary>
        /// Overwrites every SHIPTO row whose PROJECT_ID equals in_ShipTo.ProjectId. PROJECT_ID is
        /// set to the value it is matched on, so it never changes. CREATE_DATE is overwritten too,
        /// so the caller must pass the original creation date to keep it. If no row has that
        /// project id, nothing is written and no row is inserted.
        /// </summary>
        public int UpdateShipToData(DataDefinitions.ShipToInformation in_ShipTo)
        {
            int _return = -1;
            // Parameters are bound by name, so the order of the AddWithValue calls below need not
            // follow the SQL. Each @name in this text needs a parameter with exactly that name.
            SQLiteCommand cmd = new SQLiteCommand("UPDATE SHIPTO SET PROJECT_ID=@project_id,TYPE=@type, CODE=@code, COMPANY=@company, ADDRESS1=@address1,ADDRESS2=@address2,ADDRESS3=@address3, CITY=@city, STATE=@state, COUNTRY=@country, POSTALCODE=@postalcode, CONTACTNAME=@contactname, PHONE=@phone, EMAIL=@email, CUSTOM=@custom,CREATE_DATE=@create_date,MODIFICATION_DATE=@modification_date WHERE SHIPTO.PROJECT_ID=@project_id ;");
            cmd.Parameters.AddWithValue("@project_id", in_ShipTo.ProjectId);
            cmd.Parameters.AddWithValue("@type", in_ShipTo.Type);
            cmd.Parameters.AddWithValue("@code", in_ShipTo.Code);
            cmd.Parameters.AddWithValue("@company", in_ShipTo.Company);
            cmd.Parameters.AddWithValue("@address1", in_ShipTo.Address1);
            cmd.Parameters.AddWithValue("@address2", in_ShipTo.Address2);
            cmd.Parameters.AddWithValue("@address3", in_ShipTo.Address3);
            cmd.Parameters.AddWithValue("@city", in_ShipTo.City);
            cmd.Parameters.AddWithValue("@state", in_ShipTo.State);
            cmd.Parameters.AddWithValue("@country", in_ShipTo.Country);
            cmd.Parameters.AddWithValue("@postalcode", in_ShipTo.PostalCode);
            cmd.Parameters.AddWithValue("@contactname", in_ShipTo.ContactName);
            cmd.Parameters.AddWithValue("@phone", in_ShipTo.Phone);
            cmd.Parameters.AddWithValue("@email", in_ShipTo.Email);
            cmd.Parameters.AddWithValue("@custom", in_ShipTo.custom);
            cmd.Parameters.AddWithValue("@create_date", in_ShipTo.CreateDate);
            cmd.Parameters.AddWithValue("@modification_date", in_ShipTo.ModificationDate);

            // The -1 above is only a placeholder. It is always replaced by PerformCommand's result
            // converted to int, and if that call throws, the exception propagates instead of -1
            // being returned.
            _return = (int)PerformCommand(cmd);

            return _return;
        }
        /// <summary>
        /// Adds one SOLDTO row of 17 columns taken from in_SoldTo. Nothing here checks for an
        /// existing row with the same PROJECT_ID, so two calls for one project add two rows unless
        /// the schema rejects the second. UpdateSoldToData would then rewrite both, because it
        /// matches on PROJECT_ID.
        /// </summary>
        public int InsertProjectInfoSoldTo(DataDefinitions.SoldToInformation in_SoldTo)
        {
            int _return = -1;
            // The column list and the VALUES list must stay in the same order and count, 17 each,
            // because SQLite pairs them by position.
            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO SOLDTO (PROJECT_ID, TYPE, CODE, COMPANY, ADDRESS1,ADDRESS2, ADDRESS3,CITY, STATE, COUNTRY, POSTALCODE, CONTACTNAME, PHONE, EMAIL,CUSTOM, CREATE_DATE,MODIFICATION_DATE) VALUES " +
              " (@project_id, @type, @code, @company, @address1,@address2,@address3, @city, @state, @country, @postalcode, @contactname, @phone, @email,@custom, @create_date,@modification_date); ");
            cmd.Parameters.AddWithValue("@project_id", in_SoldTo.ProjectId);
            cmd.Parameters.AddWithValue("@type", in_SoldTo.Type);
            cmd.Parameters.AddWithValue("@code", in_SoldTo.Code);
            cmd.Parameters.AddWithValue("@company", in_SoldTo.Company);
            cmd.Parameters.AddWithValue("@address1", in_SoldTo.Address1);
            cmd.Parameters.AddWithValue("@address2", in_SoldTo.Address2);
            cmd.Parameters.AddWithValue("@address3", in_SoldTo.Address3);
            cmd.Parameters.AddWithValue("@city", in_SoldTo.City);
            cmd.Parameters.AddWithValue("@state", in_SoldTo.State);
            cmd.Parameters.AddWithValue("@country", in_SoldTo.Country);
            cmd.Parameters.AddWithValue("@postalcode", in_SoldTo.PostalCode);
            cmd.Parameters.AddWithValue("@contactname", in_SoldTo.ContactName);
            cmd.Parameters.AddWithValue("@phone", in_SoldTo.Phone);
            cmd.Parameters.AddWithValue("@email", in_SoldTo.Email);
            cmd.Parameters.AddWithValue("@custom", in_SoldTo.custom);
            cmd.Parameters.AddWithValue("@create_date", in_SoldTo.CreateDate);
            cmd.Parameters.AddWithValue("@modification_date", in_SoldTo.ModificationDate);
            string SQLquery = cmd.CommandText;
            _return = (int)PerformCommand(cmd);

            return _return;
        }
        /// <summary>
        /// Writes the same 17 SOLDTO columns as InsertProjectInfoSoldTo with identical parameter
        /// names. Its starting value of 1 rather than -1 makes no difference, since
        /// PerformCommand's result overwrites it.
        /// </summary>
        public int InsertProjectInfoSoldToSQLite(DataDefinitions.SoldToInformation in_SoldTo)
        {
            int _return = 1;
            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO SOLDTO (PROJECT_ID, TYPE, CODE, COMPANY, ADDRESS1,ADDRESS2,ADDRESS3, CITY, STATE, COUNTRY, POSTALCODE, CONTACTNAME, PHONE, EMAIL, CUSTOM, CREATE_DATE,MODIFICATION_DATE) VALUES " +
                " (@project_id, @type, @code, @company, @address1, @address2, @address3, @city, @state, @country, @postalcode, @contactname, @phone, @email, @custom, @create_date, @modification_date );");
            cmd.Parameters.AddWithValue("@project_id", in_SoldTo.ProjectId);
            cmd.Parameters.AddWithValue("@type", in_SoldTo.Type);
            cmd.Parameters.AddWithValue("@code", in_SoldTo.Code);
            cmd.Parameters.AddWithValue("@company", in_SoldTo.Company);
            cmd.Parameters.AddWithValue("@address1", in_SoldTo.Address1);
            cmd.Parameters.AddWithValue("@address2", in_SoldTo.Address2);
            cmd.Parameters.AddWithValue("@address3", in_SoldTo.Address3);
            cmd.Parameters.AddWithValue("@city", in_SoldTo.City);
            cmd.Parameters.AddWithValue("@state", in_SoldTo.State);
            cmd.Parameters.AddWithValue("@country", in_SoldTo.Country);
            cmd.Parameters.AddWithValue("@postalcode", in_SoldTo.PostalCode);
            cmd.Parameters.AddWithValue("@contactname", in_SoldTo.ContactName);
            cmd.Parameters.AddWithValue("@phone", in_SoldTo.Phone);
            cmd.Parameters.AddWithValue("@email", in_SoldTo.Email);
            cmd.Parameters.AddWithValue("@custom", in_SoldTo.custom);
            cmd.Parameters.AddWithValue("@create_date", in_SoldTo.CreateDate);
            cmd.Parameters.AddWithValue("@modification_date", in_SoldTo.ModificationDate);

            _return = (int)PerformCommand(cmd);

            return _return;
        }
        public int InsertProjectInfoDealerInfoSQLite(DataDefinitions.DealerInformation in_Dealer)
        {
            int _return = 1;
            // Keep each @_ placeholder in the same position as its column, since names such as
            // @_id do not match the column they fill.
            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO DEALERINFO (PROJECT_ID,TYPE, CODE, COMPANY, ADDRESS1,ADDRESS2,ADDRESS3, CITY, STATE, COUNTRY, POSTALCODE, CONTACTNAME, PHONE, EMAIL, CREATE_DATE,MODIFICATION_DATE) VALUES " +
                " (@_id, @_Type,@_Code,@_Company,@_Address1,@_Address2,@_Address3,@_City,@_State,@_Country,@_PostalCode,@_ContactName,@_Phone,@_Email,@_CreateDate,@_ModificationDate);");

            cmd.Parameters.AddWithValue("@_id", in_Dealer.ProjectId);
            cmd.Parameters.AddWithValue("@_Type", in_Dealer.Type);
            cmd.Parameters.AddWithValue("@_Code", in_Dealer.Code);
            cmd.Parameters.AddWithValue("@_Company", in_Dealer.Company);
            cmd.Parameters.AddWithValue("@_Address1", in_Dealer.Address1);
            cmd.Parameters.AddWithValue("@_Address2", in_Dealer.Address2);
            cmd.Parameters.AddWithValue("@_Address3", in_Dealer.Address3);
            cmd.Parameters.AddWithValue("@_City", in_Dealer.City);
            cmd.Parameters.AddWithValue("@_State", in_Dealer.State);
            cmd.Parameters.AddWithValue("@_Country", in_Dealer.Country);
            cmd.Parameters.AddWithValue("@_PostalCode", in_Dealer.PostalCode);
            cmd.Parameters.AddWithValue("@_ContactName", in_Dealer.ContactName);
            cmd.Parameters.AddWithValue("@_Phone", in_Dealer.Phone);
            cmd.Parameters.AddWithValue("@_Email", in_Dealer.Email);
            cmd.Parameters.AddWithValue("@_CreateDate", in_Dealer.CreateDate);
            cmd.Parameters.AddWithValue("@_ModificationDate", in_Dealer.ModificationDate);
            string SQLquery = cmd.CommandText;
            _return = (int)PerformCommand(cmd);

            return _return;
        }
        #endregion

        #region Standard Options
        /// <summary>
        /// Writes all pending changes in a DataTable back to STANDARD_OPTION_DATA.
        /// SQLiteCommandBuilder derives INSERT, UPDATE and DELETE statements from the SELECT *
        /// schema. adapter.Update then runs one per row according to its RowState: Added rows are
        /// inserted, Modified rows updated, Deleted rows deleted, and Unchanged rows skipped. The
        /// DataTable's column names must match the database table, and the builder needs a primary
        /// key or unique column in the result to generate UPDATE and DELETE.
        /// </summary>
        public void UpdateStandardOptionData(DataTable in_stdOptionTable)
        {
            try
            {
                // The data adapter needs an open connection for its generated commands, so this
                // method opens its own instead of using PerformCommand. The using block disposes
                // the connection even when Update throws.
                using (SQLiteConnection cn = new SQLiteConnection(ConnectionString, true))
                {
                    cn.Open();
                    // This SELECT only lets the command builder learn column names and key
                    // information. Update does not run it to load rows into in_stdOptionTable.
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT * FROM STANDARD_OPTION_DATA; ", cn);

                    SQLiteCommandBuilder cmdBulder = new SQLiteCommandBuilder(adapter);
                    adapter.UpdateCommand = cmdBulder.GetUpdateCommand();
                    adapter.InsertCommand = cmdBulder.GetInsertCommand();
                    adapter.DeleteCommand = cmdBulder.GetDeleteCommand();
                    // With AcceptChangesDuringUpdate set, each row is marked Unchanged once its
                    // statement succeeds, so calling this again with the same table does not
                    // repeat those writes. If a row fails, rows already written stay accepted and
                    // the exception stops the remaining rows.
                    adapter.AcceptChangesDuringUpdate = true;

                    adapter.Update(in_stdOptionTable);
                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                // The method name is stored in ex.Data as both key and value, so a caller can see
                // which database method the failure passed through. Data.Add throws
                // ArgumentException if that key is already present.
                ex.Data.Add("UpdateStandardOptionData", "UpdateStandardOptionData");
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one STANDARD_OPTION_DATA row of 11 columns from a StandardOptionData object.
        /// EnterpriseCode goes to ENT_CODE, CatalogCode to CAT_CODE and OptionColumnCount to
        /// OPT_COUNT_COL. Unlike the DataTable path above, it never modifies or deletes existing
        /// rows.
        /// </summary>
        public int InsertStandardOptionData(DataDefinitions.StandardOptionData in_standardOptions)
        {
            int _return = -1;
            try
            {
                // TAG1 to TAG5 are five separate columns, each bound from its own Tag member
                // below.
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO STANDARD_OPTION_DATA (PART_NUM, ENT_CODE,CAT_CODE,TAG1, TAG2,  TAG3, TAG4, TAG5, OPTION_CODE, OPTION_DESC, OPT_COUNT_COL) VALUES " +
               "(@partNumber, @entCode, @catCode, @tag1,@tag2,@tag3,@tag4,@tag5, @optionCode, @optionDescription, @OptCountCol ); ");

                cmd.Parameters.AddWithValue("@partNumber", in_standardOptions.PartNumber);
                cmd.Parameters.AddWithValue("@entCode", in_standardOptions.EnterpriseCode);
                cmd.Parameters.AddWithValue("@catCode", in_standardOptions.CatalogCode);
                cmd.Parameters.AddWithValue("@tag1", in_standardOptions.Tag1);
                cmd.Parameters.AddWithValue("@tag2", in_standardOptions.Tag2);
                cmd.Parameters.AddWithValue("@tag3", in_standardOptions.Tag3);
                cmd.Parameters.AddWithValue("@tag4", in_standardOptions.Tag4);
                cmd.Parameters.AddWithValue("@tag5", in_standardOptions.Tag5);
                cmd.Parameters.AddWithValue("@optionCode", in_standardOptions.OptionCode);
                cmd.Parameters.AddWithValue("@optionDescription", in_standardOptions.OptionDescription);
                cmd.Parameters.AddWithValue("@OptCountCol", in_standardOptions.OptionColumnCount);
                string SQLquery = cmd.CommandText;
                _return = (int)PerformCommand(cmd);
            }
            catch (Exception ex)
            {
                // Any exception, including one from PerformCommand, is tagged with this key and
                // rethrown, so the caller still sees the failure.
                ex.Data.Add("InsertStandardOption", "InsertStandardOption");
                throw ex;
            }
            return _return;
        }
        #endregion

        #region Sold to Information
        /// <summary>
        /// Rewrites every SOLDTO row with in_SoldTo.ProjectId, including CREATE_DATE, the same way
        /// UpdateShipToData treats SHIPTO. It uses the same 17-column set as the two sold-to insert
        /// methods. When no row matches it inserts nothing.
        /// </summary>
        public int UpdateSoldToData(DataDefinitions.SoldToInformation in_SoldTo)
        {
            int _return = -1;
            // PROJECT_ID is both set and matched from @project_id, so a row cannot be moved to
            // another project through this method.
            SQLiteCommand cmd = new SQLiteCommand("UPDATE SOLDTO SET PROJECT_ID=@project_id, TYPE=@type,CODE=@code, COMPANY=@company, ADDRESS1=@address1,ADDRESS2=@address2,ADDRESS3=@address3, CITY=@city, STATE=@state, COUNTRY=@country, POSTALCODE=@postalcode, CONTACTNAME=@contactname, PHONE=@phone, EMAIL=@email,CUSTOM=@custom, CREATE_DATE=@create_date,MODIFICATION_DATE=@modification_date WHERE SOLDTO.PROJECT_ID=@project_id ;");
            cmd.Parameters.AddWithValue("@project_id", in_SoldTo.ProjectId);
            cmd.Parameters.AddWithValue("@type", in_SoldTo.Type);
            cmd.Parameters.AddWithValue("@code", in_SoldTo.Code);
            cmd.Parameters.AddWithValue("@company", in_SoldTo.Company);
            cmd.Parameters.AddWithValue("@address1", in_SoldTo.Address1);
            cmd.Parameters.AddWithValue("@address2", in_SoldTo.Address2);
            cmd.Parameters.AddWithValue("@address3", in_SoldTo.Address3);
            cmd.Parameters.AddWithValue("@city", in_SoldTo.City);
            cmd.Parameters.AddWithValue("@state", in_SoldTo.State);
            cmd.Parameters.AddWithValue("@country", in_SoldTo.Country);
            cmd.Parameters.AddWithValue("@postalcode", in_SoldTo.PostalCode);
            cmd.Parameters.AddWithValue("@contactname", in_SoldTo.ContactName);
            cmd.Parameters.AddWithValue("@phone", in_SoldTo.Phone);
            cmd.Parameters.AddWithValue("@email", in_SoldTo.Email);
            cmd.Parameters.AddWithValue("@custom", in_SoldTo.custom);
            cmd.Parameters.AddWithValue("@create_date", in_SoldTo.CreateDate);
            cmd.Parameters.AddWithValue("@modification_date", in_SoldTo.ModificationDate);

            _return = (int)PerformCommand(cmd);

            return _return;
        }

        #endregion

        #region Order Information
        /// <summary>
        /// Adds one ORDER_INFORMATION row of 28 columns. These are the identifiers, three dealer
        /// and three customer label/value pairs, the order, ship and install dates with their
        /// notes, and the bill type. ID is not supplied here, yet GetOrderInfoAllData parses it as
        /// an int, so the table must give each new row an ID itself.
        /// </summary>
        public int InsertOrderInformationSQLite(DataDefinitions.OrderInformation in_orderInfo)
        {
            int _return = -1;
            try
            {
                // The column names are in single quotes. In a column list SQLite treats such a
                // quoted string as an identifier, so these name columns rather than supply text
                // values.
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO ORDER_INFORMATION ('PROJECT_ID', 'TYPE', 'PO_NUMBER', 'JOB_NUMBER', 'CONTRACT_NUMBER', 'ACCOUNT_NUMBER', 'REVISION_NUMBER',  " +
                    "'AUTHORIZED_BY', 'ORDER_TYPE', 'DEALER_CUSTOM1_LBL','DEALER_CUSTOM1_VALUE','DEALER_CUSTOM2_LBL','DEALER_CUSTOM2_VALUE', 'DEALER_CUSTOM3_LBL','DEALER_CUSTOM3_VALUE'," +
                    "'CUSTOMER_CUSTOM1_LBL','CUSTOMER_CUSTOM1_VALUE','CUSTOMER_CUSTOM2_LBL', 'CUSTOMER_CUSTOM2_VALUE', 'CUSTOMER_CUSTOM3_LBL','CUSTOMER_CUSTOM3_VALUE', 'ORDER_DATE'," +
                    "'ORDER_NOTE', 'SHIP_DATE','SHIP_NOTE', 'INSTALL_DATE', 'INSTALL_NOTE', 'BILL_TYPE' ) VALUES " +
               " (@_id,@_type,@_PoNumber,@_JobNumber,@_ContractNumber,@_AccountNumber,@_RevisionNumber,@_AuthorizedBy,@_OrderType,@_DealerCustom1LBL,@_DealerCustom1Value,@_DealerCustom2LBL,@_DealerCustom2Value,@_DealerCustom3LBL,@_DealerCustom3Value,@_CustomerCustom1LBL,@_CustomerCustom1Value,@_CustomerCustom2LBL,@_CustomerCustom2Value,@_CustomerCustom3LBL,@_CustomerCustom3Value,@_OrderDate,@_OrderNote,@_ShipDate ,@_ShipNote,@_InstallDate,@_InstallNote ,@_BillType); ");

                // @_type binds the lower-case type member. UpdateOrderInfoData later finds rows by
                // this TYPE value alone, so it acts as the lookup key for order updates.
                cmd.Parameters.AddWithValue("@_id", in_orderInfo.ProjectId);
                cmd.Parameters.AddWithValue("@_type", in_orderInfo.type);
                cmd.Parameters.AddWithValue("@_PoNumber", in_orderInfo.PoNumber);
                cmd.Parameters.AddWithValue("@_JobNumber", in_orderInfo.JobNumber);
                cmd.Parameters.AddWithValue("@_ContractNumber", in_orderInfo.ContractNumber);
                cmd.Parameters.AddWithValue("@_AccountNumber", in_orderInfo.AccountNumber);
                cmd.Parameters.AddWithValue("@_RevisionNumber", in_orderInfo.RevisionNumber);
                cmd.Parameters.AddWithValue("@_AuthorizedBy", in_orderInfo.AuthorizedBy);
                cmd.Parameters.AddWithValue("@_OrderType", in_orderInfo.OrderType);

                cmd.Parameters.AddWithValue("@_DealerCustom1LBL", in_orderInfo.DealerCustom1LBL);
                cmd.Parameters.AddWithValue("@_DealerCustom1Value", in_orderInfo.DealerCustom1Value);
                cmd.Parameters.AddWithValue("@_DealerCustom2LBL", in_orderInfo.DealerCustom2LBL);
                cmd.Parameters.AddWithValue("@_DealerCustom2Value", in_orderInfo.DealerCustom2Value);
                cmd.Parameters.AddWithValue("@_DealerCustom3LBL", in_orderInfo.DealerCustom3LBL);
                cmd.Parameters.AddWithValue("@_DealerCustom3Value", in_orderInfo.DealerCustom3Value);
                cmd.Parameters.AddWithValue("@_CustomerCustom1LBL", in_orderInfo.CustomerCustom1LBL);
                cmd.Parameters.AddWithValue("@_CustomerCustom1Value", in_orderInfo.CustomerCustom1Value);
                cmd.Parameters.AddWithValue("@_CustomerCustom2LBL", in_orderInfo.CustomerCustom2LBL);
                cmd.Parameters.AddWithValue("@_CustomerCustom2Value", in_orderInfo.CustomerCustom2Value);
                cmd.Parameters.AddWithValue("@_CustomerCustom3LBL", in_orderInfo.CustomerCustom3LBL);
                cmd.Parameters.AddWithValue("@_CustomerCustom3Value", in_orderInfo.CustomerCustom3Value);

                // The date members are strings, since the reader below assigns ToString results to
                // them. They are stored in whatever text format the caller used.
                cmd.Parameters.AddWithValue("@_OrderDate", in_orderInfo.OrderDate);
                cmd.Parameters.AddWithValue("@_OrderNote", in_orderInfo.OrderNote);
                cmd.Parameters.AddWithValue("@_ShipDate", in_orderInfo.ShipDate);
                cmd.Parameters.AddWithValue("@_ShipNote", in_orderInfo.ShipNote);
                cmd.Parameters.AddWithValue("@_InstallDate", in_orderInfo.InstallDate);
                cmd.Parameters.AddWithValue("@_InstallNote", in_orderInfo.InstallNote);
                cmd.Parameters.AddWithValue("@_BillType", in_orderInfo.BillType);
                string SQLquery = cmd.CommandText;
                _return = (int)PerformCommand(cmd);
            }
            catch (Exception ex)
            {
                // Tagged with the key "InsertOrderInformation", not the method's full name, which
                // matters to any caller that looks the key up.
                ex.Data.Add("InsertOrderInformation", "InsertOrderInformation");
                throw ex;
            }
            return _return;
        }

        /// <summary>
        /// Reads every ORDER_INFORMATION row into a new OrderInformation, in the order the reader
        /// returns them. No project filter is applied, so callers receive the orders of all
        /// projects. An empty table gives an empty list, not null.
        /// </summary>
        public List<DataDefinitions.OrderInformation> GetOrderInfoAllData()
        {
            List<DataDefinitions.OrderInformation> _lIOrderInformation = new List<DataDefinitions.OrderInformation>();
            try
            {
                // The connection, command and reader are each in a using block, so all three are
                // released before the list is returned or the exception is rethrown.
                using (SQLiteConnection _conn = new SQLiteConnection(ConnectionString, true))
                {
                    _conn.Open();
                    using (SQLiteCommand _cmd = new SQLiteCommand("select * from ORDER_INFORMATION", _conn))
                    {
                        using (SQLiteDataReader reader = _cmd.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    var _item = new DataDefinitions.OrderInformation();
                                    // ID is parsed from its text form: a stored 42 becomes "42"
                                    // and then 42. A NULL ID becomes an empty string, and
                                    // int.Parse throws FormatException, which is a SystemException
                                    // and so is tagged and rethrown below.
                                    _item.ID = int.Parse(reader["ID"].ToString());
                                    // Every other column goes through ToString, so a NULL value
                                    // arrives as an empty string rather than null. A column name
                                    // missing from the result set makes the indexer throw.
                                    _item.ProjectId = reader["PROJECT_ID"].ToString();
                                    _item.type = reader["TYPE"].ToString();
                                    _item.PoNumber = reader["PO_NUMBER"].ToString();
                                    _item.JobNumber = reader["JOB_NUMBER"].ToString();
                                    _item.ContractNumber = reader["CONTRACT_NUMBER"].ToString();
                                    _item.AccountNumber = reader["ACCOUNT_NUMBER"].ToString();
                                    _item.RevisionNumber = reader["REVISION_NUMBER"].ToString();
                                    _item.AuthorizedBy = reader["AUTHORIZED_BY"].ToString();
                                    _item.OrderType = reader["ORDER_TYPE"].ToString();
                                    _item.DealerCustom1LBL = reader["DEALER_CUSTOM1_LBL"].ToString();
                                    _item.DealerCustom1Value = reader["DEALER_CUSTOM1_VALUE"].ToString();
                                    _item.DealerCustom2LBL = reader["DEALER_CUSTOM2_LBL"].ToString();
                                    _item.DealerCustom2Value = reader["DEALER_CUSTOM2_VALUE"].ToString();
                                    _item.DealerCustom3LBL = reader["DEALER_CUSTOM3_LBL"].ToString();
                                    _item.DealerCustom3Value = reader["DEALER_CUSTOM3_VALUE"].ToString();
                                    _item.CustomerCustom1LBL = reader["CUSTOMER_CUSTOM1_LBL"].ToString();
                                    _item.CustomerCustom1Value = reader["CUSTOMER_CUSTOM1_VALUE"].ToString();
                                    _item.CustomerCustom2LBL = reader["CUSTOMER_CUSTOM2_LBL"].ToString();
                                    _item.CustomerCustom2Value = reader["CUSTOMER_CUSTOM2_VALUE"].ToString();
                                    _item.CustomerCustom3LBL = reader["CUSTOMER_CUSTOM3_LBL"].ToString();
                                    _item.CustomerCustom3Value = reader["CUSTOMER_CUSTOM3_VALUE"].ToString();
                                    _item.OrderDate = reader["ORDER_DATE"].ToString();
                                    _item.OrderNote = reader["ORDER_NOTE"].ToString();
                                    _item.ShipDate = reader["SHIP_DATE"].ToString();
                                    _item.ShipNote = reader["SHIP_NOTE"].ToString();
                                    _item.InstallDate = reader["INSTALL_DATE"].ToString();
                                    _item.InstallNote = reader["INSTALL_NOTE"].ToString();
                                    _item.BillType = reader["BILL_TYPE"].ToString();

                                    _lIOrderInformation.Add(_item);
                                }
                            }
                            reader.Close();
                        }
                    }
                }
                return _lIOrderInformation;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetOrderInfoAllData", "GetOrderInfoAllData");
                throw ex;
            }
        }

        /// <summary>
        /// Rewrites all 28 columns of every ORDER_INFORMATION row whose TYPE equals in_Order.type;
        /// neither ID nor PROJECT_ID takes part in the match. For example, say rows 1 and 2 both
        /// have TYPE "A" and belong to projects P1 and P2. A call with type "A" and ProjectId P1
        /// sets both rows to P1 with identical values. in_Order.ID is not used.
        /// </summary>
        public int UpdateOrderInfoData(DataDefinitions.OrderInformation in_Order)
        {
            int _return = -1;
            // TYPE appears in both SET and WHERE with the same parameter, so matched rows keep
            // their type.
            SQLiteCommand cmd = new SQLiteCommand("UPDATE ORDER_INFORMATION SET PROJECT_ID=@_id, TYPE=@_type,  PO_NUMBER=@_PoNumber, JOB_NUMBER=@_JobNumber, CONTRACT_NUMBER=@_ContractNumber, ACCOUNT_NUMBER=@_AccountNumber, REVISION_NUMBER=@_RevisionNumber,  AUTHORIZED_BY=@_AuthorizedBy, ORDER_TYPE=@_OrderType, DEALER_CUSTOM1_LBL=@_DealerCustom1LBL,DEALER_CUSTOM1_VALUE=@_DealerCustom1Value,DEALER_CUSTOM2_LBL=@_DealerCustom2LBL,DEALER_CUSTOM2_VALUE=@_DealerCustom2Value, DEALER_CUSTOM3_LBL=@_DealerCustom3LBL,DEALER_CUSTOM3_VALUE=@_DealerCustom3Value,CUSTOMER_CUSTOM1_LBL=@_CustomerCustom1LBL,CUSTOMER_CUSTOM1_VALUE=@_CustomerCustom1Value,CUSTOMER_CUSTOM2_LBL=@_CustomerCustom2LBL, CUSTOMER_CUSTOM2_VALUE=@_CustomerCustom2Value, CUSTOMER_CUSTOM3_LBL=@_CustomerCustom3LBL,CUSTOMER_CUSTOM3_VALUE=@_CustomerCustom3Value, ORDER_DATE=@_OrderDate, ORDER_NOTE=@_OrderNote, SHIP_DATE=@_ShipDate, SHIP_NOTE=@_ShipNote, INSTALL_DATE=@_InstallDate, INSTALL_NOTE=@_InstallNote, BILL_TYPE=@_BillType WHERE TYPE=@_type;");
            cmd.Parameters.AddWithValue("@_id", in_Order.ProjectId);
            cmd.Parameters.AddWithValue("@_type", in_Order.type);
            cmd.Parameters.AddWithValue("@_PoNumber", in_Order.PoNumber);
            cmd.Parameters.AddWithValue("@_JobNumber", in_Order.JobNumber);
            cmd.Parameters.AddWithValue("@_ContractNumber", in_Order.ContractNumber);
            cmd.Parameters.AddWithValue("@_AccountNumber", in_Order.AccountNumber);
            cmd.Parameters.AddWithValue("@_RevisionNumber", in_Order.RevisionNumber);
            cmd.Parameters.AddWithValue("@_AuthorizedBy", in_Order.AuthorizedBy);
            cmd.Parameters.AddWithValue("@_OrderType", in_Order.OrderType);
            cmd.Parameters.AddWithValue("@_DealerCustom1LBL", in_Order.DealerCustom1LBL);
            cmd.Parameters.AddWithValue("@_DealerCustom1Value", in_Order.DealerCustom1Value);
            cmd.Parameters.AddWithValue("@_DealerCustom2LBL", in_Order.DealerCustom2LBL);
            cmd.Parameters.AddWithValue("@_DealerCustom2Value", in_Order.DealerCustom2Value);
            cmd.Parameters.AddWithValue("@_DealerCustom3LBL", in_Order.DealerCustom3LBL);
            cmd.Parameters.AddWithValue("@_DealerCustom3Value", in_Order.DealerCustom3Value);
            cmd.Parameters.AddWithValue("@_CustomerCustom1LBL", in_Order.CustomerCustom1LBL);
            cmd.Parameters.AddWithValue("@_CustomerCustom1Value", in_Order.CustomerCustom1Value);
            cmd.Parameters.AddWithValue("@_CustomerCustom2LBL", in_Order.CustomerCustom2LBL);
            cmd.Parameters.AddWithValue("@_CustomerCustom2Value", in_Order.CustomerCustom2Value);
            cmd.Parameters.AddWithValue("@_CustomerCustom3LBL", in_Order.CustomerCustom3LBL);
            cmd.Parameters.AddWithValue("@_CustomerCustom3Value", in_Order.CustomerCustom3Value);
            cmd.Parameters.AddWithValue("@_OrderDate", in_Order.OrderDate);
            cmd.Parameters.AddWithValue("@_OrderNote", in_Order.OrderNote);
            cmd.Parameters.AddWithValue("@_ShipDate", in_Order.ShipDate);
            cmd.Parameters.AddWithValue("@_ShipNote", in_Order.ShipNote);
            cmd.Parameters.AddWithValue("@_InstallDate", in_Order.InstallDate);
            cmd.Parameters.AddWithValue("@_InstallNote", in_Order.InstallNote);
            cmd.Parameters.AddWithValue("@_BillType", in_Order.BillType);

            _return = (int)PerformCommand(cmd);

            return _return;
        }

        /// <summary>
        /// Adds one NOTES row of 14 columns: the project id, the main notes field, eight numbered
        /// notes and four custom notes. Nothing checks for an existing row for the project, so each
        /// call adds a row unless the schema rejects it.
        /// </summary>
        public int InsertNotes(DataDefinitions.NotesTable sNotes)
        {
            int _return = -1;
            // The single-quoted names here are read by SQLite as column identifiers, as in the
            // order insert above.
            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO NOTES ('PROJECT_ID','NOTES','NOTES1', 'NOTES2','NOTES3','NOTES4','NOTES5','NOTES6','NOTES7','NOTES8','CUSTOM_NOTES','CUSTOM_NOTES1', 'CUSTOM_NOTES2','CUSTOM_NOTES3') VALUES " +
      "(@projectID,@notes,@notes1,@notes2, @notes3,@notes4,@notes5,@notes6,@notes7,@notes8,@customnotes,@customnotes1,@customnotes2, @customnotes3); ");

            cmd.Parameters.AddWithValue("@projectID", sNotes.ProjectId);
            cmd.Parameters.AddWithValue("@notes", sNotes.Notes);
            cmd.Parameters.AddWithValue("@notes1", sNotes.Notes1);
            cmd.Parameters.AddWithValue("@notes2", sNotes.Notes2);
            cmd.Parameters.AddWithValue("@notes3", sNotes.Notes3);
            cmd.Parameters.AddWithValue("@notes4", sNotes.Notes4);
            cmd.Parameters.AddWithValue("@notes5", sNotes.Notes5);
            cmd.Parameters.AddWithValue("@notes6", sNotes.Notes6);
            cmd.Parameters.AddWithValue("@notes7", sNotes.Notes7);
            cmd.Parameters.AddWithValue("@notes8", sNotes.Notes8);
            cmd.Parameters.AddWithValue("@customnotes", sNotes.CustomNotes);
            cmd.Parameters.AddWithValue("@customnotes1", sNotes.CustomNotes1);
            cmd.Parameters.AddWithValue("@customnotes2", sNotes.CustomNotes2);
            cmd.Parameters.AddWithValue("@customnotes3", sNotes.CustomNotes3);
            string SQLquery = cmd.CommandText;
            _return = (int)PerformCommand(cmd);

            return _return;
        }

        #endregion

        #region Additional Charges
        /// <summary>
        /// Adds one ADDITIONAL_CHARGE row. ChargeAmount and StrChargeAmount are stored side by side
        /// exactly as supplied. This method never derives one from the other, so the caller must
        /// keep the text form consistent with the number.
        /// </summary>
        public int InsertAdditionalCharges(DataDefinitions.AdditionalCharge AddCharge)
        {
            int _return = -1;
            // The column list contains a tab after 'DESCRIPTION', which SQLite treats as ordinary
            // whitespace.
            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO ADDITIONAL_CHARGE ('PROJECT_ID', 'DESCRIPTION'\t,'PERCENTAGE','ENT_CODE', 'CAT_CODE', 'PERCENTAGE_OF','CHOICE_OF', 'BILL_TO', 'AMOUNT', 'TAXABLE', 'CHARGE_AMOUNT','STRCHARGE_AMOUNT' ) VALUES " +
      "(@projectID,@description, @percentage,@enterprise, @catalogue,@applyTo,@choiceOf,@billTo,@amount,@taxable,@chargeAmount, @strChargeAmount); ");

            cmd.Parameters.AddWithValue("@projectID", AddCharge.ProjectId);
            cmd.Parameters.AddWithValue("@description", AddCharge.Description);
            cmd.Parameters.AddWithValue("@percentage", AddCharge.Percentage);
            cmd.Parameters.AddWithValue("@enterprise", AddCharge.EnterpriseCode);
            cmd.Parameters.AddWithValue("@catalogue", AddCharge.CatalogueCode);
            // @applyTo fills the PERCENTAGE_OF column from PercentageOf. Because the parameter
            // name differs from the column, check positions in the VALUES list when editing.
            cmd.Parameters.AddWithValue("@applyTo", AddCharge.PercentageOf);
            cmd.Parameters.AddWithValue("@choiceOf", AddCharge.ChoiceOf);
            cmd.Parameters.AddWithValue("@billTo", AddCharge.BillTo);
            cmd.Parameters.AddWithValue("@amount", AddCharge.Amount);
            cmd.Parameters.AddWithValue("@taxable", AddCharge.Taxable);
            cmd.Parameters.AddWithValue("@chargeAmount", AddCharge.ChargeAmount);
            cmd.Parameters.AddWithValue("@strChargeAmount", AddCharge.StrChargeAmount);
            string SQLquery = cmd.CommandText;
            _return = (int)PerformCommand(cmd);

            return _return;
        }
        #endregion

        #region Additional Tax
        /// <summary>
        /// Sets TAX_AMOUNT and refreshes its text copy STRTAX_AMOUNT for the TAX rows whose ID
        /// equals id, so the two columns change together. An id that matches no row changes nothing
        /// and raises no error, because the affected-row count from ExecuteNonQuery is discarded.
        /// </summary>
        public void UpdateTaxAmount(double inTax, int id)
        {
            try
            {
                // C2 formats as currency with two decimals in the current thread culture. So 7.5
                // becomes "$7.50" under en-US but gets another symbol and separators elsewhere,
                // and the stored text depends on the culture at update time.
                string _strTax = String.Format("{0:C2}", inTax);
                using (SQLiteConnection _conn = new SQLiteConnection(ConnectionString, true))
                {
                    _conn.Open();
                    // The tax is matched by the row ID, unlike the project-keyed updates elsewhere
                    // here, so the caller needs the TAX row's ID rather than its project id.
                    using (SQLiteCommand _cmd = new SQLiteCommand("UPDATE TAX SET TAX_AMOUNT = @taxAmount, STRTAX_AMOUNT=@strtaxAmount WHERE ID=@Id", _conn))
                    {
                        _cmd.Parameters.AddWithValue("@Id", id);
                        _cmd.Parameters.AddWithValue("@taxAmount", inTax);
                        _cmd.Parameters.AddWithValue("@strtaxAmount", _strTax);
                        _cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SystemException ex)
            {
                // Only SystemException and its subclasses reach this tag. Others propagate
                // unchanged.
                ex.Data.Add("UpdateTaxAmount", "UpdateTaxAmount");
                throw ex;
            }
        }

        /// <summary>
        /// Adds one TAX row with project id, description, rate, target and amount. StrTaxAmount is
        /// stored as the caller gives it, whereas UpdateTaxAmount derives it with the C2 format. A
        /// caller wanting both paths to agree should format it the same way.
        /// </summary>
        public int InsertAddedTax(DataDefinitions.AddedTax sTax)
        {
            int _returns = -1;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO TAX ('PROJECT_ID', 'DESCRIPTION'," +
            "'TAX_RATE', 'APPLY_TO', 'TAX_AMOUNT','STRTAX_AMOUNT' ) VALUES " +
            "(@projectID,@description, @taxRate,@applyTo, @amount,@strtaxamount); ");

                cmd.Parameters.AddWithValue("@projectID", sTax.ProjectId);
                cmd.Parameters.AddWithValue("@description", sTax.Description);
                cmd.Parameters.AddWithValue("@taxRate", sTax.TaxRate);
                // ApplyTo is stored as given. TaxAmount is not computed here from TaxRate and
                // ApplyTo; both come from the caller.
                cmd.Parameters.AddWithValue("@applyTo", sTax.ApplyTo);
                cmd.Parameters.AddWithValue("@amount", sTax.TaxAmount);
                cmd.Parameters.AddWithValue("@strtaxamount", sTax.StrTaxAmount);
                string SQLquery = cmd.CommandText;
                _returns = (int)PerformCommand(cmd);
            }
            catch (Exception ex)
            {
                // The key is "InsertAddedTax", the method's name. If an exception already carrying
                // this key reaches here, Data.Add throws ArgumentException instead of rethrowing
                // the original.
                ex.Data.Add("InsertAddedTax", "InsertAddedTax");
                throw ex;
            }

            return _returns;
        }
        #endregion
    }
}
