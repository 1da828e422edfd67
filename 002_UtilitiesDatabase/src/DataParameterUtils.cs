using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using log4net;

namespace Utilities.Database
{
	/// <summary>
	/// IDbCommand extension methods for adding and setting parameters.
	/// </summary>
	public static class DataParameterUtils
	{
		/// <summary>
		/// The logger is bound to this class's type, so entries from these helpers appear under
		/// this class name.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType!);

		/// <summary>
		/// Add unnamed Int32 parameter to parameter list.
		/// </summary>
		public static IDataParameter AddParameter(this IDbCommand cmd, Int32 value)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			// A ParameterNameMaxLength of 0 means the provider accepts only positional "?"
			// markers, so the parameter is added without a name and without touching CommandText.
			// Otherwise the next "?" in CommandText is rewritten into a named marker.
			if (ParameterNameMaxLength(cmd.Connection) == 0)
				return AddUnnamedParameter(cmd, value);
			return AddAutoNamedParameter(cmd, value);
		}

		/// <summary>
		/// Add unnamed decimal parameter to parameter list.
		/// </summary>
		public static IDataParameter AddParameter(this IDbCommand cmd, decimal value)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			if (ParameterNameMaxLength(cmd.Connection) == 0)
				return AddUnnamedParameter(cmd, value);
			return AddAutoNamedParameter(cmd, value);
		}

		/// <summary>
		/// Add unnamed string parameter to parameter list.
		/// </summary>
		public static IDataParameter AddParameter(this IDbCommand cmd, string value)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			if (ParameterNameMaxLength(cmd.Connection) == 0)
				return AddUnnamedParameter(cmd, value);
			return AddAutoNamedParameter(cmd, value);
		}

		/// <summary>
		/// Add unnamed DateTime parameter to parameter list.
		/// </summary>
		public static IDataParameter AddParameter(this IDbCommand cmd, DateTime value)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			if (ParameterNameMaxLength(cmd.Connection) == 0)
				return AddUnnamedParameter(cmd, (object)value);
			return AddAutoNamedParameter(cmd, (object)value);
		}

		/// <summary>
		/// Add unnamed bool parameter to parameter list.
		/// </summary>
		public static IDataParameter AddParameter(this IDbCommand cmd, bool value)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			if (ParameterNameMaxLength(cmd.Connection) == 0)
				return AddUnnamedParameter(cmd, (object)value);
			return AddAutoNamedParameter(cmd, (object)value);
		}

		/// <summary>
		/// Add unnamed null parameter to parameter list.
		/// </summary>
		public static IDataParameter AddParameter(this IDbCommand cmd, DBNull value)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			if (ParameterNameMaxLength(cmd.Connection) == 0)
				return AddUnnamedParameter(cmd, (DBParameterValue)value);
			return AddAutoNamedParameter(cmd, (DBParameterValue)value);
		}

		/// <summary>
		/// Add unnamed DBParameterValue parameter to parameter list.
		/// </summary>
		public static IDataParameter AddParameter(this IDbCommand cmd, DBParameterValue value)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			if (ParameterNameMaxLength(cmd.Connection) == 0)
				return AddUnnamedParameter(cmd, value.Value);
			return AddAutoNamedParameter(cmd, value.Value);
		}

		/// <summary>
		/// Add unnamed object parameter to parameter list.
		/// </summary>
		internal static IDataParameter AddParameter(this IDbCommand cmd, object value)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			if (ParameterNameMaxLength(cmd.Connection) == 0)
				return AddUnnamedParameter(cmd, value);
			return AddAutoNamedParameter(cmd, value);
		}

		/// <summary>
		/// Add unnamed parameters to parameter list.
		/// </summary>
		public static bool AddParameters(this IDbCommand cmd, params DBParameterValue[] values)
		{
			// The array is cast so the call resolves to the IEnumerable overload and does not
			// recurse into itself.
			return AddParameters(cmd, (IEnumerable<DBParameterValue>)values);
		}

		/// <summary>
		/// Add unnamed parameters to parameter list.
		/// </summary>
		public static bool AddParameters(this IDbCommand cmd, IEnumerable<DBParameterValue>? values)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			// A null list adds nothing and counts as success.
			if (values == null)
				return true;
			// Values are added in list order, because positional binding depends on that order.
			// The loop stops at the first failure, and any parameters already added stay on the
			// command.
			foreach (DBParameterValue value in values)
				if (AddParameter(cmd, value.Value) == null)
					return false;
			return true;
		}

		/// <summary>
		/// Add unnamed Int32 parameter to parameter list.
		/// </summary>
		public static IDataParameter AddUnnamedParameter(this IDbCommand cmd, Int32 value)
		{
			return AddUnnamedParameter(cmd, (object)value);
		}

		/// <summary>
		/// Add unnamed decimal parameter to parameter list.
		/// </summary>
		public static IDataParameter AddUnnamedParameter(this IDbCommand cmd, decimal value)
		{
			return AddUnnamedParameter(cmd, (object)value);
		}

		/// <summary>
		/// Add unnamed string parameter to parameter list.
		/// </summary>
		public static IDataParameter AddUnnamedParameter(this IDbCommand cmd, string? value)
		{
			return AddUnnamedParameter(cmd, (object?)value!);
		}

		/// <summary>
		/// Add unnamed DBParameterValue parameter to parameter list.
		/// </summary>
		public static IDataParameter AddUnnamedParameter(this IDbCommand cmd, DBParameterValue value)
		{
			return AddUnnamedParameter(cmd, value.Value);
		}

		private static IDataParameter AddUnnamedParameter(this IDbCommand cmd, object? value)
		{
			// An unnamed parameter is a named parameter whose name is the empty string. Positional
			// providers bind it by its place in the collection.
			return AddNamedParameter(cmd, value!, string.Empty);
		}

		/// <summary>
		/// Add named Int32 parameter to parameter list.
		/// </summary>
		public static IDataParameter AddNamedParameter(this IDbCommand cmd, Int32 value, string name)
		{
			return AddNamedParameter(cmd, (object)value, name);
		}

		/// <summary>
		/// Add named decimal parameter to parameter list.
		/// </summary>
		public static IDataParameter AddNamedParameter(this IDbCommand cmd, decimal value, string name)
		{
			return AddNamedParameter(cmd, (object)value, name);
		}

		/// <summary>
		/// Add named string parameter to parameter list.
		/// </summary>
		public static IDataParameter AddNamedParameter(this IDbCommand cmd, string value, string name)
		{
			return AddNamedParameter(cmd, (object)value, name);
		}

		/// <summary>
		/// Add named DBParameterValue parameter to parameter list.
		/// </summary>
		public static IDataParameter AddNamedParameter(this IDbCommand cmd, DBParameterValue value, string name)
		{
			return AddNamedParameter(cmd, value.Value, name);
		}

		private static IDataParameter AddNamedParameter(this IDbCommand cmd, object? value, string name)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));

			IDbDataParameter par = cmd.CreateParameter();
			par.ParameterName = name;
			// Only SQL Server is treated as supporting decimal parameters. For every other
			// provider, decimals are sent as Double.
			SetParameterValue(par, value, DBUtils.IsSqlServer(cmd.Connection));
			cmd.Parameters.Add(par);
			return par;
		}

		/// <summary>
		/// Add automatically named Int32 parameter to parameter list.
		/// </summary>
		public static IDataParameter AddAutoNamedParameter(this IDbCommand cmd, Int32 value)
		{
			return AddAutoNamedParameter(cmd, (object)value);
		}

		/// <summary>
		/// Add automatically named decimal parameter to parameter list.
		/// </summary>
		public static IDataParameter AddAutoNamedParameter(this IDbCommand cmd, decimal value)
		{
			return AddAutoNamedParameter(cmd, (object)value);
		}

		/// <summary>
		/// Add automatically named string parameter to parameter list.
		/// </summary>
		public static IDataParameter AddAutoNamedParameter(this IDbCommand cmd, string value)
		{
			return AddAutoNamedParameter(cmd, (object?)value!);
		}

		/// <summary>
		/// Add automatically named DBParameterValue parameter to parameter list.
		/// </summary>
		public static IDataParameter AddAutoNamedParameter(this IDbCommand cmd, DBParameterValue value)
		{
			return AddAutoNamedParameter(cmd, value.Value);
		}

		/// <summary>
		/// Named parameters are created by replacing the next positional "?" in CommandText with a
		/// generated marker. Calls must therefore come in the same order as the "?" markers in the
		/// text.
		/// </summary>
		private static IDataParameter AddAutoNamedParameter(this IDbCommand cmd, object? value)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));

			string fmt = ParameterNameFormatString(cmd.Connection)!;
			if (fmt == null)
				throw new ArgumentException("does not support named paramters");

			// This is the marker that positional SQL is written with, and it is the one searched
			// for in CommandText.
			const string unnamedPrefix = "?";
			CultureInfo CI = CultureInfo.InvariantCulture;
			// Generated names follow the current parameter count, so the third parameter added
			// (Count = 2) is named "par2".
			string name = "par" + cmd.Parameters.Count.ToString(CI);
			int off = -1;

			// When the provider's own prefix is also "?", markers already rewritten still contain
			// a "?". The search must then skip one occurrence per existing parameter. For example,
			// with Count = 2 the loop runs three times and lands on the third "?". With any other
			// prefix, the rewritten markers no longer contain "?", so the first remaining "?" is
			// the next one to replace.
			if (ParameterPrefix(cmd.Connection) == unnamedPrefix)
			{
				for (int i = 0; i <= cmd.Parameters.Count; i++)
					off = cmd.CommandText.IndexOf(unnamedPrefix, off + 1, StringComparison.Ordinal);
			}
			else
				off = cmd.CommandText.IndexOf(unnamedPrefix, StringComparison.Ordinal);

			// More parameters were added than the text has "?" markers.
			if (off == -1)
				throw new ArgumentException("no more unnamed parameters to replace");
			// Exactly one character, the "?", is replaced by the formatted marker. With a marker
			// format of "@{0}", "a = ?" becomes "a = @par2".
			cmd.CommandText = cmd.CommandText.Substring(0, off) +
				string.Format(CI, ParameterMarkerFormatString(cmd.Connection)!, name) + cmd.CommandText.Substring(off + 1);

			// The parameter name uses the name format, which may differ from the marker format.
			// The two formats are built separately from the marker pattern.
			return AddNamedParameter(cmd, value, string.Format(CI, fmt, name));
		}

		/// <summary>
		/// Set parameter value of parameter in parameter list (if all unnamed).
		/// </summary>
		public static IDataParameter SetParameterValue(this IDbCommand cmd, int index, Int32 value)
		{
			return SetParameterValue(cmd, index, (object)value);
		}

		/// <summary>
		/// Set parameter value of parameter in parameter list (if all unnamed).
		/// </summary>
		public static IDataParameter SetParameterValue(this IDbCommand cmd, int index, string value)
		{
			return SetParameterValue(cmd, index, (object)value);
		}

		/// <summary>
		/// Set parameter value of parameter in parameter list (if all unnamed).
		/// </summary>
		public static IDataParameter SetParameterValue(this IDbCommand cmd, int index, decimal value)
		{
			return SetParameterValue(cmd, index, (object)value);
		}

		/// <summary>
		/// Set parameter value of parameter in parameter list (if all unnamed).
		/// </summary>
		public static IDataParameter SetParameterValue(this IDbCommand cmd, int index, double value)
		{
			return SetParameterValue(cmd, index, (object)value);
		}

		/// <summary>
		/// Set parameter value of parameter in parameter list (if all unnamed).
		/// </summary>
		public static IDataParameter SetParameterValue(this IDbCommand cmd, int index, DBParameterValue value)
		{
			return SetParameterValue(cmd, index, value.Value);
		}

		/// <summary>
		/// Set parameter value of parameter in parameter list (if all unnamed).
		/// </summary>
		internal static IDataParameter SetParameterValue(this IDbCommand cmd, int index, object? value)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));

			// An index equal to Count appends a new parameter, so the bulk setters can both
			// overwrite existing parameters and grow the list.
			if (index == cmd.Parameters.Count)
				return AddParameter(cmd, value!);
			// An index beyond the end returns null rather than throwing. The bulk setters treat
			// null as the signal to stop.
			if (index > cmd.Parameters.Count)
				return null!;

			// A fresh parameter replaces the old one instead of being modified in place, so
			// DbType, Scale and Precision from an earlier value of a different type cannot carry
			// over. Only the name is kept.
			IDbDataParameter par = cmd.CreateParameter();
			par.ParameterName = ((IDbDataParameter)cmd.Parameters[index]).ParameterName;
			SetParameterValue(par, value!, DBUtils.IsSqlServer(cmd.Connection));
			cmd.Parameters[index] = par;
			return par;
		}

		/// <summary>
		/// Set parameter value of named parameter in parameter list.
		/// </summary>
		public static IDataParameter SetParameterValue(this IDbCommand cmd, ref int index, Int32 value)
		{
			return SetParameterValue(cmd, ref index, (object)value);
		}

		/// <summary>
		/// Set parameter value of named parameter in parameter list.
		/// </summary>
		public static IDataParameter SetParameterValue(this IDbCommand cmd, ref int index, string value)
		{
			return SetParameterValue(cmd, ref index, (object)value);
		}

		/// <summary>
		/// Set parameter value of named parameter in parameter list.
		/// </summary>
		public static IDataParameter SetParameterValue(this IDbCommand cmd, ref int index, decimal value)
		{
			return SetParameterValue(cmd, ref index, (object)value);
		}

		/// <summary>
		/// Set parameter value of named parameter in parameter list.
		/// </summary>
		public static IDataParameter SetParameterValue(this IDbCommand cmd, ref int index, DBParameterValue value)
		{
			return SetParameterValue(cmd, ref index, value.Value);
		}

		/// <summary>
		/// Set parameter value of named parameter in parameter list.
		/// </summary>
		internal static IDataParameter SetParameterValue(this IDbCommand cmd, ref int index, object? value)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			// The caller's index is advanced even when null is returned. Callers stop on null, so
			// the advanced value is not used further in the shown loops.
			IDataParameter par = SetParameterValue(cmd, index, value!);
			index++;
			return par;
		}

		/// <summary>
		/// Set value of decimal IDbDataParameter. Scale and precission will also be set.
		/// </summary>
		public static IDbDataParameter SetParameterValue(this IDbDataParameter par, decimal? value, bool nullToZero, bool toDouble)
		{
			if (par == null)
				throw new ArgumentNullException(nameof(par));
			if (value == null)
			{
				// With nullToZero, a missing decimal is stored as the integer 0, but the DbType
				// still says Decimal or Double.
				if (nullToZero)
					par.Value = 0;
				else
					par.Value = DBNull.Value;
				par.DbType = toDouble ? DbType.Double : DbType.Decimal;
				return par;
			}
			return SetParameterValue(par, (decimal)value, toDouble);
		}

		/// <summary>
		/// Set value of decimal IDbDataParameter. Scale and precission will also be set.
		/// </summary>
		public static IDbDataParameter SetParameterValue(this IDbDataParameter par, decimal value, bool toDouble)
		{
			if (par == null)
				throw new ArgumentNullException(nameof(par));

			// SqlDecimal works out the precision and scale of the value as given. For example,
			// 123.45 gives precision 5 and scale 2, so the parameter matches the value's actual
			// digits.
			System.Data.SqlTypes.SqlDecimal sd = new(value);
			// The Double conversion can lose digits beyond about 15 significant figures. Scale and
			// Precision are still taken from the original decimal.
			par.Value = toDouble ? Convert.ToDouble(value) : value;
			par.DbType = toDouble ? DbType.Double : DbType.Decimal;
			par.Scale = sd.Scale;
			par.Precision = sd.Precision;
			return par;
		}

		/// <summary>
		/// Set value of string IDbDataParameter. nullToEmpty will also be set.
		/// </summary>
		public static IDbDataParameter SetParameterValue(this IDbDataParameter par, string? value, bool nullToEmpty)
		{
			if (par == null)
				throw new ArgumentNullException(nameof(par));

			par.DbType = DbType.String;
			if (value == null)
			{
				if (nullToEmpty)
					par.Value = string.Empty;
				else
					par.Value = DBNull.Value;
			}
			else
				par.Value = value;
			return par;
		}

		/// <summary>
		/// Set value of IDbDataParameter based on object value. For decimals scale and precission will also be set.
		/// </summary>
		private static IDataParameter SetParameterValue(this IDbDataParameter par, object? value, bool supportsDecimal)
		{
			if (par == null)
				throw new ArgumentNullException(nameof(par));

			// Unwrapping here keeps a DBParameterValue from being stored as the parameter value
			// itself. The stack trace in the log shows which caller passed it.
			if (value is DBParameterValue)
			{
				value = ((DBParameterValue)value).Value;
				log.Error("a DBParameterValue was sent to SetParameterValue; problem was resolved but" +
					" this should not happen.\n" + new System.Diagnostics.StackTrace().ToString());
			}

			// Decimals always take the nullToZero path. A boxed null decimal? arrives as a plain
			// null and is handled below as DBNull.
			if (value is decimal)
				return SetParameterValue(par, (decimal?)(decimal)value, true, !supportsDecimal);
			if (value is decimal?)
				return SetParameterValue(par, (decimal?)value, true, !supportsDecimal);

			if (value == null)
				value = DBNull.Value;
			else
			if ((value is sbyte) || (value is short) || (value is byte) || (value is ushort))
				value = Convert.ToInt32(value, CultureInfo.InvariantCulture);

			par.Value = value;

			if (value is string)
				par.DbType = DbType.String;
			else if (value is Int32)
				par.DbType = DbType.Int32;
			else if (value is Int64)
			{
				// Int64 is sent as Double. Values above 2^53 in magnitude can lose their lowest
				// digits.
				Int64 v = (Int64)value;
				par.DbType = DbType.Double;
				par.Value = (Double)v;
				par.Scale = 0;
			}
			else if (value is double)
			{
				double v = (double)value;
				par.DbType = DbType.Double;
				System.Data.SqlTypes.SqlDecimal sd = new(v);
				// Scale is capped at 8 digits even when the double carries more fractional digits.
				par.Scale = Math.Min((byte)8, sd.Scale);
			}
			else if (value is UInt32)
				par.DbType = DbType.UInt32;
			else if (value is UInt64)
				par.DbType = DbType.UInt64;
			else if (value is DateTime)
				par.DbType = DbType.DateTime;
			else if (value is byte[])
				par.DbType = DbType.Binary;
			else if (value is System.Text.StringBuilder)
			{
				par.DbType = DbType.String;
				// The StringBuilder is turned into its text, because a provider cannot bind the
				// builder object itself.
				par.Value = value.ToString();
			}

			return par;
		}

		/// <summary>
		/// Set parameter values -- existing or new, by passed type and in a bulk.
		/// </summary>
		/// <remarks><paramref name="pos"/> will be increased by number of parameters modified.</remarks>
		public static IDataParameter[] SetParameterArray(this IDbCommand cmd, ref int pos, IList<Int32> values,
			int colStartIndex, int colEndIndex, int listStartIndex)
		{
			return SetParameterArray<Int32>(cmd, ref pos, values, colStartIndex, colEndIndex, listStartIndex);
		}

		/// <summary>
		/// Set parameter values -- existing or new, by passed type and in a bulk.
		/// </summary>
		/// <remarks><paramref name="pos"/> will be increased by number of parameters modified.</remarks>
		public static IDataParameter[] SetParameterArray(this IDbCommand cmd, ref int pos, IList<decimal> values,
			int colStartIndex, int colEndIndex, int listStartIndex)
		{
			return SetParameterArray<decimal>(cmd, ref pos, values, colStartIndex, colEndIndex, listStartIndex);
		}

		/// <summary>
		/// Set parameter values -- existing or new, by passed type and in a bulk.
		/// </summary>
		/// <remarks><paramref name="pos"/> will be increased by number of parameters modified.</remarks>
		public static IDataParameter[] SetParameterArray(this IDbCommand cmd, ref int pos, IList<string> values,
			int colStartIndex, int colEndIndex, int listStartIndex)
		{
			return SetParameterArray<string>(cmd, ref pos, values, colStartIndex, colEndIndex, listStartIndex);
		}

		/// <summary>
		/// Set parameter values of decimal values in a truncated list -- existing or new, by passed type and in a bulk.
		/// </summary>
		/// <remarks><paramref name="pos"/> will be increased by number of parameters modified.</remarks>
		public static IDataParameter[] SetParameterArrayTruncated(this IDbCommand cmd, ref int pos, IList<decimal> values,
			int colStartIndex, int colEndIndex, int listStartIndex, int precission, int scale)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			if (values == null)
				throw new ArgumentNullException(nameof(values));

			// The result holds only the parameters actually set. It can be shorter than colEnd -
			// colStart + 1 if the setter stops early.
			List<IDataParameter> ret = new();
			int valueIndex = listStartIndex;
			for (int i = colStartIndex; i <= colEndIndex; i++)
			{
				decimal value = values[valueIndex];
				// Truncation is done on the invariant text form, so digits are cut off, not
				// rounded. For example, with precission 5 and scale 2, the value 12345.678 allows
				// 3 integer digits. Leading characters are dropped to leave "345.678", then
				// trailing ones are dropped to leave "345.67". A precission of 0 or less, or a
				// negative scale, leaves the value unchanged.
				if (precission > 0 && scale >= 0)
				{
					string s = Math.Abs(value).ToString(CultureInfo.InvariantCulture);
					if (s.Contains("."))
					{
						while (s.IndexOf('.') > precission - scale)
							s = s.Substring(1);
						while (s.Length - s.IndexOf('.') - 1 > scale)
							s = s.Substring(0, s.Length - 1);
					}
					else
						while (s.Length > precission - scale)
							s = s.Substring(1);
					value = value < 0 ? -decimal.Parse(s, CultureInfo.InvariantCulture) : decimal.Parse(s, CultureInfo.InvariantCulture);
				}
				// pos advances with every parameter set, so consecutive calls continue where the
				// previous one ended.
				IDataParameter? par = cmd.SetParameterValue(ref pos, value);
				if (par == null)
					break;
				ret.Add(par);
				valueIndex++;
			}
			return ret.ToArray();
		}

		private static IDataParameter[] SetParameterArray<T>(this IDbCommand cmd, ref int pos, IList<T> values,
			int colStartIndex, int colEndIndex, int listStartIndex)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			if (values == null)
				throw new ArgumentNullException(nameof(values));

			List<IDataParameter> ret = new();
			int valueIndex = listStartIndex;
			// The column range only controls how many values are taken. Values are read from
			// listStartIndex onward, so the list must hold colEnd - colStart + 1 entries from
			// there.
			for (int i = colStartIndex; i <= colEndIndex; i++)
			{
				IDataParameter? par = cmd.SetParameterValue(ref pos, values[valueIndex]!);
				if (par == null)
					break;
				ret.Add(par);
				valueIndex++;
			}
			return ret.ToArray();
		}

		/// <summary>
		/// Set parameter values -- existing or new, by passed type and in a bulk.
		/// </summary>
		/// <remarks><paramref name="pos"/> will be increased by number of parameters modified.</remarks>
		public static IDataParameter[] SetParameterArray<T>(this IDbCommand cmd, ref int pos, IDictionary<int, T> values,
			int colStartIndex, int colEndIndex, int dictionaryStartIndex)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			if (values == null)
				throw new ArgumentNullException(nameof(values));

			List<IDataParameter> ret = new();
			int valueIndex = dictionaryStartIndex;
			for (int i = colStartIndex; i <= colEndIndex; i++)
			{
				// The dictionary is keyed by consecutive integers starting at
				// dictionaryStartIndex. A missing key throws KeyNotFoundException.
				IDataParameter? par = cmd.SetParameterValue(ref pos, values[valueIndex]);
				if (par == null)
					break;
				ret.Add(par);
				valueIndex++;
			}
			return ret.ToArray();
		}

		/// <summary>
		/// Set parameter values from a string list -- existing or new in a bulk. The string list can contain
		/// strings of different length; the data stored in the parameters will be of equal length.
		/// </summary>
		/// <remarks><paramref name="pos"/> will be increased by number of parameters modified.</remarks>
		public static IDataParameter[] SetParameterArrayExt(this IDbCommand cmd, ref int pos, int colCount, int colLength, IList<string> values, int colStartIndex,
			int colEndIndex, int valueLength, int listStartIndex)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			if (values == null)
				throw new ArgumentNullException(nameof(values));

			// When each value fills exactly one column parameter, this falls back to a plain
			// one-to-one bulk set.
			if (valueLength == colLength && colCount == (colEndIndex - colStartIndex + 1))
				return cmd.SetParameterArray(ref pos, values, colStartIndex, colEndIndex, listStartIndex);

			int col = colStartIndex;
			int val = listStartIndex;
			List<IDataParameter> ret = new();
			// Several values are packed into each of colCount parameters. Each value is padded or
			// cut to exactly valueLength characters. For example, with colLength 10 and
			// valueLength 5, "ab" and "cdefgh" become "ab   cdefg". Once past colEndIndex, the
			// remaining slots are filled with spaces.
			for (int i = 0; i < colCount; i++)
			{
				string v = string.Empty;
				// A parameter grows in whole valueLength steps. If colLength is not a multiple of
				// valueLength, the string ends up longer than colLength.
				while (v.Length < colLength)
				{
					if (col <= colEndIndex)
						v += values[val].PadRight(valueLength).Substring(0, valueLength);
					else
						v += new string(' ', valueLength);
					col++;
					val++;
				}
				IDataParameter par = cmd.SetParameterValue(ref pos, v);
				if (par == null)
					break;
				ret.Add(par);
			}
			return ret.ToArray();
		}

		/// <summary>
		/// Set parameter values from a string dictionary -- existing or new in a bulk. The string dictionary can contain
		/// strings of different length; the data stored in the parameters will be of equal length.
		/// </summary>
		/// <remarks><paramref name="pos"/> will be increased by number of parameters modified.</remarks>
		public static IDataParameter[] SetParameterArrayExt(this IDbCommand cmd, ref int pos, int colCount, int colLength,
			IDictionary<int, string> values, int colStartIndex, int colEndIndex, int valueLength, int dictionaryStartIndex)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			if (values == null)
				throw new ArgumentNullException(nameof(values));

			if (valueLength == colLength && colCount == (colEndIndex - colStartIndex + 1))
				return cmd.SetParameterArray(ref pos, values, colStartIndex, colEndIndex, dictionaryStartIndex);

			int col = colStartIndex;
			int val = dictionaryStartIndex;
			List<IDataParameter> ret = new();
			// This follows the same packing as the list overload, with consecutive integer keys
			// starting at dictionaryStartIndex.
			for (int i = 0; i < colCount; i++)
			{
				string v = string.Empty;
				while (v.Length < colLength)
				{
					if (col <= colEndIndex)
						v += values[val].PadRight(valueLength).Substring(0, valueLength);
					else
						v += new string(' ', valueLength);
					col++;
					val++;
				}
				IDataParameter par = cmd.SetParameterValue(ref pos, v);
				if (par == null)
					break;
				ret.Add(par);
			}
			return ret.ToArray();
		}

		/// <summary>
		/// Get ParameterNameMaxLength value from an IDbConnection. If component does not exist or server does not
		/// support named parameters, 0 will be returned.
		/// </summary>
		public static int ParameterNameMaxLength(this IDbConnection con)
		{
			if (con == null)
				throw new ArgumentNullException(nameof(con));
			// All of these lookups read the first row of the provider's DataSourceInformation
			// schema. A null schema is treated as no support for named parameters.
			DataTable? schema = DBUtils.GetSchema(con, DbMetaDataCollectionNames.DataSourceInformation, true);
			if (schema == null)
				return 0;
			return (int)schema.Rows[0]["ParameterNameMaxLength"];
		}

		/// <summary>
		/// Get ParameterMarkerFormat value from an IDbConnection. If component does not exist or server does not
		/// support named parameters, empty is returned.
		/// </summary>
		public static string ParameterMarkerFormat(this IDbConnection con)
		{
			if (con == null)
				throw new ArgumentNullException(nameof(con));
			DataTable? schema = DBUtils.GetSchema(con, DbMetaDataCollectionNames.DataSourceInformation, true);
			if (schema == null)
				return string.Empty;
			if (!(schema.Rows[0]["ParameterMarkerFormat"] is string ts))
				return string.Empty;
			return ts;
		}

		/// <summary>
		/// Get ParameterMarkerPattern value from an IDbConnection. If component does not exist or server does not
		/// support named parameters, empty is returned.
		/// </summary>
		public static string ParameterMarkerPattern(this IDbConnection con)
		{
			if (con == null)
				throw new ArgumentNullException(nameof(con));
			DataTable? schema = DBUtils.GetSchema(con, DbMetaDataCollectionNames.DataSourceInformation, true);
			if (schema == null)
				return string.Empty;
			if (!(schema.Rows[0]["ParameterMarkerPattern"] is string ts))
				return string.Empty;
			return ts;
		}

		/// <summary>
		/// Get ParameterNamePattern value from an IDbConnection. If server does not support named parameters, empty is returned.
		/// </summary>
		public static string ParameterNamePattern(this IDbConnection con)
		{
			if (con == null)
				throw new ArgumentNullException(nameof(con));
			DataTable? schema = DBUtils.GetSchema(con, DbMetaDataCollectionNames.DataSourceInformation, true);
			if (schema == null)
				return string.Empty;
			if (!(schema.Rows[0]["ParameterNamePattern"] is string ts))
				return string.Empty;
			return ts;
		}

		/// <summary>
		/// Get parameter (unnamed ?) or named parameter from an IDbConnection
		/// </summary>
		public static string ParameterName(this IDbConnection con, string name)
		{
			if (con == null)
				throw new ArgumentNullException(nameof(con));
			if ((ParameterNameMaxLength(con) == 0))
				return "?";
			string pattern = ParameterMarkerPattern(con);
			// A pattern beginning with "(" is a regex group. The character after the parenthesis
			// is taken as the prefix, so "(@...)" gives "@". Otherwise the first character of the
			// pattern is used.
			if (pattern.StartsWith("(", StringComparison.Ordinal))
				return pattern[1] + name;
			return name;
		}

		/// <summary>
		/// Get parameter placeholder format string (unnamed ?) or named parameter from an IDbConnection
		/// </summary>
		public static string? ParameterNameFormatString(this IDbConnection con)
		{
			if (con == null)
				throw new ArgumentNullException(nameof(con));
			if ((ParameterNameMaxLength(con) == 0))
				return null;
			string pattern = ParameterMarkerPattern(con);
			// The name format includes the prefix only for group-style patterns, and is a bare
			// "{0}" otherwise. This differs from the marker format, which always adds a prefix.
			if (pattern.StartsWith("(", StringComparison.Ordinal))
				return pattern[1] + "{0}";
			return "{0}";
		}

		/// <summary>
		/// Get parameter marker (unnamed ?) or marker with parameter name from an IDbConnection
		/// </summary>
		public static string ParameterMarker(this IDbConnection con, string name)
		{
			if (con == null)
				throw new ArgumentNullException(nameof(con));
			if ((ParameterNameMaxLength(con) == 0))
				return "?";
			string pattern = ParameterMarkerPattern(con);
			if (pattern.StartsWith("(", StringComparison.Ordinal))
				return pattern[1] + name;
			return pattern[0] + name;
		}

		/// <summary>
		/// Get parameter marker format (unnamed ?) or marker with parameter name from an IDbConnection
		/// </summary>
		public static string ParameterMarkerFormatString(this IDbConnection con)
		{
			if (con == null)
				throw new ArgumentNullException(nameof(con));
			if ((ParameterNameMaxLength(con) == 0))
				return "?";
			string pattern = ParameterMarkerPattern(con);
			if (pattern.StartsWith("(", StringComparison.Ordinal))
				return pattern[1] + "{0}";
			return pattern[0] + "{0}";
		}

		/// <summary>
		/// Get parameter prefix (unnamed ?) or marker prefix from an IDbConnection
		/// </summary>
		public static string ParameterPrefix(this IDbConnection con)
		{
			if (con == null)
				throw new ArgumentNullException(nameof(con));
			// For positional providers the prefix is "?", which makes the auto-naming step skip
			// the markers it has already rewritten.
			if ((ParameterNameMaxLength(con) == 0))
				return "?";
			string pattern = ParameterMarkerPattern(con);
			if (pattern.StartsWith("(", StringComparison.Ordinal))
				return pattern[1].ToString();
			return pattern[0].ToString();
		}

		/// <summary>
		/// Enumerate the parameters of an IDbCommand.
		/// </summary>
		public static IEnumerable<IDataParameter> EnumerateParameters(this IDbCommand cmd)
		{
			if (cmd == null)
				throw new ArgumentNullException(nameof(cmd));
			// This is a lazy iterator, so changes to the collection during enumeration affect the
			// results.
			foreach (IDataParameter par in cmd.Parameters)
				yield return par;
		}
	}
}
