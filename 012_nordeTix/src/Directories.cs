/*
 * Lists the .dwg files directly inside a folder, without searching subfolders; empties a folder;
 * opens a folder in the file browser.
 */
using System.IO;

namespace nordeTix {
    public class Directories {
		public static FileInfo[] getDwgFiles(DirectoryInfo di) {
			return di.GetFiles("*.dwg", SearchOption.TopDirectoryOnly);
		}
		/// <summary>
		/// Deletes every file and subfolder inside the folder, keeping the folder itself.
		/// </summary>
		public static void deleteDirectoryFilesAndSubfolders(string folderPath) {
			DirectoryInfo di = new DirectoryInfo(folderPath);
			if (!di.Exists) return;
			foreach (FileInfo fi in di.GetFiles()) fi.Delete();
			foreach (DirectoryInfo sub in di.GetDirectories()) sub.Delete(true);
		}
		public static void openFolder(string folderPath) {
			if (Directory.Exists(folderPath)) System.Diagnostics.Process.Start("explorer.exe", folderPath);
		}
    }
}
