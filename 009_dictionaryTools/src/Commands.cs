/*
 * Registers AutoCAD commands that store and read data on drawing objects in three ways: Xrecords
 * under the fixed key "test" in the drawing's named objects dictionary, extended data (XData)
 * groups tagged with a registered application name on a picked entity, and entries in extension
 * dictionaries. Most commands get the active document, ask the user to pick an entity or type a
 * value, build a ResultBuffer of typed values and pass it to the Methods helpers. The file
 * commands split a chosen file into 127-byte binary chunks wrapped between "{" and "}" control
 * strings. Other commands give the entity and a folder to Methods.WriteBinaryXData or
 * WriteBinaryExtDictinoary and open the FileInfo that comes back. All four Xrecord test commands
 * use the same key, so each set command replaces whatever the last one stored.
 */
using System;
using System.IO;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;
using System.Diagnostics;
using acApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Core = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using IO = System.IO.File;

[assembly: CommandClass(typeof(dictionaryTools.Commands))]
namespace dictionaryTools {
    /// <summary>
    /// The Xrecord commands are static; the others are instance methods, for which AutoCAD creates
    /// a Commands object for each document before it runs them.
    /// </summary>
    public class Commands {
        // Mono has no internet cache folder (answers ""): the temp folder stands for it there.
        static string InternetCache => Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) is string c && c.Length > 0 ? c : Path.GetTempPath();
        // Mono's shell execute refuses a plain file on Linux ("Access denied"): the file goes to xdg-open there.
        static void Show(FileInfo file) { if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", "\"" + file.FullName + "\""); else Process.Start(file.FullName); }
        /// <summary>
        /// The command name "listDictionaries" runs the method SetDictionary. It prints only the
        /// top-level keys of the named objects dictionary, one per line, and does not go into
        /// nested dictionaries.
        /// </summary>
        [CommandMethod("listDictionaries")]
        public static void SetDictionary() {
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction acTrans = db.TransactionManager.StartTransaction()) {
                DBDictionary dic = (DBDictionary)acTrans.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);
                foreach(DBDictionaryEntry item in dic) {                    
                    ed.WriteMessage(item.Key + "\n");
                }
                // A using block that disposes a transaction without a commit aborts it. The commit
                // here ends the read-only pass normally.
                acTrans.Commit();
            }
        }
        /// <summary>
        /// Prints the first typed value of the Xrecord stored under "test", or a message if the key
        /// is absent or the record has no data.
        /// </summary>
        [CommandMethod("getXrecordStringTest")]
        public static void GetXrecordStringTest() {
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction acTrans = db.TransactionManager.StartTransaction()) {
                try {
                    string dictionaryKey = "test";
                    DBDictionary dic = (DBDictionary)acTrans.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
                    if (dic.Contains(dictionaryKey)) {
                        ObjectId xRecordId = dic.GetAt(dictionaryKey);
                        // The cast assumes the "test" entry is an Xrecord. Any other object type
                        // throws, the catch below handles it, and nothing is printed.
                        Xrecord xRecord = (Xrecord)acTrans.GetObject(dic.GetAt(dictionaryKey), OpenMode.ForRead);
                        ResultBuffer rb = xRecord.Data;
                        if (rb != null) {
                            TypedValue[] tvArray = rb.AsArray();
                            // Only element 0 is printed, and it has no leading newline. A record
                            // whose buffer is empty throws here, and that is also handled
                            // silently.
                            ed.WriteMessage(tvArray[0].Value.ToString());
                        } else {
                            ed.WriteMessage("\nxRecord value invalid.");
                        }
                    } else {
                        ed.WriteMessage("\nxRecord " + dictionaryKey + " not found.");
                    }
                    acTrans.Commit();
                } catch (System.Exception) {
                    acTrans.Abort();
                }
            }
        }

        /// <summary>
        /// Asks for a string and stores it as the only value of a new Xrecord under "test" in the
        /// named objects dictionary.
        /// </summary>
        [CommandMethod("setXrecordStringTest")]
        public static void SetXrecordStringTest() {
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction acTrans = db.TransactionManager.StartTransaction()) {
                try {
                    string dictionaryKey = "test";
                    PromptStringOptions pStrOpts = new PromptStringOptions("Enter xRecord value: ");
                    // With AllowSpaces set, a space is kept as part of the value and does not end
                    // the input.
                    pStrOpts.AllowSpaces = true;
                    PromptResult pStrRes = ed.GetString(pStrOpts);
                    // If the user cancels, nothing is changed, but the empty transaction is still
                    // committed.
                    if (pStrRes.Status == PromptStatus.OK) {
                        string result = pStrRes.StringResult;
                        DBDictionary dic = (DBDictionary)acTrans.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
                        // Any existing entry is erased first, so the key ends up pointing at a
                        // single fresh Xrecord. The cast throws if the entry is not an Xrecord,
                        // and the catch reports that.
                        if (dic.Contains(dictionaryKey)) {
                            Xrecord xRecord = (Xrecord)acTrans.GetObject(dic.GetAt(dictionaryKey), OpenMode.ForWrite);
                            xRecord.Erase();
                        }
                        ResultBuffer rb = new ResultBuffer();
                        Xrecord xRL = new Xrecord();
                        rb.Add(new TypedValue((int)DxfCode.Text, result));
                        xRL.Data = rb;
                        // SetAt adds the new Xrecord to the dictionary and the database.
                        // AddNewlyCreatedDBObject must then register it with the transaction so
                        // the commit keeps it.
                        dic.SetAt(dictionaryKey, xRL);
                        acTrans.AddNewlyCreatedDBObject(xRL, true);
                    }
                    acTrans.Commit();
                } catch (System.Exception ex) {
                    // The abort rolls back the erase as well, so a failed save leaves the previous
                    // value in place.
                    acTrans.Abort();
                    ed.WriteMessage("\nxRecord not saved: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads the same "test" key as the string commands and prints element 0 whatever its type,
        /// so a string stored by setXrecordStringTest is printed here too.
        /// </summary>
        [CommandMethod("getXrecordIntegerTest")]
        public static void GetXrecordIntegerTest() {
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction acTrans = db.TransactionManager.StartTransaction()) {
                try {
                    string dictionaryKey = "test";
                    DBDictionary dic = (DBDictionary)acTrans.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
                    if (dic.Contains(dictionaryKey)) {
                        ObjectId xRecordId = dic.GetAt(dictionaryKey);
                        Xrecord xRecord = (Xrecord)acTrans.GetObject(dic.GetAt(dictionaryKey), OpenMode.ForRead);
                        ResultBuffer rb = xRecord.Data;
                        if (rb != null) {
                            TypedValue[] tvArray = rb.AsArray();
                            ed.WriteMessage(tvArray[0].Value.ToString());
                        } else {
                            ed.WriteMessage("\nxRecord value invalid.");
                        }
                    } else {
                        ed.WriteMessage("\nxRecord " + dictionaryKey + " not found.");
                    }
                    acTrans.Commit();
                } catch (System.Exception) {
                    acTrans.Abort();
                }
            }
        }

        /// <summary>
        /// Stores an integer typed by the user as a 16-bit value in the "test" Xrecord, replacing
        /// any earlier string or integer.
        /// </summary>
        [CommandMethod("setXrecordIntegerTest")]
        public static void SetXrecordIntegerTest() {
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction acTrans = db.TransactionManager.StartTransaction()) {
                try {
                    string dictionaryKey = "test";
                    PromptIntegerOptions pIntOpts = new PromptIntegerOptions("Enter xRecord value: ");
                    // Limiting the prompt to the short range means the cast below cannot overflow.
                    // For example, 40000 is refused by the prompt before any code here runs.
                    pIntOpts.LowerLimit = short.MinValue;
                    pIntOpts.UpperLimit = short.MaxValue;
                    PromptIntegerResult pInRes = ed.GetInteger(pIntOpts);
                    if (pInRes.Status == PromptStatus.OK) {
                        int result = pInRes.Value;
                        DBDictionary dic = (DBDictionary)acTrans.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
                        if (dic.Contains(dictionaryKey)) {
                            Xrecord xRecord = (Xrecord)acTrans.GetObject(dic.GetAt(dictionaryKey), OpenMode.ForWrite);
                            xRecord.Erase();
                        }
                        ResultBuffer rb = new ResultBuffer();
                        Xrecord xRL = new Xrecord();
                        // The Int16 group code takes a short value, so the int from the prompt is
                        // narrowed. Values between -32768 and 32767 keep their meaning.
                        rb.Add(new TypedValue((int)DxfCode.Int16, (short)result));
                        xRL.Data = rb;
                        dic.SetAt(dictionaryKey, xRL);
                        acTrans.AddNewlyCreatedDBObject(xRL, true);
                    }
                    acTrans.Commit();
                } catch (System.Exception ex) {
                    acTrans.Abort();
                    ed.WriteMessage("\nxRecord not saved: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// The buffer starts with the application name "AppName", which tags the whole XData group.
        /// The picked ObjectId goes straight to Methods.AddXData. GetSelXData prints this same
        /// group and AppendSelXData adds to it.
        /// </summary>
        [CommandMethod("AddSelXData")]
        public void AddSelXData() {
            // Create an xdata buffer with every possible data type
            ResultBuffer rb = new ResultBuffer(
                new TypedValue((int)DxfCode.ExtendedDataRegAppName, "AppName"),
                new TypedValue((int)DxfCode.ExtendedDataAsciiString, "Text"),
                new TypedValue((int)DxfCode.ExtendedDataLayerName, "Roads"),
                new TypedValue((int)DxfCode.ExtendedDataBinaryChunk, new byte[] { 1, 2, 3, 4, 5 }),
                new TypedValue((int)DxfCode.ExtendedDataHandle, "188"),
                new TypedValue((int)DxfCode.ExtendedDataXCoordinate, new Point3d(0.0, 0.0, 0.0)), // 3D world point
                new TypedValue((int)DxfCode.ExtendedDataWorldXCoordinate, new Point3d(0.0, 0.0, 0.0)), // 3D world point
                new TypedValue((int)DxfCode.ExtendedDataWorldXDisp, new Point3d(1.0, 1.0, 0.0)),
                new TypedValue((int)DxfCode.ExtendedDataWorldXDir, new Point3d(-3, -3, 0)),
                new TypedValue((int)DxfCode.ExtendedDataReal, Math.PI),
                new TypedValue((int)DxfCode.ExtendedDataDist, 2),
                new TypedValue((int)DxfCode.ExtendedDataScale, 4),
                new TypedValue((int)DxfCode.ExtendedDataInteger16, -32768),
                new TypedValue((int)DxfCode.ExtendedDataInteger16, 32767),
                new TypedValue((int)DxfCode.ExtendedDataInteger32, -2147483648L),
                new TypedValue((int)DxfCode.ExtendedDataInteger32, 2147483647)
             );

            // Ask for entity to add to
            ObjectId id = acApp.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;

            // Add it
            Methods.AddXData(id, rb);
        }
        /// <summary>
        /// Stores a chosen file inside a picked entity's XData under the application name "file":
        /// its name, then its bytes in chunks between "{" and "}".
        /// </summary>
        [CommandMethod("AddFileToSelected")]
        public void AddFileToSelected() {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                FileInfo fInfo = new FileInfo(openFileDialog1.FileName);
                // Files longer than 16000 bytes are refused with a message box before any entity
                // is picked.
                if (fInfo.Length > 16000) {
                    MessageBox.Show("The selected file is too large for XData."); 
                    return;
                } else {
                    // The buffer order is application name, file name, opening brace. The chunks
                    // and the closing brace are added below, so the braces enclose exactly the
                    // binary data.
                    ResultBuffer rb = new ResultBuffer(
                        new TypedValue((int)DxfCode.ExtendedDataRegAppName, "file"),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, fInfo.Name),
                        new TypedValue((int)DxfCode.ExtendedDataControlString, "{")
                    );
                    BinaryReader reader = new BinaryReader(fInfo.Open(FileMode.Open));
                    // ReadBytes returns fewer than 127 bytes near the end and an empty array at
                    // end of stream, which stops the loop. For example, a 300-byte file gives
                    // chunks of 127, 127 and 46 bytes. An empty file gives no chunks, only the two
                    // braces.
                    Byte[] data = reader.ReadBytes(127);
                    while (data.Length != 0) {
                        rb.Add(new TypedValue((int)DxfCode.ExtendedDataBinaryChunk, data));
                        data = reader.ReadBytes(127);
                    }
                    // The closing brace is added only after the loop, so it always follows the
                    // last chunk.
                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataControlString, "}"));
                    reader.Close();
                    // The entity is picked after the file has been read and closed, so cancelling
                    // the file dialog never asks for a pick.
                    ObjectId id = acApp.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;
                    Methods.AddXData(id, rb);
                }
            } else {
                return;
            }
        }
        /// <summary>
        /// Asks for an entity, then a folder, and has Methods.WriteBinaryXData write the "file"
        /// XData there. The returned FileInfo is not used.
        /// </summary>
        [CommandMethod("SaveFileFromSelected")]
        public void SaveFileFromSelected() {
            ObjectId id = acApp.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;
            FolderBrowserDialog folderDialog = new FolderBrowserDialog(); 
            if (folderDialog.ShowDialog() == DialogResult.OK) {
                FileInfo file = Methods.WriteBinaryXData(id, "file", new DirectoryInfo(folderDialog.SelectedPath));
            } else {
                return;
            }
        }
        [CommandMethod("ShowFileFromSelected")]
        public void ShowFileFromSelected() {
            ObjectId id = acApp.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;
            // InternetCache falls back to the temp folder when the platform has no cache folder,
            // so the directory is never built from an empty path.
            DirectoryInfo folder = new DirectoryInfo(InternetCache);
            FileInfo file = Methods.WriteBinaryXData(id, "file", folder);
            // A null FileInfo from WriteBinaryXData skips the viewer. Otherwise Show opens the
            // file in the platform's default program.
            if (file != null) Show(file);
        }

        /// <summary>
        /// Prints each typed value of the picked entity's "AppName" XData group as its numeric
        /// group code followed by its value.
        /// </summary>
        [CommandMethod("GetSelXData")]
        public void GetSelXData() {
            ObjectId id = acApp.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;
            // A null buffer ends the command without any message.
            ResultBuffer rb = Methods.GetXData(id, "AppName");
            if (rb != null) {
                ResultBufferEnumerator rbe = rb.GetEnumerator();
                while (rbe.MoveNext()) {
                    TypedValue tv = rbe.Current;
                    acApp.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n{0}: {1}", tv.TypeCode, tv.Value);
                }
            } else {
                return;
            }
        }

        /// <summary>
        /// Prints every typed value from each XData buffer that Methods.GetAllXData returns for the
        /// picked entity. Null entries in the array are skipped.
        /// </summary>
        [CommandMethod("GetSelAllXData")]
        public void GetSelAllXData() {
            ObjectId id = acApp.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;

            ResultBuffer[] rb = Methods.GetAllXData(id);
            foreach (ResultBuffer r in rb) {
                if (r != null) {
                    ResultBufferEnumerator rbe = r.GetEnumerator();
                    while (rbe.MoveNext()) {
                        TypedValue tv = rbe.Current;
                        acApp.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n{0}: {1}", tv.TypeCode, tv.Value);
                        if (tv.TypeCode == (int)DxfCode.ExtendedDataRegAppName) {
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Records a link from a parent entity to a child entity by storing the child's handle in
        /// the parent's "child" XData. Handles stay stable when the drawing is saved and reopened,
        /// while ObjectIds do not.
        /// </summary>
        [CommandMethod("LinkParentChild")]
        public void LinkParentChild() {
            ObjectId parentId = acApp.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select Parent:").ObjectId;
            ObjectId childId = acApp.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select Child:").ObjectId;
            // The handle is taken from the working database, so both picks are expected to come
            // from that database.
            string childString = nordeTix.Methods.HandleFromObjectID(HostApplicationServices.WorkingDatabase, childId);
            // The first link creates the group with the application name followed by one handle.
            // Each later link appends another handle to the same group.
            if (Methods.GetXData(parentId, "child") == null) {
                ResultBuffer rb = new ResultBuffer(
                    new TypedValue((int)DxfCode.ExtendedDataRegAppName, "child"),
                    new TypedValue((int)DxfCode.ExtendedDataHandle, childString));
                Methods.AddXData(parentId, rb);
            } else {
                Methods.AppendXData(parentId, "child", new TypedValue((int)DxfCode.ExtendedDataHandle, childString));
            }           
        }
        /// <summary>
        /// Zooms to the child recorded on the picked parent, or does nothing if the parent has no
        /// "child" XData.
        /// </summary>
        [CommandMethod("ShowChildOfSelected")]
        public void ShowChildOfSelected() {
            // show the child associated with the selected parent
            ObjectId parentId = acApp.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select Parent:").ObjectId;
            ResultBuffer rb = Methods.GetXData(parentId, "child");
            if (rb != null) {
                // Index 0 is the application name, so index 1 is the first handle. After two links
                // the buffer is ["child", h1, h2] and only h1 is used.
                string childString = rb.AsArray()[1].Value.ToString();
                // The handle is resolved in the parent's own database, which turns it back into an
                // ObjectId for this session.
                ObjectId childId = nordeTix.Methods.objectIDFromHandle(parentId.Database, childString);

                // The child's ObjectId, the active document and the factor 1.5 are passed to the
                // zoom helper.
                zoomTools.Methods.ZoomToObject(childId, Core.DocumentManager.MdiActiveDocument,1.5);
            }
        }
        /// <summary>
        /// Adds one more ASCII string, "Text2", to the picked entity's "AppName" XData group
        /// through Methods.AppendXData.
        /// </summary>
        [CommandMethod("AppendSelXData")]
        public void AppendSelXData() {
            // Ask for entity to add to
            ObjectId id = acApp.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;

            // Add it
            Methods.AppendXData(id, "AppName", new TypedValue((int)DxfCode.ExtendedDataAsciiString, "Text2"));
        }
        /// <summary>
        /// Goes through every block table record, including the model and paper space records. For
        /// each record that has an extension dictionary, it prints the block name and each entry
        /// key.
        /// </summary>
        [CommandMethod("SeeExtDictionary")]
        public void SeeExtDictionary() {
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            // ObjectId.GetObject uses the database's top transaction, so the objects below are
            // opened through this unnamed transaction. It is never committed, and disposing it
            // aborts, which is harmless because everything is opened for read.
            using (doc.TransactionManager.StartTransaction()) {
                BlockTable bt = (BlockTable)doc.Database.BlockTableId.GetObject(OpenMode.ForRead);
                foreach (ObjectId id in bt) {
                    BlockTableRecord btr = (BlockTableRecord)id.GetObject(OpenMode.ForRead);
                    ObjectId extDictionaryId = btr.ExtensionDictionary;
                    // A null ExtensionDictionary id means the record has none. Opening it without
                    // this check would fail.
                    if (!extDictionaryId.IsNull) {
                        DBDictionary extDictionary = (DBDictionary)extDictionaryId.GetObject(OpenMode.ForRead);
                        foreach (DBDictionaryEntry dicEntry in extDictionary) {
                            doc.Editor.WriteMessage("\n{0}: {1}", btr.Name, dicEntry.Key);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converting DxfCode.Text with Convert.ToInt16 gives the same group code as the int casts
        /// used in the Xrecord commands. Two text values go to Methods.AddToExtDictionary under the
        /// key "AU2009_Store".
        /// </summary>
        [CommandMethod("AddExtDictionaryToSel")]
        public void AddExtDictionaryToSel() {
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            ObjectId id = doc.Editor.GetEntity("Select:").ObjectId;
            ResultBuffer rb = new ResultBuffer(
                                new TypedValue(
                                    Convert.ToInt16(DxfCode.Text), "testing")
                                );
            rb.Add(new TypedValue(Convert.ToInt16(DxfCode.Text), "testing2"));
            Methods.AddToExtDictionary(id, "AU2009_Store", rb);
        }
        /// <summary>
        /// Same file chunking as AddFileToSelected, but it uses the plain Text, ControlString and
        /// BinaryChunk group codes for an extension dictionary entry keyed "file". There is no
        /// 16000-byte check.
        /// </summary>
        [CommandMethod("AddExtDictionaryBinaryToSel")]
        public void AddExtDictionaryBinaryToSel() {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                FileInfo fInfo = new FileInfo(openFileDialog1.FileName);
                Document doc = acApp.DocumentManager.MdiActiveDocument;
                // The entity is picked after the file dialog but before the file is read.
                ObjectId id = doc.Editor.GetEntity("Select:").ObjectId;
                ResultBuffer rb = new ResultBuffer(
                                    new TypedValue(
                                        Convert.ToInt16(DxfCode.Text), "file")
                                    );
                rb.Add(new TypedValue(Convert.ToInt16(DxfCode.Text), fInfo.Name));
                rb.Add(new TypedValue(Convert.ToInt16(DxfCode.ControlString), "{"));
                BinaryReader reader = new BinaryReader(fInfo.Open(FileMode.Open));
                // This loop has the same 127-byte chunking as the XData version. For example, a
                // 300-byte file gives chunks of 127, 127 and 46 bytes.
                Byte[] data = reader.ReadBytes(127);
                while (data.Length != 0) {
                    rb.Add(new TypedValue(Convert.ToInt16(DxfCode.BinaryChunk), data));
                    data = reader.ReadBytes(127);
                }
                reader.Close();
                // The closing brace is added after the reader is closed, but it still follows the
                // last chunk, so the braces enclose exactly the binary data.
                rb.Add(new TypedValue(Convert.ToInt16(DxfCode.ControlString), "}"));

                Methods.AddToExtDictionary(id, "file", rb);
            }
        }
        /// <summary>
        /// Writes the "file" entry of the picked entity's extension dictionary to the cache folder
        /// through Methods.WriteBinaryExtDictinoary.
        /// </summary>
        [CommandMethod("ShowExtDictionaryFileSel")]
        public void ShowExtDictionaryFileSel() {
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            ObjectId id = doc.Editor.GetEntity("Select:").ObjectId;
            DirectoryInfo folder = new DirectoryInfo(InternetCache);
            FileInfo file = Methods.WriteBinaryExtDictinoary(id, "file", folder);
            // The returned FileInfo is opened in the platform's viewer without checking it for
            // null.
            Show(file);
        }
        /// <summary>
        /// Calls the four-argument overload of Methods.AddToExtDictionary, passing both
        /// "AU2009_Store" and "AU2009_XRecord" as names, with two text values.
        /// </summary>
        [CommandMethod("AddDictionaryToSel")]
        public void AddDictionaryToSel() {
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            ObjectId id = doc.Editor.GetEntity("Select:").ObjectId;
            Methods.AddToExtDictionary(id, 
                "AU2009_Store", 
                "AU2009_XRecord", 
                new ResultBuffer(
                    new TypedValue(Convert.ToInt16(DxfCode.Text), "cool"),
                    new TypedValue(Convert.ToInt16(DxfCode.Text), "cool2")
                    )
                );
        }
        /// <summary>
        /// Passes the named objects dictionary's own id where the other commands pass an entity id.
        /// GetExtDictionaryNOD then reads the extension dictionary of that same object.
        /// </summary>
        [CommandMethod("AddExtDictionaryToNOD")]
        public void AddExtDictionaryToNOD() {
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            ResultBuffer rb = new ResultBuffer(
                new TypedValue(
                    Convert.ToInt16(DxfCode.Text), "testing5")
                );
            Methods.AddToExtDictionary(doc.Database.NamedObjectsDictionaryId, 
                "AU2009_Store", 
                rb);
        }
        [CommandMethod("GetExtDictionarySel")]
        public void GetExtDictionarySel() {
            //Find out if the selected entity has an extension dictionary and 
            //If it has one, iterate through the items in it

            Document doc = acApp.DocumentManager.MdiActiveDocument;
            using (doc.TransactionManager.StartTransaction()) {
                // The pick happens inside the transaction so that GetObject on the returned id has
                // a top transaction. Selecting a non-entity object would fail the cast.
                Entity ent = (Entity)doc.Editor.GetEntity("Select:").ObjectId.GetObject(OpenMode.ForRead);
                ObjectId extDictionaryId = ent.ExtensionDictionary;
                if (!extDictionaryId.IsNull) {
                    DBDictionary extDictionary = (DBDictionary)extDictionaryId.GetObject(OpenMode.ForRead);
                    // The whole extension dictionary goes to Methods.DebugDictionary, starting at
                    // level 0.
                    Methods.DebugDictionary(extDictionary, 0);
                }
            }
        }
        [CommandMethod("GetExtDictionaryNOD")]
        public void GetExtDictionaryNOD() {
            //Find out if the named objects dictionary has an extension dictionary and 
            //If it has one, iterate through the items in it

            Document doc = acApp.DocumentManager.MdiActiveDocument;
            using (doc.TransactionManager.StartTransaction()) {
                // The named objects dictionary is opened for read, and its ExtensionDictionary id
                // is checked for null before that dictionary is opened.
                DBDictionary nameObjects = (DBDictionary)doc.Database.NamedObjectsDictionaryId.GetObject(OpenMode.ForRead);
                ObjectId extDictionaryId = nameObjects.ExtensionDictionary;
                if (!extDictionaryId.IsNull) {
                    DBDictionary extDictionary = (DBDictionary)extDictionaryId.GetObject(OpenMode.ForRead);
                    Methods.DebugDictionary(extDictionary, 0);
                }
            }
        }
    }
}
