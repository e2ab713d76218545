/*
 * Collapses the faceted and surface geometry inside each block definition into one smooth mesh per
 * requested layer, so the preview draws a few merged meshes instead of many separate entities.
 * LoopBlockEntities makes each block reference's definition current in the viewport, gathers that
 * definition's entities on one layer, turns quads and triangles into shared vertex and triangle
 * lists, then merges meshes, regions, analytic surfaces and Breps converted through
 * ConvertToSmooth. The converted source entities are removed, and the merged meshes are added back
 * to the block before the viewport returns to the parent. The shared ProcessedBlockRefs set stops
 * a block and layer pair from being converted twice. ApplyMaterialToLayers runs once at the end.
 */
using System;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Control;
using devDept.Geometry;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;

namespace PartPreview
{
    public partial class PartPreviewControl : UserControl, IDisposable
    {

        /// <summary>
        /// Rebuilds the block definitions behind every top-level block reference so that each
        /// listed layer holds at most one merged mesh per block, then hands the materials and
        /// layers on for material assignment. Any exception is logged and ends the whole run:
        /// blocks already handled stay changed, and the viewport may be left with a block as
        /// current.
        /// </summary>
        private void LoopBlockEntities(string[] _layers, string[] _materials)
        {
            try
            {

                // Holds the merged meshes for one block reference and is cleared after they are
                // added, so it never carries meshes into the next block.
                List<Mesh> resultMesh = new List<Mesh>();
                foreach (BlockReference item in vp.Entities.Where(o => o is BlockReference))
                {
                    // Entity lookups and removals below go through vp.CurrentBlock, so the block
                    // must be made current before they run.
                    vp.SetCurrent(item, true);

                    int i = 0;
                    foreach (string _layer in _layers)
                    {
                        //prevents duplicate conversion
                        var _tuple = new Tuple<string, string>(item.BlockName, _layer);
                        // The key pairs the block name with the layer. Several references to one
                        // block share its definition, so only the first reference converts it and
                        // later ones skip that layer.
                        if (ProcessedBlockRefs.Contains(_tuple))
                            continue;
                        else
                            ProcessedBlockRefs.Add(_tuple);

                        // Running index of the first vertex of the next quad or triangle in
                        // meshPoints. It grows by 4 per quad and by 3 per triangle, so triangle
                        // indices stay valid across both loops.
                        int cnt_ = 0;
                        List<Point3D> meshPoints = new List<Point3D>();
                        List<RichSmoothTriangle> meshTriangles = new List<RichSmoothTriangle>();
                        List<Vector3D> meshNormals = new List<Vector3D>();

                        // Each query is materialised with ToArray, so the loops below can remove
                        // entities from the block without disturbing what they iterate.
                        var geomMeshes = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<Mesh>().ToArray();

                        var quads = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<Quad>().ToArray();
                        var triangles = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<Triangle>().ToArray();
                        var regions = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<Region>().ToArray();
                        var surface_planars = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<PlanarSurface>().ToArray();
                        var surface_cylindricalss = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<CylindricalSurface>().ToArray();
                        var surface_conicals = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<ConicalSurface>().ToArray();
                        var surface_revolesses = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<RevolvedSurface>().ToArray();
                        var surface_spheres = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<SphericalSurface>().ToArray();
                        var surface_tabulateds = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<TabulatedSurface>().ToArray();
                        var surface_toroidals = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<ToroidalSurface>().ToArray();
                        var brep = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<Brep>().ToArray();

                        if (quads.Count() != 0)
                        {
                            // Each quad adds its four corners and is split into the fan triangles
                            // (0,1,2) and (0,2,3) relative to cnt_. Example: the second quad
                            // handled has cnt_ = 4, giving triangles (4,5,6) and (4,6,7).
                            for (int i1 = quads.Count() - 1; i1 >= 0; i1--)
                            {
                                var pts = quads[i1].Vertices;
                                meshPoints.AddRange(pts);

                                var p0 = meshPoints[cnt_];
                                var p1 = meshPoints[cnt_ + 1];
                                var p2 = meshPoints[cnt_ + 2];
                                var p3 = meshPoints[cnt_ + 3];

                                meshTriangles.Add(new RichSmoothTriangle(cnt_, cnt_ + 1, cnt_ + 2));
                                meshTriangles.Add(new RichSmoothTriangle(cnt_, cnt_ + 2, cnt_ + 3));

                                // The face normal is the normalized cross product of two edges
                                // from p0. Its direction follows the corner order, so a quad
                                // listed clockwise gets the opposite normal.
                                var vL = Vector3D.Subtract(p1, p0);
                                var vW = Vector3D.Subtract(p2, p0);
                                var norm = Vector3D.Cross(vL, vW);
                                norm.Normalize();

                                for (int i2 = 0; i2 <= pts.Count(); i2++)
                                    meshNormals.Add(norm);

                                // The quad is now part of the new mesh, so it leaves the block to
                                // avoid being drawn twice.
                                vp.CurrentBlock.Entities.Remove(quads[i1]);
                                cnt_ += 4;
                            }
                        }


                        if (triangles.Count() != 0)
                        {
                            // Triangles continue from the cnt_ left by the quads. After two quads
                            // cnt_ is 8, so the first triangle handled becomes (8,9,10).
                            for (int i1 = triangles.Count() - 1; i1 >= 0; i1--)
                            {
                                meshPoints.AddRange(triangles[i1].Vertices);

                                var p0 = meshPoints[cnt_];
                                var p1 = meshPoints[cnt_ + 1];
                                var p2 = meshPoints[cnt_ + 2];

                                meshTriangles.Add(new RichSmoothTriangle(cnt_, cnt_ + 1, cnt_ + 2));

                                var vL = Vector3D.Subtract(p1, p0);
                                var vW = Vector3D.Subtract(p2, p0);
                                var norm = Vector3D.Cross(vL, vW);
                                norm.Normalize();

                                for (int i2 = 0; i2 <= triangles[i1].Vertices.Count(); i2++)
                                    meshNormals.Add(norm);

                                vp.CurrentBlock.Entities.Remove(triangles[i1]);
                                cnt_ += 3;
                            }
                        }
                        // The mesh starts from the quad and triangle lists. The converted meshes,
                        // regions, surfaces and Breps below are merged onto it, so it stays a
                        // valid entity even when those lists are empty.
                        var meshX = new Mesh(Mesh.natureType.RichSmooth);
                        meshX.Vertices = meshPoints.ToArray();
                        meshX.Triangles = meshTriangles.ToArray();
                        meshX.ColorMethod = colorMethodType.byEntity;
                        meshX.LayerName = _layer;
                        meshX.EdgeStyle = Mesh.edgeStyleType.Sharp;

                        if (geomMeshes.Count() != 0)
                        {
                            for (int i1 = geomMeshes.Count() - 1; i1 >= 0; i1--)
                            {
                                // Existing meshes are not tessellated again. They only pass
                                // through ConvertToSmooth so they match meshX's RichSmooth nature
                                // before merging.
                                meshX.MergeWith(ConvertToSmooth(geomMeshes[i1]), false, false);
                                vp.CurrentBlock.Entities.Remove(geomMeshes[i1]);
                            }
                        }

                        if (regions.Count() != 0)
                        {
                            for (int i1 = regions.Count() - 1; i1 >= 0; i1--)
                            {
                                // Regions are tessellated with a 0.01 tolerance, unlike the
                                // surfaces below, which pass 0 for both tolerance arguments.
                                var gE = regions[i1].ConvertToMesh(0.01d, 0.0d, Mesh.natureType.Plain, true);

                                meshX.MergeWith(ConvertToSmooth(gE), false, false);
                                vp.CurrentBlock.Entities.Remove(regions[i1]);
                            }
                        }

                        if (surface_planars.Count() != 0)
                        {
                            for (int i1 = surface_planars.Count() - 1; i1 >= 0; i1--)
                            {
                                // Each analytic surface type follows the same steps: tessellate to
                                // a plain mesh, convert it through ConvertToSmooth, merge it into
                                // meshX, then remove the source surface from the block.
                                var gE = surface_planars[i1].ConvertToMesh(0d, 0d, Mesh.natureType.Plain, false);

                                meshX.MergeWith(ConvertToSmooth(gE), false, false);
                                vp.CurrentBlock.Entities.Remove(surface_planars[i1]);
                            }
                        }
                        if (surface_cylindricalss.Count() != 0)
                        {
                            for (int i1 = surface_cylindricalss.Count() - 1; i1 >= 0; i1--)
                            {
                                var gE = surface_cylindricalss[i1].ConvertToMesh(0d, 0d, Mesh.natureType.Plain, false);

                                meshX.MergeWith(ConvertToSmooth(gE), false, false);
                                vp.CurrentBlock.Entities.Remove(surface_cylindricalss[i1]);
                            }
                        }
                        if (surface_conicals.Count() != 0)
                        {
                            for (int i1 = surface_conicals.Count() - 1; i1 >= 0; i1--)
                            {
                                var gE = surface_conicals[i1].ConvertToMesh(0d, 0d, Mesh.natureType.Plain, false);

                                meshX.MergeWith(ConvertToSmooth(gE), false, false);
                                vp.CurrentBlock.Entities.Remove(surface_conicals[i1]);
                            }
                        }
                        if (surface_revolesses.Count() != 0)
                        {
                            for (int i1 = surface_revolesses.Count() - 1; i1 >= 0; i1--)
                            {
                                var gE = surface_revolesses[i1].ConvertToMesh(0d, 0d, Mesh.natureType.Plain, false);

                                meshX.MergeWith(ConvertToSmooth(gE), false, false);
                                vp.CurrentBlock.Entities.Remove(surface_revolesses[i1]);
                            }
                        }
                        if (surface_spheres.Count() != 0)
                        {
                            for (int i1 = surface_spheres.Count() - 1; i1 >= 0; i1--)
                            {
                                var gE = surface_spheres[i1].ConvertToMesh(0d, 0d, Mesh.natureType.Plain, false);

                                meshX.MergeWith(ConvertToSmooth(gE), false, false);
                                vp.CurrentBlock.Entities.Remove(surface_spheres[i1]);
                            }
                        }
                        if (surface_tabulateds.Count() != 0)
                        {
                            for (int i1 = surface_tabulateds.Count() - 1; i1 >= 0; i1--)
                            {
                                var gE = surface_tabulateds[i1].ConvertToMesh(0d, 0d, Mesh.natureType.Plain, false);

                                meshX.MergeWith(ConvertToSmooth(gE), false, false);
                                vp.CurrentBlock.Entities.Remove(surface_tabulateds[i1]);
                            }
                        }
                        if (surface_toroidals.Count() != 0)
                        {
                            for (int i1 = surface_toroidals.Count() - 1; i1 >= 0; i1--)
                            {
                                var gE = surface_toroidals[i1].ConvertToMesh(0d, 0d, Mesh.natureType.Plain, false);
                                meshX.MergeWith(ConvertToSmooth(gE), false, false);
                                vp.CurrentBlock.Entities.Remove(surface_toroidals[i1]);
                            }
                        }
                        if (brep.Count() != 0)
                        {
                            for (int i1 = brep.Count() - 1; i1 >= 0; i1--)
                            {
                                // Breps are tessellated as MulticolorPlain rather than Plain
                                // before the smoothing conversion.
                                var gE = brep[i1].ConvertToMesh(0d, 0d, Mesh.natureType.MulticolorPlain, true);
                                meshX.MergeWith(ConvertToSmooth(gE), false, false);
                                vp.CurrentBlock.Entities.Remove(brep[i1]);
                            }
                        }

                        // meshNormals only gains entries in the quad and triangle loops, so
                        // normals are fixed only when at least one quad or triangle was converted
                        // on this layer.
                        if (meshNormals.Count() != 0)
                        {
                            meshX.FixNormals();
                        }

                        // A layer with no matching geometry leaves meshX without vertices, so no
                        // empty mesh is added to the block.
                        if (meshX.Vertices.Count() != 0)
                        {
                            resultMesh.Add(meshX);
                        }
                        i++;
                    }
                    // Meshes for every layer of this block are added together after the layer
                    // loop. The parent is then made current again so the next reference starts
                    // from the same context.
                    vp.CurrentBlock.Entities.AddRange(resultMesh);
                    resultMesh.Clear();
                    vp.SetParentAsCurrent(true);
                }

                // Runs once after all blocks, and is skipped only when both the material and layer
                // arrays are empty.
                if (_materials.Count() != 0 || _layers.Count() != 0)
                {
                    ApplyMaterialToLayers(_materials, _layers);
                }

            }
            catch (Exception ex)
            {

                // Errors go to the shared log together with the viewport instead of propagating to
                // the caller.
                modCommon.WriteErrorLog(vp,ex.ToString(), modCommon.PMErrorType.Exception, true);
            }

        }
    }
}
