/*
 * Shared AutoCAD helpers that read and write symbol attributes by matching each attribute's tag
 * against named groups of alias tags. When the type first initializes, the static attDefs* arrays
 * are each loaded from one section of an INI file whose path comes from psCommon.Methods. If that
 * file does not exist yet, WriteAttIni first writes a default one. The getters,
 * isThisAProjectSymbol and the setters then test tags against those arrays, so the INI decides
 * which tags count as part number, catalog code, tags, install texts or connections. Methods that
 * take a Transaction rely on the caller to own and commit it, while the Database overloads open
 * and commit their own; the rest manages the typicals, specials and zip folders and collects
 * distinct values from psSymbol arrays.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

using nordeTix;
using Common;
using psCommon;

namespace psAcCommon
{
    /// <summary>
    /// Every member is static, and all state lives in the static fields below. Those fields are
    /// filled once when the type is first touched, so every caller shares the same folder paths and
    /// attribute groups.
    /// </summary>
    public class Methods
    {
        /// <summary>
        /// Static initializers run in textual order, so this value is already set when regFolder
        /// below is built from it.
        /// </summary>
        public static string softwareName = "psDevComments";
        /// <summary>
        /// Registry key path built as Software\&lt;companyName&gt;\psDevComments, using the company
        /// name held by psCommon.Methods.
        /// </summary>
        public static string regFolder = $"Software\\{psCommon.Methods.companyName}\\{softwareName}";

        /// <summary>
        /// Read once from the registry when the type initializes. When true, makeTypicalsFolder and
        /// makeSpecialsFolder print progress lines through nordeTix.Methods.pln. Later changes to
        /// the registry value do not reach this field in the running process.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();


        /// <summary>
        /// These four folder paths are copied from psCommon.Methods during type initialization.
        /// Each field keeps the string it received then, so later changes to the psCommon values
        /// are not seen here.
        /// </summary>
        public static string sBraviTecTypicalsPath = psCommon.Methods.psTypicalsPath;
        public static string sBraviTecSpecialsPath = psCommon.Methods.psSpecialsPath;
        public static string sBraviTecZipCopyFilesPath = psCommon.Methods.psZipCopyFilesPath;
        public static string sBraviTecZipFilesPath = psCommon.Methods.psZipFilesPath;



        /// <summary>
        /// Only wraps the typicals path and does not touch the disk; the caller must read Exists.
        /// The make* methods call this again after creating a folder instead of reusing their first
        /// instance, because a DirectoryInfo can keep the Exists value it cached before the folder
        /// was made.
        /// </summary>
        public static DirectoryInfo existPsTypicalsFolder() {

            return new DirectoryInfo(sBraviTecTypicalsPath);

        }

        /// <summary>
        /// Same pattern as existPsTypicalsFolder for the specials path; no folder is created here.
        /// </summary>
        public static DirectoryInfo existPsSpecialsFolder() {

            return new DirectoryInfo(sBraviTecSpecialsPath);

        }


        /// <summary>
        /// Same pattern for the zip files path; the folder is not created.
        /// </summary>
        public static DirectoryInfo existPsZipFilesFolder()
        {
            return new DirectoryInfo(sBraviTecZipFilesPath);
        }


        /// <summary>
        /// Same pattern for the zip copy files path; the folder is not created.
        /// </summary>
        public static DirectoryInfo existPsZipCopyFilesFolder()
        {
            return new DirectoryInfo(sBraviTecZipCopyFilesPath);
        }




        /// <summary>
        /// The actual deletion is done by nordeTix.Directories. The result is true only when the
        /// folder still exists afterwards and has no top-level files; GetFiles does not look into
        /// subfolders, so a remaining subfolder does not make the result false.
        /// </summary>
        public static bool deleteAllInPsZipCopyFilesFolder()
        {
            nordeTix.Directories.deleteDirectoryFilesAndSubfolders(sBraviTecZipCopyFilesPath);

            var psFolder = existPsZipCopyFilesFolder();
            if (psFolder.Exists && psFolder.GetFiles().Count() == 0) return true;

            return false;
        }


        /// <summary>
        /// Deletes only the files directly inside the zip folder; subfolders and their contents are
        /// left alone. Directory.GetFiles throws DirectoryNotFoundException when the folder is
        /// missing, so the folder has to exist first, for example through makePsZipFilesFolder. The
        /// result is true when the folder exists and has no top-level files.
        /// </summary>
        public static bool deleteAllInPsZipFilesFolder()
        {
            Array.ForEach(Directory.GetFiles(sBraviTecZipFilesPath), delegate (string path) { File.Delete(path); });

            var psFolder = existPsZipFilesFolder();
            if (psFolder.Exists && psFolder.GetFiles().Count() == 0) return true;

            return false;
        }






        /// <summary>
        /// Collects the distinct, non-empty catalog codes in the order they are first seen. For
        /// example, codes "A", null, "B", "A" give ["A", "B"]. Contains uses default case-sensitive
        /// string equality, so "a" and "A" are both kept. The array grows by one slot for each new
        /// value through Common.Methods.ResizeArray, and the result is cast back to string[].
        /// </summary>
        public static string[] getAllCatalogCodeValues(psSymbol[] pss)
        {
            var catalogCodeCategories = new string[0];
            for (int i = 0; i < pss.Count(); i++)
            {
                var ps = pss[i];
                if (!catalogCodeCategories.Contains(ps.catalogCode) && !string.IsNullOrEmpty(ps.catalogCode))
                {
                    catalogCodeCategories = (string[])Common.Methods.ResizeArray(catalogCodeCategories, catalogCodeCategories.Length + 1);
                    catalogCodeCategories[catalogCodeCategories.Length - 1] = ps.catalogCode;
                }
            }
            return catalogCodeCategories;
        }



        /// <summary>
        /// Uses the same first-seen, duplicate-free collection as getAllCatalogCodeValues, but over
        /// one of the five tag fields chosen by tagNumber. An input with no non-empty values in
        /// that field returns an empty array.
        /// </summary>
        public static string[] getAllTagNumberValues(psSymbol[] pss, int tagNumber)
        {
            var tagCategories = new string[0];
            for (int i = 0; i < pss.Count(); i++)
            {
                string tagCategory = null;
                var ps = pss[i];
                switch (tagNumber)
                {
                    case 1: tagCategory = ps.tag1; break;
                    case 2: tagCategory = ps.tag2; break;
                    case 3: tagCategory = ps.tag3; break;
                    case 4: tagCategory = ps.tag4; break;
                    // The default branch handles 5 and also every out-of-range number, such as 0,
                    // 6 or -1. A wrong tagNumber therefore returns tag5 values instead of
                    // throwing.
                    default: tagCategory = ps.tag5; break;
                }
                if (!string.IsNullOrEmpty(tagCategory) && !tagCategories.Contains(tagCategory))
                {//this puts the results in an array that contains no duplicates.
                    tagCategories = (string[])Common.Methods.ResizeArray(tagCategories, tagCategories.Length + 1);
                    tagCategories[tagCategories.Length - 1] = tagCategory;
                }
            }
            return tagCategories;
        }

        /// <summary>
        /// Returns the alias tags listed in one INI section, such as "PartNum" or "Tag1". Defaults
        /// are written only when the file is missing, so a file already on disk is read as it is.
        /// Any exception from writing or reading is shown in a message box and becomes an empty
        /// array, and then every lookup against that group matches nothing. This runs during static
        /// field initialization, so the box can appear when the class is first used.
        /// </summary>
        public static string[] getAttIniAttributes(string attGroup)
        {
            try
            {
                
                    string iniTxtPath = psCommon.Methods.psAttR22PathFilename;
                // Writes the default file first so that the read below finds one when none
                // existed.
                if (!new FileInfo(iniTxtPath).Exists) WriteAttIni(iniTxtPath);
                return psCommon.Methods.getAttIniAttributes(true, iniTxtPath, attGroup);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in getAttIniAttributes: " + ex.Message);
                return new string[0];
            }
            return null;
        }



        /// <summary>
        /// Writes the default alias INI, creating missing parent folders first. StreamWriter
        /// replaces any file already at filePath. Each section is a bracketed name, then numbered
        /// entries starting at 1, then a blank line; for example [Qty] is followed by 1=QUANT,
        /// 2=PSQT and 3=CAPQT. Failures are rethrown as a plain Exception carrying the original
        /// message, which getAttIniAttributes catches.
        /// </summary>
        public static void WriteAttIni(string filePath)
        {
            try
            {
                // GetFullPath turns a relative filePath into an absolute one, so GetDirectoryName
                // returns a real folder instead of an empty string. CreateDirectory does nothing
                // when that folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
                using (StreamWriter writer = new StreamWriter(filePath))
                {
                    WriteSection(writer, "PartNum", "PSPN", "CAPPN", "PARTNUMB", "CAPSTD", "PARTNO", "PROD_NO", "STYLE");
                    WriteSection(writer, "Enterprise Code", "PSEC", "CAPMG");
                    WriteSection(writer, "Mfg", "PSMC", "MANUF", "CAPMC", "MFGR", "CATLG", "CATCODE");
                    WriteSection(writer, "Qty", "QUANT", "PSQT", "CAPQT");
                    WriteSection(writer, "Options", "ON", "PSON");
                    WriteSection(writer, "Tag1", "TAG1", "PST1", "CAPALIAS1");
                    WriteSection(writer, "Tag2", "TAG2", "PST2", "CAPALIAS2");
                    WriteSection(writer, "Tag3", "TAG3", "PST3", "CAPALIAS3");
                    WriteSection(writer, "Tag4", "TAG4", "PST4", "CAPGC");
                    WriteSection(writer, "Tag5", "TAG5", "PST5", "CAPTG");
                    WriteSection(writer, "Descrip", "DESCRIP");
                    // The Install Texts section lists 20 entries that point at the section names
                    // Itext and Itext2 through Itext20. The WriteItextSection calls below then
                    // write those sections.
                    WriteInstallTexts(writer, 20);
                    WriteItextSection(writer, "Itext", "ITEXT", "ITEXT1", "text", "reftag", "prod_no");
                    WriteItextSection(writer, "Itext2", "STYLE", "ITEXT2", "PNITEXT");
                    WriteItextSection(writer, "Itext3", "ITEXT3", "reftag3", "prod_no3", "text3");
                    WriteItextSection(writer, "Itext4", "ITEXT4", "reftag4", "prod_no4", "text4");
                    WriteItextSection(writer, "Itext5", "ITEXT5", "reftag5", "prod_no5", "text5");
                    WriteItextSection(writer, "Itext6", "ITEXT6", "reftag6", "prod_no6", "text6", "DEFAULT_TAG");
                    // Sections Itext7 to Itext20 get one alias each, ITEXT7 to ITEXT20. Only Itext
                    // to Itext6 are loaded into fields of this class.
                    for (int i = 7; i <= 20; i++) WriteItextSection(writer, $"Itext{i}", $"ITEXT{i}");
                    // Conn1 to Conn4 each get four aliases; for example, Conn2 gets P2, C2, U2 and
                    // HC2.
                    for (int i = 1; i <= 4; i++) WriteConn(writer, $"Conn{i}", $"P{i}", $"C{i}", $"U{i}", $"HC{i}");
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"An error occurred: {ex.Message}");
            }
        }

        /// <summary>
        /// Writes one section: the header, then the values keyed 1, 2, 3 in the order passed, then
        /// a blank separator line. An empty values list produces only the header and the blank
        /// line.
        /// </summary>
        static void WriteSection(StreamWriter writer, string sectionName, params string[] values)
        {
            writer.WriteLine($"[{sectionName}]");
            for (int i = 0; i < values.Length; i++) writer.WriteLine($"{i + 1}={values[i]}");
            writer.WriteLine();
        }

        /// <summary>
        /// Writes NumItexts and then one line per install text. Entry 1 is named Itext with no
        /// number and the others are Itext2 onward, matching the section names written by
        /// WriteItextSection. With 3, the output is NumItexts=3, 1=Itext, 2=Itext2, 3=Itext3.
        /// </summary>
        static void WriteInstallTexts(StreamWriter writer, int numItexts)
        {
            writer.WriteLine($"[Install Texts]");
            writer.WriteLine($"NumItexts={numItexts}");
            for (int i = 1; i <= numItexts; i++) writer.WriteLine(i == 1 ? $"{i}=Itext" : $"{i}=Itext{i}");
            writer.WriteLine();
        }

        /// <summary>
        /// Produces the same layout as WriteSection, counting keys from 1 and reading values[i -
        /// 1].
        /// </summary>
        static void WriteItextSection(StreamWriter writer, string sectionName, params string[] values)
        {
            writer.WriteLine($"[{sectionName}]");
            for (int i = 1; i <= values.Length; i++) writer.WriteLine($"{i}={values[i - 1]}");
            writer.WriteLine();
        }

        /// <summary>
        /// Always writes exactly four keys, 1 to 4, holding the p, c, u and hc aliases in that
        /// order.
        /// </summary>
        static void WriteConn(StreamWriter writer, string connName, string p, string c, string u, string hc)
        {
            writer.WriteLine($"[{connName}]");
            writer.WriteLine($"1={p}");
            writer.WriteLine($"2={c}");
            writer.WriteLine($"3={u}");
            writer.WriteLine($"4={hc}");
            writer.WriteLine();
        }






        /// <summary>
        /// These groups are filled in textual order during type initialization, after the path and
        /// registry fields above. Each call reads the INI again; if the file is missing, the first
        /// call writes it and the later calls read that new file. When a read fails,
        /// getAttIniAttributes leaves an empty array for that group.
        /// </summary>
        public static string[] attDefsPartNum = getAttIniAttributes("PartNum");
        public static string[] attDefsEnterpriseCode = getAttIniAttributes("Enterprise Code");
        public static string[] attDefsCatalogCode = getAttIniAttributes("Mfg");
        public static string[] attDefsQty = getAttIniAttributes("Qty");
        public static string[] attDefsOptions = getAttIniAttributes("Options");
        public static string[] attDefsTag1 = getAttIniAttributes("Tag1");
        public static string[] attDefsTag2 = getAttIniAttributes("Tag2");
        public static string[] attDefsTag3 = getAttIniAttributes("Tag3");
        public static string[] attDefsTag4 = getAttIniAttributes("Tag4");
        public static string[] attDefsTag5 = getAttIniAttributes("Tag5");
        public static string[] attDefsDescrip = getAttIniAttributes("Descrip");
        public static string[] attDefsIText = getAttIniAttributes("IText");
        public static string[] attDefsIText2 = getAttIniAttributes("IText2");
        public static string[] attDefsIText3 = getAttIniAttributes("IText3");
        public static string[] attDefsIText4 = getAttIniAttributes("IText4");
        public static string[] attDefsIText5 = getAttIniAttributes("IText5");
        public static string[] attDefsIText6 = getAttIniAttributes("IText6");
        public static string[] attDefsConn1 = getAttIniAttributes("Conn1");
        public static string[] attDefsConn2 = getAttIniAttributes("Conn2");
        public static string[] attDefsConn3 = getAttIniAttributes("Conn3");
        public static string[] attDefsConn4 = getAttIniAttributes("Conn4");







        /// <summary>
        /// Returns null when btr is null or the block definition has no preview icon; otherwise it
        /// returns its PreviewIcon bitmap.
        /// </summary>
        public static Bitmap getPreviewIcon(BlockTableRecord btr)
        {
            Bitmap btrPreviewIcon = null;
            if (btr != null)
                if (btr.HasPreviewIcon)
                    btrPreviewIcon = btr.PreviewIcon;
            return btrPreviewIcon;
        }







        #region CapitalParts






        /// <summary>
        /// Scans br's attributes in collection order and returns the first whose tag is exactly
        /// PSUT1. The comparison is case-sensitive, unlike the tag/value lookup in
        /// getAttributeValue. Each attribute is opened for read in the caller's transaction, so the
        /// returned reference is only usable while that transaction is open. Returns null when
        /// there is no match or no attributes.
        /// </summary>
        public static AttributeReference getUserTextAttribute1(Transaction acTrans, BlockReference br)
        {
            foreach (ObjectId arId in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(arId, OpenMode.ForRead);
                if (ar.Tag == "PSUT1")
                    return ar;
            }
            return null;
        }

        /// <summary>
        /// Same search as getUserTextAttribute1, for the tag PSUT2.
        /// </summary>
        public static AttributeReference getUserTextAttribute2(Transaction acTrans, BlockReference br)
        {
            foreach (ObjectId arId in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(arId, OpenMode.ForRead);
                if (ar.Tag == "PSUT2")
                    return ar;
            }
            return null;
        }

        /// <summary>
        /// Same search as getUserTextAttribute1, for the tag PSUT3.
        /// </summary>
        public static AttributeReference getUserTextAttribute3(Transaction acTrans, BlockReference br)
        {
            foreach (ObjectId arId in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(arId, OpenMode.ForRead);
                if (ar.Tag == "PSUT3")
                    return ar;
            }
            return null;
        }

        /// <summary>
        /// Each of these wrappers passes one alias group to getAttributeReference, so the INI
        /// groups, not this code, decide which tags count as a part number, catalog code or tag.
        /// </summary>
        public static AttributeReference getPartNumAttribute(Transaction acTrans, BlockReference br)
        { return getAttributeReference(acTrans, br, attDefsPartNum); }

        public static AttributeReference getCatalogCodeAttribute(Transaction acTrans, BlockReference br)
        { return getAttributeReference(acTrans, br, attDefsCatalogCode); }

        public static AttributeReference getEnterpriseCodeAttribute(Transaction acTrans, BlockReference br)
        { return getAttributeReference(acTrans, br, attDefsEnterpriseCode); }

        public static AttributeReference getOptionsAttribute(Transaction acTrans, BlockReference br)
        { return getAttributeReference(acTrans, br, attDefsOptions); }

        public static AttributeReference getTag1Attribute(Transaction acTrans, BlockReference br)
        { return getAttributeReference(acTrans, br, attDefsTag1); }

        public static AttributeReference getTag2Attribute(Transaction acTrans, BlockReference br)
        { return getAttributeReference(acTrans, br, attDefsTag2); }

        public static AttributeReference getTag3Attribute(Transaction acTrans, BlockReference br)
        { return getAttributeReference(acTrans, br, attDefsTag3); }

        public static AttributeReference getTag4Attribute(Transaction acTrans, BlockReference br)
        { return getAttributeReference(acTrans, br, attDefsTag4); }

        public static AttributeReference getTag5Attribute(Transaction acTrans, BlockReference br)
        { return getAttributeReference(acTrans, br, attDefsTag5); }

        /// <summary>
        /// Returns the first attribute, in br's collection order, whose tag appears in attTags. If
        /// a block carries several aliases of the group, the one earliest in the collection wins.
        /// Matching is exact and case-sensitive. An empty attTags, as left by a failed INI read,
        /// gives null.
        /// </summary>
        public static AttributeReference getAttributeReference(Transaction acTrans, BlockReference br, string[] attTags)
        {
            foreach (ObjectId arId in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(arId, OpenMode.ForRead);
                if (attTags.Contains(ar.Tag))
                    return ar;
            }
            return null;
        }




        // get attribute values
        public static string[] getAllPsAttributeValues(Transaction acTrans, BlockTableRecord btr)
        {
            // here were doing something a little different.  we are opening up the containing blocktablerecord, which
            // is placed on the autocad.  once there, we are going to look through any attributedefinitions that are defined
            // and reference the ones we are looking for.
            var symAttValues = new string[18];



            // The 18-slot result uses fixed positions: 0 enterprise code, 1 part number, 4 catalog
            // code, 5 options, 6 to 11 install texts 1 to 6, 12 quantity, 13 description, 14 to 17
            // connections 1 to 4. Slots 2 and 3 are never filled and stay null, as does any slot
            // whose group has no definition. The values are the definitions' default TextString. A
            // block with no attribute definitions returns 18 nulls.
            if (btr.HasAttributeDefinitions)
            {
                // Goes through every entity id in the definition and keeps only attribute
                // definitions. If two definitions belong to the same group, the later one
                // overwrites that slot.
                foreach (ObjectId arId in btr)
                {
                    DBObject obj = acTrans.GetObject(arId, OpenMode.ForRead);
                    AttributeDefinition attDef = obj as AttributeDefinition;
                    if (attDef != null)
                    {
                        // The else-if order sets priority: a tag listed in several groups goes
                        // only to the first group checked, with catalog code before part number
                        // and so on. The Tag1 to Tag5 groups are not read here.
                        if (attDefsCatalogCode.Contains(attDef.Tag)) { symAttValues[4] = attDef.TextString; }
                        else if (attDefsPartNum.Contains(attDef.Tag)) { symAttValues[1] = attDef.TextString; }
                        else if (attDefsEnterpriseCode.Contains(attDef.Tag)) { symAttValues[0] = attDef.TextString; }
                        else if (attDefsOptions.Contains(attDef.Tag)) { symAttValues[5] = attDef.TextString; }
                        else if (attDefsIText.Contains(attDef.Tag)) { symAttValues[6] = attDef.TextString; }
                        else if (attDefsIText2.Contains(attDef.Tag)) { symAttValues[7] = attDef.TextString; }
                        else if (attDefsIText3.Contains(attDef.Tag)) { symAttValues[8] = attDef.TextString; }
                        else if (attDefsIText4.Contains(attDef.Tag)) { symAttValues[9] = attDef.TextString; }
                        else if (attDefsIText5.Contains(attDef.Tag)) { symAttValues[10] = attDef.TextString; }
                        else if (attDefsIText6.Contains(attDef.Tag)) { symAttValues[11] = attDef.TextString; }
                        else if (attDefsQty.Contains(attDef.Tag)) { symAttValues[12] = attDef.TextString; }
                        else if (attDefsDescrip.Contains(attDef.Tag)) { symAttValues[13] = attDef.TextString; }
                        else if (attDefsConn1.Contains(attDef.Tag)) { symAttValues[14] = attDef.TextString; }
                        else if (attDefsConn2.Contains(attDef.Tag)) { symAttValues[15] = attDef.TextString; }
                        else if (attDefsConn3.Contains(attDef.Tag)) { symAttValues[16] = attDef.TextString; }
                        else if (attDefsConn4.Contains(attDef.Tag)) { symAttValues[17] = attDef.TextString; }
                    }
                }
            }

            return symAttValues;
        }

        /// <summary>
        /// Each typed getter picks one alias group and returns the matching value from a tag/value
        /// table, or an empty string when no alias is present.
        /// </summary>
        public static string getPartNumAttributeValue(string[,] tagsValues, bool PSupgradeDrw = false)
        {
            return getAttributeValue(tagsValues, attDefsPartNum, PSupgradeDrw);
        }

        public static string getCatalogCodeAttributeValue(string[,] tagsValues, bool PSupgradeDrw = false)
        {
            return getAttributeValue(tagsValues, attDefsCatalogCode, PSupgradeDrw);
        }

        public static string getEnterpriseCodeAttributeValue(string[,] tagsValues, bool PSupgradeDrw = false)
        {
            return getAttributeValue(tagsValues, attDefsEnterpriseCode, PSupgradeDrw);
        }

        /// <summary>
        /// A missing quantity comes back as "0" instead of an empty string. A row that is present
        /// but holds "" also becomes "0", while a stored null is returned as null, because only ""
        /// is replaced.
        /// </summary>
        public static string getQtyAttributeValue(string[,] tagsValues, bool PSupgradeDrw = false)
        {
            string qty = getAttributeValue(tagsValues, attDefsQty, PSupgradeDrw);
            if (qty == "") return "0";
            return qty;
        }

        public static string getOptionsAttributeValue(string[,] tagsValues, bool PSupgradeDrw = false)
        {
            return getAttributeValue(tagsValues, attDefsOptions, PSupgradeDrw);
        }

        public static string getDescripAttributeValue(string[,] tagsValues, bool PSupgradeDrw = false)
        {
            return getAttributeValue(tagsValues, attDefsDescrip, PSupgradeDrw);
        }

        public static string getTag1AttributeValue(string[,] tagsValues, bool PSupgradeDrw = false)
        {
            return getAttributeValue(tagsValues, attDefsTag1, PSupgradeDrw);
        }

        public static string getTag2AttributeValue(string[,] tagsValues, bool PSupgradeDrw = false)
        {
            return getAttributeValue(tagsValues, attDefsTag2, PSupgradeDrw);
        }

        public static string getTag3AttributeValue(string[,] tagsValues, bool PSupgradeDrw = false)
        {
            return getAttributeValue(tagsValues, attDefsTag3, PSupgradeDrw);
        }

        public static string getTag4AttributeValue(string[,] tagsValues, bool PSupgradeDrw = false)
        {
            return getAttributeValue(tagsValues, attDefsTag4, PSupgradeDrw);
        }

        public static string getTag5AttributeValue(string[,] tagsValues, bool PSupgradeDrw = false)
        {
            return getAttributeValue(tagsValues, attDefsTag5, PSupgradeDrw);
        }

        public static string getIText1AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsIText, false);
        }

        public static string getIText2AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsIText2, false);
        }

        public static string getIText3AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsIText3, false);
        }

        public static string getIText4AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsIText4, false);
        }

        public static string getIText5AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsIText5, false);
        }

        public static string getIText6AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsIText6, false);
        }

        public static string getConn1AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsConn1, false);
        }

        public static string getConn2AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsConn2, false);
        }

        public static string getConn3AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsConn3, false);
        }

        public static string getConn4AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsConn4, false);
        }

        /// <summary>
        /// Walks tagsValues row by row, with column 0 as the tag and column 1 as its value, and
        /// compares each row's tag with every alias in attDefsTag, ignoring case. The first
        /// matching row wins, so row order, not alias order, settles ties. For example, rows (pspn,
        /// 123) then (PARTNO, 456) searched with PSPN and PARTNO as aliases return "123". Returns
        /// "" when nothing matches or the table has no rows.
        /// </summary>
        public static string getAttributeValue(string[,] tagsValues, string[] attDefsTag, bool PSupgradeDrw = false)
        {
            for (int i = 0; i < tagsValues.GetLength(0); i++)
            {
                string foundTag = tagsValues[i, 0];
                for (int j = 0; j < attDefsTag.Length; j++)
                {
                    if (String.Compare(attDefsTag[j], foundTag, true) == 0) return tagsValues[i, 1];
                }
            }
            return "";
        }

        /// <summary>
        /// Maps an attribute tag to the matching psSymbol property, the reverse direction of the
        /// getters above. Groups are tested in a fixed order starting with part number, so a tag
        /// found in two groups returns the earlier group's property. The match is case-sensitive,
        /// and a tag in no group returns null.
        /// </summary>
        public static string getAttributeValue(string tag, psSymbol ps)
        {
            if (attDefsPartNum.Contains(tag)) return ps.partNumber;          // PartNo or Style
            if (attDefsEnterpriseCode.Contains(tag)) return ps.enterpriseCode;      // Plant
            if (attDefsCatalogCode.Contains(tag)) return ps.catalogCode;            // Manufacturer
            if (attDefsQty.Contains(tag)) return ps.quantity;                       // Qty
            if (attDefsOptions.Contains(tag)) return ps.options;                    // On or Off
            if (attDefsTag1.Contains(tag)) return ps.tag1;                      // TAG1 or Alias 1
            if (attDefsTag2.Contains(tag)) return ps.tag2;                      // TAG2 or Alias 2
            if (attDefsTag3.Contains(tag)) return ps.tag3;                      // TAG3 or Alias 3
            if (attDefsTag4.Contains(tag)) return ps.tag4;                      // Global Change
            if (attDefsTag5.Contains(tag)) return ps.tag5;                      // TAG5 or Tag Number st the time of mod
            if (attDefsDescrip.Contains(tag)) return ps.description;                // Description
            if (attDefsIText.Contains(tag)) return ps.iText1;
            if (attDefsIText2.Contains(tag)) return ps.iText2;
            if (attDefsIText3.Contains(tag)) return ps.iText3;
            if (attDefsIText4.Contains(tag)) return ps.iText4;
            if (attDefsIText5.Contains(tag)) return ps.iText5;
            if (attDefsIText6.Contains(tag)) return ps.iText6;
            if (attDefsConn1.Contains(tag)) return ps.conn1;
            if (attDefsConn2.Contains(tag)) return ps.conn2;
            if (attDefsConn3.Contains(tag)) return ps.conn3;
            if (attDefsConn4.Contains(tag)) return ps.conn4;
            return null;
        }

        /// <summary>
        /// Reports whether br carries a PSUT1 attribute, using the same exact, case-sensitive match
        /// as getUserTextAttribute1. PSUT2 and PSUT3 are not considered.
        /// </summary>
        public static bool hasUserTextAttribute(Transaction acTrans, BlockReference br)
        {
            foreach (ObjectId arId in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(arId, OpenMode.ForRead);
                if (ar.Tag == "PSUT1")
                    return true;
            }
            return false;
        }






        /// <summary>
        /// Checks the entity against the active document's database.
        /// </summary>
        public static bool isThisAProjectSymbol(ObjectId id)
        { return isThisAProjectSymbol(null, id); }


        /// <summary>
        /// Here a project symbol is any block reference with at least one attribute whose tag is in
        /// the PartNum group. When db is null, the active document's database is used, which
        /// requires an open document. The method opens and commits its own transaction, so it works
        /// without an outer one. Objects that are not block references give false, because the as
        /// cast yields null.
        /// </summary>
        public static bool isThisAProjectSymbol(Database db, ObjectId id) {
            Database localDb;
            if (db == null) {
                localDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            }
            else {
                localDb = db;
            }
            bool result = false;
            using (var acTrans = localDb.TransactionManager.StartTransaction()) {

                var br = acTrans.GetObject(id, OpenMode.ForRead) as BlockReference;

                if (br != null && br.AttributeCollection.Count > 0) {
                    for (int i = 0; i < br.AttributeCollection.Count; i++) {

                        var ar = (AttributeReference)acTrans.GetObject(br.AttributeCollection[i], OpenMode.ForRead);

                        if (ar != null && attDefsPartNum.Contains(ar.Tag)) {
                            result = true;
                            break;
                        }
                    }
                }

                acTrans.Commit();
            }
            return result;
        }




        /// <summary>
        /// Creates the zip copy folder when it is missing, then builds a fresh DirectoryInfo to
        /// confirm it exists. Returns that instance, or null if the folder still does not exist.
        /// The trailing backslash does not change which folder is made, and CreateDirectory also
        /// creates any missing parent folders.
        /// </summary>
        public static DirectoryInfo makePsZipCopyFilesFolder()
        {
            DirectoryInfo psFolder = existPsZipCopyFilesFolder();
            if (!psFolder.Exists)
            {
                Directory.CreateDirectory($"{sBraviTecZipCopyFilesPath}{"\\"}");
            }

            psFolder = existPsZipCopyFilesFolder();
            if (psFolder.Exists) return psFolder;

            else return null;
        }


        /// <summary>
        /// Same create-then-recheck steps as makePsZipCopyFilesFolder, for the zip files folder.
        /// </summary>
        public static DirectoryInfo makePsZipFilesFolder()
        {
            DirectoryInfo psFolder = existPsZipFilesFolder();
            if (!psFolder.Exists)
            {
                Directory.CreateDirectory($"{sBraviTecZipFilesPath}{"\\"}");
            }

            psFolder = existPsZipFilesFolder();
            if (psFolder.Exists) return psFolder;

            else return null;
        }






        /// <summary>
        /// Same create-then-recheck steps for the typicals folder. Debug lines are printed only
        /// when the dev flag read from the registry is true.
        /// </summary>
        public static DirectoryInfo makeTypicalsFolder() {

            DirectoryInfo psFolder = existPsTypicalsFolder();

            if (!psFolder.Exists) {
                if (dev) nordeTix.Methods.pln($"{psFolder.FullName} does not exist and is being created.");
                Directory.CreateDirectory($"{sBraviTecTypicalsPath}{"\\"}");
            }

            psFolder = existPsTypicalsFolder();
            if (psFolder.Exists) {
                if (dev) nordeTix.Methods.pln($"{psFolder.FullName} does exist.");
                return psFolder;
            }
            else return null;

        }




        /// <summary>
        /// Specials-folder version of makeTypicalsFolder, with the same debug output and null
        /// result when creation does not take effect.
        /// </summary>
        public static DirectoryInfo makeSpecialsFolder() {

            DirectoryInfo psFolder = existPsSpecialsFolder();
            if (!psFolder.Exists) {
                if (dev) nordeTix.Methods.pln($"{psFolder.FullName} does not exist and is being created.");
                Directory.CreateDirectory($"{sBraviTecSpecialsPath}{"\\"}");
            }

            psFolder = existPsSpecialsFolder();
            if (psFolder.Exists) {
                if (dev) nordeTix.Methods.pln($"{psFolder.FullName} does exist.");
                return psFolder;
            }
            else return null;

        }







        /// <summary>
        /// Appends a fixed "-3" to a name that valid.str accepts, so "PUMP" becomes "PUMP-3";
        /// otherwise it returns null. Calling it on its own result gives "PUMP-3-3", and the
        /// drawing is not checked for an existing name.
        /// </summary>
        public static string makeUniqueSymbol3d(string symbol3d)
        {
            if (valid.str(symbol3d)) return $"{symbol3d}-3";

            return null;
        }



        /// <summary>
        /// Shows a modal OK box with a stop icon. It only informs the user; ending the command is
        /// left to the caller.
        /// </summary>
        public static void noPsExitMessageBox(string title)
        {
            MessageBox.Show("There are no BraviTec in this drawing and because of that this command is closing.",
                  title,
                  MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }




        /// <summary>
        /// Copies a psSymbol's values onto br inside the caller's transaction. Catalog code,
        /// enterprise code, part number and options are passed through as they are, including null
        /// or empty, to the first attribute of each group. Tags and install texts go through array
        /// overloads that skip unchanged values; tags are also filtered by valid.str, and install
        /// texts skip null or empty values. Quantity, description and connections are not written
        /// here.
        /// </summary>
        public static void setAttributeValues(Transaction acTrans, BlockReference br, psSymbol ps)
        {

            setCatalogCodeAttributeValues(acTrans, br, ps.catalogCode);
            setEnterpriseCodeAttributeValues(acTrans, br, ps.enterpriseCode);
            setPartNumberAttributeValues(acTrans, br, ps.partNumber);
            setOptionAttributeValues(acTrans, br, ps.options);


            // Each index is the tag number minus one, which is the layout setTagAttributeValues
            // reads.
            string[] tagsValues = new string[5];
            {
                tagsValues[0] = ps.tag1;
                tagsValues[1] = ps.tag2;
                tagsValues[2] = ps.tag3;
                tagsValues[3] = ps.tag4;
                tagsValues[4] = ps.tag5;
            }
            setTagAttributeValues(acTrans, br, tagsValues);


            // Indexes 0 to 5 hold install texts 1 to 6, in the order setITextAttributeValues reads
            // them.
            string[] iTextValues = new string[6];
            {
                iTextValues[0] = ps.iText1;
                iTextValues[1] = ps.iText2;
                iTextValues[2] = ps.iText3;
                iTextValues[3] = ps.iText4;
                iTextValues[4] = ps.iText5;
                iTextValues[5] = ps.iText6;
            }
            setITextAttributeValues(acTrans, br, iTextValues);
        }




        /// <summary>
        /// Sets the first attribute, in collection order, whose tag is in attDefs, then stops, so
        /// other attributes of the same group keep their old text. The attribute is upgraded to
        /// write mode in the caller's transaction, and the change is kept only if the caller
        /// commits. A null br is ignored.
        /// </summary>
        public static void setAttributeValues(Transaction acTrans, BlockReference br, string[] attDefs, string newValue)
        {
            if (br != null)
            {
                foreach (ObjectId arId in br.AttributeCollection)
                {
                    AttributeReference ar = (AttributeReference)acTrans.GetObject(arId, OpenMode.ForRead);
                    if (ar != null)
                        if (attDefs.Contains(ar.Tag))
                        {
                            ar.UpgradeOpen();
                            ar.TextString = newValue;
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// Writes to the first attribute of the Mfg group, which is loaded into attDefsCatalogCode.
        /// </summary>
        public static void setCatalogCodeAttributeValues(Transaction acTrans, BlockReference br, string newValue)
        { setAttributeValues(acTrans, br, attDefsCatalogCode, newValue); }




        /// <summary>
        /// Entries 0 to 3 of newConnValues target Conn1 to Conn4. A missing entry throws only when
        /// an attribute of that group is reached. Unlike setAttributeValues, every matching
        /// attribute is updated, not just the first, and an attribute that already holds the new
        /// text is not opened for write. Empty strings are written like any other value.
        /// </summary>
        public static void setConnAttributeValues(Transaction acTrans, BlockReference br, string[] newConnValues)
        {
            foreach (ObjectId arId in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(arId, OpenMode.ForRead);
                if (ar != null)
                {
                    if (attDefsConn1.Contains(ar.Tag) && ar.TextString != newConnValues[0]) {
                        ar.UpgradeOpen();
                        ar.TextString = newConnValues[0];
                    }
                    else if (attDefsConn2.Contains(ar.Tag) && ar.TextString != newConnValues[1]) {
                        ar.UpgradeOpen();
                        ar.TextString = newConnValues[1];
                    }
                    else if (attDefsConn3.Contains(ar.Tag) && ar.TextString != newConnValues[2]) {
                        ar.UpgradeOpen();
                        ar.TextString = newConnValues[2];
                    }
                    else if (attDefsConn4.Contains(ar.Tag) && ar.TextString != newConnValues[3]) {
                        ar.UpgradeOpen();
                        ar.TextString = newConnValues[3];
                    }
                }
            }
        }


        /// <summary>
        /// Writes only the first Descrip attribute found; a null or empty value is written as it
        /// is.
        /// </summary>
        public static void setDescriptionAttributeValues(Transaction acTrans, BlockReference br, string newValue)
        { setAttributeValues(acTrans, br, attDefsDescrip, newValue); }


        /// <summary>
        /// Writes only the first Enterprise Code attribute found.
        /// </summary>
        public static void setEnterpriseCodeAttributeValues(Transaction acTrans, BlockReference br, string newValue)
        { setAttributeValues(acTrans, br, attDefsEnterpriseCode, newValue); }







        /// <summary>
        /// Masked install-text writer: setITextValues[k] decides whether text k+1 is written, and a
        /// set flag writes the value even when it is empty or unchanged. The flags are read for
        /// each attribute until a branch matches, so setITextValues needs six entries. An attribute
        /// whose tag fits several groups is handled by the first group whose flag is set and whose
        /// aliases contain the tag.
        /// </summary>
        public static void setITextAttributeValues(Transaction acTrans, BlockReference br, bool[] setITextValues, string[] iTextValues)
        {
            // These locals point to the same static group arrays, so the branches below behave as
            // if they read the fields directly.
            string[] attDefsIText = Methods.attDefsIText;
            string[] attDefsIText2 = Methods.attDefsIText2;
            string[] attDefsIText3 = Methods.attDefsIText3;
            string[] attDefsIText4 = Methods.attDefsIText4;
            string[] attDefsIText5 = Methods.attDefsIText5;
            string[] attDefsIText6 = Methods.attDefsIText6;
            foreach (ObjectId arId in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(arId, OpenMode.ForRead);
                if (ar != null)
                {
                    if (setITextValues[0] && attDefsIText.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = iTextValues[0];
                    }
                    else if (setITextValues[1] && attDefsIText2.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = iTextValues[1];
                    }
                    else if (setITextValues[2] && attDefsIText3.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = iTextValues[2];
                    }
                    else if (setITextValues[3] && attDefsIText4.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = iTextValues[3];
                    }
                    else if (setITextValues[4] && attDefsIText5.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = iTextValues[4];
                    }
                    else if (setITextValues[5] && attDefsIText6.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = iTextValues[5];
                    }
                }
            }
        }


        /// <summary>
        /// Unmasked install-text writer used by setAttributeValues: newITextValues[k] targets group
        /// k+1. A value is written only when it is non-empty and differs from the current text, so
        /// an empty entry never clears an attribute; the masked overload can clear one. Every
        /// matching attribute is updated.
        /// </summary>
        public static void setITextAttributeValues(Transaction acTrans, BlockReference br, string[] newITextValues)
        {
            foreach (ObjectId arId in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(arId, OpenMode.ForRead);
                if (ar != null)
                {
                    if (attDefsIText.Contains(ar.Tag) && ar.TextString != newITextValues[0] && !string.IsNullOrEmpty(newITextValues[0]))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newITextValues[0];
                    }
                    else if (attDefsIText2.Contains(ar.Tag) && ar.TextString != newITextValues[1] && !string.IsNullOrEmpty(newITextValues[1]))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newITextValues[1];
                    }
                    else if (attDefsIText3.Contains(ar.Tag) && ar.TextString != newITextValues[2] && !string.IsNullOrEmpty(newITextValues[2]))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newITextValues[2];
                    }
                    else if (attDefsIText4.Contains(ar.Tag) && ar.TextString != newITextValues[3] && !string.IsNullOrEmpty(newITextValues[3]))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newITextValues[3];
                    }
                    else if (attDefsIText5.Contains(ar.Tag) && ar.TextString != newITextValues[4] && !string.IsNullOrEmpty(newITextValues[4]))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newITextValues[4];
                    }
                    else if (attDefsIText6.Contains(ar.Tag) && ar.TextString != newITextValues[5] && !string.IsNullOrEmpty(newITextValues[5]))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newITextValues[5];
                    }
                }
            }
        }






        /// <summary>
        /// Same first-match write as setAttributeValues, using the Options group.
        /// </summary>
        public static void setOptionAttributeValues(Transaction acTrans, BlockReference br, string newValue)
        {
            string[] attDefsOptions = Methods.attDefsOptions;
            setAttributeValues(acTrans, br, attDefsOptions, newValue);
        }

        /// <summary>
        /// Opens and always commits its own transaction, on db or, when db is null, on the active
        /// document's database. The direct cast throws for ids that are not block references. The
        /// empty catch swallows that and any other error, so the method returns normally without
        /// writing. Only the first Options attribute is written.
        /// </summary>
        public static void setOptionAttributeValues(Database db, ObjectId id, string newValue)
        {
            Database localDb;
            if (db == null) {
                localDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            }
            else {
                localDb = db;
            }
            string[] attDefs = Methods.attDefsOptions;
            using (var acTrans = localDb.TransactionManager.StartTransaction()) {
                try {
                    var br = (BlockReference)acTrans.GetObject(id, OpenMode.ForRead);

                    if (br != null) {
                        foreach (ObjectId arId in br.AttributeCollection) {
                            AttributeReference ar = (AttributeReference)acTrans.GetObject(arId, OpenMode.ForRead);
                            if (ar != null)
                                if (attDefs.Contains(ar.Tag)) {
                                    ar.UpgradeOpen();
                                    ar.TextString = newValue;
                                    break;
                                }
                        }
                    }
                }
                catch {
                }
                acTrans.Commit();
            }
        }





        /// <summary>
        /// Writes only the first PartNum attribute found.
        /// </summary>
        public static void setPartNumberAttributeValues(Transaction acTrans, BlockReference br, string newValue)
        { setAttributeValues(acTrans, br, attDefsPartNum, newValue); }




        /// <summary>
        /// Writes only the first Qty attribute found; the empty-to-"0" rule of getQtyAttributeValue
        /// is not applied here.
        /// </summary>
        public static void setQuantityAttributeValues(Transaction acTrans, BlockReference br, string newValue)
        { setAttributeValues(acTrans, br, attDefsQty, newValue); }


        /// <summary>
        /// Masked tag writer that mirrors the install-text one: setTagValues[k] controls tag k+1,
        /// and a set flag writes the value even when it is empty or unchanged. The flags are read
        /// for each attribute, so setTagValues needs five entries.
        /// </summary>
        public static void setTagAttributeValues(Transaction acTrans, BlockReference br, bool[] setTagValues, string[] tagsValues)
        {
            foreach (ObjectId arId in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(arId, OpenMode.ForRead);
                if (ar != null)
                {
                    if (setTagValues[0] && attDefsTag1.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = tagsValues[0];
                    }
                    else if (setTagValues[1] && attDefsTag2.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = tagsValues[1];
                    }
                    else if (setTagValues[2] && attDefsTag3.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = tagsValues[2];
                    }
                    else if (setTagValues[3] && attDefsTag4.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = tagsValues[3];
                    }
                    else if (setTagValues[4] && attDefsTag5.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = tagsValues[4];
                    }
                }
            }
        }


        /// <summary>
        /// Unmasked tag writer: newTagsValues[k], indexed 0 to 4 as setAttributeValues builds it,
        /// is written to tag k+1 only when valid.str accepts it and it differs from the current
        /// text. Every matching attribute is updated, not just the first.
        /// </summary>
        public static void setTagAttributeValues(Transaction acTrans, BlockReference br, string[] newTagsValues)
        {
            foreach (ObjectId arId in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(arId, OpenMode.ForRead);
                if (ar != null)
                {
                    if (attDefsTag1.Contains(ar.Tag) && valid.str(newTagsValues[0]) && ar.TextString != newTagsValues[0]) {
                        ar.UpgradeOpen();
                        ar.TextString = newTagsValues[0];
                    }
                    else if (attDefsTag2.Contains(ar.Tag) && valid.str(newTagsValues[1]) && ar.TextString != newTagsValues[1]) {
                        ar.UpgradeOpen();
                        ar.TextString = newTagsValues[1];
                    }
                    else if (attDefsTag3.Contains(ar.Tag) && valid.str(newTagsValues[2]) && ar.TextString != newTagsValues[2]) {
                        ar.UpgradeOpen();
                        ar.TextString = newTagsValues[2];
                    }
                    else if (attDefsTag4.Contains(ar.Tag) && valid.str(newTagsValues[3]) && ar.TextString != newTagsValues[3]) {
                        ar.UpgradeOpen();
                        ar.TextString = newTagsValues[3];
                    }
                    else if (attDefsTag5.Contains(ar.Tag) && valid.str(newTagsValues[4]) && ar.TextString != newTagsValues[4]) {
                        ar.UpgradeOpen();
                        ar.TextString = newTagsValues[4];
                    }
                }
            }
        }


        #endregion CapitalParts


    }
}
