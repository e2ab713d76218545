/*
 * Keeps two capacity-limited stacks of reversible commands and moves commands between them as
 * actions are done, undone and redone. A new command goes on the undo stack and empties the redo
 * stack. Undo pops a command, runs its reverse delegate and pushes it onto the redo stack; redo
 * does the opposite. Most changes raise UndoRedoStackUpdate with a null sender and flags naming
 * what happened. Performing is set while a command delegate runs.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Linq;

namespace FlexGridX
{
    public class UndoRedoManager
    {
        internal event UndoRedoEventHandler UndoRedoStackUpdate;
        private readonly object _lockState = new object();
        internal bool Performing { get; private set; }

        public int UndoStackCount { get { return UndoStack.Count; } }

        public int RedoStackCount { get { return RedoStack.Count; } }

        public LeakingStack<ReversibleCommand> UndoStack
        {
            get; private set;
        }
        public LeakingStack<ReversibleCommand> RedoStack { get; private set; }

        /// <summary>
        /// When the redo stack has items its top wins, otherwise the undo top is used; if Peek
        /// throws InvalidOperationException, null is returned.
        /// </summary>
        internal ReversibleCommand LastCommand
        {
            get
            {
                try
                {
                    if (this.RedoStack.IsEmpty)
                        return this.UndoStack.Peek();
                    else
                        return this.RedoStack.Peek();
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
        }

        internal int UndoRedoStackLimit
        {
            get { return this.UndoStack.Capacity; }

            // Gives both stacks the same capacity, then raises an event flagged None, whose
            // message is empty.
            set
            {
                this.UndoStack.Capacity =
                    this.RedoStack.Capacity = value;

                this.OnUndoRedoStackUpdate(UndoRedoEventArgs.Empty(UndoRedoUpdateEnum.None));
            }
        }

        internal UndoRedoManager(int undoRedoStackLimit)
        {
            Performing = false;
            this.UndoStack = new LeakingStack<ReversibleCommand>(undoRedoStackLimit);
            this.RedoStack = new LeakingStack<ReversibleCommand>(undoRedoStackLimit);

            this.OnUndoRedoStackUpdate(UndoRedoEventArgs.Create(UndoRedoUpdateEnum.ManagerCreated, null));
        }


        //Remove the stack
        public void RemoveStacks(string sheetname)
        {
            // Each stack is first copied to a list, and the count is taken before any removal, so
            // the loop walks a fixed snapshot. Sheet names are compared with ordinal string
            // equality, and no event is raised.
            if(UndoStackCount>0)
            {
                var undoItems = UndoStack.ToList();
                int itemCount = UndoStackCount;
                if (undoItems != null)
                {
                    for (var s = 0; s < itemCount; s++)
                    {
                        if(undoItems[s].SheetName==sheetname)
                        {
                            UndoStack.RemoveListObject(undoItems[s]);
                        }
                    }
                }
            }
            if (RedoStackCount > 0)
            {
                var redoItems = RedoStack.ToList();
                if (redoItems != null)
                {
                    int itemCount = RedoStackCount;
                    if (redoItems != null)
                    {
                        for (var s = 0; s < itemCount; s++)
                        {
                            if (redoItems[s].SheetName == sheetname)
                            {
                               RedoStack.RemoveListObject(redoItems[s]);
                            }
                        }
                    }
                }
                else
                    return;
            }
        }

        internal void Clear()
        {
            UndoStack.Clear();
            RedoStack.Clear();

            OnUndoRedoStackUpdate(UndoRedoEventArgs.Empty(UndoRedoUpdateEnum.UndoStackCleared |
                UndoRedoUpdateEnum.RedoStackCleared));
        }

        /// <summary>
        /// Raises two events: first the one from Clear, then one that adds ManagerReset. This is
        /// also what sets Performing back to false after a delegate has thrown.
        /// </summary>
        internal void Reset()
        {
            Clear();
            Performing = false;

            OnUndoRedoStackUpdate(UndoRedoEventArgs.Empty(UndoRedoUpdateEnum.ManagerReset |
                UndoRedoUpdateEnum.UndoStackCleared | UndoRedoUpdateEnum.RedoStackCleared));
        }
        /// <summary>
        /// The command is pushed before it runs. If its delegate throws, the command stays on the
        /// undo stack, the redo stack is already empty, and no event is raised.
        /// </summary>
        public void AddToStack(ReversibleCommand stackobject)
        {
            UndoStack.Push(stackobject);
            RedoStack.Clear();
            Perform(stackobject, false);

            OnUndoRedoStackUpdate(UndoRedoEventArgs.Create(UndoRedoUpdateEnum.RedoStackCleared | UndoRedoUpdateEnum.ActionPerformed
                | UndoRedoUpdateEnum.ActionAdded, stackobject));
        }
        /// <summary>
        /// Same steps as AddToStack, but reachable only inside the assembly.
        /// </summary>
        internal void Execute(ReversibleCommand stackobject)
        {
            UndoStack.Push(stackobject);
            RedoStack.Clear();
            Perform(stackobject, false);

            OnUndoRedoStackUpdate(UndoRedoEventArgs.Create(UndoRedoUpdateEnum.RedoStackCleared | UndoRedoUpdateEnum.ActionPerformed
                | UndoRedoUpdateEnum.ActionAdded, stackobject));
        }
        /// <summary>
        /// Records a change that has already been applied: the command is pushed but its delegate
        /// is not run.
        /// </summary>
        internal void Update(ReversibleCommand stackobject)
        {
            UndoStack.Push(stackobject);
            RedoStack.Clear();
            OnUndoRedoStackUpdate(UndoRedoEventArgs.Create(UndoRedoUpdateEnum.RedoStackCleared
                | UndoRedoUpdateEnum.ActionAdded, stackobject));
        }
        /// <summary>
        /// Pushes without running the command and leaves the redo stack untouched.
        /// </summary>
        internal void UpdateRedo(ReversibleCommand stackobject)
        {
            UndoStack.Push(stackobject);
            
            OnUndoRedoStackUpdate(UndoRedoEventArgs.Create(UndoRedoUpdateEnum.RedoStackCleared
                | UndoRedoUpdateEnum.ActionAdded, stackobject));
        }
        internal void Undo()
        {
            // With an empty undo stack nothing happens and no event is raised.
            if (UndoStack.Count > 0)
            {
                var stackObject = UndoStack.Pop();
                Perform(stackObject, true);
                RedoStack.Push(stackObject);

                OnUndoRedoStackUpdate(UndoRedoEventArgs.Create(UndoRedoUpdateEnum.UndoPerformed
                    , stackObject));
            }
        }

        /// <summary>
        /// Undoes every command above the target and then the target itself. With an undo stack of
        /// C (top), B, A and the id of B, C is reversed and moved to redo, then B, and the loop
        /// stops after popping B, leaving A. One event is raised per command. An unknown id throws
        /// ArgumentException before anything changes.
        /// </summary>
        public void Undo(string id)
        {
            if (UndoStack.Any(urs => urs.ID == id))
            {
                do
                {
                    var peekedStackObject = UndoStack.Peek();
                    Perform(peekedStackObject, true);
                    RedoStack.Push(peekedStackObject);

                    OnUndoRedoStackUpdate(UndoRedoEventArgs.Create(UndoRedoUpdateEnum.UndoPerformed
                        , peekedStackObject));
                } while ((UndoStack.Pop()).ID != id);
            }
            else
            {
                throw new ArgumentException("Invalid ID provided");
            }
        }

        internal void Redo()
        {
            if (RedoStack.Count > 0)
            {
                var stackObject = RedoStack.Pop();
                Perform(stackObject, false);
                UndoStack.Push(stackObject);

                OnUndoRedoStackUpdate(UndoRedoEventArgs.Create(UndoRedoUpdateEnum.RedoPerformed
                    , stackObject));
            }
        }

        /// <summary>
        /// Mirrors Undo(id) on the redo stack: it reapplies commands from the top down to and
        /// including the target, pushing each onto the undo stack.
        /// </summary>
        public void Redo(string id)
        {
            if (RedoStack.Any(urs => urs.ID == id))
            {
                do
                {
                    var peekedStackObject = RedoStack.Peek();
                    Perform(peekedStackObject, false);
                    UndoStack.Push(peekedStackObject);

                    OnUndoRedoStackUpdate(UndoRedoEventArgs.Create(UndoRedoUpdateEnum.RedoPerformed
                        , peekedStackObject));
                } while ((RedoStack.Pop()).ID != id);
            }
            else
            {
                throw new ArgumentException("Invalid ID provided");
            }
        }

        /// <summary>
        /// Performing is not reset if the delegate throws; it stays true until Reset.
        /// </summary>
        private void Perform(ReversibleCommand command,
            bool performReverseCommand)
        {
            Performing = true;            
            if (performReverseCommand)
                command.ReverseCommand();
            else
                command.PerformCommand();
            
            Performing = false;
        }

        /// <summary>
        /// Nothing is called when no handler is attached.
        /// </summary>
        private void OnUndoRedoStackUpdate(UndoRedoEventArgs e)
        {
            if (UndoRedoStackUpdate != null)
            {
                UndoRedoStackUpdate(null, e);
            }
        }
    }
}
