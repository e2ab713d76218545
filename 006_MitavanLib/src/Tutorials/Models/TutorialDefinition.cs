/*
 * Immutable description of one tutorial, whose ordered steps a session walks through by index.
 */
namespace Mitavan.Lib.Tutorials.Models;

public sealed class TutorialDefinition
{
    public required string Id { get; init; }
    public string? Title { get; init; }
    public string Version { get; init; } = "1";
    public IReadOnlyList<TutorialStep> Steps { get; init; } = Array.Empty<TutorialStep>();
}
