/*
 * Turns AutoCAD block references that carry attributes into psSymbol records, and gathers them
 * from a user selection, from Model Space of the active drawing, or from Model Space of a DWG file
 * read from disk. psSymbol only holds data, and getPsSymbolMethods fills it. getPsSymbol opens its
 * own transaction and adds catalog data from PriceLine.GetPL. getPsSymbol_Lite reads inside the
 * caller's transaction and skips the catalog lookup. Collection methods grow their result arrays
 * one element at a time through Common.Methods.ResizeArray, and the one-of-each methods keep only
 * the first symbol seen for each part number.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using System.Drawing;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.GraphicsInterface;
using Common;
using blockTools;
using psCommon;
using selectionSetTools;

namespace psAcCommon
{
    // Public class dascribing a ProjectSymbol consisting of properties and methods
    // Properties describe a ProjectSymbol found in Model Space or inserted programmatically
    // Methods contains a combination of methods to determine if a selected geometric entity is a ProjectSymbol
    
    public class psSymbol
    {
        // Public class properties of a ProjectSymbol
        public ObjectId id
        {
            // Copied from the block reference; it stays ObjectId.Null when the entity is not an
            // attributed block reference, and the collection methods drop records in that state.
            get;
            set;
        }

        /// <summary>
        /// Name of the inserted block as BlockReference.Name reports it. It is left null for
        /// entities that are not attributed block references, and several collection methods filter
        /// on it.
        /// </summary>
        public string blockName
        {
            get;
            set;
        }

        /// <summary>
        /// Set by psSymbolMethods.isPanelBuilder from the already filled record. When true,
        /// symbol2d and symbol3d are derived from the block name and part number.
        /// </summary>
        public bool isPanelBuilder
        {
            get;
            set;
        }

        /// <summary>
        /// Derived from the other three classification flags, so it is assigned after them.
        /// </summary>
        public bool isSymbol2d
        {
            get;
            set;
        }

        /// <summary>
        /// When true, symbol2d is taken from the 2D name returned by get2dAnd3dBlockNames, provided
        /// both the 2D and the 3D names are valid.
        /// </summary>
        public bool isSymbol2d3d
        {
            get;
            set;
        }

        public bool isSymbol3d
        {
            get;
            set;
        }

        /// <summary>
        /// For a panel builder, this is the block name without its first three characters. For a 2D
        /// symbol it is the full block name, and for a 2D3D symbol it is the 2D block name looked
        /// up from the reference.
        /// </summary>
        public string symbol2d
        {
            get;
            set;
        }

        /// <summary>
        /// Set only for panel builders, as the part number followed by "-3"; part "P100" gives
        /// "P100-3".
        /// </summary>
        public string symbol3d
        {
            get;
            set;
        }

        /// <summary>
        /// Copied from BlockReference.Rotation, which AutoCAD gives in radians.
        /// </summary>
        public double rotation
        {
            get;
            set;
        }

        /// <summary>
        /// Copied from BlockReference.ScaleFactors.
        /// </summary>
        public Scale3d scale
        {
            get;
            set;
        }

        /// <summary>
        /// Copied from BlockReference.Position, the insertion point.
        /// </summary>
        public Point3d position
        {
            get;
            set;
        }

        /// <summary>
        /// Read from the block's attributes. It is the key for the catalog lookup, for filtering in
        /// getAllSpecificPsBlockReferencesInModelSpace, and for de-duplication in the one-of-each
        /// methods.
        /// </summary>
        public string partNumber
        {
            get;
            set;
        }

        /// <summary>
        /// When non-empty, getPsSymbol uses it to look up enterpriseName.
        /// </summary>
        public string enterpriseCode
        {
            get;
            set;
        }

        /// <summary>
        /// GetPL queries the catalog only when both this and partNumber are non-empty.
        /// </summary>
        public string catalogCode
        {
            get;
            set;
        }

        public string quantity
        {
            get;
            set;
        }

        /// <summary>
        /// Raw option attribute text; GetPL strips its prefixes and converts its backslashes before
        /// the lookup.
        /// </summary>
        public string options
        {
            get;
            set;
        }

        public string description
        {
            get;
            set;
        }

        public string tag1
        {
            get;
            set;
        }

        public string tag2
        {
            get;
            set;
        }

        public string tag3
        {
            get;
            set;
        }

        public string tag4
        {
            get;
            set;
        }

        public string tag5
        {
            get;
            set;
        }


        /// <summary>
        /// The iText and conn readers take only the tag/value table, without the boolean that the
        /// part, code and tag readers receive.
        /// </summary>
        public string iText1
        {
            get;
            set;
        }

        public string iText2
        {
            get;
            set;
        }

        public string iText3
        {
            get;
            set;
        }


        public string iText4
        {
            get;
            set;
        }

        public string iText5
        {
            get;
            set;
        }

        public string iText6
        {
            get;
            set;
        }


        public string conn1
        {
            get;
            set;
        }

        public string conn2
        {
            get;
            set;
        }
        public string conn3
        {
            get;
            set;
        }

        public string conn4
        {
            get;
            set;
        }

        /// <summary>
        /// Looked up from enterpriseCode only in getPsSymbol and only when the code is non-empty;
        /// otherwise it stays null.
        /// </summary>
        public string enterpriseName
        {
            get;
            set;
        }

        public int enterpriseCodeIndex
        {
            get;
            set;
        }

        public bool enterpriseCodeSet
        {
            get;
            set;
        }

        public string catalogName
        {
            get;
            set;
        }

        /// <summary>
        /// This and the three fields after it, plus genericCode, are filled only by getPsSymbol
        /// from GetPL rows 0 to 4 (PD, PL, WT, VO, CG), and only when the returned text is
        /// non-empty. The Lite methods leave them null.
        /// </summary>
        public string partDescription
        {
            get;
            set;
        }
        
        public string listPrice
        {
            get;
            set;
        }

        public string weight
        {
            get;
            set;
        }

        public string volume
        {
            get;
            set;
        }

        public string genericCode
        {
            get;
            set;
        }

        /// <summary>
        /// GetPL row 5, holding groups of four strings in the order ON, OD, OG, OL, so group k
        /// starts at index 4k. With no groups it is one empty string.
        /// </summary>
        public string[] detailedOptions
        {
            get;
            set;
        }

        public Bitmap previewIcon
        {
            get;
            set;
        }
    }

    //-----------------------------------


    
    // Public class of methods associated with the ProjectSymbol
    public class getPsSymbolMethods
    {
        /// <summary>
        /// Ids from the most recent selectPsSymbol call that returned a selection set, kept in a
        /// static field shared by all callers.
        /// </summary>
        public static ObjectId[] blockName;
        #region getPsSymbol
        // Public Method getPsSymbol
        // Get a ProjectSymbol (create an instance of a ProjectSymbol) for insertion into AutoCAD
        // Parameters: ObjectId of Inserted ProjectSymbol
        // Return: psSymbol instance
        public static psSymbol getPsSymbol(ObjectId id, Autodesk.AutoCAD.DatabaseServices.Database db)
        {
            // Forwards with createBlockIcon set to true.
            return getPsSymbol(id, db, true);
        }

        /// <summary>
        /// A null id returns null. Any other id returns a psSymbol, which stays empty (null id and
        /// block name) when the object is not a BlockReference or has no attributes, because the
        /// failing cast is swallowed by the catch below.
        /// </summary>
        public static psSymbol getPsSymbol(ObjectId id, Autodesk.AutoCAD.DatabaseServices.Database db, Boolean createBlockIcon)
        {
            if (!(id.IsNull))
            {
                Autodesk.AutoCAD.DatabaseServices.Database acDb;
                // A null database means the active document's database.
                if (db == null)
                {
                    acDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
                }
                else
                {
                    acDb = db;
                }

                psSymbol thePsBlockRef = new psSymbol();

                // The transaction is only read from and is disposed without Commit. When the
                // caller already has a transaction open on the same database, this one is nested
                // inside it.
                using (var acTrans = acDb.TransactionManager.StartTransaction())
                {
                    try
                    {
                        // The explicit cast throws for any entity that is not a block reference,
                        // such as a line, and the catch turns that into an empty record.
                        var acBlkRef = (BlockReference)acTrans.GetObject(id, OpenMode.ForRead);
                        if ((acBlkRef != null))
                        {
                            // A block reference without attributes leaves the record empty, so
                            // callers can recognise it by its null id.
                            if ((acBlkRef.AttributeCollection.Count > 0))
                            {
                                thePsBlockRef.blockName = acBlkRef.Name;
                                thePsBlockRef.id = acBlkRef.Id;
                                thePsBlockRef.rotation = acBlkRef.Rotation;
                                thePsBlockRef.scale = acBlkRef.ScaleFactors;
                                thePsBlockRef.position = acBlkRef.Position;

                                // Get a list of attribute tags and respective values
                                string[,] attTagsAndValues = blockTools.Methods.getAllAttributeTagsAndValues(acBlkRef, acDb);

                                // Here every part, code, quantity, option, description and tag
                                // reader gets true as its second argument. getPsSymbol_Lite passes
                                // false to all of these except part number and catalog code.
                                thePsBlockRef.partNumber = psAcCommon.Methods.getPartNumAttributeValue(attTagsAndValues, true);
                                thePsBlockRef.enterpriseCode = psAcCommon.Methods.getEnterpriseCodeAttributeValue(attTagsAndValues, true);
                                thePsBlockRef.catalogCode = psAcCommon.Methods.getCatalogCodeAttributeValue(attTagsAndValues, true);
                                thePsBlockRef.quantity = psAcCommon.Methods.getQtyAttributeValue(attTagsAndValues, true);
                                thePsBlockRef.options = psAcCommon.Methods.getOptionsAttributeValue(attTagsAndValues, true);
                                thePsBlockRef.description = psAcCommon.Methods.getDescripAttributeValue(attTagsAndValues, true);
                                thePsBlockRef.tag1 = psAcCommon.Methods.getTag1AttributeValue(attTagsAndValues, true);
                                thePsBlockRef.tag2 = psAcCommon.Methods.getTag2AttributeValue(attTagsAndValues, true);
                                thePsBlockRef.tag3 = psAcCommon.Methods.getTag3AttributeValue(attTagsAndValues, true);
                                thePsBlockRef.tag4 = psAcCommon.Methods.getTag4AttributeValue(attTagsAndValues, true);
                                thePsBlockRef.tag5 = psAcCommon.Methods.getTag5AttributeValue(attTagsAndValues, true);
                                thePsBlockRef.iText1 = psAcCommon.Methods.getIText1AttributeValue(attTagsAndValues);
                                thePsBlockRef.iText2 = psAcCommon.Methods.getIText2AttributeValue(attTagsAndValues);
                                thePsBlockRef.iText3 = psAcCommon.Methods.getIText3AttributeValue(attTagsAndValues);
                                thePsBlockRef.iText4 = psAcCommon.Methods.getIText4AttributeValue(attTagsAndValues);
                                thePsBlockRef.iText5 = psAcCommon.Methods.getIText5AttributeValue(attTagsAndValues);
                                thePsBlockRef.iText6 = psAcCommon.Methods.getIText6AttributeValue(attTagsAndValues);
                                thePsBlockRef.conn1 = psAcCommon.Methods.getConn1AttributeValue(attTagsAndValues);
                                thePsBlockRef.conn2 = psAcCommon.Methods.getConn2AttributeValue(attTagsAndValues);
                                thePsBlockRef.conn3 = psAcCommon.Methods.getConn3AttributeValue(attTagsAndValues);
                                thePsBlockRef.conn4 = psAcCommon.Methods.getConn4AttributeValue(attTagsAndValues);

                                if (!string.IsNullOrEmpty(thePsBlockRef.enterpriseCode))
                                {
                                    // Skipped for an empty code, leaving enterpriseName null.
                                    thePsBlockRef.enterpriseName = psCommon.Methods.getPsEnterpriseName(thePsBlockRef.enterpriseCode);
                                }

                                thePsBlockRef.enterpriseCodeSet = thePsBlockRef.enterpriseName == psCommon.Methods.getPsActiveEnterpriseName();
                                thePsBlockRef.enterpriseCodeSet = true;

                                if (thePsBlockRef.enterpriseCodeSet)
                                {
                                    // One catalog lookup per symbol, each going through its own
                                    // temporary file.
                                    string[][] thePriceLine = PriceLine.GetPL(thePsBlockRef.partNumber, thePsBlockRef.catalogCode, thePsBlockRef.options);

                                    // Only non-empty results are copied, so a part the catalog
                                    // does not return leaves these properties null rather than
                                    // empty.
                                    if (!string.IsNullOrEmpty(thePriceLine[0][0]))
                                    {
                                        thePsBlockRef.partDescription = thePriceLine[0][0];
                                    }

                                    if (!string.IsNullOrEmpty(thePriceLine[1][0]))
                                    {
                                        thePsBlockRef.listPrice = thePriceLine[1][0];
                                    }

                                    if (!string.IsNullOrEmpty(thePriceLine[2][0]))
                                    {
                                        thePsBlockRef.weight = thePriceLine[2][0];
                                    }

                                    if (!string.IsNullOrEmpty(thePriceLine[3][0]))
                                    {
                                        thePsBlockRef.volume = thePriceLine[3][0];
                                    }

                                    if (!string.IsNullOrEmpty(thePriceLine[4][0]))
                                    {
                                        thePsBlockRef.genericCode = thePriceLine[4][0];
                                    }

                                    // Copied even when no groups were found, so on this path
                                    // detailedOptions is never null.
                                    thePsBlockRef.detailedOptions = thePriceLine[5];
                                }

                                // Order matters: isSymbol2d is computed from the three flags set
                                // just before it.
                                thePsBlockRef.isPanelBuilder = psAcCommon.psSymbolMethods.isPanelBuilder(thePsBlockRef);
                                thePsBlockRef.isSymbol2d3d = psAcCommon.psSymbolMethods.isSymbol2d3d(thePsBlockRef);
                                thePsBlockRef.isSymbol3d = psAcCommon.psSymbolMethods.isSymbol3d(thePsBlockRef);
                                thePsBlockRef.isSymbol2d = psAcCommon.psSymbolMethods.isSymbol2d(thePsBlockRef.isPanelBuilder, thePsBlockRef.isSymbol2d3d, thePsBlockRef.isSymbol3d);

                                if (thePsBlockRef.isPanelBuilder)
                                {
                                    // For the block name "XYZP100" this yields "P100". A name
                                    // shorter than three characters throws, and the catch returns
                                    // the record filled up to this point.
                                    thePsBlockRef.symbol2d = thePsBlockRef.blockName.Substring(3);
                                    thePsBlockRef.symbol3d = string.Format("{0}-3", thePsBlockRef.partNumber);
                                }

                                // Checked after the panel-builder branch, so when isSymbol2d is
                                // true, symbol2d ends as the full block name.
                                if (thePsBlockRef.isSymbol2d)
                                {
                                    thePsBlockRef.symbol2d = thePsBlockRef.blockName;
                                }
                                else if (thePsBlockRef.isSymbol2d3d)
                                {
                                    // Determine which the 2D block should be inserted in place of the 2D3D block as a temporary viewing steps
                                    string[] bNames = psAcCommon.psSymbolMethods.get2dAnd3dBlockNames(acBlkRef, acDb, acTrans);
                                    // Both names must be valid; otherwise symbol2d keeps any value
                                    // set above, or stays null.
                                    if (Common.valid.str(bNames[0]) && Common.valid.str(bNames[1]))
                                    {
                                        // BlockNames for 2D3D symbol may not match what is listed in the SymbolGallery - Get 2D block and look up the index later
                                        thePsBlockRef.symbol2d = bNames[0];
                                    }
                                }
                            }
                        }
                    }

                    catch
                    {
                        // ignore errors - if a block reference does not have attributes or is a dynamic block, a fatal error is sometimes the result
                    }
                }

                // Returned even when the catch fired, so the record may be only partly filled.
                return thePsBlockRef;
            }

            // ID must have been null, so return a null
            return null;
        }
        #endregion

        // Dialog box
        #region selectPsSymbol
        // Public method: selectPsSymbol
        // Select a ProjectSymbol, block instance that contains attributes in AutoCAD
        // Parameters: prompt
        // Return: ProjectSymbol - type: psSymbol     
        public static psSymbol selectPsSymbol(String prompt)
        {
            ObjectId[] blockName;
            psSymbol thePsBlockRef = null;

            // Prompts for a single block insert; a null selection set means nothing was picked,
            // and the method returns null.
            SelectionSet sSet = selectionSetTools.Methods.ssGetSingleInsert(prompt);
            if (sSet == null)
            {
                return null;
            }

            blockName = sSet.GetObjectIds();
            // Published to the static field before the null check, so the field can hold null
            // after this call.
            getPsSymbolMethods.blockName = blockName;

            if (blockName == null)
            {
                return null;
            }

            // Only the first selected id is read, against the active document's database.
            if (!(blockName[0].IsNull))
            {
                thePsBlockRef = getPsSymbol(blockName[0], null);
            }

            return thePsBlockRef;
        }
        #endregion

        #region selectPsSymbols
        // Dialog box
        // Public method: selectPsSymbols
        // Select one or more BraviTec, block instances that contains attributes in AutoCAD
        // Parameters: prompt
        // Return: array of BraviTec - type: PsSymbol
        public static psSymbol[] selectPsSymbols(string prompt)
        {
            // Starts empty. The method returns null only when the selection itself returns null;
            // otherwise it returns an array that may be empty.
            psSymbol[] thePsSymbols = new psSymbol[0];

            ObjectIdCollection projSymbolIDs = psAcCommon.Selection.ssGetPsInserts(prompt);
            if ((projSymbolIDs == null))
            {
                return null;
            }

            foreach (ObjectId oid in projSymbolIDs)
            {
                // Each id is read by getPsSymbol in its own transaction, with one catalog lookup
                // per attributed block.
                psSymbol thePsBlockRef = getPsSymbol(oid, null);

                if (thePsBlockRef != null)
                {
                    // Non-block entities and blocks without attributes come back with a null id
                    // and are skipped here.
                    if (thePsBlockRef.id != ObjectId.Null)
                    {
                        if (Common.valid.str(thePsBlockRef.blockName))
                        {
                            // Grows by one for each accepted symbol, so the result keeps selection
                            // order.
                            thePsSymbols = (psSymbol[])Common.Methods.ResizeArray(thePsSymbols, thePsSymbols.Length + 1);
                            thePsSymbols[thePsSymbols.Length - 1] = thePsBlockRef;
                        }
                    }
                }
            }

            return thePsSymbols;
        }
        #endregion

        #region getPsSymbol_Lite
        // Public method: getPsSymbol_Lite
        // Gets a ProjectSymbol without price line data, using the caller's transaction
        // Parameters: ObjectId, Database, Transaction
        // Return: psSymbol
        public static psSymbol getPsSymbol_Lite(ObjectId id, Autodesk.AutoCAD.DatabaseServices.Database acDb, Autodesk.AutoCAD.DatabaseServices.Transaction acTrans)
        {
            // The caller owns acTrans and must keep it open for the whole call; nothing here
            // commits or disposes it.
            if (!(id.IsNull))
            {

                psSymbol thePsBlockRef = new psSymbol();

                try
                {
                    var acBlkRef = (BlockReference)acTrans.GetObject(id, OpenMode.ForRead);
                    if (acBlkRef != null)
                    {
                        if ((acBlkRef.AttributeCollection.Count > 0))
                        {
                            thePsBlockRef.blockName = acBlkRef.Name;
                            thePsBlockRef.id = acBlkRef.Id;
                            thePsBlockRef.rotation = acBlkRef.Rotation;
                            thePsBlockRef.scale = acBlkRef.ScaleFactors;
                            thePsBlockRef.position = acBlkRef.Position;

                            // Get a list of attribute tags and respective values
                            string[,] attTagsAndValues = blockTools.Methods.getAllAttributeTagsAndValues(acBlkRef, acDb);

                            thePsBlockRef.partNumber = psAcCommon.Methods.getPartNumAttributeValue(attTagsAndValues, true);
                            // Unlike getPsSymbol, this passes false to the enterprise code,
                            // quantity, options, description and tag readers.
                            thePsBlockRef.enterpriseCode = psAcCommon.Methods.getEnterpriseCodeAttributeValue(attTagsAndValues, false);
                            thePsBlockRef.catalogCode = psAcCommon.Methods.getCatalogCodeAttributeValue(attTagsAndValues, true);
                            thePsBlockRef.quantity = psAcCommon.Methods.getQtyAttributeValue(attTagsAndValues, false);
                            thePsBlockRef.options = psAcCommon.Methods.getOptionsAttributeValue(attTagsAndValues, false);
                            thePsBlockRef.description = psAcCommon.Methods.getDescripAttributeValue(attTagsAndValues, false);
                            thePsBlockRef.tag1 = psAcCommon.Methods.getTag1AttributeValue(attTagsAndValues, false);
                            thePsBlockRef.tag2 = psAcCommon.Methods.getTag2AttributeValue(attTagsAndValues, false);
                            thePsBlockRef.tag3 = psAcCommon.Methods.getTag3AttributeValue(attTagsAndValues, false);
                            thePsBlockRef.tag4 = psAcCommon.Methods.getTag4AttributeValue(attTagsAndValues, false);
                            thePsBlockRef.tag5 = psAcCommon.Methods.getTag5AttributeValue(attTagsAndValues, false);
                            thePsBlockRef.iText1 = psAcCommon.Methods.getIText1AttributeValue(attTagsAndValues);
                            thePsBlockRef.iText2 = psAcCommon.Methods.getIText2AttributeValue(attTagsAndValues);
                            thePsBlockRef.iText3 = psAcCommon.Methods.getIText3AttributeValue(attTagsAndValues);
                            thePsBlockRef.iText4 = psAcCommon.Methods.getIText4AttributeValue(attTagsAndValues);
                            thePsBlockRef.iText5 = psAcCommon.Methods.getIText5AttributeValue(attTagsAndValues);
                            thePsBlockRef.iText6 = psAcCommon.Methods.getIText6AttributeValue(attTagsAndValues);
                            thePsBlockRef.conn1 = psAcCommon.Methods.getConn1AttributeValue(attTagsAndValues);
                            thePsBlockRef.conn2 = psAcCommon.Methods.getConn2AttributeValue(attTagsAndValues);
                            thePsBlockRef.conn3 = psAcCommon.Methods.getConn3AttributeValue(attTagsAndValues);
                            thePsBlockRef.conn4 = psAcCommon.Methods.getConn4AttributeValue(attTagsAndValues);


                            // No enterprise name or catalog lookup happens here, so
                            // enterpriseName, the catalog fields and detailedOptions stay null.
                            thePsBlockRef.isPanelBuilder = psAcCommon.psSymbolMethods.isPanelBuilder(thePsBlockRef);
                            thePsBlockRef.isSymbol2d3d = psAcCommon.psSymbolMethods.isSymbol2d3d(thePsBlockRef);
                            thePsBlockRef.isSymbol3d = psAcCommon.psSymbolMethods.isSymbol3d(thePsBlockRef);
                            thePsBlockRef.isSymbol2d = psAcCommon.psSymbolMethods.isSymbol2d(thePsBlockRef.isPanelBuilder, thePsBlockRef.isSymbol2d3d, thePsBlockRef.isSymbol3d);

                            if (thePsBlockRef.isPanelBuilder)
                            {
                                thePsBlockRef.symbol2d = thePsBlockRef.blockName.Substring(3);
                                thePsBlockRef.symbol3d = string.Format("{0}-3", thePsBlockRef.partNumber);
                            }

                            if (thePsBlockRef.isSymbol2d)
                            {
                                thePsBlockRef.symbol2d = thePsBlockRef.blockName;
                            }
                            else if (thePsBlockRef.isSymbol2d3d)
                            {
                                // Determine which the 2D block should be inserted in place of the 2D3D block as a temporary viewing steps
                                string[] bNames = psAcCommon.psSymbolMethods.get2dAnd3dBlockNames(acBlkRef, acDb, acTrans);
                                // Same rule as in getPsSymbol: both the 2D and the 3D name must be
                                // valid before the 2D name is used.
                                if (Common.valid.str(bNames[0]) && Common.valid.str(bNames[1]))
                                {
                                    // BlockNames for 2D3D symbol may not match what is listed in the SymbolGallery - Get 2D block and look up the index later
                                    thePsBlockRef.symbol2d = bNames[0];
                                }
                            }



                        }
                    }
                }

                catch
                {
                    // ignore errors - if a block reference does not have attributes or is a dynamic block, a fatal error is sometimes the result
                }

                // As in getPsSymbol, a non-null id always yields a record, which is empty when the
                // entity is not an attributed block reference.
                return thePsBlockRef;
            }

            // ID must have been null, so return a null
            return null;
        }
        #endregion
        #region selectPsSymbols_Lite
        // Dialog box
        // Public method: selectPsSymbols_Lite
        // Select one or more BraviTec, block instances that contains attributes in AutoCAD
        // Parameters: prompt
        // Return: array of BraviTec - type: PsSymbol
        public static psSymbol[] selectPsSymbols_Lite(string prompt)
        {
            psSymbol[] thePsSymbols = new psSymbol[0];
            Autodesk.AutoCAD.DatabaseServices.Database acDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            // One transaction covers the selection and every read, and it is committed once all
            // symbols are built.
            using (Autodesk.AutoCAD.DatabaseServices.Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                ObjectIdCollection projSymbolIDs = psAcCommon.Selection.ssGetPsInserts(prompt);
                if ((projSymbolIDs == null))
                {
                    // Returning here disposes the transaction without committing it.
                    return null;
                }

                // The collection's entries are unboxed to ObjectId for the Lite reader.
                foreach (object oid in projSymbolIDs)
                {
                    psSymbol thePsBlockRef = getPsSymbol_Lite((ObjectId)oid, acDb, acTrans);

                    // There is no id or block-name filter here, so entities that are not
                    // attributed blocks appear in the result as empty records.
                    if (thePsBlockRef != null)
                    {

                        thePsSymbols = (psSymbol[])Common.Methods.ResizeArray(thePsSymbols, thePsSymbols.Length + 1);
                        thePsSymbols[thePsSymbols.Length - 1] = thePsBlockRef;
                    }
                }

                // Restores the default cursor before the transaction ends.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                acTrans.Commit();
            }

            return thePsSymbols;
        }
        #endregion

        #region getAllPsBlockReferencesInModelSpace
        // Public method: getAllPsBlockReferencesInModelSpace
        // Gets only blocks containing attributes in Model Space
        // Parameters: 
        // Return: psSymbol[]
        public static psSymbol[] getAllPsBlockReferencesInModelSpace_Lite(Boolean createBlockIcon)
        {
            psSymbol[] thePsSymbols = new psSymbol[0];
            Autodesk.AutoCAD.DatabaseServices.Database acDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            using (Autodesk.AutoCAD.DatabaseServices.Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                // The layout dictionary is walked to find the layout whose block table record is
                // named exactly "*Model_Space"; paper-space layouts are skipped.
                foreach (Autodesk.AutoCAD.DatabaseServices.DBDictionaryEntry bEntry in ((Autodesk.AutoCAD.DatabaseServices.DBDictionary)acTrans.GetObject(acDb.LayoutDictionaryId, OpenMode.ForRead)))
                {
                    var layout = (Autodesk.AutoCAD.DatabaseServices.Layout)acTrans.GetObject(bEntry.Value, OpenMode.ForRead);

                    if ((((Autodesk.AutoCAD.DatabaseServices.SymbolTableRecord)((Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)acTrans.GetObject(layout.BlockTableRecordId, OpenMode.ForRead, false)))).Name == "*Model_Space")
                    {
                        // The wait cursor stays on while every Model Space entity is read and is
                        // reset when that layout is done.
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in ((Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)((Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)acTrans.GetObject(layout.BlockTableRecordId, OpenMode.ForRead, false))))
                        {
                            // All reads share this method's transaction, and no catalog lookup is
                            // made.
                            psSymbol thePsBlockRef = getPsSymbol_Lite(id, acDb, acTrans);

                            if (thePsBlockRef != null)
                            {
                                // Keeps only records with an id and a valid block name, which
                                // drops non-block entities and blocks without attributes.
                                if (thePsBlockRef.id != ObjectId.Null)
                                {
                                    if (Common.valid.str(thePsBlockRef.blockName))
                                    {
                                        thePsSymbols = (psSymbol[])Common.Methods.ResizeArray(thePsSymbols, thePsSymbols.Length + 1);
                                        thePsSymbols[thePsSymbols.Length - 1] = thePsBlockRef;
                                    }
                                }
                            }
                        }

                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                }

                // Committed after the scan even though only reads were made.
                acTrans.Commit();
            }

            return thePsSymbols;
        }
        #endregion
        #region getAllPsSymbolInModelSpace
        // Public method: getAllPsBlockReferencesInModelSpace
        // Gets only blocks containing attributes in Model Space
        // Parameters: 
        // Return: psSymbol[]
        public static psSymbol[] getAllPsBlockReferencesInModelSpace(Boolean createBlockIcon)
        {
            psSymbol[] thePsSymbols = new psSymbol[0];
            // Set to true only when the progress dialog is actually shown; it guards every later
            // call on the dialog.
            Boolean showModelessDialog = false;
            Autodesk.AutoCAD.DatabaseServices.Database acDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                foreach (Autodesk.AutoCAD.DatabaseServices.DBDictionaryEntry bEntry in ((Autodesk.AutoCAD.DatabaseServices.DBDictionary)acTrans.GetObject(acDb.LayoutDictionaryId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead)))
                {
                    var layout = (Autodesk.AutoCAD.DatabaseServices.Layout)acTrans.GetObject(bEntry.Value, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

                    if ((((Autodesk.AutoCAD.DatabaseServices.SymbolTableRecord)((Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)acTrans.GetObject(layout.BlockTableRecordId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead, false)))).Name == "*Model_Space")
                    {
                        // A progress bar is created on every Model Space pass but shown only when
                        // the block entity count exceeds 100. With a count of 150 it is shown and
                        // advanced once per Model Space entity; with 80 it is never shown.
                        int blockEntityCount = blockTools.Methods.getBlockEntityCountModelSpace();
                        nordeTix.progressBar pb = new nordeTix.progressBar("Retrieving BraviTec", blockEntityCount);
                        pb.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

                        if (blockEntityCount > 100)
                        {
                            showModelessDialog = true;
                            // Shown modeless over the AutoCAD main window, so the loop below keeps
                            // running while the dialog is visible.
                            Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, pb, true);
                        }

                        foreach (ObjectId id in ((Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)((Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)acTrans.GetObject(layout.BlockTableRecordId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead, false))))
                        {
                            // Each entity goes through getPsSymbol with this database. That starts
                            // a nested transaction and, for attributed blocks, a catalog lookup.
                            psSymbol thePsBlockRef = getPsSymbol(id, acDb, createBlockIcon);

                            if (thePsBlockRef != null)
                            {
                                if (thePsBlockRef.id != ObjectId.Null)
                                {
                                    if (Common.valid.str(thePsBlockRef.blockName))
                                    {
                                        thePsSymbols = (psSymbol[])Common.Methods.ResizeArray(thePsSymbols, thePsSymbols.Length + 1);
                                        thePsSymbols[thePsSymbols.Length - 1] = thePsBlockRef;
                                    }
                                }
                            }

                            if (showModelessDialog)
                            {
                                pb.Increment();
                            }
                        }

                        if (showModelessDialog)
                        {
                            // Closed only if it was shown.
                            pb.Close();
                        }
                    }
                }
                acTrans.Commit();
            }

            return thePsSymbols;
        }
        #endregion

        #region getAllPsBlockReferencesInModelSpace
        // Overloaded method: getAllPsBlockReferencesInModelSpace
        // Gets only blocks containing attributes in Model Space
        // Parameters: 
        // Return: psSymbol[]
        public static psSymbol[] getAllPsBlockReferencesInModelSpace()
        {
            // Uses true for createBlockIcon.
            return getAllPsBlockReferencesInModelSpace(true);
        }
        #endregion

        #region getAllSpecificPsBlockReferencesInModelSpace
        // Public method: getAllSpecificPsBlockReferencesInModelSpace
        // Gets only blocks containing attributes in Model Space
        // Parameters: part number
        // Return: psSymbol[]
        public static psSymbol[] getAllSpecificPsBlockReferencesInModelSpace(string partNumber)
        {
            psSymbol[] thePsSymbols = new psSymbol[0];
            Autodesk.AutoCAD.DatabaseServices.Database acDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            using (Autodesk.AutoCAD.DatabaseServices.Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                foreach (Autodesk.AutoCAD.DatabaseServices.DBDictionaryEntry bEntry in ((Autodesk.AutoCAD.DatabaseServices.DBDictionary)acTrans.GetObject(acDb.LayoutDictionaryId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead)))
                {
                    var layout = (Autodesk.AutoCAD.DatabaseServices.Layout)acTrans.GetObject(bEntry.Value, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

                    if ((((Autodesk.AutoCAD.DatabaseServices.SymbolTableRecord)((Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)acTrans.GetObject(layout.BlockTableRecordId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead, false)))).Name == "*Model_Space")
                    {
                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in ((Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)((Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)acTrans.GetObject(layout.BlockTableRecordId, OpenMode.ForRead, false))))
                        {
                            // Uses the two-argument getPsSymbol, so every matching symbol carries
                            // catalog data.
                            psSymbol thePsBlockRef = getPsSymbol(id, acDb);

                            if ((thePsBlockRef != null))
                            {
                                if ((thePsBlockRef.id != ObjectId.Null))
                                {
                                    // The part number must equal the argument exactly, case
                                    // included; a null argument matches symbols whose part number
                                    // is null.
                                    if (Common.valid.str(thePsBlockRef.blockName) && thePsBlockRef.partNumber == partNumber)
                                    {
                                        thePsSymbols = (psSymbol[])Common.Methods.ResizeArray(thePsSymbols, thePsSymbols.Length + 1);
                                        thePsSymbols[thePsSymbols.Length - 1] = thePsBlockRef;
                                    }
                                }
                            }
                        }
                    }
                }
                acTrans.Commit();
            }

            return thePsSymbols;
        }
        #endregion

        #region getBlockReferenceNamesInModelSpaceOfDwgFile
        // Public method: getBlockReferenceNames
        // Gets the attributes and their tag values of block references in the ModelSpace folder of a Dwg file
        // Parameters:  dwgPathAndFilename
        // Return: psSymbol[] 
        public static psSymbol[] getBlockReferenceNames(string dwgPathAndFilename)
        {
            // Stays null when the file does not exist, which callers can tell apart from the empty
            // array returned for a drawing with no symbols.
            psSymbol[] thePsBlockRef = null;      

            System.IO.FileInfo fi = new System.IO.FileInfo(dwgPathAndFilename);
            if (fi.Exists)
            {
                // Database(false, true) creates an empty database with no document. ReadDwgFile
                // then fills it from the file, opened with read sharing; exceptions from the read
                // are not caught here.
                using (var db = new Autodesk.AutoCAD.DatabaseServices.Database(false, true))
                {
                    db.ReadDwgFile(fi.FullName, System.IO.FileShare.Read, true, null);
                    // The side database is passed on, so the symbols are read from this file
                    // rather than from the active drawing.
                    thePsBlockRef = getOneOfEachPsInModelSpace(db);   // Project block method
                    db.Dispose();
                }
            }

            return thePsBlockRef;
        }
        #endregion

        #region getOneOfEachPsInModelSpace
        // Public method: 
        // Overloaded methods to get one instance representing each unique ProjectSymbol in ModelSpace of a Dwg file, on the current open Dwg file,
        // Or an empty array is returned
        // Parameters: None, Database
        // Return: array of BraviTec - psSymbol[]
        public static psSymbol[] getOneOfEachPsInModelSpace()
        {
            // Null selects the active document's database.
            return getOneOfEachPsInModelSpace(null);
        }

        public static psSymbol[] getOneOfEachPsInModelSpace(Autodesk.AutoCAD.DatabaseServices.Database db)
        {
            psSymbol[] thePsSymbols = new psSymbol[0];
            Autodesk.AutoCAD.DatabaseServices.Database acDb = null;

            if (db == null)
            {
                acDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            }
            else
            {
                acDb = db;
            }

            // This outer transaction stays open while getPsSymbol opens a nested one on the same
            // database for each attributed block.
            using (var acTrans = acDb.TransactionManager.StartTransaction())
            {
                var bt = (Autodesk.AutoCAD.DatabaseServices.DBDictionary)acTrans.GetObject(acDb.LayoutDictionaryId, OpenMode.ForRead);

                // This is a running list of part numbers that are added to the array.
                // It prevents the same part number from being added twice where block attribute 
                // values may be different
                string[] blockNameFilter = new string[0];
                
                // This is a list of AutoCAD block names that are added to the array.
                string[] blockName = new string[0];
                
                foreach (Autodesk.AutoCAD.DatabaseServices.DBDictionaryEntry entry in bt)
                {
                    Autodesk.AutoCAD.DatabaseServices.Layout ly = (Autodesk.AutoCAD.DatabaseServices.Layout)acTrans.GetObject(entry.Value, OpenMode.ForRead);
                    Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)acTrans.GetObject(ly.BlockTableRecordId , OpenMode.ForRead, false);

                    if ((btr.Name == "*Model_Space"))
                    {
                        foreach (ObjectId id in btr)
                        {
                            try
                            {
                                // The cast and the attribute count are checked first, so only
                                // attributed block references reach getPsSymbol; anything else
                                // throws into the catch and is skipped.
                                var acBlkRef = (BlockReference)acTrans.GetObject(id, OpenMode.ForRead);
                                if ((acBlkRef != null))
                                {
                                    if ((acBlkRef.AttributeCollection.Count > 0))
                                    {
                                        psSymbol thePsBlockRef = getPsSymbol(id, acDb);
                                        
                                        if (thePsBlockRef != null)
                                        {
                                            // The first occurrence of each part number wins. For
                                            // inserts with parts A, A, B in that order, the result
                                            // holds two symbols, the first A and B. A null part
                                            // number is kept once, for the first block that has
                                            // it.
                                            if (!(blockNameFilter.Contains(thePsBlockRef.partNumber)))
                                            {
                                                blockName = (string[])Common.Methods.ResizeArray(blockName, blockName.Length + 1);
                                                blockName[blockName.Length - 1] = thePsBlockRef.blockName;

                                                blockNameFilter = (string[])Common.Methods.ResizeArray(blockNameFilter, blockNameFilter.Length + 1);
                                                blockNameFilter[blockNameFilter.Length - 1] = thePsBlockRef.partNumber;

                                                thePsSymbols = (psSymbol[])Common.Methods.ResizeArray(thePsSymbols, thePsSymbols.Length + 1);
                                                // Result order follows the order in which Model
                                                // Space yields the entities.
                                                thePsSymbols[thePsSymbols.Length - 1] = thePsBlockRef;
                                            }
                                        }
                                    }
                                }
                            }

                            catch
                            {
                                // ignore errors - if a block reference does not have attributes or is a dynamic block, a fatal error is sometimes the result
                            }
                        }
                    }
                }

                // Committed once all layouts are scanned; only reads were made.
                acTrans.Commit();
            }
            return thePsSymbols;
        }
        #endregion

        #region getOneOfEachPsInModelSpace_2
        // Public method: 
        // Gets one instance representing each unique ProjectSymbol in the current open Dwg file, without price line data
        // Or an empty array is returned
        // Parameters: None
        // Return: array of BraviTec - psSymbol[]
        public static psSymbol[] getOneOfEachPsInModelSpace_2()
        {
            // Same de-duplicating scan as getOneOfEachPsInModelSpace, on the active drawing, but
            // with one shared transaction and getPsSymbol_Lite, so no catalog data is read.
            psSymbol[] thePsSymbols = new psSymbol[0];
            Autodesk.AutoCAD.DatabaseServices.Database acDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            using (var acTrans = acDb.TransactionManager.StartTransaction())
            {
                var bt = (Autodesk.AutoCAD.DatabaseServices.DBDictionary)acTrans.GetObject(acDb.LayoutDictionaryId, OpenMode.ForRead);

                // This is a running list of part numbers that are added to the array.
                // It prevents the same part number from being added twice where block attribute 
                // values may be different
                string[] blockNameFilter = new string[0];

                // This is a list of AutoCAD block names that are added to the array.
                string[] blockName = new string[0];

                foreach (Autodesk.AutoCAD.DatabaseServices.DBDictionaryEntry entry in bt)
                {
                    Autodesk.AutoCAD.DatabaseServices.Layout ly = (Autodesk.AutoCAD.DatabaseServices.Layout)acTrans.GetObject(entry.Value, OpenMode.ForRead);
                    Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)acTrans.GetObject(ly.BlockTableRecordId, OpenMode.ForRead, false);

                    if ((String.Compare(btr.Name.ToUpper(), "*Model_Space".ToUpper(), false) != 1))
                    {
                        foreach (ObjectId id in btr)
                        {
                            try
                            {
                                var acBlkRef = (BlockReference)acTrans.GetObject(id, OpenMode.ForRead);
                                if ((acBlkRef != null))
                                {
                                    if ((acBlkRef.AttributeCollection.Count > 0))
                                    {
                                        // Reads through the outer transaction directly, so no
                                        // nested transaction is opened per block.
                                        psSymbol thePsBlockRef = getPsSymbol_Lite(id, acDb, acTrans);

                                        if (thePsBlockRef != null)
                                        {
                                            // Same first-wins rule by part number as the database
                                            // overload.
                                            if (!(blockNameFilter.Contains(thePsBlockRef.partNumber)))
                                            {
                                                blockName = (string[])Common.Methods.ResizeArray(blockName, blockName.Length + 1);
                                                blockName[blockName.Length - 1] = thePsBlockRef.blockName;

                                                blockNameFilter = (string[])Common.Methods.ResizeArray(blockNameFilter, blockNameFilter.Length + 1);
                                                blockNameFilter[blockNameFilter.Length - 1] = thePsBlockRef.partNumber;

                                                thePsSymbols = (psSymbol[])Common.Methods.ResizeArray(thePsSymbols, thePsSymbols.Length + 1);
                                                thePsSymbols[thePsSymbols.Length - 1] = thePsBlockRef;
                                            }
                                        }
                                    }
                                }
                            }

                            catch
                            {
                                // ignore errors - if a block reference does not have attributes or is a dynamic block, a fatal error is sometimes the result
                            }
                        }
                    }
                }

                // Committed after the scan; only reads were made.
                acTrans.Commit();
            }
            return thePsSymbols;
        }
        #endregion


    }
}
