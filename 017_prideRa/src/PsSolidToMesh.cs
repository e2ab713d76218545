/*
 * Turns a selected 3D solid into separate faces. The solid's boundary representation is meshed,
 * and each three- or four-node element becomes a Face added to model space, while the solid itself
 * stays in place. All the new faces are added in one transaction, which is committed only when
 * meshing and adding finish without an exception.
 */
using System;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.BoundaryRepresentation;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;

namespace prideRa
{
    public class PsSolidToMesh
    {
        public static void psSolidToMeshMethod()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            // Only Solid3d entities, and through the true flag classes derived from it, are
            // accepted; any other pick shows the reject message.
            PromptEntityOptions promptOptions = new PromptEntityOptions("Select a 3D solid");
            promptOptions.SetRejectMessage("\nA 3D solid must be selected.");
            promptOptions.AddAllowedClass(typeof(Solid3d), true);
            PromptEntityResult promptEntityResult = ed.GetEntity(promptOptions);

            if (promptEntityResult.Status != PromptStatus.OK)
            {
                return;
            }
            Transaction Tx = acCurDb.TransactionManager.StartTransaction();
            using (Tx)
            {
                BlockTable bt = (BlockTable)Tx.GetObject(acCurDb.BlockTableId, OpenMode.ForRead);
                BlockTableRecord btr = (BlockTableRecord)Tx.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

                Solid3d s = Tx.GetObject(promptEntityResult.ObjectId, OpenMode.ForRead) as Solid3d;
                // The length of the bounding-box diagonal sets the scale of the mesh.
                double diagonalSize = s.GeometricExtents.MinPoint.GetVectorTo(s.GeometricExtents.MaxPoint).Length;

                try
                {
                    using (Brep b = new Brep(s))
                    {
                        using (Mesh2dControl c = new Mesh2dControl())
                        {
                            // The spacing is a fixed fraction of the diagonal: a solid whose
                            // extents diagonal is 200 units gets nodes at most 0.02 apart, so the
                            // face count depends on shape rather than on absolute size.
                            c.MaxNodeSpacing = diagonalSize / 10000;
                            // The subdivision cap is set very high so that the node spacing, not
                            // the cap, limits refinement.
                            c.MaxSubdivisions = 100000000;
                            using (Mesh2dFilter f = new Mesh2dFilter())
                            {
                                f.Insert(b, c);

                                using (Mesh2d m = new Mesh2d(f))
                                {
                                    foreach (Element2d el in m.Element2ds)
                                    {
                                        Point3dCollection pc = new Point3dCollection();

                                        foreach (Node n in el.Nodes)
                                        {
                                            pc.Add(n.Point);
                                            // Each node and element is disposed as soon as its
                                            // points are copied, because the mesh can yield very
                                            // many of them.
                                            n.Dispose();
                                        }

                                        el.Dispose();

                                        Autodesk.AutoCAD.DatabaseServices.Face face = null;
                                        // Three nodes give a triangular face and four nodes a
                                        // quadrilateral one; any other node count is skipped, and
                                        // the four true flags make every edge visible.
                                        if (pc.Count == 3)
                                            face = new Autodesk.AutoCAD.DatabaseServices.Face(pc[0], pc[1], pc[2], true, true, true, true);
                                        else if (pc.Count == 4)
                                            face = new Autodesk.AutoCAD.DatabaseServices.Face(pc[0], pc[1], pc[2], pc[3], true, true, true, true);

                                        if (face != null)
                                        {
                                            // Color index 2 is yellow in the AutoCAD color index.
                                            face.ColorIndex = 2;
                                            btr.AppendEntity(face);
                                            Tx.AddNewlyCreatedDBObject(face, true);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    Tx.Commit();
                }
                catch (System.Exception ex)
                {
                    // After an exception the transaction is disposed without a commit, so faces
                    // that were already appended are discarded.
                    ed.WriteMessage("Exception: {0}", ex.Message);
                }
            }
        }
    }
}
