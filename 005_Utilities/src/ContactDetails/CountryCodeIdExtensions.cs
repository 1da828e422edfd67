using System;
using System.Linq;
using Utilities.Globalization;
using Utilities.Optional;

namespace Utilities.ContactDetails
{
    /// <summary>
    /// Extension methods.
    /// </summary>
    public static class CountryCodeIdExtensions
    {
        /// <summary>
        /// Convert CountryCodeId from one type to another.
        /// </summary>
        /// <param name="value">This object.</param>
        /// <param name="destType"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static CountryCodeId Convert(this CountryCodeId value, Globalization.CountryCodeType destType)
        {
            // Lookup uses ordinal ==, unlike the case-insensitive implicit conversion, so a value
            // built directly with other casing will not be found.
            var cc = Globalization.CountryCodes.Default.FirstOrDefault(i => i.GetValue(value.Type) == value.Code);

            // Throws rather than returning Empty; use ConvertOrNone where a missing code is
            // expected.
            return cc != default
                ? new(cc.GetValue(destType), destType)
                : throw new ArgumentOutOfRangeException(nameof(value), string.Format("{0} is not a valid CountryCode of Type {1}", value.Code, value.Type));
        }

        /// <summary>
        /// Convert CountryCodeId from one type to another, or none if it cannot be found.
        /// </summary>
        /// <param name="value">This object.</param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public static Optional.Option<CountryCodeId> ConvertOrNone(this CountryCodeId value, Globalization.CountryCodeType destType)
        {
            // Same ordinal lookup as Convert, but a miss becomes an empty option instead of an
            // exception.
            return Globalization.CountryCodes.Default
                .FirstOrNone(i => i.GetValue(value.Type) == value.Code)
                .Map(item => new CountryCodeId(item.GetValue(destType), destType));
        }
    }

}
