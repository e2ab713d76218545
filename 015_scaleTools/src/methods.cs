/*
 * Performs the block operations the commands call. scaleBlock uniformly rescales one block
 * reference about its insertion point inside its own transaction. GetScaleFactor reads an
 * insertion scale from an INI setting and falls back to 1.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;

using psCommon;

using Common;

namespace scaleTools
{
    public class Methods
    {
        public static void scaleBlock(Database db, ObjectId id, double scaleFactor)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockReference br = (BlockReference)tr.GetObject(id, OpenMode.ForRead);
                if (br != null)
                {
                    br.UpgradeOpen();
                    // Scaling about the insertion point keeps that point fixed while the factor
                    // multiplies the existing scale.
                    br.TransformBy(Matrix3d.Scaling(scaleFactor, br.Position));
                }
                tr.Commit();
            }
        }

        public static double GetScaleFactor()
        {
            double ret = 1;

            // Keeps only the text before the first null character, then trims it.
            string iniVal = Ini.IniReadValue(psCommon.Methods.psPlaceAPathFilename, "PSPlace", "PSInsertionScale").Split(new char[] { '\0' })[0].Trim();
            if (valid.str(iniVal))
            {
                ret = Convert.ToDouble(iniVal);
            }
            return ret;
        }
    }
}
