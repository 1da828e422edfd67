using System;
using System.Globalization;
using System.Text;

namespace Utilities.IO.Tdd
{
    /// <summary>
    /// Writing of a plain value, as TddOptionalValueNode does for an optional one: the format "num"
    /// gives the seven decimal keys, booleans stand unquoted, TimeSpans as "G", strings escaped,
    /// other formattable values with Format, null as "". A plain decimal is written as it is
    /// (TddUtils.AppendDecimal's "_EDV"); TddDecimalValueNode writes the seven keys.
    /// </summary>
    public partial class TddValueNode<T>
    {
        public override void ToString(int level, TddOptions options, StringBuilder sb, bool hasNext)
        {
            if (sb == null)
                throw new ArgumentNullException(nameof(sb));

            if (Format == "num")
            {
                ToStringDecimal(level, options, sb, hasNext);
                return;
            }

            sb.Append('\t', level);
            if (!string.IsNullOrEmpty(this.Name))
            {
                sb.Append("\"");
                sb.Append(this.Name);
                sb.Append("\": ");
            }
            if (this.Value is bool b)
                sb.Append(b ? "true" : "false");
            else
                AppendValue(FormatValue(options), sb);
            if (hasNext)
                sb.Append(",");
            sb.AppendLine();
        }

        public override void ToString(int level, TddOptions options, Action<string> append, bool hasNext)
        {
            if (append == null)
                throw new ArgumentNullException(nameof(append));

            if (Format == "num")
            {
                ToStringDecimal(level, options, append);
                return;
            }

            append(new string('\t', level));
            if (!string.IsNullOrEmpty(this.Name))
            {
                append("\"");
                append(this.Name);
                append("\": ");
            }
            if (this.Value is bool b)
                append(b ? "true" : "false");
            else
                AppendValue(FormatValue(options), append);
            if (hasNext)
                append(",");
            append("\n");
        }

        private string FormatValue(TddOptions options)
        {
            var cc = options?.CultureInfo ?? CultureInfo.CurrentCulture;
            return this.Value switch
            {
                null => string.Empty,
                TimeSpan ts => TimeSpanUtils.Format(ts, "G", CultureInfo.InvariantCulture),
                string s => s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'"),
                IFormattable f => f.ToString(Format, cc),
                _ => this.Value.ToString()
            };
        }
    }
}
