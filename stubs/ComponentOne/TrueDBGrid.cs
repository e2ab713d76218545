// Replacement of the ComponentOne TrueDBGrid controls (C1TrueDBGrid, C1TrueDBDropdown), written from the parts' calls only.
// The grid shows its data source through a WinForms DataGridView bound to a DataView; edits go into the source after
// BeforeColUpdate (which may cancel them); a filter bar filters the view; a column given a dropdown shows and picks
// the dropdown's display values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.TrueDBGrid
{
    public enum MarqueeEnum { DottedCellBorder, SolidCellBorder, HighlightCell, HighlightRow, NoMarquee }
    public enum MultiSelectEnum { None, Simple, Extended }
    public enum RowSizingEnum { None, AllRows, IndividualRows }
    public enum LineStyleEnum { None, Single, Double, Raised, Inset }
    public enum SortDirEnum { None, Ascending, Descending }

    public class Style
    {
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Font Font { get; set; }
    }

    public class GridLines
    {
        public Color Color { get; set; }
        public LineStyleEnum Style { get; set; }
    }

    public class PrintInfo
    {
        public enum MeasurementDeviceEnum { Screen, Printer }
        public MeasurementDeviceEnum MeasurementDevice { get; set; }
        public string MeasurementPrinterName { get; set; }
    }

    public class PreviewInfo
    {
        public Point Location { get; set; }
        public Size Size { get; set; }
        public double ZoomFactor { get; set; } = 100;
    }

    public class C1DataColumn
    {
        readonly C1TrueDBGrid _grid;
        string _caption, _filter = "";
        C1TrueDBDropdown _dropDown;
        SortDirEnum _sort;
        internal C1DataColumn(C1TrueDBGrid grid, DataColumn dc) { _grid = grid; DataField = dc.ColumnName; _caption = dc.Caption; }
        internal DataGridViewColumn View;
        public string DataField { get; }
        public string Caption { get => _caption; set { _caption = value; View.HeaderText = value; } }
        public object Tag { get; set; }
        public object Value => _grid.ColumnValue(this);
        public object CellValue(int row) => _grid[row, DataField];
        public C1TrueDBDropdown DropDown { get => _dropDown; set { _dropDown = value; _grid.SetDropDown(this); } }
        public string FilterText { get => _filter; set { _filter = value ?? ""; _grid.ApplyFilter(); } }
        public SortDirEnum SortDirection
        {
            get => _sort;
            set { _sort = value; _grid.Sort(this, value); }
        }
    }

    public class C1DisplayColumn
    {
        readonly C1TrueDBGrid _grid;
        internal C1DisplayColumn(C1TrueDBGrid grid, C1DataColumn column) { _grid = grid; DataColumn = column; }
        public C1DataColumn DataColumn { get; }
        public string Name => DataColumn.Caption;
        public bool Visible { get => DataColumn.View.Visible; set { DataColumn.View.Visible = value; _grid.LayoutChanged(); } }
        public int Width { get => DataColumn.View.Width; set { DataColumn.View.Width = Math.Max(2, value); _grid.LayoutChanged(); } }
        public bool Locked { get => DataColumn.View.ReadOnly; set => DataColumn.View.ReadOnly = value; }
        public bool DropDownList { get; set; }
        public void AutoSize()
        {
            if (DataColumn.View.DataGridView != null) DataColumn.View.DataGridView.AutoResizeColumn(DataColumn.View.Index, DataGridViewAutoSizeColumnMode.AllCells);
            _grid.LayoutChanged();
        }
    }

    public class C1DataColumnCollection : IEnumerable
    {
        internal readonly List<C1DataColumn> List = new List<C1DataColumn>();
        public int Count => List.Count;
        public C1DataColumn this[int index] => List[index];
        public C1DataColumn this[string name] =>
            List.FirstOrDefault(c => string.Equals(c.DataField, name, StringComparison.OrdinalIgnoreCase))
            ?? List.FirstOrDefault(c => string.Equals(c.Caption, name, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException("No column named '" + name + "'.");
        public int IndexOf(C1DataColumn column) => List.IndexOf(column);
        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }

    public class C1DisplayColumnCollection : IEnumerable
    {
        internal readonly List<C1DisplayColumn> List = new List<C1DisplayColumn>();
        public int Count => List.Count;
        public C1DisplayColumn this[int index] => List[index];
        public C1DisplayColumn this[string name] =>
            List.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
            ?? List.FirstOrDefault(c => string.Equals(c.DataColumn.DataField, name, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException("No column named '" + name + "'.");
        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }

    public class SplitRows
    {
        readonly C1TrueDBGrid _grid;
        internal SplitRows(C1TrueDBGrid grid) { _grid = grid; }
        public int Count => _grid.RowCount;
    }

    public class Split
    {
        readonly C1TrueDBGrid _grid;
        internal Split(C1TrueDBGrid grid) { _grid = grid; Rows = new SplitRows(grid); }
        public C1DisplayColumnCollection DisplayColumns { get; } = new C1DisplayColumnCollection();
        public SplitRows Rows { get; }
        public int VerticalOffset
        {
            get => Math.Max(0, _grid.View.FirstDisplayedScrollingRowIndex);
            set { if (value >= 0 && value < _grid.View.RowCount) _grid.View.FirstDisplayedScrollingRowIndex = value; }
        }
        public int HorizontalOffset { get => _grid.View.HorizontalScrollingOffset; set => _grid.View.HorizontalScrollingOffset = value; }
    }

    public class SplitCollection
    {
        readonly Split _split;
        internal SplitCollection(Split split) { _split = split; }
        public Split this[int index] => index == 0 ? _split : throw new ArgumentOutOfRangeException(nameof(index));
    }

    public class SelectedRowCollection : IEnumerable
    {
        readonly C1TrueDBGrid _grid;
        internal readonly List<int> List = new List<int>();
        internal SelectedRowCollection(C1TrueDBGrid grid) { _grid = grid; }
        public int Count => List.Count;
        public int this[int index] => List[index];
        public int Add(int row) { List.Add(row); _grid.ShowSelection(); return List.Count - 1; }
        public void Clear() { List.Clear(); _grid.ShowSelection(); }
        public int IndexOf(int row) => List.IndexOf(row);
        public void RemoveAt(int index) { List.RemoveAt(index); _grid.ShowSelection(); }
        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }

    public class CancelEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }
    public class BeforeColUpdateEventArgs : CancelEventArgs
    {
        public BeforeColUpdateEventArgs(int colIndex, C1DisplayColumn column, object oldValue) { ColIndex = colIndex; Column = column; OldValue = oldValue; }
        public int ColIndex { get; }
        public C1DisplayColumn Column { get; }
        public object OldValue { get; }
    }
    public class RowColChangeEventArgs : EventArgs
    {
        public RowColChangeEventArgs(int lastRow, int lastCol) { LastRow = lastRow; LastCol = lastCol; }
        public int LastRow { get; }
        public int LastCol { get; }
    }
    public class FetchCellStyleEventArgs : EventArgs
    {
        public FetchCellStyleEventArgs(int row, int col, Style style) { Row = row; Col = col; CellStyle = style; }
        public int Row { get; }
        public int Col { get; }
        public Style CellStyle { get; }
    }
    public delegate void BeforeColUpdateEventHandler(object sender, BeforeColUpdateEventArgs e);
    public delegate void RowColChangeEventHandler(object sender, RowColChangeEventArgs e);
    public delegate void CancelEventHandler(object sender, CancelEventArgs e);
    public delegate void FetchCellStyleEventHandler(object sender, FetchCellStyleEventArgs e);

    public class C1TrueDBGrid : UserControl, ISupportInitialize
    {
        internal readonly DataGridView View;
        readonly Split _split;
        readonly Panel _filterBar = new Panel { Dock = DockStyle.Top, Height = 22, Visible = false };
        object _dataSource;
        DataView _dataView;
        int _syncing, _lastRow = -1, _lastCol = -1;
        C1DataColumn _editing; object _editValue, _before;
        bool _extendRight, _spring, _filterBarOn;
        MultiSelectEnum _multiSelect = MultiSelectEnum.Simple;

        public C1TrueDBGrid()
        {
            View = new DataGridView
            {
                Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersWidth = 22, BackgroundColor = SystemColors.Window, BorderStyle = BorderStyle.FixedSingle,
            };
            _split = new Split(this);
            Splits = new SplitCollection(_split);
            SelectedRows = new SelectedRowCollection(this);
            View.CellValidating += (s, e) =>
            {
                if (View.IsCurrentCellDirty && !IsPick(View.CurrentCell) && BeforeUpdate(e.ColumnIndex, e.FormattedValue, true)) View.CancelEdit();
            };
            View.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (View.IsCurrentCellDirty && IsPick(View.CurrentCell)) View.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            View.CellMouseDown += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) _before = View[e.ColumnIndex, e.RowIndex].Value; };
            View.CellBeginEdit += (s, e) => _before = View[e.ColumnIndex, e.RowIndex].Value;
            // A check box or list pick is in the source once made: a cancelled BeforeColUpdate puts the old value back.
            View.CellValueChanged += (s, e) =>
            {
                if (_syncing > 0 || e.RowIndex < 0 || e.ColumnIndex < 0 || !IsPick(View[e.ColumnIndex, e.RowIndex])) return;
                if (!BeforeUpdate(e.ColumnIndex, View[e.ColumnIndex, e.RowIndex].Value, false)) return;
                _syncing++;
                try { _dataView[e.RowIndex][Columns.List.First(c => c.View.Index == e.ColumnIndex).DataField] = _before ?? DBNull.Value; }
                finally { _syncing--; }
                View.InvalidateCell(e.ColumnIndex, e.RowIndex);
            };
            View.CellParsing += View_CellParsing;
            View.CellFormatting += View_CellFormatting;
            View.CurrentCellChanged += (s, e) =>
            {
                if (_syncing > 0 || View.CurrentCell == null) return;
                var a = new RowColChangeEventArgs(_lastRow, _lastCol);
                _lastRow = View.CurrentCell.RowIndex; _lastCol = View.CurrentCell.ColumnIndex;
                RowColChange?.Invoke(this, a);
            };
            View.SelectionChanged += (s, e) =>
            {
                if (_syncing > 0) return;
                var a = new CancelEventArgs();
                SelChange?.Invoke(this, a);
                // A cancelled change is undone once the view is done with it: the view may be taking its rows out (a rebind,
                // a filter, its disposal), and a row selected meanwhile would stay in its selection after leaving the grid.
                if (a.Cancel) { if (View.IsHandleCreated && !View.Disposing && !View.IsDisposed) View.BeginInvoke((Action)ShowSelection); }
                else { SelectedRows.List.Clear(); SelectedRows.List.AddRange(View.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i)); }
            };
            View.DataError += (s, e) => e.ThrowException = false;
            View.ColumnWidthChanged += (s, e) => PlaceFilterBoxes();
            View.Scroll += (s, e) => PlaceFilterBoxes();
            Controls.Add(View);
            Controls.Add(_filterBar);
            MarqueeStyle = MarqueeEnum.HighlightRow;
        }

        public C1DataColumnCollection Columns { get; } = new C1DataColumnCollection();
        public SplitCollection Splits { get; }
        public SelectedRowCollection SelectedRows { get; }
        public List<Image> Images { get; } = new List<Image>();
        public PreviewInfo PreviewInfo { get; } = new PreviewInfo();
        public PrintInfo PrintInfo { get; } = new PrintInfo();
        public string PropBag { get; set; }
        public string GroupByCaption { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        public bool AllowUpdate { get => !View.ReadOnly; set => View.ReadOnly = !value; }
        public bool AlternatingRows
        {
            get => !View.AlternatingRowsDefaultCellStyle.BackColor.IsEmpty;
            set => View.AlternatingRowsDefaultCellStyle.BackColor = value ? Color.FromArgb(235, 240, 248) : Color.Empty;
        }
        public bool FilterBar { get => _filterBarOn; set { _filterBarOn = _filterBar.Visible = value; BuildFilterBar(); } }
        public MarqueeEnum MarqueeStyle
        {
            get => View.SelectionMode == DataGridViewSelectionMode.FullRowSelect ? MarqueeEnum.HighlightRow : MarqueeEnum.HighlightCell;
            set => View.SelectionMode = value == MarqueeEnum.HighlightRow ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
        }
        public MultiSelectEnum MultiSelect { get => _multiSelect; set { _multiSelect = value; View.MultiSelect = value != MultiSelectEnum.None; } }
        public bool RecordSelectors { get => View.RowHeadersVisible; set => View.RowHeadersVisible = value; }
        public int RowHeight { get => View.RowTemplate.Height; set => View.RowTemplate.Height = value; }
        public bool SpringMode { get => _spring; set { _spring = value; LayoutChanged(); } }
        public bool ExtendRightColumn { get => _extendRight; set { _extendRight = value; LayoutChanged(); } }
        public int Row
        {
            get => View.CurrentCell?.RowIndex ?? -1;
            set
            {
                var col = View.CurrentCell?.ColumnIndex ?? View.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible)?.Index ?? -1;
                if (col >= 0 && value >= 0 && value < View.RowCount) View.CurrentCell = View[col, value];
            }
        }
        internal int RowCount => View.RowCount;
        static bool IsPick(DataGridViewCell cell) => cell is DataGridViewCheckBoxCell || cell is DataGridViewComboBoxCell;

        public event BeforeColUpdateEventHandler BeforeColUpdate;
        public event RowColChangeEventHandler RowColChange;
        public event CancelEventHandler SelChange;
        public event FetchCellStyleEventHandler FetchCellStyle;

        public object DataSource
        {
            get => _dataSource;
            set
            {
                _syncing++;
                try
                {
                    View.DataSource = null;
                    View.Columns.Clear();
                    Columns.List.Clear();
                    _split.DisplayColumns.List.Clear();
                    SelectedRows.List.Clear();
                    _dataSource = value;
                    _dataView = value as DataView ?? (value is DataTable t ? new DataView(t) : null);
                    if (_dataView != null)
                    {
                        foreach (DataColumn dc in _dataView.Table.Columns)
                        {
                            var col = new C1DataColumn(this, dc);
                            col.View = MakeViewColumn(col, dc.DataType == typeof(bool));
                            View.Columns.Add(col.View);
                            Columns.List.Add(col);
                            _split.DisplayColumns.List.Add(new C1DisplayColumn(this, col));
                        }
                        View.DataSource = _dataView;
                    }
                    _lastRow = _lastCol = -1;
                }
                finally { _syncing--; }
                BuildFilterBar();
                LayoutChanged();
            }
        }

        // Setting a cell edits it as the user does: the cell becomes current, then takes the value (a dropdown column
        // takes the value or its display text); BeforeColUpdate may cancel the edit.
        public object this[int row, int col]
        {
            get => _dataView[row][col];
            set
            {
                var c = Columns[col];
                var cell = View[c.View.Index, row];
                if (View.CurrentCell != cell) View.CurrentCell = cell;
                object v = c.DropDown != null ? Translate(c, value, false) : value;
                if (v == null || v is string s && s.Length == 0) v = DBNull.Value;
                else if (!(v is DBNull)) v = Convert.ChangeType(v, _dataView.Table.Columns[c.DataField].DataType, System.Globalization.CultureInfo.InvariantCulture);
                if (!IsPick(cell) && BeforeUpdate(cell.ColumnIndex, v, false)) return;
                _before = cell.Value;
                cell.Value = v;
            }
        }
        public object this[int row, string col] => _dataView[row][Columns[col].DataField];

        internal object ColumnValue(C1DataColumn col)
        {
            if (col == _editing) return _editValue;
            int row = Row;
            return row >= 0 && row < _dataView.Count ? _dataView[row][col.DataField] : DBNull.Value;
        }

        static DataGridViewColumn MakeViewColumn(C1DataColumn col, bool check)
        {
            var v = check ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
            v.DataPropertyName = col.DataField; v.Name = col.DataField; v.HeaderText = col.Caption;
            v.SortMode = DataGridViewColumnSortMode.Automatic;
            return v;
        }

        // Raises BeforeColUpdate with the edited value visible through Column.Value; true when cancelled.
        bool BeforeUpdate(int viewCol, object formatted, bool parse)
        {
            var col = Columns.List.First(c => c.View.Index == viewCol);
            object value = formatted;
            if (parse && col.DropDown != null) value = Translate(col, formatted, false);
            if (value is string s && s.Length == 0) value = DBNull.Value;
            var a = new BeforeColUpdateEventArgs(Columns.IndexOf(col), _split.DisplayColumns.List.First(d => d.DataColumn == col), ColumnValue(col));
            _editing = col; _editValue = value;
            try { BeforeColUpdate?.Invoke(this, a); }
            finally { _editing = null; _editValue = null; }
            return a.Cancel;
        }

        // Maps a value to the dropdown's display text (toDisplay) or a display text back to its value.
        static object Translate(C1DataColumn col, object v, bool toDisplay)
        {
            var dd = col.DropDown;
            var view = dd.ItemsView;
            if (view == null || string.IsNullOrEmpty(dd.ValueMember) || string.IsNullOrEmpty(dd.DisplayMember)) return v;
            string from = toDisplay ? dd.ValueMember : dd.DisplayMember, to = toDisplay ? dd.DisplayMember : dd.ValueMember;
            foreach (DataRowView r in view)
                if (Convert.ToString(r[from]) == Convert.ToString(v)) return r[to];
            return toDisplay ? (object)Convert.ToString(v) : v;
        }

        internal void SetDropDown(C1DataColumn col)
        {
            int index = col.View.Index;
            DataGridViewColumn v;
            if (col.DropDown?.ItemsView != null)
            {
                var combo = new DataGridViewComboBoxColumn { DataPropertyName = col.DataField, Name = col.DataField, HeaderText = col.Caption, DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton };
                foreach (DataRowView r in col.DropDown.ItemsView) combo.Items.Add(Convert.ToString(r[col.DropDown.DisplayMember]));
                v = combo;
            }
            else v = MakeViewColumn(col, false);
            v.Visible = col.View.Visible; v.Width = col.View.Width; v.ReadOnly = col.View.ReadOnly;
            _syncing++;
            try { View.Columns.RemoveAt(index); View.Columns.Insert(index, v); }
            finally { _syncing--; }
            col.View = v;
        }

        void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var col = Columns.List.FirstOrDefault(c => c.View.Index == e.ColumnIndex);
            if (col == null) return;
            if (col.DropDown != null && col.View is DataGridViewComboBoxColumn) { e.Value = Convert.ToString(Translate(col, e.Value, true)); e.FormattingApplied = true; }
            if (FetchCellStyle == null) return;
            var style = new Style();
            FetchCellStyle(this, new FetchCellStyleEventArgs(e.RowIndex, Columns.IndexOf(col), style));
            if (!style.ForeColor.IsEmpty) e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor = style.ForeColor;
            if (!style.BackColor.IsEmpty) e.CellStyle.BackColor = style.BackColor;
            if (style.Font != null) e.CellStyle.Font = style.Font;
        }

        void View_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            var col = Columns.List.FirstOrDefault(c => c.View.Index == e.ColumnIndex);
            if (col?.DropDown == null) return;
            var v = Translate(col, e.Value, false);
            var type = _dataView.Table.Columns[col.DataField].DataType;
            e.Value = v == null || v is DBNull ? DBNull.Value : Convert.ChangeType(v, type);
            e.ParsingApplied = true;
        }

        // Shows SelectedRows as the view's selected rows.
        internal void ShowSelection()
        {
            _syncing++;
            try
            {
                foreach (DataGridViewRow r in View.Rows) { bool sel = SelectedRows.List.Contains(r.Index); if (r.Selected != sel) r.Selected = sel; }
            }
            finally { _syncing--; }
        }

        internal void Sort(C1DataColumn col, SortDirEnum dir)
        {
            if (_dataView == null) return;
            _dataView.Sort = dir == SortDirEnum.None ? "" : "[" + col.DataField + "]" + (dir == SortDirEnum.Descending ? " DESC" : "");
        }

        internal void ApplyFilter()
        {
            if (_dataView == null) return;
            _dataView.RowFilter = string.Join(" AND ", Columns.List.Where(c => c.FilterText.Length > 0).Select(c =>
                "Convert([" + c.DataField + "], 'System.String') LIKE '%" + c.FilterText.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]") + "%'"));
            foreach (TextBox box in _filterBar.Controls) if (((C1DataColumn)box.Tag).FilterText != box.Text) box.Text = ((C1DataColumn)box.Tag).FilterText;
        }

        void BuildFilterBar()
        {
            _filterBar.Controls.Clear();
            if (!_filterBarOn) return;
            foreach (var col in Columns.List)
            {
                var box = new TextBox { Tag = col, Text = col.FilterText, BorderStyle = BorderStyle.FixedSingle };
                box.TextChanged += (s, e) => { if (col.FilterText != box.Text) col.FilterText = box.Text; };
                _filterBar.Controls.Add(box);
            }
            PlaceFilterBoxes();
        }

        void PlaceFilterBoxes()
        {
            foreach (TextBox box in _filterBar.Controls)
            {
                var v = ((C1DataColumn)box.Tag).View;
                var rect = v.DataGridView != null && v.Visible ? View.GetColumnDisplayRectangle(v.Index, false) : Rectangle.Empty;
                box.Visible = rect.Width > 0;
                if (box.Visible) box.SetBounds(View.Left + rect.Left, 0, rect.Width, _filterBar.Height);
            }
        }

        internal void LayoutChanged()
        {
            if ((_extendRight || _spring) && View.Columns.Count > 0)
            {
                var last = View.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).LastOrDefault();
                if (last != null)
                {
                    int others = View.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && c != last).Sum(c => c.Width);
                    int room = ClientSize.Width - others - (View.RowHeadersVisible ? View.RowHeadersWidth : 0) - SystemInformation.VerticalScrollBarWidth - 2;
                    if (room > last.Width) last.Width = room;
                }
            }
            PlaceFilterBoxes();
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); LayoutChanged(); }
        protected override void OnContextMenuStripChanged(EventArgs e) { base.OnContextMenuStripChanged(e); View.ContextMenuStrip = ContextMenuStrip; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    // The value list of a grid column: a hidden grid over its own data source, with the value and display members.
    public class C1TrueDBDropdown : C1TrueDBGrid
    {
        internal DataView ItemsView => DataSource as DataView ?? (DataSource as DataTable)?.DefaultView;
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public bool ValueTranslate { get; set; }
        public bool ColumnHeaders { get => View.ColumnHeadersVisible; set => View.ColumnHeadersVisible = value; }
        public C1DisplayColumnCollection DisplayColumns => Splits[0].DisplayColumns;
        public bool AllowColMove { get; set; }
        public bool AllowColSelect { get; set; }
        public RowSizingEnum AllowRowSizing { get; set; }
        public int ColumnCaptionHeight { get; set; }
        public int ColumnFooterHeight { get; set; }
        public bool FetchRowStyles { get; set; }
        public GridLines RowDivider { get; } = new GridLines();
        public Color RowSubDividerColor { get; set; }
        public bool ScrollTips { get; set; }
        public Style CaptionStyle { get; set; }
        public Style ColumnSelectorStyle { get; set; }
        public Style EvenRowStyle { get; set; }
        public Style FooterStyle { get; set; }
        public Style HeadingHotStyle { get; set; }
        public Style HeadingStyle { get; set; }
        public Style HighLightRowStyle { get; set; }
        public Style OddRowStyle { get; set; }
        public Style RecordSelectorStyle { get; set; }
        public Style RowSelectorStyle { get; set; }
        public Style Style { get; set; }
    }
}
