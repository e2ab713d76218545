/*
 * A small fixed dialog with a message label, two choice buttons and a Neither button. Each click
 * handler stores "1", "2" or "0" in Button_id and closes the form, and the caller reads Button_id
 * after the modal call returns. The controls are public so customMessageBox can set their texts
 * before showing the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace nordeTix {
    public class cuMessageBox : Form {
        public cuMessageBox() {
            InitializeComponent();
        }
        /// <summary>
        /// Starts at "0", so closing with the title-bar button gives the same result as Neither.
        /// </summary>
        public string Button_id = "0";
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.Button btn2;
        public System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.Button btn1;
        public System.Windows.Forms.Label lblMessage;

        private void btn2_Click(object sender, EventArgs e) {
            Button_id = "2";
            this.Close();
        }
        private void btn1_Click(object sender, EventArgs e) {
            Button_id = "1";
            this.Close();
        }
        private void btnCancel_Click(object sender, EventArgs e) {
            Button_id = "0";
            this.Close();
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.btn2 = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btn1 = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn2
            // 
            this.btn2.Location = new System.Drawing.Point(198, 81);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(180, 33);
            this.btn2.TabIndex = 7;
            this.btn2.Text = "2";
            this.btn2.UseVisualStyleBackColor = true;
            this.btn2.Click += new System.EventHandler(this.btn2_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(384, 81);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 33);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Neither";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btn1
            // 
            this.btn1.Location = new System.Drawing.Point(12, 81);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(180, 33);
            this.btn1.TabIndex = 5;
            this.btn1.Text = "1";
            this.btn1.UseVisualStyleBackColor = true;
            this.btn1.Click += new System.EventHandler(this.btn1_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(9, 7);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(50, 13);
            this.lblMessage.TabIndex = 9;
            this.lblMessage.Text = "Message";
            // 
            // cuMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 126);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btn1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "cuMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "cuMessageBox";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
