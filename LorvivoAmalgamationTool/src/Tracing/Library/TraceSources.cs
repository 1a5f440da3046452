namespace Lorvivo.AmalgamationTool.Tracing.Library;

/// <summary>
/// Defines trace sources used in the library
/// </summary>
public static class TraceSources {
    /// <summary>
    /// Identified to the fundamental library trace source.
    /// </summary>
    public const string LibrarySource = "Library";

    /// <summary>
    /// Identifies to the schema manager trace source.
    /// </summary>
    public const string SchemaManagerSource = "SchemaManager";
}
