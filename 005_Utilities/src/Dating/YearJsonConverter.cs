/*
 * Json.NET converter that writes a Year as a string of at least four digits. It reads one from a
 * string or integer token and returns Year.Zero for anything it cannot read.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Utilities.Dating
{
    public class YearJsonConverter : JsonConverter
    {
        public override bool CanWrite {
            get {
                return true;
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }
            if (value is Year year) {
                // Invariant padding: 5 is written as "0005", and 2024 as "2024".
                writer.WriteValue(year.Value.ToString("0000", CultureInfo.InvariantCulture));
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }
            if (reader.TokenType == JsonToken.String) {
                // A null or non-numeric string gives Year.Zero.
                if (int.TryParse(reader.Value as string ?? string.Empty, NumberStyles.Integer, CultureInfo.InvariantCulture, out int year)) {
                    return new Year(year);
                }
                return Year.Zero;
            } else if (reader.TokenType == JsonToken.Integer) {
                // An integer token outside int range throws OverflowException in Convert.ToInt32.
                return new Year(Convert.ToInt32(reader.Value, CultureInfo.InvariantCulture));
            }
            return Year.Zero;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Year);
        }
    }
}
