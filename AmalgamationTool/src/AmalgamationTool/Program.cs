using System;
using System.Windows.Forms;

namespace AmalgamationTool
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Startup registers services, builds the main form and blocks in the message loop
            // until the form closes.
            Lorvivo.AmalgamationTool.ApplicationController.Instance.Startup();
        }
    }
}
