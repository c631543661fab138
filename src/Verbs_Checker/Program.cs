using System;
using System.Windows.Forms;

namespace Verbs_Checker
{
    static class Program
    {
        /// <summary>
        /// The start: runs the main window, which offers the default list first when the config
        /// asks for it.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
