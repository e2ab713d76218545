/*
 * Turns tutorial XML, from text or a file, into a TutorialDefinition. The text is parsed with line
 * info and validated against the embedded XSD from TutorialSchemaLoader, then the root's step
 * children are mapped into steps. The checks here (empty input, malformed XML, schema errors,
 * missing required attributes, no steps) throw InvalidOperationException rather than filling
 * Errors. A returned result therefore always carries a tutorial and an empty Errors list.
 */
using System.Xml.Linq;
using System.Xml.Schema;
using Mitavan.Lib.Tutorials.Models;

namespace Mitavan.Lib.Tutorials.Parsing;

public sealed class TutorialParser
{
    /// <summary>
    /// Single instance behind the static entry points; the parser has no fields, so sharing it
    /// carries no state between calls.
    /// </summary>
    private static readonly TutorialParser Shared = new();

    public static TutorialParseResult ParseFile(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(path));
        return Shared.ParseFromFile(path);
    }

    public static TutorialParseResult ParseXml(string xmlText) => Shared.ParseFromXml(xmlText);

    public TutorialParseResult ParseFromFile(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(path));
        var xml = File.ReadAllText(path);
        return ParseFromXml(xml);
    }

    public TutorialParseResult ParseFromXml(string xmlText)
    {
        var errors = new List<string>();
        if (string.IsNullOrWhiteSpace(xmlText))
        {
            throw new InvalidOperationException("XML content is empty.");
        }

        XDocument doc;
        try
        {
            // SetLineInfo keeps line and position on the nodes so schema errors can report where
            // they occur.
            doc = XDocument.Parse(xmlText, LoadOptions.SetLineInfo);
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException("Invalid XML: " + ex.Message, ex);
        }

        // Schema errors are gathered through the callback first and then joined one per line into
        // one exception, so the caller sees every violation, not just the first.
        ValidateWithSchema(doc, errors);
        if (errors.Count > 0)
        {
            throw new InvalidOperationException(string.Join(Environment.NewLine, errors));
        }

        var root = doc.Root ?? throw new InvalidOperationException("Root tutorial element missing.");
        // Only direct step children of the root are read, and ToList runs ParseStep eagerly, so a
        // step missing id or targetKey throws here, before the empty check and before the root id
        // is checked.
        var steps = root
            .Elements("step")
            .Select(ParseStep)
            .ToList();

        if (steps.Count == 0)
        {
            throw new InvalidOperationException("Tutorial must contain at least one step.");
        }

        var tutorial = new TutorialDefinition
        {
            Id = RequiredAttribute(root, "id"),
            Version = (string?)root.Attribute("version") ?? "1",
            Title = (string?)root.Attribute("title"),
            Steps = steps
        };

        return new TutorialParseResult
        {
            Tutorial = tutorial,
            Errors = Array.Empty<string>()
        };
    }

    /// <summary>
    /// Title and body come from child elements and everything else from attributes; absent values
    /// fall back to the same defaults TutorialStep declares.
    /// </summary>
    private static TutorialStep ParseStep(XElement element)
    {
        return new TutorialStep
        {
            Id = RequiredAttribute(element, "id"),
            TargetKey = RequiredAttribute(element, "targetKey"),
            Title = (string?)element.Element("title") ?? string.Empty,
            Body = (string?)element.Element("body") ?? string.Empty,
            Placement = ParsePlacement((string?)element.Attribute("placement")),
            Padding = (int?)element.Attribute("padding") ?? 8,
            AllowNext = (bool?)element.Attribute("allowNext") ?? true,
            AllowBack = (bool?)element.Attribute("allowBack") ?? true,
            RequiresAction = (bool?)element.Attribute("requiresAction") ?? false,
            ActionType = ParseActionType((string?)element.Attribute("actionType"))
        };
    }

    private static string RequiredAttribute(XElement element, string name)
    {
        var value = (string?)element.Attribute(name);
        // Whitespace counts as missing, so id="  " fails the same way an absent id does.
        if (string.IsNullOrWhiteSpace(value))
        {
            throw new InvalidOperationException($"Missing required attribute '{name}' on '{element.Name}'.");
        }

        return value;
    }

    private static TutorialStepPlacement ParsePlacement(string? placement)
    {
        // Matching ignores case, so "Top" and "TOP" both give Top; null, empty or unknown text
        // becomes Auto instead of an error.
        return placement?.ToLowerInvariant() switch
        {
            "top" => TutorialStepPlacement.Top,
            "bottom" => TutorialStepPlacement.Bottom,
            "left" => TutorialStepPlacement.Left,
            "right" => TutorialStepPlacement.Right,
            _ => TutorialStepPlacement.Auto
        };
    }

    private static TutorialActionType ParseActionType(string? actionType)
    {
        // Only "clicktarget", in any casing, maps to ClickTarget; every other value, including
        // null, becomes None.
        return actionType?.ToLowerInvariant() switch
        {
            "clicktarget" => TutorialActionType.ClickTarget,
            _ => TutorialActionType.None
        };
    }

    private static void ValidateWithSchema(XDocument doc, List<string> errors)
    {
        var schemaSet = TutorialSchemaLoader.GetSchemaSet();
        doc.Validate(schemaSet, (sender, e) =>
        {
            var message = e.Exception is null
                ? e.Message
                : $"Line {e.Exception.LineNumber}, Position {e.Exception.LinePosition}: {e.Message}";
            errors.Add(message);
        });
    }
}
