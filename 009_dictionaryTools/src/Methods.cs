/*
 * Static helpers that store and read custom data on AutoCAD drawing objects. They cover extension
 * dictionary entries (Xrecords and nested dictionaries), XData filed under registered application
 * names, and single-value Xrecords in the drawing's named objects dictionary. Each method opens
 * its own transaction, works on objects fetched through it, then commits, or aborts when nothing
 * was meant to change. XData writers first call AddXDataApp so the application name exists in the
 * RegApp table before any XData refers to it. Two file writers rebuild binary chunks found between
 * "{" and "}" control strings into a file whose stored name GetFileInFolder keeps inside a given
 * folder.
 */
using System;

using System.Linq;



using System.Windows;



// These are the NETLOAD-specific using statements

using Autodesk.AutoCAD.ApplicationServices;

using Autodesk.AutoCAD.DatabaseServices;

using Autodesk.AutoCAD.EditorInput;

using Autodesk.AutoCAD.Runtime;

using Autodesk.AutoCAD.Geometry;

using Autodesk.AutoCAD.Colors;

using System.Windows.Forms;


using System.IO;
using AcColor = Autodesk.AutoCAD.Colors;
using AcDbInterface = Autodesk.AutoCAD.DatabaseServices;
using AcDxf = Autodesk.AutoCAD.DatabaseServices;


namespace dictionaryTools
{
    /// <summary>
    /// Holds only static methods and no state, so callers use it without creating an instance.
    /// </summary>
    public class Methods
    {

        /// <summary>
        /// Stores EntryData as an Xrecord directly under EntryName in the object's extension
        /// dictionary. SetAt replaces an existing entry with the same name.
        /// </summary>
        public static void AddToExtDictionary(ObjectId EntityID, string EntryName, ResultBuffer EntryData)
        {

            using (Transaction tr = EntityID.Database.TransactionManager.StartTransaction())
            {
                AcDbInterface.DBObject outObj = EntityID.GetObject(AcDbInterface.OpenMode.ForWrite);
                AcDbInterface.Xrecord xRec = new AcDbInterface.Xrecord();
                xRec.Data = EntryData;

                // The empty catch swallows any failure here, so this acts as "create if missing".
                // The next steps then assume ExtensionDictionary refers to a dictionary that can
                // be opened.
                try
                {
                    outObj.CreateExtensionDictionary();
                }
                catch { }

                 // ObjectId.GetObject opens the object through the top transaction, which is tr,
                 // so it is closed when tr ends.
                 AcDbInterface.DBDictionary dict = (DBDictionary)outObj.ExtensionDictionary.GetObject(OpenMode.ForWrite);
                dict.SetAt(EntryName, xRec);

                // SetAt has already put the Xrecord in the database. This call makes the
                // transaction own the new object so that it is committed and closed with tr.
                tr.AddNewlyCreatedDBObject(xRec, true);
                tr.Commit();  

            }
          
        }



        /// <summary>
        /// Adds an empty nested DBDictionary named DictionaryName to the object's extension
        /// dictionary, replacing any entry with that name. Entries can be added later through the
        /// four-argument overload.
        /// </summary>
        public static void AddToExtDictionary(ObjectId EntityID, string DictionaryName)
        {
            using (Transaction tr = EntityID.Database.TransactionManager.StartTransaction())
            {
                AcDbInterface.DBObject outObj = EntityID.GetObject(AcDbInterface.OpenMode.ForWrite);
                try
                {
                    outObj.CreateExtensionDictionary();
                }
                catch { }
                AcDbInterface.DBDictionary dict = (DBDictionary)outObj.ExtensionDictionary.GetObject(OpenMode.ForWrite);
                AcDbInterface.DBDictionary Entry = new AcDbInterface.DBDictionary();
                dict.SetAt(DictionaryName, Entry);
                tr.AddNewlyCreatedDBObject(Entry, true);

                tr.Commit();
            }
        }

        /// <summary>
        /// Builds the path object, extension dictionary, DictionaryName, XRecordName. It reuses the
        /// nested dictionary when one exists and creates it otherwise, then stores EntryData there
        /// as an Xrecord.
        /// </summary>
        public static void AddToExtDictionary(ObjectId EntityID, string DictionaryName, string XRecordName, ResultBuffer EntryData)
        {
            using (Transaction tr = EntityID.Database.TransactionManager.StartTransaction())
            {
                AcDbInterface.DBObject outObj = EntityID.GetObject(AcDbInterface.OpenMode.ForWrite);
                try
                {
                    outObj.CreateExtensionDictionary();
                }
                catch { }
                AcDbInterface.DBDictionary dict = (DBDictionary)outObj.ExtensionDictionary.GetObject(OpenMode.ForWrite);
                try
                {
                    dict.CreateExtensionDictionary();
                }
                catch { }

                 AcDbInterface.DBDictionary seconddict = null;

                // GetAt throws when DictionaryName is absent, and the cast throws when the entry
                // is not a DBDictionary. In either case the catch puts a new empty dictionary
                // under that name, replacing whatever was there.
                try
                {
                    seconddict = (DBDictionary)dict.GetAt(DictionaryName).GetObject(OpenMode.ForWrite);
                }
                catch (System.Exception)
                {

                    seconddict = new AcDbInterface.DBDictionary();
                    dict.SetAt(DictionaryName, seconddict);
                    // The new nested dictionary must be added to the transaction before the
                    // Xrecord is stored in it.
                    tr.AddNewlyCreatedDBObject(seconddict, true);

                }

                try
                {
                    seconddict.CreateExtensionDictionary();
                }
                catch { }

                AcDbInterface.Xrecord xRec = new AcDbInterface.Xrecord();
                xRec.Data = EntryData;
                seconddict.SetAt(XRecordName, xRec);

                tr.AddNewlyCreatedDBObject(xRec, true);
                tr.Commit();

            }
        }



        /// <summary>
        /// BufferIn must start with the application-name item, because its first value is read as
        /// the name to register. An empty buffer makes AsArray()[0] throw before any transaction is
        /// opened.
        /// </summary>
        public static void AddXData(ObjectId EntityID, ResultBuffer BufferIn)
        {
        
            // AddXDataApp commits in its own transaction on the active document, and that finishes
            // before the entity's transaction starts.
            AddXDataApp(BufferIn.AsArray()[0].Value.ToString());
            using (Transaction tr = EntityID.Database.TransactionManager.StartTransaction())
            {
            
                AcDbInterface.Entity entity =(AcDbInterface.Entity) EntityID.GetObject(Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
           
                        
                entity.XData = BufferIn;
            
           
                tr.Commit();
            
            }
        

        }

        /// <summary>
        /// Registers AppName in the active document's RegApp table. The Has check skips names
        /// already present, so repeated calls add no duplicate records.
        /// </summary>
        public static void AddXDataApp(string AppName)
        {
            Document mdoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            using (Transaction tr = mdoc.TransactionManager.StartTransaction())
            {
                RegAppTable regapptbl = (RegAppTable)mdoc.Database.RegAppTableId.GetObject(OpenMode.ForWrite);
                if (!regapptbl.Has(AppName))
                {
                    RegAppTableRecord regapptblrec = new RegAppTableRecord();
                    regapptblrec.Name = AppName;
                    regapptbl.Add(regapptblrec);
                    tr.AddNewlyCreatedDBObject(regapptblrec, true);
                }
                tr.Commit();
            }

        }

        /// <summary>
        /// Reads the entity's XData for AppName, appends one value, and writes the buffer back. For
        /// example, existing (1001 "APP")(1000 "a") plus (1040 2.5) becomes (1001 "APP")(1000
        /// "a")(1040 2.5).
        /// </summary>
        public static void AppendXData(ObjectId EntityID, string AppName, TypedValue XDataToAppend)
        {
            AddXDataApp(AppName);
            using (Transaction tr = EntityID.Database.TransactionManager.StartTransaction())
            {
   
                AcDbInterface.Entity entity = (AcDbInterface.Entity)EntityID.GetObject(Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
                ResultBuffer rb = entity.GetXDataForApplication(AppName);
                // An entity with no XData for AppName returns null. A new buffer is then started
                // with the 1001 application-name item so the appended value sits under the right
                // application.
                if (rb == null)
                {
                    rb = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, AppName));
                }
                rb.Add(XDataToAppend);
                entity.XData = rb;


                tr.Commit();

            }

        }


        /// <summary>
        /// Prints every key in the dictionary, indented two spaces per Level, and descends into
        /// nested dictionaries and Xrecords at Level + 1. A key at Level 0 starts in column 0 and
        /// its children start after 2 spaces. Each recursive call starts a nested transaction.
        /// </summary>
        public static void DebugDictionary(DBDictionary DictionaryIn, int Level)
        {
            Transaction tr = DictionaryIn.Database.TransactionManager.StartTransaction();
            using (tr)
            {
                foreach (DBDictionaryEntry entry in DictionaryIn)
                {
                    // Entries are opened only for reading. Entries that are neither dictionaries
                    // nor Xrecords print their key and nothing more.
                    DBObject OutValue = entry.Value.GetObject(OpenMode.ForRead);
                    Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n{0}{1}", new string(' ', Level * 2), entry.Key);
                    if (OutValue is DBDictionary)
                    {

                        DebugDictionary((DBDictionary)OutValue, Level + 1);
                    }
                    else if (OutValue is AcDbInterface.Xrecord)
                    {
                        DebugXRecordData((Xrecord)OutValue, Level + 1);

                    }
                    else
                    {


                    }
                }

            }

        }

        /// <summary>
        /// Prints each item of the Xrecord as "typecode: value" at the given indent. An Xrecord
        /// with null Data prints nothing. No transaction is started here, so the caller must
        /// already have the Xrecord open.
        /// </summary>
        public static void DebugXRecordData(Xrecord XRecordIn, int Level)
        {
            ResultBuffer OutResult = XRecordIn.Data;
            if (OutResult != null)
            {
                TypedValue[] OutValues = OutResult.AsArray();
                foreach (TypedValue OutValue in OutValues)
                    Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n{0}{1}: {2}", new string(' ', Level * 2), OutValue.TypeCode, OutValue.Value);




            }
         
        }

        /// <summary>
        /// Returns a one-element array holding the entity's whole XData across all applications.
        /// The element is whatever entity.XData yields, including the case where the entity has
        /// none.
        /// </summary>
        public static ResultBuffer[] GetAllXData(ObjectId EntityID)
        {

            ResultBuffer[] result = new ResultBuffer[0];

            using (Transaction tr = EntityID.Database.TransactionManager.StartTransaction())
            {

               AcDbInterface.Entity entity =(AcDbInterface.Entity) EntityID.GetObject(Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                // The next line writes to index Length - 1, so the array coming back from the
                // resize must have length 1.
                result = (ResultBuffer[])Common.Methods.ResizeArray(result, result.Length + 1);
                result[result.Length - 1] = entity.XData;


                // Abort is used because the entity was only read and nothing needs saving.
                tr.Abort();

            }
            return result;

        }
        /// <summary>
        /// Prints the first value of the Xrecord stored under key in the named objects dictionary.
        /// Its body matches getDrawingXrecordString: the value is printed through ToString whatever
        /// its type, so a stored Int16 of 42 prints "42".
        /// </summary>
        public static void getDrawingXrecordInteger(string key)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    DBDictionary dict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);
                    if (dict.Contains(key))
                    {
                        ObjectId id = dict.GetAt(key);
                        // A key whose entry is not an Xrecord makes this cast throw. The catch
                        // below reports that and aborts.
                        Xrecord dataItem = (Xrecord)tr.GetObject(dict.GetAt(key), OpenMode.ForRead);
                        ResultBuffer item = dataItem.Data;
                        if (item != null)
                        {
                            TypedValue[] values = item.AsArray();
                            // An Xrecord whose Data is an empty buffer makes values[0] throw,
                            // which is reported through the catch. The value is written without a
                            // leading newline.
                            ed.WriteMessage(values[0].Value.ToString());
                        }
                        else
                        { 
                        ed.WriteMessage("\nxRecord value invalid.");
                        }
                    }
                    else
                    {
                        ed.WriteMessage("\nxRecord " + key + " not found.");

                    }
                    tr.Commit();
                }
                catch (System.Exception ex)
                {
                    ed.WriteMessage("\nxRecord " + key + " could not be read: " + ex.Message);
                    tr.Abort();
                }
            }
        }

        /// <summary>
        /// Prints the first value of the Xrecord under key, or a message when the key is missing,
        /// the data is null, or reading fails.
        /// </summary>
        public static void getDrawingXrecordString(string key)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    DBDictionary dict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);
                    if (dict.Contains(key))
                    {
                        ObjectId id = dict.GetAt(key);
                        Xrecord dataItem = (Xrecord)tr.GetObject(dict.GetAt(key), OpenMode.ForRead);
                        ResultBuffer item = dataItem.Data;
                        if (item != null)
                        {
                            TypedValue[] values = item.AsArray();
                            ed.WriteMessage(values[0].Value.ToString());
                        }
                        else
                        {
                            ed.WriteMessage("\nxRecord value invalid.");
                        }
                    }
                    else
                    {
                        ed.WriteMessage("\nxRecord " + key + " not found.");
                    }
                    tr.Commit();
                }
                catch (System.Exception ex)
                {
                    ed.WriteMessage("\nxRecord " + key + " could not be read: " + ex.Message);
                    tr.Abort();
                }
            }
        }

        /// <summary>
        /// Returns the entity's XData for AppName. It returns null when the entity has none for
        /// that application, or when opening or casting the object throws, because the catch aborts
        /// and falls through.
        /// </summary>
        public static ResultBuffer GetXData(ObjectId EntityID, string AppName)
        {
    

            using (Transaction tr = EntityID.Database.TransactionManager.StartTransaction())
            {
                try
                {
                    AcDbInterface.Entity entity =(AcDbInterface.Entity) tr.GetObject(EntityID, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                    ResultBuffer result = entity.GetXDataForApplication(AppName);

                    tr.Commit();
                    return result;
                }
                catch
                {
                    tr.Abort();
                }
                return null;
            }


        }

        /// <summary>
        /// Only lists the keys of the drawing's named objects dictionary, one per line, and changes
        /// nothing.
        /// </summary>
        public static void SetDictionary()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBDictionary dict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);

                foreach (var item in dict)
                {
                    ed.WriteMessage(item.Key + "\n");
                }
                
                tr.Commit();
            }

        }
        //write a new String key
        public static void setDrawingXrecordString(string key, string value)
        {

            // Replaces the entry under key with a new Xrecord holding value as a single
            // DxfCode.Text item. On an exception the catch aborts without printing anything, so
            // failures are silent.
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    DBDictionary dict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
                    // The old Xrecord is erased before SetAt stores the new one. If the existing
                    // entry is not an Xrecord, the cast throws and the whole change is rolled
                    // back.
                    if (dict.Contains(key))
                    {
                        Xrecord dataItem = (Xrecord)tr.GetObject(dict.GetAt(key), OpenMode.ForWrite);
                        dataItem.Erase();
                    }
                    ResultBuffer keyItem = new ResultBuffer();
                    Xrecord myXRecord = new Xrecord();
                    keyItem.Add(new TypedValue((int)DxfCode.Text, value));
                    myXRecord.Data = keyItem;
                    dict.SetAt(key, myXRecord);
                    tr.AddNewlyCreatedDBObject(myXRecord, true);
                    tr.Commit();
                }
                catch (System.Exception)
                {
                    tr.Abort();
                }
            }
        }

        public static void setDrawingXrecordInteger(string key, int value)
        {

            // Same replace-by-key steps as the string setter, but value is stored as a 16-bit
            // integer, and failures are printed before the abort.
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    DBDictionary dict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
                    if (dict.Contains(key))
                    {
                        Xrecord dataItem = (Xrecord)tr.GetObject(dict.GetAt(key), OpenMode.ForWrite);
                        dataItem.Erase();
                    }
                    ResultBuffer keyItem = new ResultBuffer();
                    Xrecord myXRecord = new Xrecord();
                    // Convert.ToInt16 throws OverflowException outside -32768 to 32767. For
                    // example, 40000 reaches the catch, prints "not saved", and leaves the
                    // dictionary unchanged.
                    keyItem.Add(new TypedValue((int)DxfCode.Integer16, System.Convert.ToInt16(value)));
                    myXRecord.Data = keyItem;
                    dict.SetAt(key, myXRecord);
                    tr.AddNewlyCreatedDBObject(myXRecord, true);
                    tr.Commit();
                }
                catch (System.Exception ex)
                {
                    ed.WriteMessage("\nxRecord " + key + " not saved: " + ex.Message);
                    tr.Abort();
                }
            }
        }

        /// <summary>
        /// Rebuilds a file from the entity's XData for AppName. The buffer's second item is the
        /// file name, and binary chunks between "{" and "}" control strings form the content. It
        /// returns the written file, or null when the entity has no XData for AppName.
        /// </summary>
        public static System.IO.FileInfo WriteBinaryXData(ObjectId EntityID, string AppName, System.IO.DirectoryInfo FolderName)
        {
            System.IO.FileInfo result = null;

            using (Transaction tr = EntityID.Database.TransactionManager.StartTransaction())
            {

                AcDbInterface.Entity entity =(AcDbInterface.Entity) tr.GetObject(EntityID, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                ResultBuffer buffer = entity.GetXDataForApplication(AppName);
                if (buffer == null)
                {
                    // Returning inside the using disposes the transaction without a commit, which
                    // is harmless because nothing was changed.
                    return null;
                }

                bool canWrite = false;

                // A buffer with fewer than two items throws here. A name that resolves outside
                // FolderName makes GetFileInFolder throw IOException.
                result = GetFileInFolder(FolderName, buffer.AsArray()[1].Value.ToString());

                // The old file is deleted because OpenWrite keeps an existing file's length, so a
                // shorter new content would leave stale bytes at the end.
                if (result.Exists)
                {
                    result.Delete();
                }

                System.IO.BinaryWriter fileWriter = new System.IO.BinaryWriter(result.OpenWrite());
                // Writing is switched on by "{" and off by "}". For example, (1002 "{")(1004
                // b1)(1002 "}")(1004 b2) writes only b1. There is no nesting count, so the first
                // "}" stops writing even after two "{".
                foreach (TypedValue tv in buffer)
                {
                    if (tv.TypeCode == (int)DxfCode.ExtendedDataControlString)
                    {
                        if ((string)tv.Value == "{")
                        {
                            canWrite = true;
                        }
                        if ((string)tv.Value == "}")
                        {
                            canWrite = false;
                        }
                    }
                    // Chunks outside the braces and items of any other type are skipped. The
                    // non-short-circuit & evaluates both tests, which is harmless for bools.
                    if (canWrite & tv.TypeCode == (int)DxfCode.ExtendedDataBinaryChunk)
                    {
                        fileWriter.Write((byte[])tv.Value);
                    }
                }
                fileWriter.Flush();
                fileWriter.Close();

            }

            return result;

        }
        
        
        /// <summary>
        /// Extension-dictionary counterpart of WriteBinaryXData. AppName is the Xrecord's key, and
        /// the markers are the 102 control strings and 310 binary chunks. There is no null return:
        /// a missing extension dictionary or key raises an exception instead.
        /// </summary>
        public static FileInfo WriteBinaryExtDictinoary(ObjectId EntityID, string AppName, DirectoryInfo FolderName)
        {
            System.IO.FileInfo result = null;

            using (Transaction tr = EntityID.Database.TransactionManager.StartTransaction())
            {
                AcDbInterface.Entity entity =(AcDbInterface.Entity) tr.GetObject(EntityID, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                DBDictionary dict = (DBDictionary)entity.ExtensionDictionary.GetObject(OpenMode.ForRead);

                Xrecord xrecord = (Xrecord)dict.GetAt(AppName).GetObject(OpenMode.ForRead);
                ResultBuffer buffer = xrecord.Data;

                bool canWrite = false;

                // As with XData, the item at index 1 supplies the file name, so the Xrecord needs
                // at least two items.
                result = GetFileInFolder(FolderName, buffer.AsArray()[1].Value.ToString());

                if (result.Exists)
                {
                    result.Delete();
                }

                System.IO.BinaryWriter fileWriter = new System.IO.BinaryWriter(result.OpenWrite());

                foreach (TypedValue tv in buffer)
                {
                    // TypeCode is a short, so the enum is converted to Int16 for the comparison.
                    if (tv.TypeCode == System.Convert.ToInt16(DxfCode.ControlString))
                    {
                        if ((string)tv.Value == "{")
                        {
                            canWrite = true;
                        }
                        if ((string)tv.Value == "}")
                        {
                            canWrite = false;
                        }
                    }
                    if (canWrite & tv.TypeCode == System.Convert.ToInt16(DxfCode.BinaryChunk))
                    {
                        fileWriter.Write((byte[])tv.Value);
                    }

                }
                fileWriter.Flush();
                fileWriter.Close();   

            }

            return result;
        }

        /// <summary>
        /// Resolves fileName against folder and throws IOException unless the result lies inside
        /// it. An entry such as "..\a.bin", or an absolute path elsewhere, is therefore rejected.
        /// </summary>
        private static FileInfo GetFileInFolder(DirectoryInfo folder, string fileName)
        {
            string basePath = Path.GetFullPath(folder.FullName);
            // The trailing separator keeps the prefix check from matching a sibling folder.
            // Without it, base C:\out would match C:\outside\x.bin, but with it the base is
            // C:\out\ and that path fails.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            // The comparison ignores case because Windows paths are case-insensitive, so C:\Out\
            // and C:\out\ count as the same folder.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new System.IO.IOException("The stored file name does not resolve to a location inside the output folder.");
            }
            return new FileInfo(fullPath);
        }
    }
    
             

    

}
