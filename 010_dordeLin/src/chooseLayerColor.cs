/*
 * Dialog that asks which of two differing colors a layer should use: the standard one or the one
 * already in the drawing. The choice is returned through static fields. Clicking Standard sets
 * applyStandardColor and DialogResult OK. Clicking Drawing sets applyDrawingColor and DialogResult
 * Cancel. The check box is mirrored into applyColorResolutionToAll.
 */
using Acad = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System.Windows.Forms;

namespace dordeLin {
    public partial class chooseLayerColor : Form {
        private static string layerName;
        private static Autodesk.AutoCAD.Colors.Color standardLayerColor;
        private static Autodesk.AutoCAD.Colors.Color drawingLayerColor;
        public static bool applyStandardColor;
        public static bool applyDrawingColor;
        /// <summary>
        /// Unlike the two apply flags, the constructor does not reset this one. It keeps its value
        /// from earlier dialogs until the box is toggled again.
        /// </summary>
        public static bool applyColorResolutionToAll;
        public chooseLayerColor(string _layerName, Autodesk.AutoCAD.Colors.Color _standardLayerColor, Autodesk.AutoCAD.Colors.Color _drawingLayerColor) {
            layerName = _layerName;
            standardLayerColor = _standardLayerColor;
            drawingLayerColor = _drawingLayerColor;
            applyStandardColor = false;
            applyDrawingColor = false;
            // Controls are created only when both colors are present and differ.
            if(standardLayerColor != null && drawingLayerColor != null && standardLayerColor != drawingLayerColor) InitializeComponent();
        }
        private void chooseLayerColor_Load(object sender, System.EventArgs e) {
            Text = string.Format("Choose Layer {0} Color", layerName.ToUpper());
            nordeTix.aFormControls.setButtonColorText(btnStandard, standardLayerColor);
            nordeTix.aFormControls.setButtonColorText(btnDrawing, drawingLayerColor);
            // Horizontally center labels over buttons
            lblStandardLayer.Location = new System.Drawing.Point(btnStandard.Location.X+btnStandard.Width/2-lblStandardLayer.Width/2, lblStandardLayer.Location.Y);
            // Centers each label over its button using integer division. With the designer sizes,
            // the standard label lands at 12 + 137/2 - 93/2 = 12 + 68 - 46 = 34.
            lblDrawingLayer.Location = new System.Drawing.Point(btnDrawing.Location.X+btnDrawing.Width/2-lblDrawingLayer.Width/2, lblDrawingLayer.Location.Y);
            // Horizontally center check box on form
            chkBxApplyToAll.Location = new System.Drawing.Point((Width/2)-(chkBxApplyToAll.Width/2), chkBxApplyToAll.Location.Y);
        }
        private void btnStandard_Click(object sender, System.EventArgs e) {
            applyStandardColor = true;
            DialogResult = DialogResult.OK;
        }
        private void btnDrawing_Click(object sender, System.EventArgs e) {
            applyDrawingColor = true;
            // The designer also makes btnDrawing the form's CancelButton, so pressing Esc runs
            // this same handler.
            DialogResult = DialogResult.Cancel;
        }
        private void chkBxApplyToAll_CheckedChanged(object sender, System.EventArgs e) {
            applyColorResolutionToAll = chkBxApplyToAll.Checked;
        }
    }
}
