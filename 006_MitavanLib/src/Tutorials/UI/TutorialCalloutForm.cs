/*
 * Shows a dark, rounded tutorial callout inside a host control, with a step's title, body,
 * progress and Back/Next/Skip buttons, placed beside the highlighted target without covering it.
 * BindStep fills the controls, sizes and reshapes the card, and positions it in screen space
 * before converting to parent coordinates, so it needs a Parent. Hit-tests inside the highlight
 * are answered with HtTransparent, on this control and through NativeWindow hooks on its inner
 * panels and labels, so clicks there reach the target unless they land on an enabled button.
 * Button clicks are only re-raised as events.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Mitavan.Lib.Tutorials.Models;

namespace Mitavan.Lib.Tutorials.UI;

/// <summary>
/// Click-through tutorial callout implemented as a normal <see cref="UserControl"/> (no <see cref="Form"/> chrome).
/// </summary>
internal sealed class TutorialCalloutForm : UserControl
{
    /// <summary>Win32 WM_NCHITTEST; client position is in <see cref="Message.LParam"/> as signed 16-bit low/high.</summary>
    private const int WmNcHitTest = 0x0084;

    /// <summary>Native result: make this window non-hit-testable for that point (click falls through to what lies beneath).</summary>
    private const int HtTransparent = -1;

    /// <summary>
    /// Labels wrap at this width minus 24, the 12 px panel padding on each side, so text lines are
    /// at most 296 px wide.
    /// </summary>
    private const int ContentWidth = 320;
    private const int ButtonHeight = 28;
    private const int ButtonWidth = 70;
    /// <summary>Nominal corner radius (px) for the card. Buttons are rectangular.</summary>
    private const int CornerRadius = 14;

    /// <summary>
    /// The tree is panel, then a one-column table, then the title, body and index labels and the
    /// button row; the card's size follows the labels' wrapped text.
    /// </summary>
    private readonly Panel _calloutPanel;
    private readonly TableLayoutPanel _layout;
    private readonly Label _titleLabel;
    private readonly Label _bodyLabel;
    private readonly Label _indexLabel;
    private readonly FlowLayoutPanel _buttonRow;
    private readonly Button _nextButton;
    private readonly Button _backButton;
    private readonly Button _skipButton;

    /// <summary>
    /// Screen-space bounds of the highlighted target. Callout hit-testing returns
    /// <see cref="HtTransparent"/> inside this rectangle (except over enabled child buttons).
    /// </summary>
    private Rectangle _highlightScreen = Rectangle.Empty;

    /// <summary>Hit-test hooks on the inner non-button child windows that cover this control.</summary>
    private readonly List<HitTestPassThrough> _passThroughHooks = new();

    /// <summary>
    /// Each is raised with this control as sender; nothing here changes the step, so the host
    /// decides what a click does.
    /// </summary>
    public event EventHandler? NextClicked;
    public event EventHandler? BackClicked;
    public event EventHandler? SkipClicked;

    public TutorialCalloutForm()
    {
        TabStop = false;
        // No automatic scaling is applied, so the pixel constants are used as given.
        AutoScaleMode = AutoScaleMode.None;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        AutoSize = true;
        Padding = Padding.Empty;
        BackColor = Color.FromArgb(36, 36, 36);

        _calloutPanel = new Panel
        {
            BackColor = Color.FromArgb(36, 36, 36),
            BorderStyle = BorderStyle.FixedSingle,
            Dock = DockStyle.Fill,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            Padding = new Padding(12)
        };

        _layout = new TableLayoutPanel
        {
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            ColumnCount = 1,
            RowCount = 4,
            Dock = DockStyle.Fill,
            Margin = Padding.Empty
        };

        _titleLabel = new Label
        {
            AutoSize = true,
            MaximumSize = new Size(ContentWidth - 24, 0),
            ForeColor = Color.White,
            Font = new Font("Segoe UI", 10F, FontStyle.Bold),
            Margin = new Padding(0, 0, 0, 8)
        };
        _bodyLabel = new Label
        {
            AutoSize = true,
            MaximumSize = new Size(ContentWidth - 24, 0),
            ForeColor = Color.White,
            Font = new Font("Segoe UI", 9F),
            Margin = new Padding(0, 0, 0, 8)
        };
        _indexLabel = new Label
        {
            AutoSize = true,
            ForeColor = Color.Gainsboro,
            Margin = new Padding(0, 0, 0, 8)
        };

        _buttonRow = new FlowLayoutPanel
        {
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            FlowDirection = FlowDirection.LeftToRight,
            WrapContents = false,
            Margin = Padding.Empty,
            Padding = Padding.Empty
        };

        _backButton = new Button { Text = "Back", Width = ButtonWidth, Height = ButtonHeight, UseVisualStyleBackColor = true, BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText, FlatStyle = FlatStyle.Standard, Margin = new Padding(0, 0, 6, 0) };
        _nextButton = new Button { Text = "Next", Width = ButtonWidth, Height = ButtonHeight, UseVisualStyleBackColor = true, BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText, FlatStyle = FlatStyle.Standard, Margin = new Padding(0, 0, 6, 0) };
        _skipButton = new Button { Text = "Skip", Width = ButtonWidth, Height = ButtonHeight, UseVisualStyleBackColor = true, BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText, FlatStyle = FlatStyle.Standard, Margin = Padding.Empty };

        _buttonRow.Controls.AddRange(new Control[] { _backButton, _nextButton, _skipButton });
        _layout.Controls.Add(_titleLabel);
        _layout.Controls.Add(_bodyLabel);
        _layout.Controls.Add(_indexLabel);
        _layout.Controls.Add(_buttonRow);

        _calloutPanel.Controls.Add(_layout);
        Controls.Add(_calloutPanel);

        // Every non-button child gets a hook, because the innermost window under the cursor
        // receives the hit-test; buttons are left out so they stay clickable.
        foreach (var child in new Control[] { _calloutPanel, _layout, _titleLabel, _bodyLabel, _indexLabel, _buttonRow })
        {
            _passThroughHooks.Add(new HitTestPassThrough(this, child));
        }

        _nextButton.Click += (_, _) => NextClicked?.Invoke(this, EventArgs.Empty);
        _backButton.Click += (_, _) => BackClicked?.Invoke(this, EventArgs.Empty);
        _skipButton.Click += (_, _) => SkipClicked?.Invoke(this, EventArgs.Empty);
        // The region is rebuilt on each resize so the rounded shape follows the new size.
        SizeChanged += (_, _) => ApplyRoundedCorners();
    }

    protected override void WndProc(ref Message m)
    {
        // Only WM_NCHITTEST is intercepted; every other message, and hit-tests outside the
        // highlight, go through normal handling.
        if (m.Msg == WmNcHitTest && IsPassThroughHit(m.LParam))
        {
            m.Result = (IntPtr)HtTransparent;
            return;
        }

        base.WndProc(ref m);
    }

    /// <summary>True when a hit-test at <paramref name="lParam"/> lies in the highlight and not over an enabled button.</summary>
    private bool IsPassThroughHit(IntPtr lParam)
    {
        // An empty or zero-sized highlight turns pass-through off completely.
        if (_highlightScreen.Width <= 0 || _highlightScreen.Height <= 0)
        {
            return false;
        }

        // The hit-test point is in screen coordinates, so it is compared with the highlight
        // directly and converted to client coordinates only for the button search.
        var screen = ScreenPointFromNcHitTestLParam(lParam);
        return _highlightScreen.Contains(screen) && !CursorOverEnabledButton(this, PointToClient(screen));
    }

    /// <summary>Returns <see cref="HtTransparent"/> from a child window for points that should fall through.</summary>
    private sealed class HitTestPassThrough : NativeWindow
    {
        private readonly TutorialCalloutForm _owner;

        public HitTestPassThrough(TutorialCalloutForm owner, Control child)
        {
            _owner = owner;
            // The hook attaches whenever the child gets a window handle and detaches when it loses
            // it, so it keeps working if the handle is recreated.
            child.HandleCreated += (_, _) => AssignHandle(child.Handle);
            child.HandleDestroyed += (_, _) => ReleaseHandle();
        }

        protected override void WndProc(ref Message m)
        {
            // Uses the owner's test, so each child answers exactly as the callout itself would.
            if (m.Msg == WmNcHitTest && _owner.IsPassThroughHit(m.LParam))
            {
                m.Result = (IntPtr)HtTransparent;
                return;
            }

            base.WndProc(ref m);
        }
    }

    /// <summary>Decodes <see cref="WmNcHitTest"/> LParam to screen coordinates (int uses low/high signed 16-bit words).</summary>
    private static Point ScreenPointFromNcHitTestLParam(IntPtr lParam)
    {
        // E.g. an lParam of 0xFFF60032 gives x = 50 and y = -10, because each word is read as a
        // signed short; this keeps points on monitors left of or above the primary screen
        // negative.
        var u = (uint)lParam.ToInt64();
        var x = (short)(u & 0xFFFFu);
        var y = (short)((u >> 16) & 0xFFFFu);
        return new Point(x, y);
    }

    /// <summary>
    /// True when the point, expressed in <paramref name="parent"/> client coordinates, lies inside
    /// an enabled <see cref="Button"/> at any depth under <paramref name="parent"/>.
    /// </summary>
    private static bool CursorOverEnabledButton(Control parent, Point clientInParent)
    {
        // GetChildAtPoint returns only a direct child, so the search goes one level deeper per
        // call.
        var hit = parent.GetChildAtPoint(clientInParent);
        if (hit is null)
        {
            return false;
        }

        // Disabled or hidden buttons don't match, so a click over a disabled Next inside the
        // highlight falls through to the target.
        if (hit is Button { Enabled: true, Visible: true })
        {
            return true;
        }

        // Converting through screen coordinates re-expresses the point in the child's client space
        // for the next level.
        var inScreen = parent.PointToScreen(clientInParent);
        var inChild = hit.PointToClient(inScreen);
        return CursorOverEnabledButton(hit, inChild);
    }

    public void BindStep(TutorialStep step, int index, int total, Rectangle highlightBounds, Rectangle hostClientScreen)
    {
        // Stored first so hit-testing uses the new target as soon as this call returns.
        _highlightScreen = highlightBounds;
        _titleLabel.Text = step.Title;
        _bodyLabel.Text = step.Body;
        _indexLabel.Text = $"Step {index + 1} of {total}";
        // Next is disabled on action steps, matching the engine's refusal to advance them with
        // Next; Back also needs a step before this one.
        _nextButton.Enabled = step.AllowNext && !step.RequiresAction;
        _backButton.Enabled = step.AllowBack && index > 0;

        // Layout runs before measuring so the new label text is reflected in the preferred size.
        PerformLayout();

        var panelPref = _calloutPanel.GetPreferredSize(Size.Empty);
        ClientSize = panelPref;
        ApplyRoundedCorners();

        // Placement is computed in screen space, like both input rectangles, then converted into
        // the parent's client coordinates.
        var location = CalculateLocation(step.Placement, highlightBounds, hostClientScreen, Size);
        Location = Parent!.PointToClient(location);
    }

    private void ApplyRoundedCorners()
    {
        if (Width <= 0 || Height <= 0)
        {
            return;
        }

        // The old region is disposed before being replaced, since each call creates a new one.
        Region?.Dispose();
        var rect = new Rectangle(0, 0, Width, Height);
        using var path = CreateRoundedPath(rect, CornerRadius);
        Region = new Region(path);
    }

    private static GraphicsPath CreateRoundedPath(Rectangle rect, int radius)
    {
        // Diameter is twice the radius but at least 2; with radius 14 each corner arc uses a 28 by
        // 28 box.
        var diameter = Math.Max(2, radius * 2);
        var arc = new Rectangle(rect.Location, new Size(diameter, diameter));
        var path = new GraphicsPath();

        // Arcs go clockwise from top-left through top-right, bottom-right and bottom-left; AddArc
        // joins consecutive arcs with straight edges and CloseFigure draws the final left edge.
        path.AddArc(arc, 180, 90);
        arc.X = rect.Right - diameter;
        path.AddArc(arc, 270, 90);
        arc.Y = rect.Bottom - diameter;
        path.AddArc(arc, 0, 90);
        arc.X = rect.Left;
        path.AddArc(arc, 90, 90);

        path.CloseFigure();
        return path;
    }

    private static Point CalculateLocation(TutorialStepPlacement placement, Rectangle highlight, Rectangle host, Size panelSize)
    {
        // Used both as the gap between callout and target and as the inset from the host's edges.
        const int margin = 12;

        // Returns the first clamped candidate that does not overlap the target. E.g. with the
        // numbers below and Top preferred, Top's y of -82 is clamped to 12 and overlaps the
        // target, so Right at (192, 50) is chosen.
        foreach (var candidate in BuildPlacementCandidates(placement))
        {
            var pt = PointForPlacement(candidate, highlight, panelSize, margin);
            var clamped = ClampToHost(pt, host, panelSize, margin);
            var rect = new Rectangle(clamped, panelSize);
            if (!rect.IntersectsWith(highlight))
            {
                return clamped;
            }
        }

        // If every candidate overlaps, the preferred placement is used, clamped into the host,
        // even though it covers the target.
        var fallback = PointForPlacement(placement, highlight, panelSize, margin);
        return ClampToHost(fallback, host, panelSize, margin);
    }

    /// <summary>
    /// Yields the preferred side first, then Right, Left, Bottom, Top and Auto, skipping the
    /// preferred one; e.g. Bottom gives Bottom, Right, Left, Top, Auto.
    /// </summary>
    private static IEnumerable<TutorialStepPlacement> BuildPlacementCandidates(TutorialStepPlacement preferred)
    {
        yield return preferred;

        if (preferred is not TutorialStepPlacement.Right)
        {
            yield return TutorialStepPlacement.Right;
        }

        if (preferred is not TutorialStepPlacement.Left)
        {
            yield return TutorialStepPlacement.Left;
        }

        if (preferred is not TutorialStepPlacement.Bottom)
        {
            yield return TutorialStepPlacement.Bottom;
        }

        if (preferred is not TutorialStepPlacement.Top)
        {
            yield return TutorialStepPlacement.Top;
        }

        if (preferred is not TutorialStepPlacement.Auto)
        {
            yield return TutorialStepPlacement.Auto;
        }
    }

    /// <summary>
    /// Side placements keep a margin-wide gap from the target and align with its left or top edge,
    /// while Auto sits diagonally below-right. E.g. highlight (100, 50, 80×30) and panel 200×120:
    /// Top gives (100, -82) and Right gives (192, 50).
    /// </summary>
    private static Point PointForPlacement(TutorialStepPlacement placement, Rectangle highlight, Size panelSize, int margin)
    {
        return placement switch
        {
            TutorialStepPlacement.Top => new Point(highlight.Left, highlight.Top - panelSize.Height - margin),
            TutorialStepPlacement.Bottom => new Point(highlight.Left, highlight.Bottom + margin),
            TutorialStepPlacement.Left => new Point(highlight.Left - panelSize.Width - margin, highlight.Top),
            TutorialStepPlacement.Right => new Point(highlight.Right + margin, highlight.Top),
            _ => new Point(highlight.Right + margin, highlight.Bottom + margin)
        };
    }

    /// <summary>
    /// Keeps the callout inside the host, inset by the margin; e.g. host (0, 0, 800×600) and panel
    /// 200×120 limit x to 12..588 and y to 12..468.
    /// </summary>
    private static Point ClampToHost(Point point, Rectangle host, Size panelSize, int margin)
    {
        var minX = host.Left + margin;
        var minY = host.Top + margin;
        var maxX = host.Right - panelSize.Width - margin;
        var maxY = host.Bottom - panelSize.Height - margin;

        // When the panel is too big for the host, the max bound falls below the min, so Math.Max
        // pins the callout to the left or top inset.
        return new Point(
            Math.Min(Math.Max(point.X, minX), Math.Max(minX, maxX)),
            Math.Min(Math.Max(point.Y, minY), Math.Max(minY, maxY)));
    }
}
