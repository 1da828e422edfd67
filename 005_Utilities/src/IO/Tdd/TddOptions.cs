/*
 * Holds the culture and decimal format used for rendering, with shared current and invariant
 * instances; Json.NET serializes every public member.
 */
using System.Globalization;
using Newtonsoft.Json;

namespace Utilities.IO.Tdd
{
    [JsonObject(MemberSerialization.OptOut)]
    public record TddOptions(CultureInfo CultureInfo, string DecimalFormat = "#,##0.00")
    {
        public static TddOptions DefaultCurrentCulture { get; } = new TddOptions(CultureInfo.CurrentCulture);
        public static TddOptions DefaultInvariantCulture { get; } = new TddOptions(CultureInfo.InvariantCulture);
    }
}
