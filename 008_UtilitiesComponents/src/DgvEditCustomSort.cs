/*
 * Lets the user build a multi-column sort in a two-list editor. The left grid shows the columns
 * not yet sorted, and the right grid shows the sort entries in order with a name, a direction icon
 * and a row-colouring icon. CurrentSort holds all the state: buttons, clicks and double-clicks
 * only call its methods, and its SortOrderChanged handler recomputes the left list and the row
 * counts of both grids. Both grids run in virtual mode, so each visible cell is read through
 * CellValueNeeded from availableColumns or CurrentSort. SetColumns must be called to supply the
 * columns and their titles before either list shows anything.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utilities.Collections;
using Utilities.Optional;
using Utilities.Resources;

namespace Utilities.Components
{
	public class DgvEditCustomSort : UserControl
	{
		private IContainer components;
		private Button btAdd;
		private Button btRemove;
		private DataGridView dataGridView1;
		private DataGridView dataGridView2;
		private Button btUp;
		private Button btDown;
		private TableLayoutPanel tableLayoutPanel1;
		private TableLayoutPanel tlpMain;

		readonly DataGridViewTextBoxColumn colLeftName = new()
		{
			Name = "colLeftName",
			HeaderText = "Spaltenname",
			AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
		};

		readonly DataGridViewTextBoxColumn colRightName = new()
		{
			Name = "colRightName",
			HeaderText = "Spaltenname",
			AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
		};
		readonly DataGridViewImageColumn colRightDirection = new()
		{
			Name = "colRightDirection",
			HeaderText = "Sortierrichtung",
			AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
		};
		readonly DataGridViewImageColumn colRightUseForRowColoring = new()
		{
			Name = "colRightUseForRowColoring",
			HeaderText = "",
			AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
			ToolTipText = "Spalte für die alternierenden Zeilenfarben heranziehen"
		};

		/// <summary>
		/// Display titles keyed by grid column. SetColumns overwrites entries but never removes
		/// them, so titles from earlier calls remain.
		/// </summary>
		private ImmutableDictionary<DataGridViewColumn, string> columnNames = ImmutableDictionary<DataGridViewColumn, string>.Empty;

		private ImmutableList<DataGridViewColumn> allColumns = ImmutableList<DataGridViewColumn>.Empty;
		/// <summary>
		/// Holds the columns from allColumns that have no entry in CurrentSort, in allColumns
		/// order. It is rebuilt on every sort change and serves as the row source of the left grid.
		/// </summary>
		private ImmutableList<DataGridViewColumn> availableColumns = ImmutableList<DataGridViewColumn>.Empty;

		/// <summary>
		/// Hidden from the designer so it is never serialized into form code; callers read and edit
		/// it directly.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DgvCustomSort CurrentSort { get; } = new DgvCustomSort();

		public DgvEditCustomSort()
		{
			// InitializeComponent has to run first because it creates the grids and buttons that
			// the setup below and the change handler use.
			InitializeComponent();
			CurrentSort.SortOrderChanged += this.OnSortOrderChanged;
			try
			{
				((ISupportInitialize)dataGridView1).BeginInit();
				// 
				// dataGridView1 Column
				// 
				dataGridView1.Columns.Add(colLeftName);
				// Makes each row two pixels lower than the template default.
				dataGridView1.RowTemplate.Height -= 2;
				// 
				// dataGridView1
				// 
				dataGridView1.VirtualMode = true;
				dataGridView1.AllowUserToAddRows = false;
				dataGridView1.AllowUserToDeleteRows = false;
				dataGridView1.AllowUserToOrderColumns = false;
				dataGridView1.RowHeadersVisible = false;
				dataGridView1.ReadOnly = true;
				dataGridView1.MultiSelect = false;
				dataGridView1.AllowUserToResizeRows = false;
				dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
				dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
				// 
				// dataGridViewEvents
				// 
				dataGridView1.CellDoubleClick += OnDataGridView1CellDoubleClick;
				dataGridView1.CellValueNeeded += this.OnDataGridView1CellValueNeeded;
				dataGridView1.SelectionChanged += this.OnDataGridView1SelectionChanged;
			}
			finally
			{
				((ISupportInitialize)dataGridView1).EndInit();
			}
			try
			{
				((ISupportInitialize)dataGridView2).BeginInit();
				// 
				// dataGridView2 Column
				// 
				dataGridView2.Columns.Add(colRightName);
				dataGridView2.Columns.Add(colRightDirection);
				dataGridView2.Columns.Add(colRightUseForRowColoring);
				dataGridView2.RowTemplate.Height -= 2;
				// 
				// dataGridView2
				// 
				dataGridView2.VirtualMode = true;
				dataGridView2.AllowUserToAddRows = false;
				dataGridView2.AllowUserToDeleteRows = false;
				dataGridView2.AllowUserToOrderColumns = false;
				dataGridView2.RowHeadersVisible = false;
				dataGridView2.ReadOnly = true;
				dataGridView2.MultiSelect = false;
				dataGridView2.AllowUserToResizeRows = false;
				dataGridView2.CellBorderStyle = DataGridViewCellBorderStyle.None;
				dataGridView2.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
				// 
				// dataGridViewEvents
				// 
				dataGridView2.CellClick += this.OnDataGridView2CellClick;
				dataGridView2.CellDoubleClick += this.OnDataGridView2CellDoubleClick;
				dataGridView2.CellValueNeeded += this.OnDataGridView2CellValueNeeded;
				dataGridView2.SelectionChanged += this.OnDataGridView2SelectionChanged;
			}
			finally
			{
				((ISupportInitialize)dataGridView2).EndInit();
			}

			// Grafiken
			btAdd.Text = ">";
			btAdd.Click += this.OnBtAddClick;

			btRemove.Text = "<";
			btRemove.Click += this.OnBtRemoveClick;

			// The up and down buttons get an image and no text, replacing the text set in
			// InitializeComponent.
			btUp.SetTextAndImage(string.Empty, Bitmaps.bullet_arrow_up);
			btUp.Click += this.OnbtUpClick;
			btDown.SetTextAndImage(string.Empty, Bitmaps.bullet_arrow_down);
			btDown.Click += this.OnBtDownClick;
		}

		/// <summary>
		/// Setzt die Spalten des Grids und der erweiterten Sortierungen.
		/// </summary>
		/// <param name="columns">Die Spalten</param>
		/// <param name="sortedColumns">Vorhandene Sortierungen</param>
		public void SetColumns(System.Collections.Generic.IEnumerable<DataGridViewColumn> columns, DgvCustomSort sortedColumns, Func<DataGridViewColumn, string> getColumnTitle)
		{
			// allColumns must be refilled before CurrentSort.Set, because the event raised there
			// computes availableColumns from it. sortedColumns must not be null, and its entries
			// are copied, so later changes to that object do not reach this control.
			this.allColumns = allColumns.Clear();
			if (columns != null)
			{
				foreach (var col in columns)
				{
					this.allColumns = allColumns.Add(col);
					this.columnNames = columnNames.SetItem(col, getColumnTitle(col));
				}
			}
			this.CurrentSort.Set(sortedColumns.Items);
		}

		private void OnSortOrderChanged(object sender, EventArgs e)
		{
			// With columns A, B, C and sort [C], the left list becomes A, B. Changing RowCount and
			// invalidating makes both grids ask for their cell values again.
			this.availableColumns = this.allColumns.Where(i => this.CurrentSort.IndexOf(i) == -1).ToImmutableList();
			dataGridView1.RowCount = this.availableColumns.Count;
			dataGridView1.Invalidate();

			dataGridView2.RowCount = this.CurrentSort.Count;
			dataGridView2.Invalidate();
		}

		#region dataGridView1
		private void OnDataGridView1CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex < 0 && e.ColumnIndex < 0) return;
			if (this.availableColumns == null) return;
			if (e.RowIndex >= this.availableColumns.Count) return;
			if (e.ColumnIndex == colLeftName.Index)
			{
				if (!columnNames.TryGetValue(this.availableColumns[e.RowIndex], out var name))
				{
					name = string.Empty;
				}
				e.Value = name;
			}
		}
		private void OnDataGridView1CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
			if (this.availableColumns == null) return;
			if (e.RowIndex >= this.availableColumns.Count) return;
			// Only the first entry added to an empty sort is marked for row colouring.
			this.CurrentSort.Add(this.availableColumns[e.RowIndex], SortOrder.Ascending, CurrentSort.Count == 0);
		}
		private void OnDataGridView1SelectionChanged(object sender, EventArgs e)
		{
			// The add button can be used only while a left row is current.
			this.btAdd.Enabled = dataGridView1.CurrentCell != null;
		}

		#endregion

		#region dataGridView2
		private void OnDataGridView2CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex < 0 && e.ColumnIndex < 0) return;
			if (this.CurrentSort == null) return;
			if (e.RowIndex >= this.CurrentSort.Count) return;
			if (e.ColumnIndex == colLeftName.Index)
			{
				if (!columnNames.TryGetValue(this.CurrentSort[e.RowIndex].Column, out var name))
				{
					name = string.Empty;
				}
				e.Value = name;
			}
			if (e.ColumnIndex == colRightDirection.Index)
			{
				var sortOrder = this.CurrentSort[e.RowIndex].SortOrder;
				// Any order other than Ascending is shown with the descending icon.
				e.Value = sortOrder == SortOrder.Ascending ? Bitmaps.sort_ascending : Bitmaps.sort_descending;
			}
			if (e.ColumnIndex == colRightUseForRowColoring.Index)
			{
				Nullable<bool> ufrc = this.CurrentSort[e.RowIndex].UseForRowColoring;
				e.Value = ufrc.NoneIfNull().MapAndReduce(ufrc => ufrc ? Bitmaps.table_select_row : Bitmaps.table_sheet, Bitmaps.clear);
			}
		}
		/// <summary>
		/// Single clicks act at once. A click in the direction cell reverses that entry's order in
		/// place, with append true keeping the other entries. A click in the colouring cell flips
		/// its flag.
		/// </summary>
		private void OnDataGridView2CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0) return;
			if (e.ColumnIndex == colRightDirection.Index)
			{
				this.CurrentSort.ToggleOrder(this.CurrentSort[e.RowIndex].Column, true, this.CurrentSort[e.RowIndex].UseForRowColoring);
			}
			if (e.ColumnIndex == colRightUseForRowColoring.Index)
			{
				this.CurrentSort.ToggleUseForRowColoring(this.CurrentSort[e.RowIndex].Column);
			}
		}
		private void OnDataGridView2CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
			if (this.CurrentSort == null) return;
			if (e.RowIndex >= this.CurrentSort.Count) return;
			// The removed column shows up again in the left grid through the change handler.
			this.CurrentSort.RemoveAt(e.RowIndex);
		}
		private void OnDataGridView2SelectionChanged(object sender, EventArgs e)
		{
			if (dataGridView2.CurrentCell != null)
			{
				// Up is disabled on the first row and Down on the last, matching the limits of
				// SwapPosition.
				this.btUp.Enabled = dataGridView2.CurrentCell.RowIndex > 0;
				this.btDown.Enabled = dataGridView2.CurrentCell.RowIndex < dataGridView2.RowCount - 1;
				this.btRemove.Enabled = true;
			}
			else
			{
				this.btUp.Enabled = false;
				this.btDown.Enabled = false;
				this.btRemove.Enabled = false;
			}
		}
		#endregion

		#region Buttons
		private void OnBtAddClick(object sender, EventArgs e)
		{
			if (dataGridView1.CurrentCell != null)
			{
				// Follows the same rule as the double-click: the column is added at the end,
				// ascending, and marked for colouring only when the sort was empty.
				this.CurrentSort.Add(this.availableColumns[dataGridView1.CurrentCell.RowIndex], SortOrder.Ascending, CurrentSort.Count == 0);
			}
		}
		private void OnBtRemoveClick(object sender, EventArgs e)
		{
			if (dataGridView2.CurrentCell != null)
			{
				this.CurrentSort.RemoveAt(dataGridView2.CurrentCell.RowIndex);
			}
		}

		private void OnbtUpClick(object sender, EventArgs e)
		{
			if (dataGridView2.CurrentCell != null && dataGridView2.CurrentCell.RowIndex > 0)
			{
				// Swapping first and then moving the current cell up one row keeps the selection
				// on the entry that moved. The swap leaves RowCount unchanged, so CurrentCell
				// still holds the old row index here.
				this.CurrentSort.SwapPosition(dataGridView2.CurrentCell.RowIndex, ListSortDirection.Descending);
				dataGridView2.CurrentCell = dataGridView2[0, dataGridView2.CurrentCell.RowIndex - 1];
			}
		}
		private void OnBtDownClick(object sender, EventArgs e)
		{
			if (dataGridView2.CurrentCell != null && dataGridView2.CurrentCell.RowIndex < this.CurrentSort.Count - 1)
			{
				// Mirrors the up button: it moves the entry one place toward the end and moves the
				// selection down with it.
				this.CurrentSort.SwapPosition(dataGridView2.CurrentCell.RowIndex, ListSortDirection.Ascending);
				dataGridView2.CurrentCell = dataGridView2[0, dataGridView2.CurrentCell.RowIndex + 1];
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: a three-column table holding the left grid, the add and remove
		/// buttons centred between two equal spacer rows, and a nested table with the right grid
		/// above the up and down buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.btAdd = new Button();
			this.btRemove = new Button();
			this.dataGridView1 = new DataGridView();
			this.dataGridView2 = new DataGridView();
			this.btUp = new Button();
			this.btDown = new Button();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.tlpMain = new TableLayoutPanel();
			((ISupportInitialize)this.dataGridView1).BeginInit();
			((ISupportInitialize)this.dataGridView2).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.tlpMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// btAdd
			// 
			this.btAdd.Location = new Point(199, 98);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new Size(40, 23);
			this.btAdd.TabIndex = 1;
			this.btAdd.Text = ">";
			this.btAdd.UseVisualStyleBackColor = true;
			// 
			// btRemove
			// 
			this.btRemove.Location = new Point(199, 127);
			this.btRemove.Name = "btRemove";
			this.btRemove.Size = new Size(40, 23);
			this.btRemove.TabIndex = 2;
			this.btRemove.Text = "<";
			this.btRemove.UseVisualStyleBackColor = true;
			// 
			// dataGridView1
			// 
			this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Dock = DockStyle.Fill;
			this.dataGridView1.Location = new Point(3, 3);
			this.dataGridView1.Name = "dataGridView1";
			this.tlpMain.SetRowSpan(this.dataGridView1, 4);
			this.dataGridView1.Size = new Size(190, 243);
			this.dataGridView1.TabIndex = 3;
			// 
			// dataGridView2
			// 
			this.dataGridView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.tableLayoutPanel1.SetColumnSpan(this.dataGridView2, 2);
			this.dataGridView2.Dock = DockStyle.Fill;
			this.dataGridView2.Location = new Point(3, 3);
			this.dataGridView2.Name = "dataGridView2";
			this.dataGridView2.Size = new Size(185, 208);
			this.dataGridView2.TabIndex = 4;
			// 
			// btUp
			// 
			this.btUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btUp.Location = new Point(17, 217);
			this.btUp.Name = "btUp";
			this.btUp.Size = new Size(75, 23);
			this.btUp.TabIndex = 5;
			this.btUp.Text = "/\\";
			this.btUp.UseVisualStyleBackColor = true;
			// 
			// btDown
			// 
			this.btDown.Location = new Point(98, 217);
			this.btDown.Name = "btDown";
			this.btDown.Size = new Size(75, 23);
			this.btDown.TabIndex = 6;
			this.btDown.Text = "\\/";
			this.btDown.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.btUp, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.dataGridView2, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.btDown, 1, 1);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(245, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tlpMain.SetRowSpan(this.tableLayoutPanel1, 4);
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.Size = new Size(191, 243);
			this.tableLayoutPanel1.TabIndex = 7;
			// 
			// tlpMain
			// 
			this.tlpMain.ColumnCount = 3;
			this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tlpMain.ColumnStyles.Add(new ColumnStyle());
			this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tlpMain.Controls.Add(this.dataGridView1, 0, 0);
			this.tlpMain.Controls.Add(this.btRemove, 1, 2);
			this.tlpMain.Controls.Add(this.tableLayoutPanel1, 2, 0);
			this.tlpMain.Controls.Add(this.btAdd, 1, 1);
			this.tlpMain.Dock = DockStyle.Fill;
			this.tlpMain.Location = new Point(0, 0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 4;
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tlpMain.Size = new Size(439, 249);
			this.tlpMain.TabIndex = 8;
			// 
			// DgvEditCustomSort
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.tlpMain);
			this.Name = "DgvEditCustomSort";
			this.Size = new Size(439, 249);
			((ISupportInitialize)this.dataGridView1).EndInit();
			((ISupportInitialize)this.dataGridView2).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tlpMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
