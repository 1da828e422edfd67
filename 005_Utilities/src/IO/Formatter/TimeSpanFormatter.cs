/*
 * Formats TimeSpan values through custom hour, minute, second, day, millisecond and fraction
 * tokens. Other values fall back to their own formatting. GetFormat hands this object back for
 * ICustomFormatter, so .NET composite formatting such as string.Format(formatter, "{0:hh:mm}",
 * span) routes each argument to Format.
 */
using System;
using System.Globalization;

namespace Utilities.IO.Formatter
{
	public class TimeSpanFormatter : IFormatProvider, ICustomFormatter
	{
		public TimeSpanFormatter(CultureInfo cultureInfo)
		{
			CultureInfo = cultureInfo;
		}

		public TimeSpanFormatter()
		{
			CultureInfo = CultureInfo.CurrentCulture;
		}

		public CultureInfo CultureInfo { get; set; }

		/// <summary>
		/// Answers ICustomFormatter with itself and delegates every other request to CultureInfo,
		/// returning null when CultureInfo is null.
		/// </summary>
		public object GetFormat(System.Type formatType)
		{
			if (formatType == typeof(ICustomFormatter))
				return this;
			return CultureInfo?.GetFormat(formatType);
		}

		/// <summary>
		/// Non-TimeSpan values use the current culture, not the provider chosen in Format.
		/// </summary>
		private static string HandleOtherFormats(string format, object arg) => arg switch
		{
			IFormattable formattable => formattable.ToString(format, CultureInfo.CurrentCulture),
			_ => arg?.ToString() ?? string.Empty
		};

		public string Format(string format, object arg) => Format(format, arg, null);

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			// fall back to current culture if needed
			formatProvider ??= CultureInfo ?? CultureInfo.CurrentCulture;

			if (arg is TimeSpan span)
			{
				// use 'G' (general) as the default format
				if (string.IsNullOrWhiteSpace(format))
					format = "G";

				// "G" and blank formats become total hours, minutes and seconds. For example, 1
				// day 2:03:04 gives "26:03:04" because days are folded into the hours.
				if (format == "G")
					format = @"HH:mm:ss";

				// Tokens are replaced longest first, so "HHHH" is consumed before "HH" or "H" can
				// match inside it. Capital H is truncated TotalHours, while lower h and d are the
				// Hours and Days components.
				var output = format
					.Replace(@"HHHH", Math.Truncate(span.TotalHours).ToString("0000", formatProvider))
					.Replace(@"HHH", Math.Truncate(span.TotalHours).ToString("000", formatProvider))
					.Replace(@"HH", Math.Truncate(span.TotalHours).ToString("00", formatProvider))
					.Replace(@"H", Math.Truncate(span.TotalHours).ToString(formatProvider))
					.Replace(@"hh", span.Hours.ToString("00", formatProvider))
					.Replace(@"h", span.Hours.ToString(formatProvider))
					.Replace(@"mm", span.Minutes.ToString("00", formatProvider))
					.Replace(@"ss", span.Seconds.ToString("00", formatProvider))
					.Replace(@"dddd", span.Days.ToString("0000", formatProvider))
					.Replace(@"ddd", span.Days.ToString("000", formatProvider))
					.Replace(@"dd", span.Days.ToString("00", formatProvider))
					.Replace(@"d", span.Days.ToString(formatProvider))
					.Replace(@"ms", span.Milliseconds.ToString("000", formatProvider));

				// Ticks left below one second, from 0 to 9,999,999.
				var fractions = span.Ticks % TimeSpan.TicksPerSecond;
				// The separator comes from the CultureInfo property even when a different
				// formatProvider was passed in.
				var fractionsSep = (CultureInfo ?? CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator;
				// ".ff" trims trailing zeros and vanishes when there is no fraction; for example,
				// 1.25 s gives ".25" with an invariant separator. ".FF" always writes seven
				// digits, such as ".2500000".
				return output
					.Replace(".ff",
						fractions == 0
						? ""
						: fractionsSep + fractions.ToString("0000000", formatProvider).TrimEnd('0'))
					.Replace(".FF", fractionsSep + (span.Ticks % TimeSpan.TicksPerSecond).ToString("0000000", formatProvider));
			}

			try
			{
				return HandleOtherFormats(format, arg);
			}
			catch (FormatException e)
			{
				// Wraps the failure so the message names the rejected format, keeping the original
				// as the inner exception.
				throw new FormatException(string.Format(CultureInfo.InvariantCulture, "the format of '{0}' is invalid.", format), e);
			}
		}

		public static TimeSpanFormatter InvariantCultureFormatter { get; } = new(CultureInfo.InvariantCulture);
		/// <summary>
		/// The current culture is captured once, when the type initializes, and later culture
		/// changes do not reach it.
		/// </summary>
		public static TimeSpanFormatter CurrentCultureFormatter { get; } = new(CultureInfo.CurrentCulture);
	}
}
