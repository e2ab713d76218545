/*
 * Reads a placed product symbol into a psSymbolHIW and adds catalogue and preview data to it.
 * getpsSymbolHIT opens the block reference in its own transaction. It copies the geometry, and the
 * text, height, visibility and width factor of every recognised attribute. It may then switch the
 * active catalogue enterprise so it can price the part through PriceLine.GetPL, and last it
 * fetches the block's preview icon, generating it once if it is missing. The two collection
 * methods walk every layout, keep only model space, and run getpsSymbolHIT on each entity there,
 * keeping results that carry an id and a block name and, in one variant, a matching part number.
 */
using System;
using nordeTix;
using acet = Autodesk.AutoCAD.EditorInput;
using adb = Autodesk.AutoCAD.DatabaseServices;
using ag = Autodesk.AutoCAD.Geometry;
using System.Linq;
using Autodesk.AutoCAD.Runtime;

namespace psAcCommon
{
    /// <summary>
    /// Holds only static methods and keeps no state between calls, so each call reads the drawing
    /// afresh.
    /// </summary>
    public class getpsSymbolHITMethods
    {
        /// <summary>
        /// Returns null only for a null id. Any other id yields a psSymbolHIW, which stays empty
        /// (default id, no block name) when the object isn't a block reference with attributes,
        /// because either the cast throws and the empty catch swallows it, or the attribute check
        /// fails.
        /// </summary>
        public static psSymbolHIW getpsSymbolHIT(adb.ObjectId id, adb.Database db)
        {
            if (id.IsNull==false)
            {
                adb.Database acDb;
                // A null db falls back to the active document's database, and passing one lets the
                // scans below reuse the database they already hold.
                if (db == null)
                { acDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database; }
                else { acDb = db; }

                psSymbolHIW ps = new psSymbolHIW();

                // Started on acDb, so when a caller already has a transaction open on the same
                // database, this one is nested inside it. It is never committed, and disposing it
                // ends it.
                using (adb.Transaction tr = acDb.TransactionManager.StartTransaction())
                {
                    try
                    {
                        // The direct cast throws for any entity that is not a block, such as a
                        // line. The empty catch then returns ps with nothing filled in, and that
                        // is how the model-space scans drop such entities.
                        adb.BlockReference br = (adb.BlockReference)tr.GetObject(id, adb.OpenMode.ForRead);
                        // Blocks without attributes are not read at all, so ps keeps its default
                        // values and the scans filter it out.
                        if (br != null && br.AttributeCollection.Count > 0)
                        {
                            // Name, id, rotation, scale and insertion point are copied before
                            // anything else, so they are kept for any block with attributes even
                            // if a later step throws.
                            ps.blockName = br.Name;
                            ps.id = br.Id;
                            ps.rotation = br.Rotation;
                            ps.scale = br.ScaleFactors;
                            ps.position = br.Position;

                            // Each attribute is matched by tag against the tag lists in Methods,
                            // in this fixed order. The first list that contains the tag wins and
                            // the rest are skipped. If two attributes fall in the same group, the
                            // later one in the collection overwrites the earlier one's four
                            // values. Tags found in no list are ignored.
                            for (int i = 0; i < br.AttributeCollection.Count; i++)
                            {           // Iteratate through all attributes attached to block reference
                                adb.AttributeReference ar = (adb.AttributeReference)tr.GetObject(br.AttributeCollection[i], adb.OpenMode.ForRead);
                                if (ar != null)
                                {// Special treatment for some Attributes:
                                    if (Methods.attDefsPartNum.Contains(ar.Tag))
                                    {
                                        ps.partNumber = ar.TextString;
                                        ps.partNumberHeight = ar.Height;
                                        ps.partNumberInvisible = ar.Invisible;
                                        ps.partNumberWidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsEnterpriseCode.Contains(ar.Tag))
                                    {
                                        ps.enterpriseCode = ar.TextString;
                                        ps.enterpriseCodeHeight = ar.Height;
                                        ps.enterpriseCodeInvisible = ar.Invisible;
                                        ps.enterpriseCodeWidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsCatalogCode.Contains(ar.Tag))
                                    {
                                        ps.catalogCode = ar.TextString;
                                        ps.catalogCodeHeight = ar.Height;
                                        ps.catalogCodeInvisible = ar.Invisible;
                                        ps.catalogCodeWidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsQty.Contains(ar.Tag))
                                    {
                                        ps.quantity = ar.TextString;
                                        ps.quantityHeight = ar.Height;
                                        ps.quantityInvisible = ar.Invisible;
                                        ps.quantityWidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsOptions.Contains(ar.Tag))
                                    {
                                        ps.options = ar.TextString;
                                        ps.optionsHeight = ar.Height;
                                        ps.optionsInvisible = ar.Invisible;
                                        ps.optionsWidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsDescrip.Contains(ar.Tag))
                                    {
                                        ps.description = ar.TextString;
                                        ps.descriptionHeight = ar.Height;
                                        ps.descriptionInvisible = ar.Invisible;
                                        ps.descriptionWidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsTag1.Contains(ar.Tag))
                                    {
                                        ps.tag1 = ar.TextString;
                                        ps.tag1Height = ar.Height;
                                        ps.tag1Invisible = ar.Invisible;
                                        ps.tag1WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsTag2.Contains(ar.Tag))
                                    {
                                        ps.tag2 = ar.TextString;
                                        ps.tag2Height = ar.Height;
                                        ps.tag2Invisible = ar.Invisible;
                                        ps.tag2WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsTag3.Contains(ar.Tag))
                                    {
                                        ps.tag3 = ar.TextString;
                                        ps.tag3Height = ar.Height;
                                        ps.tag3Invisible = ar.Invisible;
                                        ps.tag3WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsTag4.Contains(ar.Tag))
                                    {
                                        ps.tag4 = ar.TextString;
                                        ps.tag4Height = ar.Height;
                                        ps.tag4Invisible = ar.Invisible;
                                        ps.tag4WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsTag5.Contains(ar.Tag))
                                    {
                                        ps.tag5 = ar.TextString;
                                        ps.tag5Height = ar.Height;
                                        ps.tag5Invisible = ar.Invisible;
                                        ps.tag5WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsIText.Contains(ar.Tag))
                                    {
                                        ps.iText1 = ar.TextString;
                                        ps.iText1Height = ar.Height;
                                        ps.iText1Invisible = ar.Invisible;
                                        ps.iText1WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsIText2.Contains(ar.Tag))
                                    {
                                        ps.iText2 = ar.TextString;
                                        ps.iText2Height = ar.Height;
                                        ps.iText2Invisible = ar.Invisible;
                                        ps.iText2WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsIText3.Contains(ar.Tag))
                                    {
                                        ps.iText3 = ar.TextString;
                                        ps.iText3Height = ar.Height;
                                        ps.iText3Invisible = ar.Invisible;
                                        ps.iText3WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsIText4.Contains(ar.Tag))
                                    {
                                        ps.iText4 = ar.TextString;
                                        ps.iText4Height = ar.Height;
                                        ps.iText4Invisible = ar.Invisible;
                                        ps.iText4WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsIText5.Contains(ar.Tag))
                                    {
                                        ps.iText5 = ar.TextString;
                                        ps.iText5Height = ar.Height;
                                        ps.iText5Invisible = ar.Invisible;
                                        ps.iText5WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsIText6.Contains(ar.Tag))
                                    {
                                        ps.iText6 = ar.TextString;
                                        ps.iText6Height = ar.Height;
                                        ps.iText6Invisible = ar.Invisible;
                                        ps.iText6WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsConn1.Contains(ar.Tag))
                                    {
                                        ps.conn1 = ar.TextString;
                                        ps.conn1Height = ar.Height;
                                        ps.conn1Invisible = ar.Invisible;
                                        ps.conn1WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsConn2.Contains(ar.Tag))
                                    {
                                        ps.conn2 = ar.TextString;
                                        ps.conn2Height = ar.Height;
                                        ps.conn2Invisible = ar.Invisible;
                                        ps.conn2WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsConn3.Contains(ar.Tag))
                                    {
                                        ps.conn3 = ar.TextString;
                                        ps.conn3Height = ar.Height;
                                        ps.conn3Invisible = ar.Invisible;
                                        ps.conn3WidthFactor = ar.WidthFactor;
                                    }
                                    else if (Methods.attDefsConn4.Contains(ar.Tag))
                                    {
                                        ps.conn4 = ar.TextString;
                                        ps.conn4Height = ar.Height;
                                        ps.conn4Invisible = ar.Invisible;
                                        ps.conn4WidthFactor = ar.WidthFactor;
                                    }
                                }
                            }
                            // Retrieve Price, Code and Descriptio attributes:

                            // retrieve the current active enterprise code:
                            string originalEnterpriseCode = psCommon.Methods.getPsActiveEnterpriseCode();
                            // enterpriseName is looked up only when the symbol carries an
                            // enterprise code. Otherwise it keeps whatever value the new
                            // psSymbolHIW started with.
                            if (ps.enterpriseCode != null)
                            {
                                ps.enterpriseName = psCommon.Methods.getPsEnterpriseName(ps.enterpriseCode);
                            }
                            // Compares by name, not by code, against the enterprise active right
                            // now. Example: if the symbol's code resolves to the same name as the
                            // active enterprise, enterpriseCodeSet becomes true, no switch is made
                            // and the price lookup runs.
                            ps.enterpriseCodeSet = ps.enterpriseName == psCommon.Methods.getPsActiveEnterpriseName();
                            // The active enterprise is switched only when the names differ and
                            // enterpriseCodeIndex is positive. The call goes to the 64-bit or
                            // 32-bit catalogue reader to match the operating system, and its bool
                            // result decides whether pricing runs. With index 0 the flag stays
                            // false and every price field is left unset.
                            if (ps.enterpriseCodeSet == false && ps.enterpriseCodeIndex > 0)
                            {
                                if(Common.Windows.Is64BitOperatingSystem)
                                { ps.enterpriseCodeSet = CatalogReader64.SetActiveEnterprise(ps.enterpriseCodeIndex); }
                                else { ps.enterpriseCodeSet = CatalogReader32.SetActiveEnterprise(ps.enterpriseCodeIndex); }
                                // **** NOTE: enterpriseCodeSet is a bool
                            }
                            if (ps.enterpriseCodeSet == true)
                            {
                                // GetPL returns jagged rows. Rows 0 to 4 hold the description,
                                // list price, weight, volume and generic code; each is read from
                                // its first element and copied only when it is not null. All
                                // values stay strings.
                                string[][] pl = PriceLine.GetPL(ps.partNumber, ps.catalogCode, ps.options);

                                if (pl[0][0] != null)
                                {ps.partDescription = pl[0][0];}
                                if (pl[1][0] != null)
                                {ps.listPrice = pl[1][0];}
                                if (pl[2][0] != null)
                                { ps.weight = pl[2][0]; }
                                if (pl[3][0] != null)
                                { ps.volume = pl[3][0]; }
                                if (pl[4][0] != null)
                                { ps.genericCode = pl[4][0]; }
                                // Unlike rows 0 to 4, row 5 is kept whole as the detailed option
                                // list and is assigned even when null.
                                ps.detailedOptions = pl[5];
                            }
                            // Runs after the price lookup only when the symbol named an
                            // enterprise, an earlier active code was read, and the two codes
                            // differ. If the earlier code's name is no longer the active one,
                            // SetActiveEnterprise is called again with the earlier code's place in
                            // the active enterprises list, and its result overwrites enterpriseCodeSet.
                            if(ps.enterpriseName!=null && originalEnterpriseCode != null && ps.enterpriseCode!= originalEnterpriseCode)
                            {
                                if (psCommon.Methods.getPsEnterpriseName(originalEnterpriseCode) != psCommon.Methods.getPsActiveEnterpriseName())
                                {
                                    int originalEnterpriseIndex = Array.IndexOf(psCommon.Methods.getActiveManufactureCode(), originalEnterpriseCode) + 1;
                                    if (Common.Windows.Is64BitOperatingSystem)
                                    { ps.enterpriseCodeSet = CatalogReader64.SetActiveEnterprise(originalEnterpriseIndex); }
                                    else { ps.enterpriseCodeSet = CatalogReader32.SetActiveEnterprise(originalEnterpriseIndex); }
                                    // **** NOTE: enterpriseCodeSet is a bool
                                }
                            }
                            // End of Catalog Retrieval ********************************


                            // Preview Icon retrieval:
                            adb.ObjectId btrId = blockTools.Methods.getBlockTableRecordId(br.Name, acDb);
                            // The block definition is found by the reference's name. A Null id
                            // skips icon retrieval and leaves previewIcon unset.
                            if (btrId != adb.ObjectId.Null)
                            {
                                adb.BlockTableRecord btr = (adb.BlockTableRecord)tr.GetObject(btrId, adb.OpenMode.ForRead);
                                if (btr != null)
                                {
                                    ps.previewIcon = Methods.getPreviewIcon(btr);
                                    // A missing icon triggers the icon-generating command for this
                                    // block name, followed by one more read. If that read still
                                    // yields null, previewIcon stays null.
                                    if (ps.previewIcon == null)
                                    {
                                        nordeTix.Methods.runBlockIconCommand(br.Name);
                                        ps.previewIcon = Methods.getPreviewIcon(btr);
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
                // Returned even when the try block failed part way, so any fields set before the
                // exception are kept.
                return ps;
            }
            else { return null; }
        }
        /// <summary>
        /// Returns every readable symbol in model space of the active document. Each layout's block
        /// table record is opened and only the one named *Model_Space is walked, so paper space
        /// entities are never read. A drawing with nothing in model space gives an empty
        /// collection.
        /// </summary>
        public static psSymbolHITCollection getAllPsBlockReferencesInModelSpaceCollection()
        {
            psSymbolHITCollection retPsSymbolHitCollection = new psSymbolHITCollection();
            adb.Database acDB = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            using (adb.Transaction tr = acDB.TransactionManager.StartTransaction())
            {
                adb.DBDictionary layDic = (adb.DBDictionary)tr.GetObject(acDB.LayoutDictionaryId, adb.OpenMode.ForRead);
                foreach (adb.DBDictionaryEntry item in layDic)
                {
                    adb.Layout lay = (adb.Layout)tr.GetObject(item.Value, adb.OpenMode.ForRead);
                    adb.BlockTableRecord blk = (adb.BlockTableRecord)tr.GetObject(lay.BlockTableRecordId, adb.OpenMode.ForRead, false);
                    if (blk.Name == "*Model_Space")
                    {
                        foreach (adb.ObjectId id in blk)
                        {
                            // Passing acDB makes getpsSymbolHIT open a nested transaction on the
                            // same database, so each entity is read inside this outer one.
                            psSymbolHIW hWpsSymbol = getpsSymbolHIT(id, acDB);
                            // Non-symbols come back non-null but with a Null id or no block name,
                            // so these checks are what drop lines, text and blocks without
                            // attributes.
                            if (hWpsSymbol != null
                                && hWpsSymbol.id != adb.ObjectId.Null
                                && Common.valid.str(hWpsSymbol.blockName))
                            { retPsSymbolHitCollection.Add(hWpsSymbol); }
                        }
                    }
                }
                // Commits the outer transaction even though only reads were made.
                tr.Commit();
            }
            return retPsSymbolHitCollection;
        }
        /// <summary>
        /// Runs the same scan as getAllPsBlockReferencesInModelSpaceCollection but keeps only
        /// symbols whose partNumber equals the argument. The == comparison on strings is ordinal
        /// and case-sensitive, so for example a symbol with part number "ab1" is skipped when "AB1"
        /// is passed.
        /// </summary>
        public static psSymbolHITCollection getAllSpecificPsBlockReferencesInModelSpaceCollection(string partNumber)
        {
            psSymbolHITCollection retPsSymbolHitCollection = new psSymbolHITCollection();
            adb.Database acDB = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            using (adb.Transaction tr = acDB.TransactionManager.StartTransaction())
            {
                adb.DBDictionary layDic = (adb.DBDictionary)tr.GetObject(acDB.LayoutDictionaryId, adb.OpenMode.ForRead);
                foreach (adb.DBDictionaryEntry item in layDic)
                {
                    adb.Layout lay = (adb.Layout)tr.GetObject(item.Value, adb.OpenMode.ForRead);
                    adb.BlockTableRecord blk = (adb.BlockTableRecord)tr.GetObject(lay.BlockTableRecordId, adb.OpenMode.ForRead, false);
                    if (blk.Name == "*Model_Space")
                    {
                        foreach (adb.ObjectId id in blk)
                        {
                            psSymbolHIW hWpsSymbol = getpsSymbolHIT(id, acDB);
                            if (hWpsSymbol != null
                                && hWpsSymbol.id != adb.ObjectId.Null
                                && Common.valid.str(hWpsSymbol.blockName)
                                && hWpsSymbol.partNumber==partNumber)
                            { retPsSymbolHitCollection.Add(hWpsSymbol); }
                        }
                    }
                }
                tr.Commit();
            }
            return retPsSymbolHitCollection;
        }
    }
}
