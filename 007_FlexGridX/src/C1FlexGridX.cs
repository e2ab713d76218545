/*
 * Extends the C1FlexGrid control so that row and column drags, row and column adds and removes,
 * and cell edits are recorded as ReversibleCommand objects in an UndoRedoManager. The manager
 * exists only after AllowUndoRedo is first set to true, and every recording path checks
 * AllowUndoRedo before it touches the manager. Each handler builds two boxed value arrays and one
 * lambda that replays the change from either array, then wraps them in a command and hands it to
 * the manager. Recording is skipped while UndoRedoManager.Performing is true. Cell edits also copy
 * the edited row into the static beforeTxtChange table. Edits to the current sort column instead
 * fill the static Sort_* fields.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;

namespace FlexGridX
{
    [ToolboxBitmap(typeof(C1FlexGridX), "C1FlexGridX.png")]
    [ToolboxItem(true)]
    [Description("C1FlexGridX is a class that extends the C1FlexGrid and provides additional features to support Undo and Redo")]
    public class C1FlexGridX : C1.Win.C1FlexGrid.C1FlexGrid, IUndoRedo
    {
        #region Global Variables

        /// <summary>
        /// Stays false while the base constructor runs and is set true only in this class's
        /// constructor body, so OnGridChanged ignores any add or remove notifications the base
        /// raises during construction.
        /// </summary>
        readonly bool _baseCreated = false;

        /// <summary>
        /// field that stores value of maximum undo count
        /// </summary>
        private int _maximumUndoOperationCount = 500;

        /// <summary>
        /// Backing field for allowing control undo and redo logic
        /// </summary>
        private bool _allowUndoRedo = false;

        /// <summary>
        /// While true, OnGridChanged records no row or column add or remove commands; drag handlers
        /// and SetData don't check this flag.
        /// </summary>
        public bool holdBackgroundEvents=false;
        int lastSortIndex = -1;
        object[] oldBeforeSortValue = null;
        object[] newBeforeSortValue = null;
        string _lastFilterDefinition = "";
        string _currentFilterDefinition = "";
        /// <summary>
        /// Filled by UpdateRowSort and UpdateColSort with the ID of the new RowColUserData object
        /// given to each row or column, in collection order.
        /// </summary>
        List<string> currentRowOrder;
        List<string> currentColOrder;
        /// <summary>
        /// These static fields are shared by every instance of the grid. OnValidateEdit fills them
        /// only when the edited column is the grid's current sort column.
        /// </summary>
        public static string Sort_Row;
        public static string Sort_Col;
        public static string Sort_OldVal;
        public static string Sort_NewVal;
        public static string Sort_LineNumber;
        public static string Sort_ID;
        public static bool bSortSameCol;
        /// <summary>
        /// Static and shared by all instances. It holds a one-row copy of the DataSource schema
        /// that GetCopyOfSelectedRow writes, with the edited column set to the value the cell had
        /// before the edit.
        /// </summary>
        public static DataTable beforeTxtChange { get; set; }
        string[] ignoreEditGridList = { "ENT_CODE", "ENT_DESC", "CAT_CODE", "CAT_DATE", "CAT_VERSION", "CAT_DESC", "QTY", "PART_NUM", "PART_DESC", "PART_DESC_EXT",
                "PART_TYPE", "TAG1", "TAG2", "TAG3", "TAG4", "TAG5", "LIST_PRICE", "CUSTOMER_PERCENT", "CUSTOMER_PRICE", "DEALER_PRICE", "DEALER_PERCENT", "MARGIN",
            "MARGIN_PERCENT", "PRICE_ZONE", "IMAGE_FILE", "PART_CLASS", "GENERIC_CODE", "WEIGHT", "WEIGHT_EXT", "VOLUME", "VOLUME_EXT", "TYPE_PATH","SPECIAL_NUMBER",
            "SIF_NOTE", "REPORT_NOTE", "CREATOR_NAME","CREATE_DATE_TIME","MODIFICATION_DATE_TIME","MODIFICATION_USER","LINE_ITEM_NOTES","LINE_NUMBER","BREAD_CRUMB_TRAIL"};

        #endregion

        /// <summary>
        /// C1FlexGridX is a class that extends the C1FlexGrid and provides additional features to support Undo and Redo
        /// </summary>
        [Description("C1FlexGridX is a class that extends the C1FlexGrid and provides additional features to support Undo and Redo")]
        public C1FlexGridX()
            : base()
        {
            // This assignment runs only after base() has returned, so the field lets grid-change
            // notifications raised during construction be told apart from later ones.
            _baseCreated = true;
        }

        #region Event Handlers to capture Drag Col/Row operation

        /// <summary>
        /// Extend the OnBeforeDragColumn to capture event
        /// </summary>
        /// <param name="e">DragRowColEventArgs</param>
        protected override void OnBeforeDragColumn(C1.Win.C1FlexGrid.DragRowColEventArgs e)
        {
            // The base handler runs first, so the drag is recorded only after it has been handled
            // normally.
            base.OnBeforeDragColumn(e);
            // if allow undo redo is true and if the grid is not performing undo or redo then record the action
            if (AllowUndoRedo && !UndoRedoManager.Performing)
            {
                // The two arrays hold the same pair in opposite order. For a drag of column 3 to
                // 5, one array is {3,5}, so the lambda runs Cols[3].Move(5); the other is {5,3},
                // so it runs Cols[5].Move(3), moving the column back.
                object[] undoValues = new object[] { e.Col, e.Position };
                object[] redoValues = new object[] { e.Position, e.Col };

                // A single lambda serves both directions, because the direction comes only from
                // which array it is given; Convert.ToInt32 unboxes the stored ints.
                Action<object[]> undoAction = values =>
                {
                    int col = Convert.ToInt32(values[0]);
                    int position = Convert.ToInt32(values[1]);
                    Cols[col].Move(position);
                };

                ReversibleCommand command = ReversibleCommand.CreateCommand(undoAction, undoAction, undoValues, redoValues, ReversibleCommandTypeEnum.Layout, string.Format("Drag Column {0} to  {1}", e.Col, e.Position), string.Format("Drag Column {0} to  {1}", e.Position, e.Col), "Operation Performed", "");
                // Drag commands are passed to UpdateRedo, while add, remove and cell-edit commands
                // are passed to Update.
                UndoRedoManager.UpdateRedo(command);
            }
        }

        /// <summary>
        /// Extend the OnBeforeDragRow to capture event
        /// </summary>
        /// <param name="e">DragRowColEventArgs</param>
        protected override void OnBeforeDragRow(DragRowColEventArgs e)
        {
            base.OnBeforeDragRow(e);
            // if allow undo redo is true and if the grid is not performing undo or redo then record the action
            if (AllowUndoRedo && !UndoRedoManager.Performing)
            {
                // Row counterpart of the column drag: for row 2 dragged to 6 the arrays are {2,6}
                // and {6,2}, and the shared lambda moves Rows[values[0]] to values[1].
                object[] undoValues = new object[] { e.Row, e.Position };
                object[] redoValues = new object[] { e.Position, e.Row };

                Action<object[]> undoAction = values =>
                {
                    int row = Convert.ToInt32(values[0]);
                    int position = Convert.ToInt32(values[1]);
                    Rows[row].Move(position);
                };
                
                ReversibleCommand command = ReversibleCommand.CreateCommand(undoAction, undoAction, undoValues, redoValues, ReversibleCommandTypeEnum.Layout, string.Format("Drag Row {0} to  {1}", e.Row, e.Position), string.Format("Drag Row {0} to  {1}", e.Position, e.Row), "Operation Performed", "");
                UndoRedoManager.UpdateRedo(command);
            }
        }

        /// <summary>
        ///  Extended OnGridChanged event to capture Row/Column Add/remove operation
        /// </summary>
        /// <param name="sender">sender object that raised the event</param>
        /// <param name="e">Event Arguments</param>
        protected override void OnGridChanged(object sender, C1.Win.C1FlexGrid.GridChangedEventArgs e)
        {
            base.OnGridChanged(sender, e);

            // All four conditions must hold; holdBackgroundEvents lets callers make bulk row or
            // column changes without filling the history.
            if (_baseCreated && AllowUndoRedo && !UndoRedoManager.Performing && !holdBackgroundEvents)
            {
                // Only add and remove of rows or columns are routed; every other GridChangedType
                // passes through unrecorded.
                switch (e.GridChangedType)
                {
                    case GridChangedTypeEnum.AddCols:
                        OnColAdded(e);
                        break;
                    case GridChangedTypeEnum.RemoveCols:
                        OnColRemoved(e);
                        break;
                    case GridChangedTypeEnum.AddRows:
                        OnRowAdded(e);
                        break;
                    case GridChangedTypeEnum.RemoveRows:
                        OnRowRemoved(e);
                        break;
                }
            }
        }
        #endregion

        #region Handle Row/ Col Add operation
        /// <summary>
        /// Event Down to handle Column Add operation
        /// </summary>
        /// <param name="e">GridChangeEventArgs</param>
        protected virtual void OnColAdded(GridChangedEventArgs e)
        {
            if (AllowUndoRedo && !UndoRedoManager.Performing)
            {
                // A change is recorded only when c2 is above zero, so a single column added at
                // index 0 (c1=0, c2=0) is not recorded.
                if (e.c1 >= 0 && e.c2 > 0)
                {
                    // Gives every column a new RowColUserData, replacing whatever UserData the
                    // columns held before.
                    UpdateColSort();

                    // The third element picks the branch in the shared lambda: true inserts
                    // columns c1..c2, false removes them.
                    object[] undoValues = new object[] { e.c1, e.c2, true };
                    object[] redoValues = new object[] { e.c1, e.c2, false };

                    Action<object[]> action = values =>
                    {
                        int c1 = Convert.ToInt32(values[0]);
                        int c2 = Convert.ToInt32(values[1]);
                        bool insert = Convert.ToBoolean(values[2]);

                        // Inserting goes up through each index. Removing always removes at c1,
                        // because each removal shifts the later columns left; for c1=2, c2=4 that
                        // inserts at 2, 3, 4 or removes at 2 three times.
                        for (int i = c1; i <= c2; i++)
                        {
                            if (insert)
                            {
                                Cols.Insert(i);
                            }
                            else
                            {
                                Cols.Remove(c1);
                            }
                        }
                    };

                    ReversibleCommand command = ReversibleCommand.CreateCommand(action, action, undoValues, redoValues, ReversibleCommandTypeEnum.Layout, "Add Column", "Remove Column", "Operation Performed", "");
                    UndoRedoManager.Update(command);
                }
            }
        }

        /// <summary>
        /// Event Down to handle Column Remove operation
        /// </summary>
        /// <param name="e">GridChangeEventArgs</param>
        protected virtual void OnColRemoved(GridChangedEventArgs e)
        {
            if (AllowUndoRedo && !UndoRedoManager.Performing)
            {
                // Same c2 > 0 gate as for adds, so removing only column 0 is not recorded.
                if (e.c1 >= 0 && e.c2 > 0)
                {
                    UpdateColSort();

                    // Only c1 is stored, so replay inserts or removes exactly one column at c1
                    // whatever c2 was; a column inserted on replay is new and empty, since no
                    // column contents are captured.
                    object[] undoValues = new object[] { e.c1, false };
                    object[] redoValues = new object[] { e.c1, true };

                    Action<object[]> action = values =>
                    {
                        int c1 = Convert.ToInt32(values[0]);
                        bool insert = Convert.ToBoolean(values[1]);

                        if (insert)
                        {
                            Cols.Insert(c1);
                        }
                        else
                        {
                            Cols.Remove(c1);
                        }
                    };

                    ReversibleCommand command = ReversibleCommand.CreateCommand(action, action, undoValues, redoValues, ReversibleCommandTypeEnum.Layout, "Remove Column", "Add Column", "Operation Performed", "");
                    UndoRedoManager.Update(command);
                }
            }
        }

        /// <summary>
        /// Event Down to handle Row Add operation
        /// </summary>
        /// <param name="e">GridChangeEventArgs</param>
        protected virtual void OnRowAdded(GridChangedEventArgs e)
        {
            if (AllowUndoRedo && !UndoRedoManager.Performing)
            {
                // Row counterpart of the column-add gate: a change with r2 equal to 0 is not
                // recorded.
                if (e.r1 >= 0 && e.r2 > 0)
                {
                    UpdateRowSort();

                    object[] undoValues = new object[] { e.r1, e.r2, true };
                    object[] redoValues = new object[] { e.r1, e.r2, false };

                    Action<object[]> action = values =>
                    {
                        int r1 = Convert.ToInt32(values[0]);
                        int r2 = Convert.ToInt32(values[1]);
                        bool insert = Convert.ToBoolean(values[2]);

                        // The loop walks from r2 down to r1. Inserting appends a row and moves it
                        // to r1, giving r2-r1+1 new rows at r1. Removing deletes the highest index
                        // first, so rows not yet removed keep their indexes; for r1=3, r2=5 it
                        // removes 5, 4, 3.
                        for (int i = r2; i >= r1; i--)
                        {
                            if (insert)
                            {
                                Rows.Add().Move(r1);
                            }
                            else
                            {
                                RemoveItem(i);
                            }
                        }
                    };

                    ReversibleCommand command = ReversibleCommand.CreateCommand(action, action, undoValues, redoValues, ReversibleCommandTypeEnum.Layout, "Add Row", "Remove Row", "Operation Performed", "");
                    UndoRedoManager.Update(command);
                }
            }
        }

        /// <summary>
        /// Event Down to handle Row Remove operation
        /// </summary>
        /// <param name="e">GridChangeEventArgs</param>
        protected virtual void OnRowRemoved(GridChangedEventArgs e)
        {
            if (AllowUndoRedo && !UndoRedoManager.Performing)
            {
                if (e.r1 >= 0 && e.r2 > 0)
                {
                    UpdateRowSort();

                    // As with columns, only r1 is kept, so replay adds or removes one row at r1; a
                    // re-added row is blank because no row contents are saved.
                    object[] undoValues = new object[] { e.r1, false };
                    object[] redoValues = new object[] { e.r1, true };

                    Action<object[]> action = values =>
                    {
                        int r1 = Convert.ToInt32(values[0]);
                        bool insert = Convert.ToBoolean(values[1]);

                        if (insert)
                        {
                            Rows.Add().Move(r1);
                        }
                        else
                        {
                            RemoveItem(r1);
                        }
                    };

                    ReversibleCommand command = ReversibleCommand.CreateCommand(action, action, undoValues, redoValues, ReversibleCommandTypeEnum.Layout, "Remove Row", "Add Row", "Operation Performed", "");
                    UndoRedoManager.Update(command);
                }
            }
        }
        #endregion

        #region Capture Sort Operation
        /// <summary>
        /// Sort and filter overrides only call the base handler; no sort or filter command is
        /// recorded.
        /// </summary>
        protected override void OnBeforeSort(SortColEventArgs e)
        {
            base.OnBeforeSort(e);
        }
        protected override void OnAfterSort(SortColEventArgs e)
        {
            base.OnAfterSort(e);

        }
        #endregion

        #region Capture filter operation
        protected override void OnAfterFilter(EventArgs e)
        {
            base.OnAfterFilter(e);
        }
        #endregion

        protected override void OnValidateEdit(ValidateEditEventArgs e)
        {
            base.OnValidateEdit(e);

            string col = Cols[e.Col].Name;
            int ColIndx = Cols["RECORD_LOCKED"].Index;
            // When the edited column is the current sort column, this branch saves the row and
            // column indexes, old text, editor text, LINE_NUMBER and ID into the static Sort_*
            // fields and sets bSortSameCol. It writes no row copy here.
            Column sortColumn = Cols.Grid.SortColumn;
            if (sortColumn != null && sortColumn.Name == col)
            {
                string id = Convert.ToString(this[e.Row, "ID"]);
                string lineNumber= Convert.ToString(this[e.Row, "LINE_NUMBER"]);
                C1FlexGridX.Sort_OldVal = Convert.ToString(this[e.Row, e.Col]);
                Sort_Row = e.Row.ToString();
                Sort_Col = e.Col.ToString();
                Sort_NewVal = Editor.Text;
                Sort_LineNumber = lineNumber;
                Sort_ID = id;
                bSortSameCol = true;
            }
            else
            {
                // Edits to RECORD_LOCKED columns are never copied.
                if (col == "RECORD_LOCKED")
                {
                    return;
                }
                if (AllowUndoRedo && !UndoRedoManager.Performing)
                {
                    string valueAfterChange = "";
                    // With no active editor, the new value comes from clipboard text if the
                    // clipboard has any, else it stays empty. With an editor, carriage returns,
                    // line feeds and spaces are trimmed from both ends of its text.
                    if (Editor == null)
                    {
                        IDataObject iData = Clipboard.GetDataObject();
                        // Determine if the clipboard format is in Text
                        if (iData.GetDataPresent(DataFormats.Text))
                        {
                            valueAfterChange = (String)iData.GetData("Text", false);
                        }
                    }
                    else
                    {
                        valueAfterChange = Editor.Text.Trim('\r', '\n', ' ');
                    }
                    DataTable dt = (DataTable)DataSource;
                    // A cell whose current value is null gets no copy. An unchanged value,
                    // compared as strings, also returns early.
                    if (this[e.Row, e.Col] != null)
                    {
                        if (valueAfterChange == this[e.Row, e.Col].ToString())
                        {
                            return;
                        }
                        else
                        {
                            GetCopyOfSelectedRow(this[e.Row, "ID"].ToString(), this[e.Row, e.Col], col);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Requires DataSource to be a DataTable with an ID column. The cast, the lookup and the
        /// column write all sit inside the try.
        /// </summary>
        private void GetCopyOfSelectedRow(string ID, Object Value, string columnName)
        {
            try
            {
                DataTable dt = (DataTable)DataSource;
                DataTable dtClone = dt.Clone();
                // An empty ID, or an ID with no matching row, leaves beforeTxtChange holding its
                // previous table.
                if (ID != "")
                {
                    // Single quotes are doubled for the DataTable filter syntax, so an ID of A'1
                    // becomes the filter ID='A''1'. Only the first matching row is used.
                    var results = dt.Select("ID='" + ID.Replace("'", "''") + "'");
                    if (results.Count() > 0)
                    {
                        var cpyDataRow = results[0];
                        dtClone.Rows.Add(cpyDataRow.ItemArray);
                        // The copy gets the value the caller passed, which is the cell's value
                        // before the pending write, so the snapshot shows the row as it was.
                        dtClone.Rows[0][columnName] = Value;
                        C1FlexGridX.beforeTxtChange = dtClone;
                    }
                }
            }

            catch (Exception ex)
            {
                // Any failure is shown to the user as the full exception text in a message box
                // rather than passed to the caller.
                MessageBox.Show(ex.ToString());
            }
        }
        #region Code to track changes made to the cell
        /// <summary>
        ///  Sets cell data.
        /// </summary>
        /// <param name="row">Row Index</param>
        /// <param name="col">Col Index</param>
        /// <param name="value">Value</param>
        /// <returns></returns>
        public override bool SetData(int row, int col, object value)
        {
            // Stays null when undo is off or a replay is in progress; the write below still
            // happens, but nothing is recorded.
            ReversibleCommand command = null;
            if (AllowUndoRedo && !UndoRedoManager.Performing)
            {
                // Prepare undo and redo values
                object[] undoValues = new object[] { row, col, this[row, col], this.Rows[row]["LINE_NUMBER"], this.Rows[row]["ID"] };
                // Both arrays hold row, column, value, LINE_NUMBER and ID; only the value differs,
                // old in undoValues and new in redoValues. Reading Rows[row] by these names needs
                // LINE_NUMBER and ID columns.
                object[] redoValues = new object[] { row, col, value, this.Rows[row]["LINE_NUMBER"], this.Rows[row]["ID"] };

                // Edge case where old value is null and new value is empty string
                // Since in pull down value are saved as null , this think is neccessary
                // cases like this will not be considered as change
                if (value == null && this[row, col] == null)
                {
                    // Returns success without writing or recording, so a null written over a null
                    // cell is not an edit.
                    return true;
                }

                string newVal = Convert.ToString(redoValues[2]);

                // return back the SetData Method. There is no change the veals are same
                if (undoValues[2] != null && undoValues[2].Equals(newVal))
                {
                    return true;
                }

                Action<object[]> action = values =>
                {
                    // Replay calls the four-argument SetData overload, not this override, so undo
                    // and redo write directly without copying the row or recording again.
                    SetData(Convert.ToInt32(values[0]), Convert.ToInt32(values[1]), values[2], true);
                };
                // Unlike the drag handlers, this call passes redoValues before undoValues.
                command = ReversibleCommand.CreateCommand(action, action, redoValues, undoValues, ReversibleCommandTypeEnum.Value, "Edit Cell", "Edit Cell", "Operation Performed", "");
            }
            string columnName = Cols[col].Name;
            // The row copy is taken on every write to a row with a non-null ID, even when undo is
            // off, and always before the write, so it holds the old value.
            if (this[row, "ID"] != null)
            {
                GetCopyOfSelectedRow(this[row, "ID"].ToString(),this[row, col], columnName);
            }
            bool done = SetData(row, col, value, true);
            // The command is recorded only if the underlying write reports success.
            if (done && command != null)
            {
                UndoRedoManager.Update(command);
            }
            return done;
        }

        #endregion

        #region Undo/Redo
        /// <summary>
        /// Gets or set maximum number of saved operations which could be undo
        /// </summary>
        [Category("Undo-Redo")]
        [Description("Get or set maximum number of saved operations which could be undo")]
        public int MaximumUndoOperationCount
        {
            get
            {
                return _maximumUndoOperationCount;
            }
            set
            {
                // A changed limit reaches the manager only if one exists; otherwise the
                // AllowUndoRedo setter passes it in when it creates the manager.
                if (value != _maximumUndoOperationCount)
                {
                    _maximumUndoOperationCount = value;
                    if (UndoRedoManager != null)
                    {
                        UndoRedoManager.UndoRedoStackLimit = value;
                    }
                }
            }
        }

        /// <summary>
        ///  Gets or set if control should listen to undo redo commands
        /// </summary>
        [Category("Undo-Redo")]
        [Description("Get or set if control should listen to undo redo commands")]
        public bool AllowUndoRedo
        {
            get
            {
                return _allowUndoRedo;
            }
            set
            {
                if (_allowUndoRedo != value)
                {
                    _allowUndoRedo = value;
                    // Each switch to true builds a new manager, so any earlier history is dropped.
                    // The stack-update forwarding is attached before the row and column UserData
                    // are reset.
                    if (_allowUndoRedo)
                    {
                        UndoRedoManager = new UndoRedoManager(MaximumUndoOperationCount);
                        UndoRedoManager.UndoRedoStackUpdate += (s, a) =>
                        {
                            OnUndoRedoManagerUpdated(a);
                        };
                        InitializeOtherItemsForUndoRedo();
                    }
                    else
                    {
                        // Turning off keeps the manager object and resets it. The getter guards
                        // elsewhere then skip recording because AllowUndoRedo is false.
                        UndoRedoManager.Reset();
                    }
                }
            }
        }

        /// <summary>
        ///  Gets Undo Redo Controller
        /// </summary>
        [Category("Undo-Redo")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Gets Undo Redo Controller")]
        public UndoRedoManager UndoRedoManager { get; private set; }

        /// <summary>
        ///  Occurs when undo is performed
        /// </summary>
        [Category("Undo-Redo")]
        [Description("Occurs when undo is performed")]
        public event EventHandler UndoPerformed;

        /// <summary>
        ///  Occurs when redo is performed
        /// </summary>
        [Category("Undo-Redo")]
        [Description("Occurs when redo is performed")]
        public event EventHandler RedoPerformed;

        /// <summary>
        ///  Occurs when UndoRedoManager is updated
        /// </summary>
        [Category("Undo-Redo")]
        [Description("Occurs when UndoRedoManager is updated")]
        public event UndoRedoEventHandler UndoRedoManagerUpdated;

        /// <summary>
        /// Actual code to trigger undo. Do not call this method to perform undo
        /// </summary>
        public void PerformUndo()
        {
            // Does nothing when undo is off or the undo stack is empty; UndoPerformed fires only
            // after the manager has run its undo.
            if (AllowUndoRedo && UndoRedoManager.UndoStackCount > 0)
            {
                UndoRedoManager.Undo();
                OnUndoPerformed(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Actual code to trigger redo. Do not call this method to perform redo
        /// </summary>
        public void PerformRedo()
        {
            // Mirrors PerformUndo, checking RedoStackCount and raising RedoPerformed after a
            // successful call.
            if (AllowUndoRedo && UndoRedoManager.RedoStackCount > 0)
            {
                UndoRedoManager.Redo();
                OnRedoPerformed(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Executes Reversible command and updates the Undo Redo Manager about it
        /// </summary>
        /// <param name="command"></param>
        public void ExecuteCommand(ReversibleCommand command)
        {
            // Commands sent while undo is off or while Performing is true are dropped without
            // running.
            if (AllowUndoRedo && !UndoRedoManager.Performing)
            {
                UndoRedoManager.Execute(command);
            }
        }

        /// <summary>
        /// Fires on undo performed
        /// </summary>
        protected virtual void OnUndoPerformed(EventArgs e)
        {
            // These events are raised with a null sender, so handlers can't use sender to find the
            // grid.
            if (UndoPerformed != null)
            {
                UndoPerformed(null, e);
            }
        }

        /// <summary>
        /// Fires on redo performed
        /// </summary>
        protected virtual void OnRedoPerformed(EventArgs e)
        {
            if (RedoPerformed != null)
            {
                RedoPerformed(null, e);
            }
        }

        /// <summary>
        /// Fires on when Undo Redo Manager is updated
        /// </summary>
        /// <param name="e">UndoRedoEventArgs</param>
        protected virtual void OnUndoRedoManagerUpdated(UndoRedoEventArgs e)
        {
            if (UndoRedoManagerUpdated != null)
            {
                UndoRedoManagerUpdated(null, e);
            }
        }

        /// <summary>
        /// Runs when undo is turned on, so both order lists and every row's and column's UserData
        /// start fresh with the new manager.
        /// </summary>
        void InitializeOtherItemsForUndoRedo()
        {
            UpdateColSort();
            UpdateRowSort();
        }

        void UpdateRowSort()
        {
            currentRowOrder = new List<string>();

            // Walks every row in Rows, replacing its UserData with a new RowColUserData and adding
            // that object's ID to currentRowOrder in the order the rows appear.
            foreach (Row x in Rows)
            {
                x.UserData = new RowColUserData();
                currentRowOrder.Add((x.UserData as RowColUserData).ID);
            }
        }

        void UpdateColSort()
        {
            currentColOrder = new List<string>();

            // Column counterpart of UpdateRowSort; it runs before each recorded column add or
            // remove, so currentColOrder reflects the layout at that moment.
            foreach (Column x in Cols)
            {
                x.UserData = new RowColUserData();
                currentColOrder.Add((x.UserData as RowColUserData).ID);
            }
        }
        #endregion
    }
}
