/*
 * Binds Windows Forms controls to data properties through helper objects.
 * BindingHelperUnformatted's Create overloads build a BindingHelperUnformatted<TValue> from
 * explicit property names, from property lambdas, or from lambdas whose target objects are
 * resolved with GetBindingInfos. BindingHelperYearMonth and BindingHelperYearMonthDay derive from
 * BindingHelper<T> for nullable date types. Their constructor overloads all chain into one
 * constructor that calls the base, and every overload without a control property name binds
 * "Text". Each overrides ParseText to parse with the current culture and, when OnlyValidDates is
 * set, to reject values whose IsValid is false.
 */
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Drawing.Charts;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Permissions;
using System.Windows.Forms;
using Utilities.Reflection;

namespace Utilities.Components;



/// <summary>
/// Each Create overload returns a new helper and keeps no state, so each call makes an independent
/// binding.
/// </summary>
public static class BindingHelperUnformatted
{
    /// <summary>
    /// Passes the control, names, index and default value through unchanged.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public static BindingHelperUnformatted<TValue> Create<TValue>(IBindableComponent ctrl, string ctrlPropertyName, DataSourceUpdateMode mode,
                                                                  object data, string dataPropertyName, int dataPropertyIndex, TValue defaultValue)
        => new BindingHelperUnformatted<TValue>(ctrl, ctrlPropertyName, mode, data, dataPropertyName, dataPropertyIndex, defaultValue);

    /// <summary>
    /// Only the property names come from the lambdas through GetPropertyName; the control and data
    /// object must still be passed in, and the lambdas are not checked against them.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public static BindingHelperUnformatted<TValue> Create<TValue>(IBindableComponent ctrl, Expression<Func<TValue>> ctrlPropertyLambda, DataSourceUpdateMode mode,
                                                                  object data, Expression<Func<TValue>> dataPropertyLambda, int dataPropertyIndex, TValue defaultValue)
        => new BindingHelperUnformatted<TValue>(
            ctrl,
            ctrlPropertyLambda.GetPropertyName(),
            mode,
            data,
            dataPropertyLambda.GetPropertyName(),
            dataPropertyIndex,
            defaultValue
        );

    /// <summary>
    /// Resolves both the control and the data object from the lambdas, so the caller passes no
    /// object references directly.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public static BindingHelperUnformatted<TValue> Create<TValue>(Expression<Func<object>> ctrlPropertyLambda, DataSourceUpdateMode mode,
                                                                  Expression<Func<TValue>> dataPropertyLambda, TValue defaultValue)
    {
        // First() throws if the control lambda yields no binding infos; the two checks below
        // reject a null result or a null bound object with an InvalidOperationException before
        // anything is constructed.
        var ctrlBindingInfo = ctrlPropertyLambda.GetBindingInfos().First().Cast<IBindableComponent>();
        if (ctrlBindingInfo is null)
            throw new InvalidOperationException("ctrlBindingInfo must not be null");
        if (ctrlBindingInfo.BoundObject is null)
            throw new InvalidOperationException("ctrlBindingInfo.BoundObject must not be null");
        // The data lambda is optional; if it is null, or yields no binding infos, the helper gets
        // a null data object, an empty property name and index 0.
        var dataBindingInfo = dataPropertyLambda == null ? null : dataPropertyLambda.GetBindingInfos().FirstOrDefault();
        return new BindingHelperUnformatted<TValue>(
            ctrlBindingInfo.BoundObject,
            ctrlBindingInfo.PropertyName,
            mode,
            dataBindingInfo?.BoundObject,
            dataBindingInfo?.PropertyName ?? string.Empty,
            dataBindingInfo?.PropertyIndex?.Reduce(0) ?? 0,
            defaultValue
        );
    }
}



/// <summary>
/// Binding helper for a nullable YearMonth data property; parsing is overridden here, and the rest
/// of the binding work is left to BindingHelper&lt;T&gt;.
/// </summary>
public class BindingHelperYearMonth : BindingHelper<YearMonth?>
{
    /// <summary>
    /// Defaults to false, in which case ParseText returns whatever YearMonth.Parse produced, even
    /// if it is not a valid date.
    /// </summary>
    public bool OnlyValidDates { get; set; }

    /// <summary>
    /// All other constructors chain here; the display format defaults to "MM.yyyy" and the edit
    /// format to "M.yyyy", and both are handed to the base.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public BindingHelperYearMonth(
        IBindableComponent ctrl, string ctrlPropertyName,
        INotifyPropertyChanged data, string dataPropertyName,
        bool allowEmpty, YearMonth? emptyValue,
        string displayFormat = "MM.yyyy", string editFormat = "M.yyyy",
        int dataPropertyIndex = 0
    )
        : base(
            ctrl, ctrlPropertyName,
            data, dataPropertyName, dataPropertyIndex,
            allowEmpty, emptyValue,
            displayFormat, editFormat
        ) { }

    /// <summary>
    /// Binds the control's Text property; empty input is allowed by default and the empty value
    /// defaults to null.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public BindingHelperYearMonth(
        IBindableComponent ctrl,
        INotifyPropertyChanged data, string dataPropertyName,
        bool allowEmpty = true, YearMonth? emptyValue = default,
        string displayFormat = "MM.yyyy", string editFormat = "M.yyyy",
        int dataPropertyIndex = 0
    )
        : this(ctrl, "Text", data, dataPropertyName, allowEmpty, emptyValue, displayFormat, editFormat, dataPropertyIndex) { }


    /// <summary>
    /// Same as the overload above, but the data property name is read from a lambda, so renaming
    /// the property keeps the binding in step.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public BindingHelperYearMonth(
        IBindableComponent ctrl,
        INotifyPropertyChanged data, Expression<Func<YearMonth?>> dataPropertyLambda,
        bool allowEmpty = true, YearMonth? emptyValue = default,
        string displayFormat = "MM.yyyy", string editFormat = "M.yyyy",
        int dataPropertyIndex = 0
    )
        : this(ctrl, "Text", data, dataPropertyLambda.GetPropertyName(),
            allowEmpty, emptyValue, displayFormat, editFormat, dataPropertyIndex) { }

    /// <summary>
    /// For a non-nullable YearMonth property, allowEmpty is fixed to false and emptyValue is
    /// wrapped in a nullable to match the base type.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public BindingHelperYearMonth(
        IBindableComponent ctrl,
        INotifyPropertyChanged data, Expression<Func<YearMonth>> dataPropertyLambda, YearMonth emptyValue,
        string displayFormat = "MM.yyyy", string editFormat = "M.yyyy",
        int dataPropertyIndex = 0
    )
        : this(ctrl, "Text", data, dataPropertyLambda.GetPropertyName(),
            false, new YearMonth?(emptyValue), displayFormat, editFormat, dataPropertyIndex) { }

    /// <summary>
    /// Exceptions from YearMonth.Parse propagate unchanged; the ArgumentException below carries a
    /// German, user-facing message about invalid values in the entered date.
    /// </summary>
    protected override YearMonth? ParseText(string text)
    {
        var data = YearMonth.Parse(text, CultureInfo.CurrentCulture);
        if (OnlyValidDates && !data.IsValid)
            throw new ArgumentException("Das eingegebene Datum enthält ungültige Werte");
        return data;
    }
}



/// <summary>
/// Same pattern as BindingHelperYearMonth for YearMonthDay, with "d.M.yyyy" as the default for both
/// display and edit formats.
/// </summary>
public class BindingHelperYearMonthDay : BindingHelper<YearMonthDay?>
{
    /// <summary>
    /// When true, ParseText rejects parsed days whose IsValid is false; defaults to false.
    /// </summary>
    public bool OnlyValidDates { get; set; }

    /// <summary>
    /// Public options instance preset to allow empty text, with null as the empty text and
    /// "d.M.yyyy" as both formats.
    /// </summary>
    public BindingHelperOptions<YearMonthDay?> NullableDateOptions = new BindingHelperOptions<YearMonthDay?>(allowEmptyText: true, emptyText: null) {
        DisplayFormat = "d.M.yyyy",
        EditFormat = "d.M.yyyy"
    };

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public BindingHelperYearMonthDay(
        IBindableComponent ctrl, string ctrlPropertyName,
        INotifyPropertyChanged data, string dataPropertyName,
        bool allowEmpty, YearMonthDay? emptyValue,
        string displayFormat = "d.M.yyyy", string editFormat = "d.M.yyyy",
        int dataPropertyIndex = 0
    )
        : base(
            ctrl, ctrlPropertyName,
            data, dataPropertyName, dataPropertyIndex,
            allowEmpty, emptyValue,
            displayFormat, editFormat
        ) { }

    /// <summary>
    /// Unlike the matching YearMonth overload, allowEmpty and emptyValue have no defaults here and
    /// must be given.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public BindingHelperYearMonthDay(
        IBindableComponent ctrl,
        INotifyPropertyChanged data, string dataPropertyName,
        bool allowEmpty, YearMonthDay? emptyValue,
        string displayFormat = "d.M.yyyy", string editFormat = "d.M.yyyy",
        int dataPropertyIndex = 0
    )
        : this(ctrl, "Text", data, dataPropertyName, allowEmpty, emptyValue, displayFormat, editFormat, dataPropertyIndex) { }

    /// <summary>
    /// The non-nullable emptyValue converts implicitly to YearMonthDay? when chained, so a null
    /// empty value cannot be passed through this overload.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public BindingHelperYearMonthDay(
        IBindableComponent ctrl,
        INotifyPropertyChanged data, Expression<Func<YearMonthDay?>> dataPropertyLambda,
        bool allowEmpty, YearMonthDay emptyValue,
        string displayFormat = "d.M.yyyy", string editFormat = "d.M.yyyy",
        int dataPropertyIndex = 0
    )
        : this(ctrl, "Text", data, dataPropertyLambda.GetPropertyName(),
            allowEmpty, emptyValue, displayFormat, editFormat, dataPropertyIndex) { }


    /// <summary>
    /// For a nullable property without explicit empty settings: empty input is allowed and maps to
    /// null.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public BindingHelperYearMonthDay(
        IBindableComponent ctrl,
        INotifyPropertyChanged data, Expression<Func<YearMonthDay?>> dataPropertyLambda,
        string displayFormat = "d.M.yyyy", string editFormat = "d.M.yyyy",
        int dataPropertyIndex = 0
    )
        : this(ctrl, "Text", data, dataPropertyLambda.GetPropertyName(),
            true, null, displayFormat, editFormat, dataPropertyIndex) { }

    /// <summary>
    /// For a non-nullable YearMonthDay property, allowEmpty is fixed to false and emptyValue is
    /// wrapped in a nullable.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public BindingHelperYearMonthDay(
        IBindableComponent ctrl,
        INotifyPropertyChanged data, Expression<Func<YearMonthDay>> dataPropertyLambda, YearMonthDay emptyValue,
        string displayFormat = "d.M.yyyy", string editFormat = "d.M.yyyy",
        int dataPropertyIndex = 0
    )
        : this(ctrl, "Text", data, dataPropertyLambda.GetPropertyName(),
            false, new YearMonthDay?(emptyValue), displayFormat, editFormat, dataPropertyIndex) { }

    /// <summary>
    /// Mirrors BindingHelperYearMonth.ParseText: parse with the current culture, then check IsValid
    /// only when OnlyValidDates is set.
    /// </summary>
    protected override YearMonthDay? ParseText(string text)
    {
        var data = YearMonthDay.Parse(text, CultureInfo.CurrentCulture);
        if (OnlyValidDates && !data.IsValid)
            throw new ArgumentException("Das eingegebene Datum enthält ungültige Werte");
        return data;
    }
}
