/*
 * Serializes Day as a two-digit JSON string and reads it back from string or integer tokens,
 * falling back to Day.Zero instead of throwing.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Utilities.Dating
{
	public class DayJsonConverter : JsonConverter
	{
		public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
		{
			if (writer is null) throw new ArgumentNullException(nameof(writer));

			switch (value)
			{
				case Day day:
					// Invariant culture keeps the text culture-independent; for example, day 7 is
					// written as "07".
					writer.WriteValue(day.Value.ToString("00", CultureInfo.InvariantCulture));
					break;
			}
		}

		public override object ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
		{
			if (reader is null) throw new ArgumentNullException(nameof(reader));

			switch (reader.TokenType)
			{
				case JsonToken.String:
				{
					string? val = reader.Value?.ToString() ?? string.Empty;
					
					// Leading zeros parse normally ("07" gives 7); unparsable text yields
					// Day.Zero.
					return int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int day)
						? new Day(day)
						: Day.Zero;
				}
				case JsonToken.Integer:
					return new Day(reader.Value == null ? 0 : Convert.ToInt32(reader.Value, CultureInfo.InvariantCulture));
				default:
					// Null, float, boolean and every other token type also map to Day.Zero.
					return Day.Zero;
			}
		}

		public override bool CanWrite => true;

		public override bool CanConvert(Type objectType) => objectType == typeof(Day);
	}
}
