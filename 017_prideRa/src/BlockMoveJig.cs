/*
 * Drags an existing block reference to a new point while drawing it live. Sampler records each
 * picked point and its step from the previous one. WorldDraw moves the block there, places each
 * attribute at the block position minus its stored ecsPt offset, and draws the block. Attributes
 * are written through the caller's transaction, so it must stay open for the whole drag.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace prideRa
{
    class BlockMoveJig : DrawJig
    {
        private Transaction acTrans;
        private BlockReference blkRef;
        private Dictionary<ObjectId, AttInfo> dictAttInfo;

        private Point3d currentPosition;
        /// <summary>
        /// XY part of the last step between samples.
        /// </summary>
        private Vector2d currentVector;

        public BlockMoveJig(Transaction _acTrans, BlockReference _blkRef, Point3d _basePoint, Dictionary<ObjectId, AttInfo> _dictAttInfo)
        {
            this.acTrans = _acTrans;
            this.blkRef = _blkRef;
            this.dictAttInfo = _dictAttInfo;
            this.currentPosition = _basePoint;
            currentVector = new Vector2d(0, 0);
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptPointOptions jigPrompt = new JigPromptPointOptions("Select new point: ");
            jigPrompt.UserInputControls = UserInputControls.Accept3dCoordinates;
            // Points within 0.1 of the current position in any axis count as unchanged and cause
            // no redraw.
            PromptPointResult getPointResult = prompts.AcquirePoint(jigPrompt);

            // Cancel if no point was picked
            if (getPointResult.Status != PromptStatus.OK)
                return SamplerStatus.Cancel;

            // Return no change if the point is the same as the previous one 
            if (getPointResult.Value.IsEqualTo(this.currentPosition, new Tolerance(.1, .1)))
                return SamplerStatus.NoChange;

            // Calculate the new vector  
            Vector3d newVector = this.currentPosition.GetVectorTo(getPointResult.Value);
            // The step is taken before currentPosition is replaced, so a move from (0,0,0) to
            // (3,4,5) gives (3,4).
            this.currentVector = new Vector2d(newVector.X, newVector.Y);
            this.currentPosition = getPointResult.Value;

            return SamplerStatus.OK;
        }

        protected override bool WorldDraw(WorldDraw draw)
        {
            try
            {
                // Every redraw writes the block's Position; WorldDraw runs after each OK sample.
                blkRef.Position = this.currentPosition;
                if (blkRef.AttributeCollection.Count > 0)
                {
                    foreach (ObjectId attId in blkRef.AttributeCollection)
                    {
                        AttributeReference attRef = (AttributeReference)this.acTrans.GetObject(attId, OpenMode.ForRead);
                        if (attRef != null)
                        {
                            attRef.UpgradeOpen();

                            // Every attribute id needs an entry here; a missing key throws, and
                            // the catch makes WorldDraw return false.
                            AttInfo attInfo = dictAttInfo[attRef.ObjectId];

                            // The offset is subtracted: block at (10,10,0) with ecsPt (2,-1,0)
                            // puts the attribute at (8,11,0).
                            attRef.Position = blkRef.Position.Subtract(new Vector3d(attInfo.ecsPt.X, attInfo.ecsPt.Y, attInfo.ecsPt.Z));
                            if (attInfo.IsAligned)
                            {
                                attRef.AlignmentPoint = blkRef.Position.Subtract(new Vector3d(attInfo.ecsPt.X, attInfo.ecsPt.Y, attInfo.ecsPt.Z));
                                // Recomputes the text placement from the new alignment point.
                                attRef.AdjustAlignment(attRef.Database);
                            }
                        }
                    }
                }
                // Draws the moved block reference for this frame.
                draw.Geometry.Draw(blkRef);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
