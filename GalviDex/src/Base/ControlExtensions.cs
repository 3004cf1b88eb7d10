using System;
using System.Windows.Forms;

namespace GalviDex.Base
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the control's UI thread.
        /// </summary>
        public static void SafeInvoke<T>(this T control, Action<T> action) where T : Control
        {
            if (control.InvokeRequired)
                control.Invoke(action, control);
            else
                action(control);
        }
    }
}
