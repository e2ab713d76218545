/*
 * Drag jig that turns an entity about a base point. The cursor's angle from the base point, in the
 * plane of the current UCS, is kept in insertPn.rotationAngle; the callers then rotate the placed
 * entity by that angle minus its starting rotation. The jig turns a copy of the entity, which
 * GetEntity hands back so the caller can dispose of it.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace prideRa
{
    class RotateJig : EntityJig
    {
        private readonly Point3d basePoint;
        private readonly Matrix3d ucs;
        private double angle;
        private double shownAngle;

        public RotateJig(Entity ent, Point3d basePoint, double startingRotation, Matrix3d ucs)
            : base((Entity)ent.Clone())
        {
            this.basePoint = basePoint;
            this.ucs = ucs;
            angle = shownAngle = startingRotation;
            // Enter without a pick keeps the starting rotation.
            insertPn.rotationAngle = startingRotation;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptPointOptions opts = new JigPromptPointOptions("\nSpecify rotation angle: ");
            opts.BasePoint = basePoint;
            opts.UseBasePoint = true;
            opts.Cursor = CursorType.RubberBand;
            opts.UserInputControls = UserInputControls.Accept3dCoordinates | UserInputControls.GovernedByOrthoMode | UserInputControls.NullResponseAccepted;
            PromptPointResult res = prompts.AcquirePoint(opts);
            if (res.Status == PromptStatus.Cancel) return SamplerStatus.Cancel;
            if (res.Status != PromptStatus.OK) return SamplerStatus.NoChange;

            Matrix3d toUcs = ucs.Inverse();
            Vector3d dir = res.Value.TransformBy(toUcs) - basePoint.TransformBy(toUcs);
            if (dir.Length < Tolerance.Global.EqualPoint) return SamplerStatus.NoChange;
            double a = Math.Atan2(dir.Y, dir.X);
            if (Math.Abs(a - angle) < Tolerance.Global.EqualVector) return SamplerStatus.NoChange;
            angle = a;
            return SamplerStatus.OK;
        }

        protected override bool Update()
        {
            Entity.TransformBy(Matrix3d.Rotation(angle - shownAngle, ucs.CoordinateSystem3d.Zaxis, basePoint));
            shownAngle = angle;
            insertPn.rotationAngle = angle;
            return true;
        }

        public void Cleanup()
        {
            Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n");
            Autodesk.AutoCAD.Internal.Utils.PostCommandPrompt();
        }
    }
}
