/*
 * Describes one filterable column: the name written into the where clause, the label shown in the
 * column picker, and the type that picks the offered operations and converts comparison text. It
 * is built by hand, from a grid column or from a data column, and keeps a reference to whichever
 * column it came from.
 */
using System;
using System.Windows.Forms;

namespace Utilities.Components {

  public class SearchFilter {

    #region Constructors

    public SearchFilter(string colName, string dispName, Type colType) {
      ColumnName  = colName;
      ColumnType  = colType;
      DisplayName = dispName;
      DgvColumn   = null;
      DataColumn  = null;
    }

    public SearchFilter(DataGridViewColumn column) {
      if (column == null) {
        throw new ArgumentNullException("column");
      }

      DisplayName = column.HeaderText;
      ColumnName  = column.Name;
      ColumnType  = column.ValueType;
      DgvColumn   = column;
      DataColumn  = null;
    }

    public SearchFilter(System.Data.DataColumn column) {
      if (column == null) {
        throw new ArgumentNullException("column");
      }

      DisplayName = column.Caption;
      ColumnName  = column.ColumnName;
      ColumnType  = column.DataType;
      DgvColumn   = null;
      DataColumn  = column;
    }

    #endregion

    public string DisplayName { get; set; }
    public string ColumnName  { get; set; }
    public Type ColumnType    { get; set; }
    public DataGridViewColumn DgvColumn  { get; set; }
    public System.Data.DataColumn DataColumn  { get; set; }

    /// <summary>
    /// Returns the label, so a list or combo with no display member still shows a readable name.
    /// </summary>
    public override string ToString() {
      return DisplayName;
    }
  }
}
