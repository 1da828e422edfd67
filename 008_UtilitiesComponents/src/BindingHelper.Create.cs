/*
 * Builds `BindingHelper<TValue>` objects that link a WinForms control property to a typed data
 * property, and provides the parse and format functions they use to convert text to values and
 * back. Each value type has two creators. One takes a data-property lambda and calls the
 * `BindingHelper<TValue>` constructor directly. The other takes only the control lambda and goes
 * through `CreateImpl`, which resolves the bound component and property name from that expression.
 * In every creator the constructor runs first, then `CustomParser` (and for some types
 * `CustomFormatter`) is assigned, and the optional initialize callback runs last, except in the
 * control-only `TimeSpan` creators, which assign the formatter after the callback. Parsers read
 * the current culture at the moment they are called, turn empty input into null or `None` for the
 * nullable and `Option` variants, and mostly rethrow failures as `ArgumentException` with a
 * user-facing message.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Utilities.Booking;
using Utilities.Globalization;
using Utilities.Numerics;
using Utilities.Optional;
using Utilities.Reflection;

namespace Utilities.Components
{
    /// <summary>
    /// Non-generic static companion to `BindingHelper&lt;TValue&gt;`. It holds no fields, so each
    /// result depends only on the arguments and on `CultureInfo.CurrentCulture` at the time a
    /// parser or formatter actually runs, not at the time the helper was created.
    /// </summary>
    public static class BindingHelper
    {
        /// <summary>
        /// Shared path for a creator that has a data lambda. Within this class only the `decimal?`
        /// overload of `CreateDecimal` calls it, and it passes no initialize callback, running that
        /// callback itself afterwards.
        /// </summary>
        private static BindingHelper<TValue> CreateImpl<TValue>(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<TValue>> dataPropertyLambda, Func<string, TValue> customParser, BindingHelperOptions<TValue> options, Action<BindingHelper<TValue>>? initialize = null)
        {
            // The object initializer assigns `CustomParser` after the constructor returns, so
            // nothing inside the constructor can rely on the parser being set yet.
            var helper = new BindingHelper<TValue>(ctrlPropertyLambda, dataPropertyLambda, options) { CustomParser = customParser };
            // The callback runs after the parser is assigned, so a caller can replace
            // `CustomParser` or adjust options from inside initialize.
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Shared path for the control-only creators. The bound component and its property name are
        /// pulled out of the control expression instead of being passed in. Every public overload
        /// without a data lambda ends here, including `CreateCustom`.
        /// </summary>
        private static BindingHelper<TValue> CreateImpl<TValue>(Expression<Func<object?>> ctrlPropertyLambda, Func<string, TValue> customParser, BindingHelperOptions<TValue> options, Action<BindingHelper<TValue>>? initialize = null)
        {
            // `First()` throws `InvalidOperationException` if the expression yields no binding
            // info. Only the first info is used; any further ones are ignored.
            var ctrlBindingInfos = BindingUtils.GetBindingInfos(ctrlPropertyLambda);
            // A null result from the cast is rejected here with `InvalidOperationException`, so
            // the constructor below never receives a missing component.
            var ctrlBindingInfo = ctrlBindingInfos.First().Cast<IBindableComponent>();
            if (ctrlBindingInfo == null)
                throw new InvalidOperationException($"ctrlBindingInfo must not be null");

            // The component object must exist at creation time. A lambda whose target evaluates to
            // null fails here rather than later, when binding happens.
            var boundObject = ctrlBindingInfo.BoundObject;
            if (boundObject == null)
                throw new InvalidOperationException($"ctrlBindingInfo.BoundObject must not be null");

            // Only the bound object and the property name come from the expression. The remaining
            // constructor arguments are passed as null, `string.Empty` and 0, and options are
            // passed by name.
            var helper = new BindingHelper<TValue>(boundObject, ctrlBindingInfo.PropertyName, null, string.Empty, 0, options: options) { CustomParser = customParser };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// No `CustomParser` is assigned here, so text-to-string conversion is left to
        /// `BindingHelper&lt;string&gt;` itself. When options is null, `OptionalString` is used.
        /// </summary>
        public static BindingHelper<string> CreateString(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<string>> dataPropertyLambda, BindingHelperOptions<string>? options = null, Action<BindingHelper<string>>? initialize = null)
        {
            var helper = new BindingHelper<string>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.OptionalString);
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{string}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<string> CreateString(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<string>? options, Action<BindingHelper<string>>? initialize = null)
        {
            // The null argument lands in the `customParser` parameter of the control-only
            // `CreateImpl` overload, so the resulting helper has a null `CustomParser`, as with
            // the data-lambda `CreateString` overload.
            return CreateImpl<string>(ctrlPropertyLambda, null, options ?? BindingHelperOptions.OptionalString, initialize);
        }

        /// <summary>
        /// Non-nullable int binding. Options default to `RequiredInteger`, and text goes through
        /// `ParseInteger`, which throws on empty input rather than producing a value.
        /// </summary>
        public static BindingHelper<int> CreateInteger(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<int>> dataPropertyLambda, BindingHelperOptions<int>? options, Action<BindingHelper<int>>? initialize = null)
        {
            var helper = new BindingHelper<int>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.RequiredInteger) { CustomParser = ParseInteger };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{int}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<int> CreateInteger(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<int>? options, Action<BindingHelper<int>>? initialize = null)
        {
            // Same defaults and parser as the data-lambda overload above, but routed through
            // `CreateImpl`, so the initialize callback still runs after the parser is set.
            return CreateImpl(ctrlPropertyLambda, ParseInteger, options ?? BindingHelperOptions.RequiredInteger, initialize);
        }

        /// <summary>
        /// Nullable int binding. Options default to `OptionalNullableInteger`, and
        /// `ParseNullableInteger` turns an empty text box into null instead of an error.
        /// </summary>
        public static BindingHelper<int?> CreateInteger(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<int?>> dataPropertyLambda, BindingHelperOptions<int?>? options = null, Action<BindingHelper<int?>>? initialize = null)
        {
            var helper = new BindingHelper<int?>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.OptionalNullableInteger) { CustomParser = ParseNullableInteger };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{int?}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<int?> CreateInteger(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<int?>? options, Action<BindingHelper<int?>>? initialize = null)
        {
            return CreateImpl(ctrlPropertyLambda, ParseNullableInteger, options ?? BindingHelperOptions.OptionalNullableInteger, initialize);
        }

        /// <summary>
        /// Parses with `NumberStyles.Any` in the current culture. For example, under de-DE the text
        /// "1.234" gives 1234 because "." is the group separator. The text "1,0" gives 1, while
        /// "1,5" fails because int parsing accepts only zero fractional digits.
        /// </summary>
        public static int ParseInteger(string text)
        {
            try
            {
                // `NumberStyles.Any` allows surrounding white space, leading or trailing signs,
                // parentheses for negatives, group and decimal separators, an exponent and the
                // culture's currency symbol. So "(12)" parses to -12.
                return int.Parse(text, NumberStyles.Any, CultureInfo.CurrentCulture);
            }
            catch
            {
                // The catch has no filter, so null text, format errors and overflow beyond `Int32`
                // range all become the same `ArgumentException`. The original exception is not
                // attached as an inner exception.
                throw new ArgumentException("Sie müssen eine gültige Ganzzahl eingeben");
            }
        }

        /// <summary>
        /// Empty and null map to null, but text made only of white space is not treated as empty.
        /// It reaches `int.Parse`, fails and becomes an `ArgumentException`.
        /// </summary>
        public static int? ParseNullableInteger(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            try
            {
                return int.Parse(text, NumberStyles.Any, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw new ArgumentException("Sie müssen eine gültige Ganzzahl eingeben");
            }
        }

        /// <summary>
        /// Same parsing rules as `ParseInteger`, except that null or empty text yields an empty
        /// `Option` instead of an error.
        /// </summary>
        public static Option<int> ParseOptionalInteger(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                // `None.Value` is returned as `Option<int>`, which relies on an implicit
                // conversion defined by the `Optional` library types.
                return None.Value;
            }
            try
            {
                // The parsed int is likewise converted implicitly into a filled `Option<int>`.
                return int.Parse(text, NumberStyles.Any, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw new ArgumentException("Sie müssen eine gültige Ganzzahl eingeben");
            }
        }


        /// <summary>
        /// Non-nullable decimal binding. Options default to `RequiredDecimal` and the parser is
        /// `ParseDecimal`.
        /// </summary>
        public static BindingHelper<decimal> CreateDecimal(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<decimal>> dataPropertyLambda, BindingHelperOptions<decimal>? options, Action<BindingHelper<decimal>>? initialize = null)
        {
            var helper = new BindingHelper<decimal>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.RequiredDecimal) { CustomParser = ParseDecimal };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{decimal}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<decimal> CreateDecimal(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<decimal>? options, Action<BindingHelper<decimal>>? initialize = null)
        {
            return CreateImpl(ctrlPropertyLambda, ParseDecimal, options ?? BindingHelperOptions.RequiredDecimal, initialize);
        }

        /// <summary>
        /// Unlike its siblings, this overload builds through the data-lambda `CreateImpl` without
        /// forwarding the callback and then invokes initialize here. The order stays the same:
        /// construct, assign parser, then callback.
        /// </summary>
        public static BindingHelper<decimal?> CreateDecimal(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<decimal?>> dataPropertyLambda, BindingHelperOptions<decimal?>? options, Action<BindingHelper<decimal?>>? initialize = null)
        {
            var helper = CreateImpl(ctrlPropertyLambda, dataPropertyLambda, ParseNullableDecimal, options ?? BindingHelperOptions.OptionalNullableDecimal);
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{decimal?}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<decimal?> CreateDecimal(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<decimal?>? options, Action<BindingHelper<decimal?>>? initialize = null)
        {
            return CreateImpl(ctrlPropertyLambda, ParseNullableDecimal, options ?? BindingHelperOptions.OptionalNullableDecimal, initialize);
        }

        /// <summary>
        /// Same rules as `ParseInteger` but for decimal, so fractions are kept. Under de-DE,
        /// "1.234,5" parses to 1234.5, and with a currency symbol present it still parses because
        /// `NumberStyles.Any` allows it.
        /// </summary>
        public static decimal ParseDecimal(string text)
        {
            try
            {
                return decimal.Parse(text, NumberStyles.Any, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw new ArgumentException("Sie müssen eine gültige Zahl eingeben");
            }
        }

        /// <summary>
        /// Returns null only for null or empty text. White-space-only text goes on to
        /// `decimal.Parse` and is reported as invalid.
        /// </summary>
        public static decimal? ParseNullableDecimal(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            try
            {
                return decimal.Parse(text, NumberStyles.Any, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw new ArgumentException("Sie müssen eine gültige Zahl eingeben");
            }
        }

        /// <summary>
        /// `Option` counterpart of `ParseNullableDecimal`, with the same empty-text rule and the
        /// same wrapping of parse failures.
        /// </summary>
        public static Option<decimal> ParseOptionalDecimal(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return None.Value;
            }
            try
            {
                return decimal.Parse(text, NumberStyles.Any, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw new ArgumentException("Sie müssen eine gültige Zahl eingeben");
            }
        }


        /// <summary>
        /// Percentage binding with both a parser and a formatter. The user types and sees the
        /// percent number, for example "12,5" under de-DE, rather than a fraction. Options default
        /// to `RequiredPercentage`.
        /// </summary>
        public static BindingHelper<Percentage> CreateDecimal(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<Percentage>> dataPropertyLambda, BindingHelperOptions<Percentage>? options, Action<BindingHelper<Percentage>>? initialize = null)
        {
            var helper = new BindingHelper<Percentage>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.RequiredPercentage) { CustomParser = ParsePercentage, CustomFormatter = FormatPercentage };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{Percentage}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<Percentage> CreatePercentage(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<Percentage>? options, Action<BindingHelper<Percentage>>? initialize = null)
        {
            // The formatter is set inside the callback passed to `CreateImpl` and before the
            // caller's initialize runs, so a caller can still replace `CustomFormatter`.
            return CreateImpl(ctrlPropertyLambda, ParsePercentage, options ?? BindingHelperOptions.RequiredPercentage, helper =>
            {
                helper.CustomFormatter = FormatPercentage;
                initialize?.Invoke(helper);
            });
        }

        /// <summary>
        /// Displays the `Percent` property with the helper's format string in the current culture.
        /// If `Percent` is 12.5, format "0.0" under de-DE shows "12,5".
        /// </summary>
        public static string FormatPercentage(Percentage value, string format)
        {
            return value.Percent.ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The typed number is taken as a percent value and handed to `Percentage.FromPercent`, so
        /// typing "12,5" under de-DE yields `FromPercent(12.5m)`. This mirrors `FormatPercentage`,
        /// which shows `Percent`.
        /// </summary>
        public static Percentage ParsePercentage(string text)
        {
            try
            {
                // Any exception from parsing or from `FromPercent` is caught below and replaced by
                // the `ArgumentException`.
                return Percentage.FromPercent(decimal.Parse(text, NumberStyles.Any, CultureInfo.CurrentCulture));
            }
            catch
            {
                throw new ArgumentException("Sie müssen eine gültige Zahl eingeben");
            }
        }

        /// <summary>
        /// Null or empty text gives `None`. Anything else follows the `ParsePercentage` rules,
        /// including the wrapping of every failure into `ArgumentException`.
        /// </summary>
        public static Option<Percentage> ParseOptionalPercentage(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return None.Value;
            }
            try
            {
                return Percentage.FromPercent(decimal.Parse(text, NumberStyles.Any, CultureInfo.CurrentCulture));
            }
            catch
            {
                throw new ArgumentException("Sie müssen eine gültige Zahl eingeben");
            }
        }


        /// <summary>
        /// Non-nullable `DateTime` binding. Options default to `RequiredDate`, and text goes
        /// through `ParseDate`, which yields a date built from year, month and day parts.
        /// </summary>
        public static BindingHelper<DateTime> CreateDate(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<DateTime>> dataPropertyLambda, BindingHelperOptions<DateTime>? options = null, Action<BindingHelper<DateTime>>? initialize = null)
        {
            var helper = new BindingHelper<DateTime>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.RequiredDate) { CustomParser = ParseDate };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{DateTime}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<DateTime> CreateDate(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<DateTime>? options = null, Action<BindingHelper<DateTime>>? initialize = null)
        {
            return CreateImpl(ctrlPropertyLambda, ParseDate, options ?? BindingHelperOptions.RequiredDate, initialize);
        }

        /// <summary>
        /// Nullable date binding using `ParseNullableDate`. `CreateDateTime` below also yields a
        /// `BindingHelper&lt;DateTime?&gt;` but plugs in a different parser, so which method is
        /// called decides whether times of day are accepted.
        /// </summary>
        public static BindingHelper<DateTime?> CreateDate(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<DateTime?>> dataPropertyLambda, BindingHelperOptions<DateTime?>? options = null, Action<BindingHelper<DateTime?>>? initialize = null)
        {
            var helper = new BindingHelper<DateTime?>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.OptionalNullableDate) { CustomParser = ParseNullableDate };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{DateTime?}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<DateTime?> CreateDate(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<DateTime?>? options = null, Action<BindingHelper<DateTime?>>? initialize = null)
        {
            return CreateImpl(ctrlPropertyLambda, ParseNullableDate, options ?? BindingHelperOptions.OptionalNullableDate, initialize);
        }

        /// <summary>
        /// `YearMonthDay.Parse` is not wrapped in try/catch, so its own exceptions reach the caller
        /// unchanged. A result that parses but reports `IsValid` false becomes an
        /// `ArgumentException` instead.
        /// </summary>
        public static DateTime ParseDate(string text)
        {
            var ymd = YearMonthDay.Parse(text, CultureInfo.CurrentCulture);
            if (ymd.IsValid)
            {
                return ymd.ToDateTime();
            }
            throw new ArgumentException("Das eingegebene Datum enthält ungültige Werte");
        }

        /// <summary>
        /// `Option` variant of `ParseDate`: only null or empty text short-circuits to `None`, and
        /// the `IsValid` check then applies as in `ParseDate`.
        /// </summary>
        public static Option<DateTime> ParseOptionalDate(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return None.Value;
            }
            var ymd = YearMonthDay.Parse(text, CultureInfo.CurrentCulture);
            if (ymd.IsValid)
            {
                return ymd.ToDateTime();
            }
            throw new ArgumentException("Das eingegebene Datum enthält ungültige Werte");
        }

        /// <summary>
        /// Nullable variant of `ParseDate` with the same empty-text rule and validity check.
        /// </summary>
        public static DateTime? ParseNullableDate(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            var ymd = YearMonthDay.Parse(text, CultureInfo.CurrentCulture);
            if (ymd.IsValid)
            {
                return ymd.ToDateTime();
            }
            throw new ArgumentException("Das eingegebene Datum enthält ungültige Werte");
        }


        /// <summary>
        /// `DateOnly` binding whose default options come from the nested
        /// `BindingHelperOptions.DateOnly.Required` set rather than a flat named field.
        /// </summary>
        public static BindingHelper<DateOnly> CreateDateOnly(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<DateOnly>> dataPropertyLambda, BindingHelperOptions<DateOnly>? options = null, Action<BindingHelper<DateOnly>>? initialize = null)
        {
            var helper = new BindingHelper<DateOnly>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.DateOnly.Required) { CustomParser = ParseDateOnly };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{DateOnly}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<DateOnly> CreateDateOnly(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<DateOnly>? options = null, Action<BindingHelper<DateOnly>>? initialize = null)
        {
            return CreateImpl(ctrlPropertyLambda, ParseDateOnly, options ?? BindingHelperOptions.DateOnly.Required, initialize);
        }

        /// <summary>
        /// Nullable `DateOnly` binding. Empty text becomes null through `ParseNullableDateOnly`,
        /// and options default to `NullableDateOnly.Optional`.
        /// </summary>
        public static BindingHelper<DateOnly?> CreateDateOnly(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<DateOnly?>> dataPropertyLambda, BindingHelperOptions<DateOnly?>? options = null, Action<BindingHelper<DateOnly?>>? initialize = null)
        {
            var helper = new BindingHelper<DateOnly?>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.NullableDateOnly.Optional) { CustomParser = ParseNullableDateOnly };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{DateOnly?}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<DateOnly?> CreateDateOnly(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<DateOnly?>? options = null, Action<BindingHelper<DateOnly?>>? initialize = null)
        {
            return CreateImpl(ctrlPropertyLambda, ParseNullableDateOnly, options ?? BindingHelperOptions.NullableDateOnly.Optional, initialize);
        }

        /// <summary>
        /// `Option&lt;DateOnly&gt;` binding. It needs a custom formatter as well as a parser, so
        /// that an empty option is shown as an empty string in the control.
        /// </summary>
        public static BindingHelper<Option<DateOnly>> CreateOptionalDateOnly(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<Option<DateOnly>>> dataPropertyLambda, BindingHelperOptions<Option<DateOnly>>? options = null, Action<BindingHelper<Option<DateOnly>>>? initialize = null)
        {
            var helper = new BindingHelper<Option<DateOnly>>(
                ctrlPropertyLambda,
                dataPropertyLambda,
                options: options ?? BindingHelperOptions.OptionalDateOnly.Optional) { CustomParser = ParseOptionalDateOnly, CustomFormatter = FormatOptionalDateOnly};
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{Option{DateOnly}}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<Option<DateOnly>> CreateOptionalDateOnly(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<Option<DateOnly>>? options = null, Action<BindingHelper<Option<DateOnly>>>? initialize = null)
        {
            // The formatter is assigned before the caller's initialize callback, matching the
            // data-lambda overload, so a caller can still override it.
            return CreateImpl(
                ctrlPropertyLambda,
                ParseOptionalDateOnly,
                options ?? BindingHelperOptions.OptionalDateOnly.Optional,
                helper =>
                {
                    helper.CustomFormatter = FormatOptionalDateOnly;
                    initialize?.Invoke(helper);
                });
        }

        /// <summary>
        /// A present date is formatted with the helper's format string in the current culture. An
        /// empty option yields `string.Empty`, which is the fallback passed to `MapAndReduce`.
        /// </summary>
        private static string FormatOptionalDateOnly(Option<DateOnly> optionalDateOnly, string format)
        {
            return optionalDateOnly.MapAndReduce(dateOnly => dateOnly.ToString(format, CultureInfo.CurrentCulture), string.Empty);
        }

        /// <summary>
        /// Same flow as `ParseDate`, ending in `ToDateOnly` instead of `ToDateTime`. An invalid
        /// parse result throws `ArgumentException`, and exceptions from `YearMonthDay.Parse` pass
        /// through unchanged.
        /// </summary>
        public static DateOnly ParseDateOnly(string text)
        {
            var ymd = YearMonthDay.Parse(text, CultureInfo.CurrentCulture);
            if (ymd.IsValid)
            {
                return ymd.ToDateOnly();
            }
            throw new ArgumentException("Das eingegebene Datum enthält ungültige Werte");
        }

        /// <summary>
        /// Null or empty text gives `None`. Otherwise the `ParseDateOnly` rules apply, and the
        /// resulting `DateOnly` is converted implicitly into an `Option`.
        /// </summary>
        public static Option<DateOnly> ParseOptionalDateOnly(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return None.Value;
            }
            var ymd = YearMonthDay.Parse(text, CultureInfo.CurrentCulture);
            if (ymd.IsValid)
            {
                return ymd.ToDateOnly();
            }
            throw new ArgumentException("Das eingegebene Datum enthält ungültige Werte");
        }

        /// <summary>
        /// Nullable `DateOnly` parser. Only null or empty text becomes null.
        /// </summary>
        public static DateOnly? ParseNullableDateOnly(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            var ymd = YearMonthDay.Parse(text, CultureInfo.CurrentCulture);
            if (ymd.IsValid)
            {
                return ymd.ToDateOnly();
            }
            throw new ArgumentException("Das eingegebene Datum enthält ungültige Werte");
        }

        /// <summary>
        /// Nullable `DateTime` binding that accepts a time of day via `ParseNullableDateTime`.
        /// Options default to `OptionalNullableDateTime`, not the date-only option set.
        /// </summary>
        public static BindingHelper<DateTime?> CreateDateTime(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<DateTime?>> dataPropertyLambda, BindingHelperOptions<DateTime?>? options = null, Action<BindingHelper<DateTime?>>? initialize = null)
        {
            var helper = new BindingHelper<DateTime?>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.OptionalNullableDateTime) { CustomParser = ParseNullableDateTime };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{DateTime?}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<DateTime?> CreateDateTime(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<DateTime?>? options = null, Action<BindingHelper<DateTime?>>? initialize = null)
        {
            return CreateImpl(ctrlPropertyLambda, ParseNullableDateTime, options ?? BindingHelperOptions.OptionalNullableDateTime, initialize);
        }
        
        /// <summary>
        /// Null or empty text yields null. Anything else goes to `DateTime.TryParse` with the
        /// current culture, so text holding only a date yields that date at midnight.
        /// </summary>
        public static DateTime? ParseNullableDateTime(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            if (DateTime.TryParse(text, out DateTime result))
            {
                return result;
            }
            // A `TryParse` failure is reported as `ArgumentException`. No exception from parsing
            // escapes, because `TryParse` does not throw for bad input.
            throw new ArgumentException("Das eingegebene Datum mit Uhrzeit enthält ungültige Werte");
        }
        
        #region NotReallyTimeSpan

        /// <summary>
        /// Selects the leading part of a `TextBox`'s text up to the first date separator of the
        /// current culture, or all of it when there is none. Controls that are not a `TextBox` are
        /// left untouched apart from the trace line.
        /// </summary>
        public static void SelectDateDay(Control obj)
        {
            // Writes to the configured trace listeners on every call, whatever the control type.
            Trace.WriteLine("OnSelectDate: Start");
            if (obj is TextBox selectsText)
            {
                // With separator "." and text "ab.cd", the index is 2. With no separator present,
                // `IndexOf` returns -1 and the first branch applies.
                int index = selectsText.Text.IndexOf(CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator);
                if (index < 0)
                {
                    selectsText.SelectionStart = 0;
                    selectsText.SelectionLength = selectsText.Text.Length;
                }
                else
                {
                    // Selecting from 0 with length equal to the index covers exactly the
                    // characters before the separator, for example "ab" out of "ab.cd".
                    selectsText.SelectionStart = 0;
                    selectsText.SelectionLength = index;
                }
            }
        }

        #endregion
        
        /// <summary>
        /// `TimeSpan` binding with both a parser and a formatter, delegating to `TimeSpanUtils` for
        /// culture-aware conversion. Options default to `OptionalTimeSpan`.
        /// </summary>
        public static BindingHelper<TimeSpan> CreateTimeSpan(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<TimeSpan>> dataPropertyLambda, BindingHelperOptions<TimeSpan>? options = null, Action<BindingHelper<TimeSpan>>? initialize = null)
        {
            var helper = new BindingHelper<TimeSpan>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.OptionalTimeSpan)
            {
                CustomParser = ParseTimeSpan,
                CustomFormatter = FormatTimeSpan
            };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{TimeSpan}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<TimeSpan> CreateTimeSpan(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<TimeSpan>? options = null, Action<BindingHelper<TimeSpan>>? initialize = null)
        {
            // Here the caller's initialize runs inside `CreateImpl` before the formatter is
            // assigned on the next line.
            var helper = CreateImpl(ctrlPropertyLambda, ParseTimeSpan, options ?? BindingHelperOptions.OptionalTimeSpan, initialize);
            // Assigned after initialize has run, so any `CustomFormatter` a caller sets in the
            // callback is replaced by `FormatTimeSpan`. The percentage and money creators behave
            // the other way round.
            helper.CustomFormatter = FormatTimeSpan;
            return helper;
        }

        /// <summary>
        /// Nullable `TimeSpan` binding. Empty or white-space-only text becomes null, and a null
        /// value is shown as an empty string.
        /// </summary>
        public static BindingHelper<TimeSpan?> CreateTimeSpan(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<TimeSpan?>> dataPropertyLambda, BindingHelperOptions<TimeSpan?>? options = null, Action<BindingHelper<TimeSpan?>>? initialize = null)
        {
            var helper = new BindingHelper<TimeSpan?>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.OptionalNullableTimeSpan)
            {
                CustomParser = ParseNullableTimeSpan,
                CustomFormatter = FormatNullableTimeSpan
            };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{TimeSpan?}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<TimeSpan?> CreateTimeSpan(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<TimeSpan?>? options = null, Action<BindingHelper<TimeSpan?>>? initialize = null)
        {
            // Same ordering as the non-nullable control-only overload: the callback runs inside
            // `CreateImpl` first.
            var helper = CreateImpl(ctrlPropertyLambda, ParseNullableTimeSpan, options ?? BindingHelperOptions.OptionalNullableTimeSpan, initialize);
            // Set after the callback, so it overrides any formatter chosen there.
            helper.CustomFormatter = FormatNullableTimeSpan;
            return helper;
        }

        /// <summary>
        /// No empty-text check and no try/catch. Whatever `TimeSpanUtils.Parse` throws for bad or
        /// empty input reaches the binding as is, unlike the number parsers, which rethrow as
        /// `ArgumentException`.
        /// </summary>
        public static TimeSpan ParseTimeSpan(string text)
        {
            return TimeSpanUtils.Parse(text, CultureInfo.CurrentCulture);
        }

        public static TimeSpan? ParseNullableTimeSpan(string text)
        {
            // Unlike the number and date parsers, white-space-only text also counts as empty here,
            // so "  " gives null rather than an error.
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            return TimeSpanUtils.Parse(text, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// `Option` form of `ParseNullableTimeSpan`, with the same white-space rule. Failures from
        /// `TimeSpanUtils.Parse` are not wrapped.
        /// </summary>
        public static Option<TimeSpan> ParseOptionalTimeSpan(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return None.Value;
            }
            return TimeSpanUtils.Parse(text, CultureInfo.CurrentCulture);
        }
         
        /// <summary>
        /// All `TimeSpan` display goes through this method, so `FormatNullableTimeSpan` and
        /// `FormatOptionalTimeSpan` stay consistent with it.
        /// </summary>
        public static string FormatTimeSpan(TimeSpan data, string format)
        {
            return TimeSpanUtils.Format(data, format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A missing value is shown as an empty string, which `ParseNullableTimeSpan` turns back
        /// into null.
        /// </summary>
        public static string FormatNullableTimeSpan(TimeSpan? data, string format)
        {
            if (!data.HasValue)
            {
                return string.Empty;
            }
            return FormatTimeSpan(data.Value, format);
            
        }

        /// <summary>
        /// Present values reuse `FormatTimeSpan`. An empty option falls back to `string.Empty`.
        /// </summary>
        public static string FormatOptionalTimeSpan(Option<TimeSpan> data, string format)
        {
            return data.MapAndReduce(ts => FormatTimeSpan(ts, format), string.Empty);
        }


        /// <summary>
        /// `YearMonth` binding with options defaulting to `RequiredYearMonth`. No custom formatter
        /// is assigned, so display is left to `BindingHelper&lt;YearMonth&gt;`.
        /// </summary>
        public static BindingHelper<YearMonth> CreateYearMonth(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<YearMonth>> dataPropertyLambda, BindingHelperOptions<YearMonth>? options = null, Action<BindingHelper<YearMonth>>? initialize = null)
        {
            var helper = new BindingHelper<YearMonth>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.RequiredYearMonth) { CustomParser = ParseYearMonth };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{YearMonth}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<YearMonth> CreateYearMonth(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<YearMonth>? options = null, Action<BindingHelper<YearMonth>>? initialize = null)
        {
            return CreateImpl(ctrlPropertyLambda, ParseYearMonth, options ?? BindingHelperOptions.RequiredYearMonth, initialize);
        }

        /// <summary>
        /// Nullable `YearMonth` binding. Null or empty text maps to null through
        /// `ParseNullableYearMonth`.
        /// </summary>
        public static BindingHelper<YearMonth?> CreateYearMonth(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<YearMonth?>> dataPropertyLambda, BindingHelperOptions<YearMonth?>? options = null, Action<BindingHelper<YearMonth?>>? initialize = null)
        {
            var helper = new BindingHelper<YearMonth?>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.OptionalNullableYearMonth) { CustomParser = ParseNullableYearMonth };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{YearMonth?}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<YearMonth?> CreateYearMonth(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<YearMonth?>? options = null, Action<BindingHelper<YearMonth?>>? initialize = null)
        {
            return CreateImpl(ctrlPropertyLambda, ParseNullableYearMonth, options ?? BindingHelperOptions.OptionalNullableYearMonth, initialize);
        }

        /// <summary>
        /// Delegates directly to `YearMonth.Parse` with the current culture, without wrapping, so
        /// its exceptions reach the binding unchanged.
        /// </summary>
        public static YearMonth ParseYearMonth(string text)
        {
            return YearMonth.Parse(text, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Null or empty text gives `None`. White-space-only text is passed on to
        /// `YearMonth.Parse`.
        /// </summary>
        public static Option<YearMonth> ParseOptionalYearMonth(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return None.Value;
            }
            return YearMonth.Parse(text, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Nullable counterpart with the same empty-text rule and unwrapped parse errors.
        /// </summary>
        public static YearMonth? ParseNullableYearMonth(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return YearMonth.Parse(text, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Money binding with both a parser and a formatter. Options default to
        /// `RequiredAmountOfMoney`. Only the amount is shown and typed, while the currency is fixed
        /// by the parser.
        /// </summary>
        public static BindingHelper<AmountOfMoney> CreateAmountOfMoney(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<AmountOfMoney>> dataPropertyLambda, BindingHelperOptions<AmountOfMoney>? options = null, Action<BindingHelper<AmountOfMoney>>? initialize = null)
        {
            var helper = new BindingHelper<AmountOfMoney>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.RequiredAmountOfMoney)
            {
                CustomParser = ParseAmountOfMoney,
                CustomFormatter = FormatAmountOfMoney
            };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{AmountOfMoney}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<AmountOfMoney> CreateAmountOfMoney(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<AmountOfMoney>? options = null, Action<BindingHelper<AmountOfMoney>>? initialize = null)
        {
            // The formatter is set before the caller's initialize callback runs, so the callback
            // may override it.
            return CreateImpl(ctrlPropertyLambda, ParseAmountOfMoney, options ?? BindingHelperOptions.RequiredAmountOfMoney, helper =>
            {
                helper.CustomFormatter = FormatAmountOfMoney;
                initialize?.Invoke(helper);
            });
        }

        /// <summary>
        /// `Option&lt;AmountOfMoney&gt;` binding. Empty text becomes `None`, and `None` is
        /// displayed as an empty string.
        /// </summary>
        public static BindingHelper<Option<AmountOfMoney>> CreateOptionalAmountOfMoney(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<Option<AmountOfMoney>>> dataPropertyLambda, BindingHelperOptions<Option<AmountOfMoney>>? options = null, Action<BindingHelper<Option<AmountOfMoney>>>? initialize = null)
        {
            var helper = new BindingHelper<Option<AmountOfMoney>>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.OptionalAmountOfMoney)
            {
                CustomParser = ParseOptionalAmountOfMoney,
                CustomFormatter = FormatOptionalAmountOfMoney
            };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{Option{AmountOfMoney}}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<Option<AmountOfMoney>> CreateOptionalAmountOfMoney(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<Option<AmountOfMoney>>? options = null, Action<BindingHelper<Option<AmountOfMoney>>>? initialize = null)
        {
            // The formatter is assigned in the callback to `CreateImpl`, before the caller's
            // initialize.
            return CreateImpl(ctrlPropertyLambda, ParseOptionalAmountOfMoney, options ?? BindingHelperOptions.OptionalAmountOfMoney, helper =>
            {
                helper.CustomFormatter = FormatOptionalAmountOfMoney;
                initialize?.Invoke(helper);
            });
        }

        /// <summary>
        /// A null, empty or white-space format falls back to the parameterless `ToString` of
        /// `Amount`. Otherwise the format string is passed through. Neither call passes a culture
        /// explicitly.
        /// </summary>
        private static string FormatAmountOfMoney(AmountOfMoney money, string format)
        {
            return string.IsNullOrWhiteSpace(format) ? money.Amount.ToString() : (money.Amount.ToString(format));
        }

        /// <summary>
        /// `Option` wrapper over `FormatAmountOfMoney`. An empty option yields `string.Empty`.
        /// </summary>
        private static string FormatOptionalAmountOfMoney(Option<AmountOfMoney> money, string format)
        {
            return money.MapAndReduce(value => FormatAmountOfMoney(value, format), string.Empty);
        }

        /// <summary>
        /// Uses `decimal.TryParse` with its default number style in the current culture. Group and
        /// decimal separators are accepted, but a currency symbol is not, unlike `ParseDecimal`.
        /// Under de-DE, "1.234,50" becomes 1234.50 with currency EUR.
        /// </summary>
        public static AmountOfMoney ParseAmountOfMoney(string text)
        {
            if (decimal.TryParse(text, out decimal result))
            {
                // Every parsed amount is created with `Currency.EUR`, whatever the currency of the
                // value previously bound.
                return AmountOfMoney.Create(result, Currency.EUR);
            }
            throw new ArgumentException("Das eingegebene Datum enthält ungültige Werte");
        }

        /// <summary>
        /// Null or empty text yields `None`. Other text follows the `ParseAmountOfMoney` rules and
        /// also gets `Currency.EUR`.
        /// </summary>
        public static Option<AmountOfMoney> ParseOptionalAmountOfMoney(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return None.Value;
            }
            if (decimal.TryParse(text, out decimal result))
            {
                return AmountOfMoney.Create(result, Currency.EUR);
            }
            throw new ArgumentException("Das eingegebene Datum enthält ungültige Werte");
        }


        /// <summary>
        /// Gross money binding that mirrors `CreateAmountOfMoney`, but with `GrossAmountOfMoney`
        /// values and `RequiredGrossAmountOfMoney` as the default options.
        /// </summary>
        public static BindingHelper<GrossAmountOfMoney> CreateGrossAmountOfMoney(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<GrossAmountOfMoney>> dataPropertyLambda, BindingHelperOptions<GrossAmountOfMoney>? options = null, Action<BindingHelper<GrossAmountOfMoney>>? initialize = null)
        {
            var helper = new BindingHelper<GrossAmountOfMoney>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.RequiredGrossAmountOfMoney)
            {
                CustomParser = ParseGrossAmountOfMoney,
                CustomFormatter = FormatGrossAmountOfMoney
            };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{GrossAmountOfMoney}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<GrossAmountOfMoney> CreateGrossAmountOfMoney(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<GrossAmountOfMoney>? options = null, Action<BindingHelper<GrossAmountOfMoney>>? initialize = null)
        {
            // The formatter is set before the caller's initialize, so the caller can still change
            // it.
            return CreateImpl(ctrlPropertyLambda, ParseGrossAmountOfMoney, options ?? BindingHelperOptions.RequiredGrossAmountOfMoney, helper =>
            {
                helper.CustomFormatter = FormatGrossAmountOfMoney;
                initialize?.Invoke(helper);
            });
        }

        /// <summary>
        /// `Option&lt;GrossAmountOfMoney&gt;` binding. Empty text becomes `None`, and `None` is
        /// displayed as empty.
        /// </summary>
        public static BindingHelper<Option<GrossAmountOfMoney>> CreateOptionalGrossAmountOfMoney(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<Option<GrossAmountOfMoney>>> dataPropertyLambda, BindingHelperOptions<Option<GrossAmountOfMoney>>? options = null, Action<BindingHelper<Option<GrossAmountOfMoney>>>? initialize = null)
        {
            var helper = new BindingHelper<Option<GrossAmountOfMoney>>(ctrlPropertyLambda, dataPropertyLambda, options: options ?? BindingHelperOptions.OptionalGrossAmountOfMoney)
            {
                CustomParser = ParseOptionalGrossAmountOfMoney,
                CustomFormatter = FormatOptionalGrossAmountOfMoney
            };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{Option{GrossAmountOfMoney}}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<Option<GrossAmountOfMoney>> CreateOptionalGrossAmountOfMoney(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<Option<GrossAmountOfMoney>>? options = null, Action<BindingHelper<Option<GrossAmountOfMoney>>>? initialize = null)
        {
            // Same ordering as the other money creators: formatter first, then the caller's
            // initialize.
            return CreateImpl(ctrlPropertyLambda, ParseOptionalGrossAmountOfMoney, options ?? BindingHelperOptions.OptionalGrossAmountOfMoney, helper =>
            {
                helper.CustomFormatter = FormatOptionalGrossAmountOfMoney;
                initialize?.Invoke(helper);
            });
        }

        /// <summary>
        /// Same rule as `FormatAmountOfMoney`: a blank format uses the parameterless `ToString` of
        /// `Amount`, and any other format is passed through.
        /// </summary>
        private static string FormatGrossAmountOfMoney(GrossAmountOfMoney money, string format)
        {
            return string.IsNullOrWhiteSpace(format) ? money.Amount.ToString() : (money.Amount.ToString(format));
        }

        /// <summary>
        /// Each present value is converted explicitly to `AmountOfMoney` and formatted with
        /// `FormatAmountOfMoney`, not with `FormatGrossAmountOfMoney`.
        /// </summary>
        private static string FormatOptionalGrossAmountOfMoney(Option<GrossAmountOfMoney> money, string format)
        {
            return money.MapAndReduce(value => FormatAmountOfMoney((AmountOfMoney)value, format), string.Empty);
        }

        /// <summary>
        /// Same parsing as `ParseAmountOfMoney`, including the default number style and the fixed
        /// `Currency.EUR`, but it builds a `GrossAmountOfMoney`.
        /// </summary>
        public static GrossAmountOfMoney ParseGrossAmountOfMoney(string text)
        {
            if (decimal.TryParse(text, out decimal result))
            {
                return GrossAmountOfMoney.Create(result, Currency.EUR);
            }
            throw new ArgumentException("Das eingegebene Datum enthält ungültige Werte");
        }

        /// <summary>
        /// Null or empty text yields `None`. Otherwise it behaves like `ParseGrossAmountOfMoney`.
        /// </summary>
        public static Option<GrossAmountOfMoney> ParseOptionalGrossAmountOfMoney(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return None.Value;
            }
            if (decimal.TryParse(text, out decimal result))
            {
                return GrossAmountOfMoney.Create(result, Currency.EUR);
            }
            throw new ArgumentException("Das eingegebene Datum enthält ungültige Werte");
        }

        /* Custom Binding Helper */

        public static BindingHelper<T> CreateCustom<T>(Expression<Func<object?>> ctrlPropertyLambda, Expression<Func<T>> dataPropertyLambda, BindingHelperOptions<T> options, Func<string, T> customParser, Action<BindingHelper<T>>? initialize = null)
        {
            // Generic creator for any value type. Options have no default and must be passed
            // non-null by the caller, the parser is the caller's, and no formatter is assigned.
            var helper = new BindingHelper<T>(ctrlPropertyLambda, dataPropertyLambda, options) { CustomParser = customParser };
            if (initialize != null)
            {
                initialize(helper);
            }
            return helper;
        }

        /// <summary>
        /// Creates a <see cref="BindingHelper{T}"/> where the bound object and its data type must be explicitly specified
        /// </summary>
        public static BindingHelper<T> CreateCustom<T>(Expression<Func<object?>> ctrlPropertyLambda, BindingHelperOptions<T> options, Func<string, T> customParser, Action<BindingHelper<T>>? initialize = null)
        {
            // Control-only form of `CreateCustom`. The caller's options and parser go through
            // `CreateImpl` unchanged, and initialize runs last.
            return CreateImpl(ctrlPropertyLambda, customParser, options, initialize);
        }
    }
}
