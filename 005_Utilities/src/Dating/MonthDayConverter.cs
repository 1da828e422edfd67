/*
 * TypeConverter for MonthDay, a day of the year without a year. It reads strings through
 * MonthDay.Parse, integers encoded as month * 100 + day, and DateTime and YearMonthDay values. It
 * writes strings in the "dd.MM." pattern and integers in the same month * 100 + day encoding.
 * DateTime is accepted as a source but refused as a destination, because a MonthDay carries no
 * year.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Utilities.Dating
{
    public class MonthDayConverter : TypeConverter
    {
        private const string DefaultFormat = "dd.MM.";
        private readonly Type[] compatibleTypes = new Type[] { typeof(string), typeof(int), typeof(long), typeof(uint), typeof(ulong), typeof(DateTime) };

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // True only for the listed types. ConvertFrom also converts MonthDay and YearMonthDay
            // values, but this method does not report them.
            return !(Array.IndexOf(this.compatibleTypes, sourceType) == -1);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // DateTime is in compatibleTypes only for the source direction, since a MonthDay has
            // no year to build one from.
            if (destinationType == typeof(DateTime)) {
                return false;
            }
            return !(Array.IndexOf(this.compatibleTypes, destinationType) == -1);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // null maps to MonthDay.Empty.
            if (value == null) {
                return MonthDay.Empty;
            }
            if (value is string str) {
                return MonthDay.Parse(str, culture);
            }
            if (value is int || value is uint || value is long || value is ulong) {
                // Example: 1231 gives month 12 and day 31, and 101 gives month 1 and day 1. A long
                // or ulong above int.MaxValue throws OverflowException here.
                int refDate = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                return new MonthDay(refDate / 100, refDate % 100);
            }
            if (value is DateTime dateTime) {
                return new MonthDay(dateTime);
            }
            if (value is YearMonthDay yearMonthDay) {
                return new MonthDay(yearMonthDay);
            }
            if (value is MonthDay monthDay) {
                return monthDay;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // value must be a boxed MonthDay; any other type makes this cast throw.
            MonthDay monthDay = (MonthDay)value;
            if (destinationType == typeof(MonthDay)) {
                return monthDay;
            }
            if (destinationType == typeof(string)) {
                return monthDay.ToString(MonthDayConverter.DefaultFormat, culture);
            }
            if (destinationType == typeof(int) || destinationType == typeof(uint) || destinationType == typeof(long) || destinationType == typeof(ulong)) {
                // Returns the requested integer type: 31 December gives 1231.
                return Convert.ChangeType(monthDay.Month * 100 + monthDay.Day, destinationType, CultureInfo.InvariantCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            // Adds nothing to the base class check.
            return base.IsValid(context, value);
        }
    }
}
