/*
 * Wraps a parse outcome; success needs both a tutorial and an empty error list.
 */
using Mitavan.Lib.Tutorials.Models;

namespace Mitavan.Lib.Tutorials.Parsing;

public sealed class TutorialParseResult
{
    public TutorialDefinition? Tutorial { get; init; }
    public IReadOnlyList<string> Errors { get; init; } = Array.Empty<string>();
    public bool IsSuccess => Tutorial is not null && Errors.Count == 0;
}
