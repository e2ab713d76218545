/*
 * Gathers the saved current drawing and the files and folders chosen in a dialog into a staging
 * folder, writes a hidden text manifest of their original paths, and packs the staging folder into
 * a ".pws" archive with SevenZip. The archive is then revealed in its folder or handed to an email
 * popup. The public static fields are the state shared with the dialog: the method clears them,
 * shows the modal form, and reads them once it closes. Anything that should go into the archive,
 * and the archive name and delivery choice, must be assigned to these fields while the dialog is
 * open.
 */
using Autodesk.AutoCAD.Runtime;
using System;
using System.IO;
using System.Linq;
using nordeTix;
using Exception = System.Exception;
using Object = System.Object;
using psCommon;
using psAcCommon;
using SevenZip;
using Common;
using Acd = Autodesk.AutoCAD.DatabaseServices;
using Acg = Autodesk.AutoCAD.Geometry;
using Acs = Autodesk.AutoCAD.ApplicationServices;
using Win = System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    public class PsZipFiles
    {
        public static string softwareName = "psZipFiles";
        /// <summary>
        /// Registry key path built from the company name and this tool's name, giving
        /// "Software\\&lt;company&gt;\\psZipFiles".
        /// </summary>
        public static string regFolder = "Software\\" + psCommon.Methods.companyName + "\\" + softwareName;

        /// <summary>
        /// Must be a non-empty string after the dialog for any archive to be made; it becomes the
        /// archive's base name, so "Job12" yields "&lt;zip folder&gt;\\Job12.pws".
        /// </summary>
        public static string archiveName = null;

        /// <summary>
        /// Selections to bundle, null when nothing of that kind was chosen; each array becomes one
        /// section of the manifest.
        /// </summary>
        public static FileInfo[] sifFiles = null;
        public static FileInfo[] cifFiles = null;
        public static DirectoryInfo[] prjFolders = null;
        public static FileInfo[] sotFiles = null;
        public static FileInfo[] disFiles = null;

        /// <summary>
        /// Section headings written into the manifest, read from application settings when the
        /// class is first used.
        /// </summary>
        public static string sDwgFile = Properties.Settings.Default.sDwgFile;
        public static string sSifFiles = Properties.Settings.Default.sSifFiles;
        public static string sCifFiles = Properties.Settings.Default.sCifFiles;
        public static string sPrjFolders = Properties.Settings.Default.sPrjFolders;
        public static string sSotFiles = Properties.Settings.Default.sSotFiles;
        public static string sDisFiles = Properties.Settings.Default.sDisFiles;

        /// <summary>
        /// Delivery choice: openFolder is checked first and wins, so emailZip only takes effect
        /// when openFolder is false; with both false the archive is just left on disk.
        /// </summary>
        public static bool openFolder = true;
        public static bool emailZip = false;

        public static void psZipFilesMethod()
        {
            // Reset on every run so files chosen in an earlier run cannot leak into this archive
            // if the dialog leaves a field untouched.
            sifFiles = null;
            cifFiles = null;
            prjFolders = null;
            sotFiles = null;
            disFiles = null;

            // Only a drawing that has been saved under a name (value 1) can go on, because its
            // path on disk is what gets copied.
            if (nordeTix.SysVarsGet.getDwgTitled() == 1)
            {
                DirectoryInfo directoryInfo = psAcCommon.Methods.makePsZipFilesFolder();
                DirectoryInfo psZipCopyFolder = psAcCommon.Methods.makePsZipCopyFilesFolder();

                if (directoryInfo.Exists && psZipCopyFolder.Exists)
                {
                    // Both folders are emptied first so leftovers from an earlier archive are not
                    // packed again; if either clear fails the command stops.
                    if (psAcCommon.Methods.deleteAllInPsZipFilesFolder() && psAcCommon.Methods.deleteAllInPsZipCopyFilesFolder())
                    {
                        // Defaults for this run; the dialog may change them before it closes.
                        openFolder = true;
                        emailZip = false;

                        psZipFilesForm fm = new psZipFilesForm();
                        fm.StartPosition = Win.FormStartPosition.CenterParent;
                        Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, fm, true);

                        // Cancel or an empty archive name ends the command without a message.
                        if (fm.DialogResult == Win.DialogResult.OK && valid.str(archiveName))
                        {
                            // The prefix and name are joined with no separator, so the prefix must
                            // already end in a path separator to form a full path.
                            string curDwgFileName = string.Format("{0}{1}", SysVarsGet.getDwgPrefix(), SysVarsGet.getDwgName());
                            FileInfo curDwg = new FileInfo(curDwgFileName);
                            // Unsaved changes (a non-zero modification count) are first saved over
                            // the same path so the copy matches what is on screen.
                            if (SysVarsGet.getDbMod() > 0) Acs.Core.Application.DocumentManager.MdiActiveDocument.Database.SaveAs(curDwg.FullName, Acd.DwgVersion.Current);

                            if (curDwg.Exists)
                            {
                                curDwg.CopyTo(string.Format("{0}\\{1}", psZipCopyFolder.FullName, curDwg.Name), true);

                                string settingsFileName = prideRa.Properties.Settings.Default.sOriginsFilePath;

                                string settingsFilePath = string.Format("{0}\\{1}", psZipCopyFolder.FullName, settingsFileName);

                                // Manifest layout: each section is a heading line followed by
                                // tab-indented original full paths, or by "\tNo <heading>" when
                                // the section is empty, e.g.
                                // "<sSifFiles>\r\n\tC:\\a\\x.sif\r\n<sCifFiles>\r\n\tNo
                                // <sCifFiles>".
                                using (StreamWriter bw = new StreamWriter(settingsFilePath))
                                {
                                    string nofound = "\r\n\tNo {0}";

                                    bw.Write(sDwgFile);
                                    bw.Write(string.Format("\r\n\t{0}", curDwg.FullName));

                                    bw.Write(string.Format("\r\n{0}", sSifFiles));
                                    // Files are copied flat into the staging folder by name with
                                    // overwrite on, so two chosen files with the same name from
                                    // different folders leave only the later one.
                                    if (sifFiles != null && sifFiles.Count() > 0)
                                    {
                                        for (int i = 0; i < sifFiles.Count(); i++)
                                        {
                                            string curSifFileName = string.Format("{0}\\{1}", psZipCopyFolder.FullName, sifFiles[i].Name);
                                            sifFiles[i].CopyTo(curSifFileName, true);

                                            bw.Write(string.Format("\r\n\t{0}", sifFiles[i].FullName));
                                        }
                                    }
                                    else
                                    {
                                        bw.Write(string.Format(nofound, sSifFiles));
                                    }

                                    bw.Write(string.Format("\r\n{0}", sCifFiles));
                                    if (cifFiles != null && cifFiles.Count() > 0)
                                    {
                                        for (int i = 0; i < cifFiles.Count(); i++)
                                        {
                                            string curCifFileName = string.Format("{0}\\{1}", psZipCopyFolder.FullName, cifFiles[i].Name);
                                            cifFiles[i].CopyTo(string.Format("{0}\\{1}", psZipCopyFolder.FullName, cifFiles[i].Name), true);

                                            bw.Write(string.Format("\r\n\t{0}", cifFiles[i].FullName));
                                        }
                                    }
                                    else
                                    {
                                        bw.Write(string.Format(nofound, sCifFiles));
                                    }

                                    bw.Write(string.Format("\r\n{0}", sPrjFolders));
                                    if (prjFolders != null && prjFolders.Count() > 0)
                                    {
                                        // Each project folder is copied as a subfolder named after
                                        // the folder, keeping its contents together inside the
                                        // archive.
                                        for (int i = 0; i < prjFolders.Count(); i++)
                                        {
                                            string curPrjFolderPath = string.Format("{0}\\{1}", psZipCopyFolder.FullName, prjFolders[i].Name);

                                            // A missing target subfolder is created, while an
                                            // existing one is deleted recursively before the copy.
                                            if (!Directory.Exists(curPrjFolderPath)) Directory.CreateDirectory(curPrjFolderPath);
                                            else
                                            {
                                                Directory.Delete(curPrjFolderPath, true);
                                                if (Directory.Exists(curPrjFolderPath))
                                                    Directory.CreateDirectory(curPrjFolderPath);
                                            }
                                            Files.copyDirectory(prjFolders[i].FullName, curPrjFolderPath, true);

                                            bw.Write(string.Format("\r\n\t{0}", prjFolders[i].FullName));
                                        }
                                    }
                                    else
                                    {
                                        // Same "No <heading>" line as the other sections, built
                                        // inline instead of through nofound.
                                        bw.Write(string.Format("\r\n\tNo {0}", sPrjFolders));
                                    }

                                    bw.Write(string.Format("\r\n{0}", sSotFiles));
                                    if (sotFiles != null && sotFiles.Count() > 0)
                                    {
                                        for (int i = 0; i < sotFiles.Count(); i++)
                                        {
                                            string curSotFileName = string.Format("{0}\\{1}", psZipCopyFolder.FullName, sotFiles[i].Name);
                                            sotFiles[i].CopyTo(string.Format("{0}\\{1}", psZipCopyFolder.FullName, sotFiles[i].Name), true);

                                            bw.Write(string.Format("\r\n\t{0}", sotFiles[i].FullName));
                                        }
                                    }
                                    else
                                    {
                                        bw.Write(string.Format(nofound, sSotFiles));
                                    }

                                    bw.Write(string.Format("\r\n{0}", sDisFiles));
                                    if (disFiles != null && disFiles.Count() > 0)
                                    {
                                        for (int i = 0; i < disFiles.Count(); i++)
                                        {
                                            string curDisFileName = string.Format("{0}\\{1}", psZipCopyFolder.FullName, disFiles[i].Name);
                                            disFiles[i].CopyTo(string.Format("{0}\\{1}", psZipCopyFolder.FullName, disFiles[i].Name), true);

                                            bw.Write(string.Format("\r\n\t{0}", disFiles[i].FullName));
                                        }
                                    }
                                    else
                                    {
                                        bw.Write(string.Format(nofound, sDisFiles));
                                    }
                                }

                                //make the settings file hidden
                                FileInfo sFile = new FileInfo(settingsFilePath);
                                // Runs after the using block has closed the writer; SetAttributes
                                // replaces the file's attributes with Hidden alone.
                                if (sFile.Exists) System.IO.File.SetAttributes(settingsFilePath, FileAttributes.Hidden);

                                // The archive is written to the output folder rather than the
                                // staging folder, so compressing the staging folder does not take
                                // in the archive itself.
                                string psZipPath = String.Format("{0}\\{1}.pws", directoryInfo.FullName, archiveName);

                                SevenZipCompressor sevenZipCompressor = new SevenZipCompressor();
                                sevenZipCompressor.CompressDirectory(psZipCopyFolder.FullName, psZipPath);

                                // Opening the folder takes precedence; email is only offered when
                                // openFolder is false.
                                if (openFolder) nordeTix.Directories.openFolder(directoryInfo.FullName);
                                else if (emailZip)
                                {
                                    // Both branches attach the archive; when project folders were
                                    // chosen the archive path is also passed as the second popup
                                    // argument, otherwise an empty string is.
                                    if (prjFolders != null)
                                    {
                                        Common.Email email = new Email();

                                        email.AddAttachment(psZipPath);
                                        email.SendMailPopup(archiveName, psZipPath);
                                    }
                                    else
                                    {
                                        Common.Email email = new Email();

                                        email.AddAttachment(psZipPath);
                                        email.SendMailPopup(archiveName, "");
                                    }
                                }
                            }
                            else nordeTix.Methods.alert(string.Format("Error:  This drawing some how does not exist."));
                        }
                    }
                    else nordeTix.Methods.alert(string.Format("Error:  Not all files could be deleted and thus the {0} command cannot continue.", Properties.Settings.Default.sPsZip));
                }
                else nordeTix.Methods.alert(string.Format("Error:  The directory needed for the {0} command does not exist.", Properties.Settings.Default.sPsZip));
            }
            else nordeTix.Methods.alert(string.Format("This drawing is not saved but must be to start the {0} command.", Properties.Settings.Default.sPsZip));
        }
    }
}
