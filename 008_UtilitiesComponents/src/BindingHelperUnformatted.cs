/*
 * Binds a control property straight to the helper's Value with formatting disabled, so no Format
 * or Parse handlers are attached; only BindingComplete is observed. Its constructor is internal,
 * so only code in the same assembly creates it.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Utilities.Components {
    public class BindingHelperUnformatted<TValue> : BindingHelperBase<TValue> {
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        internal BindingHelperUnformatted(IBindableComponent ctrl, string ctrlPropertyName, DataSourceUpdateMode mode, object data, string dataPropertyName, int dataPropertyIndex, TValue defaultValue)
            : base(ctrl, ctrlPropertyName, mode, data, dataPropertyName, dataPropertyIndex, defaultValue) {
        }

        protected override void BindControl(IBindableComponent ctrl, string ctrlPropertyName, DataSourceUpdateMode mode) {
            if (ctrl == null) {
                throw new ArgumentNullException("ctrl");
            }
            // Uses the given control property and update mode as passed in.
            CtrlBinding = new Binding(ctrlPropertyName, this, "Value", false, mode);
            CtrlBinding.BindingComplete += this.OnBindingComplete;
            ctrl.DataBindings.Add(CtrlBinding);
        }

        /// <summary>
        /// Detaches the BindingComplete handler added in BindControl before the base unbinds.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void UnBindControl() {
            if(CtrlBinding != null) {
                CtrlBinding.BindingComplete -= this.OnBindingComplete;
            }
            base.UnBindControl();
        }
    }
}
