// Stands in for the CustomTabControl library (not on NuGet): a TabControl whose tabs close on a
// middle click (after TabClosing lets them), with a style provider for the tab padding and
// per-page fixed widths.
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms
{
    public class TabStyleProvider
    {
        private readonly TabControl tabControl;

        public TabStyleProvider(TabControl tabControl) { this.tabControl = tabControl; }

        public Point Padding
        {
            get => this.tabControl.Padding;
            set => this.tabControl.Padding = value;
        }
    }

    public class CustomTabControl : TabControl
    {
        public CustomTabControl()
        {
            this.DisplayStyleProvider = new TabStyleProvider(this);
        }

        public TabStyleProvider DisplayStyleProvider { get; }

        /// <summary>Pages whose tab is drawn with a fixed width (in pixels).</summary>
        public Dictionary<TabPage, int> FixedWidthFor { get; } = new Dictionary<TabPage, int>();

        /// <summary>Pages that can't be closed.</summary>
        public List<TabPage> SuppressCloserFor { get; } = new List<TabPage>();

        public event EventHandler<TabControlCancelEventArgs> TabClosing;

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Middle) return;
            for (int i = 0; i < this.TabCount; i++)
            {
                var page = this.TabPages[i];
                if (!this.GetTabRect(i).Contains(e.Location) || this.SuppressCloserFor.Contains(page)) continue;
                var args = new TabControlCancelEventArgs(page, i, false, TabControlAction.Deselecting);
                this.TabClosing?.Invoke(this, args);
                if (!args.Cancel) this.TabPages.Remove(page);
                return;
            }
        }
    }
}
