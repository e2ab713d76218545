/// <summary>
/// Drop target whose OnDrop override receives dropped data without acting on it.
/// </summary>
public class DragDropTarget : Autodesk.AutoCAD.Windows.DropTarget
{
    public override void OnDrop(System.Windows.Forms.DragEventArgs e)
    {
    }
}
