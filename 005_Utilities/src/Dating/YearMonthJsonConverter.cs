/*
 * Json.NET converter that stores a YearMonth as an invariant "yyyy-MM" string and reads it back
 * from fixed positions. Anything unreadable gives YearMonth.Empty.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Utilities.Dating
{
    public class YearMonthJsonConverter : JsonConverter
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
            if (value is YearMonth yearMonth) {
                // Example: year 2024, month 3 is written as "2024-03". A year below 1000 is
                // zero-padded, so year 987 with month 3 gives "0987-03".
                writer.WriteValue(string.Format(CultureInfo.InvariantCulture, "{0:0000}-{1:00}", yearMonth.Year, yearMonth.Month));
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
                    // The year is characters 0–3 and the month 5–6. Character 4 and anything after
                    // position 6 are ignored, so "2024/03/15" reads as March 2024.
                    if (reader.Value is string str && str.Length >= 7 && int.TryParse(str.Substring(0, 4), NumberStyles.Integer, invariantCulture, out int year) && int.TryParse(str.Substring(5, 2), NumberStyles.Integer, invariantCulture, out int month)) {
                        return new YearMonth(year, month);
                    }
                    return YearMonth.Empty;
                } catch (ArgumentNullException) {
                    return YearMonth.Empty;
                } catch (FormatException) {
                    return YearMonth.Empty;
                }
            } else {
                return YearMonth.Empty;
            }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(YearMonth);
        }
    }
}
