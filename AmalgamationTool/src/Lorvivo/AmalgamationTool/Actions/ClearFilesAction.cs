/*
 * Empties the session's input file list through the application controller.
 */
namespace Lorvivo.AmalgamationTool.Actions
{
	internal class ClearFilesAction : ActionBase
	{
		public override void Execute()
		{
			ApplicationController.Instance.ClearInputFiles();
		}
	}
}
