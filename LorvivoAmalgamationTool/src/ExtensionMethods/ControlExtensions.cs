/*
 * Windows Forms helpers: InvokeIfRequired runs a delegate on the control's owning thread, waiting
 * for it to finish, and DesignMode tells whether code is running inside the designer rather than
 * at run time.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Lorvivo.AmalgamationTool.ExtensionMethods
{
    public static class ControlExtensions
    {
        public static void InvokeIfRequired(this Control control, MethodInvoker action)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }

        public static bool DesignMode { get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; } }
    }
}
