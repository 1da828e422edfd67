using System.Collections.Immutable;

namespace Utilities.Globalization
{
    /// <summary>
    /// One country or territory with all its codes, as CountryCodes holds it.
    /// </summary>
    public interface ICountryCodes
    {
        string Name { get; }
        string ISO2 { get; }
        string ISO3 { get; }
        string IANA { get; }
        string UN { get; }
        string IOC { get; }
        int ISO { get; }
        string ITU { get; }

        string GetValue(CountryCodeType type);
        ImmutableDictionary<string, string> GetValuesDictionary();
        string ToString(string fmt, string Prefix);
        string ToString(string fmt);
    }
}
