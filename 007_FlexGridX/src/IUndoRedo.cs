/*
 * Contract for types that can undo and redo an action.
 */
namespace FlexGridX
{
    public interface IUndoRedo
    {
        void PerformUndo();

        void PerformRedo();
    }
}
