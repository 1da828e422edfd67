/*
 * Maps a TimeSpan property to one string column. Format writes the value with FormatString, or the
 * WriteNullAs marker for null, and Parse maps blank text or that same marker back to null. Parse
 * does not use FormatString: it tries TimeSpanUtils.Parse and then TimeSpan.Parse, and text that
 * neither accepts becomes null instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;

namespace Utilities.Database
{
    /// <summary>
    /// Attribut zum Markieren von <see cref="TimeSpan"/>-Eigenschaften,
    /// die in einer Datenbank als String gespeichert sind.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    [AllowedPropertyTypes(typeof(TimeSpan))]
    public sealed class DatabaseTimeAsStringAttribute
        : DatabaseParseFormatAttribute
    {
        /// <summary>
        /// Handed by reference to the inherited GetColumnNames overload, which is the only place in
        /// this class that fills it.
        /// </summary>
        private IImmutableList<string>? columnNames = null;

        /// <summary>
        /// Spalte, die den <see cref="TimeSpan"/> als String enthält.
        /// </summary>
        public string ColumnName { get; }

        /// <summary>
        /// Format des Strings, um <see cref="TimeSpan"/> wegzuschreiben,
        /// wenn nicht null.
        /// </summary>
        public string? FormatString { get; init; }

        /// <summary>
        /// String, der bei null rausgeschieben wird.
        /// </summary>
        public string? WriteNullAs { get; init; }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="columnName">Spalte mit String.</param>
        public DatabaseTimeAsStringAttribute(string columnName)
        {
            ColumnName = columnName;
            // These are only defaults. Named arguments on the attribute go through the init
            // setters and replace them after the constructor has run.
            FormatString = "HH:mm:ss";
            WriteNullAs = "00:00:00";
        }

        public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
            => GetColumnNames(getAvailableColumns, ColumnName, columnNamePrefix, columnNamePostfix, ref this.columnNames);

        public override object Parse(IList<object> colValues)
        {
            string? str = (colValues[0] as string ?? string.Empty).Trim();
            // A missing value, a non-string value such as DBNull, and trimmed text equal to
            // WriteNullAs all give null. With the defaults, ' 00:00:00 ' reads as null, not as a
            // zero span.
            if (string.IsNullOrEmpty(str))
                return null!;
            else if (str == WriteNullAs)
                return null!;
            else
            {
                TimeSpan ts;
                try
                {
                    ts = TimeSpanUtils.Parse(str, CultureInfo.InvariantCulture);
                }
                catch (OverflowException)
                {
                    // An overflow from the first parser returns null at once. Only a
                    // FormatException moves on to TimeSpan.Parse.
                    return null!;
                }
                catch (FormatException)
                {
                    try
                    {
                        ts = TimeSpan.Parse(str, CultureInfo.InvariantCulture);
                    }
                    catch (Exception e) when (e is FormatException or OverflowException)
                    {
                        return null!;
                    }
                }
                return ts;
            }
        }

        public override IList<DBParameterValue> Format(object? dataValue)
        {
            if (dataValue == null)
            {
                return new DBParameterValue[] { WriteNullAs! };
            }
            else
            {
                // dataValue must be a boxed TimeSpan here, or the cast throws
                // InvalidCastException. A blank FormatString falls back to TimeSpan.ToString.
                var ts = (TimeSpan)dataValue;
                return new DBParameterValue[] { string.IsNullOrWhiteSpace(FormatString) ? ts.ToString()
                    : TimeSpanUtils.Format(ts, FormatString, CultureInfo.InvariantCulture) };
            }
        }
    }
}
