/*
 * Connects a TutorialEngine to an OverlayRenderer on the host form: the renderer's Next, Back and
 * Skip requests drive the engine, and each StepChanged resolves the step's target, falling back to
 * the host's ControlMap, then shows the overlay around it. A target that cannot be found is
 * retried on a 250 ms timer; after 24 retries an Error is raised and the tutorial is cancelled.
 * Before a step is shown, hidden ancestors of the target are made visible and tile controls are
 * asked to scroll to the tile. These visibility changes, and any Click handlers attached for
 * click-to-continue steps, are undone on the next step change, on completion, on cancellation and
 * on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Mitavan.Lib.Tutorials.Models;
using Mitavan.Lib.Tutorials.Parsing;
using Mitavan.Lib.Tutorials.Runtime;
using Mitavan.Lib.Tutorials.UI;

namespace Mitavan.Lib.Tutorials;

/// <summary>
/// Primary entry point for the tutorial engine.
/// </summary>
public sealed class TutorialController : IDisposable
{
    private const int ResolveRetryIntervalMs = 250;
    /// <summary>
    /// The error is raised on the 25th tick, about 6.25 seconds after the first failed attempt.
    /// </summary>
    private const int MaxResolveRetries = 24;

    private readonly ITutorialHost _host;
    private readonly TutorialEngine _engine;
    private readonly TutorialTargetResolver _targetResolver = new();
    private readonly OverlayRenderer _renderer;
    /// <summary>
    /// Maps each object that received a Click handler to that handler, so ClearActionHandlers can
    /// remove exactly that delegate.
    /// </summary>
    private readonly Dictionary<object, EventHandler> _actionHandlers = new();
    /// <summary>
    /// Objects whose Visible was forced to true, each with its original value; compared by
    /// reference, so objects that override Equals cannot share an entry.
    /// </summary>
    private readonly Dictionary<object, bool> _visibilityOverrides = new(ReferenceEqualityComparer.Instance);
    private readonly System.Windows.Forms.Timer _resolveRetryTimer;
    /// <summary>
    /// Tried in this order by GetLinkedParent for objects that are not Controls; the first non-null
    /// value is taken as the parent.
    /// </summary>
    private static readonly string[] ParentLinkPropertyNames =
    [
        "Parent",
        "Owner",
        "Group",
        "Tab",
        "Ribbon",
        "ContainerControl",
        "ParentControl"
    ];
    /// <summary>
    /// The step still waiting for a resolved target; it is null once the step is shown or the
    /// tutorial ends, which turns later retry ticks into no-ops.
    /// </summary>
    private TutorialStepChangedEventArgs? _pendingStepChange;
    private int _resolveRetryCount;
    private bool _disposed;

    /// <summary>
    /// HostForm is read once here for the renderer, while target resolution reads it again on every
    /// attempt.
    /// </summary>
    public TutorialController(ITutorialHost host)
    {
        if (host is null) throw new ArgumentNullException(nameof(host));

        _host = host;
        _engine = new TutorialEngine();
        _renderer = new OverlayRenderer(host.HostForm);
        _engine.StepChanged += OnStepChanged;
        _engine.Completed += OnEngineCompleted;
        _engine.Cancelled += OnEngineCancelled;
        _renderer.NextRequested += (_, _) => _engine.Next();
        _renderer.BackRequested += (_, _) => _engine.Previous();
        _renderer.SkipRequested += (_, _) => _engine.Cancel();

        _resolveRetryTimer = new System.Windows.Forms.Timer { Interval = ResolveRetryIntervalMs };
        _resolveRetryTimer.Tick += OnResolveRetryTick;
    }

    public event EventHandler<string>? Error;

    public event EventHandler? Completed;

    /// <summary>
    /// Parses only; the result is not passed to the engine, so the caller must hand a definition to
    /// Start.
    /// </summary>
    public TutorialParseResult LoadFromFile(string path)
    {
        return TutorialParser.ParseFile(path);
    }

    public bool Start(TutorialDefinition definition)
    {
        return _engine.Start(definition);
    }

    /// <summary>
    /// Repeated calls return early. Engine events are detached first so no new step work starts
    /// during teardown; visibility and click handlers are then undone while the targets still
    /// exist, and the renderer is disposed last.
    /// </summary>
    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        _disposed = true;
        _engine.StepChanged -= OnStepChanged;
        _engine.Completed -= OnEngineCompleted;
        _engine.Cancelled -= OnEngineCancelled;
        _resolveRetryTimer.Stop();
        _resolveRetryTimer.Tick -= OnResolveRetryTick;
        _resolveRetryTimer.Dispose();
        RestoreVisibilityOverrides();
        ClearActionHandlers();
        _renderer.Dispose();
    }

    /// <summary>
    /// Same teardown as cancellation, except that only completion raises Completed.
    /// </summary>
    private void OnEngineCompleted(object? sender, EventArgs e)
    {
        _resolveRetryTimer.Stop();
        _pendingStepChange = null;
        RestoreVisibilityOverrides();
        ClearActionHandlers();
        _renderer.Hide();
        Completed?.Invoke(this, EventArgs.Empty);
    }

    private void OnEngineCancelled(object? sender, EventArgs e)
    {
        _resolveRetryTimer.Stop();
        _pendingStepChange = null;
        RestoreVisibilityOverrides();
        ClearActionHandlers();
        _renderer.Hide();
    }

    /// <summary>
    /// Resets the retry count and undoes the previous step's visibility overrides and click
    /// handlers before trying the new target, so no override carries over between steps.
    /// </summary>
    private void OnStepChanged(object? sender, TutorialStepChangedEventArgs e)
    {
        _resolveRetryTimer.Stop();
        _pendingStepChange = e;
        _resolveRetryCount = 0;
        RestoreVisibilityOverrides();
        ClearActionHandlers();
        TryResolveAndShowCurrentStep();
    }

    private void OnResolveRetryTick(object? sender, EventArgs e)
    {
        if (_disposed || _pendingStepChange is null)
        {
            _resolveRetryTimer.Stop();
            return;
        }

        _resolveRetryCount++;
        if (_resolveRetryCount > MaxResolveRetries)
        {
            _resolveRetryTimer.Stop();
            var step = _pendingStepChange;
            string debug = _targetResolver.GetResolveDebugInfo(_host.HostForm, step.Step.TargetKey);
            Error?.Invoke(
                this,
                $"Step '{step.Step.Id}' target '{step.Step.TargetKey}' was not found. {debug}");
            _engine.Cancel();
            return;
        }

        TryResolveAndShowCurrentStep();
    }

    private void TryResolveAndShowCurrentStep()
    {
        if (_pendingStepChange is null)
        {
            return;
        }

        TryResolveAndShowCurrentStepCore();
    }

    private void TryResolveAndShowCurrentStepCore()
    {
        // Callers return early when no step is pending, so the null-forgiving operator holds here.
        var step = _pendingStepChange!;
        var resolved = ResolveStepTarget(step);
        // The ControlMap fallback uses the mapped control's whole client area as bounds and uses
        // that control both as the position reference and as the click target.
        if (resolved is null && _host.ControlMap.TryGetValue(step.Step.TargetKey, out var mapped))
        {
            resolved = new ResolvedTutorialTarget
            {
                RelativeBounds = mapped.ClientRectangle,
                ReferenceControl = mapped,
                ClickControl = mapped,
                Padding = step.Step.Padding,
            };
        }

        if (resolved is null)
        {
            // Each later tick calls back into this method until resolution succeeds or the retry
            // limit is hit.
            _resolveRetryTimer.Start();
            return;
        }

        _resolveRetryTimer.Stop();
        // Cleared before showing, so any tick that is still queued does nothing.
        _pendingStepChange = null;
        PrepareTargetForDisplay(resolved);
        // Re-resolve after visibility changes so bounds match what will actually be on screen.
        var resolvedAfterPrep = ResolveStepTarget(step) ?? resolved;
        // If re-resolving fails, the pre-preparation result is used. A bound method is passed
        // instead of a fixed rectangle, so screen bounds are recomputed each time it is called.
        _renderer.ShowStep(step.Step, step.Index, step.Total, resolvedAfterPrep.GetScreenBounds);

        // Prefers ClickControl; otherwise it hooks TargetObject's reflected Click event, which
        // must have exactly the EventHandler type.
        if (step.Step.RequiresAction && step.Step.ActionType == TutorialActionType.ClickTarget)
        {
            if (resolvedAfterPrep.ClickControl is null &&
                resolvedAfterPrep.TargetObject is null)
            {
                Error?.Invoke(
                    this,
                    $"Step '{step.Step.Id}' requires a click target, but '{step.Step.TargetKey}' is not click-capable.");
                _engine.Cancel();
                return;
            }

            // The same delegate instance is stored and subscribed, so it can later be removed by
            // reference.
            EventHandler handler = (_, _) => _engine.CompleteRequiredAction();

            if (resolvedAfterPrep.ClickControl is not null)
            {
                var control = resolvedAfterPrep.ClickControl;
                _actionHandlers[control] = handler;
                control.Click += handler;
            }
            else if (resolvedAfterPrep.TargetObject is not null)
            {
                var targetType = resolvedAfterPrep.TargetObject.GetType();
                var eventInfo = targetType.GetEvent("Click");
                if (eventInfo is null || eventInfo.EventHandlerType != typeof(EventHandler))
                {
                    Error?.Invoke(
                        this,
                        $"Step '{step.Step.Id}' requires a click target, but '{step.Step.TargetKey}' exposes a non-EventHandler Click signature.");
                    _engine.Cancel();
                    return;
                }

                eventInfo.AddEventHandler(resolvedAfterPrep.TargetObject, handler);
                _actionHandlers[resolvedAfterPrep.TargetObject] = handler;
            }
        }
    }

    private ResolvedTutorialTarget? ResolveStepTarget(TutorialStepChangedEventArgs e)
    {
        return _targetResolver.Resolve(_host.HostForm, e.Step.TargetKey, e.Step.Padding);
    }

    /// <summary>
    /// For tile targets, which have both TargetObject and ReferenceControl set, the first public
    /// method found, ScrollToTile before EnsureVisible, whose first parameter accepts the tile is
    /// invoked. It takes either just the tile or the tile and true, and if none fits nothing
    /// happens.
    /// </summary>
    private void PrepareTargetForDisplay(ResolvedTutorialTarget resolved)
    {
        EnsureVisibleChain(resolved.TargetObject);
        EnsureVisibleChain(resolved.ClickControl);
        EnsureVisibleChain(resolved.ReferenceControl);

        if (resolved.TargetObject is null || resolved.ReferenceControl is null)
        {
            return;
        }

        var tileControl = resolved.ReferenceControl;
        var tile = resolved.TargetObject;

        var methodNames = new[] { "ScrollToTile", "EnsureVisible" };
        var controlType = tileControl.GetType();

        foreach (var methodName in methodNames)
        {
            var methods = controlType.GetMethods(BindingFlags.Instance | BindingFlags.Public);
            foreach (var method in methods)
            {
                if (!string.Equals(method.Name, methodName, StringComparison.Ordinal))
                {
                    continue;
                }

                var parameters = method.GetParameters();
                if (parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(tile))
                {
                    method.Invoke(tileControl, new[] { tile });
                    return;
                }

                if (parameters.Length == 2 &&
                    parameters[0].ParameterType.IsInstanceOfType(tile) &&
                    parameters[1].ParameterType == typeof(bool))
                {
                    method.Invoke(tileControl, new object[] { tile, true });
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Follows GetLinkedParent from the target until null or until an object repeats, which stops
    /// cycles. For a tile whose Group leads to a control on a form, the form is unhidden first and
    /// the tile last.
    /// </summary>
    private void EnsureVisibleChain(object? target)
    {
        var seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
        object? current = target;

        var chain = new List<object>();

        while (current is not null && seen.Add(current))
        {
            chain.Add(current);
            current = GetLinkedParent(current);
        }

        // Make ancestors visible first so each child reports its own visibility.
        for (int i = chain.Count - 1; i >= 0; i--)
        {
            SetVisibleTrueIfHidden(chain[i]);
        }
    }

    /// <summary>
    /// Writes back the recorded values, ignoring failures object by object, and clears the map in
    /// every case.
    /// </summary>
    private void RestoreVisibilityOverrides()
    {
        foreach (var kvp in _visibilityOverrides)
        {
            try
            {
                if (TryGetVisibleProperty(kvp.Key, out var visibleProp) && visibleProp.CanWrite)
                {
                    visibleProp.SetValue(kvp.Key, kvp.Value);
                }
            }
            catch
            {
            }
        }

        _visibilityOverrides.Clear();
    }

    /// <summary>
    /// Acts only on objects with a readable and writable bool Visible that is currently false; the
    /// original value is recorded only if the object has no entry yet.
    /// </summary>
    private void SetVisibleTrueIfHidden(object target)
    {
        if (!TryGetVisibleProperty(target, out var visibleProp))
        {
            return;
        }

        if (!visibleProp.CanRead || !visibleProp.CanWrite)
        {
            return;
        }

        try
        {
            var current = (bool)visibleProp.GetValue(target)!;
            if (current)
            {
                return;
            }

            if (!_visibilityOverrides.ContainsKey(target))
            {
                _visibilityOverrides[target] = false;
            }

            visibleProp.SetValue(target, true);
        }
        catch
        {
            // Best-effort visibility repair.
        }
    }

    /// <summary>
    /// Controls use Parent; other objects try ParentLinkPropertyNames in order, skipping getters
    /// that are indexed, unreadable, throw or return null.
    /// </summary>
    private static object? GetLinkedParent(object target)
    {
        if (target is Control control)
        {
            return control.Parent;
        }

        var type = target.GetType();
        foreach (var propName in ParentLinkPropertyNames)
        {
            var prop = type.GetProperty(propName, BindingFlags.Instance | BindingFlags.Public);
            if (prop is null || !prop.CanRead || prop.GetIndexParameters().Length != 0)
            {
                continue;
            }

            try
            {
                var value = prop.GetValue(target);
                if (value is not null)
                {
                    return value;
                }
            }
            catch
            {
            }
        }

        return null;
    }

    private static bool TryGetVisibleProperty(object target, out PropertyInfo visibleProp)
    {
        var prop = target.GetType().GetProperty("Visible", BindingFlags.Instance | BindingFlags.Public);
        if (prop is not null && prop.PropertyType == typeof(bool))
        {
            visibleProp = prop;
            return true;
        }

        visibleProp = null!;
        return false;
    }

    /// <summary>
    /// Controls are unsubscribed through their typed Click event and other objects through the
    /// reflected Click event; failures are ignored and the map is always cleared.
    /// </summary>
    private void ClearActionHandlers()
    {
        foreach (var pair in _actionHandlers)
        {
            try
            {
                if (pair.Key is Control control)
                {
                    control.Click -= pair.Value;
                    continue;
                }

                var eventInfo = pair.Key.GetType().GetEvent("Click");
                eventInfo?.RemoveEventHandler(pair.Key, pair.Value);
            }
            catch
            {
                // Best-effort cleanup only.
            }
        }

        _actionHandlers.Clear();
    }

    /// <summary>
    /// Equality is identity, and the hash comes from RuntimeHelpers.GetHashCode, so overridden
    /// Equals or GetHashCode on targets is ignored; the new modifier hides the static object.Equals
    /// with the same signature.
    /// </summary>
    private sealed class ReferenceEqualityComparer : IEqualityComparer<object>
    {
        public static ReferenceEqualityComparer Instance { get; } = new();

        public new bool Equals(object? x, object? y) => ReferenceEquals(x, y);

        public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
    }
}

/// <summary>
/// RelativeBounds are in ReferenceControl client coordinates, or already in screen coordinates when
/// there is no reference control.
/// </summary>
internal sealed class ResolvedTutorialTarget
{
    public required Rectangle RelativeBounds { get; init; }

    public Control? ReferenceControl { get; init; }

    public Control? ClickControl { get; init; }

    public object? TargetObject { get; init; }

    public required int Padding { get; init; }

    /// <summary>
    /// Example: RelativeBounds (10, 20, 100, 30) in a control whose client origin is at screen
    /// (500, 400), with Padding 4, gives (510, 420, 100, 30), which inflates to (506, 416, 108,
    /// 38).
    /// </summary>
    public Rectangle GetScreenBounds()
    {
        var baseRect = ReferenceControl is not null
            ? ToScreenRect(ReferenceControl, RelativeBounds)
            : RelativeBounds;

        return Rectangle.Inflate(baseRect, Padding, Padding);
    }

    /// <summary>
    /// Converts only the top-left corner and keeps the size unchanged.
    /// </summary>
    private static Rectangle ToScreenRect(Control referenceControl, Rectangle relativeBounds)
    {
        var topLeft = referenceControl.PointToScreen(new Point(relativeBounds.Left, relativeBounds.Top));
        return new Rectangle(topLeft, relativeBounds.Size);
    }
}
