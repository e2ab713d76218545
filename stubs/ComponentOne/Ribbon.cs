// Replacement of the ComponentOne ribbon types (C1RibbonForm, C1Ribbon, RibbonItem, RibbonButton) and of
// C1.Framework's bitmap icons, written from the parts' calls only. The ribbon is a strip of buttons at the top of its form.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.Ribbon
{
    public class C1RibbonForm : Form
    {
        public Color BackgroundColor { get => BackColor; set => BackColor = value; }
        protected void ResetBackgroundColor() => ResetBackColor();
    }

    public class RibbonItem : Component
    {
        string _text;
        internal ToolStripButton Button;
        public string Name { get; set; }
        public string Text { get => _text; set { _text = value; if (Button != null) Button.Text = value; } }
        public Control OwnerControl { get; internal set; }
        public event EventHandler Click;
        internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
    }

    public class RibbonButton : RibbonItem
    {
        public bool AllowImageScaling { get; set; }
        public C1.Framework.C1IconSet IconSet { get; } = new C1.Framework.C1IconSet();
    }

    public class C1Ribbon : Control
    {
        readonly ToolStrip _strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden };

        public C1Ribbon()
        {
            Dock = DockStyle.Top;
            Height = 48;
            Controls.Add(_strip);
            Items = new RibbonItemCollection(this);
        }

        public RibbonItemCollection Items { get; }

        public RibbonItem GetItemByName(string name) => Items.FirstOrDefault(i => i.Name == name);

        public Rectangle GetItemBounds(RibbonItem item)
        {
            var r = item?.Button?.Bounds ?? Rectangle.Empty;
            r.Offset(Location);
            return r;
        }

        internal void Attach(RibbonItem item)
        {
            item.OwnerControl = this;
            var image = (item as RibbonButton)?.IconSet.OfType<C1.Framework.C1BitmapIcon>().OrderBy(i => Math.Abs(i.Size.Height - 32)).FirstOrDefault()?.Image;
            item.Button = new ToolStripButton(item.Text, image, (s, e) => item.PerformClick()) { Name = item.Name, TextImageRelation = TextImageRelation.ImageAboveText };
            _strip.Items.Add(item.Button);
        }

        internal void Detach(RibbonItem item)
        {
            _strip.Items.Remove(item.Button);
            item.Button = null;
            item.OwnerControl = null;
        }
    }

    public class RibbonItemCollection : Collection<RibbonItem>
    {
        readonly C1Ribbon _ribbon;
        internal RibbonItemCollection(C1Ribbon ribbon) { _ribbon = ribbon; }
        protected override void InsertItem(int index, RibbonItem item) { base.InsertItem(index, item); _ribbon.Attach(item); }
        protected override void RemoveItem(int index) { _ribbon.Detach(this[index]); base.RemoveItem(index); }
    }
}

namespace C1.Framework
{
    public class C1Icon
    {
        public string Name { get; set; }
        public Size Size { get; set; }
        public Color Color { get; set; }
    }

    public class C1BitmapIcon : C1Icon
    {
        public C1BitmapIcon(string name, Size size, Color color, Image image) { Name = name; Size = size; Color = color; Image = image; }
        public Image Image { get; set; }
    }

    public class C1IconSet : Collection<C1Icon> { }
}
