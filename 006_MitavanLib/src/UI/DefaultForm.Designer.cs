using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.Themes;
using Mitavan.Lib;
using Mitavan.Lib.Tutorials;

namespace Mitavan.Lib.UI
{
    public class DefaultForm : C1.Win.Ribbon.C1RibbonForm, ITutorialHost
    {
        public System.Windows.Forms.Form HostForm => this;
        public IReadOnlyDictionary<string, System.Windows.Forms.Control> ControlMap => TutorialHostDefaults.EmptyControlMap;
        public bool isDarkMode = false;
        public Color ThemeColor;
        public Color ThemeBackColor;
        public Color ThemeForeColor;
        private TutorialController? _controller;
        private string? _activeTutorialStateKey;
        public string ThemeName = "(default)";
        public C1ThemeController c1ThemeController1;
        private System.ComponentModel.IContainer components = null;

        public DefaultForm ()
        {
            InitializeComponent ();

            SetDarkMode ();
            // This event will trigger SetTheme when the control is fully loaded
            this.Load += DefaultForm_Load;
        }

        private void DefaultForm_Load (object? sender, EventArgs e)
        {
            SetTheme ();
            foreach (var control in GetDescendantControls (this))
            {
                TryWireObjectClickTutorial (control, control.Name);
            }

            foreach (var item in GetToolStripItems (this))
            {
                TryWireObjectClickTutorial (item, item.Name);
            }

            var formType = this.GetType ();
            var flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            foreach (var field in formType.GetFields (flags))
            {
                var target = field.GetValue (this);
                if (target == null)
                {
                    continue;
                }

                if (target is System.Windows.Forms.Control || target is System.Windows.Forms.ToolStripItem)
                {
                    continue;
                }

                var clickEvent = target.GetType ().GetEvent ("Click");
                if (clickEvent == null || clickEvent.EventHandlerType != typeof (EventHandler))
                {
                    continue;
                }

                var nameProperty = target.GetType ().GetProperty ("Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                var targetName = nameProperty?.PropertyType == typeof (string) ? nameProperty.GetValue (target) as string : null;
                if (string.IsNullOrWhiteSpace (targetName))
                {
                    continue;
                }

                TryWireObjectClickTutorial (target, targetName);
            }

            EnsureTutorialSettingsInitialized ();
            EnsureTutorialControllerInitialized ();
            StartTutorial (GetTutorialStateScopeKey ());
        }

        private void StartTutorial (string stateKey, string? buttonName = null)
        {
            var solutionName = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name;
            if (string.IsNullOrWhiteSpace (solutionName))
            {
                return;
            }

            var tutorialsFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Tutorials");

            string? xmlPath = null;
            if (!string.IsNullOrWhiteSpace (buttonName))
            {
                var buttonXmlPath = System.IO.Path.Combine (tutorialsFolder, $"{solutionName}.{this.Name}.{buttonName}.xml");
                if (System.IO.File.Exists (buttonXmlPath))
                {
                    xmlPath = buttonXmlPath;
                }
            }

            if (xmlPath == null)
            {
                var formXmlPath = System.IO.Path.Combine(tutorialsFolder, solutionName + "." + this.Name + ".xml");
                if (System.IO.File.Exists (formXmlPath))
                {
                    xmlPath = formXmlPath;
                }
            }

            if (string.IsNullOrWhiteSpace (xmlPath))
            {
                return;
            }

            try
            {
                var parseResult = _controller!.LoadFromFile (xmlPath!);
                if (parseResult.Tutorial == null)
                {
                    return;
                }

                var tutorialVersion = parseResult.Tutorial.Version;
                var scopedVersion = string.IsNullOrWhiteSpace (tutorialVersion) ? "1" : tutorialVersion.Trim ();
                var versionedStateKey = stateKey + ".v" + scopedVersion;

                if (Mitavan.Lib.Properties.Settings.Default.showTutorial.Contains (versionedStateKey))
                {
                    return;
                }

                _activeTutorialStateKey = versionedStateKey;
                _controller!.Start (parseResult.Tutorial);
            }
            catch (Exception ex)
            {
                throw new Exception ($"Failed to start tutorial for '{buttonName ?? "form-level"}' with XML path '{xmlPath}': {ex.Message}", ex);
            }
        }

        public void StartTutorialByButtonName (string buttonName)
        {
            if (string.IsNullOrWhiteSpace (buttonName))
            {
                return;
            }

            EnsureTutorialSettingsInitialized ();
            EnsureTutorialControllerInitialized ();
            StartTutorial (GetTutorialStateScopeKey (buttonName), buttonName);
        }

        private void EnsureTutorialControllerInitialized ()
        {
            if (_controller != null)
            {
                return;
            }

            _controller = new TutorialController (this);
            _controller.Error += (_, message) => MessageBox.Show (this, message, "Tutorial Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            _controller.Completed += (_, _) =>
            {
                if (string.IsNullOrWhiteSpace (_activeTutorialStateKey))
                {
                    return;
                }

                if (!Mitavan.Lib.Properties.Settings.Default.showTutorial.Contains (_activeTutorialStateKey))
                {
                    Mitavan.Lib.Properties.Settings.Default.showTutorial.Add (_activeTutorialStateKey);
                }

                Mitavan.Lib.Properties.Settings.Default.Save ();
                _controller!.Dispose ();
                _controller = null;
            };
            this.FormClosed += (_, _) =>
            {
                foreach (var handlerPair in _autoTutorialClickHandlers)
                {
                    try
                    {
                        if (handlerPair.Key is System.Windows.Forms.Control control)
                        {
                            control.Click -= handlerPair.Value;
                            continue;
                        }

                        var targetType = handlerPair.Key.GetType ();
                        var clickEvent = targetType.GetEvent ("Click");
                        if (clickEvent == null)
                        {
                            continue;
                        }

                        clickEvent.RemoveEventHandler (handlerPair.Key, handlerPair.Value);
                    }
                    catch (Exception ex) when (ex is System.Reflection.TargetInvocationException || ex is InvalidOperationException || ex is MemberAccessException)
                    {
                        // Swallow removal failures for custom components that don't expose a removable Click event.
                    }
                }

                _autoTutorialClickHandlers.Clear ();

                _controller?.Dispose ();
                _controller = null;
            };
        }

        private string GetTutorialStateScopeKey (string? buttonName = null)
        {
            return string.IsNullOrWhiteSpace (buttonName)
                ? this.Name
                : this.Name + "." + buttonName;
        }

        private static void EnsureTutorialSettingsInitialized ()
        {
            if (Mitavan.Lib.Properties.Settings.Default.showTutorial == null)
            {
                Mitavan.Lib.Properties.Settings.Default.showTutorial = new System.Collections.Specialized.StringCollection ();
            }
        }

        private readonly Dictionary<object, EventHandler> _autoTutorialClickHandlers = new ();

        private void TryWireObjectClickTutorial (object target, string targetName)
        {
            if (string.IsNullOrWhiteSpace (targetName))
            {
                return;
            }

            if (_autoTutorialClickHandlers.ContainsKey(target))
            {
                return;
            }

            var solutionName = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name;
            if (string.IsNullOrWhiteSpace (solutionName))
            {
                return;
            }

            var tutorialsFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Tutorials");
            var buttonXmlPath = System.IO.Path.Combine (tutorialsFolder, $"{solutionName}.{this.Name}.{targetName}.xml");
            if (!System.IO.File.Exists (buttonXmlPath))
            {
                return;
            }

            EventHandler customTutorialHandler = (_, _) => StartTutorialByButtonName (targetName);

            if (target is System.Windows.Forms.Control control)
            {
                try
                {
                    control.Click += customTutorialHandler;
                    _autoTutorialClickHandlers[target] = customTutorialHandler;
                }
                catch (Exception ex) when (ex is System.Reflection.TargetInvocationException || ex is InvalidOperationException || ex is MemberAccessException)
                {
                    // Some controls expose Click through custom event handling that cannot be hooked externally.
                }

                return;
            }

            var clickEvent = target.GetType().GetEvent ("Click");
            if (clickEvent == null || clickEvent.EventHandlerType != typeof (EventHandler))
            {
                return;
            }

            try
            {
                clickEvent.AddEventHandler (target, customTutorialHandler);
                _autoTutorialClickHandlers[target] = customTutorialHandler;
            }
            catch (Exception ex) when (ex is System.Reflection.TargetInvocationException || ex is InvalidOperationException || ex is MemberAccessException)
            {
                // Some component click events cannot be hooked due to protected/internal subscription mechanics.
            }
        }

        private static IEnumerable<System.Windows.Forms.Control> GetDescendantControls (System.Windows.Forms.Control root)
        {
            foreach (System.Windows.Forms.Control child in root.Controls)
            {
                yield return child;

                foreach (var descendant in GetDescendantControls (child))
                {
                    yield return descendant;
                }
            }
        }

        private static IEnumerable<System.Windows.Forms.ToolStripItem> GetToolStripItems (System.Windows.Forms.Control root)
        {
            foreach (System.Windows.Forms.Control child in root.Controls)
            {
                if (child is System.Windows.Forms.ToolStrip toolStrip)
                {
                    foreach (System.Windows.Forms.ToolStripItem item in EnumerateToolStripItems (toolStrip.Items))
                    {
                        yield return item;
                    }
                }

                foreach (var nestedItem in GetToolStripItems (child))
                {
                    yield return nestedItem;
                }
            }
        }

        private static IEnumerable<System.Windows.Forms.ToolStripItem> EnumerateToolStripItems (System.Windows.Forms.ToolStripItemCollection items)
        {
            foreach (System.Windows.Forms.ToolStripItem item in items)
            {
                yield return item;

                if (item is System.Windows.Forms.ToolStripDropDownItem dropDownItem)
                {
                    foreach (var nested in EnumerateToolStripItems (dropDownItem.DropDownItems))
                    {
                        yield return nested;
                    }

                }
            }
        }

        public void SetDarkMode ()
        {
            isDarkMode = Themes.isDarkMode ();
        }

        // Set the theme for the entire form
        public void SetTheme (string themeName = "(default)")
        {
            try
            {
                if (themeName != "(default)")
                {
                    ThemeName = themeName;
                }
                else
                {
                    ThemeName = C1ThemeController.ApplicationTheme;
                }


                if (string.IsNullOrEmpty (ThemeName))
                {
                    return;
                }
                this.ResetBackgroundColor ();
                // Apply theme to the form and its controls
                ApplyTheme (this);


                ThemeColor = this.BackgroundColor;
                var theme = C1ThemeController.GetThemeByName (ThemeName);
                var item = theme.Children.GetItemByPath ("WinForms\\Containers\\BackColor");
                ThemeBackColor = ((ColorProp)item).Value;
                ThemeForeColor = this.ForeColor;


                foreach (Control ctrl in Controls)
                {
                    ApplyThemeToControls (ctrl);
                }
                this.BackgroundColor = ThemeBackColor;


            }
            catch (Exception ex)
            {
                throw new Exception ("Error setting theme: " + ex.Message, ex);
            }
        }

        private void ApplyThemeToControls (Control ctrl)
        {
            try
            {
                // Skip applying theme to specific controls
                if (ctrl is Panel panel && panel.Name == "panelRecentDocuments")
                    return;

                if (ctrl is FlowLayoutPanel flow && flow.Name == "flowLayoutPanelGettingStarted")
                    return;

                if (ctrl is DoubleBufferedPanel)
                    return;

                if (ctrl is Button button && button.FlatStyle == FlatStyle.Flat)
                {
                    if (button.Name == "btn_new")
                    {
                        button.BackColor = System.Drawing.Color.Transparent; // In fact, its parent panel has border
                        button.FlatAppearance.BorderSize = 0;
                    }
                    return; // Skip applying new theme to this button because. Looks good in dark and light mode.
                }

                ApplyTheme (ctrl);

                // Apply to child controls
                if (ctrl.HasChildren)
                {
                    foreach (Control childCtrl in ctrl.Controls)
                    {
                        ApplyThemeToControls (childCtrl);
                    }
                }
            }

            catch (Exception ex)
            {
                throw new Exception ("Error applying theme to control " + ctrl.Name + ": " + ex.Message, ex);
            }
        }


        public void ApplyTheme (Control ctrl)
        {

            try
            {
                if (ctrl is C1.Win.Command.C1DockingTabPage)
                { ctrl.BackColor = System.Drawing.SystemColors.Window; }
                if (ctrl is Panel)
                { ctrl.BackColor = System.Drawing.SystemColors.Window; }



                // Handle specific control types first
                if (ApplyStatusStripTheme (ctrl)) return;
                if (ApplyToolStripTheme (ctrl)) return;
                if (ApplyRichTextBoxTheme (ctrl)) return;
                if (ApplyGroupBoxTheme (ctrl)) return;
                if (ReplaceTabControlIfNeeded (ctrl)) return;

                // Apply theme controller for standard controls
                if (C1ThemeController.IsObjectThemeable (ctrl))
                {
                    c1ThemeController1.SetTheme (ctrl, ThemeName);
                }

                // Handle special control types
                ApplyC1DockingTabPageTheme (ctrl);
                ApplyLabelTheme (ctrl);
            }
            catch (Exception ex)
            {
                throw new Exception ("Error applying theme to control " + ctrl.Name + ": " + ex.Message, ex);
            }
        }

        private bool ApplyStatusStripTheme (Control ctrl)
        {
            if (ctrl is not StatusStrip statusStrip)
                return false;

            c1ThemeController1.SetTheme (statusStrip, ThemeName);

            var (backColor, foreColor) = GetThemeColors ("StatusStrip");
            statusStrip.BackColor = backColor;
            statusStrip.ForeColor = foreColor;

            return true;
        }

        private bool ApplyToolStripTheme (Control ctrl)
        {
            if (ctrl is not ToolStrip toolStrip || ctrl is StatusStrip)
                return false;

            c1ThemeController1.SetTheme (toolStrip, ThemeName);

            var (backColor, foreColor) = GetThemeColors ("ToolStrip");
            toolStrip.BackColor = backColor;
            toolStrip.ForeColor = foreColor;

            return true;
        }

        private bool ApplyRichTextBoxTheme (Control ctrl)
        {
            if (ctrl is not RichTextBox richTextBox)
                return false;

            richTextBox.BackColor = ThemeBackColor;
            richTextBox.ForeColor = ThemeForeColor;

            return true;
        }

        private bool ApplyGroupBoxTheme (Control ctrl)
        {
            if (ctrl is not GroupBox groupBox)
                return false;

            groupBox.BackColor = ThemeBackColor;
            groupBox.ForeColor = ThemeForeColor;

            return true;
        }

        private (Color backColor, Color foreColor) GetThemeColors (string controlType)
        {
            Color backColor = ThemeBackColor;
            Color foreColor = Color.White;

            try
            {
                var theme = C1ThemeController.GetThemeByName (ThemeName);

                // Get background color
                var backColorProp = theme.Children.GetItemByPath ($"WinForms\\{controlType}\\BackColor");
                if (backColorProp is ColorProp bgProp)
                {
                    backColor = bgProp.Value;
                }

                // Get foreground color
                var foreColorProp = theme.Children.GetItemByPath ("BaseThemeProperties\\Office2016\\Colors\\Text");
                if (foreColorProp is ColorProp fgProp)
                {
                    foreColor = fgProp.Value;
                }
                else
                {
                    var windowTextProp = theme.Children.GetItemByPath ("BaseThemeProperties\\WindowText");
                    if (windowTextProp is ColorProp wtProp)
                    {
                        foreColor = wtProp.Value;
                    }
                }
            }
            catch
            {
                // Use defaults if we can't access theme properties
            }

            return (backColor, foreColor);
        }

        private void ApplyC1DockingTabPageTheme (Control ctrl)
        {
            if (ctrl.GetType ().Name != "C1DockingTabPage")
                ResizeTabIndent (ctrl as C1.Win.Command.C1DockingTab);
            else
            {
                try
                {
                    var type = ctrl.GetType ();
                    var borderStyleProp = type.GetProperty ("BorderStyle");
                    if (borderStyleProp != null && borderStyleProp.CanWrite)
                    {
                        borderStyleProp.SetValue (ctrl, 0);
                    }
                    ctrl.BackColor = ThemeBackColor; // Optional: keep tab pages dark
                }
                catch
                {
                    // Safe fallback - ignore if property doesn't exist or can't be set
                }
            }
        }

        private bool ReplaceTabControlIfNeeded (Control ctrl)
        {
            if (ctrl is not TabControl tabControl || ctrl is BorderlessTabControl || tabControl.ItemSize.Height > 1)
                return false;

            var parentControl = tabControl.Parent;
            if (parentControl == null)
                return false;

            try
            {
                var noBorderTabControl = CreateBorderlessTabControl (tabControl);
                MoveTabPagesToNewControl (tabControl, noBorderTabControl);
                ReplaceControlInParent (tabControl, noBorderTabControl, parentControl);
                ApplyThemeToControls (noBorderTabControl);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private BorderlessTabControl CreateBorderlessTabControl (TabControl source)
        {
            return new BorderlessTabControl
            {
                Name = source.Name,
                Location = source.Location,
                Size = source.Size,
                Dock = source.Dock,
                Anchor = source.Anchor,
                TabIndex = source.TabIndex,
                Appearance = source.Appearance,
                ItemSize = source.ItemSize,
                SizeMode = source.SizeMode,
                Multiline = source.Multiline,
                Padding = new Point (0, 0),
                Margin = new Padding (0),
                BackColor = ThemeBackColor,
                ForeColor = ThemeForeColor
            };
        }

        private void MoveTabPagesToNewControl (TabControl source, BorderlessTabControl destination)
        {
            while (source.TabPages.Count > 0)
            {
                var tabPage = source.TabPages [0];
                source.TabPages.Remove (tabPage);

                // Style the tab page to match the theme and ensure no padding/margin
                tabPage.BackColor = ThemeBackColor;
                tabPage.ForeColor = ThemeForeColor;
                tabPage.Padding = new Padding (0);
                tabPage.Margin = new Padding (0);
                tabPage.UseVisualStyleBackColor = false; // Override theme controller

                destination.TabPages.Add (tabPage);
            }
        }

        private void ReplaceControlInParent (TabControl oldControl, BorderlessTabControl newControl, Control parent)
        {
            int index = parent.Controls.IndexOf (oldControl);
            parent.Controls.Remove (oldControl);
            parent.Controls.Add (newControl);
            parent.Controls.SetChildIndex (newControl, index);

            // Update field reference, declared by the nearest container (the form or a user control) that holds it
            var flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            Control owner = parent;
            var fields = owner.GetType ().GetField (oldControl.Name, flags);
            while (fields == null && owner.Parent != null)
            {
                owner = owner.Parent;
                fields = owner.GetType ().GetField (oldControl.Name, flags);
            }
            if (fields != null && fields.FieldType == typeof (TabControl))
            {
                fields.SetValue (owner, newControl);
            }

            oldControl.Dispose ();
        }

        private void ApplyLabelTheme (Control ctrl)
        {
            if (ctrl is not Label lbl)
                return;

            // Make label background transparent if supported
            var property = lbl.GetType ().GetProperty ("SupportsTransparentBackColor",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            if (property?.GetValue (lbl) is bool supportsTransparent && supportsTransparent)
            {
                lbl.BackColor = Color.Transparent;
            }

            // Apply specific styling based on Tag
            if (lbl.Tag != null)
            {
                switch (lbl.Tag.ToString ())
                {
                    case "header":
                        lbl.BackColor = System.Drawing.SystemColors.ControlLight;
                        break;
                    case "header2":
                        lbl.BackColor = System.Drawing.SystemColors.Control;
                        break;
                }
            }
        }


        public void ResizeTabIndent (C1.Win.Command.C1DockingTab ctrl)
        {
            try
            {
                if (ctrl == null) return;

                // Get the theme selected in the theme controller
                C1.Win.Themes.C1Theme? themetemp = C1ThemeController.GetThemeByName (C1ThemeController.ApplicationTheme);

                // Clone the theme
                C1.Win.Themes.C1Theme? theme = themetemp!.Clone () as C1.Win.Themes.C1Theme;

                // Change Shell tabs layout (only C1DockingSheetTab)
                if (ctrl.Name == "c1DockingSheetTab")
                {
                    // Cast to IntProp
                    var prop = theme!.Children.GetItemByPath ("C1Command\\C1DockingTab\\Tabs\\Spacing") as IntProp;
                    if (prop != null)
                    {
                        // Modify the value (in pixel) relative to DPI
                        prop.Value = DPI.ScaleIntForDpi (ctrl.Handle, 30);
                    }
                }

                // Apply theme to the control tree
                C1ThemeController.ApplyThemeToControlTree (ctrl, theme);

            }
            catch (Exception)
            {
            }
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        private void InitializeComponent ()
        {
            this.c1ThemeController1 = new C1ThemeController ();
            ((System.ComponentModel.ISupportInitialize)this.c1ThemeController1).BeginInit ();
            this.SuspendLayout ();
            this.AutoScaleDimensions = new SizeF (96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size (800, 450);
            this.DoubleBuffered = true;
            this.Name = "DefaultForm";
            this.Text = "DefaultForm";
            this.c1ThemeController1.SetTheme (this, "(default)");
            ((System.ComponentModel.ISupportInitialize)this.c1ThemeController1).EndInit ();
            this.ResumeLayout (false);
        }
    }
}
