/*
 * Opens a multi-select file dialog filtered to XML by default and hands every chosen path to the
 * application controller; cancelling adds nothing.
 */
using System.Windows.Forms;

namespace Lorvivo.AmalgamationTool.Actions
{
	internal class AddFilesAction : ActionBase
	{
		public override void Execute()
		{
			using (var openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Multiselect = true;
				openFileDialog.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					ApplicationController.Instance.AddInputFiles(openFileDialog.FileNames);
				}

			}
		}
	}
}
