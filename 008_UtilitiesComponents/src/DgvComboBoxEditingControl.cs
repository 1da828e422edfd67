/*
 * Provides the combo box that a grid hosts while one of these combo cells is being edited, and
 * implements the grid's editing-control contract. The grid sets the row and grid references, reads
 * the typed text back as the formatted value, and asks the box which keys it keeps. Selection and
 * text changes made while the box has focus mark the current cell dirty. Picking a list entry
 * commits the edit at once, so the cell value follows the selection without leaving the cell.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities.Components
{
    [ToolboxItem(false)]
    internal class DgvComboBoxEditingControl : ComboBox, IDataGridViewEditingControl
    {
        public DgvComboBoxEditingControl()
        {
            TabStop = false;
            // The DropDown style lets the user type text that is not in the list as well as pick
            // an entry.
            DropDownStyle = ComboBoxStyle.DropDown;
            FlatStyle = FlatStyle.Flat;
        }

        public virtual DataGridView EditingControlDataGridView { get; set; }
        /// <summary>
        /// The formatted value is always the box's text, and setting null gives empty text.
        /// </summary>
        public virtual object EditingControlFormattedValue
        {
            get => GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting);
            set
            {
                Text = value?.ToString() ?? string.Empty;
            }
        }
        public virtual int EditingControlRowIndex { get; set; }
        public virtual bool EditingControlValueChanged { get; set; }

        public virtual Cursor EditingPanelCursor => Cursors.Default;

        public virtual bool RepositionEditingControlOnValueChange => false;

        public virtual void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            // An alpha below 255 is replaced by full opacity with the same red, green and blue;
            // for example, a half-transparent blue becomes solid blue.
            if (dataGridViewCellStyle.BackColor.A < 255)
            {
                // The DataGridViewComboBoxEditingControl does not support transparent back colors
                Color opaqueBackColor = Color.FromArgb(255, dataGridViewCellStyle.BackColor);
                BackColor = opaqueBackColor;
                if (EditingControlDataGridView != null)
                {
                    // The DataGridView.EditingPanel needs to be updated as well since the
                    // DataGridViewComboBoxEditingControl is using it to render the control's border
                    EditingControlDataGridView.EditingPanel.BackColor = opaqueBackColor;
                }
            }
            else
            {
                BackColor = dataGridViewCellStyle.BackColor;
            }
            ForeColor = dataGridViewCellStyle.ForeColor;
        }

        /// <summary>
        /// Tells the grid whether this box keeps a key. Left, Right, Home, End and Delete stay in
        /// the box while the caret or a selection can still act inside the text. For example,
        /// left-to-right text "abc" with the caret at 3 and nothing selected does not keep Right
        /// here. Up and Down go to the grid unless Shift is held, and any other key is kept only
        /// when the grid does not want it.
        /// </summary>
        public virtual bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            IntPtr hwnd = ComboBoxUtils.GetEditHandle(this);
            int selectionStart = SelectionStart;
            int selectionLength = SelectionLength;

            Keys keyCode = keyData & Keys.KeyCode;
            if (keyCode == Keys.Right && hwnd != IntPtr.Zero)
            {
                if (((RightToLeft == RightToLeft.No) && ((selectionLength != 0) || (selectionStart != Text.Length))) ||
                     ((RightToLeft == RightToLeft.Yes) && ((selectionLength != 0) || (selectionStart != 0))))
                {
                    return true;
                }
            }

            if (keyCode == Keys.Left && hwnd != IntPtr.Zero)
            {
                if (((RightToLeft == RightToLeft.No) && ((selectionLength != 0) || (selectionStart != 0))) ||
                     ((RightToLeft == RightToLeft.Yes) && ((selectionLength != 0) || (selectionStart != Text.Length))))
                {
                    return true;
                }
            }

            if (keyCode == Keys.Down || keyCode == Keys.Up)
            {
                if ((keyData & Keys.Shift) != 0)
                {
                    return true;
                }

                // We should always commit changes on up and down
                return false;
            }

            if (keyCode == Keys.Home || keyCode == Keys.End)
            {
                // Let the textbox caret move to home or to its end
                if (hwnd != IntPtr.Zero && selectionLength != Text.Length)
                {
                    return true;
                }
            }

            if (keyCode == Keys.Delete)
            {
                // Let the ComboTextBox handle Delete if either the SelectionLength
                // is greater than 0 or if the selction start is less than the Text length.
                if (hwnd != IntPtr.Zero)
                {
                    if (selectionLength > 0 || selectionStart < Text.Length)
                    {
                        return true;
                    }
                }
            }

            return !dataGridViewWantsInputKey;
        }

        public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
                return Text;
        }

        public virtual void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                SelectionStart = 0;
                SelectionLength = Text.Length;
            }
            else
            {
                SelectionStart = Text.Length;
                SelectionLength = 0;
            }
        }

        /// <summary>
        /// The first change marks the cell dirty. Once a list entry is selected, the edit is
        /// committed straight away and the dirty flag is cleared, so typed text with no matching
        /// entry stays dirty but uncommitted.
        /// </summary>
        private void NotifyDataGridViewOfValueChange()
        {
            if (EditingControlDataGridView == null) return;

            if (!EditingControlValueChanged)
            {
                EditingControlValueChanged = true;

                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }

            if (SelectedIndex != -1)
            {
                EditingControlValueChanged = false;
                EditingControlDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                EditingControlDataGridView.NotifyCurrentCellDirty(false);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);

            // Only changes made while the box has focus are reported, so values set in code while
            // it is unfocused do not dirty the cell.
            if (Focused)
            {
                NotifyDataGridViewOfValueChange();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // Follows the same focus rule as selection changes, so programmatic text updates are
            // not reported.
            if (Focused)
            {
                NotifyDataGridViewOfValueChange();
            }
        }

        protected override bool ProcessKeyEventArgs(ref Message m)
        {
            return base.ProcessKeyEventArgs(ref m);
        }
    }
}
