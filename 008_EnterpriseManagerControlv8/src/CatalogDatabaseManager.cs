/*
 * Reads the catalog system's SQLite data: a master database with enterprise, catalog, price-list
 * and currency tables, and one database per catalog with table-of-contents, part, option, price,
 * material and multigraphic tables. Connections are not opened here. Three private helpers borrow
 * them from the connection manager on CatalogReaderControl.theMainControl, and nearly every query
 * goes through either ExecuteSQLiteReader, which can time it, or a SQLiteDataAdapter fill. Column
 * values are copied into model objects only when they are not DBNull. Most failures are logged and
 * answered with an empty or default value, but several price and name lookups rethrow.
 * SearchForParts resolves catalog ids in the master database, queries each matching catalog
 * database in parallel, then merges and sorts the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO.Pipes;
using System.IO;
using Mitavan.Lib;
using System.Data.SQLite;
using System.Globalization;
using C1.Win.FlexGrid;
using System.Threading.Tasks;
using EnterpriseManagerControl.v8.Properties;
using Mitavan.Lib.UI;

namespace EnterpriseManagerControl.v8
{
    /// <summary>
    /// Holds a search-row cap, a price zone and a language id per instance. The connection string
    /// is static, so every instance shares it. Catalog queries always go through the shared
    /// connection manager, so an instance owns no open connection of its own.
    /// </summary>
    public class CatalogDatabaseManager : IDisposable
    {
        /// <summary>
        /// Static, so every instance reads and writes the same value. Dispose on any instance
        /// blanks it for all of them, and TestDataConnection overwrites it with a readable label.
        /// TableExists opens its own connection from whatever this holds at the time of the call.
        /// </summary>
        private static string m_connectionString;
        /// <summary>
        /// Query timings keyed by tag. Entries are added only while DebugQueries returns true. They
        /// build up over the life of the instance and are printed by DumpQueryStat.
        /// </summary>
        private Dictionary<string, QueryStat> m_queryStats = new Dictionary<string, QueryStat>();
        /// <summary>
        /// Maximum rows per search. SearchResultsLimit is put into each catalog query's LIMIT
        /// clause, and SearchForParts also compares it with the running row total to stop its
        /// parallel loop early.
        /// </summary>
        private int m_searchResultsLimit;
        private int m_priceZone;
        private int m_languageID;

        /// <summary>
        /// Sets the search cap to 100 rows. If that assignment fails, the exception text is shown
        /// in a message box and the instance is still created.
        /// </summary>
        public CatalogDatabaseManager(int in_productID)
        {
            try
            {
                SearchResultsLimit = 100;

            }
            catch (Exception ex)
            {
                MessageBox.Show("Problems with contructor. " + ex.ToString());
            }

        }

        /// <summary>
        /// Clears the static connection string, and that affects every instance, not only this one.
        /// No connection is closed here, because connections belong to the connection manager on
        /// the main control.
        /// </summary>
        public void Dispose()
        {
            m_connectionString = "";
            return;
        }

        ~CatalogDatabaseManager()
        {
        }

        public int PriceZone
        {
            get { return m_priceZone; }
            set { m_priceZone = value; }
        }
        public int LanguageId
        {
            get { return m_languageID; }
            set { m_languageID = value; }
        }

        public int SearchResultsLimit
        {
            get { return m_searchResultsLimit; }
            set { m_searchResultsLimit = value; }
        }

        /// <summary>
        /// Static accessor for the shared connection string. TableExists reads it when it opens its
        /// private connection.
        /// </summary>
        public static string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }

        /// <summary>
        /// Lets the user edit data settings in a modal dialog, then checks the result. It returns
        /// -1 when OK was pressed and the data folder or the master database file is missing, and 1
        /// in every other case, including Cancel.
        /// </summary>
        public int DataConnection()
        {
            var dataBeingRead = 1;

            try
            {
                frmProjectSpec dlg = new frmProjectSpec();
                dlg.Text = "Data Information";
                DialogResult tempResult = dlg.ShowDialog();
                if (tempResult == DialogResult.OK)
                {
                    // Both paths are read from PMPointer only after the dialog has closed, so the
                    // checks see whatever PMPointer reports at that moment.
                    string dataPath = PMPointer.GetDataPath();
                    string masterDBPath = PMPointer.GetMasterDBPath();

                    // The two checks are independent. If either the folder or the file is missing
                    // the result is -1, and if both are missing the result is still -1.
                    if (!Directory.Exists(dataPath))
                        dataBeingRead = -1;
                    if (!File.Exists(masterDBPath))
                        dataBeingRead = -1;

                    return dataBeingRead;
                }
                // Cancel or any other dialog result skips the checks and returns 1, the same value
                // as a successful check.
                return dataBeingRead;
            }
            catch (Exception m)
            {
                // An exception returns whatever value the flag held at that point: 1 if it was
                // thrown before the checks, or -1 if a check had already failed.
                Global.logger.Error("Problems with changing data connection information. " + m.ToString());  
                return dataBeingRead;
            }
        }

        /// <summary>
        /// Reports whether the master database file exists at the path PMPointer gives, and logs
        /// the outcome either way. An exception while getting the path or checking it is logged as
        /// a warning and returns false.
        /// </summary>
        public bool MasterDBExist()
        {
            string Path = "";
            bool bRetValFromMethod = false;
            try
            {
                Path = PMPointer.GetMasterDBPath();
                if (System.IO.File.Exists(Path))
                {
                    bRetValFromMethod = true;
                    Global.logger.Info("Master Database exist: " + Path);
                }
                else
                {
                    bRetValFromMethod = false;
                    Global.logger.Warn("Master Database does not exist. " + Path);  
                }
                return bRetValFromMethod;
            }
            catch (Exception m)
            {
                Global.logger.Warn("Problems checking for master database existance. " + Path + "  " + m.ToString());           
                return bRetValFromMethod;
            }

        }

        /// <summary>
        /// Reads the whole ENT_INFO table from a master database file at a fixed folder. It opens
        /// its own short-lived connection and does not use the connection manager. On failure it
        /// returns the table as far as it was filled, which is usually empty.
        /// </summary>
        public DataTable LoadMasterDatabase()
        {
            DataTable tempTable = new DataTable();
            string sPath = "C:\\Users\\Public\\ProjectSykwalker\\Data\\";
            string masterPath = Path.Combine(sPath, "master.db");   
            string strCon = "Data Source=" + masterPath + ";Version=3;New=False;Compress=True; Password=<db-password>; ";

            try
            {
                using (SQLiteConnection sqlCon = new SQLiteConnection(strCon))
                {

                    sqlCon.Open();
                    // The adapter runs the SELECT during Fill. Fill needs the connection opened
                    // above, so Open must come first.
                    SQLiteDataAdapter sqlDa = new SQLiteDataAdapter("SELECT * FROM ENT_INFO; ", sqlCon);
                    SQLiteCommandBuilder sqlCb = new SQLiteCommandBuilder(sqlDa);
                    sqlDa.Fill(tempTable);
                    sqlCon.Close();

                    // Returning inside the using block still disposes the connection, so the
                    // caller gets a detached, already-filled table.
                    return tempTable;
                }
            }
            catch (Exception m)
            {
                Global.logger.Error("Unable to process the master database." + m.ToString());              
                return tempTable;
            }
        }

        /// <summary>
        /// Only formats a SQLite connection string for the given file path. Nothing is opened or
        /// checked, so a missing file is noticed only when the string is used.
        /// </summary>
        public string SetSQliteConnection(string databaseFile)
        {
            string regularSqllite = "";

            regularSqllite = "Data Source=" + databaseFile + ";Version=3;New=False;Compress=True; ";
            return regularSqllite;
        }

        /// <summary>
        /// Returns true unless an exception is thrown. If PMPointer exists, the master database
        /// path is stored as a label. Otherwise the data dialog is shown through DataConnection,
        /// and its result does not change the return value.
        /// </summary>
        public bool TestDataConnection()
        {
            bool bRetValue = false;
            try
            {
                if (PMPointer.PMPointerExists())
                {
                    string sMasterDB = PMPointer.GetMasterDBPath();
                    // The static field receives descriptive text plus the path, not a SQLite
                    // connection string, and every instance now sees this text.
                    m_connectionString = string.Format("Master Database Location:{0}", sMasterDB);
                }
                else
                {
                    // Whatever DataConnection returns, including -1 for a missing folder or file,
                    // execution continues and the method reports true.
                    this.DataConnection();
                }
                bRetValue = true;
                return bRetValue;
            }
            catch (Exception m)
            {
                Global.logger.Error("Problems with database information. " + m.ToString());    
                return bRetValue;
            }
        }

        /// <summary>
        /// Writes each collected QueryStat to the console between two separator lines. It prints
        /// nothing between them if no timing was ever recorded.
        /// </summary>
        public void DumpQueryStat()
        {
            Console.WriteLine("======================");
            foreach (KeyValuePair<string, QueryStat> kvp in m_queryStats)
            {
                kvp.Value.WriteConsole();
            }
            Console.WriteLine("======================");
        }
        /// <summary>
        /// Timing is switched on by the TestingApplication flag of the static main control. Every
        /// timed reader call and the parallel part search check it, so the main control must be set
        /// before those calls run.
        /// </summary>
        private bool DebugQueries()
        {
            return (CatalogReaderControl.theMainControl.TestingApplication);
        }
        /// <summary>
        /// Runs the command and returns an open reader that the caller must dispose. When
        /// DebugQueries is true, the ExecuteReader call is timed under a QueryStat chosen by tag.
        /// </summary>
        public SQLiteDataReader ExecuteSQLiteReader(SQLiteCommand cmd, string tag = null)
        {
            if (DebugQueries())
            {
                // The dictionary is created here only if it has been set to null; it normally
                // exists from field initialization.
                if (m_queryStats == null)
                    m_queryStats = new();

                QueryStat stat;
                // Without a tag, the SQL text itself becomes the key, so two commands whose text
                // differs even slightly are counted separately.
                string rtag = (tag == null) ? cmd.CommandText : tag;
                if (m_queryStats.ContainsKey(rtag))
                    stat = m_queryStats[rtag];
                else
                {
                    stat = new QueryStat(rtag);
                    m_queryStats.Add(rtag, stat);
                }
                // Only the time spent in ExecuteReader is measured. The caller reads the rows
                // after this method returns, so that time is not counted.
                stat.Start();
                SQLiteDataReader o = cmd.ExecuteReader();
                stat.Stop();

                return o;
            }
            else
            {
                return cmd.ExecuteReader();
            }
        }
        /// <summary>
        /// Adds one Enterprise per row of the given command to the sorted list and returns that
        /// list. Only ID, ENT_CODE and ENT_NAME are read; a NULL column leaves the default value on
        /// the object.
        /// </summary>
        private SortedList<string, Enterprise> CollectEnterprisesLite(SortedList<string, Enterprise> enterprises, SQLiteCommand command)
        {
            try
            {
                using (var reader = ExecuteSQLiteReader(command, "CollectEnterprisesLite"))
                {
                    while (reader.Read())
                    {
                        Enterprise tempEntInformation = new Enterprise();

                        object t = reader["ID"];
                        if (t is not DBNull)
                        {
                            // SQLite returns integer columns as boxed Int64, so the value is first
                            // unboxed as long and then converted to ulong.
                            tempEntInformation.ID = (ulong)(long)t;
                        }
                        t = reader["ENT_CODE"];
                        if (t is not DBNull)
                        {
                            tempEntInformation.Code = (string)t;
                        }
                        t = reader["ENT_NAME"];
                        if (t is not DBNull)
                        {
                            tempEntInformation.Name = (string)t;
                        }
                        // The list is keyed by Name. A duplicate name, or a row with NULL
                        // ENT_NAME, makes Add throw, and the catch then returns the entries
                        // gathered up to that row.
                        enterprises.Add(tempEntInformation.Name, tempEntInformation);

                    }  //End while read
                    reader.Close();
                }
                Global.logger.Info("Collected Enterprise information from database.");  
                return enterprises;
            }
            catch (Exception m)
            {
                Global.logger.Error("Problems collecting Enterprise information from database." + m.ToString());    
                return enterprises;
            }
        }
        /// <summary>
        /// Returns enterprises sorted by name. A null id list gives an empty result without
        /// querying. An empty list means no id filter, and ids are only applied when no specific
        /// name is asked for.
        /// </summary>
        public SortedList<string, Enterprise> GetEnterprises(string byName, List<string> enterpriseIds)
        {
            SortedList<string, Enterprise> enterprises = new SortedList<string, Enterprise>();

            try
            {
                if (enterpriseIds == null)
                    return enterprises;

                string insertString = "";

                // The IN clause gets one named parameter per id. For example, three ids produce
                // "@entId0,@entId1,@entId2", and AddInParameterValues later binds values to those
                // names in the same order.
                if (enterpriseIds.Count() > 0)
                {
                    insertString = " WHERE ent_info.ID IN ( " + InParameterNames("entId", enterpriseIds.Count) + " ) ";
                }

                // MasterDBConnection returns null when the main control is missing. CreateCommand
                // then throws a NullReferenceException, which the SystemException handler catches,
                // so the caller gets the empty list.
                SQLiteCommand command = MasterDBConnection().CreateCommand();

                // An empty name or the literal "All Manufacturers" lists every enterprise,
                // filtered only by the id clause if there is one. Any other name matches ENT_NAME
                // exactly, and the id list is ignored.
                if ((byName == "") || byName == "All Manufacturers")
                {
                    command.CommandText = "SELECT * FROM ent_info " + insertString + " ORDER BY ent_info.ENT_NAME ASC";
                    // With an empty id list no parameters are added, which matches the missing IN
                    // clause.
                    AddInParameterValues(command, "entId", enterpriseIds);
                }
                else
                {
                    command.CommandText = "SELECT * FROM ent_info WHERE ent_info.ENT_NAME=@entName ORDER BY ent_info.ENT_NAME ASC";
                    command.Parameters.AddWithValue("@entName", byName);
                }
                return CollectEnterprisesLite(enterprises, command);
            }
            catch (SystemException m)
            {
                Global.logger.Error("Problem collecting enterprises from server:  " + m.ToString());              
                return enterprises;
            }
        }
        /// <summary>
        /// Returns every ent_info row ordered by name as a DataTable. Any SystemException,
        /// including a missing master connection, is logged and yields an empty table.
        /// </summary>
        public DataTable GetAllEnterprises()
        {
            DataTable dt = new DataTable();
            try
            {
                SQLiteCommand command = MasterDBConnection().CreateCommand();
                command.CommandText = "SELECT * FROM ent_info"  +  " ORDER BY ent_info.ENT_NAME ASC";

                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                {
                    adapter.Fill(dt);
                    return dt;
                }
            }
            catch (SystemException m)
            {
                Global.logger.Error("Problem collecting enterprise information from server:  " + m.ToString());
                return dt;
            }
        }
        /// <summary>
        /// Despite the parameter name, the lookup matches ENT_CODE. It returns a blank Enterprise,
        /// not null, when no row matches or when the query fails.
        /// </summary>
        public Enterprise GetEnterprise(string byName, bool latest = true)
        {
            Enterprise tempEnt = new Enterprise();
            try
            {
                using (SQLiteCommand command = MasterDBConnection().CreateCommand())
                {

                    command.CommandText = "SELECT * FROM ent_info WHERE ent_info.ENT_CODE=@entCode";
                    command.Parameters.AddWithValue("@entCode", byName);

                    using (var reader = ExecuteSQLiteReader(command, "GetEnterprise by name"))
                    {
                        // Only the first matching row is read. Further rows with the same code are
                        // ignored.
                        if (reader.HasRows)
                        {
                            reader.Read();
                            object t = reader["ID"];
                            if (t != DBNull.Value)
                            {
                                tempEnt.ID = (ulong)(long)t;
                            }
                            t = reader["ENT_CODE"];
                            if (t != DBNull.Value) { tempEnt.Code = (string)t; }
                            t = reader["ENT_NAME"];
                            if (t != DBNull.Value) { tempEnt.Name = (string)t; }
                        }
                    }
                }
                return tempEnt;
            }
            catch (SystemException m)
            {
                Global.logger.Error("Problem collecting enterprise from server:  " + m.ToString());              
                return tempEnt;
            }

        }
        /// <summary>
        /// Returns the price rows for comma-separated part TOC ids and catalog ids, joined with
        /// their price lists. The last condition keeps only price zones that appear on a price list
        /// used by one of those TOC ids. Any exception goes back to the caller.
        /// </summary>
        public DataTable GetPartPrices(string toc_id, string catalog_id, string zone)
        {
            DataTable dt = new DataTable();
            try
            {
                using SQLiteCommand command = MasterDBConnection().CreateCommand();
                string[] tocIds = toc_id.Split(',');
                string[] catIds = catalog_id.Split(',');
                // The {0} placeholder is filled twice with the same tocId parameter names. Both
                // the outer filter and the zone subquery therefore bind the same values.
                command.CommandText = string.Format("SELECT part_price.price, price_list.* FROM PART_PRICE   left outer join price_list on part_price.list_id=price_list.id  where part_price.toc_id IN({0}) " +
                    " AND part_price.cat_id IN({1})"+
                    "  and price_list.price_zone IN(SELECT PRICE_ZONE FROM PRICE_LIST WHERE ID IN (SELECT LIST_ID FROM PART_PRICE WHERE TOC_ID IN ({0})));",
                    InParameterNames("tocId", tocIds.Length), InParameterNames("catId", catIds.Length));
                // Values are trimmed as they are bound. For example, "5, 7" binds @tocId0="5" and
                // @tocId1="7".
                AddInParameterValues(command, "tocId", tocIds);
                AddInParameterValues(command, "catId", catIds);

                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                {
                    adapter.Fill(dt);
                }
                return dt;
            }
            catch (Exception m)
            {
                throw m;
            }
        }
        /// <summary>
        /// Looks up one enterprise by numeric id in the master database. It returns a blank
        /// Enterprise when there is no match or when the lookup fails.
        /// </summary>
        public Enterprise GetEnterprise(ulong in_EntID)
        {
            Enterprise tempEnt = new Enterprise();
            try
            {
                SQLiteCommand command = MasterDBConnection().CreateCommand();

                // The id is written into the SQL as quoted text rather than bound as a parameter.
                // A ulong formats as digits only, so the literal contains nothing but digits.
                command.CommandText = "SELECT * FROM ent_info WHERE ent_info.ID='" + in_EntID.ToString() + "' ORDER BY ent_info.ENT_NAME ASC";

                using (var reader = ExecuteSQLiteReader(command, "GetEnterprise"))
                {
                    if (reader.HasRows)
                    {
                        reader.Read();
                        object t = reader["ID"];
                        if (t != DBNull.Value)
                        {
                            tempEnt.ID = (ulong)(long)t;
                        }
                        t = reader["ENT_CODE"];
                        if (t != DBNull.Value) { tempEnt.Code = (string)t; }
                        t = reader["ENT_NAME"];
                        if (t != DBNull.Value) { tempEnt.Name = (string)t; }
                    }
                }

                return tempEnt;
            }
            catch (SystemException m)
            {
                Global.logger.Error("Problem getting Enterprise information by id: " + m.ToString());   
                return tempEnt;
            }
        }
        public DataTable GetEnterpriseData(string in_EntID)
        {
            DataTable dt = new DataTable();
            try
            {
                using (SQLiteCommand command = MasterDBConnection().CreateCommand())
                {
                    string[] entIds = in_EntID.Split(',');
                    command.CommandText = "SELECT * FROM ent_info" + " WHERE ID IN ( " + InParameterNames("entId", entIds.Length) + " ) " + " ORDER BY ENT_NAME ASC";
                    AddInParameterValues(command, "entId", entIds);

                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                    {
                        adapter.Fill(dt);
                    }
                }
                return dt;
            }
            catch (SystemException m)
            {
                Global.logger.Error("Problem getting Enterprise list information by id: " + m.ToString());  
                return dt;
            }
        }
        /// <summary>
        /// Returns catalog rows joined with their descriptions for one catalog code and one
        /// enterprise id, optionally narrowed to a comma-separated list of catalog ids. It has no
        /// exception handler, so failures reach the caller.
        /// </summary>
        public DataTable GetCatalogInformationList(string in_EntID, string in_CatalogCode, string in_CatalogID, string in_Version = "")
        {
            string insertString = "";
            DataTable tempCatalog = new DataTable();
            string[] catalogIds = new string[0];
            // An empty catalog id string adds no filter. For example, "10,11" adds "AND
            // cat_info.CAT_ID IN(@catId0,@catId1)".
            if (in_CatalogID != "")
            {
                catalogIds = in_CatalogID.Split(',');
                insertString = String.Format("AND cat_info.CAT_ID IN({0})  ", InParameterNames("catId", catalogIds.Length));
            }

            Global.logger.Info("Getting catalog information for: " + in_EntID + ":" + in_CatalogCode);     
            using (SQLiteCommand cmd = MasterDBConnection().CreateCommand())
            {
                // Each of IN (@catCode) and IN (@entId) binds a single value. A comma list passed
                // as the code or the enterprise id is compared as one whole string and is not
                // split.
                cmd.CommandText = string.Format("SELECT cat_info.*, cat_desc.* from cat_info LEFT OUTER JOIN cat_desc ON cat_desc.CAT_ID = cat_info.CAT_ID " +
                                                "WHERE cat_info.CAT_CODE IN (@catCode) " + "AND cat_info.ENT_ID IN (@entId) {0}; ", insertString);
                cmd.Parameters.AddWithValue("@catCode", in_CatalogCode);
                cmd.Parameters.AddWithValue("@entId", in_EntID);
                // When no catalog ids were given, the array is empty and no parameters are added.
                AddInParameterValues(cmd, "catId", catalogIds);

                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                {
                    adapter.Fill(tempCatalog);
                }
            }
            Global.logger.Info("Finished collecting catalog list");   
            return tempCatalog;
        }
        /// <summary>
        /// Returns part rows with their description in the given language for one part number in
        /// one catalog database. It returns null, not an empty table, when the query or the id
        /// conversion fails.
        /// </summary>
        public DataTable GetPartInformationsList(string in_langID, string in_partNum, string in_CatID)
        {
            DataTable tempPart = new DataTable();

            try
            {
                // A catalog id that is not a plain unsigned number makes Convert.ToUInt64 throw.
                // The catch then logs the error and returns null.
                SQLiteConnection SqliteCon = CatalogDBConnection(Convert.ToUInt64(in_CatID));
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        // Language is matched inside the join condition, so a part with no
                        // description in that language is still returned, with a NULL PART_DESC.
                        cmd.CommandText = "SELECT part_info.*,  part_desc.part_desc  FROM part_info  LEFT OUTER JOIN part_desc ON part_desc.TOC_ID = part_info.ID" +
                                                        "  AND part_desc.LANG_ID IN(@langId) " +
                                                        "  WHERE part_info.PART_NUM IN(@partNum) " +
                                                        " AND part_info.CAT_ID IN(@catId) " +
                                                        " ORDER BY part_info.PART_NUM; ";
                        cmd.Parameters.AddWithValue("@langId", in_langID);
                        cmd.Parameters.AddWithValue("@partNum", in_partNum);
                        cmd.Parameters.AddWithValue("@catId", in_CatID);
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(tempPart);
                        }

                    }
                }
                return tempPart;
            }
            catch (Exception m)
            {
                Global.logger.Error("Problems with query: " + m.ToString());  
                return null;
            }
        }
        /// <summary>
        /// Returns part, description and cross-reference rows for one part number, catalog and
        /// language. It returns the table filled so far, usually empty, when the query fails.
        /// </summary>
        public DataTable GetPartDetailInformationList(string lang, string partName, string toc_id, string catID)
        {
            DataTable tempPart = new DataTable();

            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(Convert.ToUInt64(catID));
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        // Here the language test sits in the WHERE clause, not the join. A part
                        // with no description row in that language is dropped, and each matching
                        // xrf_info row adds one more output row.
                        cmd.CommandText = "select part_info.* , part_desc.part_desc, xrf_info.* from part_info " +
                                                        "left outer join xrf_info on part_info.id=xrf_info.TOC_ID " +
                                                        "left outer join part_desc on part_info.ID=part_desc.TOC_ID " +
                                                        "where part_info.part_num IN(@partNum) " +
                                                        "AND part_info.CAT_ID IN(@catId) " +
                                                        "AND part_desc.LANG_ID IN(@langId) ;";
                        cmd.Parameters.AddWithValue("@partNum", partName);
                        cmd.Parameters.AddWithValue("@catId", catID);
                        cmd.Parameters.AddWithValue("@langId", lang);
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(tempPart);
                        }
                    }
                }
                return tempPart;
            }
            catch (Exception m)
            {
                Global.logger.Error(m.ToString());      
                return tempPart;
            }


        }
        /// <summary>
        /// Returns one Catalog per original catalog id for an enterprise, optionally limited to the
        /// given catalog ids. It has no exception handler, so a failing query reaches the caller.
        /// </summary>
        public List<Catalog> GetLatestCatalogs(int in_EntID, List<string> catalogIds = null)
        {
            List<Catalog> tempCatalog = new List<Catalog>();
            string insertString = "";

            if (catalogIds == null)
            {
                // The inner query sorts each enterprise's catalogs by VER descending, and the
                // outer GROUP BY ORIGIN_CAT_ID collapses those rows to one row per original
                // catalog. The comma join keeps only catalogs that have a cat_desc row.
                insertString = "SELECT * FROM (SELECT cat_info.ORIGIN_CAT_ID, cat_info.CAT_ID, cat_info.CAT_CODE, cat_info.VER, cat_info.ENT_ID, cat_info.START_DATE, cat_info.END_DATE," +
                " cat_desc.cat_name, cat_desc.cat_desc FROM cat_info, cat_desc where cat_info.CAT_ID=cat_desc.CAT_ID" +
                " AND ENT_ID='" + in_EntID.ToString() + "' ORDER BY VER DESC) as t1 GROUP BY ORIGIN_CAT_ID;";
            }
            else
            {
                // The id list is bound through numbered parameters, while the enterprise id, an
                // int, is written into the SQL as a quoted literal.
                string idString = "AND cat_info.CAT_ID IN ( " + InParameterNames("catId", catalogIds.Count) + " ) ";

                insertString = "SELECT * FROM (SELECT cat_info.ORIGIN_CAT_ID, cat_info.CAT_ID, cat_info.CAT_CODE, cat_info.VER, cat_info.ENT_ID, cat_info.START_DATE, cat_info.END_DATE," +
                " cat_desc.cat_name, cat_desc.cat_desc FROM cat_info, cat_desc where cat_info.CAT_ID=cat_desc.CAT_ID" +
                " AND ENT_ID='" + in_EntID.ToString() + "' " + idString + " ORDER BY VER DESC) as t1 GROUP BY ORIGIN_CAT_ID;";

            }

            using (SQLiteCommand cmd = MasterDBConnection().CreateCommand())
            {
                cmd.CommandText = insertString;
                if (catalogIds != null)
                    AddInParameterValues(cmd, "catId", catalogIds);
                using (var reader = ExecuteSQLiteReader(cmd, "GetLatestCatalogs"))
                {
                    while (reader.Read())
                    {
                        Catalog catalogItem = new Catalog();
                        object t = reader["CAT_ID"];
                        // Each column is copied only when it is not NULL, so missing values keep
                        // the defaults of Catalog.
                        if (t != DBNull.Value) { catalogItem.ID = (ulong)(long)t; }
                        t = reader["CAT_CODE"];
                        if (t != DBNull.Value) { catalogItem.Code = (string)t; }
                        t = reader["ENT_ID"];
                        if (t != DBNull.Value) { catalogItem.EnterpriseID = (ulong)(long)t; }
                        t = reader["CAT_NAME"];
                        if (t != DBNull.Value) { catalogItem.Name = (string)t; }
                        t = reader["CAT_DESC"];
                        if (t != DBNull.Value) { catalogItem.CatDesc_Description = (string)t; }
                        t = reader["VER"];
                        if (t != DBNull.Value) { catalogItem.Version = (string)t; }
                        t = reader["START_DATE"];
                        if (t != DBNull.Value) { catalogItem.StartDate = (string)t; }
                        t = reader["END_DATE"];
                        if (t != DBNull.Value) { catalogItem.EndDate = (string)t; }
                        tempCatalog.Add(catalogItem);
                    }
                }
            }
            return tempCatalog;
        }
        /// <summary>
        /// Returns the first catalog that matches a code and an enterprise id, optionally narrowed
        /// by catalog id and version. It returns null when nothing matches.
        /// </summary>
        public Catalog GetCatalogInformation(string in_EntID, string in_CatalogCode, string in_CatalogID, string in_Version = "")
        {
            Catalog tempCatalog = null;
            string verString = "";
            string catalogIdString = "";
            // An empty version or the sentinel "NO VERSION" leaves the version unfiltered.
            if (in_Version != "" && in_Version != "NO VERSION")
            {
                verString = " AND cat_info.VER=@ver  ";
            }
            if (in_CatalogID != "")
            {
                catalogIdString = "  AND cat_info.CAT_ID=@catId  ";
            }

            // The catalog id clause goes into {0} and the version clause into {1}. Each is an
            // empty string when its filter is off, so the WHERE clause stays valid either way.
            string theCmd = string.Format("SELECT cat_info.*, cat_desc.* from cat_info LEFT OUTER JOIN cat_desc ON cat_desc.CAT_ID = cat_info.CAT_ID " +

                                          "WHERE cat_info.CAT_CODE=@catCode " + "AND cat_info.ENT_ID=@entId {0} {1}; ", catalogIdString, verString);

            Global.logger.Info("Getting catalog information for: " + in_EntID + ":" + in_CatalogCode + ":" + in_Version);  
            using (SQLiteCommand cmd = MasterDBConnection().CreateCommand())
            {
                cmd.CommandText = theCmd;
                cmd.Parameters.AddWithValue("@catCode", in_CatalogCode);
                cmd.Parameters.AddWithValue("@entId", in_EntID);
                // The optional parameters are bound only when their clause is in the SQL text, so
                // the parameter list always matches the text.
                if (catalogIdString != "")
                    cmd.Parameters.AddWithValue("@catId", in_CatalogID);
                if (verString != "")
                    cmd.Parameters.AddWithValue("@ver", in_Version);
                using (var reader = ExecuteSQLiteReader(cmd, "GetCatalogInformation"))
                {
                    if (reader.HasRows)
                    {
                        // The Catalog is created only after rows are found, which is why a miss
                        // returns null instead of an empty object.
                        tempCatalog = new Catalog();
                        reader.Read();
                        object t = reader["CAT_ID"];
                        if (t != DBNull.Value) { tempCatalog.ID = (ulong)(long)t; }
                        t = reader["CAT_CODE"];
                        if (t != DBNull.Value) { tempCatalog.Code = (string)t; }
                        t = reader["ENT_ID"];
                        if (t != DBNull.Value) { tempCatalog.EnterpriseID = (ulong)(long)t; }
                        t = reader["CAT_NAME"];
                        if (t != DBNull.Value) { tempCatalog.Name = (string)t; }
                        t = reader["CAT_DESC"];
                        if (t != DBNull.Value) { tempCatalog.CatDesc_Description = (string)t; }
                        t = reader["START_DATE"];
                        if (t != DBNull.Value) { tempCatalog.StartDate = (string)t; }
                        t = reader["END_DATE"];
                        if (t != DBNull.Value) { tempCatalog.EndDate = (string)t; }
                        t = reader["VER"];
                        if (t != DBNull.Value) { tempCatalog.Version = (string)t; }
                    }
                }
            }
            Global.logger.Info("Finished collecting catalog.");  
            return tempCatalog;
        }
        /// <summary>
        /// Reads the sub-option of one option row from opt_info through the master connection, not
        /// a catalog connection. The result list holds at most one non-empty value.
        /// </summary>
        public List<string> GetSubOption(string in_PO, string in_OptON, int in_catalogID)
        {
            List<string> tempSubOption = new List<string>();
            DataTable mydata = new DataTable();
            try
            {
                // PO and OPT_ON are bound as parameters, but the catalog id is formatted into the
                // SQL as a quoted literal.
                string theCmd = string.Format("select * from opt_info where PO=@po AND OPT_ON=@optOn AND CAT_ID='{0}'",
                                              in_catalogID);
                using (SQLiteCommand cmd = MasterDBConnection().CreateCommand())
                {
                    cmd.CommandText = theCmd;
                    cmd.Parameters.AddWithValue("@po", in_PO);
                    cmd.Parameters.AddWithValue("@optOn", in_OptON);
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(mydata);
                        if (mydata.Rows.Count > 0)
                        {
                            string subOptionValue = "";
                            // Only the first row is used. A NULL OPT_SO fails the string cast, and
                            // the SystemException handler then returns the empty list.
                            subOptionValue = (string)mydata.Rows[0]["OPT_SO"];
                            if (subOptionValue != "")
                            {
                                tempSubOption.Add(subOptionValue);
                            }
                        }
                    }
                }
                return tempSubOption;
            }
            catch (SystemException)
            {
                return tempSubOption;
            }
        }
        /// <summary>
        /// Returns the option table names stored in the G_TABLES column of the first part with that
        /// number in the catalog database.
        /// </summary>
        public List<string> GetPartOptionTables(string byPartNumber, ulong catalogID)
        {
            List<string> tempTables = new List<string>();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catalogID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        string theCmd = "SELECT * FROM part_info WHERE part_info.PART_NUM=@partNum ;";
                        cmd.CommandText = theCmd;
                        cmd.Parameters.AddWithValue("@partNum", byPartNumber);
                        using var reader = ExecuteSQLiteReader(cmd, "GetPartOptionTables");
                        if (reader.HasRows)
                        {
                            reader.Read();
                            // A NULL G_TABLES fails this cast, and the catch returns the empty
                            // list.
                            string t = (string)reader["G_TABLES"];
                            if (t != "")
                            {
                                // Names are separated by '|' and trimmed. For example, "PA | PB"
                                // yields "PA" and "PB".
                                string[] sArray = t.Split('|').Select(sValue => sValue.Trim()).ToArray();
                                foreach (string s in sArray)
                                {
                                    tempTables.Add(s);
                                }
                            }
                        }
                    }
                }

                return tempTables;
            }
            catch (SystemException)
            {
                return tempTables;
            }
        }
        /// <summary>
        /// Lists the options of one option table (PO) as colon-joined strings of id, OPT_ON, OPT_SO
        /// and description. Unlike GetOptions, the query does not filter on catalog id.
        /// </summary>
        public List<string> GetSubOptions(string optionTableNumber, int cat_id)
        {
            List<string> tempSubOptions = new List<string>();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection((ulong)cat_id);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = "SELECT opt_info.ID, opt_info.CAT_ID, opt_info.OPT_ON, opt_info.OPT_SO, opt_desc.OPT_DESC FROM opt_info " +
                                                        "LEFT OUTER join opt_desc ON opt_desc.OPT_ID=opt_info.ID WHERE opt_info.PO=@po ORDER BY OPT_INFO.OPT_ON ASC;";
                        cmd.Parameters.AddWithValue("@po", optionTableNumber);

                        using var reader = ExecuteSQLiteReader(cmd, "GetSubOptions");
                        while (reader.Read())
                        {
                            // These defaults stand in for NULL columns. For example, a row with id
                            // 12, code "A1" and no sub-option or description gives
                            // "12:A1:NOT_ASSIGNED:NO_DESC".
                            int optionID = -1;
                            string option_on = "NOT_ASSIGNED";
                            string option_so = "NOT_ASSIGNED";
                            string option_desc = "NO_DESC";
                            object t = reader["ID"];
                            if (t != DBNull.Value)
                            {
                                optionID = (int)(long)t;
                            }
                            t = reader["OPT_ON"];
                            if (t != DBNull.Value)
                            {
                                option_on = t.ToString();
                            }
                            t = reader["OPT_SO"];
                            if (t != DBNull.Value)
                            {
                                option_so = t.ToString();
                            }
                            t = reader["OPT_DESC"];
                            if (t != DBNull.Value)
                            {
                                option_desc = t.ToString();
                            }
                            // Fields are joined with ':' and nothing is escaped, so a colon inside
                            // a value shifts the fields for anyone who splits the string.
                            tempSubOptions.Add(optionID.ToString() + ":" + option_on + ":" + option_so + ":" + option_desc);

                            string optionDesc = GetOptionDescription(optionID, cat_id, 1);
                        }
                    }
                }
                return tempSubOptions;
            }
            catch (SystemException)
            {
                return tempSubOptions;
            }
        }
        /// <summary>
        /// Lists the options of one option table in one catalog as colon-joined strings of id,
        /// code, sub-option, description, PO and SWATCH value, sorted by code.
        /// </summary>
        public List<string> GetOptions(string optionTableNumber, int cat_id)
        {
            List<string> tempOptions = new List<string>();
            try
            {

                SQLiteConnection SqliteCon = CatalogDBConnection((ulong)cat_id);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        DataSet tempSet = new DataSet();
                        DataTable tempDt = new DataTable();
                        // PO is bound as a parameter. The integer catalog id is formatted into the
                        // SQL as a quoted literal.
                        cmd.CommandText = string.Format("SELECT OPT_INFO.ID,OPT_INFO.CAT_ID,OPT_INFO.OPT_ON,OPT_INFO.PO, OPT_INFO.OPT_SO, OPT_INFO.SWATCH, OPT_DESC.OPT_DESC FROM OPT_INFO " +
                                                        "LEFT OUTER JOIN OPT_DESC ON OPT_DESC.OPT_ID=OPT_INFO.ID WHERE OPT_INFO.PO=@po AND OPT_INFO.CAT_ID='{0}' ORDER BY OPT_INFO.OPT_ON ASC;", cat_id);
                        cmd.Parameters.AddWithValue("@po", optionTableNumber);

                        using SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                        adapter.Fill(tempDt);
                        
                        for(int x = 0; x < tempDt.Rows.Count; x++)
                        {
                            int optionID = -1;
                            string option_on = "NOT_ASSIGNED";
                            string po = "NOT_ASSIGNED";
                            string option_so = "NOT_ASSIGNED";
                            string option_desc = "NO_DESC";
                            string avoid_price = "";

                            DataRow row = tempDt.Rows[x];

                            object t = row["ID"];
                            if (t != DBNull.Value)
                            {
                                optionID = (int)(long)t;
                            }
                            t = row["OPT_ON"];
                            if (t != DBNull.Value)
                            {
                                option_on = t.ToString();
                            }
                            t = row["PO"];
                            if (t != DBNull.Value)
                            {
                                po = t.ToString();
                            }
                            t = row["OPT_SO"];
                            if (t != DBNull.Value)
                            {
                                option_so = t.ToString();
                            }
                            t = row["OPT_DESC"];
                            if (t != DBNull.Value)
                            {
                                option_desc = t.ToString();
                            }
                            t = row["SWATCH"];
                            if (t != DBNull.Value)
                            {
                                avoid_price = t.ToString();
                            }
                            // Six fields in a fixed order. For example,
                            // "12:A1:NOT_ASSIGNED:Oak:PO1:" is what a row gives when SWATCH is
                            // NULL, because that field defaults to an empty string.
                            tempOptions.Add(optionID.ToString() + ":" + option_on + ":" + option_so + ":" + option_desc + ":" + po + ":" + avoid_price);
                        }
                    }
                }
                return tempOptions;
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());   
                return tempOptions;
            }
        }
        /// <summary>
        /// Builds one PartOptions per distinct option code for an option table in one catalog. Each
        /// option gets a price for the given zone and list price, and the material and layer values
        /// of all its rows are joined.
        /// </summary>
        public List<PartOptions> GetPartOptions(string optionTableNumber, ulong cat_id, int in_priceZone, double in_partListPrice)
        {
            List<PartOptions> tempOptions = new List<PartOptions>();
            PartOptions temp = null;
            Dictionary<string, PartOptions> dictTempOptions = new Dictionary<string, PartOptions>();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(cat_id);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        // The opt_mat join produces one row per material entry of an option, so an
                        // option can show up in several rows, which are merged further down.
                        cmd.CommandText = string.Format("SELECT opt_info.ID, opt_info.CAT_ID, opt_info.OPT_ON, opt_info.PO, opt_info.OPT_SO, opt_info.TEXT_OPT,  opt_info.MGV, opt_info.MGT," +
                                                        " opt_desc.OPT_DESC, opt_info.SWATCH, gtb_info.OG,  opt_mat.MATERIAL, opt_mat.LAYER  FROM opt_info " +
                                                        " LEFT OUTER join opt_desc ON opt_desc.OPT_ID=opt_info.ID  LEFT OUTER JOIN gtb_info ON gtb_info.PO=opt_info.PO " +
                                                        "AND gtb_info.CAT_ID=opt_info.CAT_ID   LEFT OUTER JOIN opt_mat ON opt_mat.OPT_ID=opt_info.ID  WHERE opt_info.PO=@po AND opt_info.CAT_ID='{0}' " +
                                                        "ORDER BY opt_info.ID ASC;",
                                cat_id.ToString());
                        // PO is upper-cased before binding, so callers can pass it in any case.
                        cmd.Parameters.AddWithValue("@po", optionTableNumber.ToUpper());

                        using var reader = ExecuteSQLiteReader(cmd, "GetPartOptions");
                        while (reader.Read())
                        {

                            temp = new PartOptions();
                            object t = reader["ID"];
                            if (t != DBNull.Value)
                            {
                                temp.OptionID = (ulong)(long)t;
                            }
                            t = reader["CAT_ID"];
                            if (t != DBNull.Value)
                            {
                                temp.CatId = (ulong)(long)t;
                            }
                            t = reader["OPT_ON"];
                            if (t != DBNull.Value)
                            {
                                temp.Code = t.ToString();
                            }
                            t = reader["PO"];
                            if (t != DBNull.Value)
                            {
                                temp.OptionGroup = t.ToString();
                            }
                            t = reader["OPT_SO"];
                            if (t != DBNull.Value)
                            {
                                temp.SubOption = t.ToString();
                            }
                            t = reader["OPT_DESC"];
                            if (t != DBNull.Value)
                            {
                                temp.Description = t.ToString();
                            }
                            t = reader["SWATCH"];
                            if (t != DBNull.Value)
                            {
                                temp.SwatchData.ImageName = t.ToString();
                            }

                            t = reader["OG"];
                            if (t != DBNull.Value)
                            {
                                temp.Prompt = t.ToString();
                            }
                            t = reader["TEXT_OPT"];
                            if (t != DBNull.Value)
                            {
                                temp.UserEnteredText = t.ToString();
                            }
                            t = reader["MATERIAL"];
                            if (t != DBNull.Value)
                            {
                                temp.Material = t.ToString();
                            }
                            t = reader["LAYER"];
                            if (t != DBNull.Value)
                            {
                                temp.Layer = t.ToString();
                            }
                            t = reader["MGV"];
                            if (t != DBNull.Value)
                            {
                                temp.MGV = t.ToString();
                            }
                            t = reader["MGT"];
                            if (t != DBNull.Value)
                            {
                                temp.MGT = t.ToString();
                            }
                            // Runs a separate price query for every row read, including repeated
                            // rows of the same option code.
                            double buffPrice = GetOptionPrice(temp.CatId, temp.OptionID, in_priceZone, in_partListPrice);
                            temp.Price = Utilities.to2DecialPlaces(buffPrice);
                            // The first row of each code is kept whole. Later rows only extend
                            // Material and Layer. For example, two rows for "A1" with materials
                            // "M1" and "M2" give Material "M1|M2".
                            if (dictTempOptions.ContainsKey(temp.Code) == false)
                            {
                                dictTempOptions.Add(temp.Code, temp);
                            }
                            else
                            {
                                // Every other field, price included, stays as it was on the first
                                // row for that code.
                                PartOptions tempOp = dictTempOptions[temp.Code];
                                tempOp.Material = tempOp.Material + "|" + temp.Material;
                                tempOp.Layer = tempOp.Layer + "|" + temp.Layer;
                                dictTempOptions[temp.Code] = tempOp;
                            }

                        }
                    }
                }
                return dictTempOptions.Values.ToList();
            }
            catch (SystemException m)
            {
                Global.logger.Error("Problem getting part options for id: " + optionTableNumber + " : " + m.ToString());  
                // On failure the empty list is returned, and any options already merged in the
                // dictionary are discarded.
                return tempOptions;
            }
        }
        /// <summary>
        /// Returns LAYER as First and MATERIAL as Second for one option in one catalog. If several
        /// rows match, the last one read wins, and both values stay "" when none match.
        /// </summary>
        public Pair<string, string> GetOptionMaterial(int in_optID, int in_catID)
        {
            Pair<string, string> tempPair = new Pair<string, string>();
            tempPair.First = "";
            tempPair.Second = "";
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection((ulong)in_catID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        DataSet tempSet = new DataSet();
                        DataTable tempDt = new DataTable();
                        string optString = string.Format("SELECT * FROM opt_mat WHERE OPT_ID='{0}' AND CAT_ID='{1}';", in_optID, in_catID);
                        cmd.CommandText = optString;
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(tempDt);
                        }

                        for(int x = 0; x < tempDt.Rows.Count; x++)
                        {
                            DataRow row = tempDt.Rows[x];
                            object t = row["LAYER"];
                            if (t != DBNull.Value)
                            {
                                tempPair.First = (string)t;
                            }
                            t = row["MATERIAL"];
                            if (t != DBNull.Value)
                            {
                                tempPair.Second = (string)t;
                            }
                        }
                    }
                }
                return tempPair;
            }
            catch (SystemException)
            {
                return tempPair;
            }
        }
        /// <summary>
        /// Returns the OG prompt text of an option table from gtb_info in one catalog. It returns
        /// "" when there is no connection, no row or an error.
        /// </summary>
        public string GetOptionPrompt(ulong cat_id, string optionTable)
        {
            string prompt = "";
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(cat_id);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("select * from gtb_info where gtb_info.PO=@po AND gtb_info.CAT_ID='{0}'; ", cat_id.ToString());
                        cmd.Parameters.AddWithValue("@po", optionTable.ToUpper());

                        using var reader = ExecuteSQLiteReader(cmd, "GetOptionPrompt");
                        while (reader.Read())
                        {
                            ulong idValue = 0;
                            // The prompt is reset on every row, so the last row wins. A row with
                            // NULL OG yields "NOT_ASSIGNED", while having no rows at all leaves
                            // "".
                            prompt = "NOT_ASSIGNED";
                            object t = reader["ID"];
                            if (t != DBNull.Value)
                            {
                                idValue = (ulong)(long)t;
                            }
                            t = reader["OG"];
                            if (t != DBNull.Value)
                            {
                                prompt = t.ToString();
                            }
                        }
                    }
                }
                return prompt;
            }
            catch (SystemException)
            {
                return prompt;
            }
        }
        /// <summary>
        /// Returns the OPT_DESC of one option in the given language, or "NOT_DEFINED" when nothing
        /// is found or the query fails. If several rows match, the last one wins.
        /// </summary>
        public string GetOptionDescription(int opt_id, int cat_id, int lang_id)
        {
            string strDesc = "NOT_DEFINED";
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection((ulong)cat_id);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = "select * from opt_desc where opt_id='" + opt_id.ToString() + "' and opt_desc.LANG_ID='" + lang_id.ToString() + "'; ";
                        using var rdr = ExecuteSQLiteReader(cmd, "GetOptionDescription");
                        while (rdr.Read())
                        {
                            object t = rdr["OPT_DESC"];
                            if (t != DBNull.Value)
                            {
                                strDesc = t.ToString();
                            }
                        }
                    }
                }
                return strDesc;
            }
            catch (SystemException)
            {
                return strDesc;
            }
        }
        /// <summary>
        /// Returns the opt_desc rows whose OPT_ID equals the value passed as opt_po, in the given
        /// language. It returns an empty table on any failure.
        /// </summary>
        public DataTable GetOptionTable(int opt_po, int cat_id, int lang_id)
        {
            DataTable tempData = new DataTable();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection((ulong)cat_id);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = "select * from opt_desc where OPT_ID='" + opt_po.ToString() + "' and opt_desc.LANG_ID='" + lang_id.ToString() + "'; ";
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(tempData);
                        }
                    }
                }
                return tempData;
            }
            catch (SystemException)
            {
                return tempData;
            }
        }
        /// <summary>
        /// Counts the toc_info rows in a catalog database into out_recordCount. It returns true
        /// whenever the count query runs, even for an empty table, because COUNT always yields one
        /// row.
        /// </summary>
        public bool TocExist(ulong in_CatID, ref int out_recordCount)
        {
            bool bRetValue = false;
            // The count is reset first, so it reads 0 whenever the method returns false.
            out_recordCount = 0;
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(in_CatID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = "SELECT COUNT(toc_info.ID) As COUNT FROM toc_info ;";
                        using var reader = ExecuteSQLiteReader(cmd, "TocExist 2");
                        if (reader.HasRows)
                        {
                            reader.Read();
                            out_recordCount = Convert.ToInt32(reader["COUNT"]);
                            bRetValue = true;
                        }
                    }
                }
                return bRetValue;
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());   
                return bRetValue;
            }
        }
        /// <summary>
        /// Checks that a catalog database has at least one toc_info row. A SQLite error on that
        /// probe is logged as a corrupted manufacturer, using the enterprise name looked up through
        /// the master database.
        /// </summary>
        public bool TocExist(ulong in_CatID)
        {
            bool bRetValue = false;

            try
            {
                var con = CatalogDBConnection(in_CatID);
                if (con != null)
                {
                    string EntName = "Unknown";
                    try
                    {
                        // The master lookup only supplies the name for the log message. Yet if it
                        // throws, the method returns false without ever probing the catalog.
                        using var ecmd = MasterDBConnection().CreateCommand();
                        ecmd.CommandText = @"SELECT ENT_ID FROM cat_info WHERE CAT_ID = @catId LIMIT 1;";
                        ecmd.Parameters.AddWithValue("@catId", in_CatID);
                        using var reader = ExecuteSQLiteReader(ecmd, "GetEntIDFromCatID");
                        // The enterprise id in cat_info is fetched first, and the name comes from
                        // GetEnterprise. An empty name leaves "Unknown".
                        if (reader.Read() && reader["ENT_ID"] is not DBNull)
                        {
                            ulong EnterpriseID = (ulong)(long)reader["ENT_ID"];
                            Enterprise tempEnterprise = GetEnterprise(EnterpriseID);
                            if (!string.IsNullOrEmpty(tempEnterprise?.Name))
                            {
                                EntName = tempEnterprise.Name;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Global.logger.Error($"Failed to lookup enterprise name for Catalog ID {in_CatID}: {ex}");
                        return false;
                    }
                    try
                    {
                        using var cmd = con.CreateCommand();

                        // LIMIT 1 avoids scanning the table. HasRows is true only when the table
                        // exists and holds at least one row.
                        cmd.CommandText = "SELECT 1 FROM toc_info LIMIT 1;";
                        using var rdr = ExecuteSQLiteReader(cmd, "TocExist");
                        bRetValue = rdr.HasRows;
                    }
                    catch (SQLiteException)
                    {
                        Global.logger.Error($"Manufacturer: {EntName} is corrupted.{Environment.NewLine}" +
                            "Please close all CIL Apps like Spec/CET and use Notify to remove and reinstall this manufacturer.\n");

                        bRetValue = false;
                    }
                }
                else
                {
                    Global.logger.Warn($"TocExist connection was null for Catalog ID {in_CatID}");
                }
            }
            catch (Exception ex)
            {
                Global.logger.Error($"Unexpected exception in TocExist({in_CatID}): {ex}");
            }

            return bRetValue;
        }


        public bool CheckIfColumnExists(ulong in_CatID, string tableName, string columnName)
        {
            try
            {
                SQLiteConnection con = CatalogDBConnection(in_CatID);
                if (con != null)
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(con))
                    {
                        // Double quotes in the table name are doubled so the name stays a single
                        // quoted identifier. For example, a"b becomes "a""b".
                        cmd.CommandText = string.Format("PRAGMA table_info(\"{0}\")", tableName.Replace("\"", "\"\""));
                        SQLiteDataReader reader = cmd.ExecuteReader();
                        int nameColumnIndex = reader.GetOrdinal("Name");
                        for (int i = 0; reader.Read(); ++i)
                        {
                            if (reader.GetString(nameColumnIndex).Equals(columnName))
                            {
                                reader.Close();
                                // The connection from the connection manager is closed here, on
                                // both the found and the not-found path.
                                con.Close();
                                return true;
                            }
                        }
                        reader.Close();
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                ex.Data.Add("CheckIfColumnExists", "CheckIfColumnExists");
                // The exception is tagged in its Data dictionary and then dropped, and the caller
                // sees true.
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns each catalog with its name and the number of joined price_list rows as
        /// PriceZoneCount. The inner joins leave out catalogs that have no price list or no
        /// cat_desc row.
        /// </summary>
        public DataTable GetAllCatalogs()
        {
            DataTable dt = new();
            try
            {
                SQLiteCommand command = MasterDBConnection().CreateCommand();
                command.CommandText = "SELECT cat_info.*, cat_desc.CAT_NAME, count(price_list.CAT_ID) as PriceZoneCount FROM cat_info "+
                    "INNER JOIN price_list ON cat_info.CAT_ID = price_list.CAT_ID "+
                    "INNER JOIN cat_desc ON cat_desc.CAT_ID = cat_info.CAT_ID "+
                    "GROUP BY cat_info.CAT_ID; ";
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                {
                    adapter.Fill(dt);
                    return dt;
                }
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());
                return dt;
            }
        }

        /// <summary>
        /// Returns the whole PM_MANIFEST table from the master database, or an empty table after
        /// logging any SystemException.
        /// </summary>
        public DataTable GetPMManifest()
        {
            DataTable dt = new();
            try
            {
                SQLiteCommand command = MasterDBConnection().CreateCommand();
                command.CommandText = "SELECT * FROM PM_MANIFEST; ";
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                {
                    adapter.Fill(dt);
                }
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Returns every PRICE_LIST row from the master database, or an empty table after logging
        /// any SystemException.
        /// </summary>
        public DataTable GetAllPriceLists()
        {
            DataTable dt = new DataTable();
            try
            {
                SQLiteCommand command = MasterDBConnection().CreateCommand();
                command.CommandText = "SELECT * FROM PRICE_LIST; ";
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                {
                    adapter.Fill(dt);
                }
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());
            }
            return dt;
        }
        /// <summary>
        /// Returns PRICE_DESC of the first price list for a zone in a catalog database, or "None
        /// provided." when there is none. Exceptions, including a NULL PRICE_DESC failing the cast,
        /// reach the caller.
        /// </summary>
        public string GetPriceZoneDescription(ulong catalog_id, int priceZone)
        {
            string priceDescription = "None provided.";
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catalog_id);
                {
                    if (SqliteCon != null)
                    {
                        using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                        {
                            cmd.CommandText = string.Format("SELECT * FROM PRICE_LIST WHERE PRICE_ZONE='{0}' ;", priceZone);
                            using var reader = ExecuteSQLiteReader(cmd, "GetpriceZoneDescription");
                            if (reader.HasRows)
                            {
                                reader.Read();
                                priceDescription = (string)reader["PRICE_DESC"];
                            }
                        }
                    }
                }
                return priceDescription;
            }
            catch (Exception m)
            {
                throw m;
            }
        }
        /// <summary>
        /// Returns ENT_PRICELIST of the first price list for the zone. It falls back to 202 when
        /// there is no connection, no row or a NULL value, and it rethrows exceptions.
        /// </summary>
        public long GetPriceZoneListValue(ulong catalog_id, int priceZone)
        {
            long priceList = 202;
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catalog_id);
                {
                    if (SqliteCon != null)
                    {
                        using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                        {
                            cmd.CommandText = string.Format("SELECT * FROM PRICE_LIST WHERE PRICE_ZONE='{0}' ;", priceZone);
                            using var reader = ExecuteSQLiteReader(cmd, "GetPriceZoneListValue");
                            if (reader.HasRows)
                            {
                                reader.Read();
                                if (reader["ENT_PRICELIST"] != DBNull.Value)
                                    priceList = (long)reader["ENT_PRICELIST"];
                            }
                        }
                    }
                }
                return priceList;
            }
            catch (Exception m)
            {
                throw m;
            }
        }
        /// <summary>
        /// Returns the currency code of the zone's first price list, joined through CUR_ID. It
        /// defaults to "USD" when nothing is found and rethrows exceptions.
        /// </summary>
        public string GetCurrencyValue(ulong catalog_id, int priceZone)
        {
            string currency = "USD";
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catalog_id);
                {
                    if (SqliteCon != null)
                    {
                        using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                        {
                            cmd.CommandText = string.Format("SELECT CURRENCY.CUR_CODE FROM PRICE_LIST INNER JOIN CURRENCY ON PRICE_LIST.CUR_ID=CURRENCY.ID WHERE PRICE_LIST.PRICE_ZONE='{0}' ;", priceZone);
                            using var reader = ExecuteSQLiteReader(cmd, "GetPriceZoneListValue");
                            if (reader.HasRows)
                            {
                                reader.Read();
                                if (reader["CUR_CODE"] != DBNull.Value)
                                    currency = (string)reader["CUR_CODE"];
                            }
                        }
                    }
                }
                return currency;
            }
            catch (Exception m)
            {
                throw m;
            }
        }
        /// <summary>
        /// Returns the NOTES column of the catalog's CAT_INFO row as its version string, or "" when
        /// it is absent. Errors reach the caller.
        /// </summary>
        public string GetFenvalorCatalogVersion(ulong catalog_id)
        {
            string version = "";
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catalog_id);
                {
                    if (SqliteCon != null)
                    {
                        using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                        {
                            cmd.CommandText = string.Format("SELECT * FROM CAT_INFO WHERE CAT_ID='{0}' ;", catalog_id);
                            using var reader = ExecuteSQLiteReader(cmd, "GetPriceZoneListValue");
                            if (reader.HasRows)
                            {
                                reader.Read();
                                if (reader["NOTES"] != DBNull.Value)
                                    version = (string)reader["NOTES"];
                            }
                        }
                    }
                }
                return version;
            }
            catch (Exception m)
            {
                throw m;
            }
        }

        /// <summary>
        /// Returns PROGRAM_ID from the catalog's CAT_INFO row, or 0 when the row or value is
        /// missing. Errors reach the caller.
        /// </summary>
        public long GetProgramId(ulong catalog_id)
        {
            long programId = 0;
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catalog_id);
                {
                    if (SqliteCon != null)
                    {
                        using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                        {
                            cmd.CommandText = string.Format("SELECT PROGRAM_ID FROM CAT_INFO WHERE CAT_ID='{0}' ;", catalog_id);
                            using var reader = ExecuteSQLiteReader(cmd, "GetProgramId");
                            if (reader.HasRows)
                            {
                                reader.Read();
                                if (reader["PROGRAM_ID"] != DBNull.Value)
                                    programId = (long)reader["PROGRAM_ID"];
                            }
                        }
                    }
                }
                return programId;
            }
            catch (Exception m)
            {
                throw m;
            }
        }
        /// <summary>
        /// Looks up a currency code by id in the master database, or returns "USD" when no row or
        /// value exists or when the query fails.
        /// </summary>
        public string GetCurrency(int in_currencyID)
        {
            string strCurrency = "USD";
            try
            {
                SQLiteCommand command = MasterDBConnection().CreateCommand();
                command.CommandText = "SELECT * FROM CURRENCY WHERE ID=" + in_currencyID.ToString() + "  ;";

                using var reader = ExecuteSQLiteReader(command, "GetCurrency");
                if (reader.HasRows)
                {
                    reader.Read();
                    object t = reader["CUR_CODE"];
                    if (t != DBNull.Value)
                    {
                        strCurrency = (string)t;
                    }
                }
                return strCurrency;
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());  
                return strCurrency;
            }
        }
        /// <summary>
        /// Returns the master database's price lists for one catalog and zone. Both values are
        /// numeric and written directly into the SQL text.
        /// </summary>
        public DataTable GetPriceListInformation(ulong in_CatID, int in_PriceZone)
        {
            DataTable dt = new DataTable();
            try
            {
                SQLiteCommand command = MasterDBConnection().CreateCommand();
                command.CommandText = "SELECT * FROM PRICE_LIST WHERE CAT_ID=" + in_CatID.ToString() + " AND PRICE_ZONE=" + in_PriceZone.ToString() + "  ;";

                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                {
                    adapter.Fill(dt);
                    return dt;
                }
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());     
                return dt;
            }
        }
        /// <summary>
        /// Returns all catalogs of an enterprise, or only those whose ids are listed, each with its
        /// description fields, ordered by catalog code.
        /// </summary>
        public List<Catalog> GetCatalogs(ulong in_EntId, List<string> in_catalogIdList = null)
        {
            List<Catalog> tempCatalog = new();
            try
            {
                string insertString = "";
                if (in_catalogIdList == null)
                {
                    // Left join: a catalog with no description still appears, with NULL name and
                    // description. A catalog with several cat_desc rows appears once per row.
                    insertString = "select cat_info.*, cat_desc.* from cat_info left outer join cat_desc " +
                                                    "on cat_info.CAT_ID=cat_desc.CAT_ID " +
                                                    "where cat_info.ENT_ID='" + in_EntId.ToString() + "'" +
                                                    " ORDER by cat_code ASC; ";
                }
                else
                {
                    // The id clause has no leading space, but the enterprise literal before it
                    // ends in a quote, so the SQL still tokenizes correctly.
                    string idString = "AND cat_info.CAT_ID IN ( " + InParameterNames("catId", in_catalogIdList.Count) + " ) ";

                    insertString = "select cat_info.*, cat_desc.* from cat_info left outer join cat_desc " +
                        "on cat_info.CAT_ID=cat_desc.CAT_ID " +
                        "where cat_info.ENT_ID='" + in_EntId.ToString() + "'" + idString +
                        " ORDER by cat_code ASC; ";
                }


                var conn = MasterDBConnection();
                SQLiteCommand command = conn.CreateCommand();
                command.CommandText = insertString;
                if (in_catalogIdList != null)
                    AddInParameterValues(command, "catId", in_catalogIdList);
                using (var reader = ExecuteSQLiteReader(command, "GetCatalogs"))
                {
                    while (reader.Read())
                    {
                        Catalog tempCata = new Catalog();
                        object t = reader["CAT_ID"];
                        if (t != DBNull.Value) { tempCata.ID = (ulong)(long)t; }
                        t = reader["CAT_CODE"];
                        if (t != DBNull.Value) { tempCata.Code = (string)t; }
                        t = reader["ENT_ID"];
                        if (t != DBNull.Value) { tempCata.EnterpriseID = (ulong)(long)t; }
                        t = reader["CAT_NAME"];
                        if (t != DBNull.Value) { tempCata.Name = (string)t; }
                        t = reader["CAT_DESC"];
                        if (t != DBNull.Value) { tempCata.CatDesc_Description = (string)t; }
                        t = reader["VER"];
                        if (t != DBNull.Value) { tempCata.Version = (string)t; }
                        t = reader["START_DATE"];
                        if (t != DBNull.Value) { tempCata.StartDate = (string)t; }
                        t = reader["END_DATE"];
                        if (t != DBNull.Value) { tempCata.EndDate = (string)t; }
                        // Unlike GetLatestCatalogs, this also copies NOTES into the Catalog.
                        t = reader["NOTES"];
                        if (t != DBNull.Value) { tempCata.Notes = (string)t; }
                        tempCatalog.Add(tempCata);
                    }
                    reader.Close();
                }
                return tempCatalog;
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());  
                return tempCatalog;
            }
        }
        /// <summary>
        /// Returns the first catalog with the given code, across all enterprises, in ascending text
        /// order of VER, optionally requiring an exact version. It returns null when nothing
        /// matches.
        /// </summary>
        public Catalog GetCatalog(int in_EntId, string in_CatalogName, string in_specificCatalog = "")
        {
            Catalog tempCatalog = null;
            try
            {
                using SQLiteCommand command = MasterDBConnection().CreateCommand();
                if (in_specificCatalog == "")
                {
                    // VER is ordered as stored. If it is text, "10" sorts before "9", so the
                    // catalog chosen is the first in text order.
                    command.CommandText = "select * from cat_info WHERE CAT_INFO.CAT_CODE=@catCode order by ver asc limit 1;";
                    command.Parameters.AddWithValue("@catCode", in_CatalogName);
                }
                else // being more specific
                {
                    command.CommandText = "select * from cat_info WHERE CAT_INFO.CAT_CODE=@catCode AND CAT_INFO.VER=@ver order by ver asc limit 1;";
                    command.Parameters.AddWithValue("@catCode", in_CatalogName);
                    command.Parameters.AddWithValue("@ver", in_specificCatalog);
                }

                using (var reader = ExecuteSQLiteReader(command, "GetCatalog"))
                {
                    if (reader.HasRows)
                    {
                        tempCatalog = new Catalog();
                        reader.Read();
                        object t = reader["CAT_ID"];
                        if (t != DBNull.Value) { tempCatalog.ID = (ulong)(long)t; }
                        t = reader["CAT_CODE"];
                        if (t != DBNull.Value) { tempCatalog.Code = (string)t; }
                        t = reader["ENT_ID"];
                        if (t != DBNull.Value) { tempCatalog.EnterpriseID = (ulong)(long)t; }
                        t = reader["VER"];
                        // The VER value is stored in CatDesc_Description. Version and Name are not
                        // set by this method.
                        if (t != DBNull.Value) { tempCatalog.CatDesc_Description = (string)t; }
                    }
                }
                return tempCatalog;
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());  
                return tempCatalog;
            }
        }

        /// <summary>
        /// Copies enterprise and catalog fields from the first row of a search result, which must
        /// include the ENTID alias produced by the search queries, into the caller's
        /// ManufactureInformation.
        /// </summary>
        public void MapMfgInformationFromSearch(ref ManufactureInformation in_MfgInformation, DataTable dt)
        {
            try
            {
                // An empty table throws IndexOutOfRangeException here. It is logged, and the
                // passed object is left unchanged.
                DataRow tempDr = dt.Rows[0]; ;

                object t = tempDr["ENTID"];
                if (t != DBNull.Value) { in_MfgInformation.ID = (ulong)(long)t; }
                t = tempDr["ENT_CODE"];
                if (t != DBNull.Value) { in_MfgInformation.Code = (string)t; }
                t = tempDr["ENT_NAME"];
                if (t != DBNull.Value) { in_MfgInformation.Name = (string)t; }
                t = tempDr["CAT_ID"];
                if (t != DBNull.Value) { in_MfgInformation.CatalogInfo.ID = (ulong)(long)t; }
                t = tempDr["CAT_CODE"];
                if (t != DBNull.Value) { in_MfgInformation.CatalogInfo.Code = (string)t; }
                t = tempDr["CAT_NAME"];
                if (t != DBNull.Value) { in_MfgInformation.CatalogInfo.Name = (string)t; }
                t = tempDr["CAT_DESC"];
                if (t != DBNull.Value) { in_MfgInformation.CatalogInfo.Description = (string)t; }
                
                // CatalogInfo.Name is overwritten with the enterprise name, so the CAT_NAME read
                // just above does not survive.
                in_MfgInformation.CatalogInfo.Name = in_MfgInformation.Name;
                t = tempDr["VER"];
                if (t != DBNull.Value) { in_MfgInformation.CatalogInfo.Version = (string)t; }
                t = tempDr["START_DATE"];
                if (t != DBNull.Value) { in_MfgInformation.CatalogInfo.StartDate = (string)t; }
                t = tempDr["END_DATE"];
                if (t != DBNull.Value) { in_MfgInformation.CatalogInfo.EndDate = (string)t; }
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());  
            }
        }
        public void GetApplicationDataFolder()
        {
            string folder = "";
            folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string user = Environment.UserName;
            folder += "CatalogInformation";
        }
        /// <summary>
        /// Returns the toc_desc VALUE of a TOC node in a language. A missing description gives the
        /// sentinel "NO VALUE EXIST !" and no connection gives "".
        /// </summary>
        public string GetNodeDescription(int in_lang, ulong in_tocId, ulong in_catalogId)
        {
            string strDescription = "";
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(in_catalogId);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT toc_desc.VALUE FROM toc_desc WHERE toc_desc.TOC_ID='{0}' AND toc_desc.LANG_ID='{1}' ;", in_tocId, in_lang);
                        using var rdr = ExecuteSQLiteReader(cmd, "GetNodeDescription");
                        if (rdr.HasRows)
                        {
                            rdr.Read();
                            strDescription = (string)rdr["VALUE"];
                        }
                        else
                        {
                            // GetTocByLevel compares against this exact text to decide whether to
                            // create a node, so both places must change together.
                            strDescription = "NO VALUE EXIST !";
                        }
                    }
                }
                return strDescription;
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());
                // On error the exception text becomes the description and can appear in the UI as
                // a node label.
                return m.ToString();
            }
        }
        /// <summary>
        /// Returns the part description for a TOC id, language and catalog, or a fixed "no
        /// description" message when no row exists. On error it returns the exception text.
        /// </summary>
        public string GetPartDescription(int in_lang, int in_tocId, int in_catalogId)
        {
            string strDescription = "";
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection((ulong)in_catalogId);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT PART_DESC.ID, PART_DESC.PART_DESC FROM PART_DESC WHERE PART_DESC.TOC_ID='{0}' AND PART_DESC.LANG_ID='{1}' AND PART_DESC.CAT_ID='{2}' ;",
                                                        in_tocId, in_lang, in_catalogId);

                        using var rdr = ExecuteSQLiteReader(cmd, "GetPartDescription");
                        if (rdr.HasRows)
                        {
                            rdr.Read();
                            strDescription = (string)rdr["PART_DESC"];
                        }
                        else strDescription = "No Part Descripton supplied. ";

                    }
                }
                return strDescription;
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());  
                return m.ToString();
            }
        }
        /// <summary>
        /// Counts a node's children by reading every matching row, and returns 0 when there is no
        /// connection or the query fails.
        /// </summary>
        public int Children(ulong catID, ulong parent)
        {
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catID);
                if (SqliteCon != null)
                {
                    int childCount = 0;
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT toc_info.ID FROM toc_info WHERE toc_info.PARENT='{0}' ;", parent);

                        using var reader = ExecuteSQLiteReader(cmd, "ChildrenLite");
                        while (reader.Read())
                        {
                            childCount++;
                        }
                    }
                    return childCount;
                }
                else
                    return 0;
            }
            catch (SystemException)
            {
                return 0;
            }
        }
        /// <summary>
        /// Builds TOCItems for all children of a node with a single joined query, instead of one
        /// query per child for descriptions and part numbers.
        /// </summary>
        public List<TOCItem> GetChildrenFaster(ulong catalogID, ulong parent, int langid)
        {
            List<TOCItem> tempList = new List<TOCItem>();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catalogID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                       
                       string cmdText = string.Format("SELECT toc_info.ID, toc_info.TOC_TYPE, toc_info.PARENT, toc_info.LEVEL, toc_desc.VALUE, part_info.PART_NUM, part_info.G_TABLES FROM toc_info " +
                                                        "LEFT OUTER JOIN toc_desc ON toc_info.ID = toc_desc.TOC_ID AND toc_desc.LANG_ID='{0}' " +
                                                        "LEFT OUTER JOIN part_info ON toc_info.ID = part_info.ID WHERE toc_info.PARENT='{1}';", langid, parent);
                        
                        cmd.CommandText = cmdText;

                        using var reader = ExecuteSQLiteReader(cmd, "GetChildrenFasterLite");
                        while (reader.Read())
                        {
                            TOCItem tempItem = new TOCItem();
                            object t = reader["ID"];
                            if (t != DBNull.Value)
                            {
                                tempItem.ID = (ulong)(long)t;
                            }
                            // CatalogID is taken from the argument, not from the row.
                            tempItem.CatalogID = catalogID;
                            t = reader["TOC_TYPE"];
                            if (t != DBNull.Value)
                            {
                                tempItem.Type = (int)(long)t;
                            }
                            t = reader["PARENT"];
                            if (t != DBNull.Value)
                            {
                                tempItem.Parent = (ulong)(long)t;
                            }
                            t = reader["LEVEL"];
                            if (t != DBNull.Value)
                            {
                                tempItem.Level = (int)(long)t;
                            }
                            // Type 2 nodes are parts and take PART_NUM as their label. Other types
                            // use the localized toc_desc VALUE, and a missing value leaves
                            // Description unset.
                            if (tempItem.Type != 2)
                            {
                                t = reader["VALUE"];
                                if (t != DBNull.Value)
                                {
                                    tempItem.Description = (string)t;
                                }
                            } 
                            else if (tempItem.Type == 2)
                            {
                                t = reader["PART_NUM"];
                                if (t != DBNull.Value)
                                {
                                    tempItem.Description = (string)t;
                                }
                            }
                            tempList.Add(tempItem);
                        }
                    }
                }
                return tempList;
            }
            catch (SystemException m)
            {
                Global.logger.Error("Problems with getting children: " + m.ToString());   
                return tempList;
            }
        }
        /// <summary>
        /// Prefix search by part number through the catalog connection for id 0, optionally limited
        /// to a comma list of catalog ids. Results are newest version first and capped at
        /// SearchResultsLimit.
        /// </summary>
        public DataTable SearchForPartsOLDVersion(string containsString, string restrictionString)
        {
            DataTable tempParts = new DataTable();
            int langID = 1;
            try
            {
                ulong defaultCatId = 0;
                // The joined tables carry the data schema prefix, so the query only works on a
                // connection where a database named data is reachable.
                SQLiteConnection SqliteCon = CatalogDBConnection(defaultCatId);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        // '*' is the user's wildcard and becomes SQL LIKE's '%'. With the appended
                        // '%', "AB*" turns into the pattern "AB%%".
                        containsString = containsString.Replace('*', '%');
                        if (restrictionString != "" && restrictionString != null)
                        {
                            string[] restrictionIds = restrictionString.Split(',');
                            restrictionString = " AND CAT_INFO.CAT_ID IN ( " + InParameterNames("catId", restrictionIds.Length) + " ) ";
                            // Parameters can be added before CommandText is set, because they are
                            // bound by name when the command runs.
                            AddInParameterValues(cmd, "catId", restrictionIds);
                        }
                        cmd.CommandText = string.Format("SELECT PART_INFO.ID, PART_INFO.PART_NUM,  CAT_INFO.CAT_CODE,  PART_DESC.PART_DESC,  CAT_INFO.CAT_CODE,  CAT_INFO.CAT_ID,  CAT_INFO.VER," +
                                                        "  CAT_INFO.START_DATE,  CAT_INFO.END_DATE,  CAT_DESC.CAT_NAME,  CAT_DESC.CAT_DESC,  ENT_INFO.ENT_CODE, ENT_INFO.ENT_NAME, ENT_INFO.ID AS ENTID  FROM PART_INFO " +
                                                        " LEFT OUTER JOIN data.PART_DESC ON data.PART_DESC.TOC_ID = data.PART_INFO.ID AND data.PART_DESC.LANG_ID = '{0}' " +
                                                        " LEFT OUTER JOIN data.CAT_INFO ON data.CAT_INFO.CAT_ID = data.PART_INFO.CAT_ID " +
                                                        " LEFT OUTER JOIN data.cat_desc on data.cat_info.CAT_ID=data.cat_desc.CAT_ID " +
                                                        " LEFT OUTER JOIN data.ent_info on data.ent_info.ID=data.cat_info.ENT_ID " +
                                                        " WHERE PART_INFO.PART_NUM LIKE @partNum || '%' {1} ORDER BY CAT_INFO.VER DESC LIMIT {2}; ",
                                                        langID, restrictionString, SearchResultsLimit.ToString());
                        cmd.Parameters.AddWithValue("@partNum", containsString);
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(tempParts);
                        }
                    }
                }
                return tempParts;
            }
            catch (Exception m)
            {
                Global.logger.Error("Problems with part search: " + m.ToString());
                return tempParts;
            }
        }

        private static string InParameterNames(string prefix, int count)
        {
            return string.Join(",", Enumerable.Range(0, count).Select(i => "@" + prefix + i));
        }

        /// <summary>
        /// Binds values to the names made by InParameterNames, numbered from 0 in enumeration
        /// order, so both calls must get the same prefix and count. Each value is trimmed, and a
        /// null value is bound as null.
        /// </summary>
        private static void AddInParameterValues(SQLiteCommand cmd, string prefix, IEnumerable<string> values)
        {
            int index = 0;
            foreach (string value in values)
            {
                cmd.Parameters.AddWithValue("@" + prefix + index, value?.Trim());
                index++;
            }
        }

        /// <summary>
        /// Fills a DataTable from one command on the given connection. It is used from parallel
        /// search workers, so a failure is logged and returns an empty table instead of stopping
        /// the other workers.
        /// </summary>
        private static DataTable ExecuteConnectionCommand(SQLiteConnection con, string commandText)
        {
            DataTable dtbl = new DataTable();

            try
            {
                using (SQLiteCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = commandText;
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dtbl);
                    }
                }

                return dtbl;
            }
            catch (Exception m)
            {
                Global.logger.Error("Problems with ExecuteConnectionCommand: " + m.ToString());  
                return dtbl;
            }
        }

        /// <summary>
        /// Searches part numbers or descriptions, chosen by the SearchBy setting, across catalog
        /// databases. The searched catalogs come from the restriction list plus a master-database
        /// lookup by catalog code, enterprise code and version. Each database is queried in
        /// parallel, and the rows are merged and sorted by enterprise name and part number.
        /// </summary>
        public DataTable SearchForParts(ManufactureInformation in_mfgInformation, string restrictionString, bool includeListPrice = false, bool takeFirstFound = false, bool implyWildcard = false)
        {
            DataTable tempParts = new DataTable();
            int singlePriceZone = 1;
            int langID = 1;
            try
            {
                //Construct a list of all the catalog id's to search
                List<ulong> masterIdFilter = new List<ulong>();
                // The restriction string is a comma list of numeric catalog ids. A malformed entry
                // makes ulong.Parse throw, and the outer catch returns an empty table.
                if (!string.IsNullOrEmpty(restrictionString))
                {
                    List<string> sIdList = restrictionString.Split(',').ToList();
                    masterIdFilter = sIdList.Select(s => ulong.Parse(s)).ToList();
                }
                
                //To decrease search time, quickly find cat_ids to search from string search.
                if (in_mfgInformation.CatalogInfo.Code != "" || in_mfgInformation.CatalogInfo.Version != "" || in_mfgInformation.Code != "")
                {
                    // ent_info is joined without an ON clause. When an enterprise code is used,
                    // the link to cat_info is made in the WHERE clause instead.
                    string searchCmdCatIdLookupString = "SELECT cat_info.CAT_ID FROM cat_info LEFT OUTER JOIN ent_info";

                    bool conditionInQuery = false;
                    if (in_mfgInformation.CatalogInfo.Code != "")
                    {
                        conditionInQuery = true;
                        searchCmdCatIdLookupString += " WHERE cat_info.CAT_CODE=@catCode ";
                    }
                    // The enterprise code is only used when no catalog code is given, because a
                    // catalog code already narrows the search more closely.
                    if (in_mfgInformation.Code != "" && in_mfgInformation.CatalogInfo.Code == "")
                    {
                        searchCmdCatIdLookupString += conditionInQuery ? " AND" : " WHERE";
                        conditionInQuery = true;
                        searchCmdCatIdLookupString += " ent_info.ENT_CODE=@entCode AND ent_info.ID=cat_info.ENT_ID ";
                    }
                    // The version filter is skipped for "NO VERSION". If that sentinel is the only
                    // value set, the lookup has no WHERE clause and adds every catalog id.
                    if (in_mfgInformation.CatalogInfo.Version != "" && in_mfgInformation.CatalogInfo.Version != "NO VERSION")
                    {
                        if (conditionInQuery)
                            searchCmdCatIdLookupString += " AND";
                        else
                            searchCmdCatIdLookupString += " WHERE";

                        searchCmdCatIdLookupString += " cat_info.VER=@ver ";
                    }

                    searchCmdCatIdLookupString += ";";
                    using SQLiteCommand cmdCatLookup = MasterDBConnection().CreateCommand();
                    cmdCatLookup.CommandText = searchCmdCatIdLookupString;
                    // All three parameters are always added, whether or not their clause made it
                    // into the SQL.
                    cmdCatLookup.Parameters.AddWithValue("@catCode", in_mfgInformation.CatalogInfo.Code);
                    cmdCatLookup.Parameters.AddWithValue("@entCode", in_mfgInformation.Code);
                    cmdCatLookup.Parameters.AddWithValue("@ver", in_mfgInformation.CatalogInfo.Version);
                    using var rdr = ExecuteSQLiteReader(cmdCatLookup, "SearchForPart - Cat/Ent lookup");
                    while (rdr.Read())
                    {
                        // The first column is CAT_ID, read as long and converted. Ids already in
                        // the restriction list are not added twice.
                        ulong idValue = (ulong)(long)rdr[0];
                        if (!masterIdFilter.Contains(idValue))
                            masterIdFilter.Add(idValue);
                    }
                }
                
                // An empty id list becomes null, which asks the connection manager for every
                // catalog connection.
                List<SQLiteConnection> connections = CatalogDBConnections((masterIdFilter != null && masterIdFilter.Any() ) ? masterIdFilter : null);
                if (connections != null && connections.Count > 0)
                {
                    // These replacements change the caller's ManufactureInformation, so the caller
                    // sees '%' in place of '*' afterwards.
                    in_mfgInformation.PartInformation.Description = in_mfgInformation.PartInformation.Description.Replace('*', '%');
                    in_mfgInformation.PartInformation.Name = in_mfgInformation.PartInformation.Name.Replace('*', '%');
                    string searchCmdWhereString = "";
                    string searchCmdSortString = " cat_info.VER DESC "; // this sets a sort order.  

                    string searchBy = EnterpriseManagerControl.v8.Properties.Settings.Default.SearchBy;
                    // Part search matches PART_NUM with LIKE. For example, "AB*" becomes 'AB%',
                    // and with implyWildcard it becomes 'AB%%'.
                    if (searchBy == "Part")
                    {
                        string wildcard = "";
                        if (implyWildcard) wildcard = "%"; //We are in the dropdown, include trailing wildcard
                        // The user text is embedded in the SQL, not bound, so single quotes are
                        // doubled. For example, A'B becomes 'A''B'.
                        searchCmdWhereString = string.Format(" part_info.PART_NUM LIKE '{0}{1}' ", in_mfgInformation.PartInformation.Name.Replace("'", "''"), wildcard);
                        searchCmdSortString = "ENT_NAME ASC, PART_NUM ASC ";
                    }
                    // Description search matches anywhere in PART_DESC by wrapping the text in '%'
                    // on both sides.
                    if (searchBy == "Description")
                    {
                        searchCmdWhereString = String.Format(" part_desc.PART_DESC LIKE '%{0}%' "
                            , in_mfgInformation.PartInformation.Description.Replace("'", "''"));
                        searchCmdSortString = "ENT_NAME ASC, PART_NUM ASC ";
                    }

                    // Grouping by part number leaves one row per part number within each database.
                    // The same part number can still come back from several databases.
                    string newGroupBy = " GROUP BY PART_INFO.PART_NUM ";

                    string commandText;
                    // Without list prices, there are no price tables in the join, so parts without
                    // prices are also found.
                    if (!includeListPrice)
                    {
                        // this doesn't include the zone or the pricing for the zone
                        commandText = string.Format("SELECT part_info.ID, part_info.PART_NUM," +
                                                        "  cat_info.CAT_CODE,  part_desc.PART_DESC,  cat_info.CAT_CODE,  cat_info.CAT_ID,  cat_info.VER,  cat_info.START_DATE," +
                                                        "  cat_info.END_DATE,  cat_info.NOTES,  cat_info.PROGRAM_ID,  cat_desc.CAT_NAME,  cat_desc.CAT_DESC,  ent_info.ENT_CODE, ent_info.ENT_NAME," +
                                                        "  ent_info.ID AS ENTID  FROM part_info" +
                                                        "  LEFT OUTER JOIN part_desc ON part_desc.TOC_ID = part_info.ID AND part_desc.LANG_ID = '{0}' " +
                                                        "  LEFT OUTER JOIN cat_info " +
                                                        "  LEFT OUTER JOIN cat_desc " +
                                                        "  LEFT OUTER JOIN ent_info " +
                                                        "  WHERE {1} {2} LIMIT {3} ; ", langID, searchCmdWhereString,
                                                        newGroupBy, SearchResultsLimit.ToString());
                    }
                    else
                    {
                        // With list prices, only rows priced in zone 1 are kept, because that zone
                        // test sits in the WHERE clause.
                        commandText = string.Format("SELECT part_info.ID, part_info.PART_NUM, part_price.PRICE," +
                                                        "  price_list.PRICE_ZONE ,  cat_info.CAT_CODE,  part_desc.PART_DESC,  cat_info.CAT_CODE,  cat_info.CAT_ID,  cat_info.VER,  cat_info.START_DATE," +
                                                        "  cat_info.END_DATE,  cat_info.NOTES,  cat_info.PROGRAM_ID,  cat_desc.CAT_NAME,  cat_desc.CAT_DESC,  ent_info.ENT_CODE,  ent_info.ENT_NAME," +
                                                        "  ent_info.ID AS ENTID  FROM part_info" +
                                                        "  LEFT OUTER JOIN part_desc ON part_desc.TOC_ID = part_info.ID AND part_desc.LANG_ID = '{0}'" +
                                                        "  LEFT OUTER JOIN cat_info " +
                                                        "  LEFT OUTER JOIN cat_desc " +
                                                        "  LEFT OUTER JOIN ent_info " +
                                                        "  LEFT OUTER JOIN part_price ON part_price.TOC_ID = part_info.ID" +
                                                        "  LEFT OUTER JOIN price_list ON part_price.LIST_ID = price_list.ID" +
                                                        "  WHERE {1} " +
                                                        " AND price_list.PRICE_ZONE = '{2}' " +
                                                        " {3} " +
                                                        " LIMIT {4} ; ", langID,
                                                        searchCmdWhereString, singlePriceZone,
                                                        newGroupBy, SearchResultsLimit.ToString());
                    }

                    // The full SQL is logged only while a debugger is attached.
                    if (Debugger.IsAttached)
                    {
                        Global.logger.Info("Running query: " + commandText);  
                    }

                    QueryStat qstat = null;
                    // The whole parallel fan-out is timed as a single entry under its own tag,
                    // instead of once per database.
                    if (DebugQueries())
                    {
                        string qstatTag = "SearchForPart II";
                        if (m_queryStats == null)
                            m_queryStats = new();
                        if (m_queryStats.ContainsKey(qstatTag))
                            qstat = m_queryStats[qstatTag];
                        else
                        {
                            qstat = new QueryStat(qstatTag);
                            m_queryStats.Add(qstatTag, qstat);
                        }
                    }

                    // This list is never filled; tasks are managed by Parallel.ForEach.
                    List<Task> tasks = new List<Task>(connections.Count);


                    if (DebugQueries()) qstat.Start();

                    //The following is to sync between threads when merging.
                    List<DataTable> tables = new List<DataTable>();
                    int rowCount = 0;
                    // Each catalog connection runs the same SQL on its own worker, and every
                    // worker builds its own DataTable, so tables are only shared when added to the
                    // list.
                    Parallel.ForEach(connections, (con, state) =>
                    {
                        DataTable result = ExecuteConnectionCommand(con, commandText);
                        if (result.Rows.Count > 0)
                        {
                            // List<T> is not thread-safe, so the lock serializes adds from
                            // concurrent workers.
                            lock (tables)
                            {
                                tables.Add(result);
                            }
                            rowCount += result.Rows.Count;
                        }

                        // Break only stops new iterations from starting. Iterations already
                        // running still finish and add their rows, so the merged result can go
                        // over SearchResultsLimit.
                        if (rowCount > SearchResultsLimit)
                            state.Break();
                    });

                    // now that we broke out of the parallel loop as long as SearchResultsLimit has not been exceeded, let's do what
                    // we excpected to be done in the loop with merging the individual datatables
                    // across the parallel for loop from each database
                    foreach(DataTable t in tables)
                    {
                        // Merging with MissingSchemaAction.Add creates the columns from the first
                        // table, so the empty target table takes on the result schema.
                        tempParts.Merge(t, false, MissingSchemaAction.Add);
                    }

                    if (tables.Count > 0)
                    {
                        // Rows from different databases arrive in any order. The DataView sort
                        // imposes the order chosen above, and ToTable copies the rows into a new
                        // table in that order.
                        DataView dv = new DataView(tempParts);
                        dv.Sort = searchCmdSortString;
                        tempParts = dv.ToTable();
                    }


                    if (DebugQueries()) qstat.Stop();
                }

                return tempParts;
            }
            catch (Exception m)
            {
                Global.logger.Error("Problems with part search: " + m.ToString()); 
                return tempParts;
            }

        }

        /// <summary>
        /// Returns part rows with their description in the given language for an exact part number,
        /// upper-cased before binding. It returns null on any failure, including a non-numeric
        /// catalog id.
        /// </summary>
        public DataTable GetPartInformation(int in_langID, string in_partNum, string in_CatID)
        {
            try
            {
                DataTable tempPart = new DataTable();

                SQLiteConnection SqliteCon = CatalogDBConnection(Convert.ToUInt64(in_CatID));
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT PART_INFO.*,  PART_DESC.PART_DESC  FROM PART_INFO  " +
                                                        "LEFT OUTER JOIN PART_DESC ON PART_DESC.TOC_ID = PART_INFO.ID AND PART_DESC.LANG_ID = '{0}'  WHERE PART_INFO.PART_NUM=@partNum  ORDER BY PART_INFO.PART_NUM; ",
                                                        in_langID);
                        cmd.Parameters.AddWithValue("@partNum", in_partNum.ToUpper());
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(tempPart);
                        }
                    }
                }
                return tempPart;
            }
            catch (Exception m)
            {
                Global.logger.Error("Problems with query: " + m.ToString());  
                return null;
            }
        }
        /// <summary>
        /// Returns an option's add-on price for a zone. The PRICE text is either a fixed amount,
        /// rounded to 2 decimals, or "P%R", meaning P percent of the part's list price rounded by
        /// method code R. It returns 0 when there is no row or the query fails.
        /// </summary>
        public double GetOptionPrice(ulong in_CatID, ulong optionId, int in_priceZone, double in_partListPrice)
        {
            double priceAddOn = 0;
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(in_CatID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT p.OPT_ID, p.PRICE,l.PRICE_ZONE FROM opt_price p LEFT OUTER JOIN price_list l ON l.ID=p.LIST_ID WHERE p.OPT_ID='{0}' AND l.PRICE_ZONE='{1}'; ", optionId, in_priceZone);
                        using var reader = ExecuteSQLiteReader(cmd, "GetOptionPrice");
                        if (reader.HasRows)
                        {
                            reader.Read();
                            object t = reader["PRICE"];
                            // The test is against null, not DBNull. A NULL PRICE passes it, the
                            // string cast then throws, and the catch returns 0.
                            if (t != null)
                            {
                                string price = (string)t;
                                if (price != "")
                                {
                                    // Example: "10%1" with a list price of 250 gives 250 × 10 /
                                    // 100 = 25, which is then rounded with DollarUp.
                                    if (price.Contains("%"))
                                    {
                                        string[] tempArray = price.Split('%');
                                        string priceMultiplier = tempArray[0];
                                        string priceRounding = tempArray[1];
                                        double priceMultiplierValue = Convert.ToDouble(priceMultiplier);
                                        priceAddOn = in_partListPrice * (priceMultiplierValue / 100);
                                        Utilities.RoundMethod temp = Utilities.RoundMethod.PennyUp;
                                        // Codes 1 to 4 choose DollarUp, DollarDown, PennyUp or
                                        // PennyDown. Any other number keeps PennyUp. If nothing
                                        // follows the '%', ToInt32 throws after the percentage was
                                        // computed, and the catch returns that unrounded amount.
                                        switch (Convert.ToInt32(priceRounding))
                                        {
                                            case 1:
                                                temp = Utilities.RoundMethod.DollarUp;
                                                break;
                                            case 2:
                                                temp = Utilities.RoundMethod.DollarDown;
                                                break;
                                            case 3:
                                                temp = Utilities.RoundMethod.PennyUp;
                                                break;
                                            case 4:
                                                temp = Utilities.RoundMethod.PennyDown;
                                                break;
                                            default:
                                                break;
                                        }
                                        priceAddOn = Utilities.DoRounding(priceAddOn, temp);
                                    }
                                    else
                                    {
                                        // A value without '%' is a fixed add-on, parsed with the
                                        // current culture and rounded to 2 places.
                                        priceAddOn = Math.Round(Convert.ToDouble(price), 2);
                                    }
                                }
                            }

                        }
                    }
                }
                return priceAddOn;
            }
            catch (Exception m)
            {
                Global.logger.Error("Problems with collecting option price information: " + m.ToString());  
                return priceAddOn;
            }
        }
        /// <summary>
        /// Returns a part's price in a zone from its catalog database, or 0 when there is no row.
        /// Parse errors and query errors reach the caller.
        /// </summary>
        public double GetPartPrice(ulong toc_id, ulong catalog_id, int zone)
        {
            double price = 0;
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catalog_id);
                {
                    if (SqliteCon != null)
                    {
                        using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                        {
                            cmd.CommandText = string.Format("SELECT part_price.price, price_list.* FROM PART_PRICE   left outer join price_list on part_price.list_id=price_list.id  where part_price.toc_id='{0}'  and price_list.price_zone='{1}';",
                                toc_id, zone);

                            using var reader = ExecuteSQLiteReader(cmd, "GetPartsPrice");
                            if (reader.HasRows)
                            {
                                reader.Read();
                                string priceValue = (string)reader["PRICE"];
                                // Decimal point, thousands separators and a currency symbol are
                                // accepted, but a sign is not. Under a culture using ',' and '.',
                                // "1,234.567" becomes 1234.57.
                                price = Decimal.ToDouble(Decimal.Round(decimal.Parse(priceValue, NumberStyles.AllowDecimalPoint /*decimal*/ | NumberStyles.AllowThousands /*100,000 would come out as 100.000*/ | NumberStyles.AllowCurrencySymbol /*currency symbol*/), 2));
                            }
                        }
                    }
                }
                return price;
            }
            catch (Exception m)
            {
                throw m;
            }
        }
        /// <summary>
        /// Returns every price row of a part in all zones, joined with its price list. Errors reach
        /// the caller.
        /// </summary>
        public DataTable GetPartPrices(int toc_id, int catalog_id)
        {
            DataTable dt = new DataTable();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection((ulong)catalog_id);
                {
                    if (SqliteCon != null)
                    {
                        using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                        {
                            cmd.CommandText = string.Format("SELECT part_price.price, price_list.* FROM PART_PRICE   left outer join price_list on part_price.list_id=price_list.id  where part_price.toc_id='{0}' ;", toc_id);
                            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                            {
                                adapter.Fill(dt);
                            }
                        }
                    }
                }
                return dt;
            }
            catch (Exception m)
            {
                throw m;
            }
        }
        /// <summary>
        /// Returns the PART_NUM of a TOC id in a catalog database, or "" when no row exists.
        /// Errors, including a NULL part number, reach the caller.
        /// </summary>
        public string GetPartName(int lang, ulong toc_id, ulong catalog_id)
        {
            string strPartName = "";
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catalog_id);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT * FROM PART_INFO WHERE PART_INFO.ID='{0}' ;", toc_id);
                        using var reader = ExecuteSQLiteReader(cmd, "GetPartName");
                        if (reader.HasRows)
                        {
                            reader.Read();
                            strPartName = (string)reader["PART_NUM"];
                        }
                    }
                }
                return strPartName;
            }
            catch (Exception m)
            {
                throw m;
            }
        }
        /// <summary>
        /// Returns "ENT_CODE:ENT_NAME" for an enterprise id, or ":" when the id is not found. Any
        /// error is rethrown unchanged.
        /// </summary>
        public string GetManufactureNameAndDescription(int ent_id)
        {
            string strName = "";
            string strDescription = "";
            try
            {
                using SQLiteCommand command = MasterDBConnection().CreateCommand();
                command.CommandText = String.Format("SELECT * FROM ENT_INFO WHERE ENT_INFO.ID='{0}' ;", ent_id);

                using var reader = ExecuteSQLiteReader(command, "GetManufacturerNameAndDescription");
                if (reader.HasRows)
                {
                    reader.Read();
                    strName = (string)reader["ENT_CODE"];
                    strDescription = (string)reader["ENT_NAME"];
                }

                return strName + ":" + strDescription;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Maps a part DataRow to PartInformation. ID, CAT_ID, PART_NUM and PART_DESC must be
        /// columns of the row. Every other field is read only when its column exists.
        /// </summary>
        public PartInformation ConvertToPartInformation(DataRow in_row)
        {
            PartInformation tempPart = new PartInformation();
            try
            {
                // A null row returns null, not an empty object, so callers must check for it.
                if (in_row == null)
                {
                    return null;
                }
                object t = in_row["ID"];
                if (t != DBNull.Value)
                {
                    tempPart.ID = (ulong)(long)t;
                }
                t = in_row["CAT_ID"];
                if (t != DBNull.Value)
                {
                    tempPart.CatalogId = (ulong)(long)t;
                }
                t = in_row["PART_NUM"];
                if (t != DBNull.Value)
                {
                    tempPart.Name = (string)t;
                }
                t = in_row["PART_DESC"];
                if (t != DBNull.Value)
                {
                    tempPart.Description = (string)t;
                }
                // Optional columns are cast without a DBNull check. A value that is not of the
                // cast type throws, and the catch returns the part filled up to that field.
                if (in_row.Table.Columns["VENDOR_CODE"] != null)
                {
                    t = in_row["VENDOR_CODE"];
                    tempPart.VendorCode = (string)t;
                }
                if (in_row.Table.Columns["GEN_CODE"] != null)
                {
                    t = in_row["GEN_CODE"];
                    tempPart.GenericCode = (string)t;
                }
                if (in_row.Table.Columns["PART_TYPE"] != null)
                {
                    t = in_row["PART_TYPE"];
                    tempPart.PartType = (int)t;
                }
                if (in_row.Table.Columns["WEIGHT"] != null)
                {
                    t = in_row["WEIGHT"];
                    tempPart.Weight = (string)t;
                }
                if (in_row.Table.Columns["VOLUME"] != null)
                {
                    t = in_row["VOLUME"];
                    tempPart.Volume = (string)t;
                }
                if (in_row.Table.Columns["HEIGHT"] != null)
                {
                    t = in_row["HEIGHT"];
                    tempPart.Height = (string)t;
                }
                if (in_row.Table.Columns["DEPTH"] != null)
                {
                    t = in_row["DEPTH"];
                    tempPart.Depth = (string)t;
                }
                // DIMENSIONS is only assigned when its value is a string, so a NULL there is
                // skipped instead of aborting the conversion.
                if (in_row.Table.Columns["DIMENSIONS"] != null)
                    t = in_row["DIMENSIONS"];
                if (in_row.Table.Columns["DIMENSIONS"] != null && t is string)
                    tempPart.Dimensions = (string)t;
                if (in_row.Table.Columns["PKG_COUNT"] != null)
                {
                    t = in_row["PKG_COUNT"];
                    tempPart.PackageCount = (string)t;
                }
                if (in_row.Table.Columns["DEF_HEIGHT"] != null)
                {
                    t = in_row["DEF_HEIGHT"];
                    tempPart.DefaultHeight = (string)t;
                }
                if (in_row.Table.Columns["INSTALL_HEIGHT"] != null)
                {
                    t = in_row["INSTALL_HEIGHT"];
                    tempPart.InstallHeight = (string)t;
                }
                if (in_row.Table.Columns["LOCK_CNT"] != null)
                {
                    t = in_row["LOCK_CNT"];
                    tempPart.LockCount = (string)t;
                }
                if (in_row.Table.Columns["CUST_TAG"] != null)
                {
                    t = in_row["CUST_TAG"];
                    tempPart.CustomerTag = (string)t;
                }
                if (in_row.Table.Columns["MEDIA_FILE"] != null)
                {
                    t = in_row["MEDIA_FILE"];
                    tempPart.MediaFiles.Add((string)t);
                }
                if (in_row.Table.Columns["PKG_TYPE"] != null)
                {
                    t = in_row["PKG_TYPE"];
                    tempPart.PackageType = (string)t;
                }
                if (in_row.Table.Columns["DWG_2D"] != null)
                {
                    t = in_row["DWG_2D"];
                    tempPart.Drawing2D = (string)t;
                }
                if (in_row.Table.Columns["DWG_3D"] != null)
                {
                    t = in_row["DWG_3D"];
                    tempPart.Drawing3D = (string)t;
                }
                return tempPart;
            }
            catch (SystemException m)
            {
                Global.logger.Error("Conversion issue: " + m.ToString());  
                return tempPart;
            }
        }
        /// <summary>
        /// Maps a catalog DataRow to CatalogInformation. CAT_ID, CAT_CODE, CAT_NAME, CAT_DESC, VER,
        /// START_DATE, END_DATE, NOTES and PROGRAM_ID must all be columns, and a missing one ends
        /// the mapping early through the catch.
        /// </summary>
        public CatalogInformation ConvertToCatalogInformation(DataRow in_row)
        {
            CatalogInformation tempCatInfo = new CatalogInformation();
            try
            {
                if (in_row == null)
                {
                    return null;
                }
                object t = in_row["CAT_ID"];
                if (t != DBNull.Value)
                {
                    tempCatInfo.ID = (ulong)(long)t;
                }
                t = in_row["CAT_CODE"];
                if (t != DBNull.Value)
                {
                    tempCatInfo.Code = (string)t;
                }
                t = in_row["CAT_NAME"];
                if (t != DBNull.Value)
                {
                    tempCatInfo.Name = (string)t;
                }
                t = in_row["CAT_DESC"];
                if (t != DBNull.Value)
                {
                    tempCatInfo.Description = (string)t;
                }
                t = in_row["VER"];
                if (t != DBNull.Value)
                {
                    tempCatInfo.Version = (string)t;
                }
                t = in_row["START_DATE"];
                if (t != DBNull.Value)
                {
                    tempCatInfo.StartDate = (string)t;
                }
                t = in_row["END_DATE"];
                if (t != DBNull.Value)
                {
                    tempCatInfo.EndDate = (string)t;
                }
                t = in_row["NOTES"];
                if (t != DBNull.Value)
                {
                    tempCatInfo.Notes = (string)t;
                    // Non-empty NOTES replace the Version read from VER, matching how
                    // GetFenvalorCatalogVersion treats NOTES as the version.
                    if (tempCatInfo.Notes != "")
                    {
                        tempCatInfo.Version = tempCatInfo.Notes;
                    }
                }
                t = in_row["PROGRAM_ID"];
                if (t != DBNull.Value)
                {
                    tempCatInfo.ProgramId = (long)t;
                    // Program ids 1 and 2 map to fixed CatType labels. Any other id leaves CatType
                    // at its default.
                    switch (tempCatInfo.ProgramId)
                    {
                        case 1:
                            tempCatInfo.CatType = "OCD";
                            break;
                        case 2:
                            tempCatInfo.CatType = "HAWORTH";
                            break;
                        default:
                            break;
                    }
                }
                return tempCatInfo;
            }
            catch (SystemException m)
            {
                Global.logger.Error("Conversion issue: " + m.ToString());                  
                return tempCatInfo;
            }
        }
        /// <summary>
        /// Maps the enterprise columns of a search result row, using the ENTID alias for the id, to
        /// a new ManufactureInformation. A null row returns null.
        /// </summary>
        public ManufactureInformation ConvertToMfgInformation(DataRow in_row)
        {
            ManufactureInformation tempManufacture = new ManufactureInformation();
            try
            {
                if (in_row == null)
                {
                    return null;
                }

                object t = in_row["ENTID"];
                if (t != DBNull.Value)
                {
                    tempManufacture.ID = (ulong)(long)t;
                }
                t = in_row["ENT_CODE"];
                if (t != DBNull.Value)
                {
                    tempManufacture.Code = (string)t;
                }
                t = in_row["ENT_NAME"];
                if (t != DBNull.Value)
                {
                    tempManufacture.Name = (string)t;
                }

                return tempManufacture;
            }
            catch (SystemException m)
            {
                Global.logger.Error("Conversion issue: " + m.ToString()); 
                return tempManufacture;
            }
        }
        /// <summary>
        /// Returns the price-list description, price, dates and currency id of a TOC id in one
        /// zone, using the catalog connection for id 0. It returns an empty table on failure.
        /// </summary>
        public DataTable GetPartPrice(int in_TocID, int in_PriceZone)
        {
            DataTable dt = new DataTable();
            try
            {
                ulong defaultCatId = 0;
                SQLiteConnection SqliteCon = CatalogDBConnection(defaultCatId);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT PRICE_LIST.PRICE_DESC, PART_PRICE.PRICE, PRICE_LIST.END_DATE, PRICE_LIST.START_DATE, PRICE_LIST.CUR_ID " +
                                                        "FROM PRICE_LIST INNER JOIN PART_PRICE ON PRICE_LIST.ID=PART_PRICE.LIST_ID WHERE TOC_ID='{0}' AND PRICE_ZONE='{1}'; ",
                                                        in_TocID, in_PriceZone);
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                        }
                    }
                }
                return dt;
            }
            catch (SystemException)
            {
                return dt;
            }
        }
        /// <summary>
        /// Fills parallel lists of materials and layers for a part: every cat_mat row of the
        /// catalog database followed by the part's own part_mat rows. A layer value with several
        /// '|' entries yields one pair per entry.
        /// </summary>
        public void GetCatalogPartMaterialLayerData(ulong in_catID, ulong in_partID, out List<string> o_materials, out List<string> o_layers)
        {
            DataTable dt = new DataTable();
            // The outputs stay null, not empty, when there is no connection, no rows or an error
            // before the lists are created.
            o_materials = null;
            o_layers = null;
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(in_catID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT cat_mat.MATERIAL, cat_mat.LAYER FROM cat_mat UNION ALL SELECT part_mat.MATERIAL AS MATERIAL, part_mat.LAYER AS LAYER FROM part_mat WHERE TOC_ID='{0}' ", in_partID);
                        using var reader = ExecuteSQLiteReader(cmd, "GetCatalogPartMaterialLayerData");
                        if (reader.HasRows)
                        {
                            // Declared outside the loop, so a row with NULL MATERIAL reuses the
                            // material of the previous row.
                            string material = "";
                            o_materials = new List<string>();
                            o_layers = new List<string>();
                            while (reader.Read())
                            {
                                object t = reader["MATERIAL"];
                                if (t != DBNull.Value)
                                {
                                    material = (string)t;
                                }
                                t = reader["LAYER"];
                                if (t != DBNull.Value)
                                {
                                    string layerList = (string)t;
                                    // For example, material "M1" with layer "L1|L2" adds
                                    // ("M1","L1") and ("M1","L2") at the same positions in the two
                                    // lists.
                                    string[] subLayers = layerList.Split('|');
                                    for (int x = 0; x < subLayers.Count(); x++)
                                    {
                                        o_materials.Add(material);
                                        o_layers.Add(subLayers[x]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (SystemException m)
            {
                Global.logger.Error("Problems acquiring material and layer information: " + m.ToString());                  
            }
        }
        /// <summary>
        /// Returns the largest ROTATE value per LAYER for a 3D drawing, from MAT_ROTATE in the
        /// catalog database. It returns an empty table when that table does not exist, compared
        /// without regard to case.
        /// </summary>
        public DataTable GetMaterialRotationData(ulong in_catID, string in_Drawing3D)
        {
            DataTable dt = new DataTable();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(in_catID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name=@name COLLATE NOCASE ";
                        cmd.Parameters.Add("@name", DbType.String).Value = "MAT_ROTATE";
                        var row = cmd.ExecuteScalar();
                        bool exists = row != null;
                        if (!exists)
                        {
                            return dt;
                        }
                        // The same command is reused. The @name parameter stays in its collection
                        // but is not referenced by the new SQL.
                        cmd.CommandText = @"SELECT LAYER, MAX(ROTATE) AS ROTATE FROM MAT_ROTATE
                                            WHERE DWG_3D = @dwg3d GROUP BY LAYER ORDER BY LAYER; ";
                        // A null drawing name is bound as an empty string.
                        cmd.Parameters.AddWithValue("@dwg3d", in_Drawing3D ?? string.Empty);
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                        }
                    }
                }
                return dt;
            }
            catch (SystemException m)
            {
                Global.logger.Error("Problems acquiring material rotation information: " + m.ToString());                 
                return dt;
            }
        }
        /// <summary>
        /// Opens a separate connection from the static ConnectionString and asks sqlite_master
        /// whether the table exists, matching the name exactly. Exceptions are tagged and rethrown
        /// with their stack trace kept.
        /// </summary>
        public bool TableExists(string tableName)
        {
            try
            {
                using var conn = new SQLiteConnection(ConnectionString, true);
                conn.Open();
                using var cmd = conn.CreateCommand();
                
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name=@name";
                cmd.Parameters.Add("@name", DbType.String).Value = tableName;

                var row = cmd.ExecuteScalar();
                bool exists = row != null;
                return exists;
            }
            catch (Exception m)
            {
                m.Data.Add("tableExists", "tableExists");
                throw ;
            }
        }
        /// <summary>
        /// Returns mg_info rows for a part number in a catalog. The LEFT JOIN means a part with no
        /// multigraphic rows still returns one row of NULLs, while an unknown part returns none.
        /// </summary>
        public DataTable GetMultiGraphicData(string in_partNumber, ulong in_CatID)
        {
            DataTable dt = new DataTable();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(in_CatID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = String.Format(@"SELECT MG_INFO.* FROM DATA.PART_INFO LEFT JOIN MG_INFO ON PART_INFO.PART_NUM = MG_INFO.PART_NUM WHERE part_info.PART_NUM = @partNum AND part_info.CAT_ID = '{0}'", in_CatID);
                        cmd.Parameters.AddWithValue("@partNum", in_partNumber);
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                        }
                    }
                }
                return dt;
            }
            catch (SystemException m)
            {
                Global.logger.Error("Problems acquiring multigraphic information for part. " + m.ToString());  
                return dt;
            }
        }
        /// <summary>
        /// Returns MATERIAL and LAYER pairs defined for a whole catalog, or an empty table on
        /// failure.
        /// </summary>
        public DataTable GetCatalogMaterialLayerData(int in_catID)
        {
            DataTable dt = new DataTable();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection((ulong)in_catID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT MATERIAL, LAYER FROM CAT_MAT WHERE CAT_MAT.CAT_ID='{0}' ", in_catID);
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                        }
                    }
                }
                return dt;
            }
            catch (SystemException)
            {
                return dt;
            }
        }
        /// <summary>
        /// Returns MATERIAL and LAYER pairs of one part in one catalog, or an empty table on
        /// failure.
        /// </summary>
        public DataTable GetPartMaterialLayerData(int in_tocId, int in_catID)
        {
            DataTable dt = new DataTable();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection((ulong)in_catID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format(" SELECT MATERIAL, LAYER FROM PART_MAT WHERE PART_MAT.CAT_ID='{0}' AND PART_MAT.TOC_ID='{1}' ", in_catID, in_tocId);
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                        }
                    }
                }
                return dt;
            }
            catch (SystemException)
            {
                return dt;
            }
        }
        /// <summary>
        /// Same query as GetMultiGraphicData but takes an int catalog id, with the same LEFT JOIN
        /// behaviour for parts that have no multigraphic rows.
        /// </summary>
        public DataTable GetMultiGraphicInformation(string in_partNumber, int in_catID)
        {
            DataTable dt = new DataTable();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection((ulong)in_catID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format(" SELECT mg_info.* FROM data.part_info LEFT JOIN mg_info ON part_info.PART_NUM = MG_INFO.PART_NUM WHERE part_info.PART_NUM = @partNum AND part_info.CAT_ID = '{0}'; ", in_catID);
                        cmd.Parameters.AddWithValue("@partNum", in_partNumber);
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                        }
                    }
                }
                return dt;
            }
            catch (SystemException)
            {
                return dt;
            }
        }
        /// <summary>
        /// Asks the main control's connection manager for the master connection. It returns null
        /// when there is no main control or the call fails, so callers that call CreateCommand on
        /// the result directly depend on their own exception handlers.
        /// </summary>
        private SQLiteConnection MasterDBConnection()
        {
            try
            {
                CatalogReaderControl main = CatalogReaderControl.theMainControl;
                if (main != null)
                {
                    return main.databaseConnectionMgr.MasterConnection(false);
                }
                return null;
            }
            catch (SystemException m)
            {
				Global.logger.Warn(m.ToString());
				return null;
            }
        }
        /// <summary>
        /// Asks the connection manager for the connection of one catalog id. It returns null when
        /// there is no main control or the lookup fails, which most callers check before querying.
        /// </summary>
        private SQLiteConnection CatalogDBConnection(ulong catID)
        {
            try
            {
                CatalogReaderControl main = CatalogReaderControl.theMainControl;
                if (main != null)
                {
                    return main.databaseConnectionMgr.LookupCatalogConnection(catID);
                }
                return null;
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());  
                return null;
            }
        }
        /// <summary>
        /// Returns connections for the listed catalog ids, or all catalog connections when the
        /// filter is null, as SearchForParts relies on.
        /// </summary>
        private List<SQLiteConnection> CatalogDBConnections(List<ulong> idFilter = null)
        {
            try
            {
                CatalogReaderControl main = CatalogReaderControl.theMainControl;
                if (main != null)
                {
                    return main.databaseConnectionMgr.LookupCatalogConnections(idFilter);
                }
                return null;
            }
            catch (SystemException m)
            {
                Global.logger.Error(m.ToString());  
                return null;
            }
        }
        /// <summary>
        /// Reads the first row of part, description and cross-reference data for a part number and
        /// TOC id into PartInformation. Every listed column must exist in the result, or the lookup
        /// fails and returns the part filled so far.
        /// </summary>
        public PartInformation GetPartDetailInformation(int lang, string partName, ulong toc_id, ulong catID)
        {
            PartInformation tempPart = new PartInformation();

            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText =
                            string.Format("select part_info.* , part_desc.PART_DESC,  xrf_info.* " +
                            "from part_info left outer join xrf_info on part_info.id=xrf_info.TOC_ID left outer join part_desc on part_info.ID=part_desc.TOC_ID " +
                            "where part_info.PART_NUM=@partNum AND part_info.ID='{0}' AND part_desc.LANG_ID='{1}' ;", toc_id, lang);
                        cmd.Parameters.AddWithValue("@partNum", partName);
                        using var reader = ExecuteSQLiteReader(cmd, "GetPartDetailInformation");
                        if (reader.HasRows)
                        {
                            reader.Read();
                            object t = reader["ID"];
                            if (t != DBNull.Value)
                            {
                                tempPart.ID = (ulong)(long)t;
                            }
                            t = reader["CAT_ID"];
                            if (t != DBNull.Value)
                            {
                                tempPart.CatalogId = (ulong)(long)t;
                            }
                            t = reader["PART_NUM"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Name = (string)t;
                            }
                            t = reader["PART_DESC"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Description = (string)t;
                            }
                            t = reader["VENDOR_CODE"];
                            if (t != DBNull.Value)
                            {
                                tempPart.VendorCode = (string)t;
                            }
                            t = reader["GEN_CODE"];
                            if (t != DBNull.Value)
                            {
                                tempPart.GenericCode = (string)t;
                            }
                            t = reader["G_TABLES"];
                            if (t != DBNull.Value)
                            {
                                tempPart.OptionGroups = (string)t;
                            }
                            t = reader["PART_TYPE"];
                            if (t != DBNull.Value)
                            {
                                tempPart.PartType = (int)(long)t;
                            }
                            t = reader["WEIGHT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Weight = (string)t;
                            }
                            t = reader["VOLUME"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Volume = (string)t;
                            }
                            t = reader["HEIGHT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Height = (string)t;
                            }
                            t = reader["WIDTH"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Width = (string)t;
                            }
                            t = reader["DEPTH"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Depth = (string)t;
                            }
                            t = reader["DIMENSIONS"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Dimensions = (string)t;
                            }
                            t = reader["PKG_COUNT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.PackageCount = (string)t;
                            }
                            t = reader["PKG_TYPE"];
                            if (t != DBNull.Value)
                            {
                                tempPart.PackageType = (string)t;
                            }
                            t = reader["DEF_HEIGHT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.DefaultHeight = (string)t;
                            }
                            t = reader["INSTALL_HEIGHT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.InstallHeight = (string)t;
                            }
                            t = reader["LOCK_CNT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.LockCount = (string)t;
                            }
                            t = reader["CUST_TAG"];
                            if (t != DBNull.Value)
                            {
                                tempPart.CustomerTag = (string)t;
                            }
                            t = reader["MEDIA_FILE"];
                            if (t != DBNull.Value)
                            {
                                tempPart.MediaFiles.Add((string)t);
                            }
                            t = reader["DWG_2D"];
                            if (t != DBNull.Value)
                            {
                                // Drawing columns can list several files separated by '|', and
                                // only the first is kept.
                                tempPart.Drawing2D = GetFirstOccurance(t);
                            }
                            t = reader["DWG_3D"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Drawing3D = GetFirstOccurance(t);
                            }
                            t = reader["AON"];
                            if (t != DBNull.Value)
                            {
                                tempPart.AON = (string)t;
                            }
                            t = reader["PON"];
                            if (t != DBNull.Value)
                            {
                                tempPart.PON = (string)t;
                            }
                            t = reader["POD"];
                            if (t != DBNull.Value)
                            {
                                tempPart.POD = (string)t;
                            }
                            t = reader["QT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.QT = (string)t;
                            }
                            t = reader["IT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.IT = (string)t;
                            }
                            t = reader["T"];
                            if (t != DBNull.Value)
                            {
                                tempPart.T = (string)t;
                            }
                            t = reader["DH"];
                            if (t != DBNull.Value)
                            {
                                tempPart.DH = (string)t;
                            }
                            t = reader["CONN"];
                            if (t != DBNull.Value)
                            {
                                tempPart.CONN = (string)t;
                            }
                        }
                    }
                }
                return tempPart;
            }
            catch (Exception m)
            {
                Global.logger.Error(m.ToString());  
                return tempPart;
            }
        }
        /// <summary>
        /// Same lookup as GetPartDetailInformation but returns one PartInformation per row, so each
        /// xrf_info match adds an entry.
        /// </summary>
        public List<PartInformation> GetPartDetailInformationList(int lang, string partName, ulong toc_id, ulong catID)
        {
            List<PartInformation> tempParts = new List<PartInformation>();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText =
                            string.Format("select part_info.* , part_desc.part_desc,  xrf_info.* " +
                            "from part_info left outer join xrf_info on part_info.id=xrf_info.TOC_ID left outer join part_desc on part_info.ID=part_desc.TOC_ID " +
                            "where part_info.part_num=@partNum AND part_info.id='{0}' AND part_desc.LANG_ID='{1}' ;", toc_id, lang);
                        cmd.Parameters.AddWithValue("@partNum", partName);
                        using var reader = ExecuteSQLiteReader(cmd, "GetPartDetailInformationList");
                        while (reader.Read())
                        {
                            PartInformation tempPart = new PartInformation();
                            object t = reader["ID"];
                            if (t != DBNull.Value)
                            {
                                tempPart.ID = (ulong)(long)t;
                            }
                            t = reader["CAT_ID"];
                            if (t != DBNull.Value)
                            {
                                tempPart.CatalogId = (ulong)(long)t;
                            }
                            t = reader["PART_NUM"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Name = (string)t;
                            }
                            t = reader["PART_DESC"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Description = (string)t;
                            }
                            t = reader["VENDOR_CODE"];
                            if (t != DBNull.Value)
                            {
                                tempPart.VendorCode = (string)t;
                            }
                            t = reader["GEN_CODE"];
                            if (t != DBNull.Value)
                            {
                                tempPart.GenericCode = (string)t;
                            }
                            t = reader["G_TABLES"];
                            if (t != DBNull.Value)
                            {
                                tempPart.OptionGroups = (string)t;
                            }
                            t = reader["PART_TYPE"];
                            if (t != DBNull.Value)
                            {
                                tempPart.PartType = (int)(long)t;
                            }
                            t = reader["WEIGHT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Weight = (string)t;
                            }
                            t = reader["VOLUME"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Volume = (string)t;
                            }
                            t = reader["HEIGHT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Height = (string)t;
                            }
                            t = reader["WIDTH"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Width = (string)t;
                            }
                            t = reader["DEPTH"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Depth = (string)t;
                            }
                            t = reader["DIMENSIONS"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Dimensions = (string)t;
                            }
                            t = reader["PKG_COUNT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.PackageCount = (string)t;
                            }
                            t = reader["PKG_TYPE"];
                            if (t != DBNull.Value)
                            {
                                tempPart.PackageType = (string)t;
                            }
                            t = reader["DEF_HEIGHT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.DefaultHeight = (string)t;
                            }
                            t = reader["INSTALL_HEIGHT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.InstallHeight = (string)t;
                            }
                            t = reader["LOCK_CNT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.LockCount = (string)t;
                            }
                            t = reader["CUST_TAG"];
                            if (t != DBNull.Value)
                            {
                                tempPart.CustomerTag = (string)t;
                            }
                            t = reader["MEDIA_FILE"];
                            if (t != DBNull.Value)
                            {
                                tempPart.MediaFiles.Add((string)t);
                            }
                            t = reader["DWG_2D"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Drawing2D = GetFirstOccurance(t);
                            }
                            t = reader["DWG_3D"];
                            if (t != DBNull.Value)
                            {
                                tempPart.Drawing3D = GetFirstOccurance(t);
                            }
                            t = reader["AON"];
                            if (t != DBNull.Value)
                            {
                                tempPart.AON = (string)t;
                            }
                            t = reader["PON"];
                            if (t != DBNull.Value)
                            {
                                tempPart.PON = (string)t;
                            }
                            t = reader["POD"];
                            if (t != DBNull.Value)
                            {
                                tempPart.POD = (string)t;
                            }
                            t = reader["QT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.QT = (string)t;
                            }
                            t = reader["IT"];
                            if (t != DBNull.Value)
                            {
                                tempPart.IT = (string)t;
                            }
                            t = reader["T"];
                            if (t != DBNull.Value)
                            {
                                tempPart.T = (string)t;
                            }
                            t = reader["DH"];
                            if (t != DBNull.Value)
                            {
                                tempPart.DH = (string)t;
                            }
                            t = reader["CONN"];
                            if (t != DBNull.Value)
                            {
                                tempPart.CONN = (string)t;
                            }
                            tempParts.Add(tempPart);
                        }
                    }
                }
                return tempParts;
            }
            catch (Exception m)
            {
                Global.logger.Error(m.ToString());  
                return tempParts;
            }
        }
        /// <summary>
        /// Looks up mg_info by part number, MGT and MGV, optionally narrowed by a trim value. It
        /// returns an empty object when both MGT and MGV are empty, and otherwise fills it from the
        /// last matching row.
        /// </summary>
        public MultiGraphicInformation GetPartMultiGraphicInformation(string partName, ulong catID, string in_MGT = "", string in_MGV = "", string in_MGTR = "")
        {
            MultiGraphicInformation tempMg = new MultiGraphicInformation();
            try
            {
                if (in_MGV == "" && in_MGT == "") return tempMg;
                string multigraphicTr = "";
                if (in_MGTR != "")
                {
                    // The trim argument is compared against the MGTN column.
                    multigraphicTr = " AND mg_info.MGTN=@mgtr ";
                }

                SQLiteConnection SqliteCon = CatalogDBConnection(catID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT * FROM mg_info WHERE mg_info.PART_NUM=@partNum {0} AND mg_info.MGT=@mgt AND mg_info.MGV=@mgv ;", multigraphicTr);
                        cmd.Parameters.AddWithValue("@partNum", partName);
                        if (multigraphicTr != "")
                            cmd.Parameters.AddWithValue("@mgtr", in_MGTR);
                        cmd.Parameters.AddWithValue("@mgt", in_MGT);
                        cmd.Parameters.AddWithValue("@mgv", in_MGV);

                        using var reader = ExecuteSQLiteReader(cmd, "GetPartMultiGraphicInformation");
                        // Each row overwrites the same object, so the last row read determines
                        // every field.
                        while (reader.Read())
                        {
                            object t = reader["ID"];
                            if (t != DBNull.Value)
                            {
                                tempMg.ID = (ulong)(long)t;
                            }
                            t = reader["CAT_ID"];
                            if (t != DBNull.Value)
                            {
                                tempMg.CatID = (ulong)(long)t;
                            }
                            t = reader["PART_NUM"];
                            if (t != DBNull.Value)
                            {
                                tempMg.PartNumber = (string)t;
                            }
                            t = reader["MGTN"];
                            if (t != DBNull.Value)
                            {
                                tempMg.MGTN = (string)t;
                            }
                            t = reader["MGTR"];
                            if (t != DBNull.Value)
                            {
                                tempMg.MGTR = (string)t;
                            }
                            t = reader["MGT"];
                            if (t != DBNull.Value)
                            {
                                tempMg.MGT = (string)t;
                            }
                            t = reader["MGV"];
                            if (t != DBNull.Value)
                            {
                                tempMg.MGV = (string)t;
                            }
                            t = reader["MG_TYPE"];
                            if (t != DBNull.Value)
                            {
                                tempMg.MGType = (int)t;
                            }
                            t = reader["DWG_2D"];
                            if (t != DBNull.Value)
                            {
                                tempMg.Drawing2D = (string)t;
                            }
                            t = reader["DWG_2D_OFFSET"];
                            if (t != DBNull.Value)
                            {
                                tempMg.Drawing2DOffset = (string)t;
                            }
                            t = reader["DWG_3D"];
                            if (t != DBNull.Value)
                            {
                                tempMg.Drawing3D = (string)t;
                            }
                            t = reader["DWG_3D_OFFSET"];
                            if (t != DBNull.Value)
                            {
                                tempMg.Drawing3DOffset = (string)t;
                            }
                            t = reader["isDEFAULT"];
                            if (t != DBNull.Value)
                            {
                                tempMg.Default = Convert.ToByte(t);
                            }
                            
                        }
                    }
                }
                return tempMg;
            }
            catch (Exception m)
            {
                Global.logger.Error("Problems with multi graphic information lookup. " + m.ToString());  
                return tempMg;
            }
        }
        /// <summary>
        /// Fetches the multigraphic row of a part for the given MGTN, using "MAIN" when none is
        /// given. If several rows match, the last one read fills the result.
        /// </summary>
        public MultiGraphicInformation GetPartMultiGraphicBaseBlock(string partName, ulong catID, string in_MGTN)
        {
            string useThisForTrim = "";
            MultiGraphicInformation tempMg = new MultiGraphicInformation();
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(catID);
                if (SqliteCon != null)
                {
                    if (in_MGTN == "")
                    {
                        useThisForTrim = "MAIN";
                    }
                    else
                    {
                        useThisForTrim = in_MGTN;
                    }

                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = "SELECT * FROM mg_info WHERE mg_info.PART_NUM=@partNum AND mg_info.MGTN=@mgtn ;";
                        cmd.Parameters.AddWithValue("@partNum", partName);
                        cmd.Parameters.AddWithValue("@mgtn", useThisForTrim);

                        using var reader = ExecuteSQLiteReader(cmd, "GetPartMultiGraphicBaseBlock");
                        while (reader.Read())
                        {
                            object t = reader["ID"];
                            if (t != DBNull.Value)
                            {
                                tempMg.ID = (ulong)(long)t;
                            }
                            t = reader["CAT_ID"];
                            if (t != DBNull.Value)
                            {
                                tempMg.CatID = (ulong)(long)t;
                            }
                            t = reader["PART_NUM"];
                            if (t != DBNull.Value)
                            {
                                tempMg.PartNumber = (string)t;
                            }
                            t = reader["MGTN"];
                            if (t != DBNull.Value)
                            {
                                tempMg.MGTN = (string)t;
                            }
                            t = reader["MGTR"];
                            if (t != DBNull.Value)
                            {
                                tempMg.MGTR = (string)t;
                            }
                            t = reader["MGT"];
                            if (t != DBNull.Value)
                            {
                                tempMg.MGT = (string)t;
                            }
                            t = reader["MGV"];
                            if (t != DBNull.Value)
                            {
                                tempMg.MGV = (string)t;
                            }
                            t = reader["DWG_2D"];
                            if (t != DBNull.Value)
                            {
                                tempMg.Drawing2D = (string)t;
                            }
                            t = reader["DWG_2D_OFFSET"];
                            if (t != DBNull.Value)
                            {
                                tempMg.Drawing2DOffset = (string)t;
                            }
                            t = reader["DWG_3D"];
                            if (t != DBNull.Value)
                            {
                                tempMg.Drawing3D = (string)t;
                            }
                            t = reader["DWG_3D_OFFSET"];
                            if (t != DBNull.Value)
                            {
                                tempMg.Drawing3DOffset = (string)t;
                            }
                            t = reader["isDEFAULT"];
                            if (t != DBNull.Value)
                            {
                                tempMg.Default = Convert.ToByte(t);
                            }
                        }
                    }
                }
                return tempMg;
            }
            catch (Exception m)
            {
                Global.logger.Error("Problems with multi graphic information lookup. " + m.ToString());  
                return tempMg;
            }
        }
        /// <summary>
        /// Builds a backslash-separated path from the manufacturer name through the TOC
        /// descriptions from a part up to its root. It returns "" when the catalog or part id is 0
        /// or nothing is found.
        /// </summary>
        public string GetPartCatalogPath(ManufactureInformation in_mfgInfo)
        {
            string path = "";
            try
            {
                if (in_mfgInfo.CatalogInfo.ID <= 0 || in_mfgInfo.PartInformation.ID == 0)
                    return path;
                Global.logger.Info("Collecting catalog path information for part. ");   
                SQLiteConnection SqliteCon = CatalogDBConnection(in_mfgInfo.CatalogInfo.ID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        // The recursive CTE starts at the part's TOC row and follows PARENT links
                        // upwards. Rows come back ordered by ID, so path segments appear in ID
                        // order, and each description row, in any language, adds one segment.
                        cmd.CommandText = string.Format("WITH RECURSIVE " +
                                          "cte_toc_info (ID, PARENT, VALUE) AS (" +
                                          "SELECT c.ID, c.PARENT, toc_desc.VALUE " +
                                          "FROM toc_info c " +
                                          "LEFT JOIN toc_desc ON c.id = toc_desc.TOC_ID " +
                                          "WHERE c.id = {0} " +
                                          "UNION ALL " +
                                          "SELECT toc_info.ID, toc_info.PARENT, toc_desc.VALUE " +
                                          "FROM toc_info LEFT JOIN toc_desc ON toc_info.id = toc_desc.TOC_ID " +
                                          "JOIN cte_toc_info ON toc_info.ID = cte_toc_info.PARENT) " +
                                          "SELECT * FROM cte_toc_info ORDER BY cte_toc_info.ID;", in_mfgInfo.PartInformation.ID);
                        using var reader = ExecuteSQLiteReader(cmd, "GetPartCatalogPath");
                        if (reader.HasRows)
                        {
                            // Example: name "Mfg" with descriptions "Seating" and "Chairs" gives
                            // "Mfg\Seating\Chairs\", always ending in a backslash.
                            path = in_mfgInfo.Name + "\\";
                            while (reader.Read())
                            {
                                object t = reader["Value"];
                                if (t != DBNull.Value)
                                {
                                    path = path + "" + t?.ToString() + "\\";
                                }
                            }
                        }
                    }
                }
                return path;
            }
            catch (Exception m)
            {
                Global.logger.Error(m.ToString());  
                return path;
            }
        }
        /// <summary>
        /// Returns the text before the first '|'. For example, "a.dwg|b.dwg" gives "a.dwg", and
        /// text without '|' comes back unchanged.
        /// </summary>
        private static string GetFirstOccurance(object value)
        {
            string text = (string)value;
            if (text.Contains('|'))
            {
                string[] parts = text.Split('|');
                text = parts[0];
            }
            return text;
        }
        /// <summary>
        /// Fills enterprise and catalog fields for a catalog id from the master database. Columns
        /// are cast without DBNull checks, so a NULL stops the mapping and the fields set so far
        /// are returned.
        /// </summary>
        public ManufactureInformation GetManufactureInformation(int in_catalogId)
        {
            ManufactureInformation searchInformation = new ManufactureInformation();
            try
            {
                var conn = MasterDBConnection();
                using SQLiteCommand command = conn.CreateCommand();
                command.CommandText = String.Format("SELECT cat_info.CAT_ID, cat_info.CAT_CODE, cat_desc.CAT_NAME, cat_desc.CAT_DESC, cat_info.VER, " +
                                                    "cat_info.START_DATE, ent_info.ID, ent_info.ENT_CODE, ent_info.ENT_NAME " +
                                                    "from cat_info left outer join ent_info on cat_info.CAT_ID='{0}' AND ent_info.ID=cat_info.ENT_ID " +
                                                    "left outer join cat_desc on cat_desc.CAT_ID='{0}' WHERE cat_info.CAT_ID='{0}';",
                                                    in_catalogId);

                using var reader = ExecuteSQLiteReader(command, "GetManufacturerInformation");
                if (reader.HasRows)
                {
                    reader.Read();
                    // ID here is ent_info.ID, the enterprise id, not the catalog id.
                    searchInformation.ID = (ulong)(long)reader["ID"];
                    searchInformation.Code = (string)reader["ENT_CODE"];
                    searchInformation.Name = (string)reader["ENT_NAME"];
                    searchInformation.CatalogInfo.ID = (ulong)(long)reader["CAT_ID"];
                    searchInformation.CatalogInfo.Code = (string)reader["CAT_CODE"];
                    searchInformation.CatalogInfo.Name = (string)reader["CAT_NAME"];
                    searchInformation.CatalogInfo.Description = (string)reader["CAT_DESC"];
                    searchInformation.CatalogInfo.Version = (string)reader["VER"];
                    searchInformation.CatalogInfo.StartDate = (string)reader["START_DATE"];
                }
            }
            catch (Exception m)
            {
                Global.logger.Error(m.ToString());  
                return searchInformation;
            }
            return searchInformation;
        }
        /// <summary>
        /// Returns one TreeNode per toc_info row at a level. A root row always gets a node, while a
        /// non-root row without a language-1 description leaves a null slot in the array.
        /// </summary>
        public TreeNode[] GetTocByLevel(ulong in_catalogID, int in_tocLevel)
        {
            TreeNode[] tempNode = new TreeNode[1];
            try
            {
                SQLiteConnection SqliteCon = CatalogDBConnection(in_catalogID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT * FROM toc_info WHERE toc_info.LEVEL='{0}'", in_tocLevel);
                        // The first pass only counts rows so the array can be sized. The command
                        // is then run a second time to fill it.
                        int tocRecordCount = 0;
                        using (var reader = ExecuteSQLiteReader(cmd, "GetTocByLevelLite"))
                        {
                            while (reader.Read())
                            {
                                tocRecordCount++;
                            }
                        }

                        using (var reader = ExecuteSQLiteReader(cmd, "GetTocByLevelLite"))
                        {
                            // The array has one slot per row, and count advances for every row, so
                            // slots stay aligned with row order even where no node is created.
                            tempNode = new TreeNode[tocRecordCount];
                            int count = 0;
                            while (reader.Read())
                            {
                                ulong parentValue = (ulong)(long)reader["PARENT"];
                                ulong idValue = (ulong)(long)reader["ID"];
                                // Each node issues two more queries, one for its description and
                                // one for its child count. A node with no children gets image
                                // index 1.
                                if (parentValue == 0)
                                {
                                    int lang = 1;
                                    string desc = GetNodeDescription(lang, idValue, in_catalogID);
                                    string tempId = Convert.ToString(idValue);
                                    TreeNode t = new TreeNode();
                                    t.Name = idValue.ToString();
                                    t.Text = desc;
                                    t.Tag = in_catalogID.ToString();
                                    int childCount = Children(in_catalogID, idValue);
                                    if (childCount == 0)
                                    {
                                        t.ImageIndex = 1;
                                        t.SelectedImageIndex = t.ImageIndex;
                                    }
                                    tempNode[count] = t;
                                }
                                else
                                {
                                    string tempParent = Convert.ToString(parentValue);
                                    string tempID = Convert.ToString(idValue);
                                    string desc = GetNodeDescription(1, idValue, in_catalogID);
                                    // Rows whose description lookup returned the sentinel text get
                                    // no node.
                                    if (desc != "NO VALUE EXIST !")
                                    {
                                        tempParent = Convert.ToString(idValue);
                                        TreeNode t = new TreeNode();
                                        t.Name = idValue.ToString();
                                        t.Text = desc;
                                        t.Tag = in_catalogID.ToString();
                                        int childCount = Children(in_catalogID, idValue);
                                        if (childCount == 0)
                                        {
                                            t.ImageIndex = 1;
                                            t.SelectedImageIndex = t.ImageIndex;
                                        }
                                        tempNode[count] = t;
                                    }
                                }
                                count++;
                            }
                        }
                    }
                }
                return tempNode;
            }
            catch (Exception m)
            {
                Global.logger.Error(m.ToString()); 
                return tempNode;
            }
        }
        /// <summary>
        /// Builds the full table of contents for a catalog as a tree under a "TOC" root. Roots come
        /// from rows with parent 0, and part rows are labelled with their part number and tagged
        /// "PART".
        /// </summary>
        public TreeNode GetCompleteTOC(ulong catalogID)
        {
            try
            {
                TreeNode toc = new TreeNode();
                toc.Name = "TOC";
                toc.Text = "Table of Contents";
                int imageIndex = 0;
                DataTable tempData = new DataTable();
                SQLiteConnection SqliteCon = CatalogDBConnection(catalogID);
                if (SqliteCon != null)
                {
                    using (SQLiteCommand cmd = SqliteCon.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT * FROM toc_info where toc_info.CAT_ID='{0}' ;", catalogID);
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(tempData);
                        }
                    }
                }
                if (tempData.Rows.Count > 0)
                {
                    for (int x = 0; x < tempData.Rows.Count; x++)
                    {
                        DataRow row = tempData.Rows[x];
                        ulong tempID = (ulong)(long)row["ID"];
                        ulong tempParent = (ulong)(long)row["PARENT"];
                        int tempLevel = (int)(long)row["LEVEL"];
                        int tempType = (int)(long)row["TOC_TYPE"];
                        // Root entries are added with the TOC id as their key, which is what Find
                        // searches by later.
                        if (tempParent == 0)
                        {
                            string desc = GetNodeDescription(1, tempID, catalogID);
                            TreeNode t = new TreeNode(desc);
                            string tempId = Convert.ToString(tempID);
                            toc.Nodes.Add(tempId, desc, imageIndex);
                        }
                        else
                        {
                            TreeNode t = new TreeNode();
                            string desc = GetNodeDescription(1, tempID, catalogID);
                            t.Text = desc;
                            string tempParentString = Convert.ToString(tempParent);
                            string tempIDString = Convert.ToString(tempID);
                            int childCount = Children(catalogID, tempParent);
                            // Find searches the whole tree by key, so a child is attached only if
                            // its parent was added earlier in the row order. Otherwise the row is
                            // skipped.
                            TreeNode[] tempFound = toc.Nodes.Find(tempParentString, true);
                            if (tempFound.Length > 0)
                            {
                                // Type 2 rows are parts and take the part number as their label
                                // and image index 1. The index goes back to 0 after each add.
                                if (tempType == 2)
                                {
                                    desc = GetPartName(1, tempID, catalogID);
                                    imageIndex = 1;
                                }
                                TreeNode addedTreeNode = tempFound[0].Nodes.Add(tempIDString, desc, imageIndex);
                                if (tempType == 2)
                                {
                                    addedTreeNode.Tag = "PART";
                                }
                                imageIndex = 0;
                            }
                            else
                            {
                            }
                        }
                    }
                }
                else
                {
                }
                return toc;
            }
            catch (SystemException m)
            {
                // The error is shown in a message box, and an empty, unnamed node is returned in
                // place of the tree.
                MessageBox.Show("Exception occurred: " + m.ToString());
                return new TreeNode();
            }
        }
    }
}
