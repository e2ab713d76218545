using System.Windows.Forms;
using System.Drawing;
using prideRa.Properties;

namespace prideRa
{
    partial class psUnZipFilesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private FolderBrowserDialog fldrBrwsrDlg;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btnCancel = new Button();
            btnCifDestinationFolder = new Button();
            lblZip = new Label();
            fldrBrwsrDlg = new FolderBrowserDialog();
            lblDrawing = new Label();
            grpBxItemsToUnZip = new GroupBox();
            pnlDis = new Panel();
            lstBxDisFiles = new ListBox();
            lblDisFiles = new Label();
            btnDisDestinationFolder = new Button();
            pnlDwg = new Panel();
            lstBxDwgFiles = new ListBox();
            btnDwgDestinationFolder = new Button();
            pnlSot = new Panel();
            lstBxSotFiles = new ListBox();
            lblSotFiles = new Label();
            btnSotDestinationFolder = new Button();
            pnlCif = new Panel();
            lstBxCifFiles = new ListBox();
            lblCifFiles = new Label();
            pnlPrj = new Panel();
            lstBxPrjFolders = new ListBox();
            lblPrjFolders = new Label();
            btnPrjDestinationFolder = new Button();
            pnlSif = new Panel();
            lstBxSifFiles = new ListBox();
            lblSifFiles = new Label();
            btnSifDestinationFolder = new Button();
            lblZipFileName = new Label();
            grphbtnApply = new Button();
            grpBxItemsToUnZip.SuspendLayout();
            pnlDis.SuspendLayout();
            pnlDwg.SuspendLayout();
            pnlSot.SuspendLayout();
            pnlCif.SuspendLayout();
            pnlPrj.SuspendLayout();
            pnlSif.SuspendLayout();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Image = Resources.Cancel;
            btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            btnCancel.Location = new Point(15, 673);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(86, 40);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Cancel";
            btnCancel.TextAlign = ContentAlignment.MiddleRight;
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnCifDestinationFolder
            // 
            btnCifDestinationFolder.Anchor = AnchorStyles.Right;
            btnCifDestinationFolder.Location = new Point(312, 2);
            btnCifDestinationFolder.Margin = new Padding(0);
            btnCifDestinationFolder.Name = "btnCifDestinationFolder";
            btnCifDestinationFolder.Size = new Size(150, 21);
            btnCifDestinationFolder.TabIndex = 2;
            btnCifDestinationFolder.Text = "Change Destination Folder";
            btnCifDestinationFolder.UseVisualStyleBackColor = true;
            btnCifDestinationFolder.Click += btnCifDestinationFolder_Click;
            // 
            // lblZip
            // 
            lblZip.AutoSize = true;
            lblZip.Location = new Point(12, 4);
            lblZip.Name = "lblZip";
            lblZip.Size = new Size(67, 13);
            lblZip.TabIndex = 43;
            lblZip.Text = "Zip file name";
            // 
            // lblDrawing
            // 
            lblDrawing.Anchor = AnchorStyles.Left;
            lblDrawing.AutoSize = true;
            lblDrawing.Location = new Point(3, 6);
            lblDrawing.Name = "lblDrawing";
            lblDrawing.Size = new Size(46, 13);
            lblDrawing.TabIndex = 44;
            lblDrawing.Text = "Drawing";
            // 
            // grpBxItemsToUnZip
            // 
            grpBxItemsToUnZip.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpBxItemsToUnZip.Controls.Add(pnlDis);
            grpBxItemsToUnZip.Controls.Add(pnlDwg);
            grpBxItemsToUnZip.Controls.Add(pnlSot);
            grpBxItemsToUnZip.Controls.Add(pnlCif);
            grpBxItemsToUnZip.Controls.Add(pnlPrj);
            grpBxItemsToUnZip.Controls.Add(pnlSif);
            grpBxItemsToUnZip.Location = new Point(15, 40);
            grpBxItemsToUnZip.Name = "grpBxItemsToUnZip";
            grpBxItemsToUnZip.Size = new Size(474, 632);
            grpBxItemsToUnZip.TabIndex = 45;
            grpBxItemsToUnZip.TabStop = false;
            grpBxItemsToUnZip.Text = "Items in package to UnZip";
            // 
            // pnlDis
            // 
            pnlDis.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pnlDis.Controls.Add(lstBxDisFiles);
            pnlDis.Controls.Add(lblDisFiles);
            pnlDis.Controls.Add(btnDisDestinationFolder);
            pnlDis.Enabled = false;
            pnlDis.Location = new Point(6, 519);
            pnlDis.Name = "pnlDis";
            pnlDis.Size = new Size(465, 107);
            pnlDis.TabIndex = 68;
            // 
            // lstBxDisFiles
            // 
            lstBxDisFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstBxDisFiles.FormattingEnabled = true;
            lstBxDisFiles.Location = new Point(3, 22);
            lstBxDisFiles.Name = "lstBxDisFiles";
            lstBxDisFiles.SelectionMode = SelectionMode.MultiExtended;
            lstBxDisFiles.Size = new Size(459, 82);
            lstBxDisFiles.Sorted = true;
            lstBxDisFiles.TabIndex = 62;
            // 
            // lblDisFiles
            // 
            lblDisFiles.Anchor = AnchorStyles.Left;
            lblDisFiles.AutoSize = true;
            lblDisFiles.Location = new Point(0, 6);
            lblDisFiles.Name = "lblDisFiles";
            lblDisFiles.Size = new Size(100, 13);
            lblDisFiles.TabIndex = 67;
            lblDisFiles.Text = "Discount Table files";
            lblDisFiles.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnDisDestinationFolder
            // 
            btnDisDestinationFolder.Anchor = AnchorStyles.Right;
            btnDisDestinationFolder.Location = new Point(312, 2);
            btnDisDestinationFolder.Margin = new Padding(0);
            btnDisDestinationFolder.Name = "btnDisDestinationFolder";
            btnDisDestinationFolder.Size = new Size(150, 21);
            btnDisDestinationFolder.TabIndex = 56;
            btnDisDestinationFolder.Text = "Change Destination Folder";
            btnDisDestinationFolder.UseVisualStyleBackColor = true;
            btnDisDestinationFolder.Click += btnDisDestinationFolder_Click;
            // 
            // pnlDwg
            // 
            pnlDwg.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pnlDwg.Controls.Add(lstBxDwgFiles);
            pnlDwg.Controls.Add(btnDwgDestinationFolder);
            pnlDwg.Controls.Add(lblDrawing);
            pnlDwg.Location = new Point(6, 15);
            pnlDwg.Name = "pnlDwg";
            pnlDwg.Size = new Size(465, 46);
            pnlDwg.TabIndex = 77;
            // 
            // lstBxDwgFiles
            // 
            lstBxDwgFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstBxDwgFiles.FormattingEnabled = true;
            lstBxDwgFiles.Location = new Point(3, 22);
            lstBxDwgFiles.Name = "lstBxDwgFiles";
            lstBxDwgFiles.SelectionMode = SelectionMode.None;
            lstBxDwgFiles.Size = new Size(459, 17);
            lstBxDwgFiles.Sorted = true;
            lstBxDwgFiles.TabIndex = 60;
            // 
            // btnDwgDestinationFolder
            // 
            btnDwgDestinationFolder.Anchor = AnchorStyles.Right;
            btnDwgDestinationFolder.Location = new Point(312, 2);
            btnDwgDestinationFolder.Margin = new Padding(0);
            btnDwgDestinationFolder.Name = "btnDwgDestinationFolder";
            btnDwgDestinationFolder.Size = new Size(150, 21);
            btnDwgDestinationFolder.TabIndex = 59;
            btnDwgDestinationFolder.Text = "Change Destination Folder";
            btnDwgDestinationFolder.UseVisualStyleBackColor = true;
            btnDwgDestinationFolder.Click += btnDwgDestinationFolder_Click;
            // 
            // pnlSot
            // 
            pnlSot.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pnlSot.Controls.Add(lstBxSotFiles);
            pnlSot.Controls.Add(lblSotFiles);
            pnlSot.Controls.Add(btnSotDestinationFolder);
            pnlSot.Enabled = false;
            pnlSot.Location = new Point(6, 406);
            pnlSot.Name = "pnlSot";
            pnlSot.Size = new Size(465, 107);
            pnlSot.TabIndex = 70;
            // 
            // lstBxSotFiles
            // 
            lstBxSotFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstBxSotFiles.FormattingEnabled = true;
            lstBxSotFiles.Location = new Point(3, 22);
            lstBxSotFiles.Name = "lstBxSotFiles";
            lstBxSotFiles.SelectionMode = SelectionMode.MultiExtended;
            lstBxSotFiles.Size = new Size(459, 82);
            lstBxSotFiles.Sorted = true;
            lstBxSotFiles.TabIndex = 61;
            // 
            // lblSotFiles
            // 
            lblSotFiles.Anchor = AnchorStyles.Left;
            lblSotFiles.AutoSize = true;
            lblSotFiles.Location = new Point(0, 6);
            lblSotFiles.Name = "lblSotFiles";
            lblSotFiles.Size = new Size(105, 13);
            lblSotFiles.TabIndex = 66;
            lblSotFiles.Text = "Standard Option files";
            lblSotFiles.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnSotDestinationFolder
            // 
            btnSotDestinationFolder.Anchor = AnchorStyles.Right;
            btnSotDestinationFolder.Location = new Point(312, 2);
            btnSotDestinationFolder.Margin = new Padding(0);
            btnSotDestinationFolder.Name = "btnSotDestinationFolder";
            btnSotDestinationFolder.Size = new Size(150, 21);
            btnSotDestinationFolder.TabIndex = 53;
            btnSotDestinationFolder.Text = "Change Destination Folder";
            btnSotDestinationFolder.UseVisualStyleBackColor = true;
            btnSotDestinationFolder.Click += btnSotDestinationFolder_Click;
            // 
            // pnlCif
            // 
            pnlCif.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pnlCif.Controls.Add(lstBxCifFiles);
            pnlCif.Controls.Add(lblCifFiles);
            pnlCif.Controls.Add(btnCifDestinationFolder);
            pnlCif.Enabled = false;
            pnlCif.Location = new Point(6, 180);
            pnlCif.Name = "pnlCif";
            pnlCif.Size = new Size(465, 107);
            pnlCif.TabIndex = 74;
            // 
            // lstBxCifFiles
            // 
            lstBxCifFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstBxCifFiles.FormattingEnabled = true;
            lstBxCifFiles.Location = new Point(3, 22);
            lstBxCifFiles.Name = "lstBxCifFiles";
            lstBxCifFiles.SelectionMode = SelectionMode.MultiExtended;
            lstBxCifFiles.Size = new Size(459, 82);
            lstBxCifFiles.Sorted = true;
            lstBxCifFiles.TabIndex = 59;
            // 
            // lblCifFiles
            // 
            lblCifFiles.Anchor = AnchorStyles.Left;
            lblCifFiles.AutoSize = true;
            lblCifFiles.Location = new Point(0, 6);
            lblCifFiles.Name = "lblCifFiles";
            lblCifFiles.Size = new Size(140, 13);
            lblCifFiles.TabIndex = 64;
            lblCifFiles.Text = "ProjectSpec ProjectInfo files";
            lblCifFiles.TextAlign = ContentAlignment.TopCenter;
            // 
            // pnlPrj
            // 
            pnlPrj.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pnlPrj.Controls.Add(lstBxPrjFolders);
            pnlPrj.Controls.Add(lblPrjFolders);
            pnlPrj.Controls.Add(btnPrjDestinationFolder);
            pnlPrj.Enabled = false;
            pnlPrj.Location = new Point(6, 293);
            pnlPrj.Name = "pnlPrj";
            pnlPrj.Size = new Size(465, 107);
            pnlPrj.TabIndex = 72;
            // 
            // lstBxPrjFolders
            // 
            lstBxPrjFolders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstBxPrjFolders.FormattingEnabled = true;
            lstBxPrjFolders.Location = new Point(3, 22);
            lstBxPrjFolders.Name = "lstBxPrjFolders";
            lstBxPrjFolders.SelectionMode = SelectionMode.MultiExtended;
            lstBxPrjFolders.Size = new Size(459, 82);
            lstBxPrjFolders.Sorted = true;
            lstBxPrjFolders.TabIndex = 60;
            // 
            // lblPrjFolders
            // 
            lblPrjFolders.Anchor = AnchorStyles.Left;
            lblPrjFolders.AutoSize = true;
            lblPrjFolders.Location = new Point(0, 6);
            lblPrjFolders.Name = "lblPrjFolders";
            lblPrjFolders.Size = new Size(135, 13);
            lblPrjFolders.TabIndex = 65;
            lblPrjFolders.Text = "ProjectTools project folders";
            lblPrjFolders.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnPrjDestinationFolder
            // 
            btnPrjDestinationFolder.Anchor = AnchorStyles.Right;
            btnPrjDestinationFolder.Location = new Point(312, 2);
            btnPrjDestinationFolder.Margin = new Padding(0);
            btnPrjDestinationFolder.Name = "btnPrjDestinationFolder";
            btnPrjDestinationFolder.Size = new Size(150, 21);
            btnPrjDestinationFolder.TabIndex = 47;
            btnPrjDestinationFolder.Text = "Change Destination Folder";
            btnPrjDestinationFolder.UseVisualStyleBackColor = true;
            btnPrjDestinationFolder.Click += btnPrjDestinationFolder_Click;
            // 
            // pnlSif
            // 
            pnlSif.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pnlSif.Controls.Add(lstBxSifFiles);
            pnlSif.Controls.Add(lblSifFiles);
            pnlSif.Controls.Add(btnSifDestinationFolder);
            pnlSif.Enabled = false;
            pnlSif.Location = new Point(6, 67);
            pnlSif.Name = "pnlSif";
            pnlSif.Size = new Size(465, 107);
            pnlSif.TabIndex = 76;
            // 
            // lstBxSifFiles
            // 
            lstBxSifFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstBxSifFiles.FormattingEnabled = true;
            lstBxSifFiles.Location = new Point(3, 21);
            lstBxSifFiles.Name = "lstBxSifFiles";
            lstBxSifFiles.SelectionMode = SelectionMode.MultiExtended;
            lstBxSifFiles.Size = new Size(459, 82);
            lstBxSifFiles.Sorted = true;
            lstBxSifFiles.TabIndex = 58;
            // 
            // lblSifFiles
            // 
            lblSifFiles.Anchor = AnchorStyles.Left;
            lblSifFiles.AutoSize = true;
            lblSifFiles.Location = new Point(0, 4);
            lblSifFiles.Name = "lblSifFiles";
            lblSifFiles.Size = new Size(127, 13);
            lblSifFiles.TabIndex = 46;
            lblSifFiles.Text = "ProjectSpec line item files";
            lblSifFiles.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnSifDestinationFolder
            // 
            btnSifDestinationFolder.Anchor = AnchorStyles.Right;
            btnSifDestinationFolder.Location = new Point(312, 1);
            btnSifDestinationFolder.Margin = new Padding(0);
            btnSifDestinationFolder.Name = "btnSifDestinationFolder";
            btnSifDestinationFolder.Size = new Size(150, 21);
            btnSifDestinationFolder.TabIndex = 50;
            btnSifDestinationFolder.Text = "Change Destination Folder";
            btnSifDestinationFolder.UseVisualStyleBackColor = true;
            btnSifDestinationFolder.Click += btnSifDestinationFolder_Click;
            // 
            // lblZipFileName
            // 
            lblZipFileName.AutoSize = true;
            lblZipFileName.Location = new Point(12, 20);
            lblZipFileName.Name = "lblZipFileName";
            lblZipFileName.Size = new Size(112, 13);
            lblZipFileName.TabIndex = 47;
            lblZipFileName.Text = "Zip path and file name";
            // 
            // grphbtnApply
            // 
            grphbtnApply.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            grphbtnApply.Image = Resources.Apply;
            grphbtnApply.ImageAlign = ContentAlignment.MiddleLeft;
            grphbtnApply.Location = new Point(413, 673);
            grphbtnApply.Margin = new Padding(0);
            grphbtnApply.Name = "grphbtnApply";
            grphbtnApply.Size = new Size(76, 40);
            grphbtnApply.TabIndex = 48;
            grphbtnApply.Text = "Apply";
            grphbtnApply.TextAlign = ContentAlignment.MiddleRight;
            grphbtnApply.UseVisualStyleBackColor = true;
            grphbtnApply.Click += grphbtnApply_Click;
            // 
            // psUnZipFilesForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = btnCancel;
            ClientSize = new Size(504, 724);
            Controls.Add(grphbtnApply);
            Controls.Add(lblZipFileName);
            Controls.Add(grpBxItemsToUnZip);
            Controls.Add(lblZip);
            Controls.Add(btnCancel);
            MaximizeBox = false;
            MaximumSize = new Size(8000, 760);
			MinimizeBox = false;
            MinimumSize = new Size(520, 760);
            Name = "psUnZipFilesForm";
            ShowIcon = false;
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "UnZip Files";
            Load += psZipFilesForm_Load;
            grpBxItemsToUnZip.ResumeLayout(false);
            pnlDis.ResumeLayout(false);
            pnlDis.PerformLayout();
            pnlDwg.ResumeLayout(false);
            pnlDwg.PerformLayout();
            pnlSot.ResumeLayout(false);
            pnlSot.PerformLayout();
            pnlCif.ResumeLayout(false);
            pnlCif.PerformLayout();
            pnlPrj.ResumeLayout(false);
            pnlPrj.PerformLayout();
            pnlSif.ResumeLayout(false);
            pnlSif.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Button btnCancel;
        private Button btnCifDestinationFolder;
        private Label lblZip;
        private Label lblDrawing;
        private GroupBox grpBxItemsToUnZip;
        private Label lblZipFileName;
        private Button grphbtnApply;
        private Label lblSifFiles;
        private Button btnSifDestinationFolder;
        private Button btnPrjDestinationFolder;
        private ListBox lstBxPrjFolders;
        private ListBox lstBxCifFiles;
        private ListBox lstBxSifFiles;
        private Label lblPrjFolders;
        private Label lblCifFiles;
        private Panel pnlSif;
        private Panel pnlCif;
        private Panel pnlPrj;
        private Panel pnlDwg;
        private Panel pnlSot;
        private ListBox lstBxSotFiles;
        private Label lblSotFiles;
        private Button btnSotDestinationFolder;
        private Panel pnlDis;
        private ListBox lstBxDisFiles;
        private Label lblDisFiles;
        private Button btnDisDestinationFolder;
        private ListBox lstBxDwgFiles;
        private Button btnDwgDestinationFolder;
    }
}
