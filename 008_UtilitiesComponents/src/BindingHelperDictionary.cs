/*
 * Maps bindable components to the binding helpers that serve them, and rolls the helpers'
 * modification state up into WasModified and WasModifiedByUser. While ShowModifications is on, the
 * parent controls of the bound controls paint a marker bar next to each modified control. The
 * first Add of a helper subscribes to its value and modification events and registers its
 * components' parents, whose Paint handler draws the markers. Sub-dictionaries joined through
 * AddSubDictionary receive ShowModifications, painting suspension, flush and SetModified calls in
 * turn, and WasModified also reads them. The updatingModified flags mute helper handlers and
 * painting while SetModified or SetModifiedByUser rewrite every helper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Utilities.Components {
    public class BindingHelperDictionary : IDictionary<IBindableComponent, IBindingHelper>, IDisposable {
        private readonly Dictionary<IBindableComponent, IBindingHelper> mDic;
        /// <summary>
        /// Counts registrations per parent control. The Paint handler is attached only when a
        /// parent is first seen, so a parent shared by many components gets one handler.
        /// </summary>
        private readonly Dictionary<Control, int> mParentControls;
        /// <summary>
        /// Nested dictionaries that receive this dictionary's commands and whose WasModified is
        /// merged into this one's.
        /// </summary>
        private readonly List<BindingHelperDictionary> mSubDictionaries;
        private bool mShowModifications;
        /// <summary>
        /// While true, no Invalidate is issued from here and the Paint handler draws nothing.
        /// ResumePainting clears it and repaints.
        /// </summary>
        private bool paintingIsSuspended;
        private bool mWasMofified;
        private bool mWasMofifiedByUser;

        /// <summary>
        /// These two flags are set only while the helper loops in SetModified and SetModifiedByUser
        /// run. Each helper raises its own change events as it is rewritten, and the flags make the
        /// handlers from AddParent ignore those events.
        /// </summary>
        private bool updatingModified;
        private bool updatingModifiedByUser;

        private bool isDisposed = false;

        /// <summary>
        /// Checked during Add: when true, each Control among the helper's components gets a light
        /// pink background.
        /// </summary>
        public bool DebugMode { get; set; }

        public bool ShowModifications {
            get {
                return mShowModifications;
            }
            set {
                // Only a real change invalidates parents and propagates. Sub-dictionaries are
                // updated even while painting is suspended; only the repaint is skipped.
                if (mShowModifications != value) {
                    mShowModifications = value;

                    if (!paintingIsSuspended) {
                        foreach (var parent in mParentControls.Keys) {
                            parent.Invalidate();
                        }
                    }

                    foreach (var s in mSubDictionaries) {
                        s.ShowModifications = value;
                    }
                }
            }
        }

        /// <summary>
        /// Suspension cascades to every sub-dictionary. Calls are not counted, so one
        /// ResumePainting ends any number of SuspendPainting calls.
        /// </summary>
        public void SuspendPainting() {
            paintingIsSuspended = true;
            foreach (var d in mSubDictionaries) {
                d.SuspendPainting();
            }
        }

        public void ResumePainting() {
            paintingIsSuspended = false;
            // Parents are repainted only when markers are shown, because otherwise nothing drawn
            // by the Paint handler would change.
            if (mShowModifications) {
                foreach (var parent in mParentControls.Keys) {
                    parent.Invalidate();
                }
            }
            foreach (var d in mSubDictionaries) {
                d.ResumePainting();
            }
        }

        public event EventHandler WasModifiedChanged;
        public event EventHandler WasModifiedByUserChanged;
        public event EventHandler HelperValueChanged;
        public event EventHandler HelperValueChangedByUser;

        protected void OnWasModifiedChanged(object sender, EventArgs args) {
            if (WasModifiedChanged != null) {
                WasModifiedChanged(sender, args);
            }
        }

        protected void OnWasModifiedByUserChanged(object sender, EventArgs args) {
            if (WasModifiedByUserChanged != null) {
                WasModifiedByUserChanged(sender, args);
            }
        }

        /// <summary>
        /// The sender is the bindable component passed from the handlers in
        /// AddParent(IBindingHelper), not the helper or this dictionary.
        /// </summary>
        protected void OnHelperValueChanged(object sender, EventArgs args) {
            if (HelperValueChanged != null) {
                HelperValueChanged(sender, args);
            }
        }

        protected void OnHelperValueChangedByUser(object sender, EventArgs args) {
            if (HelperValueChangedByUser != null) {
                HelperValueChangedByUser(sender, args);
            }
        }

        public bool WasModified {
            get {
                // True when this dictionary's own flag is set or any sub-dictionary reports
                // WasModified, recursively. The setter changes only the own flag and raises
                // WasModifiedChanged only when it flips.
                return mWasMofified || mSubDictionaries.Any(d => d.WasModified);
            }
            protected set {
                if (mWasMofified != value) {
                    mWasMofified = value;
                    OnWasModifiedChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool WasModifiedByUser {
            get {
                // Unlike WasModified, this returns only this dictionary's own flag;
                // sub-dictionaries are not consulted.
                return mWasMofifiedByUser;
            }
            protected set {
                if (mWasMofifiedByUser != value) {
                    mWasMofifiedByUser = value;
                    OnWasModifiedByUserChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Starts empty. showModifications sets the initial marker visibility without invalidating
        /// anything.
        /// </summary>
        public BindingHelperDictionary(bool showModifications) {
            mDic = new Dictionary<IBindableComponent, IBindingHelper>();
            mParentControls = new Dictionary<Control, int>();
            mSubDictionaries = new List<BindingHelperDictionary>();
            mShowModifications = showModifications;
        }

        /// <summary>
        /// Wires one helper into the dictionary. For each component it registers a parent (a
        /// Control's Parent, otherwise IHasParentControl.ParentControl) and forwards the helper's
        /// value events with that component as sender. It then hooks the helper's modification
        /// events once. Add calls this only for the first key of a given helper.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected void AddParent(IBindingHelper helper) {
            if (helper == null) {
                throw new ArgumentNullException("helper");
            }

            foreach (var c in helper.BindableComponents) {
                Control ctrl = c as Control;
                if (ctrl != null && ctrl.Parent != null) {
                    AddParent(ctrl.Parent);
                } else {
                    var hasParent = c as IHasParentControl;
                    if (hasParent != null && hasParent.ParentControl != null) {
                        AddParent(hasParent.ParentControl);
                    }
                }
                // The lambda captures c. A helper with two components therefore raises
                // HelperValueChanged twice per change, once with each component as sender.
                helper.ValueChanged += (sender, e) => {
                    OnHelperValueChanged(c, EventArgs.Empty);
                };
                helper.ValueChangedByUser += (sender, e) => {
                    OnHelperValueChangedByUser(c, EventArgs.Empty);
                };
            }
            helper.WasModifiedChanged += (sender, e) => {
                if (updatingModified || updatingModifiedByUser) {
                    return;
                }
                // A helper can only switch the dictionary flag on. A helper that goes back to
                // unmodified leaves WasModified true until SetModified clears it.
                WasModified = WasModified || helper.WasModified;
                if (!ShowModifications) {
                    return;
                }
                // Only the parents of Control components are invalidated here, although AddParent
                // also registered IHasParentControl parents.
                foreach (Control ctrl in from control in helper.BindableComponents.OfType<Control>()
                                         let parent = control.Parent
                                         where parent != null
                                         select parent) {
                    if (!paintingIsSuspended) {
                        ctrl.Invalidate();
                    }
                }
            };
            helper.WasModifiedByUserChanged += (sender, e) => {
                if (updatingModified || updatingModifiedByUser) {
                    return;
                }
                WasModifiedByUser = WasModifiedByUser || helper.WasModified;
                if (!ShowModifications) {
                    return;
                }
                foreach (Control ctrl in from control in helper.BindableComponents.OfType<Control>()
                                         let parent = control.Parent
                                         where parent != null
                                         select parent) {
                    if (!paintingIsSuspended) {
                        ctrl.Invalidate();
                    }
                }
            };
            // This runs regardless of this dictionary's ShowModifications, because the Paint
            // handler checks the helper's own ShowModifications.
            helper.ShowModificationsChanged += (sender, e) => {
                if (updatingModified || updatingModifiedByUser) {
                    return;
                }
                foreach (Control ctrl in from control in helper.BindableComponents.OfType<Control>()
                                         let parent = control.Parent
                                         where parent != null
                                         select parent) {
                    if (!paintingIsSuspended) {
                        ctrl.Invalidate();
                    }
                }
            };
        }

        /// <summary>
        /// Registers a parent once; later registrations only raise its count. The Paint handler
        /// draws a 2-pixel bar ending one pixel left of each marked child. For example, a child at
        /// Left 100, Top 20, Height 23 gets the rectangle x 97, y 20, width 2, height 22.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected void AddParent(Control parent) {
            if (parent == null) {
                throw new ArgumentNullException("parent");
            }

            if (mParentControls.ContainsKey(parent)) {
                mParentControls[parent]++;
                return;
            }
            mParentControls[parent] = 1;

            parent.Paint += (sender, e) => {
                // Drawing is skipped during suspension and while SetModified rewrites flags.
                // SetModified invalidates the parents afterwards, so the final state is painted.
                if (paintingIsSuspended || updatingModified || updatingModifiedByUser) {
                    return;
                }
                foreach (Control ctrl in parent.Controls) {
                    IBindingHelper hlp;
                    // The child control itself is the lookup key. Only visible children that are
                    // registered components, and whose helper shows modifications, get a bar.
                    if (ctrl.Visible && mDic.TryGetValue(ctrl, out hlp) && hlp.ShowModifications) {
                        if (hlp.WasModified || hlp.WasModifiedByUser) {
                            // Blue marks user modification. LightBlue marks modification without
                            // user involvement.
                            Brush b = hlp.WasModifiedByUser ? Brushes.Blue : Brushes.LightBlue;
                            e.Graphics.FillRectangle(b, ctrl.Left - 3, ctrl.Top, 2, ctrl.Height - 1);
                        }
                    }
                }
            };
        }

        #region IDictionary<IBindableComponent,IBindingHelper> Members

        /// <summary>
        /// The getter throws KeyNotFoundException with its own message. The setter replaces the
        /// entry directly and, unlike Add, wires no events or parents.
        /// </summary>
        public IBindingHelper this[IBindableComponent key] {
            get {
                IBindingHelper value;
                if (!mDic.TryGetValue(key, out value)) {
                    throw new KeyNotFoundException("IBindableComponent not found in Dictionary");
                }
                return value;
            }
            set {
                mDic[key] = value;
            }
        }

        public ICollection<IBindableComponent> Keys {
            get {
                return mDic.Keys;
            }
        }

        public ICollection<IBindingHelper> Values {
            get {
                return mDic.Values;
            }
        }

        #endregion

        #region ICollection<KeyValuePair<IBindableComponent,IBindingHelper>> Members

        public int Count {
            get {
                return mDic.Count;
            }
        }

        public bool IsReadOnly {
            get {
                return false;
            }
        }

        public bool ContainsKey(IBindableComponent key) {
            return mDic.ContainsKey(key);
        }

        /// <summary>
        /// Registers the helper under each of its components and returns it with its own type, so
        /// it can be created and stored in one expression. A helper with no components is not
        /// stored and gets no event wiring.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public TBindingHelper Add<TBindingHelper>(TBindingHelper value) where TBindingHelper : class, IBindingHelper {
            if (value == null) {
                throw new ArgumentNullException("value");
            }

            foreach (IBindableComponent c in value.BindableComponents) {
                Add(c, value);
            }
            return value;
        }

        /// <summary>
        /// Duplicate adds are ignored. The sub-dictionary takes this dictionary's current
        /// ShowModifications.
        /// </summary>
        public void AddSubDictionary(BindingHelperDictionary subDictionary) {
            if (mSubDictionaries.Contains(subDictionary)) {
                return;
            }
            subDictionary.ShowModifications = this.ShowModifications;
            // Reading the event inside the class gives its current delegate. Only handlers
            // subscribed to this dictionary at this moment are added to the sub-dictionary, not
            // handlers subscribed later.
            subDictionary.WasModifiedChanged += this.WasModifiedChanged;
            subDictionary.WasModifiedByUserChanged += this.WasModifiedByUserChanged;
            subDictionary.HelperValueChanged += this.HelperValueChanged;
            subDictionary.HelperValueChangedByUser += this.HelperValueChangedByUser;
            mSubDictionaries.Add(subDictionary);
        }

        /// <summary>
        /// Unhooks using this dictionary's current handler lists. The sub-dictionary keeps the
        /// ShowModifications and suspension state it was last given.
        /// </summary>
        public void RemoveSubDictionary(BindingHelperDictionary subDictionary) {
            if (!mSubDictionaries.Contains(subDictionary)) {
                return;
            }
            subDictionary.WasModifiedChanged -= this.WasModifiedChanged;
            subDictionary.WasModifiedByUserChanged -= this.WasModifiedByUserChanged;
            subDictionary.HelperValueChanged -= this.HelperValueChanged;
            subDictionary.HelperValueChangedByUser -= this.HelperValueChangedByUser;
            mSubDictionaries.Remove(subDictionary);
        }

        /// <summary>
        /// A null sequence adds nothing. Components go through Add one by one, so a component
        /// already present throws ArgumentException from Dictionary.Add partway through, and the
        /// entries added before it stay.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public void AddRange(IEnumerable<IBindingHelper> values) {
            if (values == null) {
                return;
            }
            foreach (IBindingHelper helper in values) {
                foreach (IBindableComponent c in helper.BindableComponents) {
                    Add(c, helper);
                }
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public void AddRange(params IBindingHelper[] values) {
            if ((values == null) || (values.Length == 0)) {
                return;
            }
            // The cast selects the IEnumerable overload instead of recursing into this params
            // overload.
            AddRange((IEnumerable<IBindingHelper>)values);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public void Add(IBindableComponent key, IBindingHelper value) {
            if (value == null) {
                throw new ArgumentNullException("value");
            }

            // This check must run before mDic.Add, because afterwards the helper is always found.
            // ContainsValue scans all values.
            bool helperKnown = mDic.ContainsValue(value);

            // A duplicate key throws here, before any event wiring.
            mDic.Add(key, value);

            // Event handlers are attached only on the first Add of a helper, since AddParent
            // already covers all of its components.
            if (!helperKnown) {
                this.AddParent(value);
            }

            if (this.DebugMode) {
                foreach (IBindableComponent c in value.BindableComponents) {
                    Control ctrl = c as Control;
                    if (ctrl != null) {
                        ctrl.BackColor = System.Drawing.Color.LightPink;
                    }
                }
            }
        }

        /// <summary>
        /// Drops only the entry. Event subscriptions and parent registrations made for the helper
        /// stay in place.
        /// </summary>
        public bool Remove(IBindableComponent key) {
            return mDic.Remove(key);
        }

        public bool TryGetValue(IBindableComponent key, out IBindingHelper value) {
            return mDic.TryGetValue(key, out value);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        void ICollection<KeyValuePair<IBindableComponent, IBindingHelper>>.Add(KeyValuePair<IBindableComponent, IBindingHelper> item) {
            ((IDictionary<IBindableComponent, IBindingHelper>)this.mDic).Add(item);
            // Unlike Add(key, value), this calls AddParent on every call, so a helper already
            // present is subscribed again.
            this.AddParent(item.Value);
        }

        public void Clear() {
            // Iterates a copy because RemoveSubDictionary removes from mSubDictionaries, which
            // would break an enumerator over the live list.
            foreach (var d in new List<BindingHelperDictionary>(mSubDictionaries)) {
                this.RemoveSubDictionary(d);
            }
            mDic.Clear();
            // Only the counts are dropped; Paint handlers already attached to those parents stay
            // subscribed.
            mParentControls.Clear();
        }

        public bool Contains(KeyValuePair<IBindableComponent, IBindingHelper> item) {
            return ((IDictionary<IBindableComponent, IBindingHelper>)this.mDic).Contains(item);
        }

        protected void CopyTo(KeyValuePair<IBindableComponent, IBindingHelper>[] array, int arrayIndex) {
            ((IDictionary<IBindableComponent, IBindingHelper>)this.mDic).CopyTo(array, arrayIndex);
        }

        void ICollection<KeyValuePair<IBindableComponent, IBindingHelper>>.CopyTo(KeyValuePair<IBindableComponent, IBindingHelper>[] array, int arrayIndex) {
            this.CopyTo(array, arrayIndex);
        }

        bool ICollection<KeyValuePair<IBindableComponent, IBindingHelper>>.Remove(KeyValuePair<IBindableComponent, IBindingHelper> item) {
            return ((IDictionary<IBindableComponent, IBindingHelper>)this.mDic).Remove(item);
        }

        #endregion

        #region IEnumerable<KeyValuePair<IBindableComponent,IBindingHelper>> Members

        public IEnumerator<KeyValuePair<IBindableComponent, IBindingHelper>> GetEnumerator() {
            return mDic.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return ((System.Collections.IEnumerable)this.mDic).GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Pushes each helper's data to its control, then recurses into sub-dictionaries. A helper
        /// stored under several keys appears several times in Values and is flushed once per key.
        /// </summary>
        public void FlushToControls() {
            foreach (var helper in Values) {
                helper.FlushToControl();
            }
            foreach (var d in mSubDictionaries) {
                d.FlushToControls();
            }
        }

        /// <summary>
        /// Same traversal as FlushToControls in the data direction, including one call per key for
        /// helpers that have several components.
        /// </summary>
        public void FlushToData() {
            foreach (var helper in Values) {
                helper.FlushToData();
            }
            foreach (var d in mSubDictionaries) {
                d.FlushToData();
            }
        }

        /// <summary>
        /// With applyToAllItems, each helper's WasModified becomes value, and its WasModifiedByUser
        /// survives only when value is true. SetModified(false) therefore clears both flags
        /// everywhere, while SetModified(true) marks every helper modified and leaves user flags as
        /// they were. Without applyToAllItems, only the dictionaries' own flags change and nothing
        /// is repainted.
        /// </summary>
        public void SetModified(bool value, bool applyToAllItems = true) {
            if (applyToAllItems) {
                updatingModified = true;
                foreach (IBindingHelper helper in Values) {
                    helper.WasModified = value;
                    helper.WasModifiedByUser = helper.WasModifiedByUser && value;
                }
                updatingModified = false;
            }

            // The own flag is set after the helper loop, so WasModifiedChanged is raised once from
            // here rather than through helper handlers.
            WasModified = value;
            WasModifiedByUser = WasModifiedByUser && value;

            foreach (var d in mSubDictionaries) {
                d.SetModified(value, applyToAllItems);
            }

            if (!paintingIsSuspended && applyToAllItems) {
                foreach (var parent in mParentControls.Keys) {
                    parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// Setting user modification to true also sets WasModified. Setting it to false leaves
        /// WasModified unchanged, and the helpers' WasModified is never touched here.
        /// </summary>
        public void SetModifiedByUser(bool value, bool applyToAllItems = true) {
            if (applyToAllItems) {
                updatingModifiedByUser = true;
                foreach (IBindingHelper helper in Values) {
                    helper.WasModifiedByUser = value;
                }
                updatingModifiedByUser = false;
            }

            WasModifiedByUser = value;
            WasModified = WasModified || value;

            foreach (var d in mSubDictionaries) {
                d.SetModifiedByUser(value, applyToAllItems);
            }

            if (!paintingIsSuspended && applyToAllItems) {
                foreach (var parent in mParentControls.Keys) {
                    parent.Invalidate();
                }
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Disposes each helper once per key it is stored under, then clears the dictionary.
        /// isDisposed makes repeated calls do nothing. With disposing false, nothing happens.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if(disposing && !this.isDisposed) {
                foreach(var kv in this) {
                    kv.Value.Dispose();
                }
                this.Clear();
                this.isDisposed = true;
            }
        }

        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
