using System;
using System.Windows.Forms;

namespace PatternEditor
{
    static class Program
    {
        /// <summary>
        /// Opens the editor window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new Main());
        }
    }
}
