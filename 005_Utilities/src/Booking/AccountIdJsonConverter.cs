/*
 * Converts KontoArtNummer values to and from a single JSON string of the form Art/Nummer for
 * Newtonsoft.Json. Writing formats both numbers with the invariant culture. Reading splits the
 * string on the slash and parses both halves, and it returns KontoArtNummer.Empty for anything it
 * cannot read instead of throwing.
 */
using System;
using Newtonsoft.Json;

namespace Utilities.Booking;

public class AccountIdJsonConverter : JsonConverter
{
    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        if (writer is null)
        {
            throw new ArgumentNullException(nameof(writer));
        }

        // Only KontoArtNummer values are written. Art has no padding and Nummer is zero-padded to
        // five digits, so Art 1 and Nummer 42 become "1/00042".
        if (value is KontoArtNummer accountId)
        {
            writer.WriteValue(accountId.Art.ToString("0", System.Globalization.CultureInfo.InvariantCulture) + "/" + accountId.Nummer.ToString("00000", System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public override object ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        if (reader is null)
        {
            throw new ArgumentNullException(nameof(reader));
        }

        // A null, number or any other non-string token ends in KontoArtNummer.Empty.
        if (reader.TokenType == JsonToken.String)
        {
            try
            {
                var invariant = System.Globalization.CultureInfo.InvariantCulture;

                if (reader.Value is not string json)
                {
                    return KontoArtNummer.Empty;
                }

                if (string.IsNullOrWhiteSpace(json))
                {
                    return KontoArtNummer.Empty;
                }

                // Parts after the second are ignored, so "1/00042/x" reads as Art 1 and Nummer 42.
                // A string without a slash yields one part and returns Empty.
                var parts = json.Split('/');

                if (parts is null || parts.Length < 2)
                {
                    return KontoArtNummer.Empty;
                }

                // Leading zeros are accepted, so "00042" parses to 42. Non-digits or values beyond
                // the int range raise the exceptions caught below.
                var art = int.Parse(parts[0], invariant);
                var nummer = int.Parse(parts[1], invariant);
                return new KontoArtNummer(art, nummer);
            }
            catch (ArgumentNullException)
            {
                return KontoArtNummer.Empty;
            }
            catch (FormatException)
            {
                return KontoArtNummer.Empty;
            }
            catch (OverflowException)
            {
                return KontoArtNummer.Empty;
            }
        }
        else
        {
            return KontoArtNummer.Empty;
        }
    }

    public override bool CanWrite => true;

    /// <summary>
    /// Matches only the exact KontoArtNummer type.
    /// </summary>
    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(KontoArtNummer);
    }
}
