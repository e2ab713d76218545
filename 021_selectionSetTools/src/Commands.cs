/*
 * Registers two session-context AutoCAD commands that select entities around a point through
 * Methods.ssGetAtPoint. One probes around the world origin and discards the result. The other
 * prompts for a point, uses pick size 9, leaves the border drawn, and shows the count of selected
 * entities.
 */
using Autodesk.AutoCAD.EditorInput;
using System;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Geometry;

namespace selectionSetTools
{
    public class Commands
    {
        [Autodesk.AutoCAD.Runtime.CommandMethod("ssGetAtPoint", Autodesk.AutoCAD.Runtime.CommandFlags.Session)]
        public void ssGetAtPoint()
        {
            SelectionSet ss = Methods.ssGetAtPoint(Point3d.Origin);
        }
        [Autodesk.AutoCAD.Runtime.CommandMethod("ssGetAtPoint2", Autodesk.AutoCAD.Runtime.CommandFlags.Session)]
        public void ssGetAtPoint2()
        {
            PromptPointOptions pto = new PromptPointOptions("\nClick a point on a wall:");
            PromptPointResult ptr = Application.DocumentManager.MdiActiveDocument.Editor.GetPoint(pto);
            if (ptr.Status == PromptStatus.OK)
            {
                Point3d pt = ptr.Value;
               SelectionSet ss = Methods.ssGetAtPoint(pt, 9, true);
                // ssGetAtPoint returns null when the crossing selection finds nothing or fails, so
                // no dialog appears then.
                if(ss != null) Application.ShowAlertDialog("Entitys at point selected: " + ss.GetObjectIds().Count().ToString());
            }
        }
}
}
