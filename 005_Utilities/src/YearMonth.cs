using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Utilities.Dating;

namespace Utilities {
	/// <summary>
	/// A month of a year, kept as two ints with no range checks; month 0 stands for a value of the
	/// whole year (e.g. a yearly average). Sorts by year, then month.
	/// </summary>
	[JsonConverter(typeof(YearMonthJsonConverter))]
	public readonly struct YearMonth : IEquatable<YearMonth>, IComparable, IComparable<YearMonth>, IFormattable {
		public static readonly YearMonth MinValue = new YearMonth(0, 0);

		public static readonly YearMonth MaxValue = new YearMonth(9999, 99);

		/// <summary>The only value ToString formats as blank.</summary>
		public static readonly YearMonth Empty = new YearMonth(-1, -1);

		/// <summary>Four-digit year first (yyyy-MM, yyyy MM, yyyyMM).</summary>
		private static readonly Regex[] regexYYYY_MM = new Regex[] {
			new Regex(@"^\s*(\d{4})\s*\D\s*(\d{1,2})\s*$"),
			new Regex(@"^\s*(\d{4})(\d{2})\s*$")
		};

		/// <summary>Month first (MM.yyyy, M/yyyy, MM yyyy).</summary>
		private static readonly Regex[] regexMM_YYYY = new Regex[] {
			new Regex(@"^\s*(\d{1,2})\s*\D\s*(\d{4})\s*$"),
			new Regex(@"^\s*(\d{1,2})\s+(\d{4})\s*$")
		};

		/// <summary>Month first with a two-digit year (MM.yy).</summary>
		private static readonly Regex regexMM_YY = new Regex(@"^\s*(\d{1,2})\s*\D\s*(\d{2})\s*$");

		public int Year { get; }

		public int Month { get; }

		public YearMonth(int year, int month) {
			Year = year;
			Month = month;
		}

		public YearMonth(DateTime date) : this(date.Year, date.Month) {
		}

		public bool IsEmpty => this == Empty;

		/// <summary>A real month: year 1..9999 and month 1..12.</summary>
		public bool IsValid => Year >= 1 && Year <= 9999 && Month >= 1 && Month <= 12;

		#region Parse
		/// <summary>
		/// Reads yyyy-MM, yyyyMM, MM.yyyy, M/yyyy or MM.yy (two-digit years split at
		/// <see cref="DateTimeUtils.YEAR_JJ_TO_JJJJ_GRENZE"/>). No range check is done; text that
		/// matches none of them throws ArgumentException.
		/// </summary>
		public static YearMonth Parse(string text, IFormatProvider info) {
			if (string.IsNullOrWhiteSpace(text))
				throw new ArgumentException("cannot parse null or empty string as YearMonth");
			info ??= CultureInfo.CurrentCulture;
			foreach (Regex rx in regexYYYY_MM) {
				Match m = rx.Match(text);
				if (m.Success)
					return new YearMonth(int.Parse(m.Groups[1].Value, info), int.Parse(m.Groups[2].Value, info));
			}
			foreach (Regex rx in regexMM_YYYY) {
				Match m = rx.Match(text);
				if (m.Success)
					return new YearMonth(int.Parse(m.Groups[2].Value, info), int.Parse(m.Groups[1].Value, info));
			}
			{
				Match m = regexMM_YY.Match(text);
				if (m.Success) {
					int year = int.Parse(m.Groups[2].Value, info);
					year += (year < DateTimeUtils.YEAR_JJ_TO_JJJJ_GRENZE) ? 2000 : 1900;
					return new YearMonth(year, int.Parse(m.Groups[1].Value, info));
				}
			}
			throw new ArgumentException("cannot parse " + text + " as YearMonth");
		}

		public static YearMonth Parse(string text) => Parse(text, CultureInfo.CurrentCulture);

		/// <summary>Like Parse, but only real months (<see cref="IsValid"/>) count as success.</summary>
		public static bool TryParse(string text, out YearMonth result, IFormatProvider info) {
			try {
				result = Parse(text, info);
				if (result.IsValid)
					return true;
			} catch (ArgumentException) {
			}
			result = Empty;
			return false;
		}

		public static bool TryParse(string text, out YearMonth result) => TryParse(text, out result, CultureInfo.CurrentCulture);
		#endregion Parse

		#region Equality and comparison
		public override bool Equals(object? obj) => obj is YearMonth other && Equals(other);

		public bool Equals(YearMonth other) => other.Year == Year && other.Month == Month;

		public override int GetHashCode() => (Year * 100) + Month;

		public int CompareTo(YearMonth other) {
			int c = Year.CompareTo(other.Year);
			return c != 0 ? c : Month.CompareTo(other.Month);
		}

		public int CompareTo(object? obj) {
			if (obj is YearMonth yearMonth)
				return CompareTo(yearMonth);
			throw new ArgumentException((obj?.GetType().Name ?? "null") + " cannot be compared with " + GetType().Name);
		}

		public static bool operator ==(YearMonth x, YearMonth y) => x.Equals(y);
		public static bool operator !=(YearMonth x, YearMonth y) => !x.Equals(y);
		public static bool operator <(YearMonth x, YearMonth y) => x.CompareTo(y) < 0;
		public static bool operator >(YearMonth x, YearMonth y) => x.CompareTo(y) > 0;
		public static bool operator <=(YearMonth x, YearMonth y) => x.CompareTo(y) <= 0;
		public static bool operator >=(YearMonth x, YearMonth y) => x.CompareTo(y) >= 0;
		#endregion

		#region Formatting
		/// <summary>
		/// Uses the DateTime format tokens (default yyyy-MM). A month outside 1..12, such as a
		/// year's value with month 0, is formatted by replacing MM, M, yyyy and yy by hand.
		/// </summary>
		public string ToString(string? format, IFormatProvider? formatProvider) {
			if (IsEmpty)
				return string.Empty;
			if (string.IsNullOrWhiteSpace(format))
				format = "yyyy-MM";
			if (IsValid)
				return new DateTime(Year, Month, 1).ToString(format, formatProvider);
			CultureInfo culture = (formatProvider as CultureInfo) ?? CultureInfo.CurrentCulture;
			return format!
				.Replace("yyyy", Year.ToString("0000", culture))
				.Replace("yy", (Year % 100).ToString("00", culture))
				.Replace("MM", Month.ToString("00", culture))
				.Replace("M", Month.ToString("0", culture))
				.Replace("/", culture.DateTimeFormat.DateSeparator);
		}

		public string ToString(string format) => ToString(format, CultureInfo.CurrentCulture);

		public override string ToString() => ToString("yyyy-MM", CultureInfo.InvariantCulture);

		/// <summary>MM.yyyy, or only the year for a year's value (month 0).</summary>
		public string ToShortString() => Month == 0 ? Year.ToString("0000", CultureInfo.CurrentCulture) : ToString("MM.yyyy", CultureInfo.CurrentCulture);
		#endregion
	}
}
