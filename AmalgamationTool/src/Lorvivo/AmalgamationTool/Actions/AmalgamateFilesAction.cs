/*
 * Asks for an output path and starts the asynchronous merge through the application controller.
 * The action starts disabled and re-evaluates itself on every change to the session's input file
 * list.
 */
using System.Windows.Forms;
using Lorvivo.AmalgamationTool.Session;
using Lorvivo.AmalgamationTool.Telemetry;

using System.Collections.Specialized;
namespace Lorvivo.AmalgamationTool.Actions
{
	internal class AmalgamateFilesAction : ActionBase
	{
		private const string SuggestedName = "Merged.xml";
		private readonly ISessionManager _sessionManager;


		public AmalgamateFilesAction(ITelemetryLogger telemetry)
		{
			Enabled = false;
			_sessionManager = ServiceLocator.Instance.GetService<ISessionManager>();
			_sessionManager.InputFilesChanged += InputFilesChanged;
		}

		public override void Execute()
		{
			using (var saveFileDialog = new SaveFileDialog())
			{
				// Offers the session's last merged file name when one is set, else Merged.xml.
				saveFileDialog.FileName = !string.IsNullOrEmpty(_sessionManager.MergedFilename)
					                          ? _sessionManager.MergedFilename
					                          : SuggestedName;

				saveFileDialog.Filter = "XML Files (*.xml)|*.xml";
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					AmalgamationTool.ApplicationController.Instance.AmalgamateFilesAsync(saveFileDialog.FileName);
				}
			}
		}
		
		private void InputFilesChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Merging needs at least two inputs, so with zero or one file the action stays
			// disabled.
			Enabled = (_sessionManager.Filenames.Count > 1);
		}			
	}
}
