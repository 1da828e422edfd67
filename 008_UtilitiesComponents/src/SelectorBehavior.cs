/*
 * Wraps each value with its display text as a pair, so the combo boxes bind to First as the value
 * and Second as the shown text. Every change to the entries (set, add, remove) builds a new list,
 * with CreateValues producing the pairs. The converter passed in at construction is stored and
 * reused whenever a later call gives none.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using Utilities.Collections;

namespace Utilities.Components
{
    public class SelectorBehavior<TValue> : SelectorBehaviorForEnumerable<IPair<TValue, string>, TValue>
        where TValue : IComparable<TValue>, IEquatable<TValue>
    {
        /// <summary>
        /// Used by the ValueEntries setter, and by SetEntries and AddEntries when they receive no
        /// converter of their own.
        /// </summary>
        public Func<TValue, string> ValueToString { get; private set; }

        /// <summary>
        /// MemberNotNull lets the constructors count ValueToString as set. No null check happens
        /// here: a null converter only throws once CreateValues is enumerated with it.
        /// </summary>
        [MemberNotNull(nameof(ValueToString))]
        public void SetToString(Func<TValue, string> valueToString)
        {
            this.ValueToString = valueToString;
        }

        /// <summary>
        /// These binding names point at the pair's members: First holds the value and Second holds
        /// the text shown.
        /// </summary>
        public override string ValueMemberName => nameof(IPair<TValue, string>.First);

        public override string DisplayMemberName => nameof(IPair<TValue, string>.Second);

        /// <summary>
        /// Starts with an empty entry list and no refresh button. The converter is stored only
        /// after the base constructor has run.
        /// </summary>
        public SelectorBehavior(ComboBox comboBoxStart, ComboBox comboBoxEnd, RangeSelectorFlags flags,
            Func<TValue, string> valueToString)
            : base(comboBoxStart, comboBoxEnd, null, flags, ImmutableArray<IPair<TValue, string>>.Empty)
        {
            this.SetToString(valueToString);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<TValue> ValueEntries
        {
            get { return this.Entries.Select(i => i.First); }
            // Each set replaces the whole list. ToList runs the converter once per value at
            // assignment time, not on every later enumeration.
            set { this.Entries = CreateValues(value, this.ValueToString).ToList(); }
        }

        public SelectorBehavior(ComboBox comboBoxStart, ComboBox comboBoxEnd, Button refreshButton,
            RangeSelectorFlags flags, IEnumerable<TValue> values, Func<TValue, string> valueToString)
            : base(comboBoxStart, comboBoxEnd, refreshButton, flags, CreateValues(values, valueToString).ToList())
        {
            this.SetToString(valueToString);
        }

        /// <summary>
        /// The pairs are taken as given, so their display text is kept. valueToString is only
        /// stored for later additions.
        /// </summary>
        public SelectorBehavior(ComboBox comboBoxStart, ComboBox comboBoxEnd, Button refreshButton,
            RangeSelectorFlags flags, IEnumerable<IPair<TValue, string>> values, Func<TValue, string> valueToString)
            : base(comboBoxStart, comboBoxEnd, refreshButton, flags, values)
        {
            this.SetToString(valueToString);
        }

        /// <summary>
        /// Resulting order is prepend, then converted values, then append. For example, values
        /// {1,2} with prepend {(0,"All")} gives (0,"All"), (1,…), (2,…), and the extra pairs keep
        /// their own text.
        /// </summary>
        public void SetEntries(IEnumerable<TValue> values,
            IEnumerable<IPair<TValue, string>> prepend = null,
            IEnumerable<IPair<TValue, string>> append = null,
            Func<TValue, string> valueToString = null)
        {
            valueToString ??= this.ValueToString;

            var newEntries = CreateValues(values, valueToString).ToList();

            if (prepend != null)
                newEntries.InsertRange(0, prepend);

            if (append != null)
                newEntries.AddRange(append);

            this.Entries = newEntries;
        }

        public void AddEntries(IEnumerable<TValue> values, Func<TValue, string> valueToString = null)
        {
            valueToString ??= this.ValueToString;

            // Appends without filtering, so adding 3 twice yields two entries for 3.
            this.Entries = this.Entries.Concat(CreateValues(values, valueToString)).ToList();
        }

        public void RemoveEntries(Func<TValue, bool> removeCondition)
        {
            // The predicate sees only the value. Pairs it matches are dropped and the remaining
            // list replaces Entries.
            this.Entries = this.Entries.Where(i => !removeCondition(i.First)).ToList();
        }

        /// <summary>
        /// Because this is an iterator method, the null checks run on the first MoveNext and not
        /// when the method is called.
        /// </summary>
        public static IEnumerable<IPair<TValue, string>> CreateValues(IEnumerable<TValue> values, Func<TValue, string> valueToString)
        {
            if (values == null) { throw new ArgumentNullException(nameof(values)); }
            if (valueToString == null) { throw new ArgumentNullException(nameof(valueToString)); }

            foreach (TValue v in values)
            {
                yield return ImmutablePair.Create(v, valueToString(v));
            }
        }
    }
}
