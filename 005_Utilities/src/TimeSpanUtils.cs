using System;
using System.Globalization;
using Utilities.IO.Formatter;

namespace Utilities
{
   public static class TimeSpanUtils
   {
      /// <summary>
      /// Formats with the tokens of <see cref="TimeSpanFormatter"/> ("G" is HH:mm:ss with the total
      /// hours).
      /// </summary>
      public static string Format(TimeSpan value, string format, IFormatProvider provider) =>
         new TimeSpanFormatter((provider as CultureInfo) ?? CultureInfo.CurrentCulture).Format(format, value, provider);

      /// <summary>
      /// Reads what <see cref="Format"/> writes: hours (also more than 24), minutes and optional
      /// seconds with a fraction, separated by ':', e.g. "26:05:03" or "8:30"; a leading '-' makes
      /// it negative. Other text goes to TimeSpan.Parse. Throws FormatException.
      /// </summary>
      public static TimeSpan Parse(string text, CultureInfo culture)
      {
         if (text == null)
            throw new ArgumentNullException(nameof(text));
         culture ??= CultureInfo.CurrentCulture;
         string s = text.Trim();
         bool negative = s.StartsWith("-", StringComparison.Ordinal);
         if (negative)
            s = s.Substring(1);
         string[] parts = s.Split(':');
         if (parts.Length is 2 or 3
            && int.TryParse(parts[0], NumberStyles.None, culture, out int hours)
            && int.TryParse(parts[1], NumberStyles.None, culture, out int minutes) && minutes < 60)
         {
            decimal seconds = 0;
            if (parts.Length == 3 && !(decimal.TryParse(parts[2], NumberStyles.AllowDecimalPoint, culture, out seconds) && seconds < 60))
               throw new FormatException("cannot parse " + text + " as TimeSpan");
            var result = new TimeSpan(hours, minutes, 0) + TimeSpan.FromTicks((long)(seconds * TimeSpan.TicksPerSecond));
            return negative ? result.Negate() : result;
         }
         return TimeSpan.Parse(text.Trim(), culture);
      }
   }
}
