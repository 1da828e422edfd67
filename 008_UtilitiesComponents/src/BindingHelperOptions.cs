/*
 * Shares ready-made BindingHelperOptions instances, one per value type and empty-input rule. Each
 * is built once as a static get-only property, so every caller of a preset gets the same object.
 * Each preset pairs AllowEmpty with the value that stands for empty text. Number and date presets
 * also take their display and edit formats from the three constants. The nested DateOnly,
 * NullableDateOnly and OptionalDateOnly classes group presets by value type, each with a Required
 * and an Optional variant.
 */
using System;
using Utilities.Booking;
using Utilities.Numerics;
using Utilities.Optional;

namespace Utilities.Components
{
    /// <summary>
    /// The default options the BindingHelper factories fall back to: Required* reject empty input,
    /// Optional* map it to the empty value (null, None or the type's default).
    /// </summary>
    public static class BindingHelperOptions
    {
        /// <summary>
        /// "d" is the culture's short date pattern, so date presets show and edit the date without
        /// a time.
        /// </summary>
        private const string DateFormat = "d";
        /// <summary>
        /// Display format with group separators and exactly two decimals, e.g. 1234.5 shows as
        /// 1,234.50 under the invariant culture.
        /// </summary>
        private const string NumberDisplayFormat = "N2";
        /// <summary>
        /// Edit format without group separators and with at most two decimals and no trailing
        /// zeros, e.g. 1234.5 edits as 1234.5 and 3.00 as 3.
        /// </summary>
        private const string NumberEditFormat = "0.##";

        public static BindingHelperOptions<string> OptionalString { get; } = new(true, string.Empty);

        public static BindingHelperOptions<int> RequiredInteger { get; } = new(false, 0);

        public static BindingHelperOptions<int?> OptionalNullableInteger { get; } = new(true, null);

        public static BindingHelperOptions<decimal> RequiredDecimal { get; } = new(false, 0m) { DisplayFormat = NumberDisplayFormat, EditFormat = NumberEditFormat };

        public static BindingHelperOptions<decimal?> OptionalNullableDecimal { get; } = new(true, null) { DisplayFormat = NumberDisplayFormat, EditFormat = NumberEditFormat };

        /// <summary>
        /// Percentages use the edit format for display too, so they never show group separators or
        /// trailing zeros. The ! only silences the nullable warning on default.
        /// </summary>
        public static BindingHelperOptions<Percentage> RequiredPercentage { get; } = new(false, default!) { DisplayFormat = NumberEditFormat, EditFormat = NumberEditFormat };

        public static BindingHelperOptions<DateTime> RequiredDate { get; } = new(false, default) { DisplayFormat = DateFormat, EditFormat = DateFormat };

        public static BindingHelperOptions<DateTime?> OptionalNullableDate { get; } = new(true, null) { DisplayFormat = DateFormat, EditFormat = DateFormat };

        /// <summary>
        /// "g" adds the short time (hours and minutes) to the date, unlike the date-only presets
        /// above.
        /// </summary>
        public static BindingHelperOptions<DateTime?> OptionalNullableDateTime { get; } = new(true, null) { DisplayFormat = "g", EditFormat = "g" };

        /// <summary>
        /// Empty input becomes TimeSpan.Zero, the same value as an entered zero.
        /// </summary>
        public static BindingHelperOptions<TimeSpan> OptionalTimeSpan { get; } = new(true, TimeSpan.Zero);

        public static BindingHelperOptions<TimeSpan?> OptionalNullableTimeSpan { get; } = new(true, null);

        /// <summary>
        /// default(YearMonth) is year 0 and month 0, which equals YearMonth.MinValue and not
        /// YearMonth.Empty (-1, -1).
        /// </summary>
        public static BindingHelperOptions<YearMonth> RequiredYearMonth { get; } = new(false, default);

        public static BindingHelperOptions<YearMonth?> OptionalNullableYearMonth { get; } = new(true, null);

        public static BindingHelperOptions<AmountOfMoney> RequiredAmountOfMoney { get; } = new(false, default!) { DisplayFormat = NumberDisplayFormat, EditFormat = NumberEditFormat };

        /// <summary>
        /// For Option types, None.Value is what empty input maps to.
        /// </summary>
        public static BindingHelperOptions<Option<AmountOfMoney>> OptionalAmountOfMoney { get; } = new(true, None.Value) { DisplayFormat = NumberDisplayFormat, EditFormat = NumberEditFormat };

        public static BindingHelperOptions<GrossAmountOfMoney> RequiredGrossAmountOfMoney { get; } = new(false, default!) { DisplayFormat = NumberDisplayFormat, EditFormat = NumberEditFormat };

        public static BindingHelperOptions<Option<GrossAmountOfMoney>> OptionalGrossAmountOfMoney { get; } = new(true, None.Value) { DisplayFormat = NumberDisplayFormat, EditFormat = NumberEditFormat };

        public static class DateOnly
        {
            public static BindingHelperOptions<System.DateOnly> Required { get; } = new(false, default) { DisplayFormat = DateFormat, EditFormat = DateFormat };
            /// <summary>
            /// default(DateOnly) is 0001-01-01, so optional empty input maps to that date.
            /// </summary>
            public static BindingHelperOptions<System.DateOnly> Optional { get; } = new(true, default) { DisplayFormat = DateFormat, EditFormat = DateFormat };
        }

        public static class NullableDateOnly
        {
            public static BindingHelperOptions<System.DateOnly?> Required { get; } = new(false, null) { DisplayFormat = DateFormat, EditFormat = DateFormat };
            public static BindingHelperOptions<System.DateOnly?> Optional { get; } = new(true, null) { DisplayFormat = DateFormat, EditFormat = DateFormat };
        }

        public static class OptionalDateOnly
        {
            /// <summary>
            /// The two variants differ only in AllowEmpty; both use None.Value as the empty value.
            /// </summary>
            public static BindingHelperOptions<Option<System.DateOnly>> Required { get; } = new(false, None.Value) { DisplayFormat = DateFormat, EditFormat = DateFormat };
            public static BindingHelperOptions<Option<System.DateOnly>> Optional { get; } = new(true, None.Value) { DisplayFormat = DateFormat, EditFormat = DateFormat };
        }
    }
}
