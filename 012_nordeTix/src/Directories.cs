/*
 * Lists the .dwg files directly inside a folder, without searching subfolders.
 */
using System.IO;

namespace nordeTix {
    public class Directories {
		public static FileInfo[] getDwgFiles(DirectoryInfo di) {
			return di.GetFiles("*.dwg", SearchOption.TopDirectoryOnly);
		}
    }
}
