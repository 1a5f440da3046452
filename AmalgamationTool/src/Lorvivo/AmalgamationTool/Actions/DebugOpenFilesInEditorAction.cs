/*
 * Debug action that opens each session input file, then the merged file if one is named, with the
 * program the system associates with it.
 */
using Lorvivo.AmalgamationTool.Session;
using System;
using System.Diagnostics;

namespace Lorvivo.AmalgamationTool.Actions
{
    /// <summary>
    /// DEBUG Action to open the input files in the default editor.
    /// </summary>
    internal class DebugOpenFilesInEditorAction : ActionBase
    {
        public override void Execute()
        {
            var session = ServiceLocator.Instance.GetService<ISessionManager>();
            // If no session service is registered, nothing is opened.
            if (session != null)
            {
                foreach (var file in session.Filenames)
                {
                    Process.Start(file);
                }

                // Blank or whitespace merged names are skipped.
                if (!string.IsNullOrWhiteSpace(session.MergedFilename))
                {
                    Process.Start(session.MergedFilename);
                }
            }

        }
    }
}
