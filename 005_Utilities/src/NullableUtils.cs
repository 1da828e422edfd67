using System;
using System.Globalization;

namespace Utilities
{
   public static class NullableUtils
   {
      /// <summary>
      /// Formats a value that may be null: null gives <paramref name="nullText"/>, anything else
      /// its ToString(format, provider) (the current culture when no provider is given).
      /// </summary>
      public static string ToString<T>(this T? value, string format, IFormatProvider provider = null, string nullText = "") where T : struct, IFormattable =>
         value.HasValue ? value.Value.ToString(format, provider ?? CultureInfo.CurrentCulture) : nullText;
   }
}
