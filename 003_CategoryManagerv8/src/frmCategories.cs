/*
 * Edits the subcategories stored in MasterLayers_Categories under a parent row chosen from
 * MasterLayers_Parent. When the form loads, LoadParents binds the combo box to the parent rows,
 * and each selection change calls LoadCategories, which queries that parent's children and binds
 * them to the list box. Add inserts the text box value under the selected parent and then reloads
 * the list. Remove, the context menu item and the Delete key all go through Button2's click, which
 * asks for confirmation, deletes the selected row and reloads. All database access goes through
 * frmAdmin.sql, and each value placed into SQL text passes through QuoteLiteral first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace CategoryManager.v8
{
    [DesignerGenerated()]
    public class frmCategories : Form
    {
        /// <summary>
        /// Each control field is reached only through its property below; setters for controls with
        /// handlers move the event subscription from the old instance to the new one.
        /// </summary>
        [AccessedThroughProperty("Button1")]
        private Button _Button1;
        [AccessedThroughProperty("TextBox1")]
        private TextBox _TextBox1;
        [AccessedThroughProperty("ListBox1")]
        private ListBox _ListBox1;
        [AccessedThroughProperty("Button2")]
        private Button _Button2;
        [AccessedThroughProperty("ContextMenuStrip1")]
        private ContextMenuStrip _ContextMenuStrip1;
        [AccessedThroughProperty("RemoveToolStripMenuItem")]
        private ToolStripMenuItem _RemoveToolStripMenuItem;
        [AccessedThroughProperty("ComboBox1")]
        private ComboBox _ComboBox1;
        [AccessedThroughProperty("Label1")]
        private Label _Label1;
        [AccessedThroughProperty("Label2")]
        private Label _Label2;
        [AccessedThroughProperty("Label3")]
        private Label _Label3;

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes base.Dispose run even if disposing the component container
            // throws.
            try
            {
                if (disposing && components is not null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Button1 = new Button();
            TextBox1 = new TextBox();
            ListBox1 = new ListBox();
            ContextMenuStrip1 = new ContextMenuStrip(components);
            RemoveToolStripMenuItem = new ToolStripMenuItem();
            Button2 = new Button();
            ComboBox1 = new ComboBox();
            Label1 = new Label();
            Label2 = new Label();
            Label3 = new Label();
            ContextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // Button1
            // 
            Button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Button1.Location = new Point(172, 323);
            Button1.Name = "Button1";
            Button1.Size = new Size(75, 23);
            Button1.TabIndex = 0;
            Button1.Text = "Add";
            Button1.UseVisualStyleBackColor = true;
            // 
            // TextBox1
            // 
            TextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TextBox1.BorderStyle = BorderStyle.FixedSingle;
            TextBox1.Location = new Point(12, 297);
            TextBox1.Name = "TextBox1";
            TextBox1.Size = new Size(235, 20);
            TextBox1.TabIndex = 1;
            // 
            // ListBox1
            // 
            ListBox1.ContextMenuStrip = ContextMenuStrip1;
            ListBox1.FormattingEnabled = true;
            ListBox1.IntegralHeight = false;
            ListBox1.Location = new Point(12, 64);
            ListBox1.Name = "ListBox1";
            ListBox1.Size = new Size(235, 214);
            ListBox1.TabIndex = 2;
            // 
            // ContextMenuStrip1
            // 
            ContextMenuStrip1.Items.AddRange(new ToolStripItem[] { RemoveToolStripMenuItem });
            ContextMenuStrip1.Name = "ContextMenuStrip1";
            ContextMenuStrip1.Size = new Size(118, 26);
            // 
            // RemoveToolStripMenuItem
            // 
            RemoveToolStripMenuItem.Name = "RemoveToolStripMenuItem";
            RemoveToolStripMenuItem.Size = new Size(117, 22);
            RemoveToolStripMenuItem.Text = "Remove";
            // 
            // Button2
            // 
            Button2.Location = new Point(91, 323);
            Button2.Name = "Button2";
            Button2.Size = new Size(75, 23);
            Button2.TabIndex = 4;
            Button2.Text = "Remove";
            Button2.UseVisualStyleBackColor = true;
            // 
            // ComboBox1
            // 
            ComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBox1.FormattingEnabled = true;
            ComboBox1.Location = new Point(12, 24);
            ComboBox1.Name = "ComboBox1";
            ComboBox1.Size = new Size(235, 21);
            ComboBox1.TabIndex = 5;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new Point(9, 8);
            Label1.Name = "Label1";
            Label1.Size = new Size(52, 13);
            Label1.TabIndex = 6;
            Label1.Text = "Category:";
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new Point(9, 48);
            Label2.Name = "Label2";
            Label2.Size = new Size(78, 13);
            Label2.TabIndex = 7;
            Label2.Text = "Subcategories:";
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.Location = new Point(9, 281);
            Label3.Name = "Label3";
            Label3.Size = new Size(70, 13);
            Label3.TabIndex = 8;
            Label3.Text = "Subcategory:";
            // 
            // frmCategories
            // 
            AcceptButton = Button1;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(259, 356);
            Controls.Add(Label3);
            Controls.Add(Label2);
            Controls.Add(Label1);
            Controls.Add(ComboBox1);
            Controls.Add(Button2);
            Controls.Add(ListBox1);
            Controls.Add(TextBox1);
            Controls.Add(Button1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmCategories";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Subcategories";
            ContextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual Button Button1
        {
            get
            {
                return _Button1;
            }

            // Synchronized locks on the form instance for the duration of the setter, so two
            // assignments cannot interleave their unsubscribe and subscribe steps.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A fresh delegate still unsubscribes the earlier one, because delegates compare
                // equal when they share target and method.
                EventHandler value1 = new(Button1_Click);
                var argButton = _Button1;
                if (argButton is not null)
                    argButton.Click -= value1;
                _Button1 = value;
                argButton = _Button1;
                if (argButton is not null)
                    argButton.Click += value1;
            }
        }

        internal virtual TextBox TextBox1
        {
            get
            {
                return _TextBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TextBox1 = value;
            }
        }

        internal virtual ListBox ListBox1
        {
            get
            {
                return _ListBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.Windows.Forms.KeyEventHandler value1 = new(ListBox1_KeyDown);
                var argListBox = _ListBox1;
                if (argListBox is not null)
                    argListBox.KeyDown -= value1;
                _ListBox1 = value;
                argListBox = _ListBox1;
                if (argListBox is not null)
                    argListBox.KeyDown += value1;
            }
        }

        internal virtual Button Button2
        {
            get
            {
                return _Button2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new(Button2_Click);
                var argButton = _Button2;
                if (argButton is not null)
                    argButton.Click -= value1;
                _Button2 = value;
                argButton = _Button2;
                if (argButton is not null)
                    argButton.Click += value1;
            }
        }

        internal virtual ContextMenuStrip ContextMenuStrip1
        {
            get
            {
                return _ContextMenuStrip1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ContextMenuStrip1 = value;
            }
        }

        internal virtual ToolStripMenuItem RemoveToolStripMenuItem
        {
            get
            {
                return _RemoveToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new(RemoveToolStripMenuItem_Click);
                var argRemoveToolStripMenuItem = _RemoveToolStripMenuItem;
                if (argRemoveToolStripMenuItem is not null)
                    argRemoveToolStripMenuItem.Click -= value1;
                _RemoveToolStripMenuItem = value;
                argRemoveToolStripMenuItem = _RemoveToolStripMenuItem;
                if (argRemoveToolStripMenuItem is not null)
                    argRemoveToolStripMenuItem.Click += value1;
            }
        }

        internal virtual ComboBox ComboBox1
        {
            get
            {
                return _ComboBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new(ComboBox1_SelectedIndexChanged);
                var argComboBox = _ComboBox1;
                if (argComboBox is not null)
                    argComboBox.SelectedIndexChanged -= value1;
                _ComboBox1 = value;
                argComboBox = _ComboBox1;
                if (argComboBox is not null)
                    argComboBox.SelectedIndexChanged += value1;
            }
        }

        internal virtual Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        internal virtual Label Label2
        {
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        internal virtual Label Label3
        {
            get
            {
                return _Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        public frmCategories()
        {
            // Load is wired by hand rather than through a property, so LoadParents runs when the
            // form is first shown, after InitializeComponent has created the combo box.
            Load += frmCategories_Load;
            InitializeComponent();
        }

        private void frmCategories_Load(object sender, EventArgs e)
        {
            LoadParents();
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            // CompareString treats null as an empty string, so both are rejected, while
            // whitespace-only text still passes; SelectedValue is null when no parent is selected,
            // for example when the parent table is empty.
            if (Operators.CompareString(TextBox1.Text, "", false) != 0 && ComboBox1.SelectedValue is not null)
            {
                // SQLExecute's boolean result gates the clear and reload, so on failure the typed
                // text stays in the box for another attempt.
                if (frmAdmin.sql.SQLExecute(string.Format("INSERT INTO MasterLayers_Categories (Parent_id,Cat_Name) VALUES ('{0}','{1}');", QuoteLiteral(ComboBox1.SelectedValue.ToString()), QuoteLiteral(TextBox1.Text))))
                {
                    TextBox1.Text = "";
                    // Reloading rather than appending puts the new row in its sorted position by
                    // Cat_Name.
                    LoadCategories(ComboBox1.SelectedValue.ToString());
                }
            }
        }

        private void LoadCategories(string id)
        {
            var dt = frmAdmin.sql.SQLQueryDT(string.Format("SELECT * FROM MasterLayers_Categories WHERE Parent_id='{0}' ORDER BY Cat_Name ASC;", QuoteLiteral(id)));
            // Setting DisplayMember and ValueMember before DataSource means the binding uses these
            // columns from its first item.
            ListBox1.DisplayMember = "Cat_Name";
            ListBox1.ValueMember = "Cat_id";
            ListBox1.DataSource = dt;
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            // Answering No leaves the database and the list unchanged.
            if (Interaction.MsgBox("Are you sure you want to remove this category?", MsgBoxStyle.YesNo) == MsgBoxResult.Yes)
            {
                // Convert.ToString turns a null SelectedValue into an empty string, so with
                // nothing selected the filter becomes Cat_id=''; the result of SQLExecute is not
                // checked, and the reload runs either way.
                frmAdmin.sql.SQLExecute("DELETE FROM MasterLayers_Categories WHERE Cat_id='" + QuoteLiteral(Convert.ToString(ListBox1.SelectedValue)) + "';");
                LoadCategories(ComboBox1.SelectedValue.ToString());
            }
        }

        private static string QuoteLiteral(string value)
        {
            // Null becomes empty, and every single quote is doubled, so Bob's becomes Bob''s,
            // which inside the surrounding '{0}' reads as the literal Bob's.
            return (value ?? "").Replace("'", "''");
        }

        private void RemoveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Routing through Button2 keeps the confirmation and the delete in one handler for all
            // three triggers.
            Button2.PerformClick();
        }

        private void ListBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Delete is intercepted; other keys keep the list box's default handling.
            if (e.KeyCode == Keys.Delete)
                Button2.PerformClick();
        }

        private void LoadParents()
        {
            var dt = frmAdmin.sql.SQLQueryDT("SELECT * FROM MasterLayers_Parent ORDER BY Parent_Name ASC;");
            ComboBox1.DisplayMember = "Parent_Name";
            // The id column becomes SelectedValue, which the combo box handler passes to
            // LoadCategories as the Parent_id filter.
            ComboBox1.ValueMember = "id";
            ComboBox1.DataSource = dt;
        }

        private void ComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every change of selected index, so the subcategory list always matches the
            // parent shown in the combo box.
            LoadCategories(ComboBox1.SelectedValue.ToString());
        }
    }
}
