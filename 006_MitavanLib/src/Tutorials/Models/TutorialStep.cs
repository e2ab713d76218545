/*
 * One tutorial step: the key of the target it points at, its text, where the callout goes and how
 * navigation is gated. The defaults here match the fallbacks TutorialParser applies.
 */
namespace Mitavan.Lib.Tutorials.Models;

public sealed class TutorialStep
{
    public required string Id { get; init; }
    public required string TargetKey { get; init; }
    public required string Title { get; init; }
    public required string Body { get; init; }

    public TutorialStepPlacement Placement { get; init; } = TutorialStepPlacement.Auto;
    public int Padding { get; init; } = 8;
    public bool AllowNext { get; init; } = true;
    public bool AllowBack { get; init; } = true;
    /// <summary>
    /// When true, Next is ignored and only CompleteRequiredAction moves past this step.
    /// </summary>
    public bool RequiresAction { get; init; }
    public TutorialActionType ActionType { get; init; } = TutorialActionType.None;
}
