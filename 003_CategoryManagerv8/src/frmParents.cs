using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace CategoryManager.v8
{
    // Adds and removes the categories (MasterLayers_Parent) of the database open in frmAdmin.
    public class frmParents : Form
    {
        internal TextBox TextBox1;
        internal Button Button1;
        internal ListBox ListBox1;
        internal Button Button2;

        public frmParents()
        {
            TextBox1 = new TextBox { Name = "TextBox1", Location = new Point(12, 12), Size = new Size(179, 20) };
            Button1 = new Button { Name = "Button1", Text = "Add", Location = new Point(197, 10) };
            ListBox1 = new ListBox { Name = "ListBox1", Location = new Point(12, 40), Size = new Size(260, 173) };
            Button2 = new Button { Name = "Button2", Text = "Remove", Location = new Point(197, 222) };
            Button1.Click += Button1_Click;
            Button2.Click += Button2_Click;
            Load += (s, e) => LoadParents();
            Controls.AddRange(new Control[] { TextBox1, Button1, ListBox1, Button2 });
            ClientSize = new Size(284, 256);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Categories";
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            if (TextBox1.Text != "" && frmAdmin.sql.SQLExecute("INSERT INTO MasterLayers_Parent (Parent_Name) VALUES (@p0);", TextBox1.Text))
            {
                TextBox1.Text = "";
                LoadParents();
            }
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            if (ListBox1.SelectedValue != null && Interaction.MsgBox("Are you sure you want to remove this category?", MsgBoxStyle.YesNo) == MsgBoxResult.Yes)
            {
                frmAdmin.sql.SQLExecute("DELETE FROM MasterLayers_Parent WHERE id=@p0;", ListBox1.SelectedValue);
                LoadParents();
            }
        }

        private void LoadParents()
        {
            var dt = frmAdmin.sql.SQLQueryDT("SELECT * FROM MasterLayers_Parent ORDER BY Parent_Name ASC;");
            ListBox1.DisplayMember = "Parent_Name";
            ListBox1.ValueMember = "id";
            ListBox1.DataSource = dt;
        }
    }
}
