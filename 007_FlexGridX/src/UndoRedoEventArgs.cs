/*
 * Carries one undo/redo change notification: the flag combination, the command involved if any,
 * and a readable message built from the set flags.
 */
using System;
using System.Text;

namespace FlexGridX
{
    public class UndoRedoEventArgs : EventArgs
    {
        public UndoRedoUpdateEnum UndoRedoUpdate { get; private set; }
        public string Message { get; private set; }
        public ReversibleCommand StackObject { get; private set; }

        /// <summary>
        /// For notifications that have no command; StackObject is null.
        /// </summary>
        public static UndoRedoEventArgs Empty(UndoRedoUpdateEnum undoRedoUpdate)
        {
            return new UndoRedoEventArgs(undoRedoUpdate, null);
        }

        public static UndoRedoEventArgs Create(UndoRedoUpdateEnum undoRedoUpdate, ReversibleCommand stackObject)
        {
            return new UndoRedoEventArgs(undoRedoUpdate, stackObject);
        }

        private UndoRedoEventArgs(UndoRedoUpdateEnum undoRedoUpdate, ReversibleCommand stackObject)
        {
            this.StackObject = stackObject;
            StringBuilder sb = new StringBuilder();

            this.UndoRedoUpdate = undoRedoUpdate;
            // Each set flag appends its label and a comma in this fixed order, whatever order the
            // caller combined the flags in.
            if ((undoRedoUpdate & UndoRedoUpdateEnum.UndoPerformed) == UndoRedoUpdateEnum.UndoPerformed)
            {
                sb.Append("Undo ,");
            }
            if ((undoRedoUpdate & UndoRedoUpdateEnum.RedoPerformed) == UndoRedoUpdateEnum.RedoPerformed)
            {
                sb.Append("Redo ,");
            }
            if ((undoRedoUpdate & UndoRedoUpdateEnum.ManagerCreated) == UndoRedoUpdateEnum.ManagerCreated)
            {
                sb.Append("Manager Created,");
            }
            if ((undoRedoUpdate & UndoRedoUpdateEnum.ManagerReset) == UndoRedoUpdateEnum.ManagerReset)
            {
                sb.Append("Manager Reset,");
            }
            if ((undoRedoUpdate & UndoRedoUpdateEnum.UndoStackCleared) == UndoRedoUpdateEnum.UndoStackCleared)
            {
                sb.Append("UndoStack Cleared,");
            }
            if ((undoRedoUpdate & UndoRedoUpdateEnum.RedoStackCleared) == UndoRedoUpdateEnum.RedoStackCleared)
            {
                sb.Append("RedoStack Cleared,");
            }
            if ((undoRedoUpdate & UndoRedoUpdateEnum.ActionPerformed) == UndoRedoUpdateEnum.ActionPerformed)
            {
                sb.Append("Action Performed,");
            }
            if ((undoRedoUpdate & UndoRedoUpdateEnum.ActionAdded) == UndoRedoUpdateEnum.ActionAdded)
            {
                sb.Append("Action Added,");
            }

            this.Message = sb.ToString();
            // Drops only the final comma. UndoStackCleared | RedoStackCleared gives "UndoStack
            // Cleared,RedoStack Cleared". UndoPerformed alone gives "Undo " with a trailing space.
            // None gives an empty message.
            if (Message.EndsWith(","))
            {
                this.Message = Message.Substring(0, this.Message.Length - 1);
            }
        }
    }
}
