/*
 * Static WinForms helpers for several jobs: calling a control's protected SetStyle and
 * UpdateStyles by reflection, numbering tab order for a parent's children or for a
 * TableLayoutPanel's grid, walking a grid by row or by column, converting between CheckState and
 * bool?, and moving focus. GetLeafControls walks the control tree depth-first in TabIndex order,
 * and SelectFirstVisibleControl builds on it. GetActiveControlRecursive follows ActiveControl
 * chains through nested containers. Both SetTabIndices overloads use one running counter:
 * ensureFirst is numbered first, then the rest, then ensureLast. BeginFocus and
 * BeginSelectNextControl defer their work through BeginInvoke, so the control's window handle must
 * already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using log4net;

namespace Utilities.Components
{
    public static class ControlUtils
    {
        /// <summary>
        /// Logger named after this class; only SetStyle writes to it, at debug level.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region SetStyle UpdateStyles
        public static bool SetStyle(Control control, ControlStyles style, bool value)
        {
            if (control == null)
            {
                throw new ArgumentNullException(nameof(control));
            }
            // SetStyle is protected on Control, so it is looked up by reflection on the runtime
            // type with non-public instance binding; if the lookup finds nothing, false is
            // returned.
            System.Reflection.MethodInfo setStyle = control.GetType().GetMethod("SetStyle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (setStyle != null)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(setStyle.ToString());
                }
                // Exceptions raised inside SetStyle reach the caller wrapped in
                // TargetInvocationException, whereas UpdateStyles below turns them into false.
                setStyle.Invoke(control, new object[] { style, value });
                return true;
            }
            return false;
        }

        public static bool UpdateStyles(Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException(nameof(control));
            }
            // Same reflection lookup as SetStyle; call it after SetStyle calls so that the changed
            // style bits are applied to the window.
            System.Reflection.MethodInfo updateStyles = control.GetType().GetMethod("UpdateStyles", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (updateStyles != null)
            {
                // Any exception from the invoked method yields false instead of propagating.
                try
                {
                    updateStyles.Invoke(control, new object[] { });
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Numbers tab stops from 0: first ensureFirst in its own order, then every other direct
        /// child in Controls order, then ensureLast. Example: children A, B, C, D with ensureFirst
        /// [C] and ensureLast [A] give C=0, B=1, D=2, A=3. Controls in the two lists are numbered
        /// even if they are not children of parentCtrl.
        /// </summary>
        public static void SetTabIndices(this Control parentCtrl, IEnumerable<Control> ensureFirst = null, IEnumerable<Control> ensureLast = null)
        {
            if (parentCtrl == null)
            {
                throw new ArgumentNullException(nameof(parentCtrl));
            }
            int tabIndex = 0;
            if (ensureFirst != null)
            {
                foreach (Control ctrl in ensureFirst)
                {
                    ctrl.TabIndex = tabIndex;
                    ++tabIndex;
                }
            }
            foreach (Control ctrl in parentCtrl.Controls)
            {
                // Contains re-enumerates the list for each child, so both lists should be
                // repeatable sequences, not one-shot iterators.
                if (ensureFirst != null && ensureFirst.Contains(ctrl))
                {
                    continue;
                }
                if (ensureLast != null && ensureLast.Contains(ctrl))
                {
                    continue;
                }
                ctrl.TabIndex = tabIndex;
                ++tabIndex;
            }
            if (ensureLast != null)
            {
                foreach (Control ctrl in ensureLast)
                {
                    ctrl.TabIndex = tabIndex;
                    ++tabIndex;
                }
            }
        }

        /// <summary>
        /// Uses the same numbering scheme as the Control overload, but the middle part walks the
        /// grid cells instead of the Controls collection; empty cells are skipped without using up
        /// an index.
        /// </summary>
        public static void SetTabIndices(this TableLayoutPanel tlp, FlowDirection direction = FlowDirection.LeftToRight, IEnumerable<Control> ensureFirst = null, IEnumerable<Control> ensureLast = null)
        {
            if (tlp == null)
            {
                throw new ArgumentNullException(nameof(tlp));
            }
            int tabIndex = 0;
            if (ensureFirst != null)
            {
                foreach (Control ctrl in ensureFirst)
                {
                    ctrl.TabIndex = tabIndex;
                    ++tabIndex;
                }
            }
            // LeftToRight goes row by row and TopDown goes column by column. In a 2x2 grid,
            // LeftToRight visits (col,row) (0,0),(1,0),(0,1),(1,1), while TopDown visits
            // (0,0),(0,1),(1,0),(1,1).
            switch (direction)
            {
                case FlowDirection.LeftToRight:
                    for (int row = 0; row < tlp.RowCount; ++row)
                    {
                        for (int col = 0; col < tlp.ColumnCount; ++col)
                        {
                            Control ctrl = tlp.GetControlFromPosition(col, row);
                            if (ctrl == null)
                            {
                                continue;
                            }
                            if (ensureFirst != null && ensureFirst.Contains(ctrl))
                            {
                                continue;
                            }
                            if (ensureLast != null && ensureLast.Contains(ctrl))
                            {
                                continue;
                            }
                            ctrl.TabIndex = tabIndex;
                            ++tabIndex;
                        }
                    }
                    break;
                case FlowDirection.TopDown:
                    for (int col = 0; col < tlp.ColumnCount; ++col)
                    {
                        for (int row = 0; row < tlp.RowCount; ++row)
                        {
                            Control ctrl = tlp.GetControlFromPosition(col, row);
                            if (ctrl == null)
                            {
                                continue;
                            }
                            if (ensureFirst != null && ensureFirst.Contains(ctrl))
                            {
                                continue;
                            }
                            if (ensureLast != null && ensureLast.Contains(ctrl))
                            {
                                continue;
                            }
                            ctrl.TabIndex = tabIndex;
                            ++tabIndex;
                        }
                    }
                    break;
                default:
                    // Any other direction throws here, after ensureFirst has already been
                    // renumbered.
                    throw new ArgumentException("direction must be FlowDirection.LeftToRight or FlowDirection.TopDown");
            }
            if (ensureLast != null)
            {
                foreach (Control ctrl in ensureLast)
                {
                    ctrl.TabIndex = tabIndex;
                    ++tabIndex;
                }
            }
        }

        /// <summary>
        /// Yields the grid's controls in the same cell order that SetTabIndices uses. Because this
        /// is an iterator, the null check and the direction check run only when enumeration starts,
        /// not at the call.
        /// </summary>
        public static IEnumerable<Control> EnumerateControls(this TableLayoutPanel tlp, FlowDirection direction = FlowDirection.LeftToRight)
        {
            if (tlp == null)
            {
                throw new ArgumentNullException(nameof(tlp));
            }
            switch (direction)
            {
                case FlowDirection.LeftToRight:
                    for (int row = 0; row < tlp.RowCount; ++row)
                    {
                        for (int col = 0; col < tlp.ColumnCount; ++col)
                        {
                            Control ctrl = tlp.GetControlFromPosition(col, row);
                            if (ctrl != null)
                            {
                                yield return ctrl;
                            }
                        }
                    }
                    break;
                case FlowDirection.TopDown:
                    for (int col = 0; col < tlp.ColumnCount; ++col)
                    {
                        for (int row = 0; row < tlp.RowCount; ++row)
                        {
                            Control ctrl = tlp.GetControlFromPosition(col, row);
                            if (ctrl != null)
                            {
                                yield return ctrl;
                            }
                        }
                    }
                    break;
                default:
                    throw new ArgumentException("direction must be FlowDirection.LeftToRight or FlowDirection.TopDown");
            }
        }

        /// <summary>
        /// Indeterminate maps to null whatever defaultValue is; defaultValue is returned only for a
        /// value outside the three named states.
        /// </summary>
        public static bool? ToBool(this CheckState state, bool? defaultValue = null)
        {
            switch (state)
            {
                case CheckState.Indeterminate:
                    return default;
                case CheckState.Checked:
                    return true;
                case CheckState.Unchecked:
                    return false;
            }
            return defaultValue;
        }

        public static CheckState ToCheckState(this bool? value)
        {
            // Inverse of ToBool: null becomes Indeterminate.
            return value == null ? CheckState.Indeterminate : (value.Value ? CheckState.Checked : CheckState.Unchecked);
        }

        /// <summary>
        /// Gets the active control in the Control.<para/>
        /// If it is DataGridView, ButtonBase, TextBoxBase, ComboBox or UpDownBase then return the ctrl<para/>
        /// else there might be more controls for own user defined custom control implementing the ContainerControl,
        /// so get the ActiveControl for that control as well.
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns>The active control</returns>
        public static Control GetActiveControlRecursive(Control ctrl)
        {
            // These editor types end the descent even when they contain child controls of their
            // own.
            if (ctrl is DataGridView || ctrl is ButtonBase || ctrl is TextBoxBase || ctrl is ComboBox || ctrl is UpDownBase)
            {
                return ctrl;
            }
            // A container with no active control, or any control that is not a container, ends the
            // descent and is returned itself.
            return ctrl is ContainerControl container && container.ActiveControl != null ? GetActiveControlRecursive(container.ActiveControl) : ctrl;
        }
        public static Control GetActiveControlRecursive(this Form form)
        {
            // Returns null when the form has no active control, since null fails both type tests
            // and falls through.
            return GetActiveControlRecursive(form.ActiveControl);
        }
        public static bool SupportsEnterToTab(this Control ctrl)
        {
            // Multiline text boxes are excluded, and button types other than RadioButton and
            // CheckBox are not listed.
            return (ctrl is TextBoxBase textBoxBase && !textBoxBase.Multiline) || ctrl is ComboBox || ctrl is RadioButton || ctrl is CheckBox || ctrl is UpDownBase;
        }
        public static IEnumerable<Control> GetLeafControls(Control ctrl, bool onlyVisible = true)
        {
            // When onlyVisible is set, a hidden control cuts off its whole subtree.
            if (!ctrl.Visible && onlyVisible)
            {
                yield break;
            }
            if (!ctrl.HasChildren || ctrl is UpDownBase)
            {
                yield return ctrl;
            }
            // Children are visited in ascending TabIndex, so leaves come out depth-first in tab
            // order. OrderBy is stable, so children with equal TabIndex values keep their Controls
            // order.
            foreach (Control childCtrl in ctrl.Controls.OfType<Control>().OrderBy(c => c.TabIndex))
            {
                foreach (Control grandChildCtrl in GetLeafControls(childCtrl, onlyVisible))
                {
                    yield return grandChildCtrl;
                }
            }
        }
        public static Control SelectFirstVisibleControl(this ContainerControl parent)
        {
            // The first leaf with TabStop set is chosen; if there is none, ActiveControl is set to
            // null.
            Control control = GetLeafControls(parent).FirstOrDefault(c => c.TabStop);
            parent.ActiveControl = control;
            return control;
        }

        public static void BeginFocus(this Control control)
        {
            // BeginInvoke posts the call to the UI thread's message queue, so focus moves after
            // the current event handler returns, and the call may be made from other threads; it
            // throws if the control has no window handle yet.
            control.BeginInvoke(new MethodInvoker(() =>
            {
                control.Focus();
            }));
        }
        public static void BeginSelectNextControl(this Control control, Control referenceControl, bool forward, bool tabStopOnly, bool nested, bool wrap)
        {
            // Deferred like BeginFocus, with the arguments passed straight to SelectNextControl.
            control.BeginInvoke(new MethodInvoker(() =>
            {
                control.SelectNextControl(referenceControl, forward, tabStopOnly, nested, wrap);
            }));
        }
    }
}
