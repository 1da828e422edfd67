using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Utilities.Dating
{
	/// <summary>
	///  Structure to store a Day of a month
	/// </summary>
	[JsonObject(MemberSerialization.Fields)]
	[JsonConverter(typeof(DayJsonConverter))]
	public readonly struct Day : IEquatable<Day>, IComparable, IFormattable, IComparable<Day>
	{
		/// <summary>
		///  Value of the day.
		/// </summary>
		[JsonProperty] public int Value { get; }

		/// <summary>
		///  Create a new day with specified day
		/// </summary>
		public Day(int day)
		{
			// No range check is made, so any int is stored, including 0 and negatives. Callers
			// must validate a day of the month themselves.
			Value = day;
		}

		/// <summary>
		///  Create a new day with specified day
		/// </summary>
		public Day(Day day)
		{
			Value = day.Value;
		}

		/// <summary>
		///  Returns a string representation of this day
		/// </summary>
		/// <returns>Return 23 if 23 was passed</returns>
		public override string ToString() => Value.ToString("00",CultureInfo.CurrentCulture);

		public string ToString(IFormatProvider formatProvider) => Value.ToString("00",formatProvider);
		
		/// <summary>
		/// Each 'd' in the format becomes a digit placeholder, so "dd" formats 7 as "07" and "d"
		/// formats it as "7". An empty or blank format falls back to two digits.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (string.IsNullOrWhiteSpace(format))
				format = "00";
			format = format.Replace('d', '0');

			return Value.ToString(format, formatProvider);
		}
		
		public override bool Equals(object? obj) => obj is Day day && Equals(day);

		public bool Equals(Day other) => other.Value == Value;

		public override int GetHashCode() => Value.GetHashCode();

		/// <summary>
		/// Zero is also the value TryParse leaves in its out parameter when parsing fails.
		/// </summary>
		public static readonly Day Zero = new(0);

		public static bool operator ==(Day x, Day y) => x.Equals(y);

		public static bool operator !=(Day x, Day y) => ! x.Equals(y);

		public static bool operator <(Day x, Day y) => x.CompareTo(y) < 0;

		public static bool operator >(Day x, Day y) => x.CompareTo(y) > 0;

		public static bool operator <=(Day x, Day y) => x.CompareTo(y) <= 0;

		public static bool operator >=(Day x, Day y) => x.CompareTo(y) >= 0;

		public int CompareTo(object obj)
		{
			if (null == obj)
			{
				throw new ArgumentNullException(nameof(obj));
			}

			if (obj is Day day)
				return CompareTo(day);
			throw new ArgumentException(obj.GetType().Name + " cannot be compared with " + GetType().Name);
		}

		/// <summary>
		/// Ordering is purely numeric on Value, so it is consistent with the int conversion and
		/// with Equals.
		/// </summary>
		public int CompareTo(Day other) => Value.CompareTo(other.Value);
  

		/// <summary>
		///  Convert string into a day
		/// </summary>
		public static Day Parse(string text, IFormatProvider formatProvider) => new(int.Parse(text, formatProvider));

		/// <summary>
		///  Try to convert a string into a day
		/// </summary>
		public static bool TryParse(string text, out Day value, IFormatProvider formatProvider)
		{
			// The out value is set first so that it holds Zero whenever false is returned.
			value = Zero;
			if (int.TryParse(text, NumberStyles.Integer, formatProvider, out int day))
			{
				value = new Day(day);
				return true;
			}

			return false;
		}

		/// <summary>
		///  Implicite cast of Day into an integer
		/// </summary>
		public static implicit operator int(Day day) => day.Value;
		
		/// <summary>
		///  Cast of an integer a day
		/// </summary>
		public static explicit operator Day(int day)
		{
			return new Day(day);
		}



	}
}
