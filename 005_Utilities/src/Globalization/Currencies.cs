using System.Collections.Immutable;

namespace Utilities.Globalization
{
    /// <summary>
    /// The known currencies (ISO 4217 code, numeric code, minor unit, name). Built without reading
    /// Currency's static members, which are themselves read from here.
    /// </summary>
    public static class Currencies
    {
        public static Currency None { get; } = new Currency(string.Empty, 0, 2, string.Empty);
        public static Currency EUR { get; } = new Currency("EUR", 978, 2, "Euro");
        public static Currency USD { get; } = new Currency("USD", 840, 2, "US Dollar");
        public static Currency GBP { get; } = new Currency("GBP", 826, 2, "Pound Sterling");

        public static IImmutableList<Currency> AllCurrencies { get; } = ImmutableArray.Create(EUR, USD, GBP);
    }
}
