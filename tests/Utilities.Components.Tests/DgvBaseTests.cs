/*
 * Exercises DgvBase through RentGrid, a two-column subclass. Setting Entries fills the entries
 * grid, and DisplaySums puts the total into a sums grid whose column widths follow the entries
 * grid. Clicking the add button while a custom sort is active must work on a plain List. The
 * combo-box cell's editing control must want the Delete key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Utilities.Components;
using Utilities.Data;
using Utilities.Optional;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class DgvBaseTests
    {
        public sealed class Rent
        {
            public string Month { get; set; }
            public decimal Amount { get; set; }
        }

        /// <summary>
        /// Grid and Sums expose the inherited entries and sums grids so the test can read their
        /// cells.
        /// </summary>
        private sealed class RentGrid : DgvBase<Rent, List<Rent>>
        {
            public RentGrid() : base(new List<Rent>()) { }

            protected override void CreateColumns()
            {
                // Month gets a getter only; Amount also gets a setter that writes an edited value
                // back into the entry, plus right alignment and N2 formatting.
                CreateColumn<DataGridViewTextBoxColumn, string>("Month", "Monat", e => e.Month, null);
                CreateColumn<DataGridViewTextBoxColumn, decimal>("Amount", "Betrag", e => e.Amount, (e, v) => e.Amount = v,
                    DataGridViewContentAlignment.TopRight, initialize: c => c.DefaultCellStyle.Format = "N2");
            }

            public override void DisplaySums()
            {
                base.DisplaySums();
                // Sums column 1 from row 0 to RowCount and puts the reduced result, or null, into
                // the first sums row. For the test data that is 650.5 + 700 = 1350.5.
                dgvSummen.Rows[0].Cells[1].Value = Aggregate(1, AggregationType.Sum, 0, RowCount).ReduceAllowingNull((object)null);
            }

            public DataGridView Grid => dgvEntries;
            public DataGridView Sums => dgvSummen;
        }

        [UiFact]
        public void ShowsTheEntriesAndTheirSum()
        {
            // de-AT turns 650.5 into "650,50" and 1350.5 into "1.350,50".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
            using var form = new Form();
            var grid = new RentGrid { Dock = DockStyle.Fill };
            form.Controls.Add(grid);
            form.Show();

            grid.Entries = new List<Rent> { new Rent { Month = "Jänner", Amount = 650.5m }, new Rent { Month = "Februar", Amount = 700m } };

            Assert.Equal(2, grid.Grid.RowCount);
            Assert.Equal("Februar", grid.Grid.Rows[1].Cells[0].Value);
            Assert.Equal("650,50", grid.Grid.Rows[0].Cells[1].FormattedValue);
            // The sum stays a decimal, and the sums grid shows it in the same N2 format.
            Assert.Equal(1350.5m, grid.Sums.Rows[0].Cells[1].Value);
            Assert.Equal("1.350,50", grid.Sums.Rows[0].Cells[1].FormattedValue);
            Assert.Equal(grid.Grid.Columns[1].Width, grid.Sums.Columns[1].Width);
        }

        [UiFact]
        public void AddingToAPlainListWhileSorted_DoesNotThrow()
        {
            using var form = new Form();
            var grid = new RentGrid { Dock = DockStyle.Fill };
            form.Controls.Add(grid);
            form.Show();
            var rents = new List<Rent> { new Rent { Month = "Februar", Amount = 700m }, new Rent { Month = "Jänner", Amount = 650.5m } };
            grid.Entries = rents;
            // Sorts ascending on the Month column.
            grid.SetSorting(new DgvCustomSort().Append(grid.Grid.Columns[0], SortOrder.Ascending, true));
            // The callback adds straight to the plain List rather than a binding list, with the
            // grid still sorted. The button click must then get through without throwing, and the
            // list must grow from 2 to 3.
            grid.SetAddEntry(() => { rents.Add(new Rent { Month = "März", Amount = 700m }); return true; });

            ((Button)grid.Controls.Find("btAddRow", true)[0]).PerformClick();

            Assert.Equal(3, rents.Count);
        }

        [UiFact]
        public void DeleteInTheComboBoxCellEditor_DoesNotThrow()
        {
            using var form = new Form();
            // Builds the cell's editing control from its EditType through Activator, which needs a
            // parameterless constructor.
            var editor = (Control)Activator.CreateInstance(new DgvComboBoxCell().EditType);
            form.Controls.Add(editor);
            form.Show();
            editor.Text = "Miete";

            // A true result means the editor handles Delete itself instead of passing it on to the
            // grid.
            Assert.True(((IDataGridViewEditingControl)editor).EditingControlWantsInputKey(Keys.Delete, false));
        }
    }
}
