/*
 * Signature for undo/redo stack listeners; the manager passes a null sender.
 */
namespace FlexGridX
{
    public delegate void UndoRedoEventHandler(object sender, UndoRedoEventArgs e);
}
