/*
 * The CategoryManager command runs clsMasterLayers.LoadCategoryManager, which fills in two file
 * paths through ref parameters. If it reports success, the command reads whichever of the two
 * files exist as pipe-separated lists of layer names and hands them to LayerStates, then deletes
 * the files. LayerStates opens every layer in one transaction and freezes or thaws each listed
 * layer. It does this in the active floating viewport when there is one, otherwise on the layer
 * record itself. AutoCAD runtime errors are shown in message boxes instead of being rethrown.
 */
using System;
using System.Linq;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.GraphicsInterface;
using CategoryManager.v8;

namespace CategoryManager.AutoCAD.v8.CategoryManagerAutoCAD
{
    public class MyCommands
    {
        [CommandMethod("CategoryManager")]
        public void CategoryManager()
        {
            try
            {
                // Both paths start empty and are set by LoadCategoryManager. A path whose file
                // does not exist leaves its list empty, so that side changes no layers.
                string displayLayerStatesPath = "";
                string currentLayerStatesPath = "";

                clsMasterLayers mLayer = new clsMasterLayers();
                bool result = mLayer.LoadCategoryManager(ref displayLayerStatesPath, ref currentLayerStatesPath);
                // When LoadCategoryManager returns false, nothing is read, applied or deleted.
                if (result)
                {
                    string frozen_lyrs = "";
                    string thawed_lyrs = "";

                    if (System.IO.File.Exists(currentLayerStatesPath))
                    {
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(currentLayerStatesPath))
                        {
                            // The current layer states file supplies the names to freeze.
                            frozen_lyrs = sr.ReadToEnd();
                        }
                    }
                    if (System.IO.File.Exists(displayLayerStatesPath))
                    {
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(displayLayerStatesPath))
                        {
                            // The display layer states file supplies the names to thaw.
                            thawed_lyrs = sr.ReadToEnd();
                        }
                    }
                    // For each layer, the freeze pass runs before the thaw pass, so a name present
                    // in both lists ends up thawed.
                    this.LayerStates(frozen_lyrs, thawed_lyrs);
                    // The files are deleted only after LayerStates returns, so a later run reads
                    // only lists written again by LoadCategoryManager.
                    if (System.IO.File.Exists(currentLayerStatesPath))
                        System.IO.File.Delete(currentLayerStatesPath);
                    if (System.IO.File.Exists(displayLayerStatesPath))
                        System.IO.File.Delete(displayLayerStatesPath);


                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // Only AutoCAD runtime exceptions are caught here; any other exception leaves this
                // method and the files are not deleted.
                Microsoft.VisualBasic.Interaction.MsgBox(ex.Message, Microsoft.VisualBasic.MsgBoxStyle.ApplicationModal, null);
            }
        }
        private void LayerStates(string frozen_lyrs, string thawed_lyrs)
        {
            try
            {
                // All changes go to the active document's database.
                Autodesk.AutoCAD.ApplicationServices.Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                Autodesk.AutoCAD.DatabaseServices.Database acCurDb = acDoc.Database;
                Autodesk.AutoCAD.EditorInput.Editor acCurEd = acDoc.Editor;
                Autodesk.AutoCAD.DatabaseServices.Viewport acActVp = null;

                // We'll start a Transaction
                using (Autodesk.AutoCAD.DatabaseServices.Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // Get the Layer table from the drawing
                    Autodesk.AutoCAD.DatabaseServices.LayerTable acLyrTbl;
                    acLyrTbl = acTrans.GetObject(acCurDb.LayerTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.LayerTable;

                    // Test for model space or layout
                    bool viewport = false;
                    Autodesk.AutoCAD.DatabaseServices.ObjectId vpID = acCurEd.CurrentViewportObjectId;

                    if (!vpID.IsNull)
                    {
                        // get the viewport ID for Paperspace (in model space the id is the active viewport's table record)
                        acActVp = acTrans.GetObject(vpID, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Viewport;
                        // When true, layers are frozen or thawed only in this viewport and the
                        // layer's global frozen flag is left untouched.
                        viewport = acActVp != null;
                    }

                    foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objLay in acLyrTbl)
                    {
                        // Open the Layer table record                         
                        Autodesk.AutoCAD.DatabaseServices.LayerTableRecord acLyrTblRec;
                        // Every layer record is opened for write, whether or not it is listed,
                        // because the match is only tested inside the loops below.
                        acLyrTblRec = acTrans.GetObject(objLay, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.LayerTableRecord;

                        /// FROZEN LAYERS ///
                        string[] frozenlayer = frozen_lyrs.Split('|');
                        // The list is split again for every layer. For example, "A|B\r\n" splits
                        // into "A" and "B\r\n", and the line breaks stripped below leave "B".
                        for (int x = 0; x < frozenlayer.Length; x++)
                        {
                            string layer_name_to_freeze = frozenlayer[x];
                            layer_name_to_freeze = layer_name_to_freeze.Replace("\n", "");
                            layer_name_to_freeze = layer_name_to_freeze.Replace("\r", "");

                            // Both sides are uppercased, so the match ignores case: "walls"
                            // matches the layer "WALLS".
                            if (layer_name_to_freeze.ToUpper() == acLyrTblRec.Name.ToUpper())
                            {
                                try
                                {
                                    if (viewport)
                                    {
                                        Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection vpIDS = new Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection();
                                        vpIDS.Add(acLyrTblRec.Id);
                                        // FreezeLayersInViewport takes an enumerator of ids, so
                                        // the single layer id is wrapped in a collection first.
                                        acActVp.FreezeLayersInViewport(vpIDS.GetEnumerator());
                                    }
                                    else
                                        acLyrTblRec.IsFrozen = true;
                                }
                                catch (System.Exception ex)
                                {
                                    // Any exception while freezing produces this message, which
                                    // assumes the layer is the active one. The loop then carries
                                    // on with the other layers, and the transaction still commits.
                                    Microsoft.VisualBasic.Interaction.MsgBox("Cannot freeze " + layer_name_to_freeze + ". This layer is active.",
                                        Microsoft.VisualBasic.MsgBoxStyle.Information, null);
                                }
                                // Only the first matching entry is acted on, so a name listed
                                // twice is applied once.
                                break;
                            }
                        }

                        /// THAWED LAYERS ///
                        string[] thawedlayer = thawed_lyrs.Split('|');
                        for (int x = 0; x < thawedlayer.Length; x++)
                        {
                            string layer_name_to_thaw = thawedlayer[x];
                            layer_name_to_thaw = layer_name_to_thaw.Replace("\n", "");
                            layer_name_to_thaw = layer_name_to_thaw.Replace("\r", "");

                            if (layer_name_to_thaw.ToUpper() == acLyrTblRec.Name.ToUpper())
                            {
                                try
                                {
                                    if (viewport)
                                    {
                                        Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection vpIDS = new Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection();
                                        vpIDS.Add(acLyrTblRec.Id);
                                        // This is the same single-id wrapping as in the freeze
                                        // pass, applied to ThawLayersInViewport.
                                        acActVp.ThawLayersInViewport(vpIDS.GetEnumerator());
                                    }
                                    else
                                        acLyrTblRec.IsFrozen = false;
                                }
                                catch (System.Exception ex)
                                {
                                    // A failed thaw is reported the same way as a failed freeze,
                                    // and processing continues.
                                    Microsoft.VisualBasic.Interaction.MsgBox("Cannot thaw " + layer_name_to_thaw + ". This layer is active.",
                                        Microsoft.VisualBasic.MsgBoxStyle.Information, null);
                                }
                                // The thaw pass stops at the first matching name.
                                break;
                            }
                        }
                    }

                    // Save the changes to the database
                    acTrans.Commit();
                }

                //Regen
                acCurEd.Regen();

            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // The editor regeneration and the commit both come before this catch, so an
                // AutoCAD error thrown by either is reported here instead of propagating.
                Microsoft.VisualBasic.Interaction.MsgBox(ex.Message,
                Microsoft.VisualBasic.MsgBoxStyle.ApplicationModal, null);
            }
        }
    }
}
