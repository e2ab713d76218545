/*
 * Static helpers used across the control. They cover window animation through the user32
 * AnimateWindow call, per-user and shared folder and file paths, and temporary output files whose
 * names carry the current process ID so that a purge can select this process's files. They also
 * cover image conversions, shell launches, string-based money arithmetic and rounding, material
 * file lookup under an enterprise's materials folder, and a TreeView loader that walks a folder
 * tree and fills nodes with part records from PMX databases. Many helpers catch exceptions, log
 * them through Global.logger and return an empty string, an empty array, null or false, so callers
 * must check those results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.IO.Pipes;
using System.Reflection;

using Mitavan.Lib;

using EnterpriseManagerControl.v8.Properties;

namespace EnterpriseManagerControl.v8
{
    public static class Utilities
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern bool AnimateWindow(IntPtr handle, int msec, int flags);
        /// <summary>
        /// dirmap holds eight direction flags, one for each 45-degree sector of the angle passed to
        /// Animate. effmap holds one flag per Effect value, indexed by enum position, and Roll maps
        /// to no extra flag.
        /// </summary>
        static int[] dirmap = { 1, 5, 4, 6, 2, 10, 8, 9 };
        static int[] effmap = { 0, 0x40000, 0x10, 0x80000 };

        public enum Effect { Roll, Slide, Center, Blend }

        /// <summary>
        /// Values start at 1, so default(RoundMethod), which is 0, matches no case in DoRounding
        /// and gives 0.
        /// </summary>
        public enum RoundMethod { DollarUp = 1, DollarDown, PennyUp, PennyDown }

        public static string NoPartImageExist = "No Image Data Exist";

        // Effect should be any combination of the following flags, except for 
        // Deactivate, Blend and Center which you must use alone:
        // Roll, Slide, Center, Blend, Activate, Hide, Slide + Activate
        // Angle (an int from 0-360) specifies the direction of the effect in degrees.

        // show/hide window, or push it in a direction:
        public static void Animate(Control ctl, Effect effect, int msec, int angle)
        {
            // The flags combine the effect's entry from effmap, show or hide, and a direction. The
            // sector is angle % 360 / 45, so angle 90 gives index 2. When the control is visible,
            // the angle first gains 180, so 90 becomes 270 and index 6, which reverses the motion
            // for the hide. The angle must not be negative, because a negative remainder indexes
            // outside dirmap and throws. Blend on a hidden non-top-level control throws
            // ArgumentException before any call is made. The last line flips Visible so the next
            // call takes the opposite branch.
            int flags = effmap[(int)effect];

            if (ctl.Visible) { flags |= 0x10000; angle += 180; } // Hide + reverse direction
            else
            {
                if (ctl.TopLevelControl == ctl) flags |= 0x20000; // Activate windows only
                else if (effect == Effect.Blend) throw new ArgumentException();
            }
            flags |= dirmap[angle % 360 / 45];
            bool good = AnimateWindow(ctl.Handle, msec, flags);
            if (!good) throw new Exception("Animation failed");
            ctl.Visible = !ctl.Visible;
        }

        /// <summary>
        /// Logs each Environment.SpecialFolder name with its resolved path, then the current
        /// culture and its currency symbol, between banner lines. Folders that have no path on this
        /// machine log an empty value.
        /// </summary>
        public static void ReportDataFolderEnvironment()
        {
            Global.logger.Info(@"========== Reporting on Environment ===============================================");
            foreach (Environment.SpecialFolder folder in Enum.GetValues(typeof(Environment.SpecialFolder)))
            {
                string path = Environment.GetFolderPath(folder);
                Global.logger.Info(string.Format(@"{0}: {1}", folder, path));
            }
            Global.logger.Info("Current Culture: " + System.Globalization.CultureInfo.CurrentCulture.ToString());
            Global.logger.Info("Current Culture Symbol: " + System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol.ToString());
            Global.logger.Info(@"========== End Reporting on Environment ============================================");
        }

        /// <summary>
        /// Builds the roaming per-user application data path plus a fixed subfolder and creates the
        /// folder when it is missing, so every path derived from it can be written to directly.
        /// Errors from creating the folder are not caught here and reach the caller.
        /// </summary>
        public static string GetUserApplicationDataFolder()
        {
            //SpecialFolder   ApplicationData  Returns the path to the Roaming folder for your application
            string folderName = "";
            folderName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string userName = Environment.UserName;

            // GetApplicationFolder builds this same subfolder path, so the two must change
            // together.
            folderName += @"\LanleVel\CatalogReader";
            if (!Directory.Exists(folderName))
            {
                Directory.CreateDirectory(folderName);
            }

            return folderName;
        }

        public static string GetExecutingFolder()
        {
            string retVal = "";
            retVal = Assembly.GetExecutingAssembly().Location;
            retVal = Path.GetDirectoryName(retVal);
            return retVal;
        }

        /// <summary>
        /// Returns the active catalogs XML path inside the per-user folder. Calling it creates that
        /// folder as a side effect, but the file itself may not exist.
        /// </summary>
        public static string GetActiveCatalogsFile()
        {
            string retVal = GetUserApplicationDataFolder();
            retVal += @"\Active_Catalogs.xml";
            return retVal;
        }

        /// <summary>
        /// Returns the file's last write time as current-culture text, for use with CompareTime.
        /// For a missing file, File.GetLastWriteTime does not throw and returns its fixed
        /// placeholder time instead.
        /// </summary>
        public static string GetActiveCatalogsFileLastWriteTime()
        {
            string retVal = GetUserApplicationDataFolder();
            retVal += @"\Active_Catalogs.xml";
            return File.GetLastWriteTime(retVal).ToString();
        }

        /// <summary>
        /// Returns false only when previousTime is strictly earlier than mostRecentTime, so equal
        /// times count as unchanged: "10:00" against "10:05" gives false, and "10:05" against
        /// "10:05" gives true. Both strings are parsed in the current culture, which matches how
        /// the last-write-time helper formats them. Unparseable text throws FormatException to the
        /// caller.
        /// </summary>
        public static bool CompareTime(string previousTime, string mostRecentTime)
        {
            bool retval = true;
            if (DateTime.Parse(previousTime) < DateTime.Parse(mostRecentTime))
            {
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// Returns true when the file is gone after the delete, including when it never existed,
        /// because File.Delete does not throw for a missing file. Any exception, such as the file
        /// being in use, is logged and gives false.
        /// </summary>
        public static bool DeleteActiveCatalogsFile()
        {
            bool retval = false;
            try
            {
                string folderName = GetUserApplicationDataFolder();
                folderName += @"\Active_Catalogs.xml";

                File.Delete(folderName);
                if (!File.Exists(folderName))
                {
                    retval = true;
                }

                return retval;
            }
            catch (Exception anEx)
            {
                Global.logger.Error("Problems removing active catalogs file." + anEx.ToString());
                return retval;
            }
        }

        // We need this method for removing temporary files that were created via our
        // Fenvalor interaction.
        public static bool PurgeFenvalorTemporaryFiles()
        {
            // Deletes XML files in the temporary working folder whose names hold the current
            // process ID between underscores. That is the shape GenerateOutputFileName produces
            // with its default suffix, so files of other running instances are kept. A file that
            // cannot be deleted is logged as a warning and skipped. The result is true once the
            // folder exists and has been scanned, even if some deletions failed. It is false when
            // the folder is missing or the folder lookup returned an empty string.
            bool retval = false;
            try
            {
                string folderName = GetFenvalorFolder();
                if (Directory.Exists(folderName))
                {
                    Process currentProcess = Process.GetCurrentProcess();
                    string processID = currentProcess.Id.ToString();

                    // Create an instance of DirectoryInfo with the directory to clean
                    DirectoryInfo directoryInfo = new DirectoryInfo(folderName);

                    // Create the search pattern to find files with the specific number in their names
                    string pattern = "*_" + processID + "_*.xml";

                    // Use FileInfo to work with files and ensure they are not in use
                    foreach (FileInfo file in directoryInfo.GetFiles(pattern))
                    {
                        try
                        {
                            // Delete the file
                            file.Delete();
                        }
                        catch (UnauthorizedAccessException uaEx)
                        {
                            Global.logger.Warn("Access denied to " + file.FullName + ": " + uaEx.Message);
                        }
                        catch (IOException ioEx)
                        {
                            Global.logger.Warn("IOException occurred with " + file.FullName + ": " + ioEx.Message);
                        }
                        catch (Exception exW)
                        {
                            Global.logger.Warn("Unexpected error with " + file.FullName + ": " + exW.Message);
                        }
                    }
                    retval = true;
                }
                return retval;
            }
            catch (Exception anEx)
            {
                Global.logger.Warn("Problems removing Fenvalor temporary files. " + anEx.ToString());
                return retval;
            }
        }

        /// <summary>
        /// Picks the export XML name by calling application. Three application values share one
        /// file, several others get their own suffix, and any value not listed falls to the same
        /// plain name as the first case. The path lies in the per-user folder, which is created if
        /// needed.
        /// </summary>
        public static string GetMFGExportFile(CatalogReaderControl.CallingApplicationEnum whatApplication)
        {
            string retVal = GetUserApplicationDataFolder();
            switch (whatApplication)
            {
                case CatalogReaderControl.CallingApplicationEnum.ProjectSpec:
                    {
                        retVal += @"\ManufacturerExport.xml";
                        break;
                    }
                case CatalogReaderControl.CallingApplicationEnum.AutoCAD:
                case CatalogReaderControl.CallingApplicationEnum.Configura2002:
                case CatalogReaderControl.CallingApplicationEnum.PDS:
                    {
                        retVal += @"\ManufacturerExport_AutoCAD.xml";
                        break;
                    }
                case CatalogReaderControl.CallingApplicationEnum.Configura:
                    {
                        retVal += @"\ManufacturerExport_CET.xml";
                        break;
                    }
                case CatalogReaderControl.CallingApplicationEnum.Application1:
                    {
                        retVal += @"\ManufacturerExport_Application1.xml";
                        break;
                    }
                case CatalogReaderControl.CallingApplicationEnum.Application2:
                    {
                        retVal += @"\ManufacturerExport_Application2.xml";
                        break;
                    }
                case CatalogReaderControl.CallingApplicationEnum.PanelBuilders:
                    {
                        retVal += @"\ManufacturerExport_PanelBuilder.xml";
                        break;
                    }
                default:
                    {
                        retVal += @"\ManufacturerExport.xml";
                        break;
                    }
            }

            return retVal;
        }

        /// <summary>
        /// Fixed option-collection export path in the per-user folder; like the other path helpers,
        /// it creates the folder but not the file.
        /// </summary>
        public static string GetOptionCollectionExportFile()
        {
            string retVal = GetUserApplicationDataFolder();
            retVal += @"\ManufacturerExport_OptionCollection.xml";

            return retVal;
        }

        public static bool activeCatalogsFileExist()
        {
            if (File.Exists(GetActiveCatalogsFile()))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Same pattern as GetUserApplicationDataFolder but rooted in the shared Public Documents
        /// folder, so the result is common to all users. The subfolder is created when missing, and
        /// errors reach the caller.
        /// </summary>
        public static string GetPublicDataFolder()
        {
            string folderName = "";
            folderName = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            string userName = Environment.UserName;
            folderName += @"\LanleVel";
            if (!Directory.Exists(folderName))
            {
                Directory.CreateDirectory(folderName);
            }

            return folderName;
        }

        /// <summary>
        /// Returns a fixed subfolder of the user's temp path, created on demand. On failure it logs
        /// and returns an empty string. The purge then treats that as no folder, and
        /// GenerateOutputFileName combines it into a bare relative file name.
        /// </summary>
        private static string GetFenvalorFolder()
        {
            try
            {
                string folderName = "";
                folderName = Path.Combine(Path.GetTempPath(), "Fenvalor");
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }

                return folderName;
            }
            catch (Exception anEx)
            {
                Global.logger.Error("Problems with creating the Fenvalor folder. " + anEx.ToString());
                return "";
            }
        }

        /// <summary>
        /// Joins part name, catalog code, process ID and suffix with underscores. For example, part
        /// "A100", catalog "C7", process 4321 and no suffix give "A100_C7_4321_OutputFile.xml" in
        /// the temp working folder. A given suffix is used as is with no extension added, so it
        /// matches the purge pattern only if it ends in .xml. Null part or catalog data throws
        /// inside, which is logged and returns an empty string.
        /// </summary>
        public static string GenerateOutputFileName(ManufactureInformation in_mfgInformation, string in_filenamePostFix = "")
        {
            try
            {
                Process currentProcess = Process.GetCurrentProcess();

                string filename = "";
                string folderName = GetFenvalorFolder();

                if (in_filenamePostFix != "")
                    filename = string.Format("{0}_{1}_{2}_{3}", in_mfgInformation.PartInformation.Name, in_mfgInformation.CatalogInfo.Code, currentProcess.Id.ToString(), in_filenamePostFix);
                else
                    filename = string.Format("{0}_{1}_{2}_{3}", in_mfgInformation.PartInformation.Name, in_mfgInformation.CatalogInfo.Code, currentProcess.Id.ToString(), "OutputFile.xml");

                string fullFilename = Path.Combine(folderName, filename);

                return fullFilename;
            }
            catch (Exception anEx)
            {
                Global.logger.Error("Problems with creating Fenvalor temporary working file names. " + anEx.ToString());
                return "";
            }
        }

        public static string GetTemporaryWorkingPath()
        {
            return Path.GetTempPath();
        }
        /// <summary>
        /// Decodes the image and copies it into a new Bitmap before the stream closes, because an
        /// Image built from a stream needs that stream for its whole life. The copy lets the file
        /// be closed, replaced or deleted afterwards. A missing or undecodable file throws to the
        /// caller.
        /// </summary>
        public static Image GetImageFromFileNonLocking(string imageFilename)
        {
            Image newImage = null;
            using (var fileStream = new FileStream(imageFilename, FileMode.Open, FileAccess.Read))
            {
                using (var loadedImage = Image.FromStream(fileStream))
                {
                    newImage = new Bitmap(loadedImage);
                }
            }
            return newImage;
        }

        /// <summary>
        /// Builds the address from the URL in application settings plus a query of the form
        /// ec=&lt;code&gt;; with an empty enterprise code the address ends in a bare question mark.
        /// The address is handed to LaunchApplication, which opens it through the shell.
        /// </summary>
        public static void OpenMediaResourceLibraryWebSite(string EnterpriseCode, string CatalogCode, string PartNumber)
        {
            try
            {
                string enterpriseString = "";
                if (EnterpriseCode != "")
                    enterpriseString = "ec=" + EnterpriseCode;

                string queryString = string.Format("{0}", enterpriseString);

                string mrlURL = Properties.Settings.Default.MediaResourceLibraryURL;

                string application = mrlURL + "?" + queryString;

                Global.logger.Info("Lanuching: " + application);

                LaunchApplication(application, "");
            }
            catch (Exception anEx)
            {
                Global.logger.Error("Exception running calculator: " + anEx.ToString());
            }
        }

        /// <summary>
        /// Starts the target through the shell, so the name can be a document or URL as well as an
        /// executable, and returns without waiting. Disposing the Process object only frees the
        /// handle; the started program keeps running. Start failures, such as a missing file, are
        /// logged rather than thrown.
        /// </summary>
        public static void LaunchApplication(string in_ApplicationName, string in_arguments )
        {
            try
            {
                Process ps = null;
                if (ps == null)
                {
                    ps = new Process();
                    ps.StartInfo.FileName = in_ApplicationName;
                    ps.StartInfo.Arguments = in_arguments;
                    ps.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    ps.StartInfo.CreateNoWindow = true;
                    ps.StartInfo.UseShellExecute = true;
                    ps.Start();
                    ps.Dispose();
                }
                else
                {
                    ps.Dispose();
                    ps.Close();
                }
            }
            catch (Exception anEx)
            {
                Global.logger.Error("Problems launching application ... " + anEx.ToString());
            }
        }

        /// <summary>
        /// Each input is first normalized by ConvertToNumberString, which parses in the current
        /// culture and returns invariant text, so it can be read back here with InvariantCulture.
        /// The sum is formatted with N2, which uses current-culture separators and grouping: in an
        /// English culture, "1234.5" plus "10" gives "1,244.50". Any failure is logged, and the
        /// result stays "0.00".
        /// </summary>
        public static string GetSubTotal(string in_value1, string in_value2)
        {
            string retval = "0.00";
            try
            {
                in_value1 = ConvertToNumberString(in_value1);
                in_value2 = ConvertToNumberString(in_value2);

                double value1 = Convert.ToDouble(in_value1, System.Globalization.CultureInfo.InvariantCulture);
                double value2 = Convert.ToDouble(in_value2, System.Globalization.CultureInfo.InvariantCulture);

                double total = value1 + value2;
                retval = string.Format("{0:N2}", total);
            }
            catch (Exception anEx)
            {
                Global.logger.Error("Problem GetSutTotal." + anEx.ToString());
            }
            return retval;
        }

        /// <summary>
        /// Parses in the current culture and, on success, writes the value back in invariant form:
        /// in a culture with a decimal comma, "2,5" becomes "2.5". Null, empty or non-numeric input
        /// returns the fixed fallback text instead of throwing.
        /// </summary>
        public static string ConvertToNumberString(string in_value)
        {
            double numVal = 0;
            string retval = "0,00";

            // Check to see if this can be a double value    
            if (double.TryParse(in_value, out numVal))
            {
                retval = numVal.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                retval = "0,00";
            }
            return retval;
        }

        /// <summary>
        /// Uses the same normalize, parse and N2 steps as GetSubTotal but subtracts value2 from
        /// value1, so "10" minus "2.25" gives "7.75". There is no try block here, so a conversion
        /// error reaches the caller.
        /// </summary>
        public static string SubtractFromTotal(string in_value1, string in_value2 )
        {
            string retval = "0.00";

            double value1 = Convert.ToDouble(ConvertToNumberString(in_value1), System.Globalization.CultureInfo.InvariantCulture);
            double value2 = Convert.ToDouble(ConvertToNumberString(in_value2), System.Globalization.CultureInfo.InvariantCulture);

            double total = value1 - value2;
            retval = string.Format("{0:N2}", total);

            return retval;
        }

        /// <summary>
        /// The 0.00## pattern keeps at least two and at most four decimals, rounding beyond that:
        /// 1.5 gives "1.50" and 1.23456 gives "1.2346". The decimal separator follows the current
        /// culture.
        /// </summary>
        public static string to2DecialPlaces( double in_double )
        {
            return string.Format("{0:0.00##}", in_double);
        }

        public static Size GetThumbnailSize(Image original)
        {
            // Maximum size of any dimension.
            const int maxPixels = 200;

            // Width and height.
            int originalWidth = original.Width;
            int originalHeight = original.Height;

            // Compute best factor to scale entire image based on larger dimension.
            double factor;
            // The factor scales the longer side to 200 pixels, and square images take the height
            // branch, so 800x400 gives factor 0.25 and a size of 200x100. Smaller images are
            // enlarged the same way, so 100x50 becomes 200x100. The int casts drop fractions, so
            // the short side of a 300x200 image becomes 133.
            if (originalWidth > originalHeight)
            {
                factor = (double)maxPixels / originalWidth;
            }
            else
            {
                factor = (double)maxPixels / originalHeight;
            }

            // Return thumbnail size.
            return new Size((int)(originalWidth * factor), (int)(originalHeight * factor));
        }

        /// <summary>
        /// Encodes as PNG whatever the source format was. A null image or an encoding failure is
        /// logged and returns an empty array, not null, so callers can test Length.
        /// </summary>
        public static byte[] ImageToByteArray(Image image)
        {
            try
            {
                if (image == null)
                {
                    Global.logger.Error("Utilities.ImageToByteArray - image is null");
                    return new byte[0];
                }

                using (MemoryStream ms = new MemoryStream())
                {
                    image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    return ms.ToArray();
                }
            }
            catch (Exception anEx)
            {
                Global.logger.Error("Utilities.ImageToByteArray failed: " + anEx.ToString());
                return new byte[0];
            }
        }

        /// <summary>
        /// Reverse of ImageToByteArray. Null or empty input returns null without logging, and bad
        /// data is logged and also returns null. The decoded image is copied to a new Bitmap so it
        /// stays valid after the memory stream is disposed.
        /// </summary>
        public static Image ByteArrayToImage(byte[] byteArray)
        {
            try
            {
                if (byteArray == null || byteArray.Length == 0)
                {
                    return null;
                }

                using (var ms = new MemoryStream(byteArray))
                {
                    using (var loadedImage = Image.FromStream(ms))
                    {
                        return new Bitmap(loadedImage);
                    }
                }
            }
            catch (Exception anEx)
            {
                Global.logger.Error("Utilities.ByteArrayToImage failed: " + anEx.ToString());
                return null;
            }
        }

        /// <summary>
        /// Resolves the same per-user folder as GetUserApplicationDataFolder and appends the file
        /// name when one is given; an empty name returns the folder itself. Unlike that method, it
        /// catches failures, logs them as fatal and returns an empty string.
        /// </summary>
        public static string GetApplicationFolder(string in_fileName)
        {
            // use this folder.
            try
            {
                //SpecialFolder   ApplicationData  Returns the path to the Roaming folder for your application
                string folderName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                folderName += @"\LanleVel\CatalogReader";
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }

                if (in_fileName != "")
                {
                    folderName = folderName + @"\" + in_fileName;
                }

                return folderName;
            }
            catch (Exception anEx)
            {
                Global.logger.Fatal(anEx, "Exception with application data folder retrieval.");
                return "";
            }
        }

        /// <summary>
        /// Returns the default custom catalog folder under My Documents without checking whether it
        /// exists and without creating it.
        /// </summary>
        public static string GetDefaultCustomCatalogFolder()
        {
            // use this folder.
            try
            {
                // Retrieve the documents folder
                string MyDocumentsFolderName = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

                string folderName = @"\ProjectSpec\Custom";

                MyDocumentsFolderName += folderName;

                return MyDocumentsFolderName;
            }
            catch (Exception anEx)
            {
                Global.logger.Fatal(anEx, "Exception with application data custom catalog folder. " + anEx.ToString());
                return "";
            }
        }

        /// <summary>
        /// A non-empty CustomCatalogPath setting wins and is returned unchanged. An empty setting
        /// falls back to the same My Documents path as GetDefaultCustomCatalogFolder. Neither path
        /// is checked for existence.
        /// </summary>
        public static string GetCustomCatalogFolder()
        {
            // use this folder.
            try
            {
                string folderName = "";
                string configPath = "";
                configPath = EnterpriseManagerControl.v8.Properties.Settings.Default.CustomCatalogPath;
                if (configPath == "")
                {
                    // Retrieve the documents folder
                    folderName = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

                    string folderAppend = @"\ProjectSpec\Custom";

                    folderName += folderAppend;
                }
                else
                {
                    folderName = configPath;
                }

                return folderName;
            }
            catch (Exception anEx)
            {
                Global.logger.Fatal(anEx, "Exception with application data custom catalog folder. " + anEx.ToString());
                return "";
            }
        }

        public static string DefaultLayoutName()
        {
            // Management Default Layout Values ====
            // Catalog Reader
            String entitylayout_defaultLayoutFilename = "CatalogReaderDefaultLayout.xml";

            return entitylayout_defaultLayoutFilename;
        }

        /// <summary>
        /// Downloads a PNG named after the manufacturer code from a fixed web address, decodes it
        /// and saves it as &lt;code&gt;.png in the given folder, so data that is not an image fails
        /// at decoding and nothing is written. Network, decoding and file errors all derive from
        /// SystemException, so they are logged and reported as false.
        /// </summary>
        public static bool GetManfacturerImage(string manfucturerCode, string locationToDownLoadto)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    string url = String.Format("http://www.lanlevel.com/downloads/images/64/{0}.png", manfucturerCode);
                    byte[] data = client.DownloadData(url);
                    using (MemoryStream mem = new MemoryStream(data))
                    {
                        using (Image yourImage = Image.FromStream(mem))
                        {
                            // If you want it as Png
                            locationToDownLoadto = locationToDownLoadto + @"\" + manfucturerCode + ".png";
                            yourImage.Save(locationToDownLoadto, System.Drawing.Imaging.ImageFormat.Png);
                        }
                    }
                }
                return true;
            }
            catch (SystemException anEx)
            {
                Global.logger.Error("Unable to collect data from the www.lanlevel.com web site currently. " + anEx.ToString());
                return false;
            }
        }

        /// <summary>
        /// Inserts an underscore and a new GUID before the .png extension, so "logo.png" becomes
        /// "logo_&lt;guid&gt;.png". The match is case-sensitive and replaces every occurrence, so
        /// "logo.PNG" comes back unchanged; an empty name returns empty.
        /// </summary>
        public static string GenerateUniqueFileName(string in_filename)
        {
            string retVal = "";
            try
            {
                if (in_filename == "")
                    return retVal;

                string fileSuffix = Guid.NewGuid().ToString();
                fileSuffix = "_" + fileSuffix + ".png";
                retVal = in_filename.Replace(".png", fileSuffix);

                return retVal;
            }
            catch (SystemException anEx)
            {
                Global.logger.Error("Unable to generate a unique filename: " + anEx.ToString());
                return retVal;
            }

        }

        /// <summary>
        /// Builds &lt;data path&gt;\&lt;enterpriseID&gt;\Catalogs\&lt;catID&gt;.db, so enterprise 7
        /// and catalog 42 give ...\7\Catalogs\42.db, and returns it only if the file exists. A
        /// missing file or any path error gives string.Empty, so callers test for empty rather than
        /// catching.
        /// </summary>
        public static string GetCatalogDatabase(UInt64 in_enterpriseID, UInt64 in_catID)
        {
            try
            {
                string retVal = "";
                string starturl = Mitavan.Lib.PMPointer.GetDataPath();
                string entURL = Path.Combine(starturl, in_enterpriseID.ToString() );
                string catURL = Path.Combine(entURL, "Catalogs");
                retVal = Path.Combine(catURL, in_catID.ToString() + ".db");

                Global.logger.Info($@"Acquiring database file: {retVal} FileExists: {File.Exists(retVal)}");
                if (File.Exists(retVal))
                {
                    return retVal;
                }
                else
                {
                    Global.logger.Warn("Non-existent database: " + retVal);
                    return string.Empty;
                }
            }
            catch (SystemException anEx)
            {
                Global.logger.Error("Get database file exception: " + anEx.ToString());
                return string.Empty;
            }

        }

        /// <summary>
        /// Looks for &lt;materialName&gt;.mat in the enterprise's materials folder and needs
        /// exactly one match from the directory search. If the folder exists but the file does not,
        /// the result is empty; if the folder itself is missing, the built path is returned without
        /// being checked.
        /// </summary>
        public static string GetMaterial(UInt64 in_enterpriseID, string materialName)
        {
            string retVal = "";
            try
            {
                string matPath = Mitavan.Lib.PMPointer.GetMaterialsPath(in_enterpriseID.ToString());
                retVal = matPath + @"\" + materialName + ".mat";
                Global.logger.Info("Acquiring Material: " + retVal);
                if (Directory.Exists(matPath))
                {
                    string[] matfiles = Directory.GetFiles(matPath, materialName + ".mat");

                    if (matfiles.Count() == 1)
                    {
                        retVal = matfiles[0];
                    }
                    else
                    {
                        Global.logger.Warn("Non-existant material: " + retVal);
                        retVal = "";
                    }
                }
                return retVal;
            }
            catch (SystemException anEx)
            {
                Global.logger.Warn("Get material exception: " + anEx.ToString());
                return retVal;
            }

        }

        /// <summary>
        /// Splits the pipe-separated list and resolves each name the same way as GetMaterial,
        /// keeping positions: "Oak | Steel" with only Oak present gives [&lt;path&gt;\Oak.mat, ""].
        /// Split always returns at least one element, so the result has one entry per name. An
        /// exception part-way through returns the array with the later entries still null.
        /// </summary>
        public static string[] GetMaterials(UInt64 in_enterpriseID, string materialName)
        {
            // A failure before the split returns this one-element array holding an empty string.
            string[] retVal = { "" };
            try
            {
                string materialsPath = Mitavan.Lib.PMPointer.GetMaterialsPath( in_enterpriseID.ToString() );

                string[] materialValues = splitByPipe(materialName);

                if (materialValues.Length != 0)
                    retVal = new string[materialValues.Length];

                for (int i=0; i<materialValues.Length; i++)
                {
                    retVal[i] = materialsPath + @"\" + materialValues[i] + ".mat";
                    Global.logger.Info("Acquiring Material: " + retVal[i]);
                    if (Directory.Exists(materialsPath))
                    {
                        string[] matfiles = Directory.GetFiles(materialsPath, materialValues[i] + ".mat");

                        if (matfiles.Count() == 1)
                        {
                            retVal[i] = matfiles[0];
                        }
                        else
                        {
                            Global.logger.Warn("Non-existant material: " + retVal[i]);
                            retVal[i] = "";
                        }
                    }
                }
               
                return retVal;
            }
            catch (SystemException anEx)
            {
                Global.logger.Warn("Get material exception: " + anEx.ToString());
                return retVal;
            }

        }
        /// <summary>
        /// Treats the two lists as parallel arrays by index, bounded by in_layers.Count, so
        /// in_materials must be at least as long. A material that is found is replaced in place by
        /// its full path. A missing one is removed from both lists, and the index steps back so the
        /// entry that shifted into its place is checked. For example, layers [L1, L2] with
        /// materials [Oak, Missing] end as [L1] and [&lt;path&gt;\Oak.mat]. A missing root folder
        /// leaves both lists untouched.
        /// </summary>
        public static void GetMaterials(UInt64 in_enterpriseID, ref List<string> in_materials, ref List<string> in_layers )
        {
            //This is for Chair Builders. We need to check for materials at the enterprise level
            //and use materials that exist and ignore materials that do not exist. Catalogs
            // should have good data, but each part may have different material context. As such
            // first we will attempt to use catalog level information. At that level if a material
            // does not exist, we will ignore it.
            try
            {
                string rootPath = Mitavan.Lib.PMPointer.GetMaterialsPath(in_enterpriseID.ToString());
                if (Directory.Exists(rootPath))
                {
                    Global.logger.Info("Acquiring Materials at Catalog and Part level ...");
                    for (int index = 0; index < in_layers.Count; index++)
                    {
                        string materialRoot = rootPath + @"\" + in_materials[index] + ".mat";
                        string[] matfiles = Directory.GetFiles(rootPath, in_materials[index] + ".mat");

                        if (matfiles.Count() == 1)
                        {
                            in_materials[index] = materialRoot;
                        }
                        else
                        {
                            Global.logger.Warn("Catalog/Part level material information: " + Environment.NewLine + "Non-existant material: " + rootPath+ @"\" + in_materials[index] + ".mat");
                            in_layers.RemoveAt(index);
                            in_materials.RemoveAt(index);
                            index--;
                        }
                    }
                }
                else
                {
                    Global.logger.Error(rootPath + " does not exist.");
                }
            }
            catch (SystemException anEx)
            {
                Global.logger.Warn("Get materials exception: " + anEx.ToString());
            }
        }
        /// <summary>
        /// A value containing % is a percentage of the base price, so "10%" with base "250" gives
        /// 25. Text after the % is ignored, and any other value is parsed as a plain number. Both
        /// parses use the current culture, and with no try block, empty or non-numeric text throws.
        /// </summary>
        public static double CheckForOptionPercent(string strOptionPrice, string partBasePrice)
        {
            //% identifies the option as a percentage
            string workStr = strOptionPrice;
            int workPos = workStr.IndexOf('%');
            double numberValue = 0.00;
            if (workPos != -1)
            {
                string numberString = workStr.Substring(0, workPos);
                double numberVal = System.Convert.ToDouble(numberString);
                string theRest = workStr.Substring(workPos + 1, workStr.Length - workPos - 1);

                double basePRice = System.Convert.ToDouble(partBasePrice);
                numberValue = (basePRice) * (numberVal / 100);
            }
            else
            {
                numberValue = System.Convert.ToDouble(strOptionPrice);
            }
            return numberValue;
        }
        // we need to convert a string with only alphanumeric characters.
        // We need to deal with empty and alphabetical string as well
        // or protect our conversion though this function
        public static double ConvertToDouble(string inString)
        {
            double returnDouble = 0.0;
            if (inString != "")
            {
                returnDouble = System.Convert.ToDouble(inString);
            }
            return returnDouble;
        }

        /// <summary>
        /// Substitutes "0.0" for an empty string; any other value, null included, is returned as
        /// is.
        /// </summary>
        public static string zeroString(string inString)
        {
            string returnString = "0.0";
            if (inString != "")
            {
                returnString = inString;
            }
            return returnString;
        }

        /// <summary>
        /// PennyUp adds 0.00001 and rounds to two places with midpoints away from zero, so 2.675,
        /// stored slightly lower in binary, still gives 2.68; it rounds to the nearest cent, so
        /// 1.231 gives 1.23. PennyDown uses decimal, so 0.29 stays 0.29 instead of flooring to
        /// 0.28, and it floors downward, so -2.671 gives -2.68. DollarUp and DollarDown turn 2.01
        /// into 3 and 2. A value outside decimal's range makes PennyDown throw; that is logged,
        /// and, like an unknown method, returns 0.
        /// </summary>
        public static double DoRounding(double in_double, RoundMethod rMethod = RoundMethod.PennyUp)
        {
            double retVal = 0.00;
            try
            {
                switch (rMethod)
                {
                    case RoundMethod.PennyUp:
                        {
                            double fudged = in_double + .00001;
                            double rounded = Math.Round(fudged, 2, MidpointRounding.AwayFromZero);
                            retVal = rounded;
                            break;
                        }
                    case RoundMethod.PennyDown:
                        {
                            decimal doubleValue = (decimal)in_double;
                            retVal = (double)Math.Floor(doubleValue * 100) / 100;
                            break;
                        }
                    case RoundMethod.DollarUp:
                        {
                            retVal = Math.Ceiling(in_double);
                            break;
                        }
                    case RoundMethod.DollarDown:
                        {
                            retVal = Math.Floor(in_double);
                            break;
                        }
                    default:
                        break;
                }
            }
            catch (Exception anEx)
            {
                Global.logger.Error("Problem with performing discounting: " + anEx.ToString());
            }

            return retVal;
        }
        /// <summary>
        /// Extension method: a string longer than maxChars is cut to maxChars and " ..." is
        /// appended, so "abcdef" with 3 gives "abc ...", which is seven characters long. A null
        /// string or a negative maxChars throws.
        /// </summary>
        public static string Truncate(this string value, int maxChars)
        {
            return value.Length <= maxChars ? value : value.Substring(0, maxChars) + " ...";
        }

        /// <summary>
        /// Splits on every pipe and trims each piece, keeping empty ones, so " a | |b" gives ["a",
        /// "", "b"], and a string with no pipe gives a one-element array. Null input throws.
        /// </summary>
        public static string[] splitByPipe(string inString)
        {
            return inString.Split('|')
                               .Select(sValue => sValue.Trim())
                               .ToArray();
            
        }
        /// <summary>
        /// The condition reduces to a description that contains UNDECIDED in any case, or
        /// UNSELECTED or INCOMPLETE exactly in upper case. completePart becomes true once any
        /// option matches and stays false for an empty list. A null description throws, which is
        /// logged, and the value found so far is returned.
        /// </summary>
        public static bool optionsContainsMissingInformation(List<PartOptions> in_options)
        {
            bool completePart = false;
            try
            {
                for (int optIter = 0; optIter < in_options.Count; optIter++)
                {
                    PartOptions optMatrix = in_options[optIter];
                    if (!(!optMatrix.Description.ToUpper().Contains("UNDECIDED")
                        && !optMatrix.Description.Contains("UNSELECTED"))
                        || (optMatrix.Description.Contains("INCOMPLETE"))
                       )
                    {
                        completePart = true;
                    }
                }
                return completePart;
            }
            catch (Exception anEx)
            {
                Global.logger.Error("Problems determining status of options. " + anEx.ToString());
                return completePart;
            }

        }


        /// <summary>
        /// Adds the directory as a new root node of the tree and fills it recursively through
        /// AddDirectoryNodes.
        /// </summary>
        public static void LoadFromDirectory(ref TreeView trv, string directory, int folder_img, int file_img)
        {
            DirectoryInfo dir_info = new DirectoryInfo(directory);
            AddDirectoryNodes(trv, dir_info, null, folder_img, file_img);
        }

        // Add subdirectories of this node
        public static void AddDirectoryNodes(TreeView trv, DirectoryInfo dir_info, TreeNode parent, int folder_img, int file_img)
        {
            // A node whose name contains "pmx" in any case is treated as a database, not a folder.
            // A non-root node of this kind gets its full path in Tag and image index 8 when
            // folder_img is non-negative, and its parts are loaded as children instead of
            // recursing. Other folders recurse into their subfolders first, then add each file
            // whose name contains "pmx", wrapped in a DirectoryInfo so this same method handles
            // it. Errors are logged and end only the current call, so sibling subtrees already
            // added remain.
            try
            {
                TreeNode new_parent;
                if (parent == null)
                {
                    new_parent = trv.Nodes.Add(dir_info.Name);
                }
                else
                {
                    new_parent = parent.Nodes.Add(dir_info.Name);
                    if (dir_info.Name.ToLower().Contains("pmx"))
                    {
                        new_parent.Tag = dir_info.FullName;
                        if (folder_img >= 0) new_parent.ImageIndex = 8; // Treenode icon index
                        if (folder_img >= 0) new_parent.SelectedImageIndex = 8;
                    }
                }
                if (!dir_info.Name.ToLower().Contains("pmx"))
                {
                    // Recurse into subdirectories
                    foreach (DirectoryInfo sub_dir_info in dir_info.GetDirectories()) AddDirectoryNodes(trv, sub_dir_info, new_parent, folder_img, file_img);

                    // Add PMX files in the directory to the TreeView
                    foreach (FileInfo file_info in dir_info.GetFiles())
                    {
                        if (file_info.Name.ToLower().Contains("pmx"))
                        {
                            DirectoryInfo pmx_file_info = new DirectoryInfo(file_info.FullName);
                            AddDirectoryNodes(trv, pmx_file_info, new_parent, 8, 8);
                        }
                    }
                }
                else
                {
                    // Load PMX file into the treeview
                    string pmx_file = (string)new_parent.Tag;
                    LoadPMXPartInformation(ref new_parent, pmx_file);
                }
            }
            catch (Exception anEx)
            {
                Global.logger.Error("Problem with parsing directory structure. " + anEx.ToString());
            }
        }

        /// <summary>
        /// Opens the database and reads its item list. For each item it builds a
        /// ManufactureInformation holding enterprise, catalog, part, tag and option data, with the
        /// node's FullPath as TOCPath and the catalog date as both start and end date. It then adds
        /// a child node "&lt;part number&gt; : &lt;description&gt;" tagged with that object and
        /// using image 1. The attaching node's tooltip gets the record count and the file's last
        /// access time. Children added before an error stay in the tree.
        /// </summary>
        private static void LoadPMXPartInformation(ref TreeNode nodeToAttachTo, string pmxDatabasefile)
        {
            try
            {
                string tempFile = "";
                LanleVel.Specification.Database pmxSpecDatabase = null;
                if (pmxDatabasefile == "")
                    tempFile = @"C:\Temp\Test.pmx";
                else
                    tempFile = pmxDatabasefile;
                FileInfo pmxFileInformation = new FileInfo(tempFile);
                pmxSpecDatabase = new LanleVel.Specification.Database(tempFile);

                List<LanleVel.Specification.DataDefinitions.ItemData> itemDataList
                    = pmxSpecDatabase.GetItemDataList(false, 0);

                if (itemDataList.Count == 0)
                {
                    nodeToAttachTo.ToolTipText = "No Records exist.";
                    return;
                }

                for (int i = 0; i < itemDataList.Count; i++)
                {
                    ManufactureInformation mfgInfo = new ManufactureInformation();

                    mfgInfo.Code = itemDataList[i].EnterpriseCode;
                    mfgInfo.Name = itemDataList[i].EnterpriseDescription;
                    mfgInfo.CatalogInfo.Name = itemDataList[i].CatalogDescription;
                    mfgInfo.CatalogInfo.Code = itemDataList[i].CatalogCode;
                    mfgInfo.CatalogInfo.StartDate = itemDataList[i].CatalogDate;
                    mfgInfo.CatalogInfo.EndDate = itemDataList[i].CatalogDate;
                    mfgInfo.CatalogInfo.Version = itemDataList[i].CatalogVersion;

                    mfgInfo.PartInformation.ID = (UInt64)itemDataList[i].ID.Value;
                    mfgInfo.Code = itemDataList[i].EnterpriseCode;
                    mfgInfo.Name = itemDataList[i].EnterpriseDescription;
                    mfgInfo.CatalogInfo.Code = itemDataList[i].CatalogCode;
                    mfgInfo.CatalogInfo.Description = itemDataList[i].CatalogDescription;
                    mfgInfo.CatalogInfo.TOCPath = nodeToAttachTo.FullPath;
                    mfgInfo.PartInformation.Name = itemDataList[i].PartNumber;
                    mfgInfo.PartInformation.Description = itemDataList[i].PartDescription;
                    mfgInfo.PartInformation.ListPrice = itemDataList[i].ListPrice;
                    mfgInfo.PartInformation.ImageInformation.ImageName = itemDataList[i].ImageFileName;
                    mfgInfo.TagInformation.Tag1 = itemDataList[i].Tag1;
                    mfgInfo.TagInformation.Tag2 = itemDataList[i].Tag2;
                    mfgInfo.TagInformation.Tag3 = itemDataList[i].Tag3;
                    mfgInfo.TagInformation.Tag4 = itemDataList[i].Tag4;
                    mfgInfo.TagInformation.Tag5 = itemDataList[i].Tag5;
                    mfgInfo.PartInformation.GenericCode = itemDataList[i].GenericCode;
                    mfgInfo.PartInformation.Volume = itemDataList[i].Volume.ToString();
                    mfgInfo.PartInformation.Weight = itemDataList[i].Weight.ToString();

                    List<LanleVel.Specification.DataDefinitions.OptionData> list = pmxSpecDatabase.GetOptionList(mfgInfo.PartInformation.ID.ToString());
                    for (int optIndex = 0; optIndex < list.Count; optIndex++)
                    {
                        PartOptions po = new PartOptions();
                        po.Prompt = list[optIndex].Prompt;
                        po.Code = list[optIndex].Code;
                        po.Description = list[optIndex].Description;
                        mfgInfo.PartInformation.PartOptions.Add(po);
                    }

                    string displayString = string.Format("{0} : {1}", itemDataList[i].PartNumber, itemDataList[i].PartDescription.TrimEnd());
                    TreeNode tPartNumberNode = nodeToAttachTo.Nodes.Add(displayString);
                    tPartNumberNode.Tag = mfgInfo;
                    tPartNumberNode.ImageIndex = 1;
                    tPartNumberNode.SelectedImageIndex = 1;

                    string toolTipText = string.Format("Name: {0}\nDescription: {1}\nMFG: {2}\nCatalog: {3}\nListPrice: {4} ",
                       mfgInfo.PartInformation.Name,
                       mfgInfo.PartInformation.Description.TrimEnd(),
                       mfgInfo.Code,
                       mfgInfo.CatalogInfo.Code,
                       mfgInfo.PartInformation.ListPrice);
                    tPartNumberNode.ToolTipText = toolTipText;
                }

                if (itemDataList.Count > 0)
                {
                    string tooltip = string.Format("Total Records: {0}\nLast Accessed: {1}", itemDataList.Count.ToString(), pmxFileInformation.LastAccessTime.ToString());
                    nodeToAttachTo.ToolTipText = tooltip;
                }
            }
            catch (Exception anEx)
            {
                // An error whose text contains "no such table" is shown as "No Records exist."
                // without logging; any other error goes to both the tooltip and the log.
                if (anEx.ToString().Contains("no such table"))
                {
                    nodeToAttachTo.ToolTipText = "No Records exist.";
                }
                else
                {
                    nodeToAttachTo.ToolTipText = "Problems with processing PMX. " + anEx.ToString();
                    Global.logger.Error("Problems with processing PMX information. " + anEx.ToString());
                }
            }
        }

        /// <summary>
        /// Elapsed-time helper: Start and Stop run and pause a stopwatch whose total ElaspedTime
        /// reports. StartIt and StopIt start and stop a separate 100 ms System.Timers.Timer, which
        /// the constructor has already enabled.
        /// </summary>
        public class TimerTools
        {
            System.Timers.Timer m_aTimer;
            System.Timers.ElapsedEventHandler m_timeElapsed;
            Stopwatch m_stopWatch;
            public TimerTools()
            {
                m_aTimer = new System.Timers.Timer();
                m_timeElapsed = new System.Timers.ElapsedEventHandler(OnTimedEvent);
                m_aTimer.Interval = 100;
                m_aTimer.Enabled = true;
                m_stopWatch = new System.Diagnostics.Stopwatch();
            }
            public void Start()
            {
                m_stopWatch.Start();
            }
            public void Stop()
            {
                m_stopWatch.Stop();
            }
            /// <summary>
            /// Formats hours:minutes:seconds.hundredths, the last part being milliseconds / 10, so
            /// 1 min 5.237 s gives "00:01:05.23". Hours excludes whole days, so 25 hours show as
            /// 01.
            /// </summary>
            public string ElaspedTime()
            {
                TimeSpan ts = m_stopWatch.Elapsed;

                string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                   ts.Hours, ts.Minutes, ts.Seconds,
                   ts.Milliseconds / 10);
                return elapsedTime;
            }
            public void StartIt()
            {
                m_aTimer.Start();
            }
            public void StopIt()
            {
                m_aTimer.Stop();
            }

            private static void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
            {
            }
        }

        /// <summary>
        /// Counts the digits after the point in the decimal's invariant text, which keeps trailing
        /// zeros: 1.50m gives 2, 3m gives 0 and 0.125m gives 3.
        /// </summary>
        public static int GetDecimalPlaces(decimal number)
        {
            string inputString = number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            int indexOfDecPoint = inputString.IndexOf('.');
            if (indexOfDecPoint == -1)
            {
                return 0;
            }
            else
                return inputString.Length - indexOfDecPoint - 1;
        }
    }//end class
}//end namespace
