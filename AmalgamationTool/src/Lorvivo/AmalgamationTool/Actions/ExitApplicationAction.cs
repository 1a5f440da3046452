namespace Lorvivo.AmalgamationTool.Actions
{
    /// <summary>
    /// Action to exit the application.
    /// </summary>
    internal class ExitApplicationAction : ActionBase
    {
        /// <summary>
        /// Execute the action.
        /// </summary>
        public override void Execute()
        {
            // Exit goes through the controller rather than closing the form directly.
            ApplicationController.Instance.Shutdown();
        }
    }
}
