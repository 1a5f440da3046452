/*
 * Debug shortcut: clears the input list, then loads the two module MODID test files resolved
 * through the test path resolver, replacing any earlier inputs.
 */
namespace Lorvivo.AmalgamationTool.Actions
{
	internal class DebugMissingModuleModidAction : ActionBase
	{
		public override void Execute()
		{
			ApplicationController.Instance.ClearInputFiles();
            ApplicationController.Instance.AddInputFiles(new[]
            {
                DebugActionTestFilePathResolver.ResolveTestPath("C13051\\Identity\\Module.MODID.Missing.1.xml"),
                DebugActionTestFilePathResolver.ResolveTestPath("C13051\\Identity\\Module.MODID.Missing.2.xml")
            });
		}
	}
}
