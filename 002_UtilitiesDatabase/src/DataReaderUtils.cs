/*
 * Extension methods that read typed values from ADO.NET data records and step through data
 * readers. The typed readers come in three overloads. One takes a column name, resolves it with
 * GetOrdinal and delegates to the position overload. One takes a position, does the work and
 * returns a caller-chosen fallback for DBNull. One takes the position by ref, delegates, then
 * advances it by one, so callers can read consecutive columns with a single cursor variable. The
 * array, list and dictionary helpers loop over that cursor, and most of them log the failing slot
 * before rethrowing; the Select, First and Enumerate family call Read and hand the current record
 * to a selector.
 */
using log4net;

using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Collections.Generic;

using Utilities.Optional;
using Utilities.Strings;

namespace Utilities.Database
{
    public static class DataReaderUtils
    {
        /// <summary>
        /// Used only by the range and count helpers, which log the slot index that failed before
        /// rethrowing; the logger is named after this class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// GetOrdinal resolves the column, so a name the record lacks fails there instead of
        /// returning false. A blank or whitespace-only name is rejected with ArgumentNullException,
        /// the same guard every by-name overload here uses.
        /// </summary>
        public static bool IsDBNull(this IDataRecord reader, string colName)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }

            var ord = reader.GetOrdinal(colName);
            return reader.IsDBNull(ord);
        }

        /// <summary>
        /// Core of every numeric reader. A DBNull field returns nullValue without calling
        /// convertTo; otherwise the boxed value from GetValue goes through convertTo. Only
        /// InvalidCastException is rewrapped. A FormatException or OverflowException from a Convert
        /// method, for example Convert.ToInt32 on a value above int.MaxValue, propagates unchanged.
        /// </summary>
        public static T GetValue<T>(this IDataRecord reader, int pos, T nullValue, Func<object, T> convertTo)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            if (convertTo is null)
            {
                throw new ArgumentNullException(nameof(convertTo));
            }

            if (reader.IsDBNull(pos))
            {
                return nullValue;
            }

            try
            {
                var value = reader.GetValue(pos);
                return convertTo(value);
            }
            catch (InvalidCastException e)
            {
                // Adds the field type, target type, position and column name so a failure in a
                // long run of ordinal reads can be traced to its column; the original exception is
                // kept as InnerException.
                throw new InvalidCastException(
                    string.Format(CultureInfo.CurrentCulture,
                                 "Could not cast {0} to {1} (at pos {2}, {3})",
                                 reader.GetFieldType(pos),
                                 typeof(T),
                                 pos,
                                 reader.GetName(pos))
                    , e);
            }
        }

        /// <summary>
        /// Cursor form: reads column pos, then advances pos by one. The increment runs only after a
        /// successful read, so if the read throws, the caller's pos still points at the failing
        /// column. Example: pos 3 reads column 3 and leaves pos at 4.
        /// </summary>
        public static long GetAsLong(this IDataRecord reader, ref int pos, long nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            var value = reader.GetAsLong(pos, nullValue);

            pos++;

            return value;
        }

        /// <summary>
        /// Resolves the ordinal on each call and delegates to the position overload, so DBNull
        /// yields nullValue, which is 0 unless given.
        /// </summary>
        public static long GetAsLong(this IDataRecord reader, string colName, long nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }

            var ord = reader.GetOrdinal(colName);
            return reader.GetAsLong(ord, nullValue);
        }

        /// <summary>
        /// Convert.ToInt64 accepts any IConvertible, so int, short, decimal or numeric string
        /// values also convert. A decimal is rounded to the nearest integer with ties to even
        /// rather than truncated, e.g. 2.5m becomes 2.
        /// </summary>
        public static long GetAsLong(this IDataRecord reader, int pos, long nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            return reader.GetValue<long>(pos, nullValue, Convert.ToInt64);
        }

        /// <summary>
        /// Cursor form for ulong, with the same read-then-advance rule as GetAsLong.
        /// </summary>
        public static ulong GetAsUnsignedLong(this IDataRecord reader, ref int pos, ulong nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            var value = reader.GetAsUnsignedLong(pos, nullValue);

            pos++;

            return value;
        }

        public static ulong GetAsUnsignedLong(this IDataRecord reader, string colName, ulong nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }

            var ord = reader.GetOrdinal(colName);
            return reader.GetAsUnsignedLong(ord, nullValue);
        }

        /// <summary>
        /// Convert.ToUInt64 throws OverflowException for a negative stored value such as -1, and
        /// GetValue passes that exception through without wrapping it.
        /// </summary>
        public static ulong GetAsUnsignedLong(this IDataRecord reader, int pos, ulong nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            return reader.GetValue<ulong>(pos, nullValue, Convert.ToUInt64);
        }

        /// <summary>
        /// Cursor form for uint; pos is left unchanged if the read throws.
        /// </summary>
        public static uint GetAsUnsignedInteger(this IDataRecord reader, ref int pos, uint nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            var value = reader.GetAsUnsignedInteger(pos, nullValue);

            pos++;

            return value;
        }

        public static uint GetAsUnsignedInteger(this IDataRecord reader, string colName, uint nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }

            var ord = reader.GetOrdinal(colName);
            return reader.GetAsUnsignedInteger(ord, nullValue);
        }

        /// <summary>
        /// Convert.ToUInt32 overflows for stored values below zero or above uint.MaxValue.
        /// </summary>
        public static uint GetAsUnsignedInteger(this IDataRecord reader, int pos, uint nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            return reader.GetValue<uint>(pos, nullValue, Convert.ToUInt32);
        }

        /// <summary>
        /// Cursor form for int; the counted array, list and enumerable helpers below call it once
        /// per element.
        /// </summary>
        public static int GetAsInteger(this IDataRecord reader, ref int index, int nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            var value = reader.GetAsInteger(index, nullValue);

            index++;

            return value;
        }

        public static int GetAsInteger(this IDataRecord reader, string colName, int nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }

            var ord = reader.GetOrdinal(colName);
            return reader.GetAsInteger(ord, nullValue);
        }

        /// <summary>
        /// Convert.ToInt32 on a bigint column holding more than int.MaxValue throws
        /// OverflowException. A double is rounded to even, so 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public static int GetAsInteger(this IDataRecord reader, int index, int nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            return reader.GetValue<int>(index, nullValue, Convert.ToInt32);
        }


        /// <summary>
        /// Reads endIndex - startIndex + 1 consecutive columns from pos into values[listStartIndex]
        /// onward; startIndex and endIndex only set the count, not which columns are read. Example:
        /// pos 10, startIndex 3, endIndex 5, listStartIndex 0 reads columns 10 to 12 into values[0]
        /// to values[2] and leaves pos at 13. Values are assigned through the indexer, so the list
        /// must already have those slots. If endIndex is below startIndex, nothing is read.
        /// </summary>
        public static void GetAsIntegerArray(this IDataRecord reader, ref int pos, IList<int> values, int startIndex, int endIndex, int listStartIndex, bool mayBeStoredAsString)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (values is null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            var listIndex = listStartIndex;

            try
            {
                for (int colIndex = startIndex; colIndex <= endIndex; colIndex++)
                {
                    // With mayBeStoredAsString, a text column is parsed instead of converted.
                    // Trailing spaces are trimmed, and text that int.TryParse rejects, including
                    // the empty string returned for DBNull, becomes 0 instead of throwing. Other
                    // columns, and every column when the flag is false, go through GetAsInteger,
                    // where DBNull is 0 and unconvertible values throw.
                    if (mayBeStoredAsString && reader.GetFieldType(pos) == typeof(string))
                    {
                        var s = reader.GetAsString(pos);
                        values[listIndex] = int.TryParse(s, out int value) ? value : 0;
                    }
                    else
                    {
                        values[listIndex] = reader.GetAsInteger(pos);
                    }

                    // pos advances per column inside the loop, so after a failure it points at the
                    // failing column and slots filled earlier keep their new values.
                    pos++;
                    listIndex++;
                }
            }
            catch (Exception ex)
            {
                // The logged index is the list slot being filled, not the column; the bare throw
                // keeps the original exception and stack trace for the caller.
                log.Error(
                    string.Format(CultureInfo.CurrentCulture,
                                  "Error at List-Index {0}: {1}",
                                  listIndex,
                                  ex.Message),
                    ex);
                throw;
            }
        }

        /// <summary>
        /// Reads count consecutive integer columns through the cursor overload, so pos ends count
        /// columns further on. A count of 0 returns an empty array and leaves pos unchanged. A
        /// negative count fails at the allocation while listIndex is still -1, which is what the
        /// log line then shows.
        /// </summary>
        public static int[] GetAsIntegerArray(this IDataRecord reader, ref int pos, int count)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            int listIndex = -1;

            try
            {
                var a = new int[count];

                for (int i = 0; i < count; i++)
                {
                    listIndex = i;
                    a[i] = GetAsInteger(reader, ref pos);
                }
                
                return a;
            }
            catch (Exception ex)
            {
                log.Error(
                    string.Format(CultureInfo.CurrentCulture,
                                  "Error at List-Index {0}: {1}",
                                  listIndex,
                                  ex.Message),
                    ex);
                throw;
            }
        }

        /// <summary>
        /// Reads the same way as the counted array version and is not lazy. It has no yield, so all
        /// columns are read and pos is advanced before it returns, and the result is that array
        /// typed as IEnumerable&lt;int&gt;.
        /// </summary>
        public static IEnumerable<int> GetAsIntegerEnumerable(this IDataRecord reader, ref int pos, int count)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            int listIndex = -1;

            try
            {
                var a = new int[count];

                for (int i = 0; i < count; i++)
                {
                    listIndex = i;
                    a[i] = GetAsInteger(reader, ref pos);
                }

                return a;
            }
            catch (Exception ex)
            {
                log.Error(
                    string.Format(CultureInfo.CurrentCulture,
                                  "Error at List-Index {0}: {1}",
                                  listIndex,
                                  ex.Message),
                    ex);
                throw;
            }
        }

        /// <summary>
        /// Reads the same way as the counted array version but returns a List&lt;int&gt; presized
        /// to count; a negative count makes the List constructor throw while listIndex is still -1.
        /// </summary>
        public static List<int> GetAsIntegerList(this IDataRecord reader, ref int pos, int count)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            int listIndex = -1;

            try
            {
                var a = new List<int>(count);

                for (int i = 0; i < count; i++)
                {
                    listIndex = i;
                    a.Add(GetAsInteger(reader, ref pos));
                }

                return a;
            }
            catch (Exception ex)
            {
                log.Error(
                    string.Format(CultureInfo.CurrentCulture,
                                  "Error at List-Index {0}: {1}",
                                  listIndex,
                                  ex.Message),
                    ex);
                throw;
            }

        }

        /// <summary>
        /// Dictionary form of the integer range reader. Keys from dictionaryStartIndex onward are
        /// added or overwritten through the indexer, so existing entries at those keys are
        /// replaced. There is no text-parsing option: DBNull becomes 0 and other values go through
        /// Convert.ToInt32. Example: start key 1 with range 0 to 2 fills keys 1, 2 and 3 from three
        /// consecutive columns.
        /// </summary>
        public static void GetAsIntegerArray(this IDataRecord reader, ref int pos, IDictionary<int, int> values, int startIndex, int endIndex, int dictionaryStartIndex)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (values is null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            var dictionaryIndex = dictionaryStartIndex;

            try
            {
                for (int colIndex = startIndex; colIndex <= endIndex; colIndex++)
                {
                    values[dictionaryIndex] = reader.GetAsInteger(pos);
                    pos++;
                    dictionaryIndex++;
                }
            }
            catch (Exception ex)
            {
                log.Error(
                    string.Format(CultureInfo.CurrentCulture,
                                  "Error at Dictionary-Index {0}: {1}",
                                  dictionaryIndex,
                                  ex.Message),
                    ex);
                throw;
            }

        }


        /// <summary>
        /// Cursor form for double, with the same read-then-advance rule.
        /// </summary>
        public static double GetAsDouble(this IDataRecord reader, ref int pos, double nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            var value = reader.GetAsDouble(pos, nullValue);

            pos++;

            return value;
        }

        public static double GetAsDouble(this IDataRecord reader, string colName, double nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }

            var ord = reader.GetOrdinal(colName);
            return reader.GetAsDouble(ord, nullValue);
        }

        public static double GetAsDouble(this IDataRecord reader, int pos, double nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            return reader.GetValue<double>(pos, nullValue, Convert.ToDouble);
        }

        /// <summary>
        /// Cursor form for decimal; pos is unchanged if the read throws.
        /// </summary>
        public static decimal GetAsDecimal(this IDataRecord reader, ref int pos, decimal nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            var value = reader.GetAsDecimal(pos, nullValue);

            pos++;

            return value;
        }

        public static decimal GetAsDecimal(this IDataRecord reader, string colName, decimal nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }

            var ord = reader.GetOrdinal(colName);
            return reader.GetAsDecimal(ord, nullValue);
        }

        /// <summary>
        /// Convert.ToDecimal accepts integer and floating columns; a double outside decimal's
        /// range, or NaN, throws OverflowException, which is passed through unchanged.
        /// </summary>
        public static decimal GetAsDecimal(this IDataRecord reader, int pos, decimal nullValue = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            return reader.GetValue<decimal>(pos, nullValue, Convert.ToDecimal);
        }


        /// <summary>
        /// Decimal counterpart of the integer list range reader: endIndex - startIndex + 1 columns
        /// from pos go into slots from listStartIndex, with DBNull as 0.
        /// </summary>
        public static void GetAsDecimalArray(this IDataRecord reader, ref int pos, IList<decimal> values, int startIndex, int endIndex, int listStartIndex)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (values is null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            var listIndex = listStartIndex;

            try
            {
                for (int colIndex = startIndex; colIndex <= endIndex; colIndex++)
                {
                    values[listIndex] = reader.GetAsDecimal(pos);
                    pos++;
                    listIndex++;
                }
            }
            catch (Exception ex)
            {
                log.Error(
                    string.Format(CultureInfo.CurrentCulture,
                                  "Error at List-Index {0}: {1}",
                                  listIndex,
                                  ex.Message),
                    ex);
                throw;
            }

        }

        /// <summary>
        /// Dictionary form: one key per column read is added or replaced, counting up from
        /// dictionaryStartIndex.
        /// </summary>
        public static void GetAsDecimalArray(this IDataRecord reader, ref int pos, IDictionary<int, decimal> values, int startIndex, int endIndex, int dictionaryStartIndex)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (values is null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            var dictionaryIndex = dictionaryStartIndex;

            try
            {
                for (int colIndex = startIndex; colIndex <= endIndex; colIndex++)
                {
                    values[dictionaryIndex] = reader.GetAsDecimal(pos);
                    pos++;
                    dictionaryIndex++;
                }
            }
            catch (Exception ex)
            {
                log.Error(
                    string.Format(CultureInfo.CurrentCulture,
                                  "Error at Dictionary-Index {0}: {1}",
                                  dictionaryIndex,
                                  ex.Message),
                    ex);
                throw;
            }

        }

        /// <summary>
        /// Cursor form for StringBuilder, with the same read-then-advance rule.
        /// </summary>
        public static StringBuilder GetAsStringBuilder(this IDataRecord reader, ref int index, string nullValue = "")
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            var value = reader.GetAsStringBuilder(index, nullValue);

            index++;

            return value;
        }

        public static StringBuilder GetAsStringBuilder(this IDataRecord reader, string colName, string nullValue = "")
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }

            var ord = reader.GetOrdinal(colName);
            return reader.GetAsStringBuilder(ord, nullValue);
        }

        /// <summary>
        /// Unlike GetAsString, any column type is accepted. The value becomes text through
        /// ToString, which is culture-sensitive for numbers and dates, and nothing is trimmed. A
        /// null nullValue gives an empty builder, since the StringBuilder constructor treats a null
        /// string as empty. Each call returns a new builder.
        /// </summary>
        public static StringBuilder GetAsStringBuilder(this IDataRecord reader, int index, string nullValue = "")
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            if (reader.IsDBNull(index))
            {
                return new StringBuilder(nullValue);
            }

            return new StringBuilder(reader.GetValue(index).ToString());
        }

        /// <summary>
        /// Cursor form for strings; the Ext readers call it once per physical column.
        /// </summary>
        public static string GetAsString(this IDataRecord reader, ref int index, string nullValue = "")
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            var value = reader.GetAsString(index, nullValue);

            index++;

            return value;
        }

        public static string GetAsString(this IDataRecord reader, string colName, string nullValue = "")
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }

            var ord = reader.GetOrdinal(colName);
            return reader.GetAsString(ord, nullValue);
        }

        /// <summary>
        /// Uses GetString, so the column must hold text. Only trailing space characters are
        /// removed, so 'AB  ' becomes 'AB', while leading spaces and trailing tabs or newlines
        /// stay. DBNull returns nullValue, empty by default, so callers can't tell DBNull from an
        /// empty string unless they pass another fallback.
        /// </summary>
        public static string GetAsString(this IDataRecord reader, int index, string nullValue = "")
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            if (reader.IsDBNull(index))
            {
                return nullValue;
            }

            return reader.GetString(index).TrimEnd(' ');
        }

        /// <summary>
        /// Reads colEndIndex - colStartIndex + 1 text columns from pos into slots starting at
        /// listStartIndex, which defaults to 0; the column bounds only set the count. Each value is
        /// trimmed of trailing spaces, and DBNull becomes the empty string.
        /// </summary>
        public static void GetStringArray(this IDataRecord reader, ref int pos, IList<string> values, int colStartIndex, int colEndIndex, int listStartIndex = 0)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (values is null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            var listIndex = listStartIndex;

            try
            {
                for (int colIndex = colStartIndex; colIndex <= colEndIndex; colIndex++)
                {
                    values[listIndex] = reader.GetAsString(pos);
                    pos++;
                    listIndex++;
                }
            }
            catch (Exception ex)
            {
                log.Error(
                    string.Format(CultureInfo.CurrentCulture,
                                  "Error at List-Index {0}: {1}",
                                  listIndex,
                                  ex.Message),
                    ex);
                throw;
            }
        }


        /// <summary>
        /// Dictionary form: keys from dictionaryStartIndex are added or replaced, and unlike the
        /// list form the start key has no default.
        /// </summary>
        public static void GetStringArray(this IDataRecord reader, ref int pos, IDictionary<int, string> values, int colStartIndex, int colEndIndex, int dictionaryStartIndex)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (values is null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            var dictionaryIndex = dictionaryStartIndex;

            try
            {
                for (int colIndex = colStartIndex; colIndex <= colEndIndex; colIndex++)
                {
                    values[dictionaryIndex] = reader.GetAsString(pos);
                    pos++;
                    dictionaryIndex++;
                }
            }
            catch (Exception ex)
            {
                log.Error(
                    string.Format(CultureInfo.CurrentCulture,
                                  "Error at Dictionary-Index {0}: {1}",
                                  dictionaryIndex,
                                  ex.Message),
                    ex);
                throw;
            }
        }

        /// <summary>
        /// Unpacks fixed-width values that several columns hold side by side. If each column holds
        /// exactly one value and colCount matches the index range, this is a plain GetStringArray
        /// call. Otherwise colLength / valueLength values are cut from each of colCount columns, so
        /// colCount times that many slots are written from listStartIndex. Example: colCount 2,
        /// colLength 10, valueLength 5 gives two slices per column, 'ABCDEFGHIJ' yields 'ABCDE' and
        /// 'FGHIJ', four slots are written and pos advances by 2.
        /// </summary>
        public static void GetStringArrayExt(this IDataRecord reader, ref int pos, int colCount, int colLength, IList<string> values,
            int startIndex, int endIndex, int valueLength, int listStartIndex)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (values is null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            if ((valueLength == colLength) && (colCount == (endIndex - startIndex + 1)))
            {
                reader.GetStringArray(ref pos, values, startIndex, endIndex, listStartIndex);
                return;
            }
            
            var colIndex = 0;
            var valueIndex = startIndex;
            var listIndex = listStartIndex;
            // Integer division drops any remainder: colLength 10 with valueLength 3 gives 3
            // slices, and the characters from offset 9 onward are never taken. A valueLength of 0
            // throws DivideByZeroException unless the fast path above was taken.
            var colPartCount = colLength / valueLength;

            while (colIndex < colCount)
            {
                // pos advances once per physical column, not per slice. The column text has
                // trailing spaces trimmed before slicing, and each slice is trimmed again. Unlike
                // the other range readers there is no logging here, so failures propagate
                // directly.
                var s = reader.GetAsString(ref pos);

                for (int colPartIndex = 0; colPartIndex < colPartCount; colPartIndex++)
                {
                    values[listIndex] = StrUtils.SafeSubstring(s, colPartIndex * valueLength, valueLength).TrimEnd(' ');

                    valueIndex++;
                    listIndex++;
                }
                colIndex++;
            }
        }

        /// <summary>
        /// Dictionary counterpart of the list form above, with the same fast path and slicing,
        /// writing keys from dictionaryStartIndex.
        /// </summary>
        public static void GetStringArrayExt(this IDataRecord reader, ref int pos, int colCount, int colLength, IDictionary<int, string> values,
                                       int startIndex, int endIndex, int valueLength, int dictionaryStartIndex)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (values is null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            if ((valueLength == colLength) && (colCount == (endIndex - startIndex + 1)))
            {
                reader.GetStringArray(ref pos, values, startIndex, endIndex, dictionaryStartIndex);
                return;
            }

            var colIndex = 0;
            var valueIndex = startIndex;
            var dictionaryIndex = dictionaryStartIndex;
            var colPartCount = colLength / valueLength;

            while (colIndex < colCount)
            {
                var s = reader.GetAsString(ref pos);

                for (int colPartIndex = 0; colPartIndex < colPartCount; colPartIndex++)
                {
                    values[dictionaryIndex] = StrUtils.SafeSubstring(s, colPartIndex * valueLength, valueLength).TrimEnd(' ');

                    valueIndex++;
                    dictionaryIndex++;
                }
                colIndex++;
            }
        }

        /// <summary>
        /// Cursor form. formats is passed through, so omitting it gives an empty params array and
        /// the defaults apply.
        /// </summary>
        public static DateTime? GetAsDateTime(this IDataRecord reader, ref int index, DateTime? nullValue = null, params string[] formats)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            var value = reader.GetAsDateTime(index, nullValue, formats);

            index++;

            return value;
        }

        public static DateTime? GetAsDateTime(this IDataRecord reader, string colName, DateTime? nullValue = null, params string[] formats)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }

            var ord = reader.GetOrdinal(colName);
            return reader.GetAsDateTime(ord, nullValue, formats);
        }

        /// <summary>
        /// A DBNull field returns nullValue, and a DateTime column is returned as is. Any other
        /// column is read with GetString, stripped of trailing whitespace, and parsed exactly with
        /// the invariant culture against the given formats or, if there are none, the three
        /// defaults. Text that matches no format returns null whatever nullValue is, so a caller
        /// that passes a fallback still has to handle null.
        /// </summary>
        public static DateTime? GetAsDateTime(this IDataRecord reader, int index, DateTime? nullValue = null, params string[] formats)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (reader.IsDBNull(index))
            {
                return nullValue;
            }

            if (reader.GetFieldType(index) == typeof(DateTime))
            {
                return reader.GetDateTime(index);
            }

            var dbValue = reader.GetString(index).TrimEnd();

            if (formats == null || formats.Length == 0)
            {
                // The defaults accept a date and time separated by a space or by T, or a bare
                // date; text with fractional seconds or a zone suffix does not match any of them.
                formats = new[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" };
            }
            if (DateTime.TryParseExact(dbValue, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate))
            {
                return parsedDate;
            }

            return null;
        }

        public static DateOnly? GetAsDateOnly(this IDataRecord reader, ref int index, DateOnly? nullValue = null, params string[] formats)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            var value = reader.GetAsDateOnly(index, nullValue, formats);

            index++;

            return value;
        }

        public static DateOnly? GetAsDateOnly(this IDataRecord reader, string colName, DateOnly? nullValue = null, params string[] formats)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }

            var ord = reader.GetOrdinal(colName);
            return reader.GetAsDateOnly(ord, nullValue, formats);
        }

        /// <summary>
        /// Follows the same order as GetAsDateTime with one extra branch. DBNull gives nullValue, a
        /// DateTime column goes through ToDateOnly, a DateOnly column is unboxed, and text is
        /// parsed exactly with the invariant culture. Unparsable text returns null rather than
        /// nullValue.
        /// </summary>
        public static DateOnly? GetAsDateOnly(this IDataRecord reader, int index, DateOnly? nullValue = null, params string[] formats)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (reader.IsDBNull(index))
            {
                return nullValue;
            }

            if (reader.GetFieldType(index) == typeof(DateTime))
            {
                return reader.GetDateTime(index).ToDateOnly();
            }

            if (reader.GetFieldType(index) == typeof(DateOnly))
            {
                return (DateOnly)reader.GetValue(index);
            }

            var dbValue = reader.GetString(index).TrimEnd();

            if (formats == null || formats.Length == 0)
            {
                formats = new[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" };
            }
            if (DateOnly.TryParseExact(dbValue, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate))
            {
                return parsedDate;
            }

            return null;
        }

        /// <summary>
        /// Cursor form for TimeSpan, with the same read-then-advance rule.
        /// </summary>
        public static TimeSpan? GetAsTimeSpan(this IDataRecord reader, ref int index, TimeSpan? nullValue = null, params string[] formats)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            var value = reader.GetAsTimeSpan(index, nullValue, formats);

            index++;

            return value;
        }

        public static TimeSpan? GetAsTimeSpan(this IDataRecord reader, string colName, TimeSpan? nullValue = null, params string[] formats)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }

            var ord = reader.GetOrdinal(colName);
            return reader.GetAsTimeSpan(ord, nullValue, formats);
        }

        /// <summary>
        /// A TimeSpan column is returned directly. For a DateTime column only the time of day is
        /// kept and the date part is dropped, so a value at 14:30 gives 14:30:00. Other columns are
        /// read as text, stripped of trailing whitespace, and handed to TimeSpanUtils.Parse with
        /// the invariant culture.
        /// </summary>
        public static TimeSpan? GetAsTimeSpan(this IDataRecord reader, int index, TimeSpan? nullValue = null, params string[] formats)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (reader.IsDBNull(index))
            {
                return nullValue;
            }

            var fieldType = reader.GetFieldType(index);
            if (fieldType == typeof(TimeSpan))
            {
                return (TimeSpan)reader.GetValue(index);
            }

            if (fieldType == typeof(DateTime))
            {
                return reader.GetDateTime(index).TimeOfDay;
            }

            return TimeSpanUtils.Parse(reader.GetString(index).TrimEnd(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Cursor form for byte arrays; the default fallback for DBNull is null.
        /// </summary>
        public static byte[] GetByteArray(this IDataRecord reader, ref int index, byte[] nullValue = null)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            var value = reader.GetByteArray(index, nullValue);
            index++;
            return value;
        }

        public static byte[] GetByteArray(this IDataRecord reader, string colName, byte[] nullValue = null)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (string.IsNullOrWhiteSpace(colName))
            {
                throw new ArgumentNullException(nameof(colName));
            }
            var index = reader.GetOrdinal(colName);
            return reader.GetByteArray(index, nullValue);
        }

        /// <summary>
        /// Reads through the record's indexer and casts; a column whose value isn't a byte[] fails
        /// the cast with an InvalidCastException that is not wrapped.
        /// </summary>
        public static byte[] GetByteArray(this IDataRecord reader, int index, byte[] nullValue = null)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            if (reader.IsDBNull(index))
            {
                return nullValue;
            }

            return (byte[])reader[index];
        }

        /// <summary>
        /// Lazy projection over the remaining rows. Because this is an iterator, even the null
        /// checks run only when enumeration starts, and each MoveNext calls Read. The selector gets
        /// the reader itself, positioned on the current row, so it must copy out what it needs.
        /// Enumerating a second time continues from the reader's current position instead of
        /// restarting.
        /// </summary>
        public static IEnumerable<T> Select<T>(this IDataReader reader, Func<IDataRecord, T> selector)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (selector is null)
            {
                throw new ArgumentNullException(nameof(selector));
            }

            while (reader.Read())
            {
                yield return selector(reader);
            }
        }

        /// <summary>
        /// Reads exactly one row and leaves the reader positioned on it; further rows stay unread,
        /// and no check is made that the row is the only one. With no row left it throws
        /// InvalidOperationException.
        /// </summary>
        public static T First<T>(this IDataReader reader, Func<IDataRecord, T> selector)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (selector is null)
            {
                throw new ArgumentNullException(nameof(selector));
            }

            if (reader.Read())
            {
                return selector(reader);
            }

            throw new InvalidOperationException("reader does not contain any (further) values");
        }

        /// <summary>
        /// Works like First, but an exhausted reader returns defaultValue, which is default(T)
        /// unless given, instead of throwing; exceptions from the selector still propagate.
        /// </summary>
        public static T FirstOrDefault<T>(this IDataReader reader, Func<IDataRecord, T> selector, T defaultValue = default)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (selector is null)
            {
                throw new ArgumentNullException(nameof(selector));
            }

            if (reader.Read())
            {
                return selector(reader);
            }

            return defaultValue;
        }

        /// <summary>
        /// The selected value reaches Option&lt;T&gt; through the explicit conversion
        /// Utilities.Optional defines, and an exhausted reader returns None.Value converted to
        /// Option&lt;T&gt;. What a null selector result becomes is up to that conversion.
        /// </summary>
        public static Option<T> FirstOrNone<T>(this IDataReader reader, Func<IDataRecord, T> selector)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            if (selector is null)
            {
                throw new ArgumentNullException(nameof(selector));
            }

            if (reader.Read())
            {
                return (Option<T>)selector(reader);
            }

            return None.Value;
        }

        /// <summary>
        /// Yields the same reader object once per row, not a snapshot. A materialized list of the
        /// results therefore holds repeated references to one record that reflects only the
        /// reader's latest position, so values must be read during each iteration step.
        /// </summary>
        public static IEnumerable<IDataRecord> Enumerate(this IDataReader reader)
        {
            if (reader is null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            while (reader.Read())
            {
                yield return reader;
            }
        }
    }
}
