/*
 * Writes catalog product data onto drawing objects as XData under the registered application name
 * "XData", and reads it back. Each writer first makes sure that name is in the RegAppTable through
 * AddRegAppTableRecordName. It then builds a ResultBuffer with the 1001 app-name entry first,
 * followed by 1000 string entries in one of three fixed layouts: 32 entries from SetXData, 10 from
 * SetXDataCPC and 12 from SetXDataMultiGraph. GetXData(ResultBuffer) tells the layouts apart only
 * by entry count and copies fields by position into static properties, so those properties are
 * shared state left behind by the last matching read. The parameterless GetXData prompts for an
 * entity and prints its XData to the command line.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using psCommon;
using System;
using System.Linq;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace prideRa
{
    class xData
    {
        /// <summary>
        /// Static results of GetXData(ResultBuffer); they keep the values of the last matching read
        /// until another read overwrites them.
        /// </summary>
        public static string partNumber { get; set; }
        public static string manufactureCode { get; set; }
        public static string enterpriseCode { get; set; }
        public static string blockname3D { get; set; }
        public static string blockname2D { get; set; }
        /// <summary>
        /// Filled only from the 12-entry layout, holding the 2D and 3D offset strings stored at
        /// positions 10 and 11.
        /// </summary>
        public static string blockmgCoordinates3D { get; set; }
        public static string blockmgCoordinates2D { get; set; }
        /// <summary>
        /// Filled only from the 13-entry layout, with the string values of positions 1 to 11.
        /// </summary>
        public static string[] XdataValue { get; set; }

        /// <summary>
        /// Asks the user to pick one entity and writes every XData value to the command line with a
        /// running index starting at 0. Returns with no output if the pick is cancelled. The
        /// transaction is never committed because the entity is only read.
        /// </summary>
        public static void GetXData()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = acDoc.Editor;

            // Have the user select an entity
            PromptEntityOptions peo1 = new PromptEntityOptions("\nSelect entity: ");
            PromptEntityResult per = ed.GetEntity(peo1);
            if (per.Status != PromptStatus.OK)
                return;
            Transaction tr = acDoc.TransactionManager.StartTransaction();
            using (tr)
            {
                // Open the entity for read
                DBObject obj =
                  tr.GetObject(per.ObjectId, OpenMode.ForRead);
                // Get the XData attached
                ResultBuffer rb = obj.XData;
                // XData is null when the object carries no XData from any application at all.
                if (rb == null)
                    ed.WriteMessage("\nEntity does not have XData attached.\n");
                else
                {
                    int idx = 0;
                    foreach (TypedValue tv in rb)
                        ed.WriteMessage(
                          "\n {0} {2}\n",
                          idx++,
                          tv.TypeCode,
                          tv.Value
                        );

                    rb.Dispose();
                }
            }
        }

        /// <summary>
        /// Writes the 32-entry catalog layout to obj from the part held in insertPn plus price
        /// fields looked up for it. obj must already be open for write. insertPn.crossRefValues
        /// needs at least 18 entries, because indexes up to 17 are read.
        /// </summary>
        public static void SetXData(DBObject obj)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = acDoc.Editor;
            Transaction tr = acDoc.TransactionManager.StartTransaction();

            using (tr)
            {
                // Add the registered application name into the regapp table.                              
                AddRegAppTableRecordName("XData");
                // The price lookup is handed this new temp file path, and every PD=, PE=, EC= and
                // similar field below is read back from the same path by its key prefix. The
                // lookup must therefore run before the buffer is built.
                string af = System.IO.Path.GetTempFileName();
                // Picks the 64-bit or 32-bit reader by the operating system; both receive the same
                // arguments.
                if (Common.Windows.Is64BitOperatingSystem)
                {
                    psAcCommon.CatalogReader64.PriceLine(insertPn.fPartNum, insertPn.fCatalogCode, "", af);
                }
                else
                {
                    psAcCommon.CatalogReader32.PriceLine(insertPn.fPartNum, insertPn.fCatalogCode, "", af);
                }

                // GetXData(ResultBuffer) reads this buffer by position, so entries must not be
                // reordered, added or removed; the trailing numbers are field labels, not
                // positions. Counting the 1001 entry as position 0, fPartNum sits at position 3,
                // the EC= value at 19 and the MC= value at 20. The reader takes these as
                // partNumber, enterpriseCode and manufactureCode.
                ResultBuffer rb = new ResultBuffer(
                        new TypedValue((int)DxfCode.ExtendedDataRegAppName, "XData"),  //this is a standard enterpise identifier, must have this metadata to assiogm propert for part RFQ and caulcualting price
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[2]), //2 : enterprise                                        
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[3]),//3 : CATALOG_CODE
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.fPartNum),//4 : NODE_NAME (part number)
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[5]),//5 : deliverable
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[6]),//6 : fgold
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[7]),//7 : land
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[8]),//8 : dgold
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[9]),//9 : price_type
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[10]),//10 : SAP_VERSION
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[11]), //11: MFC_CODE
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[13]),//13 : leadcode
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[14]),//14 : ifm
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[15]),//15 : plmkey
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[16]),//16 : leg_nbr
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[17]),//17 : model
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "PD=")),  //18 : PD
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "PE=")),  //19 : PE
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "ED=")),//20 : ED
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "EC=")),//21 : EC
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "MC=")),//22 : MG
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "DE=")),//23 : DE
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, insertPn.crossRefValues[12]),//24 : data field 1 ( item number value)
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "WT=")),//25 : paw
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "VO=")),//26 : paf
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "PL=")),//27 : PL
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "MD=")),//28 : MD
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "PZ=")),//29 : PZ
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "IM=")),//30 : CS
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "PC=")),//31 : PC USE FALLBACK PRICE
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "CG=")),//32 : CG standard cost
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, psAcCommon.CatalogReader.readCatalogReaderTempFile(af, "TC="))//33 ; TC      
                        );

                System.IO.File.Delete(af);
                // Assigning XData replaces what this application name held on obj before; the
                // buffer is disposed once it has been assigned.
                obj.XData = rb;
                rb.Dispose();
                                
                tr.Commit();
            }
        }

        /// <summary>
        /// Writes the 10-entry layout from static fields of Convert2DTo3D: enterprise, part number,
        /// 2D and 3D symbol names, catalog code, options, quantity, position and rotation.
        /// GetXData(ResultBuffer) recognises it by its count of 10 and reads positions 1 to 5.
        /// </summary>
        public static void SetXDataCPC(DBObject obj)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = acDoc.Editor;
            Transaction tr = acDoc.TransactionManager.StartTransaction();

            using (tr)
            {
                // Add the registered application name into the regapp table.                              
                AddRegAppTableRecordName("XData");

                ResultBuffer rb = new ResultBuffer(
                        new TypedValue((int)DxfCode.ExtendedDataRegAppName, "XData"),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, Convert2DTo3D._enterpriseCode),//2: Enterprise from catalog ID name string
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, Convert2DTo3D._partNumber), //NODE_TEXT represents the part number
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, Convert2DTo3D._symbol2D), // 2D symbol name,
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, Convert2DTo3D._symbol3D), // 3D symbol name,
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, Convert2DTo3D._catalogCode),  // CATALOG_CODE represents MFC_TEXT not CATALOG_TEXT anymore //MFC_CODE is tied to the NODE_XML,
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, Convert2DTo3D._options), // Options,
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, Convert2DTo3D._quantity),   // Quantity
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, Convert2DTo3D.positionBlock),   // Position
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, Convert2DTo3D.rotationBlock)
                        );
                obj.XData = rb;
                rb.Dispose();
                
                tr.Commit();
            }
            
        }
        /// <summary>
        /// Writes the 12-entry multi-graphic layout from ReadXML.blockInfoXML. Both branches store
        /// the same fields in the same order and differ only in the 3D symbol and 3D offset
        /// entries.
        /// </summary>
        public static void SetXDataMultiGraph(DBObject obj)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = acDoc.Editor;
            Transaction tr = acDoc.TransactionManager.StartTransaction();
            using (tr)
            {
                // Add the registered application name into the regapp table.                              
                AddRegAppTableRecordName("XData");
                

                ResultBuffer rb = null;
                // Takes the first branch when the manufacturer name equals the literal shown or
                // the first comma-separated MultiGraphicInformationMGType value is "2"; an MGType
                // of "2,1", for example, yields "2". That branch joins
                // MultiGraphicInformationDrawing3D and PartDrawing3D with "|" and appends
                // "|0;0;0;0" to the 3D offset, so both 3D entries hold two "|"-separated parts.
                if (ReadXML.blockInfoXML.ManufacturerName == "HON" || ReadXML.blockInfoXML.MultiGraphicInformationMGType.Split(',')[0] == "2")
                {
                    rb = new ResultBuffer(
                            new TypedValue((int)DxfCode.ExtendedDataRegAppName, "XData"),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.ManufacturerId),          //2: Enterprise from catalog ID name string
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.ManufacturerCode),        // CATALOG_CODE represents MFC_TEXT not CATALOG_TEXT anymore //MFC_CODE is tied to the NODE_XML,
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.ManufacturerName),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.CatalogId),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.CatalogCode),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.PartName),                  //NODE_TEXT represents the part number
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.CatalogDescription),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.MultiGraphicInformationDrawing2D),                  // 2D symbol name,
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.MultiGraphicInformationDrawing3D+ "|" +  ReadXML.blockInfoXML.PartDrawing3D),                 // 3D symbol name, only the value where the graphic type = 2, value after| is always the graphic in that value
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.MultiGraphicInformationDrawing2DOffset),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.MultiGraphicInformationDrawing3DOffset + "|0;0;0;0")
                            );
                }
                else {
                    rb = new ResultBuffer(
                            new TypedValue((int)DxfCode.ExtendedDataRegAppName, "XData"),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.ManufacturerId),          //2: Enterprise from catalog ID name string
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.ManufacturerCode),        // CATALOG_CODE represents MFC_TEXT not CATALOG_TEXT anymore //MFC_CODE is tied to the NODE_XML,
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.ManufacturerName),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.CatalogId),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.CatalogCode),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.PartName),                  //NODE_TEXT represents the part number
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.CatalogDescription),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.MultiGraphicInformationDrawing2D),                  // 2D symbol name,
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.MultiGraphicInformationDrawing3D),                 // 3D symbol name, 
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.MultiGraphicInformationDrawing2DOffset),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, ReadXML.blockInfoXML.MultiGraphicInformationDrawing3DOffset)
                             );
                }
                obj.XData = rb;
                rb.Dispose();

                tr.Commit();
            }
        }

        /// <summary>
        /// Ensures regAppName exists in the drawing's RegAppTable, which AutoCAD requires before
        /// XData under that name can be stored. Runs and commits its own transaction, which nests
        /// inside the caller's when called from a writer. For a name that is already present it
        /// changes nothing.
        /// </summary>
        public static void AddRegAppTableRecordName(string regAppName)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = acDoc.Editor;
            Database acCurDb = acDoc.Database;

            // Start a transaction
            using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
            {
                RegAppTable acRegAppTbl;
                acRegAppTbl =
                    acTrans.GetObject(acCurDb.RegAppTableId,
                                        OpenMode.ForRead) as RegAppTable;

                // Check to see if the registered application name
                // is already loaded. If it is not loaded, load it.
                if (acRegAppTbl.Has(regAppName) == false)
                {
                    // The table was opened for read to test Has; it must be upgraded to write
                    // before Add.
                    acRegAppTbl.UpgradeOpen();

                    RegAppTableRecord acRegAppTblRec;
                    acRegAppTblRec = new RegAppTableRecord();
                    acRegAppTblRec.Name = regAppName;

                    acRegAppTbl.Add(acRegAppTblRec);
                    // Registers the new record with the transaction so it is committed or
                    // discarded together with it.
                    acTrans.AddNewlyCreatedDBObject(acRegAppTblRec, true);
                }

                acTrans.Commit();
            }
        }
        public static void SetXDataForSIF(DBObject obj)
        {
        }
        /// <summary>
        /// Classifies a raw XData buffer by entry count and copies fields by position into the
        /// static properties. Counts of 32, 10 and 12 match the buffers built by SetXData,
        /// SetXDataCPC and SetXDataMultiGraph, counting the 1001 entry at position 0. Returns false
        /// only for a 13-entry buffer. Any other count returns true without touching the
        /// properties, so they keep values from an earlier read.
        /// </summary>
        public static bool GetXData(ResultBuffer resbuf)
        {
            TypedValue[] arraylist = resbuf.AsArray();
            // SetXData layout: positions 1 and 2 come from crossRefValues[2] and [3], position 3
            // is the part number, and positions 19 and 20 hold the EC= and MC= values.
            if (arraylist.Length == 32)
            {
                manufactureCode = arraylist[20].Value.ToString();
                enterpriseCode = arraylist[19].Value.ToString();
                partNumber = arraylist[3].Value.ToString();
                blockname2D = arraylist[1].Value.ToString();
                blockname3D = arraylist[2].Value.ToString();
                return true;
            }
            else if (arraylist.Length == 10)
            {

                // SetXDataCPC layout: the catalog code at position 5 becomes manufactureCode, and
                // the symbol names sit at positions 3 and 4.
                partNumber = arraylist[2].Value.ToString();
                enterpriseCode = arraylist[1].Value.ToString();
                manufactureCode = arraylist[5].Value.ToString();
                blockname2D = arraylist[3].Value.ToString();
                blockname3D = arraylist[4].Value.ToString();
                return true;
            }
            else if (arraylist.Length == 12)
            {

                // SetXDataMultiGraph layout: PartName at 6, ManufacturerCode at 2 as
                // enterpriseCode, CatalogCode at 5 as manufactureCode, and the offset strings at
                // 10 and 11.
                partNumber = arraylist[6].Value.ToString();
                enterpriseCode = arraylist[2].Value.ToString();
                manufactureCode = arraylist[5].Value.ToString();
                blockname2D = arraylist[8].Value.ToString();
                blockname3D = arraylist[9].Value.ToString();
                blockmgCoordinates2D = arraylist[10].Value.ToString();
                blockmgCoordinates3D = arraylist[11].Value.ToString();
                return true;
            }
            else if (arraylist.Length == 13)
            {
                // Copies positions 1 to 11 as strings, leaving out position 0 (the application
                // name) and position 12. This is the only layout that returns false.
                XdataValue = new string[11];
                partNumber = arraylist[1].Value.ToString();
                for (int i = 0; i < 11; i++)
                {
                    XdataValue[i] = arraylist[i + 1].Value.ToString();
                }
                return false;
            }
            else
                return true;

        }

    }
}
