namespace PartPreview
{
    public class frmRotateBlock : System.Windows.Forms.Form
    {
        internal System.Windows.Forms.Button Button1;
        internal System.Windows.Forms.TextBox TextBox1;
        internal System.Windows.Forms.Label Label1;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is not null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private System.ComponentModel.IContainer components = null;

        public frmRotateBlock() : base()
        {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            Button1 = new System.Windows.Forms.Button();
            TextBox1 = new System.Windows.Forms.TextBox();
            Label1 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // Button1
            // 
            Button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            Button1.Location = new System.Drawing.Point(280, 12);
            Button1.Name = "Button1";
            Button1.Size = new System.Drawing.Size(75, 23);
            Button1.TabIndex = 1;
            Button1.Text = "Set";
            Button1.UseVisualStyleBackColor = true;
            // 
            // TextBox1
            // 
            TextBox1.Location = new System.Drawing.Point(72, 14);
            TextBox1.Name = "TextBox1";
            TextBox1.Size = new System.Drawing.Size(202, 20);
            TextBox1.TabIndex = 0;
            TextBox1.Text = "90";
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new System.Drawing.Point(16, 17);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(50, 13);
            Label1.TabIndex = 2;
            Label1.Text = "Rotation:";
            // 
            // frmRotateBlock
            // 
            AcceptButton = Button1;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(376, 51);
            Controls.Add(Label1);
            Controls.Add(TextBox1);
            Controls.Add(Button1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmRotateBlock";
            Text = "Rotate Block";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
