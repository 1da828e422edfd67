using System;
using System.Collections.Generic;
using System.Linq;
using Utilities.Optional;

namespace Utilities.Globalization
{
    /// <summary>
    /// indexes provides different methods for finding country codes by a target value in the list
    /// all methods return an unaltered source country code
    /// </summary>
    public static class CountryCodeExtensions
    {
        /// <summary>
        /// Goes through the list and finds a Country Code item where <paramref name="type"/> property is equal to the passed value in the parameter <paramref name="value"/>
        /// </summary>
        /// <param name="items">Sequence to search in - typically ICountryCode <see cref="SimpleCodes"/></param>
        /// <param name="value">Value looking for among the Code values with type <paramref name="type"/></param>
        /// <param name="type">Type of Country Codes to looking for value</param>
        /// <returns>Source Country Code that being found. Otherwise null</returns>
        public static ICountryCodes? Find(this IEnumerable<ICountryCodes> items, string value, CountryCodeType type =
            CountryCodeType.UN)
        {
            // Only the first match is returned, so if several items carry the same value for this
            // code type, later ones are never seen. Comparison uses string equality, so it is
            // case-sensitive and a null value matches only items whose code is also null.
            return items.FirstOrDefault(cc => cc.GetValue(type) == value);
        }

        /// <summary>
        /// Goes through the list and finds a Country Code item where <paramref name="type"/> property is equal to the passed value in the parameter <paramref name="value"/>
        /// </summary>
        /// <param name="items">Sequence to search in - typically ICountryCode <see cref="SimpleCodes"/></param>
        /// <param name="value">Value looking for among the Code values with type <paramref name="type"/></param>
        /// <param name="type">Type of Country Codes to looking for value</param>
        /// <returns>Source Country Code that being found represented as OptionalValue. Otherwise None</returns>
        public static Option<ICountryCodes> FindOptional(this IEnumerable<ICountryCodes> items, string value,
            CountryCodeType type = CountryCodeType.UN)
        {
            // Same first-match rule as Find, but an unmatched value gives None instead of null, so
            // callers must handle the empty case explicitly.
            return items.FirstOrNone(cc => cc.GetValue(type) == value);
        }


        /// <summary>
        /// Goes through to the list and search for source type target value
        /// when the value is found and source type found then the destination type is converted and returns
        /// </summary>
        /// <param name="value">Value searching for in the enumeration source</param>
        /// <param name="sourceType">A type fo country code for searching</param>
        /// <param name="destType">A type fo country code for conversion</param>
        /// <param name="items">A sequence that contains source country code to search for value</param>
        /// <returns>Country code for destination type. Otherwise an empty string</returns>
        public static string Convert(this IEnumerable<ICountryCodes> items, string value, CountryCodeType sourceType,
            CountryCodeType destType)
        {
            // Lookup goes through Find with the source type, so duplicates in the source column
            // resolve to the first item in sequence order.
            var country = items.Find(value, sourceType);
            // An unknown source value yields an empty string rather than null or an exception;
            // callers cannot tell "not found" from an item whose destination code is empty.
            if (country == null) return string.Empty;

            // The item is returned as found; no normalisation is applied to the destination value.
            return country.GetValue(destType);
        }
    }
}
