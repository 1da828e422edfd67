/*
 * TypeConverter for YearMonthDay. Strings go through YearMonthDay.Parse and come out in the
 * "dd.MM.yyyy" pattern. Integers are read and written as year * 10000 + month * 100 + day.
 * DateTime converts in both directions.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Utilities.Dating
{
    public class YearMonthDayConverter : TypeConverter
    {
        private const string DefaultFormat = "dd.MM.yyyy";
        private readonly Type[] compatibleTypes = new Type[] { typeof(string), typeof(int), typeof(long), typeof(uint), typeof(ulong), typeof(DateTime) };

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // True only for the listed types. ConvertFrom also returns a YearMonthDay value
            // unchanged, but this method does not report that type.
            return !(Array.IndexOf(this.compatibleTypes, sourceType) == -1);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return !(Array.IndexOf(this.compatibleTypes, destinationType) == -1);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null) {
                // null maps to YearMonthDay.Empty.
                return YearMonthDay.Empty;
            }
            if (value is string str) {
                return YearMonthDay.Parse(str, culture);
            }
            if (value is int || value is uint || value is long || value is ulong) {
                int refDate = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                // Example: 20240315 splits into 20240315 / 10000 = 2024, (20240315 / 100) % 100 =
                // 3 and 20240315 % 100 = 15. A value above int.MaxValue throws OverflowException
                // in Convert.ToInt32.
                return new YearMonthDay(refDate / 10000, (refDate / 100) % 100, refDate % 100);
            }
            if (value is DateTime dateTime) {
                return new YearMonthDay(dateTime);
            }
            if (value is YearMonthDay) {
                return value;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // value must be a boxed YearMonthDay; any other type makes this cast throw.
            YearMonthDay yearMonthDay = (YearMonthDay)value;
            if (destinationType == typeof(YearMonthDay)) {
                return yearMonthDay;
            }
            if (destinationType == typeof(string)) {
                return yearMonthDay.ToString(YearMonthDayConverter.DefaultFormat, culture);
            }
            if (destinationType == typeof(int) || destinationType == typeof(uint) || destinationType == typeof(long) || destinationType == typeof(ulong)) {
                // Example: 15 March 2024 gives 2024 * 10000 + 3 * 100 + 15 = 20240315, returned as
                // the requested type.
                return Convert.ChangeType(yearMonthDay.Year * 10000 + yearMonthDay.Month * 100 + yearMonthDay.Day, destinationType, CultureInfo.InvariantCulture);
            }
            if (destinationType == typeof(DateTime)) {
                // The DateTime constructor throws ArgumentOutOfRangeException when the three
                // fields do not form a real date, such as day 30 in February. The result's time of
                // day is midnight.
                return new DateTime(yearMonthDay.Year, yearMonthDay.Month, yearMonthDay.Day);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return base.IsValid(context, value);
        }
    }
}
