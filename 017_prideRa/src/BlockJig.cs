/*
 * Drags a block reference so the user can pick its insertion point, keeping its attributes in step
 * as it moves. AttInfo holds each attribute's position and alignment point in block space, keyed
 * by attribute id, and Update maps them through the block transform on every redraw. The caller
 * supplies anchor vectors; Sampler adds the selected one to the cursor point. A Windows message
 * filter catches Space and Tab to step to the next vector. The filter is added in the constructor
 * and removed in Cleanup, which Sampler calls on cancel; currentJig lets the filter reach the jig.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Runtime;
using nordeTix;
using psCommon;
using System.Linq;

using Exception = System.Exception;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace prideRa
{
    /// <summary>
    /// Attribute placement in block coordinates; BlockMoveJig reads ecsPt as an offset subtracted
    /// from the block position.
    /// </summary>
    public class AttInfo
    {
        private Point3d _pos;
        private Point3d _aln;
        private bool _aligned;
        public Point3d ecsPt = new Point3d();

        public AttInfo(Point3d pos, Point3d aln, bool aligned)
        {
            this._pos = pos;
            this._aln = aln;
            this._aligned = aligned;
        }

        public Point3d Position
        {
            get { return _pos; }
            set { _pos = value; }
        }

        public Point3d Alignment
        {
            get { return _aln; }
            set { _aln = value; }
        }

        public bool IsAligned
        {
            get { return _aligned; }
            set { _aligned = value; }
        }
    }
    class BlockJig : EntityJig
    {
        /// <summary>
        /// Static so the message filter, which holds no jig reference, can reach the jig being
        /// dragged; each new jig replaces it.
        /// </summary>
        private static BlockJig currentJig;
        public Point3d newJigPosition;
        /// <summary>
        /// Index into nodeVectors of the anchor in use, starting at 0.
        /// </summary>
        private int nodeVertexIndex;
        private Vector3d[] nodeVectors;
        private JigMessageFilter messageFilter;

        private Dictionary<ObjectId, AttInfo> dictAttInfo;

        private Transaction acTrans;

        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        public BlockJig(Transaction _acTrans, BlockReference br, Dictionary<ObjectId, AttInfo> _dictAttInfo, Vector3d[] _nodeVectors)
            : base(br)
        {
            this.dictAttInfo = _dictAttInfo;
            this.acTrans = _acTrans;
            this.nodeVectors = _nodeVectors;

            this.newJigPosition = Point3d.Origin;
            Matrix3d matCurPos = Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem;
            // The UCS matrix is post-multiplied by a shift of its own origin, so a UCS moved only
            // to (10,0,0) gives a total move of (20,0,0).
            matCurPos = matCurPos.PostMultiplyBy(Matrix3d.Displacement(matCurPos.Translation));
            Entity.TransformBy(matCurPos);
            this.nodeVertexIndex = 0;
            
            //插入导引点之间的向量也进行矩阵旋转
            if (nodeVectors != null && nodeVectors.Length > 0)
            {
                // Vector transforms ignore translation, so only the UCS rotation and scale reach
                // the anchor vectors.
                for (int i = 0; i < nodeVectors.Length; i++)
                {
                    nodeVectors[i] = nodeVectors[i].TransformBy(matCurPos);
                }
            }

            messageFilter = new JigMessageFilter();
            // The filter stays active application-wide until Cleanup removes it.
            System.Windows.Forms.Application.AddMessageFilter(messageFilter);
            currentJig = this;
        }

        public new BlockReference Entity
        {
            get
            {
                return base.Entity as BlockReference;
            }
        }

        protected override bool Update()
        {
            // Position takes the value Sampler last stored.
            Entity.Position = newJigPosition;

            if (Entity.AttributeCollection.Count > 0)
            {
                foreach (ObjectId attId in Entity.AttributeCollection)
                {
                    AttributeReference attRef = (AttributeReference)this.acTrans.GetObject(attId, OpenMode.ForRead);
                    if (attRef != null && dictAttInfo.ContainsKey(attRef.ObjectId))
                    {
                        // Upgraded to write only when a stored placement exists for this
                        // attribute.
                        attRef.UpgradeOpen();
                        AttInfo attInfo = dictAttInfo[attRef.ObjectId];

                        // BlockTransform carries the block's position, rotation and scale; with no
                        // rotation and the block at (100,50,0), a stored (2,1,0) lands at
                        // (102,51,0).
                        attRef.Position = attInfo.Position.TransformBy(Entity.BlockTransform);

                        if (attInfo.IsAligned)
                            attRef.AlignmentPoint = attInfo.Alignment.TransformBy(Entity.BlockTransform);

                        //处理 Mtext属性显示
                        if (attRef.IsMTextAttribute)
                            attRef.UpdateMTextAttribute();
                    }
                    else
                    {
                        // Attributes with no stored entry keep their place; only debug mode
                        // reports them.
                        if (dev)
                            nordeTix.Methods.pln(string.Format("Attribute Key Not Found: {0}", attRef.ObjectId.ToString()));

                    }
                }
            }
            // Returning true tells the jig the entity changed and must be redrawn.
            return true;
        }
        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptPointOptions opts = new JigPromptPointOptions("\nInsertion point");

            // Enter gives a null response instead of a point, and ortho mode constrains the
            // cursor.
            opts.UserInputControls = UserInputControls.Accept3dCoordinates | UserInputControls.NoZeroResponseAccepted |
                                     UserInputControls.NullResponseAccepted | UserInputControls.GovernedByOrthoMode;
            PromptPointResult curPPR = prompts.AcquirePoint(opts);

            // Only Cancel runs Cleanup; other statuses fall through and use the point value.
            if (curPPR.Status == PromptStatus.Cancel)
            {
                Cleanup();
                return SamplerStatus.Cancel;
            }

            if (nodeVectors != null && nodeVectors.Length > 0)
            {
                // A local with the field's name holds the cursor point plus the current anchor
                // vector; cursor (10,10,0) and vector (-5,0,0) give (5,10,0).
                Point3d newJigPosition = curPPR.Value.Add(nodeVectors[nodeVertexIndex]);
                if (this.newJigPosition == newJigPosition)
                {
                    // NoChange skips Update, so an unchanged position is not redrawn.
                    return SamplerStatus.NoChange;
                }
                this.newJigPosition = newJigPosition;
            }
            else
            {
                if (this.newJigPosition == curPPR.Value)
                {
                    return SamplerStatus.NoChange;
                }
                this.newJigPosition = curPPR.Value;
            }
            insertPn.rotationBasePoint = curPPR.Value;
            return SamplerStatus.OK;
        }
        public PromptStatus Run()
        {
            // Drag repeats Sampler and Update until the point is accepted or the drag is
            // cancelled.
            PromptResult result = Application.DocumentManager.MdiActiveDocument.Editor.Drag(this);
            return result.Status;
        }
        //按空格或者切换调整轴心点
        public void MoveOffsetIndex()
        {
            if (nodeVectors != null && nodeVectors.Length > 0)
            {
                // The modulo wraps the index, so with three vectors it cycles 0, 1, 2, 0.
                this.nodeVertexIndex = (this.nodeVertexIndex + 1) % nodeVectors.Count();

            }
        }
        public void Cleanup()
        {
            System.Windows.Forms.Application.RemoveMessageFilter(messageFilter);
            Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n");
            // Puts the command prompt back after the jig ends.
            Autodesk.AutoCAD.Internal.Utils.PostCommandPrompt();
        }
        private class JigMessageFilter : System.Windows.Forms.IMessageFilter
        {
            private int WM_KEYDOWN = 0x100;
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == WM_KEYDOWN)
                {
                    if (m.WParam.ToInt32() == (int)Keys.Space || m.WParam.ToInt32() == (int)Keys.Tab)
                    {
                        currentJig.MoveOffsetIndex();
                        // Setting the cursor to its own position yields a mouse move, so the jig
                        // samples again and shows the new anchor without the mouse moving.
                        System.Windows.Forms.Cursor.Position = System.Windows.Forms.Cursor.Position;
                        // Returning true swallows the key so it never reaches AutoCAD, where Space
                        // would act as Enter.
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
