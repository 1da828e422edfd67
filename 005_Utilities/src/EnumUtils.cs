using System;

namespace Utilities
{
   public static class EnumUtils
   {
      /// <summary>True when the value has at least one of the flags set (HasFlag needs all of them).</summary>
      public static bool HasAnyFlags<T>(this T value, T flags) where T : struct, Enum =>
         (Convert.ToUInt64(value, System.Globalization.CultureInfo.InvariantCulture) & Convert.ToUInt64(flags, System.Globalization.CultureInfo.InvariantCulture)) != 0;
   }
}
