/*
 * Extensions that map a result's value and immediately collapse it to a plain value, using a
 * fallback when the result is not a success.
 */
using System;

namespace Utilities.Optional.Results
{
   public static class ResultExtensions
   {
      /// <summary>
      /// Goes through Map then Reduce: a success gives map(value), while a non-success is first
      /// converted to the output type and then replaced by whenNonSuccess. That fallback is not
      /// checked, since any value, including null, can serve as the fallback.
      /// </summary>
      public static TOutput MapAndReduce<TInput, TOutput>(this Result<TInput> result, Func<TInput, TOutput> map, TOutput whenNonSuccess)
      {
         if (result is null)
            throw new ArgumentNullException(nameof(result));

         if (map is null)
            throw new ArgumentNullException(nameof(map));

         return result
            .Map(map)
            .Reduce(whenNonSuccess);
      }

      /// <summary>
      /// The fallback delegate receives the converted non-success, such as a Failure&lt;TOutput&gt;
      /// holding the original exceptions, so it can inspect Outcome and Exceptions.
      /// </summary>
      public static TOutput MapAndReduce<TInput, TOutput>(this Result<TInput> result, Func<TInput, TOutput> map, Func<NonSuccess<TOutput>, TOutput> whenNonSuccess)
      {
         if (result is null)
            throw new ArgumentNullException(nameof(result));

         if (map is null)
            throw new ArgumentNullException(nameof(map));

         if (whenNonSuccess is null)
            throw new ArgumentNullException(nameof(whenNonSuccess));

         return result
            .Map(map)
            .Reduce(whenNonSuccess);
      }
   }
}
