using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.FlexGrid;
using Xunit;

namespace StandardOptionsLibrary.Tests
{
    // Each test works on its own .sotx table (the setting that names the current table points at it).
    public class StandardOptionsTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "stdopt_" + Guid.NewGuid().ToString("N"));
        readonly string table;
        readonly Timer answer = new Timer { Interval = 50 };
        string fileAnswer, fileFilter;

        public StandardOptionsTests()
        {
            Directory.CreateDirectory(dir);
            table = Path.Combine(dir, "StandardOptions.sotx");
            new Form1().SetCurrentStandardOptionTableName(table);
            // Message boxes are answered Yes; file dialogs get fileAnswer typed in and Open/Save pressed.
            answer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.Tag == null).ToList())
                {
                    f.Tag = "seen";
                    if (f.GetType().Name == "MessageBoxForm") f.DialogResult = DialogResult.Yes;
                    var dialog = f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Select(x => x.GetValue(f)).OfType<FileDialog>().FirstOrDefault();
                    if (dialog == null) continue;
                    fileFilter = dialog.Filter;
                    Field<ComboBox>(dialog, "fileNameComboBox", typeof(FileDialog)).Text = fileAnswer;
                    Field<Button>(dialog, "openSaveButton", typeof(FileDialog)).PerformClick();
                }
            };
            answer.Start();
        }

        public void Dispose()
        {
            answer.Stop();
            Directory.Delete(dir, true);
        }

        static T Field<T>(object o, string name, Type type = null) => (T)(type ?? o.GetType()).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        static List<StandardOptionSet> Options(params string[] codeDesc) => codeDesc.Select(c => new StandardOptionSet(c.Split('=')[0], c.Split('=')[1])).ToList();
        static string[] Rows(string file)
        {
            var t = new DataTable();
            t.ReadXml(file);
            return t.AsEnumerable().Select(r => r["PART_NUM"] + "/" + r["OPTION_CODE"] + "/" + r["OPTION_DESC"]).OrderBy(x => x).ToArray();
        }

        // Job 1: the Standard Option Data Table window: open, .sot import, Save As, tags, the two views, delete a row, Clear, Unload, Close saves.
        [Fact]
        public void DataTableWindow()
        {
            new Form1().AddOptions(new StandardOptionsTable { PartNumber = "P1" }, Options("C1=Red", "C2=Blue"));
            // Spec4 table: fields split on the character the code splits on (Form1.cs loadSpec4StandardOptions).
            string sot = Path.Combine(dir, "old.sot");
            File.WriteAllText(sot, "[SORT FORMAT]\nRow1=-pP7\uFFFD-mACM\uFFFD-TT1\uFFFD-CA1\uFFFD-CA2\uFFFD-DAlpha|Beta\nNumRows=1\n");
            var f = new Form1();
            try
            {
                f.Show();
                Application.DoEvents();
                var partView = Field<C1FlexGrid>(f, "c1FlexGridPartView");
                var optionView = Field<C1FlexGrid>(f, "c1FlexGridOptionsView");
                Func<DataTable> data = () => Field<DataTable>(f, "globalstandardOptionDataTable");
                Assert.Equal(2, data().Rows.Count);
                Assert.Single(partView.Rows.Cast<Row>(), r => r.IsNode);
                Assert.Equal("OPTION_CODE", optionView.Cols[1].Name);

                fileAnswer = sot;
                Field<Button>(f, "openFileButton").PerformClick();
                Assert.Equal(new[] { "P7/A1/Alpha", "P7/A2/Beta" }, data().AsEnumerable().Select(r => r["PART_NUM"] + "/" + r["OPTION_CODE"] + "/" + r["OPTION_DESC"]));
                fileAnswer = Path.Combine(dir, "copy");
                Field<Button>(f, "saveAsButton").PerformClick();
                Assert.Equal(Path.Combine(dir, "copy.sotx"), f.GetCurrentStandardOptionTableName());
                Assert.Equal(new[] { "P7/A1/Alpha", "P7/A2/Beta" }, Rows(Path.Combine(dir, "copy.sotx")));
                // LoadFromFile's dialog offers first the tables that it loads.
                fileAnswer = Path.Combine(dir, "copy.sotx");
                Assert.True(f.LoadFromFile(""));
                Assert.Equal("*.sotx", fileFilter.Split('|')[1]);
                Assert.Equal(new[] { "P7/A1/Alpha", "P7/A2/Beta" }, data().AsEnumerable().Select(r => r["PART_NUM"] + "/" + r["OPTION_CODE"] + "/" + r["OPTION_DESC"]));

                var tags = Field<CheckBox>(f, "tagDisplayCheckBox");
                tags.Checked = false; // the last Close kept its state in the settings
                typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tags, new object[] { EventArgs.Empty });
                Assert.True(partView.Cols["TAG1"].Visible && optionView.Cols["TAG5"].Visible);
                Field<CheckBox>(f, "checkBoxTreeView").Checked = false;
                Assert.DoesNotContain(partView.Rows.Cast<Row>(), r => r.IsNode);
                Field<TabControl>(f, "tabControl1").SelectedIndex = 1;
                Assert.False(Field<CheckBox>(f, "checkBoxTreeView").Enabled);

                f.ActiveControl = optionView;
                Field<ToolStripMenuItem>(f, "toolStripMenuItemDeleteRow").PerformClick();
                Assert.Equal(1, data().AsEnumerable().Count(r => r.RowState != DataRowState.Deleted));
                Field<Button>(f, "clearButton").PerformClick();
                Assert.Empty(Rows(Path.Combine(dir, "copy.sotx")));
                Field<Button>(f, "unloadtablebutton").PerformClick();
                Assert.Equal("", f.GetCurrentStandardOptionTableName());
                File.WriteAllText(sot, "[SORT FORMAT]\nRow1=-pP8\uFFFD-CB1\uFFFD-CB2\uFFFD-DOne\nNumRows=1\n"); // one description for two codes
                f.loadSpec4StandardOptions(sot);
                Assert.Equal(new[] { "P8/B1/One", "P8/B2/" }, data().AsEnumerable().Select(r => r["PART_NUM"] + "/" + r["OPTION_CODE"] + "/" + r["OPTION_DESC"]));

                f.SetCurrentStandardOptionTableName(table);
                f.GetStandardOptionTable().Rows.Add("P5", "", "", "", "", "", "", "", "Z", "Zed", 0);
                Field<Button>(f, "closeButton").PerformClick();
                Assert.Equal(new[] { "P5/Z/Zed" }, Rows(table));
            }
            finally { f.Close(); }
        }

        // The grid a user sees inside a FlexGrid, and a mouse click or key press on it.
        static DataGridView View(C1FlexGrid grid) => grid.Controls.OfType<DataGridView>().Single();
        static void Raise(Control c, string method, EventArgs e) => typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        static void Click(DataGridView v, int col, int row)
        {
            var r = v.GetCellDisplayRectangle(col, row, false);
            var at = new MouseEventArgs(MouseButtons.Left, 1, r.Left + r.Width / 2, r.Top + r.Height / 2, 0);
            Raise(v, "OnMouseDown", at);
            Raise(v, "OnMouseUp", at);
        }

        // Job 1b: a row picked by its header is shown picked (row header highlighted) and the Delete key takes it out; Close saves.
        [Fact]
        public void RowPickedByHeaderIsDeleted()
        {
            new Form1().AddOptions(new List<StandardOptionsTable> { new StandardOptionsTable { PartNumber = "P1", OptionCode = "C1", OptionDescription = "Red" },
                new StandardOptionsTable { PartNumber = "P2", OptionCode = "C2", OptionDescription = "Blue" }, new StandardOptionsTable { PartNumber = "P3", OptionCode = "C3", OptionDescription = "Green" } });
            var f = new Form1();
            try
            {
                f.Show();
                Field<TabControl>(f, "tabControl1").SelectedIndex = 1;
                Application.DoEvents();
                var grid = Field<C1FlexGrid>(f, "c1FlexGridOptionsView");
                string picked = (string)grid[2, "OPTION_CODE"];
                Click(View(grid), -1, 1);
                Assert.Equal(grid.Styles.Highlight.BackColor, grid.Styles.SelectedRowHeader.BackColor);
                Raise(View(grid), "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Field<Button>(f, "closeButton").PerformClick();
                Assert.Equal(new[] { "C1", "C2", "C3" }.Where(c => c != picked), Rows(table).Select(r => r.Split('/')[1]));
            }
            finally { f.Close(); }
        }

        // Job 1c: in the tree of parts the part number stands on its node row only, not again on each option under it.
        [Fact]
        public void PartTreeShowsPartOnNodeOnly()
        {
            new Form1().AddOptions(new StandardOptionsTable { PartNumber = "P1" }, Options("C1=Red", "C2=Blue"));
            var f = new Form1();
            try
            {
                f.Show();
                Application.DoEvents();
                var grid = Field<C1FlexGrid>(f, "c1FlexGridPartView");
                var v = View(grid);
                var bmp = new Bitmap(v.Width, v.Height);
                using (var g = Graphics.FromImage(bmp)) Raise(v, "OnPaint", new PaintEventArgs(g, v.ClientRectangle));
                Func<int, string, int> ink = (row, col) => // pixels other than the cell's background
                {
                    var r = v.GetCellDisplayRectangle(v.Columns[col].Index, row, false);
                    var px = (from x in Enumerable.Range(r.Left + 2, r.Width - 4) from y in Enumerable.Range(r.Top + 2, r.Height - 4) select bmp.GetPixel(x, y)).ToList();
                    var back = px.GroupBy(c => c).OrderByDescending(g => g.Count()).First().Key;
                    return px.Count(c => c != back);
                };
                Assert.True(grid.Rows[1].IsNode && !grid.Rows[2].IsNode);
                Assert.True(ink(0, "PART_NUM") > 0 && ink(1, "OPTION_CODE") > 0); // text on the node, and on the option
                Assert.Equal(0, ink(1, "PART_NUM")); // none where the part would repeat
            }
            finally { f.Close(); }
        }

        // Job 2: the calls 008 makes without the window: table and name, best match (part before GENERAL-APPLICATION), list by criteria, AddOptions.
        [Fact]
        public void DataCalls()
        {
            var f = new Form1();
            Assert.True(f.AddOptions(new StandardOptionsTable { PartNumber = "P1", EnterpriseCode = "ACM" }, Options("C1=Red", "C2=Blue")));
            Assert.True(f.AddOptions(new StandardOptionsTable { PartNumber = Form1.generalApplication }, Options("C1=Red", "C3=Green")));
            Assert.True(f.AddOptions(new List<StandardOptionsTable> { new StandardOptionsTable { PartNumber = "P2", CatalogCode = "CAT", OptionCode = "C3", OptionDescription = "Green" } }));
            Assert.Equal(table, f.GetCurrentStandardOptionTableName());
            DataTable t = f.GetStandardOptionTable();
            Assert.Equal(5, t.Rows.Count);

            Func<string, string[]> best = part => f.LookupByCriteria(new List<StandardOptionsTable>
            {
                new StandardOptionsTable { PartNumber = part, OptionCode = "C1", OptionDescription = "Red" },
                new StandardOptionsTable { PartNumber = part, OptionCode = "C3", OptionDescription = "Green" },
            }, t, "").Select(o => o.OptionCode).ToArray();
            Assert.Equal(new[] { "C1" }, best("P1"));
            Assert.Equal(new[] { "C3" }, best("P2"));
            Assert.Equal(new[] { "C1", "C3" }, best("P9"));
            Assert.Equal(new[] { "C1", "C2", "C3" }, f.LookupByCriteriaList("P*", SearchCriteria.PART_NUM, t).Select(o => o.Code).OrderBy(c => c));
            Assert.Equal(new[] { "C1", "C2" }, f.LookupByCriteriaList("ACM", SearchCriteria.ENT_CODE, t).Select(o => o.Code).OrderBy(c => c));
            Assert.True(f.LookupByCriteria(new StandardOptionsTable { PartNumber = "P1", EnterpriseCode = "ACM", OptionCode = "C2", OptionDescription = "Blue" }, t));
            Assert.True(f.LookupByCriteria("CAT", SearchCriteria.CAT_CODE, t));
            t.Rows.Add("P10*", "", "", "", "", "", "", "", "C1", "Red", 0); // a part family longer than P1
            Assert.Equal(new[] { "C1" }, best("P1"));
            Assert.True(f.AddOptionWithPart("ACM", "CAT", "P4", "C4", "Oak"));
            Assert.Equal("ACM/CAT", string.Join(";", f.GetStandardOptionTable().Select("PART_NUM = 'P4'").Select(r => r["ENT_CODE"] + "/" + r["CAT_CODE"])));
        }

        // Job 3: "Standard Option Information": options added with criteria (part and tag 1) on Apply.
        [Fact]
        public void CriteriaFormAppliesOptions()
        {
            var form = new CriteriaForm { StandardOptInformation = new StandardOptionData { PartNumber = "P3", Tag1 = "LOBBY", OptionsToAdd = Options("C4=Oak") } };
            var onShown = new Timer { Interval = 50 };
            onShown.Tick += (s, e) =>
            {
                if (!form.Visible) return;
                onShown.Stop();
                Field<RadioButton>(form, "radioButtonAddwCriteria").PerformClick();
                Field<CheckBox>(form, "checkBoxPartNumber").Checked = true;
                Field<CheckBox>(form, "checkBoxTag1").Checked = true;
                Field<Button>(form, "Apply").PerformClick();
            };
            onShown.Start();
            Assert.Equal(DialogResult.OK, form.ShowDialog());
            var t = new DataTable();
            t.ReadXml(table);
            Assert.Equal("P3/LOBBY/C4/Oak", string.Join(";", t.AsEnumerable().Select(r => r["PART_NUM"] + "/" + r["TAG1"] + "/" + r["OPTION_CODE"] + "/" + r["OPTION_DESC"])));
        }
    }
}
