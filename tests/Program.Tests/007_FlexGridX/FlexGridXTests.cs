using System.Data;
using System.Linq;
using C1.Win.C1FlexGrid;
using Xunit;

namespace FlexGridX.Tests
{
    public class FlexGridXTests
    {
        // A grid whose header drags are made as the grid's mouse handling makes them.
        class Grid : C1FlexGridX
        {
            public void DragRow(int from, int to) { OnBeforeDragRow(new DragRowColEventArgs(from, to)); Rows[from].Move(to); }
            public void DragCol(int from, int to) { OnBeforeDragColumn(new DragRowColEventArgs(from, to)); Cols[from].Move(to); }
        }

        static Grid NewGrid()
        {
            var dt = new DataTable();
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("LINE_NUMBER", typeof(int));
            dt.Columns.Add("PART_NUM", typeof(string));
            for (int i = 1; i <= 3; i++) dt.Rows.Add(i, i, "P" + i);
            return new Grid { DataSource = dt, AllowUndoRedo = true };
        }

        // Job 6: cell edit, column add/remove, row add/remove, row and column drag: each undone and redone, events raised.
        [Fact]
        public void UndoRedoEachOperation()
        {
            var g = NewGrid();
            int undone = 0, redone = 0;
            g.UndoPerformed += (s, e) => undone++;
            g.RedoPerformed += (s, e) => redone++;
            void Check(System.Func<object> state, System.Action act)
            {
                object before = state();
                act();
                object after = state();
                Assert.NotEqual(before, after);
                g.PerformUndo();
                Assert.Equal(before, state());
                g.PerformRedo();
                Assert.Equal(after, state());
            }
            Check(() => g[1, "PART_NUM"], () => g[1, "PART_NUM"] = "X");
            Check(() => g.Cols.Count, () => g.Cols.Insert(2));
            Check(() => g.Cols.Count, () => g.Cols.Remove(2));
            Check(() => g.Rows.Count, () => g.Rows.Add());
            Check(() => g.Rows.Count, () => g.RemoveItem(g.Rows.Count - 1));
            Check(() => g[1, "ID"], () => g.DragRow(1, 3));
            Check(() => g.Cols[1].Name, () => g.DragCol(1, 3));
            Assert.Equal(7, undone);
            Assert.Equal(7, redone);
            Check(() => g.Cols.Count, () => g.Cols.Count += 3); // several columns added at once

            g.MaximumUndoOperationCount = 2;
            for (int i = 0; i < 4; i++) g[2, "PART_NUM"] = "V" + i;
            Assert.Equal(2, g.UndoRedoManager.UndoStackCount);
            g.PerformUndo(); g.PerformUndo(); g.PerformUndo();
            Assert.Equal("V1", g[2, "PART_NUM"]);
            System.Action<object[]> set = v => g[3, "PART_NUM"] = v[0];
            g.ExecuteCommand(ReversibleCommand.CreateCommand(set, set, new object[] { "N" }, new object[] { g[3, "PART_NUM"] }));
            g.PerformRedo(); // after a new command there is nothing left to redo
            Assert.Equal(new object[] { "V1", "N" }, new[] { g[2, "PART_NUM"], g[3, "PART_NUM"] });
        }

        // Removing an operation the stack does not hold leaves its count, and the next undo, as they were.
        [Fact]
        public void RemovingAnItemNotInTheStackKeepsItsCount()
        {
            var stack = new LeakingStack<string>();
            stack.Push("a");
            stack.RemoveListObject("b");
            Assert.Equal(1, stack.Count);
            Assert.Equal("a", stack.Pop());
        }

        // Job 7: the GridExtension helpers over rows, columns and cells.
        [Fact]
        public void GridExtensionHelpers()
        {
            var g = new C1FlexGrid();
            g.Rows.Count = 4; g.Cols.Count = 3;
            g.Cols[1].Name = "A"; g.Cols[2].Name = "B";
            g.ForEachNormalCell((r, c) => g[r, c] = r * 10 + c);
            Assert.Equal(31 + 32, (int)g[3, 1] + (int)g[3, 2]);
            int headers = 0, rowHeaders = 0, picked = 0;
            g.ForEachColumnHeader((r, c) => headers++);
            g.ForEachRowHeader((r, c) => rowHeaders++);
            g.ForEachCellWhere((r, c) => g[r, c] is int v && v % 2 == 0, (r, c) => picked++);
            Assert.Equal(new[] { 2, 3, 3 }, new[] { headers, rowHeaders, picked });
            Assert.Equal("B", ((Column)g.Cols.FirstOrDefault(c => ((Column)c).Name == "B")).Name);
            Assert.True(g.Cols.AnyWhere(c => ((Column)c).Name == "A") && g.Cols.Contains(g.Cols[2]) && g.Rows.Any());
            Assert.Equal(2, g.Rows.Where(r => r.Index >= 2).Count());
            Assert.Equal(3, g.Rows.LastOrDefault(r => true).Index);
            Assert.False(g.Rows.All(r => r.Index > 0));
            int width = ((Column)g.Cols[0]).Width; // sum the widths, starting from the first column
            g.Cols.Aggregate((a, b) => { width += ((Column)b).Width; return b; });
            Assert.Equal(g.Cols.Cast<Column>().Sum(c => c.Width), width);
        }
    }
}
