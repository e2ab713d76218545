/*
 * Lets the user pick a point in AutoCAD while a text label is drawn at a fixed spot and size on
 * the screen. The SELPT command passes a TextJig to Editor.Drag, which calls Sampler again and
 * again to read the cursor and WorldDraw to repaint the label. When the drag ends with OK, the
 * command prints the last point Sampler accepted, which is kept in _position.
 */
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;

namespace JigTextPlanarToScreen{
    public class TextJig : DrawJig
    {
        /// <summary>
        /// Last point accepted by Sampler. Sampler compares each new point against it so that it
        /// can skip redraws when the cursor has not moved.
        /// </summary>
        Point3d _position;
        public Point3d Position{
            get { return _position; }
        }
        TextStyle _normal;
        TextStyle _highlight;
        
        /// <summary>
        /// By FontDescriptor's argument order (typeface, bold, italic, charset, pitch), the normal
        /// style is 10-unit italic Calibri and the highlight style is 14-unit bold Calibri.
        /// </summary>
        public TextJig() {
            _normal = new TextStyle();
            _normal.Font = new FontDescriptor("Calibri", false, true, 0, 0);
            _normal.TextSize = 10;
            _highlight = new TextStyle();
            _highlight.Font = new FontDescriptor("Calibri", true, false, 0, 0);
            _highlight.TextSize = 14;
            }
        
        protected override SamplerStatus Sampler(JigPrompts prompts){
            var draggingOptions = new JigPromptPointOptions() {
                UserInputControls = (UserInputControls.GovernedByUCSDetect
                    | UserInputControls.AcceptMouseUpAsPoint
                    | UserInputControls.Accept3dCoordinates),
                Message = "\nSelect point: "
                };

            var result = prompts.AcquirePoint(draggingOptions);
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            if (result.Status == PromptStatus.OK){
                // Returning NoChange for an unchanged point lets AutoCAD skip a repaint. Any other
                // accepted point is stored and reported as OK.
                if (_position == result.Value){
                    return SamplerStatus.NoChange;
                    }
                _position = result.Value;
                return SamplerStatus.OK;
                }
            return SamplerStatus.Cancel;
            }

        protected override bool WorldDraw(WorldDraw draw) {
            WorldGeometry geometry = draw.Geometry;
            if (geometry != null) {
                // Trick to draw text at constant pixel size.
                geometry.PushOrientationTransform(OrientationBehavior.Screen);
                // The text below is drawn at (0, 0, 0), which this pushed transform maps to the
                // screen offset (30, 30).
                geometry.PushPositionTransform(PositionBehavior.Screen, new Point2d(30, 30));
                Keys modifierKeys = Control.ModifierKeys;
                // The label reports only Shift. The highlight style is used only when Shift and
                // Ctrl are both held.
                bool shift = (modifierKeys & Keys.Shift) > 0;
                bool ctrl = (modifierKeys & Keys.Control) > 0;
                geometry.Text(
                    new Point3d(0, 0, 0), Vector3d.ZAxis, Vector3d.XAxis,
                    shift ? "shift" : "no shift",
                    true,
                    shift && ctrl ? _highlight : _normal);
                // The two pops undo the two pushes above.
                geometry.PopModelTransform();
                geometry.PopModelTransform();
                }
            return true;
            }

        [CommandMethod("SELPT")]
        public static void SelectPointWithJig(){
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            TextJig jig = new TextJig();
            PromptResult pr = ed.Drag(jig);
            if (pr.Status == PromptStatus.OK){
                ed.WriteMessage("\nPoint selected: {0}", jig.Position);
                }            
            }
        }  
    }
