/*
 * Builds a range selector over strings for two combo boxes. Each entry is a pair whose First is
 * the raw string, used as the value, and whose Second is its display text. CreateValues makes the
 * pairs by applying Format with FormatProvider to each string. The constructors and the
 * StringEntries setter route their input through it, replacing a blank format with "{0}" and a
 * null provider with the current culture.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Utilities.Collections;

namespace Utilities.Components
{
    public class StringSelectorBehavior : SelectorBehaviorForEnumerable<IPair<string, string>, string>
    {
        public string Format
        {
            get;
            set;
        }

        public IFormatProvider FormatProvider
        {
            get;
            set;
        }

        public override string ValueMemberName
        {
            get
            {
                return "First";
            }
        }

        public override string DisplayMemberName
        {
            get
            {
                return "Second";
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<string> StringEntries
        {
            get
            {
                return Entries.Select(i => i.First);
            }
            // Format and FormatProvider are read at assignment time; changing them later does not
            // reformat the existing Entries.
            set
            {
                Entries = CreateValues(value, Format, FormatProvider);
            }
        }

        public StringSelectorBehavior(ComboBox comboBoxStart, ComboBox comboBoxEnd, RangeSelectorFlags flags) :
            base(comboBoxStart, comboBoxEnd, null, flags, ImmutableArray<IPair<string, string>>.Empty)
        {
            // Starts with no entries and no refresh button.
            Format = "{0}";
            FormatProvider = CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Example: values ["a"] with format "&lt;{0}&gt;" yield the pair ("a", "&lt;a&gt;").
        /// Because this is an iterator, the null check and the formatting run only when the result
        /// is enumerated.
        /// </summary>
        public static IEnumerable<IPair<string, string>> CreateValues(IEnumerable<string> values, string format = "{0}", IFormatProvider formatProvider = null)
        {
            if (values == null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            if (string.IsNullOrWhiteSpace(format))
            {
                format = "{0}";
            }
            if (formatProvider == null)
            {
                formatProvider = CultureInfo.CurrentCulture;
            }
            foreach (string value in values)
            {
                yield return ImmutablePair.Create(value, string.Format(formatProvider, format, value));
            }
        }

        public StringSelectorBehavior(ComboBox comboBoxStart, ComboBox comboBoxEnd, Button refreshButton, RangeSelectorFlags flags, IEnumerable<string> values, string format = "{0}", IFormatProvider formatProvider = null) :
            base(comboBoxStart, comboBoxEnd, refreshButton, flags, CreateValues(values, format, formatProvider))
        {
            // Stores the same normalised format and provider that CreateValues applied, so later
            // StringEntries assignments are formatted the same way.
            Format = string.IsNullOrWhiteSpace(format) ? "{0}" : format;
            FormatProvider = formatProvider ?? CultureInfo.CurrentCulture;
        }

        public StringSelectorBehavior(ComboBox comboBoxStart, ComboBox comboBoxEnd, Button refreshButton, RangeSelectorFlags flags, IEnumerable<IPair<string, string>> values, string format = "{0}", IFormatProvider formatProvider = null) :
            base(comboBoxStart, comboBoxEnd, refreshButton, flags, values)
        {
            // The pairs are passed through unchanged; format and provider only affect later
            // StringEntries assignments.
            Format = string.IsNullOrWhiteSpace(format) ? "{0}" : format;
            FormatProvider = formatProvider ?? CultureInfo.CurrentCulture;
        }
    }
}
