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
            // The documents' fonts (Trebuchet MS, Arial Unicode MS) are Windows fonts; under Mono they
            // are drawn with DejaVu Sans Condensed.
            if (Type.GetType("Mono.Runtime") != null) { Utilities.MigraDoc.SubstituteFontResolver.Install(); }
            Application.Run(new MainForm());
        }
    }
}
