/*
 * Classifies a psSymbol by its block name as a panel-builder, 2D/3D-pair, 3D-only or plain 2D
 * symbol, and builds or reads the block names that link a 2D/3D pair. isPanelBuilder, isSymbol2d3d
 * and isSymbol3d test the name directly. isSymbol2d takes those three results and is true only
 * when all are false, so callers must compute them first. make2d3dBlockName supplies the expected
 * name that isSymbol2d3d compares against. get2dAnd3dBlockNames reads the nested block references
 * of a definition inside the caller's open transaction.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using blockTools;

namespace psAcCommon
{
    public class psSymbolMethods
    {
        public static bool isPanelBuilder(psSymbol ps)
        {
            bool c = false;
            // Case-insensitive check for a "PB_" prefix; null names and names shorter than three
            // characters give false.
            if (ps.blockName != null && ps.blockName.Length >= 3 && String.Compare(ps.blockName.Substring(0, 3), "PB_", true) == 0) { c = true; }
            return c;
        }
        public static bool isSymbol2d(bool isPanelBuilder, bool isSymbol2d3d, bool isSymbol3d)
        {
            bool c = false;
            if (!isPanelBuilder && !isSymbol2d3d && !isSymbol3d) { c = true; }
            return c;
        }
        public static bool isSymbol2d3d(psSymbol ps)
        {
            bool c = false;
            // Name must exactly match (case-sensitive) the built pair name, e.g. enterprise "AB",
            // catalog "C1", part "123" gives "AB_C1_123".
            if (ps != null && Common.valid.str(ps.blockName) && ps.blockName.Contains(ps.partNumber) && ps.blockName.Contains(ps.enterpriseCode) && ps.blockName.Contains(ps.catalogCode) && String.Compare(ps.blockName, make2d3dBlockName(ps.enterpriseCode, ps.catalogCode, ps.partNumber)) == 0) { c = true; }
            return c;
        }
        public static bool isSymbol3d(psSymbol ps)
        {
            bool c = false;
            // A 3D symbol is one whose name contains the part number and ends with "-3", compared
            // ordinally.
            if (ps != null && Common.valid.str(ps.blockName) && ps.blockName.Contains(ps.partNumber) && ps.blockName.EndsWith("-3", StringComparison.Ordinal)) { c = true; }
            return c;
        }
        public static string[] get2dAnd3dBlockNames(BlockReference br, Database acDb, Transaction acTrans)
        {
            string[] c = new string[2];
            if (br != null && acDb != null && acTrans != null)
            {
                BlockTableRecord[] btrs = blockTools.Methods.allBlockTableRecords(acDb);
                BlockTableRecord btr = null;
                // Scans every non-layout record; if several share the reference's name, the last
                // one found wins.
                for (int i = 0; i < btrs.Length; i++) { if (!btrs[i].IsLayout && btrs[i].Name == br.Name) { btr = btrs[i]; } }
                List<string> ssBlockNames = new List<string>();
                if (btr != null)
                {
                    foreach (ObjectId id in btr)
                    {
                        // Only nested block references (DXF "INSERT") are collected; other
                        // entities in the definition are ignored.
                        if (acTrans.GetObject(id, OpenMode.ForRead).GetRXClass().DxfName == "INSERT")
                        {
                            BlockReference b = (BlockReference)acTrans.GetObject(id, OpenMode.ForRead);
                            if (b != null) { ssBlockNames.Add(b.Name); }
                        }
                    }
                }
                // A pair is recognised only with exactly two nested references; otherwise both
                // result slots stay null.
                if (ssBlockNames.Count == 2)
                {
                    string s = ssBlockNames[0];
                    // Only the first name is tested: if it ends in "-3" it goes to slot 1 as the
                    // 3D name and the other name to slot 0.
                    if (s.Substring(s.Length - 2) == "-3") { c[0] = ssBlockNames[1]; c[1] = s; }
                    else { c[0] = s; c[1] = ssBlockNames[1]; }
                }
            }
            return c;
        }
        public static string make2d3dBlockName(string enterpriseCode, string catalogCode, string partNumber)
        {
            // Slashes become underscores, so part "12/3" with "AB" and "C1" yields "AB_C1_12_3".
            if (partNumber.Contains('/')) { partNumber = partNumber.Replace('/', '_'); }
            if (Common.valid.str(enterpriseCode) && Common.valid.str(catalogCode) && Common.valid.str(partNumber)) { return String.Format("{0}_{1}_{2}", enterpriseCode, catalogCode, partNumber); }
            else { return null; }
        }
        public static string make2d3dBlockName(string enterpriseCode, string catalogCode, string symbol2D, string symbol3D)
        {
            // Four-part variant joining both symbol names; returns null if any part fails
            // Common.valid.str.
            if (Common.valid.str(enterpriseCode) && Common.valid.str(catalogCode) && Common.valid.str(symbol2D) && Common.valid.str(symbol3D)) { return String.Format("{0}_{1}_{2}_{3}", enterpriseCode, catalogCode, symbol2D, symbol3D); }
            else { return null; }
        }
    }
}
