/*
 * Provides static helpers for ordered value ranges: comparison delegates that put null first,
 * conversions from nullable or possibly empty bounds to Range<T> with Unbounded ends, clamping
 * routines that pull a start/end pair into allowed limits, and membership tests for a single value
 * or a whole range. The Range<T> and UncheckedRange<T> clamping overloads copy the bounds into
 * locals, run the two-value CheckRange, and rebuild the range only when a bound moved. Membership
 * tests take a System.Comparison<T>, and the Range<T> shortcuts wrap the range's own Comparer into
 * that form. A record holding four corner values closes the file.
 */
using System.Collections;
using System.Collections.Generic;
using Utilities.Collections.Obsolete;

namespace Utilities.Collections
{
   /// <summary>
   /// Holds no state: every member is static and works only on its arguments, so calls need no
   /// particular order.
   /// </summary>
   public static class RangeUtils
   {
      /// <summary>
      /// Treats two nulls, or the same reference, as equal and orders null before any non-null
      /// value; only then does CompareTo decide. For value types the two boxed references never
      /// match, so CompareTo always decides. Example: StdComparer(null, "a") returns -1 and
      /// StdComparer("a", null) returns 1.
      /// </summary>
      public static int StdComparer<T>(T value1, T value2) where T : System.IComparable
      {
         if ((object)value1 == (object)value2) return 0;
         if (value1 == null) return -1;
         if (value2 == null) return 1;
         return value1.CompareTo(value2);
      }
      /// <summary>
      /// The == test is ordinal string equality, so identical strings return 0 without consulting
      /// comparison. Nulls sort first and two nulls are equal; otherwise String.Compare decides.
      /// Example: with OrdinalIgnoreCase, "abc" against "ABC" returns 0.
      /// </summary>
      public static int StrComparer(string value1, string value2, System.StringComparison comparison)
      {
         if (value1 == value2) return 0;
         if (value1 == null) return -1;
         if (value2 == null) return 1;
         return System.String.Compare(value1, value2, comparison);
      }
      /// <summary>
      /// Has the shape of System.Comparison&lt;string&gt;, so it can be passed as a method group;
      /// the string IsBetween overloads use it when no comparison is given.
      /// </summary>
      public static int StrComparerOrdinal(string value1, string value2)
      {
         return StrComparer(value1, value2, System.StringComparison.Ordinal);
      }
      /// <summary>
      /// Case-insensitive counterpart with the same null ordering as StrComparer.
      /// </summary>
      public static int StrComparerOrdinalIgnoreCase(string value1, string value2)
      {
         return StrComparer(value1, value2, System.StringComparison.OrdinalIgnoreCase);
      }
      /// <summary>
      /// Returns the argument itself when it already is a Range&lt;T&gt;, keeping that range's
      /// comparer. Any other IRange&lt;T&gt; is copied into a new Range&lt;T&gt; with the same
      /// start, end and bound types, ordered by Comparer&lt;T&gt;.Default.
      /// </summary>
      public static Range<T> ToRange<T>(this IRange<T> value)
      {
         if (value == null)
            throw new System.ArgumentNullException("value");
         var range = value as Range<T>;
         return range != null ? range : new Range<T>(value.Start, value.End, System.Collections.Generic.Comparer<T>.Default, value.LowerBoundType, value.UpperBoundType, false);
      }
      /// <summary>
      /// Reuses the instance only when it is a Range&lt;T&gt; whose Comparer is Equal to the
      /// requested one. Otherwise it copies start, end and bound types into a new Range&lt;T&gt;
      /// built with the given comparer.
      /// </summary>
      public static Range<T> ToRange<T>(this IRange<T> value, System.Collections.Generic.IComparer<T> comparer)
      {
         if (value == null)
            throw new System.ArgumentNullException("value");
         var range = value as Range<T>;
         if (range != null && range.Comparer.Equals(comparer))
            return range;
         return new Range<T>(value.Start, value.End, comparer, value.LowerBoundType, value.UpperBoundType, false);
      }
      /// <summary>
      /// Passt gegebenenfalls einen ungültigen Zahlenbereich an.
      /// </summary>
      /// <param name="bis">Endwert des Zahlenbereichs.</param>
      /// <param name="von">Anfangswert des Zahlenbereichs.</param>
      /// <returns>True, wenn der Wertebereich geändert wird.</returns>
      public static bool CheckRange<T>(ref T von, ref T bis, T minValue, T maxValue, System.Comparison<T> comp)
      {
         if (comp == null)
            throw new System.ArgumentNullException("comp");
         // The steps run in this order: raise von to minValue, cap von at maxValue, lift bis to
         // von, then cap bis at maxValue. When minValue is not above maxValue, bis needs no
         // minValue check of its own, because it is already at least von. Example with min 0 and
         // max 10: von -5, bis 20 becomes 0 and 10; von 15, bis 3 becomes 10 and 10. Both calls
         // return true.
         bool changed = false;
         if (comp(von, minValue) < 0)
         {
            von = minValue;
            changed = true;
         }
         if (comp(von, maxValue) > 0)
         {
            von = maxValue;
            changed = true;
         }
         // Compares bis with the already clamped von, so the pair stays ordered after von has
         // moved.
         if (comp(bis, von) < 0)
         {
            bis = von;
            changed = true;
         }
         if (comp(bis, maxValue) > 0)
         {
            bis = maxValue;
            changed = true;
         }
         return changed;
      }

      /// <summary>
      /// Passt gegebenenfalls einen ungültigen Zahlenwert an.
      /// </summary>
      /// <param name="value">Wert, der geprüft wird.</param>
      /// <returns>True, wenn der Wert geändert wird.</returns>
      public static bool CheckRange<T>(ref T value, T minValue, T maxValue, System.Comparison<T> comp)
      {
         if (comp == null)
            throw new System.ArgumentNullException("comp");
         // Checks minValue first, so when minValue is above maxValue every value ends at maxValue.
         // Example with limits 1 and 12: 0 becomes 1, 13 becomes 12, and 7 stays the same and
         // returns false.
         bool changed = false;
         if (comp(value, minValue) < 0)
         {
            value = minValue;
            changed = true;
         }
         if (comp(value, maxValue) > 0)
         {
            value = maxValue;
            changed = true;
         }
         return changed;
      }

      /// <summary>
      /// Passt gegebenenfalls einen ungültigen Textbereich an. Leere Werte bleiben unverändert.
      /// </summary>
      /// <param name="bis">Endwert des Zahlenbereichs.</param>
      /// <param name="von">Anfangswert des Zahlenbereichs.</param>
      /// <returns>True, wenn der Wertebereich geändert wird.</returns>
      public static bool CheckRange(ref string von, ref string bis, System.StringComparison cmp = System.StringComparison.OrdinalIgnoreCase)
      {
         bool changed = false;
         // The order is checked only when both ends are non-empty; a null or empty von or bis is
         // left as it is. If von sorts after bis, bis is raised to von and von never moves.
         // Example: "M","C" becomes "M","M".
         if (string.IsNullOrEmpty(von) == false && string.IsNullOrEmpty(bis) == false)
         {
            if (System.String.Compare(von, bis, cmp) > 0)
            {
               bis = von;
               changed = true;
            }
         }
         return changed;
      }

      public static bool CheckRange(ref Range<string> range, System.StringComparison cmp = System.StringComparison.OrdinalIgnoreCase)
      {
         // Follows the same rule for a Range<string>. When Start sorts after End, the ref
         // parameter receives a new range that Range.Create builds from Start used twice.
         bool changed = false;
         if (string.IsNullOrEmpty(range.Start) == false && string.IsNullOrEmpty(range.End) == false)
         {
            if (System.String.Compare(range.Start, range.End, cmp) > 0)
            {
               range = Range.Create(range.Start, range.Start);
               changed = true;
            }
         }
         return changed;
      }
      [System.Obsolete]
      public static bool CheckRange(ref UncheckedRange<string> range, System.StringComparison cmp = System.StringComparison.OrdinalIgnoreCase)
      {
         // Follows the same rule as the Range<string> overload, but the replacement is a new
         // UncheckedRange<string>.
         bool changed = false;
         if (string.IsNullOrEmpty(range.Start) == false && string.IsNullOrEmpty(range.End) == false)
         {
            if (System.String.Compare(range.Start, range.End, cmp) > 0)
            {
               range = new UncheckedRange<string>(range.Start, range.Start);
               changed = true;
            }
         }
         return changed;
      }
      public static bool CheckRange<T>(ref Range<T> range, IRange<T> allowedRange, System.Comparison<T> comp)
      {
         if (allowedRange == null)
            throw new System.ArgumentNullException("allowedRange");
         // Reads only allowedRange.Start and End. Its bound types play no part, so both limits act
         // as values that a bound may reach.
         return CheckRange<T>(ref range, allowedRange.Start, allowedRange.End, comp);
      }
      [System.Obsolete]
      public static bool CheckRange<T>(ref UncheckedRange<T> range, IRange<T> allowedRange, System.Comparison<T> comp)
      {
         if (allowedRange == null)
            throw new System.ArgumentNullException("allowedRange");
         return CheckRange<T>(ref range, allowedRange.Start, allowedRange.End, comp);
      }
      public static bool CheckRange<T>(ref Range<T> range, T minValue, T maxValue, System.Comparison<T> comp)
      {
         // Copies Start and End into locals because properties cannot be passed by ref. The range
         // is rebuilt through Range.Create only when the clamp moved a bound; an unchanged call
         // leaves the caller's instance in place and returns false.
         T start = range.Start;
         T end = range.End;
         if (CheckRange(ref start, ref end, minValue, maxValue, comp))
         {
            range = Range.Create(start, end);
            return true;
         }
         else
            return false;
      }
      [System.Obsolete]
      public static bool CheckRange<T>(ref UncheckedRange<T> range, T minValue, T maxValue, System.Comparison<T> comp)
      {
         // Uses the same locals-and-clamp steps but rebuilds the range as a new UncheckedRange<T>
         // rather than through Range.Create.
         T start = range.Start;
         T end = range.End;
         if (CheckRange(ref start, ref end, minValue, maxValue, comp))
         {
            range = new UncheckedRange<T>(start, end);
            return true;
         }
         else
            return false;
      }

      public static IRange<T> ToRange<T>(T? start, T? end) where T : struct
      {
         // Shortcut that uses Comparer<T>.Default; a null start or end gives an Unbounded bound on
         // that side.
         return ToRange(start, end, System.Collections.Generic.Comparer<T>.Default);
      }

      public static IRange<T> ToRange<T>(T start, T end, T defaultValue) where T : class
      {
         return ToRange(start, end, System.Collections.Generic.Comparer<T>.Default, defaultValue);
      }

      public static IRange<T> ToRange<T>(T? start, T? end, System.Collections.Generic.Comparer<T> comparer) where T : struct
      {
         // A null nullable makes its side Unbounded, and GetValueOrDefault then stores default(T)
         // there. Example: ToRange<int>(null, 9) has an Unbounded lower bound with Start 0 and an
         // Inclusive upper bound at 9. The point Contains never reads Start when the lower bound
         // is Unbounded.
         var lbt = start == null ? BoundType.Unbounded : BoundType.Inclusive;
         var ubt = end == null ? BoundType.Unbounded : BoundType.Inclusive;
         return new Range<T>(start.GetValueOrDefault(), end.GetValueOrDefault(), comparer, lbt, ubt, false);
      }

      public static IRange<T> ToRange<T>(T start, T end, System.Collections.Generic.Comparer<T> comparer, T defaultValue) where T : class
      {
         var lbt = start == null ? BoundType.Unbounded : BoundType.Inclusive;
         var ubt = end == null ? BoundType.Unbounded : BoundType.Inclusive;
         // A null bound becomes Unbounded and stores defaultValue, so Start and End are non-null
         // whenever defaultValue is.
         var s = start == null ? defaultValue : start;
         var e = end == null ? defaultValue : end;
         return new Range<T>(s, e, comparer, lbt, ubt, false);
      }

      public static IRange<string> ToRange(string start, string end, string defaultValue = "")
      {
         // Null and empty strings both make a side Unbounded, but only null is replaced by
         // defaultValue; an empty string is stored as it is. Ordering uses StringComparer.Ordinal,
         // which is case-sensitive. Example: ToRange("", "K") gives an Unbounded lower bound with
         // Start "" and an Inclusive upper bound at "K".
         var lbt = string.IsNullOrEmpty(start) ? BoundType.Unbounded : BoundType.Inclusive;
         var ubt = string.IsNullOrEmpty(end) ? BoundType.Unbounded : BoundType.Inclusive;
         return new Range<string>(start ?? defaultValue, end ?? defaultValue, System.StringComparer.Ordinal, lbt, ubt, false);
      }

      public static IRange<string> ToRange(string start, string end, System.Collections.Generic.Comparer<string> comparer, string defaultValue = "")
      {
         // Applies the same bound rules as the overload above, but orders by the caller's
         // comparer.
         var lbt = string.IsNullOrEmpty(start) ? BoundType.Unbounded : BoundType.Inclusive;
         var ubt = string.IsNullOrEmpty(end) ? BoundType.Unbounded : BoundType.Inclusive;
         return new Range<string>(start ?? defaultValue, end ?? defaultValue, comparer, lbt, ubt, false);
      }

      public static bool Contains<T>(Range<T> range, T value)
      {
         // Not an extension method. It wraps the range's own Comparer in a Comparison<T> lambda
         // and passes it to the range's Contains.
         return range.Contains(value, (l, r) => range.Comparer.Compare(l, r));
      }
      public static bool Contains<T>(this IRange<T> range, T value, System.Comparison<T> comp)
      {
         // Requires value, range and comp to be non-null. For value types the value check can
         // never fire.
         if (value == null)
            throw new System.ArgumentNullException("value");
         if (range == null)
            throw new System.ArgumentNullException("range");
         if (comp == null)
            throw new System.ArgumentNullException("comp");
         // The nested switch picks the test from the lower bound type, then the upper one.
         // Exclusive uses a strict <, Inclusive allows equality, and Unbounded skips that side.
         // Example: lower Exclusive at 1 and upper Inclusive at 5 accepts 5, because comp(1,5) < 0
         // and comp(5,5) <= 0, but rejects 1.
         switch (range.LowerBoundType)
         {
            case BoundType.Unbounded:
               switch (range.UpperBoundType)
               {
                  case BoundType.Unbounded:
                     return true;
                  case BoundType.Exclusive:
                     return comp(value, range.End) < 0;
                  case BoundType.Inclusive:
                     return comp(value, range.End) <= 0;
               }
               break;
            case BoundType.Exclusive:
               switch (range.UpperBoundType)
               {
                  case BoundType.Unbounded:
                     return comp(range.Start, value) < 0;
                  case BoundType.Exclusive:
                     return comp(range.Start, value) < 0 && comp(value, range.End) < 0;
                  case BoundType.Inclusive:
                     return comp(range.Start, value) < 0 && comp(value, range.End) <= 0;
               }
               break;
            case BoundType.Inclusive:
               switch (range.UpperBoundType)
               {
                  case BoundType.Unbounded:
                     return comp(range.Start, value) <= 0;
                  case BoundType.Exclusive:
                     return comp(range.Start, value) <= 0 && comp(value, range.End) < 0;
                  case BoundType.Inclusive:
                     return comp(range.Start, value) <= 0 && comp(value, range.End) <= 0;
               }
               break;
         }
         // Reached only for bound type values outside the three handled cases.
         return false;
      }

      public static bool IsBetween(this string value, IRange<string> range, System.Comparison<string> comp = null)
      {
         // Defaults to ordinal, case-sensitive ordering with nulls first, then runs the generic
         // range test with string as the IComparable type.
         if (comp == null)
            comp = StrComparerOrdinal;
         return value.IsBetween<string>(range, comp);
      }

      public static bool IsBetween<T>(this T value, IRange<T> range) where T : System.IComparable
      {
         // Uses StdComparer. For example, a null Start with an Inclusive lower bound gives
         // comp(null, value) = -1, so every non-null value passes that side.
         return value.IsBetween(range, StdComparer<T>);
      }

      public static bool IsBetween<T>(this T value, IRange<T> range, System.Comparison<T> comp) where T : System.IComparable
      {
         if (value == null)
            throw new System.ArgumentNullException("value");
         if (range == null)
            throw new System.ArgumentNullException("range");
         if (comp == null)
            throw new System.ArgumentNullException("comp");
         // Evaluates the same bound-type table as Contains(IRange<T>, T, Comparison<T>), here
         // limited to IComparable types; a change to one table should be made in the other too.
         switch (range.LowerBoundType)
         {
            case BoundType.Unbounded:
               switch (range.UpperBoundType)
               {
                  case BoundType.Unbounded:
                     return true;
                  case BoundType.Exclusive:
                     return comp(value, range.End) < 0;
                  case BoundType.Inclusive:
                     return comp(value, range.End) <= 0;
               }
               break;
            case BoundType.Exclusive:
               switch (range.UpperBoundType)
               {
                  case BoundType.Unbounded:
                     return comp(range.Start, value) < 0;
                  case BoundType.Exclusive:
                     return comp(range.Start, value) < 0 && comp(value, range.End) < 0;
                  case BoundType.Inclusive:
                     return comp(range.Start, value) < 0 && comp(value, range.End) <= 0;
               }
               break;
            case BoundType.Inclusive:
               switch (range.UpperBoundType)
               {
                  case BoundType.Unbounded:
                     return comp(range.Start, value) <= 0;
                  case BoundType.Exclusive:
                     return comp(range.Start, value) <= 0 && comp(value, range.End) < 0;
                  case BoundType.Inclusive:
                     return comp(range.Start, value) <= 0 && comp(value, range.End) <= 0;
               }
               break;
         }
         return false;
      }

      public static bool IsBetween(this string value, string start, string end, System.Comparison<string> comp = null)
      {
         // Defaults to StrComparerOrdinal when no comparison is given.
         if (comp == null)
            comp = StrComparerOrdinal;
         return value.IsBetween<string>(start, end, comp);
      }

      public static bool IsBetween<T>(this T value, T start, T end) where T : System.IComparable
      {
         // StdComparer is passed as a method group, so nulls order first.
         return value.IsBetween(start, end, StdComparer);
      }

      public static bool IsBetween<T>(this T value, T start, T end, System.Comparison<T> comp) where T : System.IComparable
      {
         if (value == null)
            throw new System.ArgumentNullException("value");
         if (comp == null)
            throw new System.ArgumentNullException("comp");
         // Both ends are inclusive, and start and end go to comp without null checks. If start is
         // above end, every value fails: 5 between 10 and 1 is false. With StdComparer, a null
         // start passes every value on the lower test, while a null end fails the upper test.
         return comp(start, value) <= 0 && comp(value, end) <= 0;
      }

      /// <summary>
      /// These concrete overloads compare with the built-in operators, with no Comparison delegate
      /// and no boxing. Both ends are inclusive, so 3.IsBetween(1, 3) is true.
      /// </summary>
      public static bool IsBetween(this int value, int start, int end)
      {
         return start <= value && value <= end;
      }

      public static bool IsBetween(this long value, long start, long end)
      {
         return start <= value && value <= end;
      }

      public static bool IsBetween(this decimal value, decimal start, decimal end)
      {
         return start <= value && value <= end;
      }

      public static bool IsBetween(this System.DateTime value, System.DateTime start, System.DateTime end)
      {
         return start <= value && value <= end;
      }

      public static bool IsBetween(this YearMonthDay value, YearMonthDay start, YearMonthDay end)
      {
         // Relies on YearMonthDay's own comparison operators; both ends are inclusive, as in the
         // numeric overloads.
         return start <= value && value <= end;
      }

      public static bool IsBetween(this YearMonth value, YearMonth start, YearMonth end)
      {
         // Relies on YearMonth's own comparison operators, also inclusive at both ends.
         return start <= value && value <= end;
      }

      public static bool Contains<T>(this Range<T> range1, Range<T> range2)
      {
         // Orders both ranges with range1's Comparer, so range2 is judged by range1's ordering.
         return range1.Contains(range2, range1.Comparer.Compare);
      }
      /// <summary>
      /// Reports whether every value of range2 lies inside range1. The branch is chosen by range1's
      /// bound types, then by range2's; a combination with no matching case breaks out and ends as
      /// false. An Unbounded side of range2 can fit only where the same side of range1 is also
      /// Unbounded.
      /// </summary>
      public static bool Contains<T>(this IRange<T> range1, IRange<T> range2, System.Comparison<T> comp)
      {
         switch (range1.LowerBoundType)
         {
            case BoundType.Unbounded:
               switch (range1.UpperBoundType)
               {
                  case BoundType.Unbounded:
                     return true;
                  case BoundType.Exclusive:
                     {
                        switch (range2.LowerBoundType)
                        {
                           case BoundType.Unbounded:
                              switch (range2.UpperBoundType)
                              {
                                 case BoundType.Unbounded:
                                    return false;
                                 case BoundType.Exclusive:
                                    // Against range1's exclusive end E1, an exclusive range2 end
                                    // may equal E1, but an inclusive one must be below it. With E1
                                    // = 5, (-inf, 5) fits and (-inf, 5] does not.
                                    return comp(range2.End, range1.End) <= 0;
                                 case BoundType.Inclusive:
                                    return comp(range2.End, range1.End) < 0;
                              }
                              break;
                           default:
                              switch (range2.UpperBoundType)
                              {
                                 case BoundType.Unbounded:
                                    return false;
                                 case BoundType.Exclusive:
                                    // range2.Start must also be below E1, because E1 itself is
                                    // outside range1.
                                    return comp(range2.Start, range1.End) < 0 && comp(range2.End, range1.End) <= 0;
                                 case BoundType.Inclusive:
                                    return comp(range2.Start, range1.End) < 0 && comp(range2.End, range1.End) < 0;
                              }
                              break;
                        }
                     }
                     break;
                  case BoundType.Inclusive:
                     {
                        switch (range2.LowerBoundType)
                        {
                           case BoundType.Unbounded:
                              // range1 ends inclusively, so any bounded range2 end up to and
                              // including E1 fits.
                              return range2.UpperBoundType != BoundType.Unbounded && comp(range2.End, range1.End) <= 0;
                           default:
                              switch (range2.UpperBoundType)
                              {
                                 case BoundType.Unbounded:
                                    return false;
                                 default:
                                    return comp(range2.Start, range1.End) <= 0 && comp(range2.End, range1.End) <= 0;
                              }
                        }
                     }
               }
               break;
            case BoundType.Inclusive:
               switch (range1.UpperBoundType)
               {
                  case BoundType.Unbounded:
                     {
                        // For range1 [S1, inf), only range2's start is tested: it must not lie
                        // below S1, and it must be bounded.
                        switch (range2.LowerBoundType)
                        {
                           case BoundType.Unbounded:
                              return false;
                           default:
                              switch (range2.UpperBoundType)
                              {
                                 case BoundType.Unbounded:
                                    return comp(range1.Start, range2.Start) <= 0;
                                 default:
                                    return comp(range1.Start, range2.Start) <= 0;
                              }
                        }
                     }
                  case BoundType.Exclusive:
                     {
                        switch (range2.LowerBoundType)
                        {
                           case BoundType.Unbounded:
                              return false;
                           default:
                              switch (range2.UpperBoundType)
                              {
                                 case BoundType.Unbounded:
                                    return false;
                                 case BoundType.Exclusive:
                                    // For range1 [S1, E1), range2 must start at or after S1 and no
                                    // later than E1. An exclusive range2 end may reach E1, while
                                    // an inclusive one must stay below it.
                                    return comp(range1.Start, range2.Start) <= 0 && comp(range2.Start, range1.End) <= 0 && comp(range2.End, range1.End) <= 0;
                                 case BoundType.Inclusive:
                                    return comp(range1.Start, range2.Start) <= 0 && comp(range2.Start, range1.End) <= 0 && comp(range2.End, range1.End) < 0;
                              }
                              break;
                        }
                     }
                     break;
                  case BoundType.Inclusive:
                     {
                        switch (range2.LowerBoundType)
                        {
                           case BoundType.Unbounded:
                              return false;
                           default:
                              switch (range2.UpperBoundType)
                              {
                                 case BoundType.Unbounded:
                                    return false;
                                 default:
                                    // For a closed range1, both range2 endpoints are tested as
                                    // single values through the point Contains, which throws
                                    // ArgumentNullException if either endpoint is null.
                                    return Contains(range1, range2.Start, comp) && Contains(range1, range2.End, comp);
                              }
                        }
                     }
               }
               break;
            case BoundType.Exclusive:
               switch (range1.UpperBoundType)
               {
                  case BoundType.Unbounded:
                     {
                        // S1 itself is excluded, so an inclusive range2 start must be strictly
                        // above S1, while an exclusive one may equal it. A range2 with an
                        // Unbounded lower end matches no case here and ends as false.
                        switch (range2.LowerBoundType)
                        {
                           case BoundType.Inclusive:
                              switch (range2.UpperBoundType)
                              {
                                 case BoundType.Unbounded:
                                    return comp(range1.Start, range2.Start) < 0;
                                 case BoundType.Exclusive:
                                    return comp(range1.Start, range2.Start) < 0;
                                 case BoundType.Inclusive:
                                    return comp(range1.Start, range2.Start) < 0;
                              }
                              break;
                           case BoundType.Exclusive:
                              switch (range2.UpperBoundType)
                              {
                                 case BoundType.Unbounded:
                                    return comp(range1.Start, range2.Start) <= 0;
                                 case BoundType.Exclusive:
                                    return comp(range1.Start, range2.Start) <= 0;
                                 case BoundType.Inclusive:
                                    return comp(range1.Start, range2.Start) <= 0;
                              }
                              break;
                        }
                     }
                     break;
                  case BoundType.Exclusive:
                     {
                        switch (range2.LowerBoundType)
                        {
                           // Both ends of range1 are excluded, so an inclusive range2 start must
                           // lie strictly between S1 and E1, and an inclusive range2 end must stay
                           // below E1.
                           case BoundType.Inclusive:
                              switch (range2.UpperBoundType)
                              {
                                 case BoundType.Exclusive:
                                    return comp(range1.Start, range2.Start) < 0 && comp(range2.Start, range1.End) < 0 && comp(range2.End, range1.End) <= 0;
                                 case BoundType.Inclusive:
                                    return comp(range1.Start, range2.Start) < 0 && comp(range2.Start, range1.End) < 0 && comp(range2.End, range1.End) < 0;
                              }
                              break;
                           // An exclusive range2 start may equal S1. The start and an exclusive
                           // end are tested with <= against E1, but an inclusive end must stay
                           // below E1.
                           case BoundType.Exclusive:
                              switch (range2.UpperBoundType)
                              {
                                 case BoundType.Exclusive:
                                    return comp(range1.Start, range2.Start) <= 0 && comp(range2.Start, range1.End) <= 0 && comp(range2.End, range1.End) <= 0;
                                 case BoundType.Inclusive:
                                    return comp(range1.Start, range2.Start) <= 0 && comp(range2.Start, range1.End) <= 0 && comp(range2.End, range1.End) < 0;
                              }
                              break;
                        }
                     }
                     break;
                  case BoundType.Inclusive:
                     {
                        // For range1 (S1, E1], a range2 end may reach E1. An inclusive range2
                        // start must exceed S1, while an exclusive one may equal S1 but must lie
                        // below E1.
                        switch (range2.LowerBoundType)
                        {
                           case BoundType.Inclusive:
                              switch (range2.UpperBoundType)
                              {
                                 case BoundType.Unbounded:
                                    return false;
                                 default:
                                    return comp(range1.Start, range2.Start) < 0 && comp(range2.Start, range1.End) <= 0 && comp(range2.End, range1.End) <= 0;
                              }
                           case BoundType.Exclusive:
                              switch (range2.UpperBoundType)
                              {
                                 case BoundType.Unbounded:
                                    return false;
                                 default:
                                    return comp(range1.Start, range2.Start) <= 0 && comp(range2.Start, range1.End) < 0 && comp(range2.End, range1.End) <= 0;
                              }
                        }
                     }
                     break;
               }
               break;
         }
         // Reached for every bound-type combination that the switches above do not return for.
         return false;
      }
   }
   /// <summary>
   /// Describes the four corners of a rectangle.
   /// </summary>
   [System.Serializable]
   public record RectangleCornersAttribute<T>(T TopLeft, T TopRight, T BottomLeft, T BottomRight) : Utilities.Collections.IRectangleCornersAttribute<T>, System.IEquatable<IRectangleCornersAttribute<T>>
   {
      /// <summary>
      /// Create a new instance based on one value.
      /// </summary>
      public RectangleCornersAttribute(T all) : this(all, all, all, all) { }

      /// <summary>
      /// Compares corner by corner with EqualityComparer&lt;T&gt;.Default against any
      /// IRectangleCornersAttribute&lt;T&gt;, not only this record type, and returns false for
      /// null. When the argument is statically this record type, overload resolution picks the
      /// record's generated Equals instead.
      /// </summary>
      public bool Equals(IRectangleCornersAttribute<T> other)
      {
         var comparer = System.Collections.Generic.EqualityComparer<T>.Default;
         return other != null && comparer.Equals(TopLeft, other.TopLeft) && comparer.Equals(TopRight, other.TopRight) && comparer.Equals(BottomLeft, other.BottomLeft) && comparer.Equals(BottomRight, other.BottomRight);
      }

      public override string ToString()
      {
         // Replaces the record's generated ToString, and a null corner prints as <null>. Example:
         // new RectangleCornersAttribute<int>(5) gives
         // {TopLeft=5,TopRight=5,BottomLeft=5,BottomRight=5}.
         return "{TopLeft=" + (TopLeft?.ToString() ?? "<null>")
            + ",TopRight=" + (TopRight?.ToString() ?? "<null>")
            + ",BottomLeft=" + (BottomLeft?.ToString() ?? "<null>")
            + ",BottomRight=" + (BottomRight?.ToString() ?? "<null>")
            + "}";
      }
   }
}
