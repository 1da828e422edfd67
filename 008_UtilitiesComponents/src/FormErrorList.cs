/*
 * A resizable tool window that lists log messages in a single-column, read-only grid running in
 * virtual mode. AddItem appends to a private list and raises the grid's row count. The grid then
 * pulls each cell's text through the CellValueNeeded handler, which also colors error rows red and
 * warning rows orange. The list only grows, so its count and the grid's row count stay equal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utilities.IO;
using Utilities.IO.Logging;

namespace Utilities.Components
{
    public class FormErrorList : Form
    {
        /// <summary>
        /// Backing store for the virtual grid: row i of the grid shows Items[i].
        /// </summary>
        private readonly List<ErrorInfo> Items;
        private readonly DataGridViewTextBoxColumn colText;

        public FormErrorList()
        {
            InitializeComponent();
            Items = new List<ErrorInfo>();
            colText = new DataGridViewTextBoxColumn
            {
                HeaderText = "Beschreibung",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill
            };
            colText.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgvErrors.Columns.Add(colText);
            dgvErrors.VirtualMode = true;
            dgvErrors.AllowUserToAddRows = false;
            dgvErrors.AllowUserToDeleteRows = false;
            dgvErrors.AllowUserToOrderColumns = false;
            dgvErrors.AllowUserToResizeRows = true;
            dgvErrors.ReadOnly = true;
            dgvErrors.RowHeadersVisible = false;
            dgvErrors.DefaultCellStyle.SelectionBackColor = Color.LightGray;
            // In virtual mode the grid stores no values and asks this handler for each cell it
            // paints. Indexes outside the list are ignored, leaving the cell empty.
            dgvErrors.CellValueNeeded += (sender, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0)
                    return;
                if (e.RowIndex >= Items.Count)
                    return;
                if (e.ColumnIndex == colText.Index)
                {
                    e.Value = Items[e.RowIndex].Text;
                    // Other severities keep the default colors.
                    if (Items[e.RowIndex].Severity == LogSeverity.Error)
                    {
                        dgvErrors[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.Red;
                        dgvErrors[e.ColumnIndex, e.RowIndex].Style.SelectionForeColor = Color.Red;
                    }
                    else if (Items[e.RowIndex].Severity == LogSeverity.Warning)
                    {
                        dgvErrors[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.Orange;
                        dgvErrors[e.ColumnIndex, e.RowIndex].Style.SelectionForeColor = Color.Orange;
                    }
                }
            };
            dgvErrors.RowCount = 0;
        }

        public void AddItem(LogSeverity severity, string text)
        {
            ErrorInfo info = new ErrorInfo(severity, text);
            Items.Add(info);
            // Setting RowCount makes the grid request values for the new row. For example, after
            // the third item RowCount becomes 3, and AutoResizeRow(2) fits that row's height to
            // its wrapped text.
            dgvErrors.RowCount = Items.Count;
            dgvErrors.AutoResizeRow(Items.Count - 1);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container only when it exists, which is only after the Components
            // getter has created it.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            dgvErrors = new DataGridView();
            ((ISupportInitialize)dgvErrors).BeginInit();
            SuspendLayout();

            dgvErrors.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvErrors.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvErrors.Dock = DockStyle.Fill;
            dgvErrors.Location = new Point(5, 5);
            dgvErrors.Name = "dgvErrors";
            dgvErrors.Size = new Size(362, 167);
            dgvErrors.TabIndex = 0;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(372, 177);
            Controls.Add(dgvErrors);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "FormErrorList";
            Padding = new Padding(5);
            Text = "FormErrorList";
            ((ISupportInitialize)dgvErrors).EndInit();
            ResumeLayout(false);
        }

        private IContainer components;

        private DataGridView dgvErrors;

        private IContainer Components
        {
            get
            {
                if (components == null)
                    components = new Container();
                return components;
            }
        }

        /// <summary>
        /// Immutable severity and text for one grid row.
        /// </summary>
        private record ErrorInfo(LogSeverity Severity, string Text);
    }
}
