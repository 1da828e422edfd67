/*
 * Implements a grid cell that stores a value but shows and edits it through a drop-down. It maps
 * between stored values and displayed text either through a bound DataSource, which is a DataTable
 * or any IEnumerable read with ValueMember and DisplayMember, or through a local Items list used
 * when no DataSource is set. Setter changes reach the grid's editing combo box only while that box
 * is editing this cell's row, as decided by OwnsEditingComboBox. InitializeEditingControl loads
 * the box when editing starts, ParseFormattedValue turns its selection or text back into a stored
 * value, and DetachEditingControl empties it when editing ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Utilities.Components
{
    public class DgvComboBoxCell : DataGridViewTextBoxCell
    {
        public DgvComboBoxCell()
        {
            // Every change to the local list, including each Add made while copying, calls
            // SetItems with the list itself. SetItems skips the copy when given mItems, so this
            // call only reloads an editing combo box that belongs to this row. It then repaints.
            mItems = new BindingList<object>();
            mItems.ListChanged += (sender, e) =>
            {
                SetItems(RowIndex, mItems);
                OnCommonChange();
            };
        }

        /// <summary>
        /// Alignment groups checked by TranslateAlignment; an alignment in neither group maps to
        /// Left.
        /// </summary>
        private static readonly DataGridViewContentAlignment[] anyRight = new DataGridViewContentAlignment[] { DataGridViewContentAlignment.TopRight, DataGridViewContentAlignment.MiddleRight, DataGridViewContentAlignment.BottomRight };

        private static readonly DataGridViewContentAlignment[] anyCenter = new DataGridViewContentAlignment[] { DataGridViewContentAlignment.TopCenter, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.BottomCenter };

        /// <summary>
        /// Lookups by ValueMember and DisplayMember also find non-public instance properties, not
        /// just public ones.
        /// </summary>
        const BindingFlags getPropertyBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Name of the row property or DataTable column holding the stored value. Null is stored as
        /// an empty string, and a change is copied to the editing combo box only when it is editing
        /// this cell's row.
        /// </summary>
        public string ValueMember
        {
            get => mValueMember;
            set
            {
                if (value == null) value = string.Empty;

                if (mValueMember != value)
                {
                    mValueMember = value;
                    if (OwnsEditingComboBox(RowIndex))
                    {
                        EditingComboBox.ValueMember = value;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same rules as ValueMember, for the property or column whose text is shown.
        /// </summary>
        public string DisplayMember
        {
            get => mDisplayMember;
            set
            {
                if (value == null) value = string.Empty;

                if (mDisplayMember != value)
                {
                    mDisplayMember = value;
                    if (OwnsEditingComboBox(RowIndex))
                    {
                        EditingComboBox.DisplayMember = value;
                    }
                }
            }
        }

        object mDataSource;
        /// <summary>
        /// While non-null, the local Items list is neither maintained nor loaded into the editor,
        /// and GetFormattedValue and ParseFormattedValue search this source instead.
        /// </summary>
        public object DataSource
        {
            get => mDataSource;
            set
            {
                if (mDataSource != value)
                {
                    mDataSource = value;
                    if (OwnsEditingComboBox(RowIndex))
                    {
                        EditingComboBox.DataSource = value;
                    }
                }
            }
        }

        /// <summary>
        /// When set, reflection lookups read properties from this type instead of from each row's
        /// runtime type.
        /// </summary>
        public Type DataSourceType { get; set; }

        private readonly BindingList<object> mItems;
        private string mValueMember = string.Empty;
        private string mDisplayMember = string.Empty;

        /// <summary>
        /// Setting copies the given items into the existing list rather than replacing it, and only
        /// when DataSource is null; a null value empties the list.
        /// </summary>
        public IList<object> Items
        {
            get => mItems;
            set
            {
                SetItems(RowIndex, value);
                OnCommonChange();
            }
        }

        /// <summary>
        /// Needs the cell to be in a grid. Throws InvalidCastException when the grid's current
        /// editing control is of another type.
        /// </summary>
        private DgvComboBoxEditingControl EditingComboBox
        {
            get
            {
                if (!(DataGridView.EditingControl is DgvComboBoxEditingControl comboBox))
                {
                    throw new InvalidCastException("EditingControl is not a DgvComboBoxEditingControl");
                }

                return comboBox;
            }
        }

        private static readonly Type defaultEditType = typeof(DgvComboBoxEditingControl);

        public override Type EditType => defaultEditType;

        private static readonly Type defaultValueType = typeof(string);

        /// <summary>
        /// Falls back to string when the base value type is null.
        /// </summary>
        public override Type ValueType => base.ValueType != null ? base.ValueType : defaultValueType;

        public override object Clone()
        {
            if (!(base.Clone() is DgvComboBoxCell result))
            {
                throw new InvalidCastException("base.clone() did not return a DgvComboBoxCell");
            }

            // Items are copied only for unbound cells, because a cell with a DataSource does not
            // use them.
            if (this.DataSource == null)
            {
                result.Items.Clear();
                foreach (object item in this.Items)
                    result.Items.Add(item);
            }

            result.ValueMember = this.ValueMember;
            result.DisplayMember = this.DisplayMember;
            result.DataSource = this.DataSource;

            return result;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DetachEditingControl()
        {
            // Unbinds and clears the combo box before the base detach, so the next cell that
            // reuses the editing control starts with no list, members, text or selection from this
            // one. Throws if the cell is not in a grid or the grid has no editing control.
            DataGridView dataGridView = DataGridView;

            if (dataGridView == null || dataGridView.EditingControl == null)
            {
                throw new InvalidOperationException("Cell is detached or its grid has no editing control.");
            }

            if (dataGridView.EditingControl is ComboBox comboBox)
            {
                comboBox.DataSource = null;
                comboBox.ValueMember = null;
                comboBox.DisplayMember = null;
                comboBox.Text = string.Empty;
                comboBox.SelectedIndex = -1;
            }

            base.DetachEditingControl();
        }

        /// <summary>
        /// Moves the editing control down so it sits in the middle or at the bottom of a taller
        /// cell, matching the vertical part of the alignment. Top alignments, and cells no taller
        /// than the preferred height, are left alone. Example: bounds 30 high and preferred height
        /// 22 give Y + 4 for MiddleLeft and Y + 8 for BottomLeft.
        /// </summary>
        private Rectangle GetAdjustedEditingControlBounds(Rectangle editingControlBounds, DataGridViewCellStyle cellStyle)
        {
            int editControlRequiredHeight = PreferredSize.Height;
            if (editControlRequiredHeight < editingControlBounds.Height)
            {
                switch (cellStyle.Alignment)
                {
                    case DataGridViewContentAlignment.MiddleRight:
                    case DataGridViewContentAlignment.MiddleCenter:
                    case DataGridViewContentAlignment.MiddleLeft:
                        editingControlBounds.Y += (editingControlBounds.Height - editControlRequiredHeight) / 2;
                        break;
                    case DataGridViewContentAlignment.BottomRight:
                    case DataGridViewContentAlignment.BottomCenter:
                    case DataGridViewContentAlignment.BottomLeft:
                        editingControlBounds.Y += editingControlBounds.Height - editControlRequiredHeight;
                        break;
                }
            }

            return editingControlBounds;
        }

        /// <summary>
        /// Moves the base error icon bounds 16 pixels to the right in right-to-left grids and 16
        /// pixels to the left otherwise.
        /// </summary>
        protected override Rectangle GetErrorIconBounds(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex)
        {
            var r = base.GetErrorIconBounds(graphics, cellStyle, rowIndex);
            if (DataGridView.RightToLeft == RightToLeft.Yes)
            {
                r.X = r.Left + 16;
            }
            else
            {
                r.X = r.Left - 16;
            }

            return r;
        }

        /// <summary>
        /// Turns a stored value into display text by finding the source row whose ValueMember
        /// equals the value and reading that row's DisplayMember. If no source is set, no row
        /// matches or no property is found, base formatting of the raw value is used.
        /// </summary>
        protected override object GetFormattedValue(object value,
            int rowIndex,
            ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter,
            TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            // Handle the (very common) case where the value is a DataTable
            if (DataSource is DataTable dataTable)
            {
                // Equals compares the boxed column value with the stored value, so the types must
                // match as well. An int 5 does not match a long 5.
                DataRow row = dataTable.AsEnumerable().FirstOrDefault(row => Equals(row[ValueMember], value));
                if (row != null)
                {
                    return Convert.ToString(row[DisplayMember], CultureInfo.CurrentCulture);
                }
            }

            // Generic case - use reflection
            if (DataSource is IEnumerable dataSourceEnumerable)
            {
                // The property is resolved from the first row's type, or from DataSourceType, and
                // reused for the remaining rows. While it stays null, each row tries again.
                var piValue = (PropertyInfo)null;

                // Search data source for match by ValueMember property (i.e. where the ValueMember property of a Item = value)
                object row = dataSourceEnumerable.Cast<object>().FirstOrDefault(row =>
                {
                    var rowType = DataSourceType != null ? DataSourceType : row.GetType();
                    if (piValue == null)
                    {
                        piValue = rowType.GetProperty(ValueMember, getPropertyBindingFlags);
                    }

                    return Equals(piValue?.GetValue(row, null), value);
                });
                if (row != null)
                {
                    // Found matching row - use type of row
                    // Use DataSourceType if available otherwise use row type
                    Type rowType = DataSourceType != null ? DataSourceType : row.GetType();

                    // First try to find a property matched to the DisplayMember and fall back to ValueMember
                    PropertyInfo pi = (rowType.GetProperty(DisplayMember, getPropertyBindingFlags) ??
                                      rowType.GetProperty(ValueMember, getPropertyBindingFlags));
                    if (pi != null)
                    {
                        return Convert.ToString(pi.GetValue(row, null), CultureInfo.CurrentCulture);
                    }
                }
            }

            return base.GetFormattedValue(value,
                rowIndex,
                ref cellStyle,
                valueTypeConverter,
                formattedValueTypeConverter,
                context);
        }

        /// <summary>
        /// Prefers the editing box's current selection: SelectedValue when the box is bound,
        /// otherwise the selected item itself. Only when nothing is selected, as after typing free
        /// text, is the text matched against DisplayMember in the source and that row's ValueMember
        /// returned. Failing that, base parsing applies.
        /// </summary>
        public override object ParseFormattedValue(object formattedValue,
            DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter,
            TypeConverter valueTypeConverter)
        {
            // Attempt to find a value that fits by searching DataSource for a matching
            // DisplayMember property, using the ValueMember property as the return value

            var comboBox = EditingComboBox;
            if (comboBox != null && comboBox.SelectedIndex != -1)
            {
                return comboBox.DataSource != null ? comboBox.SelectedValue : comboBox.SelectedItem;
            }

            // Handle the (very common) case where the value is a DataTable
            if (DataSource is DataTable dataTable)
            {
                // The first row whose DisplayMember equals the text wins, so duplicate display
                // texts resolve to the earliest row's value.
                DataRow row = dataTable.AsEnumerable().FirstOrDefault(row => Equals(row[DisplayMember], formattedValue));
                if (row != null)
                {
                    return row[ValueMember];
                }
            }

            if (DataSource is IEnumerable dataSourceEnumerable)
            {
                // Search data source for match by DisplayMemeber property (i.e. where the DisplayMeber property of a Item = value)
                var piDisplay = (PropertyInfo)null;
                object row = dataSourceEnumerable.Cast<object>().FirstOrDefault(row =>
                {
                    var rowType = DataSourceType != null ? DataSourceType : row.GetType();
                    if (piDisplay == null)
                    {
                        piDisplay = rowType.GetProperty(DisplayMember, getPropertyBindingFlags);
                    }

                    return Equals(piDisplay?.GetValue(row, null), formattedValue);
                });

                if (row != null)
                {
                    // Found match - look for ValueMember property and return this value
                    Type rowType = DataSourceType != null ? DataSourceType : row.GetType();
                    var pi = rowType.GetProperty(ValueMember, getPropertyBindingFlags);
                    if (pi != null)
                    {
                        return pi.GetValue(row, null);
                    }
                }
            }

            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }

        /// <summary>
        /// Loads the combo box for this cell: the members and source are applied, items are copied
        /// in only when unbound, and then the stored value is selected.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            if (DataGridView.EditingControl is ComboBox comboBox)
            {
                // ValueMember and DisplayMember are assigned before DataSource, so they are
                // already in place when the binding is made.
                comboBox.ValueMember = ValueMember;
                comboBox.DisplayMember = DisplayMember;
                comboBox.DataSource = DataSource;
                // Do we need to populate the editing control with Items? If so - do it
                if (comboBox.DataSource == null)
                {
                    comboBox.Items.Clear();
                    foreach (object item in Items)
                    {
                        comboBox.Items.Add(item);
                    }
                }

                try
                {
                    comboBox.SelectedValue = Value;
                    if (comboBox.SelectedIndex == -1)
                    {
                        // Assignment didn't stick - fall back to showing the value as text
                        comboBox.Text = string.Format(CultureInfo.CurrentCulture, "{0}", Value ?? string.Empty);
                    }
                }
                catch
                {
                    // For some reason failed to assign using the provided selected value
                    comboBox.Text = string.Format(CultureInfo.CurrentCulture, "{0}", Value ?? string.Empty);
                }
            }
        }
        /// <summary>
        /// Every key begins editing, whatever the key.
        /// </summary>
        public override bool KeyEntersEditMode(KeyEventArgs e)
        {
            return true;
        }

        /// <summary>
        /// Repaints after an Items change. A cell with RowIndex -1, which is the template or a
        /// shared cell, invalidates its whole column, while an unshared cell updates only itself.
        /// Nothing happens outside a grid or while the grid is being disposed.
        /// </summary>
        void OnCommonChange()
        {
            if (DataGridView != null && !DataGridView.IsDisposed && !DataGridView.Disposing)
            {
                if (RowIndex == -1)
                {
                    DataGridView.InvalidateColumn(ColumnIndex);
                }
                else
                {
                    DataGridView.UpdateCellValue(ColumnIndex, RowIndex);
                }
            }
        }

        /// <summary>
        /// True only when the cell has a real row index and the grid's current editing control is a
        /// ComboBox editing that same row. Shared and template cells never own it.
        /// </summary>
        private bool OwnsEditingComboBox(int rowIndex)
        {
            return rowIndex != -1 && DataGridView != null && DataGridView.EditingControl is ComboBox comboBox && rowIndex == ((IDataGridViewEditingControl)comboBox).EditingControlRowIndex;
        }

        public override void PositionEditingControl(
            bool setLocation,
            bool setSize,
            Rectangle cellBounds,
            Rectangle cellClip,
            DataGridViewCellStyle cellStyle,
            bool singleVerticalBorderAdded,
            bool singleHorizontalBorderAdded,
            bool isFirstDisplayedColumn,
            bool isFirstDisplayedRow)
        {
            if (cellStyle == null)
            {
                // The cell's own Style stands in when no style is passed.
                cellStyle = Style;
            }
            Rectangle editingControlBounds = PositionEditingPanel(
                cellBounds,
                cellClip,
                cellStyle,
                singleVerticalBorderAdded,
                singleHorizontalBorderAdded,
                isFirstDisplayedColumn,
                isFirstDisplayedRow);
            // Applies the vertical centring or bottom placement on top of the base panel
            // placement.
            editingControlBounds = GetAdjustedEditingControlBounds(editingControlBounds, cellStyle);
            DataGridView.EditingControl.Location = new Point(editingControlBounds.X, editingControlBounds.Y);
            DataGridView.EditingControl.Size = new Size(editingControlBounds.Width, editingControlBounds.Height);
        }

        /// <summary>
        /// Copies value into the local list unless it is that list already, then reloads an unbound
        /// editing combo box that owns rowIndex. The row index is a parameter so that the column
        /// can pass the real row for a shared cell, whose RowIndex is -1. Does nothing when
        /// DataSource is set.
        /// </summary>
        internal void SetItems(int rowIndex, IEnumerable<object> value)
        {
            // do not maintain Item dictionary if DataSource is provided
            if (DataSource == null)
            {
                if (!ReferenceEquals(mItems, value))
                {
                    // Each Add raises ListChanged, which calls back into this method with the list
                    // itself. The ReferenceEquals check keeps that nested call from clearing the
                    // list again.
                    mItems.Clear();
                    if (value != null)
                    {
                        foreach (object item in value)
                        {
                            mItems.Add(item);
                        }
                    }
                }

                if (OwnsEditingComboBox(rowIndex))
                {
                    if (EditingComboBox.DataSource == null)
                    {
                        EditingComboBox.Items.Clear();
                        foreach (object item in mItems)
                        {
                            EditingComboBox.Items.Add(item);
                        }
                    }
                }
            }
        }

        public override string ToString()
        {
            // The indexes are formatted with the invariant culture.
            CultureInfo ci = CultureInfo.InvariantCulture;

            return "DgvComboBoxCell { ColumnIndex=" + ColumnIndex.ToString(ci) +
                ", RowIndex=" + RowIndex.ToString(ci) + " }";
        }

        /// <summary>
        /// Maps a cell alignment to a horizontal text alignment; for example, BottomCenter gives
        /// Center and MiddleRight gives Right. Any other value, including the Left alignments and
        /// NotSet, gives Left.
        /// </summary>
        internal static HorizontalAlignment TranslateAlignment(DataGridViewContentAlignment align)
        {
            if (Array.IndexOf(anyRight, align) != -1)
            {
                return HorizontalAlignment.Right;
            }
            else if (Array.IndexOf(anyCenter, align) != -1)
            {
                return HorizontalAlignment.Center;
            }
            else
            {
                return HorizontalAlignment.Left;
            }
        }
    }
}
