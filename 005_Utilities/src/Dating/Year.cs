/*
 * Immutable year value that wraps a single int. Equality, ordering, formatting, parsing and the
 * int conversions are all based on that int. Every constructor stores a year number, and a missing
 * nullable date gives 0, the same as Zero. Json.NET serialization goes through YearJsonConverter,
 * which the attribute names.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Utilities.Dating
{
    [JsonObject(MemberSerialization.OptIn)]
    [JsonConverter(typeof(YearJsonConverter))]
    public readonly struct Year : IEquatable<Year>, IComparable, IFormattable, IComparable<Year>
    {
        /// <summary>
        /// 0 also serves as the empty value: the nullable constructors and a failed TryParse both
        /// produce it.
        /// </summary>
        public static readonly Year Zero = new Year(0);

        [JsonProperty]
        public int Value {
            get;
        }

        public Year(int year)
        {
            this.Value = year;
        }

        public Year(Year year)
        {
            this.Value = year.Value;
        }

        public Year(DateTime dateTime)
        {
            this.Value = dateTime.Year;
        }

        public Year(DateTime? dateTime)
        {
            if (dateTime.HasValue) {
                this.Value = dateTime.Value.Year;
            } else {
                this.Value = 0;
            }
        }

        public Year(DateOnly dateOnly)
        {
            this.Value = dateOnly.Year;
        }

        public Year(DateOnly? dateOnly)
        {
            if (dateOnly.HasValue) {
                this.Value = dateOnly.Value.Year;
            } else {
                this.Value = 0;
            }
        }

        /// <summary>
        /// Pads to four digits using the current culture. 987 gives "0987", and five-digit years
        /// print in full.
        /// </summary>
        public override string ToString()
        {
            return Value.ToString("0000", CultureInfo.CurrentCulture);
        }

        public string ToString(IFormatProvider formatProvider)
        {
            return Value.ToString("0000", formatProvider);
        }

        /// <summary>
        /// A blank format falls back to "0000". Each 'y' becomes the digit placeholder '0', so
        /// "yyyy" gives "0000" and "yy" gives "00". A numeric format only sets a minimum width, so
        /// 2024 with "yy" still prints "2024". Any other characters pass through as part of a
        /// custom numeric format.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrWhiteSpace(format)) {
                format = "0000";
            }
            format = format.Replace('y', '0');
            return Value.ToString(format, formatProvider);
        }

        public override bool Equals(object obj)
        {
            // Only a boxed Year can be equal; an int holding the same number is not.
            if (obj is Year other) {
                return Equals(other);
            }
            return false;
        }

        public bool Equals(Year other)
        {
            return other.Value == this.Value;
        }

        /// <summary>
        /// Consistent with Equals, since both use Value alone.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }

        public static bool operator ==(Year x, Year y)
        {
            return x.Equals(y);
        }

        public static bool operator !=(Year x, Year y)
        {
            return !x.Equals(y);
        }

        public static bool operator <(Year x, Year y)
        {
            return x.CompareTo(y) < 0;
        }

        public static bool operator >(Year x, Year y)
        {
            return x.CompareTo(y) > 0;
        }

        public static bool operator <=(Year x, Year y)
        {
            return x.CompareTo(y) <= 0;
        }

        public static bool operator >=(Year x, Year y)
        {
            return x.CompareTo(y) >= 0;
        }

        /// <summary>
        /// Unlike Equals, this throws for null and for non-Year arguments instead of returning a
        /// result.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) {
                throw new ArgumentNullException(nameof(obj));
            }
            if (obj is Year year) {
                return CompareTo(year);
            }
            throw new ArgumentException(obj.GetType().Name + " cannot be compared with " + GetType().Name);
        }

        public int CompareTo(Year other)
        {
            return this.Value.CompareTo(other.Value);
        }

        public static Year Parse(string text, IFormatProvider formatProvider)
        {
            // int.Parse uses the integer number style. A leading sign and surrounding white space
            // are allowed. Other text throws FormatException, and out-of-range numbers throw
            // OverflowException.
            return new Year(int.Parse(text, formatProvider));
        }

        public static bool TryParse(string text, out Year value, IFormatProvider formatProvider)
        {
            // On failure the out value is Zero, which only the return value tells apart from a
            // parsed "0".
            if (int.TryParse(text, NumberStyles.Integer, formatProvider, out int y)) {
                value = new Year(y);
                return true;
            }
            value = Zero;
            return false;
        }

        /// <summary>
        /// Implicit, because every Year is an int. The reverse direction is explicit, although it
        /// never fails either.
        /// </summary>
        public static implicit operator int(Year year)
        {
            return year.Value;
        }

        public static explicit operator Year(int year)
        {
            return new Year(year);
        }
    }
}
