/*
 * Declares what the grid controls share: an interface that reaches a grid and its aggregation
 * without knowing its entry type, and delegates that read a cell value from an entry or write one
 * back. It also holds default row colours, context-menu event arguments that carry the entry, and
 * flag sets that describe merged headers and cells.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Utilities.Data;
using Utilities.Optional;

namespace Utilities.Components
{
    /// <summary>
    /// What a DgvBase offers independent of its entry type.
    /// </summary>
    public interface IDgvBase
    {
        int RowCount { get; }
        int ColumnCount { get; }
        DataGridView DgvEntries { get; }
        DataGridViewColumn GetSumColumn(int columnIndex);
        DataGridViewColumn GetInitialValuesColumn(int columnIndex);
        AggregationTypes GetSupportedAggregationTypes(int columnIndex);
        Option<object> Aggregate(int columnIndex, AggregationType aggregationType, int firstRowIndex, int rowCount);
    }

    public delegate object DataToCellDelegate<in T>(T entry);

    public delegate void CellToDataDelegate<in T>(T entry, object data);

    public static class DgvDefaultValues
    {
        public static Color RowColor1 { get; } = Color.White;
        /// <summary>
        /// A light grey with equal red, green and blue of 240.
        /// </summary>
        public static Color RowColor2 { get; } = Color.FromArgb(240, 240, 240);
    }

    public class DgvBaseCellContextMenuStripNeededEventArgs<TEntry> : EventArgs
    {
        /// <summary>
        /// Copies the menu the grid proposed, so a handler can read it or replace it through the
        /// setter.
        /// </summary>
        public DgvBaseCellContextMenuStripNeededEventArgs(DataGridViewCellContextMenuStripNeededEventArgs args, OptionalValueStruct<TEntry> entry)
        {
            ContextMenuStrip = args.ContextMenuStrip;
            Entry = entry;
        }

        public OptionalValueStruct<TEntry> Entry { get; }

        public ContextMenuStrip? ContextMenuStrip { get; set; }
    }

    public delegate void DgvBaseCellContextMenuStripNeededEventHandler<TEntry>(object? sender, DgvBaseCellContextMenuStripNeededEventArgs<TEntry> e);

    /// <summary>
    /// Bits combine. A header flagged Yes, First and FirstVisible carries 1 + 4 + 8 = 13.
    /// </summary>
    [Flags]
    public enum MergedHeaderStates
    {
        No = 0,
        Yes = 1,
        YesVisible = 2,
        First = 4,
        FirstVisible = 8,
        Last = 16,
        LastVisible = 32,
    }

    /// <summary>
    /// Column and row positions have separate bits, so one cell can be Yes, FirstColumn and LastRow
    /// at once: 1 + 8 + 512 = 521.
    /// </summary>
    [Flags]
    public enum MergedCellStates
    {
        No = 0,
        Yes = 1,
        YesVisibleColumn = 2,
        YesVisibleRow = 4,
        FirstColumn = 8,
        FirstVisibleColumn = 16,
        LastColumn = 32,
        LastVisibleColumn = 64,
        FirstRow = 128,
        FirstVisibleRow = 256,
        LastRow = 512,
        LastVisibleRow = 1024,
    }
}
