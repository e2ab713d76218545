/*
 * Reads and writes the project-information row and the item rows of a SQLite database, using data
 * tables, data adapters and SQL commands. GetProjectInformationClass maps the PROJECT_INFORMATION
 * row with ID 1 into a ProjectInformation object. UpdateProjectInformation(ProjectInformation)
 * copies fields into the table returned by GetProjectInformation and saves it through the
 * DataTable overload, or calls InsertProject, which writes a row with the literal ID 1, when no
 * row exists. Item rows are saved through an adapter whose commands come from a command builder,
 * through a parameterized insert, or through small formatted UPDATE statements. Next-ID helpers
 * derive IDs either from max(ID) or from SQLITE_SEQUENCE.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Security.Principal;
using System.IO;
using static LanleVel.Specification.DataDefinitions;

namespace LanleVel.Specification
{
    public partial class Database
	{
		/// <summary>
		/// Builds a ProjectInformation from the PROJECT_INFORMATION row with ID 1. Each column is
		/// copied only when it is not DBNull, so a NULL column leaves the object's default in
		/// place. If no row matches, the new object is returned untouched. The (String), (int) and
		/// (double) casts unbox directly, so each cell must hold exactly that runtime type or an
		/// InvalidCastException is thrown.
		/// </summary>
		public DataDefinitions.ProjectInformation GetProjectInformationClass()
		{
			DataDefinitions.ProjectInformation projectInfo = new ProjectInformation();
			DataTable dt = new DataTable();
			String sql = "SELECT * FROM PROJECT_INFORMATION WHERE ID = 1; ";
			FillData(sql, ref dt);


			// If more than one row came back, later rows would overwrite the values of earlier
			// ones, so the last row would win.
			for (int counter = 0; counter < dt.Rows.Count; counter++)
			{
				DataRow dr = dt.Rows[counter];

				object id = dr["ID"];

				// Convert.ToInt32 accepts any numeric type the provider returns, such as a long,
				// unlike the direct unboxing casts used for most of the other columns.
				if (id != DBNull.Value)
					projectInfo.id = Convert.ToInt32(id);


				object dataId = dr["DATA_ID"];
				if (dataId != DBNull.Value)
					projectInfo.DataId = (String)dataId;

				object projName = dr["PRJ_NAME"];
				if (projName != DBNull.Value)
					projectInfo.ProjectName = (String)projName;

				object projFilename = dr["PRJ_FILENAME"];
				if (projFilename != DBNull.Value)
					projectInfo.ProjectFileName = (String)projFilename;

				object numRecords = dr["NUMBER_OF_RECORDS"];
				// A direct (int) unbox requires the cell to hold an Int32; a cell holding an Int64
				// throws here instead of being converted.
				if (numRecords != DBNull.Value)
					projectInfo.NumberOfRecords = (int)numRecords;

				object createDate = dr["CREATE_DATE"];
				if (createDate != DBNull.Value)
					projectInfo.CreationDate = (String)createDate;

				object modDate = dr["MOD_DATE"];
				if (modDate != DBNull.Value)
					projectInfo.ModificationDate = (String)modDate;

				object version = dr["VERSION"];
				if (version != DBNull.Value)
					projectInfo.Version = (String)version;

				object currency = dr["CURRENCY"];
				if (currency != DBNull.Value)
					projectInfo.Currency = (String)currency;

				object language = dr["LANGUAGE"];
				if (language != DBNull.Value)
					projectInfo.Language = (String)language;

				object unitOfMeasure = dr["UNIT_OF_MEASURE"];
				if (unitOfMeasure != DBNull.Value)
					projectInfo.UnitOfMeasure = (String)unitOfMeasure;


				object unitOfArea = dr["UNIT_OF_AREA"];
				if (unitOfArea != DBNull.Value)
					projectInfo.UnitOfArea = (String)unitOfArea;

				object unitOfVolume = dr["UNIT_OF_VOLUME"];
				if (unitOfVolume != DBNull.Value)
					projectInfo.UnitOfVolume = (String)unitOfVolume;

				object unitOfWeight = dr["UNIT_OF_WEIGHT"];
				if (unitOfWeight != DBNull.Value)
					projectInfo.UnitOfWeight = (String)unitOfWeight;


				// The (double) unbox requires each total cell to hold a Double; an integer-typed
				// value in one of these columns would throw.
				object totalList = dr["TOTAL_LIST"];
				if (totalList != DBNull.Value)
					projectInfo.TotalList = (double)totalList;

				object totalSell = dr["TOTAL_SELL"];
				if (totalSell != DBNull.Value)
					projectInfo.TotalSell = (double)totalSell;

				object totalSellPercentage = dr["TOTAL_SELL_PERCENTAGE"];
				if (totalSellPercentage != DBNull.Value)
					projectInfo.TotalSellPercentage = (double)totalSellPercentage;

				object totalPurchase = dr["TOTAL_PURCHASE"];
				if (totalPurchase != DBNull.Value)
					projectInfo.TotalPurchase = (double)totalPurchase;

				object totalPurchasePercentage = dr["TOTAL_PURCHASE_PERCENTAGE"];
				if (totalPurchasePercentage != DBNull.Value)
					projectInfo.TotalPurchasePercentage = (double)totalPurchasePercentage;

				object totalMargin = dr["TOTAL_MARGIN"];
				if (totalMargin != DBNull.Value)
					projectInfo.TotalMargin = (double)totalMargin;

				object totalMarginPercentage = dr["TOTAL_MARGIN_PERCENTAGE"];
				if (totalMarginPercentage != DBNull.Value)
					projectInfo.TotalMarginPercentage = (double)totalMarginPercentage;

				object standardOptionFile = dr["STANDARD_OPTION_FILE"];
				if (standardOptionFile != DBNull.Value)
					projectInfo.StandardOptionFile = (String)standardOptionFile;

				// Like ID, USER_ID goes through Convert.ToInt32, so any numeric cell type is
				// accepted.
				object userId = dr["USER_ID"];
				if (userId!= DBNull.Value)
					projectInfo.UserId = Convert.ToInt32(userId);


                // The four additional-charge totals are read the same way;
                // UpdateProjectInformation_AdditionalCharges and InsertProject are the writers
                // shown for them.
                object totalCustomerChargeTax = dr["TOTAL_CUSTOMER_CHARGE_TAX"];
                if (totalCustomerChargeTax != DBNull.Value)
                    projectInfo.TotalCustomerChargeTax = (double)totalCustomerChargeTax;

                object totalDealerChargeTax = dr["TOTAL_DEALER_CHARGE_TAX"];
                if (totalDealerChargeTax != DBNull.Value)
                    projectInfo.TotalDealerChargeTax = (double)totalDealerChargeTax;

                object totalDealerOrder = dr["TOTAL_DEALER_ORDER"];
                if (totalDealerOrder != DBNull.Value)
                    projectInfo.TotalDealerOrder = (double)totalDealerOrder;

                object totalCustomerOrder = dr["TOTAL_CUSTOMER_ORDER"];
                if (totalCustomerOrder != DBNull.Value)
                    projectInfo.TotalCustomerOrder = (double)totalCustomerOrder;

            }

            return projectInfo;

		}

        /// <summary>
        /// Overwrites the seven list, purchase, sell and margin totals in the first row of
        /// GetProjectInformation's table and saves them through the DataTable overload of
        /// UpdateProjectInformation. When the table has no rows, nothing is written and no row is
        /// created. Any exception is passed back to the caller.
        /// </summary>
        public void UpdateProjectTotals(double list, double purchase, double purchasePercent, double sell, double sellPercent, double margin, double marginPercent)
        {
            try
            {
                DataTable dt = GetProjectInformation();

                // Only row 0 is edited, which matches the single-row use of this table elsewhere
                // in the file.
                if (dt.Rows.Count > 0)
                {
                    dt.Rows[0]["TOTAL_LIST"] = list;
                    dt.Rows[0]["TOTAL_PURCHASE"] = purchase;
                    dt.Rows[0]["TOTAL_PURCHASE_PERCENTAGE"] = purchasePercent;
                    dt.Rows[0]["TOTAL_SELL"] = sell;
                    dt.Rows[0]["TOTAL_SELL_PERCENTAGE"] = sellPercent;
                    dt.Rows[0]["TOTAL_MARGIN"] = margin;
                    dt.Rows[0]["TOTAL_MARGIN_PERCENTAGE"] = marginPercent;


                    // Assigning the cells changes the row's state, and that state is what the
                    // adapter's generated UPDATE command acts on.
                    UpdateProjectInformation(dt);
                }

            }
            catch (Exception e)
            {
                throw e;
            }
        }

		/// <summary>
		/// This method updates the Project_information table with the information passed in the project infor object.
		/// It first verifies that we have an entry in the first row of the table. If not it will insert and entry.
		/// </summary>
		public long UpdateProjectInformation(DataDefinitions.ProjectInformation projectInfo)
		{
			// Called before the read, so any change it makes to the table is already visible in
			// dt.
			NormalizeSingleProjectId();
			DataTable dt = GetProjectInformation();
			long retVal = -1;

			// An existing row keeps its ID, and that ID is returned. Among the totals, only list,
			// sell and purchase are copied here. The percentage, margin and charge totals keep
			// their stored values; UpdateProjectTotals and
			// UpdateProjectInformation_AdditionalCharges are the methods that set those.
			if ((dt != null) && (dt.Rows.Count > 0))
			{
				// Then update instead of add
				retVal = Convert.ToInt32(dt.Rows[0]["ID"]);
				dt.Rows[0]["DATA_ID"] = projectInfo.DataId;
				dt.Rows[0]["PRJ_FILENAME"] = projectInfo.ProjectFileName;
				dt.Rows[0]["PRJ_NAME"] = projectInfo.ProjectName;
				dt.Rows[0]["NUMBER_OF_RECORDS"] = projectInfo.NumberOfRecords;
				dt.Rows[0]["LANGUAGE"] = projectInfo.Language;
				dt.Rows[0]["CURRENCY"] = projectInfo.Currency;
				dt.Rows[0]["VERSION"] = projectInfo.Version;
				dt.Rows[0]["CREATE_DATE"] = projectInfo.CreationDate;
				// MOD_DATE takes the current local time, not projectInfo.ModificationDate, so
				// every save through this path refreshes it whatever value was passed in.
				dt.Rows[0]["MOD_DATE"] = DateTime.Now;
				dt.Rows[0]["UNIT_OF_MEASURE"] = projectInfo.UnitOfMeasure;
				dt.Rows[0]["UNIT_OF_VOLUME"] = projectInfo.UnitOfVolume;
				dt.Rows[0]["UNIT_OF_AREA"] = projectInfo.UnitOfArea;
				dt.Rows[0]["UNIT_OF_WEIGHT"] = projectInfo.UnitOfWeight;

				dt.Rows[0]["TOTAL_LIST"] = projectInfo.TotalList;
				dt.Rows[0]["TOTAL_SELL"] = projectInfo.TotalSell;
				dt.Rows[0]["TOTAL_PURCHASE"] = projectInfo.TotalPurchase;
				
				UpdateProjectInformation(dt);

			}
			else
			{
				// In this branch the return value is whatever InsertProject gets back from
				// PerformCommand, not an ID read from the table.
				retVal = this.InsertProject(projectInfo);
			}
			return retVal;
		}

        /// <summary>
		/// This method updates the Project_information table with the information passed in the projectInfo Table
		/// </summary>
		public void UpdateProjectInformation(DataTable in_ProjectTable)
		{
			// The adapter's SELECT over PROJECT_INFORMATION gives the command builder the schema
			// and key it needs to generate the UPDATE. Only UpdateCommand is set, so the passed
			// table is expected to contain modified rows only. An added or deleted row has no
			// command, and adapter.Update raises an exception for it.
			using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
			{
				// connect
				conn.Open();

				// Create our Adapter and Command Builder
				SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT * FROM PROJECT_INFORMATION; ", conn);


				// The builder derives its WHERE clause from the key column returned by the
				// adapter's SELECT, so the table needs a primary key or a unique column for
				// GetUpdateCommand to succeed.
				SQLiteCommandBuilder builder = new SQLiteCommandBuilder(adapter);
				// Create the update command
				adapter.UpdateCommand = builder.GetUpdateCommand();

				// Each successfully saved row is reset to Unchanged, so a second Update with the
				// same table does not send it again.
				adapter.AcceptChangesDuringUpdate = true;

				// Save it to the database
				adapter.Update(in_ProjectTable);

				// Close the SQL LIte Connection
				conn.Close();

			}
		}


		
		/// <summary>
		/// This method retreives the max ID from the item data table plus one
		/// </summary>
		public int GetMaxIDFromItemTable()
		{
			// Returns one more than the largest ITEM_DATA ID. For example, with existing IDs 3 and
			// 7 it returns 8. The next value is computed at read time; nothing is reserved, so two
			// callers reading before either inserts get the same number.
			int retVal = -1;

			try
			{
				DataTable dt = new DataTable();
				String sql = "select max(ID) from item_data;";
				FillData(sql, ref dt);

				if (dt.Rows.Count > 0)
				{

					// max() over an empty table still returns one row, holding NULL, so an empty
					// ITEM_DATA table yields 1.
					if (dt.Rows[0].ItemArray[0] == DBNull.Value)
						return 1;

					retVal = Convert.ToInt32(dt.Rows[0].ItemArray[0]) + 1;
					return retVal;
				}

			}
			catch (Exception)
			{
				throw;
			}
			// The value -1 is reached only when FillData leaves the table with no rows at all.
			return retVal;
		}

		/// <summary>
		/// This method retreives the next item data ID from the SQLITE Autoincrement field.
		/// </summary>
		public int GetNextIdFromDataTable(String in_tableName)
		{
			int retVal = -1;

			try
			{
				DataTable dt = new DataTable();
				// SQLite keeps a SQLITE_SEQUENCE row for each AUTOINCREMENT table, holding the
				// largest rowid ever used, so the result is seq plus one. For example, seq 41
				// gives 42. Unlike max(ID), this does not drop after deletes. Single quotes in the
				// name are doubled before embedding, and a null name becomes an empty one.
				String sql = String.Format("SELECT * FROM SQLITE_SEQUENCE WHERE name='{0}';", (in_tableName ?? "").Replace("'", "''"));
				FillData(sql, ref dt);

				// A table that is not AUTOINCREMENT, or has never had a row inserted, has no
				// sequence row and yields -1.
				if (dt.Rows.Count > 0)
				{
					retVal = (Convert.ToInt32(dt.Rows[0]["seq"])) + 1;
					return retVal;
				}

			}
			catch (SystemException e)
			{
				throw e;
			}
			return retVal;
		}


		/// <summary>
		/// This method updates the line number for an item
		/// </summary>
		public int UpdateLineNumber(String id, String linenumber)
		{
			int retVal = -1;
			// Both values are bound as parameters and stored as strings. Calling ToString on a
			// null id or linenumber throws before the command runs. The result is PerformCommand's
			// long cast to int.
			SQLiteCommand dbCommand = new SQLiteCommand("UPDATE `ITEM_DATA` SET `LINE_NUMBER`=@linenumber WHERE `ID`=@id");
			dbCommand.Parameters.AddWithValue("@linenumber", linenumber.ToString());
			dbCommand.Parameters.AddWithValue("@id", id.ToString());


			retVal = (int)this.PerformCommand(dbCommand);


			return retVal;
		}
	
		/// <summary>
		/// This method updates the ITEM_DATA table with the information contained in the data table passed in.
		/// </summary>
		public void UpdateItemData(DataTable in_itemDataTable, bool logCommands = false)
		{
			try
			{
				// Saves all pending changes in the item table in a single adapter.Update call. The
				// builder generates UPDATE, INSERT and DELETE statements from the schema that
				// GetItemDataSelectionCommand selects, so added, modified and deleted rows are all
				// written.
				using (SQLiteConnection conn = new SQLiteConnection(ConnectionString, true))
				{
					// connect
					conn.Open();

					// Create our Adapter and Command Builder
					SQLiteDataAdapter adapter = new SQLiteDataAdapter(GetItemDataSelectionCommand(), conn);
					
					SQLiteCommandBuilder builder = new SQLiteCommandBuilder(adapter);
					// With OverwriteChanges, the generated UPDATE and DELETE match rows on the key
					// alone instead of on every original value. A DBConcurrencyException then
					// means the keyed row affected no rows.
					builder.ConflictOption = ConflictOption.OverwriteChanges;
					// Create the update, insert and delete commands
					adapter.UpdateCommand = builder.GetUpdateCommand();
					adapter.InsertCommand = builder.GetInsertCommand();
					adapter.DeleteCommand = builder.GetDeleteCommand();
					
					adapter.AcceptChangesDuringUpdate = true;

					if (logCommands == true)
					{
						// Writes the three generated command texts to a file in the user's
						// Documents folder, replacing any earlier contents. The ProjectSpec folder
						// must already exist, or the StreamWriter constructor throws
						// DirectoryNotFoundException.
						String path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
						path += @"\ProjectSpec\commandsDump.txt";

						StreamWriter sw = new StreamWriter(path);
						sw.WriteLine(adapter.UpdateCommand.CommandText);
						sw.WriteLine(adapter.InsertCommand.CommandText);
						sw.WriteLine(adapter.DeleteCommand.CommandText);
						sw.Close();
					}
					// Save it to the database
					adapter.Update(in_itemDataTable);
					
					// Close the SQL LIte Connection
					conn.Close();

				}
			}
			catch (DBConcurrencyException dbe)
			{
				// Adds a marker entry to the exception's Data before rethrowing it, so handlers
				// can see which method failed. Data.Add throws ArgumentException if that key is
				// already present.
				dbe.Data.Add("UpdateItemData", "UpdateItemData");
				throw dbe;
			}

		}


		/// <summary>
		/// This method inserts a new record into the item data grid
		/// </summary>
		public int InsertEmptyItemDataRecord()
		{
			int retVal = -1;

			// Inserts one row with every listed column NULL. For an INTEGER PRIMARY KEY column, a
			// NULL ID makes SQLite assign the next rowid. Any column added to the column list
			// needs a matching NULL added to the VALUES list.
			SQLiteCommand dbCommand = new SQLiteCommand("INSERT INTO `ITEM_DATA`(`ID`,`STATUS`,`ENT_CODE`,`ENT_DESC`,`CAT_CODE`,`CAT_DESC`,`CAT_DATE`,`CAT_VERSION`,`QTY`,`PART_NUM`,`PART_DESC`,`PART_DESC_EXT`,`PART_TYPE`,`TAG1`,`TAG2`,`TAG3`,`TAG4`,`TAG5`,`LIST_PRICE`,`LIST_PRICE_LOCKED`,`LIST_PRICE_EXT`,`CUSTOMER_PERCENT`,`CUSTOMER_PRICE`,`CUSTOMER_EXT`,`DEALER_PRICE`,`DEALER_PERCENT`,`DEALER_EXT`,`MARGIN`,`MARGIN_PERCENT`,`MARGIN_EXT`,`PRICE_ZONE`,`PRICE_ZONE_DESC`, `TAXABLE`,`IMAGE_FILE`,`PART_CLASS`,`GENERIC_CODE`,`WEIGHT`,`WEIGHT_EXT`,`VOLUME`,`VOLUME_EXT`,`TYPE_PATH`,`TOC_INDEX`,`SPECIAL_NUMBER`,`SIF_NOTE`,`REPORT_NOTE`,`CREATOR_NAME`,`CREATE_DATE_TIME`,`MODIFICATION_DATE_TIME`,`MODIFICATION_USER`,`LINE_ITEM_NOTES`,`LINE_NUMBER`,`ALIAS`,`ALIAS_DESC`,`PROJECT_ID`, `RECORD_LOCKED`, `BLOCK_ID`, `BREAD_CRUMB_TRAIL`, `BLANK3`, `VISUAL_INDICATOR_GRP_ID`, `VISUAL_INDICATOR`, `BLANK6`, `BLANK7`, `BLANK8`, `BLANK9`, `BLANK10`, 'AREA', 'BASE', 'CATEGORY', 'MARKUP_PERCENT', 'PART_KEY', 'PREVIEW', 'PRICELIST', 'SKU', 'SOURCE', 'LENGTH', 'INDTAG', 'RECONFIGURATION', 'LEADTIME', 'YARDAGE', 'GENERAL_MARKINGS', 'COLOR_CODING' ) VALUES (NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL,  NULL,  NULL,  NULL, NULL,  NULL,  NULL,  NULL,  NULL,  NULL,  NULL,  NULL,  NULL,  NULL,  NULL, NULL, NULL, NULL ); ");

			retVal = (int)this.PerformCommand(dbCommand);

			return retVal;
		}

		/// <summary>
		/// This method inserts a new empty record into the part options grid
		/// </summary>
		public int InsertEmptyPartOptionsRecord()
		{
			int retVal = -1;
			// Same pattern for PART_OPTIONS: a single all-NULL row, with the ID left for the
			// database to assign.
			SQLiteCommand dbCommand = new SQLiteCommand("INSERT INTO `PART_OPTIONS`(`ID`,`PART_ID`,`CODE`,`PROMPT`,`DESCRIPTION`,`PRICE`,`OPTION_TABLE_REFERENCE`,`KEY_NUMBER`,`G_TABLE_REFERENCE`) VALUES (NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL);");


			retVal = (int)this.PerformCommand(dbCommand);

			

			return retVal;

		}

		/// <summary>
		/// This method inserts a new item into the ITEM_DATA Table and returns the result of the command
		/// </summary>
		public int InsertItemData(ItemData in_itemData)
		{
			int retVal = -1;

			try
			{
				// ID is omitted from the column list, so the database assigns it. Each column is
				// paired with its placeholder by position, and several placeholder names, such as
				// @aliasdesc and @breadcrumb, do not repeat their column names. Any column change
				// must be made in both lists and in the parameter list below.
				using (SQLiteCommand dbCommand = new SQLiteCommand("INSERT INTO [ITEM_DATA] ([STATUS], [ENT_CODE], [ENT_DESC], [CAT_CODE], [CAT_DESC], [CAT_DATE], [CAT_VERSION], [QTY], [PART_NUM], [PART_DESC], [PART_DESC_EXT], [PART_TYPE], [TAG1], [TAG2], [TAG3], [TAG4], [TAG5], [LIST_PRICE], [LIST_PRICE_LOCKED], [LIST_PRICE_EXT], [CUSTOMER_PERCENT], [CUSTOMER_PRICE], [CUSTOMER_EXT], [DEALER_PRICE], [DEALER_PERCENT], [DEALER_EXT], [MARGIN], [MARGIN_PERCENT], [MARGIN_EXT], [PRICE_ZONE], [PRICE_ZONE_DESC], [TAXABLE], [IMAGE_FILE], [PART_CLASS], [GENERIC_CODE], [WEIGHT], [WEIGHT_EXT], [VOLUME], [VOLUME_EXT], [TYPE_PATH], [TOC_INDEX], [SPECIAL_NUMBER], [SIF_NOTE], [REPORT_NOTE], [CREATOR_NAME], [CREATE_DATE_TIME], [MODIFICATION_DATE_TIME], [MODIFICATION_USER], [LINE_ITEM_NOTES], [LINE_NUMBER], [ALIAS], [ALIAS_DESC], [PROJECT_ID], [RECORD_LOCKED], [BLOCK_ID], [BREAD_CRUMB_TRAIL], [BLANK3], [VISUAL_INDICATOR_GRP_ID], [VISUAL_INDICATOR], [BLANK6], [BLANK7], [BLANK8], [BLANK9], [BLANK10],   [AREA], [BASE], [CATEGORY], [MARKUP_PERCENT], [PART_KEY], [PREVIEW], [PRICELIST], [SKU], [SOURCE], [LENGTH], [INDTAG], [RECONFIGURATION], [LEADTIME], [YARDAGE], [GENERAL_MARKINGS], [COLOR_CODING]  ) VALUES (@status, @ent_code, @ent_desc, @cat_code, @cat_desc, @cat_date, @cat_version, @qty, @part_num, @part_desc, @part_desc_ext, @part_type, @tag1, @tag2, @tag3, @tag4, @tag5, @list_price, @list_price_locked, @list_price_ext, @customer_percent, @customer_price, @customer_ext, @dealer_price, @dealer_percent, @dealer_ext, @margin, @margin_percent, @margin_ext, @price_zone, @price_zone_desc, @taxable, @image_file, @part_class, @generic_code, @weight, @weight_ext, @volume, @volume_ext, @type_path, @toc_index, @special_number, @sif_note, @report_note, @creator_name, @create_date_time, @modification_date_time, @modification_user, @line_item_notes, @line_number, @alias, @aliasdesc, @project_id, @recordlocked, @blockid, @breadcrumb,  @blank3,  @visualindicatorgrpid,  @visualindicator,  @blank6,  @blank7,  @blank8,  @blank9, @blank10, @area, @base, @category, @markup_percent, @part_key, @preview, @pricelist, @sku, @source, @length, @indtag, @reconfiguration, @leadtime, @yardage, @generalmarkings, @colorcoding ); "))
				{

					dbCommand.Parameters.AddWithValue("@status", in_itemData.Status);

					dbCommand.Parameters.AddWithValue("@ent_code", in_itemData.EnterpriseCode);
					dbCommand.Parameters.AddWithValue("@ent_desc", in_itemData.EnterpriseDescription);
					dbCommand.Parameters.AddWithValue("@cat_code", in_itemData.CatalogCode);
					dbCommand.Parameters.AddWithValue("@cat_desc", in_itemData.CatalogDescription);
					dbCommand.Parameters.AddWithValue("@cat_date", in_itemData.CatalogDate);
					dbCommand.Parameters.AddWithValue("@cat_version", in_itemData.CatalogVersion);
					dbCommand.Parameters.AddWithValue("@qty", in_itemData.Quantity);
					dbCommand.Parameters.AddWithValue("@part_num", in_itemData.PartNumber);
					dbCommand.Parameters.AddWithValue("@part_desc", in_itemData.PartDescription);
					dbCommand.Parameters.AddWithValue("@part_desc_ext", in_itemData.PartDescriptionExtended);
					dbCommand.Parameters.AddWithValue("@part_type", in_itemData.PartType);
					dbCommand.Parameters.AddWithValue("@tag1", in_itemData.Tag1);
					dbCommand.Parameters.AddWithValue("@tag2", in_itemData.Tag2);
					dbCommand.Parameters.AddWithValue("@tag3", in_itemData.Tag3);
					dbCommand.Parameters.AddWithValue("@tag4", in_itemData.Tag4);
					dbCommand.Parameters.AddWithValue("@tag5", in_itemData.Tag5);
					dbCommand.Parameters.AddWithValue("@list_price", in_itemData.ListPrice);
					// Convert.ToInt16 turns the bool into 1 for true and 0 for false, so the flag
					// is stored as an integer; Taxable below is handled the same way.
					dbCommand.Parameters.AddWithValue("@list_price_locked", Convert.ToInt16(in_itemData.ListPriceLocked));
					dbCommand.Parameters.AddWithValue("@list_price_ext", in_itemData.ListPriceExtended);
					dbCommand.Parameters.AddWithValue("@customer_percent", in_itemData.SellPercent);
					dbCommand.Parameters.AddWithValue("@customer_price", in_itemData.SellPrice);
					dbCommand.Parameters.AddWithValue("@customer_ext", in_itemData.SellPriceExtended);
					dbCommand.Parameters.AddWithValue("@dealer_price", in_itemData.PurchasePrice);
					dbCommand.Parameters.AddWithValue("@dealer_percent", in_itemData.PurchasePercent);
					dbCommand.Parameters.AddWithValue("@dealer_ext", in_itemData.PurchasePriceExtended);
					dbCommand.Parameters.AddWithValue("@margin", in_itemData.Margin);
					dbCommand.Parameters.AddWithValue("@margin_percent", in_itemData.MarginPercent);
					dbCommand.Parameters.AddWithValue("@margin_ext", in_itemData.MarginExtended);
					dbCommand.Parameters.AddWithValue("@price_zone", in_itemData.PriceZone);
					dbCommand.Parameters.AddWithValue("@price_zone_desc", in_itemData.PriceZoneDescription);
					dbCommand.Parameters.AddWithValue("@taxable", Convert.ToInt16(in_itemData.Taxable));
					dbCommand.Parameters.AddWithValue("@image_file", in_itemData.ImageFileName);
					dbCommand.Parameters.AddWithValue("@part_class", in_itemData.PartClass);
					dbCommand.Parameters.AddWithValue("@generic_code", in_itemData.GenericCode);
					dbCommand.Parameters.AddWithValue("@weight", in_itemData.Weight);
					dbCommand.Parameters.AddWithValue("@weight_ext", in_itemData.ExtendedWeight);
					dbCommand.Parameters.AddWithValue("@volume", in_itemData.Volume);
					dbCommand.Parameters.AddWithValue("@volume_ext", in_itemData.ExtendedVolume);
					dbCommand.Parameters.AddWithValue("@type_path", in_itemData.TypePath);
					dbCommand.Parameters.AddWithValue("@toc_index", in_itemData.TocIndex);
					dbCommand.Parameters.AddWithValue("@special_number", in_itemData.SpecialNumber);
					dbCommand.Parameters.AddWithValue("@sif_note", in_itemData.SifNote);
					dbCommand.Parameters.AddWithValue("@report_note", in_itemData.ReportNote);
					dbCommand.Parameters.AddWithValue("@creator_name", in_itemData.CreatorName);
					dbCommand.Parameters.AddWithValue("@create_date_time", in_itemData.CreateDateTime);
					dbCommand.Parameters.AddWithValue("@modification_date_time", in_itemData.ModificationDateTime);
					dbCommand.Parameters.AddWithValue("@modification_user", in_itemData.ModificationUser);
					dbCommand.Parameters.AddWithValue("@line_item_notes", in_itemData.LineItemNotes);
					dbCommand.Parameters.AddWithValue("@line_number", in_itemData.LineNumber);
					dbCommand.Parameters.AddWithValue("@alias", in_itemData.Alias);
					dbCommand.Parameters.AddWithValue("@aliasdesc", in_itemData.AliasDescription);
					dbCommand.Parameters.AddWithValue("@project_id", in_itemData.ProjectID);
					dbCommand.Parameters.AddWithValue("@recordlocked", in_itemData.RecordLocked);
					dbCommand.Parameters.AddWithValue("@blockid", in_itemData.BlockId);
					dbCommand.Parameters.AddWithValue("@breadcrumb", in_itemData.CatalogLocation);
					dbCommand.Parameters.AddWithValue("@blank3", in_itemData.Blank3);
					dbCommand.Parameters.AddWithValue("@visualindicatorgrpid", in_itemData.VisualIndicatorGroupNumber);
					dbCommand.Parameters.AddWithValue("@visualindicator", in_itemData.VisualIndicator);
					dbCommand.Parameters.AddWithValue("@blank6", in_itemData.Blank6);
					dbCommand.Parameters.AddWithValue("@blank7", in_itemData.Blank7);
					dbCommand.Parameters.AddWithValue("@blank8", in_itemData.Blank8);
					dbCommand.Parameters.AddWithValue("@blank9", in_itemData.Blank9);
					dbCommand.Parameters.AddWithValue("@blank10", in_itemData.Blank10);
					dbCommand.Parameters.AddWithValue("@area", in_itemData.Area);
					dbCommand.Parameters.AddWithValue("@base", in_itemData.Base);
					dbCommand.Parameters.AddWithValue("@category", in_itemData.Category);
					dbCommand.Parameters.AddWithValue("@markup_percent", in_itemData.MarkupPercent);
					dbCommand.Parameters.AddWithValue("@part_key", in_itemData.PartKey);
					dbCommand.Parameters.AddWithValue("@preview", in_itemData.Preview);
					dbCommand.Parameters.AddWithValue("@pricelist", in_itemData.PriceList);
					dbCommand.Parameters.AddWithValue("@sku", in_itemData.SKU);
					dbCommand.Parameters.AddWithValue("@source", in_itemData.Source);
					dbCommand.Parameters.AddWithValue("@length", in_itemData.Length);
					dbCommand.Parameters.AddWithValue("@indtag", in_itemData.IND_Tag);
					dbCommand.Parameters.AddWithValue("@reconfiguration", in_itemData.Reconfiguration);
					dbCommand.Parameters.AddWithValue("@leadtime", in_itemData.Leadtime);
					dbCommand.Parameters.AddWithValue("@yardage", in_itemData.Yardage);
					dbCommand.Parameters.AddWithValue("@generalmarkings", in_itemData.GeneralMarkings);
					dbCommand.Parameters.AddWithValue("@colorcoding", in_itemData.ColorCoding);

					String sql = dbCommand.CommandText;
					// The result is PerformCommand's long value cast to int.
					retVal = (int)this.PerformCommand(dbCommand);


				}
			}
			catch (Exception e)
			{
				throw e;
			}

			return retVal;
		}

		/// <summary>
		/// This method returns the modification date and time for an item
		/// </summary>
		public string GetModificationDateAndTime(int in_partId)
		{
			// Returns an empty string when no item has the given ID. A row whose
			// MODIFICATION_DATE_TIME is NULL makes the (string) cast throw, because DBNull cannot
			// be cast to string.
			string retVal = "";

			try
			{
				DataTable dt = new DataTable();
				String sql = String.Format("SELECT MODIFICATION_DATE_TIME FROM ITEM_DATA WHERE ITEM_DATA.ID='{0}' ;",
					in_partId);
				FillData(sql, ref dt);

				if (dt.Rows.Count > 0)
				{

					retVal = (string)(dt.Rows[0]["MODIFICATION_DATE_TIME"]);

				}

			}
			catch (SystemException e)
			{
				throw e;
			}
			return retVal;
		}

		/// <summary>
		/// This method updates a line item's modification date and user name based on its database id.
		/// </summary>
		public void UpdateModificationInformation(int in_partId)
		{
			try
			{
				// Stamps the item with DateTime.Now.ToString(), which is formatted by the current
				// culture, and with the Windows account name of the running process, with its
				// single quotes doubled. GetModificationDateAndTime returns that same
				// culture-formatted text.
				string sql = String.Format("UPDATE ITEM_DATA SET MODIFICATION_DATE_TIME='{0}', MODIFICATION_USER='{1}'  WHERE ITEM_DATA.ID='{2}' ;",
					System.DateTime.Now.ToString(), WindowsIdentity.GetCurrent().Name.ToString().Replace("'", "''"), in_partId);

				long ret = 0;
				ret = PerformCommand(sql, "");
			}
			catch (SystemException e)
			{
				throw e;
			}
		}

        /// <summary>
        /// This method updates a line item's create date based on its database id.
        /// </summary>
        public String UpdateCreateDateForItem(int in_partId)
        {
            // The timestamp is captured once, so the string returned to the caller is exactly the
            // text written to CREATE_DATE_TIME.
            String dateSent=System.DateTime.Now.ToString();
            try
            {
                string sql = String.Format("UPDATE ITEM_DATA SET CREATE_DATE_TIME='{0}'  WHERE ITEM_DATA.ID='{1}' ;",
                   dateSent, in_partId);

                long ret = 0;
                ret = PerformCommand(sql, "");
                return dateSent;
            }
            catch (SystemException e)
            {
                throw e;
            }
        }




		/// <summary>
		/// This method inserts a new project into the PROJECT_INFORMATION table.
		/// </summary>
		public long InsertProject(ProjectInformation in_projectInfo)
		{
			// Writes the project row with the literal ID 1, which is the row
			// GetProjectInformationClass reads. ProjectName and ProjectFileName are escaped in
			// place on the caller's object, so "O'Neil" becomes "O''Neil" there as well. Both must
			// be non-null, as must the date, version, currency, language and unit strings, because
			// Contains or ToString is called on each of them.
			long retVal = 1;

			if (in_projectInfo.ProjectName.Contains("'"))
				in_projectInfo.ProjectName = in_projectInfo.ProjectName.Replace("'", "''");

			if (in_projectInfo.ProjectFileName.Contains("'"))
				in_projectInfo.ProjectFileName = in_projectInfo.ProjectFileName.Replace("'", "''");

			// Each value is embedded as quoted text. DataId and StandardOptionFile use ?., so a
			// null becomes an empty string, since String.Format renders null as empty. Numbers
			// come from ToString under the current culture, so 12.5 is written as 12.5 or 12,5,
			// depending on the decimal separator.
			String sql = String.Format("INSERT INTO PROJECT_INFORMATION (ID, DATA_ID, PRJ_NAME, PRJ_FILENAME, NUMBER_OF_RECORDS, CREATE_DATE, MOD_DATE, VERSION, CURRENCY, LANGUAGE, UNIT_OF_MEASURE, UNIT_OF_VOLUME, UNIT_OF_WEIGHT, UNIT_OF_AREA, TOTAL_LIST, TOTAL_SELL, TOTAL_SELL_PERCENTAGE, TOTAL_PURCHASE, TOTAL_PURCHASE_PERCENTAGE, TOTAL_MARGIN, TOTAL_MARGIN_PERCENTAGE,TOTAL_DEALER_CHARGE_TAX,TOTAL_CUSTOMER_CHARGE_TAX ,TOTAL_DEALER_ORDER , TOTAL_CUSTOMER_ORDER ,USER_ID, STANDARD_OPTION_FILE) VALUES (1, '{0}', '{1}', '{2}' ,'{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', '{18}', '{19}','{20}','{21}','{22}','{23}', '{24}','{25}' );",
																		in_projectInfo.DataId?.Replace("'", "''"),
																		in_projectInfo.ProjectName,
																		in_projectInfo.ProjectFileName,
																		in_projectInfo.NumberOfRecords.ToString(),
																		in_projectInfo.CreationDate.ToString().Replace("'", "''"),
																		in_projectInfo.ModificationDate.ToString().Replace("'", "''"),
																		in_projectInfo.Version.ToString().Replace("'", "''"),
																		in_projectInfo.Currency.ToString().Replace("'", "''"),
																		in_projectInfo.Language.ToString().Replace("'", "''"),
																		in_projectInfo.UnitOfMeasure.ToString().Replace("'", "''"),
																		in_projectInfo.UnitOfVolume.ToString().Replace("'", "''"),
																		in_projectInfo.UnitOfWeight.ToString().Replace("'", "''"),
																		in_projectInfo.UnitOfArea.ToString().Replace("'", "''"),
																		in_projectInfo.TotalList.ToString(),
																		in_projectInfo.TotalSell.ToString(),
																		in_projectInfo.TotalSellPercentage.ToString(),
																		in_projectInfo.TotalPurchase.ToString(),
																		in_projectInfo.TotalPurchasePercentage.ToString(),
																		in_projectInfo.TotalMargin.ToString(),
																		in_projectInfo.TotalMarginPercentage.ToString(),
                                                                        in_projectInfo.TotalDealerChargeTax.ToString(),
                                                                        in_projectInfo.TotalCustomerChargeTax.ToString(),
                                                                        in_projectInfo.TotalDealerOrder.ToString(),
                                                                        in_projectInfo.TotalCustomerOrder.ToString(),
                                                                        in_projectInfo.UserId.ToString(),
                                                                        in_projectInfo.StandardOptionFile?.Replace("'", "''"));



			// The initial 1 is always replaced by PerformCommand's result.
			retVal = PerformCommand(sql, "");

			return retVal;
		}

        /// <summary>
        /// This method updates the additional charge totals of the Project_information entry with the given id.
        /// </summary>
        public void UpdateProjectInformation_AdditionalCharges(double totalDealerChargeTax, double totalCustomerChargeTax, double totalDealerOrder, double totalCustomerOrder, int Id)
        {
            // Writes the four additional-charge totals to the project row with the given Id. Each
            // double is embedded as quoted text formatted by the current culture.
            // GetProjectInformationClass reads these columns back with (double) casts.
            String sql = String.Format("UPDATE  PROJECT_INFORMATION SET TOTAL_DEALER_CHARGE_TAX = '{0}', TOTAL_CUSTOMER_CHARGE_TAX = '{1}', TOTAL_DEALER_ORDER = '{2}', TOTAL_CUSTOMER_ORDER = '{3}' WHERE ID = '{4}';",
                 totalDealerChargeTax, totalCustomerChargeTax, totalDealerOrder, totalCustomerOrder, Id
                 );


            PerformCommand(sql, "");
        }

    }
}
