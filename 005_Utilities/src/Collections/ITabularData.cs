using System;

namespace Utilities.Collections
{
    /// <summary>Values in columns and rows, with optional column and row headers.</summary>
    public interface ITabularData
    {
        int ColCount { get; }

        int RowCount { get; }

        bool HasColumnHeaders { get; }

        string GetColHeaderText(int col);

        bool HasRowHeaders { get; }

        string GetRowHeaderText(int row);

        Type GetColumnType(int col);

        object GetCellValue(int col, int row);
    }

    /// <summary>Tabular data that tells when it changes.</summary>
    public interface IMutableTabularData : ITabularData
    {
        event EventHandler Changed;
    }
}
