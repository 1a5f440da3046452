/*
 * Debug shortcut: clears the input list, then loads the two Case1 test files resolved through the
 * test path resolver, replacing any earlier inputs.
 */
namespace Lorvivo.AmalgamationTool.Actions
{
	internal class DebugLoadOriginalTestCaseFiles1Action : ActionBase
	{
		public override void Execute()
		{
			ApplicationController.Instance.ClearInputFiles();
			ApplicationController.Instance.AddInputFiles(new [] {
                DebugActionTestFilePathResolver.ResolveTestPath("Original TestCaseFiles\\Case1\\file1.xml"),
                DebugActionTestFilePathResolver.ResolveTestPath("Original TestCaseFiles\\Case1\\file2.xml")
			});
		}
	}
}
