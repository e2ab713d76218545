/*
 * Keeps login and profile settings in one XML document in memory and persists it as a
 * ProtectedData-encrypted, Base64 file under the roaming or common application data folder.
 * Initialize must run first. It picks per-user or machine paths, creates the folder, and then
 * migrates a legacy license, creates a default file, or loads and decrypts the existing one into
 * doc. Each property reads or writes one child of the user element through GetValue and SetValue,
 * touching memory only; SaveXML encrypts doc and rewrites the file. XmlFileStream opens the file
 * for each read and write with shared access and retries on sharing violations.
 */
using System;
using System.Data;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Globalization;
using System.Threading;


namespace Mitavan.Lib.Credentials
{
    public static class MCSettings
    {
        #region Local Variables and Objects

        /// <summary>
        /// Per-user paths are set when the type loads; Initialize swaps them to the machine-wide
        /// folder and the ServerLicense file for server or setup runs.
        /// </summary>
        static string appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        static string xmlfolder = appdata + "\\Mitavan Library Platform";
        static string xmlpath = xmlfolder + "\\License";
        static string legacyLicense = appdata + "\\LanleVel\\License";

        /// <summary>
        /// XmlFileStream waits 100 ms between tries. A sharing violation that lasts through all 50
        /// tries gives up after 49 sleeps, about 4.9 seconds.
        /// </summary>
        private static readonly int FILE_ACCESS_INTERVAL = 100;
        private static readonly int FILE_ACCESS_NUM_TRIES = 50;
        private static readonly int SHARING_VIOLATION_HRESULT = -2147024864;

        /// <summary>
        /// Entropy passed to ProtectedData. Data protected with one value cannot be unprotected
        /// with the other, which is why DecryptString picks legacy_entropy for the legacy file.
        /// </summary>
        static byte[] entropy = Encoding.Unicode.GetBytes("ENTROPY_PLACEHOLDER");
        static byte[] legacy_entropy = Encoding.Unicode.GetBytes("LEGACY_ENTROPY_PLACEHOLDER");

        /// <summary>
        /// The in-memory license that every property reads and writes; it reaches disk only through
        /// CreateXML or SaveXML.
        /// </summary>
        private static XmlDocument doc { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// Passed when the MCSettings are initialized, this tells MCSettings that we are running in debug mode (or not).  
        /// The Default for this is false.
        /// </summary>
        public static Boolean isDebug { get; set; }

        /// <summary>
        /// Passed when the MCSettings are initialized, this tells MCSettings that we are running on a server installation, or not.  
        /// When true, the -ServerLicense is used vs. -License for login vs. server login.  The Default for this is false.
        /// </summary>
        public static Boolean isServer { get; set; }

        /// <summary>
        /// Passed when the MCSettings are initialized, this tells MCSettings that we are running a supplied setup type installation--between isServer and not isServer.  
        /// When true, the fields and settings are a little different from the server and client free installers that we build.
        /// When false, you should have -License for login vs. server login.  The Default for this is false.
        /// </summary>
        public static Boolean isSetup { get; set; }
        #endregion

        /// <summary>
        /// ***** The initialization method is required.  If we are using MCSettings, you need to call this 
        /// before any of the settings are read or written.
        /// </summary>
        /// <param name="_isDebug"></param>
        /// <param name="_isServer"></param>
        /// <param name="_isSetup"></param>
        public static void Initialize(Boolean _isDebug = false, Boolean _isServer = false, Boolean _isSetup = false)
        {
            // doc is created before any file work because CreateXML, LoadXML and every property
            // setter use it.
            isDebug = _isDebug;
            isServer = _isServer;
            isSetup = _isSetup;

            doc = new XmlDocument();
            // Server and setup runs share one machine-wide license in CommonApplicationData;
            // EncryptString and DecryptString switch to LocalMachine scope on the same flags.
            if (isServer || isSetup)
            {
                appdata = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                xmlfolder = appdata + "\\Mitavan Library Platform";
                xmlpath = xmlfolder + "\\ServerLicense";
                legacyLicense = appdata + "\\LanleVel\\ServerLicense";
            }

            if (!Directory.Exists(xmlfolder))
            {
                Directory.CreateDirectory(xmlfolder);
            }

            // Once the new license file exists, the legacy file is ignored.
            if (File.Exists(legacyLicense) && !File.Exists(xmlpath))
            {
                try
                {
                    //decrypt legacy license and map to new license
                    string decrypted = File.ReadAllText(legacyLicense);
                    // The legacy file is unprotected with legacy_entropy and the current scope.
                    SecureString secureBuffer = DecryptString(decrypted, true);
                    string buffer = ToInsecureString(secureBuffer);

                    XmlDocument xml = new XmlDocument();
                    xml.LoadXml(buffer);
                    // CreateXML and then LoadXML give doc the full default element set before the
                    // setters below run. SetValue ignores keys that have no node, so values
                    // assigned earlier would be lost.
                    CreateXML();
                    LoadXML();

                    mcIdLast = xml.SelectSingleNode("user/user_name")?.InnerText;
                    // The password is not carried over and is left empty.
                    mcPassword = "";
                    mcStayLoggedIn = true;
                    // A missing user/last_run node passes null to DateTime.Parse, which throws and
                    // sends control to the catch below.
                    mcStartDate = DateTime.Parse(xml.SelectSingleNode("user/last_run")?.InnerText, CultureInfo.InvariantCulture);
                    mcLoggedInOnce = true;
                    mcWasLoggedIn = true;
                    mcFirstName = xml.SelectSingleNode("user/first_name")?.InnerText;
                    mcLastName = xml.SelectSingleNode("user/last_name")?.InnerText;
                    mcCompany = xml.SelectSingleNode("user/company_name")?.InnerText;
                    dataCollected = false;
                    isPMAccess = true;
                    BriefcaseCache = DateTime.Parse(xml.SelectSingleNode("user/last_run")?.InnerText, CultureInfo.InvariantCulture); //if except, force cache reset
                    ShowNotification = true;

                    // SaveXML stamps mcStartDate with the current UTC time, replacing the last_run
                    // value set above.
                    SaveXML();
                }
                catch (Exception ex)
                {
                    Message(ex.ToString(), true);
                }
            }
            else
            {
                // new users (or first time login after installed stuff
                if (!File.Exists(xmlpath))
                {
                    CreateXML();
                }
                else
                {
                    LoadXML();
                }
            }
        }

        /// <summary>
        /// Opens the license file for reading and writing with FileShare.ReadWrite, so other
        /// processes can hold it at the same time; the caller owns the returned stream and must
        /// dispose it.
        /// </summary>
        private static FileStream XmlFileStream()
        {

            for( int i = 0; i < FILE_ACCESS_NUM_TRIES; ++i ) {

                FileStream fs = null;

                try {
                    var mode = FileMode.Open;

                    if( File.Exists( xmlpath ) ) {
                        var fi = new FileInfo( xmlpath );
                        // A zero-length file holds no encrypted document, so it is deleted and
                        // recreated. DeleteLicenseFile itself rebuilds the file through CreateXML,
                        // SaveXML and LoadXML, each of which reopens it through this method.
                        if( fi.Length == 0 ) {
                            DeleteLicenseFile();
                            mode = FileMode.Create;
                        }
                    } else {
                        mode = FileMode.Create;
                    }

                    // the license file can be opened by multiple services simultaneously so need to check the datafile every time

                    var fileSecurity = new FileSecurity();
                    // Server and setup runs grant the world SID full control of the file, so any
                    // account on the machine can open the shared license.
                    if (isServer || isSetup)
                    {
                        fileSecurity = new FileSecurity();
                        fileSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
                        var fileInfo = new FileInfo(xmlpath);
                        fileInfo.SetAccessControl(fileSecurity);

                        fs = new FileStream(xmlpath, mode, FileAccess.ReadWrite, FileShare.ReadWrite, 4096, FileOptions.None);
                    }
                    else
                    {
                        fs = new FileStream(xmlpath, mode, FileAccess.ReadWrite, FileShare.ReadWrite);
                    }

                    return fs;

                } catch( IOException ex ) {
                    fs?.Dispose();

                    // Only a sharing violation is retried, and only before the last try. Any other
                    // IOException, or a violation on the 50th try, is rethrown, so the loop never
                    // falls through to the final return null.
                    if( Marshal.GetHRForException( ex ) == SHARING_VIOLATION_HRESULT && i < FILE_ACCESS_NUM_TRIES - 1 ) {
                        Thread.Sleep( FILE_ACCESS_INTERVAL );
                        continue;
                    }

                    throw ex;
                }
            }

            return null;
        }

        /// <summary>
        /// This will create the license file. Once we create it all we need to do
        /// is update its properties
        /// </summary>
        /// <returns></returns>
        public static Boolean CreateXML()
        {
            // Builds the default document in memory, loads it into doc and writes it encrypted to
            // the file, replacing whatever doc held. It returns false only when Message does not
            // rethrow, which happens on a server install.
            try
            {
                // Create our structure and text fields
                XmlWriterSettings settings = new XmlWriterSettings() { NewLineOnAttributes = true, Indent = true, Encoding = Encoding.UTF8 };
                using (MemoryStream ms = new MemoryStream())
                {
                    using (XmlWriter xw = XmlWriter.Create(ms, settings))
                    {
                        // Create the root node
                        xw.WriteStartElement("user");
                        // These elements define the full set of keys. A property whose element is
                        // missing here reads as null and ignores writes, so a new setting needs an
                        // element added to this list.
                        xw.WriteElementString("mcIdLast", ""); //string
                        xw.WriteElementString("mcPassword", ""); //string
                        xw.WriteElementString("mcStayLoggedIn", "True"); //bool
                        // Dates use the invariant "yyyy-MM-dd HH:mm:ss" pattern that mcStartDate
                        // and BriefcaseCache parse; DateTime.MinValue is written as "0001-01-01
                        // 00:00:00".
                        xw.WriteElementString("mcStartDate", DateTime.MinValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); //DateTime
                        xw.WriteElementString("mcLoggedInOnce", "False"); //bool
                        xw.WriteElementString("mcWasLoggedIn", "False"); //bool
                        xw.WriteElementString("mcUserId", ""); //string                
                        xw.WriteElementString("mcFirstName", ""); //string
                        xw.WriteElementString("mcLastName", ""); //string
                        xw.WriteElementString("mcInitials", ""); //string
                        xw.WriteElementString("mcLastChanged", "0"); //string                
                        xw.WriteElementString("mcProfileData", ""); //string
                        xw.WriteElementString("mcUserImagePath", ""); //string
                        xw.WriteElementString("mcSessionId", ""); //string
                        xw.WriteElementString("mcCompany", ""); //string
                        xw.WriteElementString("mcCountry", ""); //string
                        xw.WriteElementString("TestEnterprises", ""); //string
                        xw.WriteElementString("mcHijacker", ""); //string
                        xw.WriteElementString("dataCollected", "False"); //bool
                        xw.WriteElementString("isPMAccess", "False"); //bool
                        xw.WriteElementString("isSSO", "False"); //bool
                        xw.WriteElementString("BriefcaseCache", DateTime.MinValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); //DateTime
                        xw.WriteElementString("ShowNotification", "True"); // bool
                        xw.WriteEndElement();

                        // Write to the file
                        xw.Flush();
                    
                    }
                    using (StreamReader sr = new StreamReader(ms))
                    {
                        // The writer left the stream at its end, so it is rewound before the XML
                        // text is read back.
                        ms.Position = 0;
                        string xml = sr.ReadToEnd();
                        sr.Close();

                        // Load the document
                        doc.LoadXml(xml);

                        // Encrypt the document and save it
                        string encrypt = EncryptString(ToSecureString(xml));

                        // the license file can be opened by multiple services simultaneously so need to check the datafile every time
                        using( FileStream fs = XmlFileStream() )
                        using( StreamWriter wr = new StreamWriter( fs, Encoding.UTF8, 128, true ) ) {
                            // The StreamWriter leaves fs open; the outer using closes it after the
                            // writer flushes.
                            wr.Write( encrypt );
                        }
                    }
                
                }
            }
            catch (Exception ex)
            {
                Message(ex.ToString(), true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the current license file to make sure it exists and to update the class fields in memory
        /// </summary>
        public static void LoadXML()
        {
            try
            {
                // Get the file
                using (FileStream fs = XmlFileStream())
                {
                    // Reading starts at the beginning; leaveOpen is true, so the outer using is
                    // what closes fs.
                    fs.Position = 0;
                    using (StreamReader sr = new StreamReader(fs, Encoding.UTF8, true, 128, true))
                    {

                        string encrypt = sr.ReadToEnd();

                        // if no text in file, delete it and reload
                        if (String.IsNullOrEmpty(encrypt))
                        {
                            // An empty file shows a dialog, rebuilds the file through
                            // DeleteLicenseFile and CreateXML, and reloads it. The recursion ends
                            // because CreateXML writes a non-empty encrypted document.
                            MessageBox.Show("Your license file is blank. Login again to continue.");
                            fs.Close();
                            DeleteLicenseFile();
                            CreateXML();
                            LoadXML();
                            return;
                        }


                        // Decrypt the file and update the memory
                        SecureString secureBuffer = DecryptString(encrypt, false);
                        // If decryption fails, DecryptString either rethrows through Message or,
                        // on a server, returns an empty string that makes LoadXml throw; either
                        // way control reaches the catch below.
                        string buffer = ToInsecureString(secureBuffer);
                        doc.LoadXml(buffer);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any read or decrypt failure discards the file and starts from defaults. Message
                // then rethrows outside server installs, so the CreateXML call after it runs only
                // on a server.
                DeleteLicenseFile();
                Message("Error reading license file. - " + ex.ToString(), true);
                CreateXML();
            }
        }

        /// <summary>
        /// Saves the current login information to the license file
        /// </summary>
        public static void SaveXML()
        {
            // Every save stamps mcStartDate with UTC now. The stored text has no time zone, so the
            // value read back has DateTimeKind.Unspecified.
            mcStartDate = DateTime.UtcNow;

            using (FileStream fs = XmlFileStream())
            {
                fs.Position = 0;
                // Truncating before writing ensures no bytes of a longer earlier ciphertext remain
                // after the new one.
                fs.SetLength(0);
                using (StreamWriter stream = new StreamWriter(fs, Encoding.UTF8, 128, true))
                {
                    string buffer = EncryptString(ToSecureString(doc.OuterXml));
                    stream.Write(buffer);
                }
            }

        }

        /// <summary>
        /// Gets the current key's inner text
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static Object GetValue(string key)
        {
            // Returns null before Initialize has created doc, or when user/key has no node. Each
            // string property maps that null to String.Empty, Convert.ToBoolean maps it to false
            // and Convert.ToInt32 maps it to 0.
            if (doc == null)
            {
                return null;
            }
            else
            {
                XmlNode node = doc.SelectSingleNode("user/" + key);
                if (node != null)
                {
                    return node.InnerText;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Sets the key's inner text to the specific value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SetValue(string key, Object value)
        {
            // Only updates a node that already exists, so an unknown key is ignored. null is
            // stored as empty text and other values through ToString, so true becomes "True",
            // which Convert.ToBoolean reads back. Unlike GetValue, this needs doc to exist
            // already.
            XmlNode node = doc.SelectSingleNode("user/" + key);
            if (node != null)
            {
                if (value == null)
                {
                    value = "";
                }
                node.InnerText = value.ToString();
            }
        }


        /// <summary>
        /// for session id mismatch python -> c#.  set this so we'll reset encrpted string
        /// </summary>
        public static void ResetMCEncipheredPassword() {
            // SetValue stores null as empty text; like every setter, this changes only doc until
            // SaveXML runs.
            mcPassword = null;
        }


        /// <summary>
        /// Resets the license to defaults while keeping mcIdLast. It reads mcIdLast from doc,
        /// deletes the file, writes the default document, restores the id, then saves and reloads.
        /// Failures are logged and return false on a server; elsewhere Message rethrows them.
        /// </summary>
        public static Boolean DeleteLicenseFile() {

            try {
                var temp = mcIdLast;

                if (File.Exists(xmlpath)) {
                    File.Delete(xmlpath);
                }
                
                CreateXML();
                mcIdLast = temp;
                SaveXML();
                LoadXML(); 

            } catch (Exception e) {
                Message(e.ToString(), true);
                return false;
            }

            return true; 
        }

        /// <summary>
        /// Encrypts our XML information
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        static string EncryptString(System.Security.SecureString input)
        {
            // CurrentUser scope ties the file to the Windows user who wrote it; LocalMachine, used
            // for server and setup, lets any account on the machine unprotect it. The text is
            // protected as UTF-16 bytes, and the result is Base64 so it can be written as text.
            DataProtectionScope DataProtectionScope = DataProtectionScope.CurrentUser;
            if (isServer || isSetup)
            {
                DataProtectionScope = DataProtectionScope.LocalMachine;
            }

            byte[] encryptedData = System.Security.Cryptography.ProtectedData.Protect(
                Encoding.Unicode.GetBytes(ToInsecureString(input)),
                entropy,
                DataProtectionScope);
            return Convert.ToBase64String(encryptedData);
        }

        /// <summary>
        /// Decrypts the file information
        /// </summary>
        /// <param name="encryptedData"></param>
        /// <returns></returns>
        static SecureString DecryptString(string encryptedData, Boolean isLegacyLicense = false)
        {
            try
            {
                // Decryption must use the same scope and entropy as the writer, and the legacy
                // file uses legacy_entropy. Bad Base64 or a failed unprotect is logged; outside
                // server installs Message rethrows, while on a server an empty SecureString is
                // returned.
                byte[] entropyBytes = entropy;
                DataProtectionScope DataProtectionScope = DataProtectionScope.CurrentUser;
                if (isServer || isSetup)
                {
                    DataProtectionScope = DataProtectionScope.LocalMachine;
                }
                if (isLegacyLicense)
                {
                    entropyBytes = legacy_entropy;
                }
                byte[] decryptedData = ProtectedData.Unprotect(Convert.FromBase64String(encryptedData), entropyBytes, DataProtectionScope);
                return ToSecureString(Encoding.Unicode.GetString(decryptedData));
            }
            catch (Exception e)
            {
                Message(e.Message, true);
                return new SecureString();
            }
        }

        /// <summary>
        /// converts standard string to secure string
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        static SecureString ToSecureString(string input)
        {
            // Copies each character and makes the result read-only; EncryptString turns it
            // straight back into a string with ToInsecureString.
            SecureString secure = new SecureString();
            foreach (char c in input)
            {
                secure.AppendChar(c);
            }
            secure.MakeReadOnly();
            return secure;
        }

        /// <summary>
        /// converts secure string to standard string
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        static string ToInsecureString(SecureString input)
        {
            string returnValue = string.Empty;
            // The unmanaged BSTR copy is zeroed and freed in finally, even if copying it into a
            // managed string fails.
            IntPtr ptr = Marshal.SecureStringToBSTR(input);
            try
            {
                returnValue = Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(ptr);
            }
            return returnValue;
        }

        #region Properties

        /// <summary>
        /// Every property below reads and writes the child of user with the same name, in doc only;
        /// string getters return String.Empty when the node or doc is missing.
        /// </summary>
        public static string mcIdLast
        {
            get
            {
                var temp = GetValue("mcIdLast");
                return temp != null ? temp.ToString() : String.Empty;

            }
            set
            {
                SetValue("mcIdLast", value);
            }
        }
        public static string mcPassword
        {
            get
            {
                var temp = GetValue("mcPassword");
                return temp != null ? temp.ToString() : String.Empty;

            }
            set
            {
                SetValue("mcPassword", value);
            }
        }
        /// <summary>
        /// Bool getters parse "True" or "False". A missing node reads as false, but any other text,
        /// including empty text, makes Convert.ToBoolean throw FormatException.
        /// </summary>
        public static Boolean mcStayLoggedIn
        {
            get
            {
                return Convert.ToBoolean(GetValue("mcStayLoggedIn"));

            }
            set
            {
                SetValue("mcStayLoggedIn", value);
            }
        }
        public static DateTime mcStartDate
        {
            get
            {
                // Unlike the string getters, this one has no null fallback, so it needs a loaded
                // doc that contains the node. The text is parsed with the invariant culture in the
                // format the setter writes.
                return DateTime.Parse(GetValue("mcStartDate").ToString(), CultureInfo.InvariantCulture);
            }
            set
            {
                SetValue("mcStartDate", value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
        }
        public static Boolean mcLoggedInOnce
        {
            get
            {
                return Convert.ToBoolean(GetValue("mcLoggedInOnce"));
            }
            set
            {
                SetValue("mcLoggedInOnce", value);
            }
        }
        public static Boolean mcWasLoggedIn
        {
            get
            {
                return Convert.ToBoolean(GetValue("mcWasLoggedIn"));
            }
            set
            {
                SetValue("mcWasLoggedIn", value);
            }
        }
        public static string mcUserId
        {
            get
            {
                var temp = GetValue("mcUserId");
                return temp != null ? temp.ToString() : String.Empty;

            }
            set
            {
                SetValue("mcUserId", value);
            }
        }
        public static string mcFirstName
        {
            get
            {
                var temp = GetValue("mcFirstName");
                return temp != null ? temp.ToString() : String.Empty;

            }
            set
            {
                SetValue("mcFirstName", value);
            }
        }
        public static string mcLastName
        {
            get
            {
                var temp = GetValue("mcLastName");
                return temp != null ? temp.ToString() : String.Empty;

            }
            set
            {
                SetValue("mcLastName", value);
            }
        }
        public static Int32 mcLastChanged
        {
            get
            {
                // The CreateXML default "0" reads as 0, and a missing node also gives 0.
                return Convert.ToInt32(GetValue("mcLastChanged"));
            }
            set
            {
                SetValue("mcLastChanged", value);
            }
        }
        /// <summary>
        /// Holds the JSON text written by MCProfileInfo.SaveProfileData.
        /// </summary>
        public static string mcProfileData
        {
            get
            {
                var temp = GetValue("mcProfileData");
                return temp != null ? temp.ToString() : String.Empty;

            }
            set
            {
                SetValue("mcProfileData", value);
            }
        }
        public static string mcUserImagePath
        {
            get
            {
                var temp = GetValue("mcUserImagePath");
                return temp != null ? temp.ToString() : String.Empty;

            }
            set
            {
                SetValue("mcUserImagePath", value);
            }
        }
        public static string mcSessionId
        {
            get
            {
                var temp = GetValue("mcSessionId");
                return temp != null ? temp.ToString() : String.Empty;

            }
            set
            {
                SetValue("mcSessionId", value);
            }
        }
        public static string mcCompany
        {
            get
            {
                var temp = GetValue("mcCompany");
                return temp != null ? temp.ToString() : String.Empty;

            }
            set
            {
                SetValue("mcCompany", value);
            }
        }
        public static string mcCountry
        {
            get
            {
                var temp = GetValue("mcCountry");
                return temp != null ? temp.ToString() : String.Empty;

            }
            set
            {
                SetValue("mcCountry", value);
            }
        }
        public static string TestEnterprises
        {
            get
            {
                var temp = GetValue("TestEnterprises");
                return temp != null ? temp.ToString() : String.Empty;

            }
            set
            {
                SetValue("TestEnterprises", value);
            }
        }
        public static string mcHijacker
        {
            get
            {
                var temp = GetValue("mcHijacker");
                return temp != null ? temp.ToString() : String.Empty;

            }
            set
            {
                SetValue("mcHijacker", value);
            }
        }
        public static Boolean dataCollected
        {
            get
            {
                return Convert.ToBoolean(GetValue("dataCollected"));
            }
            set
            {
                SetValue("dataCollected", value);
            }
        }
        public static Boolean isPMAccess
        {
            get
            {
                return Convert.ToBoolean(GetValue("isPMAccess"));
            }
            set
            {
                SetValue("isPMAccess", value);
            }
        }

        public static Boolean isSSO
        {
            get
            {
                return Convert.ToBoolean(GetValue("isSSO"));
            }
            set
            {
                SetValue("isSSO", value);
            }
        }
        public static DateTime BriefcaseCache
        {
            get
            {
                // Same parsing rule and precondition as mcStartDate.
                return DateTime.Parse(GetValue("BriefcaseCache").ToString(), CultureInfo.InvariantCulture);
            }
            set
            {
                SetValue("BriefcaseCache", value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
        }
        public static Boolean ShowNotification
        {
            get
            {
                return Convert.ToBoolean(GetValue("ShowNotification"));

            }
            set
            {
                SetValue("ShowNotification", value);
            }
        }
        #endregion
        
        #region Static funcs

        /// <summary>
        /// Builds a new table on each call, mapping package names to numeric software ids.
        /// MCProfileInfo.Update looks rows up by exact pkg text, so "app.clp.notify" gives 903.
        /// </summary>
        public static DataTable PackageToSoftware()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("id", typeof(int));
            dt.Columns.Add("pkg");
            dt.Columns.Add("name");

            dt.Rows.Add(301, "app.clp.spec", "Spec");
            dt.Rows.Add(250, "app.clp.autocadcil", "CI Library for AutoCAD");
            dt.Rows.Add(501, "app.clp.workspace", "Workspace");
            dt.Rows.Add(425, "app.clp.selriliapanelbuilder", "Selrilia Panel Builder");
            dt.Rows.Add(406, "app.clp.zalvovexpanelbuilder", "Zalvovex Panel Builder");
            dt.Rows.Add(903, "app.clp.notify", "Notify");

            return dt;
        }

        /// <summary>
        /// logs a message and, when asked to show it, throws an error with that message
        /// </summary>
        /// <param name="mymessage"></param>
        public static void Message(string mymessage, Boolean ShowMessage = false)
        {
            // Logs to MyMitavan.log with a UTC timestamp, in the same roaming or common folder the
            // license uses. When ShowMessage is true and isServer is false, setup runs included,
            // it then throws an Exception carrying the message; this is how the catch blocks that
            // pass true hand errors back to their callers.
            string myLogfolderpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Mitavan Library Platform";
            if (isServer || isSetup)
            {
                myLogfolderpath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Mitavan Library Platform";
            }
        

            //write message to log file
            try
            {
                // If the folder is missing or the file is locked, the log write fails silently,
                // and the throw below still happens.
                using (StreamWriter w = File.AppendText(myLogfolderpath + "\\MyMitavan.log"))
                {
                    w.WriteLine("{0} ---- {1}", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), mymessage);

                }
            }
            catch
            {
                //nothing...it is only an extra log
            }

            //only show message is not a server install.  Server service will not allow this message
            if (!isServer)
            {
                if (ShowMessage)
                {
                    throw new Exception(mymessage);
                }
            }

        }
        #endregion
    }
}
