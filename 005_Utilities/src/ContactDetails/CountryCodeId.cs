using System;
using System.Linq;

namespace Utilities.ContactDetails
{
    /// <summary>
    /// Country Code for use with model. Note: This cannot be extended as it is a C#9 record.
    /// </summary>
    public record CountryCodeId(string Code, Globalization.CountryCodeType Type = Globalization.CountryCodeType.UN)
    {
        /// <summary>
        /// Creat from a string, which will be implicitly converted from.
        /// The code is matched against UN, ISO2, ISO3 and name in that order.
        /// </summary>
        /// <param name="code"></param>
        public static implicit operator CountryCodeId(string code)
        {
            // Trimming first means " " and null both fall through to Empty, and a padded code such
            // as " GB " can still match below.
            code = code?.Trim();
            if (string.IsNullOrEmpty(code))
            {
                return Empty;
            }

            // Order matters: a string that is valid as more than one code type is reported as the
            // first type that matches, UN before ISO2, ISO3 and then name.
            var match = Globalization.CountryCodes.Default.FirstOrDefault(i => string.Equals(i.UN, code, StringComparison.InvariantCultureIgnoreCase));
            if (match is not null)
            {
                // The returned Code is the table's spelling, not the caller's, so a
                // case-insensitive match is normalised to the table's casing.
                return new CountryCodeId(match.UN, Globalization.CountryCodeType.UN);
            }

            match = Globalization.CountryCodes.Default.FirstOrDefault(i => string.Equals(i.ISO2, code, StringComparison.InvariantCultureIgnoreCase));
            if (match is not null)
            {
                return new CountryCodeId(match.ISO2, Globalization.CountryCodeType.ISO2);
            }

            match = Globalization.CountryCodes.Default.FirstOrDefault(i => string.Equals(i.ISO3, code, StringComparison.InvariantCultureIgnoreCase));
            if (match is not null)
            {
                return new CountryCodeId(match.ISO3, Globalization.CountryCodeType.ISO3);
            }

            match = Globalization.CountryCodes.Default.FirstOrDefault(i => string.Equals(i.Name, code, StringComparison.InvariantCultureIgnoreCase));
            if (match is not null)
            {
                return new CountryCodeId(match.Name, Globalization.CountryCodeType.Name);
            }

            // Unmatched input is kept as given with type None, so the conversion never throws;
            // Convert on such a value only succeeds if some entry's GetValue(None) equals the
            // code.
            return new CountryCodeId(code, Globalization.CountryCodeType.None);
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <param name="countryCodeId"></param>
        public static implicit operator string(CountryCodeId countryCodeId) => countryCodeId.Code;

        /// <inheritdoc />
        public override string ToString() => Code;

        /// <summary>
        /// Represents no / empty country code.
        /// </summary>
        public static CountryCodeId Empty { get; } = new CountryCodeId(string.Empty, Globalization.CountryCodeType.None);
    }
}
