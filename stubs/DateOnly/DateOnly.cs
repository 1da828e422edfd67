// Stands in for System.DateOnly of the package Portable.System.DateTimeOnly (not served for net48):
// a date without time of day, kept as the number of days since 0001-01-01; parsing and formatting
// go through DateTime with the same format strings.
using System.Globalization;

namespace System
{
   /// <summary>
   /// A string with a midnight time of day, such as a date followed by 00:00, passes Checked here,
   /// though System.DateOnly rejects any time in the text. Styles other than the white-space ones
   /// go on to DateTime here, where System.DateOnly throws ArgumentException.
   /// </summary>
   [Serializable]
   public readonly struct DateOnly : IComparable, IComparable<DateOnly>, IEquatable<DateOnly>, IFormattable
   {
      private const int MaxDayNumber = 3_652_058;   // 9999-12-31

      private readonly int mDayNumber;

      private DateOnly(int dayNumber)
      {
         mDayNumber = dayNumber;
      }

      public DateOnly(int year, int month, int day)
      {
         mDayNumber = (int)(new DateTime(year, month, day).Ticks / TimeSpan.TicksPerDay);
      }

      public static DateOnly MinValue => new(0);

      public static DateOnly MaxValue => new(MaxDayNumber);

      public int DayNumber => mDayNumber;

      private DateTime AsDateTime => new(mDayNumber * TimeSpan.TicksPerDay);

      public int Year => AsDateTime.Year;

      public int Month => AsDateTime.Month;

      public int Day => AsDateTime.Day;

      public DayOfWeek DayOfWeek => AsDateTime.DayOfWeek;

      public int DayOfYear => AsDateTime.DayOfYear;

      public static DateOnly FromDayNumber(int dayNumber)
      {
         if ((uint)dayNumber > MaxDayNumber)
            throw new ArgumentOutOfRangeException(nameof(dayNumber));
         return new DateOnly(dayNumber);
      }

      public static DateOnly FromDateTime(DateTime dateTime) => new((int)(dateTime.Ticks / TimeSpan.TicksPerDay));

      public DateTime ToDateTime(TimeOnly time) => AsDateTime.Add(time.ToTimeSpan());

      public DateTime ToDateTime(TimeOnly time, DateTimeKind kind) => DateTime.SpecifyKind(ToDateTime(time), kind);

      public DateOnly AddDays(int value) => FromDayNumber(mDayNumber + value);

      public DateOnly AddMonths(int value) => FromDateTime(AsDateTime.AddMonths(value));

      public DateOnly AddYears(int value) => FromDateTime(AsDateTime.AddYears(value));

      // Parsing ---------------------------------------------------------------------------------

      private static DateOnly Checked(DateTime dt, string s) =>
         dt.TimeOfDay == TimeSpan.Zero ? FromDateTime(dt) : throw new FormatException("String '" + s + "' contains a time of day: not a valid DateOnly");

      public static DateOnly Parse(string s) => Parse(s, null, DateTimeStyles.None);

      public static DateOnly Parse(string s, IFormatProvider provider, DateTimeStyles style = DateTimeStyles.None) => Checked(DateTime.Parse(s, provider, style), s);

      public static DateOnly ParseExact(string s, string format) => ParseExact(s, format, null, DateTimeStyles.None);

      public static DateOnly ParseExact(string s, string format, IFormatProvider provider, DateTimeStyles style = DateTimeStyles.None) =>
         Checked(DateTime.ParseExact(s, ExpandFormat(format), provider, style), s);

      public static DateOnly ParseExact(string s, string[] formats, IFormatProvider provider, DateTimeStyles style = DateTimeStyles.None) =>
         Checked(DateTime.ParseExact(s, Array.ConvertAll(formats, ExpandFormat), provider, style), s);

      public static bool TryParse(string s, out DateOnly result) => TryParse(s, null, DateTimeStyles.None, out result);

      public static bool TryParse(string s, IFormatProvider provider, DateTimeStyles style, out DateOnly result) =>
         Result(DateTime.TryParse(s, provider, style, out var dt), dt, out result);

      public static bool TryParseExact(string s, string format, out DateOnly result) => TryParseExact(s, format, null, DateTimeStyles.None, out result);

      public static bool TryParseExact(string s, string format, IFormatProvider provider, DateTimeStyles style, out DateOnly result) =>
         Result(DateTime.TryParseExact(s, ExpandFormat(format), provider, style, out var dt), dt, out result);

      public static bool TryParseExact(string s, string[] formats, IFormatProvider provider, DateTimeStyles style, out DateOnly result)
      {
         DateTime dt = default;
         return Result(formats != null && DateTime.TryParseExact(s, Array.ConvertAll(formats, ExpandFormat), provider, style, out dt), dt, out result);
      }

      private static bool Result(bool parsed, DateTime dt, out DateOnly result)
      {
         result = parsed && dt.TimeOfDay == TimeSpan.Zero ? FromDateTime(dt) : default;
         return parsed && dt.TimeOfDay == TimeSpan.Zero;
      }

      /// <summary>"o" and "O" are yyyy-MM-dd for a date without time, as in .NET 6.</summary>
      private static string ExpandFormat(string format) => format is "o" or "O" ? "yyyy'-'MM'-'dd" : format;

      // Formatting ------------------------------------------------------------------------------

      public override string ToString() => ToString("d", null);

      public string ToString(string format) => ToString(format, null);

      public string ToString(IFormatProvider provider) => ToString("d", provider);

      /// <summary>
      /// Any DateTime format is taken here, so "t" gives midnight and "r" adds a GMT time.
      /// System.DateOnly throws FormatException for standard formats other than d, D, m, M, o, O,
      /// r, R, y and Y, and writes "r" as the date alone.
      /// </summary>
      public string ToString(string format, IFormatProvider provider) =>
         AsDateTime.ToString(string.IsNullOrEmpty(format) ? "d" : ExpandFormat(format), provider);

      // Comparison ------------------------------------------------------------------------------

      public int CompareTo(DateOnly value) => mDayNumber.CompareTo(value.mDayNumber);

      public int CompareTo(object value) => value switch
      {
         null => 1,
         DateOnly d => CompareTo(d),
         _ => throw new ArgumentException("Object must be of type DateOnly.", nameof(value))
      };

      public bool Equals(DateOnly value) => mDayNumber == value.mDayNumber;

      public override bool Equals(object value) => value is DateOnly d && Equals(d);

      public override int GetHashCode() => mDayNumber;

      public static bool operator ==(DateOnly left, DateOnly right) => left.mDayNumber == right.mDayNumber;
      public static bool operator !=(DateOnly left, DateOnly right) => left.mDayNumber != right.mDayNumber;
      public static bool operator <(DateOnly left, DateOnly right) => left.mDayNumber < right.mDayNumber;
      public static bool operator <=(DateOnly left, DateOnly right) => left.mDayNumber <= right.mDayNumber;
      public static bool operator >(DateOnly left, DateOnly right) => left.mDayNumber > right.mDayNumber;
      public static bool operator >=(DateOnly left, DateOnly right) => left.mDayNumber >= right.mDayNumber;
   }
}
