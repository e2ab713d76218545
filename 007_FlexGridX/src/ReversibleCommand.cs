/*
 * Packages one undoable operation as a pair of delegates plus the data they act on, so an undo
 * manager can run it forward or back without knowing what it changes. A private constructor forces
 * creation through four CreateCommand overloads. Each overload fills a different group of state
 * properties: plain object arrays, before and after id lists with tables, old and new row tables,
 * or an id list with value and part-option tables. PerformCommand and ReverseCommand only pass the
 * two object arrays to the delegates, so commands built by the table-based overloads hand their
 * delegates null.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections.Generic;
using System.Data;

namespace FlexGridX
{
    public class ReversibleCommand
    {
        public string DisplayText { get; private set; }

        public string ReverseDisplayText { get; private set; }
        /// <summary>
        /// Has a public setter, unlike the display texts; the manager's RemoveStacks drops every
        /// command whose SheetName equals a given name, and the factory default is an empty string.
        /// </summary>
        public string SheetName { get; set; }
        public string ActionDisplayText { get; private set; }

        public List<int> BeforeIdCollection { get; private set; }
        public List<int> AfterIdCollection { get; private set; }

        /// <summary>
        /// Lower-case GUID text assigned in the constructor; the manager's Undo(id) and Redo(id)
        /// find commands by comparing this value.
        /// </summary>
        public string ID { get; private set; }
        public ReversibleCommandTypeEnum ReversibleCommandType { get; set; }

        private object[] ReverseState { get; set; }
        /// <summary>
        /// Returns the stored array reference itself, so changing its elements through this getter
        /// changes what ReverseCommand passes to the delegate.
        /// </summary>
        public object[] GetReverseState { get { return ReverseState; } }
        public object[] GetNewState { get { return NewState; } }
        private object[] NewState { get; set; }

        private Action<object[]> NewAction { get; set; }
        private Action<object[]> ReverseAction { get; set; }
        public DataTable NewStateDataTable { get; set; }
        public DataTable ReverseDataTable { get; set; }

        public DataTable NewPartOptionTable { get; set; }
        public DataTable ReversePartOptionTable { get; set; }
        public DataTable OldRowState { get; set; }
        public DataTable NewRowState { get; set; }
        public List<int> ListId { get; set; }

        /// <summary>
        /// Private, so commands can only be built through CreateCommand; each instance gets a fresh
        /// ID here.
        /// </summary>
        private ReversibleCommand()
        {
            this.ID = Guid.NewGuid().ToString().ToLower();
        }

        /// <summary>
        /// The only overload that sets NewState and ReverseState, the arrays the delegates receive.
        /// No argument is checked for null here.
        /// </summary>
        public static ReversibleCommand CreateCommand(Action<object[]> newAction, Action<object[]> reverseAction, object[] newObject, object[] reverseObject, ReversibleCommandTypeEnum reversibleCommandType = ReversibleCommandTypeEnum.Manual, string displayText = "Operation Performed", string reverseText = "Operation Reversed", string ActionText = "Operation Performed", string sheetName = "")
        {
            return new ReversibleCommand
            {
                DisplayText = displayText,
                ReverseDisplayText = reverseText,
                ActionDisplayText = ActionText,
                NewAction = newAction,
                ReverseAction = reverseAction,
                NewState = newObject,
                ReverseState = reverseObject,
                ReversibleCommandType = reversibleCommandType,
                SheetName = sheetName
            };
        }

        /// <summary>
        /// Stores both id lists and both tables but leaves NewState and ReverseState null, so both
        /// delegates are invoked with null.
        /// </summary>
        public static ReversibleCommand CreateCommand(Action<object[]> newAction, Action<object[]> reverseAction, List<int> beforeIdCollection, List<int> afterIdCollection, DataTable newDataTable, DataTable reverseDataTable, ReversibleCommandTypeEnum reversibleCommandType = ReversibleCommandTypeEnum.Manual, string displayText = "Operation Performed", string reverseText = "Operation Reversed", string ActionText = "Operation Performed", string sheetName = "")
        {
            return new ReversibleCommand
            {
                DisplayText = displayText,
                ReverseDisplayText = reverseText,
                ActionDisplayText = ActionText,
                NewAction = newAction,
                ReverseAction = reverseAction,
                BeforeIdCollection = beforeIdCollection,
                AfterIdCollection = afterIdCollection,
                NewStateDataTable = newDataTable,
                ReverseDataTable = reverseDataTable,
                ReversibleCommandType = reversibleCommandType,
                SheetName = sheetName
            };
        }

        public static ReversibleCommand CreateCommand(Action<object[]> newAction, Action<object[]> reverseAction, DataTable oldRowValue, DataTable newRowValue, ReversibleCommandTypeEnum reversibleCommandType = ReversibleCommandTypeEnum.Manual, string displayText = "Operation Performed", string reverseText = "Operation Reversed", string ActionText = "Operation Performed", string sheetName = "")
        {
            return new ReversibleCommand
            {
                DisplayText = displayText,
                ReverseDisplayText = reverseText,
                ActionDisplayText = ActionText,
                NewAction = newAction,
                ReverseAction = reverseAction,
                OldRowState = oldRowValue,
                NewRowState = newRowValue,
                ReversibleCommandType = reversibleCommandType,
                SheetName = sheetName
            };
        }

        /// <summary>
        /// Here the single id list goes to ListId rather than to BeforeIdCollection or
        /// AfterIdCollection.
        /// </summary>
        public static ReversibleCommand CreateCommand(Action<object[]> newAction, Action<object[]> reverseAction, List<int> idCollection, DataTable newDataTable, DataTable reverseDataTable, DataTable newPartTable, DataTable reversePartTable, ReversibleCommandTypeEnum reversibleCommandType = ReversibleCommandTypeEnum.Manual, string displayText = "Operation Performed", string reverseText = "Operation Reversed", string ActionText = "Operation Performed", string sheetName = "")
        {
            return new ReversibleCommand
            {
                DisplayText = displayText,
                ReverseDisplayText = reverseText,
                ActionDisplayText = ActionText,
                NewAction = newAction,
                ReverseAction = reverseAction,
                ListId = idCollection,
                NewStateDataTable = newDataTable,
                ReverseDataTable = reverseDataTable,
                NewPartOptionTable = newPartTable,
                ReversePartOptionTable = reversePartTable,
                ReversibleCommandType = reversibleCommandType,
                SheetName = sheetName
            };
        }

        public void PerformCommand()
        {
            // Throws NullReferenceException if NewAction is null, and passes null when the chosen
            // overload did not set NewState.
            NewAction.Invoke(this.NewState);
        }

        public void ReverseCommand()
        {
            // Same rules as PerformCommand, using ReverseAction and ReverseState.
            ReverseAction.Invoke(this.ReverseState);
        }

        /// <summary>
        /// Returns DisplayText, which is "Operation Performed" unless the factory was given other
        /// text.
        /// </summary>
        public override string ToString()
        {
            return DisplayText;
        }
    }
}
