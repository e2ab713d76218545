/*
 * Resolves the library's folders and settings. Static fields compute fixed base paths once, when
 * the type is first used. A small XML pointer file in the product folder stores the data path and
 * a multi-user value; reads create it with defaults when it is missing, and the Save methods
 * update it in place. Per-enterprise folders are built from the stored data path, and an empty
 * flag file in the roaming application-data folder switches debug mode on.
 */
using Mitavan.Lib.Credentials;
using Mitavan.Lib.IO;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace Mitavan.Lib
{
    public class PMPointer
    {
        /// <summary>
        /// Takes the parent of the common Documents folder, so "...\Public\Documents" gives
        /// "...\Public"; if that folder is unavailable the path is empty and the user profile is
        /// used instead.
        /// </summary>
        public static string GetPublicFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) is string docs && docs != "" ? System.IO.Path.GetDirectoryName(docs) : Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

        // document public folder
        public static string GetPMFolder = Path.Combine(GetPublicFolder, "LanleVel");

        /// <summary>
        /// Static initializers run in textual order, so these fields must stay below
        /// GetPublicFolder and GetPMFolder, which they read.
        /// </summary>
        public static string GetDefaultDataPath = Path.Combine(GetPMFolder, "Data");

        public static string GetDefaultCatalogDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MySQL\MySQL Server 5.6\Data";

        /// <summary>
        /// Written into a new pointer file, and returned when the MultiUser node is missing.
        /// </summary>
        public static int GetDefaultMultiUser = -1;

        //Get Pointer path
        public static string GetPointerPath = GetPMFolder + @"\PMPointer.xml";


        /// <summary>
        /// Unicode entry points of the Windows profile-string API, called only by the private INI
        /// helpers at the end of the class.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringW", CharSet = CharSet.Unicode)]
        private static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringW", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, string lpReturnedString, int nSize, string lpFileName);

        /// <summary>
        /// Compile-time constants are copied into every assembly that references them, so changing
        /// one requires rebuilding those assemblies.
        /// </summary>
        public const string GetDefaultDBAddress = "localhost";
        public const string GetDefaultDBPort = "53697";
        public const string GetAWSServer = "maindb.example";
        public const string GetAWSPort = "53697";
        public const string GetPMAccessServer = "userdb.example";
        public const string GetPMAccessPort = "60294";        
        public const string GetPMServer = "gateway.example";
        public const string GetPMServerPort = "53697";
        
        private static string GetDebugFilePath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Configura Library Platform\debug";
        }

        /// <summary>
        /// Debug mode is on exactly when the flag file exists; its contents are never read.
        /// </summary>
        public static bool isDebug()        
        {
            return(File.Exists(GetDebugFilePath()));
        }

        /// <summary>
        /// Creates the flag file empty; File.WriteAllText does not create missing folders, so the
        /// parent folder must already exist.
        /// </summary>
        public static void WriteDebugFile()
        {
            if (!File.Exists(GetDebugFilePath()))
            {
                File.WriteAllText(GetDebugFilePath(), "");                
            }            
        }

        public static void RemoveDebugFile()
        {
            try
            {
                if (File.Exists(GetDebugFilePath()))
                {
                    File.Delete(GetDebugFilePath());
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the Data node, first creating the pointer file with defaults if it is missing; a
        /// file without the node yields the default path. The file is read again from disk on every
        /// call.
        /// </summary>
        public static string GetDataPath()
        {
            if (! System.IO.File.Exists(GetPointerPath)) {
                CreatePointerXML();
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(GetPointerPath);

            var DataPath = GetDefaultDataPath; //default
            XmlNode node = doc.SelectSingleNode("Paths/Data");
            if (node != null) { DataPath = node.InnerText; }

            return (DataPath);
        }

        /// <summary>
        /// Joined with a literal backslash, so data path "D:\PM" gives "D:\PM\master.db".
        /// </summary>
        public static string GetMasterDBPath()
        {
            return string.Format("{0}\\master.db", GetDataPath());
        }

        /// <summary>
        /// Works like GetDataPath for the MultiUser node: an absent node gives -1, while
        /// non-numeric text makes Convert.ToInt32 throw.
        /// </summary>
        public static int GetMultiUser()
        {
            if (!File.Exists(GetPointerPath))
            {
                CreatePointerXML();
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(GetPointerPath);

            int multiUser = GetDefaultMultiUser;
            XmlNode node = doc.SelectSingleNode("Paths/MultiUser");
            if (node != null) { multiUser = Convert.ToInt32(node.InnerText); }
            return multiUser;
        }

        /// <summary>
        /// Each enterprise has its own subfolder of the data path, so ID "E1" under "D:\PM" gives
        /// "D:\PM\E1\Files"; the symbol variants below add "\2D" or "\3D", and every call rereads
        /// the pointer file.
        /// </summary>
        public static string GetFilesPath(string EnterpriseID)
        {
            return string.Format("{0}\\{1}\\Files", GetDataPath(), EnterpriseID);
        }
        public static string GetMaterialsPath(string EnterpriseID)
        {
            return string.Format("{0}\\{1}\\Materials", GetDataPath(), EnterpriseID);
        }
        public static string GetSwatchesPath(string EnterpriseID)
        {
            return string.Format("{0}\\{1}\\Swatches", GetDataPath(), EnterpriseID);
        }
        public static string GetImagesPath(string EnterpriseID)
        {
            return string.Format("{0}\\{1}\\Images", GetDataPath(), EnterpriseID);
        }
        public static string GetSymbolsPath(string EnterpriseID)
        {
            return string.Format("{0}\\{1}\\Symbols", GetDataPath(), EnterpriseID);
        }
        public static string Get2DSymbolsPath(string EnterpriseID)
        {
            return string.Format("{0}\\{1}\\Symbols\\2D", GetDataPath(), EnterpriseID);
        }
        public static string Get3DSymbolsPath(string EnterpriseID)
        {
            return string.Format("{0}\\{1}\\Symbols\\3D", GetDataPath(), EnterpriseID);
        }
        /// <summary>
        /// Logos sit under the fixed product folder, not under the configurable data path.
        /// </summary>
        public static string GetLogosPath()
        {
            return string.Format("{0}\\logos", GetPMFolder);
        }

        public static string GetCatalogsActiveFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\LanleVel\CatalogReader";
        }

        public static string GetCatalogsActivePath()
        {
            return string.Format("{0}\\Active_Catalogs.xml", GetCatalogsActiveFolder());
        }

        /// <summary>
        /// GetTempPath ends with a directory separator, so the subfolder is appended without one;
        /// the folder is created on demand.
        /// </summary>
        public static string GetTempFolder() {
            string tempPath = string.Format(@"{0}Configura Library Platform\Temp", Path.GetTempPath());
            if (!Directory.Exists(tempPath)) {
                Directory.CreateDirectory(tempPath);
            }
            return tempPath;
        }

        public static string GetAppDataFolder()
        {
            string tempPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Configura Library Platform";
            if (! Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            return tempPath;
        }

        //Save Data Path to XML
        public static void SaveDataPath(string FolderPath)
        {
            UpdatePointer(FolderPath, "Data");
        }

        //Save is Multi User to XML
        public static void SaveMultiUser(int MultiUser)
        {
            // Stored as text and parsed back by GetMultiUser.
            UpdatePointer(System.Convert.ToString(MultiUser), "MultiUser");
        }

        //Update XML pointer path entries
        private static void UpdatePointer(string FolderPath, string Node)
        {
            //Create XML pointer if not exist
            if (!File.Exists(GetPointerPath))
            {
                CreatePointerXML();
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(GetPointerPath);

            XmlNode root = doc.DocumentElement;
            // The name is used as an XPath relative to the root, so it must be a plain child
            // element name such as Data or MultiUser.
            XmlNode node = root.SelectSingleNode(Node);

            // A missing node is appended as the root's last child, which is why LastChild below is
            // the new element that receives the text.
            if (node == null)
            {
                //Add node
                //Create an element node.
                XmlElement newElem = doc.CreateElement(Node);

                //Create a text node.
                XmlText newText = doc.CreateTextNode(FolderPath);

                //Append the element to the document.
                doc.DocumentElement.AppendChild(newElem);

                //Append the text node to the element.
                doc.DocumentElement.LastChild.AppendChild(newText);
            }
            else
            {
                //Update node                
                node.InnerText = FolderPath;
            }

            // Saves the whole document back over the file.
            doc.Save(GetPointerPath);
        }

        public static bool PMPointerExists()
        {
            return File.Exists(GetPointerPath);
        }

        //Create PMPointer.xml
        public static void CreatePointerXML()
        {
            //If folder does not exist - create
            if (!Directory.Exists(GetPMFolder)) { Directory.CreateDirectory(GetPMFolder); }

            //Delete existing
            if (File.Exists(GetPointerPath)) { File.Delete(GetPointerPath); }

            //Setup xml
            //Xmlwriter settings.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;

            // Any existing file was deleted above, so this always writes a fresh file holding only
            // the defaults: a Paths root with Data and MultiUser children.
            using (XmlWriter writer = XmlWriter.Create(GetPointerPath, settings))
            {
                //Create document
                writer.WriteStartDocument();
                writer.WriteStartElement("Paths");

                //Write.
                writer.WriteElementString("Data", GetDefaultDataPath);
                writer.WriteElementString("MultiUser", System.Convert.ToString(GetDefaultMultiUser));

                //Close the tags.
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        //Remove PMPointer.xml
        public static void RemovePointerXML()
        {
            // Later reads and updates recreate the file with default values.
            if (File.Exists(GetPointerPath))
            {
                File.Delete(GetPointerPath);
            }
        }

        //Write INI Value - keep for legacy code
        private static void WriteINI(string iniFileName, string Section, string ParamName, string ParamVal)
        {
            WritePrivateProfileString(Section, ParamName, ParamVal, iniFileName);
        }

        //Read INI Value - keep for legacy code
        private static string ReadINI(string IniFileName, string Section, string ParamName, string ParamDefault)
        {
            string sReturnString = new string(' ', 1024);
            long lSize = GetPrivateProfileString(Section, ParamName, ParamDefault, sReturnString, sReturnString.Length, IniFileName);
            return sReturnString.PadLeft(System.Convert.ToInt32(lSize));
        }
    }
}
