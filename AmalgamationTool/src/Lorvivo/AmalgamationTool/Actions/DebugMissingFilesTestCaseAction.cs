/*
 * Debug action that clears the input files and loads two C13051 test files, each resolved through
 * DebugActionTestFilePathResolver.
 */
namespace Lorvivo.AmalgamationTool.Actions
{
    /// <summary>
    /// DEBUG Action to load the _000.xml and _001.xml (missing) files.
    /// </summary>
    internal class DebugMissingFilesTestCaseAction : ActionBase
    {
        private const string TestFile1 = "C13051\\_000.xml";
        private const string TestFile2 = "C13051\\_001.xml";

        public override void Execute()
        {
            ApplicationController.Instance.ClearInputFiles();
            // The resolver only builds these paths and does not check that the files exist.
            ApplicationController.Instance.AddInputFiles(new[] { 
                DebugActionTestFilePathResolver.ResolveTestPath(TestFile1),
                DebugActionTestFilePathResolver.ResolveTestPath(TestFile2) });
        }
    }
}
