// Stands in for System.TimeOnly of the package Portable.System.DateTimeOnly (not served for net48):
// a time of day, kept as ticks since midnight.
namespace System
{
   [Serializable]
   public readonly struct TimeOnly : IComparable, IComparable<TimeOnly>, IEquatable<TimeOnly>, IFormattable
   {
      private readonly long mTicks;

      public TimeOnly(long ticks)
      {
         if ((ulong)ticks >= TimeSpan.TicksPerDay)
            throw new ArgumentOutOfRangeException(nameof(ticks));
         mTicks = ticks;
      }

      /// <summary>
      /// TimeSpan carries over, so (10, 75) gives 11:15 here, while System.TimeOnly throws
      /// ArgumentOutOfRangeException for minutes or seconds above 59.
      /// </summary>
      public TimeOnly(int hour, int minute, int second = 0) : this(new TimeSpan(hour, minute, second).Ticks)
      {
      }

      public static TimeOnly MinValue => new(0);

      public static TimeOnly MaxValue => new(TimeSpan.TicksPerDay - 1);

      public long Ticks => mTicks;

      public int Hour => ToTimeSpan().Hours;

      public int Minute => ToTimeSpan().Minutes;

      public int Second => ToTimeSpan().Seconds;

      public static TimeOnly FromDateTime(DateTime dateTime) => new(dateTime.TimeOfDay.Ticks);

      public static TimeOnly FromTimeSpan(TimeSpan timeSpan) => new(timeSpan.Ticks);

      public TimeSpan ToTimeSpan() => new(mTicks);

      public override string ToString() => ToString("t", null);

      /// <summary>
      /// Date formats like "d" give a date in year 1 here, while System.TimeOnly throws
      /// FormatException for them.
      /// </summary>
      public string ToString(string format, IFormatProvider provider) => new DateTime(mTicks).ToString(string.IsNullOrEmpty(format) ? "t" : format, provider);

      public int CompareTo(TimeOnly value) => mTicks.CompareTo(value.mTicks);

      public int CompareTo(object value) => value switch
      {
         null => 1,
         TimeOnly t => CompareTo(t),
         _ => throw new ArgumentException("Object must be of type TimeOnly.", nameof(value))
      };

      public bool Equals(TimeOnly value) => mTicks == value.mTicks;

      public override bool Equals(object value) => value is TimeOnly t && Equals(t);

      public override int GetHashCode() => mTicks.GetHashCode();

      public static bool operator ==(TimeOnly left, TimeOnly right) => left.mTicks == right.mTicks;
      public static bool operator !=(TimeOnly left, TimeOnly right) => left.mTicks != right.mTicks;
      public static bool operator <(TimeOnly left, TimeOnly right) => left.mTicks < right.mTicks;
      public static bool operator >(TimeOnly left, TimeOnly right) => left.mTicks > right.mTicks;
   }
}
