/*
 * Converts a SIF text file of KEY=value lines into a PMX database. It parses the lines into
 * project information and per-part items, options and attributes, inserts them into a database
 * built at a temporary path, and then moves that file to the target path. ExportMitavanSifToPMX
 * runs the steps in a fixed order: InitExporter resets the shared static lists, CollectSIFValues
 * fills them through the Handle*SIFKey methods, and the Insert methods write them out. Options and
 * attributes rely on item IDs assigned during item insertion. CollectSIFValuesToTestLists runs
 * only the parsing step, with key tracking turned on.
 */
using LanleVel.Specification;
using static LanleVel.Specification.DataDefinitions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Mitavan.Lib.IO;
using System.Diagnostics;

namespace Mitavan.Lib.IO
{
    public static class PMXExporter
    {
        private static Logger logger = new Logger("PMXExporter", "");

        // File Info
        private static bool SpecSif = false;
        /// <summary>
        /// Gets one entry per PN line, in file order. partOptionList and attributeDataList each get
        /// an empty list at the same moment, so index i in all three lists refers to the same part.
        /// </summary>
        private static List<ItemData> itemList;
        private static List<List<OptionData>> partOptionList;
        private static List<List<AttributeData>> attributeDataList;

        // Tests
        public static List<KeyValuePair<string, string>> TestItemKeyVals;
        /// <summary>
        /// This list, TestItemKeyVals and TestAttributeKeyVals stay null until the first tracked
        /// key. They are filled only when CollectSIFValues runs with runningTests set.
        /// </summary>
        public static List<KeyValuePair<string, string>> TestOptionKeyVals;
        public static List<KeyValuePair<string, string>> TestAttributeKeyVals;
        #region Main Functions

        /// <summary>
        /// Method that imports a SIF file into the specified project. Exception
        /// handler implemeted where the calling function loads file into temp.
        /// </summary>
        /// <param name="sifFilePath"></param>
        /// <param name="tempFilePath"></param>
        /// <param name="pmxFilePath"></param>
        /// <returns></returns>
        public static bool ExportMitavanSifToPMX(string sifFilePath, string tempFilePath, string pmxFilePath)
        {
            // Starts true so that the &= steps below can only lower it.
            bool success = true;

            logger.Info("Starting import process for: " + sifFilePath);

            // Must run before collection. The lists are static, so anything left from an earlier
            // call would otherwise be inserted again.
            InitExporter();

            try
            {
                // Create the LanleVel Connections and Database ourselves
                Database pmxDatabase = new Database(tempFilePath);
                // The database is built at the temporary path, and only a fully inserted export is
                // moved to pmxFilePath.
                pmxDatabase.CreateDatabase();

                // Collect information
                ProjectInformation projInfo;

                // On false, the freshly created temporary database is left in place and nothing is
                // inserted into it.
                bool collected = CollectSIFValues(out projInfo, sifFilePath);
                if (!collected) { logger.Info("Failed to collect SIF values!"); return false; }

                logger.Info("Collected SIF information ...");

                // Insert the project data
                long projectID = 0;
                // Compound assignment always evaluates its right side, so every later Insert step
                // still runs after an earlier one fails. The order matters because option and
                // attribute inserts read the item IDs assigned in InsertItemData.
                success &= InsertProjectInfo(pmxDatabase, projInfo, ref projectID);
                // The long project ID is narrowed to int for the item rows.
                success &= InsertItemData(pmxDatabase, (int)projectID);
                success &= InsertOptionData(pmxDatabase);
                success &= InsertAttributeData(pmxDatabase);

                if (!success)
                {
                    logger.Info("Failed to export sif values to pmx database!");
                    return false;
                }

                // Drops the database reference before the move. MoveTarget still polls for up to
                // ten seconds while the temp file reports as locked.
                pmxDatabase = null;
                logger.Info("Finishing processing file: " + tempFilePath);

                logger.Info("Moving file to target path...");
                success = MoveTarget(tempFilePath, pmxFilePath);
                if (!success)
                {
                    logger.Info($"FAILED TO MOVE FILE: \n * From: {tempFilePath}\n * To: {pmxFilePath}");
                    return false;
                }
                else
                {
                    logger.Info($"Successfully exported and installed {Path.GetFileName(tempFilePath)} to {Path.GetFileName(pmxFilePath)}");
                }
            }
            catch (Exception e)
            {
                // Exceptions from creating the database or from the steps above end up here and
                // make the result false.
                logger.Error(e, "ExportMitavanSifToPMX");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Creates the three part lists on first use and empties them, together with any test
        /// tracking lists. It also turns off master-SIF handling, so each export or test run starts
        /// from an empty state.
        /// </summary>
        private static void InitExporter()
        {
            itemList ??= new List<ItemData>();
            partOptionList ??= new List<List<OptionData>>();
            attributeDataList ??= new List<List<AttributeData>>();

            ClearAllLists(); // clear first

            SpecSif = false;
        }

        private static void ClearAllLists()
        {
            itemList?.Clear();
            partOptionList?.Clear();
            attributeDataList?.Clear();

            // The test lists are null until a tracked key creates them, which is why these calls
            // use the null-conditional form.
            TestItemKeyVals?.Clear();
            TestOptionKeyVals?.Clear();
            TestAttributeKeyVals?.Clear();
        }

        /// <summary>
        /// Retries the move until Utilities.MoveFile reports success or ten seconds pass, skipping
        /// an attempt whenever the temp or existing target file is locked.
        /// </summary>
        private static bool MoveTarget(string temp, string target)
        {
            bool success = false;

            try
            {
                long waitTimeout = 10000; // 10 seconds
                var sw = Stopwatch.StartNew(); // Start the stopwatch to track elapsed time
                bool didWaitForTemp = false;
                bool didWaitForTarget = false;

                // Wait until both the temp and target files are not locked, or until the
                // timeout is reached
                do
                {
                    // If the temp file does not exist, no move is attempted and the loop simply
                    // runs until the timeout, returning false.
                    if (File.Exists(temp))
                    {
                        if (Utilities.IsFileLocked(temp))
                        {
                            didWaitForTemp = true;
                            // continue inside a do-while jumps to the while condition, so the lock
                            // check repeats immediately until it clears or the timeout ends the
                            // loop.
                            continue;
                        }

                        // An existing target blocks the move only while it is locked. Whether it
                        // gets replaced is left to Utilities.MoveFile.
                        if (File.Exists(target))
                        {
                            if (Utilities.IsFileLocked(target))
                            {
                                didWaitForTarget = true;
                                continue;
                            }
                        }

                        // Attempt to move the file if neither is locked
                        success = Utilities.MoveFile(temp, target);
                    }
                }
                while (!success && sw.ElapsedMilliseconds < waitTimeout);

                // The logged time is the total elapsed since the loop began, not only the time
                // spent waiting on a lock.
                if (didWaitForTemp)
                    logger.Info($"WAITED: {sw.Elapsed.TotalSeconds} seconds for temp [{Path.GetFileName(temp)}] file to unlock.");

                if (didWaitForTarget)
                    logger.Info($"WAITED: {sw.Elapsed.TotalSeconds} seconds for target [{Path.GetFileName(target)}] file to unlock.");
            }
            catch (Exception e)
            {
                // An exception ends the retries, and success keeps whatever value it had.
                logger.Info("FAILED TO MOVE FILE: \n * From: " + temp + "\n * To: " + target);
                logger.Info($"{e.ToString()}");
            }
            return success;
        }

        #endregion

        #region Collect Values

        /// <summary>
        /// Method starts off the collection of SIF values from a SIF file
        /// selected to be imported. It reads the SIF file's contents line
        /// by line.
        /// </summary>
        /// <param name="sifPath">
        /// Imports the defined path to the SIF file to use for collection of 
        /// data.
        /// </param>
        /// <returns>
        /// True if the collection was successful, or false if the collection 
        /// failed somehow.
        /// </returns>
        private static bool CollectSIFValues(out ProjectInformation projectInfo,
                                            string sifPath, bool runningTests = false)
        {
            // Assigned before the try, so callers always receive a non-null object, even when
            // false is returned.
            projectInfo = new ProjectInformation();

            try
            {
                // Read all lines of the the SIF file, and then process
                using (StreamReader strmReader = new StreamReader(sifPath, Encoding.Default))
                {
                    // -1 means no PN line has been seen yet. The handlers ignore part, option and
                    // attribute keys that arrive before the first PN.
                    int itemIndex = -1;
                    // These two indices point at the current option and attribute within the
                    // current part. They are reset on each PN and moved forward by the option and
                    // attribute handlers.
                    int optionIndex = 0;
                    int attributeIndex = 0;

                    while (!strmReader.EndOfStream)
                    {
                        var line = strmReader.ReadLine();

                        // Lines that are not in key=value form are skipped.
                        if (!CheckSIFLine(line, out string key, out string sifValue))
                            continue;

                        // Keys not listed in any case below are silently ignored.
                        switch (key)
                        {
                            #region Project Information

                            case "SF":
                            case "ST":
                            case "DT":
                            case "TM":
                            case "NR":
                            case "LA":
                            case "CU":
                            case "UM":
                            case "UV":
                            case "UA":
                            case "UW":
                            case "TL":
                            case "TS":
                            case "TP":
                                HandleProjectInfoSIFKey(projectInfo, key, sifValue);
                                break;
                            #endregion

                            #region Part Information

                            case "PN":
                            case "PD":
                            case "PE":
                            case "ED":
                            case "MC":
                            case "TG":
                            case "GC":
                            case "T2":
                            case "MG":
                            case "T3":
                            case "T4":
                            case "T5":
                            case "CG":
                            case "QT":
                            case "WT":
                            case "VO":
                            case "PL":
                            case "LL":
                            case "SP":
                            case "BP":
                            case "S-":
                            case "P%":
                            case "PZ":
                            case "TA":
                            case "CM":
                            case "IM":
                            case "PC":
                            case "TK":
                            case "TC":
                            case "EC":
                            case "DE":
                            case "SN":
                            case "NE":
                            case "NL":
                                // Tracking records the raw pair before handling, so it also holds
                                // pairs the handler later drops.
                                if (runningTests) TestTrackPartInfoSIFKey(key, sifValue);

                                HandlePartInfoSIFKey(ref itemIndex, key, sifValue);

                                // Reset after the handler has appended the new part, so the
                                // following option and attribute keys start at its fresh, empty
                                // lists.
                                if (key == "PN")
                                {
                                    optionIndex = 0;
                                    attributeIndex = 0;
                                }
                                break;
                            #endregion

                            #region Option Information

                            case "ON":
                            case "OD":
                            case "OG":
                            case "OL":
                            case "PO":
                                if (runningTests) TestTrackPartOptionsSIFKey(key, sifValue);

                                HandlePartOptionsSIFKey(ref itemIndex, ref optionIndex, key, sifValue);
                                break;

                            #endregion

                            #region Attribute Information

                            case "AN":
                            case "AD":
                                if (runningTests) TestTrackPartAttributesSIFKey(key, sifValue);

                                HandlePartAttributesSIFKey(ref itemIndex, ref attributeIndex, key, sifValue);
                                break;

                            #endregion

                            // Affects only ED and CG lines read after this one, because lines are
                            // handled one at a time. Reset by InitExporter.
                            case "MASTER":
                                SpecSif = true;
                                break;
                        }
                    }
                    strmReader.Close();
                }
            }
            catch (Exception e)
            {
                logger.Info($"EXCEPTION: {e}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Splits a SIF line into its upper-case key and trimmed value.
        /// </summary>
        private static bool CheckSIFLine(string line, out string key, out string sifValue)
        {
            // ReadLine never returns null while EndOfStream is false, so only the empty-line case
            // needs checking.
            if (line.Length > 0)
            {
                // Splitting at most once keeps '=' inside values: "PD=Chair=Blue" gives key "PD"
                // and value "Chair=Blue".
                string[] parts = line.Split(new[] { '=' }, 2);
                if (parts.Length == 2)
                {
                    key = parts[0];
                    if (!string.IsNullOrEmpty(key))
                    {
                        // The key is upper-cased but not trimmed, so " pn=1" yields " PN", which
                        // matches no case.
                        key = key.ToUpper();
                        sifValue = parts[1];
                        // An empty value still counts as a valid line and is passed on as an empty
                        // string.
                        if (!string.IsNullOrEmpty(sifValue))
                            sifValue = sifValue.Trim();
                        return true;
                    }
                }
            }

            // Empty lines, lines with no '=', and lines that start with '=' end here.
            key = null;
            sifValue = null;
            return false;
        }

        /// <summary>
        /// Used to handle the incoming SIF data for project info, for readability.
        /// </summary>
        private static void HandleProjectInfoSIFKey(ProjectInformation projectInfo, string sifKey, string sifValue)
        {
            if (sifKey == null || sifValue == null) return;

            switch (sifKey)
            {
                case "SF":
                    projectInfo.ProjectFileName = sifValue;
                    break;
                case "ST":
                    projectInfo.ProjectName = sifValue;
                    break;
                case "DT":
                    projectInfo.CreationDate = sifValue;
                    break;
                case "TM":
                    projectInfo.ModificationDate = sifValue;
                    break;
                case "NR":
                    // Parsed as a double and then truncated: "12.7" gives 12. Unparsable text
                    // gives 0 instead of throwing.
                    projectInfo.NumberOfRecords = (double.TryParse(sifValue, out double converted)) ? (int)converted : 0;
                    break;
                case "TL":
                    projectInfo.TotalList = sifValue.Length == 0 ? 0 : Convert.ToDouble(sifValue);
                    break;
                case "TP":
                    projectInfo.TotalPurchase = sifValue.Length == 0 ? 0 : Convert.ToDouble(sifValue);
                    break;
                case "TS":
                    projectInfo.TotalSell = sifValue.Length == 0 ? 0 : Convert.ToDouble(sifValue);
                    break;
                case "LA":
                    projectInfo.Language = sifValue;
                    break;
                case "CU":
                    projectInfo.Currency = sifValue;
                    break;
                case "UM":
                    projectInfo.UnitOfMeasure = sifValue;
                    break;
                case "UV":
                    projectInfo.UnitOfVolume = sifValue;
                    break;
                case "UA":
                    projectInfo.UnitOfArea = sifValue;
                    break;
                case "UW":
                    projectInfo.UnitOfWeight = sifValue;
                    break;
            }
        }

        /// <summary>
        /// Used to handle the incoming SIF data for individual parts, for readability.
        /// </summary>
        private static void HandlePartInfoSIFKey(ref int itemIndex, string sifKey, string sifValue)
        {
            if (sifKey == null || sifValue == null) return;

            // Part keys before the first PN have no item to go into and are dropped.
            if (itemIndex < 0 && sifKey != "PN") return;

            ItemData item = null;
            // Every key except PN updates the most recently added part.
            if (sifKey != "PN")
                item = itemList[itemIndex];

            switch (sifKey)
            {
                case "PN":
                    // Example: the first PN moves itemIndex from -1 to 0 and gets LineNumber 1, so
                    // line numbers are 1-based.
                    itemIndex = itemIndex + 1;
                    ItemData new_item = new ItemData
                    {
                        PartNumber = sifValue,
                        LineNumber = itemIndex + 1
                    };
                    itemList.Add(new_item);

                    // Keeps the option and attribute lists the same length as itemList, so
                    // itemIndex addresses this part in all three.
                    partOptionList.Add(new List<OptionData>());
                    attributeDataList.Add(new List<AttributeData>());
                    break;
                case "PD":
                    item.PartDescription = sifValue;
                    break;
                case "PE":
                    // The first non-empty value wins. PE and, in a master SIF, ED both feed this
                    // field, so whichever comes first is kept.
                    if (string.IsNullOrEmpty(item.PartDescriptionExtended))
                        item.PartDescriptionExtended = Utilities.ReplaceCarriageReturn(sifValue, " ");
                    break;
                case "ED":
                    // SpecSif is set by a MASTER line earlier in the file. It sends ED to the
                    // extended description instead of the enterprise description.
                    if (SpecSif)
                    {
                        if (string.IsNullOrEmpty(item.PartDescriptionExtended))
                            item.PartDescriptionExtended = Utilities.ReplaceCarriageReturn(sifValue, " ");
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(item.EnterpriseDescription))
                            item.EnterpriseDescription = sifValue;
                    }
                    break;
                case "TG":
                    item.Tag1 = Utilities.ReplaceCarriageReturn(sifValue, " ");
                    break;
                case "GC":
                case "T2":
                    // GC, T2 and, outside a master SIF, CG all feed Tag2, and the first non-empty
                    // one is kept.
                    if (string.IsNullOrEmpty(item.Tag2))
                        item.Tag2 = Utilities.ReplaceCarriageReturn(sifValue, " ");
                    break;
                case "T3":
                    item.Tag3 = Utilities.ReplaceCarriageReturn(sifValue, " ");
                    break;
                case "T4":
                    item.Tag4 = Utilities.ReplaceCarriageReturn(sifValue, " ");
                    break;
                case "T5":
                    item.Tag5 = Utilities.ReplaceCarriageReturn(sifValue, " ");
                    break;
                case "CG":
                    if (SpecSif)
                    {
                        if (string.IsNullOrEmpty(item.GenericCode))
                            item.GenericCode = sifValue;
                    } 
                    else
                    {
                        if (string.IsNullOrEmpty(item.Tag2))
                            item.Tag2 = sifValue;
                    }
                    break;
                case "MC":
                    item.CatalogCode = sifValue;
                    break;
                case "QT":
                    item.Quantity = sifValue.Length == 0 ? 0 : Convert.ToDouble(sifValue);
                    break;
                case "WT":
                    item.Weight = sifValue.Length == 0 ? 0 : Convert.ToDouble(sifValue);
                    break;
                case "VO":
                    item.Volume = sifValue.Length == 0 ? 0 : Convert.ToDouble(sifValue);
                    break;
                case "PL":
                    item.ListPrice = sifValue.Length == 0 ? 0 : Convert.ToDouble(sifValue);
                    break;
                case "LL":
                    // Only the exact text "1" gives true.
                    item.ListPriceLocked = sifValue.Length == 0 ? false : sifValue == "1";
                    break;
                case "SP":
                    item.SellPrice = sifValue.Length == 0 ? 0 : Convert.ToDouble(sifValue);
                    break;
                case "BP":
                    item.PurchasePrice = sifValue.Length == 0 ? 0 : Convert.ToDouble(sifValue);
                    break;
                case "S-":
                    // Percent values are stored negated: "S-=10" gives -10. This matches the
                    // negative percentages InsertItemData derives for prices below list.
                    item.SellPercent = sifValue.Length == 0 ? 0 : -Convert.ToDouble(sifValue);
                    break;
                case "P%":
                    item.PurchasePercent = sifValue.Length == 0 ? 0 : -Convert.ToDouble(sifValue);
                    break;
                case "PZ":
                    item.PriceZone = Utilities.GetPriceZone(sifValue);
                    break;
                case "TA":
                    item.Taxable = sifValue == "1";
                    break;
                case "CM":
                    // Convert.ToInt32 throws on text such as "1.5", which aborts the whole
                    // collection.
                    item.Status = sifValue.Length == 0 ? 0 : Convert.ToInt32(sifValue);
                    break;
                case "IM":
                    item.ImageFileName = sifValue;
                    break;
                case "PC":
                    item.PartClass = sifValue;
                    break;
                case "TK":
                    item.TypePath = sifValue;
                    break;
                case "TC":
                    if (sifValue.Length == 0)
                        item.TocIndex = 0;
                    else
                    {
                        // A parsed long is narrowed to int. An unparsable value leaves TocIndex
                        // unchanged.
                        if (long.TryParse(sifValue, out long val))
                            item.TocIndex = (int)val;
                    }
                    break;
                case "MG":
                case "EC":
                    // MG and EC share EnterpriseCode, and the first non-empty value is kept.
                    if (string.IsNullOrEmpty(item.EnterpriseCode))
                        item.EnterpriseCode = sifValue;
                    break;
                case "DE":
                    // DE shares EnterpriseDescription with ED outside a master SIF, and whichever
                    // arrives first wins.
                    if (string.IsNullOrEmpty(item.EnterpriseDescription))
                        item.EnterpriseDescription = sifValue;
                    break;
                case "SN":
                    item.SpecialNumber = sifValue;
                    break;
                case "NE":
                    item.ReportNote = sifValue;
                    break;
                case "NL":
                    item.SifNote = sifValue;
                    break;
            }
        }

        /// <summary>
        /// Used to handle the incoming SIF data for part options, for readability.
        /// </summary>
        private static void HandlePartOptionsSIFKey(ref int itemIndex, ref int optionIndex, string sifKey, string sifValue)
        {
            if (sifKey == null || sifValue == null) return;

            // Together with the next line, this drops option keys that arrive before any PN.
            if (partOptionList.Count == 0) return;
            if (itemIndex < 0) return;

            // Decides whether this key starts a new option. If an option exists at optionIndex,
            // only ON starts one and other keys fill the existing option. If none exists, any
            // option key starts one. Trace: after PN, ON=A creates option 0, OD=x fills option 0,
            // and ON=B creates option 1. An OD with no option yet creates its own option without a
            // code.
            string testKey = "ON";
            if (!(partOptionList[itemIndex].Count > optionIndex))
                testKey = sifKey;

            if (partOptionList[itemIndex].Count == 0 && sifKey != testKey) return;

            OptionData option;
            if (sifKey != testKey)
            {
                option = partOptionList[itemIndex][optionIndex];
            }
            else
            {
                // PartID holds the 0-based part index for now. InsertOptionData replaces it with
                // the database ID.
                option = new OptionData() { PartID = itemIndex };
                // optionIndex now points at the new option, so later OD, OG, OL and PO lines fill
                // it.
                optionIndex = partOptionList[itemIndex].Count;
                partOptionList[itemIndex].Add(option);
            }

            switch (sifKey)
            {
                case "ON":
                    option.Code = sifValue;
                    break;
                case "OD":
                    option.Description = sifValue;
                    break;
                case "OG":
                    option.Prompt = sifValue;
                    break;
                case "OL":
                    option.Price = sifValue.Length == 0 ? 0 : Convert.ToDouble(sifValue);
                    break;
                case "PO":
                    option.OptionTableReference = sifValue;
                    break;
            }
        }

        /// <summary>
        /// Used to handle the incoming SIF data for part attributes, for readability.
        /// </summary>
        private static void HandlePartAttributesSIFKey(ref int itemIndex, ref int attributeIndex, string sifKey, string sifValue)
        {
            if (sifKey == null || sifValue == null) return;

            if (attributeDataList.Count == 0) return;
            if (itemIndex < 0) return;
            // AD needs an existing attribute at attributeIndex. An AD before any AN for the
            // current part is dropped.
            if (attributeDataList[itemIndex].Count <= attributeIndex && sifKey != "AN") return;

            switch (sifKey)
            {
                case "AN":
                    // PartId is the 0-based part index until InsertAttributeData sets the database
                    // ID.
                    AttributeData attribute = new AttributeData
                    {
                        Note = sifValue,
                        PartId = itemIndex
                    };
                    // attributeIndex follows the newest AN, so each AD describes the AN before it,
                    // and a second AD overwrites the first.
                    attributeIndex = attributeDataList[itemIndex].Count;
                    attributeDataList[itemIndex].Add(attribute);
                    break;
                case "AD":
                    attributeDataList[itemIndex][attributeIndex].Description = sifValue;
                    break;
            }
        }

        #endregion

        #region Insert

        /// <summary>
        /// Method handles the inserting of Project Information to the database,
        /// and output of the data to the logger. Also catches if the insert was
        /// successful, and returns that in a bool.
        /// </summary>
        /// <returns>
        /// If the insert was successful
        /// </returns>
        private static bool InsertProjectInfo(Database pmxDatabase, ProjectInformation projectInfo, ref long projectID)
        {
            bool success;

            try
            {
                if (projectInfo != null)
                {
                    projectID = pmxDatabase.InsertProject(projectInfo);
                    // A negative ID from InsertProject counts as failure. projectID is written
                    // through ref either way.
                    success = projectID >= 0;
                }
                else
                {
                    logger.Info("Project info is null.");
                    success = false;
                }
            }
            catch (Exception exception)
            {
                logger.Info($"EXCEPTION: {exception}");
                success = false;
            }

            if (success)
            {
                // Logs the returned project ID, not a count of rows.
                logger.Info($"Completed {projectID} Project Information updates.");
            }
            else
            {
                logger.Info($"Failed to insert project info!");
            }

            return success;
        }

        /// <summary>
        /// Method handles the inserting of Item Data to the database,
        /// and output of the data to the logger. Also catches if the insert was
        /// successful, and if it doesn't return that in a bool.
        /// </summary>
        /// <returns>
        /// If the insert fails.
        /// </returns>
        private static bool InsertItemData(Database pmxDatabase, int projectID)
        {
            bool success = true;
            bool pictureSuccess = true;

            try
            {
                foreach (ItemData item in itemList)
                {
                    // If the item is $0, make sure percentages don't show up in PMX.
                    if (item.ListPrice == 0)
                    {
                        item.PurchasePercent = 0;
                        item.SellPercent = 0;
                    }
                    else
                    {
                        // A percentage is derived only when the file gave none. Example: list 200
                        // and purchase 150 give (150-200)/200*100 = -25.
                        if (item.PurchasePercent == 0 && item.PurchasePrice != 0 && item.PurchasePrice != item.ListPrice)
                            item.PurchasePercent = ((item.PurchasePrice - item.ListPrice) / item.ListPrice) * 100;

                        if (item.SellPercent == 0 && item.SellPrice != 0 && item.SellPrice != item.ListPrice)
                            item.SellPercent = ((item.SellPrice - item.ListPrice) / item.ListPrice) * 100;
                    }

                    // Example: quantity 3 at list 200 gives an extended list price of 600.
                    item.ListPriceExtended = item.Quantity * item.ListPrice;
                    item.PurchasePriceExtended = item.Quantity * item.PurchasePrice;
                    item.SellPriceExtended = item.Quantity * item.SellPrice;
                    item.ProjectID = projectID;

                    // InsertPictureData, InsertOptionData and InsertAttributeData read the ID
                    // assigned here through ID.Value.
                    item.ID = pmxDatabase.InsertItemData(item);
                    // A failed item does not stop the loop. Its picture is still attempted, and
                    // the remaining items are still inserted.
                    success &= item.ID >= 0;

                    // Handle the inserting of any picture data if item needs it
                    pictureSuccess &= InsertPictureData(pmxDatabase, item);
                }
            }
            catch (Exception exception)
            {
                // An exception stops the loop, so later items get no database ID and are not
                // inserted.
                logger.Info($"EXCEPTION: {exception}");
                success = false;
            }

            bool successfulInsertion = success && pictureSuccess;

            if (!successfulInsertion)
            {
                // A picture-only failure is logged by InsertPictureData, not here, but it still
                // makes the result false.
                if (!success)
                    logger.Info($"Failed to insert item data!");
            }
            else
            {
                logger.Info($"Completed {itemList.Count} Item Insertions");
            }

            return successfulInsertion;
        }

        /// <summary>
        /// Reads the item's image file, if it exists, and stores its bytes under the item's
        /// database ID. A missing file, including a null or empty name, only produces a warning and
        /// counts as success.
        /// </summary>
        private static bool InsertPictureData(
            Database pmxDatabase,
            ItemData item)
        {
            bool success;

            try
            {
                string filepath = item.ImageFileName;

                if (File.Exists(filepath))
                {
                    using Image image = Utilities.GetImageFromFileNonLocking(filepath);
                    byte[] pictureData = Utilities.ImageToByteArray(image);

                    PictureData pictures = new PictureData
                    {
                        PartID = item.ID.Value,
                        Name = Path.GetFileName(filepath),
                        FilePath = filepath,
                        Picture = pictureData,
                        CatalogCode = item.CatalogCode
                    };

                    int rowsEffected = pmxDatabase.InsertPictureData(pictures, false);
                    // A negative row count from InsertPictureData counts as failure.
                    success = rowsEffected >= 0;
                }
                else
                {
                    success = true;
                    logger.Info($"WARNING PICTURE DATA: Image file does not exist {filepath}");
                }
            }
            catch (Exception exception)
            {
                logger.Info($"EXCEPTION: {exception}");

                success = false;
            }

            if (!success)
            {
                logger.Info($"Failed to insert picture data!");
            }

            return success;
        }   

        /// <summary>
        /// Method handles the inserting of Option Data to the database,
        /// and output of the data to the logger. Also catches if the insert was
        /// successful, and if it doesn't return that in a bool.
        /// </summary>
        /// <returns>
        /// If the insert fails.
        /// </returns>
        private static bool InsertOptionData(Database pmxDatabase)
        {
            bool success = true;

            try
            {
                int optionInsert;

                for (int i = 0; i < partOptionList.Count(); ++i)
                {
                    List<OptionData> options = partOptionList[i];

                    foreach (OptionData option in options)
                    {
                        // Index i matches itemList because both lists grew on the same PN line.
                        // This relies on InsertItemData having set the ID first.
                        option.PartID = itemList[i].ID.Value;
                        optionInsert = pmxDatabase.InsertPartOptions(option);
                        // A negative result marks failure, but the remaining options are still
                        // inserted.
                        success &= optionInsert >= 0;
                    }
                }
            }
            catch (Exception exception)
            {
                logger.Info($"EXCEPTION: {exception}");
                success = false;
            }

            if (!success)
            {
                logger.Info($"Failed to insert option data!");
            }
            else
            {
                logger.Info($"Completed option insertions");
            }

            return success;
        }

        /// <summary>
        /// Method handles the inserting of Attribute Data to the database,
        /// and output of the data to the logger. Also catches if the insert was
        /// successful, and if it doesn't return that in a bool.
        /// </summary>
        /// <returns>
        /// If the insert fails.
        /// </returns>
        private static bool InsertAttributeData(Database pmxDatabase)
        {
            bool success = true;

            try
            {
                int attributeInsert;

                for (int i = 0; i < attributeDataList.Count; ++i)
                {
                    List<AttributeData> attributes = attributeDataList[i];

                    foreach (var attribute in attributes)
                    {
                        // Same pairing by index as for options, overwriting the 0-based part index
                        // stored during parsing.
                        attribute.PartId = itemList[i].ID.Value;
                        attributeInsert = pmxDatabase.InsertAtttributeData(attribute);
                        success &= attributeInsert >= 0;
                    }
                }
            }
            catch (Exception exception)
            {
                logger.Info($"EXCEPTION: {exception}");
                success = false;
            }

            if (!success)
            {
                logger.Info($"Failed to insert attribute data!");
            }
            else
            {
                logger.Info($"Completed attribute insertions");
            }

            return success;
        }

        #endregion
        // Testing
        public static void CollectSIFValuesToTestLists(
            string sifPath,
            out List<ItemData> callerItemList,
            out List<OptionData>[] callerPartOptionList,
            out List<AttributeData>[] callerAttributeDataList)
        {
            InitExporter();
            // The parse result and project info are discarded, so the caller sees whatever the
            // lists hold, even after a failed parse.
            CollectSIFValues(out _, sifPath, true);

            // Only the outer containers are copied, and the items and inner lists are shared
            // objects. The copies outlive the next InitExporter, because that clears only the
            // outer static lists.
            callerItemList = new List<ItemData>(itemList);
            callerPartOptionList = new List<OptionData>[partOptionList.Count];
            callerAttributeDataList = new List<AttributeData>[attributeDataList.Count];

            partOptionList.CopyTo(callerPartOptionList);
            attributeDataList.CopyTo(callerAttributeDataList);
        }

        #region These are for tests

        /// <summary>
        /// Creates the list on first use. InitExporter clears it but never sets it back to null.
        /// </summary>
        private static void TestTrackPartInfoSIFKey(string sifKey, string sifValue)
        {
            TestItemKeyVals ??= new List<KeyValuePair<string, string>>();
            TestItemKeyVals.Add(new KeyValuePair<string, string>(sifKey, sifValue));
        }

        private static void TestTrackPartAttributesSIFKey(string sifKey, string sifValue)
        {
            TestAttributeKeyVals ??= new List<KeyValuePair<string, string>>();
            TestAttributeKeyVals.Add(new KeyValuePair<string, string>(sifKey, sifValue));
        }

        private static void TestTrackPartOptionsSIFKey(string sifKey, string sifValue)
        {
            TestOptionKeyVals ??= new List<KeyValuePair<string, string>>();
            TestOptionKeyVals.Add(new KeyValuePair<string, string>(sifKey, sifValue));
        }

        #endregion
    }
}
