/*
 * Reads the current user's identity from a license file under the roaming application data folder,
 * whose contents are Base64 text of DPAPI-protected Unicode XML. GetUser opens the file
 * exclusively through XmlFileStream, retrying while another process holds it. Refresh then
 * decrypts the text into the shared doc field, and GetUser reads the user fields from doc after
 * the stream is closed. Failures while reading or decrypting are logged and shown through Message
 * rather than thrown.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Threading;

using Newtonsoft.Json;
using System.Net.Http;

namespace Mitavan.Lib.Credentials
{
    internal class PMAccess
    {
        /// <summary>
        /// This instance initializer can read the static xmlfolder because static fields are set
        /// before any instance is constructed.
        /// </summary>
        internal string xmlpath = xmlfolder + "\\License";
        private XmlDocument doc = new XmlDocument();

        private static readonly int FILE_ACCESS_INTERVAL = 100;
        private static readonly int FILE_ACCESS_NUM_TRIES = 50;
        /// <summary>
        /// Compared with the HRESULT of a failed open to detect a sharing violation, the only error
        /// that is retried.
        /// </summary>
        private static readonly int SHARING_VIOLATION_HRESULT = unchecked((int)0x80070020);

        //text file info
        private static string appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        private static string xmlfolder = appdata + "\\Mitavan Library Platform";

        //Protect via current user key, hard-coded additional entropy
        private static byte[] entropy = Encoding.Unicode.GetBytes(@"ENTROPY_PLACEHOLDER");

        public PMAccess()
        {
        }

        /// <summary>
        /// Opens the file for exclusive read/write and creates it empty if it is missing. On a
        /// sharing violation it sleeps 100 ms and tries again, up to 50 attempts with about 4.9 s
        /// of waiting. Any other IOException, or a violation on the last attempt, is rethrown.
        /// </summary>
        private FileStream XmlFileStream()
        {
            FileStream fs;
            for (int i = 0; i < FILE_ACCESS_NUM_TRIES; i++)
            {
                fs = null;
                try
                {
                    fs = new FileStream(xmlpath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                    return fs;
                }
                catch (IOException exception)
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                    }

                    if (Marshal.GetHRForException(exception) == SHARING_VIOLATION_HRESULT
                            && i < FILE_ACCESS_NUM_TRIES - 1)
                    {
                        Thread.Sleep(FILE_ACCESS_INTERVAL);
                    }
                    else
                    {
                        throw exception;
                    }
                }
            }
            return null;
        }

        //Refresh from fs object rather than filename to support multi-threading
        public void Refresh(FileStream fs)
        {
            try
            {
                fs.Position = 0;

                // leaveOpen true lets the reader close without closing fs, which the caller's
                // using block still owns; a byte order mark, if present, picks the encoding.
                using (StreamReader sr = new StreamReader(fs, Encoding.UTF8, true, 128, true))
                {
                    //read the encrypted XML from fs
                    string encryptedData = sr.ReadToEnd();

                    //If not data... just return blank doc
                    if (encryptedData.Length <= 0) { return; }

                    //Parse xml to retrieve user data
                    SecureString ss = DecryptString(encryptedData);
                    string xmlText = ToInsecureString(ss);

                    // doc is an instance field, so a successful load replaces its content for
                    // GetUser. A decryption failure yields empty text, which LoadXml rejects, and
                    // the catch below reports that too.
                    doc.LoadXml(xmlText);
                }
            }
            catch (Exception exception)
            {
                Message("Error reading license file. - " + exception.ToString(),true);
                return;
            }
        }

        public UserInformation GetUser()
        {
            //Always refresh XML...
            //Otherwise, XmlDocument is cached between sessions and
            //need to restart application to reflect latest user info
            UserInformation ui;

            using (FileStream fs = XmlFileStream())
            {
                // refresh information
                Refresh(fs);

                // if information is empty return empty user object
                if (fs.Length <= 0)
                {
                    ui = new UserInformation();
                    // An empty or newly created file yields a placeholder user whose Id and
                    // Username are both the machine name.
                    ui.Id = ui.Username = Environment.MachineName;

                    return ui;
                }
            }

            // otherwise read information to return MCUserID
            if (doc.SelectSingleNode("user") == null)
            {
                return null;
            }

            XmlNode user = doc.SelectSingleNode("user");

            ui = new UserInformation();
            ui.Id = user.SelectSingleNode("mcUserId").InnerText;
            ui.Username = user.SelectSingleNode("mcIdLast").InnerText;
            ui.FirstName = user.SelectSingleNode("mcFirstName").InnerText;
            ui.LastName = user.SelectSingleNode("mcLastName").InnerText;

            return ui;
        }

        #region Decrypt encoded/encrypted data
        private SecureString DecryptString(string encryptedData)
        {
            try
            {
                DataProtectionScope scope = DataProtectionScope.CurrentUser;

                //Use DPAPI to decrypt
                byte[] encryptedBytes = Convert.FromBase64String(encryptedData);
                // With CurrentUser scope, only the same Windows account can unprotect the data,
                // and the entropy bytes must match those used when it was protected.
                byte[] decryptedBytes = ProtectedData.Unprotect(encryptedBytes, entropy, scope);
                return ToSecureString(Encoding.Unicode.GetString(decryptedBytes));
            }
            catch (Exception exception)
            {
                Message(exception.Message,true);
                // The failure is reported first; the empty SecureString then reaches Refresh as
                // empty text.
                return new SecureString();
            }
        }
        
        private static SecureString ToSecureString(string input)
        {
            SecureString secureString = new SecureString();
            foreach (char c in input.ToCharArray())
            {
                secureString.AppendChar(c);
            }
            secureString.MakeReadOnly();
            return secureString;
        }

        private static string ToInsecureString(SecureString input)
        {
            string returnValue = string.Empty;
            IntPtr ptr = Marshal.SecureStringToBSTR(input);
            try
            {
                returnValue = Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                // Zeroes and frees the unmanaged BSTR copy even if the conversion throws.
                Marshal.ZeroFreeBSTR(ptr);
            }
            return returnValue;
        }
        #endregion

        public void Message(string mymessage, bool ShowMessage = false)
        {
            try
            {
                //Write messages to log
                string appfolder = @System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                // Appends one line stamped with UTC time. Any failure here, such as a missing Logs
                // folder, is swallowed so the message box below still appears.
                using (System.IO.StreamWriter logfile = System.IO.File.AppendText(appfolder + "\\Mitavan Library Platform\\Logs\\PMAccess.log"))
                {
                    logfile.WriteLine("{0} ---- {1}", DateTime.UtcNow.ToString(), mymessage);
                }
            }
            catch { }


            if (ShowMessage)
            {
                //tell user
                MessageBox.Show(mymessage, "PMAccess");
            }
        }
    }
}
