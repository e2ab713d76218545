/*
 * Flattens the geometry inside block references into one mesh per material layer, then textures
 * meshes with a named material. LoopBlockEntities enters each referenced block, gathers that
 * block's entities on each material's layer, and turns quads and triangles into hand-built
 * triangles. It tessellates the other entity types and merges them into the same mesh. Each source
 * entity is removed from the block, and the merged meshes are added back in its place. The shared
 * ProcessedBlockRefs collection must keep its block name and layer pairs between calls so that no
 * pair is converted twice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using devDept;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using System.Windows.Forms;
using System.IO;

namespace PartPreview
{
    public partial class PartPreviewControl : UserControl, IDisposable
    {
        #region Functions
        /// <summary>
        /// Walks every top-level block reference and swaps its per-layer entities for merged
        /// meshes, then hands the material list to ApplyMaterialToLayers. A thrown exception is
        /// logged and ends the whole traversal, so later blocks are left untouched; material
        /// application still runs afterwards.
        /// </summary>
        private void LoopBlockEntities(System.Collections.Generic.List<PartPreviewMaterial> materials)
        {
            // Converts the entities of each block reference into one mesh per material layer
            try
            {
                // Collects the finished meshes for the current block only; they are added to the
                // block and the list is cleared before the next reference is visited.
                var InnerMeshs = new System.Collections.Generic.List<devDept.Eyeshot.Entities.Mesh>();

                // The filter snapshots nothing, so the loop relies on edits happening inside block
                // definitions rather than in vp.Entities itself.
                foreach (devDept.Eyeshot.Entities.BlockReference OuterBlock in vp.Entities.Where(o => o is devDept.Eyeshot.Entities.BlockReference))
                {
                    // Makes the referenced block's definition the target of vp.CurrentBlock, so
                    // every read and Remove below acts on the shared definition and not on the
                    // reference.
                    vp.SetCurrent(OuterBlock);
                    int cnt = 0;

                    // Start with the Outer Block
                    foreach (var mat in materials)
                    {
                        // Only process one of each blockref and layer name combinations
                        var blockKey = new Tuple<string, string>(OuterBlock.BlockName, mat.LayerName);
                        // The key uses the block name rather than the reference, so a second
                        // reference to an already converted block skips that layer; the block's
                        // entities were already replaced.
                        if (!ProcessedBlockRefs.Contains(blockKey))
                        {
                            ProcessedBlockRefs.Add(blockKey);
                        }
                        else
                        {
                            continue;
                        }
                        // icounter is the index in points of the first vertex of the entity being
                        // read, and it must advance by exactly the number of vertices appended.
                        int icounter = 0;
                        // points and facests become the Vertices and Triangles of the new mesh, so
                        // triangle indices refer to positions in points.
                        var points = new System.Collections.Generic.List<devDept.Geometry.Point3D>();
                        var facests = new System.Collections.Generic.List<devDept.Geometry.RichSmoothTriangle>();
                        // normals is never given to the mesh; its only use below is as a sign that
                        // quads or triangles were added, which decides whether FixNormals runs.
                        var normals = new System.Collections.Generic.List<devDept.Geometry.Vector3D>();

                        // Each query is copied with ToArray, so removing entities from the block
                        // inside the loops below cannot disturb the arrays being iterated.
                        var meshesInParentLayer = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<devDept.Eyeshot.Entities.Mesh>().ToArray();
                        var quadsInParentLayer = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<devDept.Eyeshot.Entities.Quad>().ToArray();
                        var trianglesInParentLayer = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<devDept.Eyeshot.Entities.Triangle>().ToArray();
                        var regionsInParentLayer = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<devDept.Eyeshot.Entities.Region>().ToArray();
                        var planarsurfacesInParentLayer = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<devDept.Eyeshot.Entities.PlanarSurface>().ToArray();
                        var cylindricalsurfacesInParentLayer = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<devDept.Eyeshot.Entities.CylindricalSurface>().ToArray();
                        var conicalsurfacesInParentLayer = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<devDept.Eyeshot.Entities.ConicalSurface>().ToArray();
                        var revolvedsurfacesInParentLayer = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<devDept.Eyeshot.Entities.RevolvedSurface>().ToArray();
                        var sphericalsurfacesInParentLayer = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<devDept.Eyeshot.Entities.SphericalSurface>().ToArray();
                        var tabulatedsurfacesInParentLayer = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<devDept.Eyeshot.Entities.TabulatedSurface>().ToArray();
                        var toroidalsurfacesInParentLayer = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<devDept.Eyeshot.Entities.ToroidalSurface>().ToArray();
                        var brepsInParentLayer = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<devDept.Eyeshot.Entities.Brep>().ToArray();

                        devDept.Eyeshot.Entities.Mesh m;
                        // Each quad is split along its first-to-third diagonal into two triangles
                        // that share vertex icounter.
                        if (System.Linq.Enumerable.Count(quadsInParentLayer) != 0)
                        {
                            // Iterates from the last element to the first, so entities are
                            // consumed in reverse order of the block's entity list.
                            for (int j = System.Linq.Enumerable.Count(quadsInParentLayer) - 1, loopTo = 0; j >= loopTo; j += -1)
                            {
                                var inpt = quadsInParentLayer[j].Vertices;
                                points.AddRange(inpt);
                                // Reads the corners back from points at the offset where they were
                                // just appended, which assumes every quad has four vertices.
                                var p1 = points[icounter];
                                var p2 = points[icounter + 1];
                                var p3 = points[icounter + 2];
                                var p4 = points[icounter + 3];
                                // For the first quad, icounter is 0, giving triangles (0,1,2) and
                                // (0,2,3); the next quad starts at index 4.
                                facests.Add(new RichSmoothTriangle(icounter, icounter + 1, icounter + 2));
                                facests.Add(new RichSmoothTriangle(icounter, icounter + 2, icounter + 3));
                                var norm_1 = Vector3D.Subtract(p2, p1);
                                var norm_2 = Vector3D.Subtract(p3, p1);
                                // The face normal is the cross product of two edges from p1. With
                                // p1 (0,0,0), p2 (1,0,0) and p3 (1,1,0), the edges are (1,0,0) and
                                // (1,1,0), and the result is (0,0,1).
                                var normx = Vector3D.Cross(norm_1, norm_2);
                                normx.Normalize();
                                for (int k = 0, loopTo1 = System.Linq.Enumerable.Count(inpt); k <= loopTo1; k++)
                                    normals.Add(normx);
                                // The quad is removed from the block once its vertices are copied,
                                // so the merged mesh replaces it rather than doubling it.
                                vp.CurrentBlock.Entities.Remove(quadsInParentLayer[j]);
                                icounter += 4;
                            }
                        } // Quads

                        // Triangles continue at the icounter left by the quads, so after two quads
                        // the first triangle uses indices 8, 9 and 10.
                        if (System.Linq.Enumerable.Count(trianglesInParentLayer) != 0)
                        {
                            for (int j = System.Linq.Enumerable.Count(trianglesInParentLayer) - 1, loopTo2 = 0; j >= loopTo2; j += -1)
                            {
                                points.AddRange(trianglesInParentLayer[j].Vertices);
                                var p1 = points[icounter];
                                var p2 = points[icounter + 1];
                                var p3 = points[icounter + 2];
                                facests.Add(new RichSmoothTriangle(icounter, icounter + 1, icounter + 2));
                                var norm_1 = Vector3D.Subtract(p2, p1);
                                var norm_2 = Vector3D.Subtract(p3, p1);
                                var normx = Vector3D.Cross(norm_1, norm_2);
                                normx.Normalize();
                                for (int k = 0, loopTo3 = System.Linq.Enumerable.Count(trianglesInParentLayer[j].Vertices); k <= loopTo3; k++)
                                    normals.Add(normx);
                                vp.CurrentBlock.Entities.Remove(trianglesInParentLayer[j]);
                                icounter += 3;
                            }
                        } // Triangles

                        // The mesh is built even when no quads or triangles were found; in that
                        // case it starts empty and may still gain vertices from the merges below.
                        m = new(Mesh.natureType.SmoothWithSharpEdges)
                        {
                            Vertices = points.ToArray(),
                            Triangles = facests.ToArray()
                        };
                        // byEntity colouring together with the material's layer name ties the
                        // merged mesh to the layer that ApplyMaterialToLayers will later look up.
                        m.ColorMethod = colorMethodType.byEntity;
                        m.LayerName = mat.LayerName;
                        m.EdgeStyle = Mesh.edgeStyleType.HiddenFaded;
                        if (System.Linq.Enumerable.Count(meshesInParentLayer) != 0)
                        {
                            for (int j = System.Linq.Enumerable.Count(meshesInParentLayer) - 1, loopTo4 = 0; j >= loopTo4; j += -1)
                            {
                                // Existing meshes pass through ConvertToSmooth before merging so
                                // their nature matches the smooth mesh they join.
                                m.MergeWith(ConvertToSmooth(meshesInParentLayer[j]));
                                vp.CurrentBlock.Entities.Remove(meshesInParentLayer[j]);
                            }
                        } // Mesh

                        if (System.Linq.Enumerable.Count(regionsInParentLayer) != 0)
                        {
                            for (int j = System.Linq.Enumerable.Count(regionsInParentLayer) - 1, loopTo5 = 0; j >= loopTo5; j += -1)
                            {
                                // Regions are tessellated with a tolerance of 0.01, while the
                                // surface types below pass 0.0.
                                var msh = regionsInParentLayer[j].ConvertToMesh(0.01, 0.0d, Mesh.natureType.Smooth, true);
                                m.MergeWith(ConvertToSmooth(msh));
                                vp.CurrentBlock.Entities.Remove(regionsInParentLayer[j]);
                            }
                        } // Regions

                        if (System.Linq.Enumerable.Count(planarsurfacesInParentLayer) != 0)
                        {
                            for (int j = System.Linq.Enumerable.Count(planarsurfacesInParentLayer) - 1, loopTo6 = 0; j >= loopTo6; j += -1)
                            {
                                var msh = planarsurfacesInParentLayer[j].ConvertToMesh(0.0d, 0.0d, Mesh.natureType.Smooth, false);
                                m.MergeWith(ConvertToSmooth(msh));
                                vp.CurrentBlock.Entities.Remove(planarsurfacesInParentLayer[j]);
                            }
                        } // PlanarSurface

                        if (System.Linq.Enumerable.Count(cylindricalsurfacesInParentLayer) != 0)
                        {
                            for (int j = System.Linq.Enumerable.Count(cylindricalsurfacesInParentLayer) - 1, loopTo7 = 0; j >= loopTo7; j += -1)
                            {
                                var msh = cylindricalsurfacesInParentLayer[j].ConvertToMesh(0.0d, 0.0d, Mesh.natureType.Smooth, false);
                                m.MergeWith(ConvertToSmooth(msh));
                                vp.CurrentBlock.Entities.Remove(cylindricalsurfacesInParentLayer[j]);
                            }
                        } // CylindricalSurface

                        if (System.Linq.Enumerable.Count(conicalsurfacesInParentLayer) != 0)
                        {
                            for (int j = System.Linq.Enumerable.Count(conicalsurfacesInParentLayer) - 1, loopTo8 = 0; j >= loopTo8; j += -1)
                            {
                                var msh = conicalsurfacesInParentLayer[j].ConvertToMesh(0.0d, 0.0d, Mesh.natureType.Smooth, false);
                                m.MergeWith(ConvertToSmooth(msh));
                                vp.CurrentBlock.Entities.Remove(conicalsurfacesInParentLayer[j]);
                            }
                        } // ConicalSurface

                        if (System.Linq.Enumerable.Count(revolvedsurfacesInParentLayer) != 0)
                        {
                            for (int j = System.Linq.Enumerable.Count(revolvedsurfacesInParentLayer) - 1, loopTo9 = 0; j >= loopTo9; j += -1)
                            {
                                var msh = revolvedsurfacesInParentLayer[j].ConvertToMesh(0.0d, 0.0d, Mesh.natureType.Smooth, false);
                                m.MergeWith(ConvertToSmooth(msh));
                                vp.CurrentBlock.Entities.Remove(revolvedsurfacesInParentLayer[j]);
                            }
                        } // RevolvedSurface

                        if (System.Linq.Enumerable.Count(sphericalsurfacesInParentLayer) != 0)
                        {
                            for (int j = System.Linq.Enumerable.Count(sphericalsurfacesInParentLayer) - 1, loopTo10 = 0; j >= loopTo10; j += -1)
                            {
                                var msh = sphericalsurfacesInParentLayer[j].ConvertToMesh(0.0d, 0.0d, Mesh.natureType.Smooth, false);
                                m.MergeWith(ConvertToSmooth(msh));
                                vp.CurrentBlock.Entities.Remove(sphericalsurfacesInParentLayer[j]);
                            }
                        } // SphericalSurface

                        if (System.Linq.Enumerable.Count(tabulatedsurfacesInParentLayer) != 0)
                        {
                            for (int j = System.Linq.Enumerable.Count(tabulatedsurfacesInParentLayer) - 1, loopTo11 = 0; j >= loopTo11; j += -1)
                            {
                                var msh = tabulatedsurfacesInParentLayer[j].ConvertToMesh(0.0d, 0.0d, Mesh.natureType.Smooth, false);
                                m.MergeWith(ConvertToSmooth(msh));
                                vp.CurrentBlock.Entities.Remove(tabulatedsurfacesInParentLayer[j]);
                            }
                        } // TabulatedSurface

                        if (System.Linq.Enumerable.Count(toroidalsurfacesInParentLayer) != 0)
                        {
                            for (int j = System.Linq.Enumerable.Count(toroidalsurfacesInParentLayer) - 1, loopTo12 = 0; j >= loopTo12; j += -1)
                            {
                                var msh = toroidalsurfacesInParentLayer[j].ConvertToMesh(0.0d, 0.0d, Mesh.natureType.Smooth, false);
                                m.MergeWith(ConvertToSmooth(msh));
                                vp.CurrentBlock.Entities.Remove(toroidalsurfacesInParentLayer[j]);
                            }
                        } // ToroidalSurface

                        if (System.Linq.Enumerable.Count(brepsInParentLayer) != 0)
                        {
                            for (int j = System.Linq.Enumerable.Count(brepsInParentLayer) - 1, loopTo13 = 0; j >= loopTo13; j += -1)
                            {
                                // Breps are tessellated as SmoothWithFins before going through the
                                // same ConvertToSmooth step as the other types.
                                var msh = brepsInParentLayer[j].ConvertToMesh(0.0d, 0.0d, Mesh.natureType.SmoothWithFins, true);
                                m.MergeWith(ConvertToSmooth(msh));
                                vp.CurrentBlock.Entities.Remove(brepsInParentLayer[j]);
                            }
                        } // Brep

                        // Runs only when quads or triangles were added by hand, because their
                        // winding comes straight from the source vertex order.
                        if (System.Linq.Enumerable.Count(normals) != 0)
                        {
                            m.FixNormals();
                        }

                        // A layer with no matching entities yields an empty mesh, and that mesh is
                        // dropped here instead of being added to the block.
                        if (System.Linq.Enumerable.Count(m.Vertices) != 0)
                        {
                            InnerMeshs.Add(m);
                        }
                        cnt += 1;
                    }
                    // The new meshes are added only after all materials are processed, so the
                    // layer queries for later materials never see meshes made for earlier ones.
                    vp.CurrentBlock.Entities.AddRange(InnerMeshs);
                    InnerMeshs.Clear();
                    // Returns editing to the parent before the next block reference is entered
                    // with SetCurrent.
                    vp.SetParentAsCurrent();
                }
            }
            catch (Exception ex)
            {
                // The trailing true argument is passed to the shared logger for every error and
                // debug entry in this file.
                modCommon.WriteErrorLog(vp, ex.ToString(), modCommon.PMErrorType.Exception, true);
            }

            // Runs even after a logged exception, so the layers of any blocks converted before the
            // failure still receive their materials.
            if (System.Linq.Enumerable.Count(materials) != 0)
            {
                ApplyMaterialToLayers(materials);
            }
        }

        /// <summary>
        /// Apply the matname to the mesh with textureType.WorldXY mapping
        /// </summary>
        /// <param name="_matfile"></param>
        /// <param name="_mesh"></param>
        /// <param name="_layer"></param>
        private void ApplyMaterialToMesh(string _matfile, devDept.Eyeshot.Entities.Mesh[] _mesh, string _layer)
        {
            // Only the bare file name is used as the material key, so a path such as a folder plus
            // "oak.png" looks up "oak".
            var mat2apply = System.IO.Path.GetFileNameWithoutExtension(_matfile);
            System.Drawing.Image im = null;
            double boxscale_x = 1.0d, boxscale_y = 1.0d, size_w = 0.0d, size_h = 0.0d;
            // When the material is not registered in vp.Materials, the method returns without
            // touching any mesh.
            if (vp.Materials.Contains(mat2apply))
            {
                // Update Texture Scaling
                if (vp.Materials[mat2apply].TextureImage is not null)
                {
                    // im stays null when the material has no texture image, and that leads every
                    // mesh below to the unit scale.
                    im = ByteExt.ToImage(vp.Materials[mat2apply].TextureImage);
                }
                if (!(im == null))
                {
                    float X = im.HorizontalResolution;
                    float Y = im.VerticalResolution;
                    int wi = im.Width;  // pixels
                    int he = im.Height; // pixels
                    // The texture's physical size is its pixel count divided by its DPI; for
                    // example, 600 pixels at 300 DPI gives 2 inches. The float resolution makes
                    // this a floating-point division.
                    size_w = (wi / X); // inches
                    size_h = (he / Y); // inches
                }
            }
            else
            {
                return;
            }
            foreach (var mm in _mesh)
            {
                if (mm is not null)
                {
                    if (!(im == null))
                    {
                        var bx = mm.BoxSize.X;
                        var by = mm.BoxSize.Y;
                        var bz = mm.BoxSize.Z;
                        var si = default(double);
                        // si is the larger of the mesh's X and Y box extents, because WorldXY
                        // mapping projects onto that plane and ignores Z.
                        if (bx > by)
                        {
                            si = bx;
                        }
                        else
                        {
                            si = by;
                        }
                        // Texture size is divided by the mesh extent, so a 2-inch texture on a 100
                        // by 40 box gives si = 100 and a scale of 0.02 on both axes.
                        boxscale_x = size_w / si;
                        boxscale_y = size_h / si;
                    }
                    else
                    {
                        // Resets to 1 for each mesh so that a scale computed for an earlier mesh
                        // never carries over.
                        boxscale_x = 1.0d;
                        boxscale_y = 1.0d;
                    }
                    modCommon.WriteErrorLog(vp, string.Format("Applying Material {0} to Layer {1}", mat2apply, _layer), modCommon.PMErrorType.Debug, true);
                    // Mapping in world XY with the computed scales makes the texture size depend
                    // on the mesh's footprint and not on its UVs.
                    mm.ApplyMaterial(mat2apply, devDept.Geometry.textureMappingType.WorldXY, boxscale_x, boxscale_y);
                }
            }
        }

        /// <summary>
        /// Follows the same steps as the file-name overload: look up the material, derive the
        /// texture size in inches from pixels over DPI, scale by the larger X or Y extent of each
        /// mesh, and apply the material with WorldXY mapping. Here the key is
        /// PartPreviewMaterial.Name, used as is, and the layer shown in the debug log comes from
        /// the material's LayerName. An unregistered name returns without changing any mesh, and
        /// null entries in the array are skipped.
        /// </summary>
        private void ApplyMaterialToMesh(PartPreviewMaterial mat, devDept.Eyeshot.Entities.Mesh[] _mesh)
        {
            var mat2apply = mat.Name;
            System.Drawing.Image im = null;
            double boxscale_x = 1.0d, boxscale_y = 1.0d, size_w = 0.0d, size_h = 0.0d;
            if (vp.Materials.Contains(mat2apply))
            {
                // Update Texture Scaling
                if (vp.Materials[mat2apply].TextureImage is not null)
                {
                    im = ByteExt.ToImage(vp.Materials[mat2apply].TextureImage);
                }
                if (!(im == null))
                {
                    float X = im.HorizontalResolution;
                    float Y = im.VerticalResolution;
                    int wi = im.Width;  // pixels
                    int he = im.Height; // pixels
                    size_w = (wi / X); // inches
                    size_h = (he / Y); // inches
                }
            }
            else
            {
                return;
            }
            foreach (var mm in _mesh)
            {
                if (mm is not null)
                {
                    if (!(im == null))
                    {
                        var bx = mm.BoxSize.X;
                        var by = mm.BoxSize.Y;
                        var bz = mm.BoxSize.Z;
                        var si = default(double);
                        if (bx > by)
                        {
                            si = bx;
                        }
                        else
                        {
                            si = by;
                        }
                        boxscale_x = size_w / si;
                        boxscale_y = size_h / si;
                    }
                    else
                    {
                        boxscale_x = 1.0d;
                        boxscale_y = 1.0d;
                    }
                    modCommon.WriteErrorLog(vp, string.Format("Applying Material {0} to Layer {1}", mat2apply, mat.LayerName), modCommon.PMErrorType.Debug, true);
                    mm.ApplyMaterial(mat2apply, devDept.Geometry.textureMappingType.WorldXY, boxscale_x, boxscale_y);
                }
            }
        }
        #endregion
    }
}
