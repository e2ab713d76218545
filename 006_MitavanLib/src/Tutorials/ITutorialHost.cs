using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Mitavan.Lib.Tutorials;

public interface ITutorialHost
{
    /// <summary>
    /// Form that owns the current UI. The overlay is added to this form.
    /// Target keys are resolved within this form's control tree.
    /// </summary>
    Form HostForm { get; }

    /// <summary>
    /// Optional manual map used when a target key cannot be resolved from <see cref="HostForm"/>.
    /// Empty by default.
    /// </summary>
    IReadOnlyDictionary<string, Control> ControlMap { get; }
}

public static class TutorialHostDefaults
{
    public static IReadOnlyDictionary<string, Control> EmptyControlMap { get; } =
        new ReadOnlyDictionary<string, Control>(
            new Dictionary<string, Control>(0, StringComparer.OrdinalIgnoreCase));
}
