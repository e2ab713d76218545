/*
 * File and folder helpers: reading a text file's lines, copying a folder, listing subfolder names,
 * temporary files and folders, and whether the operating system is 64-bit.
 */
using System;
using System.IO;

namespace Common
{
    public class Files
    {
        public static string[] readFile(string path)
        {
            return Windows.ReadFile(path);
        }

        /// <summary>
        /// Copies the files of sourceDir into destDir (created when missing), and with
        /// copySubDirs the subfolders too, all the way down. Existing files are overwritten.
        /// </summary>
        public static void copyDirectory(string sourceDir, string destDir, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDir);
            if (!dir.Exists)
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDir);

            Directory.CreateDirectory(destDir);
            foreach (FileInfo file in dir.GetFiles())
                file.CopyTo(Path.Combine(destDir, file.Name), true);

            if (copySubDirs)
                foreach (DirectoryInfo subDir in dir.GetDirectories())
                    copyDirectory(subDir.FullName, Path.Combine(destDir, subDir.Name), true);
        }
    }

    public class Directories
    {
        /// <summary>
        /// The names (not paths) of the folders directly inside di; empty when it does not exist.
        /// </summary>
        public static string[] subFolderNames(DirectoryInfo di)
        {
            if (di == null || !di.Exists) return new string[0];
            DirectoryInfo[] subs = di.GetDirectories();
            string[] names = new string[subs.Length];
            for (int i = 0; i < subs.Length; i++)
                names[i] = subs[i].Name;
            return names;
        }
    }

    public class Windows
    {
        public static bool Is64BitOperatingSystem
        {
            get { return Environment.Is64BitOperatingSystem; }
        }

        /// <summary>
        /// A new, unused file name in the temporary folder with the given extension; the file is
        /// not created.
        /// </summary>
        public static string GetTemporaryFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + "." + extension.TrimStart('.'));
        }

        public static DirectoryInfo MakeTemporaryFolder()
        {
            DirectoryInfo di = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            di.Create();
            di.Refresh();
            return di;
        }

        /// <summary>
        /// The file's lines, or null when it does not exist.
        /// </summary>
        public static string[] ReadFile(string path)
        {
            if (!valid.file(path)) return null;
            return File.ReadAllLines(path);
        }
    }
}
