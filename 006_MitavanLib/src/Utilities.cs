/*
 * Static helpers shared across the library with no common state. They map price-zone text to a
 * number, load and encode images, normalise strings and move or probe files. They also detect
 * design-time mode, open files or URLs through the shell, and read or write a marker file that
 * switches debug mode. Each helper stands alone, so none needs to be called before another.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Net.Http;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;


namespace Mitavan.Lib
{
    public class Utilities
    {
        #region Pricelevel
        public static int GetPriceZone (string value)
        {
            // Empty text gives zone 1, numeric text gives its own value ("3" gives 3), "CAD" gives
            // 2, and any other text gives 1.
            if (value.Length == 0) return 1;
            else if (int.TryParse (value, out int id)) return id;
            else return value == "CAD" ? 2 : 1;
        }
        #endregion
        #region Image
        public static Image GetImageFromFileNonLocking (string imageFilePath)
        {
            Image image = null;
            try
            {
                // The file is copied into memory and closed before decoding, so the returned Image
                // holds no handle on the file. The memory stream stays open because
                // Image.FromStream needs it for the image's lifetime.
                using (var fs = new FileStream (imageFilePath, FileMode.Open, FileAccess.Read))
                {
                    var ms = new MemoryStream ();
                    fs.CopyTo (ms);
                    ms.Position = 0;
                    image = Image.FromStream (ms);
                }

                return image;
            }
            catch (SystemException)
            {
                // Returns null when opening or decoding fails with a SystemException.
                return image;
            }
        }
        /// <summary>
        /// Copies the image into a new Bitmap and encodes that as PNG, so any source format comes
        /// out as PNG bytes.
        /// </summary>
        public static byte [] ImageToByteArray (Image image)
        {
            using (var ms = new MemoryStream ())
            {
                using (Bitmap b = new Bitmap (image))
                {
                    b.Save (ms, ImageFormat.Png);
                }
                return ms.ToArray ();
            }
        }
        #endregion

        #region Strings

        /// <summary>
        /// Replaces each "\r" with newValue, a space by default, and leaves "\n" alone, so "a\r\nb"
        /// becomes "a \nb". Null input returns an empty string.
        /// </summary>
        public static string ReplaceCarriageReturn (string inString, string newValue = " ")
        {
            var carriageReturn = "\r";
            if (inString != null && (inString.Contains (carriageReturn)))
            {
                return inString.Replace (carriageReturn, newValue);
            }
            if (inString == null)
                inString = "";
            return inString;
        }
        #endregion

        /// <summary>
        /// Returns false if an existing target cannot be removed. It returns true only when the
        /// target exists and the source is gone after the move. Exceptions from Delete or Move
        /// reach the caller.
        /// </summary>
        public static bool MoveFile (string from, string to)
        {
            // Check if the target file already exists
            if (File.Exists (to))
            {
                File.Delete (to);
                if (File.Exists (to)) return false;
            }

            // Get the directory path of the target file
            string directoryPath = Path.GetDirectoryName (to);

            // Create the directory if it does not exist
            if (!string.IsNullOrEmpty (directoryPath))
                Directory.CreateDirectory (directoryPath);

            // Move the file
            File.Move (from, to);

            // Check if the file was successfully moved
            if (File.Exists (to) && !File.Exists (from))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true whenever the file cannot be opened for reading, including when it does not
        /// exist.
        /// </summary>
        public static bool IsFileLocked (string path)
        {
            try
            {
                using (var fs = new FileStream (path, FileMode.Open, FileAccess.Read))
                {
                    fs.Close ();
                }
            }
            catch (Exception)
            {
                return true;
            }
            return false;
        }

        public static bool isDesigntime ()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return true;
            }
            else return false;
        }
        public static bool StartProcess (string url)
        {
            try
            {
                Process process = new Process ();
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.FileName = url;
                // On Unix the start info is replaced by an xdg-open call on the quoted path, which
                // drops the shell-execute settings above.
                if (Environment.OSVersion.Platform == PlatformID.Unix) process.StartInfo = new ProcessStartInfo ("xdg-open", "\"" + url + "\""); // Mono's shell execute refuses a plain file on Linux
                process.Start ();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine (e.Message);
                // Errors are written to the console and rethrown, so the method never returns
                // false.
                throw;
            }
        }

        public static bool IsDebugModeFromMarker ()
        {
            try
            {
                string baseFolder = Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData);
                // Debug mode is on only while a file named DEBUG exists in a Mitavan folder under
                // the user's local application data.
                string markerPath = Path.Combine (baseFolder, "Mitavan", "DEBUG");
                return File.Exists (markerPath);
            }
            catch (Exception ex)
            {
                throw new Exception ("Failed to check debug mode from marker file.", ex);
            }
        }
        void SetDebugModeMarker (bool enabled)
        {
            try
            {
                string baseFolder = Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData);
                string markerPath = Path.Combine (baseFolder, "Mitavan", "DEBUG");
                if (enabled)
                {
                    string markerDir = Path.GetDirectoryName (markerPath);
                    if (!string.IsNullOrWhiteSpace (markerDir))
                    {
                        Directory.CreateDirectory (markerDir);
                    }

                    // An existing marker is kept as it is; disabling deletes it only if present.
                    if (!File.Exists (markerPath))
                    {
                        File.WriteAllText (markerPath, "Experimental Mode");
                    }
                }
                else if (File.Exists (markerPath))
                {
                    File.Delete (markerPath);
                }
            }
            catch (Exception ex)
            {
                throw new Exception ("Failed to set debug mode marker.", ex);
            }
        }
    }
}
