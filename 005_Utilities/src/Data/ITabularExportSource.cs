using System;
using System.Drawing;
using Utilities.Collections;

namespace Utilities.Data
{
    /// <summary>A table to export (CSV, Excel, PDF): headers, cell values with format and alignment, merged headers and cells.</summary>
    public interface ITabularExportSource : ITabularData
    {
        string GetFormat(int col, int row);

        StringAlignment GetAlignment(int col, int row);

        int MergedRowHeadersCount { get; }

        IMergedHeadersInfo GetMergedRowHeadersInfo(int index);

        int MergedColHeadersCount { get; }

        IMergedHeadersInfo GetMergedColHeadersInfo(int index);

        int MergedCellsCount { get; }

        IMergedCellsInfo GetMergedCellsInfo(int index);
    }

    /// <summary>An export source that tells when its data changes.</summary>
    public interface IMutableTabularExportSource : ITabularExportSource
    {
        event EventHandler Changed;
    }

    /// <summary>How <see cref="TabularExportCSV"/> puts values in quotes.</summary>
    public enum QuoteCsvValues
    {
        Always,
        IfNeccessary,
        Never
    }

    /// <summary>One aggregation of a column's values.</summary>
    public enum AggregationType
    {
        None,
        Count,
        Sum,
        Average,
        Median,
        Maximum,
        Minimum,
        First,
        Last
    }

    /// <summary>A set of aggregations (flags of <see cref="AggregationType"/>).</summary>
    [Flags]
    public enum AggregationTypes
    {
        None = 0,
        Count = 1,
        Sum = 2,
        Average = 4,
        Median = 8,
        Maximum = 16,
        Minimum = 32,
        First = 64,
        Last = 128
    }
}
