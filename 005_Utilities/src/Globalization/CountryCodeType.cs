namespace Utilities.Globalization
{
    /// <summary>
    /// The columns of a CountryCodes entry that a code can be looked up or converted by.
    /// </summary>
    public enum CountryCodeType
    {
        None,
        Name,
        ISO2,
        ISO3,
        IANA,
        UN,
        IOC,
        ISO,
        ITU,
    }
}
