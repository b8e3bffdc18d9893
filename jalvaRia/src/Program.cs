using System;
using System.Windows.Forms;

namespace jalvaRia
{
    static class Program
    {
        /// <summary>
        /// "/setup" as the first argument opens the window in setup mode.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool setup = args.Length > 0 && args[0] == "/setup";
            Application.Run(new MainForm(setup));
        }
    }
}
