// Replacement of SevenZipSharp's SevenZipCompressor and SevenZipExtractor (the members the parts call):
// a folder goes into one archive and comes back out. Archives are written in the zip format
// (System.IO.Compression); the extractor reads zip archives.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace SevenZip
{
    public class SevenZipCompressor
    {
        // Every file under the folder, by its path relative to the folder; an existing archive is replaced.
        public void CompressDirectory(string directory, string archiveName)
        {
            if (File.Exists(archiveName)) File.Delete(archiveName);
            ZipFile.CreateFromDirectory(directory, archiveName, CompressionLevel.Optimal, false);
        }
    }

    public class SevenZipExtractor : IDisposable
    {
        private readonly string archiveName;

        public SevenZipExtractor(string archiveFullName)
        {
            if (!File.Exists(archiveFullName)) throw new FileNotFoundException("The archive was not found.", archiveFullName);
            archiveName = archiveFullName;
        }

        // The entries' paths inside the archive (folders end without a name and are left out).
        public ReadOnlyCollection<string> ArchiveFileNames
        {
            get
            {
                using (ZipArchive zip = ZipFile.OpenRead(archiveName))
                    return zip.Entries.Where(e => e.Name != "").Select(e => e.FullName.Replace('/', Path.DirectorySeparatorChar)).ToList().AsReadOnly();
            }
        }

        // Writes every entry under the folder, replacing files that are there.
        public void ExtractArchive(string directory)
        {
            Directory.CreateDirectory(directory);
            using (ZipArchive zip = ZipFile.OpenRead(archiveName))
                foreach (ZipArchiveEntry e in zip.Entries)
                {
                    string target = Path.Combine(directory, e.FullName.Replace('/', Path.DirectorySeparatorChar));
                    if (e.Name == "") { Directory.CreateDirectory(target); continue; }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    e.ExtractToFile(target, true);
                }
        }

        public void Dispose() { }
    }
}
