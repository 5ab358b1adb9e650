using System;
using System.Windows.Forms;

namespace EqualizeImageTool
{
    static class Program
    {
        /// <summary>
        /// A photo given as the first argument is loaded by Form1_Load through
        /// Environment.GetCommandLineArgs.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
