/*
 * Reads and writes rows of a SQLite project database for dealer, ship-to, sales contact,
 * additional charge, tax and discount data, copying each column into a field of an in-memory
 * record. Readers open their own connection from ConnectionString, or from a passed connection
 * string for the list readers, run one select, and turn each column into a field through ToString
 * and parse calls. Every insert, update and delete goes through PerformCommand, either as an
 * SQLiteCommand built without a connection or as a plain SQL string. FormatChargeAmount and
 * FormatTaxAmount chain the two paths: they load all rows through GetAdditionalChargeData or
 * GetTaxData, then write a currency string of each amount back by ID. Every read and format method
 * catches SystemException, adds a marker key to the exception's Data and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.SqlTypes;
using static LanleVel.Specification.DataDefinitions;


namespace LanleVel.Specification
{
    public partial class Database
    {
        /*
         * Read DEALERINFO row in DB.
         * */
        public void ReadAllDealerInfoData(ref DealerInformation in_DealerInfo)
        {
            try
            {
                // Each call opens and disposes its own connection, so no connection state is held
                // between calls; the using blocks close the reader and the connection even when a
                // read throws.
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();

                    // Only the row with ID 1 is read. If no row comes back, the caller's record is
                    // left exactly as passed in. If several rows come back, the loop leaves the
                    // last one's values in the record.
                    using (SQLiteCommand cmd = new SQLiteCommand("select * from DEALERINFO WHERE ID=1;", conn))
                    using (SQLiteDataReader rs = cmd.ExecuteReader())
                    {
                    while (rs.Read())
                    {
                        // DBNull.ToString() returns an empty string, so a NULL column becomes ""
                        // here rather than null; the same holds for every ToString read in this
                        // file.
                        in_DealerInfo.ProjectId = rs["PROJECT_ID"].ToString();
                        in_DealerInfo.Type = rs["TYPE"].ToString();
                        in_DealerInfo.Code = rs["CODE"].ToString();
                        in_DealerInfo.Company = rs["COMPANY"].ToString();
                        in_DealerInfo.Address1 = rs["ADDRESS1"].ToString();
                        in_DealerInfo.Address2 = rs["ADDRESS2"].ToString();
                        in_DealerInfo.Address3 = rs["ADDRESS3"].ToString();
                        in_DealerInfo.City = rs["CITY"].ToString();
                        in_DealerInfo.State = rs["STATE"].ToString();
                        in_DealerInfo.Country = rs["COUNTRY"].ToString();
                        in_DealerInfo.PostalCode = rs["POSTALCODE"].ToString();
                        in_DealerInfo.ContactName = rs["CONTACTNAME"].ToString();
                        in_DealerInfo.Phone = rs["PHONE"].ToString();
                        in_DealerInfo.Email = rs["EMAIL"].ToString();
                    }
                    rs.Close();
                    }
                }
            }
            catch (SystemException ex)
            {
                // The method name goes into the exception's Data as a marker before rethrowing, so
                // handlers higher up can tell which reader failed. SQLite errors derive from
                // SystemException through DbException, and so do parse errors such as
                // FormatException, so both are tagged here.
                ex.Data.Add("ReadAllDEALERINFOData", "ReadAllDEALERINFOData");
                throw ex;
            }
        }

        /*
         * Read SHIPTO row in DB.
         * */
        public void ReadAllShipToData(ref ShipToInformation in_ShipTo)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();

                    // Unlike ReadAllDealerInfoData, the command and reader here are not in using
                    // blocks. The reader is closed explicitly below, and the connection's using
                    // block closes the connection.
                    SQLiteCommand cmd = new SQLiteCommand("select * from SHIPTO WHERE ID=1;", conn);
                    SQLiteDataReader rs = cmd.ExecuteReader();
                    while (rs.Read())
                    {
                        in_ShipTo.ProjectId = rs["PROJECT_ID"].ToString();
                        in_ShipTo.Type = rs["TYPE"].ToString();
                        in_ShipTo.Code = rs["CODE"].ToString();
                        in_ShipTo.Company = rs["COMPANY"].ToString();
                        in_ShipTo.Address1 = rs["ADDRESS1"].ToString();
                        in_ShipTo.Address2 = rs["ADDRESS2"].ToString();
                        in_ShipTo.Address3 = rs["ADDRESS3"].ToString();
                        in_ShipTo.City = rs["CITY"].ToString();
                        in_ShipTo.State = rs["STATE"].ToString();
                        in_ShipTo.Country = rs["COUNTRY"].ToString();
                        in_ShipTo.PostalCode = rs["POSTALCODE"].ToString();
                        in_ShipTo.ContactName = rs["CONTACTNAME"].ToString();
                        in_ShipTo.Phone = rs["PHONE"].ToString();
                        in_ShipTo.Email = rs["EMAIL"].ToString();
                        // The ship-to record also carries the CUSTOM column, which the dealer
                        // reader does not read.
                        in_ShipTo.custom = rs["CUSTOM"].ToString();

                    }
                    rs.Close();
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("ReadAllShipToData", "ReadAllShipToData");
                throw ex;
            }
        }
        /// <summary>
        /// Looks up a sales contact by NAME through a bound parameter, so the name is passed as a
        /// value rather than spliced into the SQL text. A fresh ProjectManagement is always
        /// returned. With no match its fields keep their default values, and with several matches
        /// the last row read wins.
        /// </summary>
        public ProjectManagement GetSalesInfoName(string name)
        {
            try
            {
                ProjectManagement pm = new ProjectManagement();

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();

                    SQLiteCommand cmd = new SQLiteCommand("select * from PROJECT_MANAGEMENT WHERE NAME=@name;", conn);
                    cmd.Parameters.AddWithValue("@name", name);
                    SQLiteDataReader rs = cmd.ExecuteReader();
                    while (rs.Read())
                    {
                        // int.Parse throws FormatException when ID is NULL, because NULL reads as
                        // an empty string; the catch below tags that exception and rethrows it.
                        pm.id = int.Parse(rs["ID"].ToString());
                        pm.ProjectId = rs["PROJECT_ID"].ToString();
                        pm.Name = rs["NAME"].ToString();
                        pm.SalesNumber = rs["SALES_NUMBER"].ToString();
                        pm.Department = rs["DEPARTMENT"].ToString();
                        pm.Phone = rs["PHONE"].ToString();
                        pm.Mobile = rs["MOBILE"].ToString();
                        pm.Email = rs["EMAIL"].ToString();
                        pm.Custom = rs["CUSTOM"].ToString();

                    }
                    rs.Close();
                }
                return pm;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetSalesInfoName", "GetSalesInfoName");
                throw ex;
            }
        }
        /// <summary>
        /// Returns one ProjectManagement per PROJECT_MANAGEMENT row, in the order SQLite yields
        /// them, or an empty list for an empty table. Passing a connection string makes the method
        /// read from that database instead of this instance's one.
        /// </summary>
        public List<ProjectManagement> GetSalesInfoAllData(string conn = "")
        {
            List<ProjectManagement> pm = new List<ProjectManagement>();
            string connect = conn;
            // An empty string selects this instance's ConnectionString. Only "" is tested, so a
            // null conn is passed on unchanged.
            if (connect == "") { connect = ConnectionString; }
            try
            {
                using (SQLiteConnection Conn = new SQLiteConnection(connect, true))
                {
                    Conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand("select * from PROJECT_MANAGEMENT", Conn))
                    {
                        using (SQLiteDataReader rs = cmd.ExecuteReader())
                        {
                            if (rs != null)
                            {
                                while (rs.Read())
                                {

                                    // A new record is created for each row, so the list entries do
                                    // not share state.
                                    ProjectManagement pmgnt = new ProjectManagement();
                                    pmgnt.id = int.Parse(rs["ID"].ToString());
                                    pmgnt.ProjectId = rs["PROJECT_ID"].ToString();
                                    pmgnt.Name = rs["NAME"].ToString();
                                    pmgnt.SalesNumber = rs["SALES_NUMBER"].ToString();
                                    pmgnt.Department = rs["DEPARTMENT"].ToString();
                                    pmgnt.Phone = rs["PHONE"].ToString();
                                    pmgnt.Mobile = rs["MOBILE"].ToString();
                                    pmgnt.Email = rs["EMAIL"].ToString();
                                    pmgnt.Custom = rs["CUSTOM"].ToString();
                                    pm.Add(pmgnt);
                                }

                            }
                            rs.Close();
                        }
                    }
                }
                return pm;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetSalesInfoAllData", "GetSalesInfoAllData");
                throw ex;
            }
        }

        /// <summary>
        /// Rewrites the display string of every additional charge from its numeric amount. It reads
        /// all rows through GetAdditionalChargeData on the default connection, then issues one
        /// UPDATE per row, keyed by ID.
        /// </summary>
        public void FormatChargeAmount()
        {
            try
            {
                List<AdditionalCharge> ac = GetAdditionalChargeData();
                if (ac.Count > 0)
                {
                    for (int i = 0; i < ac.Count; i += 1)
                    {
                        // The C2 format uses the current culture's currency symbol and digit
                        // grouping with two decimals; under en-US, a ChargeAmount of 1234.5
                        // becomes "$1,234.50".
                        string str_amount = string.Format("{0:C2}", ac[i].ChargeAmount);
                        // The command is built without a connection and is run through
                        // PerformCommand, with one call per row.
                        SQLiteCommand cmd = new SQLiteCommand("UPDATE ADDITIONAL_CHARGE SET STRCHARGE_AMOUNT = @amount WHERE ID = @id;");
                        cmd.Parameters.AddWithValue("@amount", str_amount);
                        // The ID is bound in its string form, and SQLite's type affinity on the ID
                        // column decides how that text compares with the stored values.
                        cmd.Parameters.AddWithValue("@id", ac[i].id.ToString());
                        PerformCommand(cmd);
                    }
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("FormatChargeAmount", "FormatChargeAmount");
                throw ex;
            }
        }
        /// <summary>
        /// Does the same read-then-update pass as FormatChargeAmount for TAX rows: each TaxAmount
        /// is formatted as currency with two decimals and stored in STRTAX_AMOUNT, matched by ID.
        /// </summary>
        public void FormatTaxAmount()
        {
            try
            {
                List<AddedTax> tx = GetTaxData();
                if (tx.Count > 0)
                {
                    for (int i = 0; i < tx.Count; i += 1)
                    {
                        string taxamount = string.Format("{0:C2}", tx[i].TaxAmount);
                        SQLiteCommand cmd = new SQLiteCommand("UPDATE TAX SET STRTAX_AMOUNT = @amount WHERE ID = @id;");
                        cmd.Parameters.AddWithValue("@amount", taxamount);
                        cmd.Parameters.AddWithValue("@id", tx[i].id.ToString());
                        PerformCommand(cmd);
                    }

                }
            }
            catch (SystemException ex)
            {
                // The Data key here is "UpdateTaxAmount". A handler looking for this method's
                // failures must match that key, not the method name.
                ex.Data.Add("UpdateTaxAmount", "UpdateTaxAmount");
                throw ex;
            }
        }

        /// <summary>
        /// Reads every ADDITIONAL_CHARGE row into an AdditionalCharge, with the same empty-conn
        /// fallback as GetSalesInfoAllData; an empty table gives an empty list. A row that fails to
        /// convert ends the whole read, and no partial list is returned.
        /// </summary>
        public List<AdditionalCharge> GetAdditionalChargeData(string conn = "")
        {
            List<AdditionalCharge> ac = new List<AdditionalCharge>();
            string connect = conn;
            if (connect == "") { connect = ConnectionString; }
            try
            {
                using (SQLiteConnection Conn = new SQLiteConnection(connect, true))
                {
                    Conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand("select * from ADDITIONAL_CHARGE", Conn))
                    {
                        using (SQLiteDataReader rs = cmd.ExecuteReader())
                        {
                            if (rs != null)
                            {
                                while (rs.Read())
                                {
                                    AdditionalCharge addch = new AdditionalCharge();
                                    addch.id = int.Parse(rs["ID"].ToString());
                                    addch.ProjectId = rs["PROJECT_ID"].ToString();
                                    addch.Description = rs["DESCRIPTION"].ToString();
                                    addch.Percentage = Convert.ToDouble(rs["PERCENTAGE"].ToString());
                                    addch.EnterpriseCode = rs["ENT_CODE"].ToString();
                                    addch.CatalogueCode = rs["CAT_CODE"].ToString();
                                    addch.PercentageOf = rs["PERCENTAGE_OF"].ToString();
                                    addch.ChoiceOf = rs["CHOICE_OF"].ToString();
                                    addch.BillTo = rs["BILL_TO"].ToString();
                                    addch.Amount =  Convert.ToDouble(rs["AMOUNT"].ToString());
                                    // TAXABLE is unboxed directly, so the provider must return a
                                    // boxed bool for it. A NULL arrives as DBNull and the cast
                                    // throws InvalidCastException, which the catch tags like the
                                    // parse errors.
                                    addch.Taxable = (bool)rs["TAXABLE"];
                                    addch.ChargeAmount = Convert.ToDouble(rs["CHARGE_AMOUNT"].ToString());
                                    // STRCHARGE_AMOUNT is the display text that FormatChargeAmount
                                    // writes from CHARGE_AMOUNT; here it is read back exactly as
                                    // stored.
                                    addch.StrChargeAmount = rs["STRCHARGE_AMOUNT"].ToString();
                                    ac.Add(addch);
                                }

                            }
                            rs.Close();
                        }
                    }
                }
                return ac;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetAdditionalChargeData", "GetAdditionalChargeData");
                throw ex;
            }
        }

        /// <summary>
        /// Reads every TAX row into an AddedTax, with the same connection fallback, conversion
        /// rules and error tagging as GetAdditionalChargeData.
        /// </summary>
        public List<AddedTax> GetTaxData(string conn = "")
        {
            List<AddedTax> tax = new List<AddedTax>();
            string connect = conn;
            if (connect == "") { connect = ConnectionString; }
            try
            {
                using (SQLiteConnection Conn = new SQLiteConnection(connect, true))
                {
                    Conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand("select * from TAX", Conn))
                    {
                        using (SQLiteDataReader rs = cmd.ExecuteReader())
                        {
                            if (rs != null)
                            {
                                while (rs.Read())
                                {
                                    AddedTax AdTax = new AddedTax();
                                    AdTax.id = int.Parse(rs["ID"].ToString());
                                    AdTax.ProjectId = rs["PROJECT_ID"].ToString();
                                    AdTax.Description = rs["DESCRIPTION"].ToString();
                                    // TAX_RATE and TAX_AMOUNT are read separately; nothing here
                                    // works out one from the other.
                                    AdTax.TaxRate = Convert.ToDouble(rs["TAX_RATE"].ToString());
                                    AdTax.ApplyTo = rs["APPLY_TO"].ToString();
                                    AdTax.TaxAmount = Convert.ToDouble(rs["TAX_AMOUNT"].ToString());
                                    // StrTaxAmount takes the STRTAX_AMOUNT text, which
                                    // FormatTaxAmount fills from TAX_AMOUNT.
                                    AdTax.StrTaxAmount = rs["STRTAX_AMOUNT"].ToString();
                                    tax.Add(AdTax);
                                }

                            }
                            rs.Close();
                        }
                    }
                }
                return tax;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetTaxData", "GetTaxData");
                throw ex;
            }
        }

        /// <summary>
        /// Reads the DISCOUNT_NOTES row with ID 1. The record is created before the try, so with no
        /// such row the caller gets a record with default field values. The return can sit after
        /// the catch because the catch always rethrows.
        /// </summary>
        public DiscountNotes GetDiscountNotes()
        {
            DiscountNotes discountNotes = new DiscountNotes();
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();

                    SQLiteCommand cmd = new SQLiteCommand("select * from DISCOUNT_NOTES WHERE ID=1;", conn);
                    SQLiteDataReader rs = cmd.ExecuteReader();
                    while (rs.Read())
                    {
                        discountNotes.ProjectID = rs["PROJECT_ID"].ToString();
                        discountNotes.tableName = rs["TABLE_NAME"].ToString();
                        discountNotes.startDate = rs["START_DATE"].ToString();
                        discountNotes.endDate = rs["END_DATE"].ToString();
                        discountNotes.descriptionNotes = rs["DESCRIPTION_NOTES"].ToString();

                    }
                    rs.Close();
                }
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetDiscountNotes", "GetDiscountNotes");
                throw ex;
            }
            return discountNotes;
        }
        /// <summary>
        /// Loads every DISCOUNTS row into a DiscountData record, ordered by TIER. SQLite does the
        /// sorting on the stored values, so if TIER holds text, "10" sorts before "2".
        /// </summary>
        public List<DiscountData> GetDiscountsData()
        {
            try
            {
                List<DiscountData> discounts = new List<DiscountData>();

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
                {
                    conn.Open();
   
                    using (SQLiteCommand cmd = new SQLiteCommand("select * from DISCOUNTS ORDER BY TIER", conn))
                    {
                        using (SQLiteDataReader rs = cmd.ExecuteReader())
                        {
                            if (rs != null)
                            {
                                while (rs.Read())
                                {

                                    DiscountData discount = new DiscountData();
                                    discount.ID = int.Parse(rs["ID"].ToString());
                                    discount.ProjectID = rs["PROJECT_ID"].ToString();
                                    discount.Manufacturer = rs["Manufacturer_code"].ToString();
                                    discount.CatalogCode = rs["catalog_code"].ToString();
                                    discount.PartNumber = rs["PART_NUMBER"].ToString();
                                    discount.GenericCode = rs["generic_code"].ToString();
                                    discount.Description = rs["GENERIC_DESC"].ToString();
                                    discount.Tag1 = rs["TAG1"].ToString();
                                    discount.Tag2 = rs["TAG2"].ToString();
                                    discount.Tag3 = rs["TAG3"].ToString();
                                    discount.Tag4 = rs["TAG4"].ToString();
                                    discount.Tag5 = rs["TAG5"].ToString();


                                    discount.DealerPercentMinus = double.Parse(rs["DEALER_PERCENT_MINUS"].ToString());
                                    discount.DealerPercentPlus = double.Parse(rs["DEALER_PERCENT_PLUS"].ToString());
                                    // The FORMULA columns are kept as raw text beside their
                                    // numeric percentages; nothing here evaluates them.
                                    discount.DealerPercentMinusF = rs["DEALER_PERCENT_MINUS_FORMULA"].ToString();
                                    discount.DealerPercentPlusF = rs["DEALER_PERCENT_PLUS_FORMULA"].ToString();
                                    discount.DealerServiceFee = double.Parse(rs["DEALER_SERVICE_FEE"].ToString());
                                    discount.CustomerPercentMinus = double.Parse(rs["CUSTOMER_PERCENT_MINUS"].ToString());
                                    discount.CustomerPercentPlus = double.Parse(rs["CUSTOMER_PERCENT_PLUS"].ToString());
                                    discount.CustomerPercentMinusF = rs["CUSTOMER_PERCENT_MINUS_FORMULA"].ToString();
                                    discount.CustomerPercentPlusF = rs["CUSTOMER_PERCENT_PLUS_FORMULA"].ToString();
                                    discount.MarginPercent = double.Parse(rs["MARGIN_PERCENT"].ToString());
                                    discount.costPercent = double.Parse(rs["COST_PERCENT"].ToString());
                                    discount.Tier = rs["TIER"].ToString();
                                    discount.Min = double.Parse(rs["MIN"].ToString());
                                    discount.Max = double.Parse(rs["MAX"].ToString());
                                    // bool.Parse accepts only "True" or "False" text, in any case
                                    // and with surrounding whitespace. A column whose value reads
                                    // back as "1" or "0" throws FormatException.
                                    discount.active = bool.Parse(rs["ACTIVE"].ToString());
                                    discounts.Add(discount);
                                }

                            }
                            rs.Close();
                        }
                    }
                }
                return discounts;
            }
            catch (SystemException ex)
            {
                ex.Data.Add("GetDiscountsData", "GetDiscountsData");
                throw ex;
            }
        }

        /*
         * Insert DISCOUNTS row to DB, SQLite syntax,
         * */
        public int InsertDiscountDataSQLite(DiscountData in_discounts)
        {
            // Inserts one DISCOUNTS row from a DiscountData record and returns PerformCommand's
            // result as an int. Parameters bind by name, so the order of the AddWithValue calls
            // does not matter. What matters is that each placeholder sits in the VALUES list at
            // the same position as its column.
            int id = 1;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO DISCOUNTS (PROJECT_ID, Manufacturer_Code,Catalog_Code, PART_NUMBER,GENERIC_CODE,GENERIC_DESC, TAG1,TAG2, TAG3,TAG4, TAG5, DEALER_PERCENT_MINUS,DEALER_PERCENT_MINUS_FORMULA, DEALER_PERCENT_PLUS,DEALER_PERCENT_PLUS_FORMULA,DEALER_SERVICE_FEE,CUSTOMER_PERCENT_MINUS,CUSTOMER_PERCENT_MINUS_FORMULA,CUSTOMER_PERCENT_PLUS,CUSTOMER_PERCENT_PLUS_FORMULA,MARGIN_PERCENT,COST_PERCENT,TIER,MIN,MAX,ACTIVE) VALUES " +

                " ( @_id, @_Manufacturer, @_CatalogCode, @_PartNumber,@_GenericCode, @_GenericDesc, @_Tag1,@_Tag2,@_Tag3,@_Tag4,@_Tag5," +
                "@_DealerPercentMinus,@_DealerPercentMinusF,@_DealerPercentPlus,@_DealerPercentPlusF,@_DealerServiceFee," +
                "@_CustomerPercentMinus,@_CustomerPercentMinusF,@_CustomerPercentPlus,@_CustomerPercentPlusF,@_MarginPercent,@_costPercent," +
                "@_Tier,@_Min,@_Max,@_active); ");

                // The placeholder named @_id carries ProjectID and goes into PROJECT_ID, the first
                // column. The row's own ID is not supplied here.
                cmd.Parameters.AddWithValue("@_id", in_discounts.ProjectID);
                cmd.Parameters.AddWithValue("@_Manufacturer", in_discounts.Manufacturer);
                cmd.Parameters.AddWithValue("@_CatalogCode", in_discounts.CatalogCode);
                cmd.Parameters.AddWithValue("@_PartNumber", in_discounts.PartNumber);
                cmd.Parameters.AddWithValue("@_GenericCode", in_discounts.GenericCode);
                cmd.Parameters.AddWithValue("@_GenericDesc", in_discounts.Description);
                cmd.Parameters.AddWithValue("@_Tag1", in_discounts.Tag1);
                cmd.Parameters.AddWithValue("@_Tag2", in_discounts.Tag2);
                cmd.Parameters.AddWithValue("@_Tag3", in_discounts.Tag3);
                cmd.Parameters.AddWithValue("@_Tag4", in_discounts.Tag4);
                cmd.Parameters.AddWithValue("@_Tag5", in_discounts.Tag5);

                // Each numeric percentage is bound next to its formula text, matching the column
                // pairs that GetDiscountsData reads back.
                cmd.Parameters.AddWithValue("@_DealerPercentMinus", in_discounts.DealerPercentMinus);
                cmd.Parameters.AddWithValue("@_DealerPercentMinusF", in_discounts.DealerPercentMinusF);
                cmd.Parameters.AddWithValue("@_DealerPercentPlus", in_discounts.DealerPercentPlus);
                cmd.Parameters.AddWithValue("@_DealerPercentPlusF", in_discounts.DealerPercentPlusF);
                cmd.Parameters.AddWithValue("@_DealerServiceFee", in_discounts.DealerServiceFee);

                cmd.Parameters.AddWithValue("@_CustomerPercentMinus", in_discounts.CustomerPercentMinus);
                cmd.Parameters.AddWithValue("@_CustomerPercentMinusF", in_discounts.CustomerPercentMinusF);
                cmd.Parameters.AddWithValue("@_CustomerPercentPlus", in_discounts.CustomerPercentPlus);
                cmd.Parameters.AddWithValue("@_CustomerPercentPlusF", in_discounts.CustomerPercentPlusF);
                cmd.Parameters.AddWithValue("@_MarginPercent", in_discounts.MarginPercent);
                cmd.Parameters.AddWithValue("@_costPercent", in_discounts.costPercent);

                cmd.Parameters.AddWithValue("@_Tier", in_discounts.Tier);
                cmd.Parameters.AddWithValue("@_Min", in_discounts.Min);
                cmd.Parameters.AddWithValue("@_Max", in_discounts.Max);
                // The provider and the column's declared type decide how this bool is stored, and
                // that in turn decides whether bool.Parse in GetDiscountsData can read it back.
                cmd.Parameters.AddWithValue("@_active", in_discounts.active);

                string cmdTxt = cmd.CommandText;
                // The ID returned is PerformCommand's result cast to int. If anything throws, the
                // catch below rethrows with throw;, which keeps the original stack trace and,
                // unlike the readers, adds no Data marker.
                id = (int)PerformCommand(cmd);
            }
            catch (Exception)
            {
                throw;
            }
            return id;
        }

        /// <summary>
        /// Deletes one DISCOUNTS row by ID, with the SQL text built by string.Format. Because
        /// discount_id is an int, the inserted text holds only digits and an optional minus sign;
        /// for example, 42 gives DELETE FROM DISCOUNTS WHERE ID='42' ;. SQLite's affinity rules
        /// decide how the quoted '42' compares with ID. There is no try/catch, so errors reach the
        /// caller untagged.
        /// </summary>
        public void DeleteDiscountData(int discount_id)
        {
            string cmd = string.Format("DELETE FROM DISCOUNTS WHERE ID='{0}' ;", discount_id);
            PerformCommand(cmd);
        }

        /// <summary>
        /// Removes every DISCOUNTS row. string.Format with no arguments returns the text unchanged.
        /// </summary>
        public void DeleteAllDiscountData()
        {
            string cmd = string.Format("DELETE FROM DISCOUNTS ;");
            PerformCommand(cmd);
        }
        /*
          * Insert DISCOUNT_NOTES row to DB, SQLite syntax,
          * */
        public int InsertDiscountNotes(DiscountNotes in_discountsNote)
        {
            // Inserts one DISCOUNT_NOTES row and returns PerformCommand's result as an int; with
            // no try/catch, failures reach the caller without a Data marker. GetDiscountNotes
            // reads only ID 1, so a note inserted here is what that reader returns only if it gets
            // ID 1.
            int id = 1;
            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO DISCOUNT_NOTES (PROJECT_ID, TABLE_NAME, START_DATE, END_DATE,DESCRIPTION_NOTES) VALUES " +

             " (@project_id, @tableName, @startDate, @endDate, @description); ");

            cmd.Parameters.AddWithValue("@project_id", in_discountsNote.ProjectID);
            cmd.Parameters.AddWithValue("@tableName", in_discountsNote.tableName);
            // Dates are bound with whatever type startDate and endDate have in DiscountNotes, and
            // GetDiscountNotes reads them back through ToString.
            cmd.Parameters.AddWithValue("@startDate", in_discountsNote.startDate);
            cmd.Parameters.AddWithValue("@endDate", in_discountsNote.endDate);
            cmd.Parameters.AddWithValue("@description", in_discountsNote.descriptionNotes);


            string cmdTxt = cmd.CommandText;
            id = (int)PerformCommand(cmd);

            return id;
        }
        /// <summary>
        /// Uses the same quoted-ID string.Format pattern as DeleteDiscountData, applied to
        /// DISCOUNT_NOTES.
        /// </summary>
        public void DeleteDiscountNotes(int discountNotes_id)
        {
            string cmd = string.Format("DELETE FROM DISCOUNT_NOTES WHERE ID='{0}' ;", discountNotes_id);
            PerformCommand(cmd);
        }

        /// <summary>
        /// Clears DISCOUNT_NOTES entirely; afterwards GetDiscountNotes returns a record with
        /// default values.
        /// </summary>
        public void DeleteAllDiscountNotes()
        {
            string cmd = string.Format("DELETE FROM DISCOUNT_NOTES  ;");
            PerformCommand(cmd);
        }

        /// <summary>
        /// Inserts one SHIPTO row with all 17 columns bound by name and returns PerformCommand's
        /// result cast to int. The SQL and bindings match InsertProjectInfoShipToSQLite apart from
        /// whitespace, so a change to SHIPTO's columns has to be made in both methods.
        /// </summary>
        public int InsertProjectInfoShipTo(ShipToInformation in_ShipTo)
        {
            int id = 1;
            // ReadAllShipToData reads only ID 1, so a row inserted here is what that reader
            // returns only when it gets ID 1.
            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO SHIPTO (PROJECT_ID, TYPE, CODE, COMPANY, ADDRESS1,ADDRESS2, ADDRESS3,CITY, STATE, COUNTRY, POSTALCODE, CONTACTNAME, PHONE, EMAIL,CUSTOM, CREATE_DATE,MODIFICATION_DATE) VALUES " +

             " (@project_id, @type, @code, @company, @address1,@address2,@address3, @city, @state, @country, @postalcode, @contactname, @phone, @email,@custom, @create_date,@modification_date); ");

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
            // CREATE_DATE and MODIFICATION_DATE come from the record as given; nothing here stamps
            // them with the current time.
            cmd.Parameters.AddWithValue("@create_date", in_ShipTo.CreateDate);
            cmd.Parameters.AddWithValue("@modification_date", in_ShipTo.ModificationDate);

            string cmdTxt = cmd.CommandText;
            id = (int)PerformCommand(cmd);

            return id;

        }

        /*
         * Insert SHIPTO row to DB.
         * */
        public int InsertProjectInfoShipToSQLite(ShipToInformation in_ShipTo)
        {
            // Performs the same SHIPTO insert as InsertProjectInfoShipTo. With no try/catch, a
            // failing PerformCommand or a result that cannot be cast to int reaches the caller
            // directly.
            int id = 1;

            SQLiteCommand cmd = new SQLiteCommand("INSERT INTO SHIPTO (PROJECT_ID, TYPE,CODE, COMPANY, ADDRESS1,ADDRESS2,ADDRESS3, CITY, STATE, COUNTRY, POSTALCODE, CONTACTNAME, PHONE, EMAIL,CUSTOM, CREATE_DATE,MODIFICATION_DATE) VALUES " +
                    " (@project_id, @type, @code, @company, @address1, @address2, @address3, @city, @state, @country, @postalcode, @contactname, @phone, @email, @custom, @create_date, @modification_date);");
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
            id = (int)PerformCommand(cmd);
            return id;
        }

    }
}
