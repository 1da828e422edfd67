/*
 * Json.NET converter that stores a MonthDay as a "MM-dd" string with invariant digits and reads it
 * back from that layout. Bad content never makes the read throw. Any token that is not a string,
 * or a string that does not yield two numbers at the expected positions, gives MonthDay.Empty.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Utilities.Dating
{
    public class MonthDayJsonConverter : JsonConverter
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
            // Example: 15 March is written as "03-15". A value that is not a MonthDay writes no
            // token at all.
            if (value is MonthDay monthDay) {
                CultureInfo invariantCulture = CultureInfo.InvariantCulture;
                writer.WriteValue($"{monthDay.Month.ToString("00", invariantCulture)}-{monthDay.Day.ToString("00", invariantCulture)}");
            }
        }

        public override object? ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }
            if (reader.TokenType == JsonToken.String) {
                try {
                    CultureInfo invariantCulture = CultureInfo.InvariantCulture;
                    // Positions are fixed: characters 0–1 are the month and 3–4 the day. Character
                    // 2 is not checked and anything after position 4 is ignored, so "12/31" also
                    // reads as 31 December.
                    if (reader.Value is string str && str.Length >= 5 && int.TryParse(str.Substring(0, 2), NumberStyles.Integer, invariantCulture, out int month) && int.TryParse(str.Substring(3, 2), NumberStyles.Integer, invariantCulture, out int day)) {
                        return new MonthDay(month, day);
                    }
                } catch (ArgumentNullException) {
                    return MonthDay.Empty;
                } catch (FormatException) {
                    return MonthDay.Empty;
                }
            }
            return MonthDay.Empty;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(MonthDay);
        }
    }
}
