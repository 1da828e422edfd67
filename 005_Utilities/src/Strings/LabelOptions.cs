using System;

namespace Utilities.Strings
{
   /// <summary>How <see cref="StrUtils.AsLabel(string, LabelOptions)"/> turns a text into a label.</summary>
   [Flags]
   public enum LabelOptions
   {
      None = 0,
      AsSentence = 1,
      NoColon = 2,
      AddSpace = 4
   }
}
