/*
 * Sets the height of a wall made of two paired lines. The parameterless command overload asks the
 * user to pick a line and, if it is not a wall line, offers to convert it, then hands off to the
 * two-argument overload. That overload finds the partner line when it is not given, offers the two
 * lines' existing heights as suggestions in a modal dialog, and writes the accepted height as
 * XData onto both lines, each entry naming the other line. It returns the chosen height, or 0 when
 * nothing was applied.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using nordeTix;
using selectionSetTools;
using System.Windows.Forms;
using static selectionSetTools.Methods;
using Common;
using layerTools;
using static dordeLin.Wall;
using dictionaryTools;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace dordeLin
{
    public class WallHeight
    {
        public static void WallHeightMethod()
        {
            // The default ObjectId is null; it becomes non-null only if the pick is a wall line or
            // the user agrees to convert it.
            ObjectId wallLineId = new ObjectId();

            PromptEntityResult perWallLineId = Methods.getWallLinePER();
            if (perWallLineId.Status == PromptStatus.OK)
            {


                if (Methods.isWall(perWallLineId.ObjectId)) wallLineId = perWallLineId.ObjectId;

                if (wallLineId.IsNull)
                {
                    // Answering No leaves wallLineId null, so the height step below is skipped.
                    DialogResult isWallSeg = MessageBox.Show("The line selected is not a wall line.\n\nWould you to make it one?",
                        "Start up",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk);
                    if (isWallSeg == DialogResult.Yes)
                    {
                        wallLineId = perWallLineId.ObjectId;
                        // The line is converted through Methods.matchWallLines before any height
                        // is asked for, so the partner lookup in the other overload has data to
                        // read.
                        Methods.matchWallLines(wallLineId, false);
                    }
                }

                if (!wallLineId.IsNull) WallHeightMethod(wallLineId, ObjectId.Null);

            }
        }
        /// <summary>
        /// Returns 0 when selectedWallId is null, when no partner line is found, when the dialog is
        /// not OK, or when the entered height is not positive.
        /// </summary>
        public static double WallHeightMethod(ObjectId selectedWallId, ObjectId otherWallId)
        {
            double result = 0;



            if (!selectedWallId.IsNull)
            {
                // Passing ObjectId.Null asks the method to find the partner through the handle
                // stored on the selected wall.
                if (otherWallId == ObjectId.Null) otherWallId = nordeTix.Methods.objectIDFromHandle(Application.DocumentManager.MdiActiveDocument.Database, Methods.getOtherWallLineHandle(selectedWallId));
                if (!otherWallId.IsNull)
                {
                    using (Transaction tr = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
                    {
                        // Both casts throw if either id is not a Line.
                        Line selectedLine = (Line)tr.GetObject(selectedWallId, OpenMode.ForRead);
                        Line otherLine = (Line)tr.GetObject(otherWallId, OpenMode.ForRead);

                        double selectedHeight = Methods.getWallHeight(selectedWallId);
                        double otherHeight = Methods.getWallHeight(otherWallId);
                        double[] suggestedHeights = new double[] { };

                        // Heights 2700 and 3000 give suggestions {2700, 3000}; 0 and 3000 give
                        // {3000}. Equal heights give one entry, even when both are 0.
                        if (selectedHeight != otherHeight)
                        {
                            if(selectedHeight > 0)
                            {
                                // ResizeArray returns a general Array, so the result is cast back
                                // before the new last slot is filled.
                                suggestedHeights = (double[])Common.Methods.ResizeArray(suggestedHeights, suggestedHeights.Length + 1);
                                suggestedHeights[suggestedHeights.Length - 1] = selectedHeight;
                            }
                            if (otherHeight > 0)
                            {
                                suggestedHeights = (double[])Common.Methods.ResizeArray(suggestedHeights, suggestedHeights.Length + 1);
                                suggestedHeights[suggestedHeights.Length - 1] = otherHeight;
                            }
                        }
                        else
                        {
                            suggestedHeights = (double[])Common.Methods.ResizeArray(suggestedHeights, suggestedHeights.Length + 1);
                            suggestedHeights[suggestedHeights.Length - 1] = selectedHeight;
                        }

                        using (WallHeightForm wallHeightForm = new WallHeightForm(suggestedHeights))
                        {
                            Application.ShowModalDialog(wallHeightForm);
                            // A cancelled dialog or a height of 0 or less leaves result at 0,
                            // which blocks the XData writes below.
                            if (wallHeightForm.DialogResult == DialogResult.OK && wallHeightForm.wallHeight > 0) result = wallHeightForm.wallHeight;
                        }


                        if (selectedLine != null && otherLine != null && result > 0)
                        {
                            // Each line gets its own handle and the partner's ObjectId, so the
                            // pairing is recorded from both sides with the same height.
                            Wall.applyWallXData(Wall.xDataWallSeg, selectedLine.Handle.ToString(), result, otherLine.ObjectId);
                            Wall.applyWallXData(Wall.xDataWallSeg, otherLine.Handle.ToString(), result, selectedLine.ObjectId);
                        }
                        tr.Commit();
                    }
                }
            }
            return result;
        }
    }
}
