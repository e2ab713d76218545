/*
 * Defines the layout of a two-tab "Draw Walls" dialog: a Wall tab with thickness and height combo
 * boxes, justify and end-cap radio groups and a break-at-intersections check box, and a Room tab
 * with wall thickness, height, room width and depth combo boxes and an outside/center/inside
 * justify group. Only the control tree is built here. No items, default selections or event
 * handlers are attached, so callers must fill the combo boxes and read the chosen values. Cancel
 * closes a modal showing with DialogResult.Cancel. Draw has no DialogResult of its own.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using nordeTix;
using Common;
using dictionaryTools;
using layerTools;
using psCommon;
using selectionSetTools;
using System.Drawing;
using System.Windows.Forms;
using static dordeLin.Wall;

namespace dordeLin
{
    public class WallFormWithTabs : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds exactly two pages, Wall (index 0, selected first) and Room (index 1).
        /// </summary>
        private System.Windows.Forms.TabControl tbCtrl;
        private System.Windows.Forms.TabPage tbPgWall;
        private System.Windows.Forms.TabPage tbPgRoom;
        /// <summary>
        /// Radio buttons are exclusive per container, so End Caps, wall Justify and room Justify
        /// each keep their own single choice.
        /// </summary>
        private System.Windows.Forms.GroupBox grpBxEndCaps;
        private System.Windows.Forms.RadioButton rdBtnEndCapAuto;
        private System.Windows.Forms.RadioButton rdBtnEndCapBoth;
        private System.Windows.Forms.RadioButton rdBtnEndCapEnd;
        private System.Windows.Forms.RadioButton rdBtnEndCapStart;
        private System.Windows.Forms.RadioButton rdBtnEndCapNone;
        private System.Windows.Forms.GroupBox grpBxJustify;
        private System.Windows.Forms.RadioButton rdBtnJustifyCenter;
        private System.Windows.Forms.RadioButton rdBtnJustifyRight;
        private System.Windows.Forms.RadioButton rdBtnJustifyLeft;
        /// <summary>
        /// Combo boxes use the default DropDown style, so a user may type a value not in the list;
        /// all start with no items.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbbxHeight;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.ComboBox cmbbxWidth;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.CheckBox chkbxBreak;
        /// <summary>
        /// Borderless and painted in the control colour so it reads like a label; its text is never
        /// set in this file.
        /// </summary>
        private System.Windows.Forms.TextBox txtBxVersion;
        /// <summary>
        /// Hidden and outside the tab order, so it has no effect unless code makes it visible.
        /// </summary>
        private System.Windows.Forms.CheckBox chkbxAllowTooltips;
        /// <summary>
        /// No DialogResult is set on this button, so clicking it does not close a modal dialog by
        /// itself.
        /// </summary>
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblRoomDepth;
        private System.Windows.Forms.ComboBox cmbbxRoomWidth;
        private System.Windows.Forms.Label lblRoomWidth;
        private System.Windows.Forms.ComboBox cmbbxRoomDepth;
        private System.Windows.Forms.GroupBox grpBxRoomJustify;
        private System.Windows.Forms.RadioButton rdBtnInside;
        private System.Windows.Forms.RadioButton rdBtnCenter;
        private System.Windows.Forms.RadioButton rdBtnOutside;
        private System.Windows.Forms.Label lblRoomWallHeight;
        private System.Windows.Forms.ComboBox cmbbxRoomThickness;
        private System.Windows.Forms.Label lblRoomWallThickness;
        private System.Windows.Forms.ComboBox cmbbxRoomHeight;
        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// All control fields stay null until InitializeComponent runs, so it must stay the first
        /// step.
        /// </summary>
        public WallFormWithTabs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Nothing in InitializeComponent assigns components, so the null check is what keeps
            // this call from throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WallFormWithTabs));
            this.tbCtrl = new System.Windows.Forms.TabControl();
            this.tbPgWall = new System.Windows.Forms.TabPage();
            this.chkbxBreak = new System.Windows.Forms.CheckBox();
            this.grpBxEndCaps = new System.Windows.Forms.GroupBox();
            this.rdBtnEndCapAuto = new System.Windows.Forms.RadioButton();
            this.rdBtnEndCapBoth = new System.Windows.Forms.RadioButton();
            this.rdBtnEndCapEnd = new System.Windows.Forms.RadioButton();
            this.rdBtnEndCapStart = new System.Windows.Forms.RadioButton();
            this.rdBtnEndCapNone = new System.Windows.Forms.RadioButton();
            this.grpBxJustify = new System.Windows.Forms.GroupBox();
            this.rdBtnJustifyCenter = new System.Windows.Forms.RadioButton();
            this.rdBtnJustifyRight = new System.Windows.Forms.RadioButton();
            this.rdBtnJustifyLeft = new System.Windows.Forms.RadioButton();
            this.cmbbxHeight = new System.Windows.Forms.ComboBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.cmbbxWidth = new System.Windows.Forms.ComboBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.tbPgRoom = new System.Windows.Forms.TabPage();
            this.lblRoomDepth = new System.Windows.Forms.Label();
            this.cmbbxRoomWidth = new System.Windows.Forms.ComboBox();
            this.lblRoomWidth = new System.Windows.Forms.Label();
            this.cmbbxRoomDepth = new System.Windows.Forms.ComboBox();
            this.grpBxRoomJustify = new System.Windows.Forms.GroupBox();
            this.rdBtnInside = new System.Windows.Forms.RadioButton();
            this.rdBtnCenter = new System.Windows.Forms.RadioButton();
            this.rdBtnOutside = new System.Windows.Forms.RadioButton();
            this.lblRoomWallHeight = new System.Windows.Forms.Label();
            this.cmbbxRoomThickness = new System.Windows.Forms.ComboBox();
            this.lblRoomWallThickness = new System.Windows.Forms.Label();
            this.cmbbxRoomHeight = new System.Windows.Forms.ComboBox();
            this.txtBxVersion = new System.Windows.Forms.TextBox();
            this.chkbxAllowTooltips = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbCtrl.SuspendLayout();
            this.tbPgWall.SuspendLayout();
            this.grpBxEndCaps.SuspendLayout();
            this.grpBxJustify.SuspendLayout();
            this.tbPgRoom.SuspendLayout();
            this.grpBxRoomJustify.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbCtrl
            // 
            this.tbCtrl.Controls.Add(this.tbPgWall);
            this.tbCtrl.Controls.Add(this.tbPgRoom);
            this.tbCtrl.Location = new System.Drawing.Point(12, 12);
            this.tbCtrl.Name = "tbCtrl";
            this.tbCtrl.SelectedIndex = 0;
            this.tbCtrl.Size = new System.Drawing.Size(246, 250);
            this.tbCtrl.TabIndex = 2;
            // 
            // tbPgWall
            // 
            this.tbPgWall.Controls.Add(this.chkbxBreak);
            this.tbPgWall.Controls.Add(this.grpBxEndCaps);
            this.tbPgWall.Controls.Add(this.grpBxJustify);
            this.tbPgWall.Controls.Add(this.cmbbxHeight);
            this.tbPgWall.Controls.Add(this.lblHeight);
            this.tbPgWall.Controls.Add(this.cmbbxWidth);
            this.tbPgWall.Controls.Add(this.lblWidth);
            this.tbPgWall.Location = new System.Drawing.Point(4, 22);
            this.tbPgWall.Name = "tbPgWall";
            this.tbPgWall.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgWall.Size = new System.Drawing.Size(238, 224);
            this.tbPgWall.TabIndex = 0;
            this.tbPgWall.Text = "Wall";
            this.tbPgWall.UseVisualStyleBackColor = true;
            // 
            // chkbxBreak
            // 
            this.chkbxBreak.AutoSize = true;
            this.chkbxBreak.Location = new System.Drawing.Point(10, 202);
            this.chkbxBreak.Name = "chkbxBreak";
            this.chkbxBreak.Size = new System.Drawing.Size(158, 17);
            this.chkbxBreak.TabIndex = 2;
            this.chkbxBreak.Text = "Break Walls at Intersections";
            this.chkbxBreak.UseVisualStyleBackColor = true;
            // 
            // grpBxEndCaps
            // 
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapAuto);
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapBoth);
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapEnd);
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapStart);
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapNone);
            this.grpBxEndCaps.Location = new System.Drawing.Point(124, 60);
            this.grpBxEndCaps.Name = "grpBxEndCaps";
            this.grpBxEndCaps.Size = new System.Drawing.Size(108, 136);
            this.grpBxEndCaps.TabIndex = 3;
            this.grpBxEndCaps.TabStop = false;
            this.grpBxEndCaps.Text = "End Caps";
            // 
            // rdBtnEndCapAuto
            // 
            this.rdBtnEndCapAuto.AutoSize = true;
            this.rdBtnEndCapAuto.Location = new System.Drawing.Point(6, 111);
            this.rdBtnEndCapAuto.Name = "rdBtnEndCapAuto";
            this.rdBtnEndCapAuto.Size = new System.Drawing.Size(47, 17);
            this.rdBtnEndCapAuto.TabIndex = 4;
            this.rdBtnEndCapAuto.TabStop = true;
            this.rdBtnEndCapAuto.Text = "Auto";
            this.rdBtnEndCapAuto.UseVisualStyleBackColor = true;
            // 
            // rdBtnEndCapBoth
            // 
            this.rdBtnEndCapBoth.AutoSize = true;
            this.rdBtnEndCapBoth.Location = new System.Drawing.Point(6, 88);
            this.rdBtnEndCapBoth.Name = "rdBtnEndCapBoth";
            this.rdBtnEndCapBoth.Size = new System.Drawing.Size(47, 17);
            this.rdBtnEndCapBoth.TabIndex = 3;
            this.rdBtnEndCapBoth.TabStop = true;
            this.rdBtnEndCapBoth.Text = "Both";
            this.rdBtnEndCapBoth.UseVisualStyleBackColor = true;
            // 
            // rdBtnEndCapEnd
            // 
            this.rdBtnEndCapEnd.AutoSize = true;
            this.rdBtnEndCapEnd.Location = new System.Drawing.Point(6, 65);
            this.rdBtnEndCapEnd.Name = "rdBtnEndCapEnd";
            this.rdBtnEndCapEnd.Size = new System.Drawing.Size(44, 17);
            this.rdBtnEndCapEnd.TabIndex = 2;
            this.rdBtnEndCapEnd.TabStop = true;
            this.rdBtnEndCapEnd.Text = "End";
            this.rdBtnEndCapEnd.UseVisualStyleBackColor = true;
            // 
            // rdBtnEndCapStart
            // 
            this.rdBtnEndCapStart.AutoSize = true;
            this.rdBtnEndCapStart.Location = new System.Drawing.Point(6, 42);
            this.rdBtnEndCapStart.Name = "rdBtnEndCapStart";
            this.rdBtnEndCapStart.Size = new System.Drawing.Size(47, 17);
            this.rdBtnEndCapStart.TabIndex = 1;
            this.rdBtnEndCapStart.TabStop = true;
            this.rdBtnEndCapStart.Text = "Start";
            this.rdBtnEndCapStart.UseVisualStyleBackColor = true;
            // 
            // rdBtnEndCapNone
            // 
            this.rdBtnEndCapNone.AutoSize = true;
            this.rdBtnEndCapNone.Location = new System.Drawing.Point(6, 19);
            this.rdBtnEndCapNone.Name = "rdBtnEndCapNone";
            this.rdBtnEndCapNone.Size = new System.Drawing.Size(51, 17);
            this.rdBtnEndCapNone.TabIndex = 0;
            this.rdBtnEndCapNone.TabStop = true;
            this.rdBtnEndCapNone.Text = "None";
            this.rdBtnEndCapNone.UseVisualStyleBackColor = true;
            // 
            // grpBxJustify
            // 
            this.grpBxJustify.Controls.Add(this.rdBtnJustifyCenter);
            this.grpBxJustify.Controls.Add(this.rdBtnJustifyRight);
            this.grpBxJustify.Controls.Add(this.rdBtnJustifyLeft);
            this.grpBxJustify.Location = new System.Drawing.Point(10, 60);
            this.grpBxJustify.Name = "grpBxJustify";
            this.grpBxJustify.Size = new System.Drawing.Size(108, 136);
            this.grpBxJustify.TabIndex = 2;
            this.grpBxJustify.TabStop = false;
            this.grpBxJustify.Text = "Justify";
            // 
            // rdBtnJustifyCenter
            // 
            this.rdBtnJustifyCenter.AutoSize = true;
            this.rdBtnJustifyCenter.Location = new System.Drawing.Point(6, 65);
            this.rdBtnJustifyCenter.Name = "rdBtnJustifyCenter";
            this.rdBtnJustifyCenter.Size = new System.Drawing.Size(56, 17);
            this.rdBtnJustifyCenter.TabIndex = 2;
            this.rdBtnJustifyCenter.TabStop = true;
            this.rdBtnJustifyCenter.Text = "Center";
            this.rdBtnJustifyCenter.UseVisualStyleBackColor = true;
            // 
            // rdBtnJustifyRight
            // 
            this.rdBtnJustifyRight.AutoSize = true;
            this.rdBtnJustifyRight.Location = new System.Drawing.Point(6, 42);
            this.rdBtnJustifyRight.Name = "rdBtnJustifyRight";
            this.rdBtnJustifyRight.Size = new System.Drawing.Size(50, 17);
            this.rdBtnJustifyRight.TabIndex = 1;
            this.rdBtnJustifyRight.TabStop = true;
            this.rdBtnJustifyRight.Text = "Right";
            this.rdBtnJustifyRight.UseVisualStyleBackColor = true;
            // 
            // rdBtnJustifyLeft
            // 
            this.rdBtnJustifyLeft.AutoSize = true;
            this.rdBtnJustifyLeft.Location = new System.Drawing.Point(6, 19);
            this.rdBtnJustifyLeft.Name = "rdBtnJustifyLeft";
            this.rdBtnJustifyLeft.Size = new System.Drawing.Size(43, 17);
            this.rdBtnJustifyLeft.TabIndex = 0;
            this.rdBtnJustifyLeft.TabStop = true;
            this.rdBtnJustifyLeft.Text = "Left";
            this.rdBtnJustifyLeft.UseVisualStyleBackColor = true;
            // 
            // cmbbxHeight
            // 
            this.cmbbxHeight.FormattingEnabled = true;
            this.cmbbxHeight.Location = new System.Drawing.Point(93, 33);
            this.cmbbxHeight.Name = "cmbbxHeight";
            this.cmbbxHeight.Size = new System.Drawing.Size(139, 21);
            this.cmbbxHeight.TabIndex = 1;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(7, 38);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(62, 13);
            this.lblHeight.TabIndex = 41;
            this.lblHeight.Text = "Wall Height";
            // 
            // cmbbxWidth
            // 
            this.cmbbxWidth.FormattingEnabled = true;
            this.cmbbxWidth.Location = new System.Drawing.Point(93, 6);
            this.cmbbxWidth.Name = "cmbbxWidth";
            this.cmbbxWidth.Size = new System.Drawing.Size(139, 21);
            this.cmbbxWidth.TabIndex = 0;
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(7, 11);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(80, 13);
            this.lblWidth.TabIndex = 39;
            this.lblWidth.Text = "Wall Thickness";
            // 
            // tbPgRoom
            // 
            this.tbPgRoom.Controls.Add(this.lblRoomDepth);
            this.tbPgRoom.Controls.Add(this.cmbbxRoomWidth);
            this.tbPgRoom.Controls.Add(this.lblRoomWidth);
            this.tbPgRoom.Controls.Add(this.cmbbxRoomDepth);
            this.tbPgRoom.Controls.Add(this.grpBxRoomJustify);
            this.tbPgRoom.Controls.Add(this.lblRoomWallHeight);
            this.tbPgRoom.Controls.Add(this.cmbbxRoomThickness);
            this.tbPgRoom.Controls.Add(this.lblRoomWallThickness);
            this.tbPgRoom.Controls.Add(this.cmbbxRoomHeight);
            this.tbPgRoom.Location = new System.Drawing.Point(4, 22);
            this.tbPgRoom.Name = "tbPgRoom";
            this.tbPgRoom.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgRoom.Size = new System.Drawing.Size(238, 224);
            this.tbPgRoom.TabIndex = 1;
            this.tbPgRoom.Text = "Room";
            this.tbPgRoom.UseVisualStyleBackColor = true;
            // 
            // lblRoomDepth
            // 
            this.lblRoomDepth.AutoSize = true;
            this.lblRoomDepth.Location = new System.Drawing.Point(7, 92);
            this.lblRoomDepth.Name = "lblRoomDepth";
            this.lblRoomDepth.Size = new System.Drawing.Size(67, 13);
            this.lblRoomDepth.TabIndex = 51;
            this.lblRoomDepth.Text = "Room Depth";
            // 
            // cmbbxRoomWidth
            // 
            this.cmbbxRoomWidth.FormattingEnabled = true;
            this.cmbbxRoomWidth.Location = new System.Drawing.Point(93, 60);
            this.cmbbxRoomWidth.Name = "cmbbxRoomWidth";
            this.cmbbxRoomWidth.Size = new System.Drawing.Size(139, 21);
            this.cmbbxRoomWidth.TabIndex = 2;
            // 
            // lblRoomWidth
            // 
            this.lblRoomWidth.AutoSize = true;
            this.lblRoomWidth.Location = new System.Drawing.Point(7, 65);
            this.lblRoomWidth.Name = "lblRoomWidth";
            this.lblRoomWidth.Size = new System.Drawing.Size(66, 13);
            this.lblRoomWidth.TabIndex = 49;
            this.lblRoomWidth.Text = "Room Width";
            // 
            // cmbbxRoomDepth
            // 
            this.cmbbxRoomDepth.FormattingEnabled = true;
            this.cmbbxRoomDepth.Location = new System.Drawing.Point(93, 87);
            this.cmbbxRoomDepth.Name = "cmbbxRoomDepth";
            this.cmbbxRoomDepth.Size = new System.Drawing.Size(139, 21);
            this.cmbbxRoomDepth.TabIndex = 3;
            // 
            // grpBxRoomJustify
            // 
            this.grpBxRoomJustify.Controls.Add(this.rdBtnInside);
            this.grpBxRoomJustify.Controls.Add(this.rdBtnCenter);
            this.grpBxRoomJustify.Controls.Add(this.rdBtnOutside);
            this.grpBxRoomJustify.Location = new System.Drawing.Point(10, 114);
            this.grpBxRoomJustify.Name = "grpBxRoomJustify";
            this.grpBxRoomJustify.Size = new System.Drawing.Size(222, 50);
            this.grpBxRoomJustify.TabIndex = 48;
            this.grpBxRoomJustify.TabStop = false;
            this.grpBxRoomJustify.Text = "Justify";
            // 
            // rdBtnInside
            // 
            this.rdBtnInside.AutoSize = true;
            this.rdBtnInside.Location = new System.Drawing.Point(135, 19);
            this.rdBtnInside.Name = "rdBtnInside";
            this.rdBtnInside.Size = new System.Drawing.Size(53, 17);
            this.rdBtnInside.TabIndex = 2;
            this.rdBtnInside.TabStop = true;
            this.rdBtnInside.Text = "Inside";
            this.rdBtnInside.UseVisualStyleBackColor = true;
            // 
            // rdBtnCenter
            // 
            this.rdBtnCenter.AutoSize = true;
            this.rdBtnCenter.Location = new System.Drawing.Point(73, 19);
            this.rdBtnCenter.Name = "rdBtnCenter";
            this.rdBtnCenter.Size = new System.Drawing.Size(56, 17);
            this.rdBtnCenter.TabIndex = 1;
            this.rdBtnCenter.TabStop = true;
            this.rdBtnCenter.Text = "Center";
            this.rdBtnCenter.UseVisualStyleBackColor = true;
            // 
            // rdBtnOutside
            // 
            this.rdBtnOutside.AutoSize = true;
            this.rdBtnOutside.Location = new System.Drawing.Point(6, 19);
            this.rdBtnOutside.Name = "rdBtnOutside";
            this.rdBtnOutside.Size = new System.Drawing.Size(61, 17);
            this.rdBtnOutside.TabIndex = 0;
            this.rdBtnOutside.TabStop = true;
            this.rdBtnOutside.Text = "Outside";
            this.rdBtnOutside.UseVisualStyleBackColor = true;
            // 
            // lblRoomWallHeight
            // 
            this.lblRoomWallHeight.AutoSize = true;
            this.lblRoomWallHeight.Location = new System.Drawing.Point(7, 38);
            this.lblRoomWallHeight.Name = "lblRoomWallHeight";
            this.lblRoomWallHeight.Size = new System.Drawing.Size(62, 13);
            this.lblRoomWallHeight.TabIndex = 46;
            this.lblRoomWallHeight.Text = "Wall Height";
            // 
            // cmbbxRoomThickness
            // 
            this.cmbbxRoomThickness.FormattingEnabled = true;
            this.cmbbxRoomThickness.Location = new System.Drawing.Point(93, 6);
            this.cmbbxRoomThickness.Name = "cmbbxRoomThickness";
            this.cmbbxRoomThickness.Size = new System.Drawing.Size(139, 21);
            this.cmbbxRoomThickness.TabIndex = 0;
            // 
            // lblRoomWallThickness
            // 
            this.lblRoomWallThickness.AutoSize = true;
            this.lblRoomWallThickness.Location = new System.Drawing.Point(7, 11);
            this.lblRoomWallThickness.Name = "lblRoomWallThickness";
            this.lblRoomWallThickness.Size = new System.Drawing.Size(80, 13);
            this.lblRoomWallThickness.TabIndex = 44;
            this.lblRoomWallThickness.Text = "Wall Thickness";
            // 
            // cmbbxRoomHeight
            // 
            this.cmbbxRoomHeight.FormattingEnabled = true;
            this.cmbbxRoomHeight.Location = new System.Drawing.Point(93, 33);
            this.cmbbxRoomHeight.Name = "cmbbxRoomHeight";
            this.cmbbxRoomHeight.Size = new System.Drawing.Size(139, 21);
            this.cmbbxRoomHeight.TabIndex = 1;
            // 
            // txtBxVersion
            // 
            this.txtBxVersion.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxVersion.Location = new System.Drawing.Point(158, 318);
            this.txtBxVersion.Name = "txtBxVersion";
            this.txtBxVersion.Size = new System.Drawing.Size(100, 13);
            this.txtBxVersion.TabIndex = 53;
            this.txtBxVersion.TabStop = false;
            // 
            // chkbxAllowTooltips
            // 
            this.chkbxAllowTooltips.AutoSize = true;
            this.chkbxAllowTooltips.Location = new System.Drawing.Point(12, 314);
            this.chkbxAllowTooltips.Name = "chkbxAllowTooltips";
            this.chkbxAllowTooltips.Size = new System.Drawing.Size(91, 17);
            this.chkbxAllowTooltips.TabIndex = 52;
            this.chkbxAllowTooltips.TabStop = false;
            this.chkbxAllowTooltips.Text = "Allow Tooltips";
            this.chkbxAllowTooltips.UseVisualStyleBackColor = true;
            this.chkbxAllowTooltips.Visible = false;
            // 
            // btnApply
            // 
            this.btnApply.Image = global::dordeLin.Properties.Resources.CheckMarkGreen32;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(172, 268);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Draw";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::dordeLin.Properties.Resources.RedXMark32;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(12, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // WallFormWithTabs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(270, 339);
            this.Controls.Add(this.txtBxVersion);
            this.Controls.Add(this.chkbxAllowTooltips);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tbCtrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WallFormWithTabs";
            this.Text = "Draw Walls";
            this.tbCtrl.ResumeLayout(false);
            this.tbPgWall.ResumeLayout(false);
            this.tbPgWall.PerformLayout();
            this.grpBxEndCaps.ResumeLayout(false);
            this.grpBxEndCaps.PerformLayout();
            this.grpBxJustify.ResumeLayout(false);
            this.grpBxJustify.PerformLayout();
            this.tbPgRoom.ResumeLayout(false);
            this.tbPgRoom.PerformLayout();
            this.grpBxRoomJustify.ResumeLayout(false);
            this.grpBxRoomJustify.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
