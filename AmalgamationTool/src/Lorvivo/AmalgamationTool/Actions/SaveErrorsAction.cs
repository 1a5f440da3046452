using System.IO;
using System.Windows.Forms;
using Lorvivo.AmalgamationTool.Controls;

namespace Lorvivo.AmalgamationTool.Actions
{
	/// <summary>
	/// Asks for a file name and writes the rows of the Errors tab to it as CSV.
	/// </summary>
	internal class SaveErrorsAction : ActionBase
	{
		private readonly ErrorTabPage _errorTabPage;

		public SaveErrorsAction(ErrorTabPage errorTabPage)
		{
			_errorTabPage = errorTabPage;
		}

		public override void Execute()
		{
			using (var saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.Filter = "CSV Files (*.csv)|*.csv";
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					// Save closes the stream once the rows are written.
					_errorTabPage.Save(File.Create(saveFileDialog.FileName));
				}
			}
		}
	}
}
