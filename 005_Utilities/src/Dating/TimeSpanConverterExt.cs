/*
 * TypeConverter for TimeSpan that treats integers as tick counts and treats strings as text
 * handled by TimeSpanUtils, with an optional Format. It can also produce an InstanceDescriptor
 * that rebuilds the value through the TimeSpan(long ticks) constructor, which designer code
 * serialization uses.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Utilities.Dating
{
    public class TimeSpanConverterExt : TypeConverter
    {
        private readonly Type[] compatibleTypes = new Type[] { typeof(string), typeof(int), typeof(long), typeof(uint), typeof(ulong) };
        /// <summary>
        /// Passed unchanged to TimeSpanUtils.Format when converting to string. The parameterless
        /// constructor leaves it null.
        /// </summary>
        public string Format {
            get;
            set;
        }

        public TimeSpanConverterExt() : this((string)null)
        {
        }

        public TimeSpanConverterExt(string format)
        {
            this.Format = format;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return !(Array.IndexOf(this.compatibleTypes, sourceType) == -1);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor is accepted as a destination even though it is not in
            // compatibleTypes.
            if (destinationType == typeof(InstanceDescriptor)) {
                return true;
            }
            return !(Array.IndexOf(this.compatibleTypes, destinationType) == -1);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is int || value is uint || value is long || value is ulong) {
                // Integers are ticks, so 10,000,000 gives one second. A ulong above long.MaxValue
                // throws OverflowException.
                return new TimeSpan(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (value is string str) {
                // TimeSpanUtils.Parse does the parsing, with the caller's culture; Format is not
                // used when reading.
                return TimeSpanUtils.Parse(str, culture);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value == null) {
                return null;
            }
            // Any non-null value must be a boxed TimeSpan, or this cast throws.
            TimeSpan timeSpan = (TimeSpan)value;
            if (destinationType == typeof(string)) {
                return TimeSpanUtils.Format(timeSpan, this.Format, culture);
            }
            if (destinationType == typeof(int) || destinationType == typeof(uint) || destinationType == typeof(long) || destinationType == typeof(ulong)) {
                // Returns a long for every integer destination, whichever integer type was asked
                // for.
                return timeSpan.Ticks;
            }
            if (destinationType == typeof(InstanceDescriptor)) {
                return CreateInstanceDescriptor(timeSpan);
            }

            // Returns null only if the TimeSpan(long) constructor lookup finds nothing.
            static InstanceDescriptor? CreateInstanceDescriptor(TimeSpan ts)
            {
                ConstructorInfo ci = typeof(TimeSpan).GetConstructor(new[] { typeof(long) });
                object[] args = new object[] { ts.Ticks };
                if (ci != null) {
                    return new InstanceDescriptor(ci, args);
                }
                return null;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return base.IsValid(context, value);
        }
    }
}
