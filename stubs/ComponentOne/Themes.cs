// Replacement of the ComponentOne theme controller (C1ThemeController, C1Theme, ColorProp, IntProp), written from the
// parts' calls only. A theme file is XML: nested elements form the property paths the parts read
// ("WinForms\Containers\BackColor"); a leaf holds a colour ("#RRGGBB", "#AARRGGBB", "r, g, b" or a name) or an integer.
// The theme's name is the root's Name attribute, else the file name. Applying a theme sets the controls' colours.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace C1.Win.Themes
{
    public class ColorProp
    {
        public Color Value { get; set; }
    }

    public class IntProp
    {
        public int Value { get; set; }
    }

    public class ThemeItems
    {
        internal readonly Dictionary<string, object> Items = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public object GetItemByPath(string path) => Items.TryGetValue(path ?? "", out var v) ? v : null;
    }

    public class C1Theme
    {
        public string Name { get; set; }
        public ThemeItems Children { get; private set; } = new ThemeItems();

        public void Load(string fileName)
        {
            var root = XElement.Load(fileName);
            Name = (string)root.Attribute("Name") ?? Path.GetFileNameWithoutExtension(fileName);
            Children = new ThemeItems();
            foreach (var leaf in root.Descendants().Where(x => !x.HasElements))
            {
                var path = string.Join("\\", leaf.AncestorsAndSelf().TakeWhile(x => x != root).Reverse().Select(x => x.Name.LocalName));
                Children.Items[path] = Parse(leaf.Value.Trim());
            }
        }

        static object Parse(string text)
        {
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return new IntProp { Value = i };
            var parts = text.Split(',');
            if (parts.Length >= 3 && parts.All(p => int.TryParse(p.Trim(), out _)))
            {
                var n = parts.Select(p => int.Parse(p.Trim())).ToArray();
                return new ColorProp { Value = n.Length == 4 ? Color.FromArgb(n[0], n[1], n[2], n[3]) : Color.FromArgb(n[0], n[1], n[2]) };
            }
            try { return new ColorProp { Value = ColorTranslator.FromHtml(text) }; }
            catch (Exception) { return text; }
        }

        public object Clone()
        {
            var copy = new C1Theme { Name = Name };
            foreach (var kv in Children.Items)
                copy.Children.Items[kv.Key] = kv.Value is ColorProp c ? new ColorProp { Value = c.Value } : kv.Value is IntProp n ? new IntProp { Value = n.Value } : kv.Value;
            return copy;
        }

        internal void ApplyTo(Control c)
        {
            bool container = c is ContainerControl || c is Panel || c is GroupBox || c is TabPage || c is SplitContainer;
            var back = Children.GetItemByPath("WinForms\\" + c.GetType().Name + "\\BackColor")
                ?? (container ? Children.GetItemByPath("WinForms\\Containers\\BackColor") : null);
            var fore = Children.GetItemByPath("WinForms\\" + c.GetType().Name + "\\ForeColor") ?? Children.GetItemByPath("BaseThemeProperties\\WindowText");
            if (back is ColorProp b)
                try { c.BackColor = b.Value; }
                catch (ArgumentException) { } // a control that takes no transparent colour keeps its own
            if (fore is ColorProp f) c.ForeColor = f.Value;
        }
    }

    public class C1ThemeController : Component, ISupportInitialize
    {
        static readonly Dictionary<string, C1Theme> Registered = new Dictionary<string, C1Theme>(StringComparer.OrdinalIgnoreCase);

        public static string ApplicationTheme { get; set; }

        public static C1Theme GetThemeByName(string name) => name != null && Registered.TryGetValue(name, out var t) ? t : null;
        public static bool IsThemeRegistered(string name) => name != null && Registered.ContainsKey(name);
        public static bool IsObjectThemeable(Control control) => control != null;

        public static string RegisterTheme(string fileName)
        {
            var theme = new C1Theme();
            theme.Load(fileName);
            Registered[theme.Name] = theme;
            return theme.Name;
        }

        public static void ApplyThemeToControlTree(Control control, C1Theme theme)
        {
            if (control == null || theme == null) return;
            theme.ApplyTo(control);
            foreach (Control child in control.Controls) ApplyThemeToControlTree(child, theme);
        }

        // Gives the control a theme; "(default)" is the application theme. No theme registered: the control keeps its colours.
        public void SetTheme(Control control, string themeName)
        {
            GetThemeByName(themeName == "(default)" ? ApplicationTheme : themeName)?.ApplyTo(control);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
