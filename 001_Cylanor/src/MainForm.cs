using System;
using System.Windows.Forms;

namespace Cylanor
{
    /// <summary>
    /// The main window: it opens the contract forms as their owner.
    /// </summary>
    public class MainForm : Form
    {
        public MainForm()
        {
            Text = "Cylanor";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(480, 320);
        }
    }
}
