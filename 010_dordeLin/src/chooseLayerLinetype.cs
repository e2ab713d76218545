/*
 * Dialog that asks whether a layer should take the standard linetype or keep the drawing's
 * linetype when their names differ. Results are read back through static fields set by the button
 * and check box handlers. Standard sets DialogResult OK and Drawing sets Cancel. Because the
 * form's CancelButton is Drawing, pressing Esc follows the Drawing path.
 */
using Acad = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System.Windows.Forms;

namespace dordeLin {
    public partial class chooseLayerLinetype : Form {
        private static string layerName;
        private static LinetypeTableRecord standardLayerLinetype;
        private static LinetypeTableRecord drawingLayerLinetype;
        public static bool applyStandardLinetype;
        public static bool applyDrawingLinetype;
        /// <summary>
        /// The constructor does not reset this flag, so it carries over between dialogs until the
        /// check box changes.
        /// </summary>
        public static bool applyLinetypeResolutionToAll;
        public chooseLayerLinetype(string _layerName, LinetypeTableRecord _standardLayerLinetype, LinetypeTableRecord _drawingLayerLinetype) {
            layerName = _layerName;
            standardLayerLinetype = _standardLayerLinetype;
            drawingLayerLinetype = _drawingLayerLinetype;
            applyStandardLinetype = false;
            applyDrawingLinetype = false;
            // Linetypes are compared by record Name, not by object. Controls are built only when
            // both records exist and their names differ.
            if(standardLayerLinetype != null && drawingLayerLinetype != null && standardLayerLinetype.Name != drawingLayerLinetype.Name) InitializeComponent();
        }
        private void chooseLayerLinetype_Load(object sender, System.EventArgs e) {
            Text = string.Format("Choose Layer {0} Linetype", layerName.ToUpper());
            // The Name of each record is read again here, so both records must still be readable
            // when the form loads.
            btnStandard.Text = string.Format("Linetype: {0}", standardLayerLinetype.Name);
            btnDrawing.Text = string.Format("Linetype: {0}", drawingLayerLinetype.Name);
            // Horizontally center labels over buttons
            lblStandardLayer.Location = new System.Drawing.Point(btnStandard.Location.X+btnStandard.Width/2-lblStandardLayer.Width/2, lblStandardLayer.Location.Y);
            lblDrawingLayer.Location = new System.Drawing.Point(btnDrawing.Location.X+btnDrawing.Width/2-lblDrawingLayer.Width/2, lblDrawingLayer.Location.Y);
            // Horizontally center check box on form
            chkBxApplyToAll.Location = new System.Drawing.Point((Width/2)-(chkBxApplyToAll.Width/2), chkBxApplyToAll.Location.Y);
        }
        private void btnStandard_Click(object sender, System.EventArgs e) {
            applyStandardLinetype = true;
            DialogResult = DialogResult.OK;
        }
        private void btnDrawing_Click(object sender, System.EventArgs e) {
            applyDrawingLinetype = true;
            DialogResult = DialogResult.Cancel;
        }
        private void chkBxApplyToAll_CheckedChanged_1(object sender, System.EventArgs e) {
            applyLinetypeResolutionToAll = chkBxApplyToAll.Checked;
        }
    }
}
