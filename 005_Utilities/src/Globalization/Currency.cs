/*
 * Currency values are immutable records identified only by their code; the static shortcuts and
 * lookups take their instances from the Currencies catalogue, and culture lookups map a culture to
 * its region's ISO currency symbol and then search by code.
 */
using Utilities.Optional;
using System;
using System.Globalization;

namespace Utilities.Globalization
{
    public record Currency
    {
        public static Currency None { get; } = Currencies.None;
        public static Currency EUR { get; } = Currencies.EUR;
        public static Currency USD { get; } = Currencies.USD;
        public static Currency GBP { get; } = Currencies.GBP;

        private readonly string code;
        private readonly int numericCode;
        private readonly int minorUnit;
        private readonly string name;

        public string Code => code;
        public int NumericCode => numericCode;
        public int MinorUnit => minorUnit;
        public string Name => name;

        internal Currency(string code, int numericCode, int minorUnit, string name)
        {
            this.code = code;
            this.numericCode = numericCode;
            this.minorUnit = minorUnit;
            this.name = name;
        }

        public override string ToString()
        {
            return Code;
        }

        /// <summary>
        /// Equality and hashing use only Code, compared case-sensitively, so instances sharing a
        /// code but differing in name or minor unit are equal; GetHashCode must stay consistent
        /// with this.
        /// </summary>
        public virtual bool Equals(Currency? other)
        {
            return (object?)other != null && other.Code == Code;
        }

        public override int GetHashCode()
        {
            return Code.GetHashCode();
        }

        /// <summary>
        /// Matching ignores case, so "usd" finds USD; the first match in AllCurrencies wins.
        /// </summary>
        public static Option<Currency> FromCode(string code)
            => Currencies.AllCurrencies.FirstOrNone(i => string.Equals(i.Code, code, StringComparison.OrdinalIgnoreCase));

        public static Currency FromCode(string code, Currency defaultValue)
            => Currencies.AllCurrencies.FirstOrNone(i => string.Equals(i.Code, code, StringComparison.OrdinalIgnoreCase))
            .Reduce(defaultValue);

        /// <summary>
        /// For example, de-DE yields region symbol EUR, which FromCode then resolves.
        /// </summary>
        public static Option<Currency> FromCultureInfo(CultureInfo cultureInfo)
            => FromCode(new RegionInfo(cultureInfo.Name).ISOCurrencySymbol);

        public static Currency FromCultureInfo(CultureInfo cultureInfo, Currency defaultValue)
            => FromCode(new RegionInfo(cultureInfo.Name).ISOCurrencySymbol).Reduce(defaultValue);

        /// <summary>
        /// Falls back to Currency.None when the current culture's currency is not in the catalogue.
        /// </summary>
        public static Currency GetCurrentCultureCurrency()
            => Currency.FromCultureInfo(CultureInfo.CurrentCulture, Currency.None);
    }
}
