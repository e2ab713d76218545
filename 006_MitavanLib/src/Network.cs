/*
 * Static helpers that fetch a URL with WebClient, either saving the body into a folder under the
 * URL's own file name or returning it as a string. Both first set TLS 1.2 as the process-wide
 * security protocol, and any failure propagates unchanged to the caller.
 */
using Mitavan.Lib.IO;

namespace Mitavan.Lib
{
    public class Network
    {
        public static void DownloadFile(string url, string folderpath)
        {
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                using System.Net.WebClient wc = new System.Net.WebClient();

                // Safe Check folder exists
                Folders.Create(folderpath);

                // Get filename from url
                string filename = System.IO.Path.GetFileName(url.Split('?', '#')[0].TrimEnd('/'));

                // The name comes from the URL path without query, fragment or trailing slash, so a
                // URL ending "/files/a.zip?v=2" saved to folder "D:\Data" gives "D:\Data\a.zip".
                string fullpath = folderpath + @"\" + filename;

                wc.DownloadFile(url, fullpath);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        public static string DownloadString(string url)
        {
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                using System.Net.WebClient wc = new System.Net.WebClient();

                return wc.DownloadString(url);
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }
}
