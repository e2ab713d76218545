/*
 * Looks up, loads and lists linetype records in the active drawing's linetype table, opening a
 * short transaction for each read. The resolving lookups work in stages: a case-insensitive search
 * of the table, then a load of the name from acad.lin through loadLinetype followed by a second
 * search, then message boxes and a file picker so the user can choose a .lin file. Continuous is
 * the fallback name. existLinetype reduces the name lookup to a bool, and getAllLinetypes collects
 * every record in the table.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;

using Autodesk.AutoCAD.Windows;

using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using OpenFileDialog = Autodesk.AutoCAD.Windows.OpenFileDialog;
using MessageBox = System.Windows.Forms.MessageBox;

namespace nordeTix
{
    /// <summary>
    /// Stateless helpers; every member is static and works on the document that is active when it
    /// is called.
    /// </summary>
    public class Linetypes
    {
        /// <summary>
        /// Name used when a requested name is empty or null, or when the user declines to pick a
        /// linetype file.
        /// </summary>
        public const string contLtypeStn = "Continuous";
        /// <summary>
        /// Lower- and upper-case forms of Continuous, computed once when the class is first used.
        /// </summary>
        public static string contLtypeLwr = "Continuous".ToLower();
        public static string contLtypeUpp = "Continuous".ToUpper();

        /// <summary>
        /// True only when the case-insensitive name search below returns a record; it never loads
        /// anything.
        /// </summary>
        public static bool existLinetype(string linetypeName)
        {
            LinetypeTableRecord ltr = getLinetype(linetypeName);
            if (ltr != null) return true;
            return false;
        }


        /// <summary>
        /// Opens the id for read in its own transaction; any failure, such as an id that is not a
        /// linetype record and so fails the cast, aborts and returns null.
        /// </summary>
        public static LinetypeTableRecord getLinetype(ObjectId id)
        {
            Document dwg = Application.DocumentManager.MdiActiveDocument;
            Database db = dwg.Database;
            LinetypeTableRecord ltr = null;

            using (Transaction tr = dwg.Database.TransactionManager.StartTransaction())
            {
                try
                {
                    ltr = (LinetypeTableRecord)tr.GetObject(id, OpenMode.ForRead);
                    tr.Commit();
                }
                catch { tr.Abort(); }
            }
            return ltr;
        }

        /// <summary>
        /// Function getLinetype(string)
        /// </summary>
        public static LinetypeTableRecord getLinetype(string linetypeName)
        {
            // Searches the active document's linetype table by name, ignoring case, and returns
            // null when nothing matches.
            Document dwg = Application.DocumentManager.MdiActiveDocument;
            Database db = dwg.Database;
            LinetypeTableRecord ltr = null;

            using (Transaction tr = dwg.Database.TransactionManager.StartTransaction())
            {
                try
                {
                    LinetypeTable lt = (LinetypeTable)tr.GetObject(db.LinetypeTableId, OpenMode.ForRead);
                    // Each record is compared in upper case, so "dashed" finds "DASHED"; a
                    // mismatch resets ltr, so a loop that ends without a match leaves null.
                    foreach (ObjectId id in lt)
                    {
                        ltr = (LinetypeTableRecord)tr.GetObject(id, OpenMode.ForRead);
                        if (ltr != null &&
                            ltr.Name.ToUpper() == linetypeName.ToUpper())
                        {
                            break;
                        } else
                        {
                            ltr = null;
                        }
                    }
                    tr.Commit();

                }
                catch { tr.Abort(); }

            }
            return ltr;
        }

        /// <summary>
        /// With orFind false this is only the name search after defaulting the name; with true it
        /// adds the load and user-prompt stages below.
        /// </summary>
        public static LinetypeTableRecord getLinetype(string linetypeName, bool orFind)
        {
            string linetypeFile = "acad.lin";
            LinetypeTableRecord ltr = null;
            if (linetypeName == "" || linetypeName == null) linetypeName = contLtypeStn;
            ltr = getLinetype(linetypeName);
            // Not in the table: try loading that name from acad.lin, then search again, because
            // loadLinetype reports nothing back.
            if (ltr == null & orFind)
            {
                loadLinetype(linetypeName, linetypeFile);
                ltr = getLinetype(linetypeName);
            }
            if (ltr == null & orFind)
            {
                // Still missing: OK starts the file-picking loop, Cancel substitutes Continuous.
                DialogResult dr = MessageBox.Show(string.Format("The linetype {0} could not be found in the {1} linetype file.\n\n" +
                    "Click OK to select a file from which to load {0} or click Cancel to substitute the linetype Continuous.",
                    linetypeName.ToUpper(), linetypeFile.ToUpper()),
                    "Error",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                if (dr == DialogResult.OK)
                {
                    // Repeats until a record is obtained; each pass either loads from the chosen
                    // file or, when the picker is closed, switches to Continuous.
                    do
                    {
                        OpenFileDialog ofd = new OpenFileDialog("Select AutoCAD Linetype file", null, "lin",
                            string.Format("Load AutoCAD Linetype: {0}", linetypeName),
                            OpenFileDialog.OpenFileDialogFlags.DoNotTransferRemoteFiles);
                        if (ofd.ShowDialog() == DialogResult.OK)
                        {
                            if (ofd.Filename != null)
                            {
                                loadLinetype(linetypeName, ofd.Filename);
                                ltr = getLinetype(linetypeName);
                            }
                            if (ltr == null)
                            {
                                // The chosen file did not supply the linetype: OK runs another
                                // pass and reopens the picker, Cancel switches to Continuous and
                                // so ends the loop once that record is found.
                                DialogResult dr2 = MessageBox.Show(string.Format("The linetype {0} could not be found in the {1} linetype file.\n\nClick OK to select a file from which to load {0} or click Cancel to substitute the linetype Continuous.",
                                    linetypeName.ToUpper(), ofd.Filename.ToUpper()),
                                    "Error",
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                                if (dr2 != DialogResult.OK)
                                {
                                    linetypeName = contLtypeStn;
                                    ltr = getLinetype(linetypeName);
                                }
                            }
                        }
                        else
                        {
                            // Closing the picker without a file substitutes Continuous.
                            linetypeName = contLtypeStn;
                            ltr = getLinetype(linetypeName);
                        }
                    } while (ltr == null);
                }
                else
                {
                    linetypeName = contLtypeStn;
                    ltr = getLinetype(linetypeName);
                }
            }
            return ltr;
        }


        #region get All Linetypes

        /// <summary>
        /// Function getAllLinetypes()
        /// Output array of all lintypes in current dwg.
        /// </summary>

        public static LinetypeTableRecord[] getAllLinetypes()
        {
            // Returns the table's records in iteration order, or an empty array if the table
            // cannot be read.
            Document dwg = Application.DocumentManager.MdiActiveDocument;
            Database db = dwg.Database;
            LinetypeTableRecord[] ltrs = new LinetypeTableRecord[0];

            using (Transaction tr = dwg.Database.TransactionManager.StartTransaction())
            {
                try
                {
                    LinetypeTable lt = (LinetypeTable)tr.GetObject(db.LinetypeTableId, OpenMode.ForRead);
                    foreach (ObjectId id in lt)
                    {
                        // Grows the array by one slot per record, so a table of three records is
                        // resized three times, to lengths 1, 2 and 3, and the new last slot is
                        // filled.
                        ltrs = (LinetypeTableRecord[])Common.Methods.ResizeArray(ltrs, ltrs.Length + 1);
                        ltrs[ltrs.Length - 1] = (LinetypeTableRecord)tr.GetObject(id, OpenMode.ForRead);
                    }
                    tr.Commit();

                }
                catch { tr.Abort(); }

            }
            // After a failure part-way through, the records gathered before the error are still
            // returned.
            return ltrs;
        }
        #endregion

        #region - Load Linetype

        /// <summary>
        /// Function loadLinetype(string, string)
        /// </summary>
        public static void loadLinetype(string linetypeName, string linetypeFile)
        {
            // Loads into the working database; getLinetype searches the active document's
            // database, so the loaded record is found there when those two databases are the same.
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            Database db = HostApplicationServices.WorkingDatabase;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Errors from the load, such as a missing file or a name the file lacks, are
                    // swallowed by the empty catch, so callers detect failure only by searching
                    // again.
                    HostApplicationServices.WorkingDatabase.LoadLineTypeFile(linetypeName, linetypeFile);
                    LinetypeTable t = (LinetypeTable)tr.GetObject(db.LinetypeTableId, OpenMode.ForRead);
                    ObjectId ltId = ObjectId.Null;
                    if (t.Has(linetypeName.ToUpper())) ltId = t[linetypeName.ToUpper()];
                    tr.Commit();
                }
                catch { }
            }
        }
        #endregion

        #region create New Linetype

        /// <summary>
        /// Function createLinetype(string)
        /// </summary>
        public static LinetypeTableRecord createLinetype(string linetypeName)
        {
            // Resolves like getLinetype(string, bool) with orFind true, but offers only one file
            // pick: if the chosen file lacks the linetype or the picker is closed, null is
            // returned, while Cancel on the message substitutes Continuous.
            string linetypeFile = "acad.lin";
            LinetypeTableRecord ltr = null;
            if (linetypeName == "" || linetypeName == null) linetypeName = contLtypeStn;
            ltr = getLinetype(linetypeName);
            if (ltr == null)
            {
                // Not in the table: load from acad.lin and search again before asking the user.
                loadLinetype(linetypeName, linetypeFile);
                ltr = getLinetype(linetypeName);
            }
            if (ltr == null)
            {
                DialogResult dr = MessageBox.Show(string.Format("The linetype {0} could not be found in the {1} linetype file.\n\n" +
                    "Click OK to select a file from which to load {0} or click Cancel to substitute the linetype Continuous.",
                    linetypeName.ToUpper(), linetypeFile.ToUpper()),
                    "Error",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                if (dr == DialogResult.OK)
                {
                    OpenFileDialog ofd = new OpenFileDialog("Select AutoCAD Linetype file", null, "lin",
                        string.Format("Load AutoCAD Linetype: {0}", linetypeName),
                        OpenFileDialog.OpenFileDialogFlags.DoNotTransferRemoteFiles);
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        if (ofd.Filename != null)
                        {
                            // A single load attempt from the chosen file; its result is whatever
                            // the following search finds.
                            loadLinetype(linetypeName, ofd.Filename);
                            ltr = getLinetype(linetypeName);
                        }
                    }
                }
                else
                {
                    linetypeName = contLtypeStn;
                    ltr = getLinetype(linetypeName);
                }
            }
            return ltr;
        }
        #endregion
    }
}
