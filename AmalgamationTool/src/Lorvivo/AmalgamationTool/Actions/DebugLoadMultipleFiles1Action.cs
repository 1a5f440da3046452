/*
 * Debug action that replaces the application's input files with five Reduction test files,
 * resolving each relative name through DebugActionTestFilePathResolver.
 */
using System;

namespace Lorvivo.AmalgamationTool.Actions
{
    /// <summary>
    /// DEBUG Action to load the Reduction.1.1 to Reduction.1.5 test files.
    /// </summary>
    internal class DebugLoadMultipleFiles1Action : ActionBase
    {
        private const string TestFile1 = "C13051\\Reduction\\Reduction.1.1.xml";
        private const string TestFile2 = "C13051\\Reduction\\Reduction.1.2.xml";
        private const string TestFile3 = "C13051\\Reduction\\Reduction.1.3.xml";
        private const string TestFile4 = "C13051\\Reduction\\Reduction.1.4.xml";
        private const string TestFile5 = "C13051\\Reduction\\Reduction.1.5.xml";

        public override void Execute()
        {
            // Clearing first makes the five files replace the current inputs rather than add to
            // them.
            ApplicationController.Instance.ClearInputFiles();
            // All paths are resolved while the array is built, so a wrong working folder throws
            // before AddInputFiles runs, leaving the inputs already cleared.
            ApplicationController.Instance.AddInputFiles(new[] {
                DebugActionTestFilePathResolver.ResolveTestPath(TestFile1),
                DebugActionTestFilePathResolver.ResolveTestPath(TestFile2),
                DebugActionTestFilePathResolver.ResolveTestPath(TestFile3),
                DebugActionTestFilePathResolver.ResolveTestPath(TestFile4),
                DebugActionTestFilePathResolver.ResolveTestPath(TestFile5) });
        }
    }
}
