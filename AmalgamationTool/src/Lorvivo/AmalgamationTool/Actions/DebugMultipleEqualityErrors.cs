/*
 * Debug shortcut: clears the input list, then loads the two multiple-equality-errors test files
 * resolved through the test path resolver, replacing any earlier inputs.
 */
namespace Lorvivo.AmalgamationTool.Actions
{
	internal class DebugMultipleEqualityErrors : ActionBase
	{
		public override void Execute()
		{
			ApplicationController.Instance.ClearInputFiles();
			ApplicationController.Instance.AddInputFiles(new[] {
                DebugActionTestFilePathResolver.ResolveTestPath("C13051\\Equality\\MultipleEqualityErrors.1.xml"),
                DebugActionTestFilePathResolver.ResolveTestPath("C13051\\Equality\\MultipleEqualityErrors.2.xml")
            });
		}
	}
}
