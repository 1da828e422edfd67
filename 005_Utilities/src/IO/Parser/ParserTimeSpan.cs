using System;
using System.Globalization;

namespace Utilities.IO.Parser
{
   /// <summary>Reads a TimeSpan as <see cref="TimeSpanUtils.Parse"/> does, falling back to a default.</summary>
   public class ParserTimeSpan
   {
      public CultureInfo CultureInfo { get; set; } = CultureInfo.CurrentCulture;

      /// <summary>False, with <paramref name="value"/> = <paramref name="defaultValue"/>, when the text is no TimeSpan.</summary>
      public bool Parse(string text, out TimeSpan value, TimeSpan defaultValue)
      {
         try
         {
            value = TimeSpanUtils.Parse(text, CultureInfo);
            return true;
         }
         catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
         {
            value = defaultValue;
            return false;
         }
      }
   }
}
