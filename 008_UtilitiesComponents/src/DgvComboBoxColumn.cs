/*
 * Defines a grid column whose cells are DgvComboBoxCell instances and whose combo settings are
 * stored on the cell template. Each settings property reads from the template. On set, it writes
 * the template first, then writes the same value into every row's cell reached through SharedRow,
 * and finally invalidates the column so the cells repaint. Every one of these properties throws
 * InvalidOperationException when the column has no template. Because shared cells report RowIndex
 * -1, the Items setter passes each row index to SetItems explicitly so that an editing combo box
 * on that row is refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Utilities.Components
{
    public class DgvComboBoxColumn : DataGridViewColumn
    {
        /// <summary>
        /// The template built here is a DgvComboBoxCell, so the cast in ComboBoxCellTemplate holds
        /// from the start. DataSourceType begins null, which makes reflection use each row's own
        /// type.
        /// </summary>
        public DgvComboBoxColumn() : base(new DgvComboBoxCell())
        {
            this.DataSourceType = null;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DataGridViewCell CellTemplate
        {
            get => base.CellTemplate;
            set
            {
                // Accepts only null or a DgvComboBoxCell, which keeps the cast in
                // ComboBoxCellTemplate valid.
                if (value != null && !(value is DgvComboBoxCell))
                {
                    throw new InvalidCastException("Value provided for CellTemplate must be of type DgvComboBoxCell or derive from it.");
                }

                base.CellTemplate = value;
            }
        }

        public string ValueMember
        {
            get
            {
                if (ComboBoxCellTemplate == null) throw new InvalidOperationException("Operation cannot be completed because this DataGridViewColumn does not have a CellTemplate.");

                return ComboBoxCellTemplate.ValueMember;
            }
            set
            {
                if (ComboBoxCellTemplate == null) throw new InvalidOperationException("Operation cannot be completed because this DataGridViewColumn does not have a CellTemplate.");

                // New rows get the value through the template; rows already in the grid get it in
                // the loop below.
                ComboBoxCellTemplate.ValueMember = value;

                if (this.DataGridView != null)
                {
                    DataGridViewRowCollection rows = this.DataGridView.Rows;
                    int rowCount = rows.Count;
                    for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        // SharedRow returns the row without unsharing it, so a cell shared by
                        // several rows receives the value once per row.
                        if (rows.SharedRow(rowIndex).Cells[Index] is DgvComboBoxCell comboBoxCell)
                        {
                            comboBoxCell.ValueMember = value;
                        }
                    }
                    this.DataGridView.InvalidateColumn(Index);
                }
            }
        }

        public string DisplayMember
        {
            get
            {
                if (ComboBoxCellTemplate == null) throw new InvalidOperationException("Operation cannot be completed because this DataGridViewColumn does not have a CellTemplate.");

                return ComboBoxCellTemplate.DisplayMember;
            }
            set
            {
                if (ComboBoxCellTemplate == null) throw new InvalidOperationException("Operation cannot be completed because this DataGridViewColumn does not have a CellTemplate.");

                // Follows the same template-then-rows pattern as ValueMember.
                ComboBoxCellTemplate.DisplayMember = value;

                if (this.DataGridView != null)
                {
                    DataGridViewRowCollection rows = this.DataGridView.Rows;
                    int rowCount = rows.Count;
                    for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        if (rows.SharedRow(rowIndex).Cells[Index] is DgvComboBoxCell comboBoxCell)
                        {
                            comboBoxCell.DisplayMember = value;
                        }
                    }
                    this.DataGridView.InvalidateColumn(Index);
                }
            }
        }
        public object DataSource
        {
            get
            {
                if (ComboBoxCellTemplate == null) throw new InvalidOperationException("Operation cannot be completed because this DataGridViewColumn does not have a CellTemplate.");

                return ComboBoxCellTemplate.DataSource;
            }
            set
            {
                if (ComboBoxCellTemplate == null) throw new InvalidOperationException("Operation cannot be completed because this DataGridViewColumn does not have a CellTemplate.");

                // A non-null source makes every cell ignore its Items list, both for lookups and
                // when loading the editor.
                ComboBoxCellTemplate.DataSource = value;

                if (this.DataGridView != null)
                {
                    DataGridViewRowCollection rows = this.DataGridView.Rows;
                    int rowCount = rows.Count;
                    for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        if (rows.SharedRow(rowIndex).Cells[Index] is DgvComboBoxCell comboBoxCell)
                        {
                            comboBoxCell.DataSource = value;
                        }
                    }
                    this.DataGridView.InvalidateColumn(Index);
                }
            }
        }

        /// <summary>
        /// Hidden from the Properties window. Null makes cells read properties from each row's
        /// runtime type.
        /// </summary>
        [Browsable(false)]
        public Type DataSourceType
        {
            get
            {
                if (ComboBoxCellTemplate == null) throw new InvalidOperationException("Operation cannot be completed because this DataGridViewColumn does not have a CellTemplate.");

                return ComboBoxCellTemplate.DataSourceType;
            }
            set
            {
                if (ComboBoxCellTemplate == null) throw new InvalidOperationException("Operation cannot be completed because this DataGridViewColumn does not have a CellTemplate.");

                ComboBoxCellTemplate.DataSourceType = value;

                if (this.DataGridView != null)
                {
                    DataGridViewRowCollection rows = this.DataGridView.Rows;
                    int rowCount = rows.Count;
                    for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        if (rows.SharedRow(rowIndex).Cells[Index] is DgvComboBoxCell comboBoxCell)
                        {
                            comboBoxCell.DataSourceType = value;
                        }
                    }
                    this.DataGridView.InvalidateColumn(Index);
                }
            }
        }

        /// <summary>
        /// The getter returns the template's live list, so editing it affects only rows created
        /// afterwards, not cells already in the grid. The setter copies the given items into the
        /// template and into every existing cell, and null empties them all.
        /// </summary>
        public IList<object> Items
        {
            get
            {
                if (ComboBoxCellTemplate == null) throw new InvalidOperationException("Operation cannot be completed because this DataGridViewColumn does not have a CellTemplate.");

                return ComboBoxCellTemplate.Items;
            }
            set
            {
                if (ComboBoxCellTemplate == null) throw new InvalidOperationException("Operation cannot be completed because this DataGridViewColumn does not have a CellTemplate.");

                // Clearing and adding one by one keeps the template's own list instance, whose
                // ListChanged handler runs on each change.
                ComboBoxCellTemplate.Items.Clear();
                if (value != null)
                {
                    foreach (object item in value)
                        ComboBoxCellTemplate.Items.Add(item);
                }

                if (this.DataGridView != null)
                {
                    DataGridViewRowCollection rows = this.DataGridView.Rows;
                    int rowCount = rows.Count;
                    for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        if (rows.SharedRow(rowIndex).Cells[Index] is DgvComboBoxCell comboBoxCell)
                        {
                            if (value != null)
                            {
                                // The loop's rowIndex is passed because a shared cell's RowIndex
                                // is -1, which would stop SetItems from reaching an editing combo
                                // box on this row.
                                comboBoxCell.SetItems(rowIndex, value);
                            }
                            else
                            {
                                comboBoxCell.Items.Clear();
                            }
                        }
                    }
                    this.DataGridView.InvalidateColumn(Index);
                }
            }
        }

        /// <summary>
        /// Null when the column has no template, which each property checks before use.
        /// </summary>
        private DgvComboBoxCell ComboBoxCellTemplate => (DgvComboBoxCell)CellTemplate;

        public override string ToString()
        {
            var sb = new StringBuilder(100);
            sb.Append("DgvComboBoxColumn { Name=");
            sb.Append(Name);
            sb.Append(", Index=");
            // The index is formatted with the current culture.
            sb.Append(Index.ToString(CultureInfo.CurrentCulture));
            sb.Append(" }");

            return sb.ToString();
        }
    }
}
