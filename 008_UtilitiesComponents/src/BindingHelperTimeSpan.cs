/*
 * Binds a nullable TimeSpan to a control property, passing "HH:mm" as both format arguments of the
 * base. Text is parsed and formatted through TimeSpanUtils in the current culture. The shorter
 * constructors default the control property to Text. The TimeSpan? lambda overload passes
 * allowEmpty true with a null empty value. The non-nullable TimeSpan lambda overload passes
 * allowEmpty false with the given empty value.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Globalization;
using System.Security.Permissions;
using System.Windows.Forms;
using Utilities.Reflection;

namespace Utilities.Components {
    public class BindingHelperTimeSpan : BindingHelper<TimeSpan?> {
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelperTimeSpan(IBindableComponent ctrl, string ctrlPropertyName, INotifyPropertyChanged boundObj,
                                     string propertyName, bool allowEmpty, TimeSpan? emptyValue, int propertyIndex = 0)
            : base(ctrl, ctrlPropertyName, boundObj, propertyName, propertyIndex, allowEmpty, emptyValue, "HH:mm", "HH:mm") {
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelperTimeSpan(IBindableComponent ctrl, INotifyPropertyChanged boundObj,
                                     string propertyName, bool allowEmpty, TimeSpan? emptyValue, int propertyIndex = 0)
            : this(ctrl, "Text", boundObj, propertyName, allowEmpty, emptyValue, propertyIndex) {
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelperTimeSpan(IBindableComponent ctrl, INotifyPropertyChanged boundObj,
                                     Expression<Func<TimeSpan?>> propertyLambda, bool allowEmpty, TimeSpan? emptyValue, int propertyIndex = 0)
            : this(ctrl, "Text", boundObj, ReflectionUtils.GetPropertyName(propertyLambda), allowEmpty, emptyValue, propertyIndex) {
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelperTimeSpan(IBindableComponent ctrl, INotifyPropertyChanged boundObj, Expression<Func<TimeSpan?>> propertyLambda)
            : this(ctrl, "Text", boundObj, ReflectionUtils.GetPropertyName(propertyLambda), true, default(TimeSpan?), 0) {
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelperTimeSpan(IBindableComponent ctrl, INotifyPropertyChanged boundObj, Expression<Func<TimeSpan>> propertyLambda, TimeSpan emptyValue)
            : this(ctrl, "Text", boundObj, ReflectionUtils.GetPropertyName(propertyLambda), false, emptyValue, 0) {
        }

        /// <summary>
        /// Parsing is delegated entirely to TimeSpanUtils.Parse with the current culture.
        /// </summary>
        protected override TimeSpan? ParseText(string text) {
            return TimeSpanUtils.Parse(text, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A null value shows as empty text. Otherwise the format supplied by the base is passed
        /// through to TimeSpanUtils.Format.
        /// </summary>
        protected override string Format(TimeSpan? data, string format) {
            return data == null ? string.Empty : TimeSpanUtils.Format(data.Value, format, CultureInfo.CurrentCulture);
        }
    }
}
