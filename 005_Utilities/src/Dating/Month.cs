using System;
using System.Collections.Immutable;
using System.Globalization;
using Newtonsoft.Json;
using Utilities.Collections;
using Utilities.Optional;

namespace Utilities.Dating
{
	/// <summary>
	///     Struct to store Month information
	/// </summary>
	[JsonObject(MemberSerialization.Fields)]
	[JsonConverter(typeof(MonthJsonConverter))]
	public readonly struct Month : IEquatable<Month>, IComparable, IFormattable, IComparable<Month>
	{
		/// <summary>
		/// Zero is what TryParse returns on failure. It is not a calendar month.
		/// </summary>
		public static readonly Month Zero = new(0);

		public static Month January { get; } = new(1);

		public static Month February { get; } = new(2);

		public static Month March { get; } = new(3);

		public static Month April { get; } = new(4);

		public static Month May { get; } = new(5);

		public static Month June { get; } = new(6);

		public static Month July { get; } = new(7);

		public static Month August { get; } = new(8);

		public static Month September { get; } = new(9);

		public static Month October { get; } = new(10);

		public static Month November { get; } = new(11);

		public static Month December { get; } = new(12);

		/// <summary>
		/// 13 and 14 are the settlement periods after December. Comparison is numeric, so they sort
		/// after December.
		/// </summary>
		public static Month Settlement { get; } = new(13);

		public static Month AdditionalSettlement { get; } = new(14);

		/// <summary>
		/// Calendar months are 1 to 12 and settlement months are 13 to 14. The ranges and the lists
		/// must stay in step with these values.
		/// </summary>
		public static Range<Month> CalenderMonthsRange { get; } = Range.Create(January, December);

		public static IImmutableList<Month> CalenderMonths { get; } = ImmutableArray.Create(January, February, March, April, May, June, July, August, September, October, November, December);

		public static Range<Month> SettlementMonthsRange { get; } = Range.Create(Settlement, AdditionalSettlement);

		public static IImmutableList<Month> SettlementMonths { get; } = ImmutableArray.Create(Settlement, AdditionalSettlement);

		/// <summary>
		///  Numeric Value of the Month.
		/// </summary>
		[JsonProperty]
		public int Value { get; }

		/// <summary>
		///  Short name of the month.
		/// </summary>
		public string ShortName =>
			DateTimeUtils.ShortMonthNames.TryGetValue(Value, out string shortName)
				? shortName
				: Value.ToString("00");

		/// <summary>
		///  Long name of the month.
		/// </summary>
		public string LongName =>
			DateTimeUtils.LongMonthNames.TryGetValue(Value, out string longName)
				? longName
				: Value.ToString("00");

		/// <summary>
		///  Initializes a new instance of <see cref="Month" /> structure
		/// </summary>
		/// <param name="month">value to initialize the <see cref="Month" /> with</param>
		public Month(int month)
		{
			// No range check is made. Values outside 1 to 14 are stored as they are, and ShortName
			// or LongName then show them as two digits.
			Value = month;
		}

		/// <summary>
		///  Initializes a new instance of <see cref="Month" /> structure
		/// </summary>
		/// <param name="month">value to initialize the <see cref="Month" /> with</param>
		public Month(Month month)
		{
			Value = month.Value;
		}


		/// <summary>
		///  Converts the value of the <see cref="Month" /> object to its equivalent string representation.
		/// </summary>
		/// <returns>The string representation</returns>
		public override string ToString() => Value.ToString("00",CultureInfo.CurrentCulture);

		/// <inheritdoc />
		public string ToString(IFormatProvider formatProvider) => Value.ToString("00",formatProvider);
		
		/// <inheritdoc />
		public string ToString(string format, IFormatProvider formatProvider)
		{
			// A blank format gives two digits, e.g. 3 as "03". "MMMM" and "MMM" return the name
			// from DateTimeUtils when one exists for Value; otherwise they also fall back to two
			// digits.
			if (string.IsNullOrWhiteSpace(format))
			{
				format = "00";
			}
			else if (format == "MMMM")
			{
				if (DateTimeUtils.LongMonthNames.TryGetValue(Value, out string name))
					return name;
				
				format = "00";
			}
			else if (format == "MMM")
			{
				if (DateTimeUtils.ShortMonthNames.TryGetValue(Value, out string name))
					return name;
				
				format = "00";
			}
			
			// Any remaining 'M' becomes a digit placeholder, so "MM" formats 3 as "03" and "M"
			// formats it as "3".
			format = format.Replace('M', '0');

			return Value.ToString(format, formatProvider);
		}

		/// <inheritdoc />
		public override bool Equals(object? obj) => obj is Month month && Equals(month);

		/// <inheritdoc />
		public bool Equals(Month other) => other.Value == Value;

		/// <inheritdoc />
		public override int GetHashCode() => Value.GetHashCode();

		/// <summary>
		///  Compares two <see cref="Month" /> for equality
		/// </summary>
		public static bool operator ==(Month x, Month y) => x.Equals(y);

		/// <summary>
		///  Compares two <see cref="Month" /> for unequality
		/// </summary>
		public static bool operator !=(Month x, Month y) => ! x.Equals(y);

		public static bool operator <(Month x, Month y) => x.CompareTo(y) < 0;

		public static bool operator >(Month x, Month y) => x.CompareTo(y) > 0;

		public static bool operator <=(Month x, Month y) => x.CompareTo(y) <= 0;

		public static bool operator >=(Month x, Month y) => x.CompareTo(y) >= 0;

		/// <inheritdoc />
		public int CompareTo(object obj)
		{
			if (null == obj)
			{
				throw new ArgumentNullException(nameof(obj));
			}

			if (obj is Month month)
				return CompareTo(month);
			// Only a Month can be compared. Any other type throws instead of returning an order.
			throw new ArgumentException(obj.GetType().Name + " cannot be compared with " + GetType().Name);
		}

		/// <inheritdoc />
		public int CompareTo(Month other) => Value.CompareTo(other.Value);

		/// <summary>
		///  Convert string into a month
		/// </summary>
		public static Month Parse(string text, IFormatProvider formatProvider) => DateTimeUtils.ShortMonthNames
			.FirstOrNone(i => i.Value.Equals(text, StringComparison.OrdinalIgnoreCase))
			.MapAndReduce(shortName => new Month(shortName.Key), () => DateTimeUtils.LongMonthNames
			.FirstOrNone(i => i.Value.Equals(text, StringComparison.OrdinalIgnoreCase))
			.MapAndReduce(longName => new Month(longName.Key), () => new Month(int.Parse(text, formatProvider))));



		/// <summary>
		///  Try to convert a string into a month
		/// </summary>
		public static bool TryParse(string text, out Month value, IFormatProvider formatProvider)
		{
			(bool Success, Month Value) result = DateTimeUtils.ShortMonthNames
				.FirstOrNone(i => i.Value.Equals(text, StringComparison.OrdinalIgnoreCase))
				.MapAndReduce(shortName => (true, new Month(shortName.Key)), () => DateTimeUtils.LongMonthNames
					.FirstOrNone(i => i.Value.Equals(text, StringComparison.OrdinalIgnoreCase))
					.MapAndReduce(longName => (true, new Month(longName.Key)), () => int
						.TryParse(text, NumberStyles.Integer, formatProvider, out var month)
						? (true, new Month(month))
						: (false, Zero)));

			// Parse and TryParse try the short names first, then the long names, both
			// case-insensitive ordinal, and only then an integer. So a name always wins over a
			// number.
			value = result.Value;
			return result.Success;
		}

		/// <summary>
		///  Implicite cast of Month into an integer
		/// </summary>
		public static implicit operator int(Month month) => month.Value;

		/// <summary>
		///  Cast of an integer a month
		/// </summary>
		public static explicit operator Month(int month)
		{
			return new(month);
		}



	}
}
