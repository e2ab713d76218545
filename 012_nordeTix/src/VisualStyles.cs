/*
 * Sets and reads the visual style of the active viewport in the current document. The preset
 * methods each pass a fixed name to setVisualStyle. setVisualStyle walks the drawing's visual
 * style dictionary, compares each entry's Description with the name and assigns the first match to
 * the active viewport table record. It then refreshes the tiled viewports from the database and
 * commits. getVisualStyle returns the Description of the style the active viewport currently
 * references.
 */
using System;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;

using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace nordeTix
{
    public class VisualStyles
    {
        /// <summary>
        /// The name is compared with each style's Description, not with its dictionary key.
        /// </summary>
        public static void setVisualStyleTo2dWireframe()
        {
            const string visualStyle = @"2dWireframe";

            setVisualStyle(visualStyle);
        }

        public static void setVisualStyleTo3dHidden()
        {
            const string visualStyle = @"3d Hidden";

            setVisualStyle(visualStyle);
        }

        public static void setVisualStyleTo3dWireframe()
        {
            const string visualStyle = @"3dWireframe";

            setVisualStyle(visualStyle);
        }

        public static void setVisualStyleToConceptual()
        {
            const string visualStyle = @"Conceptual";

            setVisualStyle(visualStyle);
        }

        public static void setVisualStyleToRealistic()
        {
            const string visualStyle = @"Realistic";

            setVisualStyle(visualStyle);
        }

        public static void setVisualStyle(string visualStyle)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = acDoc.Editor;
            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
            {
                // The third argument, true, lets the viewport record open even if it is erased.
                ViewportTableRecord vp = (ViewportTableRecord)tr.GetObject(
                                                ed.ActiveViewportId, OpenMode.ForWrite, true);
                // When the drawing has no visual style dictionary, nothing is committed. The
                // disposed transaction then rolls back the viewport open.
                if (!ed.Document.Database.VisualStyleDictionaryId.IsNull)
                {
                    DBDictionary vd = (DBDictionary)tr.GetObject(ed.Document.Database.VisualStyleDictionaryId,
                                        OpenMode.ForRead);
                    DbDictionaryEnumerator vdEnumerator = vd.GetEnumerator();
                    DBVisualStyle vsr = null;
                    while (vdEnumerator.MoveNext())
                    {
                        // Each candidate is opened for write with openErased and
                        // forceOpenOnLockedLayer both false. The loop stops at the first match.
                        DBVisualStyle candidate = (DBVisualStyle)tr.GetObject(
                              vdEnumerator.Value,
                              OpenMode.ForWrite,
                              false,
                              false);
                                    // Both sides are upper-cased, so "realistic" matches
                                    // "Realistic".
                                    if (visualStyle.ToUpper() == candidate.Description.ToUpper())
                                      {
                                          vsr = candidate;
                                          break;
                                      }
                    }

                    // With no match, the viewport keeps its current style, but the refresh and
                    // commit below still run.
                    if (vsr != null)
                        vp.VisualStyleId = vsr.Id;

                    // Without this call, the changed VisualStyleId would sit in the database
                    // without the on-screen viewports reflecting it.
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument
                                        .Editor.UpdateTiledViewportsFromDatabase();

                    tr.Commit();
                }
            }
        }

        public static string getVisualStyle()
        {
            // This value is returned unchanged when the visual style dictionary id is null.
            string visualStyle = @"2dWireframe";
            
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = acDoc.Editor;

            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
            {
                ViewportTableRecord vp = (ViewportTableRecord) tr.GetObject(
                    ed.ActiveViewportId, OpenMode.ForWrite, true);
                if (!ed.Document.Database.VisualStyleDictionaryId.IsNull)
                {
                    // The style is read through the id stored on the active viewport, not found by
                    // searching the dictionary.
                    DBVisualStyle vsr = (DBVisualStyle) tr.GetObject(
                        vp.VisualStyleId,
                        OpenMode.ForWrite,
                        false,
                        false);
                    visualStyle = vsr.Description;

                    tr.Commit();
                }
            }

            return visualStyle;
        }


    }
}
