/*
 * Checks that a path names an existing file with a given extension. The extension match ignores
 * case, and the file's contents are never read, so a renamed file of another kind still passes.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;

namespace nordeTix
{
    public class Valid
    {

        public static bool dwg(String filenameAndPath)
        {
            bool result = false;
            System.IO.FileInfo fi = new System.IO.FileInfo(filenameAndPath);
            // ToLower lets ".DWG" match, while "plan.dwg.bak" has the extension ".bak" and fails.
            // The FileInfo constructor throws for a null, empty or malformed path rather than
            // returning false.
            if (fi.Exists && fi.Extension.ToLower() == ".dwg") result = true;
            return result;
        }

        public static bool dxf(String filenameAndPath)
        {
            bool result = false;
            System.IO.FileInfo fi = new System.IO.FileInfo(filenameAndPath);
            if (fi.Exists && fi.Extension.ToLower() == ".dxf") result = true;
            return result;
        }
    }
}
