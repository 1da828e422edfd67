using System;
using System.Windows.Forms;

namespace Cylanor
{
    /// <summary>
    /// The program's start: visual styles, then the main window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Utilities.MigraDoc.SubstituteFontResolver.Install();
            Application.Run(new MainForm());
        }
    }
}
