/*
 * Wraps a dictionary lookup as an Option, turning a missing key into None instead of using an out
 * parameter.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Optional
{
   public static class DictionaryExtensions
   {
      public static Option<TValue> TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
      {
         if (dictionary is null)
            throw new ArgumentNullException(nameof(dictionary));

         return
            dictionary.TryGetValue(key, out TValue output)
            ? new Some<TValue>(output)
            : None.Value;
      }
   }
}
