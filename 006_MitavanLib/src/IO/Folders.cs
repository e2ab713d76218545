using System.IO;

namespace Mitavan.Lib.IO
{
    public static class Folders
    {
        /// <summary>
        /// Makes the folder (and its parents) when it is not there yet; returns whether it exists now.
        /// </summary>
        public static bool Create(string folderPath)
        {
            if (string.IsNullOrEmpty(folderPath)) return false;
            if (!Directory.Exists(folderPath)) Directory.CreateDirectory(folderPath);
            return Directory.Exists(folderPath);
        }
    }
}
