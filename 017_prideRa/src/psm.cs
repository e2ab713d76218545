/*
 * Converts a DWG file named by the user into a DXF file beside it, without opening the drawing as
 * a document.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using System.IO;

namespace prideRa
{
    public class psm
    {
        public static void psmDxfMethod() {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            PromptStringOptions pstrOpts = new("Enter dwg path and filename: ");
            pstrOpts.AllowSpaces = true;
            PromptResult pr = ed.GetString(pstrOpts);
            // Spaces are allowed in the entered path; a cancelled or invalid entry shows an alert
            // instead.
            if (pr.Status == PromptStatus.OK && nordeTix.Valid.dwg(pr.StringResult))
            {
                FileInfo fileinfo = new FileInfo(pr.StringResult);
                string dwgPath = fileinfo.FullName;
                // The extension is swapped by text replacement, so plan.dwg becomes plan.dxf.
                string dxfPath = dwgPath.Replace(fileinfo.Extension, ".dxf");
                // An existing DXF is deleted first, and the new file is written only if no file
                // remains at that path.
                if (System.IO.File.Exists(dxfPath)) System.IO.File.Delete(dxfPath);
                if (!System.IO.File.Exists(dxfPath))
                {
                    using Database db = new(false, true);
                    // The file is read into a side database built without a default drawing and
                    // without a document, opened for shared reading.
                    db.ReadDwgFile(dwgPath, FileOpenMode.OpenForReadAndAllShare, false, null);
                    // DxfOut writes the file with 8 decimal places of precision in the current DWG
                    // version.
                    db.DxfOut(dxfPath, 8, DwgVersion.Current);
                    db.Dispose();
                }
            }
            else nordeTix.Methods.alert("The dwg path and filename entered are not valid.");
        }
    }
}
