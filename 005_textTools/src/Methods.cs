/*
 * Looks up text styles in the active drawing's text style table and returns a style's ObjectId,
 * creating the style from a name and font file when it is absent. Each method opens the active
 * document's database in its own transaction, starts from the "Standard" style's id as the result,
 * and commits before returning.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace textTools
{    public class Methods
    {
        public static ObjectId assertOrMakeTextStyle(string styleName, string styleFileName)
        {
            
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
              using (Transaction transaction = db.TransactionManager.StartTransaction())
            {
                TextStyleTable table = transaction.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
                // Fallback result, kept when the named style is not found in the table.
                ObjectId resultStyle = table["Standard"];

                if (!table.Has(styleName))
                {
                    TextStyleTableRecord newRecord = new TextStyleTableRecord();
                    newRecord.Name = styleName;
                    newRecord.FileName = styleFileName;
                    newRecord.IsVertical = false;
                    // A text size of zero leaves the height unfixed, so each text entity sets its
                    // own height.
                    newRecord.TextSize = 0.0;

                    // The table was opened for read and must be upgraded to write before a record
                    // can be added.
                    table.UpgradeOpen();
                    table.Add(newRecord);
                    // Registers the new record with the transaction so the commit stores it.
                    transaction.AddNewlyCreatedDBObject(newRecord, true);
                }
                // Also runs after an add, so a newly created style's id replaces the fallback.
                if (table.Has(styleName)) resultStyle = table[styleName]; 
                   
                transaction.Commit();
                return resultStyle;
            }

            
        }

        public static ObjectId getTextStyleId(string styleName)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction transaction = db.TransactionManager.StartTransaction())
            {
                TextStyleTable table = transaction.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
                ObjectId resultStyle = table["Standard"];

                

                // Only reads the table and never creates a style, so an unknown name yields the
                // "Standard" id.
                if (table.Has(styleName)) resultStyle = table[styleName];

                transaction.Commit();
                return resultStyle;
            }
        }
    }
}
