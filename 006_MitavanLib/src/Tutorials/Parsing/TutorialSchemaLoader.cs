/*
 * Loads the tutorial XSD from an assembly manifest resource once and returns the same XmlSchemaSet
 * for every validation call. The Lazy in ExecutionAndPublication mode runs LoadSchemaSet only
 * once, even when several threads ask at the same time; if loading throws, that exception is
 * cached and rethrown on later calls.
 */
using System.Xml;
using System.Xml.Schema;

namespace Mitavan.Lib.Tutorials.Parsing;

internal static class TutorialSchemaLoader
{
    private const string EmbeddedResourceName = "Mitavan.Lib.Tutorials.Parsing.TutorialSchema.xsd";
    private static readonly Lazy<XmlSchemaSet> CachedSet = new(LoadSchemaSet, LazyThreadSafetyMode.ExecutionAndPublication);

    public static XmlSchemaSet GetSchemaSet() => CachedSet.Value;

    private static XmlSchemaSet LoadSchemaSet()
    {
        using var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(EmbeddedResourceName)
            ?? throw new InvalidOperationException($"Embedded resource '{EmbeddedResourceName}' was not found.");

        var schemaSet = new XmlSchemaSet();
        using var reader = XmlReader.Create(stream);
        schemaSet.Add(string.Empty, reader);
        return schemaSet;
    }
}
