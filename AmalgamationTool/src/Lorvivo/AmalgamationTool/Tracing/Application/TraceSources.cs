namespace Lorvivo.AmalgamationTool.Tracing.Application
{
    /// <summary>
    /// Shared names for trace sources, so all tracing uses one consistent source name.
    /// </summary>
    public static class TraceSources
    {
        /// <summary>
        /// The source for all of the application tracing.
        /// </summary>
        public const string ApplicationSource = "Application";
    }
}
