/*
 * Wraps six text boxes for the parts of an address (two street lines, Nummer, Stiege, Stock and
 * Tür) in one control and re-raises their TextChanged, Validating and Validated events as
 * DataChanged, DataValidating and DataValidated, with the inner TextBox as sender. Values are read
 * and written through string properties that map straight onto the boxes' Text. They can also be
 * copied from another instance or from a single string with Assign, and exchanged with an XML node
 * through Utils.XmlSyncFields. The ReadOnly flag is kept in a field and pushed to all six boxes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace Cylanor {
    public partial class CtrlObjektadresse : UserControl, IReadOnlyObjektadresse {
        #region Constructor/Destructor

        /// <summary>
        /// Each box is wired to all three forwarders; this has to follow InitializeComponent, which
        /// creates the boxes. A box added later gets no forwarding unless it is hooked up here as
        /// well.
        /// </summary>
        public CtrlObjektadresse() {
            InitializeComponent();
            edStrasse1.TextChanged += OnDataChanged;
            edStrasse2.TextChanged += OnDataChanged;
            edNummer.TextChanged += OnDataChanged;
            edStiege.TextChanged += OnDataChanged;
            edStock.TextChanged += OnDataChanged;
            edTuer.TextChanged += OnDataChanged;

            edStrasse1.Validating += OnDataValidating;
            edStrasse2.Validating += OnDataValidating;
            edNummer.Validating += OnDataValidating;
            edStiege.Validating += OnDataValidating;
            edStock.Validating += OnDataValidating;
            edTuer.Validating += OnDataValidating;

            edStrasse1.Validated += OnDataValidated;
            edStrasse2.Validated += OnDataValidated;
            edNummer.Validated += OnDataValidated;
            edStiege.Validated += OnDataValidated;
            edStock.Validated += OnDataValidated;
            edTuer.Validated += OnDataValidated;
        }

        /// <summary>
        /// Copies the text of all six boxes from src. Each assignment that changes a box's text
        /// raises its TextChanged and thus DataChanged, so subscribers may see up to six
        /// notifications.
        /// </summary>
        public void Assign(CtrlObjektadresse src) {
            if (src == null) {
                throw new ArgumentNullException("src");
            }
            edStrasse1.Text = src.edStrasse1.Text;
            edStrasse2.Text = src.edStrasse2.Text;
            edNummer.Text = src.edNummer.Text;
            edStiege.Text = src.edStiege.Text;
            edStock.Text = src.edStock.Text;
            edTuer.Text = src.edTuer.Text;
        }

        /// <summary>
        /// Puts the whole string into the first street line and clears the other five. For example,
        /// a one-line address given as text ends up whole in Strasse1 with Nummer empty, because
        /// nothing is split out.
        /// </summary>
        public void Assign(string src) {
            if (src == null) {
                throw new ArgumentNullException("src");
            }
            edStrasse1.Text = src;
            edStrasse2.Text = string.Empty;
            edNummer.Text = string.Empty;
            edStiege.Text = string.Empty;
            edStock.Text = string.Empty;
            edTuer.Text = string.Empty;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Data Events

        public event EventHandler DataChanged;

        public event CancelEventHandler DataValidating;

        public event EventHandler DataValidated;

        /// <summary>
        /// Forwards with the inner TextBox as sender, not this control, so handlers can tell which
        /// field changed.
        /// </summary>
        protected void OnDataChanged(object sender, EventArgs args) {
            DataChanged?.Invoke(sender, args);
        }
        /// <summary>
        /// A subscriber that sets args.Cancel cancels validation of the box itself. The same
        /// CancelEventArgs is passed on, so WinForms then keeps focus in that field.
        /// </summary>
        protected void OnDataValidating(object sender, CancelEventArgs args) {
            if (!(sender is TextBox)) {
                return;
            }
            DataValidating?.Invoke(sender, args);
        }

        /// <summary>
        /// Subscribers run before Modified is cleared, so they can still read tb.Modified to see
        /// whether the user edited the box since its last validation. Clearing it afterwards resets
        /// the flag for the next round.
        /// </summary>
        protected void OnDataValidated(object sender, EventArgs args) {
            TextBox tb = sender as TextBox;
            if (tb == null) {
                return;
            }
            DataValidated?.Invoke(sender, args);
            tb.Modified = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Backing store for ReadOnly; the getter returns this field, not the state of any box.
        /// </summary>
        private bool mReadOnly;

        public bool ReadOnly {
            get {
                return mReadOnly;
            }
            set {
                mReadOnly = value;
                edStrasse1.ReadOnly = value;
                edStrasse2.ReadOnly = value;
                edNummer.ReadOnly = value;
                edStiege.ReadOnly = value;
                edStock.ReadOnly = value;
                edTuer.ReadOnly = value;
            }
        }

        public string Strasse1 {
            get {
                return edStrasse1.Text;
            }
            set {
                edStrasse1.Text = value;
            }
        }

        public string Strasse2 {
            get {
                return edStrasse2.Text;
            }
            set {
                edStrasse2.Text = value;
            }
        }

        public string Hausnummer {
            get {
                return edNummer.Text;
            }
            set {
                edNummer.Text = value;
            }
        }

        public string Stiege {
            get {
                return edStiege.Text;
            }
            set {
                edStiege.Text = value;
            }
        }

        public string Stock {
            get {
                return edStock.Text;
            }
            set {
                edStock.Text = value;
            }
        }

        public string Tuernummer {
            get {
                return edTuer.Text;
            }
            set {
                edTuer.Text = value;
            }
        }

        #endregion
        
        #region Database Functions

        /// <summary>
        /// Hands part, dir and all six boxes to Utils.XmlSyncFields, which does the actual
        /// exchange; a box left out of this list is not synced.
        /// </summary>
        public void XmlSyncFields(XmlNode part, XmlDirection dir) {
            Utils.XmlSyncFields(part, dir, edNummer, edStiege, edStock, edStrasse1, edStrasse2, edTuer);
        }

        #endregion
    }
}
