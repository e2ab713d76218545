using System.Drawing;
using System.Windows.Forms;
using Mitavan.Lib.Tutorials.Models;

namespace Mitavan.Lib.Tutorials.UI;

/// <summary>
/// Puts the tutorial callout on the host form beside the step's target and passes its Next/Back/Skip buttons on.
/// </summary>
internal sealed class OverlayRenderer : IDisposable
{
    private readonly Form _host;
    private readonly TutorialCalloutForm _callout;
    private TutorialStep? _step;
    private int _index;
    private int _total;
    private Func<Rectangle>? _targetBounds;

    public event EventHandler? NextRequested;
    public event EventHandler? BackRequested;
    public event EventHandler? SkipRequested;

    public OverlayRenderer(Form host)
    {
        _host = host;
        _callout = new TutorialCalloutForm { Visible = false };
        _callout.NextClicked += (_, _) => NextRequested?.Invoke(this, EventArgs.Empty);
        _callout.BackClicked += (_, _) => BackRequested?.Invoke(this, EventArgs.Empty);
        _callout.SkipClicked += (_, _) => SkipRequested?.Invoke(this, EventArgs.Empty);
        _host.Controls.Add(_callout);
        _host.Resize += OnHostLayoutChanged;
        _host.Move += OnHostLayoutChanged;
    }

    public void ShowStep(TutorialStep step, int index, int total, Func<Rectangle> targetBounds)
    {
        _step = step;
        _index = index;
        _total = total;
        _targetBounds = targetBounds;
        Place();
        _callout.Visible = true;
        _callout.BringToFront();
    }

    public void Hide()
    {
        _step = null;
        _callout.Visible = false;
    }

    private void Place()
    {
        var hostClientScreen = _host.RectangleToScreen(_host.ClientRectangle);
        _callout.BindStep(_step!, _index, _total, _targetBounds!(), hostClientScreen);
    }

    private void OnHostLayoutChanged(object? sender, EventArgs e)
    {
        if (_step != null && _callout.Visible)
        {
            Place();
        }
    }

    public void Dispose()
    {
        _host.Resize -= OnHostLayoutChanged;
        _host.Move -= OnHostLayoutChanged;
        _host.Controls.Remove(_callout);
        _callout.Dispose();
    }
}
