using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using Newtonsoft.Json;
using Utilities.Strings;
using Range = Utilities.Collections.Range;

namespace Utilities.Dating
{

	/// <summary>
	/// Struct to represent a Month and Day, (Date without the year)
	/// </summary>
	[JsonObject(MemberSerialization.Fields)]
	[TypeConverter(typeof(MonthDayConverter))]
	[JsonConverter(typeof(MonthDayJsonConverter))]
	public readonly struct MonthDay : IEquatable<MonthDay>, IComparable, IFormattable, IComparable<MonthDay>
	{
		/// <summary>
		///  Minimum possible value of the <see cref="T:MonthDay" />
		/// </summary>
		public static readonly MonthDay MinValue = new(0, 0);

		/// <summary>
		///  Maximum possible value of the <see cref="T:MonthDay" />
		/// </summary>
		public static readonly MonthDay MaxValue = new(99, 99);

		/// <summary>
		///  Empty value of the <see cref="T:MonthDay" /> (-1/-1)
		/// </summary>
		public static readonly MonthDay Empty = new(-1, -1);

		/// <summary>
		///  Month part of the value
		/// </summary>
		[JsonProperty]
		public int Month { get; }

		/// <summary>
		///  Day part of the value
		/// </summary>
		[JsonProperty]
		public int Day { get; }

		/// <summary>
		///  Create a new instance of <see cref="T:MonthDay" />
		/// </summary>
		/// <param name="month">Value of the month to initialize the new instance with</param>
		/// <param name="day">Value of the day to initialize the new instance with</param>
		public MonthDay(int month, int day)
		{
			// Neither part is validated. Empty (-1/-1), MinValue (0/0) and MaxValue (99/99) are
			// sentinels, not real dates.
			Month = month;
			Day = day;
		}

		/// <summary>
		///  Create a new instance of <see cref="T:MonthDay" />
		/// </summary>
		/// <param name="dt">Value of the Month and Day to initialize the new instance with</param>
		public MonthDay(DateTime dt)
		{
			Month = dt.Month;
			Day = dt.Day;
		}

		/// <summary>
		///  Create a new instance of <see cref="T:MonthDay" />
		/// </summary>
		/// <param name="dt">Value of the Month and Day to initialize the new instance with</param>
		public MonthDay(YearMonthDay dt)
		{
			Month = dt.Month;
			Day = dt.Day;
		}

		/// <summary>
		///  Create a new instance of <see cref="T:MonthDay" />
		/// </summary>
		/// <param name="dt">Value of the Month and Day to initialize the new instance with</param>
		public MonthDay(DateTime? dt)
		{
			if (dt.HasValue)
			{
				Month = dt.Value.Month;
				Day = dt.Value.Day;
			}
			else
			{
				// A null date gives 0/0, which equals MinValue and not Empty. So IsEmpty is false
				// for it, and converting it to a date throws.
				Month = 0;
				Day = 0;
			}
		}

		/// <summary>
		///  Create a new instance of <see cref="T:MonthDay" />
		/// </summary>
		/// <param name="dt">Value of the Month and Day to initialize the new instance with</param>
		public MonthDay(YearMonthDay? dt)
		{
			if (dt.HasValue)
			{
				Month = dt.Value.Month;
				Day = dt.Value.Day;
			}
			else
			{
				// Same as the DateTime overload: a null value gives 0/0, not Empty.
				Month = 0;
				Day = 0;
			}
		}

		/// <summary>
		/// Return a copy of this MonthDateTime, with the month value (-99...99) set to the specified value.
		/// </summary>
		/// <param name="amount">New month value</param>
		/// <returns>An MonthDateTime with the same Day each value but the month changed to the specified value.</returns>
		public MonthDay SetMonth(int amount) => new(amount, Day);

		/// <summary>
		/// Return a copy of this MonthDateTime, with the day value (-999...999) set to the specified value.
		/// </summary>
		/// <param name="amount">New day value</param>
		/// <returns>An MonthDateTime with the same month each value but the day changed to the specified value.</returns>
		public MonthDay SetDay(int amount) => new(Month, amount);

		/// <summary>
		/// This method is used to convert a MonthDateTime to a regular DateTime object
		/// for a certain year
		/// Not every MonthDateTime maps unambiguously to a DateTime. If the month is out of the
		/// range (-99...99) then maps to a wrong DateTime.
		/// </summary>
		/// <returns>The equivalent DateTime object</returns>
		public DateTime ToDateTime(Year year) => ToDateTime(year.Value);

		/// <summary>
		/// This method is used to get a DateTime object for a year
		/// Not every MonthDateTime maps unambiguously to a DateTime. If the month is out of the
		/// range (-99...99) then maps to a wrong DateTime.
		/// </summary>
		/// <returns>The equivalent DateTime object</returns>
		/// <param name="year">year number to use for convertion to DateTime</param>
		public DateTime ToDateTime(int year)
		{
			// Empty maps to DateTime.MinValue instead of throwing. Any other impossible pair, e.g.
			// 2/30, throws.
			if (IsEmpty)
				return DateTime.MinValue;
			try
			{
				return new DateTime(year, Month, Day);
			}
			catch (ArgumentOutOfRangeException oor)
			{
				// Rethrown with the year, month and day in the message, keeping the original
				// exception as the inner one.
				throw new ArgumentOutOfRangeException
				(
					string.Format(CultureInfo.CurrentCulture, "Year = {0} Month = {1} Day = {2} ist keine gültige DateTime", year, Month, Day),
					oor
				);
			}
		}

		/// <summary>
		/// This method is used to convert a MonthDateTime to a DateOnly object
		/// for a certain year
		/// Not every MonthDateTime maps unambiguously to a DateOnly. If the month is out of the
		/// range (-99...99) then maps to a wrong DateOnly.
		/// </summary>
		/// <returns>The equivalent DateOnly object</returns>
		public DateOnly ToDateOnly(Year year) => ToDateOnly(year.Value);

		/// <summary>
		/// This method is used to get a DateOnly object for a year
		/// Not every MonthDateTime maps unambiguously to a DateOnly. If the month is out of the
		/// range (-99...99) then maps to a wrong DateOnly.
		/// </summary>
		/// <returns>The equivalent DateOnly object</returns>
		/// <param name="year">year number to use for convertion to DateOnly</param>
		public DateOnly ToDateOnly(int year)
		{
			// Empty maps to DateOnly.MinValue. Other impossible pairs throw, as in ToDateTime.
			if (IsEmpty)
				return DateOnly.MinValue;
			try
			{
				return new DateOnly(year, Month, Day);
			}
			catch (ArgumentOutOfRangeException oor)
			{
				throw new ArgumentOutOfRangeException
				(
					string.Format(CultureInfo.InvariantCulture, "Year = {0} Month = {1} Day = {2} isn't a valid DateOnly", year, Month, Day),
					oor
				);
			}
		}

		/// <summary>
		/// Gibt an, ob die instantce ein gültiger Wert ist
		/// </summary>
		public bool IsValid
		{
			get
			{
				try
				{
					// 2000 is a leap year, so 02-29 counts as valid. Empty also counts as valid
					// because ToDateTime returns MinValue for it.
					ToDateTime(2000);
					return true;
				}
				catch (ArgumentOutOfRangeException)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Get's an Value indicating if instance is empty
		/// </summary>
		public bool IsEmpty => this == Empty;

		/// <summary>
		///  Returns a string representation of this instance in the form MM-dd
		/// </summary>
		public override string ToString()
		{
			// Empty prints as an empty string. Otherwise the output is invariant "MM-dd", e.g. 3/7
			// gives "03-07".
			if (this == Empty)
				return string.Empty;
			var info = CultureInfo.InvariantCulture;
			return Month.ToString("00", info) + "-" + Day.ToString("00", info);
		}

		/// <summary>
		///  Cast <see cref="T:MonthDay" /> into an int
		/// </summary>
		/// <param name="monthDay">Value to cast</param>
		public static explicit operator int(MonthDay monthDay) => monthDay.Month * 100 + monthDay.Day;
		/// <summary>
		/// Encodes the value as month*100+day, e.g. 12/31 gives 1231 and Empty gives -101. While
		/// the day stays in 0 to 99, this number orders the same way as CompareTo.
		/// </summary>
		public int ToInt32() => Month * 100 + Day;

		/// <summary>
		///  Cast <see cref="T:MonthDay" /> into a uint
		/// </summary>
		/// <param name="monthDay">Value to cast</param>
		public static explicit operator uint(MonthDay monthDay) => (uint)(monthDay.Month * 100 + monthDay.Day);
		/// <summary>
		/// Returns the same int value as ToInt32.
		/// </summary>
		public int ToUInt32() => Month * 100 + Day;

		/// <summary>
		///  Cast <see cref="T:MonthDay" /> into a long
		/// </summary>
		/// <param name="monthDay">Value to cast</param>
		public static explicit operator long(MonthDay monthDay) => monthDay.Month * 100 + monthDay.Day;
		public long ToInt64() => Month * 100 + Day;

		/// <summary>
		///  Cast <see cref="T:MonthDay" /> into a ulong
		/// </summary>
		/// <param name="monthDay">Value to cast</param>
		public static explicit operator ulong(MonthDay monthDay) => (ulong)(monthDay.Month * 100 + monthDay.Day);
		public long ToUInt64() => Month * 100 + Day;
		/// <summary>
		///  Cast <see cref="T:MonthDay" /> into a string
		/// </summary>
		/// <param name="monthDay">Value to cast</param>
		public static explicit operator string(MonthDay monthDay) => monthDay.ToString();

		/// <summary>
		///  Cast <see cref="T:DateTime" /> into a <see cref="T:MonthDay" />
		/// </summary>
		/// <param name="dt">Value to cast</param>
		public static implicit operator MonthDay(DateTime dt) => new(dt);

		/// <summary>
		///  Cast <see cref="T:YearMonthDay" /> into a <see cref="T:MonthDay" />
		/// </summary>
		/// <param name="dt">Value to cast</param>
		public static implicit operator MonthDay(YearMonthDay dt) => new(dt);

		/// <summary>
		///  Parses string to MonthDay
		/// </summary>
		/// <param name="text">The string representation of the DateTime to parse</param>
		/// <param name="format">The format this DateTime is represented in.</param>
		/// <param name="info">The culture info this DateTime is represented in</param>
		/// <returns>A MonthDateTime struct</returns>
		/// <exception cref="ArgumentException"></exception>
		public static MonthDay ParseExact([NotNull] string? text, [NotNull] string? format, IFormatProvider? info)
		{
			// Blank text throws ArgumentNullException even when it is not null.
			if (string.IsNullOrWhiteSpace(text))
				throw new ArgumentNullException(nameof(text));
			if (format == null)
				throw new ArgumentNullException(nameof(format));
			// "/" and ":" in the format stand for the culture's date and time separators. "MM" is
			// listed before "M" and "dd" before "d" so that the alternation built in
			// ReplaceFormatTokens takes the two-letter token first; otherwise "MM" would become two
			// "M" groups.
			var replacements = new List<Collections.ImmutablePair<string, string>>();
			var cInfo = info as CultureInfo ?? CultureInfo.CurrentCulture;
			if ("/" != cInfo.DateTimeFormat.DateSeparator)
				replacements.Add(new Collections.ImmutablePair<string, string>("/", cInfo.DateTimeFormat.DateSeparator));
			if (":" != cInfo.DateTimeFormat.TimeSeparator)
				replacements.Add(new Collections.ImmutablePair<string, string>(":", cInfo.DateTimeFormat.TimeSeparator));
			replacements.Add(new Collections.ImmutablePair<string, string>("MM", @"(?<MM>\d{2})"));
			replacements.Add(new Collections.ImmutablePair<string, string>("M", @"(?<M>\d{1,2})"));
			replacements.Add(new Collections.ImmutablePair<string, string>("dd", @"(?<dd>\d{2})"));
			replacements.Add(new Collections.ImmutablePair<string, string>("d", @"(?<d>\d{1,2})"));
			format = string.Join(string.Empty, SplitAtEscapedCharacters(format, replacements));
			// The pattern has no anchors, so a match may be found inside longer text.
			Match match = Regex.Match(text, format);
			if (match.Success)
			{
				int month;
				// If the format contains both forms, the two-digit group is taken first. A format
				// without any month or day token throws below.
				if (match.Groups["MM"].Success)
				{
					month = int.Parse(match.Groups["MM"].Value, info);
				}
				else if (match.Groups["M"].Success)
				{
					month = int.Parse(match.Groups["M"].Value, info);
				}
				else
				{
					throw new ArgumentException("MonthDay.ParseExact(): no month found");
				}
				int day;
				if (match.Groups["dd"].Success)
				{
					day = int.Parse(match.Groups["dd"].Value, info);
				}
				else if (match.Groups["d"].Success)
				{
					day = int.Parse(match.Groups["d"].Value, info);
				}
				else
				{
					throw new ArgumentException("MonthDay.ParseExact(): no day found");
				}
				return new MonthDay(month, day);
			}
			throw new ArgumentException("MonthDay.ParseExact(): input does not match format pattern");
		}

		/// <summary>
		/// A backslash makes the next character a literal. The text between backslashes goes on to
		/// quote handling.
		/// </summary>
		private static List<string> SplitAtEscapedCharacters(string input, IList<Collections.ImmutablePair<string, string>> replacements)
		{
			var output = new List<string>();
			string current = string.Empty;
			for (var i = 0; i < input.Length; i++)
			{
				if (input[i] == '\\')
				{
					if (!string.IsNullOrEmpty(current))
						output.AddRange(SplitAtQuotedLiterals(current, replacements));
					output.Add(Regex.Escape(string.Empty + input[i + 1]));
					current = string.Empty;
					i++;
				}
				else
				{
					current += input[i];
				}
			}
			if (!string.IsNullOrEmpty(current))
				output.AddRange(SplitAtQuotedLiterals(current, replacements));
			return output;
		}

		/// <summary>
		/// Single quotes toggle literal sections. Quoted text is escaped verbatim, and unquoted
		/// text goes on to token replacement.
		/// </summary>
		private static List<string> SplitAtQuotedLiterals(string input, IList<Collections.ImmutablePair<string, string>> replacements)
		{
			var output = new List<string>();
			string current = string.Empty;
			bool escape = false;
			for (var i = 0; i < input.Length; i++)
			{
				if (input[i] == '\'')
				{
					if (!string.IsNullOrEmpty(current))
					{
						if (escape)
							output.Add(Regex.Escape(current));
						else
							output.AddRange(ReplaceFormatTokens(current, replacements));
					}
					escape = !escape;
					current = string.Empty;
				}
				else
				{
					current += input[i];
				}
			}
			if (!string.IsNullOrEmpty(current))
				output.AddRange(ReplaceFormatTokens(current, replacements));
			return output;
		}

		/// <summary>
		/// The tokens are wrapped in one capturing group, so Regex.Split keeps them as separate
		/// elements. For example, "dd.MM" splits into "", "dd", ".", "MM", "".
		/// </summary>
		private static string[] ReplaceFormatTokens(string input, IList<Collections.ImmutablePair<string, string>> replacements)
		{
			string pattern = "(";
			for (var i = 0; i < replacements.Count; i++)
			{
				pattern += replacements[i].First;
				if (i + 1 < replacements.Count)
					pattern += "|";
			}
			pattern += ")";
			string[] parts = Regex.Split(input, pattern);
			for (var i = 0; i < parts.Length; i++)
			{
				bool found = false;
				for (var j = 0; j < replacements.Count; j++)
				{
					// Only exact token matches are replaced by their regex. Everything else,
					// including empty pieces, is escaped as a literal.
					if (parts[i] == replacements[j].First)
					{
						parts[i] = replacements[j].Second;
						found = true;
						break;
					}
				}
				if (!found)
					parts[i] = Regex.Escape(parts[i]);
			}
			return parts;
		}

		#region Private methods

		private static string ReplaceFormatStringEscapesInRegex(string format)
		{
			string output = string.Empty;
			bool escape = false;
			for (var i = 0; i < format.Length; i++)
				if (i + 2 < format.Length && format[i] == '\\' && format[i + 1] == '\\')
				{
					output += format[i + 2];
					i += 2;
				}
				else if (format[i] == '\'')
				{
					escape = !escape;
				}
				else
				{
					output += format[i];
				}
			return output;
		}

		/// <summary>
		/// With a separator, "-" means month first and any other separator means day first. For
		/// example, "24.12" and "12-24" both give 12/24.
		/// </summary>
		private static readonly Regex[] regexDD_MM_with_separator =
		{
			new(@"^\s*(\d{1,2})\s*(\D)\s*(\d{1,2})\s*\D?\s*$")
		};

		/// <summary>
		/// When only whitespace separates the numbers, the day comes first, e.g. "24 12" gives
		/// 12/24.
		/// </summary>
		private static readonly Regex[] regexDD_MM_without_separator =
		{
			new(@"^\s*(\d{1,2})\s+(\d{1,2})\s*$")
		};

		/// <summary>
		///  Parses string to MonthDay
		/// </summary>
		/// <param name="text">The string representation of the DateTime to parse</param>
		/// <param name="info">The culture info this DateTime is represented in</param>
		/// <returns>A Dating struct</returns>
		public static MonthDay Parse(string text, IFormatProvider? info)
		{
			if (string.IsNullOrEmpty(text))
				throw new ArgumentException("cannot parse null or emtpy string as MonthDate");
			if (info == null)
				info = CultureInfo.CurrentCulture;
			try
			{
				// A full date is tried first. Only an ArgumentException falls through to the
				// patterns below; any other exception propagates.
				var ymd = YearMonthDay.Parse(text, info);
				return new MonthDay(ymd.Month, ymd.Day);
			}
			catch (ArgumentException)
			{
				// ignored
			}
			foreach (Regex regex in regexDD_MM_with_separator)
			{
				Match match = regex.Match(text);
				if (!match.Success)
					continue;
				int first = int.Parse(match.Groups[1].Value, info);
				string sep = match.Groups[2].Value;
				int second = int.Parse(match.Groups[3].Value, info);
				return sep == "-"
					? new MonthDay(first, second)
					: new MonthDay(second, first);
			}
			foreach (Regex regex in regexDD_MM_without_separator)
			{
				Match match = regex.Match(text);
				if (!match.Success)
					continue;
				int day = int.Parse(match.Groups[1].Value, info);
				int month = int.Parse(match.Groups[2].Value, info);
				return new MonthDay(month, day);
			}
			throw new ArgumentException($"cannot parse {text} as MonthDay");
		}

		#endregion

		#region IEquatable<MonthDay> Implementations

		/// <summary>
		///  Checks if two <see cref="MonthDay" />s are Equal
		/// </summary>
		/// <param name="obj">Object to check</param>
		/// <returns>True if Object is a <see cref="MonthDay" /> and Both are equal; otherwise false</returns>
		public override bool Equals(object? obj)
		{
			if (obj is MonthDay monthDay)
				return Equals(monthDay);
			return false;
		}

		/// <summary>
		///  Checks two <see cref="MonthDay" /> for equality
		/// </summary>
		/// <param name="other">Other object to check</param>
		/// <returns>true if objects are equal, otherwise false</returns>
		public bool Equals(MonthDay other) => other.Month == Month
			&& other.Day == Day;

		/// <summary>
		///  Returns a Hashcode for this object
		/// </summary>
		public override int GetHashCode() => (Month * 100 + Day).GetHashCode();

		/// <summary>
		///  Checks two <see cref="MonthDay" /> for equality
		/// </summary>
		/// <param name="x">Object 1 to check</param>
		/// <param name="y">Object 2 to check</param>
		/// <returns>true if objects are equal, otherwise false</returns>
		public static bool operator ==(MonthDay x, MonthDay y) => x.Equals(y);

		/// <summary>
		///  Checks two <see cref="MonthDay" /> for inequality
		/// </summary>
		/// <param name="x">Object 1 to check</param>
		/// <param name="y">Object 2 to check</param>
		/// <returns>true if objects are not equal, otherwise false</returns>
		public static bool operator !=(MonthDay x, MonthDay y) => ! x.Equals(y);

		public static bool operator <(MonthDay x, MonthDay y) => x.CompareTo(y) < 0;

		public static bool operator >(MonthDay x, MonthDay y) => x.CompareTo(y) > 0;

		public static bool operator <=(MonthDay x, MonthDay y) => x.CompareTo(y) <= 0;

		public static bool operator >=(MonthDay x, MonthDay y) => x.CompareTo(y) >= 0;

		#endregion

		#region IComparable Members

		/// <summary>
		/// Compares this instance of the <see cref="T:MonthDay" /> to another
		/// </summary>
		/// <param name="obj">MonthDateTime object to compare</param>
		/// <returns>
		/// Negative integer if this instance is less than the passed instance,
		/// 0 if they are equal (including when both are empty), and a
		/// positive integer if this instance is greater
		/// </returns>
		/// <exception cref="ArgumentException">If the object is not a <see cref="T:MonthDay" /></exception>
		public int CompareTo(object obj)
		{
			if (obj == null)
				throw new ArgumentException(@"null cannot be compared with " + GetType().Name);
			if (obj is MonthDay monthDay)
				return CompareTo(monthDay);
			throw new ArgumentException(obj.GetType().Name + @" cannot be compared with " + GetType().Name);
		}

		#endregion

		#region IFormattable Members

		/// <summary>
		/// Returns a string representation of this MonthDateTime using the specified formatProvider when applied to a DateTime of the year 2000
		/// </summary>
		/// <returns>A string representation of this MonthDateTime using the specified formatProvider</returns>
		public string ToString(string? format, IFormatProvider? formatProvider)
		{
			// Empty formats as an empty string for every format.
			if (this == Empty)
				return string.Empty;
			try
			{
				// Formatting goes through a date in 2000, so the standard DateTime patterns apply.
				// Impossible pairs fall through to the manual formatting below.
				if (string.IsNullOrEmpty(format))
					return ToString();
				var dt = ToDateTime(2000);
				return dt.ToString(format, formatProvider);
			}
			catch (Exception e) when (e is ArgumentOutOfRangeException or FormatException)
			{
				// With no real date, the standard specifiers are mapped to day-first patterns. "s"
				// gives "MM-ddT00:00:00".
				switch (format)
				{
					case "d":
						format = "d.M.yyyy";
						break;
					case "D":
						format = "d.M.yyyy";
						break;
					case "g" or "G":
						format = "d.M.yyyy";
						break;
					case "m" or "M":
						format = "d. MMMM";
						break;
					case "s" or "(G)":
						return $"{ToString()}T00:00:00";
				}

				if (string.IsNullOrWhiteSpace(format))
					format = "dd.MM.";

				// Tokens are replaced longest first so that "MMMM" is not eaten by "MM" or "M". A
				// month without a name becomes "Monat n".
				format = StrUtils.ReplaceInFormatString(format, "MMMM", DateTimeUtils.LongMonthNames.ContainsKey(Month) ? DateTimeUtils.LongMonthNames[Month] : "Monat " + Month.ToString("0", formatProvider));
				format = StrUtils.ReplaceInFormatString(format, "MMM", DateTimeUtils.ShortMonthNames.ContainsKey(Month) ? DateTimeUtils.ShortMonthNames[Month] : "Monat " + Month.ToString("0", formatProvider));
				format = StrUtils.ReplaceInFormatString(format, "MM", Month.ToString("00", formatProvider));
				format = StrUtils.ReplaceInFormatString(format, "M", Month.ToString("0", formatProvider));
				format = StrUtils.ReplaceInFormatString(format, "dd", Day.ToString("00", formatProvider));
				format = StrUtils.ReplaceInFormatString(format, "d", Day.ToString("0", formatProvider));

				// for some special cases
				var cInfo = formatProvider as CultureInfo ?? CultureInfo.CurrentCulture;
				// Separators are replaced last so that the inserted names and numbers are not
				// touched.
				format = StrUtils.ReplaceInFormatString(format, ":", cInfo.DateTimeFormat.TimeSeparator);
				format = StrUtils.ReplaceInFormatString(format, "/", cInfo.DateTimeFormat.DateSeparator);
				return format;
			}
		}

		#endregion

		/// <inheritdoc />
		public int CompareTo(MonthDay other)
		{
			// Orders by month*100+day, so the month dominates while the day stays in 0 to 99. For
			// example, 01-31 (131) sorts before 02-01 (201), and Empty (-101) sorts before
			// MinValue.
			var a = Month * 100 + Day;
			var b = other.Month * 100 + other.Day;
			return a.CompareTo(b);
		}
	}
}
