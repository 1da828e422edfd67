/*
 * Presents the insurance section as read-only values backed by the designer's controls, lets
 * callers hide the existing-insurance, premium and tenant-consent rows together, and syncs every
 * input field with an XML node.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Utilities;

namespace Cylanor
{
    public partial class CtrlVersicherungen : CtrlBase, IReadOnlyVersicherungen
    {
        bool mHideVollanwendungsbereich = false;

        #region IReadOnlyVersicherungen

        [Browsable(false)]
        public bool HideVollanwendungsbereich
        {
            get => mHideVollanwendungsbereich;
            set
            {
                // Visibility is only touched when the flag actually changes; the insurance
                // checkboxes and free-text field always stay visible.
                if (mHideVollanwendungsbereich != value)
                {
                    this.mHideVollanwendungsbereich = value;
                    labelBestehendeVersicherungen.Visible =
                        !value;
                    edBestehendeVersicherungen.Visible =
                        !value;
                    labelMieterStimmtZu.Visible =
                        !value;
                    flpMieterStimmtZu.Visible =
                        !value;
                    labelJahrespraemie.Visible =
                        !value;
                    edJahrespraemie.Visible =
                        !value;
                }
            }
        }

        public bool Glasbruch => cbGlasbruch.Checked;
        public bool Sturmschaeden => cbSturmschaeden.Checked;
        public String SonstigeVersicherungen => edVersicherungen.Text;
        public String BestehendeVersicherungen => edBestehendeVersicherungen.Text;
        public decimal? Jahrespraemie
        {
            get
            {
                // Blank and unparsable text both return null, so callers cannot tell an empty
                // field from an invalid one.
                if (string.IsNullOrWhiteSpace(edJahrespraemie.Text))
                    return null;
                // TryParse without a culture argument uses the current culture, so under a
                // comma-decimal culture "12,50" yields 12.50.
                if (decimal.TryParse(edJahrespraemie.Text, out var r))
                    return r;
                return null;
            }
            // Writes two decimals in the current culture, the same culture the getter parses with,
            // so a set value reads back unchanged.
            set => edJahrespraemie.Text = NullableUtils.ToString(value, "0.00",
                System.Globalization.CultureInfo.CurrentCulture);
        }

        public bool MieterStimmtNichtZu => rbMieterStimmtNichtZu.Checked;

        public bool MieterStimmtZu => rbMieterStimmtZu.Checked;

        #endregion IReadOnlyVersicherungen

        public CtrlVersicherungen()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because edJahrespraemie does not exist before it
            // runs.
            SetDecimalValidator(edJahrespraemie, "einen gültigen Betrag", "0.00");
        }

        #region Xml

        public void XmlSyncFields(XmlNode part, XmlDirection dir)
        {
            Utils.XmlSyncFields(part, dir, edVersicherungen, edBestehendeVersicherungen, edJahrespraemie);
            Utils.XmlSyncFields(part, dir, cbGlasbruch, cbSturmschaeden);
            // Both radio buttons are synced so that either answer is restored from XML.
            Utils.XmlSyncFields(part, dir, rbMieterStimmtNichtZu, rbMieterStimmtZu);
        }

        #endregion Xml
    }
}
