using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;
using System.Globalization;
using System.Security.Permissions;
using System.Windows.Forms;
using Utilities.Resources;

namespace Utilities.Components
{
    /// <summary>
    /// generic selection dialog for lists of elements, when you need the user to select a subset of your data
    /// 
    /// uses generics
    /// </summary>
    public partial class DialogSelectEntries : Form
    {
        /// <summary>
        /// gets the immutable list of objects to select parts of
        /// </summary>
        public IImmutableList<object> Entries { get; }

        /// <summary>
        /// One checkbox per entry in the same order, so index i of Checkboxes always belongs to
        /// Entries[i]; every selection getter relies on this.
        /// </summary>
        private readonly List<CheckBox> Checkboxes;

        /// <summary>
        /// Produces checkbox text for an entry; the default calls ToString and so throws on a null
        /// entry.
        /// </summary>
        private Func<object, string> Formatter;

        /// <summary>
        /// Default Constructor for winforms designer
        /// </summary>
        [Obsolete("default constructor only provided for designer support")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public DialogSelectEntries() : this(ImmutableArray<object>.Empty)
        {
        }


        /// <summary>
        /// Create a selection dialog for a list of entries
        /// </summary>
        /// <param name="entries">enumerator of objects to select</param>
        public DialogSelectEntries(IEnumerable<object> entries, Func<object, string> customFormatter = null)
        {
            InitializeComponent();
            // The list is copied once into an immutable list, so changes to the caller's
            // collection after construction do not shift the index mapping with the checkboxes.
            this.Entries = entries.ToImmutableList();
            this.Formatter = customFormatter ?? new Func<object, string>(o => o.ToString());
            this.Checkboxes = new List<CheckBox>();
            // This caption replaces the designer text for every use of the dialog.
            this.Text = "Bitte wählen Sie aus...";

            // modify buttons
            ButtonUtils.SetTextAndImage(btCheck, Labels.selectAll, btCheck.Image, Color.White);
            ButtonUtils.SetTextAndImage(btUncheck, Labels.selectNothing, btUncheck.Image, Color.White);
            ButtonUtils.SetTextAndImage(btInvert, Labels.invertSelection, btInvert.Image, Color.White);

            // modify OK dialog button
            ButtonUtils.SetTextAndImage(btOK, Labels.ok, Bitmaps.accept);

            // modify cancel dialog button
            ButtonUtils.SetTextAndImage(btCancel, Labels.cancel, Bitmaps.cancel);
        }

        /// <summary>
        /// Checkboxes are created on load, not in the constructor, so selection getters called
        /// before the dialog is shown return nothing.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // add one checkbox per entry...

            flowLayoutPanel1.SuspendLayout();

            const string template = "Checkbox_{0}";

            for (var i = 0; i < Entries.Count; i++)
            {
                var chkbox = new CheckBox
                {
                    AutoSize = true,
                    Text = Formatter(Entries[i]),
                    Name = string.Format(CultureInfo.InvariantCulture, template, i),
                    TabIndex = i,
                    Checked = true
                };
                Checkboxes.Add(chkbox);
                flowLayoutPanel1.Controls.Add(chkbox);
            }

            // Layout is forced once here so the auto-sized checkboxes have their real sizes before
            // they are measured below.
            flowLayoutPanel1.ResumeLayout(performLayout: false);
            flowLayoutPanel1.PerformLayout();

            var maxheight = 0;
            var maxwidth = 0;


            foreach (var c in flowLayoutPanel1.Controls)
            {
                if (maxheight < ((Control)c).Height)
                    maxheight = ((Control)c).Height;

                if (maxwidth < ((Control)c).Width)
                    maxwidth = ((Control)c).Width;
            }

            //make all checkboxes as big as the biggest
            flowLayoutPanel1.SuspendLayout();
            // All boxes get the largest width and height and lose AutoSize, so the flow panel
            // lines them up in a regular grid.
            foreach (var c in flowLayoutPanel1.Controls)
            {
                ((Control)c).AutoSize = false;
                ((Control)c).Height = maxheight;
                ((Control)c).Width = maxwidth;
            }
            flowLayoutPanel1.ResumeLayout(performLayout: false);
            flowLayoutPanel1.PerformLayout();
        }

        private void BtCancelClick(System.Object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void BtOKClick(System.Object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// get the selection as an enumerable, you still need to cast the entries to the proper type!
        /// 
        /// only items with a check are returned...
        /// </summary>
        // ReSharper disable once UnusedMember.Global
        public IEnumerable GetSelectionAsEnumerable()
        {
            for (var i = 0; i < Checkboxes.Count; i++)
            {
                if (Checkboxes[i].Checked)
                    yield return Entries[i];
            }
        }

        /// <summary>
        /// get the selection as an strongly-typed enumerable,
        /// 
        /// only items with a check are returned...
        /// </summary>
        public System.Collections.Generic.IEnumerable<T> GetSelectionAsEnumerable<T>()
        {
            for (var i = 0; i < Checkboxes.Count; i++)
            {
                if (Checkboxes[i].Checked)
                    yield return (T)Entries[i];
            }
        }

        /// <summary>
        /// get the selection as a list of objects, you still need to cast the entries to the proper type!
        /// 
        /// only items with a check are returned...
        /// </summary>
        public IList<object> GetSelectionAsList()
        {
            var l = new List<object>();
            for (var i = 0; i < Checkboxes.Count; i++)
            {
                if (Checkboxes[i].Checked)
                    l.Add(Entries[i]);
            }
            return l;
        }

        /// <summary>
        /// get the selection as a strongly-typed list of objects
        /// 
        /// only items with a check are returned...
        /// </summary>
        public IList<T> GetSelectionAsList<T>()
        {
            var l = new List<T>();
            for (var i = 0; i < Checkboxes.Count; i++)
            {
                if (Checkboxes[i].Checked)
                    l.Add((T)Entries[i]);
            }
            return l;
        }

        /// <summary>
        ///  Get the selection as a dictionary of objects
        /// 
        ///  only items with a check are returned, unless includeUnchecked is set...
        /// </summary>
        public IDictionary<object, bool> GetSelectionAsDictionary(bool includeUnchecked)
        {
            // Entries that are equal under the default comparer make Add throw ArgumentException,
            // and a null entry makes it throw ArgumentNullException.
            Dictionary<object, bool> dict = new Dictionary<object, bool>();
            for (var i = 0; i < Checkboxes.Count; i++)
            {
                if (includeUnchecked || Checkboxes[i].Checked)
                    dict.Add(Entries[i], Checkboxes[i].Checked);
            }
            return dict;
        }

        /// <summary>
        ///  Get the selection as a dictionary of strongly typed objects
        /// 
        ///  only items with a check are returned, unless includeUnchecked is set...
        /// </summary>
        public IDictionary<T, bool> GetSelectionAsDictionary<T>(bool includeUnchecked)
        {
            Dictionary<T, bool> dict = new Dictionary<T, bool>();
            for (var i = 0; i < Checkboxes.Count; i++)
            {
                if (includeUnchecked || Checkboxes[i].Checked)
                    dict.Add((T)Entries[i], Checkboxes[i].Checked);
            }
            return dict;
        }
        
        private void BtCheckClick(System.Object sender, System.EventArgs e)
        {
            foreach (var c in Checkboxes)
                c.Checked = true;
        }
        
        private void BtUncheckClick(System.Object sender, System.EventArgs e)
        {
            foreach (var c in Checkboxes)
                c.Checked = false;
        }
        
        private void BtInvertClick(System.Object sender, System.EventArgs e)
        {
            // Inverting flips each box on its own, so the result depends on the state just before
            // the click.
            foreach (var c in Checkboxes)
                c.Checked = !c.Checked;
        }
    }
}
