using System;

namespace Utilities.Collections
{
   /// <summary>
   /// Equatable to any IPair of the same types, not only to its own class.
   /// </summary>
   public interface IPair<TFirst, TSecond> : IEquatable<IPair<TFirst, TSecond>>
   {
      TFirst First { get; }

      TSecond Second { get; }
   }
}
