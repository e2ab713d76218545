/*
 * Locates the application's configuration files on Windows, reads their INI text and pulls out
 * folder paths, active and installed enterprise codes and names, catalog entries and dialog
 * settings. Most state lives in static fields that are set once, in declaration order, the first
 * time the class is used. The PSSymbolsPointer.ini lines are cached first, and the program-files,
 * support and catalog folders are parsed from that copy. The att.ini, installed-symbols and XRF
 * paths are then built from those folders. Reading PSSymbolsActive.ini or PSPlaceA.ini can write
 * default entries into them, and several readers end the process through FileDoesNotExistMsg when
 * a required file is missing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;

namespace psCommon
{
    /// <summary>
    /// All members are static. The first use of any member runs every static initializer below
    /// once, from top to bottom, and the results are kept for the life of the process. An exception
    /// in any of those initializers surfaces as a TypeInitializationException and leaves the whole
    /// type unusable afterwards.
    /// </summary>
    public class Methods
    {

        // Name properties whether Elvalio, BraviTec, etc.
        public static string psName = psCommon.Properties.Settings.Default.sBraviTec;
        /// <summary>
        /// Built only from the constant pmName, so it works here no matter where it sits among the
        /// other fields.
        /// </summary>
        public static string companyName = Methods.getPmCompanyName();
        /// <summary>
        /// The roaming and program-data folders carry no trailing backslash, so every path builder
        /// below inserts one itself.
        /// </summary>
        public static string roamingFolder = Methods.getRoamingFolder();
        public static string programDataFolder = Methods.getProgramDataFolder();
        public static string windowsTempFolder = Methods.getWindowsTempFolder();
        public static string windowsMyDocumentsFolder = Methods.getWindowsMyDocumentsFolder();

        // Psymbols Symbol file Paths
        public static string psSymbolsPointerPathFilename = Methods.getPsSymbolsPointerPathFilename();
        /// <summary>
        /// Read once during type initialization. Every getPsProgramFiles*,
        /// getPsEnterpriseSupportFiles and getPsCatalogsInstalledINI call parses this cached copy,
        /// so edits made to the file on disk after first use are not seen. It must stay above every
        /// field that calls those getters, because until this line runs the field is null and they
        /// return null.
        /// </summary>
        public static string[] psSymbolsPointerIni = Files.readFile(psSymbolsPointerPathFilename);
        public static string psSymbolsActivePathFilename = Methods.getPsSymbolsActivePathFilename();
        /// <summary>
        /// If PSSymbolsActive.ini is missing on first use, readPSSymbolsActiveIni writes a stub
        /// file and returns null. This cached array then stays null for the rest of the run even
        /// though the file now exists, and readActiveCatalogs and readXrfData return null as a
        /// result.
        /// </summary>
        public static string[] psSymbolsActiveIni = Methods.readPSSymbolsActiveIni();
        /// <summary>
        /// PSPlaceA.ini is taken from the roaming folder through getPsPlaceAPathFilenameNew, not
        /// from the program-data folder that getPsPlaceAPathFilename builds. readPsPlaceAIni, the
        /// dialog-position writers and the two active-enterprise fields all use this path.
        /// </summary>
        public static string psPlaceAPathFilename = Methods.getPsPlaceAPathFilenameNew();

        /// <summary>
        /// These constants are compile-time values, so the initializers above can use them even
        /// though they appear earlier in the file.
        /// </summary>
        public const string pmName = "LanleVel";
        public const string psSymbolsPointerFilename = "PSSymbolsPointer.ini";
        public const string psSymbolsActiveFilename = "PSSymbolsActive.ini";
        public const string psPlaceAFilename = "PSPlaceA.ini";
        public const string psAttIniFilename = "att.ini";

        // BraviTec attributes.

        public static string psAttR17PathFilename = Methods.getPsAttR17PathFilename();
        public static string psAttR18PathFilename = Methods.getPsAttR18PathFilename();
        public static string psAttR19PathFilename = Methods.getPsAttR19PathFilename();
        public static string psAttR19OEMPathFilename = Methods.getPsAttR19OEMPathFilename();
        public static string psAttR20PathFilename = Methods.getPsAttR20PathFilename();
        public static string psAttR20OEMPathFilename = Methods.getPsAttR20OEMPathFilename();
        public static string psAttR21PathFilename = Methods.getPsAttR21PathFilename();
        public static string psAttR21OEMPathFilename = Methods.getPsAttR21OEMPathFilename();
        public const string pathWithEnv = "%USERPROFILE%\\AppData\\Roaming\\LanleVel\\att.ini";
        /// <summary>
        /// Points straight at ATT.ini in the roaming folder, for example
        /// %APPDATA%\&lt;pmName&gt;\ATT.ini. psAttR22PathFilename takes this value instead of
        /// calling getPsAttR22PathFilename, so the R22 path does not depend on
        /// PSSymbolsPointer.ini.
        /// </summary>
        public static string filePath = getRoamingFolder() + "\\ATT.ini"; // the name the setup program fills
        public static string psAttR22PathFilename = filePath;
        public static string psAttR22OEMPathFilename = Methods.getPsAttR22OEMPathFilename();
        public static string psAttR23PathFilename = Methods.getPsAttR23PathFilename();
        public static string psAttR23OEMPathFilename = Methods.getPsAttR23OEMPathFilename();

        // BraviTec catalog data.


        public static bool isValidAccessCode;


        // LanleVel Symbols Directory
        public static string psProgramFiles2007 = Methods.getPsProgramFiles2007(); // psProgramFiles from PSSymbolsPointer.ini      
        // PSM Files Directory
        public static string psEnterpriseSupportFiles = Methods.getPsEnterpriseSupportFiles();  // psMfgSupportFiles from PSSymbolsPointer.ini
        // CatalogsInstalled.ini 
        public static string psCatalogsInstalledINI = Methods.getPsCatalogsInstalledINI(); // psCatalogsInstalledINI   
        // Sylads data 
        public static string psSyladsSymbols = "aaa";

        /// <summary>
        /// Each of these holds the value of the matching [ProgramFiles…] or [ProgramFilesOEM…]
        /// section in the cached pointer INI, or null when no key line follows that header.
        /// </summary>
        public static string psProgramFiles2010 = Methods.getPsProgramFiles2010();
        public static string psProgramFiles2013 = Methods.getPsProgramFiles2013();
        public static string psProgramFilesOEM2013 = Methods.getPsProgramFilesOEM2013();
        public static string psProgramFiles2015 = Methods.getPsProgramFiles2015();
        public static string psProgramFilesOEM2015 = Methods.getPsProgramFilesOEM2015();

        // Symbols installed from the PSSymbolInstalled.ini file.

        public const string psSymbolsInstalledFilename = "PSSymbolsInstalled.ini";
        /// <summary>
        /// Resolved only when the catalogs folder entry passes valid.str. The entry is then used as
        /// a format string, so for an entry C:\Cat\{1}\ the folder checked is
        /// C:\Cat\&lt;pmName&gt;\ and PSSymbolsInstalled.ini is looked for inside it. A null here
        /// makes existPsSymbolsInstalled return false and readPsSymbolsInstalledIni end the
        /// process.
        /// </summary>
        public static string psSymbolsInstalledPathFilename = valid.str(psCatalogsInstalledINI) ? Methods.getPsProgramFilesCADCATValidate(psCatalogsInstalledINI, psSymbolsInstalledFilename) : null;

        /// <summary>
        /// Both of these fields call readPsPlaceAIni, which writes defaults into PSPlaceA.ini when
        /// the file or its ActiveMfg key is missing, so the first use of the class can create or
        /// change that file. psPlaceAPathFilename must be set above this line.
        /// </summary>
        public static string psActiveEnterpriseName = Methods.getPsActiveEnterpriseName();
        /// <summary>
        /// After readPsPlaceAIni has just written its default, this resolves to that default
        /// ActiveMfg value.
        /// </summary>
        public static string psActiveEnterpriseCode = Methods.getPsActiveEnterpriseCode();

        // BraviTec folders setup        
        public const string pathCannotBeNull = "One of the paths cannot be NULL. Make sure {0} at {1} exists.";
        public static string sTypicals = psCommon.Properties.Settings.Default.sTypicals; // sTypicals = typ
        public static string sSpecials = psCommon.Properties.Settings.Default.sSpecials; // sSpecials = spec
        public static string sZip = psCommon.Properties.Settings.Default.sZip;  // sZip = zip
        // Folders can remain in My Documents for now.
        public static string sFilesToCopy = psCommon.Properties.Settings.Default.sFilesToCopy;  // sFilesToCopy = files_to_copy
        /// <summary>
        /// These folders sit under My Documents\&lt;psName&gt;. For example, with sTypicals set to
        /// typ, the typicals folder is &lt;My Documents&gt;\&lt;psName&gt;\typ. They need
        /// windowsMyDocumentsFolder, psName and the s* settings above, so they must stay below
        /// them.
        /// </summary>
        public static string psTypicalsPath = Methods.getPsTypicalsPath();
        public static string psSpecialsPath = Methods.getPsSpecialsPath();
        /// <summary>
        /// With the values noted at the settings fields, this is &lt;My
        /// Documents&gt;\&lt;psName&gt;\zip\files_to_copy.
        /// </summary>
        public static string psZipCopyFilesPath = Methods.getPsZipCopyFilesPath();
        public static string psZipFilesPath = Methods.getPsZipFilesPath();
        // XRF Files 17-18
        public static string psActiveEnterpriseXrfPathFilename = Methods.getPsActiveEnterpriseXrfPathFilename();  // psename
        /// <summary>
        /// Empty until a caller assigns it; readZxfFile reads whatever this holds at the moment it
        /// is called.
        /// </summary>
        public static string zxfPath = "";
        private static bool dev = registry.pmDebugMessagesValueGet();

        /// <summary>
        /// Returns true only when the stored path passes valid.str and names an existing file. A
        /// path that names a directory gives false, since FileInfo.Exists is false for directories.
        /// </summary>
        public static bool existPsAttR17()
        {
            string attLocation = psAttR17PathFilename;
            if (valid.str(attLocation))
            {
                FileInfo fi = new FileInfo(attLocation);
                if (fi.Exists) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Same check as existPsAttR17, against the R18 path.
        /// </summary>
        public static bool existPsAttR18()
        {
            string attLocation = psAttR18PathFilename;
            if (valid.str(attLocation))
            {
                FileInfo fi = new FileInfo(attLocation);
                if (fi.Exists) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Same check as existPsAttR17, against the R19 path.
        /// </summary>
        public static bool existPsAttR19()
        {
            string attLocation = psAttR19PathFilename;
            if (valid.str(attLocation))
            {
                FileInfo fi = new FileInfo(attLocation);
                if (fi.Exists)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same check as existPsAttR17, against the R19 OEM path.
        /// </summary>
        public static bool existPsAttR19OEM()
        {
            string attLocation = psAttR19OEMPathFilename;
            if (valid.str(attLocation))
            {
                FileInfo fi = new FileInfo(attLocation);
                if (fi.Exists)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Requires the roaming folder to exist before it looks for the file; if that folder is
        /// missing the result is false.
        /// </summary>
        public static bool existPsSymbolsActiveIni()
        {
            DirectoryInfo di = new DirectoryInfo(roamingFolder);
            if (di.Exists)
                if (File.Exists(psSymbolsActivePathFilename))
                    return true;
            return false;
        }

        /// <summary>
        /// This overload still gates on the roaming folder, not on the folder of psSActive.
        /// readZxfFile passes zxfPath here, so it gets false whenever the roaming folder is absent,
        /// wherever the zxf file lives.
        /// </summary>
        public static bool existPsSymbolsActiveIni(string psSActive)
        {
            DirectoryInfo di = new DirectoryInfo(roamingFolder);
            if (di.Exists)
                if (File.Exists(psSActive))
                    return true;
            return false;
        }

        /// <summary>
        /// Requires the program-data folder to exist before checking the pointer file itself.
        /// </summary>
        public static bool existPsSymbolsPointerIni()
        {
            DirectoryInfo di = new DirectoryInfo(programDataFolder);
            if (di.Exists)
                if (File.Exists(psSymbolsPointerPathFilename))
                    return true;
            return false;
        }

        /// <summary>
        /// Gates on the program-data folder regardless of where psSPointer points.
        /// </summary>
        public static bool existPsSymbolsPointerIni(string psSPointer)
        {
            DirectoryInfo di = new DirectoryInfo(programDataFolder);
            if (di.Exists)
                if (File.Exists(psSPointer))
                    return true;
            return false;
        }

        /// <summary>
        /// psActiveEnterpriseXrfPathFilename comes from string concatenation and is never null.
        /// When both parts are null it is just .xrf, which FileInfo resolves against the current
        /// directory.
        /// </summary>
        public static bool existPsActiveEnterpriseXrf()
        {
            FileInfo fi = new FileInfo(psActiveEnterpriseXrfPathFilename);
            if (fi.Exists) { return true; } else return false;
        }

        /// <summary>
        /// File.Exists returns false rather than throwing for null, empty or malformed paths.
        /// </summary>
        public static bool existPsPlaceAIni()
        {
            if (File.Exists(psPlaceAPathFilename)) return true; else return false;
        }

        public static bool existPsPlaceAIni(string prideRaIni)
        {
            if (File.Exists(prideRaIni)) return true; else return false;
        }

        /// <summary>
        /// Uses the cached psSymbolsInstalledPathFilename, which was checked against the disk
        /// during type initialization. This call checks again at call time, so a file deleted since
        /// then gives false.
        /// </summary>
        public static bool existPsSymbolsInstalled()
        {
            string psSymbolsInstalledFileNamePath = psSymbolsInstalledPathFilename;
            if (valid.str(psSymbolsInstalledFileNamePath))
            {
                FileInfo fi = new FileInfo(psSymbolsInstalledFileNamePath);
                if (fi.Exists) return true;
            }
            return false;
        }

        public static bool existPsSymbolsInstalled(string pssPath)
        {
            if (valid.str(pssPath))
            {
                FileInfo fi = new FileInfo(pssPath);
                if (fi.Exists) return true;
            }
            return false;
        }

        /// <summary>
        /// Reads keys 1 through 7 of the given section. It returns seven entries when doesFileExist
        /// is true and null otherwise; the flag is not checked against the disk here.
        /// </summary>
        public static string[] getAttIniAttributes(bool doesFileExist, string attIniPathFilename, string category)
        {
            if (doesFileExist)
            {
                string[] attributes = new string[0];
                for (int i = 1; i <= 7; i++)
                {
                    // Splitting on NUL and taking the first piece keeps the text before the first
                    // NUL character. A slot is filled even when its key is absent, so the
                    // positions stay aligned with keys 1 to 7.
                    string[] attribute = Ini.IniReadValue(attIniPathFilename, category, i.ToString()).Split(new char[] { '\0' });
                    // The array grows by one on each pass and the value goes into the last slot,
                    // so index i-1 holds key i.
                    attributes = (string[])Common.Methods.ResizeArray(attributes, attributes.Length + 1);
                    attributes[attributes.Length - 1] = attribute[0];
                }
                return attributes;
            }
            else return null;
        }

        /// <summary>
        /// This method was used for the ZipUp.
        /// </summary>
        /// <param name="fileNameAndPath"></param>
        /// <returns></returns>
        public static int[] getDefCatPnLengthAndOverall(string fileNameAndPath)
        {
            // Both slots start at 0 and are overwritten only when every check below passes. A
            // missing file, a missing marker, a wrong field count or a non-positive value all
            // return {0, 0}.
            int[] valuesToReturn = new int[2];

            FileInfo fi = new FileInfo(fileNameAndPath);
            if (fi.Exists)
            {
                string[] linesText = Files.readFile(fi.FullName);

                // Contains and IndexOf compare whole lines, so the marker must stand alone on its
                // line. The CAT data is the line right after ---CAT---.
                if (linesText.Contains("---CAT---"))
                {
                    // Split into parameters.
                    string cat = linesText[(Array.IndexOf(linesText, "---CAT---")) + 1];
                    // Exactly five comma-separated fields are required; field index 4 is the
                    // part-number length.
                    string[] catValues = cat.Split(',');
                    if (catValues != null && catValues.Length == 5)
                    {
                        if (linesText.Contains("---OPT---"))
                        {
                            // For OPT the data is the line just before the ---OPT--- marker, not
                            // the line after it.
                            string opt = linesText[(Array.IndexOf(linesText, "---OPT---")) - 1];
                            string[] optValues = opt.Split(',');
                            if (optValues != null && optValues.Length == 5)
                            {
                                // Convert.ToInt16 throws FormatException for non-numeric text and
                                // OverflowException for values beyond the Int16 range; neither is
                                // caught here.
                                int catPnLength = Convert.ToInt16(catValues[4]);
                                int x1 = Convert.ToInt16(optValues[3]);
                                int x2 = Convert.ToInt16(optValues[4]);

                                if (catPnLength > 0 && x1 > 0 && x2 > 0)
                                {
                                    valuesToReturn[0] = catPnLength;
                                    // Example: CAT line a,b,c,d,12 and OPT line p,q,r,4,6 give
                                    // {12, 10}.
                                    valuesToReturn[1] = x1 + x2;
                                }
                            }
                        }
                    }
                }
            }
            return valuesToReturn;
        }

        /// <summary>
        /// Returns the currently Active PCB Enterprise (Manufacturer) name.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsActiveEnterpriseName()
        {
            // readPsPlaceAIni writes defaults when the file or its ActiveMfg key is missing, so
            // this getter can change PSPlaceA.ini as a side effect.
            string[] iniFile = readPsPlaceAIni();
            if (iniFile != null && iniFile.Length > 0)
            {
                string categoryStrSave = null;
                string psActiveMfg = null;
                string catalogStr = "ActiveMfgLongName=";
                foreach (string line in iniFile)
                {

                    // The header only switches matching on and nothing switches it off, so a
                    // matching key in any later section is accepted too.
                    if (line == "[PSPlace]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {
                        // The line must be strictly longer than the key, so an empty
                        // ActiveMfgLongName= line is passed over and the search goes on; the first
                        // non-empty value wins. Example: ActiveMfgLongName=Alpha returns Alpha.
                        if (line.Length > catalogStr.Length)
                        {
                            if (line.Substring(0, catalogStr.Length) == catalogStr)
                            {
                                // Return the PCB Enterprise (Manufacturer) name.
                                psActiveMfg = line.Substring(line.IndexOf("=") + 1);
                                return psActiveMfg;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the PCB Enterprise Names in the PSSymbolsActive.ini file "[Active Enterprises]".
        /// </summary>
        /// <returns>A <see cref="System.String">string</see> array</returns>
        public static string[] getActiveManufactureName()
        {
            // Reads the file fresh on every call. If PSSymbolsActive.ini is missing,
            // readPSSymbolsActiveIni writes a stub and this method returns null.
            string[] psMActive = readPSSymbolsActiveIni();
            if (psMActive != null && psMActive.Length > 0)
            {
                string categoryStrSav = null;
                List<string> psActiveMfgs = new List<string>();
                string catStr = "1=";
                foreach (string line in psMActive)
                {
                    if (line == "[Active Enterprises]")
                        categoryStrSav = line;
                    else if (categoryStrSav != null && line.Contains("=") && line.Length > catStr.Length)
                    {
                        // Entries are collected until the NumEntries line, which ends the scan.
                        // Entries placed after NumEntries are never seen, and a section with no
                        // NumEntries line makes the method return null. Lines of two characters or
                        // fewer, such as 1=, are skipped.
                        if (!(line.Contains("NumEntries=")))
                        {
                            // Keeps everything after the first hyphen, including the space that
                            // follows it, so 1=ABC - Alpha gives " Alpha". A line with no hyphen
                            // is kept whole, because IndexOf returns -1 and -1 + 1 is 0.
                            psActiveMfgs.Add(line.Substring(line.IndexOf("-") + 1));
                        }

                        if (line.Contains("NumEntries="))
                            return psActiveMfgs.ToArray();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the PCB Enterprise (Manufacturer) codes in the PSSymbolsActive.ini file "[Active Enterprises]".
        /// </summary>
        /// <returns>A <see cref="System.String">string</see> array</returns>
        public static string[] getActiveManufactureCode()
        {
            string[] psMActive = readPSSymbolsActiveIni();
            if (psMActive != null && psMActive.Length > 0)
            {
                string categoryStrSav = null;
                List<string> psActiveMfgs = new List<string>();
                string catStr = "1=";
                foreach (string line in psMActive)
                {
                    if (line == "[Active Enterprises]")
                        categoryStrSav = line;
                    else if (categoryStrSav != null && line.Contains("=") && line.Length > catStr.Length)
                    {
                        // Uses the same NumEntries stop rule as getActiveManufactureName.
                        if (!(line.Contains("NumEntries=")))
                        {
                            // Takes exactly three characters after the first equals sign, so 1=ABC
                            // - Alpha gives ABC. A value shorter than three characters makes
                            // Substring throw ArgumentOutOfRangeException.
                            psActiveMfgs.Add(line.Substring(line.IndexOf("=") + 1, 3));
                        }

                        if (line.Contains("NumEntries="))
                            return psActiveMfgs.ToArray();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the currently Active PCB Enterprise (Manufacturer) code.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsActiveEnterpriseCode()
        {
            string[] iniFile = readPsPlaceAIni();
            if (iniFile != null && iniFile.Length > 0)
            {
                string categoryStrSave = null;
                string psActiveMfg = null;
                string catalogStr = "ActiveMfg=";
                foreach (string line in iniFile)
                {

                    if (line == "[PSPlace]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {
                        // Matching on ActiveMfg= including the equals sign keeps
                        // ActiveMfgLongName= and ActiveMfgType= lines from matching. Because the
                        // test uses >=, an empty ActiveMfg= line matches and returns an empty
                        // string, unlike the long-name getter.
                        if (line.Length >= catalogStr.Length && line.Substring(0, catalogStr.Length) == catalogStr)
                        {
                            // Return the PCB Enterprise (Manufacturer) code.
                            psActiveMfg = line.Substring(line.IndexOf("=") + 1);
                            return psActiveMfg;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Using the PSSymbolsPointer.ini path for psSymbolsXrf location (path) and 
        /// psActiveEnterpriseCode to generate the psActiveEnterpriseXrfPathFileName.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsActiveEnterpriseXrfPathFilename()
        {
            // Plain concatenation with no separator, so the support folder needs its trailing
            // backslash, which getPsEnterpriseSupportFiles runs through
            // validateStrEndsWthBackslash.
            return (psEnterpriseSupportFiles + psActiveEnterpriseCode + ".xrf");
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR17 path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsAttR17PathFilename()
        {
            // getPsProgramFiles2007 is called twice, so the cached pointer lines are scanned
            // twice; both calls return the same value.
            string psS = getPsProgramFiles2007();
            if (valid.str(psS)) return getPsProgramFiles2007() + psAttIniFilename; else return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR18 path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsAttR18PathFilename()
        {
            // Same double call as the R17 getter, against [ProgramFiles2010].
            string psS = getPsProgramFiles2010();
            if (valid.str(psS)) return getPsProgramFiles2010() + psAttIniFilename; else return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR19 path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsAttR19PathFilename()
        {
            string psS = getPsProgramFiles2013();
            // The result is the folder plus att.ini: C:\PS2013\ gives C:\PS2013\att.ini, and a
            // missing section gives null.
            if (valid.str(psS)) return psS + psAttIniFilename; else return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR19OEM path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsAttR19OEMPathFilename()
        {
            string psS = getPsProgramFilesOEM2013();
            if (valid.str(psS)) return psS + psAttIniFilename; else return null;
        }
          
        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR20 path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsAttR20PathFilename()
        {
            string psS = getPsProgramFiles2015();
            if (valid.str(psS)) return psS + psAttIniFilename; else return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR20OEM path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsAttR20OEMPathFilename()
        {
            string psS = getPsProgramFilesOEM2015();
            if (valid.str(psS)) return psS + psAttIniFilename; else return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR21 path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsAttR21PathFilename()
        {
            // Built from the [ProgramFiles2017] section.
            string psS = getPsProgramFiles2017();
            if (valid.str(psS)) return psS + psAttIniFilename; else return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR21OEM path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsAttR21OEMPathFilename()
        {
            string psS = getPsProgramFilesOEM2017();
            if (valid.str(psS)) return psS + psAttIniFilename; else return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR22OEM path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsAttR22OEMPathFilename()
        {
            // Built from the [ProgramFilesOEM2018] section.
            string psS = getPsProgramFilesOEM2018();
            if (valid.str(psS)) return psS + psAttIniFilename; else return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR22 path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsAttR22PathFilename()
        {
            // Built from the [ProgramFiles2018] section.
            string psS = getPsProgramFiles2018();
            if (valid.str(psS)) return psS + psAttIniFilename; else return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR23OEM path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsAttR23OEMPathFilename()
        {
            // Reads the [ProgramFilesOEM2018] section, the same one getPsAttR22OEMPathFilename
            // uses, so both return the same path.
            string psS = getPsProgramFilesOEM2018();
            if (valid.str(psS)) return psS + psAttIniFilename; else return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR23 path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsAttR23PathFilename()
        {
            // Reads the [ProgramFiles2018] section, the same one getPsAttR22PathFilename uses, so
            // both return the same path.
            string psS = getPsProgramFiles2018();
            if (valid.str(psS)) return psS + psAttIniFilename; else return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute CatalogsInstalledINI path attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsCatalogsInstalledINI()
        {
            // After the [PSCatalogsInstalledINI] header, the first line that contains an equals
            // sign is returned, whatever its key. The header is never reset, so if that section
            // has no key line, the first key of a later section is returned.
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string categoryStrSave = null;
                string psCIni = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[PSCatalogsInstalledINI]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {
                        // The value is everything after the first equals sign. It later serves as
                        // a format string in getPsProgramFilesCADCATValidate, so it may carry {0},
                        // {1} and {2} placeholders.
                        psCIni = line.Substring(line.IndexOf("=") + 1);
                        return (Common.Methods.validateStrEndsWthBackslash(psCIni));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the Enterprise Catalogs
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string[] getEnterpriseCatalogs(string enterpriseCode, bool shortVersion)
        {
            // Starts empty and is returned as it is when any check fails, so callers get an empty
            // array, never null.
            string[] arrayDisplayToUser = new string[0];

            // BraviTec Catalog data stored in the PSSymbolsInstalled.ini file.

            string enterpriseString = "";
            // With shortVersion, the code is turned into a display name through
            // PSSymbolsActive.ini and that name is used as the INI section. Otherwise the argument
            // is used as the section name directly.
            if (shortVersion) enterpriseString = getPsEnterpriseName(enterpriseCode);
            else enterpriseString = enterpriseCode;

            if (valid.str(enterpriseString))
            {

                string psSymbolsInstalledFilePath = psSymbolsInstalledPathFilename;

                string numEntries = Ini.IniReadValue(psSymbolsInstalledFilePath, enterpriseString, "NumEntries");
                // The count is used only when the returned text contains a NUL character; the text
                // before the first NUL is parsed as the number of entries.
                if (numEntries.Contains('\0'))
                {
                    string[] numbers = numEntries.Split(new char[] { '\0' });
                    string checkIfEmpty = numbers[0];
                    if (checkIfEmpty != null && checkIfEmpty.Length > 0)
                    {
                        // Convert.ToInt16 limits the count to 32767 and throws on non-numeric
                        // text. j is count + 1, so the loop reads keys 1 through count;
                        // NumEntries=3 reads keys 1, 2 and 3.
                        int j = Convert.ToInt16(numbers[0]);
                        j++;
                        for (int i = 1; i < j; i++)
                        {
                            // Read each entry                
                            string[] entryValue = Ini.IniReadValue(psSymbolsInstalledFilePath, enterpriseString, i.ToString()).Split(new char[] { '\0' });
                            // Each key fills one new slot even when the key is missing, so the
                            // array length always equals the NumEntries count.
                            arrayDisplayToUser = (string[])Common.Methods.ResizeArray(arrayDisplayToUser, arrayDisplayToUser.Length + 1);
                            arrayDisplayToUser[arrayDisplayToUser.Length - 1] = entryValue[0];
                        }
                    }
                }
            }
            return arrayDisplayToUser;
        }

        /// <summary>
        /// Returns the Enterprises Installed
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string[] getEnterprisesInstalled()
        {
            // Reads the [Installed Manufacturers] section the same way getEnterpriseCatalogs reads
            // an enterprise section, but does not require a NUL in the NumEntries result. It also
            // returns an empty array when the count is missing.
            string psSymbolsInstalledFilePath = psSymbolsInstalledPathFilename;
            string[] arrayDisplayToUser = new string[0];
            string numEntries = Ini.IniReadValue(psSymbolsInstalledFilePath, "Installed Manufacturers", "NumEntries");
            string[] numbers = numEntries.Split(new char[] { '\0' });
            string checkIfEmpty = numbers[0];
            if (valid.str(checkIfEmpty))
            {
                // Example: NumEntries=2 gives j = 3, so keys 1 and 2 are read in order.
                int j = Convert.ToInt16(checkIfEmpty);
                j++;
                for (int i = 1; i < j; i++)
                {
                    // Read each entry                
                    string[] entryValue = Ini.IniReadValue(psSymbolsInstalledFilePath, "Installed Manufacturers", i.ToString()).Split(new char[] { '\0' });
                    arrayDisplayToUser = (string[])Common.Methods.ResizeArray(arrayDisplayToUser, arrayDisplayToUser.Length + 1);
                    arrayDisplayToUser[arrayDisplayToUser.Length - 1] = entryValue[0];
                }
            }
            return arrayDisplayToUser;
        }



        /// <summary>
        /// Get the Enterprise Name from the Enterprise Code.
        /// </summary>
        /// <param name="enterpriseCode">The <see cref="System.String">string</see> of 
        /// the PCB Enterprise Code.</param>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsEnterpriseName(string enterpriseCode)
        {
            string[] iniFile = readPSSymbolsActiveIni();
            if (iniFile != null && iniFile.Length > 0)
            {
                // i counts the lines the foreach has consumed, so when the header is found, i is
                // already the index of the line right after it. g is the key number expected on
                // that line.
                int i = 0;
                int g = 1;
                foreach (string line in iniFile)
                {
                    i++;
                    if (line == "[Active Enterprises]")
                    {
                        // Entry k must sit on the k-th line after the header, because g rises by
                        // one per line. A blank or comment line shifts the numbering, and later
                        // codes are then not found. The scan runs to the end of the file, not just
                        // to the end of the section.
                        for (int j = i; j < iniFile.Length; j++)
                        {
                            // A case-insensitive substring search for g=code. With the header
                            // followed by 1=ABC - Alpha, a call with ABC matches at g=1; a shorter
                            // code such as AB matches the same line.
                            if (iniFile[j].IndexOf(g.ToString() + "=" + enterpriseCode, StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                // Skips the hyphen and the space after it, so 1=ABC - Alpha yields
                                // Alpha.
                                int startStrIndex = iniFile[j].IndexOf('-') + 2;
                                return iniFile[j].Substring(startStrIndex);
                            }
                            g++;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the PSPlaceA.ini file path and name.
        /// 
        /// PSPlaceA.ini is optional.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsPlaceAPathFilename()
        {
            return (programDataFolder + "\\" + psPlaceAFilename);
        }

        /// <summary>
        /// Returns the NEW PSPlaceA.ini file path and name.
        /// 
        /// PSPlaceA.ini is optional.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsPlaceAPathFilenameNew()
        {
            // This roaming-folder variant is the one psPlaceAPathFilename is built from.
            return (getRoamingFolder() + "\\" + psPlaceAFilename);
        }

        /// <summary>
        /// A better way to get to the %appdata% folder.
        /// </summary>
        /// <returns></returns>
        public static string getApplicationDataFolder()
        {
            // Returns the same path as getRoamingFolder.
            string applicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\LanleVel";
            return applicationDataFolder;
        }

        /// <summary>
        /// Returns the LanleVel company name with a comma and Inc. at the end.
        /// 
        /// e.g. psCommon.Methods.pmName + ", " + "Inc.";
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPmCompanyName()
        {
            return pmName + ", " + "Inc.";
        }

        /// <summary>
        /// Returns the PCB Enterprise (Manufacturer) code from the enterprise name specified by the user.
        /// </summary>
        /// <param name="enterpriseName">The <see cref="System.String">string</see> of 
        /// the PCB Enterprise Name.</param>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsEnterpriseCode(string enterpriseName)
        {
            // readPsSymbolsInstalledIni ends the process through FileDoesNotExistMsg when
            // PSSymbolsInstalled.ini is missing, so this method does not return in that case.
            string[] psMEntps = readPsSymbolsInstalledIni();
            string operMsg;
            if (psMEntps != null && psMEntps.Length > 0)
            {
                // Builds the tail of a section header such as [ABC - ALPHA]. The name is
                // uppercased but the file text is not, so headers must be in upper case to match.
                operMsg = " - " + enterpriseName.ToUpper() + "]";
                int len = operMsg.Length;
                foreach (string line in psMEntps)
                {
                    // Substring(4) drops the bracket and a three-character code, so only headers
                    // with a code of exactly three characters match. For [ABC - ALPHA] and
                    // enterpriseName alpha the method returns ABC. Contains runs first, so lines
                    // too short for Substring(4) never reach it.
                    if (line.Contains(operMsg) && line.Substring(4) == operMsg)
                        return line.Substring(1, 3);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute Enterprise or Mfg SupportFiles in ProgramFilesOEM\BraviTec\.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsEnterpriseSupportFiles()
        {
            // The first key line after [MfgSupportFiles] wins; this is the same scan as
            // getPsProgramFiles2007.
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string categoryStrSave = null;
                string psMsupFiles = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[MfgSupportFiles]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {
                        psMsupFiles = line.Substring(line.IndexOf("=") + 1);
                        return (Common.Methods.validateStrEndsWthBackslash(psMsupFiles));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The enterprise symbol base filename.
        /// </summary>
        /// <param name="enterpriseCode">PCB Enterprise (Manufacturer) code.</param>
        /// <returns>A <see cref="System.String">string</see></returns>        
        public static string getPsmBaseFilenameNew(string enterpriseCode, bool SMT)
        {
            // Code ABC gives ABC, or ABCSMT when SMT is true.
            if (SMT) return string.Format("{0}SMT", enterpriseCode);
            else return string.Format("{0}", enterpriseCode);
        }

        /// <summary>
        /// Returns the PCB Enterprise (Manufacturer) filename partial string that has the size in it.
        /// </summary>
        /// <param name="enterpriseCode">PCB Enterprise (Manufacturer) code.</param>
        /// <param name="partNumber">The PCB Enterprise (Manufacturer) part number.</param>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsmPartialFilename(string enterpriseCode, string partNumber, bool smt)
        {
            // Only the first character of the part number is used, and an empty part number makes
            // Substring throw. Example: code ABC, part X123 and smt true give XABCSMT.
            string partialP = partNumber.Substring(0, 1);
            return string.Format("{0}{1}", partialP, getPsmBaseFilenameNew(enterpriseCode, smt));
        }

        /// <summary>
        /// Returns the PCB Enterprise (Manufacturer) symbol string, 2, for 2D.
        /// </summary>
        /// <param name="enterpriseCode">PCB Enterprise (Manufacturer) code.</param>
        /// <param name="partNumber">The PCB Enterprise (Manufacturer) part number.</param>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsm2dFilename(string enterpriseCode, string partNumber, bool smt)
        {
            // Appends 2, so the example above becomes XABCSMT2; getPsm3dFilename appends 3
            // instead.
            return string.Format("{0}2", getPsmPartialFilename(enterpriseCode, partNumber, smt));
        }

        /// <summary>
        /// Returns the PCB Enterprise (Manufacturer) symbol string, 3, for 3D.
        /// </summary>
        /// <param name="enterpriseCode">PCB Enterprise (Manufacturer) code.</param>
        /// <param name="partNumber">The PCB Enterprise (Manufacturer) part number.</param>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsm3dFilename(string enterpriseCode, string partNumber, bool smt)
        {
            return string.Format("{0}3", getPsmPartialFilename(enterpriseCode, partNumber, smt));
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR17 as psProgramFiles attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsProgramFiles2007()
        {
            // Scans the cached pointer lines. Once the exact [ProgramFiles2007] line is seen, the
            // first later line with an equals sign is returned, whatever its key and even if it
            // belongs to a later section. Returns null when the array is empty or no such line
            // follows the header.
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string categoryStrSave = null;
                string psProFiles = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFiles2007]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {

                        // Keeps only the text after the first equals sign, so Path=C:\PS\ yields
                        // C:\PS\ before validateStrEndsWthBackslash processes it.
                        psProFiles = line.Substring(line.IndexOf("=") + 1);
                        return (Common.Methods.validateStrEndsWthBackslash(psProFiles));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR18 as psProgramFiles attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsProgramFiles2010()
        {
            // Same scan as getPsProgramFiles2007, for the [ProgramFiles2010] header.
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string categoryStrSave = null;
                string psProFiles = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFiles2010]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {

                        psProFiles = line.Substring(line.IndexOf("=") + 1);
                        return (Common.Methods.validateStrEndsWthBackslash(psProFiles));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR19 as psProgramFiles attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsProgramFiles2013()
        {
            // Same scan as getPsProgramFiles2007, for the [ProgramFiles2013] header.
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string categoryStrSave = null;
                string psProFiles = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFiles2013]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {

                        psProFiles = line.Substring(line.IndexOf("=") + 1);
                        return (Common.Methods.validateStrEndsWthBackslash(psProFiles));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR19 as psProgramFilesOEM attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsProgramFilesOEM2013()
        {
            // Same scan as getPsProgramFiles2007, for the [ProgramFilesOEM2013] header.
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string categoryStrSave = null;
                string psProFilesOEM = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFilesOEM2013]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {

                        psProFilesOEM = line.Substring(line.IndexOf("=") + 1);
                        return (Common.Methods.validateStrEndsWthBackslash(psProFilesOEM));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini attribute AttR20 psProgramFiles attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsProgramFiles2015()
        {
            // Same scan as getPsProgramFiles2007, for the [ProgramFiles2015] header.
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string categoryStrSave = null;
                string psProFiles = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFiles2015]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {

                        psProFiles = line.Substring(line.IndexOf("=") + 1);
                        return (Common.Methods.validateStrEndsWthBackslash(psProFiles));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the backslash appended PSSymbolsPointer.ini attribute AttR20 as psProgramFilesOEM attribute.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsProgramFilesOEM2015()
        {
            // Same scan as getPsProgramFiles2007, for the [ProgramFilesOEM2015] header.
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string categoryStrSave = null;
                string psProFilesOEM = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFilesOEM2015]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {

                        psProFilesOEM = line.Substring(line.IndexOf("=") + 1);
                        return (Common.Methods.validateStrEndsWthBackslash(psProFilesOEM));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the psProgramFiles attribute in PSSymbolsPointer.ini AttR21.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsProgramFiles2017()
        {
            // Same scan as getPsProgramFiles2007, for the [ProgramFiles2017] header.
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string categoryStrSave = null;
                string psProFiles = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFiles2017]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {

                        psProFiles = line.Substring(line.IndexOf("=") + 1);
                        return (Common.Methods.validateStrEndsWthBackslash(psProFiles));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the psProgramFilesOEM attribute in PSSymbolsPointer.ini AttR21.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsProgramFilesOEM2017()
        {
            // Same scan as getPsProgramFiles2007, for the [ProgramFilesOEM2017] header.
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string categoryStrSave = null;
                string psProFilesOEM = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFilesOEM2017]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {

                        psProFilesOEM = line.Substring(line.IndexOf("=") + 1);
                        return (Common.Methods.validateStrEndsWthBackslash(psProFilesOEM));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the psProgramFiles attribute in PSSymbolsPointer.ini AttR22.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsProgramFiles2018()
        {
            // Same scan as getPsProgramFiles2007, for the [ProgramFiles2018] header.
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string categoryStrSave = null;
                string psProFiles = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFiles2018]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {

                        psProFiles = line.Substring(line.IndexOf("=") + 1);
                        return (Common.Methods.validateStrEndsWthBackslash(psProFiles));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the psProgramFilesOEM attribute in PSSymbolsPointer.ini AttR22.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsProgramFilesOEM2018()
        {
            // Same scan as getPsProgramFiles2007, for the [ProgramFilesOEM2018] header.
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string categoryStrSave = null;
                string psProFilesOEM = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFilesOEM2018]")
                        categoryStrSave = line;
                    else if (categoryStrSave != null && line.Contains("="))
                    {

                        psProFilesOEM = line.Substring(line.IndexOf("=") + 1);
                        return (Common.Methods.validateStrEndsWthBackslash(psProFilesOEM));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Use this path to write the PSSymbolsInstalled.ini Catalog files for BraviTec.
        /// </summary>
        /// <returns></returns>
        public static string getPsProgramFilesCADCAT()
        {
            // Checks the constant file name first and then the catalogs folder entry from the
            // pointer INI. Either failure is reported through Common.Methods.Message, and the
            // method returns null instead of throwing.
            if (valid.str(psSymbolsInstalledFilename))
            {
                if (valid.str(psCatalogsInstalledINI))
                    return getPsProgramFilesCADCATValidate(psCatalogsInstalledINI, psSymbolsInstalledFilename);
                else
                {
                    Exception ex = new Exception(string.Format("The {0} folder path for {1} is invalid.", psName, psSymbolsInstalledFilename));
                    Common.Methods.Message(ex);
                }
            }
            else
            {
                Exception ex = new Exception(string.Format("The {0} code file name for psSymbolsInstalled.ini is invalid.", psName));
                Common.Methods.Message(ex);
            }

            return null;
        }

        /// <summary>
        /// Use this path to write the PSSymbolsInstalled.ini Catalog files for BraviTec.
        /// </summary>
        /// <returns></returns>
        public static string getPsProgramFilesCADCATValidate(string folderString, string tempPath)
        {
            string sof = "{0}\\{1}";
            // folderString is itself the format string: {0} becomes tempPath, {1} becomes pmName
            // and {2} becomes psName. For C:\Cat\{1}\ the folder is C:\Cat\<pmName>\. Braces that
            // are not valid placeholders make string.Format throw FormatException.
            string pfCAD = string.Format(folderString, tempPath, pmName, psName);

            if (valid.folder(pfCAD))
            {
                // The file part is always psSymbolsInstalledFilename; tempPath only fills {0}
                // inside the folder. The method returns null unless both the folder and the file
                // pass the valid checks.
                string psCaCatIni = string.Format(sof, pfCAD, psSymbolsInstalledFilename);
                if (valid.file(psCaCatIni)) { return psCaCatIni; }
            }
            return null;
        }

        /// <summary>
        /// Returns the PSSymbolsActive.ini file path and name in the roaming folder.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsSymbolsActivePathFilename()
        {
            // Uses the roamingFolder field, which is declared earlier, so it is already set when
            // this runs during type initialization.
            return (roamingFolder + "\\" + psSymbolsActiveFilename);
        }

        /// <summary>
        /// Returns the PSSymbolsPointer.ini file path and name in the program data folder.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsSymbolsPointerPathFilename()
        {
            // Uses the programDataFolder field, which is set before the pointer path field that
            // calls this.
            return (programDataFolder + "\\" + psSymbolsPointerFilename);
        }

        /// <summary>
        /// Returns the typicals folder in My Documents.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsTypicalsPath()
        {
            return (windowsMyDocumentsFolder + "\\" + psName + "\\" + sTypicals);
        }

        /// <summary>
        /// Returns the specials folder in My Documents.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsSpecialsPath()
        {
            return (windowsMyDocumentsFolder + "\\" + psName + "\\" + sSpecials);
        }

        /// <summary>
        /// Returns the zip files-to-copy folder in My Documents.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsZipCopyFilesPath()
        {
            return (windowsMyDocumentsFolder + "\\" + psName + "\\" + sZip + "\\" + sFilesToCopy);
        }

        /// <summary>
        /// Returns the zip folder in My Documents.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getPsZipFilesPath()
        {
            return (windowsMyDocumentsFolder + "\\" + psName + "\\" + sZip);
        }

        /// <summary>
        /// Returns the LanleVel folder in the roaming application data folder.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getRoamingFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\LanleVel";
        }

        /// <summary>
        /// Returns the LanleVel folder in the common application data folder.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getProgramDataFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\LanleVel";
        }

        /// <summary>
        /// Returns the My Documents folder.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getWindowsMyDocumentsFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// Returns the Windows temp folder.
        /// </summary>
        /// <returns>A <see cref="System.String">string</see></returns>
        public static string getWindowsTempFolder()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// Returns a ':' deliminated string array from each line of text or null as a string 
        /// for each line of text and the first and last array elements as null.
        /// </summary>
        /// <returns>A string array.</returns>
        public static string[] readActiveCatalogs()
        {
            // Works on the array cached at type initialization, not on the current file, and
            // returns null when that cache is null or empty.
            if (psSymbolsActiveIni != null && psSymbolsActiveIni.Count<string>() > 0)
            {
                string[] arrayDisplayToUser = new string[0];
                foreach (string line in psSymbolsActiveIni)
                {
                    // Keeps lines whose key has one or two characters, that is entries 1= through
                    // 99= from every section; NumEntries= lines fail both tests. An empty line
                    // makes Substring throw ArgumentOutOfRangeException.
                    if (line.Substring(1, 1) == "=" || line.Substring(2, 1) == "=")
                    {
                        arrayDisplayToUser = (string[])Common.Methods.ResizeArray(arrayDisplayToUser, arrayDisplayToUser.Length + 1);

                        // Example: 12=ABC - Alpha gives ABC - Alpha, and 3=XYZ gives XYZ.
                        if (line.Substring(1, 1) == "=")
                            arrayDisplayToUser[arrayDisplayToUser.Length - 1] = line.Substring(2);
                        else if (line.Substring(2, 1) == "=")
                            arrayDisplayToUser[arrayDisplayToUser.Length - 1] = line.Substring(3);

                    }
                }
                return arrayDisplayToUser;
            }
            else return null;
        }

        /// <summary>
        /// Returns each line of text in the zxf file.
        /// </summary>
        /// <returns></returns>
        public static string[] readZxfFile()
        {
            // zxfPath must be set before the call. With the default empty string the existence
            // check fails and the process ends.
            string filePath = zxfPath;

            // Existence is tested through existPsSymbolsActiveIni, so the roaming folder must also
            // exist.
            if (existPsSymbolsActiveIni(filePath))
            {
                // Only FileNotFoundException is caught; other IO errors propagate to the caller.
                try
                {
                    System.IO.StreamReader objReader;
                    objReader = System.IO.File.OpenText(filePath);
                    int h = 0;
                    string text;
                    string[] textArray = new string[0];
                    while ((text = objReader.ReadLine()) != null)
                    {
                        textArray = (string[])Common.Methods.ResizeArray(textArray, textArray.Length + 1);
                        textArray[h] = text;
                        h++;
                    }
                    objReader.Close();
                    return textArray;
                }
                catch (System.IO.FileNotFoundException e)
                {
                    MessageBox.Show(e.Message, psName + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Reached when the file is missing or opening it raised FileNotFoundException. The
            // message names PSSymbolsActive.ini together with the zxf path, and
            // FileDoesNotExistMsg exits the process, so the null return after it does not run.
            FileDoesNotExistMsg(psSymbolsActiveFilename, filePath);
            return null;
        }

        /// <summary>
        /// Returns each lin of text in the PSSymbolsActive.ini file.
        /// 
        /// It will contain the active enterprise code identifier.
        /// </summary> 
        public static string[] readPSSymbolsActiveIni()
        {
            string psActiveIni = psSymbolsActivePathFilename;

            // When the file exists, every line is returned in order. A FileNotFoundException shows
            // a message box and leads to a null return.
            if (existPsSymbolsActiveIni(psActiveIni))
            {
                try
                {
                    System.IO.StreamReader objReader;
                    objReader = System.IO.File.OpenText(psActiveIni);
                    int h = 0;
                    string text;
                    string[] textArray = new string[0];
                    while ((text = objReader.ReadLine()) != null)
                    {
                        textArray = (string[])Common.Methods.ResizeArray(textArray, textArray.Length + 1);
                        textArray[h] = text;
                        h++;
                    }
                    objReader.Close();
                    return textArray;
                }
                catch (System.IO.FileNotFoundException e)
                {
                    MessageBox.Show(e.Message, psName + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // A quick boilerplate if the user does not have a file to work with and they can see a 0 numEntries.
                Common.IniFile pakData = new Common.IniFile(psSymbolsActivePathFilename);
                // A missing file is not treated as an error here. A stub with NumEntries 0 under
                // [Active Catalogs] and [Active Enterprises] is written and null is still
                // returned, so the next call reads the stub and gets a non-null array.
                pakData.WriteString("Active Catalogs", "NumEntries", "0");
                pakData.WriteString("Active Enterprises", "NumEntries", "0");
            }
            return null;
        }

        /// <summary>
        /// Dialog positions for all the BraviTec dialogs.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int resetAllDialogPositions(int value)
        {
            // Writes the same value to Left, Right, Top and Bottom of eight dialog sections in
            // PSPlaceA.ini, plus IsReopt for the catalog viewer. That is 33 writes in all, and
            // value is returned unchanged.
            Common.IniFile pakData = new Common.IniFile(psPlaceAPathFilename);
            pakData.WriteInteger("Catalog Viewer DLL", "Left", value);
            pakData.WriteInteger("Catalog Viewer DLL", "Right", value);
            pakData.WriteInteger("Catalog Viewer DLL", "Top", value);
            pakData.WriteInteger("Catalog Viewer DLL", "Bottom", value);
            pakData.WriteInteger("Catalog Viewer DLL", "IsReopt", value);
            pakData.WriteInteger("Replace Dialog", "Left", value);
            pakData.WriteInteger("Replace Dialog", "Right", value);
            pakData.WriteInteger("Replace Dialog", "Top", value);
            pakData.WriteInteger("Replace Dialog", "Bottom", value);
            pakData.WriteInteger("Prefs Dialog", "Left", value);
            pakData.WriteInteger("Prefs Dialog", "Right", value);
            pakData.WriteInteger("Prefs Dialog", "Top", value);
            pakData.WriteInteger("Prefs Dialog", "Bottom", value);
            pakData.WriteInteger("Option Dialog", "Left", value);
            pakData.WriteInteger("Option Dialog", "Right", value);
            pakData.WriteInteger("Option Dialog", "Top", value);
            pakData.WriteInteger("Option Dialog", "Bottom", value);
            pakData.WriteInteger("Sif Dialog", "Left", value);
            pakData.WriteInteger("Sif Dialog", "Right", value);
            pakData.WriteInteger("Sif Dialog", "Top", value);
            pakData.WriteInteger("Sif Dialog", "Bottom", value);
            pakData.WriteInteger("Scale Dialog", "Left", value);
            pakData.WriteInteger("Scale Dialog", "Right", value);
            pakData.WriteInteger("Scale Dialog", "Top", value);
            pakData.WriteInteger("Scale Dialog", "Bottom", value);
            pakData.WriteInteger("Part Number Dialog", "Left", value);
            pakData.WriteInteger("Part Number Dialog", "Right", value);
            pakData.WriteInteger("Part Number Dialog", "Top", value);
            pakData.WriteInteger("Part Number Dialog", "Bottom", value);
            pakData.WriteInteger("Wild Dialog", "Left", value);
            pakData.WriteInteger("Wild Dialog", "Right", value);
            pakData.WriteInteger("Wild Dialog", "Top", value);
            pakData.WriteInteger("Wild Dialog", "Bottom", value);
            return value;
        }

        /// <summary>
        /// Set REMEMBER_POS
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int setRememberPosition(int value)
        {
            Common.IniFile pakData = new Common.IniFile(psPlaceAPathFilename);
            // Stores value under [Prefs] RememberPos in PSPlaceA.ini; getRememberPosition reads
            // the same key back.
            pakData.WriteInteger("Prefs", "RememberPos", value);
            return value;
        }

        /// <summary>
        /// Get REMEMBER_POS
        /// </summary>
        /// <returns></returns>
        public static int getRememberPosition()
        {
            int retValue = 0;
            Common.IniFile pakData = new Common.IniFile(psPlaceAPathFilename);
            // retValue, which is 0, is the fallback passed to GetInteger for a missing key.
            int methodTryValue = pakData.GetInteger("Prefs", "RememberPos", retValue);
            return methodTryValue;

        }

        /// <summary>
        /// Returns each line of text in the PSSymbolsPointer.ini file.
        /// </summary> 
        public static string[] readPSSymbolsPointerIni()
        {
            // Unlike the cached psSymbolsPointerIni field, this method reads the file again at
            // call time. A missing file ends the process through FileDoesNotExistMsg. After a
            // FileNotFoundException, the message box is followed by the same exit.
            string psPointerIni = psSymbolsPointerPathFilename;

            if (existPsSymbolsPointerIni(psPointerIni))
            {
                try
                {
                    System.IO.StreamReader objReader;
                    objReader = System.IO.File.OpenText(psPointerIni);
                    int h = 0;
                    string text;
                    string[] textArray = new string[0];
                    while ((text = objReader.ReadLine()) != null)
                    {
                        textArray = (string[])Common.Methods.ResizeArray(textArray, textArray.Length + 1);
                        textArray[h] = text;
                        h++;
                    }
                    objReader.Close();
                    return textArray;
                }
                catch (System.IO.FileNotFoundException e)
                {
                    MessageBox.Show(e.Message, psName + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            FileDoesNotExistMsg(psSymbolsPointerFilename, psPointerIni);
            return null;
        }

        /// <summary>
        /// Reads the XRF file and returns the first two comma separated values of each four-value line.
        /// </summary>        
        public static string[] readXRF(string filePath)
        {
            // Starts with one null slot; the first kept line fills it and later ones are appended.
            // A file with no four-field lines therefore returns a one-element array holding null,
            // not an empty array.
            string[] xrfData = new string[1];
            try
            {
                System.IO.StreamReader objReader;
                string text;
                objReader = System.IO.File.OpenText(filePath);

                while ((text = objReader.ReadLine()) != null)
                {
                    string[] piecesToCheck = text.Split(',');
                    // Only lines with exactly four comma-separated fields are kept, cut down to
                    // the first two fields plus a trailing comma, so A,B,C,D becomes A,B,.
                    if (piecesToCheck.Count() == 4)
                    {
                        text = string.Format("{0},{1},", piecesToCheck[0], piecesToCheck[1]);
                        if (xrfData[0] == null)
                            xrfData[0] = text;
                        else
                        {
                            xrfData = (string[])Common.Methods.ResizeArray(xrfData, xrfData.Count<string>() + 1);
                            xrfData[xrfData.Count<string>() - 1] = text;
                        }
                    }
                }
                objReader.Close();
                objReader.Dispose();
            }
            catch
            {
                // Any failure, including a missing file, shows this message and returns whatever
                // was gathered so far.
                MessageBox.Show("The reading of the XDF file failed.", "XRF Creator", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return xrfData;
        }

        /// <summary>
        /// Returns a ':' deliminated string array from each line of text or null as a string 
        /// for each line of text and the first and last array elements as null.
        /// </summary>
        /// <returns>A string array.</returns>
        public static string[] readXrfData()
        {
            // Uses the same filter as readActiveCatalogs over the cached PSSymbolsActive.ini
            // lines; it does not open any XRF file.
            if (psSymbolsActiveIni != null && psSymbolsActiveIni.Count<string>() > 0)
            {
                string[] arrayDisplayToUser = new string[0];
                foreach (string line in psSymbolsActiveIni)
                {
                    if (line.Substring(1, 1) == "=" || line.Substring(2, 1) == "=")
                    {
                        arrayDisplayToUser = (string[])Common.Methods.ResizeArray(arrayDisplayToUser, arrayDisplayToUser.Length + 1);

                        if (line.Substring(1, 1) == "=")
                            arrayDisplayToUser[arrayDisplayToUser.Length - 1] = line.Substring(2);
                        else if (line.Substring(2, 1) == "=")
                            arrayDisplayToUser[arrayDisplayToUser.Length - 1] = line.Substring(3);
                    }
                }
                return arrayDisplayToUser;
            }
            else return null;
        }

        /// <summary>
        /// Returns each line of text in the PSPlaceA.ini file.
        /// 
        /// It will contain the active enterprise code identifier.
        /// </summary>        
        public static string[] readPsPlaceAIni()
        {
            string psPlaceAIni = psPlaceAPathFilename;
            Common.IniFile pakData = new IniFile(psPlaceAPathFilename);

            if (existPsPlaceAIni(psPlaceAIni))
            {
                // An existing file with an empty or missing ActiveMfg is given the default value
                // before its lines are read back.
                string psActiveMfg = pakData.GetString("PSPlace", "ActiveMfg", "");
                if (string.IsNullOrEmpty(psActiveMfg))
                {
                    pakData.WriteString("PSPlace", "ActiveMfg", "HMI");
                    return Files.readFile(psPlaceAIni);
                }
                else
                {
                    return Files.readFile(psPlaceAIni);
                }
            }
            else
            {
                // A missing file is created with four [PSPlace] defaults and then read back, so
                // reading PSPlaceA.ini always writes to it first when the file is absent.
                pakData.WriteString("PSPlace", "ActiveMfg", "HMI");
                pakData.WriteString("PSPlace", "ActiveMfgType", "MANY");
                pakData.WriteString("PSPlace", "PSInsertionScale", "1.0");
                pakData.WriteString("PSPlace", "OverwriteOpt", "0");
                psPlaceAIni = psPlaceAPathFilename;
                return Files.readFile(psPlaceAIni);
            }
        }

        /// <summary>
        /// Returns the file's lines when the cached path is valid and the file exists. Otherwise it
        /// shows FileDoesNotExistMsg and ends the process, so its null return does not run.
        /// </summary>
        public static string[] readPsSymbolsInstalledIni()
        {
            string psEntPath = psSymbolsInstalledPathFilename;

            if (existPsSymbolsInstalled(psEntPath))
            {
                return Files.readFile(psEntPath);
            }
            else
            {
                FileDoesNotExistMsg(psSymbolsInstalledFilename, psEntPath);
                return null;
            }
        }

        /// <summary>
        /// Shows a blocking error box and then calls Environment.Exit(0). The process ends with
        /// exit code 0, and no caller continues past this call.
        /// </summary>
        public static void FileDoesNotExistMsg(string fileName, string fileLocation)
        {
            MessageBox.Show("Cannot find " + fileName + " file at this location: \r\n" + fileLocation +
              "\r\r\n BraviTec will be terminated. \r\r\n Please call LanleVel for support.", "File does not exists", MessageBoxButtons.OK, MessageBoxIcon.Error);

            Environment.Exit(0);

        }

        /// <summary>
        /// Instances carry no state, since every member is static.
        /// </summary>
        public Methods()
        {

        }
    }
}
