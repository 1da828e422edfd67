/*
 * A grid where each row is one filter condition: a column from the filters given to Populate, an
 * operation, a comparison value and an AND/OR join. Rows nest by an indent depth that the +/-
 * buttons change, and the indent column is painted as tree lines computed from all rows' depths. A
 * row's operation list follows the chosen column's type; combo edits are committed at once so this
 * switch happens on selection. ApplyFilter with out parameters turns the rows into a tree by depth
 * and writes a where clause with "?" placeholders and matching parameters. Populate must run
 * before rows are added, since new rows take defaults from the first filter.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevCom = System.ComponentModel;
using Utilities.Resources;

namespace Utilities.Components {

  public class DgvSearchFilter : DataGridView {

    #region Constructors

    /// <summary>
    /// User adding, deleting and reordering are off, so rows come only from code. EditOnEnter lets
    /// a single click start editing, and the font is two points larger than the inherited one.
    /// </summary>
    public DgvSearchFilter() {
      EditMode              = DataGridViewEditMode.EditOnEnter;
      AutoGenerateColumns   = false;
      RowHeadersVisible     = false;
      AllowUserToAddRows    = false;
      AllowUserToDeleteRows = false;
      AllowUserToOrderColumns = false;
      Font                  = new Font(Font.FontFamily, Font.Size + 2);
     
      InitColumns(false);
    }

    #endregion

    #region Explicitly defined generic property
    public FilterTarget Target { get; set; }
    #endregion

    #region Public data structures

    /// <summary>
    /// One node of the condition tree built by ApplyFilter: a row's values plus the rows nested
    /// directly under it. A default instance, with Operation None, serves as the root and
    /// contributes no predicate of its own.
    /// </summary>
    public class RowValues {
      #region Fields

      private readonly List<RowValues> mChildNodes;

      #endregion

      #region Constructors

      public RowValues() {
        Indent          = 0;
        Filter          = null;
        Operation       = FilterOperations.None;
        ComparisonValue = string.Empty;
        LogicalOperator = "AND";
        mChildNodes     = [];
      }

      #endregion

      #region Explicitly defined generic property

      public int             Indent            { get; set; }
      public SearchFilter    Filter            { get; set; }
      public FilterOperations Operation         { get; set; }
      public string          ComparisonValue   { get; set; }
      public string          LogicalOperator   { get; set; }
      public IList<RowValues> ChildNodes      { get { return mChildNodes; } }

      #endregion
    }

    #endregion

    #region Helpers

    #region Lazy singleton

    /// <summary>
    /// Each list starts with every entry of the shorter one: 2 equality entries, then 6 with
    /// ordering, 12 with text matching and 14 with regex. Lazy defers building until the first
    /// Value access, after all static fields, including mEquatableOperations declared below, are
    /// set.
    /// </summary>
    private static readonly Lazy<List<KeyValuePair<string, FilterOperations>>> mComparableOperations
      = new(() => [.. EquatableOperations
        , new KeyValuePair<string, FilterOperations>(">", FilterOperations.Greater)
        , new KeyValuePair<string, FilterOperations>("≥", FilterOperations.GreaterOrEqual)
        , new KeyValuePair<string, FilterOperations>("<", FilterOperations.Less)
        , new KeyValuePair<string, FilterOperations>("≤", FilterOperations.LessOrEqual)
      ]);

    private static readonly Lazy<List<KeyValuePair<string, FilterOperations>>> mStringOperations
      = new(() => [.. ComparableOperations
        , new("enthält", FilterOperations.Contains)
        , new("enthält nicht", FilterOperations.DoesNotContain)
        , new("beginnt mit", FilterOperations.StartsWith)
        , new("beginnt nicht mit", FilterOperations.DoesNotStartWith)
        , new("endet mit", FilterOperations.EndsWith)
        , new("endet nicht mit", FilterOperations.DoesNotEndWith)
      ]);

    private static readonly Lazy<List<KeyValuePair<string, FilterOperations>>> mStringOperationsWithRegex
    = new(() => [.. StringOperations
        , new("RegEx match", FilterOperations.MatchesRegex)
        , new("Kein RegEx match", FilterOperations.DoesNotMatchRegex)
      ]);

    #endregion

    /// <summary>
    /// Pairs a display label with the keyword that is stored in a row's logic cell and written into
    /// the where clause.
    /// </summary>
    private static ImmutableArray<KeyValuePair<string, string>> mLogicOperations = [
      new KeyValuePair<string, string>("und", "AND")
        , new KeyValuePair<string, string>("oder", "OR")
    ];

    private static readonly ImmutableArray<KeyValuePair<string, FilterOperations>> mEquatableOperations = 
      [ new KeyValuePair<string, FilterOperations>("=", FilterOperations.Equal)
        , new KeyValuePair<string, FilterOperations>("≠", FilterOperations.Unequal)
      ];

    [DevCom::Browsable(false)]
    public static IList<KeyValuePair<string, string>> LogicOperations { get { return mLogicOperations; } }
    [DevCom::Browsable(false)]
    public static IList<KeyValuePair<string, FilterOperations>> EquatableOperations { get { return mEquatableOperations; } }
    [DevCom::Browsable(false)]
    public static IList<KeyValuePair<string, FilterOperations>> ComparableOperations { get { return mComparableOperations.Value; } }
    
    [DevCom::Browsable(false)]
    public static IList<KeyValuePair<string, FilterOperations>> StringOperations { get { return mStringOperations.Value; } }
    [DevCom::Browsable(false)]
    public static IList<KeyValuePair<string, FilterOperations>> StringOperationsWithRegex { get { return mStringOperationsWithRegex.Value; } }

    #endregion

    #region 

    /// <summary>
    /// Every column is one instance kept for the control's lifetime, so InitColumns adds these same
    /// objects again after a clear.
    /// </summary>
    private readonly DataGridViewButtonColumn colIndentDec = new() { Name = "colIndentDec", HeaderText = "", Width = 20, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells };
    private readonly DataGridViewButtonColumn colIndentInc = new() { Name = "colIndentInc", HeaderText = "", Width = 20, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells };
    /// <summary>
    /// Holds each row's int depth; it is read-only, so depth changes only through the button
    /// columns.
    /// </summary>
    private readonly DataGridViewTextBoxColumn colIndent = new() { Name = "colIndent", HeaderText = "", Width = 40, ReadOnly = true, ValueType = typeof(int) };
    private readonly DataGridViewComboBoxColumn colColumn = new() { Name = "colColumn", HeaderText = Labels.column, DisplayMember = "Key", ValueMember = "Value", ValueType = typeof(SearchFilter), AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells };
    /// <summary>
    /// Starts with only the equality operations; OnCellValueChanged gives each row's cell its own
    /// list once a column is chosen.
    /// </summary>
    private readonly DataGridViewComboBoxColumn colOperation = new() { Name = "colOperation", HeaderText = "Bedingung", DataSource = EquatableOperations, DisplayMember = "Key", ValueMember = "Value", ValueType = typeof(FilterOperations), AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells };
    private readonly DataGridViewTextBoxColumn colComparisonValue = new() { Name = "colComparisonValue", HeaderText = "Vergleichswert", ValueType = typeof(string), MinimumWidth = 50, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
    private readonly DataGridViewComboBoxColumn colLogic = new() { Name = "colLogic", HeaderText = "Verknüpfung", DataSource = LogicOperations, DisplayMember = "Key", ValueMember = "Value", ValueType = typeof(string), AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells };


    /// <summary>
    /// Gives callers the tree column's position, which is -1 while the column is not in the grid.
    /// </summary>
    public int ColIndentIndex { get { return colIndent.Index; } }

    /// <summary>
    /// Column choices, mapping display name to filter, bound to colColumn in InitColumns; Populate
    /// refills this same list instance.
    /// </summary>
    private readonly List<KeyValuePair<string, SearchFilter>> mFilter = [];

    #endregion

    #region Methods

    /// <summary>
    /// Adds the seven columns in display order: the two indent buttons, the logic join, the tree
    /// column, the column picker, the operation and the comparison value. Pass true to remove the
    /// existing columns first.
    /// </summary>
    public void InitColumns(bool clear) {
      if (clear) {
        Columns.Clear();
      }

      Columns.Add(colIndentDec);
      Columns.Add(colIndentInc);
      Columns.Add(colLogic);
      Columns.Add(colIndent);
      Columns.Add(colColumn);

      colColumn.DataSource = mFilter;
      
      Columns.Add(colOperation);
      Columns.Add(colComparisonValue);

      AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
      AutoResizeColumnHeadersHeight();
    }

    protected override void OnParentChanged(EventArgs e) {
      base.OnParentChanged(e);
    }
    /// <summary>
    /// Reads a row's depth from the tree column. When the cell is empty, not an int or out of
    /// range, the failure is caught and the row inherits the depth of the nearest readable row
    /// above, down to 0 at row 0. Negative rows, such as the header, count as 0.
    /// </summary>
    protected int GetIndent(int row) {
      if (row < 0) {
        return 0;
      }

      try {
        return (int)this[colIndent.Index, row].Value;
      } catch {
        if (row == 0) {
          return 0;
        }

        return GetIndent(row - 1);
      }
    }

    [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
    protected static int NextSibbling(int row, IList<int> indents) {
      if (indents == null) {
        throw new ArgumentNullException("indents");
      }

      for (int r = row + 1; r < indents.Count; r++) {
        if (indents[r] == indents[row]) {
          return r;
        }
        
        if (indents[r] < indents[row]) {
          break;
        }
      }

      return -1;
    }

    [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
    protected static int PrevSibbling(int row, IList<int> indents) {
      if (indents == null) {
        throw new ArgumentNullException("indents");
      }

      for (int r = row - 1; r >= 0; r--) {
        if (indents[r] == indents[row]) {
          return r;
        }
        
        if (indents[r] < indents[row]) {
          break;
        }
      }

      return -1;
    }

    /// <summary>
    /// Counts one slot more when AllowUserToAddRows is set. GetIndent on that extra index fails the
    /// cell lookup and falls back to the last row's depth.
    /// </summary>
    protected int EffectiveRowCount { get { return Rows.Count + ((AllowUserToAddRows) ? 1 : 0); } }

    /// <summary>
    /// Draws the tree column by hand. A horizontal stub runs from the row's depth to the right
    /// edge, and vertical segments sit at each depth column, 8 pixels apart from an offset of 3.
    /// Each segment is split into an upper half (outerLine, reaching up to an earlier row) and a
    /// lower half (innerLine, reaching down to a later row).
    /// </summary>
    protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e) {
      if (e == null) {
        return;
      }

      base.OnCellPainting(e);

      if ((e.ColumnIndex != colIndent.Index) || (e.RowIndex == -1)) {
        return;
      }

      e.Graphics.FillRectangle(Brushes.White, e.CellBounds);

      const int colWidth = 8;
      const int lineStart = 3;
      Pen pen = Pens.Blue;
      // Every row's depth is read on each cell paint, because one row's lines depend on the rows
      // above and below it.
      int[] indent = new int[EffectiveRowCount];
      for (int i = 0; i < indent.Length; i++) {
        indent[i] = GetIndent(i);
      }

      try {
        e.Graphics.DrawLine(pen,
          e.CellBounds.Left + lineStart + indent[e.RowIndex] * colWidth,
          e.CellBounds.Top + e.CellBounds.Height / 2,
          e.CellBounds.Right - 1,
          e.CellBounds.Top + e.CellBounds.Height / 2);

        // Sized depth+2 so that index depth+1, used when the next row is a child, stays in range.
        bool[] outerLine = new bool[indent[e.RowIndex] + 2];
        bool[] innerLine = new bool[indent[e.RowIndex] + 2];

        for (int i = 0; i < outerLine.Length; i++) {
          outerLine[i] = false;
          innerLine[i] = false;
        }

        // The row sits directly under its parent, so the upper half at its own depth connects up
        // to the parent.
        if ((e.RowIndex > 0) && (indent[e.RowIndex - 1] + 1 == indent[e.RowIndex])) {
          outerLine[indent[e.RowIndex]] = true;
        }

        // Walks up from this row to each shallower ancestor in turn, with maxIndent dropping as
        // each is found. When that row has a next sibling below this row, a line at its depth must
        // pass down through this cell. Example, depths [0,1,1] at row 1: row 1's next sibling is
        // row 2, so innerLine[1] is set; row 0 has none, and the loop stops at depth 0.
        int maxIndent = indent[e.RowIndex] + 1;
        for (int i = e.RowIndex; i >= 0; i--) {
          if ((indent[i] <= indent[e.RowIndex]) && (maxIndent > indent[i])) {
            int nextSibbling = NextSibbling(i, indent);
            if ((nextSibbling != -1) && (nextSibbling > e.RowIndex)) {
              innerLine[indent[i]] = true;
            }
            
            maxIndent = indent[i];
            if (maxIndent == 0) {
              break;
            }
          }
        }

        // When the next row is a child, this marks the lower half at the child's depth, which also
        // draws the glyph there.
        if ((e.RowIndex < EffectiveRowCount) && (e.RowIndex + 1 < indent.Length) && (indent[e.RowIndex + 1] == indent[e.RowIndex] + 1)) {
          innerLine[indent[e.RowIndex + 1]] = true;
        }

        // The same walk goes downward: for this row and each later shallower row, a previous
        // sibling above this row means a line at its depth enters this cell from the top.
        maxIndent = indent[e.RowIndex] + 1;
        for (int i = e.RowIndex; i < EffectiveRowCount; i++) {
          if ((indent[i] <= indent[e.RowIndex]) && (maxIndent > indent[i])) {
            int prevSibbling = PrevSibbling(i, indent);
            if ((prevSibbling != -1) && (prevSibbling < e.RowIndex)) {
              outerLine[indent[i]] = true;
            }
            
            maxIndent = indent[i];
            if (maxIndent == 0) {
              break;
            }
          }
        }

        for (int i = 0; i <= indent[e.RowIndex] + 1; i++) {
          if (outerLine[i]) {
            e.Graphics.DrawLine(pen,
                e.CellBounds.Left + lineStart + i * colWidth,
                e.CellBounds.Top,
                e.CellBounds.Left + lineStart + i * colWidth,
                e.CellBounds.Top + e.CellBounds.Height / 2);
          }

          if (innerLine[i]) {
            e.Graphics.DrawLine(pen,
                e.CellBounds.Left + lineStart + i * colWidth,
                e.CellBounds.Top + e.CellBounds.Height / 2,
                e.CellBounds.Left + lineStart + i * colWidth,
                e.CellBounds.Bottom);

            // Depth 0 gets no glyph. Deeper lower halves get a 12-pixel opened tree glyph from the
            // visual style, or a filled blue circle when visual styles are unavailable.
            if (i > 0) {
              const int radius = 6;
              Rectangle rect = new(e.CellBounds.Left + lineStart + i * colWidth - radius, e.CellBounds.Top + e.CellBounds.Height / 2 - radius, radius * 2, radius * 2);
              if (VisualStyleRenderer.IsSupported) {
                VisualStyleRenderer style = new(VisualStyleElement.TreeView.Glyph.Opened);
                style.DrawBackground(e.Graphics, rect);
              } else {
                e.Graphics.FillEllipse(Brushes.Blue, rect);
              }
            }
          }
        }

        // Marks the cell as handled so the grid does not paint its default content over the drawn
        // lines.
        e.Handled = true;
      } catch (Exception exc) {
        MessageBox.Show(exc.Message + exc.StackTrace);
        throw;
      }
    }

    /// <summary>
    /// The - and + columns change a row's depth together with its whole subtree, keeping the
    /// children below their parent.
    /// </summary>
    protected override void OnCellContentClick(DataGridViewCellEventArgs e) {
      base.OnCellContentClick(e);

      if (e == null) {
        return;
      }

      int indent = GetIndent(e.RowIndex);
      // Example, depths [0,1,2,1] with - on row 1: row 1 becomes 0 and row 2 becomes 1. Row 3 (1,
      // not deeper than 1) ends the loop, giving [0,0,1,1].
      if (e.ColumnIndex == colIndentDec.Index) {
        if (indent == 0) {
          return;
        }

        SuspendLayout();
        this[colIndent.Index, e.RowIndex].Value = indent - 1;

        // Stops at the first row not deeper than the clicked row's old indent, where the subtree
        // ends.
        for (int r = e.RowIndex + 1; r < Rows.Count; r++) {
          int rowIndent = GetIndent(r);
          if (rowIndent <= indent) {
            break;
          }

          this[colIndent.Index, r].Value = rowIndent - 1;
        }

        ResumeLayout();
        // Repaints the whole tree column, since other rows' lines change along with the moved
        // rows.
        InvalidateColumn(colIndent.Index);
      } else if (e.ColumnIndex == colIndentInc.Index) {
        // A row may go one level deeper only under the row above it at the same depth, which then
        // becomes its parent; row 0 has nothing above it. Example: [0,0,1] with + on row 1 gives
        // [0,1,2].
        if (e.RowIndex == 0) {
          return;
        }

        if (GetIndent(e.RowIndex - 1) != indent) {
          return;
        }

        SuspendLayout();
        this[colIndent.Index, e.RowIndex].Value = indent + 1;

        // Children move with their parent; the loop ends where a row is not deeper than the
        // parent's old indent.
        for (int r = e.RowIndex + 1; r < Rows.Count; r++) {
          int rowIndent = GetIndent(r);
          if (rowIndent <= indent) {
            break;
          }

          this[colIndent.Index, r].Value = rowIndent + 1;
        }

        ResumeLayout();
        InvalidateColumn(colIndent.Index);
      }
    }

    protected override void OnCellEnter(DataGridViewCellEventArgs e) {
      base.OnCellEnter(e);

      if (e == null) {
        return;
      }

      // Sending F4 drops down a combo cell's list as soon as the cell is entered.
      if (this[e.ColumnIndex, e.RowIndex] is DataGridViewComboBoxCell) {
        SendKeys.Send("{F4}");
      }
    }

    protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e) {
      base.OnCellBeginEdit(e);
    }

    /// <summary>
    /// Fills defaults for new rows only once Populate has supplied at least one filter. Each row
    /// gets the previous row's depth (0 when unset or first), the first filter as column, the
    /// button captions and AND.
    /// </summary>
    protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e) {
      base.OnRowsAdded(e);

      if (e == null) {
        return;
      }

      if (e.RowIndex == -1) {
        return;
      }

      if (mFilter.Count > 0) {
        for (int row = e.RowIndex; row < e.RowIndex + e.RowCount; row++) {
          if (row <= 0) {
            this[colIndent.Index, row].Value = 0;
          } else {
            try {
              this[colIndent.Index, row].Value = (int)this[colIndent.Index, row - 1].Value;
            } catch {
              this[colIndent.Index, row].Value = 0;
            }
          }

          this[colColumn.Index, row].Value = mFilter[0].Value;
          this[colIndentDec.Index, row].Value = "-";
          this[colIndentInc.Index, row].Value = "+";
          this[colLogic.Index, row].Value = "AND";
        }
      }

      // The first row has no earlier condition to join, so its logic cell becomes a read-only
      // empty text cell instead of a combo.
      if ((e.RowIndex == 0) && (Rows.Count > 0) && (colLogic != null)) {
        this[colLogic.Index, 0] = new DataGridViewTextBoxCell();
        // Mono's cell setter inserts the new cell before the old one instead of replacing it.
        if (Type.GetType("Mono.Runtime") != null) { Rows[0].Cells.RemoveAt(colLogic.Index + 1); }
        this[colLogic.Index, 0].ReadOnly = true;
        this[colLogic.Index, 0].Value = string.Empty;
      }
    }

    /// <summary>
    /// Choosing a column swaps that row's operation list to fit the column's type and presets an
    /// operation.
    /// </summary>
    protected override void OnCellValueChanged(DataGridViewCellEventArgs e) {
      base.OnCellValueChanged(e);

      if (e == null) {
        return;
      }

      if (e.ColumnIndex == colColumn.Index) {
        DataGridViewComboBoxCell operations = this[colOperation.Index, e.RowIndex] as DataGridViewComboBoxCell;
        if (operations == null) {
          return;
        }

        SearchFilter filter = this[e.ColumnIndex, e.RowIndex].Value as SearchFilter;
        if (filter == null) {
          return;
        }

        // string is tested before IComparable because string also implements IComparable. Text
        // columns get the 12 string operations, not the regex set, and default to Contains.
        if (filter.ColumnType == typeof(string)) {
          // The value is cleared before the list is replaced, then set to an entry of the new
          // list.
          operations.Value = null;
          operations.DataSource = StringOperations;
          operations.Value = FilterOperations.Contains;
        } else if (typeof(IComparable).IsAssignableFrom(filter.ColumnType)) {
          operations.Value = null;
          operations.DataSource = ComparableOperations;
          operations.Value = FilterOperations.Equal;
        } else {
          operations.Value = null;
          operations.DataSource = EquatableOperations;
          operations.Value = FilterOperations.Equal;
        }

        operations.DisplayMember = "Key";
        operations.ValueMember = "Value";
      }
    }

    /// <summary>
    /// Commits edits in the column and operation cells at once, so OnCellValueChanged runs on
    /// selection rather than when the cell is left.
    /// </summary>
    protected override void OnCurrentCellDirtyStateChanged(EventArgs e) {
      base.OnCurrentCellDirtyStateChanged(e);

      if ((CurrentCell.ColumnIndex == colColumn.Index)
        || (CurrentCell.ColumnIndex == colOperation.Index)) {
        CommitEdit(DataGridViewDataErrorContexts.Commit);
      }
    }

    /// <summary>
    /// Replaces the column choices, labelling each filter with its DisplayName. Rows added before
    /// this call get no defaults.
    /// </summary>
    public void Populate(IEnumerable<SearchFilter> filter) {
      if (filter == null) {
        throw new ArgumentNullException("filter");
      }

      mFilter.Clear();
      foreach (SearchFilter c in filter) {
        mFilter.Add(new KeyValuePair<string, SearchFilter>(c.DisplayName, c));
      }
    }

    protected override void OnDefaultValuesNeeded(DataGridViewRowEventArgs e) {
      base.OnDefaultValuesNeeded(e);
    }

    /// <summary>
    /// Clears the view's RowFilter, so every row of the view is shown.
    /// </summary>
    public void ApplyFilter(DataView view) {
      if (view == null) {
        throw new ArgumentNullException("view");
      }

      view.RowFilter = "";
    }

    /// <summary>
    /// Makes every row of the given grid visible, except the new-row placeholder.
    /// </summary>
    public void ApplyFilter(DataGridView dgv) {
      if (dgv == null) {
        throw new ArgumentNullException("dgv");
      }

      foreach (DataGridViewRow row in dgv.Rows) {
        if (!row.IsNewRow) {
          row.Visible = true;
        }
      }
    }

    /// <summary>
    /// Builds the where clause from all rows, with the values for its "?" placeholders in order in
    /// parameters; each cell cast throws if a cell is empty or holds another type.
    /// </summary>
    public void ApplyFilter(out string whereStmt, out List<object> parameters) {
      whereStmt = string.Empty;

      List<RowValues> values = [];
      foreach (DataGridViewRow row in Rows) {
        values.Add(new RowValues() {
          Indent = (int)row.Cells[colIndent.Index].Value,
          Filter = (SearchFilter)row.Cells[colColumn.Index].Value,
          ComparisonValue = (string)row.Cells[colComparisonValue.Index].Value,
          LogicalOperator = (string)row.Cells[colLogic.Index].Value,
          Operation = (FilterOperations)row.Cells[colOperation.Index].Value
        });
      }

      // Builds the tree from depths. The dictionary holds, per depth, the last row seen there,
      // with an empty root at -1, and each row joins the children of the latest row one level up.
      // Depths [0,1,1,0] make rows 0 and 3 children of the root, and rows 1 and 2 children of row
      // 0. A row at depth d with no earlier row at d-1 finds no key and throws
      // KeyNotFoundException.
      Dictionary<int, RowValues> hierarchy = new() { { -1, new RowValues() } };
      foreach (RowValues val in values) {
        hierarchy[val.Indent - 1].ChildNodes.Add(val);
        hierarchy[val.Indent] = val;
      }

      bool firstSibbling = true;
      parameters = [];
      whereStmt = GetWhereStmt(hierarchy[-1], ref firstSibbling, parameters);
    }

    /// <summary>
    /// Renders one node and, recursively, its children. A node that is not first among its siblings
    /// is prefixed with its own keyword, then its predicate adds one "?" and one parameter. Its
    /// children follow in parentheses, joined to it by the first child's keyword. Parameters are
    /// added in placeholder order. Example: A = 1 with children B = 2 (AND) and C = 3 (OR) gives
    /// roughly "A = ?  AND ( B = ?  OR C = ? ) " with parameters [1, 2, 3].
    /// </summary>
    public string GetWhereStmt(RowValues rv, ref bool firstSibbling, ICollection<object> parameters) {
      if (rv == null) {
        throw new ArgumentNullException("rv");
      }

      if (parameters == null) {
        throw new ArgumentNullException("parameters");
      }

      string stmt = (firstSibbling) ? string.Empty : (" " + rv.LogicalOperator + " ");
      if ((rv.Operation != FilterOperations.None) && (rv.Filter != null)) {
        switch (rv.Operation) {
          // Regex operations add neither text nor a parameter.
          case FilterOperations.MatchesRegex:
          case FilterOperations.DoesNotMatchRegex:
            break;

          // Comparison text is converted to the column's type using the current culture. Only
          // InvalidCastException turns into DBNull; unparsable text, such as "abc" for an int
          // column, throws FormatException out of this method.
          case FilterOperations.Equal:
            stmt = stmt + rv.Filter.ColumnName + " = ? ";
            try {
              var value = Convert.ChangeType(rv.ComparisonValue, rv.Filter.ColumnType, System.Globalization.CultureInfo.CurrentCulture);
              parameters.Add(value);
            } catch (InvalidCastException) {
              parameters.Add(Convert.DBNull);
            }
            break;

          case FilterOperations.Unequal:
            stmt = stmt + rv.Filter.ColumnName + " <> ? ";
            try {
              var value = Convert.ChangeType(rv.ComparisonValue, rv.Filter.ColumnType, System.Globalization.CultureInfo.CurrentCulture);
              parameters.Add(value);
            } catch (InvalidCastException) {
              parameters.Add(Convert.DBNull);
            }

            break;

          case FilterOperations.Greater:
            stmt = stmt + rv.Filter.ColumnName + " > ? ";
            try {
              var value = Convert.ChangeType(rv.ComparisonValue, rv.Filter.ColumnType, System.Globalization.CultureInfo.CurrentCulture);
              parameters.Add(value);
            } catch (InvalidCastException) {
              parameters.Add(Convert.DBNull);
            }

            break;

          case FilterOperations.Less:
            stmt = stmt + rv.Filter.ColumnName + " < ? ";
            try {
              var value = Convert.ChangeType(rv.ComparisonValue, rv.Filter.ColumnType, System.Globalization.CultureInfo.CurrentCulture);
              parameters.Add(value);
            } catch (InvalidCastException) {
              parameters.Add(Convert.DBNull);
            }

            break;

          case FilterOperations.GreaterOrEqual:
            stmt = stmt + rv.Filter.ColumnName + " >= ? ";
            try {
              var value = Convert.ChangeType(rv.ComparisonValue, rv.Filter.ColumnType, System.Globalization.CultureInfo.CurrentCulture);
              parameters.Add(value);
            } catch (InvalidCastException) {
              parameters.Add(Convert.DBNull);
            }

            break;

          case FilterOperations.LessOrEqual:
            stmt = stmt + rv.Filter.ColumnName + " <= ? ";
            try {
              var value = Convert.ChangeType(rv.ComparisonValue, rv.Filter.ColumnType, System.Globalization.CultureInfo.CurrentCulture);
              parameters.Add(value);
            } catch (InvalidCastException) {
              parameters.Add(Convert.DBNull);
            }

            break;

          // LIKE patterns wrap the raw text with %: "ab" becomes "%ab%" for contains, "ab%" for
          // starts-with and "%ab" for ends-with. The NOT forms use the same patterns.
          case FilterOperations.Contains:
            stmt = stmt + rv.Filter.ColumnName + " LIKE ? ";
            parameters.Add("%"+ rv.ComparisonValue +"%");
            break;

          case FilterOperations.StartsWith:
            stmt = stmt + rv.Filter.ColumnName + " LIKE ? ";
            parameters.Add(rv.ComparisonValue + "%");
            break;

          case FilterOperations.EndsWith:
            stmt = stmt + rv.Filter.ColumnName + " LIKE ? ";
            parameters.Add("%" + rv.ComparisonValue);
            break;

          case FilterOperations.DoesNotContain:
            stmt = stmt + rv.Filter.ColumnName + " NOT LIKE ? ";
            parameters.Add("%" + rv.ComparisonValue + "%");
            break;

          case FilterOperations.DoesNotStartWith:
            stmt = stmt + rv.Filter.ColumnName + " NOT LIKE ? ";
            parameters.Add(rv.ComparisonValue + "%");
            break;

          case FilterOperations.DoesNotEndWith:
            stmt = stmt + rv.Filter.ColumnName + " NOT LIKE ? ";
            parameters.Add("%" + rv.ComparisonValue);
            break;
        }
      }

      // Cleared even when no predicate was written, so the next sibling still gets its keyword
      // prefix.
      firstSibbling = false;

      // Children start their own sibling sequence, so the first child gets no keyword prefix.
      bool firstChildSibbling = true;
      if (rv.ChildNodes.Count > 0) {
        // The root, with Operation None, writes its children without parentheses or a joining
        // keyword.
        if (rv.Operation != FilterOperations.None) {
          stmt = stmt + " " + rv.ChildNodes[0].LogicalOperator + " (";
        }

        foreach (RowValues child in rv.ChildNodes) {
          stmt = stmt + " " + GetWhereStmt(child, ref firstChildSibbling, parameters);
        }

        if (rv.Operation != FilterOperations.None) {
          stmt = stmt + ") ";
        }
      }

      return stmt;
    }

    #endregion
  }
}
