/*
 * Json.NET converter that writes a Month's Value as a string of at least four digits and reads it
 * from either a string or an integer token.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;

namespace Utilities.Dating
{
    public class MonthJsonConverter : JsonConverter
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
            if (value is Month month) {
                // Padded with invariant digits: a Value of 7 is written as "0007", and 202403 as
                // "202403".
                writer.WriteValue(month.Value.ToString("0000", CultureInfo.InvariantCulture));
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }
            if (reader.TokenType == JsonToken.String) {
                // A null or non-numeric string reads as Month.Zero rather than failing.
                if (int.TryParse(reader.Value as string ?? string.Empty, NumberStyles.Integer, CultureInfo.InvariantCulture, out int month)) {
                    return new Month(month);
                }
                return Month.Zero;
            } else if (reader.TokenType == JsonToken.Integer) {
                // An integer token outside int range makes Convert.ToInt32 throw
                // OverflowException. Any other token type gives Month.Zero.
                return new Month(Convert.ToInt32(reader.Value, CultureInfo.InvariantCulture));
            }
            return Month.Zero;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Month);
        }
    }
}
