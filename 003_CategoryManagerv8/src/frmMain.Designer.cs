using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using CategoryManager.v8.My;
using CategoryManager.v8;

namespace CategoryManager.v8
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmMain : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            ContextMenuStrip1 = new ContextMenuStrip(components);
            SelectAllToolStripMenuItem = new ToolStripMenuItem();
            SymbolToolStripMenuItem = new ToolStripMenuItem();
            InstallTextToolStripMenuItem = new ToolStripMenuItem();
            PartNumberToolStripMenuItem = new ToolStripMenuItem();
            ClearAllToolStripMenuItem = new ToolStripMenuItem();
            SymbolToolStripMenuItem1 = new ToolStripMenuItem();
            InstallTextToolStripMenuItem1 = new ToolStripMenuItem();
            PartNumberToolStripMenuItem1 = new ToolStripMenuItem();
            btnLoad = new Button();
            lstViews = new ListBox();
            ContextMenuStrip2 = new ContextMenuStrip(components);
            NewToolStripMenuItem = new ToolStripMenuItem();
            RemoveToolStripMenuItem = new ToolStripMenuItem();
            SaveAsToolStripMenuItem = new ToolStripMenuItem();
            SplitContainer1 = new SplitContainer();
            Label1 = new Label();
            TriStateTreeView1 = new TriStateTreeView();
            Label2 = new Label();
            MenuStrip1 = new MenuStrip();
            FileToolStripMenuItem = new ToolStripMenuItem();
            mnuNewView = new ToolStripMenuItem();
            mnuSaveView = new ToolStripMenuItem();
            ToolStripSeparator1 = new ToolStripSeparator();
            mnuExit = new ToolStripMenuItem();
            EditToolStripMenuItem = new ToolStripMenuItem();
            mnuRemoveView = new ToolStripMenuItem();
            ToolStripSeparator2 = new ToolStripSeparator();
            mnuSelectAll = new ToolStripMenuItem();
            mnuSelSym = new ToolStripMenuItem();
            mnuSelText = new ToolStripMenuItem();
            mnuSelPN = new ToolStripMenuItem();
            mnuClearAll = new ToolStripMenuItem();
            mnuClearSym = new ToolStripMenuItem();
            mnuClearText = new ToolStripMenuItem();
            mnuClearPN = new ToolStripMenuItem();
            ToolsToolStripMenuItem = new ToolStripMenuItem();
            mnuManageLayers = new ToolStripMenuItem();
            HelpToolStripMenuItem = new ToolStripMenuItem();
            mnuViewHelp = new ToolStripMenuItem();
            ContextMenuStrip1.SuspendLayout();
            ContextMenuStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)SplitContainer1).BeginInit();
            SplitContainer1.Panel1.SuspendLayout();
            SplitContainer1.Panel2.SuspendLayout();
            SplitContainer1.SuspendLayout();
            MenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // ContextMenuStrip1
            // 
            ContextMenuStrip1.Items.AddRange(new ToolStripItem[] { SelectAllToolStripMenuItem, ClearAllToolStripMenuItem });
            ContextMenuStrip1.Name = "ContextMenuStrip1";
            ContextMenuStrip1.Size = new Size(123, 48);
            // 
            // SelectAllToolStripMenuItem
            // 
            SelectAllToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { SymbolToolStripMenuItem, InstallTextToolStripMenuItem, PartNumberToolStripMenuItem });
            SelectAllToolStripMenuItem.Name = "SelectAllToolStripMenuItem";
            SelectAllToolStripMenuItem.Size = new Size(122, 22);
            SelectAllToolStripMenuItem.Text = "Select All";
            // 
            // SymbolToolStripMenuItem
            // 
            SymbolToolStripMenuItem.Name = "SymbolToolStripMenuItem";
            SymbolToolStripMenuItem.Size = new Size(142, 22);
            SymbolToolStripMenuItem.Text = "Symbol";
            // 
            // InstallTextToolStripMenuItem
            // 
            InstallTextToolStripMenuItem.Name = "InstallTextToolStripMenuItem";
            InstallTextToolStripMenuItem.Size = new Size(142, 22);
            InstallTextToolStripMenuItem.Text = "Install Text";
            // 
            // PartNumberToolStripMenuItem
            // 
            PartNumberToolStripMenuItem.Name = "PartNumberToolStripMenuItem";
            PartNumberToolStripMenuItem.Size = new Size(142, 22);
            PartNumberToolStripMenuItem.Text = "Part Number";
            // 
            // ClearAllToolStripMenuItem
            // 
            ClearAllToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { SymbolToolStripMenuItem1, InstallTextToolStripMenuItem1, PartNumberToolStripMenuItem1 });
            ClearAllToolStripMenuItem.Name = "ClearAllToolStripMenuItem";
            ClearAllToolStripMenuItem.Size = new Size(122, 22);
            ClearAllToolStripMenuItem.Text = "Clear All";
            // 
            // SymbolToolStripMenuItem1
            // 
            SymbolToolStripMenuItem1.Name = "SymbolToolStripMenuItem1";
            SymbolToolStripMenuItem1.Size = new Size(142, 22);
            SymbolToolStripMenuItem1.Text = "Symbol";
            // 
            // InstallTextToolStripMenuItem1
            // 
            InstallTextToolStripMenuItem1.Name = "InstallTextToolStripMenuItem1";
            InstallTextToolStripMenuItem1.Size = new Size(142, 22);
            InstallTextToolStripMenuItem1.Text = "Install Text";
            // 
            // PartNumberToolStripMenuItem1
            // 
            PartNumberToolStripMenuItem1.Name = "PartNumberToolStripMenuItem1";
            PartNumberToolStripMenuItem1.Size = new Size(142, 22);
            PartNumberToolStripMenuItem1.Text = "Part Number";
            // 
            // btnLoad
            // 
            btnLoad.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnLoad.Location = new System.Drawing.Point(581, 404);
            btnLoad.Name = "btnLoad";
            btnLoad.Size = new Size(75, 23);
            btnLoad.TabIndex = 8;
            btnLoad.Text = "Load View";
            btnLoad.UseVisualStyleBackColor = true;
            // 
            // lstViews
            // 
            lstViews.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstViews.ContextMenuStrip = ContextMenuStrip2;
            lstViews.FormattingEnabled = true;
            lstViews.IntegralHeight = false;
            lstViews.Location = new System.Drawing.Point(0, 18);
            lstViews.Name = "lstViews";
            lstViews.Size = new Size(130, 348);
            lstViews.TabIndex = 13;
            // 
            // ContextMenuStrip2
            // 
            ContextMenuStrip2.Items.AddRange(new ToolStripItem[] { NewToolStripMenuItem, RemoveToolStripMenuItem, SaveAsToolStripMenuItem });
            ContextMenuStrip2.Name = "ContextMenuStrip2";
            ContextMenuStrip2.Size = new Size(152, 70);
            // 
            // NewToolStripMenuItem
            // 
            NewToolStripMenuItem.Name = "NewToolStripMenuItem";
            NewToolStripMenuItem.Size = new Size(151, 22);
            NewToolStripMenuItem.Text = "New View";
            // 
            // RemoveToolStripMenuItem
            // 
            RemoveToolStripMenuItem.Name = "RemoveToolStripMenuItem";
            RemoveToolStripMenuItem.Size = new Size(151, 22);
            RemoveToolStripMenuItem.Text = "Remove View";
            // 
            // SaveAsToolStripMenuItem
            // 
            SaveAsToolStripMenuItem.Name = "SaveAsToolStripMenuItem";
            SaveAsToolStripMenuItem.Size = new Size(151, 22);
            SaveAsToolStripMenuItem.Text = "Save View As...";
            // 
            // SplitContainer1
            // 
            SplitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SplitContainer1.FixedPanel = FixedPanel.Panel1;
            SplitContainer1.Location = new System.Drawing.Point(12, 32);
            SplitContainer1.Name = "SplitContainer1";
            // 
            // SplitContainer1.Panel1
            // 
            SplitContainer1.Panel1.Controls.Add(Label1);
            SplitContainer1.Panel1.Controls.Add(lstViews);
            // 
            // SplitContainer1.Panel2
            // 
            SplitContainer1.Panel2.Controls.Add(TriStateTreeView1);
            SplitContainer1.Panel2.Controls.Add(Label2);
            SplitContainer1.Size = new Size(646, 366);
            SplitContainer1.SplitterDistance = 130;
            SplitContainer1.SplitterWidth = 8;
            SplitContainer1.TabIndex = 14;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.BackColor = Color.Transparent;
            Label1.Location = new System.Drawing.Point(-2, 0);
            Label1.Name = "Label1";
            Label1.Size = new Size(38, 13);
            Label1.TabIndex = 14;
            Label1.Text = "Views:";
            // 
            // TriStateTreeView1
            // 
            TriStateTreeView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TriStateTreeView1.ContextMenuStrip = ContextMenuStrip1;
            TriStateTreeView1.Location = new System.Drawing.Point(0, 18);
            TriStateTreeView1.Name = "TriStateTreeView1";
            TriStateTreeView1.Size = new Size(504, 348);
            TriStateTreeView1.TabIndex = 11;
            TriStateTreeView1.TriStateStyleProperty = TriStateTreeView.TriStateStyles.Standard;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.BackColor = Color.Transparent;
            Label2.Location = new System.Drawing.Point(3, 0);
            Label2.Name = "Label2";
            Label2.Size = new Size(60, 13);
            Label2.TabIndex = 7;
            Label2.Text = "Categories:";
            // 
            // MenuStrip1
            // 
            MenuStrip1.Items.AddRange(new ToolStripItem[] { FileToolStripMenuItem, EditToolStripMenuItem, ToolsToolStripMenuItem, HelpToolStripMenuItem });
            MenuStrip1.Location = new System.Drawing.Point(0, 0);
            MenuStrip1.Name = "MenuStrip1";
            MenuStrip1.Size = new Size(670, 24);
            MenuStrip1.TabIndex = 18;
            MenuStrip1.Text = "MenuStrip1";
            // 
            // FileToolStripMenuItem
            // 
            FileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { mnuNewView, mnuSaveView, ToolStripSeparator1, mnuExit });
            FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            FileToolStripMenuItem.Size = new Size(37, 20);
            FileToolStripMenuItem.Text = "File";
            // 
            // mnuNewView
            // 
            mnuNewView.Name = "mnuNewView";
            mnuNewView.Size = new Size(151, 22);
            mnuNewView.Text = "New View";
            // 
            // mnuSaveView
            // 
            mnuSaveView.Name = "mnuSaveView";
            mnuSaveView.Size = new Size(151, 22);
            mnuSaveView.Text = "Save View As...";
            // 
            // ToolStripSeparator1
            // 
            ToolStripSeparator1.Name = "ToolStripSeparator1";
            ToolStripSeparator1.Size = new Size(148, 6);
            // 
            // mnuExit
            // 
            mnuExit.Name = "mnuExit";
            mnuExit.Size = new Size(151, 22);
            mnuExit.Text = "Exit";
            // 
            // EditToolStripMenuItem
            // 
            EditToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { mnuRemoveView, ToolStripSeparator2, mnuSelectAll, mnuClearAll });
            EditToolStripMenuItem.Name = "EditToolStripMenuItem";
            EditToolStripMenuItem.Size = new Size(39, 20);
            EditToolStripMenuItem.Text = "Edit";
            // 
            // mnuRemoveView
            // 
            mnuRemoveView.Name = "mnuRemoveView";
            mnuRemoveView.Size = new Size(145, 22);
            mnuRemoveView.Text = "Remove View";
            // 
            // ToolStripSeparator2
            // 
            ToolStripSeparator2.Name = "ToolStripSeparator2";
            ToolStripSeparator2.Size = new Size(142, 6);
            // 
            // mnuSelectAll
            // 
            mnuSelectAll.DropDownItems.AddRange(new ToolStripItem[] { mnuSelSym, mnuSelText, mnuSelPN });
            mnuSelectAll.Name = "mnuSelectAll";
            mnuSelectAll.Size = new Size(145, 22);
            mnuSelectAll.Text = "Select All";
            // 
            // mnuSelSym
            // 
            mnuSelSym.Name = "mnuSelSym";
            mnuSelSym.Size = new Size(142, 22);
            mnuSelSym.Text = "Symbol";
            // 
            // mnuSelText
            // 
            mnuSelText.Name = "mnuSelText";
            mnuSelText.Size = new Size(142, 22);
            mnuSelText.Text = "Install Text";
            // 
            // mnuSelPN
            // 
            mnuSelPN.Name = "mnuSelPN";
            mnuSelPN.Size = new Size(142, 22);
            mnuSelPN.Text = "Part Number";
            // 
            // mnuClearAll
            // 
            mnuClearAll.DropDownItems.AddRange(new ToolStripItem[] { mnuClearSym, mnuClearText, mnuClearPN });
            mnuClearAll.Name = "mnuClearAll";
            mnuClearAll.Size = new Size(145, 22);
            mnuClearAll.Text = "Clear All";
            // 
            // mnuClearSym
            // 
            mnuClearSym.Name = "mnuClearSym";
            mnuClearSym.Size = new Size(142, 22);
            mnuClearSym.Text = "Symbol";
            // 
            // mnuClearText
            // 
            mnuClearText.Name = "mnuClearText";
            mnuClearText.Size = new Size(142, 22);
            mnuClearText.Text = "Install Text";
            // 
            // mnuClearPN
            // 
            mnuClearPN.Name = "mnuClearPN";
            mnuClearPN.Size = new Size(142, 22);
            mnuClearPN.Text = "Part Number";
            // 
            // ToolsToolStripMenuItem
            // 
            ToolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { mnuManageLayers });
            ToolsToolStripMenuItem.Name = "ToolsToolStripMenuItem";
            ToolsToolStripMenuItem.Size = new Size(46, 20);
            ToolsToolStripMenuItem.Text = "Tools";
            // 
            // mnuManageLayers
            // 
            mnuManageLayers.Name = "mnuManageLayers";
            mnuManageLayers.Size = new Size(153, 22);
            mnuManageLayers.Text = "Manage Layers";
            // 
            // HelpToolStripMenuItem
            // 
            HelpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { mnuViewHelp });
            HelpToolStripMenuItem.Name = "HelpToolStripMenuItem";
            HelpToolStripMenuItem.Size = new Size(44, 20);
            HelpToolStripMenuItem.Text = "Help";
            // 
            // mnuViewHelp
            // 
            mnuViewHelp.Name = "mnuViewHelp";
            mnuViewHelp.Size = new Size(127, 22);
            mnuViewHelp.Text = "View Help";
            // 
            // frmMain
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(670, 438);
            Controls.Add(MenuStrip1);
            Controls.Add(SplitContainer1);
            Controls.Add(btnLoad);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = MenuStrip1;
            MinimumSize = new Size(375, 200);
            Name = "frmMain";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Category Manager";
            ContextMenuStrip1.ResumeLayout(false);
            ContextMenuStrip2.ResumeLayout(false);
            SplitContainer1.Panel1.ResumeLayout(false);
            SplitContainer1.Panel1.PerformLayout();
            SplitContainer1.Panel2.ResumeLayout(false);
            SplitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)SplitContainer1).EndInit();
            SplitContainer1.ResumeLayout(false);
            MenuStrip1.ResumeLayout(false);
            MenuStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private Button _btnLoad;

        internal virtual Button btnLoad
        {
            get
            {
                return _btnLoad;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = btnLoad_Click;
                if (_btnLoad != null)
                {
                    _btnLoad.Click -= eventHandler;
                }

                _btnLoad = value;
                if (_btnLoad != null)
                {
                    _btnLoad.Click += eventHandler;
                }
            }
        }

        private ContextMenuStrip _ContextMenuStrip1;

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

        private ToolStripMenuItem _SelectAllToolStripMenuItem;

        internal virtual ToolStripMenuItem SelectAllToolStripMenuItem
        {
            get
            {
                return _SelectAllToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _SelectAllToolStripMenuItem = value;
            }
        }

        private ToolStripMenuItem _SymbolToolStripMenuItem;

        internal virtual ToolStripMenuItem SymbolToolStripMenuItem
        {
            get
            {
                return _SymbolToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = SymbolToolStripMenuItem_Click;
                if (_SymbolToolStripMenuItem != null)
                {
                    _SymbolToolStripMenuItem.Click -= eventHandler;
                }

                _SymbolToolStripMenuItem = value;
                if (_SymbolToolStripMenuItem != null)
                {
                    _SymbolToolStripMenuItem.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _InstallTextToolStripMenuItem;

        internal virtual ToolStripMenuItem InstallTextToolStripMenuItem
        {
            get
            {
                return _InstallTextToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = InstallTextToolStripMenuItem_Click;
                if (_InstallTextToolStripMenuItem != null)
                {
                    _InstallTextToolStripMenuItem.Click -= eventHandler;
                }

                _InstallTextToolStripMenuItem = value;
                if (_InstallTextToolStripMenuItem != null)
                {
                    _InstallTextToolStripMenuItem.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _PartNumberToolStripMenuItem;

        internal virtual ToolStripMenuItem PartNumberToolStripMenuItem
        {
            get
            {
                return _PartNumberToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = PartNumberToolStripMenuItem_Click;
                if (_PartNumberToolStripMenuItem != null)
                {
                    _PartNumberToolStripMenuItem.Click -= eventHandler;
                }

                _PartNumberToolStripMenuItem = value;
                if (_PartNumberToolStripMenuItem != null)
                {
                    _PartNumberToolStripMenuItem.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _ClearAllToolStripMenuItem;

        internal virtual ToolStripMenuItem ClearAllToolStripMenuItem
        {
            get
            {
                return _ClearAllToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ClearAllToolStripMenuItem = value;
            }
        }

        private ToolStripMenuItem _SymbolToolStripMenuItem1;

        internal virtual ToolStripMenuItem SymbolToolStripMenuItem1
        {
            get
            {
                return _SymbolToolStripMenuItem1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = SymbolToolStripMenuItem1_Click;
                if (_SymbolToolStripMenuItem1 != null)
                {
                    _SymbolToolStripMenuItem1.Click -= eventHandler;
                }

                _SymbolToolStripMenuItem1 = value;
                if (_SymbolToolStripMenuItem1 != null)
                {
                    _SymbolToolStripMenuItem1.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _InstallTextToolStripMenuItem1;

        internal virtual ToolStripMenuItem InstallTextToolStripMenuItem1
        {
            get
            {
                return _InstallTextToolStripMenuItem1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = InstallTextToolStripMenuItem1_Click;
                if (_InstallTextToolStripMenuItem1 != null)
                {
                    _InstallTextToolStripMenuItem1.Click -= eventHandler;
                }

                _InstallTextToolStripMenuItem1 = value;
                if (_InstallTextToolStripMenuItem1 != null)
                {
                    _InstallTextToolStripMenuItem1.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _PartNumberToolStripMenuItem1;

        internal virtual ToolStripMenuItem PartNumberToolStripMenuItem1
        {
            get
            {
                return _PartNumberToolStripMenuItem1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = PartNumberToolStripMenuItem1_Click;
                if (_PartNumberToolStripMenuItem1 != null)
                {
                    _PartNumberToolStripMenuItem1.Click -= eventHandler;
                }

                _PartNumberToolStripMenuItem1 = value;
                if (_PartNumberToolStripMenuItem1 != null)
                {
                    _PartNumberToolStripMenuItem1.Click += eventHandler;
                }
            }
        }

        private ListBox _lstViews;

        internal virtual ListBox lstViews
        {
            get
            {
                return _lstViews;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                MouseEventHandler mouseEventHandler = lstViews_MouseClick;
                KeyEventHandler keyEventHandler = lstViews_KeyDown;
                if (_lstViews != null)
                {
                    _lstViews.MouseClick -= mouseEventHandler;
                    _lstViews.KeyDown -= keyEventHandler;
                }

                _lstViews = value;
                if (_lstViews != null)
                {
                    _lstViews.MouseClick += mouseEventHandler;
                    _lstViews.KeyDown += keyEventHandler;
                }
            }
        }

        private SplitContainer _SplitContainer1;

        internal virtual SplitContainer SplitContainer1
        {
            get
            {
                return _SplitContainer1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _SplitContainer1 = value;
            }
        }

        private Label _Label1;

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

        private Label _Label2;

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

        private ContextMenuStrip _ContextMenuStrip2;

        internal virtual ContextMenuStrip ContextMenuStrip2
        {
            get
            {
                return _ContextMenuStrip2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ContextMenuStrip2 = value;
            }
        }

        private ToolStripMenuItem _RemoveToolStripMenuItem;

        internal virtual ToolStripMenuItem RemoveToolStripMenuItem
        {
            get
            {
                return _RemoveToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = RemoveToolStripMenuItem_Click;
                if (_RemoveToolStripMenuItem != null)
                {
                    _RemoveToolStripMenuItem.Click -= eventHandler;
                }

                _RemoveToolStripMenuItem = value;
                if (_RemoveToolStripMenuItem != null)
                {
                    _RemoveToolStripMenuItem.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _NewToolStripMenuItem;

        internal virtual ToolStripMenuItem NewToolStripMenuItem
        {
            get
            {
                return _NewToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = NewToolStripMenuItem_Click;
                if (_NewToolStripMenuItem != null)
                {
                    _NewToolStripMenuItem.Click -= eventHandler;
                }

                _NewToolStripMenuItem = value;
                if (_NewToolStripMenuItem != null)
                {
                    _NewToolStripMenuItem.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _SaveAsToolStripMenuItem;

        internal virtual ToolStripMenuItem SaveAsToolStripMenuItem
        {
            get
            {
                return _SaveAsToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = SaveAsToolStripMenuItem_Click;
                if (_SaveAsToolStripMenuItem != null)
                {
                    _SaveAsToolStripMenuItem.Click -= eventHandler;
                }

                _SaveAsToolStripMenuItem = value;
                if (_SaveAsToolStripMenuItem != null)
                {
                    _SaveAsToolStripMenuItem.Click += eventHandler;
                }
            }
        }

        private MenuStrip _MenuStrip1;

        internal virtual MenuStrip MenuStrip1
        {
            get
            {
                return _MenuStrip1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MenuStrip1 = value;
            }
        }

        private ToolStripMenuItem _FileToolStripMenuItem;

        internal virtual ToolStripMenuItem FileToolStripMenuItem
        {
            get
            {
                return _FileToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _FileToolStripMenuItem = value;
            }
        }

        private ToolStripMenuItem _mnuExit;

        internal virtual ToolStripMenuItem mnuExit
        {
            get
            {
                return _mnuExit;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = mnuExit_Click;
                if (_mnuExit != null)
                {
                    _mnuExit.Click -= eventHandler;
                }

                _mnuExit = value;
                if (_mnuExit != null)
                {
                    _mnuExit.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _EditToolStripMenuItem;

        internal virtual ToolStripMenuItem EditToolStripMenuItem
        {
            get
            {
                return _EditToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _EditToolStripMenuItem = value;
            }
        }

        private ToolStripMenuItem _ToolsToolStripMenuItem;

        internal virtual ToolStripMenuItem ToolsToolStripMenuItem
        {
            get
            {
                return _ToolsToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolsToolStripMenuItem = value;
            }
        }

        private ToolStripMenuItem _mnuSelectAll;

        internal virtual ToolStripMenuItem mnuSelectAll
        {
            get
            {
                return _mnuSelectAll;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuSelectAll = value;
            }
        }

        private ToolStripMenuItem _mnuSelSym;

        internal virtual ToolStripMenuItem mnuSelSym
        {
            get
            {
                return _mnuSelSym;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = mnuSelSym_Click;
                if (_mnuSelSym != null)
                {
                    _mnuSelSym.Click -= eventHandler;
                }

                _mnuSelSym = value;
                if (_mnuSelSym != null)
                {
                    _mnuSelSym.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _mnuSelText;

        internal virtual ToolStripMenuItem mnuSelText
        {
            get
            {
                return _mnuSelText;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = mnuSelText_Click;
                if (_mnuSelText != null)
                {
                    _mnuSelText.Click -= eventHandler;
                }

                _mnuSelText = value;
                if (_mnuSelText != null)
                {
                    _mnuSelText.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _mnuSelPN;

        internal virtual ToolStripMenuItem mnuSelPN
        {
            get
            {
                return _mnuSelPN;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = mnuSelPN_Click;
                if (_mnuSelPN != null)
                {
                    _mnuSelPN.Click -= eventHandler;
                }

                _mnuSelPN = value;
                if (_mnuSelPN != null)
                {
                    _mnuSelPN.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _mnuClearAll;

        internal virtual ToolStripMenuItem mnuClearAll
        {
            get
            {
                return _mnuClearAll;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuClearAll = value;
            }
        }

        private ToolStripMenuItem _mnuClearSym;

        internal virtual ToolStripMenuItem mnuClearSym
        {
            get
            {
                return _mnuClearSym;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = mnuClearSym_Click;
                if (_mnuClearSym != null)
                {
                    _mnuClearSym.Click -= eventHandler;
                }

                _mnuClearSym = value;
                if (_mnuClearSym != null)
                {
                    _mnuClearSym.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _mnuClearText;

        internal virtual ToolStripMenuItem mnuClearText
        {
            get
            {
                return _mnuClearText;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = mnuClearText_Click;
                if (_mnuClearText != null)
                {
                    _mnuClearText.Click -= eventHandler;
                }

                _mnuClearText = value;
                if (_mnuClearText != null)
                {
                    _mnuClearText.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _mnuClearPN;

        internal virtual ToolStripMenuItem mnuClearPN
        {
            get
            {
                return _mnuClearPN;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = mnuClearPN_Click;
                if (_mnuClearPN != null)
                {
                    _mnuClearPN.Click -= eventHandler;
                }

                _mnuClearPN = value;
                if (_mnuClearPN != null)
                {
                    _mnuClearPN.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _mnuManageLayers;

        internal virtual ToolStripMenuItem mnuManageLayers
        {
            get
            {
                return _mnuManageLayers;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = mnuManageLayers_Click;
                if (_mnuManageLayers != null)
                {
                    _mnuManageLayers.Click -= eventHandler;
                }

                _mnuManageLayers = value;
                if (_mnuManageLayers != null)
                {
                    _mnuManageLayers.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _mnuNewView;

        internal virtual ToolStripMenuItem mnuNewView
        {
            get
            {
                return _mnuNewView;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = mnuNewView_Click;
                if (_mnuNewView != null)
                {
                    _mnuNewView.Click -= eventHandler;
                }

                _mnuNewView = value;
                if (_mnuNewView != null)
                {
                    _mnuNewView.Click += eventHandler;
                }
            }
        }

        private ToolStripMenuItem _mnuSaveView;

        internal virtual ToolStripMenuItem mnuSaveView
        {
            get
            {
                return _mnuSaveView;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = mnuSaveView_Click;
                if (_mnuSaveView != null)
                {
                    _mnuSaveView.Click -= eventHandler;
                }

                _mnuSaveView = value;
                if (_mnuSaveView != null)
                {
                    _mnuSaveView.Click += eventHandler;
                }
            }
        }

        private ToolStripSeparator _ToolStripSeparator1;

        internal virtual ToolStripSeparator ToolStripSeparator1
        {
            get
            {
                return _ToolStripSeparator1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripSeparator1 = value;
            }
        }

        private ToolStripMenuItem _mnuRemoveView;

        internal virtual ToolStripMenuItem mnuRemoveView
        {
            get
            {
                return _mnuRemoveView;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = mnuRemoveView_Click;
                if (_mnuRemoveView != null)
                {
                    _mnuRemoveView.Click -= eventHandler;
                }

                _mnuRemoveView = value;
                if (_mnuRemoveView != null)
                {
                    _mnuRemoveView.Click += eventHandler;
                }
            }
        }

        private ToolStripSeparator _ToolStripSeparator2;

        internal virtual ToolStripSeparator ToolStripSeparator2
        {
            get
            {
                return _ToolStripSeparator2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripSeparator2 = value;
            }
        }

        private ToolStripMenuItem _HelpToolStripMenuItem;

        internal virtual ToolStripMenuItem HelpToolStripMenuItem
        {
            get
            {
                return _HelpToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _HelpToolStripMenuItem = value;
            }
        }

        private ToolStripMenuItem _mnuViewHelp;

        internal virtual ToolStripMenuItem mnuViewHelp
        {
            get
            {
                return _mnuViewHelp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuViewHelp = value;
            }
        }

        private TriStateTreeView _TriStateTreeView1;

        internal virtual TriStateTreeView TriStateTreeView1
        {
            get
            {
                return _TriStateTreeView1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                TreeViewEventHandler treeViewEventHandler = TreeView1_AfterCheck;
                if (_TriStateTreeView1 != null)
                {
                    _TriStateTreeView1.AfterCheck -= treeViewEventHandler;
                }

                _TriStateTreeView1 = value;
                if (_TriStateTreeView1 != null)
                {
                    _TriStateTreeView1.AfterCheck += treeViewEventHandler;
                }
            }
        }
    }
}
