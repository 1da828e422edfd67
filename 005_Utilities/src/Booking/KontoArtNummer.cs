namespace Utilities.Booking;

/// <summary>
/// Account identifier made of the account type number (Art) and the account number (Nummer);
/// AccountIdJsonConverter writes it as "type/number".
/// </summary>
public readonly record struct KontoArtNummer(int Art, int Nummer)
{
    public static KontoArtNummer Empty { get; } = new KontoArtNummer(0, 0);
}
