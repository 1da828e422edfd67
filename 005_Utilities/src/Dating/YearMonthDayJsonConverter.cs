/*
 * Json.NET converter that stores a YearMonthDay as an invariant "yyyy-MM-dd" string, for example
 * "2024-03-15". It reads the value back by fixed character positions. Tokens other than strings,
 * and strings that do not parse, give YearMonthDay.Empty.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Utilities.Dating
{
    public class YearMonthDayJsonConverter : JsonConverter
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
            if (value is YearMonthDay yearMonthDay) {
                CultureInfo invariantCulture = CultureInfo.InvariantCulture;
                writer.WriteValue($"{yearMonthDay.Year.ToString("0000", invariantCulture)}-{yearMonthDay.Month.ToString("00", invariantCulture)}-{yearMonthDay.Day.ToString("00", invariantCulture)}");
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
                    // The year is characters 0–3, the month 5–6 and the day 8–9. The separators
                    // are not checked and any text after position 9 is ignored, so
                    // "2024-03-15T10:00" reads as 15 March 2024.
                    if (reader.Value is string str && str.Length >= 10 && int.TryParse(str.Substring(0, 4), NumberStyles.Integer, invariantCulture, out int year) && int.TryParse(str.Substring(5, 2), NumberStyles.Integer, invariantCulture, out int month) && int.TryParse(str.Substring(8, 2), NumberStyles.Integer, invariantCulture, out int day)) {
                        return new YearMonthDay(year, month, day);
                    }
                    return YearMonthDay.Empty;
                } catch (ArgumentNullException) {
                    return YearMonthDay.Empty;
                } catch (FormatException) {
                    return YearMonthDay.Empty;
                }
            } else {
                return YearMonthDay.Empty;
            }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(YearMonthDay);
        }
    }
}
