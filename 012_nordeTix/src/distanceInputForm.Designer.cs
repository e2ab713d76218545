namespace nordeTix
{
    partial class distanceInputForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(distanceInputForm));
            this.grpBxDistance = new System.Windows.Forms.GroupBox();
            this.lstBxDSaved = new System.Windows.Forms.ListBox();
            this.btnDBackspace = new System.Windows.Forms.Button();
            this.txtBxDistance = new System.Windows.Forms.TextBox();
            this.btnD38 = new System.Windows.Forms.Button();
            this.btnDInch = new System.Windows.Forms.Button();
            this.btnD14 = new System.Windows.Forms.Button();
            this.btnD00 = new System.Windows.Forms.Button();
            this.btnD18 = new System.Windows.Forms.Button();
            this.btnD09 = new System.Windows.Forms.Button();
            this.btnD34 = new System.Windows.Forms.Button();
            this.btnDFeet = new System.Windows.Forms.Button();
            this.btnD58 = new System.Windows.Forms.Button();
            this.btnD08 = new System.Windows.Forms.Button();
            this.btnD12 = new System.Windows.Forms.Button();
            this.btnD07 = new System.Windows.Forms.Button();
            this.btnDN32 = new System.Windows.Forms.Button();
            this.btnDDash = new System.Windows.Forms.Button();
            this.btnDN16 = new System.Windows.Forms.Button();
            this.btnD06 = new System.Windows.Forms.Button();
            this.btnD78 = new System.Windows.Forms.Button();
            this.btnD05 = new System.Windows.Forms.Button();
            this.btnDPoint = new System.Windows.Forms.Button();
            this.btnD04 = new System.Windows.Forms.Button();
            this.btnD03 = new System.Windows.Forms.Button();
            this.btnD02 = new System.Windows.Forms.Button();
            this.btnD01 = new System.Windows.Forms.Button();
            this.grpBxAngle = new System.Windows.Forms.GroupBox();
            this.lstBxASaved = new System.Windows.Forms.ListBox();
            this.btnABackspace = new System.Windows.Forms.Button();
            this.txtBxAngle = new System.Windows.Forms.TextBox();
            this.btnAPoint = new System.Windows.Forms.Button();
            this.btnA00 = new System.Windows.Forms.Button();
            this.btnA315 = new System.Windows.Forms.Button();
            this.btnA09 = new System.Windows.Forms.Button();
            this.btnA270 = new System.Windows.Forms.Button();
            this.btnA08 = new System.Windows.Forms.Button();
            this.btnA225 = new System.Windows.Forms.Button();
            this.btnA07 = new System.Windows.Forms.Button();
            this.btnA000 = new System.Windows.Forms.Button();
            this.btnA06 = new System.Windows.Forms.Button();
            this.btnA180 = new System.Windows.Forms.Button();
            this.btnA05 = new System.Windows.Forms.Button();
            this.btnA045 = new System.Windows.Forms.Button();
            this.btnA04 = new System.Windows.Forms.Button();
            this.btnA090 = new System.Windows.Forms.Button();
            this.btnA03 = new System.Windows.Forms.Button();
            this.btnA135 = new System.Windows.Forms.Button();
            this.btnA02 = new System.Windows.Forms.Button();
            this.btnA01 = new System.Windows.Forms.Button();
            this.grphbtnApply = new System.Windows.Forms.Button();
            this.grphbtnCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipDFeet = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipDDash = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipDPoint = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipAPoint = new System.Windows.Forms.ToolTip(this.components);
            this.grpBxDistance.SuspendLayout();
            this.grpBxAngle.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBxDistance
            // 
            this.grpBxDistance.Controls.Add(this.lstBxDSaved);
            this.grpBxDistance.Controls.Add(this.btnDBackspace);
            this.grpBxDistance.Controls.Add(this.txtBxDistance);
            this.grpBxDistance.Controls.Add(this.btnD38);
            this.grpBxDistance.Controls.Add(this.btnDInch);
            this.grpBxDistance.Controls.Add(this.btnD14);
            this.grpBxDistance.Controls.Add(this.btnD00);
            this.grpBxDistance.Controls.Add(this.btnD18);
            this.grpBxDistance.Controls.Add(this.btnD09);
            this.grpBxDistance.Controls.Add(this.btnD34);
            this.grpBxDistance.Controls.Add(this.btnDFeet);
            this.grpBxDistance.Controls.Add(this.btnD58);
            this.grpBxDistance.Controls.Add(this.btnD08);
            this.grpBxDistance.Controls.Add(this.btnD12);
            this.grpBxDistance.Controls.Add(this.btnD07);
            this.grpBxDistance.Controls.Add(this.btnDN32);
            this.grpBxDistance.Controls.Add(this.btnDDash);
            this.grpBxDistance.Controls.Add(this.btnDN16);
            this.grpBxDistance.Controls.Add(this.btnD06);
            this.grpBxDistance.Controls.Add(this.btnD78);
            this.grpBxDistance.Controls.Add(this.btnD05);
            this.grpBxDistance.Controls.Add(this.btnDPoint);
            this.grpBxDistance.Controls.Add(this.btnD04);
            this.grpBxDistance.Controls.Add(this.btnD03);
            this.grpBxDistance.Controls.Add(this.btnD02);
            this.grpBxDistance.Controls.Add(this.btnD01);
            this.grpBxDistance.Location = new System.Drawing.Point(2, 2);
            this.grpBxDistance.Name = "grpBxDistance";
            this.grpBxDistance.Size = new System.Drawing.Size(382, 155);
            this.grpBxDistance.TabIndex = 0;
            this.grpBxDistance.TabStop = false;
            this.grpBxDistance.Text = "Distance";
            // 
            // lstBxDSaved
            // 
            this.lstBxDSaved.FormattingEnabled = true;
            this.lstBxDSaved.Location = new System.Drawing.Point(256, 19);
            this.lstBxDSaved.Name = "lstBxDSaved";
            this.lstBxDSaved.Size = new System.Drawing.Size(120, 121);
            this.lstBxDSaved.TabIndex = 23;
            this.lstBxDSaved.SelectedIndexChanged += new System.EventHandler(this.lstBxDSaved_SelectedIndexChanged);
            // 
            // btnDBackspace
            // 
            this.btnDBackspace.Location = new System.Drawing.Point(122, 103);
            this.btnDBackspace.Name = "btnDBackspace";
            this.btnDBackspace.Size = new System.Drawing.Size(129, 22);
            this.btnDBackspace.TabIndex = 9;
            this.btnDBackspace.Text = "Backspace";
            this.btnDBackspace.UseVisualStyleBackColor = true;
            this.btnDBackspace.Click += new System.EventHandler(this.btnDBackspace_Click);
            // 
            // txtBxDistance
            // 
            this.txtBxDistance.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxDistance.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxDistance.Location = new System.Drawing.Point(11, 131);
            this.txtBxDistance.Name = "txtBxDistance";
            this.txtBxDistance.ReadOnly = true;
            this.txtBxDistance.Size = new System.Drawing.Size(237, 13);
            this.txtBxDistance.TabIndex = 0;
            // 
            // btnD38
            // 
            this.btnD38.Location = new System.Drawing.Point(212, 75);
            this.btnD38.Name = "btnD38";
            this.btnD38.Size = new System.Drawing.Size(39, 22);
            this.btnD38.TabIndex = 8;
            this.btnD38.Text = "3/8";
            this.btnD38.UseVisualStyleBackColor = true;
            this.btnD38.Click += new System.EventHandler(this.btnD38_Click);
            // 
            // btnDInch
            // 
            this.btnDInch.Location = new System.Drawing.Point(94, 103);
            this.btnDInch.Name = "btnDInch";
            this.btnDInch.Size = new System.Drawing.Size(22, 22);
            this.btnDInch.TabIndex = 7;
            this.btnDInch.Text = "\"";
            this.btnDInch.UseVisualStyleBackColor = true;
            this.btnDInch.Click += new System.EventHandler(this.btnDInch_Click);
            // 
            // btnD14
            // 
            this.btnD14.Location = new System.Drawing.Point(167, 75);
            this.btnD14.Name = "btnD14";
            this.btnD14.Size = new System.Drawing.Size(39, 22);
            this.btnD14.TabIndex = 7;
            this.btnD14.Text = "1/4";
            this.btnD14.UseVisualStyleBackColor = true;
            this.btnD14.Click += new System.EventHandler(this.btnD14_Click);
            // 
            // btnD00
            // 
            this.btnD00.Location = new System.Drawing.Point(38, 103);
            this.btnD00.Name = "btnD00";
            this.btnD00.Size = new System.Drawing.Size(22, 22);
            this.btnD00.TabIndex = 9;
            this.btnD00.Text = "0";
            this.btnD00.UseVisualStyleBackColor = true;
            this.btnD00.Click += new System.EventHandler(this.btnD00_Click);
            // 
            // btnD18
            // 
            this.btnD18.Location = new System.Drawing.Point(122, 75);
            this.btnD18.Name = "btnD18";
            this.btnD18.Size = new System.Drawing.Size(39, 22);
            this.btnD18.TabIndex = 6;
            this.btnD18.Text = "1/8";
            this.btnD18.UseVisualStyleBackColor = true;
            this.btnD18.Click += new System.EventHandler(this.btnD18_Click);
            // 
            // btnD09
            // 
            this.btnD09.Location = new System.Drawing.Point(66, 75);
            this.btnD09.Name = "btnD09";
            this.btnD09.Size = new System.Drawing.Size(22, 22);
            this.btnD09.TabIndex = 8;
            this.btnD09.Text = "9";
            this.btnD09.UseVisualStyleBackColor = true;
            this.btnD09.Click += new System.EventHandler(this.btnD09_Click);
            // 
            // btnD34
            // 
            this.btnD34.Location = new System.Drawing.Point(212, 47);
            this.btnD34.Name = "btnD34";
            this.btnD34.Size = new System.Drawing.Size(39, 22);
            this.btnD34.TabIndex = 5;
            this.btnD34.Text = "3/4";
            this.btnD34.UseVisualStyleBackColor = true;
            this.btnD34.Click += new System.EventHandler(this.btnD34_Click);
            // 
            // btnDFeet
            // 
            this.btnDFeet.Location = new System.Drawing.Point(94, 75);
            this.btnDFeet.Name = "btnDFeet";
            this.btnDFeet.Size = new System.Drawing.Size(22, 22);
            this.btnDFeet.TabIndex = 6;
            this.btnDFeet.Text = "\'";
            this.btnDFeet.UseVisualStyleBackColor = true;
            this.btnDFeet.Click += new System.EventHandler(this.btnDFeet_Click);
            // 
            // btnD58
            // 
            this.btnD58.Location = new System.Drawing.Point(167, 47);
            this.btnD58.Name = "btnD58";
            this.btnD58.Size = new System.Drawing.Size(39, 22);
            this.btnD58.TabIndex = 4;
            this.btnD58.Text = "5/8";
            this.btnD58.UseVisualStyleBackColor = true;
            this.btnD58.Click += new System.EventHandler(this.btnD58_Click);
            // 
            // btnD08
            // 
            this.btnD08.Location = new System.Drawing.Point(38, 75);
            this.btnD08.Name = "btnD08";
            this.btnD08.Size = new System.Drawing.Size(22, 22);
            this.btnD08.TabIndex = 7;
            this.btnD08.Text = "8";
            this.btnD08.UseVisualStyleBackColor = true;
            this.btnD08.Click += new System.EventHandler(this.btnD08_Click);
            // 
            // btnD12
            // 
            this.btnD12.Location = new System.Drawing.Point(122, 47);
            this.btnD12.Name = "btnD12";
            this.btnD12.Size = new System.Drawing.Size(39, 22);
            this.btnD12.TabIndex = 3;
            this.btnD12.Text = "1/2";
            this.btnD12.UseVisualStyleBackColor = true;
            this.btnD12.Click += new System.EventHandler(this.btnD12_Click);
            // 
            // btnD07
            // 
            this.btnD07.Location = new System.Drawing.Point(10, 75);
            this.btnD07.Name = "btnD07";
            this.btnD07.Size = new System.Drawing.Size(22, 22);
            this.btnD07.TabIndex = 6;
            this.btnD07.Text = "7";
            this.btnD07.UseVisualStyleBackColor = true;
            this.btnD07.Click += new System.EventHandler(this.btnD07_Click);
            // 
            // btnDN32
            // 
            this.btnDN32.Location = new System.Drawing.Point(212, 19);
            this.btnDN32.Name = "btnDN32";
            this.btnDN32.Size = new System.Drawing.Size(39, 22);
            this.btnDN32.TabIndex = 2;
            this.btnDN32.Text = "n/32";
            this.btnDN32.UseVisualStyleBackColor = true;
            this.btnDN32.Click += new System.EventHandler(this.btnDN32_Click);
            // 
            // btnDDash
            // 
            this.btnDDash.Location = new System.Drawing.Point(94, 47);
            this.btnDDash.Name = "btnDDash";
            this.btnDDash.Size = new System.Drawing.Size(22, 22);
            this.btnDDash.TabIndex = 2;
            this.btnDDash.Text = "-";
            this.btnDDash.UseVisualStyleBackColor = true;
            this.btnDDash.Click += new System.EventHandler(this.btnDDash_Click);
            // 
            // btnDN16
            // 
            this.btnDN16.Location = new System.Drawing.Point(167, 19);
            this.btnDN16.Name = "btnDN16";
            this.btnDN16.Size = new System.Drawing.Size(39, 22);
            this.btnDN16.TabIndex = 1;
            this.btnDN16.Text = "n/16";
            this.btnDN16.UseVisualStyleBackColor = true;
            this.btnDN16.Click += new System.EventHandler(this.btnDN16_Click);
            // 
            // btnD06
            // 
            this.btnD06.Location = new System.Drawing.Point(66, 47);
            this.btnD06.Name = "btnD06";
            this.btnD06.Size = new System.Drawing.Size(22, 22);
            this.btnD06.TabIndex = 5;
            this.btnD06.Text = "6";
            this.btnD06.UseVisualStyleBackColor = true;
            this.btnD06.Click += new System.EventHandler(this.btnD06_Click);
            // 
            // btnD78
            // 
            this.btnD78.Location = new System.Drawing.Point(122, 19);
            this.btnD78.Name = "btnD78";
            this.btnD78.Size = new System.Drawing.Size(39, 22);
            this.btnD78.TabIndex = 0;
            this.btnD78.Text = "7/8";
            this.btnD78.UseVisualStyleBackColor = true;
            this.btnD78.Click += new System.EventHandler(this.btnD78_Click);
            // 
            // btnD05
            // 
            this.btnD05.Location = new System.Drawing.Point(38, 47);
            this.btnD05.Name = "btnD05";
            this.btnD05.Size = new System.Drawing.Size(22, 22);
            this.btnD05.TabIndex = 4;
            this.btnD05.Text = "5";
            this.btnD05.UseVisualStyleBackColor = true;
            this.btnD05.Click += new System.EventHandler(this.btnD05_Click);
            // 
            // btnDPoint
            // 
            this.btnDPoint.Location = new System.Drawing.Point(94, 19);
            this.btnDPoint.Name = "btnDPoint";
            this.btnDPoint.Size = new System.Drawing.Size(22, 22);
            this.btnDPoint.TabIndex = 0;
            this.btnDPoint.Text = ".";
            this.toolTipDDash.SetToolTip(this.btnDDash, "Dash");
            this.toolTip1.SetToolTip(this.btnDInch, "Inch");
            this.toolTipDPoint.SetToolTip(this.btnDPoint, "Dot/Point");
            this.toolTipDFeet.SetToolTip(this.btnDFeet, "Feet");
            this.btnDPoint.UseVisualStyleBackColor = true;
            this.btnDPoint.Click += new System.EventHandler(this.btnDPoint_Click);
            // 
            // btnD04
            // 
            this.btnD04.Location = new System.Drawing.Point(10, 47);
            this.btnD04.Name = "btnD04";
            this.btnD04.Size = new System.Drawing.Size(22, 22);
            this.btnD04.TabIndex = 3;
            this.btnD04.Text = "4";
            this.btnD04.UseVisualStyleBackColor = true;
            this.btnD04.Click += new System.EventHandler(this.btnD04_Click);
            // 
            // btnD03
            // 
            this.btnD03.Location = new System.Drawing.Point(66, 19);
            this.btnD03.Name = "btnD03";
            this.btnD03.Size = new System.Drawing.Size(22, 22);
            this.btnD03.TabIndex = 2;
            this.btnD03.Text = "3";
            this.btnD03.UseVisualStyleBackColor = true;
            this.btnD03.Click += new System.EventHandler(this.btnD03_Click);
            // 
            // btnD02
            // 
            this.btnD02.Location = new System.Drawing.Point(38, 19);
            this.btnD02.Name = "btnD02";
            this.btnD02.Size = new System.Drawing.Size(22, 22);
            this.btnD02.TabIndex = 1;
            this.btnD02.Text = "2";
            this.btnD02.UseVisualStyleBackColor = true;
            this.btnD02.Click += new System.EventHandler(this.btnD02_Click);
            // 
            // btnD01
            // 
            this.btnD01.Location = new System.Drawing.Point(10, 19);
            this.btnD01.Name = "btnD01";
            this.btnD01.Size = new System.Drawing.Size(22, 22);
            this.btnD01.TabIndex = 0;
            this.btnD01.Text = "1";
            this.btnD01.UseVisualStyleBackColor = true;
            this.btnD01.Click += new System.EventHandler(this.btnD01_Click);
            // 
            // grpBxAngle
            // 
            this.grpBxAngle.Controls.Add(this.lstBxASaved);
            this.grpBxAngle.Controls.Add(this.btnABackspace);
            this.grpBxAngle.Controls.Add(this.txtBxAngle);
            this.grpBxAngle.Controls.Add(this.btnAPoint);
            this.grpBxAngle.Controls.Add(this.btnA00);
            this.grpBxAngle.Controls.Add(this.btnA315);
            this.grpBxAngle.Controls.Add(this.btnA09);
            this.grpBxAngle.Controls.Add(this.btnA270);
            this.grpBxAngle.Controls.Add(this.btnA08);
            this.grpBxAngle.Controls.Add(this.btnA225);
            this.grpBxAngle.Controls.Add(this.btnA07);
            this.grpBxAngle.Controls.Add(this.btnA000);
            this.grpBxAngle.Controls.Add(this.btnA06);
            this.grpBxAngle.Controls.Add(this.btnA180);
            this.grpBxAngle.Controls.Add(this.btnA05);
            this.grpBxAngle.Controls.Add(this.btnA045);
            this.grpBxAngle.Controls.Add(this.btnA04);
            this.grpBxAngle.Controls.Add(this.btnA090);
            this.grpBxAngle.Controls.Add(this.btnA03);
            this.grpBxAngle.Controls.Add(this.btnA135);
            this.grpBxAngle.Controls.Add(this.btnA02);
            this.grpBxAngle.Controls.Add(this.btnA01);
            this.grpBxAngle.Location = new System.Drawing.Point(2, 163);
            this.grpBxAngle.Name = "grpBxAngle";
            this.grpBxAngle.Size = new System.Drawing.Size(382, 155);
            this.grpBxAngle.TabIndex = 10;
            this.grpBxAngle.TabStop = false;
            this.grpBxAngle.Text = "Angle";
            // 
            // lstBxASaved
            // 
            this.lstBxASaved.FormattingEnabled = true;
            this.lstBxASaved.Location = new System.Drawing.Point(256, 19);
            this.lstBxASaved.Name = "lstBxASaved";
            this.lstBxASaved.Size = new System.Drawing.Size(120, 121);
            this.lstBxASaved.TabIndex = 24;
            this.lstBxASaved.SelectedIndexChanged += new System.EventHandler(this.lstBxASaved_SelectedIndexChanged);
            // 
            // btnABackspace
            // 
            this.btnABackspace.Location = new System.Drawing.Point(121, 103);
            this.btnABackspace.Name = "btnABackspace";
            this.btnABackspace.Size = new System.Drawing.Size(129, 22);
            this.btnABackspace.TabIndex = 10;
            this.btnABackspace.Text = "&Backspace";
            this.btnABackspace.UseVisualStyleBackColor = true;
            this.btnABackspace.Click += new System.EventHandler(this.btnABackspace_Click);
            // 
            // txtBxAngle
            // 
            this.txtBxAngle.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxAngle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxAngle.Location = new System.Drawing.Point(10, 131);
            this.txtBxAngle.Name = "txtBxAngle";
            this.txtBxAngle.ReadOnly = true;
            this.txtBxAngle.Size = new System.Drawing.Size(237, 13);
            this.txtBxAngle.TabIndex = 10;
            // 
            // btnAPoint
            // 
            this.btnAPoint.Location = new System.Drawing.Point(93, 19);
            this.btnAPoint.Name = "btnAPoint";
            this.btnAPoint.Size = new System.Drawing.Size(22, 22);
            this.btnAPoint.TabIndex = 10;
            this.btnAPoint.Text = "&.";
            this.toolTipAPoint.SetToolTip(this.btnAPoint, "Dot/Point");
            this.btnAPoint.UseVisualStyleBackColor = true;
            this.btnAPoint.Click += new System.EventHandler(this.btnAPoint_Click);
            // 
            // btnA00
            // 
            this.btnA00.Location = new System.Drawing.Point(38, 103);
            this.btnA00.Name = "btnA00";
            this.btnA00.Size = new System.Drawing.Size(22, 22);
            this.btnA00.TabIndex = 19;
            this.btnA00.Text = "&0";
            this.btnA00.UseVisualStyleBackColor = true;
            this.btnA00.Click += new System.EventHandler(this.btnA00_Click);
            // 
            // btnA315
            // 
            this.btnA315.Location = new System.Drawing.Point(212, 75);
            this.btnA315.Name = "btnA315";
            this.btnA315.Size = new System.Drawing.Size(39, 22);
            this.btnA315.TabIndex = 8;
            this.btnA315.Text = "315";
            this.btnA315.UseVisualStyleBackColor = true;
            this.btnA315.Click += new System.EventHandler(this.btnA315_Click);
            // 
            // btnA09
            // 
            this.btnA09.Location = new System.Drawing.Point(66, 75);
            this.btnA09.Name = "btnA09";
            this.btnA09.Size = new System.Drawing.Size(22, 22);
            this.btnA09.TabIndex = 18;
            this.btnA09.Text = "&9";
            this.btnA09.UseVisualStyleBackColor = true;
            this.btnA09.Click += new System.EventHandler(this.btnA09_Click);
            // 
            // btnA270
            // 
            this.btnA270.Location = new System.Drawing.Point(167, 75);
            this.btnA270.Name = "btnA270";
            this.btnA270.Size = new System.Drawing.Size(39, 22);
            this.btnA270.TabIndex = 7;
            this.btnA270.Text = "270";
            this.btnA270.UseVisualStyleBackColor = true;
            this.btnA270.Click += new System.EventHandler(this.btnA270_Click);
            // 
            // btnA08
            // 
            this.btnA08.Location = new System.Drawing.Point(38, 75);
            this.btnA08.Name = "btnA08";
            this.btnA08.Size = new System.Drawing.Size(22, 22);
            this.btnA08.TabIndex = 17;
            this.btnA08.Text = "&8";
            this.btnA08.UseVisualStyleBackColor = true;
            this.btnA08.Click += new System.EventHandler(this.btnA08_Click);
            // 
            // btnA225
            // 
            this.btnA225.Location = new System.Drawing.Point(121, 75);
            this.btnA225.Name = "btnA225";
            this.btnA225.Size = new System.Drawing.Size(39, 22);
            this.btnA225.TabIndex = 6;
            this.btnA225.Text = "225";
            this.btnA225.UseVisualStyleBackColor = true;
            this.btnA225.Click += new System.EventHandler(this.btnA225_Click);
            // 
            // btnA07
            // 
            this.btnA07.Location = new System.Drawing.Point(10, 75);
            this.btnA07.Name = "btnA07";
            this.btnA07.Size = new System.Drawing.Size(22, 22);
            this.btnA07.TabIndex = 16;
            this.btnA07.Text = "&7";
            this.btnA07.UseVisualStyleBackColor = true;
            this.btnA07.Click += new System.EventHandler(this.btnA07_Click);
            // 
            // btnA000
            // 
            this.btnA000.Location = new System.Drawing.Point(212, 47);
            this.btnA000.Name = "btnA000";
            this.btnA000.Size = new System.Drawing.Size(39, 22);
            this.btnA000.TabIndex = 5;
            this.btnA000.Text = "0";
            this.btnA000.UseVisualStyleBackColor = true;
            this.btnA000.Click += new System.EventHandler(this.btnA000_Click);
            // 
            // btnA06
            // 
            this.btnA06.Location = new System.Drawing.Point(66, 47);
            this.btnA06.Name = "btnA06";
            this.btnA06.Size = new System.Drawing.Size(22, 22);
            this.btnA06.TabIndex = 15;
            this.btnA06.Text = "&6";
            this.btnA06.UseVisualStyleBackColor = true;
            this.btnA06.Click += new System.EventHandler(this.btnA06_Click);
            // 
            // btnA180
            // 
            this.btnA180.Location = new System.Drawing.Point(121, 47);
            this.btnA180.Name = "btnA180";
            this.btnA180.Size = new System.Drawing.Size(39, 22);
            this.btnA180.TabIndex = 3;
            this.btnA180.Text = "180";
            this.btnA180.UseVisualStyleBackColor = true;
            this.btnA180.Click += new System.EventHandler(this.btnA180_Click);
            // 
            // btnA05
            // 
            this.btnA05.Location = new System.Drawing.Point(38, 47);
            this.btnA05.Name = "btnA05";
            this.btnA05.Size = new System.Drawing.Size(22, 22);
            this.btnA05.TabIndex = 14;
            this.btnA05.Text = "&5";
            this.btnA05.UseVisualStyleBackColor = true;
            this.btnA05.Click += new System.EventHandler(this.btnA05_Click);
            // 
            // btnA045
            // 
            this.btnA045.Location = new System.Drawing.Point(212, 19);
            this.btnA045.Name = "btnA045";
            this.btnA045.Size = new System.Drawing.Size(39, 22);
            this.btnA045.TabIndex = 2;
            this.btnA045.Text = "45";
            this.btnA045.UseVisualStyleBackColor = true;
            this.btnA045.Click += new System.EventHandler(this.btnA045_Click);
            // 
            // btnA04
            // 
            this.btnA04.Location = new System.Drawing.Point(10, 47);
            this.btnA04.Name = "btnA04";
            this.btnA04.Size = new System.Drawing.Size(22, 22);
            this.btnA04.TabIndex = 13;
            this.btnA04.Text = "&4";
            this.btnA04.UseVisualStyleBackColor = true;
            this.btnA04.Click += new System.EventHandler(this.btnA04_Click);
            // 
            // btnA090
            // 
            this.btnA090.Location = new System.Drawing.Point(167, 19);
            this.btnA090.Name = "btnA090";
            this.btnA090.Size = new System.Drawing.Size(39, 22);
            this.btnA090.TabIndex = 1;
            this.btnA090.Text = "90";
            this.btnA090.UseVisualStyleBackColor = true;
            this.btnA090.Click += new System.EventHandler(this.btnA090_Click);
            // 
            // btnA03
            // 
            this.btnA03.Location = new System.Drawing.Point(66, 19);
            this.btnA03.Name = "btnA03";
            this.btnA03.Size = new System.Drawing.Size(22, 22);
            this.btnA03.TabIndex = 12;
            this.btnA03.Text = "&3";
            this.btnA03.UseVisualStyleBackColor = true;
            this.btnA03.Click += new System.EventHandler(this.btnA03_Click);
            // 
            // btnA135
            // 
            this.btnA135.Location = new System.Drawing.Point(121, 19);
            this.btnA135.Name = "btnA135";
            this.btnA135.Size = new System.Drawing.Size(39, 22);
            this.btnA135.TabIndex = 0;
            this.btnA135.Text = "135";
            this.btnA135.UseVisualStyleBackColor = true;
            this.btnA135.Click += new System.EventHandler(this.btnA135_Click);
            // 
            // btnA02
            // 
            this.btnA02.Location = new System.Drawing.Point(38, 19);
            this.btnA02.Name = "btnA02";
            this.btnA02.Size = new System.Drawing.Size(22, 22);
            this.btnA02.TabIndex = 11;
            this.btnA02.Text = "&2";
            this.btnA02.UseVisualStyleBackColor = true;
            this.btnA02.Click += new System.EventHandler(this.btnA02_Click);
            // 
            // btnA01
            // 
            this.btnA01.Location = new System.Drawing.Point(10, 19);
            this.btnA01.Name = "btnA01";
            this.btnA01.Size = new System.Drawing.Size(22, 22);
            this.btnA01.TabIndex = 10;
            this.btnA01.Text = "&1";
            this.btnA01.UseVisualStyleBackColor = true;
            this.btnA01.Click += new System.EventHandler(this.btnA01_Click);
            // 
            // grphbtnApply
            // 
            this.grphbtnApply.Image = ((System.Drawing.Image)(resources.GetObject("grphbtnApply.Image")));
            this.grphbtnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnApply.Location = new System.Drawing.Point(308, 324);
            this.grphbtnApply.Margin = new System.Windows.Forms.Padding(0);
            this.grphbtnApply.Name = "grphbtnApply";
            this.grphbtnApply.Size = new System.Drawing.Size(76, 40);
            this.grphbtnApply.TabIndex = 20;
            this.grphbtnApply.Text = "&Apply";
            this.grphbtnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnApply.UseVisualStyleBackColor = true;
            this.grphbtnApply.Click += new System.EventHandler(this.grphbtnApply_Click);
            // 
            // grphbtnCancel
            // 
            this.grphbtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.grphbtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("grphbtnCancel.Image")));
            this.grphbtnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnCancel.Location = new System.Drawing.Point(2, 324);
            this.grphbtnCancel.Name = "grphbtnCancel";
            this.grphbtnCancel.Size = new System.Drawing.Size(76, 40);
            this.grphbtnCancel.TabIndex = 19;
            this.grphbtnCancel.Text = "&Cancel";
            this.grphbtnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnCancel.UseVisualStyleBackColor = true;
            this.grphbtnCancel.Click += new System.EventHandler(this.grphbtnCancel_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.ReshowDelay = 500;
            this.toolTip1.ShowAlways = true;
            // 
            // toolTipDFeet
            // 
            this.toolTipDFeet.AutoPopDelay = 5000;
            this.toolTipDFeet.InitialDelay = 1000;
            this.toolTipDFeet.ReshowDelay = 500;
            this.toolTipDFeet.ShowAlways = true;
            // 
            // toolTipDDash
            // 
            this.toolTipDDash.AutoPopDelay = 5000;
            this.toolTipDDash.InitialDelay = 1000;
            this.toolTipDDash.ReshowDelay = 500;
            this.toolTipDDash.ShowAlways = true;
            // 
            // toolTipDPoint
            // 
            this.toolTipDPoint.AutoPopDelay = 5000;
            this.toolTipDPoint.InitialDelay = 1000;
            this.toolTipDPoint.ReshowDelay = 500;
            this.toolTipDPoint.ShowAlways = true;
            // 
            // toolTipAPoint
            // 
            this.toolTipAPoint.AutoPopDelay = 5000;
            this.toolTipAPoint.InitialDelay = 1000;
            this.toolTipAPoint.ReshowDelay = 500;
            this.toolTipAPoint.ShowAlways = true;
            // 
            // distanceInputForm
            // 
            this.AcceptButton = this.grphbtnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.grphbtnCancel;
            this.ClientSize = new System.Drawing.Size(387, 367);
            this.Controls.Add(this.grphbtnApply);
            this.Controls.Add(this.grphbtnCancel);
            this.Controls.Add(this.grpBxAngle);
            this.Controls.Add(this.grpBxDistance);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(403, 403);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(403, 403);
            this.Name = "distanceInputForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Input Board";
            this.grpBxDistance.ResumeLayout(false);
            this.grpBxDistance.PerformLayout();
            this.grpBxAngle.ResumeLayout(false);
            this.grpBxAngle.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox grpBxDistance;
        private System.Windows.Forms.Button btnD00;
        private System.Windows.Forms.Button btnD09;
        private System.Windows.Forms.Button btnD08;
        private System.Windows.Forms.Button btnD07;
        private System.Windows.Forms.Button btnD06;
        private System.Windows.Forms.Button btnD05;
        private System.Windows.Forms.Button btnD04;
        private System.Windows.Forms.Button btnD03;
        private System.Windows.Forms.Button btnD02;
        private System.Windows.Forms.Button btnD01;
        private System.Windows.Forms.Button btnDBackspace;
        private System.Windows.Forms.Button btnDInch;
        private System.Windows.Forms.Button btnDFeet;
        private System.Windows.Forms.Button btnDDash;
        private System.Windows.Forms.Button btnDPoint;
        private System.Windows.Forms.GroupBox grpBxAngle;
        private System.Windows.Forms.Button btnA315;
        private System.Windows.Forms.Button btnA270;
        private System.Windows.Forms.Button btnA225;
        private System.Windows.Forms.Button btnA000;
        private System.Windows.Forms.Button btnA180;
        private System.Windows.Forms.Button btnA045;
        private System.Windows.Forms.Button btnA090;
        private System.Windows.Forms.Button btnA135;
        private System.Windows.Forms.Button btnD38;
        private System.Windows.Forms.Button btnD14;
        private System.Windows.Forms.Button btnD18;
        private System.Windows.Forms.Button btnD34;
        private System.Windows.Forms.Button btnD58;
        private System.Windows.Forms.Button btnD12;
        private System.Windows.Forms.Button btnDN32;
        private System.Windows.Forms.Button btnDN16;
        private System.Windows.Forms.Button btnD78;
        private System.Windows.Forms.Button grphbtnApply;
        private System.Windows.Forms.Button grphbtnCancel;
        private System.Windows.Forms.ListBox lstBxDSaved;
        private System.Windows.Forms.TextBox txtBxDistance;
        private System.Windows.Forms.Button btnA00;
        private System.Windows.Forms.Button btnA09;
        private System.Windows.Forms.Button btnA08;
        private System.Windows.Forms.Button btnA07;
        private System.Windows.Forms.Button btnA06;
        private System.Windows.Forms.Button btnA05;
        private System.Windows.Forms.Button btnA04;
        private System.Windows.Forms.Button btnA03;
        private System.Windows.Forms.Button btnA02;
        private System.Windows.Forms.Button btnA01;
        private System.Windows.Forms.Button btnABackspace;
        private System.Windows.Forms.TextBox txtBxAngle;
        private System.Windows.Forms.Button btnAPoint;
        private System.Windows.Forms.ListBox lstBxASaved;
        private System.Windows.Forms.ToolTip toolTipDDash;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTipDPoint;
        private System.Windows.Forms.ToolTip toolTipDFeet;
        private System.Windows.Forms.ToolTip toolTipAPoint;
    }
}
