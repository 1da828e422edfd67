/*
 * Shows three text boxes, two amounts and one date, and exposes them as nullable typed properties.
 * Each getter parses the current text on every call, and each setter writes formatted text, so the
 * text boxes are the only storage. ShowParagraph16 hides or shows the second amount, the date and
 * the separator line as one group. XmlSyncFields hands the same three text boxes to a shared
 * helper for XML exchange.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Utilities;

namespace Cylanor
{
    public partial class CtrlErhoehungLtPar18Und16 : CtrlBase, IReadOnlyErhoehungLtPar18Und16
    {
        public CtrlErhoehungLtPar18Und16()
        {
            InitializeComponent();
            // Validators are attached after InitializeComponent, because the text boxes do not
            // exist before it runs.
            SetDecimalValidator(edParagraph18, "einen gültigen Betrag");
            SetDecimalValidator(edParagraph16, "einen gültigen Betrag");
            SetDateValidator(edErhoehungszeitraum, "ein gültiges Datum");
        }

        #region Properties
        [Browsable(false)]
        public decimal? Paragraph18
        {
            get
            {
                // Parsing uses the current culture, the same one the setter formats with, so a
                // value that was set reads back as the same amount.
                decimal decResult;
                if (Decimal.TryParse(edParagraph18.Text, out decResult))
                {
                    return decResult;
                }
                // Empty or unparsable text gives null rather than throwing, so callers must handle
                // a missing amount.
                return null;
            }

            set { edParagraph18.Text = NullableUtils.ToString(value, "0.00", CultureInfo.CurrentCulture); }
        }

        [Browsable(false)]
        public decimal? Paragraph16
        {
            get
            {
                decimal decResult;
                if (Decimal.TryParse(edParagraph16.Text, out decResult))
                {
                    return decResult;
                }
                return null;
            }

            set { edParagraph16.Text = NullableUtils.ToString(value, "0.00", CultureInfo.CurrentCulture); }
        }

        [Browsable(false)]
        public DateTime? Zeitraum
        {
            get
            {
                DateTime dt;
                if (DateTime.TryParse(edErhoehungszeitraum.Text, out dt))
                {
                    return dt;
                }
                return null;
            }

            set { edErhoehungszeitraum.Text = NullableUtils.ToString(value, "dd.MM.yyyy", CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// Starts as true, matching the designer, where every row is visible.
        /// </summary>
        private bool mShowParagraph16 = true;
        public bool ShowParagraph16
        {
            get { return mShowParagraph16; }
            set
            {
                // Visibility changes only when the value differs. Hidden boxes keep their text,
                // and their getters still return it.
                if (mShowParagraph16 != value)
                {
                    mShowParagraph16 = value;
                    labelParagraph16.Visible = value;
                    edParagraph16.Visible = value;
                    labelErhoehungszeitraum.Visible = value;
                    edErhoehungszeitraum.Visible = value;
                    horizontalLine.Visible = value;
                }
            }
        }
        #endregion

        #region Methods
        public void XmlSyncFields(XmlNode part, XmlDirection dir)
        {
            // The first amount is always in this list, whether or not ShowParagraph16 hides the
            // other two boxes.
            Utils.XmlSyncFields(part, dir,
                new[]
                {
                    edParagraph18, edParagraph16, edErhoehungszeitraum
                });
        }
        #endregion
    }
}
