using System;
using System.Windows.Forms;

namespace UpdaterCs
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Under Mono, TextRenderer draws no Japanese text on buttons, so GDI+ text rendering is used.
            Application.SetCompatibleTextRenderingDefault(true);
            Application.Run(new Form1());
        }
    }
}
