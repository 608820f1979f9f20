/*
 * Helpers for the entry assembly's folder and for a control's position inside its top-level
 * window.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace UpdaterCs
{
    public static class Utility
    {
        public static string ExeDirectory
        {
            get
            {
                return System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            }
        }

        public static Point LocationOnClient(Control control)
        {
            var ret = new Point(0, 0);
            // Adds the Location of the control and of each ancestor except the topmost one. For
            // example, a button at (10,5) in a panel at (20,30) on a form gives (30,35).
            for (Control c = control; c.Parent != null; c = c.Parent)
            {
                ret.Offset(c.Location);
            }
            return ret;
        }
    }
}
