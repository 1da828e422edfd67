/*
 * A WinForms user control that collects the duration terms of a rental contract: fixed-term or
 * open-ended, start dates, notice period and cut-off date, waivers, early termination and agreed
 * grounds. The Show* properties store a flag and toggle the matching designer controls, so
 * optional sections can be hidden per use. Typed getters parse text boxes on each read and return
 * null when the text does not parse. XmlSyncFields hands the fields to Utils.XmlSyncFields in the
 * given direction. It then settles the fixed-term/open-ended pair and calls OnBefristungChanged,
 * which also updates the linked Mietzins controls when they are set.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace Cylanor {
	public partial class CtrlVertragsdauer : CtrlBase, IReadOnlyVertragsdauer {
		#region Public properties
		/// <summary>
		/// Backing flags for the Show* properties; the constructor then sets the landlord waiver
		/// and early termination flags to false.
		/// </summary>
		private bool mShowKuendigungsgrund = true;
		private bool mShowKuendigungsverzichtVermieter = true;
		private bool mShowVorzeitigeKuendigungen = true;

		private bool mShowKuendigungsfrist6Monatig = true;
		private bool mShowKuendigungsfristBenutzerdefiniert = true;

		/// <summary>
		/// Optional links set by the owner. OnBefristungChanged touches CtrlBefristeterMietzins
		/// only when it is non-null, and notifies CtrlMietzinsZahlungUndBestandteile only when both
		/// links are set.
		/// </summary>
		public CtrlBefristeterMietzins CtrlBefristeterMietzins { get; set; }
		public CtrlMietzinsZahlungUndBestandteile CtrlMietzinsZahlungUndBestandteile { get; set; }

		public bool ShowKuendigungsgrund {
			get { return mShowKuendigungsgrund; }
			set {
				mShowKuendigungsgrund = value;
				gbKuendigungsgrund.Visible = value;
			}
		}

		public bool ShowKuendigungsverzichtVermieter {
			get { return mShowKuendigungsverzichtVermieter; }
			set {
				mShowKuendigungsverzichtVermieter = value;
				labelKuendigungsverzichtVermieter.Visible = value;
				flpKuendigungsverzichtVermieter.Visible = value;
			}
		}

		public bool ShowVorzeitigeKuendigungen {
			get { return mShowVorzeitigeKuendigungen; }
			set {
				mShowVorzeitigeKuendigungen = value;
				cbVorzeitigeKuendigungVermieter.Visible = value;
				flpShowVorzeitigeKuendigungVermieter.Visible = value;
				cbVorzeitigeKuendigungMieter.Visible = value;
				flpShowVorzeitigeKuendigungMieter.Visible = value;
			}

		}

		public bool ShowKuendigungsfrist6Monatig {
			get => mShowKuendigungsfrist6Monatig;
			set {
				mShowKuendigungsfrist6Monatig = value;
				rbKuendigungsfrist6Monatig.Visible = value;
			}
		}

		public bool ShowKuendigungsfristBenutzerdefiniert
		{
			get => mShowKuendigungsfristBenutzerdefiniert;
			set {
				mShowKuendigungsfristBenutzerdefiniert = value;
				rbKuendigungsfristBenutzerdefiniert.Visible = value;
				edKuendigungsfristBenutzerdefiniert.Visible = value;
				labelBenutzerdefiniert.Visible = value;
			}
		}

		#endregion

		#region Befristung

		/// <summary>
		/// Enables only the group box whose radio button is checked. It is wired to CheckedChanged
		/// of both radios, so one switch can run it twice. It only reads the current state, so
		/// repeated calls end in the same result.
		/// </summary>
		protected void OnBefristungChanged(object sender, EventArgs args) {
			gbBefristet.Enabled = rbBefristet.Checked;
			gbUnbefristet.Enabled = rbUnbefristet.Checked;
			if (CtrlBefristeterMietzins != null) {
				CtrlBefristeterMietzins.Enabled = IstBefristet;
				if (CtrlMietzinsZahlungUndBestandteile != null) {
					CtrlMietzinsZahlungUndBestandteile.UpdateBefristung();
				}
			}
		}

		/// <summary>
		/// DateTime.TryParse uses the current culture; empty or unparsable text gives null instead
		/// of throwing.
		/// </summary>
		public DateTime? UnbefristetBeginntAm {
			get {
				DateTime dt;
				if (DateTime.TryParse(edUnbefristetBeginntAm.Text, out dt))
					return dt;
				return null;
			}
		}

		public DateTime? BefristetBeginntAm {
			get {
				DateTime dt;
				if (DateTime.TryParse(edBefristetBeginntAm.Text, out dt))
					return dt;
				return null;
			}
		}

		public bool VorzeitigeKuendigungVermieter => cbVorzeitigeKuendigungVermieter.Checked;
		public bool VorzeitigeKuendigungMieter => cbVorzeitigeKuendigungMieter.Checked;

		public DateTime? VorzeitigeKuendigungAbVermieter
		{
			get
			{
				DateTime dt;
				if (DateTime.TryParse(edVorzeitigeKuendigungAbVermieter.Text, out dt))
					return dt;
				return null;
			}
		}

		public DateTime? VorzeitigeKuendigungAbMieter {
			get
			{
				DateTime dt;
				if (DateTime.TryParse(edVorzeitigeKuendigungAbMieter.Text, out dt))
					return dt;
				return null;
			}
		}

		/// <summary>
		/// For example, "3" gives 3, while "" or "3,5" gives null; negative numbers parse as well.
		/// </summary>
		public int? VorzeitigeKuendigungFristVermieter {
			get {
				if (int.TryParse(edVorzeitigeKuendigungFristVermieter.Text, out int val))
					return val;
				return null;
			}
		}

		public int? VorzeitigeKuendigungFristMieter {
			get
			{
				if (int.TryParse(edVorzeitigeKuendigungFristMieter.Text, out int val))
					return val;
				return null;
			}
		}

		/// <summary>
		/// NumericUpDown.Value is decimal and the cast drops any fraction. Jahre and Monate keep
		/// the default maximum of 100, while the designer raises Tage to 1000.
		/// </summary>
		public int BefristetDauerJahre
		{
			get { return (int)edBefristetDauerJahre.Value;}
		}

		public int BefristetDauerMonate
		{
			get { return (int)edBefristetDauerMonate.Value; }
		}

		public int BefristetDauerTage
		{
			get { return (int)edBefristetDauerTage.Value; }
		}
		#endregion

		#region Kündigungsgründe

		public string Kuendigungsgrund1 => edKuendigungsgrund1.Text;

		public string Kuendigungsgrund2 => edKuendigungsgrund2.Text;

		#endregion

		#region Kündigungsfrist

		/// <summary>
		/// The two radios share tlpMain, so checking one unchecks the other. After loading, both
		/// can still hold the same state, which XmlSyncFields resolves.
		/// </summary>
		public bool IstBefristet => rbBefristet.Checked;
		public bool IstUnbefristet => rbUnbefristet.Checked;

		/// <summary>
		/// Setting true unchecks the sibling radios in the same panel. Setting false can leave no
		/// option checked.
		/// </summary>
		public bool KuendigungsfristIst1Monatig {
			get => rbKuendigungsfrist1Monatig.Checked;
			set => rbKuendigungsfrist1Monatig.Checked = value;
		}

		public bool KuendigungsfristIst3Monatig
		{
			get => rbKuendigungsfrist3Monatig.Checked;
			set => rbKuendigungsfrist3Monatig.Checked = value;
		}

		public bool KuendigungsfristIst6Monatig
		{
			get => rbKuendigungsfrist6Monatig.Checked;
			set => rbKuendigungsfrist6Monatig.Checked = value;
		}

		public bool KuendigungsfristIstBenutzerdefiniert
		{
			get => rbKuendigungsfristBenutzerdefiniert.Checked;
			set => rbKuendigungsfristBenutzerdefiniert.Checked = value;
		}

		public string KuendigungsfristBenutzerdefiniert
		{
			get => edKuendigungsfristBenutzerdefiniert.Text;
			set => edKuendigungsfristBenutzerdefiniert.Text = value;
		}

		public bool KuendigungPerMonatsende
		{
			get => rbKuendigungPerMonatsende.Checked;
			set => rbKuendigungPerMonatsende.Checked = value;
		}

		public bool KuendigungPerQuartalsende
		{
			get => rbKuendigungPerQuartalsende.Checked;
			set => rbKuendigungPerQuartalsende.Checked = value;
		}

		public bool KuendigungPerHalbjahresende
		{
			get => rbKuendigungPerHalbjahresende.Checked;
			set => rbKuendigungPerHalbjahresende.Checked = value;
		}

		public bool KuendigungsverzichtVermieter => rbKuendigungsverzichtVermieterJa.Checked;
		public bool KuendigungsverzichtMieter => rbKuendigungsverzichtJa.Checked;

		/// <summary>
		/// Unlike the other Show* properties, this one has no backing field. Control.Visible
		/// returns false while any parent is hidden, so the getter can read false even after it was
		/// set true.
		/// </summary>
		public bool ShowKuendigungPerHalbjahr {
			get => rbKuendigungPerHalbjahresende.Visible;
			set => rbKuendigungPerHalbjahresende.Visible = value;
		}

		public DateTime? KuendigungsverzichtVermieterDatum {
			get {
				DateTime dt;
				if (DateTime.TryParse(edKuendigungsverzichtVermieterFrist.Text, out dt))
					return dt;
				return null;
			}
		}

		public DateTime? KuendigungsverzichtMieterDatum {
			get {
				DateTime dt;
				if (DateTime.TryParse(edKuendigungsverzichtFrist.Text, out dt))
					return dt;
				return null;
			}
		}

		#endregion

		/// <summary>
		/// InitializeComponent must run first because the Show* setters touch designer controls.
		/// </summary>
		public CtrlVertragsdauer() {
			InitializeComponent();
			ShowKuendigungsgrund = true;
			ShowKuendigungsverzichtVermieter = false;
			ShowVorzeitigeKuendigungen = false;

			// The handlers are attached after InitializeComponent, so the designer's default check
			// on rbUnbefristet raises no event. OnLoad applies the initial enabling instead.
			rbBefristet.CheckedChanged += OnBefristungChanged;
			rbUnbefristet.CheckedChanged += OnBefristungChanged;
			SetDateValidator(edUnbefristetBeginntAm, "ein gültiges Datum");
			SetDateValidator(edBefristetBeginntAm, "ein gültiges Datum");
			SetDateValidator(edKuendigungsverzichtVermieterFrist, "ein gültiges Datum");
			SetDateValidator(edKuendigungsverzichtFrist, "ein gültiges Datum");
			SetDateValidator(edVorzeitigeKuendigungAbVermieter, "ein gültiges Datum");
			SetDateValidator(edVorzeitigeKuendigungAbMieter, "ein gültiges Datum");

			// Like the date fields above, these get the inherited validator with the wording shown
			// to the user; "0" is also passed to the integer validator.
			SetIntegerValidator(edVorzeitigeKuendigungFristVermieter, "eine gültige Anzahl Monate", "0");
			SetIntegerValidator(edVorzeitigeKuendigungFristMieter, "eine gültige Anzahl Monate", "0");
		}

		/// <summary>
		/// Applies the group enabling and linked-control state once the control is loaded, since no
		/// CheckedChanged has fired yet.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			OnBefristungChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The same call serves both directions. The order is significant: the radio pair is
		/// repaired only after the start dates and radios are synced.
		/// </summary>
		public void XmlSyncFields(XmlNode part, XmlDirection dir) {
			Utils.XmlSyncFields(part, dir, edUnbefristetBeginntAm, edBefristetBeginntAm, edKuendigungsgrund1, edKuendigungsgrund2);

			Utils.XmlSyncFields(part, dir, edBefristetDauerJahre, edBefristetDauerMonate, edBefristetDauerTage);

			Utils.XmlSyncFields(part, dir, rbBefristet, rbUnbefristet);

			// Runs when both radios are checked or both are unchecked, for example when neither
			// was stored. Any non-blank open-ended start date selects open-ended; otherwise
			// fixed-term wins.
			if (rbBefristet.Checked == rbUnbefristet.Checked) {
				if (!string.IsNullOrWhiteSpace(edUnbefristetBeginntAm.Text)) {
					rbUnbefristet.Checked = true;
					rbBefristet.Checked = false;
				} else {
					rbUnbefristet.Checked = false;
					rbBefristet.Checked = true;
				}
			}

			Utils.XmlSyncFields(part, dir, rbKuendigungPerMonatsende, rbKuendigungPerQuartalsende, rbKuendigungPerHalbjahresende);
			Utils.XmlSyncFields(part, dir, rbKuendigungsfrist1Monatig, rbKuendigungsfrist3Monatig, rbKuendigungsfrist6Monatig, rbKuendigungsfristBenutzerdefiniert);
			Utils.XmlSyncFields(part, dir, edKuendigungsfristBenutzerdefiniert);
			Utils.XmlSyncFields(part, dir, rbKuendigungsverzichtNein, rbKuendigungsverzichtJa,
				rbKuendigungsverzichtVermieterNein, rbKuendigungsverzichtVermieterJa);
			Utils.XmlSyncFields(part, dir, edKuendigungsverzichtFrist);
			Utils.XmlSyncFields(part, dir, edKuendigungsverzichtVermieterFrist);
			// The six early-termination controls are passed as one explicit Control array.
			Utils.XmlSyncFields(part, dir, new Control[] {
				cbVorzeitigeKuendigungVermieter, edVorzeitigeKuendigungAbVermieter, edVorzeitigeKuendigungFristVermieter,
				cbVorzeitigeKuendigungMieter, edVorzeitigeKuendigungAbMieter, edVorzeitigeKuendigungFristMieter
			});
			// The landlord waiver row keeps the visibility the caller set before. Its radio buttons
			// and date are still synced, so stored values are kept even while hidden.
			ShowKuendigungsverzichtVermieter = mShowKuendigungsverzichtVermieter;

			// Reapplies enabling and notifies the linked controls after the sync. This also covers
			// the case where no radio state changed and so no CheckedChanged event fired.
			OnBefristungChanged(this, EventArgs.Empty);
		}
	}
}
