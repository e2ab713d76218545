/*
 * Restores a packed drawing set from a .PWS archive. The archive is extracted with SevenZip into a
 * temporary folder, and a list file inside it, named in the settings, is parsed by FilePathOrigins
 * into pairs of extracted item and target location. After the user confirms in psUnZipFilesForm,
 * each group is copied to its target: files through copyFiles, while project folders are replaced
 * whole. FileOriginDestination and DirectoryOriginDestination each hold one origin and destination
 * pair, with a validity flag computed when they are built. The temporary folder is removed at the
 * end whether or not a step failed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using System.Windows.Forms;

using SevenZip;

namespace prideRa
{
    public class PsUnZipFiles
    {
        public static void psUnZipFilesMethod()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "PWS Files (*.PWS)|*.PWS";
            // The dialog result is not checked; a cancelled dialog leaves FileNames empty, which
            // ends the command at the next test.
            openFileDialog.ShowDialog();

            if (openFileDialog.FileNames.Count() > 0)
            {
                FileInfo fiZipFile = new FileInfo(openFileDialog.FileName);
                if (fiZipFile.Exists)
                {
                    DirectoryInfo diTempFolder = Common.Windows.MakeTemporaryFolder();
                    if (diTempFolder.Exists)
                    {
                        try
                        {
                        ReadOnlyCollection<String> lsArchiveFiles;
                        using (SevenZipExtractor szeExtractor = new SevenZipExtractor(openFileDialog.FileName))
                        {
                            // Everything is extracted before the list file is looked for;
                            // ArchiveFileNames gives the names as they are stored in the archive.
                            szeExtractor.ExtractArchive(diTempFolder.FullName);

                            lsArchiveFiles = szeExtractor.ArchiveFileNames;
                        }
                        String sptgsFile = Properties.Settings.Default.sOriginsFilePath;

                        // The list file must appear in the archive under exactly the name the
                        // setting gives, and the temporary folder must hold exactly one .dwg at
                        // its top level; otherwise nothing is copied.
                        if (lsArchiveFiles.Contains(sptgsFile))
                        {
                            FileInfo[] fullnameDwg = diTempFolder.GetFiles("*.dwg");
                            if (fullnameDwg.Length == 1)
                            {
                                FileInfo fiFile = fullnameDwg[0];
                                if (fiFile.Exists)
                                {
                                    // Built from the temporary folder and the same setting value,
                                    // so it points at the extracted copy of the list file.
                                    FileInfo fiFilePath = new FileInfo(string.Format("{0}\\{1}", diTempFolder.FullName, sptgsFile));

                                    string[] linesRead = Common.Windows.ReadFile(fiFilePath.FullName);

                                    if (linesRead != null)
                                    {
                                        FilePathOrigins fpo = new FilePathOrigins(diTempFolder, linesRead);
                                        using (psUnZipFilesForm frm = new psUnZipFilesForm(fiZipFile, fpo))
                                        {
                                        frm.StartPosition = FormStartPosition.CenterScreen;
                                        // call modal form using AutoCAD exposed method
                                        Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, frm, true);
                                        // check the dialog result to see if it is ok, if yes proceed, if not stop executing the command
                                        if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
                                        {
                                            // The form may change the pairs, so its fpo replaces
                                            // the parsed one; copying then runs in this order:
                                            // sif, cif, project folders, sot, dis, and the drawing
                                            // last.
                                            fpo = frm.fpo;

                                            // proceed with the command 
                                            if (fpo.sifFiles != null) copyFiles(filesList: fpo.sifFiles);
                                            if (fpo.cifFiles != null) copyFiles(filesList: fpo.cifFiles);
                                            if (fpo.prjFolders != null)
                                            {
                                                for (int i = 0; i < fpo.prjFolders.Count; i++)
                                                {
                                                    // Each project folder's destination is deleted with
                                                    // its contents first, so the result is a copy of the
                                                    // extracted folder rather than a merge.
                                                    if (fpo.prjFolders[i].directoryDestination.Exists) fpo.prjFolders[i].directoryDestination.Delete(true);
                                                    // DirectoryInfo caches Exists, so a new instance is
                                                    // needed to see the deletion.
                                                    fpo.prjFolders[i].directoryDestination = new DirectoryInfo(fpo.prjFolders[i].directoryDestination.FullName);

                                                    // copyDirectory is called only when the fresh check
                                                    // confirms the target is gone.
                                                    if (!fpo.prjFolders[i].directoryDestination.Exists) Common.Files.copyDirectory(fpo.prjFolders[i].directoryOrigin.FullName, fpo.prjFolders[i].directoryDestination.FullName, true);
                                                }
                                            }
                                            if (fpo.sotFiles != null) copyFiles(filesList: fpo.sotFiles);
                                            if (fpo.disFiles != null) copyFiles(filesList: fpo.disFiles);
                                            if (fpo.dwgFile != null) copyFiles(filesList: new List<FileOriginDestination> { fpo.dwgFile });
                                        }
                                        }
                                    }
                                }
                            }
                        }
                        }
                        finally
                        {
                            // Runs even after an exception, so the extracted files do not outlive
                            // the command; the exception itself still propagates.
                            diTempFolder.Delete(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each pair this deletes any file at the destination, makes sure the destination
        /// folder exists, and copies the origin there. A new FileInfo is used for the check because
        /// FileInfo caches Exists, and the old instance would still report the deleted file.
        /// </summary>
        public static void copyFiles(List<FileOriginDestination> filesList)
        {
            for (int i = 0; i < filesList.Count; i++)
            {
                if (filesList[i].fileDestination.Exists) filesList[i].fileDestination.Delete();
                FileInfo fi = new FileInfo(filesList[i].fileDestination.FullName);
                // Creating a folder that already exists does nothing, so this covers both new and
                // existing target folders.
                filesList[i].fileDestination.Directory.Create();
                if (!fi.Exists) filesList[i].fileOrigin.CopyTo(filesList[i].fileDestination.FullName);
            }
        }

    }

    /// <summary>
    /// Parsed form of the list file: one property per section, with the section headings taken from
    /// the settings.
    /// </summary>
    public class FilePathOrigins
    {
        /// <summary>
        /// The headings are read once from the application settings and compared case-insensitively
        /// with whole list lines.
        /// </summary>
        public static String sDwgFile = Properties.Settings.Default.sDwgFile;
        public static String sSifFiles = Properties.Settings.Default.sSifFiles;
        public static String sCifFiles = Properties.Settings.Default.sCifFiles;
        public static String sPrjFolders = Properties.Settings.Default.sPrjFolders;
        public static String sSotFiles = Properties.Settings.Default.sSotFiles;
        public static String sDisFiles = Properties.Settings.Default.sDisFiles;

        /// <summary>
        /// True only when all six headings appear in the list, whatever entries they hold.
        /// </summary>
        public bool bIsValid = false;

        public FileOriginDestination dwgFile { get; set; }
        public List<FileOriginDestination> sifFiles { get; set; }
        public List<FileOriginDestination> cifFiles { get; set; }
        public List<DirectoryOriginDestination> prjFolders { get; set; }
        public List<FileOriginDestination> sotFiles { get; set; }
        public List<FileOriginDestination> disFiles { get; set; }


        /// <summary>
        /// A line equal to a heading raises that section's flag, and a tab-indented line is an
        /// entry for the newest section. The section is worked out from which flags are set, so
        /// headings must come in the order drawing, sif, cif, project folders, sot, dis. An entry
        /// under a heading whose predecessors have not appeared matches no branch and is dropped,
        /// and lines that are neither headings nor entries are ignored.
        /// </summary>
        public FilePathOrigins(DirectoryInfo tempDI, string[] linesRead)
        {
            if (linesRead != null && linesRead.Length > 0)
            {
                bool bdwgFile = false;
                bool bsifFiles = false;
                bool bcifFiles = false;
                bool bprjFolders = false;
                bool bsotFiles = false;
                bool bdisFiles = false;

                FileOriginDestination dwgFiles = new FileOriginDestination("", "");
                List<FileOriginDestination> sifFiles = new List<FileOriginDestination>();
                List<FileOriginDestination> cifFiles = new List<FileOriginDestination>();
                List<DirectoryOriginDestination> prjFolders = new List<DirectoryOriginDestination>();
                List<FileOriginDestination> sotFiles = new List<FileOriginDestination>();
                List<FileOriginDestination> disFiles = new List<FileOriginDestination>();


                for (int i = 0; i < linesRead.Length; i++)
                {
                    string lineRead = linesRead[i];
                    string firstChar = null;

                    // Substring is taken only when the line has at least one character, so an
                    // empty line does not throw here.
                    if (lineRead.Length >= 1) firstChar = lineRead.Substring(0, 1);

                    if (Common.valid.str(firstChar))
                    {
                        if (string.Compare(firstChar, "\t", true) == 0)
                        {
                            string line = lineRead.Substring(1);
                            string firstTwoChars = null;

                            // These are the two characters after the tab; an entry that starts
                            // with "No", in any case, is ignored in every section.
                            if (lineRead.Length >= 3) firstTwoChars = lineRead.Substring(1, 2);
                            bool bFirstTwoIsNo = false;
                            if (Common.valid.str(firstTwoChars)) bFirstTwoIsNo = (string.Compare(firstTwoChars, "No", true) == 0);

                            // Each entry becomes a pair whose origin is the item of the same name
                            // in the temporary folder and whose destination is the path on the
                            // line. For "\tD:\proj\plan.dwg" the origin is the temporary folder's
                            // plan.dwg and the destination is D:\proj\plan.dwg. In the drawing
                            // section, a later entry replaces an earlier one.
                            if (!bFirstTwoIsNo && bdwgFile && !bsifFiles && !bcifFiles && !bprjFolders && !bsotFiles && !bdisFiles)
                            {
                                FileInfo otFileInfo = new FileInfo(line);
                                FileInfo dtFileInfo = new FileInfo(string.Format("{0}\\{1}", tempDI.FullName, otFileInfo.Name));

                                dwgFiles = new FileOriginDestination(dtFileInfo, otFileInfo);
                            }
                            else if (!bFirstTwoIsNo && bdwgFile && bsifFiles && !bcifFiles && !bprjFolders && !bsotFiles && !bdisFiles)
                            {
                                FileInfo otFileInfo = new FileInfo(line);
                                FileInfo dtFileInfo = new FileInfo(string.Format("{0}\\{1}", tempDI.FullName, otFileInfo.Name));

                                sifFiles.Add(new FileOriginDestination(dtFileInfo, otFileInfo));
                            }
                            else if (!bFirstTwoIsNo && bdwgFile && bsifFiles && bcifFiles && !bprjFolders && !bsotFiles && !bdisFiles)
                            {
                                FileInfo otFileInfo = new FileInfo(line);
                                FileInfo dtFileInfo = new FileInfo(string.Format("{0}\\{1}", tempDI.FullName, otFileInfo.Name));

                                cifFiles.Add(new FileOriginDestination(dtFileInfo, otFileInfo));
                            }
                            else if (!bFirstTwoIsNo && bdwgFile && bsifFiles && bcifFiles && bprjFolders && !bsotFiles && !bdisFiles)
                            {
                                // Project folders use DirectoryInfo, so whole folders are paired
                                // by their last path segment.
                                DirectoryInfo otFileInfo = new DirectoryInfo(line);
                                DirectoryInfo dtFileInfo = new DirectoryInfo(string.Format("{0}\\{1}", tempDI.FullName, otFileInfo.Name));

                                prjFolders.Add(new DirectoryOriginDestination(dtFileInfo, otFileInfo));
                            }
                            else if (!bFirstTwoIsNo && bdwgFile && bsifFiles && bcifFiles && bprjFolders && bsotFiles && !bdisFiles)
                            {
                                FileInfo otFileInfo = new FileInfo(line);
                                FileInfo dtFileInfo = new FileInfo(string.Format("{0}\\{1}", tempDI.FullName, otFileInfo.Name));

                                sotFiles.Add(new FileOriginDestination(dtFileInfo, otFileInfo));
                            }
                            else if (!bFirstTwoIsNo && bdwgFile && bsifFiles && bcifFiles && bprjFolders && bsotFiles && bdisFiles)
                            {
                                FileInfo otFileInfo = new FileInfo(line);
                                FileInfo dtFileInfo = new FileInfo(string.Format("{0}\\{1}", tempDI.FullName, otFileInfo.Name));

                                disFiles.Add(new FileOriginDestination(dtFileInfo, otFileInfo));
                            }
                        }
                        else if (string.Compare(lineRead, sDwgFile, true) == 0)
                        {
                            bdwgFile = true;
                        }
                        else if (string.Compare(lineRead, sSifFiles, true) == 0)
                        {
                            bsifFiles = true;
                        }
                        else if (string.Compare(lineRead, sCifFiles, true) == 0)
                        {
                            bcifFiles = true;
                        }
                        else if (string.Compare(lineRead, sPrjFolders, true) == 0)
                        {
                            bprjFolders = true;
                        }
                        else if (string.Compare(lineRead, sSotFiles, true) == 0)
                        {
                            bsotFiles = true;
                        }
                        else if (string.Compare(lineRead, sDisFiles, true) == 0)
                        {
                            bdisFiles = true;
                        }
                    }
                }
                // Empty sections become null, and the caller tests for null; the drawing pair is
                // kept only if it is valid, which requires its extracted file to exist.
                if (dwgFiles.valid) this.dwgFile = dwgFiles; else this.dwgFile = null;
                if (sifFiles.Count > 0) this.sifFiles = sifFiles; else this.sifFiles = null;
                if (cifFiles.Count > 0) this.cifFiles = cifFiles; else this.cifFiles = null;
                if (prjFolders.Count > 0) this.prjFolders = prjFolders; else this.prjFolders = null;
                if (sotFiles.Count > 0) this.sotFiles = sotFiles; else this.sotFiles = null;
                if (disFiles.Count > 0) this.disFiles = disFiles; else this.disFiles = null;

                if (bdwgFile && bsifFiles && bcifFiles && bprjFolders && bsotFiles && bdisFiles) this.bIsValid = true;
            }
        }
    }
    /// <summary>
    /// Origin and destination of one file copy; valid is fixed at construction and requires an
    /// existing origin and a non-null destination.
    /// </summary>
    public class FileOriginDestination
    {
        public FileInfo fileOrigin = null;
        public FileInfo fileDestination = null;
        public bool valid = false;

        public FileOriginDestination(string originPath, string destinationPath)
        {
            // A path that fails Common.valid.str leaves its field null, which makes the pair
            // invalid.
            if (Common.valid.str(originPath)) this.fileOrigin = new FileInfo(originPath);
            if (Common.valid.str(destinationPath)) this.fileDestination = new FileInfo(destinationPath);
            this.valid = isValid();
        }

        public FileOriginDestination(FileInfo _fileOrigin, FileInfo _fileDestination)
        {
            this.fileOrigin = _fileOrigin;
            this.fileDestination = _fileDestination;
            this.valid = isValid();
        }
        /// <summary>
        /// The destination need not exist, because it is where the file will be written.
        /// </summary>
        private bool isValid()
        {
            bool b = false;
            if ((fileOrigin != null) && (fileOrigin.Exists) && (fileDestination != null)) b = true;
            return b;
        }
    }

    /// <summary>
    /// Origin and destination of one folder copy; unlike the file pair, valid also requires the
    /// destination folder to exist.
    /// </summary>
    public class DirectoryOriginDestination
    {
        public DirectoryInfo directoryOrigin = null;
        public DirectoryInfo directoryDestination = null;
        public bool valid = false;

        public DirectoryOriginDestination(string originPath, string destinationPath)
        {
            if (Common.valid.str(originPath)) this.directoryOrigin = new DirectoryInfo(originPath);
            if (Common.valid.str(destinationPath)) this.directoryDestination = new DirectoryInfo(destinationPath);
            this.valid = isValid();
        }

        public DirectoryOriginDestination(DirectoryInfo _directoryOrigin, DirectoryInfo _directoryDestination)
        {
            this.directoryOrigin = _directoryOrigin;
            this.directoryDestination = _directoryDestination;
            this.valid = this.isValid();
        }

        private bool isValid()
        {
            bool b = false;
            // Both folders must already exist at construction for valid to be true.
            if ((directoryOrigin != null) && (directoryOrigin.Exists) && (directoryDestination != null) && (directoryDestination.Exists)) b = true;
            return b;
        }
    }
}
