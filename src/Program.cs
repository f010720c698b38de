/*
 * Entry point: on a single-threaded apartment thread it enables visual styles and GDI-based text
 * rendering, then runs MainForm until it closes.
 */
using System;
using System.Windows.Forms;

namespace galraLix
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
