/*
 * Bit flags for undo/redo stack changes; power-of-two values let several combine in one event.
 */
using System;

namespace FlexGridX
{
    [Flags]
    public enum UndoRedoUpdateEnum
    {
        None = 0,
        UndoPerformed = 1,
        RedoPerformed = 2,
        ManagerCreated = 4,
        ManagerReset = 8,
        UndoStackCleared = 16,
        RedoStackCleared = 32,
        ActionPerformed = 64,
        ActionAdded = 128
    }
}
