/*
 * Debug shortcut: clears the input list, then loads the two surname case-insensitivity test files
 * resolved through the test path resolver, so no earlier inputs mix in.
 */
namespace Lorvivo.AmalgamationTool.Actions
{
	internal class DebugCaseInsensitiveStudentSurnameAction : ActionBase
	{
		public override void Execute()
		{
			ApplicationController.Instance.ClearInputFiles();
            ApplicationController.Instance.AddInputFiles(new[] {
                DebugActionTestFilePathResolver.ResolveTestPath("C13051\\CaseInsensitivity\\Student.Surname.1.xml"),
                DebugActionTestFilePathResolver.ResolveTestPath("C13051\\CaseInsensitivity\\Student.Surname.2.xml")
            });
		}
	}
}
