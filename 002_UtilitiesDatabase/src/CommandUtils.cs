/*
 * Extension helpers for IDbCommand that run a command and read either a stream of rows or the
 * first column of the first row. For a single value, the caller chooses what a null cell or an
 * empty result becomes, or gets a KeyNotFoundException when no missing value is given. Other
 * helpers render a command for logs: its text with the parameter values as JSON, or one SQL string
 * with each parameter marker replaced by a literal. Literal rendering goes through a pluggable
 * escape function and a pluggable value formatter, both defaulting to the minimal versions here.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Utilities.Database {
    public static class CommandUtils {
        /// <summary>
        /// Lazy: the parameter values are read only when the result is enumerated, in collection
        /// order.
        /// </summary>
        public static IEnumerable<object> GetParameterValues(this IDbCommand cmd) {
            return cmd.Parameters
                    .Cast<IDataParameter>()
                        .Select(p => p.Value);

        }
        /// <summary>
        /// Text and values are joined by a newline, and the values become a JSON array, for example
        /// [5,"x"] for two parameters.
        /// </summary>
        public static string Dump(this IDbCommand cmd) {
            return cmd.CommandText + "\n" +
                JsonConvert.SerializeObject(GetParameterValues(cmd));

        }
        /// <summary>
        /// Each yielded record is the same live reader, so copy values out before the next step.
        /// The reader is disposed when the loop ends or the enumerator is disposed, and, as in any
        /// iterator, the null check runs only on the first MoveNext.
        /// </summary>
        public static IEnumerable<IDataRecord> ExecuteAndEnumerate(this System.Data.IDbCommand cmd) {
            if (cmd is null) throw new ArgumentNullException(nameof(cmd));
            using (var reader = cmd.ExecuteReader()) {
                while (reader.Read()) {
                    yield return reader;
                }
            }

        }
        /// <summary>
        /// Reads only column 0 of the first row and ignores later rows; nullValue is passed to
        /// GetAsInteger for the cell, and missingValue is returned when there is no row at all.
        /// </summary>
        public static int ExecuteAndGetInteger(this System.Data.IDbCommand cmd, int nullValue, int missingValue) {
            if (cmd is null) throw new ArgumentNullException(nameof(cmd));
            using (var reader = cmd.ExecuteReader()) {
                if (reader.Read()) {
                    return reader.GetAsInteger(0, nullValue);
                } else {
                    return missingValue;
                }
            }
        }
        public static int ExecuteAndGetInteger(this System.Data.IDbCommand cmd, int nullValue) {
            if (cmd is null) throw new ArgumentNullException(nameof(cmd));
            using (var reader = cmd.ExecuteReader()) {
                if (reader.Read()) {
                    return reader.GetAsInteger(0, nullValue);
                }
            }
            // With no row, the reader is already disposed here; the exception message names the
            // command text and the parameter values as JSON.
            var values = DataParameterUtils.EnumerateParameters(cmd).Select(i => i.Value).ToList();
            throw new KeyNotFoundException("empty result set for " + cmd.CommandText + " with parameters values = " + JsonConvert.SerializeObject(values));
        }
        /// <summary>
        /// Same first-row, first-column pattern as the integer version, with string fallbacks.
        /// </summary>
        public static string ExecuteAndGetString(this System.Data.IDbCommand cmd, string nullValue, string missingValue) {
            if (cmd is null) throw new ArgumentNullException(nameof(cmd));
            using (var reader = cmd.ExecuteReader()) {
                if (reader.Read()) {
                    return reader.GetAsString(0, nullValue);
                } else {
                    return missingValue;
                }
            }
        }
        /// <summary>
        /// Throws KeyNotFoundException on an empty result instead of taking a missing value.
        /// </summary>
        public static string ExecuteAndGetString(this System.Data.IDbCommand cmd, string nullValue) {
            if (cmd is null) throw new ArgumentNullException(nameof(cmd));
            using (var reader = cmd.ExecuteReader()) {
                if (reader.Read()) {
                    return reader.GetAsString(0, nullValue);
                }
            }
            var values = DataParameterUtils.EnumerateParameters(cmd).Select(i => i.Value).ToList();
            throw new KeyNotFoundException("empty result set for " + cmd.CommandText + " with parameters values = " + JsonConvert.SerializeObject(values));
        }
        /// <summary>
        /// Same first-row, first-column pattern, reading a byte array and falling back to nullValue
        /// or missingValue.
        /// </summary>
        public static byte[] ExecuteAndGetBytes(this System.Data.IDbCommand cmd, byte[] nullValue, byte[] missingValue) {
            if (cmd is null) throw new ArgumentNullException(nameof(cmd));
            using (var reader = cmd.ExecuteReader()) {
                if (reader.Read()) {
                    return reader.GetByteArray(0, nullValue);
                } else {
                    return missingValue;
                }
            }
        }
        /// <summary>
        /// Puts a backslash before each single quote, so O'Brien becomes O\'Brien.
        /// </summary>
        public static string MinimalEscapeString(string value) {
            if (value is null) throw new ArgumentNullException(nameof(value));
            return value.Replace("\'", "\\\'");
        }
        /// <summary>
        /// Null and DBNull become NULL, strings are escaped and single-quoted, and IFormattable
        /// values use the invariant culture, so 1.5m prints as 1.5 on any machine; anything else
        /// uses ToString.
        /// </summary>
        public static string ObjectValueToString(object value, Func<string, string> escapeString) {
            if (value is null || DBNull.Value.Equals(value)) return "NULL";
            escapeString ??= MinimalEscapeString;
            if (value is string asString) return "'" + escapeString(asString) + "'";
            if (value is IFormattable formattable) return formattable.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }
        /// <summary>
        /// Walks the parameters in collection order, finds each marker from the end of the previous
        /// match, and splices in the rendered value. Text after the last match is copied, and a
        /// semicolon is appended.
        /// </summary>
        public static string GetFullQuery(this IDbCommand cmd, Func<string, string> escapeString, Func<object, Func<string, string>, string> objectValueToString = null) {
            if (cmd is null) throw new ArgumentNullException(nameof(cmd));
            escapeString ??= MinimalEscapeString;
            objectValueToString ??= ObjectValueToString;

            var result = cmd.CommandText;
            var sb = new StringBuilder();
            int offset = 0;
            foreach (IDataParameter param in cmd.Parameters) {
                // A parameter with an empty name is searched for as a bare ?; otherwise the name
                // is put into the connection's marker format.
                var paramName = string.IsNullOrEmpty(param.ParameterName) ? "?" : string.Format(CultureInfo.InvariantCulture, DataParameterUtils.ParameterMarkerFormatString(cmd.Connection), param.ParameterName)
    ;
                int position = result.IndexOf(paramName, offset);
                Debug.Assert(position >= 0);
                // A marker not found after the offset leaves that parameter out and its text
                // unchanged; Debug.Assert flags this in debug builds only.
                if (position < 0) continue;
                sb.Append(result.Substring(offset, (position - offset)) + objectValueToString(param.Value, escapeString));
                offset = position + paramName.Length;
            }
            // Copy the rest
            if (offset < result.Length) {
                sb.Append(result.Substring(offset));
            }
            return sb.ToString() + ";";
        }
        /// <summary>
        /// Positional variant: each parameter in turn replaces the next ? in query. For example, a
        /// = ? AND b = ? with values 5 and "x" gives a = 5 AND b = 'x';. Parameters beyond the
        /// number of ? marks are dropped, and surplus ? marks stay in the output.
        /// </summary>
        public static string GetFullQuery(this IDataParameterCollection parameters, string query, Func<string, string> escapeString, Func<object, Func<string, string>, string> objectValueToString = null) {
            if (parameters is null) throw new ArgumentNullException(nameof(parameters));
            escapeString ??= MinimalEscapeString;
            objectValueToString ??= ObjectValueToString;

            var sb = new StringBuilder();
            int offset = 0;
            foreach (IDataParameter param in parameters) {
                int position = query.IndexOf('?', offset);
                if (position < 0) continue;
                sb.Append(query.Substring(offset, (position - offset)) + objectValueToString(param.Value, escapeString));
                offset = position + 1;
            }
            // Copy the rest
            if (offset < query.Length) {
                sb.Append(query.Substring(offset));
            }
            return sb.ToString() + ";";
        }
    }
}
