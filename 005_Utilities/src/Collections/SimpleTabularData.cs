/*
 * An in-memory grid of object cells, stored as a list of rows that may differ in length. Reads
 * past the stored rows or columns return null or empty text. Writes grow rows and cells as needed.
 * ColCount is the widest width recorded by the setters and is not recomputed from the rows. Most
 * mutations raise Changed, and the Create overloads build one row per tuple.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Utilities.Collections
{
  public class SimpleTabularData : IMutableTabularData
  {
    /// <summary>
    /// Only ever grows. Clear and whole-table replacement keep it, so it can exceed the length of
    /// every current row.
    /// </summary>
    private int mColCount;
    private readonly List<string> mColHeaders = new();
    private readonly List<List<object>> mData = new();

    /// <summary>
    /// Pre-fills rows × cols null cells. mColCount is not set here, so ColCount stays 0 until a
    /// setter runs.
    /// </summary>
    public SimpleTabularData(int cols = 0, int rows = 0)
    {
      for (var j = 0; j < rows; j++)
      {
        // add a new row
        mData.Add(new List<object>());
        // add new columns
        for (var i = 0; i < cols; i++)
          mData[j].Add(null);
      }
    }

    /// <summary>
    /// Each tuple becomes one row through SetRowValues. No handler can be attached yet, so the
    /// Changed events raised here reach no one.
    /// </summary>
    public static SimpleTabularData Create<T1>(params ValueTuple<T1>[] rows)
    {
      var result = new SimpleTabularData(1, rows.Length);
      for (var i = 0; i < rows.Length; i++)
      {
        result.SetRowValues(i, rows[i].Item1);
      }
      return result;
    }

    public static SimpleTabularData Create<T1, T2>(params (T1 Value1, T2 Value2)[] rows)
    {
      var result = new SimpleTabularData(2, rows.Length);
      for (var i = 0; i < rows.Length; i++)
      {
        result.SetRowValues(i, rows[i].Value1, rows[i].Value2);
      }
      return result;
    }

    public static SimpleTabularData Create<T1, T2, T3>(params (T1 Value1, T2 Value2, T3 Value3)[] rows)
    {
      var result = new SimpleTabularData(3, rows.Length);
      for (var i = 0; i < rows.Length; i++)
      {
        result.SetRowValues(i, rows[i].Value1, rows[i].Value2, rows[i].Value3);
      }
      return result;
    }

    public static SimpleTabularData Create<T1, T2, T3, T4>(params (T1 Value1, T2 Value2, T3 Value3, T4 Value4)[] rows)
    {
      var result = new SimpleTabularData(4, rows.Length);
      for (var i = 0; i < rows.Length; i++)
      {
        result.SetRowValues(i, rows[i].Value1, rows[i].Value2, rows[i].Value3, rows[i].Value4);
      }
      return result;
    }
    /// <summary>
    /// Flattens the two pairs of each row into four columns, in order.
    /// </summary>
    public static SimpleTabularData Create<T1, T2, T3, T4>(params ((T1 Value1, T2 Value2) Group1, (T3 Value3, T4 Value4) Group2)[] rows)
    {
      var result = new SimpleTabularData(4, rows.Length);
      for (var i = 0; i < rows.Length; i++)
      {
        result.SetRowValues(i, rows[i].Group1.Value1, rows[i].Group1.Value2, rows[i].Group2.Value3, rows[i].Group2.Value4);
      }
      return result;
    }

    #region Changes Handling

    public event EventHandler Changed;

    protected virtual void OnChanged(object sender, EventArgs args)
    {
      Changed?.Invoke(sender, args);
    }

    public void Clear()
    {
      mData.Clear();
      OnChanged(this, EventArgs.Empty);
    }

    #endregion

    #region ITabularData interface

    public virtual bool HasRowHeaders => false;

    public virtual string GetRowHeaderText(int row)
    {
      return string.Empty;
    }

    public virtual bool HasColumnHeaders => mColHeaders.Count != 0;

    public virtual string GetColHeaderText(int col)
    {
      // A column without a header returns empty text. HasColumnHeaders becomes true as soon as any
      // header list is set.
      if (col >= mColHeaders.Count)
        return string.Empty;

      return mColHeaders[col];
    }

    public SimpleTabularData SetColHeaders(params string[] values)
    {
      return SetColHeaders(values.AsEnumerable());
    }

    public SimpleTabularData SetColHeaders(IEnumerable<string> values)
    {
      mColHeaders.Clear();
      mColHeaders.AddRange(values);
      OnChanged(this, EventArgs.Empty);
      return this;
    }

    public virtual object GetCellValue(int col, int row)
    {
      // Rows can be shorter than others, so both indexes are range-checked.
      if (row >= mData.Count)
        return null;

      if (col >= mData[row].Count)
        return null;

      return mData[row][col];
    }

    public virtual SimpleTabularData SetCellValue(int col, int row, object value)
    {
      var isChanged = false;

      // Example: SetCellValue(2, 1, x) on an empty table adds rows 0 and 1, pads row 1 to three
      // null cells, raises ColCount to 3, stores x and raises Changed once.
      while (row >= mData.Count)
      {
        mData.Add(new List<object>());
        isChanged = true;
      }

      while (col >= mData[row].Count)
      {
        mData[row].Add(null);
        isChanged = true;
      }
      if (mColCount < col + 1)
      {
        mColCount = col + 1;
        isChanged = true;
      }

      // object.Equals treats null and equal boxed values as the same, so writing an equal value to
      // an existing cell raises no event.
      if (!object.Equals(mData[row][col], value))
      {
        mData[row][col] = value;
        isChanged = true;
      }

      if (isChanged)
        OnChanged(this, EventArgs.Empty);

      return this;
    }

    public SimpleTabularData SetRowValues(int row, params object[] values)
    {
      return SetRowValues(row, values.AsEnumerable());
    }

    public SimpleTabularData SetRowValues<T>(int row, IEnumerable<T> values)
    {
      while (row >= mData.Count)
      {
        mData.Add(new List<object>());
      }

      // Replaces the whole row, so a shorter list leaves the row shorter while ColCount does not
      // shrink. Changed is raised even when the values are equal.
      mData[row].Clear();
      mData[row].AddRange(values.Cast<object>());
      if (mColCount < mData[row].Count)
        mColCount = mData[row].Count;

      OnChanged(this, EventArgs.Empty);

      return this;
    }

    public SimpleTabularData SetRowValues<T>(IEnumerable<IEnumerable<T>> rows)
    {
      // Replaces every row. The old ColCount remains a lower bound.
      mData.Clear();
      foreach (var row in rows)
      {
        mData.Add(new List<object>());
        mData[^1].AddRange(row.Cast<object>());
        if (mColCount < mData[^1].Count)
          mColCount = mData[^1].Count;
      }

      OnChanged(this, EventArgs.Empty);
      return this;
    }

    public virtual int ColCount => mColCount;

    public virtual int RowCount => mData.Count;

    public virtual Type GetColumnType(int col)
    {
      // Finds the runtime type shared by all non-null cells. Mixed types, or a column that is all
      // null, give object. Example: cells 1, null, 2 give Int32, while 1 and "a" give object.
      Type columnType = null;
      for (var row = 0; row < RowCount; row++)
      {
        var cellType = GetCellValue(col, row)?.GetType();
        if (columnType is null)
          columnType = cellType;
       else if (cellType is not null && columnType != cellType)
          return typeof(object);
      }
      return columnType ?? typeof(object);
    }

    #endregion
  }
}
