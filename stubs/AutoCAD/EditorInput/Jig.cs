// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.EditorInput), written from the parts' calls:
// jigs (Editor.Drag feeds the next script point to Sampler, then Update / WorldDraw, once as the cursor's move and once as
// the pick, and answers the point's status),
// and the point monitor's event arguments.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum SamplerStatus { OK = 0, NoChange = 1, Cancel = 2 }
    public enum CursorType { NotSpecified = -1, Crosshair = 0, RectangularCursor = 1, RubberBand = 2, NoSpecialCursor = 3, EntitySelect = 4 }

    [Flags]
    public enum UserInputControls
    {
        Accept3dCoordinates = 128, AcceptMouseUpAsPoint = 256, AcceptOtherInputString = 2048, AnyBlankTerminatesInput = 512,
        DoNotEchoCancelForCtrlC = 4, DoNotUpdateLastPoint = 8, GovernedByOrthoMode = 1, GovernedByUCSDetect = 4096,
        InitialBlankTerminatesInput = 1024, NoDwgLimitsChecking = 16, NoNegativeResponseAccepted = 64, NoZDirectionOrtho = 8192,
        NoZeroResponseAccepted = 32, NullResponseAccepted = 2, UseBasePointElevation = 16384
    }

    [Flags]
    public enum ObjectSnapMasks
    {
        NoSnap = 0, End = 1, Middle = 2, Center = 4, Node = 8, Quadrant = 16, Intersection = 32, Insertion = 64,
        Perpendicular = 128, Tangent = 256, Near = 512, Quick = 1024, ApparentIntersection = 2048, Immediate = 65536,
        AllowTangent = 131072, DisablePerpendicular = 262144, RelativeCartesian = 524288, RelativePolar = 1048576, NoneOverride = 2097152
    }

    public class JigPromptOptions : PromptOptions
    {
        public JigPromptOptions() : base(null) { }
        public JigPromptOptions(string message) : base(message) { }
        public UserInputControls UserInputControls { get; set; }
        public CursorType Cursor { get; set; }
    }
    public class JigPromptGeometryOptions : JigPromptOptions
    {
        public JigPromptGeometryOptions() { }
        public JigPromptGeometryOptions(string message) : base(message) { }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }
    public sealed class JigPromptPointOptions : JigPromptGeometryOptions
    {
        public JigPromptPointOptions() { }
        public JigPromptPointOptions(string message) : base(message) { }
        public JigPromptPointOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords) { SetMessageAndKeywords(messageAndKeywords, globalKeywords); }
    }

    public sealed class JigPrompts
    {
        readonly Editor editor;
        internal JigPrompts(Editor ed) { editor = ed; }
        internal PromptPointResult Last;
        internal bool Picking;
        // While picking, the point the cursor has moved to is picked again.
        public PromptPointResult AcquirePoint(JigPromptPointOptions options) => Picking ? Last : Last = editor.AcquirePoint(options);
        public PromptPointResult AcquirePoint(string message) => AcquirePoint(new JigPromptPointOptions(message));
    }

    public abstract class Jig
    {
        protected abstract SamplerStatus Sampler(JigPrompts prompts);
        // One drag: the next script point is the pick that ends it. As in AutoCAD, the cursor moves there first: the jig is
        // sampled and drawn at the point, then sampled and drawn again for the pick, so an Update or WorldDraw that reads the
        // previous sample draws from the point (in AutoCAD from one mouse step before it), not from where the drag began.
        internal PromptResult Run(Editor ed)
        {
            var prompts = new JigPrompts(ed);
            SamplerStatus s = Sampler(prompts);
            PromptPointResult last = prompts.Last;
            if (s == SamplerStatus.Cancel || last == null || last.Status == PromptStatus.Cancel) return new PromptResult(PromptStatus.Cancel, null);
            Refresh();
            if (last.Status == PromptStatus.OK)
            {
                prompts.Picking = true;
                if (Sampler(prompts) == SamplerStatus.Cancel) return new PromptResult(PromptStatus.Cancel, null);
                Refresh();
            }
            return new PromptResult(last.Status, last.StringResult);
        }
        internal abstract void Refresh();
    }

    public abstract class EntityJig : Jig
    {
        protected EntityJig(Entity entity) { Entity = entity; }
        public Entity Entity { get; }
        protected abstract bool Update();
        public Entity GetEntity() => Entity;
        internal override void Refresh() => Update();
    }

    public abstract class DrawJig : Jig
    {
        protected abstract bool WorldDraw(WorldDraw draw);
        protected virtual DynamicDimensionDataCollection GetDynamicDimensionData(double dimScale) => null;
        internal override void Refresh() => WorldDraw(new WorldDraw());
    }

    public sealed class DynamicDimensionDataCollection { }

    public delegate void PointMonitorEventHandler(object sender, PointMonitorEventArgs e);
    public sealed class PointMonitorEventArgs : EventArgs
    {
        internal PointMonitorEventArgs(InputPointContext context) { Context = context; }
        public InputPointContext Context { get; }
        internal readonly List<string> toolTips = new List<string>();
        public void AppendToolTipText(string value) => toolTips.Add(value);
        public void Remove() { }
    }

    // The input point and what lies under it (the entities whose extents hold the point).
    public sealed class InputPointContext
    {
        readonly Database db;
        readonly List<ObjectId> candidates;
        internal InputPointContext(Database db, Point3d p, List<ObjectId> candidates)
        {
            this.db = db; this.candidates = candidates;
            RawPoint = ComputedPoint = p;
        }
        public Point3d RawPoint { get; }
        public Point3d ComputedPoint { get; }
        public Point3d LastPoint => RawPoint;
        public ObjectSnapMasks ObjectSnapMask => ObjectSnapMasks.NoSnap;
        public ViewportDraw DrawContext { get; } = new ViewportDraw();
        public FullSubentityPath[] GetPickedEntities()
        {
            var r = new List<FullSubentityPath>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in candidates)
                {
                    if (!(tr.GetObject(id, OpenMode.ForRead) is Entity e)) continue;
                    Extents3d x;
                    try { x = e.GeometricExtents; } catch (System.Exception) { continue; }
                    if (RawPoint.X >= x.MinPoint.X && RawPoint.X <= x.MaxPoint.X && RawPoint.Y >= x.MinPoint.Y && RawPoint.Y <= x.MaxPoint.Y)
                        r.Add(new FullSubentityPath(new[] { id }, new SubentityId(SubentityType.Null, IntPtr.Zero)));
                }
                tr.Commit();
            }
            return r.ToArray();
        }
    }
}
