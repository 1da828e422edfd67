/*
 * Renders named value nodes as tab-indented "name": value lines, either into a StringBuilder or
 * through an append callback. Value and Format are fixed at construction, and each DeepCopy shown
 * rebuilds its node from Name, Value and Format. A decimal value fans out into seven keyed lines:
 * the bare name plus the _L, _O, _A, _AL, _N and _D suffixes. Six of them follow the chosen
 * culture and format, and _D is always invariant. TddDecimalValueNode takes its number format from
 * the node itself. TddOptionalValueNode<T> picks a rendering from the option's runtime type and
 * from Format, and the format "num" forces the decimal fan-out.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using Utilities.Optional;

namespace Utilities.IO.Tdd
{
    /// <summary>
    /// Represents a typed value node in the TDD tree.
    /// </summary>
    public partial class TddValueNode<T>: TddNode
    {
        public T Value { get; }
        public string Format { get; }
        public override object Content {  get { return this.Value; } }

        /// <summary>
        /// Internal, so only this assembly creates generic value nodes. A null format is stored as
        /// an empty string, so later code never sees a null Format.
        /// </summary>
        internal TddValueNode(string name, T value, string? format = null) : base(name)
        {
            this.Value = value;
            this.Format = format ?? string.Empty;
        }

        /// <summary>
        /// Builds a fresh StringBuilder and delegates to the StringBuilder overload, so both entry
        /// points yield the same text.
        /// </summary>
        public override string ToString(int level, TddOptions options, bool hasNext)
        {
            StringBuilder sb = new StringBuilder();
            this.ToString(level, options, sb, hasNext);
            return sb.ToString();
        }

        /// <summary>
        /// Value is passed as is, so for a reference-type T the copy shares the same object.
        /// </summary>
        public override TddNode DeepCopy()
        {
            // Deep copy for value node: new TddValueNode<T>(Name, Value, Format)
            return new TddValueNode<T>(this.Name, this.Value, this.Format);
        }

        /// <summary>
        /// Protected virtual so that TddDecimalValueNode can replace it. This version converts
        /// Value first and takes its number format from options.DecimalFormat. Exceptions other
        /// than the two caught, such as OverflowException for a number beyond decimal range, reach
        /// the caller.
        /// </summary>
        protected virtual void ToStringDecimal(int level, TddOptions options, StringBuilder sb, bool hasNext)
        {
            if (sb == null)
                throw new ArgumentNullException(nameof(sb));

            // A null options falls back to TddOptions.DefaultCurrentCulture, and both
            // DecimalFormat and CultureInfo below are then read from that default.
            options = options ?? TddOptions.DefaultCurrentCulture;

            decimal decimalValue;
            try
            {
                // A value that cannot convert, such as an object or text that is no number, writes
                // nothing at all, not even the key; a null value converts to zero.
                decimalValue = Convert.ToDecimal(this.Value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException)
            {
                // Not a decimal — nothing is written
                return;
            }

            // Value as number
            AppendKey(level, Name, string.Empty, sb);
            AppendValue(decimalValue.ToString(options.DecimalFormat, options.CultureInfo), sb);
            // Every line before _D ends with a comma and a newline.
            sb.AppendLine(",");

            // _L: same string value
            AppendKey(level, Name, "_L", sb);
            AppendValue(decimalValue.ToString(options.DecimalFormat, options.CultureInfo), sb);
            sb.AppendLine(",");

            // _O: trimmed string value
            string oValue = decimalValue.ToString(options.DecimalFormat, options.CultureInfo);
            // Trimming runs only when the text contains the culture's decimal separator. Without
            // this check, 1200 would lose its integer zeros and become 12.
            if (oValue.Contains(options.CultureInfo.NumberFormat.NumberDecimalSeparator))
            {
                // With two decimals in en-US, 12.50 becomes 12.5, and 12.00 becomes "12." until
                // the separator is dropped below.
                oValue = oValue.TrimEnd('0');
                if (oValue.EndsWith(options.CultureInfo.NumberFormat.NumberDecimalSeparator, StringComparison.Ordinal))
                {
                    // Drops the separator left dangling by the trim, so "12." ends as 12.
                    oValue = oValue.Substring(0, oValue.Length - 1);
                }
            }
            AppendKey(level, Name, "_O", sb);
            AppendValue(oValue, sb);
            sb.AppendLine(",");

            // _A: absolute value string
            AppendKey(level, Name, "_A", sb);
            // _A and _AL carry the same text, so -3.5 under format 0.00 writes 3.50 on both lines.
            AppendValue(Math.Abs(decimalValue).ToString(options.DecimalFormat, options.CultureInfo), sb);
            sb.AppendLine(",");

            // _AL: same as _A
            AppendKey(level, Name, "_AL", sb);
            AppendValue(Math.Abs(decimalValue).ToString(options.DecimalFormat, options.CultureInfo), sb);
            sb.AppendLine(",");

            // _N: negated value string
            AppendKey(level, Name, "_N", sb);
            // Negating by multiplying with -1.0m raises the decimal scale by one. The extra digit
            // shows only when the format does not fix the number of decimals.
            AppendValue((-1.0m * decimalValue).ToString(options.DecimalFormat, options.CultureInfo), sb);
            sb.AppendLine(",");

            // _D: hardcoded invariant culture
            AppendKey(level, Name, "_D", sb);
            // _D ignores both DecimalFormat and the options culture, so 1234.5 writes 1234.5, with
            // a dot and no group separator, in every culture.
            AppendValue(decimalValue.ToString(CultureInfo.InvariantCulture), sb);

            // Only this last line's comma depends on hasNext. AppendLine ends the line with
            // Environment.NewLine.
            if (hasNext)
                sb.Append(",");
            sb.AppendLine();
        }

        /// <summary>
        /// Callback twin of the StringBuilder version. The indent is built once as level tab
        /// characters, and lines end in "\n" rather than Environment.NewLine. Having no hasNext
        /// parameter, it never puts a comma after the _D line.
        /// </summary>
        private void ToStringDecimal(int level, TddOptions? options, Action<string> append)
        {
            if (append == null)
                throw new ArgumentNullException(nameof(append));

            options = options ?? TddOptions.DefaultCurrentCulture;

            decimal decimalValue;
            try
            {
                decimalValue = Convert.ToDecimal(this.Value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException)
            {
                // Not a decimal — nothing is written
                return;
            }

            string indent = new string('\t', level);

            // Value as number
            AppendKey(indent, Name, string.Empty, append);
            AppendValue(decimalValue.ToString(options.DecimalFormat, options.CultureInfo), append);
            append(",\n");

            // _L: same string value
            AppendKey(indent, Name, "_L", append);
            AppendValue(decimalValue.ToString(options.DecimalFormat, options.CultureInfo), append);
            append(",\n");

            // _O: trimmed string value
            string oValue = decimalValue.ToString(options.DecimalFormat, options.CultureInfo);
            if (oValue.Contains(options.CultureInfo.NumberFormat.NumberDecimalSeparator))
            {
                oValue = oValue.TrimEnd('0');
                if (oValue.EndsWith(options.CultureInfo.NumberFormat.NumberDecimalSeparator, StringComparison.Ordinal))
                {
                    oValue = oValue.Substring(0, oValue.Length - 1);
                }
            }
            AppendKey(indent, Name, "_O", append);
            AppendValue(oValue, append);
            append(",\n");

            // _A: absolute value string
            AppendKey(indent, Name, "_A", append);
            AppendValue(Math.Abs(decimalValue).ToString(options.DecimalFormat, options.CultureInfo), append);
            append(",\n");

            // _AL: same as _A
            AppendKey(indent, Name, "_AL", append);
            AppendValue(Math.Abs(decimalValue).ToString(options.DecimalFormat, options.CultureInfo), append);
            append(",\n");

            // _N: negated value string
            AppendKey(indent, Name, "_N", append);
            AppendValue((-1.0m * decimalValue).ToString(options.DecimalFormat, options.CultureInfo), append);
            append(",\n");

            // _D: hardcoded invariant culture
            AppendKey(indent, Name, "_D", append);
            AppendValue(decimalValue.ToString(CultureInfo.InvariantCulture), append);
            append("\n");
        }
    }

    /// <summary>
    /// Decimal node whose Format drives every line except _D. For 1234.5 in en-US with the default
    /// #,##0.00, the name, _L, _A and _AL lines write 1,234.50, _O writes 1,234.5, _N writes
    /// -1,234.50 and _D writes 1234.5.
    /// </summary>
    public class TddDecimalValueNode: TddValueNode<decimal>
    {
        /// <summary>
        /// A null format becomes #,##0.00. An explicitly passed empty string is kept and makes
        /// Value.ToString use the general format.
        /// </summary>
        public TddDecimalValueNode(string name, decimal value, string? format = null) : base(name, value, format ?? "#,##0.00") { }


        /// <summary>
        /// Both ToString overloads of this class lead to ToStringDecimal, so the output is always
        /// the seven-line decimal block.
        /// </summary>
        public override string ToString(int level, TddOptions options, bool hasNext)
        {
            StringBuilder sb = new StringBuilder();
            this.ToStringDecimal(level, options, sb, hasNext);
            return sb.ToString();
        }

        /// <summary>
        /// Lets a (name, value) tuple such as ("Total", 5m) become a node with the default #,##0.00
        /// format.
        /// </summary>
        public static implicit operator TddDecimalValueNode((string name, decimal value) tuple)
            => new TddDecimalValueNode(tuple.name, tuple.value);

        /// <summary>
        /// Overridden so that a copy stays a TddDecimalValueNode. The inherited DeepCopy would
        /// build a plain TddValueNode&lt;decimal&gt; without these overrides.
        /// </summary>
        public override TddNode DeepCopy()
        {
            return new TddDecimalValueNode(this.Name, this.Value, this.Format);
        }

        public override void ToString(int level, TddOptions options, StringBuilder sb, bool hasNext)
        {
            this.ToStringDecimal(level, options, sb, hasNext);
        }
        /// <summary>
        /// Value is already a decimal, so no conversion or catch is needed. The node's Format
        /// replaces options.DecimalFormat, and a null options falls back to
        /// CultureInfo.CurrentCulture.
        /// </summary>
        protected override void ToStringDecimal(int level, TddOptions options, StringBuilder sb, bool hasNext)
        {
            if (sb == null)
                throw new ArgumentNullException(nameof(sb));

            var cc = options?.CultureInfo ?? CultureInfo.CurrentCulture;

            // Value as number
            AppendKey(level, Name, string.Empty, sb);
            AppendValue(Value.ToString(Format, cc), sb);
            sb.AppendLine(",");

            // _L: same string value
            AppendKey(level, Name, "_L", sb);
            AppendValue(Value.ToString(Format, cc), sb);
            sb.AppendLine(",");

            // _O: trimmed string value
            string oValue = Value.ToString(Format, cc);
            // In de-DE the default format gives 1.234,50, which contains the comma separator and
            // trims to 1.234,5; the dot there is only the group separator.
            if (oValue.Contains(cc.NumberFormat.NumberDecimalSeparator))
            {
                oValue = oValue.TrimEnd('0');
                if (oValue.EndsWith(cc.NumberFormat.NumberDecimalSeparator, StringComparison.Ordinal))
                {
                    oValue = oValue.Substring(0, oValue.Length - 1);
                }
            }
            AppendKey(level, Name, "_O", sb);
            AppendValue(oValue, sb);
            sb.AppendLine(",");

            // _A: absolute value string
            AppendKey(level, Name, "_A", sb);
            AppendValue(Math.Abs(Value).ToString(Format, cc), sb);
            sb.AppendLine(",");

            // _AL: same as _A
            AppendKey(level, Name, "_AL", sb);
            AppendValue(Math.Abs(Value).ToString(Format, cc), sb);
            sb.AppendLine(",");

            // _N: negated value string
            AppendKey(level, Name, "_N", sb);
            // The scale added by multiplying with -1.0m is hidden here because the format fixes
            // two decimals.
            AppendValue((-1.0m * Value).ToString(Format, cc), sb);
            sb.AppendLine(",");

            // _D: hardcoded invariant culture
            AppendKey(level, Name, "_D", sb);
            AppendValue(Value.ToString(CultureInfo.InvariantCulture), sb);
            if (hasNext)
                sb.Append(",");
            sb.AppendLine();
        }
    }

    /// <summary>
    /// Represents a typed optional value node in the TDD tree.
    /// </summary>
    public class TddOptionalValueNode<T>: TddNode
    {

        /// <summary>
        /// Content below exposes this Option&lt;T&gt; itself, boxed, not the value inside it.
        /// </summary>
        public Option<T> Value { get; }
        public string Format { get; }
        public override object Content {  get { return this.Value; } }
        /// <summary>
        /// Public, unlike the TddValueNode&lt;T&gt; constructor. A null format is stored as empty,
        /// which for an Option&lt;decimal&gt; selects the decimal block.
        /// </summary>
        public TddOptionalValueNode(string name, Option<T> value, string? format = null) : base(name)
        {
            this.Value = value;
            this.Format = format ?? string.Empty;
        }

        /// <summary>
        /// The Option&lt;T&gt; value is handed over unchanged, so the copy holds the same option as
        /// the original.
        /// </summary>
        public override TddNode DeepCopy()
        {
            return new TddOptionalValueNode<T>(this.Name, this.Value, this.Format);
        }

        public override string ToString(int level, TddOptions options, bool hasNext)
        {
            StringBuilder sb = new StringBuilder();
            this.ToString(level, options, sb, hasNext);
            return sb.ToString();
        }

        /// <summary>
        /// The Option&lt;decimal&gt; and "num" checks come before the type branches. An
        /// Option&lt;decimal&gt; with an empty Format therefore never reaches the IFormattable
        /// branch, while any other Format, such as 0.0, writes a single line, for example 2.3 for
        /// 2.345.
        /// </summary>
        public override void ToString(int level, TddOptions options, StringBuilder sb, bool hasNext)
        {
            if (sb == null)
                throw new ArgumentNullException(nameof(sb));

            // cc is used here only by the IFormattable branch; the decimal paths compute their
            // own.
            var cc = options?.CultureInfo ?? CultureInfo.CurrentCulture;
            // Option<decimal> with no format override is written as a decimal
            if (this.Value is Option<decimal> && string.IsNullOrEmpty(Format))
            {
                ToStringDecimal(level, options, sb, hasNext);
                return;
            }
            // Format "num" forces decimal rendering
            if (Format == "num")
            {
                // "num" applies to any T, so an Option<int> holding 7 also writes the full decimal
                // block.
                ToStringDecimal(level, options, sb, hasNext);
                return;
            }


            // The indent is level tabs, and the quoted key appears only for a non-empty Name, so
            // an unnamed node writes just its value.
            sb.Append('\t', level);
            if (!string.IsNullOrEmpty(this.Name))
            {
                sb.Append("\"");
                sb.Append(this.Name);
                sb.Append("\": ");
            }
            if (Value == null)
            {
                sb.Append("\"\"");
            }
            else if (this.Value is Option<bool> boolOpt)
            {
                // Booleans are written bare, without quotes. The fallback for an empty option is
                // the two-character literal "", written directly rather than through AppendValue.
                sb.Append(boolOpt.MapAndReduce(b => b ? "true" : "false", "\"\""));
            }
            else if (this.Value is Option<TimeSpan> tsOpt)
            {
                // TimeSpan text comes from TimeSpanUtils.Format with the G pattern and the
                // invariant culture, so it does not follow options.CultureInfo.
                TddNode.AppendValue(tsOpt.MapAndReduce(t => TimeSpanUtils.Format(t, "G", CultureInfo.InvariantCulture), string.Empty), sb);
            }
            else if (this.Value is Option<string> strOpt)
            {
                // Backslashes are escaped first, because escaping quotes first would double the
                // backslashes just added. For example, a"b\c becomes a\"b\\c, and it's becomes
                // it\'s.
                TddNode.AppendValue(strOpt.MapAndReduce(s => s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'"), string.Empty), sb);
            }
            else if (typeof(IFormattable).IsAssignableFrom(typeof(T)))
            {
                // This branch matches any T that implements IFormattable, such as int, double or
                // DateTime.
                TddNode.AppendValue(this.Value.MapAndReduce(v => v is IFormattable f ? f.ToString(Format, cc) : string.Empty, string.Empty), sb);
            }
            else
            {
                // Types that are not IFormattable use plain ToString(), and a null content writes
                // an empty value.
                TddNode.AppendValue(this.Value.MapAndReduce(v => v?.ToString() ?? string.Empty, string.Empty), sb);
            }
            if (hasNext)
                sb.Append(",");
            sb.AppendLine();
        }

        /// <summary>
        /// Option counterpart of the decimal block. All seven keys are still written for an empty
        /// option, each taking the string.Empty fallback. Numbers use cc's general format, not
        /// Format or options.DecimalFormat, so 12.50 keeps its scale and writes 12.50.
        /// </summary>
        private void ToStringDecimal(int level, TddOptions options, StringBuilder sb, bool hasNext)
        {
            if (sb == null)
                throw new ArgumentNullException(nameof(sb));

            var cc = options?.CultureInfo ?? CultureInfo.CurrentCulture;
            Option<decimal> decimalValue;
            try
            {
                decimalValue = this.Value.Map(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture));
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException)
            {
                // Not a decimal — nothing is written
                return;
            }

            // Value as number
            TddNode.AppendKey(level, Name, string.Empty, sb);
            TddNode.AppendValue(decimalValue.MapAndReduce(v => v.ToString(cc), string.Empty), sb);
            sb.AppendLine(",");

            // _L: same string value
            TddNode.AppendKey(level, Name, "_L", sb);
            TddNode.AppendValue(decimalValue.MapAndReduce(v => v.ToString(cc), string.Empty), sb);
            sb.AppendLine(",");

            // _O: trimmed string value
            string oValue = decimalValue.MapAndReduce(v => v.ToString(cc), string.Empty);
            // For an empty option, oValue is empty, contains no separator and stays empty.
            if (oValue.Contains(cc.NumberFormat.NumberDecimalSeparator))
            {
                oValue = oValue.TrimEnd('0');
                if (oValue.EndsWith(cc.NumberFormat.NumberDecimalSeparator, StringComparison.Ordinal))
                {
                    oValue = oValue.Substring(0, oValue.Length - 1);
                }
            }
            TddNode.AppendKey(level, Name, "_O", sb);
            TddNode.AppendValue(oValue, sb);
            sb.AppendLine(",");

            // _A: absolute value string
            TddNode.AppendKey(level, Name, "_A", sb);
            TddNode.AppendValue(decimalValue.MapAndReduce(v => Math.Abs(v).ToString(cc), string.Empty), sb);
            sb.AppendLine(",");

            // _AL: same as _A
            TddNode.AppendKey(level, Name, "_AL", sb);
            TddNode.AppendValue(decimalValue.MapAndReduce(v => Math.Abs(v).ToString(cc), string.Empty), sb);
            sb.AppendLine(",");

            // _N: negated value string
            TddNode.AppendKey(level, Name, "_N", sb);
            // Nothing fixes the digits here, so the extra scale from multiplying with -1.0m shows:
            // 12.50 writes -12.500, while its _A line writes 12.50.
            TddNode.AppendValue(decimalValue.MapAndReduce(v => (-1.0m * v).ToString(cc), string.Empty), sb);
            sb.AppendLine(",");

            // _D: hardcoded invariant culture
            TddNode.AppendKey(level, Name, "_D", sb);
            // This line differs from the first only through the culture. In de-DE, 12.50 writes
            // 12,50 on the first line and 12.50 here.
            TddNode.AppendValue(decimalValue.MapAndReduce(v => v.ToString(CultureInfo.InvariantCulture), string.Empty), sb);
            if (hasNext)
                sb.Append(",");
            sb.AppendLine();
        }

        /// <summary>
        /// Callback version of the dispatch above, with the same branch order and with lines ending
        /// in "\n" instead of Environment.NewLine.
        /// </summary>
        public override void ToString(int level, TddOptions options, Action<string> append, bool hasNext)
        {
            if (append == null)
                throw new ArgumentNullException(nameof(append));

            var cc = options?.CultureInfo ?? CultureInfo.CurrentCulture;

            // Option<decimal> with no format override is written as a decimal
            if (this.Value is Option<decimal> && string.IsNullOrEmpty(Format))
            {
                ToStringDecimal(level, options, append, hasNext);
                return;
            }

            // Format "num" forces decimal rendering
            if (Format == "num")
            {
                ToStringDecimal(level, options, append, hasNext);
                return;
            }

            append(new string('\t', level));
            if (!string.IsNullOrEmpty(this.Name))
            {
                append("\"");
                append(this.Name);
                append("\": ");
            }
            if (Value == null)
            {
                append("\"\"");
            }
            else if (this.Value is Option<bool> boolOpt)
            {
                // Unlike the StringBuilder overload, an empty bool option writes nothing after the
                // key here, not a pair of quotes.
                append(boolOpt.MapAndReduce(b => b ? "true" : "false", string.Empty));
            }
            else if (this.Value is Option<TimeSpan> tsOpt)
            {
                TddNode.AppendValue(tsOpt.MapAndReduce(v => TimeSpanUtils.Format(v, "G", CultureInfo.InvariantCulture), string.Empty), append);
            }
            else if (this.Value is Option<string> strOpt)
            {
                TddNode.AppendValue(strOpt.MapAndReduce(s => s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'"), string.Empty), append);
            }
            else if (typeof(IFormattable).IsAssignableFrom(typeof(T)))
            {
                // Uses this.Format with cc, so an empty Format gives each type's general form,
                // such as 42 for an int.
                TddNode.AppendValue(this.Value.MapAndReduce(v => v is IFormattable f ? f.ToString(this.Format, cc) : string.Empty, string.Empty), append);
            }
            else
            {
                TddNode.AppendValue(this.Value.MapAndReduce(v => v?.ToString() ?? string.Empty, string.Empty), append);
            }
            if (hasNext)
                append(",");
            append("\n");
        }

        /// <summary>
        /// Callback twin of the StringBuilder decimal block. It honours hasNext on its _D line,
        /// which the callback version in TddValueNode&lt;T&gt; does not.
        /// </summary>
        private void ToStringDecimal(int level, TddOptions options, Action<string> append, bool hasNext)
        {
            if (append == null)
                throw new ArgumentNullException(nameof(append));

            var cc = options?.CultureInfo ?? CultureInfo.CurrentCulture;
            Option<decimal> decimalValue;
            try
            {
                decimalValue = this.Value.Map(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture));
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException)
            {
                // Not a decimal — nothing is written
                return;
            }

            // The indent string is built once and passed to every AppendKey call instead of the
            // level count.
            string indent = new string('\t', level);

            // Value as number
            TddNode.AppendKey(indent, Name, string.Empty, append);
            TddNode.AppendValue(decimalValue.MapAndReduce(v => v.ToString(cc), string.Empty), append);
            append(",\n");

            // _L: same string value
            TddNode.AppendKey(indent, Name, "_L", append);
            TddNode.AppendValue(decimalValue.MapAndReduce(v => v.ToString(cc), string.Empty), append);
            append(",\n");

            // _O: trimmed string value
            string oValue = decimalValue.MapAndReduce(v => v.ToString(cc), string.Empty);
            // The same trim as the StringBuilder version applies: 3.10 in en-US becomes 3.1, and
            // 3.00 becomes 3.
            if (oValue.Contains(cc.NumberFormat.NumberDecimalSeparator))
            {
                oValue = oValue.TrimEnd('0');
                if (oValue.EndsWith(cc.NumberFormat.NumberDecimalSeparator, StringComparison.Ordinal))
                {
                    oValue = oValue.Substring(0, oValue.Length - 1);
                }
            }
            TddNode.AppendKey(indent, Name, "_O", append);
            TddNode.AppendValue(oValue, append);
            append(",\n");

            // _A: absolute value string
            TddNode.AppendKey(indent, Name, "_A", append);
            TddNode.AppendValue(decimalValue.MapAndReduce(v => Math.Abs(v).ToString(cc), string.Empty), append);
            append(",\n");

            // _AL: same as _A
            TddNode.AppendKey(indent, Name, "_AL", append);
            TddNode.AppendValue(decimalValue.MapAndReduce(v => Math.Abs(v).ToString(cc), string.Empty), append);
            append(",\n");

            // _N: negated value string
            TddNode.AppendKey(indent, Name, "_N", append);
            TddNode.AppendValue(decimalValue.MapAndReduce(v => (-1.0m * v).ToString(cc), string.Empty), append);
            append(",\n");

            // _D: hardcoded invariant culture
            TddNode.AppendKey(indent, Name, "_D", append);
            TddNode.AppendValue(decimalValue.MapAndReduce(v => v.ToString(CultureInfo.InvariantCulture), string.Empty), append);
            if (hasNext)
                append(",");
            // Ends with "\n" whatever the platform, matching the other callback writers in this
            // document.
            append("\n");
        }

    }
}
