/*
 * Extension methods that edit a StringBuilder in place and return the same builder so calls can be
 * chained. The Overwrite overloads all funnel into the five-argument version, which pads the
 * builder with a filler character when the write runs past its end and then copies characters
 * over. The append helpers add lines, formatted lines, Option-wrapped text or conditional text,
 * and each one checks the builder for null first.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Utilities.Optional;

namespace Utilities.Strings
{
    public static class StringBuilderUtils
    {
        // Overwrite at index, applied to StringBuilder in-place,
        // overwriting up to Math.Min(replacement.Length, maxLen) chars.
        // If index + that count exceeds builder.Length, builder is extended with fillerChar.

        public static StringBuilder Overwrite(this StringBuilder builder, int index, char replacement)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            return builder.Overwrite(index, replacement.ToString(), 1, ' ');
        }

        public static StringBuilder Overwrite(this StringBuilder builder, int index, char replacement, char fillerChar)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            return builder.Overwrite(index, replacement.ToString(), 1, fillerChar);
        }

        /// <summary>
        /// Space is used as the filler for any gap created when index is past the end.
        /// </summary>
        public static StringBuilder Overwrite(this StringBuilder builder, int index, string replacement, int maxLen)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            return builder.Overwrite(index, replacement, maxLen, ' ');
        }

        public static StringBuilder Overwrite(this StringBuilder builder, int index, string replacement, int maxLen, char fillerChar)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            // A null replacement is treated as empty. That overwrites nothing, but the builder is
            // still padded up to index: "ab" with index 4 becomes "ab" plus two fillers.
            if (replacement == null) replacement = string.Empty;

            // maxLen caps how much of replacement is used. "hello" with maxLen 3 writes only
            // "hel".
            var charsToOverwrite = Math.Min(replacement.Length, maxLen);

            // Padding first guarantees every target position exists before the indexer writes. For
            // "abc", index 5 and "xy", the sum 7 exceeds 3, so four fillers are appended.
            // Positions 3 and 4 keep the filler and 5 and 6 become x and y.
            if (index + charsToOverwrite > builder.Length)
            {
                builder.Append(fillerChar, (index + charsToOverwrite) - builder.Length);
            }

            for (var i = 0; i < charsToOverwrite; ++i)
            {
                builder[index + i] = replacement[i];
            }

            return builder;
        }

        /// <summary>
        /// A null sequence appends nothing. Each element gets its own line terminator through
        /// AppendLine.
        /// </summary>
        public static StringBuilder AppendLines(this StringBuilder builder, IEnumerable<string> lines)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (lines != null)
            {
                foreach (var line in lines)
                {
                    builder.AppendLine(line);
                }
            }
            return builder;
        }

        public static StringBuilder AppendLines(this StringBuilder builder, params string[] lines)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            // The cast picks the IEnumerable overload; without it this call would bind back to
            // itself.
            return builder.AppendLines((IEnumerable<string>)lines);
        }

        public static StringBuilder AppendLineFormat(this StringBuilder builder, string format, params object[] args)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            // AppendFormat inserts the formatted text and the argument-less AppendLine then adds
            // only the terminator.
            builder.AppendFormat(format, args);
            builder.AppendLine();
            return builder;
        }

        public static StringBuilder AppendLineFormat(this StringBuilder builder, Option<string> format, params object[] args)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            // The Option itself must be non-null, and appending happens only inside the callback
            // given to Pipe.
            if (format == null) throw new ArgumentNullException(nameof(format));
            format.Pipe(f =>
            {
                builder.AppendFormat(f, args);
                builder.AppendLine();
            });
            return builder;
        }

        /// <summary>
        /// Appends nothing itself; all output comes from the Pipe callback.
        /// </summary>
        public static StringBuilder Append(this StringBuilder builder, Option<string> line)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (line == null) throw new ArgumentNullException(nameof(line));
            line.Pipe(l =>
            {
                builder.Append(l);
            });
            return builder;
        }

        /// <summary>
        /// Like the Append overload above, but the Pipe callback ends the text with a line
        /// terminator.
        /// </summary>
        public static StringBuilder AppendLine(this StringBuilder builder, Option<string> line)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (line == null) throw new ArgumentNullException(nameof(line));
            line.Pipe(l =>
            {
                builder.AppendLine(l);
            });
            return builder;
        }

        public static StringBuilder AppendIf(this StringBuilder builder, bool condition, string value)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (condition)
            {
                builder.Append(value);
            }
            return builder;
        }

        /// <summary>
        /// getValue is required even when condition is false, but it is only invoked when condition
        /// is true, so building the text is skipped otherwise.
        /// </summary>
        public static StringBuilder AppendIf(this StringBuilder builder, bool condition, Func<string> getValue)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (getValue == null) throw new ArgumentNullException(nameof(getValue));
            if (condition)
            {
                builder.Append(getValue());
            }
            return builder;
        }

        public static StringBuilder AppendLineIf(this StringBuilder builder, bool condition, string value)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (condition)
            {
                builder.AppendLine(value);
            }
            return builder;
        }

        /// <summary>
        /// Same behaviour as the previous overload with the arguments in the opposite order.
        /// </summary>
        public static StringBuilder AppendLineIf(this StringBuilder builder, string value, bool condition)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (condition)
            {
                builder.AppendLine(value);
            }
            return builder;
        }

        /// <summary>
        /// Unlike the other conditional helpers, this always appends a line; the condition only
        /// selects which text goes on it.
        /// </summary>
        public static StringBuilder AppendLineIf(this StringBuilder builder, bool condition, string trueValue, string falseValue)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            builder.AppendLine(condition ? trueValue : falseValue);
            return builder;
        }

        /// <summary>
        /// The delegate is null-checked up front and called only when condition holds.
        /// </summary>
        public static StringBuilder AppendLineIf(this StringBuilder builder, bool condition, Func<string> getValue)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (getValue == null) throw new ArgumentNullException(nameof(getValue));
            if (condition)
            {
                builder.AppendLine(getValue());
            }
            return builder;
        }
    }
}
