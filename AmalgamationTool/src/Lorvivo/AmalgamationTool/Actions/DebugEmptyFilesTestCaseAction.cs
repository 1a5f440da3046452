namespace Lorvivo.AmalgamationTool.Actions
{
    /// <summary>
    /// DEBUG Action to load the Empty.1.xml and Empty.2.xml files.
    /// </summary>
    internal class DebugEmptyFilesTestCaseAction : ActionBase
    {
        /// <summary>
        /// Relative to the shared test case folder, not the C13051 subfolder the other debug
        /// actions use.
        /// </summary>
        private const string TestFile1 = "Xml\\Empty.1.xml";
        private const string TestFile2 = "Xml\\Empty.2.xml";

        /// <summary>
        /// Execute this action.
        /// </summary>
        public override void Execute()
        {
            // Existing inputs are cleared so that only the two empty files are merged.
            ApplicationController.Instance.ClearInputFiles();
            ApplicationController.Instance.AddInputFiles(new[] { 
                DebugActionTestFilePathResolver.ResolveTestPath(TestFile1),
                DebugActionTestFilePathResolver.ResolveTestPath(TestFile2) });
        }
    }
}
