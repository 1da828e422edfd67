/*
 * A date held as three plain integers that are never checked, so it can carry impossible dates
 * such as 2024-02-30. Values come from DateTime or DateOnly, and go back to them through ToX
 * methods that throw or TryToX methods that return false. They can also become a packed integer
 * yyyymmdd or a string. Parse tries fixed regex families in order, and the first match wins.
 * ParseExact turns a .NET-style format string into a regex with named groups by passing it through
 * SplitAtEscapedCharacters, then SplitAtQuotedLiterals, then ReplaceFormatTokens. Equality
 * compares the three fields, while ordering and hashing use the packed value
 * Year*10000+Month*100+Day.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Utilities.Collections;
using Utilities.Strings;
using Utilities.Dating;

namespace Utilities {
	/// <summary>
	/// With opt-in member serialization only the three [JsonProperty] members are serialized, but
	/// the type-level JsonConverter attribute sends Newtonsoft JSON through
	/// YearMonthDayJsonConverter.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	[TypeConverter(typeof(YearMonthDayConverter))]
	[JsonConverter(typeof(YearMonthDayJsonConverter))]
	public readonly struct YearMonthDay : IEquatable<YearMonthDay>, IComparable,
		IFormattable, IComparable<YearMonthDay> {

		/// <summary>
		/// 0/0/0 is not a real date; the nullable constructors also produce this value for null,
		/// not Empty.
		/// </summary>
		public static readonly YearMonthDay MinValue = new YearMonthDay(0, 0, 0);

		/// <summary>
		/// Packs to 9999*10000+99*100+99 = 99999999, which is above any value whose month and day
		/// stay at 99 or below.
		/// </summary>
		public static readonly YearMonthDay MaxValue = new YearMonthDay(9999, 99, 99);

		/// <summary>
		/// Packs to -10000-100-1 = -10101, so it sorts before MinValue; ToString and both ToX
		/// methods treat it specially.
		/// </summary>
		public static readonly YearMonthDay Empty = new YearMonthDay(-1, -1, -1);

		/// <summary>
		/// Year-first forms: any single non-digit as separator with optional spaces ("2024.3.5",
		/// "2024 / 03 / 05"), spaces only ("2024 3 5"), or eight compact digits ("20240305").
		/// </summary>
		private static readonly Regex[] regexYYYY_MM_DD = new Regex[] {
			new Regex(@"^\s*(\d{4})\s*\D\s*(\d{1,2})\s*\D\s*(\d{1,2})\s*$"),
			new Regex(@"^\s*(\d{4})\s+(\d{1,2})\s+(\d{1,2})\s*$"),
			new Regex(@"^\s*(\d{4})(\d{2})(\d{2})\s*$")
		};

		/// <summary>
		/// Day-first forms with a four-digit year, such as "5.3.2024"; Parse tries these before the
		/// two-digit-year forms below.
		/// </summary>
		private static readonly Regex[] regexDD_MM_YYYY = new Regex[] {
			new Regex(@"^\s*(\d{1,2})\s*\D\s*(\d{1,2})\s*\D\s*(\d{4})\s*$"),
			new Regex(@"^\s*(\d{1,2})\s+(\d{1,2})\s+(\d{4})\s*$")
		};

		/// <summary>
		/// Same shapes with exactly two year digits, such as "5.3.24"; the anchors stop "5.3.2024"
		/// from matching here.
		/// </summary>
		private static readonly Regex[] regexDD_MM_YY = new Regex[] {
			new Regex(@"^\s*(\d{1,2})\s*\D\s*(\d{1,2})\s*\D\s*(\d{2})\s*$"),
			new Regex(@"^\s*(\d{1,2})\s+(\d{1,2})\s+(\d{2})\s*$")
		};

		/// <summary>
		/// Day and month only; the optional trailing non-digit accepts "5.3." as well as "5.3".
		/// </summary>
		private static readonly Regex[] regexDD_MM = new Regex[] {
			new Regex(@"^\s*(\d{1,2})\s*\D\s*(\d{1,2})\s*\D?\s*$"),
			new Regex(@"^\s*(\d{1,2})\s+(\d{1,2})\s*$")
		};

		[JsonProperty]
		public int Year { get; }

		[JsonProperty]
		public int Month { get; }

		[JsonProperty]
		public int Day { get; }



		#region Konstruktoren
		/// <summary>
		/// No range check takes place, so any int combination is stored as given.
		/// </summary>
		public YearMonthDay(int year, int month, int day) : this() {
			Year = year;
			Month = month;
			Day = day;
		}

		public YearMonthDay(Year year, Month month, int day) : this() {
			Year = year.Value;
			Month = month.Value;
			Day = day;
		}

		public YearMonthDay(Year year, int month, int day) : this() {
			Year = year.Value;
			Month = month;
			Day = day;
		}

		public YearMonthDay(DateTime dateTime) : this() {
			Year = dateTime.Year;
			Month = dateTime.Month;
			Day = dateTime.Day;
		}

		/// <summary>
		/// Null gives 0/0/0, which equals MinValue, not Empty.
		/// </summary>
		public YearMonthDay(DateTime? dateTime) : this() {
			if (dateTime.HasValue) {
				Year = dateTime.Value.Year;
				Month = dateTime.Value.Month;
				Day = dateTime.Value.Day;
			} else {
				Year = 0;
				Month = 0;
				Day = 0;
			}
		}

		public YearMonthDay(DateOnly date) : this() {
			Year = date.Year;
			Month = date.Month;
			Day = date.Day;
		}

		/// <summary>
		/// Null gives 0/0/0 (MinValue), not Empty.
		/// </summary>
		public YearMonthDay(DateOnly? date) : this() {
			if (date.HasValue) {
				Year = date.Value.Year;
				Month = date.Value.Month;
				Day = date.Value.Day;
			} else {
				Year = 0;
				Month = 0;
				Day = 0;
			}
		}
		#endregion Konstruktoren

		/// <summary>
		/// The struct is readonly, so each Set method returns a new value and leaves this one
		/// unchanged.
		/// </summary>
		public YearMonthDay SetYear(int newYear) {
			return new YearMonthDay(newYear, Month, Day);
		}

		public YearMonthDay SetYear(Year newYear) {
			return new YearMonthDay(newYear.Value, Month, Day);
		}

		public YearMonthDay SetMonth(int newMonth) {
			return new YearMonthDay(Year, newMonth, Day);
		}

		public YearMonthDay SetMonth(Month newMonth) {
			return new YearMonthDay(Year, newMonth.Value, Day);
		}

		public YearMonthDay SetDay(int newDay) {
			return new YearMonthDay(Year, Month, newDay);
		}

		/// <summary>
		/// Empty maps to DateTime.MinValue instead of throwing; an impossible date rethrows with
		/// the three fields named in the message and the original exception as inner exception.
		/// </summary>
		public DateTime ToDateTime() {
			if (IsEmpty) {
				return DateTime.MinValue;
			} else {
				try {
					return new DateTime(Year, Month, Day);
				} catch (ArgumentOutOfRangeException e) {
					throw new ArgumentOutOfRangeException(
						string.Format(CultureInfo.CurrentCulture, "Year = {0} Month = {1} Day = {2} ist kein gültiges Datum", Year, Month, Day),
						e);
				}
			}
		}

		/// <summary>
		/// The IsValid check rejects most bad values before the constructor runs; the catch is a
		/// second guard so this method never throws for a bad date.
		/// </summary>
		public bool TryToDateTime(out DateTime date) {
			if (IsEmpty || !IsValid) {
				date = DateTime.MinValue;
				return false;
			}
			try {
				date = new DateTime(Year, Month, Day);
				return true;
			}
			catch (ArgumentOutOfRangeException) {
				date = DateTime.MinValue;
				return false;
			}
		}

		/// <summary>
		/// Mirrors ToDateTime: Empty gives DateOnly.MinValue, and an impossible date throws with
		/// the fields in the message.
		/// </summary>
		public DateOnly ToDateOnly() {
			if (IsEmpty) {
				return DateOnly.MinValue;
			} else {
				try {
					return new DateOnly(Year, Month, Day);
				} catch (ArgumentOutOfRangeException e) {
					throw new ArgumentOutOfRangeException(
						string.Format(CultureInfo.CurrentCulture, "Year = {0} Month = {1} Day = {2} ist kein gültiges Datum", Year, Month, Day),
						e);
				}
			}
		}

		public bool TryToDateOnly(out DateOnly date) {
			if (IsEmpty || !IsValid) {
				date = DateOnly.MinValue;
				return false;
			}
			try {
				date = new DateOnly(Year, Month, Day);
				return true;
			}
			catch (ArgumentOutOfRangeException) {
				date = DateOnly.MinValue;
				return false;
			}
		}

		/// <summary>
		/// The check is delegated entirely to DateTimeUtils.IsValidDate.
		/// </summary>
		public bool IsValid {
			get {
				return DateTimeUtils.IsValidDate(Year, Month, Day);
			}
		}

		public bool IsEmpty {
			get {
				return this == Empty;
			}
		}

		/// <summary>
		/// Always uses the invariant culture, e.g. 2024/3/5 gives "2024-03-05"; Empty gives an
		/// empty string.
		/// </summary>
		public override string ToString() {
			if (this == Empty) {
				return string.Empty;
			} else {
				CultureInfo info = CultureInfo.InvariantCulture;
				return Year.ToString("0000", info) + "-" + Month.ToString("00", info) + "-" + Day.ToString("00", info);
			}
		}

		#region Casts, Conversion operators
		#region Conversions to int-types

		#region to int
		/// <summary>
		/// Packs the fields as decimal digits, e.g. 2024/3/5 gives 20240305. The same formula
		/// drives CompareTo and GetHashCode.
		/// </summary>
		public static explicit operator int(YearMonthDay yearMonthDay) {
			return (yearMonthDay.Year * 10000) + (yearMonthDay.Month * 100) + yearMonthDay.Day;
		}

		public int ToInt32() {
			return (Year * 10000) + (Month * 100) + Day;
		}
		#endregion to int

		#region to uint
		public static explicit operator uint(YearMonthDay yearMonthDay) {
			return (uint)((yearMonthDay.Year * 10000) + (yearMonthDay.Month * 100) + yearMonthDay.Day);
		}

		public uint ToUInt32() {
			return (uint)((Year * 10000) + (Month * 100) + Day);
		}
		#endregion to uint

		#region to long
		/// <summary>
		/// The sum is computed in int and only then widened to long.
		/// </summary>
		public static explicit operator long(YearMonthDay yearMonthDay) {
			return (yearMonthDay.Year * 10000) + (yearMonthDay.Month * 100) + yearMonthDay.Day;
		}

		public long ToInt64() {
			return (Year * 10000) + (Month * 100) + Day;
		}
		#endregion to long

		#region to ulong
		public static explicit operator ulong(YearMonthDay yearMonthDay) {
			return (ulong)((yearMonthDay.Year * 10000) + (yearMonthDay.Month * 100) + yearMonthDay.Day);
		}

		public ulong ToUInt64() {
			return (ulong)((Year * 10000) + (Month * 100) + Day);
		}
		#endregion to ulong

		#endregion Conversions to int-types

		#region Conversions to string
		/// <summary>
		/// Goes through ToString, so Empty converts to "".
		/// </summary>
		public static explicit operator string(YearMonthDay yearMonthDay) {
			return yearMonthDay.ToString();
		}
		#endregion Conversions to string

		#region Conversions from and to DateTime
		public static explicit operator DateTime(YearMonthDay yearMonthDay) {
			return yearMonthDay.ToDateTime();
		}

		/// <summary>
		/// Only the date part is kept; the time of day is discarded.
		/// </summary>
		public static implicit operator YearMonthDay(DateTime dateTime) {
			return new YearMonthDay(dateTime);
		}

		public static implicit operator YearMonthDay(DateOnly dateTime) {
			return new YearMonthDay(dateTime);
		}

		public static YearMonthDay FromDateTime(DateTime dateTime) {
			return new YearMonthDay(dateTime);
		}

		public static YearMonthDay FromDateOnly(DateOnly dateTime) {
			return new YearMonthDay(dateTime);
		}
		#endregion Conversions from and to DateTime
		#endregion Casts, Conversion operators

		#region Parse Methoden
		/// <summary>
		/// Parst einen String
		/// </summary>
		/// <param name="text">ein String, der ein Datum beinhaltet</param>
		/// <param name="info">Methode um den StringInput für DateTime.Parse()/ToDateTime() zu verarbeiten</param>
		/// <returns>YearMonthDay aus String</returns>
		/// <exception cref="ArgumentException">falsches Format</exception>
		public static YearMonthDay Parse(string text, IFormatProvider info) {
			// Day-month-only input gets the current year from DateTime.Today.
			return Parse(text, info, DateTime.Today.Year);
		}

		#region ParseExact
		// OBSOLETE : Use ParseExact(string,string,IFormatProvider)
		private static YearMonthDay ParseExact_(string text, string format, IFormatProvider info, int defaultYear) {
			CultureInfo cultureInfo = info as CultureInfo ?? CultureInfo.CurrentCulture;

			format = StrUtils.ReplaceInFormatString(format, "/", cultureInfo.DateTimeFormat.DateSeparator);
			format = StrUtils.ReplaceInFormatString(format, ":", cultureInfo.DateTimeFormat.TimeSeparator);

			format = Regex.Escape(format);
			format = StrUtils.ReplaceInFormatString(format, "MM", @"(?<MM>\d{2})");
			format = StrUtils.ReplaceInFormatString(format, "M", @"(?<M>\d{1,2})");
			format = StrUtils.ReplaceInFormatString(format, "dd", @"(?<dd>\d{2})");
			format = StrUtils.ReplaceInFormatString(format, "d", @"(?<d>\d{1,2})");

			format = StrUtils.ReplaceInFormatString(format, "yyyyy", @"(?<yyyyy>\d{4})"); // nonsensical but correct
			format = StrUtils.ReplaceInFormatString(format, "yyyy", @"(?<yyyy>\d{4})");
			format = StrUtils.ReplaceInFormatString(format, "yyy", @"(?<yyy>\d{4})"); // invalid but roughly correct
			format = StrUtils.ReplaceInFormatString(format, "yy", @"(?<yy>\d{2})");
			format = StrUtils.ReplaceInFormatString(format, "y", @"(?<y>\d{2})"); // invalid but roughly correct

			Match m = Regex.Match(text, ReplaceFormatStringEscapesInRegex(format));

			if (m.Success) {
				int year = defaultYear;
				if (m.Groups["yyyyy"].Success) {
					year = int.Parse(m.Groups["yyyyy"].Value, info);
				}
				else if (m.Groups["yyyy"].Success) {
					year = int.Parse(m.Groups["yyyy"].Value, info);
				}
				else if (m.Groups["yyy"].Success) {
					year = int.Parse(m.Groups["yyy"].Value, info);
				}
				else if (m.Groups["yy"].Success) {
					year = int.Parse(m.Groups["yy"].Value, info);
					year += (year < DateTimeUtils.YEAR_JJ_TO_JJJJ_GRENZE) ? 2000 : 1900;
				}
				else if (m.Groups["y"].Success) {
					year = int.Parse(m.Groups["y"].Value, info);
					year += (year < DateTimeUtils.YEAR_JJ_TO_JJJJ_GRENZE) ? 2000 : 1900;
				}

				int month;
				if (m.Groups["MM"].Success) {
					month = int.Parse(m.Groups["MM"].Value, info);
				}
				else if (m.Groups["M"].Success) {
					month = int.Parse(m.Groups["M"].Value, info);
				}
				else {
					throw new ArgumentException("YearMonthDay.ParseExact(): no month found");
				}
				int day;
				if (m.Groups["dd"].Success) {
					day = int.Parse(m.Groups["dd"].Value, info);
				}
				else if (m.Groups["d"].Success) {
					day = int.Parse(m.Groups["d"].Value, info);
				}
				else {
					throw new ArgumentException("YearMonthDay.ParseExact(): no day found");
				}
				return new YearMonthDay(year, month, day);
			} else {
				throw new ArgumentException("YearMonthDay.ParseExact(): input does not match format pattern");
			}
		}

		/// <summary>
		/// Parst einen text im angegebenen Format
		/// </summary>
		/// <param name="text">text der zu parsen ist</param>
		/// <param name="format">
		/// yyyyy, yyyy, yyy für beliebige Jahresnummer
		/// yy, y für eine zweistellige Jahresnummer
		/// MM, M für einen Monat
		/// dd, d für einen Tag</param>
		/// <param name="info">Methode um den StringInput für DateTime.Parse()/ToDateTime() zu verarbeiten</param>
		/// <returns></returns>
		/// <exception cref="ArgumentException"></exception>
		public static YearMonthDay ParseExact(string text, string format, IFormatProvider info) {
			// Whitespace-only text is also rejected with ArgumentNullException.
			if (string.IsNullOrWhiteSpace(text)) {
				throw new ArgumentNullException(nameof(text));
			}
			if (format == null) {
				throw new ArgumentNullException(nameof(format));
			}

			List<ImmutablePair<string, string>> formatReplacements = new List<ImmutablePair<string, string>>();

			// A provider that is not a CultureInfo falls back to the current culture for the
			// separators.
			CultureInfo cultureInfo = info as CultureInfo ?? CultureInfo.CurrentCulture;

			// The separator entries are added only when the culture differs, so "/" and ":" in the
			// format otherwise stay as literal characters.
			if ("/" != cultureInfo.DateTimeFormat.DateSeparator) {
				formatReplacements.Add(new ImmutablePair<string, string>("/", cultureInfo.DateTimeFormat.DateSeparator));
			}
			if (":" != cultureInfo.DateTimeFormat.TimeSeparator) {
				formatReplacements.Add(new ImmutablePair<string, string>(":", cultureInfo.DateTimeFormat.TimeSeparator));
			}

			// Longer tokens come before shorter ones because ReplaceFormatTokens builds the
			// alternation in list order; otherwise "yyyy" would split into two "yy" parts.
			formatReplacements.Add(new ImmutablePair<string, string>("yyyyy", @"(?<yyyyy>\d{4})")); // nonsensical but correct
			formatReplacements.Add(new ImmutablePair<string, string>("yyyy", @"(?<yyyy>\d{4})"));
			formatReplacements.Add(new ImmutablePair<string, string>("yyy", @"(?<yyy>\d{4})")); // invalid but roughly correct
			formatReplacements.Add(new ImmutablePair<string, string>("yy", @"(?<yy>\d{2})"));
			formatReplacements.Add(new ImmutablePair<string, string>("y", @"(?<y>\d{2})")); // invalid but roughly correct

			// Month and day tokens follow the year tokens in the same longest-first order.
			formatReplacements.Add(new ImmutablePair<string, string>("MM", @"(?<MM>\d{2})"));
			formatReplacements.Add(new ImmutablePair<string, string>("M", @"(?<M>\d{1,2})"));
			formatReplacements.Add(new ImmutablePair<string, string>("dd", @"(?<dd>\d{2})"));
			formatReplacements.Add(new ImmutablePair<string, string>("d", @"(?<d>\d{1,2})"));

			// The format is cut into regex fragments, with escapes first, then quoted literals,
			// then tokens, and the fragments are concatenated into one pattern.
			format = string.Join(string.Empty, SplitAtEscapedCharacters(format, formatReplacements));

			// The pattern carries no ^ or $ anchors, so the match may lie anywhere inside text.
			Match m = Regex.Match(text, format);

			if (m.Success) {
				int year;
				if (m.Groups["yyyyy"].Success) {
					year = int.Parse(m.Groups["yyyyy"].Value, info);
				} else if (m.Groups["yyyy"].Success) {
					year = int.Parse(m.Groups["yyyy"].Value, info);
				} else if (m.Groups["yyy"].Success) {
					year = int.Parse(m.Groups["yyy"].Value, info);
				} else if (m.Groups["yy"].Success) {
					year = int.Parse(m.Groups["yy"].Value, info);
					// Two-digit years are widened by DateTimeUtils.ExpandYear.
					year = DateTimeUtils.ExpandYear(year, -1);
				} else if (m.Groups["y"].Success) {
					year = int.Parse(m.Groups["y"].Value, info);
					year = DateTimeUtils.ExpandYear(year, -1);
				} else {
					// Unlike Parse, a format without any year token is an error here.
					throw new ArgumentException("YearMonthDay.ParseExact(): no year found");
				}

				int month;
				if (m.Groups["MM"].Success) {
					month = int.Parse(m.Groups["MM"].Value, info);
				} else if (m.Groups["M"].Success) {
					month = int.Parse(m.Groups["M"].Value, info);
				} else {
					throw new ArgumentException("YearMonthDay.ParseExact(): no month found");
				}

				int day;
				if (m.Groups["dd"].Success) {
					day = int.Parse(m.Groups["dd"].Value, info);
				} else if (m.Groups["d"].Success) {
					day = int.Parse(m.Groups["d"].Value, info);
				} else {
					throw new ArgumentException("YearMonthDay.ParseExact(): no day found");
				}
				return new YearMonthDay(year, month, day);
			} else {
				throw new ArgumentException("YearMonthDay.ParseExact(): input does not match format pattern");
			}
		}

		/// <summary>
		/// A backslash makes the next character a literal, e.g. "dd\.MM" yields the pieces for
		/// "dd", then "\.", then "MM". Text between escapes goes on to SplitAtQuotedLiterals.
		/// </summary>
		private static List<string> SplitAtEscapedCharacters(string input, IList<ImmutablePair<string, string>> replacements) {
			List<string> ret = new List<string>();
			string current = string.Empty;
			for (int i = 0; i < input.Length; i++) {
				if (input[i] == '\\') {
					if (!string.IsNullOrEmpty(current)) {
						ret.AddRange(SplitAtQuotedLiterals(current, replacements));
					}
					ret.Add(Regex.Escape("" + input[i + 1]));
					current = string.Empty;
					i++;
				} else {
					current += input[i];
				}
			}
			if (!string.IsNullOrEmpty(current)) {
				ret.AddRange(SplitAtQuotedLiterals(current, replacements));
			}
			return ret;
		}
		/// <summary>
		/// Each single quote toggles literal mode: quoted text is regex-escaped as is, and unquoted
		/// text goes to ReplaceFormatTokens. For example "dd 'at' MM" gives tokens "dd ", the
		/// literal "at", then tokens " MM". This is the way to keep letters such as d, M or y from
		/// being read as tokens. Text left after the last quote is always token-replaced.
		/// </summary>
		private static List<string> SplitAtQuotedLiterals(string input, IList<ImmutablePair<string, string>> replacements) {
			List<string> ret = new List<string>();
			string current = string.Empty;
			bool state = false;
			for (int i = 0; i < input.Length; i++) {
				if (input[i] == '\'') {
					if (!string.IsNullOrEmpty(current)) {
						if (state) {
							ret.Add(Regex.Escape(current));
						} else {
							ret.AddRange(ReplaceFormatTokens(current, replacements));
						}
					}
					state = !state;
					current = string.Empty;
				} else {
					current += input[i];
				}
			}
			if (!string.IsNullOrEmpty(current)) {
				ret.AddRange(ReplaceFormatTokens(current, replacements));
			}
			return ret;
		}
		/// <summary>
		/// The alternation is a capturing group, so Regex.Split keeps each matched token as its own
		/// element. Because keys are tried in list order, "yyyy" wins over "yy". For example
		/// "dd.MM.yyyy" splits into "", "dd", ".", "MM", ".", "yyyy", "", giving
		/// (?&lt;dd&gt;\d{2})\.(?&lt;MM&gt;\d{2})\.(?&lt;yyyy&gt;\d{4}). Pieces that are not keys,
		/// empty ones included, are regex-escaped.
		/// </summary>
		private static string[] ReplaceFormatTokens(string input, IList<ImmutablePair<string, string>> replacements) {
			string separator = "(";
			for (int j = 0; j < replacements.Count; j++) {
				separator += replacements[j].First;
				if (j + 1 < replacements.Count) {
					separator += "|";
				}
			}
			separator += ")";
			
			string[] parts = Regex.Split(input, separator);
			for (int i = 0; i < parts.Length; i++) {
				bool found = false;
				for (int j = 0; j < replacements.Count; j++) {
					if (parts[i] == replacements[j].First) {
						parts[i] = replacements[j].Second;
						found = true;
						break;
					}
				}
				if (!found) {
					parts[i] = Regex.Escape(parts[i]);
				}
			}
			return parts;
		}
		/// <summary>
		/// After Regex.Escape, a backslash from the format appears as two backslash characters; the
		/// character after that pair is copied through raw. Single quotes are dropped and
		/// everything else is copied unchanged.
		/// </summary>
		private static string ReplaceFormatStringEscapesInRegex(string format) {
			string ret = string.Empty;
			bool state = false;
			for (int i = 0; i < format.Length; i++) {
				if (i + 2 < format.Length && format[i] == '\\' && format[i + 1] == '\\') {
					ret += format[i + 2];
					i += 2;
				} else if (format[i] == '\'') {
					state = !state;
				} else {
					ret += format[i];
				}
			}
			return ret;
		}
		#endregion ParseExact

		/// <summary>
		/// The families are tried in a fixed order (year-first, day-first with four-digit year,
		/// day-first with two-digit year, day and month only), and the first match returns. The
		/// parsed numbers are not checked, so "99.99.2024" returns 2024/99/99.
		/// </summary>
		public static YearMonthDay Parse(string text, IFormatProvider info, int defaultYear) {
			if (string.IsNullOrWhiteSpace(text)) {
				throw new ArgumentException("cannot parse null or emtpy string as YearMonthDate");
			}
			if (info == null) {
				info = System.Globalization.CultureInfo.CurrentCulture;
			}
			{
				// The captured groups contain only digits, so int.Parse with the given provider
				// cannot fail on format, only on overflow.
				foreach (Regex rx in regexYYYY_MM_DD) {
					Match m = rx.Match(text);
					if (m.Success) {
						int year = int.Parse(m.Groups[1].Value, info);
						int month = int.Parse(m.Groups[2].Value, info);
						int day = int.Parse(m.Groups[3].Value, info);
						return new YearMonthDay(year, month, day);
					}
				}
			}
			{
				foreach (Regex rx in regexDD_MM_YYYY) {
					Match m = rx.Match(text);
					if (m.Success) {
						int day = int.Parse(m.Groups[1].Value, info);
						int month = int.Parse(m.Groups[2].Value, info);
						int year = int.Parse(m.Groups[3].Value, info);
						return new YearMonthDay(year, month, day);
					}
				}
			}
			{
				foreach (Regex rx in regexDD_MM_YY) {
					Match m = rx.Match(text);
					if (m.Success) {
						int day = int.Parse(m.Groups[1].Value, info);
						int month = int.Parse(m.Groups[2].Value, info);
						int year = int.Parse(m.Groups[3].Value, info);
						// The two-digit year is widened by the same threshold as ParseExact_:
						// below DateTimeUtils.YEAR_JJ_TO_JJJJ_GRENZE it gets 2000 added, otherwise
						// 1900.
						year += (year < DateTimeUtils.YEAR_JJ_TO_JJJJ_GRENZE) ? 2000 : 1900;
						return new YearMonthDay(year, month, day);
					}
				}
			}
			{
				foreach (Regex rx in regexDD_MM) {
					Match m= rx.Match(text);
					if (m.Success) {
						int day = int.Parse(m.Groups[1].Value, info);
						int month = int.Parse(m.Groups[2].Value, info);
						// Here defaultYear, not the current year, supplies the year.
						return new YearMonthDay(defaultYear, month, day);
					}
				}
			}
			throw new ArgumentException("cannot parse " + text + " as YearMonthDay");
		}

		/// <summary>
		/// Parses with the current year as default, then throws from ToDateTime if the result is
		/// Empty or not a real date.
		/// </summary>
		public static DateTime ParseDate(string text, IFormatProvider formatProvider) {
			return Parse(text, formatProvider).ToDateTime();
		}
		#endregion Parse Methoden

		#region implemantation of the equals operators
		public override bool Equals(object? obj) {
			if (obj is YearMonthDay yearmonthday) {
				return this.Equals(yearmonthday);
			} else {
				return false;
			}
		}

		public bool Equals(YearMonthDay other) {
			return other.Year == this.Year &&
					other.Month == this.Month &&
					other.Day == this.Day;
		}

		/// <summary>
		/// Hashes the packed value, so values that are equal field by field hash alike.
		/// </summary>
		public override int GetHashCode() {
			return ((Year * 10000) + (Month * 100) + Day).GetHashCode();
		}

		public static bool operator ==(YearMonthDay x, YearMonthDay y) {
			return x.Equals(y);
		}

		public static bool operator !=(YearMonthDay x, YearMonthDay y) {
			return !x.Equals(y);
		}

		public static bool operator <(YearMonthDay x, YearMonthDay y) {
			return x.CompareTo(y) < 0;
		}

		public static bool operator >(YearMonthDay x, YearMonthDay y) {
			return x.CompareTo(y) > 0;
		}

		public static bool operator <=(YearMonthDay x, YearMonthDay y) {
			return x.CompareTo(y) <= 0;
		}

		public static bool operator >=(YearMonthDay x, YearMonthDay y) {
			return x.CompareTo(y) >= 0;
		}
		#endregion implemantation of the equals operators

		#region IFormattable und so
		/// <summary>
		/// Null and any non-YearMonthDay argument both throw ArgumentException.
		/// </summary>
		public int CompareTo(object? obj) {
			if (obj == null) {
				throw new ArgumentException("null cannot be compared with " + this.GetType().Name);
			} else if (obj is YearMonthDay yearMonthDay) {
				return this.CompareTo(yearMonthDay);
			} else {
				throw new ArgumentException(obj.GetType().Name + " cannot be compared with " + this.GetType().Name);
			}
		}

		/// <summary>
		/// The normal path formats through DateTime, with "yyyy-MM-dd" as the default. If
		/// ToDateTime throws for an impossible date, or DateTime rejects the format, the text is
		/// built by hand instead. Standard specifiers are first mapped to day-first patterns, then
		/// tokens are replaced longest first, so 2024/2/30 with "dd.MM.yyyy" comes out as
		/// "30.02.2024".
		/// </summary>
		public string ToString(string? format, IFormatProvider? formatProvider) {
			if (this == Empty) {
				return string.Empty;
			} else {
				try {
					if (string.IsNullOrWhiteSpace(format)) {
						format = "yyyy-MM-dd";
					}
					DateTime dateTime = ToDateTime();
					return dateTime.ToString(format, formatProvider);

				} catch (Exception e) when (e is ArgumentOutOfRangeException || e is FormatException) {
					if (format == "d") {
						format = "d.M.yyyy"; // kurzes Datumsformat
					} else if (format == "D") {
						format = "d.M.yyyy"; // langes Datumsformat
					} else if (format == "g" || format == "G") {
						format = "d.M.yyyy"; // allgemeines Datums-Zeit-Format
					} else if (format == "m" || format == "M") {
						format = "d. MMMM"; // Monat-Tag-Format
					} else if (format == "s" || format == "(G)") {
						// Sortable form built from the invariant ToString, e.g.
						// "2024-02-30T00:00:00".
						return this.ToString() + "T00:00:00"; // sortierbares Datum-Zeit-Format
					}
					// Month numbers not found in DateTimeUtils' name tables become "Monat " plus
					// the number.
					format = StrUtils.ReplaceInFormatString(format, "MMMM", 
						(DateTimeUtils.LongMonthNames.ContainsKey(Month)) ? DateTimeUtils.LongMonthNames[Month] : ("Monat " + Month.ToString("0", formatProvider)));
					format = StrUtils.ReplaceInFormatString(format, "MMM",
						(DateTimeUtils.ShortMonthNames.ContainsKey(Month)) ? DateTimeUtils.ShortMonthNames[Month] : ("Monat " + Month.ToString("0", formatProvider)));
					format = StrUtils.ReplaceInFormatString(format, "MM", Month.ToString("00", formatProvider));
					format = StrUtils.ReplaceInFormatString(format, "M", Month.ToString("0", formatProvider));
					format = StrUtils.ReplaceInFormatString(format, "dd", Day.ToString("00", formatProvider));
					format = StrUtils.ReplaceInFormatString(format, "d", Day.ToString("0", formatProvider));

					format = StrUtils.ReplaceInFormatString(format, "yyyyy", Year.ToString("0000", formatProvider));
					format = StrUtils.ReplaceInFormatString(format, "yyyy", Year.ToString("0000", formatProvider));
					format = StrUtils.ReplaceInFormatString(format, "yyy", Year.ToString("0000", formatProvider));
					// Two-digit years use Year % 100, e.g. 2024 gives "24" for "yy" and "24" for
					// "y".
					format = StrUtils.ReplaceInFormatString(format, "yy", (Year % 100).ToString("00", formatProvider));
					format = StrUtils.ReplaceInFormatString(format, "y", (Year % 100).ToString("0", formatProvider));
					// The separators are replaced last, from the culture or, for other providers,
					// the current culture.
					CultureInfo culture = (formatProvider as CultureInfo) ?? CultureInfo.CurrentCulture;
					format = StrUtils.ReplaceInFormatString(format, ":", culture.DateTimeFormat.TimeSeparator);
					format = StrUtils.ReplaceInFormatString(format, "/", culture.DateTimeFormat.DateSeparator);
					return format;
				}
			}
		}

		/// <summary>
		/// Compares the packed values, which orders by year, then month, then day while month and
		/// day stay within 0..99. For example 20241231 &lt; 20250101, and Empty at -10101 sorts
		/// before everything else.
		/// </summary>
		public int CompareTo(YearMonthDay other) {
			int a = (this.Year * 10000) + (this.Month * 100) + this.Day;
			int b = (other.Year * 10000) + (other.Month * 100) + other.Day;
			return a.CompareTo(b);
		}
		#endregion IFormattable und so
	}
}
